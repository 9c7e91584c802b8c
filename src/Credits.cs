/*
 * Credits dialog showing the application's product name and version above a fixed team line.
 */
using System.Windows.Forms;

namespace Eastern_Front_Launcher
{
    public partial class Credits : Form
    {
        public Credits()
        {
            InitializeComponent();
            lblProduct.Text = Application.ProductName + " v" + Application.ProductVersion;
        }
    }
}
