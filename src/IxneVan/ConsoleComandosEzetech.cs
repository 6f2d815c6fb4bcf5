/*
 * A manual console that sends one pump command per button through PumpService and writes the
 * returned string into the read-only txtRetorno box, replacing what was there. The hose number and
 * the value are read from two text boxes each time a button is clicked. Authorize and preset first
 * look up the configured Bico for that hose in Controller.bicos. When there is no match they send
 * nothing and show a message instead. Tag registration sends the trimmed Valor text as it is,
 * without parsing it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using EzTechInterop;
using IxneVan.To;

namespace IxneVan
{
    public class ConsoleComandosEzetech : Form
    {
        private Label lbHose;
        private TextBox txtHose;
        private Label lbValor;
        private TextBox txtValor;
        private Button btStatusHose;
        private Button btEstadoHose;
        private Button btEstadoAutoriza;
        private Button btAutorizaBomba;
        private Button btPreset;
        private Button btTransacao;
        private Button btCarregaTags;
        private Button btRegistraTag;
        private TextBox txtRetorno;
        private IContainer components = null;

        public ConsoleComandosEzetech()
        {
            InitializeComponent();
        }

        private int lerHose()
        {
            int hose = 0;
            // If parsing fails, hose stays 0, so empty or non-numeric text sends hose 0 to the
            // status calls rather than being rejected.
            int.TryParse(txtHose.Text.Trim(), out hose);
            return hose;
        }

        // O valor é lido na cultura do posto (pt-BR: vírgula decimal).
        private decimal lerValor()
        {
            decimal valor = 0;
            // A failed parse yields 0. With NumberStyles.Number the group separator is accepted,
            // so under a comma-decimal culture "12,50" gives 12.50 while "12.50" parses as 1250.
            decimal.TryParse(txtValor.Text.Trim(), NumberStyles.Number, CultureInfo.CurrentCulture, out valor);
            return valor;
        }

        private Bico buscarBico(int hose)
        {
            // Find returns the first entry whose hoseId matches, so with duplicate hose ids only
            // the first is used; null means no configured entry.
            Bico bico = Controller.bicos.Find(b => b.hoseId == hose);
            if (bico == null)
                txtRetorno.Text = "Nenhum bico configurado com o hose " + hose;
            return bico;
        }

        private void btStatusHose_Click(object sender, EventArgs e)
        {
            txtRetorno.Text = PumpService.ReadHoseStatus(lerHose());
        }

        private void btEstadoHose_Click(object sender, EventArgs e)
        {
            // The boolean argument is the only difference from btEstadoAutoriza_Click, which
            // passes true.
            txtRetorno.Text = PumpService.GetHoseState(lerHose(), false);
        }

        private void btEstadoAutoriza_Click(object sender, EventArgs e)
        {
            txtRetorno.Text = PumpService.GetHoseState(lerHose(), true);
        }

        private void btAutorizaBomba_Click(object sender, EventArgs e)
        {
            Bico bico = buscarBico(lerHose());
            if (bico != null)
                txtRetorno.Text = PumpService.AuthorizePump(bico.hoseId, bico.side);
        }

        private void btPreset_Click(object sender, EventArgs e)
        {
            Bico bico = buscarBico(lerHose());
            if (bico != null)
                txtRetorno.Text = PumpService.PresetHose(lerValor(), bico);
        }

        private void btTransacao_Click(object sender, EventArgs e)
        {
            txtRetorno.Text = PumpService.ReadTransaction();
        }

        private void btCarregaTags_Click(object sender, EventArgs e)
        {
            txtRetorno.Text = PumpService.LoadTags();
        }

        private void btRegistraTag_Click(object sender, EventArgs e)
        {
            // The tag is sent as raw text, so no numeric parsing or culture rules apply here.
            txtRetorno.Text = PumpService.RegisterTag(txtValor.Text.Trim());
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lbHose = new Label();
            this.txtHose = new TextBox();
            this.lbValor = new Label();
            this.txtValor = new TextBox();
            this.btStatusHose = new Button();
            this.btEstadoHose = new Button();
            this.btEstadoAutoriza = new Button();
            this.btAutorizaBomba = new Button();
            this.btPreset = new Button();
            this.btTransacao = new Button();
            this.btCarregaTags = new Button();
            this.btRegistraTag = new Button();
            this.txtRetorno = new TextBox();
            this.SuspendLayout();
            // 
            // lbHose
            // 
            this.lbHose.AutoSize = true;
            this.lbHose.Location = new Point(12, 15);
            this.lbHose.Name = "lbHose";
            this.lbHose.Size = new Size(32, 13);
            this.lbHose.TabIndex = 0;
            this.lbHose.Text = "Hose";
            // 
            // txtHose
            // 
            this.txtHose.Location = new Point(60, 12);
            this.txtHose.Name = "txtHose";
            this.txtHose.Size = new Size(80, 20);
            this.txtHose.TabIndex = 1;
            this.txtHose.TextAlign = HorizontalAlignment.Center;
            // 
            // lbValor
            // 
            this.lbValor.AutoSize = true;
            this.lbValor.Location = new Point(160, 15);
            this.lbValor.Name = "lbValor";
            this.lbValor.Size = new Size(31, 13);
            this.lbValor.TabIndex = 2;
            this.lbValor.Text = "Valor";
            // 
            // txtValor
            // 
            this.txtValor.Location = new Point(210, 12);
            this.txtValor.Name = "txtValor";
            this.txtValor.Size = new Size(180, 20);
            this.txtValor.TabIndex = 3;
            this.txtValor.TextAlign = HorizontalAlignment.Center;
            // 
            // btStatusHose
            // 
            this.btStatusHose.Location = new Point(12, 45);
            this.btStatusHose.Name = "btStatusHose";
            this.btStatusHose.Size = new Size(120, 23);
            this.btStatusHose.TabIndex = 4;
            this.btStatusHose.Text = "Status do hose";
            this.btStatusHose.UseVisualStyleBackColor = true;
            this.btStatusHose.Click += new EventHandler(this.btStatusHose_Click);
            // 
            // btEstadoHose
            // 
            this.btEstadoHose.Location = new Point(138, 45);
            this.btEstadoHose.Name = "btEstadoHose";
            this.btEstadoHose.Size = new Size(120, 23);
            this.btEstadoHose.TabIndex = 5;
            this.btEstadoHose.Text = "Estado do hose";
            this.btEstadoHose.UseVisualStyleBackColor = true;
            this.btEstadoHose.Click += new EventHandler(this.btEstadoHose_Click);
            // 
            // btEstadoAutoriza
            // 
            this.btEstadoAutoriza.Location = new Point(264, 45);
            this.btEstadoAutoriza.Name = "btEstadoAutoriza";
            this.btEstadoAutoriza.Size = new Size(120, 23);
            this.btEstadoAutoriza.TabIndex = 6;
            this.btEstadoAutoriza.Text = "Estado e autorizar";
            this.btEstadoAutoriza.UseVisualStyleBackColor = true;
            this.btEstadoAutoriza.Click += new EventHandler(this.btEstadoAutoriza_Click);
            // 
            // btAutorizaBomba
            // 
            this.btAutorizaBomba.Location = new Point(390, 45);
            this.btAutorizaBomba.Name = "btAutorizaBomba";
            this.btAutorizaBomba.Size = new Size(120, 23);
            this.btAutorizaBomba.TabIndex = 7;
            this.btAutorizaBomba.Text = "Autorizar bomba";
            this.btAutorizaBomba.UseVisualStyleBackColor = true;
            this.btAutorizaBomba.Click += new EventHandler(this.btAutorizaBomba_Click);
            // 
            // btPreset
            // 
            this.btPreset.Location = new Point(12, 75);
            this.btPreset.Name = "btPreset";
            this.btPreset.Size = new Size(120, 23);
            this.btPreset.TabIndex = 8;
            this.btPreset.Text = "Preset";
            this.btPreset.UseVisualStyleBackColor = true;
            this.btPreset.Click += new EventHandler(this.btPreset_Click);
            // 
            // btTransacao
            // 
            this.btTransacao.Location = new Point(138, 75);
            this.btTransacao.Name = "btTransacao";
            this.btTransacao.Size = new Size(120, 23);
            this.btTransacao.TabIndex = 9;
            this.btTransacao.Text = "Ler transação";
            this.btTransacao.UseVisualStyleBackColor = true;
            this.btTransacao.Click += new EventHandler(this.btTransacao_Click);
            // 
            // btCarregaTags
            // 
            this.btCarregaTags.Location = new Point(264, 75);
            this.btCarregaTags.Name = "btCarregaTags";
            this.btCarregaTags.Size = new Size(120, 23);
            this.btCarregaTags.TabIndex = 10;
            this.btCarregaTags.Text = "Carregar tags";
            this.btCarregaTags.UseVisualStyleBackColor = true;
            this.btCarregaTags.Click += new EventHandler(this.btCarregaTags_Click);
            // 
            // btRegistraTag
            // 
            this.btRegistraTag.Location = new Point(390, 75);
            this.btRegistraTag.Name = "btRegistraTag";
            this.btRegistraTag.Size = new Size(120, 23);
            this.btRegistraTag.TabIndex = 11;
            this.btRegistraTag.Text = "Registrar tag";
            this.btRegistraTag.UseVisualStyleBackColor = true;
            this.btRegistraTag.Click += new EventHandler(this.btRegistraTag_Click);
            // 
            // txtRetorno
            // 
            this.txtRetorno.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.txtRetorno.Location = new Point(12, 108);
            this.txtRetorno.Multiline = true;
            this.txtRetorno.Name = "txtRetorno";
            this.txtRetorno.ReadOnly = true;
            this.txtRetorno.ScrollBars = ScrollBars.Vertical;
            this.txtRetorno.Size = new Size(498, 240);
            this.txtRetorno.TabIndex = 12;
            // 
            // ConsoleComandosEzetech
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(522, 360);
            this.Controls.Add(this.txtRetorno);
            this.Controls.Add(this.btRegistraTag);
            this.Controls.Add(this.btCarregaTags);
            this.Controls.Add(this.btTransacao);
            this.Controls.Add(this.btPreset);
            this.Controls.Add(this.btAutorizaBomba);
            this.Controls.Add(this.btEstadoAutoriza);
            this.Controls.Add(this.btEstadoHose);
            this.Controls.Add(this.btStatusHose);
            this.Controls.Add(this.txtValor);
            this.Controls.Add(this.lbValor);
            this.Controls.Add(this.txtHose);
            this.Controls.Add(this.lbHose);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ConsoleComandosEzetech";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Console de comandos EzTech";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
