using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace IxneVan.Tests
{
    /// <summary>
    /// Fecha, a partir de um timer do WinForms, as caixas de mensagem e os diálogos que um job abre,
    /// e guarda os textos das mensagens. aoAbrir recebe cada diálogo que não é caixa de mensagem;
    /// se devolver true, o diálogo fica aberto para o próprio teste.
    /// </summary>
    internal sealed class Dialogos : IDisposable
    {
        public readonly List<string> Mensagens = new List<string>();
        public readonly List<Form> Abertos = new List<Form>();
        private readonly Timer timer = new Timer { Interval = 50 };
        private readonly HashSet<Form> vistos;
        private readonly Func<Form, bool> aoAbrir;

        public Dialogos(Func<Form, bool> aoAbrir = null)
        {
            this.aoAbrir = aoAbrir;
            vistos = new HashSet<Form>(Application.OpenForms.Cast<Form>());
            timer.Tick += (s, e) => Verifica();
            timer.Start();
        }

        private void Verifica()
        {
            foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
            {
                if (!form.Modal || !vistos.Add(form)) continue;
                FieldInfo texto = form.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
                if (texto != null)
                {
                    Mensagens.Add((string)texto.GetValue(form));
                    form.Close();
                    continue;
                }
                Abertos.Add(form);
                if (aoAbrir == null || !aoAbrir(form))
                    form.Close();
            }
        }

        public void Dispose()
        {
            timer.Stop();
            timer.Dispose();
        }
    }
}
