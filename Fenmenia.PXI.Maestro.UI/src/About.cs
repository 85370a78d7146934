using System.Windows.Forms;

namespace Fenmenia.PXI.Maestro.UI
{
    /// <summary>
    /// Help / About: product name, version and company of the program.
    /// </summary>
    internal partial class About : Form
    {
        /// <summary>
        /// Construct the form
        /// </summary>
        public About()
        {
            InitializeComponent();
            Text = "About " + Application.ProductName;
            productLabel.Text = Application.ProductName;
            versionLabel.Text = "Version " + Application.ProductVersion;
            companyLabel.Text = Application.CompanyName;
        }
    }
}
