/*
 * Edits the text file at Controller.ARQ_CONFIGURACAO. On load, the file's lines fill a multiline,
 * non-wrapping text box. The button writes the box's lines back over the whole file. The window
 * title shows that path.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace IxneVan
{
    public class Formconf_txt : Form
    {
        private TextBox textBox1;
        private Button button1;
        private IContainer components = null;

        public Formconf_txt()
        {
            InitializeComponent();
        }

        private void Formconf_txt_Load(object sender, EventArgs e)
        {
            // When the file is missing the box stays empty, and saving then creates the file with
            // the typed lines.
            if (File.Exists(Controller.ARQ_CONFIGURACAO))
            {
                textBox1.Lines = File.ReadAllLines(Controller.ARQ_CONFIGURACAO);
            }
        }

        private void button1_Click(object sender, EventArgs e)
        {
            File.WriteAllLines(Controller.ARQ_CONFIGURACAO, textBox1.Lines);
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
            this.textBox1 = new TextBox();
            this.button1 = new Button();
            this.SuspendLayout();
            // 
            // textBox1
            // 
            this.textBox1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.textBox1.Font = new Font("Courier New", 10F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.textBox1.Location = new Point(12, 12);
            this.textBox1.Multiline = true;
            this.textBox1.Name = "textBox1";
            this.textBox1.ScrollBars = ScrollBars.Both;
            this.textBox1.Size = new Size(460, 300);
            this.textBox1.TabIndex = 0;
            this.textBox1.WordWrap = false;
            // 
            // button1
            // 
            this.button1.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.button1.Location = new Point(384, 324);
            this.button1.Name = "button1";
            this.button1.Size = new Size(88, 23);
            this.button1.TabIndex = 1;
            this.button1.Text = "Salvar";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new EventHandler(this.button1_Click);
            // 
            // Formconf_txt
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(484, 359);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.textBox1);
            this.Name = "Formconf_txt";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = Controller.ARQ_CONFIGURACAO;
            this.Load += new EventHandler(this.Formconf_txt_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
