/*
 * A WinForms user control for editing an ordered list of PsuControlConfiguration objects, which
 * are kept directly as the items of its list box. SetConfigurations must be called first: it loads
 * the list, records whether the system or the user side is being edited, and keeps the other
 * side's list for the copy-from action. The button handlers change the list box items and then
 * call EnableControls, so the button states and the detail labels follow the selection.
 * Configurations reads the items back in display order, and ValidateData checks that every name is
 * unique.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Fenmenia.PXI.Maestro.UI
{
    public class PsuControlConfigurationControl : UserControl
    {
        private System.ComponentModel.IContainer components;
        private ListBox psuControlConfigurationsListBox;
        private Button newButton;
        private Button editButton;
        private Button deleteButton;
        private Label dllPathlabel;
        private Label selectedDllPathLabel;
        private Label resourceStringLabel;
        private Label selectedResourceStringLabel;
        private GroupBox hardwareConfigurationsGroupBox;
        private Button copyFromButton;
        private Button copyButton;
        private ToolTip toolTip1;
        private Button moveDownButton;
        private Button moveUpButton;
        /// <summary>
        /// The other side's configurations, offered by the copy-from action; set only by
        /// SetConfigurations, which copyFromButton_Click relies on having been called.
        /// </summary>
        private List<PsuControlConfiguration> otherValues;
        /// <summary>
        /// True when the system list is being edited; it chooses the wording "User" or "System" and
        /// the side that copy-from reads from.
        /// </summary>
        private bool isSystemConfig;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.psuControlConfigurationsListBox = new System.Windows.Forms.ListBox();
            this.newButton = new System.Windows.Forms.Button();
            this.editButton = new System.Windows.Forms.Button();
            this.deleteButton = new System.Windows.Forms.Button();
            this.dllPathlabel = new System.Windows.Forms.Label();
            this.selectedDllPathLabel = new System.Windows.Forms.Label();
            this.resourceStringLabel = new System.Windows.Forms.Label();
            this.selectedResourceStringLabel = new System.Windows.Forms.Label();
            this.hardwareConfigurationsGroupBox = new System.Windows.Forms.GroupBox();
            this.moveDownButton = new System.Windows.Forms.Button();
            this.moveUpButton = new System.Windows.Forms.Button();
            this.copyButton = new System.Windows.Forms.Button();
            this.copyFromButton = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.hardwareConfigurationsGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // psuControlConfigurationsListBox
            // 
            this.psuControlConfigurationsListBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.psuControlConfigurationsListBox.FormattingEnabled = true;
            this.psuControlConfigurationsListBox.Location = new System.Drawing.Point(6, 19);
            this.psuControlConfigurationsListBox.Name = "psuControlConfigurationsListBox";
            this.psuControlConfigurationsListBox.Size = new System.Drawing.Size(161, 160);
            this.psuControlConfigurationsListBox.TabIndex = 0;
            this.toolTip1.SetToolTip(this.psuControlConfigurationsListBox, "A list of PSU Control configurations. The configuration in use can be selected f" +
                    "rom this list in the User Preferences->Execution tab.");
            this.psuControlConfigurationsListBox.SelectedIndexChanged += new System.EventHandler(this.psuControlConfigurationsListBox_SelectedIndexChanged);
            this.psuControlConfigurationsListBox.DoubleClick += new System.EventHandler(this.psuControlConfigurationsListBox_DoubleClick);
            // 
            // newButton
            // 
            this.newButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.newButton.Location = new System.Drawing.Point(173, 19);
            this.newButton.Name = "newButton";
            this.newButton.Size = new System.Drawing.Size(150, 23);
            this.newButton.TabIndex = 1;
            this.newButton.Text = "New...";
            this.toolTip1.SetToolTip(this.newButton, "Creates a new PSU Control configuration.");
            this.newButton.UseVisualStyleBackColor = true;
            this.newButton.Click += new System.EventHandler(this.newButton_Click);
            // 
            // editButton
            // 
            this.editButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.editButton.Location = new System.Drawing.Point(173, 49);
            this.editButton.Name = "editButton";
            this.editButton.Size = new System.Drawing.Size(150, 23);
            this.editButton.TabIndex = 2;
            this.editButton.Text = "Edit...";
            this.toolTip1.SetToolTip(this.editButton, "Edits the currently selected PSU Control configuration.");
            this.editButton.UseVisualStyleBackColor = true;
            this.editButton.Click += new System.EventHandler(this.editButton_Click);
            // 
            // deleteButton
            // 
            this.deleteButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.deleteButton.Location = new System.Drawing.Point(173, 136);
            this.deleteButton.Name = "deleteButton";
            this.deleteButton.Size = new System.Drawing.Size(150, 23);
            this.deleteButton.TabIndex = 3;
            this.deleteButton.Text = "Delete";
            this.toolTip1.SetToolTip(this.deleteButton, "Deletes the currently selected PSU Control configuration.");
            this.deleteButton.UseVisualStyleBackColor = true;
            this.deleteButton.Click += new System.EventHandler(this.deleteButton_Click);
            // 
            // dllPathlabel
            // 
            this.dllPathlabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.dllPathlabel.AutoSize = true;
            this.dllPathlabel.Location = new System.Drawing.Point(6, 194);
            this.dllPathlabel.Name = "dllPathlabel";
            this.dllPathlabel.Size = new System.Drawing.Size(91, 13);
            this.dllPathlabel.TabIndex = 4;
            this.dllPathlabel.Text = "PSU Control DLL:";
            // 
            // selectedDllPathLabel
            // 
            this.selectedDllPathLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.selectedDllPathLabel.AutoSize = true;
            this.selectedDllPathLabel.Location = new System.Drawing.Point(102, 194);
            this.selectedDllPathLabel.Name = "selectedDllPathLabel";
            this.selectedDllPathLabel.Size = new System.Drawing.Size(22, 13);
            this.selectedDllPathLabel.TabIndex = 5;
            this.selectedDllPathLabel.Text = ".....";
            this.selectedDllPathLabel.Visible = false;
            // 
            // resourceStringLabel
            // 
            this.resourceStringLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.resourceStringLabel.AutoSize = true;
            this.resourceStringLabel.Location = new System.Drawing.Point(6, 214);
            this.resourceStringLabel.Name = "resourceStringLabel";
            this.resourceStringLabel.Size = new System.Drawing.Size(86, 13);
            this.resourceStringLabel.TabIndex = 6;
            this.resourceStringLabel.Text = "Resource String:";
            // 
            // selectedResourceStringLabel
            // 
            this.selectedResourceStringLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.selectedResourceStringLabel.AutoSize = true;
            this.selectedResourceStringLabel.Location = new System.Drawing.Point(102, 214);
            this.selectedResourceStringLabel.Name = "selectedResourceStringLabel";
            this.selectedResourceStringLabel.Size = new System.Drawing.Size(22, 13);
            this.selectedResourceStringLabel.TabIndex = 7;
            this.selectedResourceStringLabel.Text = ".....";
            this.selectedResourceStringLabel.Visible = false;
            // 
            // hardwareConfigurationsGroupBox
            // 
            this.hardwareConfigurationsGroupBox.Controls.Add(this.moveDownButton);
            this.hardwareConfigurationsGroupBox.Controls.Add(this.moveUpButton);
            this.hardwareConfigurationsGroupBox.Controls.Add(this.copyButton);
            this.hardwareConfigurationsGroupBox.Controls.Add(this.copyFromButton);
            this.hardwareConfigurationsGroupBox.Controls.Add(this.selectedResourceStringLabel);
            this.hardwareConfigurationsGroupBox.Controls.Add(this.resourceStringLabel);
            this.hardwareConfigurationsGroupBox.Controls.Add(this.selectedDllPathLabel);
            this.hardwareConfigurationsGroupBox.Controls.Add(this.dllPathlabel);
            this.hardwareConfigurationsGroupBox.Controls.Add(this.deleteButton);
            this.hardwareConfigurationsGroupBox.Controls.Add(this.editButton);
            this.hardwareConfigurationsGroupBox.Controls.Add(this.newButton);
            this.hardwareConfigurationsGroupBox.Controls.Add(this.psuControlConfigurationsListBox);
            this.hardwareConfigurationsGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.hardwareConfigurationsGroupBox.Location = new System.Drawing.Point(0, 0);
            this.hardwareConfigurationsGroupBox.Name = "hardwareConfigurationsGroupBox";
            this.hardwareConfigurationsGroupBox.Size = new System.Drawing.Size(332, 238);
            this.hardwareConfigurationsGroupBox.TabIndex = 0;
            this.hardwareConfigurationsGroupBox.TabStop = false;
            this.hardwareConfigurationsGroupBox.Text = "PSU Control Configurations";
            // 
            // moveDownButton
            // 
            this.moveDownButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.moveDownButton.Location = new System.Drawing.Point(250, 165);
            this.moveDownButton.Name = "moveDownButton";
            this.moveDownButton.Size = new System.Drawing.Size(73, 23);
            this.moveDownButton.TabIndex = 13;
            this.moveDownButton.Text = "Move Down";
            this.toolTip1.SetToolTip(this.moveDownButton, "Moves the selected column further down the list (towards the end of the list).");
            this.moveDownButton.UseVisualStyleBackColor = true;
            this.moveDownButton.Click += new System.EventHandler(this.moveDownButton_Click);
            // 
            // moveUpButton
            // 
            this.moveUpButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.moveUpButton.Location = new System.Drawing.Point(173, 165);
            this.moveUpButton.Name = "moveUpButton";
            this.moveUpButton.Size = new System.Drawing.Size(73, 23);
            this.moveUpButton.TabIndex = 12;
            this.moveUpButton.Text = "Move Up";
            this.toolTip1.SetToolTip(this.moveUpButton, "Moves the selected column further up the list (towards the beginning of the list)" +
                    ".");
            this.moveUpButton.UseVisualStyleBackColor = true;
            this.moveUpButton.Click += new System.EventHandler(this.moveUpButton_Click);
            // 
            // copyButton
            // 
            this.copyButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.copyButton.Location = new System.Drawing.Point(173, 78);
            this.copyButton.Name = "copyButton";
            this.copyButton.Size = new System.Drawing.Size(150, 23);
            this.copyButton.TabIndex = 11;
            this.copyButton.Text = "Copy...";
            this.toolTip1.SetToolTip(this.copyButton, "Creates a copy of the currently selected PSU Control configuration.");
            this.copyButton.UseVisualStyleBackColor = true;
            this.copyButton.Click += new System.EventHandler(this.copyButton_Click);
            // 
            // copyFromButton
            // 
            this.copyFromButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.copyFromButton.Location = new System.Drawing.Point(173, 107);
            this.copyFromButton.Name = "copyFromButton";
            this.copyFromButton.Size = new System.Drawing.Size(150, 23);
            this.copyFromButton.TabIndex = 8;
            this.copyFromButton.Text = "Copy System Configuration";
            this.toolTip1.SetToolTip(this.copyFromButton, "Imports a PSU Control configuration.");
            this.copyFromButton.UseVisualStyleBackColor = true;
            this.copyFromButton.Click += new System.EventHandler(this.copyFromButton_Click);
            // 
            // toolTip1
            // 
            this.toolTip1.AutoPopDelay = 10000;
            this.toolTip1.InitialDelay = 200;
            this.toolTip1.ReshowDelay = 100;
            // 
            // PsuControlConfigurationControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.hardwareConfigurationsGroupBox);
            this.Name = "PsuControlConfigurationControl";
            this.Size = new System.Drawing.Size(332, 238);
            this.hardwareConfigurationsGroupBox.ResumeLayout(false);
            this.hardwareConfigurationsGroupBox.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        public PsuControlConfigurationControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Replaces every item with the contents of value. The list itself is not kept, so later
        /// edits show up only through Configurations. The first item is selected if there is one,
        /// which enables Edit and Delete at once; an empty list leaves no selection.
        /// </summary>
        public void SetConfigurations(bool isSystemConfig, List<PsuControlConfiguration> value, List<PsuControlConfiguration> otherValues)
        {
            this.isSystemConfig = isSystemConfig;
            this.otherValues = otherValues;
            // The button names the opposite side, e.g. "Copy User Configuration" when
            // isSystemConfig is true.
            copyFromButton.Text = string.Format("Copy {0} Configuration", isSystemConfig ? "User" : "System");
            toolTip1.SetToolTip(copyFromButton, string.Format("Copies a PSU Control configuration from the {0}.", isSystemConfig ? "User Preferences" : "System Configuration"));
            psuControlConfigurationsListBox.Items.Clear();
            psuControlConfigurationsListBox.Items.AddRange(value.ToArray());
            if (psuControlConfigurationsListBox.Items.Count > 0)
            {
                psuControlConfigurationsListBox.SelectedIndex = 0;
            }
            EnableControls();
        }

        /// <summary>
        /// Builds a new list on each read, in the order shown on screen; adding to or removing from
        /// the returned list does not change the control.
        /// </summary>
        [Browsable(false)]
        public List<PsuControlConfiguration> Configurations
        {
            get
            {
                List<PsuControlConfiguration> configurations = new List<PsuControlConfiguration>();

                foreach (PsuControlConfiguration config in psuControlConfigurationsListBox.Items)
                {
                    configurations.Add(config);
                }

                return configurations;
            }
        }

        /// <summary>
        /// Edit, Delete and the detail labels need a selection. Move Up needs index &gt; 0, and
        /// Move Down needs a selection that is not last. Example with 3 items: at index 2 Up is
        /// enabled and Down is not (2 &lt; 2 is false); with no selection the index is -1 and both
        /// are disabled.
        /// </summary>
        private void EnableControls()
        {
            PsuControlConfiguration selectedConfiguration = psuControlConfigurationsListBox.SelectedItem as PsuControlConfiguration;

            bool enableButtons = selectedConfiguration != null;

            editButton.Enabled = enableButtons;
            deleteButton.Enabled = enableButtons;
            selectedDllPathLabel.Visible = enableButtons;
            selectedResourceStringLabel.Visible = enableButtons;
            if (selectedConfiguration != null)
            {
                selectedDllPathLabel.Text = selectedConfiguration.DllPath.ToString();
                selectedResourceStringLabel.Text = selectedConfiguration.ResourceString.ToString();
            }
            int selectedIndex = psuControlConfigurationsListBox.SelectedIndex;
            moveUpButton.Enabled = (selectedIndex > 0);
            moveDownButton.Enabled = (selectedIndex >= 0) && (selectedIndex < psuControlConfigurationsListBox.Items.Count - 1); ;
        }

        private void newButton_Click(object sender, EventArgs e)
        {
            // The form is opened with null instead of an existing configuration. On OK its Result
            // is appended at the end and selected; on cancel the list is unchanged.
            PsuControlConfigurationEditForm editForm = new PsuControlConfigurationEditForm(null);
            if (editForm.ShowDialog() == DialogResult.OK)
            {
                PsuControlConfiguration editedConfiguration = editForm.Result;
                psuControlConfigurationsListBox.Items.Add(editedConfiguration);
                psuControlConfigurationsListBox.SelectedItem = editedConfiguration;
            }
            EnableControls();
        }

        /// <summary>
        /// The selected item is swapped for the form's Result rather than edited in place. The
        /// index is read before Remove so that the edited configuration goes back into the same
        /// position, and the list shows the new object's text.
        /// </summary>
        private void editButton_Click(object sender, EventArgs e)
        {
            PsuControlConfiguration selectedConfiguration = psuControlConfigurationsListBox.SelectedItem as PsuControlConfiguration;
            if (selectedConfiguration != null)
            {
                PsuControlConfigurationEditForm editForm = new PsuControlConfigurationEditForm(selectedConfiguration);
                if (editForm.ShowDialog() == DialogResult.OK)
                {
                    PsuControlConfiguration editedConfiguration = editForm.Result;
                    int index = psuControlConfigurationsListBox.SelectedIndex;
                    psuControlConfigurationsListBox.Items.Remove(selectedConfiguration);
                    psuControlConfigurationsListBox.Items.Insert(index, editedConfiguration);
                    psuControlConfigurationsListBox.SelectedItem = editedConfiguration;
                }
            }
            EnableControls();
        }

        /// <summary>
        /// After removal the item that moved into the gap is selected, or the one before it if the
        /// last item was deleted. Example: 3 items, delete index 2, count becomes 2, so index 1 is
        /// selected. Deleting the only item gives index -1, which clears the selection.
        /// </summary>
        private void deleteButton_Click(object sender, EventArgs e)
        {
            PsuControlConfiguration selectedConfiguration = psuControlConfigurationsListBox.SelectedItem as PsuControlConfiguration;
            if (selectedConfiguration != null)
            {
                int index = psuControlConfigurationsListBox.SelectedIndex;
                psuControlConfigurationsListBox.Items.Remove(selectedConfiguration);
                if (index >= psuControlConfigurationsListBox.Items.Count)
                    index--;
                psuControlConfigurationsListBox.SelectedIndex = index;
            }
            EnableControls();
        }

        private void psuControlConfigurationsListBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            EnableControls();
        }

        /// <summary>
        /// A double-click behaves exactly like the Edit button, including doing nothing when no
        /// item is selected.
        /// </summary>
        private void psuControlConfigurationsListBox_DoubleClick(object sender, EventArgs e)
        {
            editButton_Click(sender, e);
        }

        /// <summary>
        /// Opens the edit form on the selected configuration with a suggested unused name. On OK
        /// the Result is appended and selected, and the source item stays in the list.
        /// </summary>
        private void copyButton_Click(object sender, EventArgs e)
        {
            PsuControlConfiguration selectedConfiguration = psuControlConfigurationsListBox.SelectedItem as PsuControlConfiguration;
            if (selectedConfiguration != null)
            {
                string newConfigName = GetNewConfigurationName(selectedConfiguration.Name);
                PsuControlConfigurationEditForm editForm = new PsuControlConfigurationEditForm(selectedConfiguration, newConfigName);
                if (editForm.ShowDialog() == DialogResult.OK)
                {
                    PsuControlConfiguration copiedConfiguration = editForm.Result;
                    psuControlConfigurationsListBox.Items.Add(copiedConfiguration);
                    psuControlConfigurationsListBox.SelectedItem = copiedConfiguration;
                }
            }
            EnableControls();
        }
        /// <summary>
        /// If the other side has no configurations, this only shows a message. Otherwise the dialog
        /// picks one, and a new PsuControlConfiguration is built field by field, so the added item
        /// is a separate object from the one in otherValues. Keeping the original name can create a
        /// duplicate; ValidateData reports that later.
        /// </summary>
        private void copyFromButton_Click(object sender, EventArgs e)
        {
            if (otherValues.Count == 0)
            {
                MessageBox.Show(string.Format("No {0} configurations exist", isSystemConfig ? "User" : "System"));
                return;
            }
            CopyFromConfigForm copyDialog = new CopyFromConfigForm(!isSystemConfig, "PSU Control Configuration", otherValues);
            if (copyDialog.ShowDialog() == DialogResult.OK)
            {
                PsuControlConfiguration originalConfiguration = (PsuControlConfiguration)copyDialog.SelectedConfiguration;
                string newConfigurationName;
                if (copyDialog.UseNewConfigurationName)
                {
                    newConfigurationName = copyDialog.NewConfigurationName;
                }
                else
                {
                    newConfigurationName = originalConfiguration.Name;
                }
                PsuControlConfiguration newConfigruation = new PsuControlConfiguration(
                    newConfigurationName, 
                    originalConfiguration.DllPath, 
                    originalConfiguration.ResourceString, 
                    originalConfiguration.AutoPsuControl, 
                    originalConfiguration.PowerOnDelay,
                    originalConfiguration.CommsRetryCount,
                    originalConfiguration.CommsRetryDelay);

                psuControlConfigurationsListBox.Items.Add(newConfigruation);
                psuControlConfigurationsListBox.SelectedItem = newConfigruation;
            }
            EnableControls();
        }

        /// <summary>
        /// Each name is compared with every other item, and the method stops at the first clash
        /// with false. An empty list passes. The match uses string ==, so it is case-sensitive:
        /// "Bench" and "bench" are not duplicates.
        /// </summary>
        public bool ValidateData(bool displayMessage)
        {
            foreach (PsuControlConfiguration config in Configurations)
            {
                if (FindDuplicateConfigName(config.Name, config))
                {
                    if (displayMessage)
                    {
                        MessageBox.Show(string.Format("PSU Control Configuration Name {0} is multiply defined", config.Name));
                    }
                    return false;
                }
            }            
            return true;
        }

        /// <summary>
        /// True if any item other than config has this name. GetNewConfigurationName passes null
        /// here so that every item is checked.
        /// </summary>
        private bool FindDuplicateConfigName(string name, PsuControlConfiguration config)
        {
            foreach (PsuControlConfiguration conf in Configurations)
            {
                if ((config != conf) && (name == conf.Name))
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Tries "name - Copy 2" up to "name - Copy 99" and returns the first one not in use.
        /// Example: for "Bench", if "Bench - Copy 2" already exists, the result is "Bench - Copy
        /// 3".
        /// </summary>
        private string GetNewConfigurationName(string copyName)
        {
            for (int i = 2; i < 100; i++)
            {
                string newName = string.Format("{0} - Copy {1}", copyName, i);
                if (!FindDuplicateConfigName(newName, null))
                {
                    return newName;
                }
            }
            return "";
        }

        /// <summary>
        /// Removes the selected item and inserts it one place earlier, then reselects it by object
        /// so the selection follows it (e.g. index 2 becomes 1). Index 0 or no selection does
        /// nothing.
        /// </summary>
        private void moveUpButton_Click(object sender, EventArgs e)
        {
            int index = psuControlConfigurationsListBox.SelectedIndex;
            if (index > 0)
            {
                object config = psuControlConfigurationsListBox.SelectedItem;
                psuControlConfigurationsListBox.Items.RemoveAt(index);
                psuControlConfigurationsListBox.Items.Insert(index - 1, config);
                psuControlConfigurationsListBox.SelectedItem = config;
                EnableControls();
            }
        }

        /// <summary>
        /// Mirrors Move Up: the item is reinserted one place later. The last item, or no selection,
        /// does nothing.
        /// </summary>
        private void moveDownButton_Click(object sender, EventArgs e)
        {
            int index = psuControlConfigurationsListBox.SelectedIndex;
            if (index >= 0 && index < psuControlConfigurationsListBox.Items.Count - 1)
            {
                object config = psuControlConfigurationsListBox.SelectedItem;
                psuControlConfigurationsListBox.Items.RemoveAt(index);
                psuControlConfigurationsListBox.Items.Insert(index + 1, config);
                psuControlConfigurationsListBox.SelectedItem = config;
                EnableControls();
            }
        }
    }
}
