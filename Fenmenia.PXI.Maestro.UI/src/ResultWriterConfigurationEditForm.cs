using System;
using System.Windows.Forms;

namespace Fenmenia.PXI.Maestro.UI
{
    /// <summary>
    /// Form for editing result writer configuration details
    /// </summary>
    public partial class ResultWriterConfigurationEditForm : Form
    {
        /// <summary>
        /// Construct the form
        /// </summary>
        /// <param name="config">Configuration to show, or null for a new one</param>
        public ResultWriterConfigurationEditForm(ResultWriterConfiguration config)
            : this(config, null)
        {
        }

        /// <summary>
        /// Construct the form for a copy of a configuration
        /// </summary>
        /// <param name="config">Configuration to show, or null for a new one</param>
        /// <param name="newName">Name to show instead of the configuration's own, or null</param>
        public ResultWriterConfigurationEditForm(ResultWriterConfiguration config, string newName)
        {
            InitializeComponent();

            if (config != null)
            {
                nameTextBox.Text = config.Name;
                dllPathTextBox.Text = config.DllPath;
                resourceStringTextBox.Text = config.ResourceString;
            }
            if (newName != null)
            {
                nameTextBox.Text = newName;
            }
            EnableControls();
        }

        /// <summary>
        /// Get the edited result writer configuration
        /// </summary>
        public ResultWriterConfiguration Result
        {
            get
            {
                return new ResultWriterConfiguration(nameTextBox.Text, dllPathTextBox.Text, resourceStringTextBox.Text);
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
            fileDialog.Title = "Select Result Writer DLL";
            if (fileDialog.ShowDialog(this) == DialogResult.OK)
            {
                dllPathTextBox.Text = fileDialog.FileName;
            }
        }
    }
}
