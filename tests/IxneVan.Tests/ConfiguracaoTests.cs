using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using EzTechInterop;
using Xunit;

namespace IxneVan.Tests
{
    public class ConfiguracaoTests
    {
        private static void LerConfiguracao(params string[] linhas)
        {
            Estado.NovaPasta();
            File.WriteAllLines("CONFIG.QSQ", linhas);
            Controller.lerArquivoConfiguracao();
        }

        [Fact]
        public void LerArquivoConfiguracao_PreencheTodosOsTiposDeRegistro()
        {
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

        [Fact]
        public void LerArquivoConfiguracao_SerialViaIpPassaOEnderecoAoPumpService()
        {
            LerConfiguracao("|ETHERNET|127.0.0.1|5124|S|S|SERIALIP|");

            Assert.Null(CompanyTec.IpCBC);
            Assert.Equal("127.0.0.1", PumpService.deviceAddress);
            Assert.Equal(5124, PumpService.devicePort);
        }

        [Fact]
        public void Inicio_SemArquivoDeSenha_AbreOCadastroInicial()
        {
            Estado.NovaPasta();
            // A carga do cadastro lê as configurações ocultas e falha (strings ocultas); a exceção
            // fica com o teste, sem o diálogo de erro do WinForms.
            ThreadExceptionEventHandler erro = (s, e) => { };
            Application.ThreadException += erro;
            try
            {
                using (var d = new Dialogos())
                using (var form = new Form1())
                {
                    form.Show();
                    Assert.IsType<FormSenha>(d.Abertos.First());
                    Assert.DoesNotContain(Constantes.SenhaCadastrada, d.Mensagens);
                    form.Close();
                }
            }
            finally
            {
                Application.ThreadException -= erro;
            }
        }
    }
}
