/*
 * Reads and writes application data through the shared connection in ConexaoBranolixSql, copying
 * results into static fields of Controller, CompanyTec, PumpService and FrameCriarAbastecimento.
 * Each query is built from PumpMessages resource strings, sometimes around the lower-cased machine
 * name, a product code or a hose's hex value. Most methods expect the connection to be created and
 * open already. buscarPrecoCombustiveis and BuscarUltimoEncerrante call CriarConexao and
 * Ativa_Testar_Conexao themselves and report errors in a message box instead of throwing;
 * UpdateProductPrice shows the error and then rethrows it.
 */
using Npgsql;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using IxneVan.To;
using EzTechInterop;

namespace IxneVan.DAO
{
    public class Dados
    {
        /// <summary>
        /// A single Globalization instance is created when the type initializes and is handed out
        /// by getGlobalization.
        /// </summary>
        private static readonly Globalization globalization = new Globalization();

        public static Globalization getGlobalization()
        {
            return globalization;
        }

        //Configurações da aplicação
        public static void Configuracao_Automacao()
        {
            // Three lookups keyed on this machine's lower-cased name fill, in turn,
            // Controller.porta, CompanyTec.IpCBC and PumpService.deviceAddress, all read from the
            // same column name.
            string sql = Resources2.PumpMessages.GY() + Environment.MachineName.ToLower() + Resources2.PumpMessages.Gy();

            using (var command = new NpgsqlCommand(sql, DAO.ConexaoBranolixSql.Conexao))
            {
                NpgsqlDataReader dr = command.ExecuteReader();

                if (dr.HasRows)
                {
                    // When several rows match, the last row read wins; when no row matches,
                    // Controller.porta keeps whatever value it already had.
                    while (dr.Read())
                    {
                        Controller.porta = dr[Resources2.PumpMessages.GZ()].ToString();
                    }
                }

                dr.Close();
            }
            // The second lookup runs only when porta is null or, after trimming, equals the
            // PumpMessages.a() string, so IpCBC is read only for machines without a port setting.
            if (Controller.porta == null || Controller.porta.Trim().Equals(Resources2.PumpMessages.a()))
            {
                sql = Resources2.PumpMessages.Gz() + Environment.MachineName.ToLower() + Resources2.PumpMessages.Gy();

                using (var command = new NpgsqlCommand(sql, DAO.ConexaoBranolixSql.Conexao))
                {
                    NpgsqlDataReader dr = command.ExecuteReader();

                    if (dr.HasRows)
                    {
                        while (dr.Read())
                        {
                            CompanyTec.IpCBC = dr[Resources2.PumpMessages.GZ()].ToString();
                        }
                    }

                    dr.Close();
                }
            }
            // The third lookup runs whatever the outcome of the first two.
            sql = Resources2.PumpMessages.gA() + Environment.MachineName.ToLower() + Resources2.PumpMessages.Gy();

            using (var command = new NpgsqlCommand(sql, DAO.ConexaoBranolixSql.Conexao))
            {
                NpgsqlDataReader dr = command.ExecuteReader();

                if (dr.HasRows)
                {
                    while (dr.Read())
                    {
                        PumpService.deviceAddress = dr[Resources2.PumpMessages.GZ()].ToString();
                    }
                }

                dr.Close();
            }

        }

        public static string Senha_Certificado()
        {
            // The initial PumpMessages.a() value is returned unchanged when the query yields no
            // rows; otherwise the value from the last row is returned.
            string ret = Resources2.PumpMessages.a();
            string sql = Resources2.PumpMessages.ga();

            using (var command = new NpgsqlCommand(sql, DAO.ConexaoBranolixSql.Conexao))
            {
                NpgsqlDataReader dr = command.ExecuteReader();

                if (dr.HasRows)
                {
                    while (dr.Read())
                    {
                        ret = dr[Resources2.PumpMessages.GZ()].ToString();
                    }
                }

                dr.Close();
            }

            return ret;
        }

        public static string razao_social_empresa()
        {
            // Follows the same pattern as Senha_Certificado with a different query: with no rows
            // the initial value is returned, and with several rows the last one is.
            string ret = Resources2.PumpMessages.a();
            string sql = Resources2.PumpMessages.gB();

            using (var command = new NpgsqlCommand(sql, DAO.ConexaoBranolixSql.Conexao))
            {
                NpgsqlDataReader dr = command.ExecuteReader();

                if (dr.HasRows)
                {
                    while (dr.Read())
                    {
                        ret = dr[Resources2.PumpMessages.GZ()].ToString();
                    }
                }

                dr.Close();
            }

            return ret;

        }

        public static void Exportar_Certificado(string path = "")
        {
            string sql = Resources2.PumpMessages.gb();
            // arquivo stays null when the query returns no rows; otherwise it holds the last row's
            // column value, cast directly to byte[].
            Byte[] arquivo = null;

            using (var command = new NpgsqlCommand(sql, DAO.ConexaoBranolixSql.Conexao))
            {
                NpgsqlDataReader dr = command.ExecuteReader();

                if (dr.HasRows)
                {
                    while (dr.Read())
                    {

                        arquivo = (byte[])dr[Resources2.PumpMessages.gC()];

                    }
                }

                dr.Close();
            }


            // When path equals the PumpMessages.a() string, the file is written to a fixed
            // resource-named location and a message box reports whether it was written. Otherwise
            // path is used as a prefix for the file name, and no message is shown.
            if (path.Equals(Resources2.PumpMessages.a()))
            {
                if (arquivo != null)
                {
                    File.WriteAllBytes(Resources2.PumpMessages.gc(), arquivo);
                    System.Windows.Forms.MessageBox.Show(Resources2.PumpMessages.gD());
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show(Resources2.PumpMessages.gd());
                }
            }
            else
            {
                if (arquivo != null)
                {
                    File.WriteAllBytes(path + Resources2.PumpMessages.gE(), arquivo);
                }
                else
                {
                    // With no certificate in the database, an empty file is created under the
                    // alternate name, and its stream is disposed at once so no handle stays open.
                    File.Create(path + Resources2.PumpMessages.ge()).Dispose();
                }
            }
        }

        //Configurações
        public static void Configuracao_Atual()
        {
            // Rows are appended to Controller.cartoes and Controller.bicos; nothing here clears
            // those lists first, so each call adds the rows again.
            string sql = Resources2.PumpMessages.gF();

            using (var command = new NpgsqlCommand(sql, DAO.ConexaoBranolixSql.Conexao))
            {
                NpgsqlDataReader dr = command.ExecuteReader();

                if (dr.HasRows)
                {
                    while (dr.Read())
                    {
                        Cartoes c = new Cartoes();
                        c.cartoes = dr[Resources2.PumpMessages.gf()].ToString();

                        IxneVan.Controller.cartoes.Add(c);
                    }
                }

                dr.Close();
            }

            sql = Resources2.PumpMessages.gG();

            using (var command = new NpgsqlCommand(sql, DAO.ConexaoBranolixSql.Conexao))
            {
                NpgsqlDataReader dr = command.ExecuteReader();

                if (dr.HasRows)
                {
                    while (dr.Read())
                    {
                        Bico b = new Bico();
                        b.bomba = dr[Resources2.PumpMessages.gg()].ToString();
                        b.bico = dr[Resources2.PumpMessages.gH()].ToString();
                        b.hex = dr[Resources2.PumpMessages.gh()].ToString();
                        b.codigo_produto = dr[Resources2.PumpMessages.gI()].ToString();
                        b.produto = dr[Resources2.PumpMessages.gi()].ToString();
                        b.nivel_preco = dr[Resources2.PumpMessages.gJ()].ToString();
                        // Each hose row also registers its product, product code and price level
                        // through Controller.addProduto before the hose itself is added to the
                        // list.
                        IxneVan.Controller.addProduto(b.produto, b.codigo_produto, b.nivel_preco);

                        IxneVan.Controller.bicos.Add(b);
                    }
                }

                dr.Close();
            }




        }

        //Alterar o Preço do Sistema
        internal static void UpdateProductPrice(Produto to)
        {
            try
            {
                // sql stays null unless nivel_preco matches one of the six PumpMessages level
                // strings. Each level picks its own statement prefix, except the first two, which
                // share the gj() prefix.
                string sql = null;
                // Before the price text is concatenated into the statement, every
                // PumpMessages.Em() substring in it is replaced with PumpMessages.EN().
                if (to.nivel_preco.Equals(Resources2.PumpMessages.l()))
                    sql = string.Format(Resources2.PumpMessages.gj() + to.preco.ToString().Replace(Resources2.PumpMessages.Em(), Resources2.PumpMessages.EN()) + Resources2.PumpMessages.gK() + to.codigo_produto + Resources2.PumpMessages.Gy());
                if (to.nivel_preco.Equals(Resources2.PumpMessages.dA()))
                    sql = string.Format(Resources2.PumpMessages.gj() + to.preco.ToString().Replace(Resources2.PumpMessages.Em(), Resources2.PumpMessages.EN()) + Resources2.PumpMessages.gK() + to.codigo_produto + Resources2.PumpMessages.Gy());
                if (to.nivel_preco.Equals(Resources2.PumpMessages.dC()))
                    sql = string.Format(Resources2.PumpMessages.gk() + to.preco.ToString().Replace(Resources2.PumpMessages.Em(), Resources2.PumpMessages.EN()) + Resources2.PumpMessages.gK() + to.codigo_produto + Resources2.PumpMessages.Gy());
                if (to.nivel_preco.Equals(Resources2.PumpMessages.dy()))
                    sql = string.Format(Resources2.PumpMessages.gL() + to.preco.ToString().Replace(Resources2.PumpMessages.Em(), Resources2.PumpMessages.EN()) + Resources2.PumpMessages.gK() + to.codigo_produto + Resources2.PumpMessages.Gy());
                if (to.nivel_preco.Equals(Resources2.PumpMessages.dZ()))
                    sql = string.Format(Resources2.PumpMessages.gl() + to.preco.ToString().Replace(Resources2.PumpMessages.Em(), Resources2.PumpMessages.EN()) + Resources2.PumpMessages.gK() + to.codigo_produto + Resources2.PumpMessages.Gy());
                if (to.nivel_preco.Equals(Resources2.PumpMessages.dz()))
                    sql = string.Format(Resources2.PumpMessages.gM() + to.preco.ToString().Replace(Resources2.PumpMessages.Em(), Resources2.PumpMessages.EN()) + Resources2.PumpMessages.gK() + to.codigo_produto + Resources2.PumpMessages.Gy());
                using (var command = new NpgsqlCommand(sql, DAO.ConexaoBranolixSql.Conexao)) command.ExecuteNonQuery();
            }
            catch (NpgsqlException ex)
            {
                // Both database errors and other errors are shown to the user and then rethrown,
                // so callers still see the failure.
                MessageBox.Show(Resources2.PumpMessages.gm() + ex.Message);
                throw ex;
            }
            catch (Exception e)
            {
                MessageBox.Show(Resources2.PumpMessages.gm() + e.Message);
                throw e;
            }
        }

        public static void buscarPrecoCombustiveis(DataGridView dataGridViewAlterPriceSystem)
        {
            //zerando a lista
            Controller.precoNivelItens = new List<ItemPrecoSistema>();
            // The list is replaced before the query runs, so a failed query leaves it empty and
            // the grid is still loaded from it below.
            string sql = Resources2.PumpMessages.gN();

            try
            {
                DAO.ConexaoBranolixSql.CriarConexao();
                DAO.ConexaoBranolixSql.Ativa_Testar_Conexao();

                using (var command = new NpgsqlCommand(sql, DAO.ConexaoBranolixSql.Conexao))
                using (NpgsqlDataReader dr = command.ExecuteReader())
                {

                    if (dr.HasRows)
                    {
                        while (dr.Read())
                        {
                            ItemPrecoSistema i = new ItemPrecoSistema();
                            i.codigo_produto = dr[Resources2.PumpMessages.gn()].ToString();
                            i.produto = dr[Resources2.PumpMessages.gO()].ToString();
                            // Each of the five prices is parsed from its text with
                            // Convert.ToDecimal; text that does not parse throws, which ends the
                            // loop, and rows already added stay in the list.
                            i.preco = Convert.ToDecimal(dr[Resources2.PumpMessages.s()].ToString());
                            i.preco_2 = Convert.ToDecimal(dr[Resources2.PumpMessages.go()].ToString());
                            i.preco_3 = Convert.ToDecimal(dr[Resources2.PumpMessages.gP()].ToString());
                            i.preco_4 = Convert.ToDecimal(dr[Resources2.PumpMessages.gp()].ToString());
                            i.preco_5 = Convert.ToDecimal(dr[Resources2.PumpMessages.gQ()].ToString());
                            Controller.precoNivelItens.Add(i);
                        }
                    }

                    dr.Close();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }

            // Runs after errors too, so the grid always shows whatever rows were collected.
            IxneVan.Controller.carregarPrecoItemSistema(dataGridViewAlterPriceSystem, IxneVan.Controller.precoNivelItens);

        }

        public static void BuscarUltimoEncerrante(string bicohex)
        {
            // The hose's hex value is placed between two resource strings to form the query.
            string sql = Resources2.PumpMessages.gq() + bicohex + Resources2.PumpMessages.gR();
            try
            {
                DAO.ConexaoBranolixSql.CriarConexao();
                DAO.ConexaoBranolixSql.Ativa_Testar_Conexao();

                using (var command = new NpgsqlCommand(sql, DAO.ConexaoBranolixSql.Conexao))
                using (NpgsqlDataReader dr = command.ExecuteReader())
                {

                    if (dr.HasRows)
                    {
                        // With several rows, the last row's date and closing value win; with no
                        // rows, the two static fields keep their earlier values.
                        while (dr.Read())
                        {
                            // Convert.ToDateTime parses the text form of the column, and a parse
                            // failure is reported in a message box like any other error.
                            FrameCriarAbastecimento.dataHoraAbaste = Convert.ToDateTime(dr[Resources2.PumpMessages.gr()].ToString());
                            FrameCriarAbastecimento.encerrante = dr[Resources2.PumpMessages.gS()].ToString();
                        }
                    }

                    dr.Close();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
    }
}
