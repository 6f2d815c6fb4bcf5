// Stand-in for the EzTech controller and its driver, a device that is not rebuilt here: an
// in-memory forecourt compiled into IxneVan.exe, with only the members that EzTechCommands and
// PumpService call. Every answer is read from, or changes, the state kept below.
using System;
using System.Collections.Generic;
using System.Linq;

namespace IxneVan.Eztech
{
    public class EzTech
    {
        public static object LOCK_COMANDOS = new object();

        private const int OK = 0;
        private const int NAO_ENCONTRADO = -1;
        private const int SEM_ENDERECO = -2;

        public enum TPumpState
        {
            Livre = 0,
            Autorizada = 1,
            Abastecendo = 2,
            Concluida = 3,
            Bloqueada = 4
        }

        private class Hose
        {
            public int Id;
            public int Codigo;
            public int Numero;
            public int Bomba;
            public int Grade;
            public string Produto;
            public double[] Precos = new double[4];
            public short PrecoUsado = 1;
            public short Status = (short)TPumpState.Livre;
            public double Valor;
            public double Volume;
            public double Preset;
        }

        private class Tag
        {
            public int NumHose;
            public string Descricao;
            public string Endereco;
            public string Serial;
            public string Codigo;
            public short EnderecoRpi;
            public short AutoStop;
            public short AutoResume;
            public short AutoBlock;
            public short Ultimo;
        }

        private class Transacao
        {
            public int Id;
            public Hose Hose;
            public double Quantidade;
            public double Valor;
            public double Preco;
            public DateTime Inicio;
            public DateTime Fim;
        }

        // Bomba -> lado
        private static readonly Dictionary<int, short> lados = new Dictionary<int, short> { { 1, 1 }, { 2, 2 } };

        // Os códigos de hose são os dos bicos do config/CONFIG.QSQ de exemplo: 04, 05, 08 e 09.
        private static readonly List<Hose> hoses = new List<Hose>
        {
            new Hose { Id = 11, Codigo = 4, Numero = 1, Bomba = 1, Grade = 1, Produto = "GASOLINA COMUM", Precos = new[] { 5.49, 5.59, 0, 0 } },
            new Hose { Id = 12, Codigo = 5, Numero = 2, Bomba = 1, Grade = 2, Produto = "ETANOL", Precos = new[] { 3.99, 4.09, 0, 0 } },
            new Hose { Id = 21, Codigo = 8, Numero = 1, Bomba = 2, Grade = 3, Produto = "DIESEL S10", Precos = new[] { 6.19, 6.29, 0, 0 } },
            new Hose { Id = 22, Codigo = 9, Numero = 2, Bomba = 2, Grade = 1, Produto = "GASOLINA COMUM", Precos = new[] { 5.49, 5.59, 0, 0 } },
        };

        private static readonly Dictionary<int, Tag> tags = hoses.ToDictionary(h => h.Id, h => new Tag
        {
            NumHose = h.Numero,
            Descricao = "HOSE " + h.Id,
            Endereco = "BOMBA " + h.Bomba,
            Serial = "SN" + h.Id,
            Codigo = "A1B2C3" + h.Codigo.ToString("X2"),
            Ultimo = (short)h.Bomba
        });

        private static readonly List<Transacao> pendentes = new List<Transacao>();
        private static int proximaTransacao = 1;

        private static Hose BuscaHose(int id)
        {
            return hoses.FirstOrDefault(h => h.Id == id);
        }

        // Autorizar entrega o preset guardado: vira uma transação pendente.
        private static void Autoriza(Hose hose)
        {
            hose.Status = (short)TPumpState.Autorizada;
            if (hose.Preset > 0)
            {
                double preco = hose.Precos[hose.PrecoUsado - 1];
                hose.Valor = hose.Preset;
                hose.Volume = Math.Round(hose.Preset / preco, 3);
                pendentes.Add(new Transacao { Id = proximaTransacao++, Hose = hose, Valor = hose.Valor, Quantidade = hose.Volume, Preco = preco, Inicio = DateTime.Now, Fim = DateTime.Now });
                hose.Preset = 0;
            }
        }

        /// <summary> Driver: log-on, configuração, transações e preset. </summary>
        public static class Driver
        {
            // Log-on no controlador
            public static int Conecta(int comando, short versao, string enderecoControlador, short porta, short flags, int timeout, int reservado1, IntPtr janela, int reservado2)
            {
                if (string.IsNullOrEmpty(enderecoControlador)) return SEM_ENDERECO;
                return OK;
            }

            // Quantidade de hoses configurados
            public static int QuantidadeHoses(ref int quantidade)
            {
                quantidade = hoses.Count;
                return OK;
            }

            // Id do hose pela posição, de 1 à quantidade
            public static int HosePorPosicao(int ordem, ref int hoseId)
            {
                if (ordem < 1 || ordem > hoses.Count) return NAO_ENCONTRADO;
                hoseId = hoses[ordem - 1].Id;
                return OK;
            }

            // Propriedades do hose
            public static int PropriedadesHose(int hoseId, ref int numero, ref int bomba, ref int grade, ref int codigo, ref double preco1, ref double preco2, ref double preco3, ref double preco4)
            {
                Hose hose = BuscaHose(hoseId);
                if (hose == null) return NAO_ENCONTRADO;
                numero = hose.Numero;
                bomba = hose.Bomba;
                grade = hose.Grade;
                codigo = hose.Codigo;
                preco1 = hose.Precos[0];
                preco2 = hose.Precos[1];
                preco3 = hose.Precos[2];
                preco4 = hose.Precos[3];
                return OK;
            }

            // Propriedades da bomba; o 5º argumento é o lado
            public static int PropriedadesBomba(int bomba, ref int estado, ref string nome, ref short numeroHoses, ref short lado, ref short r1, ref short r2, ref short r3,
                ref short r4, ref short r5, ref short r6, ref int r7, ref int r8, ref int r9, ref short r10, ref short r11, ref short r12, ref short r13)
            {
                if (!lados.ContainsKey(bomba)) return NAO_ENCONTRADO;
                List<Hose> daBomba = hoses.Where(h => h.Bomba == bomba).ToList();
                estado = daBomba.Max(h => h.Status);
                nome = "BOMBA " + bomba;
                numeroHoses = (short)daBomba.Count;
                lado = lados[bomba];
                return OK;
            }

            // Quantidade de transações pendentes
            public static int QuantidadeTransacoes(ref int quantidade)
            {
                quantidade = pendentes.Count;
                return OK;
            }

            // Id da primeira transação pendente
            public static int TransacaoPorPosicao(int ordem, ref int transacaoId)
            {
                if (pendentes.Count < ordem) return NAO_ENCONTRADO;
                transacaoId = pendentes[ordem - 1].Id;
                return OK;
            }

            // Dados da transação; uma transação lida deixa de estar pendente
            public static int DadosTransacao(int transacaoId, ref int hoseId, ref short estado, ref short bomba, ref double quantidade, ref short nivelPreco,
                ref double valor, ref double preco, ref double r1, ref DateTime inicio, ref int r2, ref int r3, ref int r4, ref int r5,
                ref DateTime fim, ref double conta, ref double r6, ref double r7, ref double desconto, ref double r8, ref double r9,
                ref long r10, ref int frentista, ref int r11)
            {
                Transacao t = pendentes.FirstOrDefault(p => p.Id == transacaoId);
                if (t == null) return NAO_ENCONTRADO;
                pendentes.Remove(t);
                hoseId = t.Hose.Id;
                estado = (short)TPumpState.Autorizada;
                bomba = (short)t.Hose.Bomba;
                quantidade = t.Quantidade;
                nivelPreco = t.Hose.PrecoUsado;
                valor = t.Valor;
                preco = t.Preco;
                inicio = t.Inicio;
                fim = t.Fim;
                return OK;
            }

            // Dados de um ticket: o controlador deste stand-in não guarda tickets
            public static int DadosTicket(int ticket, ref int codigoRetorno, ref string placa, ref string funcionario, ref string odometro, ref string operador)
            {
                return NAO_ENCONTRADO;
            }

            public static int CategoriaTicket(int ticket, ref int codigoRetorno, ref string placa, ref string funcionario, ref short categoria)
            {
                return NAO_ENCONTRADO;
            }

            // Autoriza o hose no lado informado
            public static int AutorizaHose(int hoseId, short lado)
            {
                Hose hose = BuscaHose(hoseId);
                if (hose == null || lados[hose.Bomba] != lado) return NAO_ENCONTRADO;
                Autoriza(hose);
                return OK;
            }

            // Seleciona o nível de preço do hose
            public static int SelecionaNivelPreco(int hoseId, short nivel)
            {
                Hose hose = BuscaHose(hoseId);
                if (hose == null || nivel < 1 || nivel > 4) return NAO_ENCONTRADO;
                hose.PrecoUsado = nivel;
                return OK;
            }

            // Registro de preço: preço em uso e preset guardado
            public static int RegistroPreco(int hoseId, ref short id, ref short bomba, ref double preco, ref double preset)
            {
                Hose hose = BuscaHose(hoseId);
                if (hose == null) return NAO_ENCONTRADO;
                id = (short)hose.Id;
                bomba = (short)hose.Bomba;
                preco = hose.Precos[hose.PrecoUsado - 1];
                preset = hose.Preset;
                return OK;
            }

            // Preset em dinheiro
            public static int Preset(int hoseId, short tipo, short nivel, double valor, int reservado)
            {
                Hose hose = BuscaHose(hoseId);
                if (hose == null || valor <= 0) return NAO_ENCONTRADO;
                hose.PrecoUsado = nivel;
                hose.Preset = valor;
                return OK;
            }
        }

        /// <summary> Api: hoses e tags (solenóides). </summary>
        public static class Api
        {
            public static int GetHoseCount(ref int quantidade)
            {
                quantidade = hoses.Count;
                return OK;
            }

            public static int GetHoseConfigId(int ordem, ref int hoseConfId)
            {
                if (ordem < 1 || ordem > hoses.Count) return NAO_ENCONTRADO;
                hoseConfId = hoses[ordem - 1].Id;
                return OK;
            }

            public static int GetHoseSummary(int hoseId, ref short bomba, ref short lado, ref int casasDecimais, ref int niveisPreco,
                ref short precoUsado, ref int grade, ref string produto, ref string nomesNiveis, ref short banco,
                ref double preco1, ref double preco2, ref double valor, ref short status)
            {
                Hose hose = BuscaHose(hoseId);
                if (hose == null) return NAO_ENCONTRADO;
                bomba = (short)hose.Bomba;
                lado = lados[hose.Bomba];
                casasDecimais = 2;
                precoUsado = hose.PrecoUsado;
                grade = hose.Grade;
                produto = hose.Produto;
                nomesNiveis = string.Join(";", Enumerable.Range(1, niveisPreco));
                preco1 = hose.Precos[0];
                preco2 = hose.Precos[1];
                valor = hose.Valor;
                status = hose.Status;
                return OK;
            }

            public static int GetHoseDetails(int hoseId, ref int bomba, ref int lado, ref int casasDecimais, ref int niveisPreco,
                ref double preco1, ref double preco2, ref double preco3, ref double preco4, ref short precoUsado,
                ref double valor, ref double volume, ref short status)
            {
                Hose hose = BuscaHose(hoseId);
                if (hose == null) return NAO_ENCONTRADO;
                bomba = hose.Bomba;
                lado = lados[hose.Bomba];
                casasDecimais = 2;
                niveisPreco = hose.Precos.Count(p => p > 0);
                preco1 = hose.Precos[0];
                preco2 = hose.Precos[1];
                preco3 = hose.Precos[2];
                preco4 = hose.Precos[3];
                precoUsado = hose.PrecoUsado;
                valor = hose.Valor;
                volume = hose.Volume;
                status = hose.Status;
                return OK;
            }

            public static int SetHoseDetails(int hoseId, int bomba, int lado, int casasDecimais, int niveisPreco,
                double preco1, double preco2, double preco3, double preco4, short precoUsado,
                double valor, double volume, short status)
            {
                Hose hose = BuscaHose(hoseId);
                if (hose == null || hose.Bomba != bomba) return NAO_ENCONTRADO;
                hose.Precos = new[] { preco1, preco2, preco3, preco4 };
                hose.PrecoUsado = precoUsado;
                hose.Valor = valor;
                hose.Volume = volume;
                if (status == (short)TPumpState.Autorizada)
                    Autoriza(hose);
                else
                    hose.Status = status;
                return OK;
            }

            public static int GetTagConfig(int hoseConfId, ref int numHose, ref string descricao, ref string endereco, ref string serial,
                ref string codigo, ref short enderecoRpi, ref short autoStop, ref short autoResume, ref short autoBlock, ref short ultimo)
            {
                Tag tag;
                if (!tags.TryGetValue(hoseConfId, out tag)) return NAO_ENCONTRADO;
                numHose = tag.NumHose;
                descricao = tag.Descricao;
                endereco = tag.Endereco;
                serial = tag.Serial;
                codigo = tag.Codigo;
                enderecoRpi = tag.EnderecoRpi;
                autoStop = tag.AutoStop;
                autoResume = tag.AutoResume;
                autoBlock = tag.AutoBlock;
                ultimo = tag.Ultimo;
                return OK;
            }

            public static int SetTagConfig(int hoseConfId, int numHose, string descricao, string endereco, string serial,
                string codigo, short enderecoRpi, short autoStop, short autoResume, short autoBlock, short ultimo)
            {
                if (!tags.ContainsKey(hoseConfId)) return NAO_ENCONTRADO;
                tags[hoseConfId] = new Tag { NumHose = numHose, Descricao = descricao, Endereco = endereco, Serial = serial, Codigo = codigo,
                    EnderecoRpi = enderecoRpi, AutoStop = autoStop, AutoResume = autoResume, AutoBlock = autoBlock, Ultimo = ultimo };
                return OK;
            }

            public static int AddTagConfig(int hoseConfId, int numHose, string descricao, string endereco, string serial, string codigo)
            {
                if (tags.ContainsKey(hoseConfId)) return NAO_ENCONTRADO;
                tags[hoseConfId] = new Tag { NumHose = numHose, Descricao = descricao, Endereco = endereco, Serial = serial, Codigo = codigo };
                return OK;
            }
        }
    }
}
