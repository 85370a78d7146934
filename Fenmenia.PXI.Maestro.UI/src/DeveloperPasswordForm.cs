using System;
using System.Windows.Forms;

namespace Fenmenia.PXI.Maestro.UI
{
    /// <summary>
    /// Asks for the developer password. The caller encodes the entered text and compares it with
    /// the stored password, showing this form again until it matches or the user cancels.
    /// </summary>
    public partial class DeveloperPasswordForm : Form
    {
        /// <summary>
        /// Construct the form
        /// </summary>
        /// <param name="settingChange">True when the password guards a change of the security settings</param>
        public DeveloperPasswordForm(bool settingChange)
        {
            InitializeComponent();

            if (settingChange)
            {
                promptLabel.Text = "Enter the current developer password to change the security settings:";
            }
        }

        /// <summary>
        /// The password entered, as plain text
        /// </summary>
        public string Password
        {
            get { return passwordTextBox.Text; }
        }

        private void DeveloperPasswordForm_VisibleChanged(object sender, EventArgs e)
        {
            // The form is shown again after a wrong entry, which starts from an empty box.
            if (Visible)
            {
                passwordTextBox.Text = "";
                passwordTextBox.Focus();
            }
        }
    }
}
