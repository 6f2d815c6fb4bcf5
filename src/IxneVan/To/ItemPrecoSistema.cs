/*
 * Carries a product code and name with five decimal prices, preco and preco_2 to preco_5, and no
 * logic.
 */
namespace IxneVan.To
{
    public class ItemPrecoSistema
    {
        public string codigo_produto { get; set; }
        public string produto { get; set; }
        public decimal preco { get; set; }
        public decimal preco_2 { get; set; }
        public decimal preco_3 { get; set; }
        public decimal preco_4 { get; set; }
        public decimal preco_5 { get; set; }
    }
}
