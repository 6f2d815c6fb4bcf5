/*
 * A single button creates and tests the database connection, exports the certificate and shows the
 * certificate password in a read-only box. Any exception from these steps is shown in a message
 * box.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using IxneVan.DAO;

namespace IxneVan
{
    public class FormCertificado : Form
    {
        private Button button1;
        private Label label1;
        private TextBox textBox1;
        private IContainer components = null;

        public FormCertificado()
        {
            InitializeComponent();
        }

        private void button1_Click(object sender, EventArgs e)
        {
            try
            {
                // The four calls run in sequence, so a throw at any step skips the rest and leaves
                // the password box with its previous text.
                ConexaoBranolixSql.CriarConexao();
                ConexaoBranolixSql.Ativa_Testar_Conexao();

                Dados.Exportar_Certificado();
                textBox1.Text = Dados.Senha_Certificado();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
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
            this.button1 = new Button();
            this.label1 = new Label();
            this.textBox1 = new TextBox();
            this.SuspendLayout();
            // 
            // button1
            // 
            this.button1.Location = new Point(12, 12);
            this.button1.Name = "button1";
            this.button1.Size = new Size(150, 23);
            this.button1.TabIndex = 0;
            this.button1.Text = "Exportar certificado";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new EventHandler(this.button1_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(12, 52);
            this.label1.Name = "label1";
            this.label1.Size = new Size(104, 13);
            this.label1.TabIndex = 2;
            this.label1.Text = "Senha do certificado";
            // 
            // textBox1
            // 
            this.textBox1.Location = new Point(132, 49);
            this.textBox1.Name = "textBox1";
            this.textBox1.ReadOnly = true;
            this.textBox1.Size = new Size(181, 20);
            this.textBox1.TabIndex = 1;
            // 
            // FormCertificado
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(327, 84);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.button1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormCertificado";
            this.Text = "Certificado";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
