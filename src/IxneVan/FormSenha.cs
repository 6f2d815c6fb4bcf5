/*
 * Walks the operator through three steps in a fixed order: connect to the database server, connect
 * to the pump automation, then type an access code. Each successful step locks its own fields and
 * enables the next, so button3_Click must succeed before button5_Click, and button5_Click before
 * button1_Click. Settings move between the text boxes, the static fields of DAO.Sessao,
 * Controller, CompanyTec and PumpService, and an INI file at a fixed path. Load reads that file
 * and each successful step writes back to it. button6 ends named processes and, for one of them,
 * also stops four services through Form1.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using EzTechInterop;
using IxneVan.Dao;
using IxneVan.DAO;
using IxneVan;

namespace IxneVan
{
    public class FormSenha : Form
    {
        private TextBox textBox8;
        private Button button4;
        private Button button2;
        private Label label3;
        private Label label4;
        private Button button3;
        private TextBox textBox5;
        private TextBox textBox10;
        private Label label5;
        private Button button5;
        private TextBox textBox1;
        private TextBox textBox7;
        private Button button6;
        private ToolTip toolTip1;
        private IContainer components = null;

        public FormSenha()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Parses the typed code. Empty text, whitespace-only text or text that fails to convert
        /// leaves i at 0, which differs from the fixed value, so the error message is shown. A
        /// match disposes the form, which closes it.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            int senha = 12345678;

            int i = 0;
            if (textBox8.Text != null)
            {
                if (!textBox8.Text.Trim().Equals(""))
                {
                    try
                    {
                        // Convert.ToInt32 throws on non-numeric text such as "abc" and on values
                        // beyond the int range such as "99999999999". Both cases are caught below
                        // and fall back to 0.
                        i = Convert.ToInt32(textBox8.Text);
                    }
                    catch (Exception ex)
                    {
                        i = 0;
                    }
                }
            }

            if (senha == i)
            {
                Dispose();
            }
            else
            {
                MessageBox.Show("Senha Incorreta.");
            }
        }

        private void button2_Click(object sender, EventArgs e)
        {
            // Ends the whole process with exit code 0, not just this form.
            Environment.Exit(0);
        }

        /// <summary>
        /// Copies the server and password into Sessao and supplies a default user when none is set,
        /// then creates and tests the connection. If the test fails, nothing else changes and the
        /// server fields stay editable.
        /// </summary>
        private void button3_Click(object sender, EventArgs e)
        {
            DAO.Sessao.Endereco_Servidor = textBox5.Text;
            DAO.Sessao.Password = textBox7.Text;
            if (string.IsNullOrEmpty(DAO.Sessao.User)) DAO.Sessao.User = "APPUSER";
            ConexaoBranolixSql.CriarConexao();

            bool conectou = ConexaoBranolixSql.Ativa_Testar_Conexao();

            if(conectou)
            {
                textBox5.Enabled = false;
                textBox7.Enabled = false;
                button3.Enabled = false;
                textBox10.Enabled = true;
                textBox1.Enabled = true;
                button5.Enabled = true;
                if (ConexaoBranolixSql.Conexao != null)
                {
                    // Runs before the address box is filled from Controller, CompanyTec and
                    // PumpService below.
                    Dados.Configuracao_Automacao();
                }

                // The address is chosen in priority order: serial port, then CompanyTec address,
                // then PumpService address. Only the PumpService case also fills the port box,
                // with 5123.
                if (!string.IsNullOrEmpty(Controller.porta))
                    textBox10.Text = Controller.porta;
                else if (!string.IsNullOrEmpty(CompanyTec.IpCBC))
                    textBox10.Text = CompanyTec.IpCBC;
                else if (!string.IsNullOrEmpty(PumpService.deviceAddress))
                {
                    textBox10.Text = PumpService.deviceAddress;
                    textBox1.Text = "5123";
                }

                // The INI entry is used only when all three sources are empty. A value containing
                // "COM" is taken as a serial port, so the port box is left untouched.
                if(string.IsNullOrEmpty(Controller.porta) && 
                        string.IsNullOrEmpty(CompanyTec.IpCBC) &&
                        string.IsNullOrEmpty(PumpService.deviceAddress))
                {
                    string ini = Dao.INIFile.ReadValue("BRANOLIX", "IP", "C:\\BranolixFrentTec\\BranolixFrentTec.ini");
                    if(ini.Contains("COM"))
                    {
                        textBox10.Text = ini;                        
                    }
                    else
                    {
                        textBox10.Text = ini;
                        textBox1.Text = Dao.INIFile.ReadValue("BRANOLIX", "PORT", "C:\\BranolixFrentTec\\BranolixFrentTec.ini");
                    }                    
                }

                // Server and password are persisted only after a successful connection test.
                INIFile.WriteValue("BRANOLIX", "ENDERECO_SERVIDOR", textBox5.Text, "C:\\BranolixFrentTec\\BranolixFrentTec.ini");
                INIFile.WriteValue("BRANOLIX", "PASSWORD", textBox7.Text, "C:\\BranolixFrentTec\\BranolixFrentTec.ini");

            }
            
        }

        private void FormSenha_Load(object sender, EventArgs e)
        {
            // LoadSettings runs first so that Sessao already holds values to copy. When the
            // password is still empty, both boxes are overwritten from the INI file.
            Dao.Decrypter.LoadSettings();
            textBox5.Text = DAO.Sessao.Endereco_Servidor;
            textBox7.Text = DAO.Sessao.Password;

            if (string.IsNullOrEmpty(DAO.Sessao.Password))
            {
                textBox5.Text = INIFile.ReadValue("BRANOLIX", "ENDERECO_SERVIDOR", "C:\\BranolixFrentTec\\BranolixFrentTec.ini");
                textBox7.Text = INIFile.ReadValue("BRANOLIX", "PASSWORD", "C:\\BranolixFrentTec\\BranolixFrentTec.ini");
            }
        }

        /// <summary>
        /// A "COM" address selects a serial port and skips parsing the port box. Otherwise the port
        /// must parse as an int. Ports 5123 and 5124 route to PumpService, and any other port goes
        /// to CompanyTec together with that port. Every branch clears the other two targets, so
        /// only one target stays set.
        /// </summary>
        private void button5_Click(object sender, EventArgs e)
        {
            int porta;
            if (textBox10.Text.Contains("COM"))
            {
                Controller.porta = textBox10.Text;
                CompanyTec.IpCBC = null;
                PumpService.deviceAddress = null;
            }else if (!int.TryParse(textBox1.Text, out porta))
            {
                MessageBox.Show("Porta inválida.");
                return;
            }else if (    porta != 5123 && 
                        porta != 5124 )
            {
                PumpService.deviceAddress = null;
                Controller.porta = null;
                CompanyTec.IpCBC = textBox10.Text;
                CompanyTec.PortCBC = porta;
            }
            else
            {
                Controller.porta = null;
                CompanyTec.IpCBC = null;
                PumpService.deviceAddress = textBox10.Text;                
            }

            bool conectou = true;

            // The exact text "CancelaEspecial" skips the connection attempt and counts as
            // connected.
            if (!textBox10.Text.Equals("CancelaEspecial"))
            {
                conectou = CompanyTec.ConectaAutomacao();
            }

            if (conectou)
            {
                // On success, the flag is shared with Form1, the password step is unlocked, and
                // the address and port are saved to the INI file.
                Form1.check_Conexao_Automacao = conectou;
                textBox10.Enabled = false;
                textBox1.Enabled = false;
                button5.Enabled = false;
                textBox8.Enabled = true;
                button4.Enabled = true;
                INIFile.WriteValue("BRANOLIX", "IP", textBox10.Text, "C:\\BranolixFrentTec\\BranolixFrentTec.ini");
                INIFile.WriteValue("BRANOLIX", "PORT", textBox1.Text, "C:\\BranolixFrentTec\\BranolixFrentTec.ini");
            }
            
            
        }

        private void button6_Click(object sender, EventArgs e)
        {
            matarProcesso("IxneVan.exe");
            matarProcesso("BranolixFrentTec.exe");
        }

        /// <summary>
        /// Compares names case-insensitively and without the extension, so "IxneVan.exe" matches a
        /// process named "ixnevan". Each match is killed and awaited. The four services are stopped
        /// once for each BranolixFrentTec instance that was killed.
        /// </summary>
        public static void matarProcesso(string NomeProcesso)
        {
            var p = System.Diagnostics.Process.GetProcesses();
            foreach(var value in p){
                if(value.ProcessName.ToUpper().Equals(System.IO.Path.GetFileNameWithoutExtension(NomeProcesso).ToUpper()))
                {
                    value.Kill();
                    value.WaitForExit();

                    if (NomeProcesso.Equals("BranolixFrentTec.exe"))
                    {
                        Form1.stopService("ESTERMINAL");
                        Form1.stopService("SINCRONIZADOR");
                        Form1.stopService("SERVICE_1");
                        Form1.stopService("POSTO_CONVENIENCIA");
                    }                    
                }
            }
        }

        private void textBox7_TextChanged(object sender, EventArgs e)
        {

        }

        private void label3_Click(object sender, EventArgs e)
        {

        }

        private void textBox8_MouseMove(object sender, MouseEventArgs e)
        {
            // Wired to textBox1's MouseMove, so the tooltip is reassigned on every mouse move over
            // the port box.
            toolTip1.SetToolTip(textBox1, "A porta padrão para o firme e forte é 5123, para o mambo e balancim é 5124");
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
            this.components = new Container();
            this.textBox8 = new TextBox();
            this.button4 = new Button();
            this.button2 = new Button();
            this.label3 = new Label();
            this.label4 = new Label();
            this.button3 = new Button();
            this.textBox5 = new TextBox();
            this.textBox10 = new TextBox();
            this.label5 = new Label();
            this.button5 = new Button();
            this.textBox1 = new TextBox();
            this.textBox7 = new TextBox();
            this.button6 = new Button();
            this.toolTip1 = new ToolTip(this.components);
            this.SuspendLayout();
            // 
            // textBox8
            // 
            this.textBox8.Enabled = false;
            this.textBox8.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.textBox8.Location = new Point(132, 96);
            this.textBox8.Name = "textBox8";
            this.textBox8.PasswordChar = '*';
            this.textBox8.Size = new Size(181, 26);
            this.textBox8.TabIndex = 0;
            this.textBox8.TextAlign = HorizontalAlignment.Center;
            this.textBox8.TextChanged += new EventHandler(this.textBox7_TextChanged);
            // 
            // button4
            // 
            this.button4.Enabled = false;
            this.button4.Location = new Point(338, 99);
            this.button4.Name = "button4";
            this.button4.Size = new Size(88, 23);
            this.button4.TabIndex = 1;
            this.button4.Text = "OK";
            this.button4.UseVisualStyleBackColor = true;
            this.button4.Click += new EventHandler(this.button1_Click);
            // 
            // button2
            // 
            this.button2.Location = new Point(12, 139);
            this.button2.Name = "button2";
            this.button2.Size = new Size(88, 23);
            this.button2.TabIndex = 2;
            this.button2.Text = "Sair";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new EventHandler(this.button2_Click);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new Point(12, 104);
            this.label3.Name = "label3";
            this.label3.Size = new Size(91, 13);
            this.label3.TabIndex = 3;
            this.label3.Text = "Senha de acesso";
            this.label3.Click += new EventHandler(this.label3_Click);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new Point(12, 20);
            this.label4.Name = "label4";
            this.label4.Size = new Size(100, 13);
            this.label4.TabIndex = 6;
            this.label4.Text = "Servidor / Senha";
            // 
            // button3
            // 
            this.button3.Location = new Point(338, 15);
            this.button3.Name = "button3";
            this.button3.Size = new Size(88, 23);
            this.button3.TabIndex = 5;
            this.button3.Text = "OK";
            this.button3.UseVisualStyleBackColor = true;
            this.button3.Click += new EventHandler(this.button3_Click);
            // 
            // textBox5
            // 
            this.textBox5.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.textBox5.Location = new Point(132, 13);
            this.textBox5.Multiline = true;
            this.textBox5.Name = "textBox5";
            this.textBox5.Size = new Size(116, 25);
            this.textBox5.TabIndex = 7;
            this.textBox5.TextAlign = HorizontalAlignment.Center;
            // 
            // textBox10
            // 
            this.textBox10.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.textBox10.Enabled = false;
            this.textBox10.Location = new Point(132, 56);
            this.textBox10.Multiline = true;
            this.textBox10.Name = "textBox10";
            this.textBox10.Size = new Size(116, 25);
            this.textBox10.TabIndex = 10;
            this.textBox10.TextAlign = HorizontalAlignment.Center;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new Point(12, 63);
            this.label5.Name = "label5";
            this.label5.Size = new Size(111, 13);
            this.label5.TabIndex = 9;
            this.label5.Text = "Endereço / Porta";
            // 
            // button5
            // 
            this.button5.Enabled = false;
            this.button5.Location = new Point(338, 58);
            this.button5.Name = "button5";
            this.button5.Size = new Size(88, 23);
            this.button5.TabIndex = 8;
            this.button5.Text = "OK";
            this.button5.UseVisualStyleBackColor = true;
            this.button5.Click += new EventHandler(this.button5_Click);
            // 
            // textBox1
            // 
            this.textBox1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.textBox1.Enabled = false;
            this.textBox1.Location = new Point(266, 56);
            this.textBox1.Multiline = true;
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new Size(47, 25);
            this.textBox1.TabIndex = 11;
            this.textBox1.TextAlign = HorizontalAlignment.Center;
            this.textBox1.MouseMove += new MouseEventHandler(this.textBox8_MouseMove);
            // 
            // textBox7
            // 
            this.textBox7.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.textBox7.Location = new Point(266, 12);
            this.textBox7.Name = "textBox7";
            this.textBox7.PasswordChar = '*';
            this.textBox7.Size = new Size(47, 26);
            this.textBox7.TabIndex = 12;
            this.textBox7.TextAlign = HorizontalAlignment.Center;
            // 
            // button6
            // 
            this.button6.Location = new Point(407, 139);
            this.button6.Name = "button6";
            this.button6.Size = new Size(38, 23);
            this.button6.TabIndex = 13;
            this.button6.Text = "X";
            this.button6.UseVisualStyleBackColor = true;
            this.button6.Click += new EventHandler(this.button6_Click);
            // 
            // toolTip1
            // 
            this.toolTip1.IsBalloon = true;
            // 
            // FormSenha
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(457, 174);
            this.ControlBox = false;
            this.Controls.Add(this.button6);
            this.Controls.Add(this.textBox7);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.textBox10);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.button5);
            this.Controls.Add(this.textBox5);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.button3);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button4);
            this.Controls.Add(this.textBox8);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormSenha";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Senha";
            this.Load += new EventHandler(this.FormSenha_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
