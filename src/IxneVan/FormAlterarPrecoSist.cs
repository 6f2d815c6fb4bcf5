/*
 * Shows fuel prices in a grid filled on load and sends updated prices on request. The button
 * copies each price in Controller.precoNivelItens onto every product in Controller.produtos with
 * the same codigo_produto, then calls Controller.SendPrices. gravarLog is a static helper that
 * appends timestamped lines to a text file.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using IxneVan.DAO;
using IxneVan.To;

namespace IxneVan
{
    public class FormAlterarPrecoSist : Form
    {
        private static String ARQ_LOG = "LOG_PRECOS.txt";

        private DataGridView dataGridView1;
        private Button button1;
        private IContainer components = null;

        public FormAlterarPrecoSist()
        {
            InitializeComponent();
        }

        private void FormAlterarPrecoSist_Load(object sender, EventArgs e)
        {
            Dados.buscarPrecoCombustiveis(dataGridView1);
        }

        private void button1_Click(object sender, EventArgs e)
        {
            // If two items share a product code, the later one's price wins. Products with no
            // matching item keep their current price, and SendPrices is called even when nothing
            // matched.
            foreach (ItemPrecoSistema item in Controller.precoNivelItens)
            {
                foreach (Produto produto in Controller.produtos)
                {
                    if (produto.codigo_produto == item.codigo_produto)
                    {
                        produto.preco = item.preco;
                    }
                }
            }
            Controller.SendPrices();
        }

        public static void gravarLog(string texto)
        {
            // The file name is relative, so it resolves against the current working directory.
            // Passing true appends and creates the file if it is missing.
            using (StreamWriter sw = new StreamWriter(ARQ_LOG, true))
            {
                sw.WriteLine(DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss") + " " + texto);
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
            this.dataGridView1 = new DataGridView();
            this.button1 = new Button();
            ((ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.SuspendLayout();
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            this.dataGridView1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.dataGridView1.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Location = new Point(12, 12);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.Size = new Size(700, 250);
            this.dataGridView1.TabIndex = 0;
            // 
            // button1
            // 
            this.button1.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.button1.Location = new Point(592, 274);
            this.button1.Name = "button1";
            this.button1.Size = new Size(120, 23);
            this.button1.TabIndex = 1;
            this.button1.Text = "Enviar preços";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new EventHandler(this.button1_Click);
            // 
            // FormAlterarPrecoSist
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(724, 309);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.dataGridView1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormAlterarPrecoSist";
            this.Text = "Preços do sistema";
            this.Load += new EventHandler(this.FormAlterarPrecoSist_Load);
            ((ISupportInitialize)(this.dataGridView1)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
