using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Fenmenia.PXI.Maestro.UI
{
    /// <summary>
    /// One line of the execution status: the DUT label, e.g. "DUT #0:", followed by its status
    /// text in the status colour.
    /// </summary>
    public partial class DutExecutionStatusPanel : UserControl
    {
        public DutExecutionStatusPanel()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Text naming the DUT, e.g. "DUT #2:"
        /// </summary>
        [Category("Appearance")]
        public string DutIndexLabel
        {
            get { return dutIndexLabel.Text; }
            set { dutIndexLabel.Text = value; }
        }

        /// <summary>
        /// Status text, e.g. "Passed (3)"
        /// </summary>
        [Category("Appearance")]
        public string DutStatusLabel
        {
            get { return dutStatusLabel.Text; }
            set { dutStatusLabel.Text = value; }
        }

        /// <summary>
        /// Colour of the status text
        /// </summary>
        [Category("Appearance")]
        public Color DutStatusForeColor
        {
            get { return dutStatusLabel.ForeColor; }
            set { dutStatusLabel.ForeColor = value; }
        }
    }
}
