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
            // Checks the raw file: rewriting IP must replace its line in place, leaving one
            // section header and the original key order.
            Assert.Equal(new[] { "[BRANOLIX]", "IP=COM1", "PORT=2001" }, File.ReadAllLines(ini));
        }
    }
}
