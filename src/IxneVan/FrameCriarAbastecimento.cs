/*
 * Builds one simulated fuelling record. The operator enters unit price and liters, and the total
 * is computed from them. On click, the values are validated, packed into a fixed-width,
 * zero-padded line with a checksum, wrapped with SysConsts markers and appended to
 * SysConsts.PATHCRIARABASTECIMENTO. Form1.contador decides whether that file is deleted before
 * writing. A counter kept in the ID_OPERACAO file supplies the fiscal and transaction numbers and
 * is incremented after each record. Callers set bico and valorUnit before the form loads.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using IxneVan.DAO;

namespace IxneVan
{
    public class FrameCriarAbastecimento : Form
    {
        public static DateTime dataHoraAbaste;
        /// <summary>
        /// Nozzle number set by the caller. It is shown in textBox1 and passed to
        /// BuscarUltimoEncerrante.
        /// </summary>
        public string bico;
        /// <summary>
        /// Static meter reading. Load reads it after BuscarUltimoEncerrante runs for the nozzle.
        /// </summary>
        public static string encerrante;
        /// <summary>
        /// Initial unit price shown in textBox6.
        /// </summary>
        public string valorUnit;

        private TextBox textBox1;
        private Label label1;
        private Label label2;
        private TextBox textBox3;
        private Label label3;
        private TextBox textBox6;
        private Label label4;
        private TextBox textBox4;
        private Label label5;
        private TextBox textBox8;
        private Button button1;
        private Label label6;
        private Label label7;
        private IContainer components = null;

        public FrameCriarAbastecimento()
        {
            InitializeComponent();
        }

        private void FrameCriarAbastecimento_Load(object sender, EventArgs e)
        {
            // While a BranolixFrentTec process runs, the warning turns red and the value boxes are
            // disabled. The blank-field check still covers those boxes.
            Process[] grep = Process.GetProcessesByName("BranolixFrentTec");
            if (grep.Count() > 0)
            {
                label6.Text = "O EXE CLIENTE ESTA ABERTO O SINCRONIZAR SE NECESSARIO, ENTRETANTO O TESTE SERÁ NO PROGRAMA CLIENTE";
                label6.BackColor = System.Drawing.Color.Red;
                textBox4.Enabled = false;
                textBox6.Enabled = false;
                textBox8.Enabled = false;
            }
            else
            {
                label6.Text = "Informe o valor do encerrate sem digitar virgula ou ponto Exemplo 10,234 deve-se digitar apenas 10234";
            }

            DAO.Dados.BuscarUltimoEncerrante(bico);
            textBox1.Text = bico;
            textBox6.Text = valorUnit;
            textBox3.Text = encerrante;

            // The reading is rounded to 2 decimals and 0.01 is added, so 1234.56 is shown as
            // 1234.57. A zero or unparsable reading leaves the text unchanged.
            decimal encer = this.ConverteDecimal(textBox3, 2);
            if (encer > 0)
            {
                encer += 0.01m;
                textBox3.Text = encer.ToString("F");
            }
        }

        private void button1_Click(object sender, EventArgs e)
        {
            if (HasBlankTextBoxIterative())
            {
                MessageBox.Show("Preencha todos os campos");
                return;
            }

            int i = 0;
            // The first line of the counter file is the operation number. A missing or empty file
            // gives 0, and non-numeric text makes Convert.ToInt32 throw.
            String str = this.ReadDataFromFile(DAO.SysConsts.ID_OPERACAO, true);

            if (str != null)
            {
                i = Convert.ToInt32(str);
            }

            if(this.ContemValorErrado())
            {
                return;
            }

            // Each field is formatted to a fixed number of decimals, stripped of separators and
            // left-padded. For example, a total of 45.67 becomes "4567" and then "004567". A unit
            // price of 4.567 becomes "4567", since PadLeft never truncates.
            String valorTotal = this.ConverterParaFormatoCorreto(textBox8.Text, 2, 6);
            String litros = this.ConverterParaFormatoCorreto(textBox4.Text, 3, 6);
            String valorUnit = this.ConverterParaFormatoCorreto(textBox6.Text, 3, 2);
            String Filial = DAO.SysConsts.FILIAL.PadLeft(2, '0');
            String POS = DAO.SysConsts.NR_CAIXA.PadLeft(4, '0');
            String Bico = textBox1.Text.PadLeft(2, '0');
            String Dia = System.DateTime.Now.Day.ToString().PadLeft(2,'0');
            String Hora = System.DateTime.Now.ToString(DAO.SysConsts.HORA).PadLeft(2, '0');
            String Minutos = System.DateTime.Now.ToString(DAO.SysConsts.MINUTO).PadLeft(2, '0');
            String Mes = System.DateTime.Now.Month.ToString().PadLeft(2, '0');
            // The same counter value is used for both the fiscal number and the transaction
            // number.
            String Nr_Fiscal = i.ToString().PadLeft(4, '0');
            // A reading of 1234.57 becomes "0000123457".
            String encerrant = this.ConverterParaFormatoCorreto(textBox3.Text, 2, 10);
            String Tanque = DAO.SysConsts.TANQUE_01.PadLeft(2, '0');
            String Nr_Transacao = i.ToString().PadLeft(4, '0');
            String Nr_Op_pista = DAO.SysConsts.NR_OP_PISTA.PadLeft(2, '0');
            String str3 = Filial + POS + Bico + Dia + Hora + Minutos + Mes + Nr_Fiscal + encerrant + Tanque + valorTotal + litros + valorUnit + Nr_Transacao + Nr_Op_pista;
            // The checksum covers only the concatenated body and is appended before the markers
            // are added.
            str3 += CompanyTec.geraCheckSumVersao2(str3);
            str3 = SysConsts.TELIUM + Nr_Transacao + SysConsts.RFortTec + str3 + SysConsts.FINALIZA_RFORT_TEC;
            if (Form1.contador == 0)
            {
                // The first record of a run starts a fresh file. File.Delete does nothing when the
                // file is absent.
                File.Delete(SysConsts.PATHCRIARABASTECIMENTO);
            }
            this.SaveDataToFile(str3, SysConsts.PATHCRIARABASTECIMENTO, true);
            i++;
            Form1.contador++;           
            // Overwrites the counter file (append false), so the next record gets the next number.
            this.SaveDataToFile(i.ToString(), SysConsts.ID_OPERACAO, false);
            this.Dispose();
            MessageBox.Show("Abastecimento Criado com sucesso, aguarde na Janela principal para criar o próximo abastecimento, caso queira Fechar o programa, desmarque o botão rápido com duplo clique sobre o registro, Obrigado.");
        }

        /// <summary>
        /// Shows the message for the first failing field and returns true. The accepted ranges are:
        /// total (0, 9999], liters (0, 999], unit price (0, 9] and reading (0, 99999999].
        /// Convert.ToDecimal parses with the current culture.
        /// </summary>
        private bool ContemValorErrado()
        {
            decimal i = 0;
            decimal j = 0;
            decimal v = 0;
            decimal z = 0;           
            try
            {
                i = Convert.ToDecimal(textBox8.Text);
                if (i > 9999 || i <= 0)
                {
                    MessageBox.Show("O Valor Total digitado é incorreto, preencha um valor até 9999  e maior que 0, exemplo: 10999 ");
                    return true;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("O Valor total esta errado: " + ex.Message);
                return true;
            }
            try
            {
                j = Convert.ToDecimal(textBox4.Text);
                if (j > 999 || j <= 0)
                {
                    MessageBox.Show("O Valor Total digitado é incorreto, preencha um valor até 999  e maior que 0, exemplo: 102,300 ");
                    return true;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("O Valor total esta errado: " + ex.Message);
                return true;
            }
            try
            {
                v = Convert.ToDecimal(textBox6.Text);
                if (v > 9 || v <= 0)
                {
                    MessageBox.Show("O Valor Total digitado é incorreto, preencha um valor até 9 e maior que 0, exemplo: 4,567 ");
                    return true;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("O Valor unitario esta errado: " + ex.Message);
                return true;
            }
            try
            {
                z = Convert.ToDecimal(textBox3.Text);
                if (z > 99999999 || z <= 0)
                {
                    MessageBox.Show("O Valor Total digitado é incorreto, preencha um valor até 99999999 e maior que 0, exemplo: 14111189 ");
                    return true;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("O Valor encerrante esta errado: " + ex.Message);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns the first line, or null when the file is missing or empty. The bool argument
        /// reaches StreamReader as its byte-order-mark detection flag.
        /// </summary>
        private String ReadDataFromFile(String strPath, bool append)
        {
            if (!File.Exists(strPath)) return null;
            using (StreamReader sr = new StreamReader(strPath, append))
            {
                String line;
                while ((line = sr.ReadLine()) != null)
                {
                    return line;
                }
                return null;
            }
        }

        private void SaveDataToFile(String strArqDados, String strPath, bool append)
        {
            using (StreamWriter sw = new StreamWriter(strPath, append))
            { 
                sw.WriteLine(strArqDados);
            }
        }

        /// <summary>
        /// The inteiro argument sets the number of decimals in the "F" format. Dots and commas are
        /// removed and the result is padded to tamanhoPad. Invalid text throws, which is why
        /// ContemValorErrado runs first.
        /// </summary>
        private String ConverterParaFormatoCorreto(String valor, int inteiro, int tamanhoPad)
        {
            String formInt = "F" + inteiro.ToString();
            return Convert.ToDecimal(valor).ToString(formInt).Replace(SysConsts.DOT, "").Replace(",", "").PadLeft(tamanhoPad, '0');          
        }

        /// <summary>
        /// Checks only the form's direct child text boxes, including disabled ones, so an empty
        /// nozzle or reading also blocks creation.
        /// </summary>
        private bool HasBlankTextBoxIterative()
        {
            foreach (Control t in this.Controls)
            {
                if (t is TextBox)
                {
                    TextBox tempTextbox = t as TextBox;

                    if (String.IsNullOrWhiteSpace(tempTextbox.Text))
                        return true;
                }
            }

            return false;
        }

        private void textBox6_KeyPress(object sender, KeyPressEventArgs e)
        {
            this.ValidInteger(e, textBox6);
        }

        private void textBox8_KeyPress(object sender, KeyPressEventArgs e)
        {
            this.ValidInteger(e, textBox8);
        }

        private void textBox4_KeyPress(object sender, KeyPressEventArgs e)
        {
            this.ValidInteger(e, textBox4);
        }

        /// <summary>
        /// '.' is turned into ',', and a second comma is rejected. Any other non-digit except
        /// backspace (code 8) is rejected.
        /// </summary>
        private void ValidInteger(KeyPressEventArgs e, TextBox textCampo)
        {
            if (e.KeyChar == '.' || e.KeyChar == ',')
            {
                e.KeyChar = ',';
                if (textCampo.Text.Contains(","))
                {
                    e.Handled = true;
                }
            }
            else if (!Char.IsNumber(e.KeyChar) && e.KeyChar != 8)
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Runs on every change to the price or liters. Both values are rounded to 3 decimals, so
        /// 4.567 × 10 gives a total shown as "45.67". The total is cleared when either value is 0
        /// or unparsable, and the blank check then blocks creation.
        /// </summary>
        private void valorUnitOuLitros_TextChanged(object sender, EventArgs e)
        {
            decimal valorUnit = ConverteDecimal(textBox6, 3);
            decimal litros = ConverteDecimal(textBox4, 3);
            if(valorUnit > 0 && litros>0)
            {
                textBox8.Text = (valorUnit * litros).ToString("F");
            }
            else
            {
                textBox8.Text = "";
            }
        }

        /// <summary>
        /// Rounds through a formatted-string round trip, so 4.5678 with i=3 yields 4.568. Blank or
        /// unparsable text yields 0.
        /// </summary>
        private decimal ConverteDecimal(TextBox txt, int i)
        {
            if (!string.IsNullOrWhiteSpace(txt.Text) && decimal.TryParse(txt.Text, out decimal lido))
            {
                return Convert.ToDecimal(lido.ToString("F" + i));
            }
            return 0;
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
            this.label1 = new Label();
            this.label2 = new Label();
            this.textBox3 = new TextBox();
            this.label3 = new Label();
            this.textBox6 = new TextBox();
            this.label4 = new Label();
            this.textBox4 = new TextBox();
            this.label5 = new Label();
            this.textBox8 = new TextBox();
            this.button1 = new Button();
            this.label6 = new Label();
            this.label7 = new Label();
            this.SuspendLayout();
            // 
            // textBox1
            // 
            this.textBox1.Enabled = false;
            this.textBox1.Location = new Point(12, 43);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new Size(56, 20);
            this.textBox1.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(12, 27);
            this.label1.Name = "label1";
            this.label1.Size = new Size(26, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Bico";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(74, 27);
            this.label2.Name = "label2";
            this.label2.Size = new Size(75, 13);
            this.label2.TabIndex = 3;
            this.label2.Text = "Encerrante";
            // 
            // textBox3
            // 
            this.textBox3.Enabled = false;
            this.textBox3.Location = new Point(74, 43);
            this.textBox3.Name = "textBox3";
            this.textBox3.Size = new Size(89, 20);
            this.textBox3.TabIndex = 2;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new Point(169, 27);
            this.label3.Name = "label3";
            this.label3.Size = new Size(70, 13);
            this.label3.TabIndex = 5;
            this.label3.Text = "Valor Unitário";
            // 
            // textBox6
            // 
            this.textBox6.Location = new Point(169, 43);
            this.textBox6.Name = "textBox6";
            this.textBox6.Size = new Size(70, 20);
            this.textBox6.TabIndex = 4;
            this.textBox6.TextChanged += new EventHandler(this.valorUnitOuLitros_TextChanged);
            this.textBox6.KeyPress += new KeyPressEventHandler(this.textBox6_KeyPress);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new Point(245, 27);
            this.label4.Name = "label4";
            this.label4.Size = new Size(62, 13);
            this.label4.TabIndex = 7;
            this.label4.Text = "Litros";
            // 
            // textBox4
            // 
            this.textBox4.Location = new Point(245, 43);
            this.textBox4.Name = "textBox4";
            this.textBox4.Size = new Size(70, 20);
            this.textBox4.TabIndex = 6;
            this.textBox4.TextChanged += new EventHandler(this.valorUnitOuLitros_TextChanged);
            this.textBox4.KeyPress += new KeyPressEventHandler(this.textBox4_KeyPress);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new Point(321, 27);
            this.label5.Name = "label5";
            this.label5.Size = new Size(58, 13);
            this.label5.TabIndex = 9;
            this.label5.Text = "Valor Total";
            // 
            // textBox8
            // 
            this.textBox8.Enabled = false;
            this.textBox8.Location = new Point(321, 43);
            this.textBox8.Name = "textBox8";
            this.textBox8.Size = new Size(70, 20);
            this.textBox8.TabIndex = 8;
            // 
            // button1
            // 
            this.button1.Location = new Point(418, 40);
            this.button1.Name = "button1";
            this.button1.Size = new Size(115, 23);
            this.button1.TabIndex = 10;
            this.button1.Text = "Criar Abastecimento";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new EventHandler(this.button1_Click);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new Point(12, 82);
            this.label6.Name = "label6";
            this.label6.Size = new Size(73, 13);
            this.label6.TabIndex = 11;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new Point(12, -1);
            this.label7.Name = "label7";
            this.label7.Size = new Size(272, 13);
            this.label7.TabIndex = 12;
            this.label7.Text = "Preencha os valores do abastecimento";
            // 
            // FrameCriarAbastecimento
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(577, 121);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.textBox8);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.textBox4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.textBox6);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.textBox3);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.textBox1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrameCriarAbastecimento";
            this.Text = "FrameCriarAbastecimento";
            this.Load += new EventHandler(this.FrameCriarAbastecimento_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
