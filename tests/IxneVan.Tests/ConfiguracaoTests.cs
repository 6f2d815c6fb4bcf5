using System.IO;
using EzTechInterop;
using Xunit;

namespace IxneVan.Tests
{
    public class ConfiguracaoTests
    {
        [Fact]
        public void LerArquivoConfiguracao_PreencheCartoesBicosProdutosEBombas()
        {
            Estado.NovaPasta();
            File.WriteAllLines("CONFIG.QSQ", new[]
            {
                "|ETHERNET|127.0.0.1||S|N|",
                "|CARTAO|1234567890123456|",
                "|CARTAO| |",
                "|BICO|1|1|04|GASOLINA|1|1|",
                "|BICO|1|2|05|GASOLINA|1|1|",
                "|BOMBA|0102|",
            });
            using (var d = new Dialogos())
                Controller.lerArquivoConfiguracao();
            Assert.Equal("127.0.0.1", CompanyTec.IpCBC);
            Assert.Equal(2001, CompanyTec.PortCBC);
            Assert.Single(Controller.cartoes);
            Assert.Equal(2, Controller.bicos.Count);
            Assert.Single(Controller.produtos);
            Assert.Equal("0102", Controller.config_bombas[0]);
        }
    }
}
