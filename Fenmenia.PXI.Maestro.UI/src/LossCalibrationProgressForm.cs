using System.Windows.Forms;

namespace Fenmenia.PXI.Maestro.UI
{
    /// <summary>
    /// A modeless window showing the latest progress message of a loss calibration run, a loss
    /// calibration update or a template creation. The run blocks the UI thread, so the callers set
    /// Message and call Refresh to show each message at once.
    /// </summary>
    public partial class LossCalibrationProgressForm : Form
    {
        #region Constructors and destructors
        /// <summary>
        /// Constructs a new Loss Calibration Progress form.
        /// </summary>
        public LossCalibrationProgressForm()
        {
            InitializeComponent();
        }
        #endregion

        /// <summary>
        /// The progress message shown in the window.
        /// </summary>
        public string Message
        {
            set { messageLabel.Text = value; }
        }

        /// <summary>
        /// Repaints the window and its message now. Form.Refresh paints the form itself only; the
        /// message label is painted here as well, because no paint messages are handled while the
        /// UI thread is busy with the run.
        /// </summary>
        public override void Refresh()
        {
            base.Refresh();
            messageLabel.Update();
        }
    }
}
