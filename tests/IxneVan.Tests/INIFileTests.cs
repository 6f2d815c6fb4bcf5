using System.IO;
using IxneVan.Dao;
using Xunit;

namespace IxneVan.Tests
{
    public class INIFileTests
    {
        [Fact]
        public void WriteValue_GravaESubstituiAChave()
        {
            string ini = Path.Combine(Estado.NovaPasta(), "Arquivo.ini");
            INIFile.WriteValue("BRANOLIX", "IP", "127.0.0.1", ini);
            INIFile.WriteValue("BRANOLIX", "PORT", "2001", ini);
            Assert.Equal("127.0.0.1", INIFile.ReadValue("BRANOLIX", "IP", ini));

            INIFile.WriteValue("BRANOLIX", "IP", "COM1", ini);
            Assert.Equal("COM1", INIFile.ReadValue("BRANOLIX", "IP", ini));
            Assert.Equal("2001", INIFile.ReadValue("BRANOLIX", "PORT", ini));
            Assert.Equal(new[] { "[BRANOLIX]", "IP=COM1", "PORT=2001" }, File.ReadAllLines(ini));
        }

        // Sem arquivo, seção ou chave, ReadValue devolve o padrão que INIFile passa: PumpMessages.a().
        [Theory]
        [InlineData(null, "BRANOLIX", "IP")]
        [InlineData("[OUTRA]\nIP=1", "BRANOLIX", "IP")]
        [InlineData("[BRANOLIX]\nPORT=2001", "BRANOLIX", "IP")]
        public void ReadValue_SemAChave_DevolveOPadrao(string conteudo, string secao, string chave)
        {
            string ini = Path.Combine(Estado.NovaPasta(), "Arquivo.ini");
            if (conteudo != null) File.WriteAllText(ini, conteudo);
            Assert.Equal(Resources2.PumpMessages.a(), INIFile.ReadValue(secao, chave, ini));
        }
    }
}
