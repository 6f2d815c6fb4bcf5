namespace IxneVan.DAO
{
    /// <summary>
    /// Valores do registro de abastecimento gravado por FrameCriarAbastecimento.
    /// </summary>
    public static class SysConsts
    {
        // Arquivos na pasta de trabalho
        public static string ID_OPERACAO = "ID_OPERACAO.QSQ";
        public static string PATHCRIARABASTECIMENTO = "ABASTECIMENTO.QSQ";

        public static string HORA = "HH";
        public static string MINUTO = "mm";
        public static string DOT = ".";

        // Filial, caixa, tanque e frentista do registro
        public static string FILIAL = "1";
        public static string NR_CAIXA = "1";
        public static string TANQUE_01 = "1";
        public static string NR_OP_PISTA = "1";

        // Marcadores do registro: TELIUM + transação + RFortTec + dados + FINALIZA_RFORT_TEC
        public static string TELIUM = "#";
        public static string RFortTec = "!";
        public static string FINALIZA_RFORT_TEC = "$";
    }
}
