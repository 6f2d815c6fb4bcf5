/*
 * Shows a small window that reads rows of public.stts from PostgreSQL and flags each row whose
 * JSON column todettotais has vvloffiscal above 32. The user can then reset the emergencial field
 * of the flagged pumps. The constructor builds the controls, creates the shared connection in
 * DAO.ConexaoBranolixSql and loads the rows, so the button state is set before the form is shown.
 * PegarBombas fills the nrbomba list that Desbloquear later walks; both first test the connection
 * and silently do nothing when it is not active.
 */
using Npgsql;
using NpgsqlTypes;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Text.Json;
using System.Windows.Forms;

namespace IxneVan
{
    public class ConcentradorAdaptive : Form
    {
        private Button button1;
        private TextBox textBox1;
        /// <summary>
        /// Pump numbers flagged by PegarBombas; Desbloquear issues one update for each.
        /// </summary>
        private List<string> nrbomba = new List<string>();
        private System.ComponentModel.IContainer components = null;

        public ConcentradorAdaptive()
        {
            InitializeComponent();
            CriarConexoes();
            PegarBombas();


        }

        private void button1_Click(object sender, EventArgs e)
        {
            this.Desbloquear();
        }

        private void Desbloquear()
        {
            bool conectado = DAO.ConexaoBranolixSql.Ativa_Testar_Conexao();

            if (conectado)
            {
                try
                {
                    foreach (string bb in nrbomba)
                    {
                        // One UPDATE per pump number. An exception stops the loop, leaving earlier
                        // rows updated and the button still enabled.
                        string sql = "UPDATE public.stts SET emergencial = 0 where nrbomba = @nrbomba;";

                        using (var cmd = new NpgsqlCommand(sql, DAO.ConexaoBranolixSql.Conexao))
                        {
                            // NpgsqlDbType.Unknown sends the value as text and lets the server
                            // infer the column type.
                            cmd.Parameters.AddWithValue("nrbomba", NpgsqlDbType.Unknown, bb);
                            cmd.ExecuteNonQuery();
                        }
                    }
                    button1.Enabled = false;
                    button1.Text = "NENHUMA BOMBA BLOQUEADA";
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Desbloqueio pelo TESTE CONCENTRADOR: " + ex.Message);

                }
            }
        }

        private void CriarConexoes()
        {
            DAO.ConexaoBranolixSql.CriarConexao();
        }

        private void PegarBombas()
        {
            // Replaces the list on each call, dropping pumps collected earlier.
            nrbomba = new List<string>();
            bool conectado = DAO.ConexaoBranolixSql.Ativa_Testar_Conexao();
            if (conectado)
            {
                string sql = "SELECT todettotais,nrbomba,codigofilial FROM public.stts ;";

                using (var cmd = new NpgsqlCommand(sql, DAO.ConexaoBranolixSql.Conexao))
                {
                    NpgsqlDataReader dr = cmd.ExecuteReader();

                    if (dr.HasRows)
                    {
                        while (dr.Read())
                        {
                            string todettotais = dr["todettotais"].ToString();
                            // This local shadows the field of the same name, which is reached
                            // through this.nrbomba.
                            string nrbomba = dr["nrbomba"].ToString();
                            string nomeFilial = dr["codigofilial"].ToString();

                            try
                            {
                                // GetProperty throws when a key is missing, and GetDouble throws
                                // when the value is not a number. The catch reports the error and
                                // the loop moves on to the next row.
                                using (JsonDocument doc = JsonDocument.Parse(todettotais))
                                {
                                    JsonElement root = doc.RootElement;
                                    double vvloffiscal = root.GetProperty("vvloffiscal").GetDouble();
                                    double vmen = root.GetProperty("vmen").GetDouble();
                                    double vmenpreset = root.GetProperty("vmenpreset").GetDouble();


                                    // Each matching row overwrites textBox1, so only the last
                                    // flagged pump is described, while every flagged pump is added
                                    // to the list.
                                    if (vvloffiscal > 32)
                                    {
                                        textBox1.Text = string.Format("Bloqueio detectado pelo: TESTE CONCENCENTRADOR, Nome da Filial: {0}, Volume máx = {1}, Abastecendo = {2} ,Preset = {3}", nomeFilial, vvloffiscal, vmen, vmenpreset);
                                        this.nrbomba.Add(nrbomba);
                                        button1.Enabled = true;
                                        button1.Text = "DESBLOQUEAR CONCENTRADOR BLOQUEADO PELO TESTE";
                                    }
                                }

                                // Runs after each parsed row, so this text is set only while no
                                // pump has been flagged yet; the button stays disabled as
                                // InitializeComponent left it.
                                if (this.nrbomba.Count == 0) { button1.Text = "NENHUMA BOMBA BLOQUEADA"; };


                            }
                            catch (Exception ex)
                            {

                                MessageBox.Show("Erro on parse Toletot de bomba:" + ex.Message);
                            }
                        }


                    }
                    dr.Close();
                }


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
            button1 = new Button();
            textBox1 = new TextBox();
            SuspendLayout();
            // 
            // button1
            // 
            button1.Enabled = false;
            button1.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            button1.Location = new Point(182, 129);
            button1.Name = "button1";
            button1.Size = new Size(262, 51);
            button1.TabIndex = 0;
            button1.Text = "DESBLOQUEAR CONCENTRADOR BLOQUEADO PELO TESTE";
            button1.UseVisualStyleBackColor = true;
            button1.Click += button1_Click;
            // 
            // textBox1
            // 
            textBox1.Enabled = false;
            textBox1.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            textBox1.Location = new Point(61, 23);
            textBox1.Multiline = true;
            textBox1.Name = "textBox1";
            textBox1.Size = new Size(546, 76);
            textBox1.TabIndex = 1;
            // 
            // ConcentradorAdaptive
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(649, 235);
            Controls.Add(textBox1);
            Controls.Add(button1);
            Name = "ConcentradorAdaptive";
            Text = "ConcentradorAdaptive";
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
