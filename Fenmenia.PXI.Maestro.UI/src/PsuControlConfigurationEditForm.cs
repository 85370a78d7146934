using System;
using System.Windows.Forms;

namespace Fenmenia.PXI.Maestro.UI
{
    /// <summary>
    /// Form for editing PSU control configuration details
    /// </summary>
    public partial class PsuControlConfigurationEditForm : Form
    {
        /// <summary>
        /// Construct the form
        /// </summary>
        /// <param name="config">Configuration to show, or null for a new one</param>
        public PsuControlConfigurationEditForm(PsuControlConfiguration config)
            : this(config, null)
        {
        }

        /// <summary>
        /// Construct the form for a copy of a configuration
        /// </summary>
        /// <param name="config">Configuration to show, or null for a new one</param>
        /// <param name="newName">Name to show instead of the configuration's own, or null</param>
        public PsuControlConfigurationEditForm(PsuControlConfiguration config, string newName)
        {
            // A new configuration starts from the designer values, which are the class defaults
            // (1000 ms, 3 retries, 1000 ms).
            InitializeComponent();

            if (config != null)
            {
                nameTextBox.Text = config.Name;
                dllPathTextBox.Text = config.DllPath;
                resourceStringTextBox.Text = config.ResourceString;
                autoPsuControlCheckBox.Checked = config.AutoPsuControl;
                // NumericUpDown.Value throws outside 0..1,000,000.
                powerOnDelayNumericUpDown.Value = config.PowerOnDelay;
                commsRetryCountNumericUpDown.Value = config.CommsRetryCount;
                commsRetryDelayNumericUpDown.Value = config.CommsRetryDelay;
            }
            if (newName != null)
            {
                nameTextBox.Text = newName;
            }
            EnableControls();
        }

        /// <summary>
        /// Get the edited PSU control configuration
        /// </summary>
        public PsuControlConfiguration Result
        {
            get
            {
                return new PsuControlConfiguration(nameTextBox.Text, dllPathTextBox.Text, resourceStringTextBox.Text, autoPsuControlCheckBox.Checked,
                    (int)powerOnDelayNumericUpDown.Value, (int)commsRetryCountNumericUpDown.Value, (int)commsRetryDelayNumericUpDown.Value);
            }
        }

        /// <summary>
        /// OK needs a name and a DLL.
        /// </summary>
        private void EnableControls()
        {
            okButton.Enabled = (nameTextBox.Text.Length > 0) && (dllPathTextBox.Text.Length > 0);
        }

        private void textBox_TextChanged(object sender, EventArgs e)
        {
            EnableControls();
        }

        private void dllBrowseButton_Click(object sender, EventArgs e)
        {
            OpenFileDialog fileDialog = new OpenFileDialog();
            fileDialog.DefaultExt = "dll";
            fileDialog.Filter = "DLL Files|*.dll|All Files|*.*";
            fileDialog.RestoreDirectory = true;
            fileDialog.Title = "Select PSU Control DLL";
            if (fileDialog.ShowDialog(this) == DialogResult.OK)
            {
                dllPathTextBox.Text = fileDialog.FileName;
            }
        }
    }
}
