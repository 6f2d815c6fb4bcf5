using System;
using System.Windows.Forms;

namespace EzTechInterop
{
    class EzTechCommands
    {
        /// <summary> Envia comandos $ &lt;- </summary>
        public static int SendStringCommand(string _Comando, short _Param)
        {
            lock (IxneVan.Eztech.EzTech.LOCK_COMANDOS)
            {
                try
                {
                    return (IxneVan.Eztech.EzTech.i.A(14, (short)1, _Comando, _Param, (short)0, 10000, 0, IntPtr.Zero, 0));
                }
                catch (Exception e)
                {
                    throw new Exception(Resources2.PumpMessages.Gn() + e.Message);
                }
            }
        }

        public static int GetStatus(ref int totaisEncerrante)
        {
            lock (IxneVan.Eztech.EzTech.LOCK_COMANDOS)
            {
                try
                {
                    return IxneVan.Eztech.EzTech.i.C(ref totaisEncerrante);
                }
                catch (Exception e)
                {
                    throw new Exception(Resources2.PumpMessages.GO() + e.Message);
                }
            }
        }

        public static int ExecuteIntCommand(int bomba, ref int encerrante)
        {
            lock (IxneVan.Eztech.EzTech.LOCK_COMANDOS)
            {
                try
                {
                    return IxneVan.Eztech.EzTech.i.b(bomba, ref encerrante);
                }
                catch (Exception e)
                {
                    throw new Exception(Resources2.PumpMessages.Go() + e.Message);
                }
            }
        }

        /// <summary> Retorna preços </summary>
        public static int ReadDoubleValues(int bico, ref int estado, ref int PREP, ref int PRPV, ref int PRAP, ref double IA, ref double FA, ref double QA, ref double AC)
        {
            lock (IxneVan.Eztech.EzTech.LOCK_COMANDOS)
            {
                try
                {
                    return IxneVan.Eztech.EzTech.i.A(bico, ref estado, ref PREP, ref PRPV, ref PRAP, ref IA, ref FA, ref QA, ref AC);
                }
                catch (Exception e)
                {
                    throw new Exception(Resources2.PumpMessages.GP() + e.Message);
                }
            }
        }

        /// <summary>        /// Retorna Preco 1 do Bico        /// </summary>
        public static int ReadShortResult(int bico, out short precos)
        {
            precos = 0;
            lock (IxneVan.Eztech.EzTech.LOCK_COMANDOS)
            {
                try
                {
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
                    return (IxneVan.Eztech.EzTech.i.A(bico, ref estado, ref hora, ref volumeTotal, ref precos, ref valTempJan, ref valTempJid, ref vlAdic,
                        ref ret1, ref ret2, ref ret3, ref nf, ref mangueira, ref produto, ref ret4, ref ret5, ref ret6, ref ret7));
                }
                catch (Exception e)
                {
                    throw new Exception(Resources2.PumpMessages.Gp() + e.Message);
                }
            }
        }

        /// <summary> Lê o estado do Display do Conferidor </summary>
        public static int GetDeviceState(ref int display)
        {
            lock (IxneVan.Eztech.EzTech.LOCK_COMANDOS)
            {
                try
                {
                    return IxneVan.Eztech.EzTech.i.C(1, ref display);
                }
                catch (Exception e)
                {
                    throw new Exception(Resources2.PumpMessages.GQ() + e.Message);
                }
            }
        }

        ///<summary> Lê abastecimento não coletado</summary>
        public static int ReadExtendedRecord(int bico,
                             ref int estado,
                             ref short nf,
                             ref short mangueira,
                             ref double PREP,
                             ref short codProd,
                             ref double VOLUME,
                             ref double VTot,
                             ref double VTemp,
                             ref System.DateTime Inicio_Ab,
                             ref int Ap,
                             ref int IQT,
                             ref int IV,
                             ref int FQT,
                             ref System.DateTime Fim_Ab,
                             ref double FAJ,
                             ref double FV,
                             ref double FVTot,
                             ref double FVTem,
                             ref double AC,
                             ref double VAP,
                             ref long Mobile_Id,
                             ref int SamPos,
                             ref int MOP)
        {
            lock (IxneVan.Eztech.EzTech.LOCK_COMANDOS)
            {
                try
                {
                    return IxneVan.Eztech.EzTech.i.A(bico, ref estado, ref nf, ref mangueira, ref PREP, ref codProd,
                                    ref VOLUME, ref VTot, ref VTemp, ref Inicio_Ab, ref Ap, ref IQT, ref IV, ref FQT, ref Fim_Ab, ref FAJ,
                                    ref FV, ref FVTot, ref FVTem, ref AC, ref VAP, ref Mobile_Id, ref SamPos, ref MOP);
                }
                catch (Exception e)
                {
                    throw new Exception(Resources2.PumpMessages.Gq() + e.Message);
                }
            }
        }

        public static int ResetCounter(ref int ticket)
        {
            lock (IxneVan.Eztech.EzTech.LOCK_COMANDOS)
            {
                try
                {
                    return IxneVan.Eztech.EzTech.i.c(ref ticket);
                }
                catch (Exception e)
                {
                    throw new Exception(Resources2.PumpMessages.GR() + e.Message);
                }
            }
        }

        ///<summary> Carrega valores do ticket buscado $ B </summary>
        public static int ReadStringRecord(int ticket,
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
                    return (IxneVan.Eztech.EzTech.i.A(ticket, ref codigoRetorno, ref placa,
                                                                ref funcionario, ref odometro, ref operador));
                }
                catch (Exception e)
                {
                    throw new Exception(Resources2.PumpMessages.Gr() + e.Message);
                }
            }
        }

        public static int ReadRecordWithCode(int ticket,
                             ref int codigoRetorno,
                             ref string placa,
                             ref string funcionario,
                             ref short categoria)
        {
            lock (IxneVan.Eztech.EzTech.LOCK_COMANDOS)
            {
                try
                {
                    return (IxneVan.Eztech.EzTech.i.A(ticket, ref codigoRetorno, ref placa,
                                                                ref funcionario, ref categoria));
                }
                catch (Exception e)
                {
                    throw new Exception(Resources2.PumpMessages.GS() + e.Message);
                }
            }
        }

        /// <summary> Zera encerrante do bico$ +, $ R</summary>
        public static int SetShortValue(int bico, short param)
        {
            lock (IxneVan.Eztech.EzTech.LOCK_COMANDOS)
            {
                try
                {
                    return IxneVan.Eztech.EzTech.i.A(bico, param);
                }
                catch (Exception e)
                {
                    throw new Exception(Resources2.PumpMessages.Gs() + e.Message);
                }
            }
        }

        /// <summary> Seleciona mangueira do bico$ +</summary>
        public static int SetShortCommand(int bico, short param)
        {
            lock (IxneVan.Eztech.EzTech.LOCK_COMANDOS)
            {
                try
                {
                    return IxneVan.Eztech.EzTech.i.a(bico, param);
                }
                catch (Exception e)
                {
                    throw new Exception(Resources2.PumpMessages.GT() + e.Message);
                }
            }
        }

        public static int ReadPriceRecord(int codigo, ref short valor1, ref short valor2, ref double valor3, ref double valor4)
        {
            lock (IxneVan.Eztech.EzTech.LOCK_COMANDOS)
            {
                try
                {
                    return (IxneVan.Eztech.EzTech.i.A(codigo, ref valor1, ref valor2, ref valor3, ref valor4));
                }
                catch (Exception e)
                {
                    throw new Exception(Resources2.PumpMessages.Gt() + e.Message);
                }
            }
        }

        /// <summary> Envia preço </summary>
        public static int SetPrice(int produto, double preco)
        {
            lock (IxneVan.Eztech.EzTech.LOCK_COMANDOS)
            {
                try
                {
                    return IxneVan.Eztech.EzTech.i.A(produto, (short)2, (short)1, preco, 0);
                }
                catch (Exception e)
                {
                    throw new Exception(Resources2.PumpMessages.GU() + e.Message);
                }
            }
        }
    }
}
