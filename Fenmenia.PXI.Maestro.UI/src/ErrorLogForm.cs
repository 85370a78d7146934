using System;
using System.Windows.Forms;

namespace Fenmenia.PXI.Maestro.UI
{
    /// <summary>
    /// The Status Window: a modeless list of errors, warnings and information messages, owned by
    /// the main window. Closing it only hides it.
    /// </summary>
    public partial class ErrorLogForm : Form
    {
        private TestPlanGUI mainForm;

        /// <summary>
        /// Construct the form
        /// </summary>
        /// <param name="mainForm">Main window that owns the form and handles double-clicked entries</param>
        public ErrorLogForm(TestPlanGUI mainForm)
        {
            InitializeComponent();
            this.mainForm = mainForm;
            this.Owner = mainForm;
        }

        /// <summary>
        /// Adds an entry (its ToString is shown) and shows the window.
        /// </summary>
        public void AddError(object error)
        {
            AddError(error, false);
        }

        /// <summary>
        /// Adds an entry (its ToString is shown); the window is shown unless suppressAutoDisplay.
        /// </summary>
        public void AddError(object error, bool suppressAutoDisplay)
        {
            errorListBox.Items.Add(error);
            errorListBox.TopIndex = errorListBox.Items.Count - 1;
            if (!suppressAutoDisplay && !Visible)
            {
                Show();
            }
        }

        /// <summary>
        /// Removes all entries.
        /// </summary>
        public void Clear()
        {
            errorListBox.Items.Clear();
        }

        private void errorListBox_DoubleClick(object sender, EventArgs e)
        {
            ErrorLogControl.IErrorLogAction action = errorListBox.SelectedItem as ErrorLogControl.IErrorLogAction;
            if (action != null)
            {
                action.OnDoubleClick(mainForm);
            }
        }

        private void ErrorLogForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                Hide();
            }
        }
    }
}
