using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Fenmenia.PXI.Maestro.UI
{
    /// <summary>
    /// Picks the DUT manager configuration to execute with and, by one check box per DUT of that
    /// configuration, the DUTs to test. Both choices are stored in the user preferences at once.
    /// </summary>
    public partial class DutSelectorControl : UserControl
    {
        private SystemConfiguration systemConfiguration;
        private UserPreferences userPreferences;
        /// <summary>
        /// The list index of each check box is its DUT index; the designer check box is index 0.
        /// </summary>
        private List<CheckBox> dutSelectorCheckBoxes = new List<CheckBox>();
        /// <summary>
        /// Set while the check boxes are refreshed from the preferences, so that the refresh is
        /// not written back as a user choice.
        /// </summary>
        private bool ignoreCheckedChange;

        public DutSelectorControl()
        {
            InitializeComponent();
            dutSelectorCheckBoxes.Add(dut0SelectCheckBox);
        }

        /// <summary>
        /// Subscribes to changes from both sources and fills the selectors at once.
        /// </summary>
        public void Configure(UserPreferences userPreferences, SystemConfiguration systemConfiguration)
        {
            this.systemConfiguration = systemConfiguration;
            this.userPreferences = userPreferences;

            // The configuration selector subscribes first, so its list is current when the check
            // boxes are rebuilt below.
            dutConfigurationSelectorControl1.Configure(userPreferences, systemConfiguration);

            this.userPreferences.ConfigurationChanged += new EventHandler(configuration_ConfigurationChanged);
            this.systemConfiguration.ConfigurationChanged += new EventHandler(configuration_ConfigurationChanged);

            UpdateDutSelectors();
        }

        /// <summary>
        /// Shows one check box per DUT of the execution DUT manager configuration (one when there
        /// is none), checked for the DUTs the execution settings enable.
        /// </summary>
        private void UpdateDutSelectors()
        {
            DutManagerConfiguration dutManagerConfiguration = userPreferences.GetExecutionDutManagerConfiguration(systemConfiguration);
            int maxDuts = 1;
            if (dutManagerConfiguration != null)
            {
                maxDuts = dutManagerConfiguration.Duts.Count;
            }
            List<int> enabledDuts = userPreferences.ExecutionSettings.GetEnabledDuts(dutManagerConfiguration);

            ignoreCheckedChange = true;
            try
            {
                int count = dutSelectorCheckBoxes.Count;
                // remove any existing DUTs if necessary
                while (count > maxDuts)
                {
                    count--;
                    CheckBox checkBox = dutSelectorCheckBoxes[count];
                    this.Controls.Remove(checkBox);
                    dutSelectorCheckBoxes.Remove(checkBox);
                }
                // add any new DUTs if necessary
                for (; count < maxDuts; count++)
                {
                    CheckBox newCheckBox = new CheckBox();
                    newCheckBox.Text = string.Format("{0}", count);
                    newCheckBox.AutoSize = true;
                    // Check box n is placed n steps to the right of the designer check box.
                    newCheckBox.Location = new System.Drawing.Point(dut0SelectCheckBox.Location.X + (dut0SelectCheckBox.Width + 5) * count, dut0SelectCheckBox.Location.Y);
                    newCheckBox.CheckedChanged += new EventHandler(this.dutSelectCheckBox_CheckedChanged);
                    dutSelectorCheckBoxes.Add(newCheckBox);
                    this.Controls.Add(newCheckBox);
                }
                for (count = 0; count < dutSelectorCheckBoxes.Count; count++)
                {
                    dutSelectorCheckBoxes[count].Checked = enabledDuts.Contains(count);
                }
            }
            finally
            {
                ignoreCheckedChange = false;
            }
        }

        /// <summary>
        /// Every check the user changes is stored in the preferences.
        /// </summary>
        private void dutSelectCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (ignoreCheckedChange)
            {
                return;
            }
            List<int> enabledDuts = new List<int>();
            for (int i = 0; i < dutSelectorCheckBoxes.Count; i++)
            {
                if (dutSelectorCheckBoxes[i].Checked)
                {
                    enabledDuts.Add(i);
                }
            }
            userPreferences.UpdateEnabledDuts(enabledDuts);
        }

        private void configuration_ConfigurationChanged(object sender, EventArgs e)
        {
            UpdateDutSelectors();
        }
    }
}
