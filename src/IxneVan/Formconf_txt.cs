using System.Windows.Forms;

namespace IxneVan
{
    // PLACEHOLDER: replaced by its issue
    public class Formconf_txt : Form
    {

    }
}
