using System.Windows.Forms;

namespace Fenmenia.PXI.Maestro.UI
{
    /// <summary>
    /// Asks how often to run the test plan in a loop, the delay between runs and whether to clear
    /// all results first. The values are kept for the next time the form is shown.
    /// </summary>
    internal partial class ExecutionLoopCount : Form
    {
        /// <summary>
        /// Construct the form
        /// </summary>
        public ExecutionLoopCount()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Number of times to run the test plan (at least 1)
        /// </summary>
        public int LoopCount
        {
            get { return (int)loopCountNumericUpDown.Value; }
        }

        /// <summary>
        /// Delay between runs, in seconds
        /// </summary>
        public double Delay
        {
            get { return (double)delayNumericUpDown.Value; }
        }

        /// <summary>
        /// Whether all results are cleared before the loop starts
        /// </summary>
        public bool ClearAllResults
        {
            get { return clearAllResultsCheckBox.Checked; }
        }
    }
}
