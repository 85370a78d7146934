using System;
using System.ComponentModel;
using System.Windows.Forms;
using Fenmenia.PXI.Maestro.UI.Common;

namespace Fenmenia.PXI.Maestro.UI
{
    /// <summary>
    /// Form for editing hardware configuration details: digitizer, signal generator (through
    /// SigGenEditForm), DUT connection control, switch control and VST self calibration.
    /// </summary>
    public partial class HardwareConfigurationEditForm : Form
    {
        /// <summary>
        /// The signal generator settings, null until defined for a new configuration.
        /// </summary>
        private HardwareConfiguration.SigGenConfiguration sigGen;

        /// <summary>
        /// Construct the form
        /// </summary>
        /// <param name="config">Configuration to show, or null for a new one</param>
        public HardwareConfigurationEditForm(HardwareConfiguration config)
            : this(config, null)
        {
        }

        /// <summary>
        /// Construct the form for a copy of a configuration
        /// </summary>
        /// <param name="config">Configuration to show, or null for a new one</param>
        /// <param name="newName">Name to show instead of the configuration's own, or null</param>
        public HardwareConfigurationEditForm(HardwareConfiguration config, string newName)
        {
            InitializeComponent();

            // As in SigGenEditForm, model list positions equal the model enum values, while the
            // other lists hold display strings that are converted back in Result.
            foreach (object item in Enum.GetValues(typeof(HardwareConfiguration.DigitizerModel)))
            {
                digitizerModelComboBox.Items.Add(TypeDescriptor.GetConverter(typeof(HardwareConfiguration.DigitizerModel)).ConvertToString(item));
            }
            digitizerModelComboBox.SelectedIndex = 0;
            AddDisplayStrings(digitizerFrequencyStandardComboBox, typeof(FrequencyStandard));
            AddDisplayStrings(dccExtAddressSourceComboBox, typeof(afPt_DccCtrlExtAddrSource_t));
            AddDisplayStrings(vstSelfCalModeComboBox, typeof(afPt_VstSelfCalMode_t));

            // A new configuration starts from the defaults the XML loader uses.
            dccExtAddressSourceComboBox.SelectedItem = TypeConversion.ConvertTypeToDisplayString(afPt_DccCtrlExtAddrSource_t.afPt_DccCtrlExtAddrSourceContinuousCopy);
            vstSelfCalModeComboBox.SelectedItem = TypeConversion.ConvertTypeToDisplayString(HardwareConfiguration.DefaultVstSelfCalMode);
            vstSelfCalTempDeltaTextBox.Text = HardwareConfiguration.DefaultVstSelfCalTempDelta.ToString();

            if (config != null)
            {
                nameTextBox.Text = config.Name;

                HardwareConfiguration.DigitizerConfiguration digitizer = config.Digitizer;
                digitizerModelComboBox.SelectedIndex = (int)digitizer.Model;
                digitizerLoTextBox.Text = digitizer.LoUserString;
                digitizerRfTextBox.Text = digitizer.RfUserString;
                digitizerFrequencyStandardComboBox.SelectedItem = TypeConversion.ConvertTypeToDisplayString(digitizer.FrequencyStandard);
                // The stored flag, not the VST-forced value, as SigGenEditForm shows it.
                digitizerTerminateCheckBox.Checked = digitizer.InternalTerminateFrequencyStandard;

                sigGen = config.SignalGenerator;

                dccDllPathTextBox.Text = config.Dcc.DllPath;
                dccResourceStringTextBox.Text = config.Dcc.ResourceString;
                dccExtAddressSourceComboBox.SelectedItem = TypeConversion.ConvertTypeToDisplayString(config.Dcc.DccCtrlExtAddrSource);

                useSwitchControlCheckBox.Checked = config.SwitchControl.UseSwitchControl;
                switchDllPathTextBox.Text = config.SwitchControl.DllPath;
                switchResourceStringTextBox.Text = config.SwitchControl.ResourceString;

                vstSelfCalModeComboBox.SelectedItem = TypeConversion.ConvertTypeToDisplayString(config.VstSelfCalMode);
                vstSelfCalTempDeltaTextBox.Text = config.VstSelfCalTempDelta.ToString();
            }
            if (newName != null)
            {
                nameTextBox.Text = newName;
            }
            EnableControls();
        }

        /// <summary>
        /// Get the edited hardware configuration
        /// </summary>
        public HardwareConfiguration Result
        {
            get
            {
                HardwareConfiguration.DigitizerConfiguration digitizer = new HardwareConfiguration.DigitizerConfiguration(
                    (HardwareConfiguration.DigitizerModel)digitizerModelComboBox.SelectedIndex,
                    digitizerLoTextBox.Text, digitizerRfTextBox.Text,
                    (FrequencyStandard)FromDisplayString(digitizerFrequencyStandardComboBox, typeof(FrequencyStandard)),
                    digitizerTerminateCheckBox.Checked);
                HardwareConfiguration.DccConfiguration dcc = new HardwareConfiguration.DccConfiguration(
                    dccDllPathTextBox.Text, dccResourceStringTextBox.Text,
                    (afPt_DccCtrlExtAddrSource_t)FromDisplayString(dccExtAddressSourceComboBox, typeof(afPt_DccCtrlExtAddrSource_t)));
                HardwareConfiguration.SwitchControlConfiguration switchControl = new HardwareConfiguration.SwitchControlConfiguration(
                    useSwitchControlCheckBox.Checked, switchDllPathTextBox.Text, switchResourceStringTextBox.Text);
                // Read as the XML loader reads it; OK does not close on a value that fails here,
                // so the default is only seen by a caller that skips OK.
                double tempDelta;
                if (!double.TryParse(vstSelfCalTempDeltaTextBox.Text, out tempDelta))
                {
                    tempDelta = HardwareConfiguration.DefaultVstSelfCalTempDelta;
                }
                return new HardwareConfiguration(nameTextBox.Text, digitizer, sigGen, dcc, switchControl,
                    (afPt_VstSelfCalMode_t)FromDisplayString(vstSelfCalModeComboBox, typeof(afPt_VstSelfCalMode_t)), tempDelta);
            }
        }

        private static void AddDisplayStrings(ComboBox comboBox, Type enumType)
        {
            foreach (object item in Enum.GetValues(enumType))
            {
                comboBox.Items.Add(TypeConversion.ConvertTypeToDisplayString(item));
            }
            comboBox.SelectedIndex = 0;
        }

        private static object FromDisplayString(ComboBox comboBox, Type enumType)
        {
            return TypeConversion.ConvertDisplayStringToType(comboBox.SelectedItem as string, enumType);
        }

        /// <summary>
        /// As for the signal generator, the digitizer LO is used only by the 303x and VST forces
        /// termination on. OK needs a name, the addresses the model uses, a signal generator, a DCC
        /// DLL, and a switch control DLL when switch control is used.
        /// </summary>
        private void EnableControls()
        {
            HardwareConfiguration.DigitizerModel model = (HardwareConfiguration.DigitizerModel)digitizerModelComboBox.SelectedIndex;
            bool useLo = (model == HardwareConfiguration.DigitizerModel.Digitizer303x);
            digitizerLoLabel.Enabled = useLo;
            digitizerLoTextBox.Enabled = useLo;
            digitizerTerminateCheckBox.Enabled = (model != HardwareConfiguration.DigitizerModel.VST);

            sigGenLabel.Text = (sigGen != null) ? sigGen.ToString() : "(Not defined)";

            bool useSwitch = useSwitchControlCheckBox.Checked;
            switchDllPathLabel.Enabled = useSwitch;
            switchDllPathTextBox.Enabled = useSwitch;
            switchDllBrowseButton.Enabled = useSwitch;
            switchResourceStringLabel.Enabled = useSwitch;
            switchResourceStringTextBox.Enabled = useSwitch;

            okButton.Enabled = (nameTextBox.Text.Length > 0)
                && (digitizerRfTextBox.Text.Length > 0) && (!useLo || (digitizerLoTextBox.Text.Length > 0))
                && (sigGen != null)
                && (dccDllPathTextBox.Text.Length > 0)
                && (!useSwitch || (switchDllPathTextBox.Text.Length > 0));
        }

        private void BrowseDll(TextBox textBox, string title)
        {
            OpenFileDialog fileDialog = new OpenFileDialog();
            fileDialog.DefaultExt = "dll";
            fileDialog.Filter = "DLL Files|*.dll|All Files|*.*";
            fileDialog.RestoreDirectory = true;
            fileDialog.Title = title;
            if (fileDialog.ShowDialog(this) == DialogResult.OK)
            {
                textBox.Text = fileDialog.FileName;
            }
        }

        private void textBox_TextChanged(object sender, EventArgs e)
        {
            EnableControls();
        }

        private void digitizerModelComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            EnableControls();
        }

        private void useSwitchControlCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            EnableControls();
        }

        private void sigGenEditButton_Click(object sender, EventArgs e)
        {
            SigGenEditForm form = new SigGenEditForm(sigGen);
            if (form.ShowDialog() == DialogResult.OK)
            {
                sigGen = form.Result;
            }
            EnableControls();
        }

        private void dccDllBrowseButton_Click(object sender, EventArgs e)
        {
            BrowseDll(dccDllPathTextBox, "Select DUT Connection Control DLL");
        }

        private void switchDllBrowseButton_Click(object sender, EventArgs e)
        {
            BrowseDll(switchDllPathTextBox, "Select Switch Control DLL");
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            double tempDelta;
            if (!double.TryParse(vstSelfCalTempDeltaTextBox.Text, out tempDelta))
            {
                MessageBox.Show("Invalid VST self calibration temperature delta");
                // Keeps the dialog open, as UserPreferencesForm does for invalid data.
                DialogResult = DialogResult.None;
            }
        }
    }
}
