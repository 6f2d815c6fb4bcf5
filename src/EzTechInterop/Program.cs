using System;
using System.Windows.Forms;
using IxneVan;

namespace EzTechInterop
{
    static class Program
    {
        /// <summary>
        /// O ponto de entrada principal para o aplicativo.
        /// </summary>
        [STAThread]
        static void Main()
        {
            // Both calls must come before Form1 is created; the second throws otherwise.
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new Form1());
        }
    }
}
