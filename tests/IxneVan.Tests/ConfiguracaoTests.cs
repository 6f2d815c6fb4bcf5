/*
 * Tests how Controller.lerArquivoConfiguracao reads CONFIG.QSQ into Controller, CompanyTec and
 * PumpService fields. A second test starts Form1 with no password file and drives the initial
 * registration form from a Dialogos callback.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using EzTechInterop;
using Resources2;
using Xunit;

namespace IxneVan.Tests
{
    public class ConfiguracaoTests
    {
        /// <summary>
        /// Each call starts in a new folder, so only the given lines are read.
        /// </summary>
        private static void LerConfiguracao(params string[] linhas)
        {
            Estado.NovaPasta();
            File.WriteAllLines("CONFIG.QSQ", linhas);
            Controller.lerArquivoConfiguracao();
        }

        [Fact]
        public void LerArquivoConfiguracao_PreencheTodosOsTiposDeRegistro()
        {
            // "|COM|1|" becomes "COM1", and an empty ETHERNET port falls back to 2001. A blank
            // card is skipped, and a BICO with no product code gets "0". Products are taken once
            // per name, so GASOLINA COMUM on 04 and 05 appears once. With no SERIALIP field,
            // PumpService.deviceAddress stays null.
            LerConfiguracao(
                "|COM|1|",
                "|ETHERNET|127.0.0.1||S|N|",
                "|CARTAO|1234567890123456|",
                "|CARTAO| |",
                "|BICO|1|1|04|GASOLINA COMUM|1|1|",
                "|BICO|1|2|05|GASOLINA COMUM|1|1|",
                "|BICO|2|3|08|DIESEL S10|1||",
                "|BOMBA|0102|");

            Assert.Equal("COM1", Controller.porta);
            Assert.Equal("127.0.0.1", CompanyTec.IpCBC);
            Assert.Equal(2001, CompanyTec.PortCBC);
            Assert.Equal("S", Controller.CONFIG_AUT);
            Assert.Equal("N", Controller.CONFIG_ENVIA_PETROS);
            Assert.Null(PumpService.deviceAddress);
            Assert.Equal(new[] { "1234567890123456" }, Controller.cartoes.Select(c => c.cartoes));
            Assert.Equal(new[] { "04", "05", "08" }, Controller.bicos.Select(b => b.hex));
            Assert.Equal("0", Controller.bicos[2].codigo_produto);
            Assert.Equal(new[] { "GASOLINA COMUM", "DIESEL S10" }, Controller.produtos.Select(p => p.produto));
            Assert.Equal(new[] { "1", "0" }, Controller.produtos.Select(p => p.codigo_produto));
            Assert.Equal(new[] { "0102" }, Controller.config_bombas);
        }

        [Theory]
        [InlineData("5124", 5124)]
        [InlineData("", 2001)]
        public void LerArquivoConfiguracao_SerialViaIpPassaOEnderecoAoPumpService(string porta, short esperada)
        {
            // A sixth field of SERIALIP sends the address and port to PumpService instead of
            // CompanyTec. An empty port again becomes 2001.
            LerConfiguracao("|ETHERNET|127.0.0.1|" + porta + "|S|S|SERIALIP|");

            Assert.Null(CompanyTec.IpCBC);
            Assert.Equal("127.0.0.1", PumpService.deviceAddress);
            Assert.Equal(esperada, PumpService.devicePort);
        }

        [Fact]
        public void Inicio_SemArquivoDeSenha_AbreOCadastroInicial()
        {
            string pasta = Estado.NovaPasta();
            // Um processo com o nome do programa-cliente, que o botão X do cadastro encerra.
            string cliente = Path.Combine(pasta, "BranolixFrentTec");
            // /bin/sleep is copied under the client program's name and started with 30, so it runs
            // for 30 seconds unless the registration form ends it. The test therefore needs a
            // system with /bin/sleep.
            File.Copy("/bin/sleep", cliente);
            // Uma exceção num tratador do cadastro fica com o teste, sem o diálogo de erro do WinForms.
            Exception erro = null;
            // Any exception is stored here and checked at the end, so a handler failure fails the
            // test.
            ThreadExceptionEventHandler guarda = (s, e) => erro = e.Exception;
            Application.ThreadException += guarda;
            try
            {
                using (Process processo = Process.Start(cliente, "30"))
                using (var d = new Dialogos(f =>
                {
                    if (!(f is FormSenha)) return;
                    // O passo do banco, que libera o botão da automação, depende das strings ocultas.
                    Button automacao = (Button)f.Controls.Find("button5", true)[0];
                    automacao.Enabled = true;
                    // The IP box is filled and textBox1 is left empty before button6 is clicked.
                    f.Controls.Find("textBox10", true)[0].Text = "127.0.0.1";
                    f.Controls.Find("textBox1", true)[0].Text = "";
                    ((Button)f.Controls.Find("button6", true)[0]).PerformClick();
                    // The form is closed in finally, so a throwing click cannot leave the modal
                    // form open and block the test.
                    try { automacao.PerformClick(); } finally { f.Close(); }
                }))
                using (var form = new Form1())
                {
                    form.Show();
                    Assert.IsType<FormSenha>(d.Abertos.First());
                    // Sem arquivo de configurações o aviso aparece e o cadastro abre mesmo assim.
                    Assert.Equal(new[] { PumpMessages.gt(), "Porta inválida." }, d.Mensagens.Take(2));
                    Assert.DoesNotContain(Constantes.SenhaCadastrada, d.Mensagens);
                    // The copied process must be gone well before its 30 seconds run out, which
                    // shows the registration ended it.
                    Assert.True(processo.WaitForExit(5000));
                    form.Close();
                }
            }
            finally
            {
                // The handler is removed even when an assertion fails, so it cannot catch
                // exceptions from later tests.
                Application.ThreadException -= guarda;
            }
            Assert.Null(erro);
        }
    }
}
