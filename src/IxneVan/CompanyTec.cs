/*
 * Talks to an automation controller over either a TCP socket or a serial port, using framed ASCII
 * requests made of "!", a command code, data, a two-hex-digit checksum and "$". ConectaAutomacao
 * chooses the link and probes it with the status query. The command methods each build a request
 * and pass it to Comando, which holds LOCK_COMANDOS, sends the request, waits in leRetorno and
 * checks the reply length. The link, the probe result and the last logged tx/rx texts live in
 * static fields shared by every caller. leRetorno closes the serial port after each read, so
 * Comando reopens it before the next send.
 */
using System;
using System.IO.Ports;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace IxneVan
{
    public class CompanyTec
    {
        /// <summary>
        /// Held by Comando for the whole send-and-read, so requests sent through it do not
        /// interleave frames on the shared link or on the shared rx/tx texts.
        /// </summary>
        public static object LOCK_COMANDOS = new object();
        /// <summary>
        /// When non-null it takes priority over clientSocket in Comando and leRetorno. Between
        /// commands it is normally closed, because leRetorno closes it after each read.
        /// </summary>
        public static SerialPort portaSerial = null;
        /// <summary>
        /// Filled by the probe in ConectaAutomacao with the status entries read on connection.
        /// </summary>
        public static CompanyTecHelper.StatusBico[] statusPista = null;
        public static Socket clientSocket = null;
        /// <summary>
        /// Used together with IpCBC to build the TCP endpoint.
        /// </summary>
        public static int PortCBC = 0;
        /// <summary>
        /// Last reply or error text, set by Comando for display and logging. Methods shadow this
        /// name with their own local or ref variables, which are a different variable.
        /// </summary>
        public static string rx = null;
        public static string tx = null;
        /// <summary>
        /// Counts consecutive read timeouts in Comando; any other outcome resets it to zero.
        /// </summary>
        public static int contadorTimeout = 0;
        public static bool automacaoConectada = false;
        /// <summary>
        /// When non-null, TCP is tried first. IPAddress.Parse throws on malformed text, and the
        /// catch below reports that in a message box.
        /// </summary>
        public static string IpCBC = null;

        /// <summary>
        /// Tries TCP first when IpCBC is set, then the serial port named in Controller.porta, then
        /// the EzTech service; the later ones are tried only if nothing earlier connected.
        /// </summary>
        public static bool ConectaAutomacao()
        {
            if (IpCBC != null)
            {
                try
                {
                    // Create a TCP/IP  socket.
                    clientSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                    // Each Receive in leRetorno can block for up to 3 s, so one read can run past
                    // the timeout that leRetorno was given.
                    clientSocket.ReceiveTimeout = 3000;
                    clientSocket.SendTimeout = 1000;
                    clientSocket.Connect(new IPEndPoint(IPAddress.Parse(IpCBC), PortCBC));
                    // Cleared before probing so that only a valid status reply counts as
                    // connected. A socket that connects but fails the probe stays assigned to
                    // clientSocket.
                    automacaoConectada = false;
                    if (ObtemSituacaoPista(out statusPista))
                    {
                        automacaoConectada = true;
                    }
                }
                catch (Exception e)
                {
                    MessageBox.Show("Indentificando automação\n" + e.Message);
                }
            }

            // Runs only when the TCP attempt did not connect. "Nenhum" in Controller.porta means
            // no serial port is configured.
            if (!automacaoConectada && Controller.porta != null && !Controller.porta.Trim().Equals("Nenhum"))
            {
                FormSenha.matarProcesso("CBC");
                FormSenha.matarProcesso("BRFlex");
                try
                {
                    // 9600 baud, no parity, 8 data bits, 1 stop bit, ASCII text, with DTR raised
                    // and RTS off.
                    portaSerial = new SerialPort(Controller.porta, 9600, Parity.None, 8, StopBits.One);
                    portaSerial.RtsEnable = false;
                    portaSerial.DtrEnable = true;
                    portaSerial.Encoding = System.Text.Encoding.ASCII;
                    portaSerial.WriteTimeout = 500;
                    portaSerial.Open();
                    //se uma porta não existe no windows vai dar erro e retornar false
                    //mas a porta pode está fechada porque é selecionada como porta da automação
                    if (portaSerial.IsOpen)
                    {
                        //se conseguiu obter a situação da pista é porque existe um cbc ou bftv na porta
                        if (ObtemSituacaoPista(out statusPista))
                        {
                            automacaoConectada = true;
                        }
                        // After a failed probe the port is closed and disposed, but portaSerial
                        // still holds the reference. After a successful probe the port is left as
                        // leRetorno closed it, and Comando reopens it per command.
                        if (!automacaoConectada)
                        {
                            portaSerial.Close();
                            portaSerial.Dispose();
                        }
                    }
                }
                catch (Exception e)
                {
                    MessageBox.Show(e.Message);
                }
            }

            // The EzTech service is the last fallback: it is tried only when a device address is
            // set and neither earlier link answered.
            if (EzTechInterop.PumpService.deviceAddress != null)
            {
                if (!automacaoConectada)
                {
                    automacaoConectada = EzTechInterop.PumpService.Initialize();
                }
            }

            return automacaoConectada;
        }

        public static bool ObtemSituacaoPista(out  CompanyTecHelper.StatusBico[] statusPista)
        {
            bool ret = false;
            string rx = String.Empty;
            // Starts as an empty array, so on failure callers get zero entries rather than null.
            statusPista = new CompanyTecHelper.StatusBico[0];
            try
            {
                bool flagChecksum = true;
                // Sends command "16" with no data. Its checksum is '1'(49) + '6'(54) = 103 = 0x67,
                // so the frame is "!1667$". The reply must be exactly 51 characters, otherwise
                // Comando returns -4 and nothing is parsed.
                ret = Comando("16", "", flagChecksum, true, 51, 10000, ref rx) == 0 ? true : false;
                if (ret)
                {
                    //trata retorno
                    int i = 0;
                    // Skips the leading "!" and the next character and leaves out the checksum and
                    // the closing "$"; every character in between becomes one entry.
                    string statusStr = rx.Substring(2, rx.Length - 5);
                    // For the required 51-character reply this gives 46 entries, with LadoBomba
                    // numbered 1 to 46 in reply order.
                    statusPista = new CompanyTecHelper.StatusBico[statusStr.Length];
                    foreach (char status in statusStr.ToCharArray())
                    {
                        i++;
                        CompanyTecHelper.StatusBico statusBico = new CompanyTecHelper.StatusBico();
                        statusBico.LadoBomba = i;
                        switch (status)
                        {
                            case 'A':
                                statusBico.Status = CompanyTecHelper.TipoStatusBico.Abastecendo;
                                break;
                            case 'B':
                                statusBico.Status = CompanyTecHelper.TipoStatusBico.Bloqueado;
                                break;
                            case 'C':
                                statusBico.Status = CompanyTecHelper.TipoStatusBico.AbastecimentoConcluido;
                                break;
                            case 'E':
                                statusBico.Status = CompanyTecHelper.TipoStatusBico.AguardandoAutorizacao;
                                break;
                            case 'L':
                                statusBico.Status = CompanyTecHelper.TipoStatusBico.Liberado;
                                break;
                            case 'P':
                                statusBico.Status = CompanyTecHelper.TipoStatusBico.ProntaAbastecer;
                                break;
                            // Any other character, digits included, maps to Erro.
                            default:
                                statusBico.Status = CompanyTecHelper.TipoStatusBico.Erro;
                                break;
                        }
                        statusPista[i - 1] = statusBico;
                    }
                }

            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
            }
            finally
            {

            }
            return ret;
        }


        /// <summary>
        /// Returns 0 on success, -5 when the serial port cannot be used, -2 on read timeout, -4
        /// when a checksummed reply has the wrong length, and -3 on an exception. The ref rx gets
        /// the framed reply from leRetorno even when the result is -4. A tamComando of 0 or a false
        /// flagChecksum skips the length check.
        /// </summary>
        private static int Comando(string comLogico, string dados, bool flagChecksum, bool retornaStr, int tamComando, int timeOut, ref string rx, bool gravaLog = false)
        {
            int erro = -1;
            lock (LOCK_COMANDOS)
            {
                try
                {
                    try
                    {
                        // Only checked in serial mode; in TCP mode this block is skipped and the
                        // socket is used as it is. A serial port left unopened because the socket
                        // answered leaves the socket in use as well.
                        if (Controller.porta != null && !Controller.porta.Trim().Equals("Nenhum"))
                        {
                            // Both links null means ConectaAutomacao found nothing. This return
                            // leaves from inside the try, so the finally still resets
                            // contadorTimeout while the rx logging after the catch is skipped.
                            if (portaSerial == null && clientSocket == null)
                            {
                                CompanyTec.rx = Constantes.PORTA_AUTOMACAO_FECHADA;
                                Controller.log(Constantes.PORTA_AUTOMACAO_FECHADA);
                                return erro = -5;
                            }

                            // Reopens the port that leRetorno closed after the previous read.
                            if (portaSerial != null && !portaSerial.IsOpen)
                                portaSerial.Open();

                            if (portaSerial != null && !portaSerial.IsOpen)
                            {
                                CompanyTec.rx = Constantes.PORTA_AUTOMACAO_FECHADA;
                                Controller.log(Constantes.PORTA_AUTOMACAO_FECHADA);
                                return erro = -5;
                            }
                        }

                        string comando = comLogico + dados;
                        // The checksum covers only the command code and data, not the "!" and "$"
                        // added next.
                        if (flagChecksum)
                            comando += geraCheckSumVersao2(comando);

                        string tx = "!" + comando + "$";

                        // When both links exist, the serial port is used.
                        if (portaSerial != null)
                        {
                            CompanyTec.tx = Constantes.TX_ENVIADO + tx;
                            Controller.log(Constantes.TX_ENVIADO + tx);
                            portaSerial.Write(tx);
                            portaSerial.BaseStream.Flush();
                        }
                        else if (clientSocket != null)
                        {
                            CompanyTec.tx = Constantes.TX_ENVIADO + tx;
                            Controller.log(Constantes.TX_ENVIADO + tx);
                            Byte[] sendBytes = new ASCIIEncoding().GetBytes(tx.ToString());
                            clientSocket.Send(sendBytes);
                        }
                        if (gravaLog)
                        {
                            FormAlterarPrecoSist.gravarLog(Constantes.TX_ENVIADO + tx);
                        }

                        // Set before reading, so a command sent with retornaStr false reports
                        // success as soon as the write completes.
                        erro = 0;
                        //a leitura é no bloco try-finnaly porque a prioridade é fechar a conexão com a porta serial.
                        if (retornaStr)
                        {

                            // leRetorno writes into the ref parameter rx, not the static field
                            // CompanyTec.rx.
                            if (!leRetorno(timeOut, out rx))
                            {
                                erro = -2;
                                contadorTimeout++;
                            }
                            else if (tamComando > 0)
                            {
                                if (gravaLog)
                                {
                                    FormAlterarPrecoSist.gravarLog(Constantes.RX_RECEBIDO + rx);
                                }
                                // The length is compared against the whole frame, including "!"
                                // and "$".
                                if (rx.Length != tamComando && flagChecksum)
                                {
                                    erro = -4;
                                    CompanyTec.rx = Constantes.RX_RECEBIDO_TAMANHO_ERRADO + rx + Constantes.TAMANHO_ESPERADO + tamComando.ToString();
                                    Controller.log(Constantes.RX_RECEBIDO_TAMANHO_ERRADO + rx + Constantes.TAMANHO_ESPERADO + tamComando.ToString());
                                }
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        // An exception from opening, writing or reading ends here with -3 after a
                        // message box.
                        erro = -3;
                        MessageBox.Show(e.Message);
                    }
                    // Runs for every outcome except -5. It overwrites the wrong-length text stored
                    // above with the raw reply.
                    CompanyTec.rx = Constantes.RX_RECEBIDO + rx;
                    Controller.log(Constantes.RX_RECEBIDO + rx);
                }
                finally
                {
                    // Only a timeout keeps the count; every other result, -5 included, resets it.
                    if (erro != -2)
                        contadorTimeout = 0;
                }
            }
            return erro;
        }

        /// <summary>
        /// Sends "52" without reading a reply, so it returns true once the write succeeds. The
        /// 60000 ms timeout and the length 52 go unused because retornaStr is false.
        /// </summary>
        internal static bool RetornoDesbloqueio()
        {
            bool ret = false;
            string rx = String.Empty;
            try
            {
                string comando = "52";
                bool flagChecksum = true;
                ret = Comando(comando, "", flagChecksum, false, 52, 60000, ref rx) == 0 ? true : false;
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
            }
            return ret;
        }

        //método converte a string em caracteres ascii, somando cada caracter ascii , ao fim da soma verifica se o resultado é maior que 256 caso afirmativo
        // ele pega  o que virgo de diferença e sucessivamente até chega em algo menor comparado à 256 e este reultado é nosso checksum 
        //o resultado é convertido em hexadecimal pois o checksum está em hexa
        public static string geraCheckSumVersao2(string str)
        {
            //gera primeiro array de bytes são os valores dos caracteres TABELA ASCII
            Byte[] encodedBytes = Encoding.ASCII.GetBytes(str);

            int sum = 0;
            for (int i = 0; i < encodedBytes.Length; i++)
                sum += Convert.ToInt32(encodedBytes[i]);  //somando os valores dos caracteres

            // This loop is the sum modulo 256. For example, "51" plus the data "123;" sums
            // 53+49+49+50+51+59 = 311, and 311 - 256 = 55 = 0x37.
            while (sum >= 256)          //comparando soma com o valor máximo da tabela cores
                sum -= 256;

            // PadLeft keeps two digits, so a sum of 10 gives "0A".
            string retorno = String.Format("{0:X}", sum).ToUpper().PadLeft(2, '0');  //formatando para hexa maiusculo e preenchendo a basse esquerda com 0 se tiver faltando digito
            return retorno;

        }

        /// <summary>
        /// Polls the serial port one byte at a time, or the socket in chunks, until the text read
        /// holds a "!" with a later "$", then returns that slice. With flagCompanytec false, the
        /// first non-empty read is returned as it is. After timeOut ms of wall time it returns
        /// false with an empty string, and a thrown exception also gives false. In every case the
        /// serial port is closed on exit.
        /// </summary>
        public static bool leRetorno(int timeOut, out string retornoComando, bool flagCompanytec = true)
        {
            DateTime inicio = DateTime.Now;
            bool retorno = false;
            retornoComando = String.Empty;
            try
            {
                try
                {
                    // The buffer holds 1024 bytes in total. The serial branch stores each byte at
                    // bytesLidos and then decodes the whole buffer, unfilled zero bytes included.
                    byte[] readBuffer = new byte[1024];
                    int bytesLidos = 0;
                    while (true)
                    {
                        string resposta = string.Empty;
                        // Serial is checked first. When it has no pending bytes and a socket
                        // exists, the socket is read instead.
                        if (portaSerial != null && portaSerial.BytesToRead > 0)
                        {
                           bytesLidos +=  portaSerial.Read(readBuffer, bytesLidos, 1);
                              
                                
                            if (bytesLidos > 0)
                                resposta = Encoding.ASCII.GetString(readBuffer);

                        }
                        else if (clientSocket != null)
                        {
                            // Blocks for up to the socket ReceiveTimeout (3000 ms). Each call
                            // writes after the bytes already read, so a reply split over several
                            // receives is put back together.
                            bytesLidos +=  clientSocket.Receive(readBuffer, bytesLidos, readBuffer.Length - bytesLidos, SocketFlags.None);
                            if (bytesLidos > 0)
                            {
                                for (int i = 0; i < bytesLidos ; i++)
                                {
                                    resposta += Convert.ToChar(readBuffer[i]).ToString();
                                }
                            }

                        }
                        else
                            Thread.Sleep(100);



                        if (!resposta.Equals(string.Empty))
                        {
                            if (flagCompanytec)
                            {
                                int slotInicial = resposta.IndexOf("!");
                                int slotFinal = resposta.IndexOf('$');

                                // Only the first "!" and the first "$" are used. If a "$" arrives
                                // before the "!", these never match and the loop runs until the
                                // timeout.
                                if (slotInicial >= 0 && slotFinal > slotInicial)
                                {
                                    retorno = true;
                                    retornoComando = resposta.Substring(slotInicial, slotFinal - slotInicial + 1);
                                    break;
                                }
                            }
                            else
                            {
                                retorno = true;
                                retornoComando = resposta;
                                break;
                            }
                        }

                        DateTime agora = DateTime.Now;
                        // Elapsed time is checked only after a read attempt, so a blocking Receive
                        // can push the total past timeOut.
                        if ((agora.Ticks - inicio.Ticks) / TimeSpan.TicksPerMillisecond >= timeOut)
                            break;
                    }
                }
                catch (Exception)
                {

                }
            }
            finally
            {
                // Runs after every read, whether it succeeded or not; the socket is left open.
                if (portaSerial != null)
                {
                    try
                    {
                        portaSerial.Close();
                    }
                    catch (Exception e)
                    {
                        MessageBox.Show(e.Message);
                    }
                }
            }
            return retorno;
        }

        public static string ObtemNomePorta()
        {
            // Stays empty when only TCP, or no link at all, is in use.
            string porta = String.Empty;
            if (portaSerial != null)
                porta = portaSerial.PortName;
            return porta;
        }

        public static bool GravaIdentificadorFrentista(string identificadorFrentista)
        {
            bool retorno = false;
            String rx = String.Empty;
            try
            {
                string comando = "51";
                bool flagChecksum = true;
                // Command "51" carries the identifier followed by ";", and the reply must be 52
                // characters.
                if (Comando(comando, identificadorFrentista + ";", flagChecksum, true, 52, 10000, ref rx) == 0)
                {
                    // Recomputes the checksum of the 48 characters after "!" and compares it with
                    // characters 49 and 50, the two just before "$" in the 52-character frame.
                    if (!rx.Substring(49, 2).Equals(geraCheckSumVersao2(rx.Substring(1, 48))))
                    {
                        MessageBox.Show("Retorno do check sume diferente do esperado, identificador: " + identificadorFrentista + " não gravado.");
                        return retorno;
                    }
                    retorno = true;
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
            }
            finally
            {

            }
            return retorno;
        }

        public static bool GravaConfiguracaoBomba(string configuracao)
        {
            bool retorno = false;
            String rx = String.Empty;
            try
            {
                string comando = "A";
                bool flagChecksum = true;
                // An expected length of 0 turns off Comando's length check. A reply shorter than
                // 51 characters then makes Substring throw, and the empty catch turns that into
                // false.
                if (Comando(comando, configuracao, flagChecksum, true, 0, 10000, ref rx) == 0)
                {
                    if (!rx.Substring(49, 2).Equals(geraCheckSumVersao2(rx.Substring(1, 48))))
                    {
                        MessageBox.Show("Retorno do check sume diferente do esperado, identificador: " + configuracao + " não gravado.");
                        return retorno;
                    }
                    retorno = true;
                }
            }
            catch (Exception)
            {
            }
            finally
            {

            }
            return retorno;

        }

        //obtém o preço de um bico
        public static bool ObtemPrecoBico(string codigoBico, out decimal preco, out decimal preco2)
        {
            int erro = -1;
            String rx = String.Empty;
            preco = 0;
            preco2 = 0;
            try
            {
                // Sends "59", the nozzle code and "1", and expects a 16-character reply.
                erro = Comando("59", codigoBico + "1", true, true, 16, 10000, ref rx);
                if (erro == 0)
                {
                    // Two four-digit fields in thousandths: characters 9 to 12 give preco and
                    // characters 5 to 8 give preco2. For example, "4599" becomes 4.599.
                    preco = Convert.ToDecimal(rx.Substring(9, 4)) / 1000;
                    preco2 = Convert.ToDecimal(rx.Substring(5, 4)) / 1000;
                }
            }
            catch (Exception e)
            {
                erro = -3;
                MessageBox.Show(e.Message);
            }
            finally
            {

            }
            return erro == 0 ? true : false;
        }

        public static bool ObtemHoraAutomacao(out String hora)
        {
            int erro = -1;
            String rx = String.Empty;
            hora = String.Empty;
            try
            {
                // No checksum is sent, and with flagChecksum false the 16-character check is
                // skipped. hora receives the whole "!...$" frame.
                erro = Comando("58", "", false, true, 16, 10000, ref rx);
                if (erro == 0)
                {
                    hora = rx;
                }
            }
            catch (Exception e)
            {
                erro = -3;
                MessageBox.Show(e.Message);
            }
            finally
            {

            }
            return erro == 0 ? true : false;
        }

        public static bool CartoesLiberadoBloqueadoAutomacao(out string str, string comando, Boolean checksum)
        {
            int erro = -1;
            String rx = String.Empty;
            str = String.Empty;
            try
            {
                // The caller chooses the command and checksum flag; the 16-character check applies
                // only when checksum is true.
                erro = Comando(comando, "", checksum, true, 16, 10000, ref rx);
                if (erro == 0)
                {

                    str = rx;
                }
            }
            catch (Exception e)
            {
                erro = -3;
                MessageBox.Show(e.Message);
            }
            finally
            {
            }
            return erro == 0 ? true : false;
        }

        public static bool CartoesLeituraMemoriaAutomacao(out string str, string comando, Boolean checksum)
        {
            int erro = -1;
            String rx = String.Empty;
            str = String.Empty;
            try
            {
                // As above, except the expected length is 52, again enforced only when checksum is
                // true.
                erro = Comando(comando, "", checksum, true, 52, 10000, ref rx);
                if (erro == 0)
                {
                    str = rx;
                }
            }
            catch (Exception e)
            {
                erro = -3;
                MessageBox.Show(e.Message);
            }
            finally
            {
            }
            return erro == 0 ? true : false;
        }


        public static bool AlteraPrecoBico(string codigoBico, decimal preco, int nivel, int timeout)
        {
            bool retorno = false;
            String rx = String.Empty;
            try
            {
                // Data is the nozzle code, the level, "1", then the price in thousandths padded to
                // four digits. Code "01", level 2 and price 5.499 give "501215499" before the
                // checksum. Convert.ToInt32 rounds halves to even, and a price of 10 or more
                // yields five digits because PadLeft never truncates. Comando's return code is
                // ignored, and success is judged from rx alone, which holds the framed reply even
                // after a length mismatch.
                Comando("5", codigoBico + nivel + "1" + Convert.ToInt32(preco * 1000).ToString().PadLeft(4, '0'), true, true, 5, timeout, ref rx, true);
                //COMPROVA SE RX TEM A PALAVRA (_#0005_XX$) NA SUBSTRING COMO RETORNO DA COMANDO 5 DA API
                retorno = rx.IndexOf("!#0005" + codigoBico + "$") >= 0 ? true : false;
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
            }
            finally
            {

            }
            return retorno;
        }

        public static bool AutorizaAbastecimentoBico(string codigoBico)
        {
            bool retorno = false;
            String rx = String.Empty;
            try
            {
                // Command "1" with the nozzle code ended by ";". Success means a 5-character
                // checksummed reply arrived.
                retorno = Comando("1", codigoBico + ";", true, true, 5, 10000, ref rx) == 0 ? true : false;
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
            }
            finally
            {

            }
            return retorno;
        }


        /// <summary>
        /// Closes and clears the serial port. The socket is shut down, disposed and cleared only
        /// while it reports Connected; otherwise the reference stays.
        /// </summary>
        public static void DesconectaAutomacao()
        {
            try
            {
                if (portaSerial != null)
                {
                    if (portaSerial.IsOpen) portaSerial.Close();
                    portaSerial = null;
                }
                if (clientSocket != null && clientSocket.Connected == true)
                {
                    clientSocket.Shutdown(System.Net.Sockets.SocketShutdown.Both);
                    clientSocket.Disconnect(false);
                    clientSocket.Dispose();
                    clientSocket = null;
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(e.ToString());
            }
        }

        public static bool DesbloqueiaBico(string codigoBico)
        {
            bool retorno = false;
            String rx = String.Empty;
            try
            {
                // Uses the same command "7" as BloqueiaBico. The two differ only in the
                // terminator: ";" here and "#" there.
                retorno = Comando("7", codigoBico + ";", true, true, 5, 10000, ref rx) == 0 ? true : false;
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
            }
            finally
            {

            }
            return retorno;
        }

        public static bool BloqueiaBico(string codigoBico)
        {
            bool retorno = false;
            String rx = String.Empty;
            try
            {
                retorno = Comando("7", codigoBico + "#", true, true, 5, 10000, ref rx) == 0 ? true : false;
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
            }
            finally
            {

            }
            return retorno;
        }

        public static bool LimpaMemoriaIdentificador()
        {
            bool retorno = false;
            String rx = String.Empty;
            try
            {
                string comando = "52";
                bool flagChecksum = true;
                // The same "52" command as RetornoDesbloqueio, but this one waits up to 60 s for a
                // 52-character reply.
                retorno = Comando(comando, "", flagChecksum, true, 52, 60000, ref rx) == 0 ? true : false;
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
            }
            finally
            {

            }
            return retorno;
        }
    }
}
