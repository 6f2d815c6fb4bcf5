namespace IxneVan.To
{
    /// <summary>
    /// Um produto por nível de preço. A coluna 2, a única editável na grade, é o preço enviado.
    /// </summary>
    public class Produto
    {
        public string nivel_preco { get; set; }
        public string produto { get; set; }
        public decimal preco { get; set; }
        public string codigo_produto { get; set; }
    }
}
