/*
 * Wraps each controller command of the shared driver object IxneVan.Eztech.EzTech.Driver in its
 * own static method. The commands cover logging on, listing hoses and their configuration, reading
 * a pump's side, reading pending transactions and tickets, authorizing a hose, selecting a price
 * level and presetting an amount. Every method takes the lock on
 * IxneVan.Eztech.EzTech.LOCK_COMANDOS before it calls the driver, so commands from different
 * threads reach the driver one at a time. Each method returns the driver's integer result
 * unchanged and passes its ref and out arguments straight through. An exception from the driver is
 * rethrown as a new Exception whose message is a per-command PumpMessages prefix followed by the
 * original message.
 */
using System;
using System.Windows.Forms;

namespace EzTechInterop
{
    /// <summary>
    /// Holds no state of its own; the lock and the driver instance both belong to
    /// IxneVan.Eztech.EzTech, so any other code that uses that driver must take the same lock to
    /// stay serialized with these calls.
    /// </summary>
    class EzTechCommands
    {
        /// <summary> Conecta ao controlador </summary>
        public static int Logon(string endereco, short porta)
        {
            lock (IxneVan.Eztech.EzTech.LOCK_COMANDOS)
            {
                try
                {
                    // Only the address and port vary between logons; the other arguments (14, 1,
                    // 0, 10000, 0, IntPtr.Zero, 0) are the same on every call.
                    return (IxneVan.Eztech.EzTech.Driver.Conecta(14, (short)1, endereco, porta, (short)0, 10000, 0, IntPtr.Zero, 0));
                }
                catch (Exception e)
                {
                    throw new Exception(Resources2.PumpMessages.Gn() + e.Message);
                }
            }
        }

        /// <summary>
        /// The driver writes the hose count into quantidade; the return value is the driver's own
        /// result and is separate from the count.
        /// </summary>
        public static int GetHoseCount(ref int quantidade)
        {
            lock (IxneVan.Eztech.EzTech.LOCK_COMANDOS)
            {
                try
                {
                    return IxneVan.Eztech.EzTech.Driver.QuantidadeHoses(ref quantidade);
                }
                catch (Exception e)
                {
                    throw new Exception(Resources2.PumpMessages.GO() + e.Message);
                }
            }
        }

        /// <summary>
        /// Maps a position to a hose id through the driver's HosePorPosicao call; the id comes back
        /// in hoseId, in the form GetHoseConfig and AuthorizeHose take.
        /// </summary>
        public static int GetHoseId(int posicao, ref int hoseId)
        {
            lock (IxneVan.Eztech.EzTech.LOCK_COMANDOS)
            {
                try
                {
                    return IxneVan.Eztech.EzTech.Driver.HosePorPosicao(posicao, ref hoseId);
                }
                catch (Exception e)
                {
                    throw new Exception(Resources2.PumpMessages.Go() + e.Message);
                }
            }
        }

        /// <summary> Retorna a configuração e os preços do hose </summary>
        public static int GetHoseConfig(int hoseId, ref int numero, ref int bomba, ref int grade, ref int codigo, ref double preco1, ref double preco2, ref double preco3, ref double preco4)
        {
            lock (IxneVan.Eztech.EzTech.LOCK_COMANDOS)
            {
                try
                {
                    // The driver fills number, pump, grade, code and four price slots in a single
                    // call; because these are ref parameters, callers must pass variables that are
                    // already initialized.
                    return IxneVan.Eztech.EzTech.Driver.PropriedadesHose(hoseId, ref numero, ref bomba, ref grade, ref codigo, ref preco1, ref preco2, ref preco3, ref preco4);
                }
                catch (Exception e)
                {
                    throw new Exception(Resources2.PumpMessages.GP() + e.Message);
                }
            }
        }

        /// <summary> Retorna o lado da bomba </summary>
        public static int GetPumpSide(int bomba, out short lado)
        {
            // lado has to be definitely assigned before it can be passed by ref to the driver
            // below; if the driver leaves it untouched, callers see 0.
            lado = 0;
            lock (IxneVan.Eztech.EzTech.LOCK_COMANDOS)
            {
                try
                {
                    // These locals exist only to match the driver's ref signature; the driver may
                    // write to them, but every value except lado is discarded when the method
                    // returns.
                    int estado = 0;
                    int nf = 0;
                    int mangueira = 0;
                    int produto = 0;
                    string hora = Resources2.PumpMessages.a();
                    short volumeTotal = 0;
                    short valTempJan = 0;
                    short valTempJid = 0;
                    short vlAdic = 0;
                    short ret1 = 0;
                    short ret2 = 0;
                    short ret3 = 0;
                    short ret4 = 0;
                    short ret5 = 0;
                    short ret6 = 0;
                    short ret7 = 0;
                    // Of the seventeen values the driver fills, only lado, the fifth argument,
                    // reaches the caller.
                    return (IxneVan.Eztech.EzTech.Driver.PropriedadesBomba(bomba, ref estado, ref hora, ref volumeTotal, ref lado, ref valTempJan, ref valTempJid, ref vlAdic,
                        ref ret1, ref ret2, ref ret3, ref nf, ref mangueira, ref produto, ref ret4, ref ret5, ref ret6, ref ret7));
                }
                catch (Exception e)
                {
                    throw new Exception(Resources2.PumpMessages.Gp() + e.Message);
                }
            }
        }

        /// <summary> Lê o id da primeira transação pendente </summary>
        public static int GetPendingTransactionId(ref int transacaoId)
        {
            lock (IxneVan.Eztech.EzTech.LOCK_COMANDOS)
            {
                try
                {
                    // The position is fixed at 1, which the summary calls the first pending
                    // transaction, so positions in this call count from 1.
                    return IxneVan.Eztech.EzTech.Driver.TransacaoPorPosicao(1, ref transacaoId);
                }
                catch (Exception e)
                {
                    throw new Exception(Resources2.PumpMessages.GQ() + e.Message);
                }
            }
        }

        ///<summary> Lê abastecimento não coletado</summary>
        public static int GetTransactionData(int transacaoId,
                             ref int hoseId,
                             ref short estado,
                             ref short bomba,
                             ref double quantidade,
                             ref short nivelPreco,
                             ref double valor,
                             ref double preco,
                             ref double VTemp,
                             ref System.DateTime Inicio_Ab,
                             ref int Ap,
                             ref int IQT,
                             ref int IV,
                             ref int FQT,
                             ref System.DateTime Fim_Ab,
                             ref double conta,
                             ref double FV,
                             ref double FVTot,
                             ref double desconto,
                             ref double AC,
                             ref double VAP,
                             ref long Mobile_Id,
                             ref int frentista,
                             ref int MOP)
        {
            lock (IxneVan.Eztech.EzTech.LOCK_COMANDOS)
            {
                try
                {
                    // Fills twenty-three ref fields for the given transaction id, such as the one
                    // read by GetPendingTransactionId; the driver call's result is returned as is.
                    return IxneVan.Eztech.EzTech.Driver.DadosTransacao(transacaoId, ref hoseId, ref estado, ref bomba, ref quantidade, ref nivelPreco,
                                    ref valor, ref preco, ref VTemp, ref Inicio_Ab, ref Ap, ref IQT, ref IV, ref FQT, ref Fim_Ab, ref conta,
                                    ref FV, ref FVTot, ref desconto, ref AC, ref VAP, ref Mobile_Id, ref frentista, ref MOP);
                }
                catch (Exception e)
                {
                    throw new Exception(Resources2.PumpMessages.Gq() + e.Message);
                }
            }
        }

        /// <summary>
        /// The driver writes the number of pending transactions into quantidade; the method returns
        /// the driver's own result.
        /// </summary>
        public static int GetPendingTransactionCount(ref int quantidade)
        {
            lock (IxneVan.Eztech.EzTech.LOCK_COMANDOS)
            {
                try
                {
                    return IxneVan.Eztech.EzTech.Driver.QuantidadeTransacoes(ref quantidade);
                }
                catch (Exception e)
                {
                    throw new Exception(Resources2.PumpMessages.GR() + e.Message);
                }
            }
        }

        ///<summary> Carrega valores do ticket buscado $ B </summary>
        public static int ReadTicket(int ticket,
                             ref int codigoRetorno,
                             ref string placa,
                             ref string funcionario,
                             ref string odometro,
                             ref string operador)
        {
            lock (IxneVan.Eztech.EzTech.LOCK_COMANDOS)
            {
                try
                {
                    // The driver fills codigoRetorno and the four string fields for the ticket
                    // number; codigoRetorno and the method's return value are separate outputs.
                    return (IxneVan.Eztech.EzTech.Driver.DadosTicket(ticket, ref codigoRetorno, ref placa,
                                                                ref funcionario, ref odometro, ref operador));
                }
                catch (Exception e)
                {
                    throw new Exception(Resources2.PumpMessages.Gr() + e.Message);
                }
            }
        }

        /// <summary>
        /// Does the same ticket lookup as ReadTicket through the driver's CategoriaTicket call, but
        /// returns a short category in place of the odometer and operator strings.
        /// </summary>
        public static int ReadTicketCategory(int ticket,
                             ref int codigoRetorno,
                             ref string placa,
                             ref string funcionario,
                             ref short categoria)
        {
            lock (IxneVan.Eztech.EzTech.LOCK_COMANDOS)
            {
                try
                {
                    return (IxneVan.Eztech.EzTech.Driver.CategoriaTicket(ticket, ref codigoRetorno, ref placa,
                                                                ref funcionario, ref categoria));
                }
                catch (Exception e)
                {
                    throw new Exception(Resources2.PumpMessages.GS() + e.Message);
                }
            }
        }

        /// <summary> Autoriza o hose no lado informado </summary>
        public static int AuthorizeHose(int hose, short lado)
        {
            lock (IxneVan.Eztech.EzTech.LOCK_COMANDOS)
            {
                try
                {
                    // Passes hose and side to the driver unchanged; GetPumpSide can supply the
                    // side for a pump.
                    return IxneVan.Eztech.EzTech.Driver.AutorizaHose(hose, lado);
                }
                catch (Exception e)
                {
                    throw new Exception(Resources2.PumpMessages.Gs() + e.Message);
                }
            }
        }

        /// <summary> Seleciona mangueira do bico$ +</summary>
        public static int SelectHose(int bico, short param)
        {
            lock (IxneVan.Eztech.EzTech.LOCK_COMANDOS)
            {
                try
                {
                    // Despite the method name, this calls the driver's SelecionaNivelPreco, with
                    // bico as the first argument and param as the second.
                    return IxneVan.Eztech.EzTech.Driver.SelecionaNivelPreco(bico, param);
                }
                catch (Exception e)
                {
                    throw new Exception(Resources2.PumpMessages.GT() + e.Message);
                }
            }
        }

        public static int ReadPriceRecord(int hose, ref short hoseId, ref short bomba, ref double preco, ref double valor)
        {
            lock (IxneVan.Eztech.EzTech.LOCK_COMANDOS)
            {
                try
                {
                    // For the given hose, the driver writes hoseId and pump as shorts and price
                    // and value as doubles.
                    return (IxneVan.Eztech.EzTech.Driver.RegistroPreco(hose, ref hoseId, ref bomba, ref preco, ref valor));
                }
                catch (Exception e)
                {
                    throw new Exception(Resources2.PumpMessages.Gt() + e.Message);
                }
            }
        }

        /// <summary> Envia o valor do preset </summary>
        public static int PresetAmount(int hose, double valor)
        {
            lock (IxneVan.Eztech.EzTech.LOCK_COMANDOS)
            {
                try
                {
                    // Only hose and valor vary between calls; the arguments 2, 1 and the trailing
                    // 0 are the same on every call.
                    return IxneVan.Eztech.EzTech.Driver.Preset(hose, (short)2, (short)1, valor, 0);
                }
                catch (Exception e)
                {
                    throw new Exception(Resources2.PumpMessages.GU() + e.Message);
                }
            }
        }
    }
}
