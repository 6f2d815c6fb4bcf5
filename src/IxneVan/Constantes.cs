/*
 * Collects the program's fixed text and values as public static strings: folder names for the
 * startup check, the password file name, status labels for the main screen and for each fueling,
 * service names, and prefixes for logging automation traffic. The fields are not readonly, so any
 * code can reassign them.
 */
namespace IxneVan
{
    /// <summary>
    /// Textos e valores fixos do programa.
    /// </summary>
    public static class Constantes
    {
        // Pastas em que o programa pode rodar, comparadas com o caminho em maiúsculas
        public static string PathSistema = "IXNEVAN";
        /// <summary>
        /// A second accepted folder name. Like PathSistema it is all upper case, so it can match
        /// the upper-cased path.
        /// </summary>
        public static string pathSistema2 = "BRANOLIXFRENTTEC";
        public static string ErroDiretorio = "O programa deve ser executado na pasta do sistema.";

        // Arquivo da senha de acesso, ao lado do CONFIG.QSQ
        public static string pathFileSenha = "SENHA.QSQ";
        public static string SenhaCadastrada = "Senha de acesso já cadastrada.";

        public static string Vazio = "";
        public static string Padrao = "Nenhum";
        public static string N = "N";
        public static string s1 = "1";
        public static string s2 = "2";
        public static string F8 = "F8";

        // Tela principal
        public static string Horario = "--:--";
        public static string ConectouAutomacao = "Conectado";
        public static string naoconectouAutomacao = "Desconectado";
        public static string Processando = "Processando...";
        public static string Pronto = "Pronto";
        public static string BFTSEZ = "Disponível apenas para a automação Companytec.";
        public static string NaodisponivelIPn = "Não disponível para esta automação.";

        // Situação do abastecimento
        public static string Fiscal = "Fiscal";
        public static string Vendas = "Vendas";
        public static string VendasConf = "Vendas Conferidas";
        public static string NFCE_Emitida = "NFCe Emitida";
        public static string Pendente = "Pendente";
        public static string binf = "Binf";
        public static string Cupom_Cancelado = "Cupom Cancelado";

        // Serviços iniciados ao fechar
        public static string CONFIG_CBC_SERVICE = "CBC";
        /// <summary>
        /// Two variants of the CBC service name, each formed by adding a suffix to it.
        /// </summary>
        public static string CONFIG_CBC_SERVICE_BS = "CBC_BS";
        public static string CONFIG_CBC_SERVICE_AUT = "CBC_AUT";

        // Comunicação com a automação
        public static string PORTA_AUTOMACAO_FECHADA = "Porta da automação fechada.";
        public static string TX_ENVIADO = "TX: ";
        public static string RX_RECEBIDO = "RX: ";
        /// <summary>
        /// The spaces at the edges let a single line be built by joining parts, for example
        /// RX_RECEBIDO_TAMANHO_ERRADO, then the received text, then TAMANHO_ESPERADO, then the
        /// expected length.
        /// </summary>
        public static string RX_RECEBIDO_TAMANHO_ERRADO = "RX com tamanho errado: ";
        public static string TAMANHO_ESPERADO = " tamanho esperado: ";
    }
}
