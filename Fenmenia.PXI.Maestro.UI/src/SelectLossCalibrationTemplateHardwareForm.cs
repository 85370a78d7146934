using System;
using System.Windows.Forms;

namespace Fenmenia.PXI.Maestro.UI
{
    /// <summary>
    /// Asks for the hardware configuration whose DCC the loss calibration template is created
    /// for. The system configurations are listed before the user configurations.
    /// </summary>
    public partial class SelectLossCalibrationTemplateHardwareForm : Form
    {
        #region Private member variables
        private UserPreferences userPreferences = null;
        private SystemConfiguration systemConfiguration = null;
        #endregion

        #region Constructors and destructors
        /// <summary>
        /// Constructs a new Select Loss Calibration Template Hardware form.
        /// </summary>
        /// <param name="userPreferences"></param>
        /// <param name="systemConfiguration"></param>
        public SelectLossCalibrationTemplateHardwareForm(UserPreferences userPreferences, SystemConfiguration systemConfiguration)
        {
            this.userPreferences = userPreferences;
            this.systemConfiguration = systemConfiguration;

            InitializeComponent();
            // Throws ApplicationException when neither source holds a configuration.
            UpdateHardwareConfigurationList(true);
        }
        #endregion

        /// <summary>
        /// The selected hardware configuration.
        /// </summary>
        public HardwareConfiguration HardwareConfiguration
        {
            get
            {
                LossCalibrationForm.Configuration config = hardwareComboBox.SelectedItem as LossCalibrationForm.Configuration;
                return config.HardwareConfiguration;
            }
        }

        protected override void OnShown(EventArgs e)
        {
            // The form is shown again after a DCC fails to start, so the list is rebuilt here
            // keeping the current selection.
            UpdateHardwareConfigurationList(false);

            base.OnShown(e);
        }

        /// <summary>
        /// Updates the list of available hardware configurations.
        /// </summary>
        private void UpdateHardwareConfigurationList(bool initial)
        {
            string lastItem = null;

            // Save the last hardware configuration selection so that we can preserve it
            if (!initial)
            {
                LossCalibrationForm.Configuration config = hardwareComboBox.SelectedItem as LossCalibrationForm.Configuration;
                lastItem = config.ToString();
            }

            hardwareComboBox.Items.Clear();

            if (systemConfiguration != null)
            {
                foreach (HardwareConfiguration config in systemConfiguration.HardwareConfigurations)
                {
                    hardwareComboBox.Items.Add(new LossCalibrationForm.Configuration(config, true));
                }
            }

            if (userPreferences != null)
            {
                foreach (HardwareConfiguration config in userPreferences.HardwareConfigurations)
                {
                    hardwareComboBox.Items.Add(new LossCalibrationForm.Configuration(config, false));
                }
            }

            if (hardwareComboBox.Items.Count == 0)
            {
                throw new ApplicationException("No hardware settings configured");
            }

            hardwareComboBox.SelectedIndex = 0;

            // Preserve the previously selected hardware configuration
            bool selectionMatched = false;
            if (lastItem != null)
            {
                foreach (LossCalibrationForm.Configuration config in hardwareComboBox.Items)
                {
                    if (config.ToString() == lastItem)
                    {
                        hardwareComboBox.SelectedItem = config;
                        selectionMatched = true;
                        break;
                    }
                }
            }

            // Otherwise select the hardware configuration of the execution settings
            if (!selectionMatched && (userPreferences != null) && (userPreferences.ExecutionSettings != null))
            {
                ExecutionSettings.Configuration selectedHardwareConfig = userPreferences.ExecutionSettings.HardwareConfiguration;
                if (selectedHardwareConfig != null)
                {
                    foreach (LossCalibrationForm.Configuration config in hardwareComboBox.Items)
                    {
                        if (config.ToString() == selectedHardwareConfig.ToString())
                        {
                            hardwareComboBox.SelectedItem = config;
                            break;
                        }
                    }
                }
            }
        }
    }
}
