using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace Fenmenia.PXI.Maestro.UI
{
    public partial class LossCalibrationForm : Form
    {
        #region Private member variables
        private UserPreferences userPreferences = null;
        private SystemConfiguration systemConfiguration = null;
        private LossCalibrationProgressForm progressForm = null;
        #endregion

        #region FrequencyLoss class
        /// <summary>
        /// One row of the frequency-dependent loss table: a frequency and the losses at it. NaN in
        /// Loss marks an empty entry. The array is stored as given, not copied.
        /// </summary>
        public class FrequencyLoss
        {
            private double frequency;
            private double[] loss;

            public FrequencyLoss(double frequency, double[] loss)
            {
                this.frequency = frequency;
                this.loss = loss;
            }

            public double Frequency
            {
                get { return frequency; }
            }

            public double[] Loss
            {
                get { return loss; }
            }
        }
        #endregion

        #region Configuration class
        /// <summary>
        /// A hardware configuration plus a flag saying whether it came from the system
        /// configuration or from the user preferences. The flag is part of ToString and therefore
        /// part of the selection identity.
        /// </summary>
        public class Configuration
        {
            private HardwareConfiguration config;
            private bool isSystemConfiguration;

            public Configuration(HardwareConfiguration config, bool isSystemConfiguration)
            {
                this.config = config;
                this.isSystemConfiguration = isSystemConfiguration;
            }

            public HardwareConfiguration HardwareConfiguration
            {
                get { return config; }
            }

            public bool IsSystemConfiguration
            {
                get { return isSystemConfiguration; }
            }

            public override string ToString()
            {
                // This text is the identity used to restore a selection after the list is rebuilt.
                // Two entries with the same name and origin cannot be told apart, so the first one
                // in the list wins.
                return string.Format("{1}: {0}", config.Name, isSystemConfiguration ? "System" : "User");
            }
        }
        #endregion

        #region Constructors and destructors
        /// <summary>
        /// Constructs a new Loss Calibration form.
        /// </summary>
        /// <param name="userPreferences"></param>
        /// <param name="systemConfiguration"></param>
        public LossCalibrationForm(UserPreferences userPreferences, SystemConfiguration systemConfiguration)
        {
            this.userPreferences = userPreferences;
            this.systemConfiguration = systemConfiguration;

            InitializeComponent();
            // This must run after InitializeComponent, which creates hardwareComboBox. It throws
            // ApplicationException when neither source holds a configuration, and that exception
            // escapes the constructor.
            UpdateHardwareConfigurationList(true);

            // Default losses are set after the list is filled. EnableControls then runs once more
            // explicitly, because Start stays disabled until template and output files are chosen.
            dutPortLossTextBox.Text = "0";
            dutCableLossTextBox.Text = "0.5";
            EnableControls();
        }
        #endregion

        protected override void OnShown(EventArgs e)
        {
            // The list is rebuilt here with initial = false so the current selection is kept. This
            // runs before base.OnShown, so Shown handlers already see the refreshed list.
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
            if(!initial)
            {
                // On the refresh from OnShown, the selection is remembered by its display text
                // ("System: name" or "User: name"), because the list is rebuilt with new
                // Configuration wrappers and the old object will not be found again.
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

            // Index 0 is selected before any matching, so the combo keeps a valid selection when
            // neither the previous item nor the execution-settings item is found.
            hardwareComboBox.SelectedIndex = 0;

            // Preserve the previously selected hardware configuration
            {
                bool selectionMatched = false;
                if (lastItem != null)
                {
                    foreach (LossCalibrationForm.Configuration config in hardwareComboBox.Items)
                    {
                        if (config.ToString() == lastItem.ToString())
                        {
                            hardwareComboBox.SelectedItem = config;
                            selectionMatched = true;
                            break;
                        }
                    }
                }

                if (!selectionMatched)
                {
                    if (userPreferences != null && userPreferences.ExecutionSettings != null)
                    {
                        ExecutionSettings.Configuration selectedHardwareConfig = userPreferences.ExecutionSettings.HardwareConfiguration;
                        if (selectedHardwareConfig != null)
                        {
                            foreach (LossCalibrationForm.Configuration config in hardwareComboBox.Items)
                            {
                                // The match works only while
                                // ExecutionSettings.Configuration.ToString produces the same
                                // "System: name" / "User: name" text as Configuration.ToString
                                // here.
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

        /// <summary>
        /// Enables or disables the controls on the form as appropriate.
        /// </summary>
        private void EnableControls()
        {
            // Start needs the DUT port loss, template, output file and a hardware selection. These
            // are emptiness checks only; numbers are parsed when Start is clicked.
            bool enableStart = (dutPortLossTextBox.Text.Length > 0)
                                && (templateFileTextBox.Text.Length > 0)
                                && (outputFileTextBox.Text.Length > 0)
                                && (hardwareComboBox.SelectedIndex >= 0);

            if (fixedCableLossRadioButton.Checked)
            {
                if (dutCableLossTextBox.Text.Length == 0)
                {
                    enableStart = false;
                }
            }
            else if (lossListView.Items.Count < 1)
            {
                enableStart = false;
            }

            // If using a file for signal generator system calibration then make sure we have a valid filename
            if (updateSigGenOffsetsCheckBox.Checked)
            {
                if (sigGenOffsetFileTextBox.Text.Length == 0)
                {
                    enableStart = false;
                }
            }

            // If using a file for digitizer system calibration then make sure we have a valid filename
            if (updateDigitizerOffsetsCheckBox.Checked)
            {
                if (digitizerOffsetFileTextBox.Text.Length == 0)
                {
                    enableStart = false;
                }
            }

            startButton.Enabled = enableStart;

            // Loss calibration
            dutCableLossTextBox.Enabled = fixedCableLossRadioButton.Checked;
            // The controls of the mode that is not chosen are disabled, but their contents are
            // kept. Switching back restores the earlier list or text.
            lossListView.Enabled = !fixedCableLossRadioButton.Checked;
            extrapolateDutCableLossCheckBox.Enabled = !fixedCableLossRadioButton.Checked;
            addLossButton.Enabled = !fixedCableLossRadioButton.Checked;
            removeLossButton.Enabled = (!fixedCableLossRadioButton.Checked && (lossListView.SelectedIndices.Count > 0));
            importButton.Enabled = !fixedCableLossRadioButton.Checked;

            // Sig gen system offsets
            // Enable only if we are updating the sig gen system offsets
            bool enableSigGenSystem = updateSigGenOffsetsCheckBox.Checked;
            sigGenOffsetFileLabel.Enabled = enableSigGenSystem;
            sigGenOffsetFileTextBox.Enabled = enableSigGenSystem;
            browseSigGenOffsetFileButton.Enabled = enableSigGenSystem;
            useSigGenOffsetAsOffsetCheckBox.Enabled = enableSigGenSystem;
            extrapolateSigGenOffsetsCheckBox.Enabled = enableSigGenSystem;

            // Digitizer system offsets
            // Enable only if we are updating the digitizer system offsets
            bool enableDigitizerSystem = updateDigitizerOffsetsCheckBox.Checked;
            digitizerOffsetFileLabel.Enabled = enableDigitizerSystem;
            digitizerOffsetFileTextBox.Enabled = enableDigitizerSystem;
            browseDigitizerOffsetFileButton.Enabled = enableDigitizerSystem;
            useDigitizerOffsetAsOffsetCheckBox.Enabled = enableDigitizerSystem;
            extrapolateDigitizerOffsetsCheckBox.Enabled = enableDigitizerSystem;
        }

        /// <summary>
        /// Invoked when the signal generator system offset checkbox is changed.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void updateSigGenOffsetsCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            EnableControls();
        }

        /// <summary>
        /// Invoked when the digitizer system offset checkbox is changed.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void updateDigitizerOffsetsCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            EnableControls();
        }

        /// <summary>
        /// Invoked when the signal generator system offsets file is changed.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void sigGenOffsetFileTextBox_TextChanged(object sender, EventArgs e)
        {
            EnableControls();
        }

        /// <summary>
        /// Invoked when the digitizer system offsets file is changed.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void digitizerOffsetFileTextBox_TextChanged(object sender, EventArgs e)
        {
            EnableControls();
        }

        /// <summary>
        /// Invoked when the user modifies the calibration template file.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void templateFileTextBox_TextChanged(object sender, EventArgs e)
        {
            EnableControls();
        }

        /// <summary>
        /// Invoked when the user modifies the output file.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void outputFileTextBox_TextChanged(object sender, EventArgs e)
        {
            EnableControls();
        }

        /// <summary>
        /// Invoked when the user modifies the reference cable loss value.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void referenceCableLossTextBox_TextChanged(object sender, EventArgs e)
        {
            EnableControls();
        }

        /// <summary>
        /// Invoked when the user modifies the DUT port loss value.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dutPortLossTextBox_TextChanged(object sender, EventArgs e)
        {
            EnableControls();
        }

        /// <summary>
        /// Invoked when the user modifies the DUT cable loss value.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dutCableLossTextBox_TextChanged(object sender, EventArgs e)
        {
            EnableControls();
        }

        /// <summary>
        /// Invoked when the user clicks the Browse button to select a calibration template file.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void browseTemplateFileButton_Click(object sender, EventArgs e)
        {
            if (browseTemplateFileDialog.ShowDialog(this) == DialogResult.OK)
            {
                templateFileTextBox.Text = browseTemplateFileDialog.FileName;
            }
            // This also runs when the dialog is cancelled. The text is unchanged then, so the
            // state only recomputes.
            EnableControls();
        }

        /// <summary>
        /// Invoked when the user clicks the Browse button to select the output file.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void browseOutputFileButton_Click(object sender, EventArgs e)
        {
            if (browseOutputFileDialog.ShowDialog(this) == DialogResult.OK)
            {
                outputFileTextBox.Text = browseOutputFileDialog.FileName;
            }
            EnableControls();
        }

        /// <summary>
        /// Invoked when the user selects or deselects the "Fixed" cable loss option.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void fixedCableLossRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            EnableControls();
        }

        /// <summary>
        /// Invoked when the user selects or deselects the "Variable" vable loss option.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void variableCableLossRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            EnableControls();
        }

        /// <summary>
        /// Invoked when the list of cable losses is changed.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lossListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            EnableControls();
        }

        /// <summary>
        /// Invoked when the user clicks the "Add Loss" button.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void addLossButton_Click(object sender, EventArgs e)
        {
            AddLossForm addLossFormcs = new AddLossForm();
            if (addLossFormcs.ShowDialog() == DialogResult.OK)
            {
                LossCalibrationForm.FrequencyLoss frequencyLoss = new LossCalibrationForm.FrequencyLoss(addLossFormcs.Frequency, addLossFormcs.Loss);

                // The losses are joined for display with NaN shown as an empty slot, so column
                // positions stay visible. For example {1.2, NaN, 0.8} becomes "1.2, , 0.8".
                string lossString = "";
                bool first = true;
                foreach(double l in addLossFormcs.Loss)
                {
                    double loss = (double)l;
                    if (!first)
                    {
                        lossString = lossString + ", ";
                    }

                    if (!double.IsNaN(loss))
                    {
                        lossString = lossString + loss;
                    }
                    first = false;
                }

                ListViewItem listItem = new ListViewItem(new string[]{ addLossFormcs.Frequency.ToString(), lossString});
                // startButton_Click reads the values from Tag, not from the displayed text, so
                // every item in lossListView must carry a FrequencyLoss.
                listItem.Tag = frequencyLoss;
                lossListView.Items.Add(listItem);
                EnableControls();
            }
        }

        /// <summary>
        /// Invoked when the user clicks the "Remove Loss" button.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void removeLossButton_Click(object sender, EventArgs e)
        {
            // MultiSelect is false on lossListView, so at most one item is selected here.
            foreach(ListViewItem item in lossListView.SelectedItems)
            {
                lossListView.Items.Remove(item);
            }
            EnableControls();
        }

        /// <summary>
        /// Invoked when the user clicks the "Import" button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void importButton_Click(object sender, EventArgs e)
        {
            if (importDutCableLossFileDialog.ShowDialog(this) == DialogResult.OK)
            {
                ImportDutCableLoss(importDutCableLossFileDialog.FileName);
            }
            EnableControls();
        }

        /// <summary>
        /// Imports the DUT cable loss points from a file.
        /// </summary>
        /// <param name="filename"></param>
        private void ImportDutCableLoss(string filename)
        {
            List<double> frequencyTable;
            List<List<double>> lossTable;

            if (!LoadCsvFile(filename, out frequencyTable, out lossTable))
            {
                return;
            }

            // Remove existing points from the list view
            lossListView.Items.Clear();

            // Add each point to the list view
            for (int i = 0; i < frequencyTable.Count; i++)
            {
                string lossString = "";
                bool first = true;
                foreach (double loss in lossTable[i])
                {
                    if (!first)
                    {
                        lossString = lossString + ", ";
                    }

                    if (!double.IsNaN(loss))
                    {
                        lossString = lossString + loss;
                    }
                    first = false;
                }

                ListViewItem listItem = new ListViewItem(new string[] { frequencyTable[i].ToString(), lossString });
                // The row's loss list is copied to a new array, so the FrequencyLoss does not
                // share storage with lossTable.
                listItem.Tag = new LossCalibrationForm.FrequencyLoss(frequencyTable[i], lossTable[i].ToArray());
                lossListView.Items.Add(listItem);
            }
        }

        /// <summary>
        /// Invoked when the user clicks the "Browse..." button to select the file for the sig gen system offset
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void browseSigGenOffsetFileButton_Click(object sender, EventArgs e)
        {
            if (browseSigGenOffsetsFileDialog.ShowDialog(this) == DialogResult.OK)
            {
                sigGenOffsetFileTextBox.Text = browseSigGenOffsetsFileDialog.FileName;
            }
            EnableControls();
        }

        /// <summary>
        /// Invoked when the user clicks the "Browse..." button to select the file for the digitizer system offset
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void browseDigitizerOffsetFileButton_Click(object sender, EventArgs e)
        {
            if (browseDigitizerOffsetsFileDialog.ShowDialog(this) == DialogResult.OK)
            {
                digitizerOffsetFileTextBox.Text = browseDigitizerOffsetsFileDialog.FileName;
            }
            EnableControls();
        }

        /// <summary>
        /// Invoked when the user clicks the "Start" button to begin the loss calibration process.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void startButton_Click(object sender, EventArgs e)
        {
            double dutPortLoss;

            bool updateSigGenSystemOffsets = updateSigGenOffsetsCheckBox.Checked;
            bool updateDigitizerSystemOffsets = updateDigitizerOffsetsCheckBox.Checked;

            double[] calibrationLosses = new double[0];
            List<double> calibrationLossFrequencyTable = new List<double>();
            List<double[]> calibrationLossTable = new List<double[]>();

            List<double> sigGenOffsetFrequencyTable = new List<double>();
            List<double> sigGenOffsetTable = new List<double>();

            List<double> digitizerOffsetFrequencyTable = new List<double>();
            List<double> digitizerOffsetTable = new List<double>();

            // Check the input parameters
            if (!double.TryParse(dutPortLossTextBox.Text, out dutPortLoss))
            {
                MessageBox.Show("Illegal DUT Port Loss");
                return;
            }

            // Determine the cable loss calibration data to use.  Parse the loss and store in an array if appropriate.
            if (fixedCableLossRadioButton.Checked)
            {
                // Fixed loss
                string[] dutCableLossStrings = dutCableLossTextBox.Text.Split(new char[] { ',' });
                List<double> dutCableLosses = new List<double>();
                foreach (string dutCableLossString in dutCableLossStrings)
                {
                    double dutCableLoss;
                    if (!double.TryParse(dutCableLossString, out dutCableLoss))
                    {
                        MessageBox.Show("Illegal DUT Cable Loss");
                        return;
                    }
                    dutCableLosses.Add(dutCableLoss);
                }

                calibrationLosses = dutCableLosses.ToArray();
            }
            else
            {
                // Frequency-dependent loss
                calibrationLosses = new double[]{0};

                List<LossCalibrationForm.FrequencyLoss> frequencyLossList = new List<LossCalibrationForm.FrequencyLoss>();
                // Copy the frequency-losses into a list
                foreach (ListViewItem item in lossListView.Items)
                {
                    frequencyLossList.Add(item.Tag as LossCalibrationForm.FrequencyLoss);
                }
                // Sort the frequency-losses by frequency
                frequencyLossList.Sort(CompareFrequencyLoss);

                // Extract the calibration losses into the separate frequency and loss tables
                foreach (LossCalibrationForm.FrequencyLoss frequencyLoss in frequencyLossList)
                {
                    calibrationLossFrequencyTable.Add(frequencyLoss.Frequency);
                    calibrationLossTable.Add(frequencyLoss.Loss);
                }
            }

            // Check if we are updating the signal generator system offsets and load the offset file if so
            if (updateSigGenSystemOffsets)
            {
                List<List<double>> lossTemp;
                // LoadCsvFile has already shown its own error message when it returns false, so
                // the handler only needs to return.
                if (!LoadCsvFile(sigGenOffsetFileTextBox.Text, out sigGenOffsetFrequencyTable, out lossTemp))
                {
                    return;
                }
                // An offset file with no usable rows, for example only blank lines, is rejected
                // here rather than passed to the calibrator as an empty table.
                if (sigGenOffsetFrequencyTable.Count == 0)
                {
                    MessageBox.Show("No Signal Generator Offsets defined");
                    return;
                }

                // Check that a single offset value is defined at each frequency
                foreach (List<double> lossList in lossTemp)
                {
                    // Each offset row must hold exactly one value after the frequency. A row
                    // "1e9,0.3" passes and "1e9,0.3,0.4" is rejected. A row "1e9," gives one NaN
                    // value and also passes.
                    if (lossList.Count != 1)
                    {
                        MessageBox.Show("Multiple Signal Generator Offsets defined for single frequency");
                        return;
                    }
                    sigGenOffsetTable.Add(lossList[0]);
                }
            }

            // Check if we are updating the digitizer system offsets and load the offset file if so
            if (updateDigitizerSystemOffsets)
            {
                List<List<double>> lossTemp;
                if (!LoadCsvFile(digitizerOffsetFileTextBox.Text, out digitizerOffsetFrequencyTable, out lossTemp))
                {
                    return;
                }
                if (digitizerOffsetFrequencyTable.Count == 0)
                {
                    MessageBox.Show("No Digitizer Offsets defined");
                    return;
                }

                // Check that a single offset value is defined at each frequency
                foreach (List<double> lossList in lossTemp)
                {
                    if (lossList.Count != 1)
                    {
                        MessageBox.Show("Multiple Digitizer Offsets defined for single frequency");
                        return;
                    }
                    digitizerOffsetTable.Add(lossList[0]);
                }
            }

            LossCalibrationForm.Configuration config = hardwareComboBox.SelectedItem as LossCalibrationForm.Configuration;
            HardwareConfiguration hardwareConfiguration = config.HardwareConfiguration;
            string dccDllPath = hardwareConfiguration.Dcc.DllPath;
            string dccResourceString = hardwareConfiguration.Dcc.ResourceString;
            // The DCC resource string is split on ';'. The first part is always the port set map.
            // When there are fewer than three parts, Connections stays null.
            string[] resourceStrings = dccResourceString.Split(new char[] { ';' });
            string portSetMap = resourceStrings[0];
            string Connections = null;

            if (resourceStrings.Length > 2)
            {
                Connections = resourceStrings[1];
                for (int i = 2; i < resourceStrings.Length - 1; i++)
                {
                    Connections = Connections + ";" + resourceStrings[i];
                }
            }

            bool digitizerRfEnableInternalRef = (hardwareConfiguration.Digitizer.FrequencyStandard == Common.FrequencyStandard.Internal);
            bool sigGenRfEnableInternalRef = (hardwareConfiguration.SignalGenerator.FrequencyStandard == Common.FrequencyStandard.Internal);

            bool digitizerRfTerminateRef = hardwareConfiguration.Digitizer.TerminateFrequencyStandard;
            bool sigGenRfTerminateRef = hardwareConfiguration.SignalGenerator.TerminateFrequencyStandard;

            // The progress form is created once and reused on later runs. It is only hidden, never
            // closed, after each run.
            if (progressForm == null)
            {
                progressForm = new LossCalibrationProgressForm();
            }
            progressForm.StartPosition = FormStartPosition.Manual;
            // Centres the progress form over this form. For example, with this form at X = 100 and
            // width 588, and a progress form 300 wide, X = 100 + (588 - 300) / 2 = 244.
            progressForm.Location = new Point(this.Location.X + (this.Width - progressForm.Width) / 2, this.Location.Y + (this.Height - progressForm.Height) / 2);

            progressForm.Show();
            try
            {
                // Calibrate runs synchronously on the UI thread, so this form does not respond
                // until it returns. Progress is shown only through ProgressCallback.
                Fenmenia.PXI.Maestro.UI.LossCalibration calibrator = new Fenmenia.PXI.Maestro.UI.LossCalibration();
                calibrator.Calibrate(dccDllPath, hardwareConfiguration.Digitizer.LoResourceString, hardwareConfiguration.Digitizer.RfResourceString, hardwareConfiguration.SignalGenerator.LoResourceString, hardwareConfiguration.SignalGenerator.RfResourceString, portSetMap, Connections, templateFileTextBox.Text, outputFileTextBox.Text, digitizerRfEnableInternalRef ? Common.AFBOOL.True : Common.AFBOOL.False, digitizerRfTerminateRef ? Common.AFBOOL.True : Common.AFBOOL.False, sigGenRfEnableInternalRef ? Common.AFBOOL.True : Common.AFBOOL.False, sigGenRfTerminateRef ? Common.AFBOOL.True : Common.AFBOOL.False, dutPortLoss, calibrationLosses, 0.0, 0.0, 0.0, calibrationLossFrequencyTable.ToArray(), calibrationLossTable.ToArray(), extrapolateDutCableLossCheckBox.Checked, updateSigGenSystemOffsets, 0.0, sigGenOffsetFrequencyTable.ToArray(), sigGenOffsetTable.ToArray(), extrapolateSigGenOffsetsCheckBox.Checked, updateDigitizerSystemOffsets, 0.0, digitizerOffsetFrequencyTable.ToArray(), digitizerOffsetTable.ToArray(), extrapolateDigitizerOffsetsCheckBox.Checked, ProgressCallback);
            }
            catch (Exception exception)
            {
                MessageBox.Show(string.Format("Exception occurred: {0}", exception.Message));
            }
            // Every exception from Calibrate is caught above, so the progress form is hidden on
            // both success and failure.
            progressForm.Hide();
        }

        /// <summary>
        /// Called by the calibration library to update the progress form.
        /// </summary>
        /// <param name="message"></param>
        private void ProgressCallback(string message)
        {
            // Refresh forces an immediate repaint, because the UI thread is busy inside Calibrate
            // and would not otherwise process paint messages.
            progressForm.Message = message;
            progressForm.Refresh();
        }

        /// <summary>
        /// Comparison method used to sort the frequency/loss pairs loaded from the calibration loss file.
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        /// <returns></returns>
        private int CompareFrequencyLoss(LossCalibrationForm.FrequencyLoss a, LossCalibrationForm.FrequencyLoss b)
        {
            // Gives ascending frequency order and returns 0 for equal frequencies.
            if (a.Frequency == b.Frequency)
            {
                return 0;
            }
            else
            {
                return (a.Frequency > b.Frequency) ? 1 : -1;
            }
        }

        /// <summary>
        /// Loads a CSV (Comma-Separated Value) file and extracts the data in it
        /// The frequency values for each channel are returned in the freqTable
        /// and the losses as a list in lossTable.
        /// </summary>
        /// <param name="filename"></param>
        /// <param name="frequencyTable"></param>
        /// <param name="lossTable"></param>
        /// <returns></returns>
        private static bool LoadCsvFile(string filename, out List<double> frequencyTable, out List<List<double>> lossTable)
        {
            // The out lists are assigned before the try block, so callers always receive non-null
            // lists. After a failure they may hold rows parsed before the error.
            frequencyTable = new List<double>();
            lossTable = new List<List<double>>();
            StreamReader reader = null;

            try
            {
                reader = new StreamReader(filename);

                string line;
                int lineNumber = 1;
                while ((line = reader.ReadLine()) != null)
                {
                    string[] fields = line.Split(new char[] { ',' });
                    // Lines with fewer than two comma-separated fields are skipped silently, such
                    // as blank lines or a lone value. A text header with two or more fields fails
                    // to parse and aborts the whole load.
                    if (fields.Length >= 2)
                    {
                        bool isFrequency = true;
                        string fieldType = "Frequency";
                        double frequency = 0.0;
                        List<double> losses = new List<double>();
                        // The first field is the frequency and all later fields are losses. For
                        // example "1e9,0.5,,0.7" gives frequency 1e9 and losses {0.5, NaN, 0.7}.
                        // An empty field is stored as NaN rather than rejected.
                        foreach (string field in fields)
                        {
                            double value;

                            // If the element is empty then set it to NaN
                            if (field.Trim().Length == 0)
                            {
                                value = double.NaN;
                            }
                            else if (!double.TryParse(field, out value))
                            {
                                throw new ApplicationException(string.Format("Illegal {0} value: {1} on line {2}", fieldType, field, lineNumber));
                            }
                            if (isFrequency)
                            {
                                frequency = value;
                            }
                            else
                            {
                                losses.Add(value);
                            }
                            fieldType = "Loss";
                            isFrequency = false;
                        }

                        frequencyTable.Add(frequency);
                        lossTable.Add(losses);

                        lineNumber++;
                    }
                }

            }
            catch (Exception exception)
            {
                MessageBox.Show("Error importing DUT cable loss data: " + exception.Message);
                return false;
            }
            finally
            {
                // The reader is closed in finally, so the file is released even when parsing
                // throws.
                if (reader != null)
                {
                    reader.Close();
                }
            }
            return true;
        }

    }
}
