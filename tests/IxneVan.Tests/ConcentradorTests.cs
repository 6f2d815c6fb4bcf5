/*
 * Tests how ConcentradorAdaptive lists and releases pumps from public.stts. The constructor clears
 * the table and gives its connection to the form's data layer, and Dispose takes it back before
 * closing. Executar runs parameterized SQL and returns the scalar result. Inserir adds rows
 * flagged emergencial = 1, so a test can check after a click which rows the form reset.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using IxneVan.DAO;
using Npgsql;
using Xunit;

namespace IxneVan.Tests
{
    /// <summary>
    /// ConcentradorAdaptive sobre a tabela public.stts (db/stts.sql) de um PostgreSQL de teste, cuja
    /// cadeia de conexão vem em IXNEVAN_TEST_PG (tests/run.sh a define). A conexão aberta pelo teste é
    /// posta no campo privado de ConexaoBranolixSql e retirada no fim.
    /// </summary>
    public class ConcentradorTests : IDisposable
    {
        /// <summary>
        /// The field is static and private, so it is reached by reflection; SetValue on it takes
        /// null as the target.
        /// </summary>
        private static readonly FieldInfo campoConexao =
            typeof(ConexaoBranolixSql).GetField("conexao", BindingFlags.Static | BindingFlags.NonPublic);
        private readonly NpgsqlConnection conexao;

        public ConcentradorTests()
        {
            Estado.NovaPasta();
            string cadeia = Environment.GetEnvironmentVariable("IXNEVAN_TEST_PG");
            // Without the variable the test fails here with the setup hint, instead of failing
            // later on a null connection string.
            Assert.False(string.IsNullOrEmpty(cadeia),
                "IXNEVAN_TEST_PG não definida: estes testes precisam de um PostgreSQL com db/stts.sql (tests/run.sh o inicia).");
            conexao = new NpgsqlConnection(cadeia);
            conexao.Open();
            // The table is emptied before the connection is handed over, so each test sees only
            // its own rows.
            Executar("DELETE FROM public.stts;");
            campoConexao.SetValue(null, conexao);
        }

        public void Dispose()
        {
            // The field is cleared before the connection is disposed, so the data layer is not
            // left holding a closed connection.
            campoConexao.SetValue(null, null);
            conexao?.Dispose();
        }

        private object Executar(string sql, params object[] valores)
        {
            using (var cmd = new NpgsqlCommand(sql, conexao))
            {
                for (int i = 0; i < valores.Length; i++)
                    cmd.Parameters.AddWithValue("p" + i, valores[i]);
                return cmd.ExecuteScalar();
            }
        }

        private void Inserir(int bomba, int filial, string totais)
        {
            Executar("INSERT INTO public.stts (nrbomba, codigofilial, todettotais, emergencial) VALUES (@p0, @p1, @p2, 1);",
                bomba, filial, totais);
        }

        [Fact]
        public void BombaAcimaDe32_ListadaEDesbloqueadaPeloBotao()
        {
            // Pump 2 has vvloffiscal exactly 32, pump 1 has 32.5, and pump 3 has broken JSON. Only
            // pump 1 (filial 7) is listed, so the limit is strictly above 32, and pump 3 gives the
            // one parse-error message.
            Inserir(2, 8, "{\"vvloffiscal\": 32, \"vmen\": 10, \"vmenpreset\": 20}");
            Inserir(1, 7, "{\"vvloffiscal\": 32.5, \"vmen\": 10, \"vmenpreset\": 20}");
            Inserir(3, 9, "{\"vvloffiscal\": 40,");

            using (var d = new Dialogos())
            using (var form = new ConcentradorAdaptive())
            {
                var texto = form.Controls["textBox1"];
                var botao = (Button)form.Controls["button1"];
                Assert.Contains("Nome da Filial: 7,", texto.Text);
                Assert.DoesNotContain("Filial: 8", texto.Text);
                Assert.True(botao.Enabled);
                Assert.Equal("DESBLOQUEAR CONCENTRADOR BLOQUEADO PELO TESTE", botao.Text);
                Assert.Single(d.Mensagens);
                Assert.StartsWith("Erro on parse Toletot de bomba:", d.Mensagens[0]);

                // The click handler is private, so reflection calls it with the button as the
                // sender.
                typeof(ConcentradorAdaptive).GetMethod("button1_Click", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(form, new object[] { botao, EventArgs.Empty });

                Assert.False(botao.Enabled);
                Assert.Equal("NENHUMA BOMBA BLOQUEADA", botao.Text);
            }
            // The click reset emergencial only on the listed pump 1. Pump 2, which was not listed,
            // and pump 3, which failed to parse, keep 1.
            Assert.Equal(0, Executar("SELECT emergencial FROM public.stts WHERE nrbomba = @p0;", 1));
            Assert.Equal(1, Executar("SELECT emergencial FROM public.stts WHERE nrbomba = @p0;", 2));
            Assert.Equal(1, Executar("SELECT emergencial FROM public.stts WHERE nrbomba = @p0;", 3));
        }
    }
}
