/*
 * Tests FrameCriarAbastecimento under pt-BR. The constructor sets the culture, and Dispose
 * restores it and clears the static encerrante. Criar sets encerrante, nozzle and unit price,
 * types the litres, runs an optional check, and clicks button1. The tests check the written
 * record, its checksum and the operation counter, and that invalid input writes nothing.
 */
using System;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using IxneVan.DAO;
using Xunit;

namespace IxneVan.Tests
{
    /// <summary>
    /// FrameCriarAbastecimento sob a cultura pt-BR do posto, com o encerrante posto como a leitura do
    /// banco o poria (a leitura em si falha aqui, com sua mensagem).
    /// </summary>
    public class CriarAbastecimentoTests : IDisposable
    {
        /// <summary>
        /// xUnit builds one instance per test, so each test restores the culture that was in effect
        /// before it.
        /// </summary>
        private readonly CultureInfo cultura = CultureInfo.CurrentCulture;
        private readonly CultureInfo culturaUI = CultureInfo.CurrentUICulture;

        public CriarAbastecimentoTests()
        {
            // pt-BR uses a comma as the decimal separator, so "5,49" means 5.49 and the total
            // shows as "54,90".
            CultureInfo.CurrentCulture = CultureInfo.CurrentUICulture = new CultureInfo("pt-BR");
        }

        public void Dispose()
        {
            CultureInfo.CurrentCulture = cultura;
            CultureInfo.CurrentUICulture = culturaUI;
            // encerrante is static, so clearing it keeps one test's value out of the next.
            FrameCriarAbastecimento.encerrante = null;
        }

        private static void Criar(decimal encerrante, string valorUnit, string litros, Action<Form> conferir = null)
        {
            // Under pt-BR, 12345.67m becomes "12345,67", which is the text the form parses.
            FrameCriarAbastecimento.encerrante = encerrante.ToString();
            using (var form = new FrameCriarAbastecimento { bico = "04", valorUnit = valorUnit })
            {
                form.Show();
                form.Controls["textBox4"].Text = litros;
                conferir?.Invoke(form);
                ((Button)form.Controls["button1"]).PerformClick();
            }
        }

        /// <summary>
        /// With contador 0 the earlier "anterior" line is replaced, giving one line. With contador
        /// 1 the new record is appended, giving two.
        /// </summary>
        [Theory]
        [InlineData(0, 1)]
        [InlineData(1, 2)]
        public void CriarAbastecimento_GravaRegistroComChecksumESobeContador(int contador, int linhas)
        {
            Estado.NovaPasta();
            Form1.contador = contador;
            File.WriteAllText(SysConsts.PATHCRIARABASTECIMENTO, "anterior" + Environment.NewLine);
            File.WriteAllText(SysConsts.ID_OPERACAO, "7");

            using (var d = new Dialogos())
                Criar(12345.67m, "5,49", "10", form => Assert.Equal("54,90", form.Controls["textBox8"].Text));

            string[] registro = File.ReadAllLines(SysConsts.PATHCRIARABASTECIMENTO);
            Assert.Equal(linhas, registro.Length);
            string linha = registro[linhas - 1];
            // The ID file's 7 appears as 0007. The separate pieces 005490, 010000 and 5490 follow
            // the 5.49 unit price, the 10 litres and the 54.90 total.
            Assert.Matches(@"^#0007!01000104\d{8}0007000123456801" + "005490" + "010000" + "5490" + "000701[0-9A-F]{2}\\$$", linha);
            // Index 6 skips "#0007!", and the last three characters (two checksum digits and "$")
            // are cut off, leaving the part the checksum covers.
            string dados = linha.Substring(6, linha.Length - 9);
            Assert.Equal(CompanyTec.geraCheckSumVersao2(dados), linha.Substring(linha.Length - 3, 2));
            // The operation ID in the file goes from 7 to 8 after one record.
            Assert.Equal("8", File.ReadAllText(SysConsts.ID_OPERACAO).Trim());
            Assert.Equal(contador + 1, Form1.contador);
        }

        /// <summary>
        /// Empty litres and a bare "," are both treated as unfilled. 1000 litres is over 999. A
        /// unit price of 10 is over 9. An encerrante of 0 is refused with the 99999999 range
        /// message.
        /// </summary>
        [Theory]
        [InlineData(12345.67, "5,49", "", "Preencha todos os campos")]
        [InlineData(12345.67, "5,49", ",", "Preencha todos os campos")]
        [InlineData(12345.67, "5,49", "1000", "preencha um valor até 999 ")]
        [InlineData(12345.67, "10", "1", "preencha um valor até 9 e")]
        [InlineData(0, "5,49", "10", "preencha um valor até 99999999")]
        public void CampoVazioOuForaDaFaixa_NaoCriaNada(decimal encerrante, string valorUnit, string litros, string mensagem)
        {
            Estado.NovaPasta();
            using (var d = new Dialogos())
            {
                Criar(encerrante, valorUnit, litros);
                Assert.Contains(d.Mensagens, m => m.Contains(mensagem));
            }
            // Neither file is created, and the counter is not raised.
            Assert.False(File.Exists(SysConsts.PATHCRIARABASTECIMENTO));
            Assert.False(File.Exists(SysConsts.ID_OPERACAO));
            Assert.Equal(0, Form1.contador);
        }
    }
}
