/*
 * Edits a shared UserPreferences object through a modal dialog of nine tabs, each holding one
 * settings control that is loaded from the preferences and, for most sections, from the system
 * configuration. The constructor captures the sections config holds on entry, fills every control
 * and opens on the requested tab. Leaving a tab validates that tab's control and writes its values
 * into config straight away, so config changes while the dialog is still open. OK validates every
 * control, writes all sections, saves and records the selected tab; any other close puts the
 * captured sections back.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Serialization;
using Fenmenia.PXI.Maestro.ResultWriter;
using Fenmenia.PXI.Maestro.UI.Common;

namespace Fenmenia.PXI.Maestro.UI
{
    public class UserPreferencesForm : Form
    {
        #region Public types

        /// <summary>
        /// Identifies a page independently of its position: the tab control lists Execution last,
        /// while this enum puts it before ResultDisplay, so code maps pages through their Tag and
        /// the switch below, never through indexes.
        /// </summary>
        public enum Tabs
        {
            General,
            Hardware,
            DutManager,
            PsuControl,
            ResultWriter,
            Execution,
            ResultDisplay,
            ProductionMode,
            TestControl
        }

        #endregion

        #region Construction

        /// <summary>
        /// Initializes a new instance of the <see cref="UserPreferencesForm"/> class.
        /// </summary>
        /// <param name="config">The config.</param>
        /// <param name="systemConfiguration">The system configuration.</param>
        public UserPreferencesForm(UserPreferences config, SystemConfiguration systemConfiguration, bool inPingPongMode)
            : this(config, systemConfiguration, config.LastTab, inPingPongMode)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UserPreferencesForm"/> class.
        /// </summary>
        /// <param name="config">The config.</param>
        /// <param name="systemConfiguration">The system configuration.</param>
        /// <param name="tab">The tab.</param>
        public UserPreferencesForm(UserPreferences config, SystemConfiguration systemConfiguration, Tabs tab, bool inPingPongMode)
        {
            // Kept only for the production mode check made when OK is pressed; the per-tab check
            // made on leaving a tab does not use it.
            this.inPingPongMode = inPingPongMode;

            // Creates the tab pages and controls, so it must run before the Tag assignments and
            // Configure calls that follow touch them.
            InitializeComponent();

            // The same object the caller passed in; edits here are visible to the caller even
            // before OK, because tab changes write into it.
            this.config = config;

            // Closing the dialog by any way other than OK puts back the sections captured below.
            FormClosing += (sender, e) => { if (DialogResult != DialogResult.OK) cancelButton_Click(sender, e); };

            // Each page's Tag carries its enum value so OK and Cancel can store LastTab by casting
            // SelectedTab.Tag; a page added without a Tag would make that cast throw.
            generalTabPage.Tag = Tabs.General;
            hardwareTabPage.Tag = Tabs.Hardware;
            dutTabPage.Tag = Tabs.DutManager;
            psuControlTabPage.Tag = Tabs.PsuControl;
            resultWriterTabPage.Tag = Tabs.ResultWriter;
            executionTabPage.Tag = Tabs.Execution;
            resultDisplayTabPage.Tag = Tabs.ResultDisplay;
            productionModeTabPage.Tag = Tabs.ProductionMode;
            testControlTabPage.Tag = Tabs.TestControl;

            // Captured before any control or tab change writes into config, so Cancel can assign
            // these sections back; they are the values config held at entry, not readings of the
            // controls.
            savedGeneralSettings = config.GeneralSettings;
            savedHardwareConfiguration = config.HardwareConfigurations;
            savedDutManagerConfiguration = config.DutManagerConfigurations;
            savedPsuControlConfiguration = config.PsuControlConfigurations;
            savedResultWriterConfiguration = config.ResultWriterConfigurations;
            savedExecutionSettings = config.ExecutionSettings;
            savedResultSettings = config.ResultSettings;
            savedProductionModeSettings = config.ProductionModeSettings;
            savedTestControlSettings = config.TestControlSettings;

            // The first argument is passed as false for all four list controls; each receives the
            // user's list followed by the matching system list.
            hardwareConfigurationControl.SetConfigurations(false, config.HardwareConfigurations, systemConfiguration.HardwareConfigurations);
            dutManagerConfigurationControl.SetConfigurations(false, config.DutManagerConfigurations, systemConfiguration.DutManagerConfigurations);
            psuControlConfigurationControl.SetConfigurations(false, config.PsuControlConfigurations, systemConfiguration.PsuControlConfigurations);
            resultWriterConfigurationControl.SetConfigurations(false, config.ResultWriterConfigurations, systemConfiguration.ResultWriterConfigurations);
            // The execution control receives the whole preferences object and system configuration
            // rather than one section, unlike the other controls.
            executionSettingsControl.Configure(config, systemConfiguration);
            resultSettingsControl.Configure(config.ResultSettings);
            generalSettingsControl.Configure(config.GeneralSettings);
            productionModeSettingsControl.Configure(config.ProductionModeSettings);
            testControlSettingsControl.Configure(config.TestControlSettings);

            // An out-of-range value matches no case and leaves the designer's default,
            // SelectedIndex 0, which is the General page.
            switch (tab)
            {
                case Tabs.General:
                    tabControl.SelectedTab = generalTabPage;
                    break;
                case Tabs.Hardware:
                    tabControl.SelectedTab = hardwareTabPage;
                    break;
                case Tabs.DutManager:
                    tabControl.SelectedTab = dutTabPage;
                    break;
                case Tabs.PsuControl:
                    tabControl.SelectedTab = psuControlTabPage;
                    break;
                case Tabs.ResultWriter:
                    tabControl.SelectedTab = resultWriterTabPage;
                    break;
                case Tabs.Execution:
                    tabControl.SelectedTab = executionTabPage;
                    break;
                case Tabs.ResultDisplay:
                    tabControl.SelectedTab = resultDisplayTabPage;
                    break;
                case Tabs.ProductionMode:
                    tabControl.SelectedTab = productionModeTabPage;
                    break;
                case Tabs.TestControl:
                    tabControl.SelectedTab = testControlTabPage;
                    break;
            }
        }

        #endregion

        #region Private Event Handlers
        
        /// <summary>
        /// Handles the Click event of the okButton control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void okButton_Click(object sender, EventArgs e)
        {
            // Each failing check sets DialogResult to None, which overrides the OK button's own
            // result so the modal dialog stays open; the checks stop at the first failure, so only
            // that control reports.
            if (!hardwareConfigurationControl.ValidateData(true))
            {
                DialogResult = DialogResult.None;
                return;
            }

            if (!dutManagerConfigurationControl.ValidateData(true))
            {
                DialogResult = DialogResult.None;
                return;
            }

            if (!psuControlConfigurationControl.ValidateData(true))
            {
                DialogResult = DialogResult.None;
                return;
            }

            if (!resultWriterConfigurationControl.ValidateData(true))
            {
                DialogResult = DialogResult.None;
                return;
            }

            if (!resultSettingsControl.ValidateData(true))
            {
                DialogResult = DialogResult.None;
                return;
            }

            if (!executionSettingsControl.ValidateData(true))
            {
                DialogResult = DialogResult.None;
                return;
            }

            // Unlike the per-tab check, this one compares against the production mode section
            // captured at open and takes the ping-pong flag from the constructor.
            if (!productionModeSettingsControl.ValidateData(true, savedProductionModeSettings, inPingPongMode))
            {
                DialogResult = DialogResult.None;
                return;
            }

            if (!testControlSettingsControl.ValidateData(true))
            {
                DialogResult = DialogResult.None;
                return;
            }

            // Reached only when all eight validations pass, so config is never left with some
            // sections written and others not; General has no validation step.
            config.GeneralSettings = generalSettingsControl.Configuration;
            config.HardwareConfigurations = hardwareConfigurationControl.Configurations;
            config.DutManagerConfigurations = dutManagerConfigurationControl.Configurations;
            config.PsuControlConfigurations = psuControlConfigurationControl.Configurations;
            config.ResultWriterConfigurations = resultWriterConfigurationControl.Configurations;
            config.ExecutionSettings = executionSettingsControl.Configuration;
            config.ResultSettings = resultSettingsControl.Configuration;
            config.ProductionModeSettings = productionModeSettingsControl.Configuration;
            config.TestControlSettings = testControlSettingsControl.Configuration;

            // LastTab is assigned after Save returns, once the other sections have been written.
            config.Save(true);
            config.LastTab = (Tabs)tabControl.SelectedTab.Tag;
        }

        /// <summary>
        /// Handles the Click event of the cancelButton control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void cancelButton_Click(object sender, EventArgs e)
        {
            // Assigns the captured sections back over whatever tab changes wrote into config. When
            // Cancel is clicked this runs once from the click and again from FormClosing; both
            // runs assign the same values.
            config.GeneralSettings = savedGeneralSettings;
            config.HardwareConfigurations = savedHardwareConfiguration;
            config.DutManagerConfigurations = savedDutManagerConfiguration;
            config.PsuControlConfigurations = savedPsuControlConfiguration;
            config.ResultWriterConfigurations = savedResultWriterConfiguration;
            config.ExecutionSettings = savedExecutionSettings;
            config.ResultSettings = savedResultSettings;
            config.ProductionModeSettings = savedProductionModeSettings;
            config.TestControlSettings = savedTestControlSettings;
            // Remembers the current tab even on cancel, so the next opening through the
            // three-argument constructor returns to it.
            config.LastTab = (Tabs)tabControl.SelectedTab.Tag;
        }

        /// <summary>
        /// Handles the Deselecting event of the tabControl control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.TabControlCancelEventArgs"/> instance containing the event data.</param>
        private void tabControl_Deselecting(object sender, TabControlCancelEventArgs e)
        {
            // Starts cancelled so every early return below keeps the user on the current tab; only
            // reaching the end allows the switch.
            e.Cancel = true;

            if (e.TabPage == generalTabPage)
            {
                // General has no validation, so its values are always written and leaving it is
                // never blocked.
                config.GeneralSettings = generalSettingsControl.Configuration;
            }
            else if (e.TabPage == hardwareTabPage)
            {
                // A failed check keeps the user on this tab and leaves this section of config
                // unchanged.
                if (!hardwareConfigurationControl.ValidateData(true))
                {
                    return;
                }

                config.HardwareConfigurations = hardwareConfigurationControl.Configurations;
            }
            else if (e.TabPage == dutTabPage)
            {
                if (!dutManagerConfigurationControl.ValidateData(true))
                {
                    return;
                }

                config.DutManagerConfigurations = dutManagerConfigurationControl.Configurations;
            }
            else if (e.TabPage == psuControlTabPage)
            {
                if (!psuControlConfigurationControl.ValidateData(true))
                {
                    return;
                }

                config.PsuControlConfigurations = psuControlConfigurationControl.Configurations;
            }
            else if (e.TabPage == resultWriterTabPage)
            {
                if (!resultWriterConfigurationControl.ValidateData(true))
                {
                    return;
                }

                config.ResultWriterConfigurations = resultWriterConfigurationControl.Configurations;
            }
            else if (e.TabPage == executionTabPage)
            {
                if (!executionSettingsControl.ValidateData(true))
                {
                    return;
                }

                config.ExecutionSettings = executionSettingsControl.Configuration;
            }
            else if (e.TabPage == resultDisplayTabPage)
            {
                if (!resultSettingsControl.ValidateData(true))
                {
                    return;
                }

                config.ResultSettings = resultSettingsControl.Configuration;
            }
            else if (e.TabPage == productionModeTabPage)
            {
                // Passes no saved settings and false for ping-pong here, so leaving this tab runs
                // a different check from the one OK runs.
                if (!productionModeSettingsControl.ValidateData(true, null, false))
                {
                    return;
                }

                config.ProductionModeSettings = productionModeSettingsControl.Configuration;
            }
            else if (e.TabPage == testControlTabPage)
            {
                if (!testControlSettingsControl.ValidateData(true))
                {
                    return;
                }

                config.TestControlSettings = testControlSettingsControl.Configuration;
            }

            // Reached after the page's values have been written, or for a page matching none of
            // the branches.
            e.Cancel = false;
        }

        /// <summary>
        /// Handles the Selected event of the tabControl control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.TabControlEventArgs"/> instance containing the event data.</param>
        private void tabControl_Selected(object sender, TabControlEventArgs e)
        {
            // Selected fires after Deselecting has written the previous tab's values into config,
            // so the refresh runs with those values in place; this control was configured with the
            // whole config object.
            if (e.TabPage == executionTabPage)
            {
                executionSettingsControl.RefreshContent();
            }
        }
        
        #endregion

        #region Private Methods
        
        /// <summary>
        /// Releases the unmanaged resources used by the <see cref="T:System.Windows.Forms.Form"/> and optionally releases the managed resources.
        /// </summary>
        /// <param name="disposing">true to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
        protected override void Dispose(bool disposing)
        {
            // Only the components container is released here; controls placed on the form are
            // disposed by the base class.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        
        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            okButton = new System.Windows.Forms.Button();
            cancelButton = new System.Windows.Forms.Button();
            splitContainer1 = new System.Windows.Forms.SplitContainer();
            tabControl = new System.Windows.Forms.TabControl();
            generalTabPage = new System.Windows.Forms.TabPage();
            hardwareTabPage = new System.Windows.Forms.TabPage();
            dutTabPage = new System.Windows.Forms.TabPage();
            psuControlTabPage = new System.Windows.Forms.TabPage();
            resultWriterTabPage = new System.Windows.Forms.TabPage();
            resultDisplayTabPage = new System.Windows.Forms.TabPage();
            productionModeTabPage = new System.Windows.Forms.TabPage();
            testControlTabPage = new System.Windows.Forms.TabPage();
            executionTabPage = new System.Windows.Forms.TabPage();
            generalSettingsControl = new GeneralSettingsControl();
            hardwareConfigurationControl = new HardwareConfigurationControl();
            dutManagerConfigurationControl = new DutManagerConfigurationControl();
            psuControlConfigurationControl = new PsuControlConfigurationControl();
            resultWriterConfigurationControl = new ResultWriterConfigurationControl();
            resultSettingsControl = new ResultSettingsControl();
            productionModeSettingsControl = new ProductionModeSettingsControl();
            testControlSettingsControl = new TestControlSettingsControl();
            executionSettingsControl = new ExecutionSettingsControl();
            splitContainer1.Panel1.SuspendLayout();
            splitContainer1.Panel2.SuspendLayout();
            splitContainer1.SuspendLayout();
            tabControl.SuspendLayout();
            generalTabPage.SuspendLayout();
            hardwareTabPage.SuspendLayout();
            dutTabPage.SuspendLayout();
            psuControlTabPage.SuspendLayout();
            resultWriterTabPage.SuspendLayout();
            resultDisplayTabPage.SuspendLayout();
            productionModeTabPage.SuspendLayout();
            testControlTabPage.SuspendLayout();
            executionTabPage.SuspendLayout();
            SuspendLayout();
            // 
            // okButton
            // 
            okButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            okButton.Location = new System.Drawing.Point(260, 25);
            okButton.Name = "okButton";
            okButton.Size = new System.Drawing.Size(75, 23);
            okButton.TabIndex = 1;
            okButton.Text = "OK";
            okButton.UseVisualStyleBackColor = true;
            okButton.Click += okButton_Click;
            // 
            // cancelButton
            // 
            cancelButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            cancelButton.Location = new System.Drawing.Point(341, 25);
            cancelButton.Name = "cancelButton";
            cancelButton.Size = new System.Drawing.Size(75, 23);
            cancelButton.TabIndex = 2;
            cancelButton.Text = "Cancel";
            cancelButton.UseVisualStyleBackColor = true;
            cancelButton.Click += cancelButton_Click;
            // 
            // splitContainer1
            // 
            splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            splitContainer1.Location = new System.Drawing.Point(0, 0);
            splitContainer1.Name = "splitContainer1";
            splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            splitContainer1.Panel1.Controls.Add(tabControl);
            // 
            // splitContainer1.Panel2
            // 
            splitContainer1.Panel2.Controls.Add(cancelButton);
            splitContainer1.Panel2.Controls.Add(okButton);
            splitContainer1.Size = new System.Drawing.Size(664, 570);
            splitContainer1.SplitterDistance = 509;
            splitContainer1.TabIndex = 0;
            // 
            // tabControl
            // 
            tabControl.Controls.Add(generalTabPage);
            tabControl.Controls.Add(hardwareTabPage);
            tabControl.Controls.Add(dutTabPage);
            tabControl.Controls.Add(psuControlTabPage);
            tabControl.Controls.Add(resultWriterTabPage);
            tabControl.Controls.Add(resultDisplayTabPage);
            tabControl.Controls.Add(productionModeTabPage);
            tabControl.Controls.Add(testControlTabPage);
            tabControl.Controls.Add(executionTabPage);
            tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            tabControl.Location = new System.Drawing.Point(0, 0);
            tabControl.Multiline = true;
            tabControl.Name = "tabControl";
            tabControl.SelectedIndex = 0;
            tabControl.Size = new System.Drawing.Size(664, 509);
            tabControl.TabIndex = 0;
            tabControl.Selected += tabControl_Selected;
            tabControl.Deselecting += tabControl_Deselecting;
            // 
            // generalTabPage
            // 
            generalTabPage.Controls.Add(generalSettingsControl);
            generalTabPage.Location = new System.Drawing.Point(4, 22);
            generalTabPage.Name = "generalTabPage";
            generalTabPage.Padding = new System.Windows.Forms.Padding(3);
            generalTabPage.Size = new System.Drawing.Size(656, 483);
            generalTabPage.TabIndex = 5;
            generalTabPage.Text = "General";
            generalTabPage.UseVisualStyleBackColor = true;
            // 
            // hardwareTabPage
            // 
            hardwareTabPage.Controls.Add(hardwareConfigurationControl);
            hardwareTabPage.Location = new System.Drawing.Point(4, 22);
            hardwareTabPage.Name = "hardwareTabPage";
            hardwareTabPage.Padding = new System.Windows.Forms.Padding(3);
            hardwareTabPage.Size = new System.Drawing.Size(656, 446);
            hardwareTabPage.TabIndex = 0;
            hardwareTabPage.Text = "Hardware";
            hardwareTabPage.UseVisualStyleBackColor = true;
            // 
            // dutTabPage
            // 
            dutTabPage.Controls.Add(dutManagerConfigurationControl);
            dutTabPage.Location = new System.Drawing.Point(4, 22);
            dutTabPage.Name = "dutTabPage";
            dutTabPage.Padding = new System.Windows.Forms.Padding(3);
            dutTabPage.Size = new System.Drawing.Size(656, 446);
            dutTabPage.TabIndex = 1;
            dutTabPage.Text = "DUT Manager";
            dutTabPage.UseVisualStyleBackColor = true;
            // 
            // psuControlTabPage
            // 
            psuControlTabPage.Controls.Add(psuControlConfigurationControl);
            psuControlTabPage.Location = new System.Drawing.Point(4, 22);
            psuControlTabPage.Name = "psuControlTabPage";
            psuControlTabPage.Padding = new System.Windows.Forms.Padding(3);
            psuControlTabPage.Size = new System.Drawing.Size(656, 446);
            psuControlTabPage.TabIndex = 6;
            psuControlTabPage.Text = "PSU Control";
            psuControlTabPage.UseVisualStyleBackColor = true;
            // 
            // resultWriterTabPage
            // 
            resultWriterTabPage.Controls.Add(resultWriterConfigurationControl);
            resultWriterTabPage.Location = new System.Drawing.Point(4, 22);
            resultWriterTabPage.Name = "resultWriterTabPage";
            resultWriterTabPage.Padding = new System.Windows.Forms.Padding(3);
            resultWriterTabPage.Size = new System.Drawing.Size(656, 446);
            resultWriterTabPage.TabIndex = 3;
            resultWriterTabPage.Text = "Result Writer";
            resultWriterTabPage.UseVisualStyleBackColor = true;
            // 
            // resultDisplayTabPage
            // 
            resultDisplayTabPage.Controls.Add(resultSettingsControl);
            resultDisplayTabPage.Location = new System.Drawing.Point(4, 22);
            resultDisplayTabPage.Name = "resultDisplayTabPage";
            resultDisplayTabPage.Padding = new System.Windows.Forms.Padding(3);
            resultDisplayTabPage.Size = new System.Drawing.Size(656, 446);
            resultDisplayTabPage.TabIndex = 4;
            resultDisplayTabPage.Text = "Result Display";
            resultDisplayTabPage.UseVisualStyleBackColor = true;
            // 
            // productionModeTabPage
            // 
            productionModeTabPage.Controls.Add(productionModeSettingsControl);
            productionModeTabPage.Location = new System.Drawing.Point(4, 22);
            productionModeTabPage.Name = "productionModeTabPage";
            productionModeTabPage.Size = new System.Drawing.Size(656, 446);
            productionModeTabPage.TabIndex = 7;
            productionModeTabPage.Text = "Production Mode";
            productionModeTabPage.UseVisualStyleBackColor = true;
            // 
            // testControlTabPage
            // 
            testControlTabPage.Controls.Add(testControlSettingsControl);
            testControlTabPage.Location = new System.Drawing.Point(4, 22);
            testControlTabPage.Name = "testControlTabPage";
            testControlTabPage.Size = new System.Drawing.Size(656, 446);
            testControlTabPage.TabIndex = 8;
            testControlTabPage.Text = "Test Control";
            testControlTabPage.UseVisualStyleBackColor = true;
            // 
            // executionTabPage
            // 
            executionTabPage.Controls.Add(executionSettingsControl);
            executionTabPage.Location = new System.Drawing.Point(4, 22);
            executionTabPage.Name = "executionTabPage";
            executionTabPage.Padding = new System.Windows.Forms.Padding(3);
            executionTabPage.Size = new System.Drawing.Size(656, 446);
            executionTabPage.TabIndex = 2;
            executionTabPage.Text = "Execution";
            executionTabPage.UseVisualStyleBackColor = true;
            // 
            // generalSettingsControl
            // 
            generalSettingsControl.Dock = System.Windows.Forms.DockStyle.Fill;
            generalSettingsControl.Location = new System.Drawing.Point(3, 3);
            generalSettingsControl.Name = "generalSettingsControl";
            generalSettingsControl.Size = new System.Drawing.Size(650, 477);
            generalSettingsControl.TabIndex = 0;
            // 
            // hardwareConfigurationControl
            // 
            hardwareConfigurationControl.Dock = System.Windows.Forms.DockStyle.Fill;
            hardwareConfigurationControl.Location = new System.Drawing.Point(3, 3);
            hardwareConfigurationControl.Name = "hardwareConfigurationControl";
            hardwareConfigurationControl.Size = new System.Drawing.Size(650, 440);
            hardwareConfigurationControl.TabIndex = 0;
            // 
            // dutManagerConfigurationControl
            // 
            dutManagerConfigurationControl.Dock = System.Windows.Forms.DockStyle.Fill;
            dutManagerConfigurationControl.Location = new System.Drawing.Point(3, 3);
            dutManagerConfigurationControl.Name = "dutManagerConfigurationControl";
            dutManagerConfigurationControl.Size = new System.Drawing.Size(650, 440);
            dutManagerConfigurationControl.TabIndex = 0;
            // 
            // psuControlConfigurationControl
            // 
            psuControlConfigurationControl.Dock = System.Windows.Forms.DockStyle.Fill;
            psuControlConfigurationControl.Location = new System.Drawing.Point(3, 3);
            psuControlConfigurationControl.Name = "psuControlConfigurationControl";
            psuControlConfigurationControl.Size = new System.Drawing.Size(650, 440);
            psuControlConfigurationControl.TabIndex = 0;
            // 
            // resultWriterConfigurationControl
            // 
            resultWriterConfigurationControl.Dock = System.Windows.Forms.DockStyle.Fill;
            resultWriterConfigurationControl.Location = new System.Drawing.Point(3, 3);
            resultWriterConfigurationControl.Name = "resultWriterConfigurationControl";
            resultWriterConfigurationControl.Size = new System.Drawing.Size(650, 440);
            resultWriterConfigurationControl.TabIndex = 0;
            // 
            // resultSettingsControl
            // 
            resultSettingsControl.Dock = System.Windows.Forms.DockStyle.Fill;
            resultSettingsControl.Location = new System.Drawing.Point(3, 3);
            resultSettingsControl.MinimumSize = new System.Drawing.Size(400, 249);
            resultSettingsControl.Name = "resultSettingsControl";
            resultSettingsControl.Size = new System.Drawing.Size(650, 440);
            resultSettingsControl.TabIndex = 0;
            // 
            // productionModeSettingsControl
            // 
            productionModeSettingsControl.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            productionModeSettingsControl.Dock = System.Windows.Forms.DockStyle.Fill;
            productionModeSettingsControl.Location = new System.Drawing.Point(0, 0);
            productionModeSettingsControl.Name = "productionModeSettingsControl";
            productionModeSettingsControl.Size = new System.Drawing.Size(656, 446);
            productionModeSettingsControl.TabIndex = 0;
            // 
            // testControlSettingsControl
            // 
            testControlSettingsControl.Dock = System.Windows.Forms.DockStyle.Fill;
            testControlSettingsControl.Location = new System.Drawing.Point(0, 0);
            testControlSettingsControl.Name = "testControlSettingsControl";
            testControlSettingsControl.Size = new System.Drawing.Size(656, 446);
            testControlSettingsControl.TabIndex = 0;
            // 
            // executionSettingsControl
            // 
            executionSettingsControl.Dock = System.Windows.Forms.DockStyle.Fill;
            executionSettingsControl.Location = new System.Drawing.Point(3, 3);
            executionSettingsControl.MinimumSize = new System.Drawing.Size(400, 345);
            executionSettingsControl.Name = "executionSettingsControl";
            executionSettingsControl.Size = new System.Drawing.Size(650, 440);
            executionSettingsControl.TabIndex = 0;
            // 
            // UserPreferencesForm
            // 
            AcceptButton = okButton;
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            CancelButton = cancelButton;
            ClientSize = new System.Drawing.Size(664, 570);
            Controls.Add(splitContainer1);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            MinimumSize = new System.Drawing.Size(441, 604);
            Name = "UserPreferencesForm";
            StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            Text = "User Preferences";
            splitContainer1.Panel1.ResumeLayout(false);
            splitContainer1.Panel2.ResumeLayout(false);
            splitContainer1.ResumeLayout(false);
            tabControl.ResumeLayout(false);
            generalTabPage.ResumeLayout(false);
            hardwareTabPage.ResumeLayout(false);
            dutTabPage.ResumeLayout(false);
            psuControlTabPage.ResumeLayout(false);
            resultWriterTabPage.ResumeLayout(false);
            resultDisplayTabPage.ResumeLayout(false);
            productionModeTabPage.ResumeLayout(false);
            testControlTabPage.ResumeLayout(false);
            executionTabPage.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion

        #region Private Data
        
        /// <summary>
        /// Owned by the caller and changed in place by tab changes, OK and Cancel.
        /// </summary>
        private UserPreferences config;
        /// <summary>
        /// The nine saved fields hold the sections config referred to when the dialog opened, used
        /// only by Cancel.
        /// </summary>
        private GeneralSettings savedGeneralSettings;
        private List<HardwareConfiguration> savedHardwareConfiguration;
        private List<DutManagerConfiguration> savedDutManagerConfiguration;
        private List<PsuControlConfiguration> savedPsuControlConfiguration;
        private List<ResultWriterConfiguration> savedResultWriterConfiguration;
        private ExecutionSettings savedExecutionSettings;
        private ResultSettings savedResultSettings;
        /// <summary>
        /// Also passed to the production mode check on OK so the control can compare the edited
        /// values with these.
        /// </summary>
        private ProductionModeSettings savedProductionModeSettings;
        private TestControlSettings savedTestControlSettings;
        private IContainer components;
        private TabControl tabControl;
        private TabPage hardwareTabPage;
        private TabPage dutTabPage;
        private TabPage executionTabPage;
        private Button okButton;
        private Button cancelButton;
        private SplitContainer splitContainer1;
        private TabPage resultWriterTabPage;
        private TabPage resultDisplayTabPage;
        private TabPage generalTabPage;
        private GeneralSettingsControl generalSettingsControl;
        private HardwareConfigurationControl hardwareConfigurationControl;
        private DutManagerConfigurationControl dutManagerConfigurationControl;
        private PsuControlConfigurationControl psuControlConfigurationControl;
        private ResultWriterConfigurationControl resultWriterConfigurationControl;
        private ResultSettingsControl resultSettingsControl;
        private TabPage psuControlTabPage;
        private TabPage productionModeTabPage;
        private TabPage testControlTabPage;
        private ProductionModeSettingsControl productionModeSettingsControl;
        private TestControlSettingsControl testControlSettingsControl;
        private ExecutionSettingsControl executionSettingsControl;
        /// <summary>
        /// Set from the constructor argument before InitializeComponent and read only in the OK
        /// handler.
        /// </summary>
        private bool inPingPongMode;

        #endregion
    }
}
