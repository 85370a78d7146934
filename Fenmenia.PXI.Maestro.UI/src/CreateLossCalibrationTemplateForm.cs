/*
 * Lets the user build a loss calibration template. After a hardware configuration is chosen and a
 * Dcc is created from it, the form keeps one frequency list and one enabled-port array for every
 * pair of modulation type and direction. Start passes the non-empty pairs, with the Dcc, to
 * LossCalibration.CreateTemplate. The list box shows only the pair picked in the two combo boxes,
 * and SelectData copies its edits back into the shared data dictionary on each switch, converting
 * between MHz on screen and Hz in storage. Selection events do no work until OnLoad has booted the
 * Dcc and OnShown has set initialised.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace Fenmenia.PXI.Maestro.UI
{
    public class CreateLossCalibrationTemplateForm : Form
    {

        /// <summary>
        /// Both are passed on to the hardware selection dialog that OnLoad shows.
        /// </summary>
        private UserPreferences userPreferences;
        private SystemConfiguration systemConfiguration;
        private LossCalibrationProgressForm progressForm;
        private SelectLossCalibrationTemplateHardwareForm selectForm;
        /// <summary>
        /// Created by BootDcc, used for the port count and template creation, and destroyed in
        /// OnClosed.
        /// </summary>
        private Dcc dcc;

        /// <summary>
        /// Index i is the check box for port i; port0CheckBox from the designer is entry 0, and
        /// ConfigurePorts adds or removes the rest to match the Dcc port count.
        /// </summary>
        private List<CheckBox> portCheckBoxes = new List<CheckBox>();
        /// <summary>
        /// Holds one TemplateData for every modulation and direction pair, filled by the
        /// constructor, so lookups like data[mod][dir] never miss a key. Frequencies here are in
        /// Hz.
        /// </summary>
        Dictionary<DccCalModulationType, Dictionary<DccCalDirection, LossCalibration.TemplateData>> data =
            new Dictionary<DccCalModulationType, Dictionary<DccCalDirection, LossCalibration.TemplateData>>();

        /// <summary>
        /// The pair whose data the list box currently shows; SelectData(true) saves into this pair
        /// before loading the newly selected one.
        /// </summary>
        private DccCalModulationType currentModulationType;
        private DccCalDirection currentDirection;
        /// <summary>
        /// Stays false until OnShown, so SelectData ignores the selection-changed events fired
        /// while the constructor fills the combo boxes and while ConfigurePorts runs during OnLoad.
        /// </summary>
        private bool initialised = false;

        public CreateLossCalibrationTemplateForm(UserPreferences userPreferences, SystemConfiguration systemConfiguration)
        {
            this.userPreferences = userPreferences;
            this.systemConfiguration = systemConfiguration;
 
            InitializeComponent();            

            // Initialise
            foreach (DccCalModulationType modulation in Enum.GetValues(typeof(DccCalModulationType)))
            {
                foreach (DccCalDirection direction in Enum.GetValues(typeof(DccCalDirection)))
                {
                    // Each pair starts with an empty frequency list and null enabled ports;
                    // ConfigurePorts later sizes the port array to the Dcc port count.
                    LossCalibration.TemplateData td = new LossCalibration.TemplateData(direction, modulation, null, new double[] { });
                    Dictionary<DccCalDirection, LossCalibration.TemplateData> directionData;
                    if (data.ContainsKey(modulation))
                        directionData = data[modulation];
                    else
                    {
                        directionData = new Dictionary<DccCalDirection, LossCalibration.TemplateData>();
                        data.Add(modulation, directionData);
                    }
                    directionData.Add(direction, td);
                }
            }

            portCheckBoxes.Add(port0CheckBox);

            foreach ( DccCalModulationType standard in Enum.GetValues(typeof(DccCalModulationType)))
            {
                standardComboBox.Items.Add(standard);
            }

            // Setting SelectedIndex raises SelectedIndexChanged, which reaches SelectData but
            // returns at once because initialised is still false.
            if (standardComboBox.Items.Count > 0)
                standardComboBox.SelectedIndex = 0;

            foreach (DccCalDirection direction in Enum.GetValues(typeof(DccCalDirection)))
            {
                directionComboBox.Items.Add(direction);
            }

            if (directionComboBox.Items.Count > 0)
                directionComboBox.SelectedIndex = 0;

            EnableControls();
        }

        /// <summary>
        /// Repeats the hardware selection dialog until a Dcc boots, so a failed boot lets the user
        /// pick again. Cancel closes this form with DialogResult.Cancel and returns before
        /// base.OnLoad, so the form is never shown.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            if (selectForm == null)
                selectForm = new SelectLossCalibrationTemplateHardwareForm(userPreferences, systemConfiguration);
            do
            {
                if (selectForm.ShowDialog() == DialogResult.Cancel)
                {
                    DialogResult = DialogResult.Cancel;
                    Close();
                    return;
                }
            } while (!BootDcc(selectForm.HardwareConfiguration, selectForm));

            base.OnLoad(e);
        }

        protected override void OnShown(EventArgs e)
        {
            // The combo boxes were set to index 0 in the constructor, so SelectedItem is not null
            // here.
            currentModulationType = (DccCalModulationType)standardComboBox.SelectedItem;
            currentDirection = (DccCalDirection)directionComboBox.SelectedItem;
            initialised = true;
            // First real display: loads the list box and check boxes from the selected pair
            // without saving anything back.
            SelectData(false);
            base.OnShown(e);
        }

        protected override void OnClosed(EventArgs e)
        {
            // The Dcc is released after the base close handling and set to null so it is not
            // destroyed twice.
            base.OnClosed(e);
            if (dcc != null)
            {
                dcc.Destroy();
                dcc = null;
            }
        }


        /// <summary>
        /// Returns true once the Dcc is created and the ports are configured. Any exception from
        /// the constructor or from ConfigurePorts is shown in a message box and gives false, which
        /// makes OnLoad show the selection dialog again.
        /// </summary>
        private bool BootDcc(HardwareConfiguration hardwareConfiguration, Form placeHolder)
        {
            hardwareConfigurationLabel.Text = hardwareConfiguration.Name;
            string dllName = hardwareConfiguration.Dcc.DllPath;
            string resourceString = hardwareConfiguration.Dcc.ResourceString;

            // Remove any extra optionStrings
            int semiColon = resourceString.LastIndexOf(';');
            // Only the text from the last semicolon on is cut, so "a;b;c" becomes "a;b". A
            // semicolon at index 0 leaves the string unchanged.
            if (semiColon > 0)
                resourceString = resourceString.Substring(0, semiColon);

            // The progress form is centred over the selection dialog, which is still the window
            // the user sees.
            ShowProgressForm(placeHolder);

            // Startup
            try
            {
                ProgressCallback("Creating/Initializing DCC ... ");
                {
                    dcc = new Dcc(dllName, resourceString);
                }
                progressForm.Hide();

                ConfigurePorts();

                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(string.Format("Failed to create DCC: {0}", ex.Message));
                progressForm.Hide();
                return false;
            }
        }

        /// <summary>
        /// Makes every stored port array, and the row of check boxes, match the Dcc port count.
        /// Arrays are padded with True or truncated, and check boxes are removed from the end or
        /// added after the last.
        /// </summary>
        void ConfigurePorts()
        {
            // The port count of Dcc index 0 decides the size for every pair.
            int portCount = dcc.PortCount_Get(0);
            foreach (DccCalModulationType modulation in Enum.GetValues(typeof(DccCalModulationType)))
            {
                foreach (DccCalDirection direction in Enum.GetValues(typeof(DccCalDirection)))
                {
                    LossCalibration.TemplateData td = data[modulation][direction];

                    List<Fenmenia.PXI.Maestro.UI.Common.AFBOOL> enabledPortsList = new List<Common.AFBOOL>();

                    if (td.EnabledPorts != null)
                        enabledPortsList.AddRange(td.EnabledPorts);

                    // Ports the stored array has no entry for default to enabled. For example, a
                    // 2-entry array with 4 ports becomes [x, y, True, True].
                    while (enabledPortsList.Count < portCount)
                        enabledPortsList.Add(Common.AFBOOL.True);

                    if (enabledPortsList.Count > portCount)
                        enabledPortsList.RemoveRange(portCount, enabledPortsList.Count - portCount);

                    td.EnabledPorts = enabledPortsList.ToArray();
                }
            }
                
            {
                int i = portCheckBoxes.Count;
                // Removes from the highest index down. With a port count of 0, port0CheckBox is
                // removed as well.
                while (i > portCount)
                {
                    --i;
                    CheckBox cb = portCheckBoxes[i];
                    Controls.Remove(cb);
                    portCheckBoxes.Remove(cb);
                }

                for (i = portCheckBoxes.Count; i < portCount; ++i)
                {
                    CheckBox cb = new CheckBox();
                    cb.Text = string.Format("{0}", i);
                    cb.CheckAlign = ContentAlignment.MiddleLeft;
                    cb.AutoSize = true;                  
                    // At least 8 boxes per row, and more when the count is large enough that rows
                    // of 8 would exceed four rows. For 16 ports (16+3)/4 = 4, raised to 8, so port
                    // 9 sits in column 1 of row 1; for 40 ports (40+3)/4 = 10 per row.
                    int numPerRow = (portCount + 3) / 4;
                    if (numPerRow < 8)
                        numPerRow = 8;
                    // Positions are offset from port0CheckBox, one width plus 5 pixels per column
                    // and one height plus 5 per row.
                    int Left = port0CheckBox.Location.X + (port0CheckBox.Width + 5) * (i % numPerRow);
                    int Top = port0CheckBox.Location.Y + (port0CheckBox.Height + 5) * (i / numPerRow);
                    cb.Location = new Point(Left, Top);
                    cb.Checked = false;
                    portCheckBoxes.Add(cb);
                    Controls.Add(cb);
                }

                foreach (CheckBox cb in portCheckBoxes)
                {
                    // All boxes, new ones included, use port0CheckBox's anchor, so they move with
                    // the bottom edge when the form is resized.
                    cb.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
                }

                // Has no effect during OnLoad because initialised is still false; OnShown does the
                // first display.
                SelectData(false);
            }

        }

        /// <summary>
        /// With saveOld true, first writes the list box (MHz, multiplied by 1e6 to Hz) and the
        /// check box states into the pair named by currentModulationType and currentDirection. Then
        /// it loads the pair now selected in the combo boxes. The current fields still hold the
        /// previous selection at that point, which is why they are updated only at the end.
        /// </summary>
        void SelectData(bool saveOld)
        {
            if (!initialised)
                return;

            if (saveOld)
            {
                LossCalibration.TemplateData td = data[currentModulationType][currentDirection];
                List<double> frequencies = new List<double>();
                foreach (double d in frequencyListBox.Items)
                {
                    frequencies.Add(d * 1e6);
                }
                td.Frequencies = frequencies.ToArray();
                List<Fenmenia.PXI.Maestro.UI.Common.AFBOOL> enabledPorts = new List<Common.AFBOOL>();
                foreach (CheckBox cb in portCheckBoxes)
                {
                    enabledPorts.Add(cb.Checked ? Common.AFBOOL.True : Common.AFBOOL.False);
                }
                td.EnabledPorts = enabledPorts.ToArray();
            }

            DccCalModulationType mod = (DccCalModulationType)standardComboBox.SelectedItem;
            DccCalDirection dir = (DccCalDirection)directionComboBox.SelectedItem;
            LossCalibration.TemplateData tdInt = data[mod][dir];
            frequencyListBox.Items.Clear();
            foreach (double frequency in tdInt.Frequencies)
            {
                frequencyListBox.Items.Add(frequency / 1e6);
            }
            SortListBox();

            // A pair that never had ports set gets all ports enabled, one entry per check box.
            if (tdInt.EnabledPorts == null)
            {
                Common.AFBOOL[] enabledPorts = new Common.AFBOOL[portCheckBoxes.Count];
                for (int i = 0; i < enabledPorts.Length; ++i)
                {
                    enabledPorts[i] = Common.AFBOOL.True;
                }
                tdInt.EnabledPorts = enabledPorts;
            }
            for (int i = 0; i < portCheckBoxes.Count; ++i)
            {
                // Check boxes beyond the stored array are shown unchecked rather than indexing
                // past its end.
                if (i < tdInt.EnabledPorts.Length)
                    portCheckBoxes[i].Checked = (tdInt.EnabledPorts[i] == Common.AFBOOL.True);
                else
                    portCheckBoxes[i].Checked = false;
            }

            currentModulationType = (DccCalModulationType)standardComboBox.SelectedItem;
            currentDirection = (DccCalDirection)directionComboBox.SelectedItem;
        }

        private void EnableControls()
        {
            // Start needs both a modulation and a direction; Remove needs at least one selected
            // frequency.
            bool ok = standardComboBox.SelectedIndex >= 0
             && directionComboBox.SelectedIndex >= 0;
            startButton.Enabled = ok;
            removeButton.Enabled = (frequencyListBox.SelectedIndices.Count > 0);
        }

        /// <summary>
        /// The progress form is created once and reused, and is placed manually at the centre of
        /// the given form.
        /// </summary>
        private void ShowProgressForm(Form placeHolder)
        {
            if (progressForm == null)
                progressForm = new LossCalibrationProgressForm();
            progressForm.StartPosition = FormStartPosition.Manual;
            progressForm.Location = new Point(placeHolder.Location.X + (placeHolder.Width - progressForm.Width) / 2,
                                    placeHolder.Location.Y + (placeHolder.Height - progressForm.Height) / 2);
            progressForm.Show();
        }

        private void startButton_Click(object sender, EventArgs e)
        {
            // Commits the on-screen edits first so the template includes them.
            SelectData(true);
            if (browseOutputFileDialog.ShowDialog() != DialogResult.OK)
                return;

            String filepath = browseOutputFileDialog.FileName;

            // Build up the array
            List<LossCalibration.TemplateData> ltds = new List<LossCalibration.TemplateData>();
            foreach (KeyValuePair<DccCalModulationType, Dictionary<DccCalDirection, LossCalibration.TemplateData>> kvpStandard in data)
            {
                foreach (KeyValuePair<DccCalDirection, LossCalibration.TemplateData> kvpDirection in kvpStandard.Value)
                {
                    // Pairs with no frequencies are left out of the template.
                    if (kvpDirection.Value.Frequencies.Length > 0)
                        ltds.Add(kvpDirection.Value);
                }
            }

            ShowProgressForm(this);

            try
            {
                LossCalibration lossCal = new LossCalibration();
                // Runs on the calling thread and reports through ProgressCallback; errors are
                // shown in a message box, and the progress form is hidden in either case.
                lossCal.CreateTemplate(dcc, filepath, ltds.ToArray(), new ProgressCallbackDelegate(ProgressCallback));
            }
            catch (Exception ex)
            {
                MessageBox.Show(string.Format("Exception occurred: {0}", ex.Message));
            }
            finally
            {
                progressForm.Hide();
            }
        }

        private void ProgressCallback(string message)
        {
            progressForm.Message = message;
            // Refresh repaints the form at once, so each message is drawn without waiting for the
            // message loop.
            progressForm.Refresh();
        }

        /// <summary>
        /// Each switch saves the edits of the old pair before showing the new one.
        /// </summary>
        private void standardComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            SelectData(true);
            EnableControls();
        }

        private void directionComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            SelectData(true);
            EnableControls();
        }

        private void frequencyListBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            EnableControls();
        }

        /// <summary>
        /// Generates frequencies from the dialog and adds them to the list box unchanged, in the
        /// list's units; they reach data as Hz only at the next SelectData(true). Values already in
        /// the list are skipped.
        /// </summary>
        private void addButton_Click(object sender, EventArgs e)
        {
            AddLossFrequency form = new AddLossFrequency();
            if (form.ShowDialog() == DialogResult.OK)
            {
                double freq = form.FirstFrequency;
                double delta = form.FrequencyStep;
                bool usingCount = form.UsingCount;
                int count = form.Count;
                double lastFreq = form.LastFrequency;

                double prevFreq = 0;
                for (int i = 0; ; ++i)
                {
                    bool last = false;
                    // Count mode adds exactly count values: first, first+step, and so on.
                    if (usingCount)
                    {
                        if (i >= count)
                            break;
                    }
                    else
                    {
                        // Range mode stops at the last frequency, clamping the final step onto it.
                        // With first 100, step 30 and last 200 it adds 100, 130, 160, 190 and then
                        // 200. With step 50 it adds 100, 150 and 200, and the next pass breaks
                        // because 200 was already the previous value.
                        if (freq > lastFreq)
                        {
                            if (prevFreq == lastFreq)
                                break;  // identical to last time
                            freq = lastFreq;
                            last = true;
                        }
                    }
                    if (!frequencyListBox.Items.Contains(freq))
                        frequencyListBox.Items.Add(freq);
                    prevFreq = freq;
                    freq += delta;
                    if (last)
                        break;
                }

                SortListBox();

                EnableControls();
            }
        }

        /// <summary>
        /// Rebuilds the list box in ascending order; the selection is cleared as a side effect.
        /// </summary>
        private void SortListBox()
        {
            List<double> frequencies = new List<double>();
            foreach (double f in frequencyListBox.Items)
            {
                frequencies.Add(f);
            }
            frequencies.Sort();
            frequencyListBox.Items.Clear();
            foreach (double f in frequencies)
            {
                double frequency = f;
                frequencyListBox.Items.Add(frequency);
            }
        }

        private void removeButton_Click(object sender, EventArgs e)
        {
            List<int> indices = new List<int>();
            foreach (int index in frequencyListBox.SelectedIndices)
            {
                indices.Add(index);
            }
            // Removes from the highest index down so earlier removals don't shift later indices.
            // With indices 1 and 3 selected, 3 goes first, then 1.
            indices.Sort();
            indices.Reverse();
            foreach (int index in indices)
            {
                frequencyListBox.Items.RemoveAt(index);
            }
        }

        /// <summary>
        /// Commits the current list box first so the saved file holds what is on screen.
        /// </summary>
        private void saveButton_Click(object sender, EventArgs e)
        {
            SelectData(true);
            if (saveFrequencyListFileDialog.ShowDialog() != DialogResult.OK)
                return;

            StreamWriter sw = null;
            try
            {
                sw = new StreamWriter(saveFrequencyListFileDialog.FileName);
                // Writes one line per frequency as modulation,direction,Hz. For example, 2.4e9 is
                // written as "2.4000000000000000E+009". This is the format loadListButton_Click reads back.
                foreach (DccCalModulationType standard in Enum.GetValues(typeof(DccCalModulationType)))
                {
                    foreach (DccCalDirection direction in Enum.GetValues(typeof(DccCalDirection)))
                    {
                        LossCalibration.TemplateData td = data[standard][direction];
                        foreach (double frequency in td.Frequencies)
                        {
                            sw.WriteLine(string.Format("{0},{1},{2:E16}", standard, direction, frequency));
                        }
                    } 
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(string.Format("Exception saving file: {0}", ex.Message));
            }
            finally
            {
                // The writer is closed whether or not writing failed.
                if (sw != null)
                    sw.Close();
            }
        }

        private void loadListButton_Click(object sender, EventArgs e)
        {
            // Yes clears every pair's frequencies (ports are kept) and then merges the file; No
            // merges the file into the existing lists; Cancel does nothing.
            DialogResult dr = MessageBox.Show("Delete existing frequency data?", "Delete existing data?", MessageBoxButtons.YesNoCancel);
            switch (dr)
            {
                case DialogResult.Yes:
                    foreach (DccCalModulationType standard in Enum.GetValues(typeof(DccCalModulationType)))
                    {
                        foreach (DccCalDirection direction in Enum.GetValues(typeof(DccCalDirection)))
                        {
                            LossCalibration.TemplateData td = data[standard][direction];
                            td.Frequencies = new double[] { };
                        }
                    }
                    goto case DialogResult.No;
                case DialogResult.Cancel:
                    return;
                case DialogResult.No:
                    break;
                default:
                    return;
            }

            if (loadFrequencyListFileDialog.ShowDialog() != DialogResult.OK)
                return;

            StreamReader sr = null;
            try
            {
                sr = new StreamReader(loadFrequencyListFileDialog.FileName);
                int lineNumber = 0;
                string line;
                while ((line = sr.ReadLine()) != null)
                {
                    ++lineNumber;
                    // Every line must split on commas into exactly three fields. Otherwise, and
                    // for an unknown name or a bad number, the user chooses whether to skip the
                    // line or stop. Stopping returns from inside try, so the finally block still
                    // runs and keeps the lines read so far.
                    string[] tokens = line.Split(new char[] { ',' });
                    if (tokens.Length != 3)
                    {
                        if (MessageBox.Show("Unexpected input line: "+line+" at line "+lineNumber+"\r\nContinue loading file?","Error",MessageBoxButtons.YesNo) == DialogResult.No)
                            return;
                        continue;
                    }
                    string sstd = tokens[0].Trim();
                    // Lines whose modulation field is exactly "LteFdd" are skipped without a
                    // prompt.
                    if (sstd == "LteFdd")
                        continue;
                    // The name must match an enum member name exactly, as Enum.IsDefined does with
                    // strings.
                    if (!Enum.IsDefined(typeof(DccCalModulationType), sstd))
                    {
                        if (MessageBox.Show("Invalid modulation type: " + sstd + " at line " + lineNumber + "\r\nContinue loading file?", "Error", MessageBoxButtons.YesNo) == DialogResult.No)
                            return;
                        continue;
                    }
                    DccCalModulationType std = (DccCalModulationType)Enum.Parse(typeof(DccCalModulationType), sstd);
                    string sDirection = tokens[1].Trim();
                    if (!Enum.IsDefined(typeof(DccCalDirection), sDirection))
                    {
                        if (MessageBox.Show("Invalid direction: " + sDirection + " at line " + lineNumber + "\r\nContinue loading file?", "Error", MessageBoxButtons.YesNo) == DialogResult.No)
                            return;
                        continue;
                    }
                    DccCalDirection direction = (DccCalDirection)Enum.Parse(typeof(DccCalDirection), sDirection);
                    string sfrequency = tokens[2].Trim();
                    double frequency;
                    // Parsed with the current culture, so the separator must match the culture's
                    // number format.
                    if (!double.TryParse(sfrequency, out frequency))
                    {
                        if (MessageBox.Show("Invalid frequency: " + sfrequency + " at line " + lineNumber + "\r\nContinue loading file?", "Error", MessageBoxButtons.YesNo) == DialogResult.No)
                            return;
                        continue;
                    }
                    // Frequencies are stored as read, in Hz; a value already present in the pair
                    // is not added again.
                    LossCalibration.TemplateData td = data[std][direction];
                    List<double> frequencies = new List<double>(td.Frequencies);
                    if (!frequencies.Contains(frequency))
                        frequencies.Add(frequency);
                    td.Frequencies = frequencies.ToArray();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(string.Format("Exception loading file: {0}", ex.Message));
            }
            finally
            {
                if (sr != null)
                    sr.Close();
                // Shows the selected pair from data without saving the list box first, so list box
                // edits not yet committed are replaced by what data holds.
                SelectData(false);
                SortListBox();
                EnableControls();
            }

        }

        /// <summary>
        /// Replaces the current pair's frequencies and ports with those of the pair chosen in the
        /// dialog. With Append, the current pair's stored frequencies are added after the copied
        /// ones. The list box is not committed first, so Append uses what data held at the last
        /// save.
        /// </summary>
        private void copyFromButton_Click(object sender, EventArgs e)
        {
            CopyLossTemplateForm form = new CopyLossTemplateForm(currentModulationType, currentDirection);
            if (form.ShowDialog() == DialogResult.OK)
            {
                LossCalibration.TemplateData td = data[form.ModulationType][form.Direction];

                // copy the data
                List<double> frequencies =
                    new List<double>(td.Frequencies);
                if (form.Append)
                {
                    LossCalibration.TemplateData append = data[currentModulationType][currentDirection];
                    frequencies.AddRange(append.Frequencies);
                }
                List<double> copy = new List<double>(frequencies);
                foreach (double frequency in copy)
                {
                    int pos;
                    // Removes later copies of each value until its first and last positions agree,
                    // keeping first occurrences in order; [1, 2, 1, 3, 2] becomes [1, 2, 3].
                    while ((pos = frequencies.LastIndexOf(frequency)) != frequencies.IndexOf(frequency))
                    {
                        frequencies.RemoveAt(pos);
                    }
                }

                Common.AFBOOL[] enabledPorts = td.EnabledPorts;
                // A source pair with no port array gives all ports enabled, one per check box.
                if (enabledPorts == null)
                {
                    enabledPorts = new Common.AFBOOL[portCheckBoxes.Count];
                    for (int i = 0; i < enabledPorts.Length; ++i)
                    {
                        enabledPorts[i] = Common.AFBOOL.True;
                    }
                }
                List<Common.AFBOOL> enabledPortsList = new List<Common.AFBOOL>(enabledPorts);
                 
                td = data[currentModulationType][currentDirection];
                td.Frequencies = frequencies.ToArray();
                td.EnabledPorts = enabledPortsList.ToArray();

                // Redisplays the current pair from data; saving here would overwrite the copy with
                // the old list box contents.
                SelectData(false);
                
                SortListBox();

                EnableControls();
            }

        }

        /// <summary>
        /// After confirmation, empties every pair's frequencies and enables all ports, sized to the
        /// current check box count.
        /// </summary>
        private void resetAllDataButton_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("Reset all data - are you sure?", "Reset Data", MessageBoxButtons.YesNo) != DialogResult.Yes)
                return;

            foreach (DccCalModulationType modulation in Enum.GetValues(typeof(DccCalModulationType)))
            {
                foreach (DccCalDirection direction in Enum.GetValues(typeof(DccCalDirection)))
                {
                    LossCalibration.TemplateData td = data[modulation][direction];

                    td.Frequencies = new double[] { };

                    List<Fenmenia.PXI.Maestro.UI.Common.AFBOOL> enabledPortsList = new List<Common.AFBOOL>();
                    while (enabledPortsList.Count < portCheckBoxes.Count)
                        enabledPortsList.Add(Common.AFBOOL.True);
                    td.EnabledPorts = enabledPortsList.ToArray();
                }
            }

            SelectData(false);

            EnableControls();
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private Label label3;
        private Button startButton;
        /// <summary>
        /// Its DialogResult of Cancel closes the form without a click handler; OnClosed then
        /// destroys the Dcc.
        /// </summary>
        private Button closeButton;
        private Label label1;
        private Label label2;
        private ComboBox standardComboBox;
        private ComboBox directionComboBox;
        private OpenFileDialog loadFrequencyListFileDialog;
        private SaveFileDialog browseOutputFileDialog;
        private ToolTip toolTip1;
        private Label hardwareConfigurationLabel;
        private Label label4;
        /// <summary>
        /// Shows values in MHz with three decimals and allows multiple selection, which
        /// removeButton_Click relies on.
        /// </summary>
        private ListBox frequencyListBox;
        private CheckBox port0CheckBox;
        private Label label5;
        private Button addButton;
        private Button removeButton;
        private Button copyFromButton;
        private Button saveButton;
        private Button loadListButton;
        private SaveFileDialog saveFrequencyListFileDialog;
        private Button resetAllDataButton;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Only the components container is disposed here; the Dcc is released in OnClosed.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.label3 = new System.Windows.Forms.Label();
            this.startButton = new System.Windows.Forms.Button();
            this.closeButton = new System.Windows.Forms.Button();
            this.browseOutputFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.standardComboBox = new System.Windows.Forms.ComboBox();
            this.directionComboBox = new System.Windows.Forms.ComboBox();
            this.loadFrequencyListFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.hardwareConfigurationLabel = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.frequencyListBox = new System.Windows.Forms.ListBox();
            this.port0CheckBox = new System.Windows.Forms.CheckBox();
            this.label5 = new System.Windows.Forms.Label();
            this.addButton = new System.Windows.Forms.Button();
            this.removeButton = new System.Windows.Forms.Button();
            this.copyFromButton = new System.Windows.Forms.Button();
            this.saveButton = new System.Windows.Forms.Button();
            this.loadListButton = new System.Windows.Forms.Button();
            this.saveFrequencyListFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.resetAllDataButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(27, 13);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(118, 13);
            this.label3.TabIndex = 0;
            this.label3.Text = "Hardware Configuration";
            // 
            // startButton
            // 
            this.startButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.startButton.Location = new System.Drawing.Point(220, 302);
            this.startButton.Name = "startButton";
            this.startButton.Size = new System.Drawing.Size(75, 23);
            this.startButton.TabIndex = 12;
            this.startButton.Text = "Start";
            this.startButton.UseVisualStyleBackColor = true;
            this.startButton.Click += new System.EventHandler(this.startButton_Click);
            // 
            // closeButton
            // 
            this.closeButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.closeButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.closeButton.Location = new System.Drawing.Point(319, 302);
            this.closeButton.Name = "closeButton";
            this.closeButton.Size = new System.Drawing.Size(75, 23);
            this.closeButton.TabIndex = 13;
            this.closeButton.Text = "Close";
            this.closeButton.UseVisualStyleBackColor = true;
            // 
            // browseOutputFileDialog
            // 
            this.browseOutputFileDialog.DefaultExt = "xml";
            this.browseOutputFileDialog.Filter = "XML Files|*.xml|All Files|*.*";
            this.browseOutputFileDialog.RestoreDirectory = true;
            this.browseOutputFileDialog.Title = "Select Output Loss Data File";
            // 
            // toolTip1
            // 
            this.toolTip1.AutoPopDelay = 10000;
            this.toolTip1.InitialDelay = 200;
            this.toolTip1.ReshowDelay = 100;
            // 
            // standardComboBox
            // 
            this.standardComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.standardComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.standardComboBox.FormattingEnabled = true;
            this.standardComboBox.Location = new System.Drawing.Point(154, 36);
            this.standardComboBox.Name = "standardComboBox";
            this.standardComboBox.Size = new System.Drawing.Size(448, 21);
            this.standardComboBox.TabIndex = 3;
            this.toolTip1.SetToolTip(this.standardComboBox, "The hardware configuration defining the PXI modules in the rack to be calibrated." +
                    "");
            this.standardComboBox.SelectedIndexChanged += new System.EventHandler(this.standardComboBox_SelectedIndexChanged);
            // 
            // directionComboBox
            // 
            this.directionComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.directionComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.directionComboBox.FormattingEnabled = true;
            this.directionComboBox.Location = new System.Drawing.Point(155, 63);
            this.directionComboBox.Name = "directionComboBox";
            this.directionComboBox.Size = new System.Drawing.Size(448, 21);
            this.directionComboBox.TabIndex = 5;
            this.toolTip1.SetToolTip(this.directionComboBox, "The hardware configuration defining the PXI modules in the rack to be calibrated." +
                    "");
            this.directionComboBox.SelectedIndexChanged += new System.EventHandler(this.directionComboBox_SelectedIndexChanged);
            // 
            // loadFrequencyListFileDialog
            // 
            this.loadFrequencyListFileDialog.DefaultExt = "csv";
            this.loadFrequencyListFileDialog.Filter = "CSV Files|*.csv|All Files|*.*";
            this.loadFrequencyListFileDialog.RestoreDirectory = true;
            this.loadFrequencyListFileDialog.Title = "Import DUT Cable Loss";
            // 
            // hardwareConfigurationLabel
            // 
            this.hardwareConfigurationLabel.AutoSize = true;
            this.hardwareConfigurationLabel.Location = new System.Drawing.Point(154, 12);
            this.hardwareConfigurationLabel.Name = "hardwareConfigurationLabel";
            this.hardwareConfigurationLabel.Size = new System.Drawing.Size(16, 13);
            this.hardwareConfigurationLabel.TabIndex = 1;
            this.hardwareConfigurationLabel.Text = "...";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(27, 39);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(86, 13);
            this.label1.TabIndex = 2;
            this.label1.Text = "Modulation Type";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(27, 66);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(49, 13);
            this.label2.TabIndex = 4;
            this.label2.Text = "Direction";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(28, 93);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(96, 13);
            this.label4.TabIndex = 6;
            this.label4.Text = "Frequencies (MHz)";
            // 
            // frequencyListBox
            // 
            this.frequencyListBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.frequencyListBox.FormatString = "N3";
            this.frequencyListBox.FormattingEnabled = true;
            this.frequencyListBox.Location = new System.Drawing.Point(157, 93);
            this.frequencyListBox.MultiColumn = true;
            this.frequencyListBox.Name = "frequencyListBox";
            this.frequencyListBox.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.frequencyListBox.Size = new System.Drawing.Size(304, 108);
            this.frequencyListBox.TabIndex = 7;
            this.frequencyListBox.SelectedIndexChanged += new System.EventHandler(this.frequencyListBox_SelectedIndexChanged);
            // 
            // port0CheckBox
            // 
            this.port0CheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.port0CheckBox.AutoSize = true;
            this.port0CheckBox.Location = new System.Drawing.Point(157, 213);
            this.port0CheckBox.Name = "port0CheckBox";
            this.port0CheckBox.Size = new System.Drawing.Size(32, 17);
            this.port0CheckBox.TabIndex = 11;
            this.port0CheckBox.Text = "0";
            this.port0CheckBox.UseVisualStyleBackColor = true;
            // 
            // label5
            // 
            this.label5.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(27, 214);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(73, 13);
            this.label5.TabIndex = 10;
            this.label5.Text = "Enabled Ports";
            // 
            // addButton
            // 
            this.addButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.addButton.Location = new System.Drawing.Point(468, 93);
            this.addButton.Name = "addButton";
            this.addButton.Size = new System.Drawing.Size(133, 23);
            this.addButton.TabIndex = 8;
            this.addButton.Text = "Add...";
            this.addButton.UseVisualStyleBackColor = true;
            this.addButton.Click += new System.EventHandler(this.addButton_Click);
            // 
            // removeButton
            // 
            this.removeButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.removeButton.Location = new System.Drawing.Point(468, 122);
            this.removeButton.Name = "removeButton";
            this.removeButton.Size = new System.Drawing.Size(133, 23);
            this.removeButton.TabIndex = 9;
            this.removeButton.Text = "Remove";
            this.removeButton.UseVisualStyleBackColor = true;
            this.removeButton.Click += new System.EventHandler(this.removeButton_Click);
            // 
            // copyFromButton
            // 
            this.copyFromButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.copyFromButton.Location = new System.Drawing.Point(468, 151);
            this.copyFromButton.Name = "copyFromButton";
            this.copyFromButton.Size = new System.Drawing.Size(133, 23);
            this.copyFromButton.TabIndex = 14;
            this.copyFromButton.Text = "Copy From...";
            this.copyFromButton.UseVisualStyleBackColor = true;
            this.copyFromButton.Click += new System.EventHandler(this.copyFromButton_Click);
            // 
            // saveButton
            // 
            this.saveButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.saveButton.Location = new System.Drawing.Point(468, 238);
            this.saveButton.Name = "saveButton";
            this.saveButton.Size = new System.Drawing.Size(135, 23);
            this.saveButton.TabIndex = 15;
            this.saveButton.Text = "Save Frequency List...";
            this.saveButton.UseVisualStyleBackColor = true;
            this.saveButton.Click += new System.EventHandler(this.saveButton_Click);
            // 
            // loadListButton
            // 
            this.loadListButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.loadListButton.Location = new System.Drawing.Point(468, 209);
            this.loadListButton.Name = "loadListButton";
            this.loadListButton.Size = new System.Drawing.Size(135, 23);
            this.loadListButton.TabIndex = 16;
            this.loadListButton.Text = "Load Frequency List...";
            this.loadListButton.UseVisualStyleBackColor = true;
            this.loadListButton.Click += new System.EventHandler(this.loadListButton_Click);
            // 
            // saveFrequencyListFileDialog
            // 
            this.saveFrequencyListFileDialog.DefaultExt = "csv";
            this.saveFrequencyListFileDialog.Filter = "CSV Files|*.csv|All Files|*.*";
            this.saveFrequencyListFileDialog.RestoreDirectory = true;
            this.saveFrequencyListFileDialog.Title = "Select Output Loss Data File";
            // 
            // resetAllDataButton
            // 
            this.resetAllDataButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.resetAllDataButton.Location = new System.Drawing.Point(468, 180);
            this.resetAllDataButton.Name = "resetAllDataButton";
            this.resetAllDataButton.Size = new System.Drawing.Size(135, 23);
            this.resetAllDataButton.TabIndex = 17;
            this.resetAllDataButton.Text = "Reset All Data";
            this.resetAllDataButton.UseVisualStyleBackColor = true;
            this.resetAllDataButton.Click += new System.EventHandler(this.resetAllDataButton_Click);
            // 
            // CreateLossCalibrationTemplateForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(614, 334);
            this.Controls.Add(this.resetAllDataButton);
            this.Controls.Add(this.loadListButton);
            this.Controls.Add(this.saveButton);
            this.Controls.Add(this.copyFromButton);
            this.Controls.Add(this.removeButton);
            this.Controls.Add(this.addButton);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.port0CheckBox);
            this.Controls.Add(this.frequencyListBox);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.directionComboBox);
            this.Controls.Add(this.standardComboBox);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.hardwareConfigurationLabel);
            this.Controls.Add(this.closeButton);
            this.Controls.Add(this.startButton);
            this.Controls.Add(this.label3);
            this.MinimumSize = new System.Drawing.Size(630, 372);
            this.Name = "CreateLossCalibrationTemplateForm";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Create Loss Calibration Template";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
#endregion
