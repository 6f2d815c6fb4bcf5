using System.Windows.Forms;

namespace IxneVan
{
    // PLACEHOLDER: replaced by its issue
    public class FormCertificado : Form
    {

    }
}
