using System.Windows.Forms;

namespace IxneVan
{
    // PLACEHOLDER: replaced by its issue
    public class FormAlterarPrecoSist : Form
    {
        public static void gravarLog(string texto) { }
    }
}
