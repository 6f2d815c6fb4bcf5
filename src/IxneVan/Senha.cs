using System.Windows.Forms;

namespace IxneVan
{
    // PLACEHOLDER: replaced by its issue
    public class Senha : Form
    {
        public static string tipo;
    }
}
