/*
 * Runs the main window. On load it checks the install directory, asks for a password setup when no
 * password file exists, and hands the three grids, the log box and the status label to Controller.
 * It then picks the address shown in cbPortaIp and tries the automation connection once. Buttons,
 * menu items and a 10-second timer then call static members of Controller, CompanyTec and
 * PumpService. Most handlers branch on whether PumpService.deviceAddress is set, and that field,
 * CompanyTec.IpCBC and the static fields below form the shared state. On close, three services may
 * be started.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.Remoting.Messaging;
using System.ServiceProcess;
using System.Windows.Forms;
using EzTechInterop;
using IxneVan.Eztech;

namespace IxneVan
{
    public partial class Form1 : Form
    {
        public static int contador = 0;
        /// <summary>
        /// Static, so it keeps its value across Form1 instances; Form1_Load only attempts the
        /// connection while it is still false.
        /// </summary>
        public static bool check_Conexao_Automacao = false;
        /// <summary>
        /// Copied into lblTimer on load.
        /// </summary>
        public static string horaAutomacao = Constantes.Horario;


        public Form1()
        {
            InitializeComponent();
        }

        /// <summary>
        /// ModificaStatus brackets the synchronous Controller call, so the label reads Processando
        /// while the UI thread is busy and returns to Pronto afterwards.
        /// </summary>
        private void btAtualizarMedicoes_Click(object sender, EventArgs e)
        {
            ModificaStatus(true);
            Controller.SendCards();
            ModificaStatus(false);
        }

        private void btAtivaBicos_Click(object sender, EventArgs e)
        {
            ModificaStatus(true);
            Controller.SendPrices();
            ModificaStatus(false);
        }

        /// <summary>
        /// Acts only when PumpService.deviceAddress is null; otherwise the click does nothing.
        /// </summary>
        private void btAtualizaPrecos_Click(object sender, EventArgs e)
        {
            if(PumpService.deviceAddress == null)
                AtualizaPrecos();
        }

        /// <summary>
        /// Despite its name, refreshes nozzle status rather than prices. With a device address it
        /// reads statuses through Controller; otherwise it first fills CompanyTec.statusPista and
        /// then lets Controller refresh from it. Either way dgPai.Refresh repaints the grid so
        /// dgPai_CellFormatting recolours the rows.
        /// </summary>
        private void AtualizaPrecos()
        {
            ModificaStatus(true);
            if (PumpService.deviceAddress != null)
            {
                Controller.ReadNozzleStatuses();
                dgPai.Refresh();
            }
            else
            {
                // The returned flag is not checked; the refresh below runs whether or not the
                // reading succeeded.
                CompanyTec.ObtemSituacaoPista(out CompanyTec.statusPista);
                Controller.RefreshNozzleStatus();
                dgPai.Refresh();
            }

            ModificaStatus(false);

        }

        /// <summary>
        /// Order matters: the directory check and the password step run before
        /// Controller.Initialize, and the address and configuration values are read only after it.
        /// </summary>
        private void Form1_Load(object sender, EventArgs e)
        {
            string path = System.AppDomain.CurrentDomain.BaseDirectory;
            // The uppercased base directory must contain one of two configured paths. If it
            // contains neither, Environment.Exit(1) ends the process at once, so nothing below
            // runs.
            if (!path.ToUpper().Contains(Constantes.PathSistema) && !path.ToUpper().Contains(Constantes.pathSistema2))
            {
                MessageBox.Show(Constantes.ErroDiretorio);
                Application.Exit();
                Environment.Exit(1);
            }

            string caminho = Constantes.pathFileSenha;
            // With no password file, the password setup dialog runs modally before anything else;
            // otherwise only a message is shown.
            if (!File.Exists(caminho))
            {
                using (FormSenha senha = new FormSenha())
                {
                    senha.ShowDialog();
                }
            }
            else
            {
                MessageBox.Show(Constantes.SenhaCadastrada);
            }

            Controller.Initialize(dgPai, dgFilhoAbastecimentos, dgFilho, ref txtLog,ref lbStatus);

            // Later assignments win, so the shown address follows this precedence: deviceAddress,
            // then IpCBC, then porta, then the default. For example, porta "COM3" with IpCBC set
            // shows IpCBC.
            string ip = Constantes.Padrao;
            if (Controller.porta != null)
                ip = Controller.porta;

            if(CompanyTec.IpCBC != null)
                ip = CompanyTec.IpCBC;

            if (PumpService.deviceAddress != null)
                ip = PumpService.deviceAddress;

            cbPortaIp.Items.Add(ip);
            cbPortaIp.SelectedItem = ip;

            // The connection is attempted only while the flag is false, and its result is kept for
            // later loads.
            if (!check_Conexao_Automacao)
                check_Conexao_Automacao = CompanyTec.ConectaAutomacao();

            // An initial status refresh runs only when connected and the address is not Vazio.
            // Otherwise the label turns red and three buttons are disabled; btEmergencialAutmacao
            // is not disabled here.
            if (check_Conexao_Automacao && ip != Constantes.Vazio)
            {
                AtualizaPrecos();
                lbConexaoAutomacaoInicial.Text = Constantes.ConectouAutomacao;
                lbConexaoAutomacaoInicial.BackColor = Color.GreenYellow;

            }
            else
            {
                lbConexaoAutomacaoInicial.Text = Constantes.naoconectouAutomacao;
                lbConexaoAutomacaoInicial.BackColor = Color.Red;

                btAtualizarMedicoes.BackColor = Color.Red;
                btAtualizaPrecos.Enabled = false;
                btAtualizarMedicoes.Enabled = false;
                btAtivaBicos.Enabled = false;
            }

            // CONFIG_AUT equal to N hides the automation grids and buttons. The certificate item,
            // the reading item and the emergency button are hidden too only when
            // CONFIG_ENVIA_PETROS is also N. Any other CONFIG_AUT value hides only the emergency
            // button.
            if (Controller.CONFIG_AUT == Constantes.N)
            {
                dgFilhoAbastecimentos.Visible = false;
                btAtualizarMedicoes.Visible = false;
                dgFilho.Visible = false;
                btAtivaBicos.Visible = false;

                if(Controller.CONFIG_ENVIA_PETROS == Constantes.N)
                {
                    inserirCertificadoToolStripMenuItem.Visible = false;
                    emitirLeituraToolStripMenuItem.Visible = false;
                    btEmergencialAutmacao.Visible = false;
                }
            }
            else
            {
                btEmergencialAutmacao.Visible = false;
            }

            // Lets the form see key presses before the focused control, which Form1_KeyDown needs
            // for F8.
            this.KeyPreview = true;

            lblTimer.Text = horaAutomacao;

            // Polling starts only for a connected, non-empty IpCBC, at 10000 ms, i.e. one tick
            // every 10 seconds.
            if (check_Conexao_Automacao && CompanyTec.IpCBC != null && CompanyTec.IpCBC != Constantes.Vazio)
            {
                    tmVerificaMedicao.Start();
                    tmVerificaMedicao.Interval = 10000;
            }
        }


        /// <summary>
        /// Sets the whole column's DefaultCellStyle, not just the formatted cell, the first time a
        /// non-null value formats in column 1.
        /// </summary>
        private void dgFilho_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (e.Value != null)
            {
                if (e.ColumnIndex == 1)
                {
                    DataGridViewColumn dgvc = dgFilho.Columns[e.ColumnIndex];

                    dgvc.DefaultCellStyle.BackColor = Color.Yellow;

                }
            }

        }

        /// <summary>
        /// Column 8 holds a status text matched against Constantes values, each mapped to a back
        /// colour. Unmatched texts keep the default style.
        /// </summary>
        private void dgPai_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {

            if (e.Value != null && e.ColumnIndex == 8)
            {
                if (e.Value.Equals(Constantes.Fiscal))
                    e.CellStyle.BackColor = Color.GreenYellow;
                if (e.Value.Equals(Constantes.Vendas))
                    e.CellStyle.BackColor = Color.Red;
                if (e.Value.Equals(Constantes.VendasConf))
                    e.CellStyle.BackColor = Color.Blue;
                if (e.Value.Equals(Constantes.NFCE_Emitida))
                    e.CellStyle.BackColor = Color.Purple;
                if (e.Value.Equals(Constantes.Pendente))
                    e.CellStyle.BackColor = Color.White;
                if (e.Value.Equals(Constantes.binf))
                    e.CellStyle.BackColor = Color.Yellow;
                if (e.Value.Equals(Constantes.Cupom_Cancelado))
                    e.CellStyle.BackColor = Color.Gray;
            }

            // Column 4 is converted to an int. Values 1 to 6 each get their own colour, and any
            // other number keeps the default.
            if (e.Value != null && e.ColumnIndex == 4)
            {

                int numero = Convert.ToInt32(e.Value);
                if (numero == 1)
                    e.CellStyle.BackColor = Color.AliceBlue;
                if (numero == 2)
                    e.CellStyle.BackColor = Color.Aqua;
                if (numero == 3)
                    e.CellStyle.BackColor = Color.Beige;
                if (numero == 4)
                    e.CellStyle.BackColor = Color.Bisque;
                if (numero == 5)
                    e.CellStyle.BackColor = Color.BlanchedAlmond;
                if (numero == 6)
                    e.CellStyle.BackColor = Color.BurlyWood;
            }

        }

        private void bFTStoolStripMenuItem1_Click(object sender, EventArgs e)
        {
            // The unlock runs only when no device address is set and IpCBC differs from Vazio.
            // Otherwise a message is shown instead.
            if(PumpService.deviceAddress == null && CompanyTec.IpCBC != Constantes.Vazio)
            {
                Controller.UnlockNozzles();
            }
            else
            {
                MessageBox.Show(Constantes.BFTSEZ);
            }
        }

        private void dgFilho_RowStateChanged(object sender, DataGridViewRowStateChangedEventArgs e)
        {
            // RowStateChanged fires for many state changes, so the Selected bit is tested. It
            // fires on deselection as well as selection, and the row index is passed on to
            // highlight that product's nozzles in dgPai.
            if ((e.StateChanged & DataGridViewElementStates.Selected) != 0)
                Controller.HighlightProductNozzles(e.Row.Index, dgPai);
        }



        private void ModificaStatus(bool processando)
        {
            if (processando)
            {
                lbStatus.Text = Constantes.Processando;
                lbStatus.ForeColor = Color.Red;
                // Forces an immediate repaint, since the caller blocks the UI thread before the
                // next normal paint.
                lbStatus.Update();
            }
            else
            {
                lbStatus.Text = Constantes.Pronto;
                lbStatus.ForeColor = Color.Black;
            }
        }

        private void Form1_KeyDown(object sender, KeyEventArgs e)
        {
            // Compares the key name as text with Constantes.F8 and opens the configuration dialog
            // modally.
            if (e.KeyCode.ToString() == Constantes.F8)
            {
                Formconf_txt txt = new Formconf_txt();
                txt.ShowDialog();
                e.Handled = true;
            }

        }

        /// <summary>
        /// Refreshes the cached status and starts the service only when it is Stopped; other
        /// states, such as StartPending, are left alone. WaitForStatus blocks up to the timeout,
        /// and any exception, including a timeout, is caught and ignored.
        /// </summary>
        public static void startService(string serviceName, int timeoutMilliseconds = 10000)
        {
            try
            {
                ServiceController service = new ServiceController(serviceName);
                TimeSpan timeout = TimeSpan.FromMilliseconds(timeoutMilliseconds);

                service.Refresh();

                if (service.Status == ServiceControllerStatus.Stopped)
                {
                    service.Start();
                    service.WaitForStatus(ServiceControllerStatus.Running, timeout);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Stops the service only when it is Running, waiting up to a fixed 10 seconds; exceptions
        /// are ignored.
        /// </summary>
        public static void stopService(string serviceName)
        {
            ServiceController service = new ServiceController(serviceName);

            try
            {
                if (service.Status.Equals(ServiceControllerStatus.Running))
                {
                    TimeSpan timeout = TimeSpan.FromMilliseconds(10000);

                    service.Stop();
                    service.WaitForStatus(ServiceControllerStatus.Stopped, timeout);
                }
            }
            catch (Exception)
            {

            }

        }

        private void emitirLeituraToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Same gate as the unlock item: no device address and IpCBC different from Vazio.
            if (PumpService.deviceAddress == null && CompanyTec.IpCBC != Constantes.Vazio)
            {
                Controller.CheckCompanyConnection();
            }
            else
            {
                MessageBox.Show(Constantes.BFTSEZ);
            }

        }

        private void btEmergencialAutmacao_Click(object sender, EventArgs e)
        {
            ModificaStatus(true);

            // Sends pump configurations, then refreshes nozzle status through AtualizaPrecos,
            // which takes the branch that matches the device address.
            Controller.SendPumpConfigs();
            AtualizaPrecos();
            dgPai.Refresh();

            ModificaStatus(false);
        }


        private void alterarPrecosIPToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string caminho = Constantes.pathFileSenha;
            // The password dialog is shown only when the password file exists and
            // CONFIG_ENVIA_PETROS is not N. Otherwise the price form opens directly.
            if (File.Exists(caminho) && Controller.CONFIG_ENVIA_PETROS != Constantes.N) 
            {
                using (Senha senha = new Senha())
                {
                    // Static field, set after construction and before ShowDialog.
                    Senha.tipo = Constantes.s1;
                    senha.ShowDialog();
                }
            }
            else
            {
                FormAlterarPrecoSist form = new FormAlterarPrecoSist();
                form.StartPosition = FormStartPosition.CenterParent;
                form.ShowDialog();
            }
        }

        private void dgPai_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // Only a non-empty current cell opens the form. Columns 2 and 6 of the current row are
            // passed as text.
            if (dgPai.CurrentCell != null)
            {
                if (dgPai.CurrentCell.Value != null)
                {
                    FrameCriarAbastecimento form = new FrameCriarAbastecimento();
                    form.bico = dgPai.CurrentRow.Cells[2].Value.ToString();
                    form.valorUnit = dgPai.CurrentRow.Cells[6].Value.ToString();
                    form.StartPosition = FormStartPosition.CenterParent;
                    form.ShowDialog();
                }
            }
        }

        private void Form1_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Only for the porta path without IpCBC. The three starts run one after another, each
            // waiting up to 10 s, so closing can block for up to 30 seconds.
            if (Controller.porta != null && CompanyTec.IpCBC == null)
            {
                startService(Constantes.CONFIG_CBC_SERVICE, 10000);
                startService(Constantes.CONFIG_CBC_SERVICE_BS, 10000);
                startService(Constantes.CONFIG_CBC_SERVICE_AUT, 10000);

            }
        }

        private void tmVerificaMedicao_Tick(object sender, EventArgs e)
        {
            // Each 10-second tick refreshes status only when no device address is set.
            if (PumpService.deviceAddress == null)
                AtualizaPrecos();
        }

        private void inserirCertificadoToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string caminho = Constantes.pathFileSenha;
            // Unlike the price item, this gate checks only that the password file exists, and it
            // sets tipo to s2.
            if (File.Exists(caminho))
            {
                using (Senha senha = new Senha())
                {
                    Senha.tipo = Constantes.s2;
                    senha.ShowDialog();
                }
            }
            else
            {
                FormCertificado form = new FormCertificado();
                form.StartPosition = FormStartPosition.CenterParent;
                form.ShowDialog();
            }
        }

        private void consoleComandosEzetech1ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // This console is available only when a device address is set.
            if (PumpService.deviceAddress != null)
            {
                // Polling is stopped before the console opens so timer refreshes do not run
                // against the controller while commands are sent, and resumed when it closes.
                bool medindo = tmVerificaMedicao.Enabled;
                tmVerificaMedicao.Stop();
                ConsoleComandosEzetech form = new ConsoleComandosEzetech();
                form.StartPosition = FormStartPosition.CenterParent;
                form.ShowDialog();
                // Restores the earlier Enabled state rather than calling Start, so a timer that
                // was off stays off.
                tmVerificaMedicao.Enabled = medindo;
            }
            else
            {
                MessageBox.Show(Constantes.NaodisponivelIPn);
            }


        }

        private void consoleComandosCompanytecToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The inverse gate: this console opens only when no device address is set.
            if (PumpService.deviceAddress != null)
            {
                MessageBox.Show(Constantes.NaodisponivelIPn);
            }
            else
            {
                // Polling is stopped for the same reason as in the other console and resumed
                // afterwards.
                bool medindo = tmVerificaMedicao.Enabled;
                tmVerificaMedicao.Stop();
                FormComandosCompanytec form = new FormComandosCompanytec();
                form.StartPosition = FormStartPosition.CenterParent;
                form.ShowDialog();
                tmVerificaMedicao.Enabled = medindo;
            }
        }

        private void concentradorAdaptiveToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Opens without any address or password check.
            ConcentradorAdaptive form = new ConcentradorAdaptive();
            form.StartPosition = FormStartPosition.CenterParent;
            form.ShowDialog();
        }
    }
}
