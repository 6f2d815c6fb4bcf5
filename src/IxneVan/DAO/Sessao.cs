/*
 * Holds the connection settings that Decrypter.LoadSettings fills and ConexaoBranolixSql reads;
 * only code in this assembly can set them.
 */
using Npgsql;

namespace IxneVan.DAO
{
    public class Sessao
    {
        public static string Endereco_Servidor { get; internal set; }
        public static string User { get; internal set; }
        public static string Password { get; internal set; }
        public static string dbPort { get; internal set; }
        public static string dbName { get; internal set; }
        public static string dbHost { get; internal set; }
    }
}
