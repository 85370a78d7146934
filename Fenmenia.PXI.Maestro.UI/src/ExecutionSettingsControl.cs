/*
 * Lets a user pick the hardware, DUT Manager, PSU Control and Result Writer configurations for an
 * execution, along with DUT selection, stop-on-fault and retry options, and turns those choices
 * into an ExecutionSettings through the Configuration property. Configure stores the system and
 * user configuration sources and calls RefreshContent. RefreshContent fills the four combo boxes,
 * system entries before user entries, and restores the saved selections by matching each item's
 * display text. The DUT choice is held in a ulong bit field, where bit n stands for DUT n.
 * UpdateDutSelectors grows or shrinks a row of check boxes to the selected DUT Manager's DUT
 * count, and GetDutSelectors reads the ticked boxes back into a mask. EnableControls keeps the
 * fault-count and retry inputs enabled only while their check boxes are ticked.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.ComponentModel;

namespace Fenmenia.PXI.Maestro.UI
{
    /// <summary>
    /// User control that defines the execution settings for a configuration (hardware, DUT Manager and Result Writer configurations to use).
    /// 
    /// An ExecutionSettings object that contains the currently defined settings can be obtained by accesing the Configuration property of an instance of this object. 
    /// </summary>
    public class ExecutionSettingsControl : UserControl
    {
        /// <summary>
        /// Source of the system-wide configurations. Its entries are listed first in each combo
        /// box, and UpdateDutSelectors searches it for DUT Manager entries flagged as system
        /// configurations.
        /// </summary>
        private SystemConfiguration systemConfiguration;
        /// <summary>
        /// Source of the user-specific configurations, which are listed after the system ones. It
        /// also holds the saved ExecutionSettings that RefreshContent restores the selections from.
        /// </summary>
        private UserPreferences userPreferences;
        /// <summary>
        /// DUT selection boxes in bit order, so index n maps to bit n of the selector. Element 0 is
        /// the designer's dut0SelectCheckBox, and the rest are created at runtime by
        /// UpdateDutSelectors.
        /// </summary>
        private List<CheckBox> dutSelectorCheckBoxes = new List<CheckBox>();
        /// <summary>
        /// Selected DUTs as bits: 0b1010 selects DUTs 1 and 3. It starts at 1, so only DUT 0 is
        /// selected. It can hold bits above the current DUT count, and those bits survive a DUT
        /// Manager change.
        /// </summary>
        private ulong currentDutSelector = 1;

        /// <summary>
        /// Default constructor
        /// </summary>
        public ExecutionSettingsControl()
        {
            InitializeComponent();
            // Must be registered as element 0 before UpdateDutSelectors runs, because new boxes
            // are positioned relative to it and numbered from the list count.
            dutSelectorCheckBoxes.Add(dut0SelectCheckBox); // add the default for 1 DUT (always present)
            // The designer leaves both option check boxes unticked, so the fault-count and retry
            // inputs start out disabled.
            EnableControls();
        }

        /// <summary>
        /// Configures this UI control
        /// </summary>
        /// <param name="userPreferences"></param>
        /// <param name="systemConfiguration"></param>
        public void Configure(UserPreferences userPreferences, SystemConfiguration systemConfiguration)
        {
            this.systemConfiguration = systemConfiguration;
            this.userPreferences = userPreferences;
            // Both fields must be assigned before the refresh, since RefreshContent and
            // UpdateDutSelectors read them.
            RefreshContent();
        }

        /// <summary>
        /// Refreshes the contents of the user control to reflect changes in the configurations
        /// </summary>
        public void RefreshContent()
        {
            // Clearing first lets the method run repeatedly without duplicating entries.
            hardwareComboBox.Items.Clear();
            dutManagerComboBox.Items.Clear();
            psuControlComboBox.Items.Clear();
            resultWriterComboBox.Items.Clear();
            // PSU Control and Result Writer are optional. A plain "(None)" string sits at index 0
            // and is selected by default. Because it is not an ExecutionSettings.Configuration,
            // the as-casts below and in Configuration turn it into null.
            psuControlComboBox.Items.Add("(None)");
            psuControlComboBox.SelectedIndex = 0;
            resultWriterComboBox.Items.Add("(None)");
            resultWriterComboBox.SelectedIndex = 0;

            // first populate from the system configuration (names in bold), then any user-specific configurations (names non-bold)
            if (systemConfiguration != null)
            {
                foreach (HardwareConfiguration hardware in systemConfiguration.HardwareConfigurations)
                {
                    // A true flag marks the entry as a system configuration. UpdateDutSelectors
                    // uses that flag to decide which source to search.
                    hardwareComboBox.Items.Add(new ExecutionSettings.Configuration(hardware.Name, true));
                }
                foreach (DutManagerConfiguration dutManager in systemConfiguration.DutManagerConfigurations)
                {
                    dutManagerComboBox.Items.Add(new ExecutionSettings.Configuration(dutManager.Name, true));
                }
                foreach (PsuControlConfiguration psuControl in systemConfiguration.PsuControlConfigurations)
                {
                    psuControlComboBox.Items.Add(new ExecutionSettings.Configuration(psuControl.Name, true));
                }
                foreach (ResultWriterConfiguration resultWriter in systemConfiguration.ResultWriterConfigurations)
                {
                    resultWriterComboBox.Items.Add(new ExecutionSettings.Configuration(resultWriter.Name, true));
                }
            }
            if (userPreferences != null)
            {
                foreach (HardwareConfiguration hardware in userPreferences.HardwareConfigurations)
                {
                    // A false flag marks the entry as user-specific.
                    hardwareComboBox.Items.Add(new ExecutionSettings.Configuration(hardware.Name, false));
                }
                foreach (DutManagerConfiguration dutManager in userPreferences.DutManagerConfigurations)
                {
                    dutManagerComboBox.Items.Add(new ExecutionSettings.Configuration(dutManager.Name, false));
                }
                foreach (PsuControlConfiguration psuControl in userPreferences.PsuControlConfigurations)
                {
                    psuControlComboBox.Items.Add(new ExecutionSettings.Configuration(psuControl.Name, false));
                }
                foreach (ResultWriterConfiguration resultWriter in userPreferences.ResultWriterConfigurations)
                {
                    resultWriterComboBox.Items.Add(new ExecutionSettings.Configuration(resultWriter.Name, false));
                }
            }
            // update the currently-selected configurations (based on the UserPreferences object)
            ExecutionSettings executionSettings = (userPreferences != null) ? userPreferences.ExecutionSettings : null;
            // use names rather than object references - so as not to client dependent upon whether we used system or user-specific configs
            if (executionSettings != null)
            {
                // Matching uses ToString text, and the first matching item is selected. Because
                // system entries are searched before user entries, a system entry wins if both
                // have the same text.
                ExecutionSettings.Configuration hardware = executionSettings.HardwareConfiguration;
                if (hardware != null)
                {
                    bool found = false;
                    // find the requested name in the list
                    foreach (ExecutionSettings.Configuration item in hardwareComboBox.Items)
                    {
                        if (item.ToString() == hardware.ToString())
                        {
                            hardwareComboBox.SelectedItem = item;
                            found = true;
                            break;
                        }
                    }
                    // When no item matches, the user is told and the combo box keeps its current
                    // selection, which is nothing for hardware.
                    if (found == false)
                    {
                        MessageBox.Show(string.Format("Hardware Configuration {0} not found", hardware));
                    }
                }
                ExecutionSettings.Configuration dut = executionSettings.DutManagerConfiguration;
                if (dut != null)
                {
                    bool found = false;
                    // find the requested name in the list
                    foreach (ExecutionSettings.Configuration item in dutManagerComboBox.Items)
                    {
                        if (item.ToString() == dut.ToString())
                        {
                            dutManagerComboBox.SelectedItem = item;
                            found = true;
                            break;
                        }
                    }
                    if (found == false)
                    {
                        MessageBox.Show(string.Format("DUT Manager Configuration {0} not found", dut));
                    }
                }
                ExecutionSettings.Configuration psu = executionSettings.PsuControlConfiguration;
                if (psu != null)
                {
                    bool found = false;
                    // find the requested name in the list
                    foreach (object item in psuControlComboBox.Items)
                    {
                        // The as-cast skips the "(None)" string entry.
                        ExecutionSettings.Configuration item2 = item as ExecutionSettings.Configuration;
                        if (item2 != null)
                        {
                            if (item2.ToString() == psu.ToString())
                            {
                                psuControlComboBox.SelectedItem = item2;
                                found = true;
                                break;
                            }
                        }
                    }
                    if (found == false)
                    {
                        MessageBox.Show(string.Format("PSU Control Configuration {0} not found", psu));
                    }
                }
                ExecutionSettings.Configuration result = executionSettings.ResultWriterConfiguration;
                if (result != null)
                {
                    bool found = false;
                    // find the requested name in the list
                    foreach (object item in resultWriterComboBox.Items)
                    {
                        ExecutionSettings.Configuration item2 = item as ExecutionSettings.Configuration;
                        if (item2 != null)
                        {
                            if (item2.ToString() == result.ToString())
                            {
                                resultWriterComboBox.SelectedItem = item2;
                                found = true;
                                break;
                            }
                        }
                    }
                    if (found == false)
                    {
                        MessageBox.Show(string.Format("Result Writer Configuration {0} not found", result));
                    }                   
                }
                displayResultsWhileExecutingCheckBox.Checked = executionSettings.DisplayWhileExecuting;
                retainExecutionValuesCheckBox.Checked = executionSettings.RetainUserExecutionValues;
                retainDutValuesCheckBox.Checked = executionSettings.RetainUserDutValues;
                // Assigned before UpdateDutSelectors so the rebuilt check boxes show the saved
                // bits.
                currentDutSelector = executionSettings.DutSelectorInternal;
                UpdateDutSelectors();
                enableStopOnFaultCheckBox.Checked = executionSettings.EnableStopOnFault;
                // NumericUpDown throws if the value is outside its Minimum and Maximum. Those are
                // 1 to 1000000 for the fault count and retry count, and 0 to 1000000 for the
                // delay.
                faultCountNumericUpDown.Value = executionSettings.StopOnFaultCount;
                enableRetryCheckBox.Checked = executionSettings.EnableRetry;
                maxRetriesNumericUpDownBox.Value = executionSettings.MaxRetries;
                retryDelayNumericUpDownBox.Value = executionSettings.RetryDelay;
                retryControlDllTextBox.Text = executionSettings.RetryControlDll;
                retryControlDllInitStringTextBox.Text = executionSettings.RetryControlDllInitString;
                suppressRetryAfterStopOnFaultCheckBox.Checked = executionSettings.SuppressRetryAfterStopOnFault;
            }
        }

        /// <summary>
        /// Updates the enabled/disabled state of each control
        /// </summary>
        private void EnableControls()
        {
            // Recomputed as a whole from both check boxes, so the order of events does not matter.
            faultCountNumericUpDown.Enabled = enableStopOnFaultCheckBox.Checked;

            bool enabled = enableRetryCheckBox.Checked;
            maxRetriesNumericUpDownBox.Enabled = enabled;
            maxRetriesLabel.Enabled = enabled;
            retryDelayLabel.Enabled = enabled;
            retryDelayNumericUpDownBox.Enabled = enabled;
            retryDelayUnitLabel.Enabled = enabled;
            retryContolDllLabel.Enabled = enabled;
            retryControlDllTextBox.Enabled = enabled;
            retryControlDllBrowseButton.Enabled = enabled;
            retryControlInitStringLabel.Enabled = enabled;
            retryControlDllInitStringTextBox.Enabled = enabled;
            suppressRetryAfterStopOnFaultCheckBox.Enabled = enabled;
        }

        #region event-handlers

        /// <summary>
        /// Both CheckedChanged handlers share EnableControls, which refreshes every dependent
        /// control.
        /// </summary>
        private void enableStopOnFaultCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            EnableControls();
        }

        private void enableRetryCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            EnableControls();
        }

        private void dutManagerComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // mask out the present DUTs before replacing with new selection
            ulong currentMask = GetDutSelectorMask();
            // Visible bits are replaced by the box states, and higher bits are kept. Example:
            // selector 0b1010 with 2 boxes, where only box 0 is ticked, gives mask 0b11 and
            // selectors 0b01. The result is (0b1010 & ~0b11) | 0b01 = 0b1001. UpdateDutSelectors
            // then resizes the row for the new manager.
            currentDutSelector = (currentDutSelector & ~currentMask) | GetDutSelectors();
            UpdateDutSelectors();
        }

        /// <summary>
        /// Updates the DUT selector checkboxes when the DUT Manager changes
        /// </summary>
        private void UpdateDutSelectors()
        {
            // Used when nothing is selected or no entry with the selected name is found.
            int maxDuts = 1;
            // Every item in this combo box is an ExecutionSettings.Configuration, so the cast
            // gives null only when nothing is selected.
            ExecutionSettings.Configuration dut = (ExecutionSettings.Configuration)dutManagerComboBox.SelectedItem;            
            if (dut != null)
            {                
                // The IsSystemConfiguration flag picks the source to search. There is no break, so
                // if several entries share the name, the last one sets maxDuts.
                List<DutManagerConfiguration> list = systemConfiguration.DutManagerConfigurations;
                if (dut.IsSystemConfiguration == false)
                {
                    list = userPreferences.DutManagerConfigurations;
                }
                foreach (DutManagerConfiguration item in list)
                {
                    if (item.Name == dut.Name)
                    {
                        maxDuts = item.Duts.Count;
                    }
                }
            }
            // Boxes are removed from the end so that the remaining indices still match their bit
            // positions.
            int count = dutSelectorCheckBoxes.Count;
            // remove any existing DUTs if necessary
            while (count > maxDuts)
            {
                count--;
                CheckBox checkBox = dutSelectorCheckBoxes[count];
                // Removed from both the form and the list to keep the two in step.
                this.Controls.Remove(checkBox);
                dutSelectorCheckBoxes.Remove(checkBox);
            }            
            count = dutSelectorCheckBoxes.Count;
            // add any new DUTs if necessary
            for (; count < maxDuts; count++)
            {
                CheckBox newCheckBox = new CheckBox();
                // The caption is the DUT index, matching the bit it controls.
                newCheckBox.Text = string.Format("{0}", count);
                newCheckBox.CheckAlign = System.Drawing.ContentAlignment.MiddleLeft;
                newCheckBox.AutoSize = true;
                // Boxes are spaced to the right of dut0SelectCheckBox. With its designer X of 199
                // and width of 32, box 2 is placed at 199 + (32 + 5) * 2 = 273.
                newCheckBox.Location = new System.Drawing.Point(dut0SelectCheckBox.Location.X + (dut0SelectCheckBox.Width + 5) * count, dut0SelectCheckBox.Location.Y);
                dutSelectorCheckBoxes.Add(newCheckBox);
                this.Controls.Add(newCheckBox);
            }
            // update the checks for each present DUT 
            count = 0;
            for (; count < maxDuts; count++)
            {
                // Tests bit n for box n. For example, selector 0b101 ticks boxes 0 and 2 and
                // clears box 1. Only boxes up to maxDuts are touched, so bits above that count are
                // kept in currentDutSelector.
                dutSelectorCheckBoxes[count].Checked = ((currentDutSelector & (1ul << count)) != 0);
            }
        }

        /// <summary>
        /// Computes the bit-mask based on the current selection
        /// </summary>
        /// <returns></returns>
        private ulong GetDutSelectors()
        {
            // Ticked boxes become set bits. With 3 boxes where 0 and 2 are ticked, the result is
            // 0b101. With no boxes ticked, the result is 0.
            ulong mask = 0;
            for (int count = 0; count < dutSelectorCheckBoxes.Count; count++)
            {
                ulong bit = 1ul << count;
                if (dutSelectorCheckBoxes[count].Checked)
                {
                    mask |= bit;
                }
            }
            return mask;
        }

        /// <summary>
        /// Gets a bitmask of all active DUTs
        /// </summary>
        /// <returns></returns>
        private ulong GetDutSelectorMask()
        {
            // Only the box count matters here: 3 boxes give 0b111. This marks which bits of
            // currentDutSelector the check boxes currently represent.
            ulong mask = 0;
            for (int count = 0; count < dutSelectorCheckBoxes.Count; count++)
            {
                ulong bit = 1ul << count;
                mask |= bit;
            }
            return mask;
        }
        #endregion

        #region public-members

        /// <summary>
        /// Validate form data/controls
        /// </summary>
        /// <param name="displayMessage">Pop a message box for invalid data</param>
        /// <returns>True if form data is valid</returns>
        public bool ValidateData(bool displayMessage)
        {
            return true;
        }
        #endregion

        /// <summary>
        /// Returns the current configuration
        /// </summary>
        [Browsable(false)]
        public ExecutionSettings Configuration
        {
            get
            {
                // Hardware and DUT Manager have no "(None)" entry. A direct cast is used, and the
                // result is null when nothing is selected.
                ExecutionSettings.Configuration hardwareConfig = (ExecutionSettings.Configuration)hardwareComboBox.SelectedItem;
                ExecutionSettings.Configuration dutManagerConfig = (ExecutionSettings.Configuration)dutManagerComboBox.SelectedItem;
                object selectedItem;
                selectedItem = psuControlComboBox.SelectedItem;
                // The "(None)" string becomes null here, so no PSU Control configuration is passed
                // on.
                ExecutionSettings.Configuration psuControlConfig = selectedItem as ExecutionSettings.Configuration;
                selectedItem = resultWriterComboBox.SelectedItem;
                ExecutionSettings.Configuration resultWriterConfig = selectedItem as ExecutionSettings.Configuration;
                // Only the visible boxes count. Bits of currentDutSelector beyond the current DUT
                // count are not included in the returned settings.
                ulong dutSelector = this.GetDutSelectors();
                // The decimal-to-uint casts take whole values within the controls' ranges of 0 to
                // 1000000.
                return new ExecutionSettings(hardwareConfig, dutManagerConfig, psuControlConfig, resultWriterConfig, displayResultsWhileExecutingCheckBox.Checked,
                    retainExecutionValuesCheckBox.Checked, retainDutValuesCheckBox.Checked, dutSelector, enableStopOnFaultCheckBox.Checked,
                    (uint)faultCountNumericUpDown.Value, enableRetryCheckBox.Checked, (uint)maxRetriesNumericUpDownBox.Value, (uint)retryDelayNumericUpDownBox.Value,
                    retryControlDllTextBox.Text, retryControlDllInitStringTextBox.Text, suppressRetryAfterStopOnFaultCheckBox.Checked);
            }
        }

        #region event-handlers

        private void retryControlDllBrowseButton_Click(object sender, EventArgs e)
        {
            OpenFileDialog fileDialog = new OpenFileDialog();
            fileDialog.DefaultExt = "dll";
            fileDialog.Filter = "DLL Files|*.dll|All Files|*.*";
            fileDialog.RestoreDirectory = true;
            fileDialog.Title = "Select Retry Control DLL";
            // Only a confirmed choice replaces the path; cancelling leaves the text box unchanged.
            // RestoreDirectory puts the process's current directory back after the dialog closes.
            if (fileDialog.ShowDialog(this) == DialogResult.OK)
            {
                retryControlDllTextBox.Text = fileDialog.FileName;
            }
        }

        private void saveMaestroConfigButton_Click(object sender, EventArgs e)
        {
            // Takes a fresh snapshot of the controls and hands it, with both configuration
            // sources, to SaveAsMaestroConfigFile.
            ExecutionSettings settings = this.Configuration;
            if (settings != null)
            {
                settings.SaveAsMaestroConfigFile(userPreferences, systemConfiguration);
            }
        }
        #endregion

        #region Component-Designer-generated-code
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components owns toolTip1, which was created with this container, so disposing the
            // container releases the tooltip.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and lays out the child controls, wires the CheckedChanged, SelectedIndexChanged
        /// and Click handlers, and sets the numeric ranges read by RefreshContent and
        /// Configuration.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.hardwareComboBox = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.dutManagerComboBox = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.resultWriterComboBox = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.displayResultsWhileExecutingCheckBox = new System.Windows.Forms.CheckBox();
            this.retainExecutionValuesCheckBox = new System.Windows.Forms.CheckBox();
            this.retainDutValuesCheckBox = new System.Windows.Forms.CheckBox();
            this.psuControlComboBox = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.enableStopOnFaultCheckBox = new System.Windows.Forms.CheckBox();
            this.faultCountNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.maxRetriesNumericUpDownBox = new System.Windows.Forms.NumericUpDown();
            this.retryControlDllTextBox = new System.Windows.Forms.TextBox();
            this.retryControlDllBrowseButton = new System.Windows.Forms.Button();
            this.retryControlDllInitStringTextBox = new System.Windows.Forms.TextBox();
            this.retryDelayNumericUpDownBox = new System.Windows.Forms.NumericUpDown();
            this.saveMaestroConfigButton = new System.Windows.Forms.Button();
            this.dut0SelectCheckBox = new System.Windows.Forms.CheckBox();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.enableRetryCheckBox = new System.Windows.Forms.CheckBox();
            this.maxRetriesLabel = new System.Windows.Forms.Label();
            this.retryContolDllLabel = new System.Windows.Forms.Label();
            this.retryControlInitStringLabel = new System.Windows.Forms.Label();
            this.retryDelayLabel = new System.Windows.Forms.Label();
            this.retryDelayUnitLabel = new System.Windows.Forms.Label();
            this.suppressRetryAfterStopOnFaultCheckBox = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.faultCountNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.maxRetriesNumericUpDownBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.retryDelayNumericUpDownBox)).BeginInit();
            this.SuspendLayout();
            // 
            // hardwareComboBox
            // 
            this.hardwareComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.hardwareComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.hardwareComboBox.FormattingEnabled = true;
            this.hardwareComboBox.Location = new System.Drawing.Point(158, 3);
            this.hardwareComboBox.Name = "hardwareComboBox";
            this.hardwareComboBox.Size = new System.Drawing.Size(258, 21);
            this.hardwareComboBox.TabIndex = 11;
            this.toolTip1.SetToolTip(this.hardwareComboBox, "Selects the Hardware configuration to use when executing a test plan.");
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(7, 6);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(118, 13);
            this.label3.TabIndex = 10;
            this.label3.Text = "Hardware Configuration";
            // 
            // dutManagerComboBox
            // 
            this.dutManagerComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.dutManagerComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.dutManagerComboBox.FormattingEnabled = true;
            this.dutManagerComboBox.Location = new System.Drawing.Point(158, 30);
            this.dutManagerComboBox.Name = "dutManagerComboBox";
            this.dutManagerComboBox.Size = new System.Drawing.Size(258, 21);
            this.dutManagerComboBox.TabIndex = 13;
            this.toolTip1.SetToolTip(this.dutManagerComboBox, "Selects the DUT Manager configuration to use when executing a test plan.");
            this.dutManagerComboBox.SelectedIndexChanged += new System.EventHandler(this.dutManagerComboBox_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(7, 33);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(140, 13);
            this.label1.TabIndex = 12;
            this.label1.Text = "DUT Manager Configuration";
            // 
            // resultWriterComboBox
            // 
            this.resultWriterComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.resultWriterComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.resultWriterComboBox.FormattingEnabled = true;
            this.resultWriterComboBox.Location = new System.Drawing.Point(158, 106);
            this.resultWriterComboBox.Name = "resultWriterComboBox";
            this.resultWriterComboBox.Size = new System.Drawing.Size(258, 21);
            this.resultWriterComboBox.TabIndex = 15;
            this.toolTip1.SetToolTip(this.resultWriterComboBox, "Selects the Result Writer configuration to use when executing a test plan.");
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(7, 109);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(133, 13);
            this.label2.TabIndex = 14;
            this.label2.Text = "Result Writer Configuration";
            // 
            // displayResultsWhileExecutingCheckBox
            // 
            this.displayResultsWhileExecutingCheckBox.AutoSize = true;
            this.displayResultsWhileExecutingCheckBox.Location = new System.Drawing.Point(10, 160);
            this.displayResultsWhileExecutingCheckBox.Name = "displayResultsWhileExecutingCheckBox";
            this.displayResultsWhileExecutingCheckBox.Size = new System.Drawing.Size(175, 17);
            this.displayResultsWhileExecutingCheckBox.TabIndex = 16;
            this.displayResultsWhileExecutingCheckBox.Text = "Display Results while Executing";
            this.toolTip1.SetToolTip(this.displayResultsWhileExecutingCheckBox, "If this is checked, results will be displayed while a test plan is executing.\r\nIf" +
                    " this is unchecked, results will be displayed when execution is complete.");
            this.displayResultsWhileExecutingCheckBox.UseVisualStyleBackColor = true;
            // 
            // retainExecutionValuesCheckBox
            // 
            this.retainExecutionValuesCheckBox.AutoSize = true;
            this.retainExecutionValuesCheckBox.Location = new System.Drawing.Point(10, 183);
            this.retainExecutionValuesCheckBox.Name = "retainExecutionValuesCheckBox";
            this.retainExecutionValuesCheckBox.Size = new System.Drawing.Size(182, 17);
            this.retainExecutionValuesCheckBox.TabIndex = 17;
            this.retainExecutionValuesCheckBox.Text = "Retain Execution property values";
            this.toolTip1.SetToolTip(this.retainExecutionValuesCheckBox, "If this is checked, user-defined result property values (per-execution) will be r" +
                    "etained for each execution of the test plan, allowing the value(s) to\r\nbe edited" +
                    " rather than entered in full each time.");
            this.retainExecutionValuesCheckBox.UseVisualStyleBackColor = true;
            // 
            // retainDutValuesCheckBox
            // 
            this.retainDutValuesCheckBox.AutoSize = true;
            this.retainDutValuesCheckBox.Location = new System.Drawing.Point(10, 206);
            this.retainDutValuesCheckBox.Name = "retainDutValuesCheckBox";
            this.retainDutValuesCheckBox.Size = new System.Drawing.Size(158, 17);
            this.retainDutValuesCheckBox.TabIndex = 18;
            this.retainDutValuesCheckBox.Text = "Retain DUT property values";
            this.toolTip1.SetToolTip(this.retainDutValuesCheckBox, "If this is checked, user-defined result property values (per-DUT) will be retaine" +
                    "d for each execution of the test plan, allowing the value(s) to\r\nbe edited rathe" +
                    "r than entered in full each time.");
            this.retainDutValuesCheckBox.UseVisualStyleBackColor = true;
            // 
            // psuControlComboBox
            // 
            this.psuControlComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.psuControlComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.psuControlComboBox.FormattingEnabled = true;
            this.psuControlComboBox.Location = new System.Drawing.Point(158, 79);
            this.psuControlComboBox.Name = "psuControlComboBox";
            this.psuControlComboBox.Size = new System.Drawing.Size(258, 21);
            this.psuControlComboBox.TabIndex = 20;
            this.toolTip1.SetToolTip(this.psuControlComboBox, "Selects the PSU Control configuration to use when executing a test plan.");
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(7, 82);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(130, 13);
            this.label4.TabIndex = 19;
            this.label4.Text = "PSU Control Configuration";
            // 
            // toolTip1
            // 
            this.toolTip1.AutoPopDelay = 10000;
            this.toolTip1.InitialDelay = 200;
            this.toolTip1.ReshowDelay = 100;
            // 
            // enableStopOnFaultCheckBox
            // 
            this.enableStopOnFaultCheckBox.AutoSize = true;
            this.enableStopOnFaultCheckBox.Location = new System.Drawing.Point(10, 229);
            this.enableStopOnFaultCheckBox.Name = "enableStopOnFaultCheckBox";
            this.enableStopOnFaultCheckBox.Size = new System.Drawing.Size(121, 17);
            this.enableStopOnFaultCheckBox.TabIndex = 23;
            this.enableStopOnFaultCheckBox.Text = "Stop execution after";
            this.toolTip1.SetToolTip(this.enableStopOnFaultCheckBox, "If this is checked, execution will stop after the specified number of faults hav" +
                    "e occurred.");
            this.enableStopOnFaultCheckBox.UseVisualStyleBackColor = true;
            this.enableStopOnFaultCheckBox.CheckedChanged += new System.EventHandler(this.enableStopOnFaultCheckBox_CheckedChanged);
            // 
            // faultCountNumericUpDown
            // 
            this.faultCountNumericUpDown.Location = new System.Drawing.Point(151, 226);
            this.faultCountNumericUpDown.Maximum = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
            this.faultCountNumericUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.faultCountNumericUpDown.Name = "faultCountNumericUpDown";
            this.faultCountNumericUpDown.Size = new System.Drawing.Size(80, 20);
            this.faultCountNumericUpDown.TabIndex = 26;
            this.faultCountNumericUpDown.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.toolTip1.SetToolTip(this.faultCountNumericUpDown, "Defines the number of faults that can occur before execution is stopped.");
            this.faultCountNumericUpDown.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // maxRetriesNumericUpDownBox
            // 
            this.maxRetriesNumericUpDownBox.Location = new System.Drawing.Point(151, 249);
            this.maxRetriesNumericUpDownBox.Maximum = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
            this.maxRetriesNumericUpDownBox.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.maxRetriesNumericUpDownBox.Name = "maxRetriesNumericUpDownBox";
            this.maxRetriesNumericUpDownBox.Size = new System.Drawing.Size(80, 20);
            this.maxRetriesNumericUpDownBox.TabIndex = 26;
            this.maxRetriesNumericUpDownBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.toolTip1.SetToolTip(this.maxRetriesNumericUpDownBox, "Defines the maximum number of retries before execution is stopped.");
            this.maxRetriesNumericUpDownBox.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // retryControlDllTextBox
            // 
            this.retryControlDllTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.retryControlDllTextBox.Location = new System.Drawing.Point(151, 300);
            this.retryControlDllTextBox.Name = "retryControlDllTextBox";
            this.retryControlDllTextBox.Size = new System.Drawing.Size(184, 20);
            this.retryControlDllTextBox.TabIndex = 27;
            this.toolTip1.SetToolTip(this.retryControlDllTextBox, "Defines the (optional) Retry Control DLL to use");
            // 
            // retryControlDllBrowseButton
            // 
            this.retryControlDllBrowseButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.retryControlDllBrowseButton.Location = new System.Drawing.Point(341, 307);
            this.retryControlDllBrowseButton.Name = "retryControlDllBrowseButton";
            this.retryControlDllBrowseButton.Size = new System.Drawing.Size(75, 23);
            this.retryControlDllBrowseButton.TabIndex = 28;
            this.retryControlDllBrowseButton.Text = "Browse...";
            this.toolTip1.SetToolTip(this.retryControlDllBrowseButton, "Browse for the Retry Control DLL.");
            this.retryControlDllBrowseButton.UseVisualStyleBackColor = true;
            this.retryControlDllBrowseButton.Click += new System.EventHandler(this.retryControlDllBrowseButton_Click);
            // 
            // retryControlDllInitStringTextBox
            // 
            this.retryControlDllInitStringTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.retryControlDllInitStringTextBox.Location = new System.Drawing.Point(151, 326);
            this.retryControlDllInitStringTextBox.Name = "retryControlDllInitStringTextBox";
            this.retryControlDllInitStringTextBox.Size = new System.Drawing.Size(265, 20);
            this.retryControlDllInitStringTextBox.TabIndex = 29;
            this.toolTip1.SetToolTip(this.retryControlDllInitStringTextBox, "Defines the resource string to be passed to the Create function of the Retry Con" +
                    "trol DLL");
            // 
            // retryDelayNumericUpDownBox
            // 
            this.retryDelayNumericUpDownBox.Location = new System.Drawing.Point(151, 274);
            this.retryDelayNumericUpDownBox.Maximum = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
            this.retryDelayNumericUpDownBox.Name = "retryDelayNumericUpDownBox";
            this.retryDelayNumericUpDownBox.Size = new System.Drawing.Size(80, 20);
            this.retryDelayNumericUpDownBox.TabIndex = 26;
            this.retryDelayNumericUpDownBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.toolTip1.SetToolTip(this.retryDelayNumericUpDownBox, "The time in milliseconds to wait before repeating a device test");
            this.retryDelayNumericUpDownBox.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // saveMaestroConfigButton
            // 
            this.saveMaestroConfigButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.saveMaestroConfigButton.Location = new System.Drawing.Point(185, 133);
            this.saveMaestroConfigButton.Name = "saveMaestroConfigButton";
            this.saveMaestroConfigButton.Size = new System.Drawing.Size(231, 23);
            this.saveMaestroConfigButton.TabIndex = 30;
            this.saveMaestroConfigButton.Text = "Save as PXI Maestro Configuration File...";
            this.toolTip1.SetToolTip(this.saveMaestroConfigButton, "Saves the current configuration to a PXI Maestro configuration file, which can th" +
                    "en be used programmatically in a user application.");
            this.saveMaestroConfigButton.UseVisualStyleBackColor = true;
            this.saveMaestroConfigButton.Click += new System.EventHandler(this.saveMaestroConfigButton_Click);
            // 
            // dut0SelectCheckBox
            // 
            this.dut0SelectCheckBox.AutoSize = true;
            this.dut0SelectCheckBox.Location = new System.Drawing.Point(199, 57);
            this.dut0SelectCheckBox.Name = "dut0SelectCheckBox";
            this.dut0SelectCheckBox.Size = new System.Drawing.Size(32, 17);
            this.dut0SelectCheckBox.TabIndex = 21;
            this.dut0SelectCheckBox.Text = "0";
            this.dut0SelectCheckBox.UseVisualStyleBackColor = true;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(155, 58);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(44, 13);
            this.label5.TabIndex = 22;
            this.label5.Text = "DUT(s):";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(244, 230);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(38, 13);
            this.label6.TabIndex = 25;
            this.label6.Text = "fault(s)";
            // 
            // enableRetryCheckBox
            // 
            this.enableRetryCheckBox.AutoSize = true;
            this.enableRetryCheckBox.Location = new System.Drawing.Point(10, 252);
            this.enableRetryCheckBox.Name = "enableRetryCheckBox";
            this.enableRetryCheckBox.Size = new System.Drawing.Size(104, 17);
            this.enableRetryCheckBox.TabIndex = 23;
            this.enableRetryCheckBox.Text = "Retry DUT up to";
            this.enableRetryCheckBox.UseVisualStyleBackColor = true;
            this.enableRetryCheckBox.CheckedChanged += new System.EventHandler(this.enableRetryCheckBox_CheckedChanged);
            // 
            // maxRetriesLabel
            // 
            this.maxRetriesLabel.AutoSize = true;
            this.maxRetriesLabel.Location = new System.Drawing.Point(244, 254);
            this.maxRetriesLabel.Name = "maxRetriesLabel";
            this.maxRetriesLabel.Size = new System.Drawing.Size(37, 13);
            this.maxRetriesLabel.TabIndex = 25;
            this.maxRetriesLabel.Text = "time(s)";
            // 
            // retryContolDllLabel
            // 
            this.retryContolDllLabel.AutoSize = true;
            this.retryContolDllLabel.Location = new System.Drawing.Point(34, 302);
            this.retryContolDllLabel.Name = "retryContolDllLabel";
            this.retryContolDllLabel.Size = new System.Drawing.Size(91, 13);
            this.retryContolDllLabel.TabIndex = 14;
            this.retryContolDllLabel.Text = "Retry Control DLL";
            this.retryContolDllLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // retryControlInitStringLabel
            // 
            this.retryControlInitStringLabel.AutoSize = true;
            this.retryControlInitStringLabel.Location = new System.Drawing.Point(34, 329);
            this.retryControlInitStringLabel.Name = "retryControlInitStringLabel";
            this.retryControlInitStringLabel.Size = new System.Drawing.Size(83, 13);
            this.retryControlInitStringLabel.TabIndex = 14;
            this.retryControlInitStringLabel.Text = "Resource String";
            this.retryControlInitStringLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // retryDelayLabel
            // 
            this.retryDelayLabel.AutoSize = true;
            this.retryDelayLabel.Location = new System.Drawing.Point(34, 277);
            this.retryDelayLabel.Name = "retryDelayLabel";
            this.retryDelayLabel.Size = new System.Drawing.Size(62, 13);
            this.retryDelayLabel.TabIndex = 14;
            this.retryDelayLabel.Text = "Retry Delay";
            this.retryDelayLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // retryDelayUnitLabel
            // 
            this.retryDelayUnitLabel.AutoSize = true;
            this.retryDelayUnitLabel.Location = new System.Drawing.Point(244, 276);
            this.retryDelayUnitLabel.Name = "retryDelayUnitLabel";
            this.retryDelayUnitLabel.Size = new System.Drawing.Size(20, 13);
            this.retryDelayUnitLabel.TabIndex = 25;
            this.retryDelayUnitLabel.Text = "ms";
            // 
            // suppressRetryAfterStopOnFaultCheckBox
            // 
            this.suppressRetryAfterStopOnFaultCheckBox.AutoSize = true;
            this.suppressRetryAfterStopOnFaultCheckBox.Location = new System.Drawing.Point(37, 352);
            this.suppressRetryAfterStopOnFaultCheckBox.Name = "suppressRetryAfterStopOnFaultCheckBox";
            this.suppressRetryAfterStopOnFaultCheckBox.Size = new System.Drawing.Size(258, 17);
            this.suppressRetryAfterStopOnFaultCheckBox.TabIndex = 17;
            this.suppressRetryAfterStopOnFaultCheckBox.Text = "Suppress DUT retry if stop-on-fault limit exceeded";
            this.suppressRetryAfterStopOnFaultCheckBox.UseVisualStyleBackColor = true;
            // 
            // ExecutionSettingsControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.saveMaestroConfigButton);
            this.Controls.Add(this.retryControlDllInitStringTextBox);
            this.Controls.Add(this.retryControlDllBrowseButton);
            this.Controls.Add(this.retryControlDllTextBox);
            this.Controls.Add(this.retryDelayNumericUpDownBox);
            this.Controls.Add(this.maxRetriesNumericUpDownBox);
            this.Controls.Add(this.faultCountNumericUpDown);
            this.Controls.Add(this.retryDelayUnitLabel);
            this.Controls.Add(this.maxRetriesLabel);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.enableRetryCheckBox);
            this.Controls.Add(this.enableStopOnFaultCheckBox);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.dut0SelectCheckBox);
            this.Controls.Add(this.psuControlComboBox);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.retainDutValuesCheckBox);
            this.Controls.Add(this.suppressRetryAfterStopOnFaultCheckBox);
            this.Controls.Add(this.retainExecutionValuesCheckBox);
            this.Controls.Add(this.displayResultsWhileExecutingCheckBox);
            this.Controls.Add(this.resultWriterComboBox);
            this.Controls.Add(this.retryControlInitStringLabel);
            this.Controls.Add(this.retryDelayLabel);
            this.Controls.Add(this.retryContolDllLabel);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.dutManagerComboBox);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.hardwareComboBox);
            this.Controls.Add(this.label3);
            this.MinimumSize = new System.Drawing.Size(400, 359);
            this.Name = "ExecutionSettingsControl";
            this.Size = new System.Drawing.Size(419, 378);
            ((System.ComponentModel.ISupportInitialize)(this.faultCountNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.maxRetriesNumericUpDownBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.retryDelayNumericUpDownBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private System.Windows.Forms.ComboBox hardwareComboBox;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox dutManagerComboBox;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox resultWriterComboBox;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.CheckBox displayResultsWhileExecutingCheckBox;
        private System.Windows.Forms.CheckBox retainExecutionValuesCheckBox;
        private System.Windows.Forms.CheckBox retainDutValuesCheckBox;
        /// <summary>
        /// Holds "(None)" followed by configuration entries, unlike the hardware and DUT Manager
        /// boxes.
        /// </summary>
        private System.Windows.Forms.ComboBox psuControlComboBox;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ToolTip toolTip1;
        /// <summary>
        /// Anchors the row of runtime DUT boxes: each new box is placed from its location and
        /// width.
        /// </summary>
        private System.Windows.Forms.CheckBox dut0SelectCheckBox;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.CheckBox enableStopOnFaultCheckBox;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.CheckBox enableRetryCheckBox;
        private System.Windows.Forms.Label maxRetriesLabel;
        /// <summary>
        /// Range 1 to 1000000; stays disabled unless enableStopOnFaultCheckBox is ticked.
        /// </summary>
        private System.Windows.Forms.NumericUpDown faultCountNumericUpDown;
        private System.Windows.Forms.NumericUpDown maxRetriesNumericUpDownBox;
        private System.Windows.Forms.Label retryContolDllLabel;
        private System.Windows.Forms.TextBox retryControlDllTextBox;
        private System.Windows.Forms.Button retryControlDllBrowseButton;
        private System.Windows.Forms.TextBox retryControlDllInitStringTextBox;
        private System.Windows.Forms.Label retryControlInitStringLabel;
        private System.Windows.Forms.Label retryDelayLabel;
        /// <summary>
        /// Delay in milliseconds, range 0 to 1000000; enabled together with the other retry inputs.
        /// </summary>
        private System.Windows.Forms.NumericUpDown retryDelayNumericUpDownBox;
        private System.Windows.Forms.Label retryDelayUnitLabel;
        private System.Windows.Forms.CheckBox suppressRetryAfterStopOnFaultCheckBox;
        private System.Windows.Forms.Button saveMaestroConfigButton;
    }
}
