/*
 * Talks to a pump controller driver through EzTechCommands and IxneVan.Eztech.EzTech.Api, and
 * turns the results into text built from Resources2.PumpMessages pieces. Initialize logs on with
 * deviceAddress and devicePort and then copies hose ids, pump ids and sides onto the nozzles in
 * IxneVan.Controller.bicos. Later calls read one pending transaction, read hose summaries or
 * details, preset an amount, authorize a hose, or list and register tags. Succeeded and
 * CommandSucceeded both treat 0 as success and clear the shared driverOpen flag on -14, so the
 * next Initialize logs on again. LoadTags fills controllerSerials, and RegisterTag refuses to run
 * until that list exists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using IxneVan.DAO;
using IxneVan.Eztech;
using IxneVan.To;
using Encoding = System.Text.Encoding;

namespace EzTechInterop
{
    /// <summary>
    /// Classe dinâmica
    /// </summary>
    internal class PumpService
    {
        #region Métodos públicos

        // Indica se o driver foi aberto
        private static Boolean driverOpen = false;

        // Estado de transação já concluída
        private const short CompletedTransactionState = 3;

        // Estado enviado para autorizar a bomba
        private const short AuthorizedPumpState = 1;

        /// <summary>
        /// Read only inside Initialize, where it goes with devicePort to Logon; changing it after a
        /// successful logon has no effect until driverOpen is cleared again.
        /// </summary>
        public static string deviceAddress = null;

        /// <summary>
        /// Defaults to 5123 and is used only in the logon call in Initialize.
        /// </summary>
        public static short devicePort = 5123;

        /// <summary>
        /// Inicializa o driver dinamico do Eztech.
        /// </summary>
        /// <returns>Inicializado true ou false</returns>
        public static bool Initialize()
        {
            // While driverOpen is true this returns at once with no driver call; the flag goes
            // back to false only when Succeeded or CommandSucceeded sees a -14 code.
            if (!driverOpen)
            {
                int initResult = EzTechCommands.Logon(deviceAddress, devicePort);
                // A failed logon shows a message box and returns false, and driverOpen stays
                // false, so the next call tries the logon again.
                if (!Succeeded(initResult))
                {
                    MessageBox.Show(Resources2.PumpMessages.GENERAL_ERR0R_INIT_DRIVE_DYNAMIC());
                    return driverOpen;
                }
                // driverOpen is set once LoadHoseConfiguration has run. If loading throws, the flag
                // stays false, and the next call opens the driver and loads again.
                LoadHoseConfiguration();

                driverOpen = true;
            }
            return driverOpen;
        }

        #region setando bico

        /// <summary>
        /// Walks configurations 1 to configCount through the driver. Each nozzle in
        /// IxneVan.Controller.bicos whose hex value equals the configuration's hose code receives
        /// its hose id, pump id and side. Any driver failure throws and stops the walk part way,
        /// leaving earlier nozzles already updated.
        /// </summary>
        private static void LoadHoseConfiguration()
        {
            // Configurations are walked from 1 up to this count, so a count of 0 skips the loop
            // and leaves every nozzle as it was.
            int configCount = 0;
            if (!Succeeded(EzTechCommands.GetHoseCount(ref configCount)))
                throw new Exception(Resources2.PumpMessages.GENERAL_ERROR_GET_NCONFS());
            for (int index = 1; index <= configCount; index++)
            {

                int hoseId = 0;
                // The loop index is only a position; GetHoseId turns it into the hose id that
                // GetHoseConfig reads and that is stored on the matching nozzle.
                if (!Succeeded(EzTechCommands.GetHoseId(index, ref hoseId)))
                    throw new Exception(Resources2.PumpMessages.GENERAL_ERROR_GET_IDPUMPCONF());

                int number = 0;
                int pumpId = 0;
                int gradeId = 0;
                int hoseCode = 0;

                double value1 = 0;
                double value2 = 0;
                double value3 = 0;
                double value4 = 0;
                // Of these outputs, only pumpId and hoseCode are used below; the number, grade and
                // the four doubles are discarded.
                if (!Succeeded(EzTechCommands.GetHoseConfig(hoseId, ref number, ref pumpId, ref gradeId, ref hoseCode, ref value1, ref value2,
                    ref value3, ref value4)))
                    throw new Exception(Resources2.PumpMessages.GENERAL_ERROR_GET_PUMPCONF());

                short side;
                if (!Succeeded(EzTechCommands.GetPumpSide(pumpId, out side)))
                    throw new Exception(Resources2.PumpMessages.GENERAL_ERROR_GET_SIDEPUMP());

                // This check and call run on every pass of the loop, once per configuration,
                // whenever ConexaoBranolixSql.Conexao is set.
                if (ConexaoBranolixSql.Conexao != null)
                    Dados.Configuracao_Atual();

                foreach (Bico bico in IxneVan.Controller.bicos)
                {
                    // The comparison goes through Convert.ToInt32, so a hex value that can't be
                    // converted throws and stops the walk; the break means only the first nozzle
                    // with this value is updated.
                    if (Convert.ToInt32(bico.hex) == hoseCode)
                    {
                        bico.hoseId = hoseId;
                        bico.pumpId = pumpId;
                        bico.side = side;
                        break;
                    }
                }
            }
        }

        #endregion

        /// <summary>
        /// Busca transações pendentes
        /// </summary>
        /// <returns>Busca transações pendentes</returns>
        public static string ReadTransaction()
        {
            // These locals all feed FormatTransaction; hex stays empty, so the hex line of the
            // result always has no value after its label.
            double quantity = 0;
            double amount = 0;
            double price = 0;
            double discount = 0;
            double accountValue = 0;
            int transactionId = 0;
            DateTime startDateTime = DateTime.MinValue;
            int salesmanId = 0;
            string hex = String.Empty;
            int hoseConfId = 0;
            int pendingCount = 0;
            DateTime now = DateTime.Now;

            // The steps run in order: pending count, the id of one pending transaction, that
            // transaction's data, and then the hose configuration it names. Each failed step
            // returns its own message with the driver code appended.
            int result = EzTechCommands.GetPendingTransactionCount(ref pendingCount);
            Boolean success = Succeeded(result);
            if (success)
            {
                // With no pending transaction, control falls to the final return, which gives the
                // pending-transaction error text followed by result, here 0.
                if (pendingCount == 0)
                {

                }
                else
                {
                    // Only one transaction is read per call, the one whose id the driver reports.
                    result = EzTechCommands.GetPendingTransactionId(ref transactionId);
                    success = Succeeded(result);
                    if (success)
                    {
                        short transactionState = 0;
                        short pumpId = 0;
                        short priceLevel = 0;
                        int extraId1 = 0;
                        int extraId2 = 0;
                        int extraId3 = 0;
                        int extraId4 = 0;
                        long extraLong = 0;
                        double extraValue1 = 0;
                        double extraValue2 = 0;
                        double extraValue3 = 0;
                        double extraValue4 = 0;
                        double extraValue5 = 0;
                        DateTime extraDate = DateTime.MinValue;
                        int extraId5 = 0;
                        string mop = String.Empty;
                        // The call fills 23 outputs. Only the hose configuration, state, pump,
                        // quantity, amount, price, start time, account value, discount and
                        // salesman are used afterwards, and the state is used only for the check
                        // below.
                        result = EzTechCommands.GetTransactionData(transactionId, ref hoseConfId, ref transactionState, ref pumpId, ref quantity, ref priceLevel,
                            ref amount, ref price, ref extraValue1, ref startDateTime, ref extraId1, ref extraId2, ref extraId3, ref extraId4, ref extraDate, ref accountValue, ref extraValue2, ref extraValue3, ref discount, ref extraValue4, ref extraValue5, ref extraLong, ref salesmanId,
                            ref extraId5);
                        if (Succeeded(result))
                        {
                            // A transaction in state 3 skips the hose lookup and falls to the
                            // final return, so it is reported with the pending-transaction error
                            // text and code 0, not with its data.
                            if (transactionState != CompletedTransactionState)
                            {
                                int configValue1 = 0;
                                int configValue2 = 0;
                                int configValue3 = 0;
                                int hose = 0;
                                double configPrice1 = 0;
                                double configPrice2 = 0;
                                double configPrice3 = 0;
                                double configPrice4 = 0;
                                string deviceClass = string.Empty;
                                DateTime endDateTime = new DateTime();
                                // The transaction's hoseConfId selects the configuration; only the
                                // hose code written into hose is kept, and it is printed as the
                                // hose.
                                result = EzTechCommands.GetHoseConfig(hoseConfId, ref configValue1, ref configValue2, ref configValue3, ref hose, ref configPrice1,
                                    ref configPrice2, ref configPrice3, ref configPrice4);
                                if (Succeeded(result))
                                {
                                        // mop and deviceClass are empty here, so each comes out as
                                        // sixteen '0' characters; a value such as "ab" would
                                        // become fourteen zeros followed by AB.
                                        return FormatTransaction(transactionId, pumpId, hose, quantity, amount, price, discount, accountValue, mop.PadLeft(16, '0'),
                                    deviceClass.ToUpper().PadLeft(16, '0'), startDateTime, endDateTime, salesmanId, hex);
                                    
                                }

                                // Reached when the hose configuration lookup fails; result then
                                // holds that lookup's code.
                                return Resources2.PumpMessages.BATALHA_ERROR_GET_TRANSACTIONDATA_RESULT() + result.ToString();
                            }
                        }
                        else
                        {
                            return Resources2.PumpMessages.BATALHA_ERROR_GET_TRANSACTIONDATA() + result.ToString();
                        }
                    }
                    else
                    {
                        return Resources2.PumpMessages.BATALHA_ERROR_GET_TRANSACTION() + result.ToString();
                    }
                }
            }
            else
            {
                return Resources2.PumpMessages.BATALHA_ERROR_PENDEN_TRANSACTION() + result.ToString();
            }

            return Resources2.PumpMessages.BATALHA_ERROR_PENDEN_TRANSACTION() + result.ToString();
        }


        /// <summary>
        /// Busca pelo bico antes do abastecimento
        /// </summary>
        /// <param name="hose">Hose no tef</param>
        /// <param name="side">Side do hose</param>
        /// <returns>Retorna a mensagem</returns>
        public static string AuthorizePump(int hose, short side)
        {
            // Text is returned in both cases: a driver result of 0 selects the first message and
            // any other code the second, and each is followed by the code itself.
            int result = EzTechCommands.AuthorizeHose(hose, side);
            Boolean success = Succeeded(result);
            if (success) return Resources2.PumpMessages.BATALHA_ERROR_BILLLOCKING_HOSE() + result.ToString();
            else return Resources2.PumpMessages.BATALHA_ERROR_BILLUNLOCKING_HOSE() + result.ToString();
        }

        /// <summary>
        /// Verifica se o valor é 0
        /// </summary>
        /// <param name="ret">Valor</param>
        /// <returns>True ou false</returns>
        private static bool Succeeded(int ret)
        {
            // A -14 from any driver call routed through here clears driverOpen, so the next
            // Initialize logs on and reloads the hose configuration; the call still counts as
            // failed.
            if (ret == -14)
                driverOpen = false;

            // Only 0 counts as success; any other code is a failure but leaves driverOpen set.
            return ret == 0;
        }

        /// <summary>
        /// Retorna a transação finalizada
        /// </summary>
        /// <param name="transID">Transação</param>
        /// <param name="pumpID">Bomba</param>
        /// <param name="hose">Hose</param>
        /// <param name="quantity">Litros abastecidos</param>
        /// <param name="amount">Valor</param>
        /// <param name="price">Preço</param>
        /// <param name="discount">Desconto</param>
        /// <param name="mop">Meio de pagamento</param>
        /// <param name="startDateTime">Data de inicio</param>
        /// <param name="endDateTime">Data de fim</param>
        /// <param name="salesmanId">Id do Salesman</param>
        /// <param name="deviceClass">DeviceClass</param>
        /// <returns>Retorna os dados da transação</returns>
        private static string FormatTransaction(int transID, Int16 pumpID, int hose, double quantity, double amount, double price, double discount,
            double accountID, string mop, string deviceClass, DateTime startDateTime, DateTime endDateTime, int salesmanId, string hex)
        {
            // Each field adds a label, its value and a line end, in fixed order. Numbers and dates
            // use ToString with the current culture, so a quantity of 12.5 may print as "12,5".
            string retorno = Resources2.PumpMessages.BATALHA_TRANSACITONID() + transID.ToString() + Resources2.PumpMessages.BATALHA_LINE_END();
            retorno += Resources2.PumpMessages.BATALHA_PUMPID() + pumpID.ToString() + Resources2.PumpMessages.BATALHA_LINE_END();
            retorno += Resources2.PumpMessages.BATALHA_HOSE() + hose.ToString() + Resources2.PumpMessages.BATALHA_LINE_END();
            retorno += Resources2.PumpMessages.BATALHA_QUANTITY() + quantity.ToString() + Resources2.PumpMessages.BATALHA_LINE_END();
            retorno += Resources2.PumpMessages.BATALHA_AMOUNT() + amount.ToString() + Resources2.PumpMessages.BATALHA_LINE_END();
            retorno += Resources2.PumpMessages.BATALHA_PRICE() + price.ToString() + Resources2.PumpMessages.BATALHA_LINE_END();
            retorno += Resources2.PumpMessages.BATALHA_DISCOUNT() + discount.ToString() + Resources2.PumpMessages.BATALHA_LINE_END();
            // Here accountID receives the transaction's account value, a double, from
            // ReadTransaction.
            retorno += Resources2.PumpMessages.BATALHA_ACCOUNT_ID() + accountID.ToString() + Resources2.PumpMessages.BATALHA_LINE_END();
            retorno += Resources2.PumpMessages.BATALHA_MEANS_OF_PAYMENT() + mop + Resources2.PumpMessages.BATALHA_LINE_END();
            retorno += Resources2.PumpMessages.BATALHA_DEVICE_CLASS() + deviceClass + Resources2.PumpMessages.BATALHA_LINE_END();
            retorno += Resources2.PumpMessages.BATALHA_START_DATETIME() + startDateTime.ToString() + Resources2.PumpMessages.BATALHA_LINE_END();
            retorno += Resources2.PumpMessages.BATALHA_END_DATETIME() + endDateTime.ToString() + Resources2.PumpMessages.BATALHA_LINE_END();
            retorno += Resources2.PumpMessages.BATALHA_SALESMAN_ID() + salesmanId.ToString() + Resources2.PumpMessages.BATALHA_LINE_END();
            retorno += Resources2.PumpMessages.BATALHA_HEX() + hex + Resources2.PumpMessages.BATALHA_LINE_END();
            return retorno;
        }

        /// <summary>
        /// Define o valor do abastecimento no bico.
        /// </summary>
        /// <param name="value">Total em dinheiro</param>
        /// <param name="bico">Bico</param>
        /// <returns>Retorna a mensagem do resultado</returns>
        public static string PresetHose(decimal value, Bico bico)
        {
            StringBuilder retorno = new StringBuilder();
            try
            {
                // A value of zero or less makes no driver call and returns an empty string.
                if (value > 0)
                {
                    short hoseId = 0, pumpId = 0;
                    double fuelPrice1 = 0, amount1 = 0;
                    // The price record is read first; it supplies fuelPrice1 for the success text.
                    // If the read fails, an error naming bico.hex and bico.hoseId is appended and
                    // no preset is attempted.
                    if (!Succeeded(EzTechCommands.ReadPriceRecord(bico.hoseId, ref hoseId, ref pumpId,
                        ref fuelPrice1, ref amount1)))
                    {
                        retorno.Append(Resources2.PumpMessages.BATALHA_ERRO_SETA_HOSE() + bico.hex + Resources2.PumpMessages.BATALHA_SEPARATOR() + bico.hoseId.ToString() + Resources2.PumpMessages.BATALHA_ERRO_SETA_END());
                    }
                    else
                    {
                        int retriesSetAmount = 0;
                        bool success = true;

                        // PresetAmount is retried with a 50 ms pause after failures 1 to 99 and
                        // abandoned on the 100th, which is about 99 × 50 ms, roughly 5 seconds of
                        // waiting. A -14 seen here clears driverOpen, but the retries continue.
                        while (!Succeeded(EzTechCommands.PresetAmount(bico.hoseId, Convert.ToDouble(value))))
                        {
                            retriesSetAmount++;

                            if (retriesSetAmount < 100)
                            {
                                Thread.Sleep(50);
                            }
                            else
                            {
                                success = false;
                                break;
                            }
                        }

                        // The success text names the nozzle by bico.bico and shows the price read
                        // and the value set; the failure text names it by bico.hex.
                        if (success)
                            retorno.Append(Resources2.PumpMessages.BATALHA_SETA_DETAIL() + bico.bico + Resources2.PumpMessages.BATALHA_SEPARATOR() + bico.hoseId.ToString() + Resources2.PumpMessages.BATALHA_SETA_DETAIL2() + fuelPrice1.ToString() + Resources2.PumpMessages.BATALHA_SETA_DETAIL3() + value.ToString() + Resources2.PumpMessages.BATALHA_SETA_DETAIL_END());
                        else
                            retorno.Append(Resources2.PumpMessages.BATALHA_SETA_HOSE_RESULT() + bico.hex + Resources2.PumpMessages.BATALHA_SEPARATOR() + bico.hoseId.ToString() + Resources2.PumpMessages.BATALHA_ERRO_SETA_END());
                    }
                }
                return retorno.ToString();
            }
            catch (Exception ex)
            {
                // Exceptions, including a null bico when value is positive, are returned as their
                // message and are not rethrown.
                return ex.Message;
            }
        }

        /// <summary>
        /// Busca o status da bomba
        /// </summary>
        /// <param name="hose">Hose no tef</param>
        /// <returns>Status da bomba</returns>
        public static string ReadHoseStatus(int hose)
        {
            short pumpId = 0;
            short pumpSideId = 0;
            int amountDecimals = 0;
            // numPriceSets starts at 2 and is passed by ref, so the value printed is whatever the
            // driver leaves in it.
            int numPriceSets = 2;
            short usedPriceSet = 0;
            int currFuelPriceId = 0;
            string fuelLevelName = String.Empty;
            string priceSetNames = String.Empty;
            short bank = 0;
            double fuelPrice1 = 0, fuelPrice2 = 0, amount = 0;
            Int16 pumpStatus = 0;

            // The whole query runs under EzTech.LOCK_COMANDOS, so it can't run alongside other
            // code that holds the same lock.
            lock (IxneVan.Eztech.EzTech.LOCK_COMANDOS)
            {
                try
                {
                    int result = IxneVan.Eztech.EzTech.Api.GetHoseSummary(hose, ref pumpId, ref pumpSideId,
                        ref amountDecimals, ref numPriceSets, ref usedPriceSet, ref currFuelPriceId,
                        ref fuelLevelName, ref priceSetNames, ref bank,
                        ref fuelPrice1, ref fuelPrice2, ref amount, ref pumpStatus);
                    Boolean success = Succeeded(result);
                    if (success)
                    {
                        // pumpStatus is cast to EzTech.TPumpState and printed by member name; a
                        // value with no named member prints as its number.
                        return Resources2.PumpMessages.BATALHA_ERROR_GET_PUMPSTATUS() + hose.ToString() +
                            Resources2.PumpMessages.BATALHA_ERROR_GET_PUMPSTATUS2() + numPriceSets.ToString() +
                            Resources2.PumpMessages.BATALHA_ERROR_GET_PUMPSTATUS3() + usedPriceSet.ToString() +
                            Resources2.PumpMessages.BATALHA_ERROR_GET_PUMPSTATUS4() + fuelLevelName +
                            Resources2.PumpMessages.BATALHA_ERROR_GET_PUMPSTATUS5() + pumpId.ToString() +
                            Resources2.PumpMessages.BATALHA_PUMPSTATUS_NAME() +
                            ((IxneVan.Eztech.EzTech.TPumpState)pumpStatus).ToString();
                    }
                    else return Resources2.PumpMessages.BATALHA_ERROR_GET_PUMPSTATUS6() + result.ToString();

                }
                catch (Exception ex)
                {
                    // Exceptions thrown by the driver call are turned into text with the error
                    // prefix.
                    return Resources2.PumpMessages.BATALHA_ERROR_PUMSTATUS() + ex.Message;
                }
            }
        }

        /// <summary>
        /// Busca o status da bomba
        /// </summary>
        /// <param name="hose">Hose no tef</param>
        /// <param name="bAuthorize">Autoriza a bomba após a leitura</param>
        /// <returns>Status da bomba</returns>
        public static string GetHoseState(int hose, bool bAuthorize = false)
        {
            int pumpId = 0;
            int pumpSideId = 0;
            int amountDecimals = 0;
            int numPriceSets = 0;
            double fuelPrice1 = 0;
            double fuelPrice2 = 0;
            double fuelPrice3 = 0;
            double fuelPrice4 = 0;
            short usedPrice = 0;
            double amount = 0;
            double volume = 0;
            Int16 status = 0;

            // The read, the optional write back and the building of the text all happen under the
            // shared command lock.
            lock (IxneVan.Eztech.EzTech.LOCK_COMANDOS)
            {
                try
                {
                    int result = IxneVan.Eztech.EzTech.Api.GetHoseDetails(hose, ref pumpId, ref pumpSideId,
                        ref amountDecimals, ref numPriceSets, ref fuelPrice1, ref fuelPrice2, ref fuelPrice3, ref fuelPrice4,
                        ref usedPrice, ref amount, ref volume, ref status);
                    Boolean success = Succeeded(result);
                    if (success)
                    {
                        // Each detail is added as a label followed by its value, in the same order
                        // as the driver outputs.
                        string msg = Resources2.PumpMessages.BlankText();
                        msg += Resources2.PumpMessages.PUMP_INFO_PUMPID() + pumpId.ToString();
                        msg += Resources2.PumpMessages.PUMP_INFO_PUMPSIDEID() + pumpSideId.ToString();
                        msg += Resources2.PumpMessages.PUMP_INFO_NUMDEC() + amountDecimals.ToString();
                        msg += Resources2.PumpMessages.PUMP_INFO_NUMPRICESETS() + numPriceSets.ToString();
                        msg += Resources2.PumpMessages.PUMP_INFO_FUELPRICE1() + fuelPrice1.ToString();
                        msg += Resources2.PumpMessages.PUMP_INFO_FUELPRICE2() + fuelPrice2.ToString();
                        msg += Resources2.PumpMessages.PUMP_INFO_FUELPRICE3() + fuelPrice3.ToString();
                        msg += Resources2.PumpMessages.PUMP_INFO_FUELPRICE4() + fuelPrice4.ToString();
                        msg += Resources2.PumpMessages.PUMP_INFO_USEDPRICE() + usedPrice.ToString();
                        msg += Resources2.PumpMessages.PUMP_INFO_AMOUNT() + amount.ToString();
                        msg += Resources2.PumpMessages.PUMP_INFO_VOLUME() + volume.ToString();
                        msg += Resources2.PumpMessages.PUMP_INFO_STATUS() + status.ToString();
                       
                        // With bAuthorize, the details just read are written back unchanged apart
                        // from status, which is set to 1, so the driver gets back the same prices,
                        // amount and volume it reported.
                        if (bAuthorize)
                        {
                            status = AuthorizedPumpState;
                            // SetHoseState takes the same lock again; a C# lock is reentrant on
                            // the same thread, so this nested call doesn't block.
                            int authorizeResult = SetHoseState(hose, pumpId, pumpSideId, amountDecimals, numPriceSets, fuelPrice1, fuelPrice2, fuelPrice3,
                                fuelPrice4, usedPrice, amount, volume, status);
                            Boolean authorized = Succeeded(authorizeResult);
                            if (authorized)
                            {
                                msg += Resources2.PumpMessages.PUMP_INFO_AUTHORIZED();
                                return msg;
                            }
                            // If the write fails, msg is dropped and only the error text with the
                            // code is returned.
                            return Resources2.PumpMessages.BATALHA_ERROR_AUTOPUMP() + authorizeResult.ToString();
                        }
                        else
                        {
                            return msg;
                        }
                    }
                    // Reached only when GetHoseDetails fails; the code returned by the driver is
                    // appended.
                    return Resources2.PumpMessages.BATALHA_ERROR_GET_HOSESTATE() + result.ToString();

                }
                catch (Exception ex)
                {
                    // Any exception is returned as its message alone, with no prefix, unlike
                    // ReadHoseStatus.
                    return ex.Message;
                }
            }
        }

        /// <summary>
        /// Autoriza o abastecimento
        /// </summary>
        /// <param name="hose">Hose no tef</param>
        /// <returns>Código de retorno do driver</returns>
        private static int SetHoseState(int hose, int pumpId, int hoseSideId,
             int amountDecimals, int numPriceSets,
             double fuelPrice1, double fuelPrice2, double fuelPrice3,
             double fuelPrice4, short usedPriceSet,
             double amount, double volume, short pumpStatus)
        {
            // Returns the raw driver code without passing it through Succeeded, so the caller must
            // check it; exceptions are passed on to the caller.
            lock (IxneVan.Eztech.EzTech.LOCK_COMANDOS)
            {
                try
                {
                    return IxneVan.Eztech.EzTech.Api.SetHoseDetails(hose, pumpId, hoseSideId, amountDecimals, numPriceSets,
                        fuelPrice1, fuelPrice2, fuelPrice3, fuelPrice4, usedPriceSet, amount, volume, pumpStatus);
                }
                catch (Exception ex)
                {
                    throw ex;
                }
            }
        }

		#region 'Enviar solenóide'

		/// <summary>
		/// Busca todos os solenóides existentes
		/// </summary>
		public static string LoadTags()
		{
			// The list is replaced at the start, so an early return or exception leaves it holding
			// only the serials read so far, and RegisterTag accepts any list that isn't null.
			controllerSerials = new List<String>();
			// tags stays null until the first hose is read, so a count of 0 produces the not-found
			// text at the end.
			string tags = null;
			try
			{
                #region 'busca a qtd total de hose instalados'

                int qtdHose = 0;
				if (!CommandSucceeded(IxneVan.Eztech.EzTech.Api.GetHoseCount(ref qtdHose)))
				{
					return Resources2.PumpMessages.BATALHA_ERROR_NUMERO_HOSE();
				}
				#endregion

				#region 'busca todos os hoses'

				// Hoses are numbered 1 to qtdHose; any failed lookup returns its error text at
				// once and drops the text built for earlier hoses.
				for (int hose = 1; hose <= qtdHose; hose++)
				{
						
					int hoseConfId = 0;
					if(!CommandSucceeded(IxneVan.Eztech.EzTech.Api.GetHoseConfigId(hose, ref hoseConfId)))
					{
						return Resources2.PumpMessages.BATALHA_ERROR_BUSCA_HOSE();
					}

					int nHose = 0;
					string description = string.Empty;
					string address = string.Empty;
					string serialNumber = string.Empty;
					string controllerCode = string.Empty;
					short addressRpi = 0;
					short autoStop = 0;
					short autoResume = 0;
					short autoBlock = 0;
					// Starts at 1 but is passed by ref, so the number printed is the one the
					// driver returns.
					short pumpId = 1;

					if(!CommandSucceeded(IxneVan.Eztech.EzTech.Api.GetTagConfig(hoseConfId, ref nHose, ref description, ref address, ref serialNumber, 
						ref controllerCode, ref addressRpi, ref autoStop, ref autoResume, ref autoBlock, ref pumpId)))
					{
                        return Resources2.PumpMessages.BATALHA_ERROR_HOSE_INFO();
					}

					// Controller codes are upper-cased and left-padded with '0' to 16 characters,
					// so "ab12" becomes twelve zeros followed by AB12; this same form is stored in
					// the list and shown.
					string controllerSerial = controllerCode.ToUpper().PadLeft(16, '0');

                    controllerSerials.Add(controllerSerial);

                    string retorno = Resources2.PumpMessages.BlankText();
					retorno += Resources2.PumpMessages.TAG_INFO_HOSE() + hoseConfId.ToString();
					retorno += Resources2.PumpMessages.TAG_INFO_NUMHOSE() + nHose.ToString();
					retorno += Resources2.PumpMessages.TAG_INFO_DESCRIPTION() + description;
					retorno += Resources2.PumpMessages.TAG_INFO_ADDRESS() + address;
					retorno += Resources2.PumpMessages.TAG_INFO_SERIALNUMBER() + serialNumber;
					retorno += Resources2.PumpMessages.TAG_INFO_CONTROLLERCODE() + controllerSerial;
					retorno += Resources2.PumpMessages.TAG_INFO_ADDRESSRPI() + addressRpi.ToString();
					retorno += Resources2.PumpMessages.TAG_INFO_AUTOSTOP() + autoStop.ToString();
					retorno += Resources2.PumpMessages.TAG_INFO_AUTORESUME() + autoResume.ToString();
					retorno += Resources2.PumpMessages.TAG_INFO_AUTOBLOCK() + autoBlock.ToString();
					retorno += Resources2.PumpMessages.TAG_INFO_PUMPID() + pumpId.ToString();

					// Appending to null starts from an empty string, so the first hose's text has
					// nothing in front of it.
					tags += retorno;
						
				}
                #endregion

            }
            catch (Exception ex)
			{
				// Exceptions from any driver call in the loop are returned as text after this
				// prefix.
				return Resources2.PumpMessages.BATALHA_ERROR_LOCK_HOSE() + ex.Message;
			}
            return tags ?? Resources2.PumpMessages.BATALHA_ERROR_NOT_FIND_ANY_HOSE();
        }

		/// <summary>
		/// Envia o comando solenóide
		/// </summary>
		/// <param name="codigoHex">Código hexadecimal da solenóide</param>
		/// <returns>Retorno do comando</returns>
		public static string RegisterTag(string codigoHex)
		{
			// LoadTags must have run at least once; otherwise this text is returned and no driver
			// call is made.
			if(controllerSerials == null)
            {
				return Resources2.PumpMessages.BATALHA_ERROR_VALUE_LIST_KYIL_NOT_LOADED();
            }
            #region 'busca a qtd total de hose instalados'
            int qtdHose = 0;
			if(!CommandSucceeded(IxneVan.Eztech.EzTech.Api.GetHoseCount(ref qtdHose)))
			{
				return Resources2.PumpMessages.BATALHA_ERROR_NUMERO_HOSE();
            }
			#endregion

			#region Find tag with HexSerial
			// First pass: the first hose whose controller code matches codigoHex is rewritten and
			// the method returns. Hoses whose lookups fail are skipped instead of ending the call.
			for (int hose = 1; hose <= qtdHose; hose++)
            {

                #region 'busca todos os hoses'

                int hoseConfId = 0;
                if (CommandSucceeded(IxneVan.Eztech.EzTech.Api.GetHoseConfigId(hose, ref hoseConfId)))
                {

                    int nHose = 0;
                    string description = string.Empty;
                    string address = string.Empty;
                    string serialNumber = string.Empty;
                    string controllerCode = string.Empty;
                    short addressRpi = 0;
                    short autoStop = 0;
                    short autoResume = 0;
                    short autoBlock = 0;
                    short pumpId = 1;

                    if (CommandSucceeded(IxneVan.Eztech.EzTech.Api.GetTagConfig(hoseConfId, ref nHose, ref description, ref address, ref serialNumber,
                        ref controllerCode, ref addressRpi, ref autoStop, ref autoResume, ref autoBlock, ref pumpId)))
                    {

                        string controllerSerial = controllerCode.ToUpper().PadLeft(16, '0');
                        // codigoHex is upper-cased and padded to 16 characters the first time a
                        // tag config is read; repeating this on later hoses changes nothing.
                        codigoHex = codigoHex.ToUpper().PadLeft(16, '0');

                        // Only characters 8 to 15 are compared. For example, "1234abcd" becomes
                        // "000000001234ABCD", and its last eight, "1234ABCD", must equal the last
                        // eight of the controller serial. Padding both eight-character pieces back
                        // to 16 doesn't change the result.
                        if (codigoHex.Substring(8, 8).ToUpper().PadLeft(16, '0') == controllerSerial.Substring(8, 8).ToUpper().PadLeft(16, '0'))
                        {
                            short idStatusOk = 1;
                            // The rewrite keeps the hose's number, serial number and auto
                            // settings, puts in description and address texts that end in
                            // hoseConfId plus the last eight controller characters, and passes 1
                            // in the final position.
                            if (!CommandSucceeded(IxneVan.Eztech.EzTech.Api.SetTagConfig(hoseConfId, nHose, Resources2.PumpMessages.kyy_description11() + hoseConfId.ToString(), Resources2.PumpMessages.kyy_description22() + hoseConfId.ToString(), serialNumber, controllerSerial.Substring(8, 8),
                                addressRpi, autoStop, autoResume, autoBlock, idStatusOk)))
                            {
                                return Resources2.PumpMessages.BATALHA_ERROR_VALUE_KYIL() + controllerSerial + Resources2.PumpMessages.BATALHA_ERROR_CADASTRATED();
                            }
                            // Either way the method returns here, so no later hose is examined.
                            return Resources2.PumpMessages.BATALHA_ERROR_VALUE_KYIL_PRESENT() + controllerSerial + Resources2.PumpMessages.BATALHA_ERROR_ALREADY_CADASTRATED();
                        }
                    }
                }
                #endregion
            }
            #endregion

			#region   'find the controller code and insert it if the select is successful'
			// Second pass, reached only when no hose matched: on each pass a tag is added with an
			// id one past the configuration id found at position qtdHose, and the first successful
			// add returns.
			for (int hose = 1; hose <= qtdHose; hose++)
            {
                int hoseConfId = 0;
                EzTech.Api.GetHoseConfigId(qtdHose, ref hoseConfId);
               
                // controllerSerials holds full 16-character serials, while this key is eight
                // characters padded back to 16, such as "000000001234ABCD"; it matches a stored
                // serial only when that serial starts with eight zeros.
                if(!controllerSerials.Contains(codigoHex.Substring(8, 8).ToUpper().PadLeft(16, '0')))
				{
					hoseConfId++;
                    if (CommandSucceeded(EzTech.Api.AddTagConfig(hoseConfId, hoseConfId,
                        Resources2.PumpMessages.kyy_description11() + hoseConfId.ToString(),
                        Resources2.PumpMessages.kyy_description33(), Resources2.PumpMessages.BlankText(), codigoHex.PadLeft(16, '0').Substring(8, 8))))
					{
						return Resources2.PumpMessages.BATALHA_ERROR_VALUE_KYIL_PRESENT() + codigoHex +
							Resources2.PumpMessages.BATALHA_ERROR_CADASTRATED_SUCCESSFULLY();
					}
				}
			}
            #endregion

            // Returned when every add fails or the key is already in the list on every pass.
            return Resources2.PumpMessages.BATALHA_ERROR_NOT_FIND_ANY_HOSE();		
		}

		/// <summary>
		/// Retorna o resultado booleano do comando enviado
		/// </summary>
		/// <param name="ret">Valor</param>
		/// <returns>True ou False</returns>
		private static bool CommandSucceeded(int ret)
		{
			// Same rule as Succeeded: 0 is success, and -14 also clears driverOpen so that
			// Initialize logs on again.
			if (ret == -14)
				driverOpen = false;

			return ret == 0;
		}
		#endregion

        #region Listas

        /// <summary>
        /// Lista dos seriais dos controladores lidos, com 16 dígitos
        /// </summary>
        private static IList<String> controllerSerials;

        #endregion

        #endregion

    }
}
