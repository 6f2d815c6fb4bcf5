namespace IxneVan
{
    partial class Form1
    {
        private System.ComponentModel.IContainer components = null;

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
            this.components = new System.ComponentModel.Container();
            this.btAtualizarMedicoes = new System.Windows.Forms.Button();
            this.dgPai = new System.Windows.Forms.DataGridView();
            this.cbPortaIp = new System.Windows.Forms.ComboBox();
            this.lbConexaoAutomacaoInicial = new System.Windows.Forms.Label();
            this.btAtualizaPrecos = new System.Windows.Forms.Button();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.dgFilhoAbastecimentos = new System.Windows.Forms.DataGridView();
            this.dgFilho = new System.Windows.Forms.DataGridView();
            this.btAtivaBicos = new System.Windows.Forms.Button();
            this.menuStrip2 = new System.Windows.Forms.MenuStrip();
            this.automacaoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.bFTStoolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.emitirLeituraToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.consoleComandosEzetech1ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.consoleComandosCompanytecToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.concentradorAdaptiveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.configuracoesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.alterarPrecosIPToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.inserirCertificadoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.txtLog = new System.Windows.Forms.TextBox();
            this.lbStatus = new System.Windows.Forms.Label();
            this.btEmergencialAutmacao = new System.Windows.Forms.Button();
            this.lbHorario = new System.Windows.Forms.Label();
            this.lblTimer = new System.Windows.Forms.TextBox();
            this.tmVerificaMedicao = new System.Windows.Forms.Timer(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.dgPai)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgFilhoAbastecimentos)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgFilho)).BeginInit();
            this.menuStrip2.SuspendLayout();
            this.SuspendLayout();
            // 
            // btAtualizarMedicoes
            // 
            this.btAtualizarMedicoes.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btAtualizarMedicoes.BackColor = System.Drawing.Color.GreenYellow;
            this.btAtualizarMedicoes.Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericSansSerif, 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btAtualizarMedicoes.Location = new System.Drawing.Point(12, 204);
            this.btAtualizarMedicoes.Name = "btAtualizarMedicoes";
            this.btAtualizarMedicoes.Size = new System.Drawing.Size(303, 39);
            this.btAtualizarMedicoes.TabIndex = 0;
            this.btAtualizarMedicoes.Text = "";
            this.btAtualizarMedicoes.UseVisualStyleBackColor = false;
            this.btAtualizarMedicoes.Click += new System.EventHandler(this.btAtualizarMedicoes_Click);
            // 
            // dgPai
            // 
            this.dgPai.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dgPai.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgPai.Location = new System.Drawing.Point(380, 51);
            this.dgPai.Name = "dgPai";
            this.dgPai.Size = new System.Drawing.Size(523, 331);
            this.dgPai.TabIndex = 1;
            this.dgPai.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgPai_CellDoubleClick);
            this.dgPai.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dgPai_CellFormatting);
            // 
            // cbPortaIp
            // 
            this.cbPortaIp.Enabled = false;
            this.cbPortaIp.FormattingEnabled = true;
            this.cbPortaIp.Location = new System.Drawing.Point(12, 27);
            this.cbPortaIp.Name = "cbPortaIp";
            this.cbPortaIp.Size = new System.Drawing.Size(121, 21);
            this.cbPortaIp.TabIndex = 2;
            // 
            // lbConexaoAutomacaoInicial
            // 
            this.lbConexaoAutomacaoInicial.AutoSize = true;
            this.lbConexaoAutomacaoInicial.Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericSansSerif, 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbConexaoAutomacaoInicial.Location = new System.Drawing.Point(139, 27);
            this.lbConexaoAutomacaoInicial.Name = "lbConexaoAutomacaoInicial";
            this.lbConexaoAutomacaoInicial.Size = new System.Drawing.Size(101, 20);
            this.lbConexaoAutomacaoInicial.TabIndex = 3;
            this.lbConexaoAutomacaoInicial.Text = "";
            // 
            // btAtualizaPrecos
            // 
            this.btAtualizaPrecos.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btAtualizaPrecos.Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericSansSerif, 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btAtualizaPrecos.Location = new System.Drawing.Point(725, 395);
            this.btAtualizaPrecos.Name = "btAtualizaPrecos";
            this.btAtualizaPrecos.Size = new System.Drawing.Size(178, 23);
            this.btAtualizaPrecos.TabIndex = 4;
            this.btAtualizaPrecos.Text = "";
            this.btAtualizaPrecos.UseVisualStyleBackColor = true;
            this.btAtualizaPrecos.Click += new System.EventHandler(this.btAtualizaPrecos_Click);
            // 
            // menuStrip1
            // 
            this.menuStrip1.Location = new System.Drawing.Point(0, 24);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(930, 24);
            this.menuStrip1.TabIndex = 5;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // dgFilhoAbastecimentos
            // 
            this.dgFilhoAbastecimentos.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.dgFilhoAbastecimentos.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgFilhoAbastecimentos.Location = new System.Drawing.Point(12, 60);
            this.dgFilhoAbastecimentos.Name = "dgFilhoAbastecimentos";
            this.dgFilhoAbastecimentos.Size = new System.Drawing.Size(303, 138);
            this.dgFilhoAbastecimentos.TabIndex = 6;
            // 
            // dgFilho
            // 
            this.dgFilho.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.dgFilho.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgFilho.Location = new System.Drawing.Point(12, 249);
            this.dgFilho.Name = "dgFilho";
            this.dgFilho.Size = new System.Drawing.Size(303, 133);
            this.dgFilho.TabIndex = 7;
            this.dgFilho.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dgFilho_CellFormatting);
            this.dgFilho.RowStateChanged += new System.Windows.Forms.DataGridViewRowStateChangedEventHandler(this.dgFilho_RowStateChanged);
            // 
            // btAtivaBicos
            // 
            this.btAtivaBicos.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btAtivaBicos.Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericSansSerif, 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btAtivaBicos.Location = new System.Drawing.Point(12, 388);
            this.btAtivaBicos.Name = "btAtivaBicos";
            this.btAtivaBicos.Size = new System.Drawing.Size(303, 23);
            this.btAtivaBicos.TabIndex = 8;
            this.btAtivaBicos.Text = "";
            this.btAtivaBicos.UseVisualStyleBackColor = true;
            this.btAtivaBicos.Click += new System.EventHandler(this.btAtivaBicos_Click);
            // 
            // menuStrip2
            // 
            this.menuStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.automacaoToolStripMenuItem,
            this.configuracoesToolStripMenuItem});
            this.menuStrip2.Location = new System.Drawing.Point(0, 0);
            this.menuStrip2.Name = "menuStrip2";
            this.menuStrip2.Size = new System.Drawing.Size(930, 24);
            this.menuStrip2.TabIndex = 9;
            this.menuStrip2.Text = "menuStrip2";
            // 
            // automacaoToolStripMenuItem
            // 
            this.automacaoToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.bFTStoolStripMenuItem1,
            this.emitirLeituraToolStripMenuItem,
            this.consoleComandosEzetech1ToolStripMenuItem,
            this.consoleComandosCompanytecToolStripMenuItem,
            this.concentradorAdaptiveToolStripMenuItem});
            this.automacaoToolStripMenuItem.Name = "automacaoToolStripMenuItem";
            this.automacaoToolStripMenuItem.Size = new System.Drawing.Size(59, 20);
            this.automacaoToolStripMenuItem.Text = "";
            // 
            // bFTStoolStripMenuItem1
            // 
            this.bFTStoolStripMenuItem1.Name = "bFTStoolStripMenuItem1";
            this.bFTStoolStripMenuItem1.Size = new System.Drawing.Size(244, 22);
            this.bFTStoolStripMenuItem1.Text = "";
            this.bFTStoolStripMenuItem1.Click += new System.EventHandler(this.bFTStoolStripMenuItem1_Click);
            // 
            // emitirLeituraToolStripMenuItem
            // 
            this.emitirLeituraToolStripMenuItem.Name = "emitirLeituraToolStripMenuItem";
            this.emitirLeituraToolStripMenuItem.Size = new System.Drawing.Size(244, 22);
            this.emitirLeituraToolStripMenuItem.Text = "";
            this.emitirLeituraToolStripMenuItem.Click += new System.EventHandler(this.emitirLeituraToolStripMenuItem_Click);
            // 
            // consoleComandosEzetech1ToolStripMenuItem
            // 
            this.consoleComandosEzetech1ToolStripMenuItem.Name = "consoleComandosEzetech1ToolStripMenuItem";
            this.consoleComandosEzetech1ToolStripMenuItem.Size = new System.Drawing.Size(244, 22);
            this.consoleComandosEzetech1ToolStripMenuItem.Text = "";
            this.consoleComandosEzetech1ToolStripMenuItem.Click += new System.EventHandler(this.consoleComandosEzetech1ToolStripMenuItem_Click);
            // 
            // consoleComandosCompanytecToolStripMenuItem
            // 
            this.consoleComandosCompanytecToolStripMenuItem.Name = "consoleComandosCompanytecToolStripMenuItem";
            this.consoleComandosCompanytecToolStripMenuItem.Size = new System.Drawing.Size(244, 22);
            this.consoleComandosCompanytecToolStripMenuItem.Text = "";
            this.consoleComandosCompanytecToolStripMenuItem.Click += new System.EventHandler(this.consoleComandosCompanytecToolStripMenuItem_Click);
            // 
            // concentradorAdaptiveToolStripMenuItem
            // 
            this.concentradorAdaptiveToolStripMenuItem.Name = "concentradorAdaptiveToolStripMenuItem";
            this.concentradorAdaptiveToolStripMenuItem.Size = new System.Drawing.Size(244, 22);
            this.concentradorAdaptiveToolStripMenuItem.Text = "";
            this.concentradorAdaptiveToolStripMenuItem.Click += new System.EventHandler(this.concentradorAdaptiveToolStripMenuItem_Click);
            // 
            // configuracoesToolStripMenuItem
            // 
            this.configuracoesToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.alterarPrecosIPToolStripMenuItem,
            this.inserirCertificadoToolStripMenuItem});
            this.configuracoesToolStripMenuItem.Name = "configuracoesToolStripMenuItem";
            this.configuracoesToolStripMenuItem.Size = new System.Drawing.Size(77, 20);
            this.configuracoesToolStripMenuItem.Text = "";
            // 
            // alterarPrecosIPToolStripMenuItem
            // 
            this.alterarPrecosIPToolStripMenuItem.Name = "alterarPrecosIPToolStripMenuItem";
            this.alterarPrecosIPToolStripMenuItem.Size = new System.Drawing.Size(186, 22);
            this.alterarPrecosIPToolStripMenuItem.Text = "";
            this.alterarPrecosIPToolStripMenuItem.Click += new System.EventHandler(this.alterarPrecosIPToolStripMenuItem_Click);
            // 
            // inserirCertificadoToolStripMenuItem
            // 
            this.inserirCertificadoToolStripMenuItem.Name = "inserirCertificadoToolStripMenuItem";
            this.inserirCertificadoToolStripMenuItem.Size = new System.Drawing.Size(186, 22);
            this.inserirCertificadoToolStripMenuItem.Text = "";
            this.inserirCertificadoToolStripMenuItem.Click += new System.EventHandler(this.inserirCertificadoToolStripMenuItem_Click);
            // 
            // txtLog
            // 
            this.txtLog.AcceptsReturn = true;
            this.txtLog.AcceptsTab = true;
            this.txtLog.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.txtLog.Location = new System.Drawing.Point(0, 451);
            this.txtLog.Multiline = true;
            this.txtLog.Name = "txtLog";
            this.txtLog.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtLog.Size = new System.Drawing.Size(930, 65);
            this.txtLog.TabIndex = 10;
            // 
            // lbStatus
            // 
            this.lbStatus.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lbStatus.AutoSize = true;
            this.lbStatus.Location = new System.Drawing.Point(12, 423);
            this.lbStatus.Name = "lbStatus";
            this.lbStatus.Size = new System.Drawing.Size(25, 13);
            this.lbStatus.TabIndex = 11;
            this.lbStatus.Text = Constantes.Pronto;
            // 
            // btEmergencialAutmacao
            // 
            this.btEmergencialAutmacao.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btEmergencialAutmacao.Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericSansSerif, 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btEmergencialAutmacao.Location = new System.Drawing.Point(466, 395);
            this.btEmergencialAutmacao.Name = "btEmergencialAutmacao";
            this.btEmergencialAutmacao.Size = new System.Drawing.Size(178, 23);
            this.btEmergencialAutmacao.TabIndex = 12;
            this.btEmergencialAutmacao.Text = "";
            this.btEmergencialAutmacao.UseVisualStyleBackColor = true;
            this.btEmergencialAutmacao.Click += new System.EventHandler(this.btEmergencialAutmacao_Click);
            // 
            // lbHorario
            // 
            this.lbHorario.AutoSize = true;
            this.lbHorario.Location = new System.Drawing.Point(377, 30);
            this.lbHorario.Name = "lbHorario";
            this.lbHorario.Size = new System.Drawing.Size(87, 13);
            this.lbHorario.TabIndex = 13;
            this.lbHorario.Text = "";
            // 
            // lblTimer
            // 
            this.lblTimer.Enabled = false;
            this.lblTimer.Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericSansSerif, 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTimer.Location = new System.Drawing.Point(470, 24);
            this.lblTimer.Name = "lblTimer";
            this.lblTimer.Size = new System.Drawing.Size(233, 20);
            this.lblTimer.TabIndex = 14;
            // 
            // tmVerificaMedicao
            // 
            this.tmVerificaMedicao.Tick += new System.EventHandler(this.tmVerificaMedicao_Tick);
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(930, 516);
            this.Controls.Add(this.lblTimer);
            this.Controls.Add(this.lbHorario);
            this.Controls.Add(this.btEmergencialAutmacao);
            this.Controls.Add(this.lbStatus);
            this.Controls.Add(this.txtLog);
            this.Controls.Add(this.btAtivaBicos);
            this.Controls.Add(this.dgFilho);
            this.Controls.Add(this.dgFilhoAbastecimentos);
            this.Controls.Add(this.btAtualizaPrecos);
            this.Controls.Add(this.lbConexaoAutomacaoInicial);
            this.Controls.Add(this.cbPortaIp);
            this.Controls.Add(this.dgPai);
            this.Controls.Add(this.btAtualizarMedicoes);
            this.Controls.Add(this.menuStrip1);
            this.Controls.Add(this.menuStrip2);
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "Form1";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.Form1_FormClosed);
            this.Load += new System.EventHandler(this.Form1_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Form1_KeyDown);
            ((System.ComponentModel.ISupportInitialize)(this.dgPai)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgFilhoAbastecimentos)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgFilho)).EndInit();
            this.menuStrip2.ResumeLayout(false);
            this.menuStrip2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.Button btAtualizarMedicoes;
        private System.Windows.Forms.DataGridView dgPai;
        private System.Windows.Forms.ComboBox cbPortaIp;
        private System.Windows.Forms.Label lbConexaoAutomacaoInicial;
        private System.Windows.Forms.Button btAtualizaPrecos;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.DataGridView dgFilhoAbastecimentos;
        private System.Windows.Forms.DataGridView dgFilho;
        private System.Windows.Forms.Button btAtivaBicos;
        private System.Windows.Forms.MenuStrip menuStrip2;
        private System.Windows.Forms.ToolStripMenuItem automacaoToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem bFTStoolStripMenuItem1;
        private System.Windows.Forms.TextBox txtLog;
        private System.Windows.Forms.Label lbStatus;
        private System.Windows.Forms.ToolStripMenuItem emitirLeituraToolStripMenuItem;
        private System.Windows.Forms.Button btEmergencialAutmacao;
        private System.Windows.Forms.ToolStripMenuItem configuracoesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem alterarPrecosIPToolStripMenuItem;
        private System.Windows.Forms.Label lbHorario;
        private System.Windows.Forms.TextBox lblTimer;
        private System.Windows.Forms.Timer tmVerificaMedicao;
        private System.Windows.Forms.ToolStripMenuItem inserirCertificadoToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem consoleComandosEzetech1ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem consoleComandosCompanytecToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem concentradorAdaptiveToolStripMenuItem;
    }
}
