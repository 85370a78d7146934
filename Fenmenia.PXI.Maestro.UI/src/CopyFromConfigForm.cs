using System;
using System.Collections;
using System.Windows.Forms;

namespace Fenmenia.PXI.Maestro.UI
{
    /// <summary>
    /// Form for picking one configuration of the other scope (system configuration or user
    /// preferences) to copy, optionally under a new name. The caller builds the copy.
    /// </summary>
    public partial class CopyFromConfigForm : Form
    {
        /// <summary>
        /// Construct the form
        /// </summary>
        /// <param name="sourceIsSystem">True when the configurations come from the system configuration</param>
        /// <param name="configTypeName">Display name of the configuration type, for example "Hardware Configuration"</param>
        /// <param name="configurations">The configurations to choose from</param>
        public CopyFromConfigForm(bool sourceIsSystem, string configTypeName, IEnumerable configurations)
        {
            InitializeComponent();

            Text = string.Format("Copy {0} from {1}", configTypeName, sourceIsSystem ? "System Configuration" : "User Preferences");
            // The list holds the caller's objects, so SelectedConfiguration gives back one of them.
            foreach (object configuration in configurations)
            {
                configurationsListBox.Items.Add(configuration);
            }
            if (configurationsListBox.Items.Count > 0)
            {
                configurationsListBox.SelectedIndex = 0;
            }
            EnableControls();
        }

        /// <summary>
        /// The configuration chosen in the list
        /// </summary>
        public object SelectedConfiguration
        {
            get { return configurationsListBox.SelectedItem; }
        }

        /// <summary>
        /// True when the copy is to get NewConfigurationName instead of the original name
        /// </summary>
        public bool UseNewConfigurationName
        {
            get { return newNameCheckBox.Checked; }
        }

        /// <summary>
        /// The name entered for the copy
        /// </summary>
        public string NewConfigurationName
        {
            get { return newNameTextBox.Text; }
        }

        /// <summary>
        /// OK needs a selected configuration and, when a new name is asked for, a non-empty name.
        /// </summary>
        private void EnableControls()
        {
            newNameTextBox.Enabled = newNameCheckBox.Checked;
            okButton.Enabled = (configurationsListBox.SelectedItem != null) && (!newNameCheckBox.Checked || newNameTextBox.Text.Length > 0);
        }

        private void configurationsListBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            EnableControls();
        }

        private void newNameCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            EnableControls();
        }

        private void newNameTextBox_TextChanged(object sender, EventArgs e)
        {
            EnableControls();
        }
    }
}
