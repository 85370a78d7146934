using System;
using System.Drawing;
using System.Windows.Forms;

namespace Fenmenia.PXI.Maestro.UI
{
    /// <summary>
    /// Tool window of a trace display holding the trace selector. Closing it only hides it, so the
    /// trace display can show it again.
    /// </summary>
    public partial class TraceSelectForm : Form
    {
        /// <summary>
        /// Client height with the index row shown.
        /// </summary>
        private int fullClientHeight;

        /// <summary>
        /// Construct the form
        /// </summary>
        /// <param name="owner">The trace display the selector drives</param>
        public TraceSelectForm(TraceDisplayForm owner)
        {
            InitializeComponent();

            fullClientHeight = ClientSize.Height;
            traceSelectControl1.TraceDisplayForm = owner;
            Owner = owner;
        }

        internal void SetNewTrace(ITraceDisplayData trace)
        {
            traceSelectControl1.SetNewTrace(trace);
        }

        /// <summary>
        /// Shows or hides the index row and fits the window height to it.
        /// </summary>
        public void SetIndexSelectorVisible(bool visible, bool init)
        {
            traceSelectControl1.SetIndexVisible(visible, init);
            UpdateHeight();
        }

        /// <summary>
        /// The selector's height adjustment is only known while the window is shown.
        /// </summary>
        private void UpdateHeight()
        {
            if (Visible)
            {
                ClientSize = new Size(ClientSize.Width, fullClientHeight + traceSelectControl1.HeightAdjustment);
            }
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            UpdateHeight();
            base.OnVisibleChanged(e);
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                Hide();
            }
            base.OnFormClosing(e);
        }
    }
}
