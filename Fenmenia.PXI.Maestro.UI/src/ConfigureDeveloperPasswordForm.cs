using System;
using System.Windows.Forms;

namespace Fenmenia.PXI.Maestro.UI
{
    /// <summary>
    /// Sets a new developer password, or none. The caller encodes the result and stores it.
    /// </summary>
    public partial class ConfigureDeveloperPasswordForm : Form
    {
        /// <summary>
        /// Construct the form
        /// </summary>
        /// <param name="currentEncodedPassword">The stored (encoded) password, or null when there is none</param>
        public ConfigureDeveloperPasswordForm(string currentEncodedPassword)
        {
            InitializeComponent();

            noPasswordCheckBox.Checked = (currentEncodedPassword == null);
            EnableControls();
        }

        /// <summary>
        /// The new password as plain text, or null for no password
        /// </summary>
        public string Password
        {
            get
            {
                if (noPasswordCheckBox.Checked)
                {
                    return null;
                }
                return passwordTextBox.Text;
            }
        }

        /// <summary>
        /// OK needs either "No developer password" or a non-empty password typed the same twice.
        /// </summary>
        private void EnableControls()
        {
            bool usePassword = !noPasswordCheckBox.Checked;
            passwordLabel.Enabled = passwordTextBox.Enabled = usePassword;
            confirmLabel.Enabled = confirmTextBox.Enabled = usePassword;
            okButton.Enabled = !usePassword || ((passwordTextBox.Text.Length > 0) && (passwordTextBox.Text == confirmTextBox.Text));
        }

        private void noPasswordCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            EnableControls();
        }

        private void passwordTextBox_TextChanged(object sender, EventArgs e)
        {
            EnableControls();
        }
    }
}
