/*
 * Keeps an ordered, editable list of result writer configurations, using the list box items
 * themselves as the store that Configurations reads back in display order. SetConfigurations must
 * run first, because it fills the list and supplies the other scope's list that
 * copyFromButton_Click reads. Every handler that changes the list or its selection then calls
 * EnableControls, which syncs the edit, delete and move buttons and the DLL path and resource
 * string labels with the selection. Edits swap in the edit form's Result object rather than
 * changing the item in place. Duplicate names are allowed while editing and are only caught by
 * ValidateData.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Fenmenia.PXI.Maestro.UI
{
    public partial class ResultWriterConfigurationControl : UserControl
    {
        /// <summary>
        /// The configurations of the opposite scope, offered by copyFromButton_Click; null until
        /// SetConfigurations is called.
        /// </summary>
        private List<ResultWriterConfiguration> otherValues;
        /// <summary>
        /// Chooses the "User" or "System" wording of the copy-from button, tooltip and message, and
        /// is passed negated to CopyFromConfigForm.
        /// </summary>
        private bool isSystemConfig;

        public ResultWriterConfigurationControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Replaces the whole list with the items of value; if value is empty nothing is selected,
        /// so EnableControls disables edit, delete and both move buttons.
        /// </summary>
        public void SetConfigurations(bool isSystemConfig, List<ResultWriterConfiguration> value, List<ResultWriterConfiguration> otherValues)
        {
            this.isSystemConfig = isSystemConfig;
            this.otherValues = otherValues;
            copyFromButton.Text = string.Format("Copy {0} Configuration", this.isSystemConfig ? "User" : "System");
            toolTip1.SetToolTip(copyFromButton, string.Format("Copies a Result Writer configuration from the {0}.", this.isSystemConfig ? "User Preferences" : "System Configuration"));

            this.resultWriterConfigurationsListBox.Items.Clear();
            this.resultWriterConfigurationsListBox.Items.AddRange(value.ToArray());

            if (this.resultWriterConfigurationsListBox.Items.Count > 0)
                this.resultWriterConfigurationsListBox.SelectedIndex = 0;
            
            EnableControls();
        }

        /// <summary>
        /// Builds a new list on each read, so changes to the returned list do not reach the list
        /// box.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public List<ResultWriterConfiguration> Configurations
        {
            get
            {
                List<ResultWriterConfiguration> configs = new List<ResultWriterConfiguration>();
                foreach (ResultWriterConfiguration config in this.resultWriterConfigurationsListBox.Items)
                {
                    configs.Add(config);
                }
                return configs;
            }
        }

        /// <summary>
        /// For example, with 3 items and index 2 selected, Move Up is enabled and Move Down is not;
        /// with no selection (index -1) both are disabled. The copy button is not managed here; its
        /// handler does nothing without a selection.
        /// </summary>
        private void EnableControls() 
        {
            ResultWriterConfiguration config = this.resultWriterConfigurationsListBox.SelectedItem as ResultWriterConfiguration;
            bool areConfigsSelected = (config != null);

            editButton.Enabled = areConfigsSelected;
            deleteButton.Enabled = areConfigsSelected;
            selectedDllPathLabel.Visible = areConfigsSelected;
            selectedResourceStringLabel.Visible = areConfigsSelected;
            if (config != null)
            {
                selectedDllPathLabel.Text = config.DllPath.ToString();
                selectedResourceStringLabel.Text = config.ResourceString.ToString();
            }

            int index = this.resultWriterConfigurationsListBox.SelectedIndex;
            this.moveUpButton.Enabled = (index > 0);
            this.moveDownButton.Enabled = (index >= 0) && (index < this.resultWriterConfigurationsListBox.Items.Count - 1);
        }

        private void newButton_Click(object sender, EventArgs e)
        {
            // A null argument asks the edit form for a fresh configuration.
            ResultWriterConfigurationEditForm configForm = new ResultWriterConfigurationEditForm(null);
            if (configForm.ShowDialog() == DialogResult.OK)
            {
                ResultWriterConfiguration newConfig = configForm.Result;
                this.resultWriterConfigurationsListBox.Items.Add(newConfig);
                this.resultWriterConfigurationsListBox.SelectedItem = newConfig;
            }
            
            EnableControls();
        }

        private void editButton_Click(object sender, EventArgs e)
        {
            ResultWriterConfiguration config = this.resultWriterConfigurationsListBox.SelectedItem as ResultWriterConfiguration;
            if (config != null)
            {
                ResultWriterConfigurationEditForm configForm = new ResultWriterConfigurationEditForm(config);
                if (configForm.ShowDialog() == DialogResult.OK)
                {
                    ResultWriterConfiguration editedConfig = configForm.Result;
                    // The index is read before Remove, so that the edited object is inserted at
                    // the old position and the order is kept.
                    int pos = this.resultWriterConfigurationsListBox.SelectedIndex;
                    this.resultWriterConfigurationsListBox.Items.Remove(config);
                    this.resultWriterConfigurationsListBox.Items.Insert(pos, editedConfig);
                    this.resultWriterConfigurationsListBox.SelectedItem = editedConfig;
                }
            }
            
            EnableControls();
        }

        private void deleteButton_Click(object sender, EventArgs e)
        {
            ResultWriterConfiguration config = this.resultWriterConfigurationsListBox.SelectedItem as ResultWriterConfiguration;
            if (config != null)
            {
                int index = this.resultWriterConfigurationsListBox.SelectedIndex;
                this.resultWriterConfigurationsListBox.Items.Remove(config);

                // Keeps the selection at the same position so the next item becomes selected; if
                // the last item was removed it steps back one. With 3 items and index 2 deleted,
                // index becomes 1; deleting the only item gives -1, which leaves nothing selected.
                if (index >= this.resultWriterConfigurationsListBox.Items.Count)
                {
                    index--;
                }

                this.resultWriterConfigurationsListBox.SelectedIndex = index;
            }
            
            EnableControls();
        }

        private void resultWriterConfigurationsListBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            EnableControls();
        }

        private void resultWriterConfigurationsListBox_DoubleClick(object sender, EventArgs e)
        {
            // With no selection this only refreshes the controls, since editButton_Click checks
            // for null.
            editButton_Click(sender, e);
        }

        private void copyButton_Click(object sender, EventArgs e)
        {
            ResultWriterConfiguration config = this.resultWriterConfigurationsListBox.SelectedItem as ResultWriterConfiguration; 
            if (config != null)
            {
                // Offers a "<name> - Copy N" name not yet used in this list as the copy's name.
                string uniqueName = GetNewConfigurationName(config.Name);

                ResultWriterConfigurationEditForm configForm = new ResultWriterConfigurationEditForm(config, uniqueName);
                if (configForm.ShowDialog() == DialogResult.OK)
                {
                    ResultWriterConfiguration newConfig = configForm.Result;
                    this.resultWriterConfigurationsListBox.Items.Add(newConfig);
                    this.resultWriterConfigurationsListBox.SelectedItem = newConfig;
                }
            }
            
            EnableControls();
        }

        private void copyFromButton_Click(object sender, EventArgs e)
        {
            // Relies on SetConfigurations having set otherValues.
            if (otherValues.Count == 0)
            {
                MessageBox.Show(string.Format("No {0} configurations exist", this.isSystemConfig ? "User" : "System"));
                return;
            }
            else
            {
                CopyFromConfigForm copyForm = new CopyFromConfigForm(!isSystemConfig, "Result Writer Configuration", this.otherValues);
                if (copyForm.ShowDialog() == DialogResult.OK)
                {
                    ResultWriterConfiguration selectedConfig = (ResultWriterConfiguration)copyForm.SelectedConfiguration;

                    string name;
                    if (copyForm.UseNewConfigurationName)
                    {
                        name = copyForm.NewConfigurationName;
                    }
                    else
                    {
                        name = selectedConfig.Name;
                    }

                    // A new object is built from the chosen item's values rather than adding the
                    // item from otherValues itself; its name is not checked here, so a clash only
                    // shows up in ValidateData.
                    ResultWriterConfiguration newConfig = new ResultWriterConfiguration(name, selectedConfig.DllPath, selectedConfig.ResourceString);
                    this.resultWriterConfigurationsListBox.Items.Add(newConfig);
                    this.resultWriterConfigurationsListBox.SelectedItem = newConfig;
                }
            }
            
            EnableControls();
        }

        /// <summary>
        /// Stops at the first configuration whose name is used by another item and reports that
        /// name. Names are compared with ==, which is case-sensitive, so "Log" and "log" do not
        /// clash.
        /// </summary>
        public bool ValidateData(bool displayMessage) 
        {
            foreach (ResultWriterConfiguration config in Configurations)
            {
                if (FindDuplicateConfigName(config.Name, config))
                {
                    if (displayMessage)
                        MessageBox.Show(string.Format("Result Writer Configuration Name {0} is multiply defined", config.Name));
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Skips config by reference so an item is not counted as its own duplicate; passing null
        /// makes every item count.
        /// </summary>
        private bool FindDuplicateConfigName(string name, ResultWriterConfiguration config){
            foreach (ResultWriterConfiguration testConfig in this.Configurations)
            {
                if (config != testConfig && name == testConfig.Name)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Tries suffixes 2 to 99 in order: for "Log", with "Log - Copy 2" already present, it
        /// returns "Log - Copy 3". If all 98 names are taken it returns an empty string.
        /// </summary>
        private string GetNewConfigurationName(string copyName)
        {
            for (int i=2 ; i<100 ; i++)
            {
                string name = string.Format("{0} - Copy {1}", copyName, i);
                if (!FindDuplicateConfigName(name, null))
                    return name;
            }
            return "";
        }

        private void moveUpButton_Click(object sender, EventArgs e)
        {
            // Removal shifts the selection, so the item is reinserted one slot earlier and then
            // selected again by reference; index 2 ends at 1.
            int curIndex = this.resultWriterConfigurationsListBox.SelectedIndex;
            if (curIndex > 0)
            {
                object o = this.resultWriterConfigurationsListBox.SelectedItem;
                this.resultWriterConfigurationsListBox.Items.RemoveAt(curIndex);
                this.resultWriterConfigurationsListBox.Items.Insert(curIndex-1, o);
                this.resultWriterConfigurationsListBox.SelectedItem = o;
            
                EnableControls();
            }
        }

        private void moveDownButton_Click(object sender, EventArgs e)
        {
            // Same remove, reinsert and reselect steps as moving up, but one slot later; the last
            // item cannot move down.
            int curIndex = this.resultWriterConfigurationsListBox.SelectedIndex;
            if (curIndex >= 0 && curIndex < this.resultWriterConfigurationsListBox.Items.Count - 1)
            {
                object o = this.resultWriterConfigurationsListBox.SelectedItem;
                this.resultWriterConfigurationsListBox.Items.RemoveAt(curIndex);
                this.resultWriterConfigurationsListBox.Items.Insert(curIndex + 1, o);
                this.resultWriterConfigurationsListBox.SelectedItem = o;
            
                EnableControls();
            }
        }
    }
}
