using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Fenmenia.PXI.Maestro.UI
{
    /// <summary>
    /// Modal dialog editing the system configuration's hardware, DUT manager, PSU control and
    /// result writer lists, one tab each; the user preferences' lists are offered for copying. Each
    /// tab is checked and written into the configuration when left. OK checks all tabs again and
    /// saves; Cancel restores the lists captured at construction.
    /// </summary>
    public partial class SystemConfigurationForm : Form
    {
        #region Public types

        /// <summary>
        /// Stored in SystemConfiguration.LastTab to pick the opening tab. The values follow the
        /// order of the pages in the tab control, so a value is also the page index.
        /// </summary>
        public enum Tabs
        {
            Hardware,
            DutManager,
            PsuControl,
            ResultWriter
        }

        #endregion

        #region Construction

        /// <summary>
        /// Initializes a new instance of the <see cref="SystemConfigurationForm"/> class.
        /// </summary>
        /// <param name="config">The system configuration to edit.</param>
        /// <param name="userPreferences">The user preferences, whose configurations can be copied.</param>
        public SystemConfigurationForm(SystemConfiguration config, UserPreferences userPreferences)
        {
            InitializeComponent();

            this.config = config;

            // Closing the dialog by any way other than OK puts back the lists captured below.
            FormClosing += (sender, e) => { if (DialogResult != DialogResult.OK) cancelButton_Click(sender, e); };

            // Values in config when the dialog opened, kept so Cancel can put them back.
            savedHardwareConfiguration = config.HardwareConfigurations;
            savedDutManagerConfiguration = config.DutManagerConfigurations;
            savedPsuControlConfiguration = config.PsuControlConfigurations;
            savedResultWriterConfiguration = config.ResultWriterConfigurations;

            // Each list control gets the system configurations alongside the user's ones.
            hardwareConfigurationControl.SetConfigurations(true, config.HardwareConfigurations, userPreferences.HardwareConfigurations);
            dutManagerConfigurationControl.SetConfigurations(true, config.DutManagerConfigurations, userPreferences.DutManagerConfigurations);
            psuControlConfigurationControl.SetConfigurations(true, config.PsuControlConfigurations, userPreferences.PsuControlConfigurations);
            resultWriterConfigurationControl.SetConfigurations(true, config.ResultWriterConfigurations, userPreferences.ResultWriterConfigurations);

            tabControl.SelectedIndex = (int)config.LastTab;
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
            // Every tab is checked again because the user may never have left some of them.
            // DialogResult None keeps the dialog open on the first failing tab.
            if (!hardwareConfigurationControl.ValidateData(true)
                || !dutManagerConfigurationControl.ValidateData(true)
                || !psuControlConfigurationControl.ValidateData(true)
                || !resultWriterConfigurationControl.ValidateData(true))
            {
                DialogResult = DialogResult.None;
                return;
            }

            config.HardwareConfigurations = hardwareConfigurationControl.Configurations;
            config.DutManagerConfigurations = dutManagerConfigurationControl.Configurations;
            config.PsuControlConfigurations = psuControlConfigurationControl.Configurations;
            config.ResultWriterConfigurations = resultWriterConfigurationControl.Configurations;

            config.Save(true);
            config.LastTab = (Tabs)tabControl.SelectedIndex;
        }

        /// <summary>
        /// Handles the Click event of the cancelButton control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void cancelButton_Click(object sender, EventArgs e)
        {
            // These undo what Deselecting wrote into config while the dialog was open.
            config.HardwareConfigurations = savedHardwareConfiguration;
            config.DutManagerConfigurations = savedDutManagerConfiguration;
            config.PsuControlConfigurations = savedPsuControlConfiguration;
            config.ResultWriterConfigurations = savedResultWriterConfiguration;
            config.LastTab = (Tabs)tabControl.SelectedIndex;
        }

        /// <summary>
        /// Handles the Deselecting event of the tabControl control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.TabControlCancelEventArgs"/> instance containing the event data.</param>
        private void tabControl_Deselecting(object sender, TabControlCancelEventArgs e)
        {
            // The user stays on a tab whose data fails its check. A validated tab is written into
            // config as soon as it is left; Cancel relies on the saved lists to undo this.
            if (e.TabPage == hardwareTabPage)
            {
                e.Cancel = !hardwareConfigurationControl.ValidateData(true);
                if (!e.Cancel)
                {
                    config.HardwareConfigurations = hardwareConfigurationControl.Configurations;
                }
            }
            else if (e.TabPage == dutTabPage)
            {
                e.Cancel = !dutManagerConfigurationControl.ValidateData(true);
                if (!e.Cancel)
                {
                    config.DutManagerConfigurations = dutManagerConfigurationControl.Configurations;
                }
            }
            else if (e.TabPage == psuControlTabPage)
            {
                e.Cancel = !psuControlConfigurationControl.ValidateData(true);
                if (!e.Cancel)
                {
                    config.PsuControlConfigurations = psuControlConfigurationControl.Configurations;
                }
            }
            else if (e.TabPage == resultWriterTabPage)
            {
                e.Cancel = !resultWriterConfigurationControl.ValidateData(true);
                if (!e.Cancel)
                {
                    config.ResultWriterConfigurations = resultWriterConfigurationControl.Configurations;
                }
            }
        }

        #endregion

        #region Private Data

        private SystemConfiguration config;
        /// <summary>
        /// Snapshots of each list, taken in the constructor and assigned back on Cancel.
        /// </summary>
        private List<HardwareConfiguration> savedHardwareConfiguration;
        private List<DutManagerConfiguration> savedDutManagerConfiguration;
        private List<PsuControlConfiguration> savedPsuControlConfiguration;
        private List<ResultWriterConfiguration> savedResultWriterConfiguration;

        #endregion
    }
}
