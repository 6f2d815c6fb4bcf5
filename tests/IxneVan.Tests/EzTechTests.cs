/*
 * Drives the EzTech path end to end with xUnit facts. Each test starts a fresh folder, and some
 * also write CONFIG.QSQ and SENHA.QSQ for Controller to read. The tests then call PumpService,
 * CompanyTec, Controller or the console form, and compare the returned or dialog text with strings
 * built from PumpMessages. PumpService keeps static fields, so they are reset by reflection before
 * use. Tests that read transactions drain the queue first.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using EzTechInterop;
using IxneVan.Eztech;
using IxneVan.To;
using Resources2;
using Xunit;

namespace IxneVan.Tests
{
    /// <summary>
    /// Caminho EzTech: o CONFIG.QSQ com SERIALIP leva o programa ao PumpService, que fala com o
    /// stand-in do controlador (hoses 11 e 12 na bomba 1, lado 1; 21 e 22 na bomba 2, lado 2).
    /// O estado do controlador é compartilhado entre os testes: cada teste esvazia antes o que lê.
    /// </summary>
    public class EzTechTests
    {
        private static void ZeraPumpService(string campo, object valor)
        {
            // Static field, so the target is null. GetField returns null for an unknown name, so a
            // misspelled campo fails with NullReferenceException at SetValue.
            typeof(PumpService).GetField(campo, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, valor);
        }

        // Pasta nova com o CONFIG.QSQ do caminho EzTech (o bico 07 não tem hose no controlador)
        // e o driver aberto como no início do programa.
        private static void Inicia()
        {
            Estado.NovaPasta();
            // pt-BR formats decimals with a comma, which is why the assertions expect text such as
            // 10,98 and 5,49.
            CultureInfo.CurrentCulture = new CultureInfo("pt-BR");
            // The five BICO lines give Controller.bicos five entries in this order, and the
            // index-based assertions below rely on that order.
            File.WriteAllLines("CONFIG.QSQ", new[]
            {
                "|ETHERNET|127.0.0.1|5123|S|S|SERIALIP|",
                "|BICO|1|1|04|GASOLINA COMUM|1|1|",
                "|BICO|1|2|05|ETANOL|1|2|",
                "|BICO|1|4|07|GASOLINA ADITIVADA|1|4|",
                "|BICO|2|3|08|DIESEL S10|1|3|",
                "|BICO|2|4|09|GASOLINA COMUM|1|1|",
            });
            File.WriteAllText("SENHA.QSQ", "12345678");
            // Must run after both files are written, since it reads them from the new folder.
            Controller.lerArquivoConfiguracao();
            // Reset after reading the config so the next Initialize call opens the driver again
            // instead of treating it as already open.
            ZeraPumpService("driverOpen", false);
        }

        private static Bico BicoHex(string hex)
        {
            // Single throws when no bico or more than one has the hex, so each hex in CONFIG.QSQ
            // must be unique.
            return Controller.bicos.Single(b => b.hex == hex);
        }

        private static void EsvaziaTransacoes()
        {
            // Keeps reading while the reply starts with the transaction-id prefix. It stops at the
            // first reply that does not, such as the no-pending message checked later.
            while (PumpService.ReadTransaction().StartsWith(PumpMessages.BATALHA_TRANSACITONID())) { }
        }

        [Fact]
        public void Initialize_PreencheHoseBombaELadoSoDosBicosDoControlador()
        {
            Inicia();
            using (new Dialogos())
                Assert.True(CompanyTec.ConectaAutomacao());

            Assert.Equal("127.0.0.1", PumpService.deviceAddress);
            Assert.Null(CompanyTec.IpCBC);
            // Hoses follow the BICO line order. The third entry, hex 07, keeps 0 for hose, pump
            // and side.
            Assert.Equal(new[] { 11, 12, 0, 21, 22 }, Controller.bicos.Select(b => b.hoseId));
            Assert.Equal(new[] { 1, 1, 0, 2, 2 }, Controller.bicos.Select(b => b.pumpId));
            Assert.Equal(new short[] { 1, 1, 0, 2, 2 }, Controller.bicos.Select(b => b.side));
        }

        [Fact]
        public void Initialize_SemEndereco_AvisaERetornaFalse()
        {
            // No Inicia here, so no CONFIG.QSQ exists. Initialize has no address, must return
            // false, and must raise exactly one message.
            Estado.NovaPasta();
            ZeraPumpService("driverOpen", false);
            using (var d = new Dialogos())
            {
                Assert.False(PumpService.Initialize());
                Assert.Equal(new[] { PumpMessages.GENERAL_ERR0R_INIT_DRIVE_DYNAMIC() }, d.Mensagens);
            }
        }

        [Fact]
        public void Preset_Autorizado_ApareceNaTransacao_PresetZeroNaoEnviaNada()
        {
            Inicia();
            PumpService.Initialize();
            EsvaziaTransacoes();
            Bico bico = BicoHex("04");

            // 10.98m is written as 10,98 under pt-BR. A zero preset returns an empty string.
            Assert.Contains(PumpMessages.BATALHA_SETA_DETAIL3() + "10,98", PumpService.PresetHose(10.98m, bico));
            Assert.Equal("", PumpService.PresetHose(0, bico));
            // The authorization reply is the billlocking prefix followed by 0.
            Assert.Equal(PumpMessages.BATALHA_ERROR_BILLLOCKING_HOSE() + "0", PumpService.AuthorizePump(bico.hoseId, bico.side));

            string transacao = PumpService.ReadTransaction();
            Assert.Contains(PumpMessages.BATALHA_HOSE() + "4" + PumpMessages.BATALHA_LINE_END(), transacao);
            // Quantity 2 at price 5,49 gives 2 × 5,49 = 10,98, the amount preset above.
            Assert.Contains(PumpMessages.BATALHA_QUANTITY() + "2" + PumpMessages.BATALHA_LINE_END(), transacao);
            Assert.Contains(PumpMessages.BATALHA_AMOUNT() + "10,98" + PumpMessages.BATALHA_LINE_END(), transacao);
            Assert.Contains(PumpMessages.BATALHA_PRICE() + "5,49" + PumpMessages.BATALHA_LINE_END(), transacao);
            // Lida, a transação sai da lista: nada mais pendente.
            Assert.Equal(PumpMessages.BATALHA_ERROR_PENDEN_TRANSACTION() + "0", PumpService.ReadTransaction());
        }

        [Fact]
        public void GetHoseState_ComAutorizacao_MudaOStatusLido()
        {
            Estado.NovaPasta();
            // Hose 21 livre no controlador (status 0), com os preços que já tinha.
            EzTech.Api.SetHoseDetails(21, 2, 2, 2, 2, 6.19, 6.29, 0, 0, 1, 0, 0, 0);

            Assert.EndsWith(PumpMessages.PUMP_INFO_STATUS() + "0", PumpService.GetHoseState(21, false));
            Assert.EndsWith(PumpMessages.BATALHA_PUMPSTATUS_NAME() + EzTech.TPumpState.Livre, PumpService.ReadHoseStatus(21));
            // Passing true authorizes, yet this reply still shows the status read before
            // authorizing (0). The next read without authorization shows 1.
            Assert.EndsWith(PumpMessages.PUMP_INFO_STATUS() + "0" + PumpMessages.PUMP_INFO_AUTHORIZED(), PumpService.GetHoseState(21, true));
            Assert.EndsWith(PumpMessages.PUMP_INFO_STATUS() + "1", PumpService.GetHoseState(21, false));
            Assert.EndsWith(PumpMessages.BATALHA_PUMPSTATUS_NAME() + EzTech.TPumpState.Autorizada, PumpService.ReadHoseStatus(21));
        }

        [Fact]
        public void RegisterTag_AntesDeLoadTags_InformaListaNaoCarregada()
        {
            Estado.NovaPasta();
            // Clearing controllerSerials returns PumpService to its state before LoadTags, so
            // RegisterTag must answer with the not-loaded message.
            ZeraPumpService("controllerSerials", null);
            Assert.Equal(PumpMessages.BATALHA_ERROR_VALUE_LIST_KYIL_NOT_LOADED(), PumpService.RegisterTag("A1B2C304"));
        }

        [Fact]
        public void RegisterTag_CodigoConhecidoReescreve_CodigoNovoAcrescenta()
        {
            Estado.NovaPasta();
            // LoadTags fills the list RegisterTag checks against. Codes come back left-padded with
            // zeros to 16 characters.
            string tags = PumpService.LoadTags();
            Assert.Contains(PumpMessages.TAG_INFO_CONTROLLERCODE() + "00000000A1B2C304", tags);
            Assert.Contains(PumpMessages.TAG_INFO_CONTROLLERCODE() + "00000000A1B2C309", tags);

            Assert.Equal(PumpMessages.BATALHA_ERROR_VALUE_KYIL_PRESENT() + "00000000A1B2C304" + PumpMessages.BATALHA_ERROR_ALREADY_CADASTRATED(),
                PumpService.RegisterTag("a1b2c304"));
            Assert.Contains(PumpMessages.TAG_INFO_DESCRIPTION() + PumpMessages.kyy_description11() + "11", PumpService.LoadTags());

            // An unknown code is padded the same way in the reply and added as a new tag.
            Assert.Equal(PumpMessages.BATALHA_ERROR_VALUE_KYIL_PRESENT() + "00000000DEADBEEF" + PumpMessages.BATALHA_ERROR_CADASTRATED_SUCCESSFULLY(),
                PumpService.RegisterTag("DEADBEEF"));
            int numHose = 0;
            // One short receives all five trailing ref outputs, because only codigo is checked.
            short r = 0;
            string descricao = null, endereco = null, serial = null, codigo = null;
            // The new tag reads back at index 23 with result 0, and its code is stored as typed,
            // uppercase and unpadded.
            Assert.Equal(0, EzTech.Api.GetTagConfig(23, ref numHose, ref descricao, ref endereco, ref serial, ref codigo, ref r, ref r, ref r, ref r, ref r));
            Assert.Equal("DEADBEEF", codigo);
        }

        [Fact]
        public void SendPricesEUnlockNozzles_ReportamPorBico()
        {
            Inicia();
            PumpService.Initialize();
            EsvaziaTransacoes();
            // Raising the first product from 5,49 to 5,79 makes SendPrices report both prices for
            // each hose of that product.
            Controller.produtos[0].preco = 5.79m;

            using (var d = new Dialogos())
            {
                Controller.SendPrices();
                Controller.UnlockNozzles();

                // Gasolina comum, nível 1: bico 1 (hose 11) e bico 4 (hose 22).
                Assert.Equal(
                    PumpMessages.BATALHA_SETA_DETAIL() + "1" + PumpMessages.BATALHA_SEPARATOR() + "11" + PumpMessages.BATALHA_SETA_DETAIL2() + "5,49" + PumpMessages.BATALHA_SETA_DETAIL3() + "5,79" + PumpMessages.BATALHA_SETA_DETAIL_END() +
                    PumpMessages.BATALHA_SETA_DETAIL() + "4" + PumpMessages.BATALHA_SEPARATOR() + "22" + PumpMessages.BATALHA_SETA_DETAIL2() + "5,49" + PumpMessages.BATALHA_SETA_DETAIL3() + "5,79" + PumpMessages.BATALHA_SETA_DETAIL_END(),
                    d.Mensagens[0]);
                // Quatro bicos autorizados e o bico 07, sem hose, com o erro do controlador.
                string[] partes = d.Mensagens[1].Split(new[] { PumpMessages.PUMP_INFO_AUTHORIZED() }, StringSplitOptions.None);
                // Splitting on the authorized marker leaves five pieces. The third, matching the
                // third bico in config order, starts with the -1 hose-state error.
                Assert.Equal(5, partes.Length);
                Assert.StartsWith(PumpMessages.BATALHA_ERROR_GET_HOSESTATE() + "-1" + PumpMessages.BlankText(), partes[2]);
            }
            // Autorizado, o preço enviado (preset) vira a transação do hose 11.
            Assert.Contains(PumpMessages.BATALHA_AMOUNT() + "5,79", PumpService.ReadTransaction());
        }

        [Fact]
        public void Console_PresetAutorizaELeTransacaoPelosBotoes()
        {
            Inicia();
            PumpService.Initialize();
            EsvaziaTransacoes();
            using (var form = new ConsoleComandosEzetech())
            {
                Func<string, string> clica = nome =>
                {
                    // Calls the private handler nome_Click with a null sender and returns what the
                    // form wrote into txtRetorno.
                    form.GetType().GetMethod(nome + "_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { null, EventArgs.Empty });
                    return form.Controls["txtRetorno"].Text;
                };
                // Hose 12 at 7,98: the preset reply shows the current price 3,99, and the
                // transaction quantity is 7,98 / 3,99 = 2.
                form.Controls["txtHose"].Text = "12";
                form.Controls["txtValor"].Text = "7,98";

                Assert.Contains(PumpMessages.BATALHA_SETA_DETAIL2() + "3,99" + PumpMessages.BATALHA_SETA_DETAIL3() + "7,98", clica("btPreset"));
                Assert.Equal(PumpMessages.BATALHA_ERROR_BILLLOCKING_HOSE() + "0", clica("btAutorizaBomba"));
                Assert.Contains(PumpMessages.BATALHA_QUANTITY() + "2" + PumpMessages.BATALHA_LINE_END(), clica("btTransacao"));
            }
        }
    }
}
