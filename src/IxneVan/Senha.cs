/*
 * Asks for a password that must match the trimmed text of the file at Constantes.pathFileSenha. On
 * a match it opens, as a modal dialog, the form chosen by the static field tipo. Callers set tipo
 * before showing this window.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace IxneVan
{
    public class Senha : Form
    {
        /// <summary>
        /// Static, so one value serves every instance. Constantes.s1 opens the price form,
        /// Constantes.s2 the certificate form, and any other value just closes this window after a
        /// correct password.
        /// </summary>
        public static string tipo;

        private Label label1;
        private TextBox textBox1;
        private Button button1;
        private IContainer components = null;

        public Senha()
        {
            InitializeComponent();
        }

        private void button1_Click(object sender, EventArgs e)
        {
            string senha = File.ReadAllText(Constantes.pathFileSenha).Trim();

            // Both checks must hold: input equal to Constantes.Vazio is rejected even when the
            // file's trimmed text equals it.
            if (!textBox1.Text.Equals(Constantes.Vazio) && textBox1.Text.Equals(senha))
            {
                Hide();
                if (tipo == Constantes.s1)
                {
                    FormAlterarPrecoSist form = new FormAlterarPrecoSist();
                    form.StartPosition = FormStartPosition.CenterParent;
                    form.ShowDialog();
                }
                else if (tipo == Constantes.s2)
                {
                    FormCertificado form = new FormCertificado();
                    form.StartPosition = FormStartPosition.CenterParent;
                    form.ShowDialog();
                }
                Close();
            }
            else
            {
                MessageBox.Show("Senha Incorreta.");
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
            this.label1 = new Label();
            this.textBox1 = new TextBox();
            this.button1 = new Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(12, 20);
            this.label1.Name = "label1";
            this.label1.Size = new Size(38, 13);
            this.label1.TabIndex = 2;
            this.label1.Text = "Senha";
            // 
            // textBox1
            // 
            this.textBox1.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.textBox1.Location = new Point(60, 13);
            this.textBox1.Name = "textBox1";
            this.textBox1.PasswordChar = '*';
            this.textBox1.Size = new Size(181, 26);
            this.textBox1.TabIndex = 0;
            this.textBox1.TextAlign = HorizontalAlignment.Center;
            // 
            // button1
            // 
            this.button1.Location = new Point(257, 15);
            this.button1.Name = "button1";
            this.button1.Size = new Size(88, 23);
            this.button1.TabIndex = 1;
            this.button1.Text = "OK";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new EventHandler(this.button1_Click);
            // 
            // Senha
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(357, 54);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.label1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Senha";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Senha";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
