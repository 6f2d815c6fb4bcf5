/*
 * Tests the CompanyTec automation path against ServidorCbc, a local substitute concentrator whose
 * positions, prices, cards and pump settings the tests can read and change. Posto puts that server
 * in a new folder, writes a CONFIG.QSQ and a password file pointing at it, and Dispose tears it
 * down again. Conecta is called before anything that talks to the server, or Form1 is opened and
 * does the same work itself. A test then changes server state, calls a Controller or CompanyTec
 * method, and checks Controller.bicos, the server lists and the messages that Dialogos closed. The
 * last few tests use raw TcpListeners to check a timeout, a reply split into two segments and the
 * checksum.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using CbcController;
using IxneVan.DAO;
using Xunit;

namespace IxneVan.Tests
{
    public class CompanyTecTests
    {
        /// <summary>
        /// Expected statuses and message texts come from this object, so the assertions follow
        /// whatever text it returns rather than literal strings.
        /// </summary>
        private static readonly Globalization G = Dados.getGlobalization();
        /// <summary>
        /// The server keeps prices in thousandths and the controller shows them as decimals. For
        /// example, 4321 on the server is read as 4.321m, which is the same conversion applied here
        /// to the starting price.
        /// </summary>
        private const decimal PRECO_INICIAL = ServidorCbc.PRECO_INICIAL / 1000m;

        /// <summary>
        /// Um posto de teste: pasta nova, o concentrador substituto numa porta livre de 127.0.0.1 e
        /// o CONFIG.QSQ de exemplo apontando para ele. Conecta faz o que Form1_Load faz.
        /// </summary>
        private sealed class Posto : IDisposable
        {
            /// <summary>
            /// The real port is read from Cbc.Porta after Iniciar, so the server must be started
            /// before the ETHERNET line below is written.
            /// </summary>
            public readonly ServidorCbc Cbc = new ServidorCbc(0);
            /// <summary>
            /// GridBico is public because Controller.Initialize fills it and a test may inspect it;
            /// the other grids stay local to Conecta.
            /// </summary>
            public readonly DataGridView GridBico = new DataGridView();
            private readonly Form tela = new Form();

            public Posto(params string[] linhasExtras)
            {
                // Every file below is written by relative name, so it lands in the new folder and
                // no earlier test's files are seen.
                Estado.NovaPasta();
                Cbc.Iniciar();
                // There are four nozzles on two pumps, and GASOLINA COMUM sits on hex 04 and 09
                // with product code 1. The price and highlight tests depend on that pairing, and
                // extra lines from a test are appended after these.
                File.WriteAllLines("CONFIG.QSQ", new[]
                {
                    "|ETHERNET|127.0.0.1|" + Cbc.Porta + "|S|S|",
                    "|CARTAO|1234567890123456|",
                    "|CARTAO|6543210987654321|",
                    "|BICO|1|1|04|GASOLINA COMUM|1|1|",
                    "|BICO|1|2|05|ETANOL|1|2|",
                    "|BICO|2|3|08|DIESEL S10|1|3|",
                    "|BICO|2|4|09|GASOLINA COMUM|1|1|",
                    "|BOMBA|0102|",
                }.Concat(linhasExtras));
                // Form1 reports Constantes.SenhaCadastrada on startup when this file exists, as
                // the first test checks.
                File.WriteAllText(Constantes.pathFileSenha, "12345678");
            }

            public void Conecta()
            {
                DataGridView gridCartao = new DataGridView();
                DataGridView gridProduto = new DataGridView();
                TextBox log = new TextBox();
                Label hora = new Label();
                // The controls are placed on a shown form before Initialize so that Controller
                // works with live grids; log and hora are handed over by ref.
                tela.Controls.AddRange(new Control[] { GridBico, gridCartao, gridProduto, log, hora });
                tela.Show();
                Controller.Initialize(GridBico, gridCartao, gridProduto, ref log, ref hora);
                // The assertion fails the test at once if the socket handshake fails. Atualiza
                // then loads statuses and prices so later server changes can be compared against a
                // known state.
                Assert.True(CompanyTec.ConectaAutomacao());
                Atualiza();
            }

            // O que Form1.AtualizaPrecos faz no caminho CompanyTec.
            public void Atualiza()
            {
                // The out argument writes straight into the static statusPista, which
                // RefreshNozzleStatus then maps onto Controller.bicos.
                CompanyTec.ObtemSituacaoPista(out CompanyTec.statusPista);
                Controller.RefreshNozzleStatus();
            }

            public void Dispose()
            {
                // The client disconnects before the server stops, and the form is disposed last.
                CompanyTec.DesconectaAutomacao();
                Cbc.Parar();
                tela.Dispose();
            }
        }

        [Fact]
        public void Inicio_Form1ConectaNoConcentradorEPreencheStatusCanaisPrecosEHora()
        {
            using (var posto = new Posto())
            using (var d = new Dialogos())
            using (var form = new Form1())
            {
                // No Conecta here: Form1's own load reads the configuration and connects, and the
                // asserts check the results.
                form.Show();

                Label conexao = (Label)form.Controls.Find("lbConexaoAutomacaoInicial", true)[0];
                Assert.Equal(Constantes.ConectouAutomacao, conexao.Text);
                Assert.Equal(Color.GreenYellow, conexao.BackColor);
                Assert.Contains(Constantes.SenhaCadastrada, d.Mensagens);
                // One channel is listed per BICO line, in file order.
                Assert.Equal(new[] { "1", "2", "5", "6" }, Controller.bicos.Select(b => b.canal));
                Assert.All(Controller.bicos, b => Assert.Equal(G.STATUS_LIVRE, b.status));
                Assert.All(Controller.bicos, b => Assert.Equal(PRECO_INICIAL, b.preco));
                Assert.Equal(ServidorCbc.POSICOES, CompanyTec.statusPista.Length);
                Assert.Contains(DateTime.Now.ToString("dd/MM/yy"), form.Controls.Find("lblTimer", true)[0].Text);
                form.Close();
            }
        }

        [Fact]
        public void Atualizar_LeStatusDaPistaEPrecoSoDosBicosLivres()
        {
            using (var posto = new Posto())
            using (var d = new Dialogos())
            {
                posto.Conecta();
                // Position index 1 set to 'A' makes bicos[2] (hex 08) report Abastecendo. Its
                // price stays at the starting value although 08 is set to 6000, so prices are only
                // taken for free nozzles.
                posto.Cbc.Posicoes[1] = 'A';
                // Each hex maps to two price levels: 4321 becomes preco 4.321 and 4400 becomes
                // preco2 4.4.
                posto.Cbc.Precos["04"] = new[] { 4321, 4400 };
                posto.Cbc.Precos["08"] = new[] { 6000, 6100 };

                posto.Atualiza();

                Assert.Equal(G.STATUS_LIVRE, Controller.bicos[0].status);
                Assert.Equal(4.321m, Controller.bicos[0].preco);
                Assert.Equal(4.4m, Controller.bicos[0].preco2);
                Assert.Equal(nameof(CompanyTecHelper.TipoStatusBico.Abastecendo), Controller.bicos[2].status);
                Assert.Equal(PRECO_INICIAL, Controller.bicos[2].preco);
            }
        }

        [Fact]
        public void EnviarCartoes_GravaNoConcentradorSoOsDe16Digitos()
        {
            // The extra card has 15 digits, so SendCards reports it with MESSAGE_CARTAO_DIGITOS
            // and sends only the two 16-digit cards.
            using (var posto = new Posto("|CARTAO|123456789012345|"))
            using (var d = new Dialogos())
            {
                posto.Conecta();

                Controller.SendCards();

                Assert.Equal(new[] { "1234567890123456", "6543210987654321" }, posto.Cbc.Cartoes);
                Assert.Equal(new[] { G.MESSAGE_CARTAO_DIGITOS + "123456789012345", G.MESSAGE_GRAVADO_CARTAO }, d.Mensagens);
            }
        }

        [Fact]
        public void EnviarPrecos_OPrecoDigitadoNaGradeVaiParaOsBicosDoProdutoEAAtualizacaoMostra()
        {
            using (var posto = new Posto())
            using (var d = new Dialogos())
            using (var form = new Form1())
            {
                form.Show();
                DataGridView produtos = Controle<DataGridView>(form, "dgFilho");
                // Column 2 of product row 0 is the GASOLINA COMUM price. The edit goes through
                // EditingControl so the grid's own parsing runs, and 4.899m.ToString() uses the
                // current culture.
                produtos.CurrentCell = produtos.Rows[0].Cells[2];
                Assert.True(produtos.BeginEdit(true));
                produtos.EditingControl.Text = 4.899m.ToString();
                Assert.True(produtos.EndEdit());

                // After both clicks the value has reached the server and been read back into
                // Controller.bicos.
                Controle<Button>(form, "btAtivaBicos").PerformClick();
                Controle<Button>(form, "btAtualizaPrecos").PerformClick();

                // 4.899 is sent as 4899 to both hexes of the product (04 and 09), while 05
                // (ETANOL) keeps the starting price.
                Assert.Equal(4899, posto.Cbc.Precos["04"][0]);
                Assert.Equal(4899, posto.Cbc.Precos["09"][0]);
                Assert.Equal(ServidorCbc.PRECO_INICIAL, posto.Cbc.Precos["05"][0]);
                Assert.Equal(new[] { 4.899m, PRECO_INICIAL, PRECO_INICIAL, 4.899m }, Controller.bicos.Select(b => b.preco));
                // The success message is one text for each nozzle of the product (1 and 4), joined
                // into a single dialog.
                Assert.Equal(new[] { Constantes.SenhaCadastrada, string.Concat(new[] { "1", "4" }.Select(b => b + " GASOLINA COMUM " + 4.899m + G.TEXT_FORMATO_NIVEL_PRECO + "1" + G.TEXT_CONCLUSAO_PRECO)) }, d.Mensagens);
                form.Close();
            }
        }

        [Fact]
        public void EnviarPrecos_PrecoRecusadoPeloConcentrador_DizNaoEnviado()
        {
            using (var posto = new Posto())
            using (var d = new Dialogos())
            {
                posto.Conecta();
                // produtos[1] is ETANOL, the second distinct product. The server refuses 12.345,
                // so the price of hex 05 is unchanged and the message ends with TEXT_ERRO_PRECO.
                Controller.produtos[1].preco = 12.345m;

                Controller.SendPrices();

                Assert.Equal(ServidorCbc.PRECO_INICIAL, posto.Cbc.Precos["05"][0]);
                Assert.Equal(new[] { "2 ETANOL " + 12.345m + G.TEXT_FORMATO_NIVEL_PRECO + "1" + G.TEXT_ERRO_PRECO }, d.Mensagens);
            }
        }

        [Fact]
        public void PortaSerialTambemConfigurada_ComandosVaoPeloSocketQueRespondeu()
        {
            // The extra COM line does not open a serial port: portaSerial stays null, statuses
            // load, and no message appears, so commands went over the socket that answered.
            using (var posto = new Posto("|COM|1|"))
            using (var d = new Dialogos())
            {
                posto.Conecta();

                Assert.Null(CompanyTec.portaSerial);
                Assert.All(Controller.bicos, b => Assert.Equal(G.STATUS_LIVRE, b.status));
                Assert.Empty(d.Mensagens);
            }
        }

        [Fact]
        public void Desbloquear_LiberaAsPosicoesDeTodosOsBicos()
        {
            using (var posto = new Posto())
            using (var d = new Dialogos())
            {
                posto.Conecta();
                // Both positions of pump 1 are blocked. UnlockNozzles turns them back into 'L' and
                // reports every nozzle in one message.
                posto.Cbc.Posicoes[0] = 'B';
                posto.Cbc.Posicoes[1] = 'B';

                Controller.UnlockNozzles();

                Assert.Equal("LL", new string(posto.Cbc.Posicoes, 0, 2));
                Assert.Equal(new[] { string.Concat(Controller.bicos.Select(b => b.bico + G.TEXT_ESPACO + b.produto + G.TEXT_UNLOCKED)) }, d.Mensagens);
            }
        }

        [Fact]
        public void ConfiguracoesDeBomba_GravaNoConcentrador()
        {
            using (var posto = new Posto())
            using (var d = new Dialogos())
            {
                posto.Conecta();

                Controller.SendPumpConfigs();

                Assert.Equal(new[] { "0102" }, posto.Cbc.ConfiguracoesBomba);
                Assert.Equal(new[] { G.MESSAGE_ENVIADO_CONFIG_BOMBA }, d.Mensagens);
            }
        }

        [Fact]
        public void VerificarConcentrador_LimpaAMemoriaDeCartoesEEmiteLeitura()
        {
            using (var posto = new Posto())
            using (var d = new Dialogos())
            {
                posto.Conecta();
                // A card is stored on the server first, so the test can show that
                // CheckCompanyConnection empties the card memory.
                posto.Cbc.Cartoes.Add("1234567890123456");

                Controller.CheckCompanyConnection();

                Assert.Empty(posto.Cbc.Cartoes);
                Assert.Equal(new[] { G.MESSAGE_ATUALIZADO_STATUS }, d.Mensagens);
            }
        }

        [Fact]
        public void Destaque_SelecionarUmProdutoColoreSoOsSeusBicos()
        {
            using (var posto = new Posto())
            using (var d = new Dialogos())
            using (var form = new Form1())
            {
                form.Show();
                DataGridView bicos = Controle<DataGridView>(form, "dgPai");

                // Selecting row 0 (GASOLINA COMUM) paints the price cells of nozzles 1 and 4
                // yellow and leaves the others white.
                Controle<DataGridView>(form, "dgFilho").Rows[0].Selected = true;

                Assert.Equal(new[] { Color.Yellow, Color.White, Color.White, Color.Yellow },
                    bicos.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[G.PRECO].Style.BackColor));
                form.Close();
            }
        }

        [Fact]
        public void CriarAbastecimento_DuploCliqueNumBicoAbreOFormularioComHexEPreco()
        {
            FrameCriarAbastecimento aberto = null;
            using (var posto = new Posto())
            using (var d = new Dialogos(f => aberto = f as FrameCriarAbastecimento ?? aberto))
            using (var form = new Form1())
            {
                form.Show();
                DataGridView bicos = Controle<DataGridView>(form, "dgPai");
                bicos.CurrentCell = bicos.Rows[1].Cells[5];

                // OnCellDoubleClick is protected, so reflection raises CellDoubleClick as a user
                // double-click would. Row 1 is hex 05, and the form receives that hex and its unit
                // price.
                typeof(DataGridView).GetMethod("OnCellDoubleClick", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(bicos, new object[] { new DataGridViewCellEventArgs(5, 1) });

                Assert.NotNull(aberto);
                Assert.Equal("05", aberto.bico);
                Assert.Equal(PRECO_INICIAL.ToString(), aberto.valorUnit);
                form.Close();
            }
        }

        [Fact]
        public void RespostaDeTamanhoErrado_ERecusada()
        {
            using (var posto = new Posto())
            using (var d = new Dialogos())
            {
                posto.Conecta();

                string str;
                // With these arguments the call returns false and leaves str empty, because the
                // server's reply does not have the expected size.
                Assert.False(CompanyTec.CartoesLiberadoBloqueadoAutomacao(out str, "16", true));
                Assert.Equal(string.Empty, str);
            }
        }

        [Fact]
        public void SemRespostaNoPrazoDoSocket_ContaTimeout()
        {
            Estado.NovaPasta();
            // The listener accepts the connection but never reads or writes, so the client's
            // socket wait runs out.
            TcpListener mudo = new TcpListener(IPAddress.Loopback, 0);
            mudo.Start();
            try
            {
                using (var d = new Dialogos())
                {
                    // IpCBC and PortCBC are set directly, with no CONFIG.QSQ, because
                    // ConectaAutomacao reads only these fields.
                    CompanyTec.IpCBC = "127.0.0.1";
                    CompanyTec.PortCBC = ((IPEndPoint)mudo.LocalEndpoint).Port;

                    Assert.False(CompanyTec.ConectaAutomacao());

                    // A single attempt counts one timeout and leaves statusPista empty.
                    Assert.Equal(1, CompanyTec.contadorTimeout);
                    Assert.Empty(CompanyTec.statusPista);
                    CompanyTec.DesconectaAutomacao();
                }
            }
            finally
            {
                mudo.Stop();
            }
        }

        [Fact]
        public void RespostaEmDoisSegmentos_EJuntadaAntesDeLida()
        {
            Estado.NovaPasta();
            TcpListener cbc = new TcpListener(IPAddress.Loopback, 0);
            cbc.Start();
            // The reply is "!", the situation ("S" followed by one 'L' per position), the checksum
            // of the situation, and "$".
            string situacao = "S" + new string('L', ServidorCbc.POSICOES);
            byte[] resposta = Encoding.ASCII.GetBytes("!" + situacao + CompanyTec.geraCheckSumVersao2(situacao) + "$");
            Task servidor = Task.Run(() =>
            {
                using (TcpClient cliente = cbc.AcceptTcpClient())
                {
                    NetworkStream fluxo = cliente.GetStream();
                    // The server reads the request (up to 64 bytes), sends the first 20 bytes,
                    // pauses 300 ms, and then sends the rest. The client has to join both segments
                    // before it parses the reply.
                    fluxo.Read(new byte[64], 0, 64);
                    fluxo.Write(resposta, 0, 20);
                    Thread.Sleep(300);
                    fluxo.Write(resposta, 20, resposta.Length - 20);
                    Thread.Sleep(300);
                }
            });
            try
            {
                CompanyTec.IpCBC = "127.0.0.1";
                CompanyTec.PortCBC = ((IPEndPoint)cbc.LocalEndpoint).Port;

                Assert.True(CompanyTec.ConectaAutomacao());
                Assert.All(CompanyTec.statusPista, s => Assert.Equal(CompanyTecHelper.TipoStatusBico.Liberado, s.Status));
                // The server task is waited on before disconnecting, so its second write and pause
                // are finished.
                servidor.Wait();
                CompanyTec.DesconectaAutomacao();
            }
            finally
            {
                cbc.Stop();
            }
        }

        [Fact]
        public void CheckSum_SomaModulo256EmDoisDigitosHex()
        {
            // 'd' is 0x64 (100). Three of them sum to 300, and 300 mod 256 is 44, which is "2C" in
            // two uppercase hex digits.
            Assert.Equal("2C", CompanyTec.geraCheckSumVersao2("ddd"));
        }

        private static T Controle<T>(Form form, string nome) where T : Control
        {
            // The search looks through nested controls and takes the first match. It throws if the
            // name is missing or the control is of another type.
            return (T)form.Controls.Find(nome, true)[0];
        }
    }
}
