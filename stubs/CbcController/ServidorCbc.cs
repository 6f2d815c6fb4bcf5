// Stand-in for the CompanyTec pump controller, a device that is not rebuilt here: a small TCP
// server on 127.0.0.1 that answers the frames CompanyTec.cs sends, "!" + command + data
// [+ checksum] + "$", from the state kept below (cards, pump configurations, one status letter
// per pump position, two price levels per nozzle). Nozzle code (hex) -> pump position:
// (code - 4) / 4 + 1, so 04-07 are position 1 and 08-0B position 2.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

namespace CbcController
{
    public class ServidorCbc
    {
        public const int POSICOES = 46;
        public const int PRECO_INICIAL = 5000;

        // Estado do concentrador; preços em milésimos, [nível 0, nível 1] por bico.
        public readonly List<string> Cartoes = new List<string>();
        public readonly List<string> ConfiguracoesBomba = new List<string>();
        public readonly char[] Posicoes = new char[POSICOES];
        public readonly Dictionary<string, int[]> Precos = new Dictionary<string, int[]>();

        private readonly object trava = new object();
        private readonly List<TcpClient> clientes = new List<TcpClient>();
        private readonly int portaPedida;
        private TcpListener ouvinte;

        public ServidorCbc(int porta)
        {
            portaPedida = porta;
            for (int i = 0; i < POSICOES; i++)
                Posicoes[i] = 'L';
        }

        public int Porta
        {
            get { return ((IPEndPoint)ouvinte.LocalEndpoint).Port; }
        }

        public void Iniciar()
        {
            ouvinte = new TcpListener(IPAddress.Loopback, portaPedida);
            ouvinte.Start();
            new Thread(Aceita) { IsBackground = true }.Start();
        }

        public void Parar()
        {
            ouvinte.Stop();
            lock (clientes)
            {
                foreach (TcpClient cliente in clientes)
                    cliente.Close();
            }
        }

        private void Aceita()
        {
            try
            {
                while (true)
                {
                    TcpClient cliente = ouvinte.AcceptTcpClient();
                    lock (clientes)
                        clientes.Add(cliente);
                    new Thread(() => Atende(cliente)) { IsBackground = true }.Start();
                }
            }
            catch (SocketException) { }
            catch (ObjectDisposedException) { }
        }

        // Junta os bytes recebidos e responde cada quadro completo de '!' a '$'.
        private void Atende(TcpClient cliente)
        {
            try
            {
                NetworkStream rede = cliente.GetStream();
                byte[] buffer = new byte[1024];
                string recebido = String.Empty;
                int lidos;
                while ((lidos = rede.Read(buffer, 0, buffer.Length)) > 0)
                {
                    recebido += Encoding.ASCII.GetString(buffer, 0, lidos);
                    int inicio = recebido.IndexOf('!');
                    int fim = inicio < 0 ? -1 : recebido.IndexOf('$', inicio);
                    while (fim > inicio)
                    {
                        byte[] resposta = Encoding.ASCII.GetBytes(Responde(recebido.Substring(inicio + 1, fim - inicio - 1)));
                        rede.Write(resposta, 0, resposta.Length);
                        recebido = recebido.Substring(fim + 1);
                        inicio = recebido.IndexOf('!');
                        fim = inicio < 0 ? -1 : recebido.IndexOf('$', inicio);
                    }
                    if (inicio < 0)
                        recebido = String.Empty;
                }
            }
            catch (IOException) { }
            catch (ObjectDisposedException) { }
            finally
            {
                cliente.Close();
            }
        }

        private string Responde(string corpo)
        {
            // Os dois últimos caracteres são checksum quando conferem com o resto do quadro.
            if (corpo.Length > 2 && corpo.Substring(corpo.Length - 2).Equals(CheckSum(corpo.Substring(0, corpo.Length - 2))))
                corpo = corpo.Substring(0, corpo.Length - 2);

            Match m;
            lock (trava)
            {
                if (corpo.Equals("16"))
                    return Quadro("S" + new string(Posicoes));
                if (corpo.Equals("58"))
                    return "!" + DateTime.Now.ToString("dd/MM/yy HH:mm", CultureInfo.InvariantCulture) + "$";
                if ((m = Regex.Match(corpo, "^51(.+);$")).Success)
                {
                    Cartoes.Add(m.Groups[1].Value);
                    return Bloco48(corpo);
                }
                if (corpo.Equals("52"))
                {
                    Cartoes.Clear();
                    return Bloco48(corpo);
                }
                if ((m = Regex.Match(corpo, "^A(.+)$")).Success)
                {
                    ConfiguracoesBomba.Add(m.Groups[1].Value);
                    return Bloco48(corpo);
                }
                if ((m = Regex.Match(corpo, "^59([0-9A-F]{2})1$")).Success && Posicao(m.Groups[1].Value) > 0)
                {
                    string bico = m.Groups[1].Value;
                    int[] preco = PrecosDoBico(bico);
                    return Quadro(bico + Posicao(bico).ToString("D2") + preco[1].ToString("D4") + preco[0].ToString("D4"));
                }
                if ((m = Regex.Match(corpo, "^5([0-9A-F]{2})([01])1([0-9]{4})$")).Success && Posicao(m.Groups[1].Value) > 0)
                {
                    string bico = m.Groups[1].Value;
                    PrecosDoBico(bico)[m.Groups[2].Value[0] - '0'] = Convert.ToInt32(m.Groups[3].Value);
                    return "!#0005" + bico + "$";
                }
                if ((m = Regex.Match(corpo, "^(7([0-9A-F]{2})([;#])|1([0-9A-F]{2});)$")).Success)
                {
                    string bico = m.Groups[2].Success ? m.Groups[2].Value : m.Groups[4].Value;
                    int posicao = Posicao(bico);
                    if (posicao > 0)
                    {
                        Posicoes[posicao - 1] = corpo[0] == '1' ? 'P' : m.Groups[3].Value.Equals(";") ? 'L' : 'B';
                        return "!" + corpo.Substring(0, 1) + bico + "$";
                    }
                }
            }
            return "!ERRO" + corpo + "$";
        }

        // Posição da bomba (1..POSICOES) do código hexadecimal do bico; 0 fora da faixa.
        private static int Posicao(string bico)
        {
            int codigo = Convert.ToInt32(bico, 16);
            int posicao = (codigo - 4) / 4 + 1;
            return codigo >= 4 && posicao <= POSICOES ? posicao : 0;
        }

        private int[] PrecosDoBico(string bico)
        {
            if (!Precos.ContainsKey(bico))
                Precos[bico] = new[] { PRECO_INICIAL, PRECO_INICIAL };
            return Precos[bico];
        }

        // Resposta de 52 caracteres: '!' + 48 caracteres + checksum dos 48 + '$'.
        private string Bloco48(string corpo)
        {
            string dados = Cartoes.Count.ToString("D2") + ConfiguracoesBomba.Count.ToString("D2") + corpo;
            return Quadro(dados.PadRight(48, '0').Substring(0, 48));
        }

        private static string Quadro(string dados)
        {
            return "!" + dados + CheckSum(dados) + "$";
        }

        // Soma dos códigos ASCII, módulo 256, em dois dígitos hexadecimais maiúsculos.
        private static string CheckSum(string texto)
        {
            int soma = 0;
            foreach (byte b in Encoding.ASCII.GetBytes(texto))
                soma += b;
            return (soma % 256).ToString("X2");
        }
    }
}
