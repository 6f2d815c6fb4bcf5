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
    /// Fecha, a partir de um timer do WinForms, as caixas de mensagem e os diálogos que uma tela abre,
    /// e guarda os textos das mensagens. Só age no form do topo, depois da sua carga. aoAbrir recebe
    /// cada diálogo que não é caixa de mensagem, fora do Tick (o Mono não dispara de novo um Tick que
    /// ainda corre, e aoAbrir pode abrir outros diálogos); o diálogo é fechado depois, se ainda aberto.
    /// </summary>
    internal sealed class Dialogos : IDisposable
    {
        public readonly List<string> Mensagens = new List<string>();
        public readonly List<Form> Abertos = new List<Form>();
        private readonly Timer timer = new Timer { Interval = 50 };
        private readonly HashSet<Form> vistos;
        private readonly Action<Form> aoAbrir;

        public Dialogos(Action<Form> aoAbrir = null)
        {
            this.aoAbrir = aoAbrir;
            vistos = new HashSet<Form>(Application.OpenForms.Cast<Form>());
            timer.Tick += (s, e) => Verifica();
            timer.Start();
        }

        private void Verifica()
        {
            if (Application.OpenForms.Count == 0) return;
            Form form = Application.OpenForms[Application.OpenForms.Count - 1];
            if (!form.Modal || !vistos.Add(form)) return;
            FieldInfo texto = form.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
            if (texto != null)
            {
                Mensagens.Add((string)texto.GetValue(form));
                form.Close();
                return;
            }
            Abertos.Add(form);
            form.BeginInvoke(new Action(() =>
            {
                aoAbrir?.Invoke(form);
                if (form.Visible) form.Close();
            }));
        }

        public void Dispose()
        {
            timer.Stop();
            timer.Dispose();
        }
    }
}
