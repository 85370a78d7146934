using System;
using System.Windows.Forms;

namespace Fenmenia.PXI.Maestro.UI
{
    /// <summary>
    /// Asks for a list of template frequencies in MHz: a first frequency and a step, followed
    /// either by a count of frequencies or by a last frequency.
    /// </summary>
    public partial class AddLossFrequency : Form
    {
        #region Private member variables
        private double firstFrequency;
        private double frequencyStep;
        private int count;
        private double lastFrequency;
        #endregion

        #region Constructors and destructors
        /// <summary>
        /// Constructs a new Add Loss Frequency form.
        /// </summary>
        public AddLossFrequency()
        {
            InitializeComponent();
            EnableControls();
        }
        #endregion

        /// <summary>
        /// The first frequency in MHz.
        /// </summary>
        public double FirstFrequency
        {
            get { return firstFrequency; }
        }

        /// <summary>
        /// The step between frequencies in MHz.
        /// </summary>
        public double FrequencyStep
        {
            get { return frequencyStep; }
        }

        /// <summary>
        /// True when the list ends after Count frequencies, false when it ends at LastFrequency.
        /// </summary>
        public bool UsingCount
        {
            get { return countRadioButton.Checked; }
        }

        /// <summary>
        /// The number of frequencies.
        /// </summary>
        public int Count
        {
            get { return count; }
        }

        /// <summary>
        /// The last frequency in MHz.
        /// </summary>
        public double LastFrequency
        {
            get { return lastFrequency; }
        }

        /// <summary>
        /// Reads the values and enables OK only when they describe a list.
        /// </summary>
        private void EnableControls()
        {
            countTextBox.Enabled = countRadioButton.Checked;
            lastFrequencyTextBox.Enabled = lastFrequencyRadioButton.Checked;

            // The list is built by adding the step until the count is reached or the last
            // frequency is passed, so the step must be positive and the last frequency must not
            // lie below the first.
            bool enableOk = double.TryParse(firstFrequencyTextBox.Text, out firstFrequency)
                            && double.TryParse(frequencyStepTextBox.Text, out frequencyStep)
                            && (frequencyStep > 0);

            if (countRadioButton.Checked)
            {
                enableOk = enableOk && int.TryParse(countTextBox.Text, out count) && (count > 0);
            }
            else
            {
                enableOk = enableOk && double.TryParse(lastFrequencyTextBox.Text, out lastFrequency) && (lastFrequency >= firstFrequency);
            }

            okButton.Enabled = enableOk;
        }

        /// <summary>
        /// Invoked when any of the values is modified.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void valueTextBox_TextChanged(object sender, EventArgs e)
        {
            EnableControls();
        }

        /// <summary>
        /// Invoked when the user switches between a count and a last frequency.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void countRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            EnableControls();
        }
    }
}
