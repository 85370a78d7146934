using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Fenmenia.PXI.Maestro.UI
{
    /// <summary>
    /// User control to set the test control settings (the DLL called at the start and end of
    /// each DUT during execution).
    /// </summary>
    public partial class TestControlSettingsControl : UserControl
    {
        /// <summary>
        /// Construct the control.
        /// </summary>
        public TestControlSettingsControl()
        {
            InitializeComponent();
            EnableControls();
        }

        /// <summary>
        /// Configure the control to reflect the specified settings.
        /// </summary>
        public void Configure(TestControlSettings settings)
        {
            useTestControlCheckBox.Checked = settings.UseTestControl;
            testControlDllTextBox.Text = settings.TestControlDllName;
            testControlResourceStringTextBox.Text = settings.TestControlResourceString;
            forceAbortOnErrorCheckBox.Checked = settings.ForceAbortOnError;
            EnableControls();
        }

        /// <summary>
        /// Gets settings from the control.
        /// </summary>
        [Browsable(false)]
        public TestControlSettings Configuration
        {
            get
            {
                // Empty texts are kept; they are saved as empty attributes, which load back as
                // null.
                return new TestControlSettings(useTestControlCheckBox.Checked, testControlDllTextBox.Text,
                    testControlResourceStringTextBox.Text, forceAbortOnErrorCheckBox.Checked);
            }
        }

        /// <summary>
        /// Validate the data on the control and optionally displays a message box if the data
        /// is not valid.
        /// </summary>
        /// <param name="displayMessage">true to display an appropriate message if appropriate.</param>
        /// <returns>true if the data is valid, false otherwise.</returns>
        public bool ValidateData(bool displayMessage)
        {
            // A DLL name made only of whitespace counts as empty.
            if (useTestControlCheckBox.Checked && (testControlDllTextBox.Text.Trim().Length == 0))
            {
                if (displayMessage)
                {
                    MessageBox.Show("Test Control DLL must be defined");
                }
                return false;
            }
            return true;
        }

        /// <summary>
        /// The DLL, resource string and abort option are enabled only while test control is used.
        /// Disabled controls keep their values.
        /// </summary>
        private void EnableControls()
        {
            bool enabled = useTestControlCheckBox.Checked;
            testControlDllLabel.Enabled = enabled;
            testControlDllTextBox.Enabled = enabled;
            dllBrowseButton.Enabled = enabled;
            testControlResourceStringLabel.Enabled = enabled;
            testControlResourceStringTextBox.Enabled = enabled;
            forceAbortOnErrorCheckBox.Enabled = enabled;
        }

        private void useTestControlCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            EnableControls();
        }

        private void dllBrowseButton_Click(object sender, EventArgs e)
        {
            OpenFileDialog fileDialog = new OpenFileDialog();
            fileDialog.DefaultExt = "dll";
            fileDialog.Filter = "DLL Files|*.dll|All Files|*.*";
            fileDialog.RestoreDirectory = true;
            fileDialog.Title = "Select Test Control DLL";
            if (fileDialog.ShowDialog(this) == DialogResult.OK)
            {
                testControlDllTextBox.Text = fileDialog.FileName;
            }
        }
    }
}
