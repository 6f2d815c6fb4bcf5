/*
 * Loads pump-station setup into shared static lists of cards, nozzles, products and pump
 * configuration strings, binds them to grids, and sends them to a device through either the
 * CompanyTec library or PumpService. The setup comes from a pipe-separated configuration file, or
 * from the database when that file is absent. Initialize is the entry point and must run before
 * the send and refresh methods: it replaces the lists, keeps the log controls, reads the
 * configuration and only then binds the grids. Reading an ethernet line can set
 * PumpService.deviceAddress, and that field later picks the PumpService branch over CompanyTec in
 * SendPrices and UnlockNozzles. RefreshNozzleStatus and SendPrices match each nozzle to
 * CompanyTec.statusPista entries through obterCanalPorHEX, which turns a nozzle hex code into a
 * pump number and also fills the nozzle's channel label.
 */
using EzTechInterop;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;
using IxneVan.DAO;
using IxneVan.To;

namespace IxneVan
{
    /// <summary>
    /// Every member is static, so all forms share one copy of the lists and settings, and a second
    /// Initialize call replaces the lists for everyone.
    /// </summary>
    public class Controller
    {
        /// <summary>
        /// Stays null unless a serial line with a non-blank value is read, and a later serial line
        /// overwrites an earlier one. Initialize does not reset it, so a value from an earlier read
        /// survives a reload whose file has no serial line.
        /// </summary>
        public static string porta = null;
        /// <summary>
        /// Filled from field 4 of either a serial or an ethernet line when that line has more than
        /// four fields. Whichever such line comes last in the file wins. Like porta, it is not
        /// cleared by Initialize.
        /// </summary>
        public static string CONFIG_AUT = null;
        /// <summary>
        /// Filled only from field 5 of an ethernet line that has more than five fields.
        /// </summary>
        public static string CONFIG_ENVIA_PETROS = null;
        /// <summary>
        /// Each of these lists becomes a grid DataSource. List&lt;T&gt; raises no change events, so
        /// rows added after binding are not shown until the grid is bound again.
        /// </summary>
        public static List<Cartoes> cartoes = new List<Cartoes>();
        public static List<Bico> bicos = new List<Bico>();
        public static List<Produto> produtos = new List<Produto>();
        /// <summary>
        /// Holds the label passed to Initialize. RefreshNozzleStatus hands the device time to
        /// Form1.horaAutomacao rather than writing to this label.
        /// </summary>
        public static Label labelLog;
        public static TextBox logTextBox = null;
        /// <summary>
        /// A relative name, so the file is looked up in the process's current directory. Whether it
        /// exists decides between file mode and database mode, both when reading and in
        /// gravarPreco.
        /// </summary>
        internal static String ARQ_CONFIGURACAO = "CONFIG.QSQ";
        /// <summary>
        /// Raw field 2 of each pump line, passed unchanged to CompanyTec.GravaConfiguracaoBomba by
        /// SendPumpConfigs.
        /// </summary>
        public static List<string> config_bombas = new List<string>();
        public static List<ItemPrecoSistema> precoNivelItens;
        
        /// <summary>
        /// The three grids must not be null, since each one gets its DataSource and columns set at
        /// once. The text box and label are only stored.
        /// </summary>
        internal static void Initialize(DataGridView gridBico, 
                                              DataGridView gridCartao,
                                              DataGridView gridProduto,
                                              ref TextBox textboxLog,
                                              ref Label labelHoraAuto)
        {
            // New lists are created rather than cleared, so a repeated Initialize starts empty
            // instead of appending to the previous rows. The grids below are then bound to these
            // new instances.
            cartoes = new List<Cartoes>();
            bicos = new List<Bico>();
            produtos = new List<Produto>();
            config_bombas = new List<string>();

            // log() writes into this box and does nothing while it is null, so messages logged
            // before this assignment are dropped.
            logTextBox = textboxLog;
            labelLog = labelHoraAuto;

            //Lê as configurações.
            lerArquivoConfiguracao();

            // Binding comes after the read so the grids start with the loaded rows; rows added
            // later are not shown automatically.
            carregarTabelaCartoes(gridCartao);
            carregarTabelaProdutos(gridProduto);
            carregarTabelaBicos(gridBico);
        }
        /// <summary>
        /// Sets the ten nozzle-grid columns by position, so the headers line up with Bico only
        /// while its public properties keep their current order. If fewer than ten columns are
        /// generated, Columns[9] throws ArgumentOutOfRangeException. Every column is read-only, so
        /// nozzle data cannot be edited in this grid.
        /// </summary>
        private static void carregarTabelaBicos(DataGridView dataGridViewBicos)
        {
            dataGridViewBicos.DataSource = bicos;

            dataGridViewBicos.Columns[0].HeaderText = Dados.getGlobalization().BOMBA;
            dataGridViewBicos.Columns[0].Width = 30;
            dataGridViewBicos.Columns[0].ReadOnly = true;

            dataGridViewBicos.Columns[1].HeaderText = Dados.getGlobalization().LADOA; 
            dataGridViewBicos.Columns[1].Width = 30;
            dataGridViewBicos.Columns[1].ReadOnly = true;

            dataGridViewBicos.Columns[2].HeaderText = Dados.getGlobalization().HEX; 
            dataGridViewBicos.Columns[2].Width = 30;
            dataGridViewBicos.Columns[2].ReadOnly = true;

            dataGridViewBicos.Columns[3].HeaderText = Dados.getGlobalization().HOSE_ID;
            dataGridViewBicos.Columns[3].Width = 50;
            dataGridViewBicos.Columns[3].ReadOnly = true;

            dataGridViewBicos.Columns[4].HeaderText = Dados.getGlobalization().CANAL;
            dataGridViewBicos.Columns[4].Width = 30;
            dataGridViewBicos.Columns[4].ReadOnly = true;
            
            dataGridViewBicos.Columns[5].HeaderText = Dados.getGlobalization().PRODUTO;
            dataGridViewBicos.Columns[5].Width = 120;
            dataGridViewBicos.Columns[5].ReadOnly = true;
            
            dataGridViewBicos.Columns[6].HeaderText = Dados.getGlobalization().PRECO; 
            dataGridViewBicos.Columns[6].Width = 50;
            dataGridViewBicos.Columns[6].ReadOnly = true;
            
            dataGridViewBicos.Columns[7].HeaderText = Dados.getGlobalization().NIVEL_PRECO;
            dataGridViewBicos.Columns[7].Width = 50;
            dataGridViewBicos.Columns[7].ReadOnly = true;

            dataGridViewBicos.Columns[8].HeaderText = Dados.getGlobalization().STATUS;
            dataGridViewBicos.Columns[8].Width = 60;
            dataGridViewBicos.Columns[8].ReadOnly = true;

            dataGridViewBicos.Columns[9].HeaderText = Dados.getGlobalization().CODIGO_PRODUTO;
			dataGridViewBicos.Columns[9].Width = 30;
            dataGridViewBicos.Columns[9].ReadOnly = true;
        }
        private static void carregarTabelaProdutos(DataGridView dataGridViewProdutos)
        {
            dataGridViewProdutos.DataSource = produtos;
            // Column 0 of Produto is hidden. Only the price, column 2, is left editable in
            // this grid.
            dataGridViewProdutos.Columns[0].Visible = false;
            
            // Fill makes the product name take whatever width is left after the fixed 50 and 30
            // pixel columns.
            dataGridViewProdutos.Columns[1].HeaderText = Dados.getGlobalization().PRODUTO;
            dataGridViewProdutos.Columns[1].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            dataGridViewProdutos.Columns[1].ReadOnly = true;

            dataGridViewProdutos.Columns[2].HeaderText = Dados.getGlobalization().NIVEL_PRECO;
            dataGridViewProdutos.Columns[2].Width = 50;
            dataGridViewProdutos.Columns[2].ReadOnly = false;
            
            dataGridViewProdutos.Columns[3].HeaderText = Dados.getGlobalization().CODIGO_PRODUTO;
            dataGridViewProdutos.Columns[3].Width = 30;
            dataGridViewProdutos.Columns[3].ReadOnly = true;
        }

        /// <summary>
        /// Binds a list supplied by the caller instead of one of the shared lists, and needs at
        /// least seven generated columns. Only the code and product name columns are locked here.
        /// Columns 2 to 6 keep the grid's default editability, so the caller's grid settings decide
        /// whether they can be edited.
        /// </summary>
        public static void carregarPrecoItemSistema(DataGridView dataGridViewAlterPriceSystem, List<ItemPrecoSistema> item_preco)
        {
            dataGridViewAlterPriceSystem.DataSource = item_preco;

            dataGridViewAlterPriceSystem.Columns[0].HeaderText = Dados.getGlobalization().CODIGO; 
            dataGridViewAlterPriceSystem.Columns[0].Width = 50;
            dataGridViewAlterPriceSystem.Columns[0].ReadOnly = true;

            dataGridViewAlterPriceSystem.Columns[1].HeaderText = Dados.getGlobalization().PRODUTO; 
            dataGridViewAlterPriceSystem.Columns[1].Width = 190;
            dataGridViewAlterPriceSystem.Columns[1].ReadOnly = true;

            dataGridViewAlterPriceSystem.Columns[2].HeaderText = Dados.getGlobalization().PRECO;
            dataGridViewAlterPriceSystem.Columns[2].Width = 80;

            dataGridViewAlterPriceSystem.Columns[3].HeaderText = Dados.getGlobalization().PRECO_OPERACIONAL;
            dataGridViewAlterPriceSystem.Columns[3].Width = 80;

            dataGridViewAlterPriceSystem.Columns[4].HeaderText = Dados.getGlobalization().PRECO_FUTURO;
            dataGridViewAlterPriceSystem.Columns[4].Width = 80;

            dataGridViewAlterPriceSystem.Columns[5].HeaderText = Dados.getGlobalization().PRECO_OP_FUTURO;
            dataGridViewAlterPriceSystem.Columns[5].Width = 80;

            dataGridViewAlterPriceSystem.Columns[6].HeaderText = Dados.getGlobalization().DATA_ALTERACAO_PRECO;
            dataGridViewAlterPriceSystem.Columns[6].Width = 80;
        }

        /// <summary>
        /// The card grid has a single read-only column that fills the grid's width, so cards are
        /// shown but cannot be edited here.
        /// </summary>
        private static void carregarTabelaCartoes(DataGridView dataGridViewCartoes)
        {
            dataGridViewCartoes.DataSource = cartoes;
            dataGridViewCartoes.Columns[0].HeaderText = Dados.getGlobalization().CARTAO; 
            dataGridViewCartoes.Columns[0].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            dataGridViewCartoes.Columns[0].ReadOnly = true;
        }
        /// <summary>
        /// Only lines containing the vertical-bar marker are used. Each is split on '|', field 0 is
        /// ignored, and field 1 is upper-cased and compared with each type keyword. The checks are
        /// independent ifs, so every line is tested against all of them. A line must have enough
        /// fields for the indexes it reaches: a nozzle line needs eight, an ethernet line with an
        /// address needs four, and the other kinds need three. A shorter line throws
        /// IndexOutOfRangeException and ends the read. Without the file, the configuration comes
        /// from the database instead.
        /// </summary>
        public static void lerArquivoConfiguracao()
        {
            if (File.Exists(ARQ_CONFIGURACAO))
            {
                String line;
                // A StreamReader built without an encoding reads UTF-8 unless a byte-order mark in
                // the file says otherwise.
                StreamReader file = new StreamReader(ARQ_CONFIGURACAO);
                while ((line = file.ReadLine()) != null)
                {
                    //Verifica se a linha possui informações
                    if (line.Contains(Dados.getGlobalization().BARRA_VERTICAL))
                    {
                        // Split keeps empty fields, so "||" yields an empty string at that
                        // position, and the field counts used below include these empty entries.
                        String[] atual = line.Split('|');
                        // A serial line uses field 2 as the port value and field 4 as the optional
                        // CONFIG_AUT; field 3 is not read. Because the comparison upper-cases only
                        // the file side, file keywords may be in any letter case as long as the
                        // constants are upper case.
                        if (atual[1].ToUpper().Equals(Dados.getGlobalization().PORTA_SERIAL))
                        {
                            if (!atual[2].Trim().Equals(Dados.getGlobalization().VAZIO))
                            {
                                // porta keeps the type keyword joined to the value. With fields
                                // "COM" and "3" it holds "COM3", so readers of porta
                                // must expect that prefix.
                                porta = atual[1] + atual[2];
                            }
                            else
                            {
                                // A blank field 2 only shows this warning. The line still goes on
                                // to set CONFIG_AUT below, and porta keeps any earlier value.
                                MessageBox.Show(Dados.getGlobalization().MESSAGE_CARREGAR_CONFIG);
                            }
                            if (atual.Length > 4)
                            {
                                CONFIG_AUT = atual[4];
                            }
                        }
                        // An ethernet line uses field 2 as the address, field 3 as the port, field
                        // 4 as CONFIG_AUT, field 5 as CONFIG_ENVIA_PETROS and field 6 as the
                        // serial-via-IP flag. A blank address shows a warning and skips the port
                        // and flag, but fields 4 and 5 are still taken.
                        if (atual[1].ToUpper().Equals(Dados.getGlobalization().ETHERNET))
                        {
                            if (!atual[2].Trim().Equals(Dados.getGlobalization().VAZIO))
                            {
                                CompanyTec.IpCBC = atual[2];
                                // An empty port field falls back to 2001. Convert.ToInt32 throws
                                // FormatException for text that is not a whole number, including a
                                // field made only of spaces, and OverflowException beyond the int
                                // range.
                                if (string.IsNullOrEmpty(atual[3]))
                                    CompanyTec.PortCBC = 2001;
                                else
                                    CompanyTec.PortCBC = Convert.ToInt32(atual[3]);

                                // Field 6 is optional. With six or fewer fields the line stays on
                                // the CompanyTec IP path set just above.
                                if (atual.Length > 6)
                                {
                                    if (atual[6].ToUpper().Equals(Dados.getGlobalization().SERIAL_VIA_IP))
                                    {
                                        // Clearing IpCBC sends the controller library down its
                                        // serial path, while the address and port go to
                                        // PumpService instead. From then on PumpService.deviceAddress
                                        // being non-null selects the IP branch in SendPrices and
                                        // UnlockNozzles.
                                        CompanyTec.IpCBC = null; //Deixa a library funcionar via porta serial
                                        // CompanyTec.PortCBC was already set above and keeps its
                                        // int value; only PumpService gets the short. A port of
                                        // 40000 passes Convert.ToInt32 but fails short.TryParse,
                                        // whose maximum is 32767. PumpService then falls back to
                                        // 2001 while PortCBC holds 40000.
                                        PumpService.deviceAddress = atual[2];
                                        short Porta;
                                        // An empty field gives the pump service the same 2001
                                        // default used above.
                                        if (!short.TryParse(atual[3], out Porta))
                                            Porta = 2001;
                                        PumpService.devicePort = Porta;
                                    }
                                }
                            }
                            else
                            {
                                MessageBox.Show(Dados.getGlobalization().MESSAGE_CARREGAR_CONFIG_ETHERNET);
                            }
                            if (atual.Length > 4)
                            {
                                CONFIG_AUT = atual[4];
                            }
                            if (atual.Length > 5)
                            {
                                CONFIG_ENVIA_PETROS = atual[5];
                            }
                        }
                        // A card line uses field 2 as the card number, and addCartao drops blank
                        // values.
                        if (atual[1].ToUpper().Equals(Dados.getGlobalization().CARTAO))
                        {
                            addCartao(atual[2]);
                        }
                        // Nozzle lines go through two separate ifs in this order, so the product
                        // is registered before the nozzle joins bicos. addProduto skips a pair
                        // when bicos already holds a nozzle with the same product name and price
                        // level, so only the first nozzle of each pair adds it. Example: nozzles
                        // (X,1), (X,1) and (X,2) give two products. With the ifs swapped, each
                        // nozzle would find itself in bicos and no product would ever be added.
                        if (atual[1].ToUpper().Equals(Dados.getGlobalization().BICO))
                        {
                            String codigo_produto = null;
                            // An empty product code becomes the ZERO text, the same rule addBico
                            // applies. This keeps product and nozzle codes equal for the match
                            // made in SendPrices.
                            if (String.IsNullOrEmpty(atual[7]))
                            {
                                codigo_produto = Dados.getGlobalization().ZERO;
                            }
                            else
                            {
                                codigo_produto = atual[7];
                            }
                            addProduto(atual[5], codigo_produto, atual[6]);
                        }
                        if (atual[1].ToUpper().Equals(Dados.getGlobalization().BICO))
                        {
                            addBico(atual);
                        }
                        // A pump line contributes only its field 2, stored as raw text and sent
                        // later by SendPumpConfigs.
                        if (atual[1].ToUpper().Equals(Dados.getGlobalization().BOMBA))
                        {
                            config_bombas.Add(atual[2]);
                        }
                    }
                }
                file.Close();
            }
            else
            {
                // This branch does not open the connection; it relies on
                // ConexaoBranolixSql.Conexao already being set. The connection is closed
                // afterwards whether or not it was used.
                if (ConexaoBranolixSql.Conexao != null)
                {
                    Dados.Configuracao_Atual();
                }
                else
                {
                    MessageBox.Show(Dados.getGlobalization().MESSAGE_CARREGAR_CONFIG_DB);
                }

                ConexaoBranolixSql.FecharConexao();
            }
        }
        /// <summary>
        /// Copies fields 2 to 7 of a nozzle line into a Bico: pump, nozzle, hex, product, price
        /// level and product code. Status, channel and prices start unset. obterCanalPorHEX later
        /// fills canal, and RefreshNozzleStatus fills the status and prices. The array must have at
        /// least eight entries.
        /// </summary>
        private static void addBico(String[] bico)
        {
            Bico b = new Bico();
            b.bomba = bico[2];
            b.bico = bico[3];
            b.hex = bico[4];
            b.produto = bico[5];
            b.nivel_preco = bico[6];
            // An empty field 7 becomes the ZERO text, matching the code given to addProduto for
            // the same line.
            if (String.IsNullOrEmpty(bico[7]))
            {
                b.codigo_produto = Dados.getGlobalization().ZERO;
            }
            else
            {
                b.codigo_produto = bico[7];
            }
            bicos.Add(b);
        }
        /// <summary>
        /// The duplicate test looks only at bicos, not at produtos. Calling this twice with a pair
        /// that no nozzle has adds two identical products. The price is not set here, so SendPrices
        /// ignores the product until a price above zero is entered in the grid.
        /// </summary>
        public static void addProduto(String produto, String codigo_produto, String nivel_preco)
        {
            bool add = true;
            foreach (Bico bico in bicos)
            {
                if (produto.Equals(bico.produto) && nivel_preco.Equals(bico.nivel_preco))
                {
                    add = false;
                }
            }
            if (add)
            {
                Produto p = new Produto();
                p.produto = produto;
                p.codigo_produto = codigo_produto;
                p.nivel_preco = nivel_preco;
                produtos.Add(p);
            }
        }
        /// <summary>
        /// The boolean returned by CompanyTec.LimpaMemoriaIdentificador alone picks between the
        /// updated-status message and the communication-error message.
        /// </summary>
        internal static void CheckCompanyConnection()
        {
            bool responseStatus = CompanyTec.LimpaMemoriaIdentificador();
            if(responseStatus)
            {
                MessageBox.Show(Dados.getGlobalization().MESSAGE_ATUALIZADO_STATUS);
            }
            else
            {
                MessageBox.Show(Dados.getGlobalization().MESSAGE_ERRO_COMUNICACAO);
            }
        }
        /// <summary>
        /// Blank or whitespace-only numbers are dropped, but kept numbers are stored untrimmed, so
        /// SendCards counts any surrounding spaces. For example, a 16-digit number with one leading
        /// space has length 17 and is rejected there.
        /// </summary>
        private static void addCartao(String numero_cartao)
        {
            if (!numero_cartao.Trim().Equals(Dados.getGlobalization().VAZIO))
            {
                Cartoes c = new Cartoes();
                c.cartoes = numero_cartao;
                cartoes.Add(c);
            }
        }
        /// <summary>
        /// Refreshes nozzle status through CompanyTec. For each nozzle it scans every statusPista
        /// entry and takes the status of the entries whose LadoBomba equals the pump number from
        /// obterCanalPorHEX. There is no break, so the last matching entry wins. A nozzle whose hex
        /// matches no constant gets pump 0 and only picks up an entry whose LadoBomba is 0.
        /// </summary>
        internal static void RefreshNozzleStatus()
        {
            String horaAutomacao;
            
            for (int i = 0; i < bicos.Count; i++)
            {
                foreach (var item in CompanyTec.statusPista)
                {
                    // obterCanalPorHEX runs once per statusPista entry and rewrites the same canal
                    // label each time. Its result does not change inside this loop.
                    if(item.LadoBomba == obterCanalPorHEX(bicos[i].hex, i) )
                    {
                        // The status text is whatever item.Status.ToString() yields. The free and
                        // authorized checks below compare it as text, so those labels must match
                        // that exact form before prices are read.
                        bicos[i].status = item.Status.ToString();
                        if (bicos[i].status.Equals(Dados.getGlobalization().STATUS_LIVRE) || bicos[i].status.Equals(Dados.getGlobalization().STATUS_AUTORIZADO))
                        { 
                            decimal preco, preco2;
                            // The two price levels returned for this hex are stored in preco and
                            // preco2 in that order.
                            CompanyTec.ObtemPrecoBico(bicos[i].hex, out preco, out preco2);

                            bicos[i].preco = preco;
                            bicos[i].preco2 = preco2;
                        }
                    }
                }
            }
            // The device time is read once after all nozzles and stored in Form1.horaAutomacao,
            // even when no nozzle matched.
            CompanyTec.ObtemHoraAutomacao(out horaAutomacao);
            Form1.horaAutomacao = horaAutomacao;
        }

        /// <summary>
        /// Refreshes status through PumpService: each nozzle's status comes from GetHoseState for
        /// its hoseId. No prices or channel labels are touched. UnlockNozzles makes the same call
        /// but passes true as the second argument.
        /// </summary>
        internal static void ReadNozzleStatuses()
        {
            for (int i = 0; i < bicos.Count; i++)
            {
                bicos[i].status = PumpService.GetHoseState(bicos[i].hoseId, false);
            }
        }
        /// <summary>
        /// Maps a nozzle hex code to its pump number and writes the matching channel label into
        /// bicos[i]. The code is compared one by one against HEX_p_nn constants for pumps 1 to 32
        /// with nozzles 01 to 04. A match returns p and sets canal to STATUS_BICO_k, where k = (p -
        /// 1) * 4 + nn. Example: HEX_3_02 gives k = 2 * 4 + 2 = 10, so canal becomes STATUS_BICO_10
        /// and 3 is returned.
        /// </summary>
        private static int obterCanalPorHEX(String hex, int i)
        {
            // -1 is what List.IndexOf returns for a nozzle not in the list, as called from
            // SendPrices. Returning 0 here keeps that value from being used as an index into
            // bicos.
            if (i == -1) return 0;
            // String.Equals is ordinal and case-sensitive, so a hex stored in a different letter
            // case from the constant falls through to 0. A null hex throws NullReferenceException.
            if(hex.Equals(Dados.getGlobalization().HEX_1_01))
            {
                bicos[i].canal = Dados.getGlobalization().STATUS_BICO_01;
                return 1;
            }
            else if (hex.Equals(Dados.getGlobalization().HEX_1_02))
            {
                bicos[i].canal = Dados.getGlobalization().STATUS_BICO_02;
                return 1;
            }
            else if (hex.Equals(Dados.getGlobalization().HEX_1_03))
            {
                bicos[i].canal = Dados.getGlobalization().STATUS_BICO_03;
                return 1;
            }
            else if (hex.Equals(Dados.getGlobalization().HEX_1_04))
            {
                bicos[i].canal = Dados.getGlobalization().STATUS_BICO_04;
                return 1;
            }
            else if (hex.Equals(Dados.getGlobalization().HEX_2_01))
            {
                bicos[i].canal = Dados.getGlobalization().STATUS_BICO_05;
                return 2;
            }
            else if (hex.Equals(Dados.getGlobalization().HEX_2_02))
            {
                bicos[i].canal = Dados.getGlobalization().STATUS_BICO_06;
                return 2;
            }
            else if (hex.Equals(Dados.getGlobalization().HEX_2_03))
            {
                bicos[i].canal = Dados.getGlobalization().STATUS_BICO_07;
                return 2;
            }
            else if (hex.Equals(Dados.getGlobalization().HEX_2_04))
            {
                bicos[i].canal = Dados.getGlobalization().STATUS_BICO_08;
                return 2;
            }
            else if (hex.Equals(Dados.getGlobalization().HEX_3_01))
            {
                bicos[i].canal = Dados.getGlobalization().STATUS_BICO_09;
                return 3;
            }
            else if (hex.Equals(Dados.getGlobalization().HEX_3_02))
            {
                bicos[i].canal = Dados.getGlobalization().STATUS_BICO_10;
                return 3;
            }
            else if (hex.Equals(Dados.getGlobalization().HEX_3_03))
            {
                bicos[i].canal = Dados.getGlobalization().STATUS_BICO_11;
                return 3;
            }
            else if (hex.Equals(Dados.getGlobalization().HEX_3_04))
            {
                bicos[i].canal = Dados.getGlobalization().STATUS_BICO_12;
                return 3;
            }
            else if (hex.Equals(Dados.getGlobalization().HEX_4_01))
            {
                bicos[i].canal = Dados.getGlobalization().STATUS_BICO_13;
                return 4;
            }
            else if (hex.Equals(Dados.getGlobalization().HEX_4_02))
            {
                bicos[i].canal = Dados.getGlobalization().STATUS_BICO_14;
                return 4;
            }
            else if (hex.Equals(Dados.getGlobalization().HEX_4_03))
            {
                bicos[i].canal = Dados.getGlobalization().STATUS_BICO_15;
                return 4;
            }
            else if (hex.Equals(Dados.getGlobalization().HEX_4_04))
            {
                bicos[i].canal = Dados.getGlobalization().STATUS_BICO_16;
                return 4;
            }
            else if (hex.Equals(Dados.getGlobalization().HEX_5_01))
            {
                bicos[i].canal = Dados.getGlobalization().STATUS_BICO_17;
                return 5;
            }
            else if (hex.Equals(Dados.getGlobalization().HEX_5_02))
            {
                bicos[i].canal = Dados.getGlobalization().STATUS_BICO_18;
                return 5;
            }
            else if (hex.Equals(Dados.getGlobalization().HEX_5_03))
            {
                bicos[i].canal = Dados.getGlobalization().STATUS_BICO_19;
                return 5;
            }
            else if (hex.Equals(Dados.getGlobalization().HEX_5_04))
            {
                bicos[i].canal = Dados.getGlobalization().STATUS_BICO_20;
                return 5;
            }

            else if (hex.Equals(Dados.getGlobalization().HEX_6_01))
            {
                bicos[i].canal = Dados.getGlobalization().STATUS_BICO_21;
                return 6;
            }
            else if (hex.Equals(Dados.getGlobalization().HEX_6_02))
            {
                bicos[i].canal = Dados.getGlobalization().STATUS_BICO_22;
                return 6;
            }
            else if (hex.Equals(Dados.getGlobalization().HEX_6_03))
            {
                bicos[i].canal = Dados.getGlobalization().STATUS_BICO_23;
                return 6;
            }
            else if (hex.Equals(Dados.getGlobalization().HEX_6_04))
            {
                bicos[i].canal = Dados.getGlobalization().STATUS_BICO_24;
                return 6;
            }

            else if (hex.Equals(Dados.getGlobalization().HEX_7_01))
            {
                bicos[i].canal = Dados.getGlobalization().STATUS_BICO_25;
                return 7;
            }
            else if (hex.Equals(Dados.getGlobalization().HEX_7_02))
            {
                bicos[i].canal = Dados.getGlobalization().STATUS_BICO_26;
                return 7;
            }
            else if (hex.Equals(Dados.getGlobalization().HEX_7_03))
            {
                bicos[i].canal = Dados.getGlobalization().STATUS_BICO_27;
                return 7;
            }
            else if (hex.Equals(Dados.getGlobalization().HEX_7_04))
            {
                bicos[i].canal = Dados.getGlobalization().STATUS_BICO_28;
                return 7;
            }

            else if (hex.Equals(Dados.getGlobalization().HEX_8_01))
            {
                bicos[i].canal = Dados.getGlobalization().STATUS_BICO_29;
                return 8;
            }
            else if (hex.Equals(Dados.getGlobalization().HEX_8_02))
            {
                bicos[i].canal = Dados.getGlobalization().STATUS_BICO_30;
                return 8;
            }
            else if (hex.Equals(Dados.getGlobalization().HEX_8_03))
            {
                bicos[i].canal = Dados.getGlobalization().STATUS_BICO_31;
                return 8;
            }
            else if (hex.Equals(Dados.getGlobalization().HEX_8_04))
            {
                bicos[i].canal = Dados.getGlobalization().STATUS_BICO_32;
                return 8;
            }
            else if (hex.Equals(Dados.getGlobalization().HEX_9_01))
            {
                bicos[i].canal = Dados.getGlobalization().STATUS_BICO_33;
                return 9;
            }
            else if (hex.Equals(Dados.getGlobalization().HEX_9_02))
            {
                bicos[i].canal = Dados.getGlobalization().STATUS_BICO_34;
                return 9;
            }
            else if (hex.Equals(Dados.getGlobalization().HEX_9_03))
            {
                bicos[i].canal = Dados.getGlobalization().STATUS_BICO_35;
                return 9;
            }
            else if (hex.Equals(Dados.getGlobalization().HEX_9_04))
            {
                bicos[i].canal = Dados.getGlobalization().STATUS_BICO_36;
                return 9;
            }

            else if (hex.Equals(Dados.getGlobalization().HEX_10_01))
            {
                bicos[i].canal = Dados.getGlobalization().STATUS_BICO_37;
                return 10;
            }
            else if (hex.Equals(Dados.getGlobalization().HEX_10_02))
            {
                bicos[i].canal = Dados.getGlobalization().STATUS_BICO_38;
                return 10;
            }
            else if (hex.Equals(Dados.getGlobalization().HEX_10_03))
            {
                bicos[i].canal =Dados.getGlobalization().STATUS_BICO_39;
                return 10;
            }
            else if (hex.Equals(Dados.getGlobalization().HEX_10_04))
            {
                bicos[i].canal = Dados.getGlobalization().STATUS_BICO_40;
                return 10;
            }

            else if (hex.Equals(Dados.getGlobalization().HEX_11_01))
            {
                bicos[i].canal = Dados.getGlobalization().STATUS_BICO_41;
                return 11;
            }
            else if (hex.Equals(Dados.getGlobalization().HEX_11_02))
            {
                bicos[i].canal = Dados.getGlobalization().STATUS_BICO_42;
                return 11;
            }
            else if (hex.Equals(Dados.getGlobalization().HEX_11_03))
            {
                bicos[i].canal = Dados.getGlobalization().STATUS_BICO_43;
                return 11;
            }
            else if (hex.Equals(Dados.getGlobalization().HEX_11_04))
            {
                bicos[i].canal = Dados.getGlobalization().STATUS_BICO_44;
                return 11;
            }

            else if (hex.Equals(Dados.getGlobalization().HEX_12_01))
            {
                bicos[i].canal = Dados.getGlobalization().STATUS_BICO_45;
                return 12;
            }
            else if (hex.Equals(Dados.getGlobalization().HEX_12_02))
            {
                bicos[i].canal = Dados.getGlobalization().STATUS_BICO_46;
                return 12;
            }
            else if (hex.Equals(Dados.getGlobalization().HEX_12_03))
            {
                bicos[i].canal = Dados.getGlobalization().STATUS_BICO_47;
                return 12;
            }
            else if (hex.Equals(Dados.getGlobalization().HEX_12_04))
            {
                bicos[i].canal = Dados.getGlobalization().STATUS_BICO_48;
                return 12;
            }

            else if (hex.Equals(Dados.getGlobalization().HEX_13_01))
            {
                bicos[i].canal = Dados.getGlobalization().STATUS_BICO_49;
                return 13;
            }
            else if (hex.Equals(Dados.getGlobalization().HEX_13_02))
            {
                bicos[i].canal = Dados.getGlobalization().STATUS_BICO_50;
                return 13;
            }
            else if (hex.Equals(Dados.getGlobalization().HEX_13_03))
            {
                bicos[i].canal = Dados.getGlobalization().STATUS_BICO_51;
                return 13;
            }
            else if (hex.Equals(Dados.getGlobalization().HEX_13_04))
            {
                bicos[i].canal = Dados.getGlobalization().STATUS_BICO_52;
                return 13;
            }

            else if (hex.Equals(Dados.getGlobalization().HEX_14_01))
            {
                bicos[i].canal = Dados.getGlobalization().STATUS_BICO_53;
                return 14;
            }
            else if (hex.Equals(Dados.getGlobalization().HEX_14_02))
            {
                bicos[i].canal = Dados.getGlobalization().STATUS_BICO_54;
                return 14;
            }
            else if (hex.Equals(Dados.getGlobalization().HEX_14_03))
            {
                bicos[i].canal = Dados.getGlobalization().STATUS_BICO_55;
                return 14;
            }
            else if (hex.Equals(Dados.getGlobalization().HEX_14_04))
            {
                bicos[i].canal = Dados.getGlobalization().STATUS_BICO_56;
                return 14;
            }

            else if (hex.Equals(Dados.getGlobalization().HEX_15_01))
            {
                bicos[i].canal = Dados.getGlobalization().STATUS_BICO_57;
                return 15;
            }
            else if (hex.Equals(Dados.getGlobalization().HEX_15_02))
            {
                bicos[i].canal = Dados.getGlobalization().STATUS_BICO_58;
                return 15;
            }
            else if (hex.Equals(Dados.getGlobalization().HEX_15_03))
            {
                bicos[i].canal = Dados.getGlobalization().STATUS_BICO_59;
                return 15;
            }
            else if (hex.Equals(Dados.getGlobalization().HEX_15_04))
            {
                bicos[i].canal = Dados.getGlobalization().STATUS_BICO_60;
                return 15;
            }

            else if (hex.Equals(Dados.getGlobalization().HEX_16_01))
            {
                bicos[i].canal = Dados.getGlobalization().STATUS_BICO_61;
                return 16;
            }
            else if (hex.Equals(Dados.getGlobalization().HEX_16_02))
            {
                bicos[i].canal = Dados.getGlobalization().STATUS_BICO_62;
                return 16;
            }
            else if (hex.Equals(Dados.getGlobalization().HEX_16_03))
            {
                bicos[i].canal = Dados.getGlobalization().STATUS_BICO_63;
                return 16;
            }
            else if (hex.Equals(Dados.getGlobalization().HEX_16_04))
            {
                bicos[i].canal = Dados.getGlobalization().STATUS_BICO_64;
                return 16;
            }

            else if (hex.Equals(Dados.getGlobalization().HEX_17_01))
            {
                bicos[i].canal = Dados.getGlobalization().STATUS_BICO_65;
                return 17;
            }
            else if (hex.Equals(Dados.getGlobalization().HEX_17_02))
            {
                bicos[i].canal = Dados.getGlobalization().STATUS_BICO_66;
                return 17;
            }
            else if (hex.Equals(Dados.getGlobalization().HEX_17_03))
            {
                bicos[i].canal = Dados.getGlobalization().STATUS_BICO_67;
                return 17;
            }
            else if (hex.Equals(Dados.getGlobalization().HEX_17_04))
            {
                bicos[i].canal = Dados.getGlobalization().STATUS_BICO_68;
                return 17;
            }

            else if (hex.Equals(Dados.getGlobalization().HEX_18_01))
            {
                bicos[i].canal = Dados.getGlobalization().STATUS_BICO_69;
                return 18;
            }
            else if (hex.Equals(Dados.getGlobalization().HEX_18_02))
            {
                bicos[i].canal = Dados.getGlobalization().STATUS_BICO_70;
                return 18;
            }
            else if (hex.Equals(Dados.getGlobalization().HEX_18_03))
            {
                bicos[i].canal = Dados.getGlobalization().STATUS_BICO_71;
                return 18;
            }
            else if (hex.Equals(Dados.getGlobalization().HEX_18_04))
            {
                bicos[i].canal = Dados.getGlobalization().STATUS_BICO_72;
                return 18;
            }

            else if (hex.Equals(Dados.getGlobalization().HEX_19_01))
            {
                bicos[i].canal = Dados.getGlobalization().STATUS_BICO_73;
                return 19;
            }
            else if (hex.Equals(Dados.getGlobalization().HEX_19_02))
            {
                bicos[i].canal = Dados.getGlobalization().STATUS_BICO_74;
                return 19;
            }
            else if (hex.Equals(Dados.getGlobalization().HEX_19_03))
            {
                bicos[i].canal = Dados.getGlobalization().STATUS_BICO_75;
                return 19;
            }
            else if (hex.Equals(Dados.getGlobalization().HEX_19_04))
            {
                bicos[i].canal = Dados.getGlobalization().STATUS_BICO_76;
                return 19;
            }

            else if (hex.Equals(Dados.getGlobalization().HEX_20_01))
            {
                bicos[i].canal = Dados.getGlobalization().STATUS_BICO_77;
                return 20;
            }
            else if (hex.Equals(Dados.getGlobalization().HEX_20_02))
            {
                bicos[i].canal = Dados.getGlobalization().STATUS_BICO_78;
                return 20;
            }
            else if (hex.Equals(Dados.getGlobalization().HEX_20_03))
            {
                bicos[i].canal = Dados.getGlobalization().STATUS_BICO_79;
                return 20;
            }
            else if (hex.Equals(Dados.getGlobalization().HEX_20_04))
            {
                bicos[i].canal = Dados.getGlobalization().STATUS_BICO_80;
                return 20;
            }

            else if (hex.Equals(Dados.getGlobalization().HEX_21_01))
            {
                bicos[i].canal = Dados.getGlobalization().STATUS_BICO_81;
                return 21;
            }
            else if (hex.Equals(Dados.getGlobalization().HEX_21_02))
            {
                bicos[i].canal = Dados.getGlobalization().STATUS_BICO_82;
                return 21;
            }
            else if (hex.Equals(Dados.getGlobalization().HEX_21_03))
            {
                bicos[i].canal = Dados.getGlobalization().STATUS_BICO_83;
                return 21;
            }
            else if (hex.Equals(Dados.getGlobalization().HEX_21_04))
            {
                bicos[i].canal = Dados.getGlobalization().STATUS_BICO_84;
                return 21;
            }

            else if (hex.Equals(Dados.getGlobalization().HEX_22_01))
            {
                bicos[i].canal = Dados.getGlobalization().STATUS_BICO_85;
                return 22;
            }
            else if (hex.Equals(Dados.getGlobalization().HEX_22_02))
            {
                bicos[i].canal = Dados.getGlobalization().STATUS_BICO_86;
                return 22;
            }
            else if (hex.Equals(Dados.getGlobalization().HEX_22_03))
            {
                bicos[i].canal = Dados.getGlobalization().STATUS_BICO_87;
                return 22;
            }
            else if (hex.Equals(Dados.getGlobalization().HEX_22_04))
            {
                bicos[i].canal = Dados.getGlobalization().STATUS_BICO_88;
                return 22;
            }

            else if (hex.Equals(Dados.getGlobalization().HEX_23_01))
            {
                bicos[i].canal = Dados.getGlobalization().STATUS_BICO_89;
                return 23;
            }
            else if (hex.Equals(Dados.getGlobalization().HEX_23_02))
            {
                bicos[i].canal = Dados.getGlobalization().STATUS_BICO_90;
                return 23;
            }
            else if (hex.Equals(Dados.getGlobalization().HEX_23_03))
            {
                bicos[i].canal = Dados.getGlobalization().STATUS_BICO_91;
                return 23;
            }
            else if (hex.Equals(Dados.getGlobalization().HEX_23_04))
            {
                bicos[i].canal = Dados.getGlobalization().STATUS_BICO_92;
                return 23;
            }

            else if (hex.Equals(Dados.getGlobalization().HEX_24_01))
            {
                bicos[i].canal = Dados.getGlobalization().STATUS_BICO_93;
                return 24;
            }
            else if (hex.Equals(Dados.getGlobalization().HEX_24_02))
            {
                bicos[i].canal = Dados.getGlobalization().STATUS_BICO_94;
                return 24;
            }
            else if (hex.Equals(Dados.getGlobalization().HEX_24_03))
            {
                bicos[i].canal = Dados.getGlobalization().STATUS_BICO_95;
                return 24;
            }
            else if (hex.Equals(Dados.getGlobalization().HEX_24_04))
            {
                bicos[i].canal = Dados.getGlobalization().STATUS_BICO_96;
                return 24;
            }

            else if (hex.Equals(Dados.getGlobalization().HEX_25_01))
            {
                bicos[i].canal = Dados.getGlobalization().STATUS_BICO_97;
                return 25;
            }
            else if (hex.Equals(Dados.getGlobalization().HEX_25_02))
            {
                bicos[i].canal = Dados.getGlobalization().STATUS_BICO_98;
                return 25;
            }
            else if (hex.Equals(Dados.getGlobalization().HEX_25_03))
            {
                bicos[i].canal = Dados.getGlobalization().STATUS_BICO_99;
                return 25;
            }
            else if (hex.Equals(Dados.getGlobalization().HEX_25_04))
            {
                bicos[i].canal = Dados.getGlobalization().STATUS_BICO_100;
                return 25;
            }

            else if (hex.Equals(Dados.getGlobalization().HEX_26_01))
            {
                bicos[i].canal = Dados.getGlobalization().STATUS_BICO_101;
                return 26;
            }
            else if (hex.Equals(Dados.getGlobalization().HEX_26_02))
            {
                bicos[i].canal = Dados.getGlobalization().STATUS_BICO_102;
                return 26;
            }
            else if (hex.Equals(Dados.getGlobalization().HEX_26_03))
            {
                bicos[i].canal = Dados.getGlobalization().STATUS_BICO_103;
                return 26;
            }
            else if (hex.Equals(Dados.getGlobalization().HEX_26_04))
            {
                bicos[i].canal = Dados.getGlobalization().STATUS_BICO_104;
                return 26;
            }

            else if (hex.Equals(Dados.getGlobalization().HEX_27_01))
            {
                bicos[i].canal = Dados.getGlobalization().STATUS_BICO_105;
                return 27;
            }
            else if (hex.Equals(Dados.getGlobalization().HEX_27_02))
            {
                bicos[i].canal = Dados.getGlobalization().STATUS_BICO_106;
                return 27;
            }
            else if (hex.Equals(Dados.getGlobalization().HEX_27_03))
            {
                bicos[i].canal =Dados.getGlobalization().STATUS_BICO_107;
                return 27;
            }
            else if (hex.Equals(Dados.getGlobalization().HEX_27_04))
            {
                bicos[i].canal = Dados.getGlobalization().STATUS_BICO_108;
                return 27;
            }

            else if (hex.Equals(Dados.getGlobalization().HEX_28_01))
            {
                bicos[i].canal = Dados.getGlobalization().STATUS_BICO_109;
                return 28;
            }
            else if (hex.Equals(Dados.getGlobalization().HEX_28_02))
            {
                bicos[i].canal = Dados.getGlobalization().STATUS_BICO_110;
                return 28;
            }
            else if (hex.Equals(Dados.getGlobalization().HEX_28_03))
            {
                bicos[i].canal = Dados.getGlobalization().STATUS_BICO_111;
                return 28;
            }
            else if (hex.Equals(Dados.getGlobalization().HEX_28_04))
            {
                bicos[i].canal = Dados.getGlobalization().STATUS_BICO_112;
                return 28;
            }

            else if (hex.Equals(Dados.getGlobalization().HEX_29_01))
            {
                bicos[i].canal = Dados.getGlobalization().STATUS_BICO_113;
                return 29;
            }
            else if (hex.Equals(Dados.getGlobalization().HEX_29_02))
            {
                bicos[i].canal = Dados.getGlobalization().STATUS_BICO_114;
                return 29;
            }
            else if (hex.Equals(Dados.getGlobalization().HEX_29_03))
            {
                bicos[i].canal = Dados.getGlobalization().STATUS_BICO_115;
                return 29;
            }
            else if (hex.Equals(Dados.getGlobalization().HEX_29_04))
            {
                bicos[i].canal = Dados.getGlobalization().STATUS_BICO_116;
                return 29;
            }

            else if (hex.Equals(Dados.getGlobalization().HEX_30_01))
            {
                bicos[i].canal = Dados.getGlobalization().STATUS_BICO_117;
                return 30;
            }
            else if (hex.Equals(Dados.getGlobalization().HEX_30_02))
            {
                bicos[i].canal = Dados.getGlobalization().STATUS_BICO_118;
                return 30;
            }
            else if (hex.Equals(Dados.getGlobalization().HEX_30_03))
            {
                bicos[i].canal = Dados.getGlobalization().STATUS_BICO_119;
                return 30;
            }
            else if (hex.Equals(Dados.getGlobalization().HEX_30_04))
            {
                bicos[i].canal = Dados.getGlobalization().STATUS_BICO_120;
                return 30;
            }

            else if (hex.Equals(Dados.getGlobalization().HEX_31_01))
            {
                bicos[i].canal = Dados.getGlobalization().STATUS_BICO_121;
                return 31;
            }
            else if (hex.Equals(Dados.getGlobalization().HEX_31_02))
            {
                bicos[i].canal = Dados.getGlobalization().STATUS_BICO_122;
                return 31;
            }
            else if (hex.Equals(Dados.getGlobalization().HEX_31_03))
            {
                bicos[i].canal = Dados.getGlobalization().STATUS_BICO_123;
                return 31;
            }
            else if (hex.Equals(Dados.getGlobalization().HEX_31_04))
            {
                bicos[i].canal = Dados.getGlobalization().STATUS_BICO_124;
                return 31;
            }

            else if (hex.Equals(Dados.getGlobalization().HEX_32_01))
            {
                // Pump 32 is the highest pump mapped, so codes for any higher pump reach the final
                // return of 0.
                bicos[i].canal = Dados.getGlobalization().STATUS_BICO_125;
                return 32;
            }
            else if (hex.Equals(Dados.getGlobalization().HEX_32_02))
            {
                bicos[i].canal = Dados.getGlobalization().STATUS_BICO_126;
                return 32;
            }
            else if (hex.Equals(Dados.getGlobalization().HEX_32_03))
            {
                bicos[i].canal = Dados.getGlobalization().STATUS_BICO_127;
                return 32;
            }
            else if (hex.Equals(Dados.getGlobalization().HEX_32_04))
            {
                bicos[i].canal = Dados.getGlobalization().STATUS_BICO_128;
                return 32;
            }

            // When no constant matched, 0 is returned and canal keeps its previous value.
            return 0;
        }

        /// <summary>
        /// Every card number must be exactly 16 characters, and shorter or longer ones are reported
        /// one at a time and skipped. The final message reports success only if every card sent
        /// was stored, and an empty list reports a communication error.
        /// </summary>
        internal static void SendCards()
        {
            // response ends up holding only the result of the last card actually sent, while
            // falhou remembers any failure. Example: with cards of lengths 16 and 15, the first is
            // stored, the second is only reported, and the final message still reports success. If
            // no card has 16 characters, response stays false and the error message appears
            // although nothing was sent.
            bool response = false;
            bool falhou = false;
            foreach (Cartoes cartao in cartoes)
            {
                if (cartao.cartoes.Length == 16)
                {
                    response = CompanyTec.GravaIdentificadorFrentista(cartao.cartoes);
                    falhou = falhou || !response;
                }
                else
                {
                    // The warning includes the raw number so the user can see which card was
                    // skipped. Sending then continues with the next card.
                    MessageBox.Show(Dados.getGlobalization().MESSAGE_CARTAO_DIGITOS + cartao.cartoes);
                }
            }
            if (response && !falhou)
            {
                MessageBox.Show(Dados.getGlobalization().MESSAGE_GRAVADO_CARTAO);
            }
            else
            {
                MessageBox.Show(Dados.getGlobalization().MESSAGE_ERRO_COMUNICACAO);
            }
        }
        /// <summary>
        /// The message is shown only if every pump configuration was stored. With no pump lines
        /// nothing is shown at all.
        /// </summary>
        internal static void SendPumpConfigs()
        {
            // Each entry is sent even after an earlier one fails. response keeps the last result,
            // and falhou keeps any failure.
            bool response = false;
            bool falhou = false;
            foreach (String bomba in config_bombas)
            {
                response = CompanyTec.GravaConfiguracaoBomba(bomba);
                falhou = falhou || !response;
            }
            if (response && !falhou)
            {
                MessageBox.Show(Dados.getGlobalization().MESSAGE_ENVIADO_CONFIG_BOMBA);
            }
        }
        /// <summary>
        /// Pairs every product with every nozzle. A product priced above zero is saved through
        /// gravarPreco. If its code also converts to a positive number, it is sent to each nozzle
        /// with the same product code and price level. Result text from both device paths is
        /// gathered into erro and shown in one message. When nothing was gathered, a generic
        /// price-changed message is shown instead.
        /// </summary>
        internal static void SendPrices()
        {
            StringBuilder erro = new StringBuilder();
            foreach (Produto produto in produtos)
            {
                foreach (Bico bico in bicos)
                {
                    // The price test sits inside the nozzle loop, so gravarPreco runs once per
                    // nozzle for each priced product. For example, with 6 nozzles a priced product
                    // is saved 6 times. With no nozzles, nothing is saved at all.
                    if (produto.preco > 0)
                    {
                        gravarPreco(produto);
                        // Products whose code converts to zero or less are saved but never sent to
                        // a nozzle. Convert.ToInt32 throws FormatException for a code that is not
                        // a whole number, which stops the whole send.
                        if (Convert.ToInt32(produto.codigo_produto) > 0)
                        if (produto.codigo_produto.Equals(bico.codigo_produto) && produto.nivel_preco.Equals(bico.nivel_preco))
                        {
                            // A non-null PumpService.deviceAddress sends the price through
                            // PresetHose, and whatever text PresetHose returns goes into the final
                            // message. The CompanyTec branch is not run for this nozzle.
                            if (PumpService.deviceAddress != null)
                            {
                                erro.Append(PumpService.PresetHose(produto.preco, bico));
                                continue;
                            }
                            else
                                foreach (var item in CompanyTec.statusPista)
                                {
                                    // IndexOf finds this same Bico object, so obterCanalPorHEX can
                                    // update its canal. AlteraPrecoBico is called once for each
                                    // statusPista entry on the nozzle's pump, and one result line
                                    // is appended per call.
                                    if (item.LadoBomba == obterCanalPorHEX(bico.hex, bicos.IndexOf(bico)))
                                    {
                                        bico.status = item.Status.ToString();
                                        // The line appended after this call says whether the
                                        // change was accepted or not.
                                        bool response = CompanyTec.AlteraPrecoBico(bico.hex, produto.preco, 0, 10000);
                                        erro.Append(bico.bico + Dados.getGlobalization().TEXT_ESPACO + bico.produto + Dados.getGlobalization().TEXT_ESPACO +  produto.preco.ToString() + Dados.getGlobalization().TEXT_FORMATO_NIVEL_PRECO + bico.nivel_preco + (response ? Dados.getGlobalization().TEXT_CONCLUSAO_PRECO : Dados.getGlobalization().TEXT_ERRO_PRECO));
                                    }
                                }
                        }
                    }
                }
            }
            // The gathered text is trimmed before the test, so text made only of spaces or line
            // breaks also leads to the generic message.
            if (!erro.ToString().Trim().Equals(Dados.getGlobalization().VAZIO))
                MessageBox.Show(erro.ToString());
            else
                MessageBox.Show(Dados.getGlobalization().MESSAGE_ALTERAR_PRECO);
        }
        /// <summary>
        /// Saves a price only in database mode, that is, when the configuration file is absent.
        /// With the file present nothing is persisted, and the new price lives only in memory. A
        /// product with a null or blank code is skipped. Each call opens, tests and closes its own
        /// connection.
        /// </summary>
        private static void gravarPreco(Produto produto)
        {
            //Salva no banco de dados caso não exista o arquivo
            if (!File.Exists(ARQ_CONFIGURACAO))
            {
                if (produto.codigo_produto != null && !produto.codigo_produto.Trim().Equals(Dados.getGlobalization().VAZIO))
                {
                    ConexaoBranolixSql.CriarConexao();
                    ConexaoBranolixSql.Ativa_Testar_Conexao();
                    // A null Conexao after the test skips the update and shows the database error
                    // message. SendPrices still goes on to send the price to the nozzles.
                    if (ConexaoBranolixSql.Conexao != null)
                    {
                        Dados.UpdateProductPrice(produto);
                    }
                    else
                    {
                        MessageBox.Show(Dados.getGlobalization().MESSAGE_ERRO_DB);
                    }
                    ConexaoBranolixSql.FecharConexao();
                }
            }
        }
        /// <summary>
        /// Unlocks each nozzle and gathers one text per nozzle into a single message. The path is
        /// chosen per nozzle by PumpService.deviceAddress. When it is non-null, the text
        /// GetHoseState returns for a call with true is appended. When it is null,
        /// CompanyTec.DesbloqueiaBico is called with the hex, and an unlocked or error line is
        /// appended. An empty bicos list shows an empty message box.
        /// </summary>
        internal static void UnlockNozzles()
        {
            StringBuilder response = new StringBuilder();
            foreach (Bico bico in bicos)
            {
                if (PumpService.deviceAddress != null)
                {
                    response.Append(PumpService.GetHoseState(bico.hoseId, true));
                }
                else
                {
                    bool cmdDesbloquear = CompanyTec.DesbloqueiaBico(bico.hex);
                    if(cmdDesbloquear)
                    {
                        response.Append(bico.bico + Dados.getGlobalization().TEXT_ESPACO + bico.produto + Dados.getGlobalization().TEXT_UNLOCKED);
                    }
                    else
                    {
                        response.Append(bico.bico + Dados.getGlobalization().TEXT_ESPACO + bico.produto + Dados.getGlobalization().TEXT_UNLOCKED_ERROR);
                    }
                }
                
            }
            MessageBox.Show(response.ToString());
        }

        /// <summary>
        /// index is used directly as a position in produtos, so it must be in range, and the
        /// product grid must show produtos in list order. Nozzles are matched by product name only,
        /// so nozzles of every price level of that product turn yellow and all others are reset to
        /// white. The rows of gridBico are assumed to be in the same order as bicos, which holds
        /// while that grid is not sorted.
        /// </summary>
        internal static void HighlightProductNozzles(int index, DataGridView gridBico)
        {
            string produtoSelecionado = produtos[index].produto;
            for (int i = 0; i < bicos.Count; i++)
            {
                if (bicos[i].produto.Equals(produtoSelecionado))
                {
                    gridBico.Rows[i].Cells[Dados.getGlobalization().PRECO].Style.BackColor = System.Drawing.Color.Yellow;
                }
                else
                {
                    gridBico.Rows[i].Cells[Dados.getGlobalization().PRECO].Style.BackColor = System.Drawing.Color.White;
                }
            }
        }

        //log events fuel
        public static void log(String log)
        {
            // Does nothing until Initialize has stored the text box, so early log calls are
            // silently lost.
            if(logTextBox != null)
            {
                logTextBox.Text += log + Environment.NewLine;
                // Moving the caret to the end of the text is what lets ScrollToCaret bring the
                // newest line into view.
                logTextBox.SelectionStart = logTextBox.Text.Length;
                logTextBox.ScrollToCaret();
            }
        }
    }
}
