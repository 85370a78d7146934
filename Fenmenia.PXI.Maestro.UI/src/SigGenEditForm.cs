/*
 * Lets the user pick a signal generator model and enter its LO, RF and ARB resource strings,
 * frequency standard and termination, starting from an existing configuration or from defaults.
 * The combo boxes are filled from the SigGenModel and FrequencyStandard enums. In EnableControls,
 * the selected model decides which inputs are enabled and which must be non-empty before OK is
 * allowed. Every text change and model change reruns EnableControls, and Result builds a new
 * configuration from the current control values each time it is read.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Fenmenia.PXI.Maestro.UI.Common;

namespace Fenmenia.PXI.Maestro.UI
{
    /// <summary>
    /// Form for editing signal generator configuration details
    /// </summary>
// ReSharper disable once InconsistentNaming
    internal partial class SigGenEditForm : Form
    {
        /// <summary>
        /// Construct the form
        /// </summary>
        /// <param name="config">Configuration to show, or null for defaults</param>
        public SigGenEditForm(HardwareConfiguration.SigGenConfiguration config)
        {
            InitializeComponent();

            // get the display string value for each of the model enums
            var e = Enum.GetValues(typeof(HardwareConfiguration.SigGenModel));
            // Items are added in enum order, so a combo index equals the position in
            // Enum.GetValues. The casts between SelectedIndex and SigGenModel rely on the enum
            // values running 0, 1, 2 and so on.
            foreach (object item in e)
            {
                string s = TypeDescriptor.GetConverter(typeof(HardwareConfiguration.SigGenModel)).ConvertToString(item);
                sigGenModelComboBox.Items.Add(s);
            }
            // With no config, the first model and first frequency standard stay selected.
            sigGenModelComboBox.SelectedIndex = 0;

            e = Enum.GetValues(typeof(FrequencyStandard));
            foreach (object item in e)
            {
                frequencyStandardComboBox.Items.Add(TypeConversion.ConvertTypeToDisplayString(item));
            }
            frequencyStandardComboBox.SelectedIndex = 0;

            if (config != null)
            {
                sigGenModelComboBox.SelectedIndex = (int)config.Model;

                rfTextBox.Text = config.RfUserString;
                loTextBox.Text = config.LoUserString;
                arbTextBox.Text = config.ArbUserString;

                // The standard is matched by its display string, so an item is only selected if
                // the converter yields the same text as when the list was filled.
                frequencyStandardComboBox.SelectedItem =  TypeConversion.ConvertTypeToDisplayString(config.FrequencyStandard);
                terminateCheckBox.Checked = config.InternalTerminateFrequencyStandard;
            }

            // Run once so the OK button and field enabling reflect the initial values before the
            // user edits anything.
            EnableControls();
        }

        /// <summary>
        /// Get the edited signal generator configuration
        /// </summary>
        public HardwareConfiguration.SigGenConfiguration Result
        {
            get
            {
                // The display string is converted back to the enum. The text of disabled boxes is
                // still passed on unchanged.
                var selected = frequencyStandardComboBox.SelectedItem as string;
                var freqStd = (FrequencyStandard)TypeConversion.ConvertDisplayStringToType(selected, typeof(FrequencyStandard));
                var model = (HardwareConfiguration.SigGenModel) sigGenModelComboBox.SelectedIndex;
                return new HardwareConfiguration.SigGenConfiguration(model, 
                                                                     loTextBox.Text, rfTextBox.Text, arbTextBox.Text,
                    freqStd, 
                    terminateCheckBox.Checked);
            }
        }

        /// <summary>
        /// 305x needs RF and ARB and disables LO. VST needs only RF and disables LO, ARB and
        /// termination. Any other model needs RF and LO and disables ARB. Any non-empty text
        /// counts, including whitespace.
        /// </summary>
        private void EnableControls()
        {
            var model = (HardwareConfiguration.SigGenModel) sigGenModelComboBox.SelectedIndex;
            if (model == HardwareConfiguration.SigGenModel.SigGen305x)
            {
                okButton.Enabled = (rfTextBox.Text.Length > 0) && (arbTextBox.Text.Length > 0);
                loLabel.Enabled = false;
                loTextBox.Enabled = false;
                arbLabel.Enabled = true;
                arbTextBox.Enabled = true;
                terminateLabel.Enabled = true;
                terminateCheckBox.Enabled = true;
            }
            else if (model == HardwareConfiguration.SigGenModel.VST)
            {
                okButton.Enabled = (rfTextBox.Text.Length > 0);
                loLabel.Enabled = false;
                loTextBox.Enabled = false;
                arbLabel.Enabled = false;
                arbTextBox.Enabled = false;
                terminateLabel.Enabled = false;
                terminateCheckBox.Enabled = false;
            }
            else
            {
                okButton.Enabled = (rfTextBox.Text.Length > 0) && (loTextBox.Text.Length > 0);
                loLabel.Enabled = true;
                loTextBox.Enabled = true;
                arbLabel.Enabled = false;
                arbTextBox.Enabled = false;
                terminateLabel.Enabled = true;
                terminateCheckBox.Enabled = true;
            }
        }

        /// <summary>
        /// All three text boxes and the model combo rerun EnableControls, so OK tracks every edit.
        /// </summary>
        private void rfTextBox_TextChanged(object sender, EventArgs e)
        {
            EnableControls();
        }

        private void loTextBox_TextChanged(object sender, EventArgs e)
        {
            EnableControls();
        }

        private void arbTextBox_TextChanged(object sender, EventArgs e)
        {
            EnableControls();
        }

        private void sigGenComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            EnableControls();
        }
    }
}
