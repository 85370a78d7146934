using System;
using System.Windows.Forms;

namespace Fenmenia.PXI.Maestro.UI
{
    /// <summary>
    /// Asks for one row of the frequency-dependent cable loss table: a frequency in Hz and one loss
    /// in dB per DUT port, the losses separated by commas.
    /// </summary>
    public partial class AddLossForm : Form
    {
        #region Private member variables
        private double frequency;
        private double[] loss = new double[0];
        #endregion

        #region Constructors and destructors
        /// <summary>
        /// Constructs a new Add Loss form.
        /// </summary>
        public AddLossForm()
        {
            InitializeComponent();
            EnableControls();
        }
        #endregion

        /// <summary>
        /// The frequency in Hz.
        /// </summary>
        public double Frequency
        {
            get { return frequency; }
        }

        /// <summary>
        /// The losses in dB, one per DUT port. NaN marks a port left empty.
        /// </summary>
        public double[] Loss
        {
            get { return loss; }
        }

        /// <summary>
        /// Reads the frequency and the losses and enables OK only when both are valid.
        /// </summary>
        private void EnableControls()
        {
            bool enableOk = double.TryParse(frequencyTextBox.Text, out frequency);

            // An empty entry is stored as NaN, as in an imported loss file, so "0.5,,0.7" leaves
            // the second port without a loss. At least one entry must hold a loss.
            string[] lossStrings = lossTextBox.Text.Split(new char[] { ',' });
            loss = new double[lossStrings.Length];
            int lossCount = 0;
            for (int i = 0; i < lossStrings.Length; i++)
            {
                if (lossStrings[i].Trim().Length == 0)
                {
                    loss[i] = double.NaN;
                }
                else if (double.TryParse(lossStrings[i], out loss[i]))
                {
                    lossCount++;
                }
                else
                {
                    enableOk = false;
                }
            }

            okButton.Enabled = enableOk && (lossCount > 0);
        }

        /// <summary>
        /// Invoked when the user modifies the frequency.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void frequencyTextBox_TextChanged(object sender, EventArgs e)
        {
            EnableControls();
        }

        /// <summary>
        /// Invoked when the user modifies the losses.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lossTextBox_TextChanged(object sender, EventArgs e)
        {
            EnableControls();
        }
    }
}
