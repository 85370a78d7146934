/*
 * Drives the configuration and preferences forms the way a user would: it finds their controls by
 * name, sets text, checks and selections, then clicks OK or reads Result. It then checks what
 * UserPreferences or SystemConfiguration stores. Saved values are read through a new
 * UserPreferences(null) or SystemConfiguration(null), so the assertions see what was written to
 * file rather than the object that wrote it. The export fact instead loads the written XML and
 * queries it with XPath, and the password fact answers the dialogs that CheckPassword opens.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Fenmenia.PXI.Maestro.UI;
using Fenmenia.PXI.Maestro.UI.Common;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The configuration and preferences forms, driven through their controls, with their results
    /// saved and read back by UserPreferences/SystemConfiguration. Those write fixed per-user and
    /// all-users files, which start empty in each test and are put back afterwards.
    /// </summary>
    public class ConfigurationFormsTests : IDisposable
    {
        /// <summary>
        /// xUnit builds one instance of this class per fact, so each fact gets its own TestFiles,
        /// and Dispose releases it when the fact ends.
        /// </summary>
        readonly TestFiles files = new TestFiles();

        public void Dispose()
        {
            files.Dispose();
        }

        /// <summary>
        /// Searches the whole control tree (the true argument) and takes the first match; a
        /// misspelt name fails with an index error rather than returning null.
        /// </summary>
        static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true)[0];
        }

        [Fact]
        public void HardwareCopyEditedAndSavedThroughSystemConfigurationForm()
        {
            // The signal generator is kept in a variable so that its ToString can be compared with
            // the saved copy's, covering every field that text shows.
            var sigGen = new HardwareConfiguration.SigGenConfiguration(HardwareConfiguration.SigGenModel.SigGen305x, "", "RF2", "ARB2", FrequencyStandard.External, true);
            var original = new HardwareConfiguration("Bench",
                new HardwareConfiguration.DigitizerConfiguration(HardwareConfiguration.DigitizerModel.Digitizer303x, "LO1", "RF1", FrequencyStandard.External, true),
                sigGen, new HardwareConfiguration.DccConfiguration("dcc.dll", "DCC0", afPt_DccCtrlExtAddrSource_t.afPt_DccCtrlExtAddrSourceContinuousCopy),
                new HardwareConfiguration.SwitchControlConfiguration(true, "switch.dll", "SW0"), HardwareConfiguration.DefaultVstSelfCalMode, 2.5);

            // The edit form starts from the original under a new name; only the digitizer RF text
            // is changed, so Result must carry that edit and copy everything else.
            var editForm = new HardwareConfigurationEditForm(original, "Bench - Copy 2");
            Find<TextBox>(editForm, "digitizerRfTextBox").Text = "RF9";
            // Nothing in this fact calls Save, so reading the copy back from a new
            // SystemConfiguration relies on the form's OK click to store it.
            var systemConfiguration = new SystemConfiguration(null);
            systemConfiguration.HardwareConfigurations = new List<HardwareConfiguration> { original, editForm.Result };

            using (var form = new SystemConfigurationForm(systemConfiguration, new UserPreferences(null)))
            {
                // PerformClick does nothing on a control that cannot be selected, so the form is
                // shown first.
                form.Show();
                Find<Button>(form, "okButton").PerformClick();
            }

            HardwareConfiguration copy = new SystemConfiguration(null).FindHardwareConfiguration("Bench - Copy 2");
            Assert.Equal("RF9", copy.Digitizer.RfUserString);
            // The resource string joins the LO and RF user strings with a semicolon, here LO1 and
            // the edited RF9.
            Assert.Equal("LO1;RF9", copy.Digitizer.GetResourceString());
            Assert.Equal(FrequencyStandard.External, copy.Digitizer.FrequencyStandard);
            Assert.Equal(sigGen.ToString(), copy.SignalGenerator.ToString());
            Assert.Equal(original.Dcc.ToString(), copy.Dcc.ToString());
            // The switch-control text is the DLL and the resource joined by a comma and a space;
            // the leading true flag does not appear in it.
            Assert.Equal("switch.dll, SW0", copy.SwitchControl.ToString());
            Assert.Equal(2.5, copy.VstSelfCalTempDelta);
        }

        [Fact]
        public void DutManagerRowsBecomeDutPortsOfTheSavedConfiguration()
        {
            // Grid rows are added straight into the grid, with cells in column order: DCC ports,
            // device ports, port types, a flag, resource string, PSU id and DUT id.
            var form = new DutManagerEditForm(null);
            Find<TextBox>(form, "nameTextBox").Text = "Rack";
            Find<TextBox>(form, "dllPathTextBox").Text = "dutmanager.dll";
            DataGridView grid = Find<DataGridView>(form, "dutsDataGridView");
            // Row one has a PSU id and no DUT id, and row two the reverse, so both the present and
            // absent cases are saved; the space in 4, 5 is expected to be dropped.
            grid.Rows.Add("4, 5", "3,4", "FDD,TDD", false, "[SIM5::INSTR]", "51", "");
            grid.Rows.Add("6", "", "", false, "[SIM6::INSTR]", "", "7");

            var userPreferences = new UserPreferences(null);
            userPreferences.DutManagerConfigurations = new List<DutManagerConfiguration> { form.Result };
            userPreferences.Save(false);

            DutManagerConfiguration saved = new UserPreferences(null).FindDutManagerConfiguration("Rack");
            Assert.Null(saved.NvWriterDllPath);
            Assert.Equal(2, saved.Duts.Count);
            // The fields are compared as one object array, so a failure shows them all at once;
            // PSU id 51 is expected as an int parsed from the cell text.
            Assert.Equal(new object[] { "4,5", "3,4", "FDD,TDD", "[SIM5::INSTR]", 51, false },
                         new object[] { saved.Duts[0].DccPortString, saved.Duts[0].DevicePortString, saved.Duts[0].GetPortTypeString(false),
                                        saved.Duts[0].ResourceString, saved.Duts[0].PsuId, saved.Duts[0].HasDutId });
            Assert.Equal("6", saved.Duts[1].DccPortString);
            Assert.Equal(7, saved.Duts[1].DutId);
            Assert.False(saved.Duts[1].HasPsuId);

            // A device port list that does not match the DCC ports is refused.
            grid.Rows[1].Cells[1].Value = "1,2";
            // Row two now has one DCC port, 6, but two device ports, so Result is null; reading
            // Result again shows that it follows the grid's current content.
            Assert.Null(form.Result);
        }

        [Fact]
        public void PsuControlAndResultWriterEditsAreSavedInUserPreferences()
        {
            // The PSU form edits a copy named Psu 2, and only the retry count changes, from 4 to
            // 9; the later array checks that the other constructor values pass through.
            var psuForm = new PsuControlConfigurationEditForm(new PsuControlConfiguration("Psu", "psu.dll", "GPIB0::5", true, 200, 4, 50), "Psu 2");
            Find<NumericUpDown>(psuForm, "commsRetryCountNumericUpDown").Value = 9;
            var writerForm = new ResultWriterConfigurationEditForm(null);
            Find<TextBox>(writerForm, "nameTextBox").Text = "Csv";
            // With only a name, OK stays disabled; it is enabled once the DLL path and resource
            // string are filled in too.
            Assert.False(Find<Button>(writerForm, "okButton").Enabled);
            Find<TextBox>(writerForm, "dllPathTextBox").Text = "csvwriter.dll";
            Find<TextBox>(writerForm, "resourceStringTextBox").Text = "out.csv";
            Assert.True(Find<Button>(writerForm, "okButton").Enabled);

            var userPreferences = new UserPreferences(null);
            // Both lists are assigned before a single Save, and one reloaded instance answers both
            // lookups by name.
            userPreferences.PsuControlConfigurations = new List<PsuControlConfiguration> { psuForm.Result };
            userPreferences.ResultWriterConfigurations = new List<ResultWriterConfiguration> { writerForm.Result };
            userPreferences.Save(false);

            var reloaded = new UserPreferences(null);
            PsuControlConfiguration psu = reloaded.FindPsuControlConfiguration("Psu 2");
            Assert.Equal(new object[] { "psu.dll", "GPIB0::5", true, 200, 9, 50 },
                         new object[] { psu.DllPath, psu.ResourceString, psu.AutoPsuControl, psu.PowerOnDelay, psu.CommsRetryCount, psu.CommsRetryDelay });
            ResultWriterConfiguration writer = reloaded.FindResultWriterConfiguration("Csv");
            Assert.Equal("csvwriter.dll", writer.DllPath);
            Assert.Equal("out.csv", writer.ResourceString);
        }

        [Fact]
        public void CopyFromConfigFormGivesTheChosenConfigurationAndName()
        {
            // With true as the first argument, the title is expected to name System Configuration
            // as the source.
            var configurations = new List<ResultWriterConfiguration> { new ResultWriterConfiguration("A", "a.dll", ""), new ResultWriterConfiguration("B", "b.dll", "") };
            var form = new CopyFromConfigForm(true, "Result Writer Configuration", configurations);
            Assert.Equal("Copy Result Writer Configuration from System Configuration", form.Text);

            Find<ListBox>(form, "configurationsListBox").SelectedIndex = 1;
            Find<CheckBox>(form, "newNameCheckBox").Checked = true;
            // Asking for a new name keeps OK disabled until the name text is filled in.
            Assert.False(Find<Button>(form, "okButton").Enabled);
            Find<TextBox>(form, "newNameTextBox").Text = "B2";

            Assert.True(Find<Button>(form, "okButton").Enabled);
            // Assert.Same requires the selected object to be the list's own entry, not a copy.
            Assert.Same(configurations[1], form.SelectedConfiguration);
            Assert.True(form.UseNewConfigurationName);
            Assert.Equal("B2", form.NewConfigurationName);
        }

        [Fact]
        public void ResultDisplaySettingsAreSavedInUserPreferences()
        {
            var userPreferences = new UserPreferences(null);
            var control = new ResultSettingsControl();
            // Configure loads the stored settings into the control; Configuration later gives the
            // edited settings back for saving.
            control.Configure(userPreferences.ResultSettings);
            CheckedListBox columns = Find<CheckedListBox>(control, "columnsCheckedListBox");
            // Move the second column to the top and show only it and the Value column.
            columns.SelectedIndex = 1;
            // Moving the second item up makes it first; the saved ColumnOrder then starts
            // TestGroup, TestPlan, so the order before the move began TestPlan, TestGroup.
            Find<Button>(control, "moveUpButton").PerformClick();
            for (int index = 0; index < columns.Items.Count; index++)
            {
                // Items are matched by their text, so the Value column is found by its caption;
                // the saved VisibleColumns list the checked items in list order.
                columns.SetItemChecked(index, index == 0 || (string)columns.Items[index] == "Value");
            }
            Find<CheckBox>(control, "showOnlyFailedResultsCheckBox").Checked = true;
            Find<TextBox>(control, "maxResultSetsTextBox").Text = "0";
            // A maximum of zero result sets is refused and 7 accepted; passing false checks
            // without a message box, so the fact runs unattended.
            Assert.False(control.ValidateData(false));
            Find<TextBox>(control, "maxResultSetsTextBox").Text = "7";
            Assert.True(control.ValidateData(false));

            userPreferences.ResultSettings = control.Configuration;
            userPreferences.Save(false);

            ResultSettings saved = new UserPreferences(null).ResultSettings;
            Assert.Equal(ResultSettings.ColumnType.TestGroup, saved.ColumnOrder[0]);
            Assert.Equal(ResultSettings.ColumnType.TestPlan, saved.ColumnOrder[1]);
            Assert.Equal(new List<ResultSettings.ColumnType> { ResultSettings.ColumnType.TestGroup, ResultSettings.ColumnType.Value }, saved.VisibleColumns);
            Assert.True(saved.ShowOnlyFailedResults);
            Assert.Equal(7u, saved.MaxResultSets);
        }

        [Fact]
        public void TestControlNeedsItsDllAndIsSavedInUserPreferences()
        {
            var control = new TestControlSettingsControl();
            control.Configure(new UserPreferences(null).TestControlSettings);
            // Turning test control on makes the DLL name mandatory; the resource string is left
            // empty and is expected to be saved as null.
            Find<CheckBox>(control, "useTestControlCheckBox").Checked = true;
            Assert.False(control.ValidateData(false));
            Find<TextBox>(control, "testControlDllTextBox").Text = "testcontrol.dll";
            Find<CheckBox>(control, "forceAbortOnErrorCheckBox").Checked = true;
            Assert.True(control.ValidateData(false));

            var userPreferences = new UserPreferences(null);
            userPreferences.TestControlSettings = control.Configuration;
            userPreferences.Save(false);

            TestControlSettings saved = new UserPreferences(null).TestControlSettings;
            Assert.True(saved.UseTestControl);
            Assert.Equal("testcontrol.dll", saved.TestControlDllName);
            Assert.Null(saved.TestControlResourceString);
            Assert.True(saved.ForceAbortOnError);
        }

        [Fact]
        public void DeveloperPasswordConfiguredThenCheckedOnlyWhenEnteredRight()
        {
            var configureForm = new ConfigureDeveloperPasswordForm(null);
            // With null there is no stored password, so Password starts null; a confirmation that
            // differs only in letter case keeps OK disabled, so the comparison is case-sensitive.
            Assert.Null(configureForm.Password);
            Find<CheckBox>(configureForm, "noPasswordCheckBox").Checked = false;
            Find<TextBox>(configureForm, "passwordTextBox").Text = "secret";
            Find<TextBox>(configureForm, "confirmTextBox").Text = "secreT";
            Assert.False(Find<Button>(configureForm, "okButton").Enabled);
            Find<TextBox>(configureForm, "confirmTextBox").Text = "secret";
            Assert.True(Find<Button>(configureForm, "okButton").Enabled);
            // As GeneralSettingsControl stores it.
            string encoded = GeneralSettings.EncodePassword(configureForm.Password);

            // Only CheckPassword is used from these settings; the encoded value is passed in
            // directly, so nothing is saved here.
            GeneralSettings settings = new UserPreferences(null).GeneralSettings;
            Assert.False(CheckPasswordEntering(settings, encoded, "guess"));
            Assert.True(CheckPasswordEntering(settings, encoded, "secret"));
        }

        [Fact]
        public void MaestroConfigExportedFromTheExecutionTabHoldsTheNamedConfigurations()
        {
            // The export takes the hardware and DUT manager configurations from the preferences
            // and the result writer from the system configuration, each found by the names the
            // execution settings give.
            var userPreferences = new UserPreferences(null);
            userPreferences.HardwareConfigurations = new List<HardwareConfiguration> { new HardwareConfiguration("Bench",
                new HardwareConfiguration.DigitizerConfiguration(HardwareConfiguration.DigitizerModel.Digitizer303x, "LO1", "RF1", FrequencyStandard.External, true),
                new HardwareConfiguration.SigGenConfiguration(HardwareConfiguration.SigGenModel.SigGen302x, "LO2", "RF2", "", FrequencyStandard.Internal, false),
                new HardwareConfiguration.DccConfiguration("dcc.dll", "DCC0", afPt_DccCtrlExtAddrSource_t.afPt_DccCtrlExtAddrSourceContinuousCopy),
                new HardwareConfiguration.SwitchControlConfiguration(false, "", ""), HardwareConfiguration.DefaultVstSelfCalMode, 5) };
            // Two DUTs, on DCC ports 3 and 4 with DUT ids 31 and 41, of which the execution
            // settings select only the second.
            userPreferences.DutManagerConfigurations = new List<DutManagerConfiguration> { new DutManagerConfiguration("Rack", "dutmanager.dll", null, null,
                new List<DutManagerConfiguration.DutConfiguration> { Dut("3", 31), Dut("4", 41) }) };
            var systemConfiguration = new SystemConfiguration(null);
            systemConfiguration.ResultWriterConfigurations = new List<ResultWriterConfiguration> { new ResultWriterConfiguration("Csv", "csvwriter.dll", "out.csv") };
            // Only the second DUT is selected (bit 1).
            userPreferences.ExecutionSettings = new ExecutionSettings(new ExecutionSettings.Configuration("Bench", false), new ExecutionSettings.Configuration("Rack", false),
                null, new ExecutionSettings.Configuration("Csv", true), true, false, false, 2, false, 1, false, 1, 0, "", "", false);
            // The export file is written in the TestFiles folder.
            string file = System.IO.Path.Combine(files.Folder, "maestro.xml");

            using (var form = new UserPreferencesForm(userPreferences, systemConfiguration, UserPreferencesForm.Tabs.Execution, false))
            {
                form.Show();
                // The save button opens a file dialog, which AnsweringFileDialog answers with the
                // path so that the click completes without a person.
                Shared.AnsweringFileDialog(Find<Button>(form, "saveMaestroConfigButton").PerformClick, file);
            }

            var exported = new System.Xml.XmlDocument();
            exported.Load(file);
            Assert.Equal("LO1;RF1", exported.SelectSingleNode("/MaestroConfig/SystemConfig/Digitizer/@resourcestring").Value);
            // The digitizer uses the external frequency standard, so freqstdisinternal is written
            // as lower-case false.
            Assert.Equal("false", exported.SelectSingleNode("/MaestroConfig/SystemConfig/Digitizer/@freqstdisinternal").Value);
            Assert.Equal("csvwriter.dll", exported.SelectSingleNode("/MaestroConfig/SystemConfig/ResultWriter/@dllPath").Value);
            // No PSU control configuration is given, so none is exported.
            Assert.Null(exported.SelectSingleNode("//PsuControlConfig"));
            Assert.Equal("dutmanager.dll", exported.SelectSingleNode("/MaestroConfig/DeviceConfig/Duts/@dllPath").Value);
            // Only DUT 4, with id 41, is written, matching selection bit 1; DUT 3 is left out.
            Assert.Equal(new[] { "4 41" }, exported.SelectNodes("//Dut").Cast<System.Xml.XmlElement>()
                .Select(dut => dut.GetAttribute("dccPortIdx") + " " + dut.GetAttribute("dutId")).ToArray());
        }

        /// <summary>
        /// Makes a DUT with a single TDD port on the given DCC port and the given DUT id, which the
        /// export writes as dutId.
        /// </summary>
        static DutManagerConfiguration.DutConfiguration Dut(string dccPort, int dutId)
        {
            return new DutManagerConfiguration.DutConfiguration(new List<DutManagerConfiguration.DutPortConfiguration> {
                new DutManagerConfiguration.DutPortConfiguration(dccPort, "0", afPt_DevicePortType_t.TDD) }, false, "DUT" + dutId, false, 0, true, dutId);
        }

        /// <summary>
        /// Runs GeneralSettings.CheckPassword, answering its DeveloperPasswordForm with the entry
        /// once and cancelling it (and the "Incorrect password" box) afterwards.
        /// </summary>
        static bool CheckPasswordEntering(GeneralSettings settings, string encodedPassword, string entry)
        {
            // The first DeveloperPasswordForm gets the entry and OK; any later one gets Cancel, so
            // a further prompt after a wrong entry ends CheckPassword instead of leaving it
            // waiting.
            bool entered = false, correct = false;
            Shared.Answering(() => correct = settings.CheckPassword(encodedPassword), open =>
            {
                if (open is DeveloperPasswordForm)
                {
                    if (!entered)
                    {
                        Find<TextBox>(open, "passwordTextBox").Text = entry;
                        entered = true;
                        open.DialogResult = DialogResult.OK;
                    }
                    else
                    {
                        open.DialogResult = DialogResult.Cancel;
                    }
                }
                else if (open.GetType().Name == "MessageBoxForm")
                {
                    open.DialogResult = DialogResult.OK;
                }
            });
            // Holds what CheckPassword returned once every dialog was answered.
            return correct;
        }
    }
}
