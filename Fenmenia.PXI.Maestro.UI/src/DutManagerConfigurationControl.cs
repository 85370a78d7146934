/*
 * Holds an ordered list of DUT Manager configurations in the list box, whose items are the
 * control's only copy of the working list. SetConfigurations loads that list plus the
 * configurations of the opposite scope (system versus user) and must run before Copy From is used.
 * The New, Edit, Copy, Copy From, Delete and Move handlers add, replace, remove or reorder list
 * box items, and each ends by calling EnableControls so buttons and detail labels match the
 * current selection. Configurations reads the items back in display order, and ValidateData
 * rejects a list where two configurations share a name.
 */
using System.Windows.Forms;
using System;
using System.Collections.Generic;

namespace Fenmenia.PXI.Maestro.UI
{
    public partial class DutManagerConfigurationControl : UserControl
    {
        /// <summary>
        /// Configurations of the opposite scope, offered as sources by Copy From; the reference
        /// passed to SetConfigurations is kept as is.
        /// </summary>
        private List<DutManagerConfiguration> otherValues;
        /// <summary>
        /// True when this control edits the system configuration, so text and the copy source refer
        /// to the user side, and the reverse when false.
        /// </summary>
        private bool isSystemConfig;

        public DutManagerConfigurationControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Set Configurations.
        /// </summary>
        public void SetConfigurations(bool isSystemConfig, List<DutManagerConfiguration> value, List<DutManagerConfiguration> otherValues)
        {
            this.isSystemConfig = isSystemConfig;
            this.otherValues = otherValues;
            // For example, a system control shows "Copy User Configuration" and a user control
            // shows "Copy System Configuration".
            copyFromButton.Text = string.Format("Copy {0} Configuration", isSystemConfig ? "User" : "System");
            toolTip1.SetToolTip(copyFromButton, string.Format("Copies a DUT Manager configuration from the {0}.", isSystemConfig ? "User Preferences" : "System Configuration"));
                
            dutManagerConfigurationsListBox.Items.Clear();
            // Later edits change only the list box items, not the passed list, so callers read
            // results back through Configurations.
            dutManagerConfigurationsListBox.Items.AddRange(value.ToArray());
            if (dutManagerConfigurationsListBox.Items.Count > 0)
            {
                // Selecting raises SelectedIndexChanged, which refreshes the details; the call
                // below still runs so an empty list disables the buttons.
                dutManagerConfigurationsListBox.SelectedIndex = 0;
            }

            EnableControls();
        }

        /// <summary>
        /// Gets the Configurations.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public List<DutManagerConfiguration> Configurations
        {
            // Builds a new list on every call, in display order, so changing the returned list
            // does not change the control.
            get
            {
                List<DutManagerConfiguration> items = new List<DutManagerConfiguration>();
                foreach (DutManagerConfiguration item in dutManagerConfigurationsListBox.Items)
                {
                    items.Add(item);
                }
                return items;
            }
        }

        /// <summary>
        /// Enables/disabled controls based upon the control state.
        /// </summary>
        private void EnableControls()
        {
            // Null when nothing is selected, which hides the detail labels and disables Edit, Copy
            // and Delete.
            DutManagerConfiguration config = dutManagerConfigurationsListBox.SelectedItem as DutManagerConfiguration;
            bool enabled = config != null;

            editButton.Enabled = enabled;
            copyButton.Enabled = enabled;
            deleteButton.Enabled = enabled;

            selectedDllPathLabel.Visible = enabled;
            selectedNvWriterPathLabel.Visible = enabled;
            selecteddutDetailsLabel.Visible = enabled;

            if (config != null)
            {
                selectedDllPathLabel.Text = config.DllPath;
                // Shows "path (resource)" when an NV writer path is set; a null path leaves the
                // label empty.
                if (config.NvWriterDllPath != null)
                {
                    selectedNvWriterPathLabel.Text = string.Format("{0} ({1})", config.NvWriterDllPath, config.NvWriterResourceString);
                }
                else
                {
                    selectedNvWriterPathLabel.Text = "";
                }

                string displayText = "";
                // Joins each DUT's text with "; ", so two DUTs give "first; second" and no DUTs
                // give an empty label.
                foreach (DutManagerConfiguration.DutConfiguration dutConfig in config.Duts)
                {
                    if (displayText.Length > 0)
                    {
                        displayText += "; ";
                    }
                    displayText += dutConfig.ToString();
                }
                selecteddutDetailsLabel.Text = displayText;
            }

            int index = dutManagerConfigurationsListBox.SelectedIndex;
            // With three items, index 2 enables Move Up but not Move Down (2 < 2 fails); index -1
            // disables both.
            moveUpButton.Enabled = (index > 0);
            moveDownButton.Enabled = (index >= 0 && index < dutManagerConfigurationsListBox.Items.Count - 1);
        }

        private void newButton_Click(object sender, EventArgs e)
        {
            // Passing null opens the dialog for a new configuration; Result is read only when the
            // dialog returns OK.
            DutManagerEditForm dlg = new DutManagerEditForm(null);
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                // add new config to list
                DutManagerConfiguration newConfig = dlg.Result;
                dutManagerConfigurationsListBox.Items.Add(newConfig);
                dutManagerConfigurationsListBox.SelectedItem = newConfig;
            }
            EnableControls();
        }

        private void editButton_Click(object sender, EventArgs e)
        {
            DutManagerConfiguration currentConfig = dutManagerConfigurationsListBox.SelectedItem as DutManagerConfiguration;
            if (currentConfig != null)
            {
                DutManagerEditForm dlg = new DutManagerEditForm(currentConfig);
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    // replace current config with new config
                    DutManagerConfiguration newConfig = dlg.Result;
                    // The index is read before Remove so the edited configuration goes back into
                    // the same position and the order is kept.
                    int selectedIndex = dutManagerConfigurationsListBox.SelectedIndex;
                    dutManagerConfigurationsListBox.Items.Remove(currentConfig);
                    dutManagerConfigurationsListBox.Items.Insert(selectedIndex, newConfig);
                    dutManagerConfigurationsListBox.SelectedItem = newConfig;
                }
            }

            EnableControls();
        }

        private void copyButton_Click(object sender, EventArgs e)
        {
            DutManagerConfiguration currentConfig = dutManagerConfigurationsListBox.SelectedItem as DutManagerConfiguration;
            if (currentConfig != null)
            {
                // Picks the first unused "<name> - Copy N" as the suggested name; it is empty when
                // every N from 2 to 99 is taken.
                string newConfigName = GetNewConfigurationName(currentConfig.Name);
                DutManagerEditForm dlg = new DutManagerEditForm(currentConfig, newConfigName);
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    // add new config to list
                    DutManagerConfiguration newConfig = dlg.Result;
                    dutManagerConfigurationsListBox.Items.Add(newConfig);
                    dutManagerConfigurationsListBox.SelectedItem = newConfig;
                }
            }

            EnableControls();
        }

        private void deleteButton_Click(object sender, EventArgs e)
        {
            DutManagerConfiguration currentConfig = dutManagerConfigurationsListBox.SelectedItem as DutManagerConfiguration;
            if (currentConfig != null)
            {
                // The index is saved so the item that moves into the deleted slot becomes
                // selected.
                int index = dutManagerConfigurationsListBox.SelectedIndex;
                dutManagerConfigurationsListBox.Items.Remove(currentConfig);
                // Deleting the last item steps back one: with three items, deleting index 2
                // selects index 1; deleting the only item gives -1, which clears the selection.
                if (index >= dutManagerConfigurationsListBox.Items.Count)
                {
                    index--;
                }
                dutManagerConfigurationsListBox.SelectedIndex = index;
            }

            EnableControls();
        }

        private void dutManagerConfigurationsListBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            EnableControls();
        }

        private void dutManagerConfigurationsListBox_DoubleClick(object sender, EventArgs e)
        {
            // Double-click reuses the Edit handler, which does nothing when no item is selected.
            editButton_Click(sender, e);
        }

        private void copyFromButton_Click(object sender, EventArgs e)
        {
            // Relies on otherValues having been set by SetConfigurations.
            if (otherValues.Count == 0)
            {
                MessageBox.Show(string.Format("No {0} configurations exist", (isSystemConfig ? "User" : "System")));
                return;
            }

            // The inverted flag describes the source side rather than this control's side.
            CopyFromConfigForm copyFromConfig = new CopyFromConfigForm(
                !isSystemConfig,
                "DUT Manager Configuration", 
                otherValues
                );

            if (copyFromConfig.ShowDialog() == DialogResult.OK)
            {
                DutManagerConfiguration selectedConfig = (DutManagerConfiguration)copyFromConfig.SelectedConfiguration;
                string configurationName;
                if (copyFromConfig.UseNewConfigurationName)
                {
                    configurationName = copyFromConfig.NewConfigurationName;
                }
                else
                {
                    configurationName = selectedConfig.Name;
                }

                // A new configuration object is built from the selected one's values, so the added
                // item is not the same instance as the one in the other scope's list.
                DutManagerConfiguration newConfig = new DutManagerConfiguration(
                    configurationName,
                    selectedConfig.DllPath,
                    selectedConfig.NvWriterDllPath,
                    selectedConfig.NvWriterResourceString,
                    selectedConfig.Duts
                    );

                dutManagerConfigurationsListBox.Items.Add(newConfig);
                dutManagerConfigurationsListBox.SelectedItem = newConfig;
            }

            EnableControls();
        }

        /// <summary>
        /// Validate form data.
        /// </summary>
        public bool ValidateData(bool displayMessage)
        {
            // Stops at the first name found more than once; each check rebuilds Configurations, so
            // the cost grows with the square of the list length.
            foreach (DutManagerConfiguration currConfig in Configurations)
            {
                if (FindDuplicateConfigName(currConfig.Name, currConfig))
                {
                    if (displayMessage)
                    {
                        MessageBox.Show(string.Format("DUT Manager Configuration Name {0} is multiply defined", currConfig.Name));
                    }
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Determines if the supplied name is multiply defined.
        /// </summary>
        private bool FindDuplicateConfigName(string name, DutManagerConfiguration config)
        {
            foreach (DutManagerConfiguration currConfig in Configurations)
            {
                // The reference comparison skips the configuration being checked; a null config
                // compares against every item, and the string comparison is case-sensitive, so "A"
                // and "a" do not clash.
                if (config != currConfig && name == currConfig.Name)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns a new name based on the copied name.
        /// </summary>
        private string GetNewConfigurationName(string copyName)
        {
            // find new name to use
            for (int i = 2; i < 100; i++)
            {
                // For example, copying "Bench" tries "Bench - Copy 2", then "Bench - Copy 3", and
                // so on up to "Copy 99".
                string newName = string.Format("{0} - Copy {1}", copyName, i);
                if (!FindDuplicateConfigName(newName, null))
                {
                    return newName;
                }
            }

            // Reached only when all 98 candidate names already exist.
            return "";
        }

        private void moveUpButton_Click(object sender, EventArgs e)
        {
            int selectedIndex = dutManagerConfigurationsListBox.SelectedIndex;
            if (selectedIndex > 0)
            {
                object o = dutManagerConfigurationsListBox.SelectedItem;
                // Removing drops the selection, so the same object is reinserted one slot earlier
                // and selected again.
                dutManagerConfigurationsListBox.Items.RemoveAt(selectedIndex);
                dutManagerConfigurationsListBox.Items.Insert(selectedIndex - 1, o);
                dutManagerConfigurationsListBox.SelectedItem = o;
                // Runs only when a move happened, refreshing the Move buttons for the new
                // position.
                EnableControls();
            }
        }

        private void moveDownButton_Click(object sender, EventArgs e)
        {
            int selectedIndex = dutManagerConfigurationsListBox.SelectedIndex;
            // Same bounds as in EnableControls: a selection exists and is not the last item.
            if (selectedIndex >= 0 && selectedIndex < dutManagerConfigurationsListBox.Items.Count - 1)
            {
                object o = dutManagerConfigurationsListBox.SelectedItem;
                // The item is reinserted one slot later; after RemoveAt, index selectedIndex + 1
                // is at most the new count, so Insert stays in range.
                dutManagerConfigurationsListBox.Items.RemoveAt(selectedIndex);
                dutManagerConfigurationsListBox.Items.Insert(selectedIndex + 1, o);
                dutManagerConfigurationsListBox.SelectedItem = o;
                EnableControls();
            }
        }
    }
}
