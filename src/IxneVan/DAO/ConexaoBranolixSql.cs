/*
 * Keeps one process-wide Npgsql connection. CriarConexao builds it once from the server address,
 * user and password in Sessao, and calls Decrypter.LoadSettings first when the address is empty.
 * Ativa_Testar_Conexao opens the connection when needed, and FecharConexao closes it and ignores
 * any error. CriarConexao must run before the other two methods, which use the field directly.
 */
using Npgsql;
using System;
using System.Data;

namespace IxneVan.DAO
{
    public static class ConexaoBranolixSql
    {
        private static NpgsqlConnection conexao;
        private static string connectionString;

        public static void CriarConexao()
        {
            // Once the connection exists, later calls do nothing, so changes made to Sessao after
            // the first call are not picked up.
            if (conexao == null)
            {
                if (string.IsNullOrEmpty(Sessao.Endereco_Servidor))
                {
                    Dao.Decrypter.LoadSettings();
                    // If the settings still give no address, a fixed resource string is used as
                    // the address.
                    if (string.IsNullOrEmpty(Sessao.Endereco_Servidor)) Sessao.Endereco_Servidor = Resources2.PumpMessages.Gu();
                }

                connectionString = Resources2.PumpMessages.GV()
                   + Sessao.Endereco_Servidor
                   + Resources2.PumpMessages.Gv()
                   + Sessao.User
                   + Resources2.PumpMessages.GW()
                   + Sessao.Password
                   + Resources2.PumpMessages.Gw();

                conexao = new NpgsqlConnection(connectionString);
            }
        }

        public static NpgsqlConnection Conexao
        {
            get => conexao;
        }

        public static bool Ativa_Testar_Conexao()
        {
            bool confCloseOrBroken = conexao.State != ConnectionState.Open;
            bool confExecuting = conexao.State != ConnectionState.Executing;

            try
            {
                // Open is attempted only when the state is neither Open nor Executing; a
                // connection in either of those states returns true without being touched.
                if (confCloseOrBroken && confExecuting)
                {
                    conexao.Open();
                }

                return true;
            }
            catch (Exception ex)
            {
                Console.Write(Resources2.PumpMessages.GX() + ex.Message);
                // The message box blocks the caller until it is closed or until 5000 ms pass, and
                // false is returned only after that.
                Dao.AutoClosingMessageBox.Show( Resources2.PumpMessages.GX()+ ex.Message, Resources2.PumpMessages.Gx(), 5000);
                return false;
            }
        }

        public static void FecharConexao()
        {
            try
            {
                conexao.Close();
            }
            catch (Exception)
            {
            }
        }
    }
}
