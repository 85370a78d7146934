/*
 * Shows the DUT manager configurations from the system configuration and the user preferences in
 * one drop-down list, and keeps its selection in step with the configuration stored in the user
 * preferences' execution settings. Configure stores both sources, subscribes to their change
 * events and fills the list; both events lead to the same refresh. A pick made by the user is
 * written back to the preferences, and ConfigurationChanged tells listeners whenever the selection
 * changes.
 */
using Fenmenia.PXI.Maestro.UI.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Fenmenia.PXI.Maestro.UI
{
    public partial class DutConfigurationSelectorControl : UserControl
    {
        /// <summary>
        /// Null until Configure runs; the refresh and selection handlers dereference these fields
        /// without checking.
        /// </summary>
        private SystemConfiguration systemConfiguration;
        private UserPreferences userPreferences;

        /// <summary>
        /// The lists last shown, compared by Name on each refresh to decide whether to rebuild the
        /// items. Starting empty means the first refresh with any configuration present rebuilds.
        /// </summary>
        private List<DutManagerConfiguration> currentSystemConfigurations = new List<DutManagerConfiguration>();
        private List<DutManagerConfiguration> currentUserConfigurations = new List<DutManagerConfiguration>();

        /// <summary>
        /// Set when a configuration is restored or picked; the local variable of the same name in
        /// the refresh method hides it, hence the this-qualified writes.
        /// </summary>
        private DutConfiguration currentDutConfiguration = null;

        public DutConfigurationSelectorControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Must be called before the control is used, since every later refresh and selection reads
        /// the two stored sources.
        /// </summary>
        public void Configure(UserPreferences userPreferences, SystemConfiguration systemConfiguration)
        {
            this.systemConfiguration = systemConfiguration;
            this.userPreferences = userPreferences;

            this.userPreferences.ConfigurationChanged += new EventHandler(userPreferences_ConfigurationChanged);
            this.systemConfiguration.ConfigurationChanged += new EventHandler(systemConfiguration_ConfigurationChanged);

            UpdateDutManagerConfigurationComboBox();
        }

        public event EventHandler ConfigurationChanged;

        /// <summary>
        /// Raised only when someone has subscribed.
        /// </summary>
        private void OnConfigurationChanged()
        {
            if (ConfigurationChanged != null)
            {
                ConfigurationChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// One drop-down item: a configuration plus whether it came from the system (true) or the
        /// user (false), so equal names from both sources stay distinct.
        /// </summary>
        public class DutConfiguration
        {
            private DutManagerConfiguration configuration;
            private bool isSystemConfiguration;

            public DutConfiguration(DutManagerConfiguration configuration, bool isSystemConfiguration)
            {
                this.configuration = configuration;
                this.isSystemConfiguration = isSystemConfiguration;
            }

            public DutManagerConfiguration Configuration
            {
                get { return configuration; }
            }

            public bool IsSystemConfiguration
            {
                get { return isSystemConfiguration; }
            }

            public override string ToString()
            {
                // The format puts the origin first, so a system configuration named "A" shows as
                // "System: A".
                return string.Format("{1}: {0}", configuration.Name, isSystemConfiguration ? "System" : "User");
            }
        }

        private void UpdateDutManagerConfigurationComboBox()
        {
            // Detached so that clearing, filling and selecting items in code is not treated as a
            // user pick and written back to the preferences; the finally block reattaches it even
            // if the refresh throws.
            dutManagerComboBox.SelectedIndexChanged -= this.dutManagerComboBox_SelectedIndexChanged;
            try
            {
                bool repopulateItems = false;

                List<DutManagerConfiguration> systemDutManagerConfigurations = systemConfiguration.DutManagerConfigurations;
                // Comparing counts first keeps the index loop below in range. With a system list
                // of [A, B] against a shown list of [A, C], the loop finds a name mismatch at
                // index 1 and forces a rebuild.
                if (systemDutManagerConfigurations.Count != currentSystemConfigurations.Count)
                {
                    repopulateItems = true;
                }

                if (!repopulateItems)
                {
                    for (int i = 0; i < systemDutManagerConfigurations.Count; i++)
                    {
                        if (systemDutManagerConfigurations[i].Name != currentSystemConfigurations[i].Name)
                        {
                            repopulateItems = true;
                            break;
                        }
                    }
                }

                currentSystemConfigurations = systemDutManagerConfigurations;

                List<DutManagerConfiguration> userDutManagerConfigurations = userPreferences.DutManagerConfigurations;
                if (userDutManagerConfigurations.Count != currentUserConfigurations.Count)
                {
                    repopulateItems = true;
                }

                // Skipped once a rebuild is already forced by the system list.
                if (!repopulateItems)
                {
                    for (int i = 0; i < userDutManagerConfigurations.Count; i++)
                    {
                        if (userDutManagerConfigurations[i].Name != currentUserConfigurations[i].Name)
                        {
                            repopulateItems = true;
                            break;
                        }
                    }
                }

                currentUserConfigurations = userDutManagerConfigurations;

                // Clearing the items also clears the selection, so after a rebuild the check below
                // sees no selected item and restores the stored configuration.
                if (repopulateItems)
                {
                    dutManagerComboBox.Items.Clear();
                    if (systemConfiguration != null)
                    {
                        foreach (DutManagerConfiguration dutManagerConfiguration in systemConfiguration.DutManagerConfigurations)
                        {
                            DutConfiguration dutConfiguration = new DutConfiguration(dutManagerConfiguration, true);
                            dutManagerComboBox.Items.Add(dutConfiguration);
                        }
                    }

                    if (userPreferences != null)
                    {
                        foreach (DutManagerConfiguration dutManagerConfiguration in userPreferences.DutManagerConfigurations)
                        {
                            DutConfiguration dutConfiguration = new DutConfiguration(dutManagerConfiguration, false);
                            dutManagerComboBox.Items.Add(dutConfiguration);
                        }
                    }
                }

                ExecutionSettings.Configuration requiredDutManagerConfiguration = userPreferences.ExecutionSettings.DutManagerConfiguration;
                DutConfiguration currentDutConfiguration = (DutConfiguration)dutManagerComboBox.SelectedItem;

                // Reselects only when the stored configuration differs from the shown one by name
                // or origin. For example, a stored ("A", user) with "System: A" shown leads to a
                // search for "User: A"; the event is raised even if no item matches.
                if (requiredDutManagerConfiguration != null &&
                   (currentDutConfiguration == null || requiredDutManagerConfiguration.Name != currentDutConfiguration.Configuration.Name ||
                   requiredDutManagerConfiguration.IsSystemConfiguration != currentDutConfiguration.IsSystemConfiguration))
                {
                    foreach (DutConfiguration dutConfiguration in dutManagerComboBox.Items)
                    {
                        if (dutConfiguration.Configuration.Name == requiredDutManagerConfiguration.Name &&
                            dutConfiguration.IsSystemConfiguration == requiredDutManagerConfiguration.IsSystemConfiguration)
                        {
                            dutManagerComboBox.SelectedItem = dutConfiguration;
                            this.currentDutConfiguration = dutConfiguration;
                            break;
                        }
                    }

                    OnConfigurationChanged();
                }
            }
            finally
            {
                dutManagerComboBox.SelectedIndexChanged += this.dutManagerComboBox_SelectedIndexChanged;
            }
            UpdateToolTip();
        }


        /// <summary>
        /// Saves the user's pick, with its origin, to the execution settings before telling
        /// listeners.
        /// </summary>
        private void dutManagerComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            DutConfiguration dutConfiguration = (DutConfiguration)dutManagerComboBox.SelectedItem;
            userPreferences.UpdateExecutionDutManagerConfiguration(dutConfiguration.Configuration, dutConfiguration.IsSystemConfiguration);
            this.currentDutConfiguration = dutConfiguration;
            UpdateToolTip();
            OnConfigurationChanged();
        }

        private void UpdateToolTip()
        {
            // The tooltip repeats the displayed text, such as "User: A", which may be cut off in a
            // narrow box.
            toolTip1.SetToolTip(dutManagerComboBox, dutManagerComboBox.Text);
        }

        /// <summary>
        /// Either source changing reruns the same refresh, which rebuilds only when the names
        /// differ.
        /// </summary>
        private void systemConfiguration_ConfigurationChanged(object sender, EventArgs e)
        {
            UpdateDutManagerConfigurationComboBox();
        }

        private void userPreferences_ConfigurationChanged(object sender, EventArgs e)
        {
            UpdateDutManagerConfigurationComboBox();
        }
    }
}
