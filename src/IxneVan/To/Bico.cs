namespace IxneVan.To
{
    /// <summary>
    /// Um bico da pista. A ordem das propriedades define as colunas da grade de bicos.
    /// </summary>
    public class Bico
    {
        public string bomba { get; set; }
        public string bico { get; set; }
        public string hex { get; set; }
        public int hoseId { get; set; }
        public string canal { get; set; }
        public string produto { get; set; }
        public decimal preco { get; set; }
        public string nivel_preco { get; set; }
        public string status { get; set; }
        public string codigo_produto { get; set; }
        public decimal preco2 { get; set; }
        public int pumpId { get; set; }
        public short side { get; set; }
    }
}
