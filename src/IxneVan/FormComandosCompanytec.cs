/*
 * A test form for the CompanyTec automation. Each button calls one static CompanyTec method with
 * the Bico text, or with the Comando text and the checksum flag. It then passes the outcome to
 * Escreve, which appends it together with CompanyTec.tx and rx. The port name is read once on
 * load. Output accumulates in txtSaida and is never cleared.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace IxneVan
{
    public class FormComandosCompanytec : Form
    {
        private Label label1;
        private TextBox txtBico;
        private Label label2;
        private TextBox txtComando;
        private CheckBox chkChecksum;
        private Label label3;
        private Label lbPorta;
        private Button btSituacaoPista;
        private Button btPrecoBico;
        private Button btHoraAutomacao;
        private Button btAutorizaBico;
        private Button btBloqueiaBico;
        private Button btDesbloqueiaBico;
        private Button btCartoesLiberadoBloqueado;
        private Button btCartoesLeituraMemoria;
        private Button btRetornoDesbloqueio;
        private Button btDesconecta;
        private TextBox txtSaida;
        private IContainer components = null;

        public FormComandosCompanytec()
        {
            InitializeComponent();
        }

        private void FormComandosCompanytec_Load(object sender, EventArgs e)
        {
            // Read once on load, so a later change of port is not shown until the form is
            // reopened.
            lbPorta.Text = CompanyTec.ObtemNomePorta();
        }

        // Cada botão escreve o resultado do comando e as últimas linhas TX e RX da automação.
        private void Escreve(string resultado)
        {
            // tx and rx are read after the command returns, so they show whatever the last call
            // left in them. If a call sets neither, the previous exchange is printed again.
            txtSaida.AppendText(resultado + Environment.NewLine + CompanyTec.tx + Environment.NewLine + CompanyTec.rx + Environment.NewLine);
        }

        private void btSituacaoPista_Click(object sender, EventArgs e)
        {
            CompanyTecHelper.StatusBico[] statusPista;
            // Only the success flag is shown; the returned status array is not displayed.
            bool ret = CompanyTec.ObtemSituacaoPista(out statusPista);
            Escreve("ObtemSituacaoPista: " + ret);
        }

        private void btPrecoBico_Click(object sender, EventArgs e)
        {
            decimal preco, preco2;
            // Both prices are appended with the default decimal formatting of the current culture.
            bool ret = CompanyTec.ObtemPrecoBico(txtBico.Text, out preco, out preco2);
            Escreve("ObtemPrecoBico: " + ret + " " + preco + " " + preco2);
        }

        private void btHoraAutomacao_Click(object sender, EventArgs e)
        {
            string hora;
            bool ret = CompanyTec.ObtemHoraAutomacao(out hora);
            Escreve("ObtemHoraAutomacao: " + ret + " " + hora);
        }

        private void btAutorizaBico_Click(object sender, EventArgs e)
        {
            // The nozzle is passed as text, so the default "04" keeps its leading zero; nothing
            // here validates it.
            Escreve("AutorizaAbastecimentoBico: " + CompanyTec.AutorizaAbastecimentoBico(txtBico.Text));
        }

        private void btBloqueiaBico_Click(object sender, EventArgs e)
        {
            Escreve("BloqueiaBico: " + CompanyTec.BloqueiaBico(txtBico.Text));
        }

        private void btDesbloqueiaBico_Click(object sender, EventArgs e)
        {
            Escreve("DesbloqueiaBico: " + CompanyTec.DesbloqueiaBico(txtBico.Text));
        }

        private void btCartoesLiberadoBloqueado_Click(object sender, EventArgs e)
        {
            string str;
            // The command text goes through unchecked. The "16 car." on the button label is not
            // enforced by this form, and chkChecksum starts checked.
            bool ret = CompanyTec.CartoesLiberadoBloqueadoAutomacao(out str, txtComando.Text, chkChecksum.Checked);
            Escreve("CartoesLiberadoBloqueadoAutomacao: " + ret + " " + str);
        }

        private void btCartoesLeituraMemoria_Click(object sender, EventArgs e)
        {
            string str;
            // Same as above, with "52 car." on the label; length and content are not checked here.
            bool ret = CompanyTec.CartoesLeituraMemoriaAutomacao(out str, txtComando.Text, chkChecksum.Checked);
            Escreve("CartoesLeituraMemoriaAutomacao: " + ret + " " + str);
        }

        private void btRetornoDesbloqueio_Click(object sender, EventArgs e)
        {
            // Unlike the paired calls, this writes only the single return value.
            Escreve("RetornoDesbloqueio: " + CompanyTec.RetornoDesbloqueio());
        }

        private void btDesconecta_Click(object sender, EventArgs e)
        {
            // No result is captured, so the "DesconectaAutomacao" line is written whether or not
            // the disconnect worked.
            CompanyTec.DesconectaAutomacao();
            Escreve("DesconectaAutomacao");
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// txtBico defaults to "04" and chkChecksum to checked, so commands can be sent without
        /// editing either field.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.txtBico = new TextBox();
            this.label2 = new Label();
            this.txtComando = new TextBox();
            this.chkChecksum = new CheckBox();
            this.label3 = new Label();
            this.lbPorta = new Label();
            this.btSituacaoPista = new Button();
            this.btPrecoBico = new Button();
            this.btHoraAutomacao = new Button();
            this.btAutorizaBico = new Button();
            this.btBloqueiaBico = new Button();
            this.btDesbloqueiaBico = new Button();
            this.btCartoesLiberadoBloqueado = new Button();
            this.btCartoesLeituraMemoria = new Button();
            this.btRetornoDesbloqueio = new Button();
            this.btDesconecta = new Button();
            this.txtSaida = new TextBox();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(12, 15);
            this.label1.Name = "label1";
            this.label1.Size = new Size(28, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Bico";
            // 
            // txtBico
            // 
            this.txtBico.Location = new Point(80, 12);
            this.txtBico.Name = "txtBico";
            this.txtBico.Size = new Size(40, 20);
            this.txtBico.TabIndex = 1;
            this.txtBico.Text = "04";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(12, 43);
            this.label2.Name = "label2";
            this.label2.Size = new Size(52, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "Comando";
            // 
            // txtComando
            // 
            this.txtComando.Location = new Point(80, 40);
            this.txtComando.Name = "txtComando";
            this.txtComando.Size = new Size(176, 20);
            this.txtComando.TabIndex = 3;
            // 
            // chkChecksum
            // 
            this.chkChecksum.AutoSize = true;
            this.chkChecksum.Checked = true;
            this.chkChecksum.CheckState = CheckState.Checked;
            this.chkChecksum.Location = new Point(266, 42);
            this.chkChecksum.Name = "chkChecksum";
            this.chkChecksum.Size = new Size(76, 17);
            this.chkChecksum.TabIndex = 4;
            this.chkChecksum.Text = "Checksum";
            this.chkChecksum.UseVisualStyleBackColor = true;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new Point(12, 71);
            this.label3.Name = "label3";
            this.label3.Size = new Size(32, 13);
            this.label3.TabIndex = 5;
            this.label3.Text = "Porta";
            // 
            // lbPorta
            // 
            this.lbPorta.AutoSize = true;
            this.lbPorta.Location = new Point(80, 71);
            this.lbPorta.Name = "lbPorta";
            this.lbPorta.Size = new Size(0, 13);
            this.lbPorta.TabIndex = 6;
            // 
            // btSituacaoPista
            // 
            this.btSituacaoPista.Location = new Point(12, 100);
            this.btSituacaoPista.Name = "btSituacaoPista";
            this.btSituacaoPista.Size = new Size(164, 23);
            this.btSituacaoPista.TabIndex = 7;
            this.btSituacaoPista.Text = "Situação da pista";
            this.btSituacaoPista.UseVisualStyleBackColor = true;
            this.btSituacaoPista.Click += new EventHandler(this.btSituacaoPista_Click);
            // 
            // btPrecoBico
            // 
            this.btPrecoBico.Location = new Point(182, 100);
            this.btPrecoBico.Name = "btPrecoBico";
            this.btPrecoBico.Size = new Size(164, 23);
            this.btPrecoBico.TabIndex = 8;
            this.btPrecoBico.Text = "Preço do bico";
            this.btPrecoBico.UseVisualStyleBackColor = true;
            this.btPrecoBico.Click += new EventHandler(this.btPrecoBico_Click);
            // 
            // btHoraAutomacao
            // 
            this.btHoraAutomacao.Location = new Point(12, 129);
            this.btHoraAutomacao.Name = "btHoraAutomacao";
            this.btHoraAutomacao.Size = new Size(164, 23);
            this.btHoraAutomacao.TabIndex = 9;
            this.btHoraAutomacao.Text = "Hora da automação";
            this.btHoraAutomacao.UseVisualStyleBackColor = true;
            this.btHoraAutomacao.Click += new EventHandler(this.btHoraAutomacao_Click);
            // 
            // btAutorizaBico
            // 
            this.btAutorizaBico.Location = new Point(182, 129);
            this.btAutorizaBico.Name = "btAutorizaBico";
            this.btAutorizaBico.Size = new Size(164, 23);
            this.btAutorizaBico.TabIndex = 10;
            this.btAutorizaBico.Text = "Autorizar bico";
            this.btAutorizaBico.UseVisualStyleBackColor = true;
            this.btAutorizaBico.Click += new EventHandler(this.btAutorizaBico_Click);
            // 
            // btBloqueiaBico
            // 
            this.btBloqueiaBico.Location = new Point(12, 158);
            this.btBloqueiaBico.Name = "btBloqueiaBico";
            this.btBloqueiaBico.Size = new Size(164, 23);
            this.btBloqueiaBico.TabIndex = 11;
            this.btBloqueiaBico.Text = "Bloquear bico";
            this.btBloqueiaBico.UseVisualStyleBackColor = true;
            this.btBloqueiaBico.Click += new EventHandler(this.btBloqueiaBico_Click);
            // 
            // btDesbloqueiaBico
            // 
            this.btDesbloqueiaBico.Location = new Point(182, 158);
            this.btDesbloqueiaBico.Name = "btDesbloqueiaBico";
            this.btDesbloqueiaBico.Size = new Size(164, 23);
            this.btDesbloqueiaBico.TabIndex = 12;
            this.btDesbloqueiaBico.Text = "Desbloquear bico";
            this.btDesbloqueiaBico.UseVisualStyleBackColor = true;
            this.btDesbloqueiaBico.Click += new EventHandler(this.btDesbloqueiaBico_Click);
            // 
            // btCartoesLiberadoBloqueado
            // 
            this.btCartoesLiberadoBloqueado.Location = new Point(12, 187);
            this.btCartoesLiberadoBloqueado.Name = "btCartoesLiberadoBloqueado";
            this.btCartoesLiberadoBloqueado.Size = new Size(164, 23);
            this.btCartoesLiberadoBloqueado.TabIndex = 13;
            this.btCartoesLiberadoBloqueado.Text = "Comando (16 car.)";
            this.btCartoesLiberadoBloqueado.UseVisualStyleBackColor = true;
            this.btCartoesLiberadoBloqueado.Click += new EventHandler(this.btCartoesLiberadoBloqueado_Click);
            // 
            // btCartoesLeituraMemoria
            // 
            this.btCartoesLeituraMemoria.Location = new Point(182, 187);
            this.btCartoesLeituraMemoria.Name = "btCartoesLeituraMemoria";
            this.btCartoesLeituraMemoria.Size = new Size(164, 23);
            this.btCartoesLeituraMemoria.TabIndex = 14;
            this.btCartoesLeituraMemoria.Text = "Comando (52 car.)";
            this.btCartoesLeituraMemoria.UseVisualStyleBackColor = true;
            this.btCartoesLeituraMemoria.Click += new EventHandler(this.btCartoesLeituraMemoria_Click);
            // 
            // btRetornoDesbloqueio
            // 
            this.btRetornoDesbloqueio.Location = new Point(12, 216);
            this.btRetornoDesbloqueio.Name = "btRetornoDesbloqueio";
            this.btRetornoDesbloqueio.Size = new Size(164, 23);
            this.btRetornoDesbloqueio.TabIndex = 15;
            this.btRetornoDesbloqueio.Text = "Retorno desbloqueio";
            this.btRetornoDesbloqueio.UseVisualStyleBackColor = true;
            this.btRetornoDesbloqueio.Click += new EventHandler(this.btRetornoDesbloqueio_Click);
            // 
            // btDesconecta
            // 
            this.btDesconecta.Location = new Point(182, 216);
            this.btDesconecta.Name = "btDesconecta";
            this.btDesconecta.Size = new Size(164, 23);
            this.btDesconecta.TabIndex = 16;
            this.btDesconecta.Text = "Desconectar";
            this.btDesconecta.UseVisualStyleBackColor = true;
            this.btDesconecta.Click += new EventHandler(this.btDesconecta_Click);
            // 
            // txtSaida
            // 
            this.txtSaida.Location = new Point(12, 250);
            this.txtSaida.Multiline = true;
            this.txtSaida.Name = "txtSaida";
            this.txtSaida.ReadOnly = true;
            this.txtSaida.ScrollBars = ScrollBars.Vertical;
            this.txtSaida.Size = new Size(334, 200);
            this.txtSaida.TabIndex = 17;
            // 
            // FormComandosCompanytec
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(358, 462);
            this.Controls.Add(this.txtSaida);
            this.Controls.Add(this.btDesconecta);
            this.Controls.Add(this.btRetornoDesbloqueio);
            this.Controls.Add(this.btCartoesLeituraMemoria);
            this.Controls.Add(this.btCartoesLiberadoBloqueado);
            this.Controls.Add(this.btDesbloqueiaBico);
            this.Controls.Add(this.btBloqueiaBico);
            this.Controls.Add(this.btAutorizaBico);
            this.Controls.Add(this.btHoraAutomacao);
            this.Controls.Add(this.btPrecoBico);
            this.Controls.Add(this.btSituacaoPista);
            this.Controls.Add(this.lbPorta);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.chkChecksum);
            this.Controls.Add(this.txtComando);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.txtBico);
            this.Controls.Add(this.label1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormComandosCompanytec";
            this.Text = "Comandos Companytec";
            this.Load += new EventHandler(this.FormComandosCompanytec_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
