/*
 * Tests Form1's menu and key handlers by calling them through reflection on a new Form1. Dialogos
 * callbacks fill and click the forms they open: the password form in front of the price and
 * certificate menus, the system price form, and the F8 configuration editor. Another test checks
 * the dated lines written by gravarLog.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using EzTechInterop;
using IxneVan.DAO;
using IxneVan.To;
using Xunit;

namespace IxneVan.Tests
{
    public class ConfiguracoesTests
    {
        /// <summary>
        /// These are the names of private Form1 handlers, called through Form1Chama.
        /// </summary>
        private const string Precos = "alterarPrecosIPToolStripMenuItem_Click";
        private const string Certificado = "inserirCertificadoToolStripMenuItem_Click";

        // Chama o tratador privado de Form1, como o menu ou a tecla o chamam.
        private static void Form1Chama(string tratador, EventArgs e)
        {
            // A new Form1 is used for each call and disposed afterwards. The handler gets a null
            // sender and the given event args.
            using (var form1 = new Form1())
                typeof(Form1).GetMethod(tratador, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form1, new object[] { null, e });
        }

        /// <summary>
        /// Single() throws if the name matches no control or more than one.
        /// </summary>
        private static Control Controle(Form form, string nome) => form.Controls.Find(nome, true).Single();

        /// <summary>
        /// A file of "12345678\r\n" accepts "12345678", so the trailing line break is ignored. An
        /// empty file refuses even an empty entry.
        /// </summary>
        [Theory]
        [InlineData(Precos, "12345678\r\n", "12345678", typeof(FormAlterarPrecoSist))]
        [InlineData(Certificado, "12345678\r\n", "12345678", typeof(FormCertificado))]
        [InlineData(Precos, "12345678\r\n", "87654321", null)]
        [InlineData(Certificado, "", "", null)]
        public void Senha_SoASenhaDoArquivoAbreOFormDoMenu(string menu, string arquivo, string digitada, Type esperado)
        {
            Estado.NovaPasta();
            File.WriteAllText(Constantes.pathFileSenha, arquivo);
            bool ficouAberta = false;
            using (var d = new Dialogos(form =>
            {
                if (!(form is Senha)) return;
                Controle(form, "textBox1").Text = digitada;
                ((Button)Controle(form, "button1")).PerformClick();
                // A wrong password leaves the password form visible after OK, and Dialogos closes
                // it afterwards.
                ficouAberta = form.Visible;
            }))
            {
                Form1Chama(menu, EventArgs.Empty);
                Assert.IsType<Senha>(d.Abertos[0]);
                // The form opened after the password form, or null if none opened, must match the
                // expected type.
                Assert.Equal(esperado, d.Abertos.Skip(1).SingleOrDefault()?.GetType());
                Assert.Equal(esperado == null, ficouAberta);
                if (esperado == null)
                    Assert.Equal(new[] { "Senha Incorreta." }, d.Mensagens);
            }
        }

        [Fact]
        public void GravarLog_AcrescentaLinhaDatada()
        {
            string pasta = Estado.NovaPasta();
            FormAlterarPrecoSist.gravarLog("TX: primeira");
            FormAlterarPrecoSist.gravarLog("RX: segunda");
            // Both calls append to the same single file in the new folder, one line each.
            string[] linhas = File.ReadAllLines(Directory.GetFiles(pasta).Single());
            Assert.Equal(2, linhas.Length);
            Assert.EndsWith(" TX: primeira", linhas[0]);
            Assert.EndsWith(" RX: segunda", linhas[1]);
            // The first ten characters of each line are today's date in dd/MM/yyyy.
            Assert.Equal(DateTime.Today, DateTime.ParseExact(linhas[1].Substring(0, 10), "dd/MM/yyyy", null));
        }

        [Fact]
        public void AlterarPrecoSist_BotaoPoeOPrecoDaLinhaNoProdutoDoMesmoCodigoEEnvia()
        {
            Estado.NovaPasta();
            var gasolina = new Produto { nivel_preco = "1", produto = "GASOLINA", codigo_produto = "1" };
            var diesel = new Produto { nivel_preco = "1", produto = "DIESEL", codigo_produto = "2", preco = 4.5m };
            Controller.produtos.Add(gasolina);
            Controller.produtos.Add(diesel);
            // The value -1 marks that the callback never ran, so a result of 0 shows that the form
            // loaded and its list was empty.
            int carregados = -1;
            using (var d = new Dialogos(form =>
            {
                // A carga não lê o banco (strings ocultas): mostra o erro e a lista vem vazia.
                carregados = Controller.precoNivelItens.Count;
                // The added item has code 1, so button1 sets 5.49 on GASOLINA (code 1) and leaves
                // DIESEL (code 2) at 4.5.
                Controller.precoNivelItens.Add(new ItemPrecoSistema { codigo_produto = "1", produto = "GASOLINA", preco = 5.49m });
                ((Button)Controle(form, "button1")).PerformClick();
            }))
            {
                Form1Chama(Precos, EventArgs.Empty);
                Assert.IsType<FormAlterarPrecoSist>(d.Abertos.Single());
                Assert.Equal(0, carregados);
                Assert.Equal(5.49m, gasolina.preco);
                Assert.Equal(4.5m, diesel.preco);
                Assert.Equal(Dados.getGlobalization().MESSAGE_ALTERAR_PRECO, d.Mensagens.Last());
            }
        }

        [Fact]
        public void Formconf_txt_F8MostraESalvaOQueFoiDigitado()
        {
            Estado.NovaPasta();
            File.WriteAllLines("CONFIG.QSQ", new[] { "|ETHERNET|127.0.0.1|2001|" });
            string mostrado = null;
            using (var d = new Dialogos(form =>
            {
                mostrado = Controle(form, "textBox1").Text;
                // The typed text has two lines joined by \r\n, and button1 saves it as two lines
                // of CONFIG.QSQ.
                Controle(form, "textBox1").Text = "|ETHERNET|127.0.0.1|2005|\r\n|CARTAO|1234567890123456|";
                ((Button)Controle(form, "button1")).PerformClick();
            }))
                Form1Chama("Form1_KeyDown", new KeyEventArgs(Keys.F8));
            Assert.StartsWith("|ETHERNET|127.0.0.1|2001|", mostrado);
            Assert.Equal(new[] { "|ETHERNET|127.0.0.1|2005|", "|CARTAO|1234567890123456|" }, File.ReadAllLines("CONFIG.QSQ"));
            // Reading the saved file again shows that the edited ETHERNET line is now the one in
            // effect, with port 2005.
            Controller.lerArquivoConfiguracao();
            Assert.Equal("127.0.0.1", CompanyTec.IpCBC);
            Assert.Equal(2005, CompanyTec.PortCBC);
        }
    }
}
