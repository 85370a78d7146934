/*
 * Exercises the custom DLL configuration editor end to end on one inline module details document.
 * The XML model is deserialized and reserialized, edited through the main form's property grids,
 * combo boxes and data grids, then validated. It is also compiled into a GUI definitions assembly
 * in a separate Mono process and turned into C++ template files. Load and Save wrap XmlSerializer
 * so every test starts from the same model, and Edit and Enter drive the form's controls the way
 * the property grid and a typing user do. Tests that touch disk each create a uniquely named
 * temporary folder and delete it in finally.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using CustomDllEditor;
using Fenmenia.PXI.Maestro.UI.Common;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The jobs of the Custom DLL Configuration Editor through its main form, model and
    /// writers, on one module details file with an enumeration, settings, measurements and
    /// plain, double-indexed and trace results.
    /// </summary>
    public class CustomDllEditorTests
    {
        /// <summary>
        /// One module with a two-member enumeration, four settings (real, enum, enum array,
        /// string), two measurements and three results of plain, double-indexed and trace kinds.
        /// The validation test derives its broken cases from it by string replacement, so the
        /// replaced fragments must stay spelled exactly as here.
        /// </summary>
        private const string Details =
            "<CustomDllConfiguration name=\"Demo\">" +
            "<Info><CompanyName>Acme</CompanyName><ProductName>Demo module</ProductName><CopyrightYear>2026</CopyrightYear>" +
            "<GuiDllVersion>1.0.0.1</GuiDllVersion><ModuleType>Measurement</ModuleType></Info>" +
            "<Enumerations><Enumeration name=\"Mode\"><Member name=\"Low\" value=\"0\"/><Member name=\"High\" value=\"1\"/></Enumeration></Enumerations>" +
            "<Settings>" +
            "<Setting name=\"Gain\"><DisplayName>Gain</DisplayName><Type>Real64</Type><Default>1.5</Default><Category>Configuration</Category><Unit>dB</Unit><Min>0</Min><Max>10</Max><Usage>TestGroup, TestPoint</Usage></Setting>" +
            "<Setting name=\"ModeSel\"><EnumName>Mode</EnumName><DisplayName>Mode</DisplayName><Type>Enum</Type><Default>Low</Default><Category>Configuration</Category><Usage>TestGroup</Usage></Setting>" +
            "<Setting name=\"Modes\"><EnumName>Mode</EnumName><DisplayName>Modes</DisplayName><Type>Enum[]</Type><Default>Low,High</Default><Category>Configuration</Category><Usage>TestGroup</Usage></Setting>" +
            "<Setting name=\"Label\"><DisplayName>Label</DisplayName><Type>String</Type><Category>Configuration</Category><Usage>TestGroup</Usage></Setting>" +
            "</Settings>" +
            "<Measurements><Measurement><Id>1</Id><DisplayName>Power</DisplayName></Measurement><Measurement><Id>2</Id><DisplayName>Spectrum</DisplayName></Measurement></Measurements>" +
            "<Results>" +
            "<Result name=\"Pwr\"><DisplayName>Power</DisplayName><MeasurementId>1</MeasurementId><Type>Real64</Type><ResultTypes>Live, Min, Max</ResultTypes><AllowLimits>true</AllowLimits><UseIterationCount>true</UseIterationCount><Unit>dBm</Unit></Result>" +
            "<Result name=\"Grid\"><DisplayName>Power grid</DisplayName><MeasurementId>1</MeasurementId><Type>Real64</Type><ResultTypes>Live, Min, Max</ResultTypes><UseIterationCount>true</UseIterationCount>" +
            "<IndexType>Int32</IndexType><IndexDisplayName>row</IndexDisplayName><SecondaryIndexType>Int32</SecondaryIndexType><SecondaryIndexDisplayName>column</SecondaryIndexDisplayName></Result>" +
            "<Result name=\"Spec\"><DisplayName>Spectrum</DisplayName><MeasurementId>2</MeasurementId><Type>Trace</Type><ResultTypes>Live</ResultTypes><UseIterationCount>true</UseIterationCount>" +
            "<Trace><Style>Points</Style><XDisplay><Name>Freq</Name><Unit>Hz</Unit></XDisplay><YDisplay><Name>Level</Name></YDisplay></Trace></Result>" +
            "</Results></CustomDllConfiguration>";

        private static CustomMeasModuleXML Load(string xml)
        {
            CustomMeasModuleXML module = (CustomMeasModuleXML)new XmlSerializer(typeof(CustomMeasModuleXML)).Deserialize(new StringReader(xml));
            // Run on every loaded module before it is returned, so tests and saves see the model
            // in the state PopulateResultMeasNames leaves it.
            module.PopulateResultMeasNames();
            return module;
        }

        private static string Save(CustomMeasModuleXML module)
        {
            StringWriter writer = new StringWriter();
            new XmlSerializer(typeof(CustomMeasModuleXML)).Serialize(writer, module);
            return writer.ToString();
        }

        private static string NewFolder()
        {
            // A GUID in N format (32 hex digits, no hyphens) keeps tests from sharing a folder.
            string folder = Path.Combine(Path.GetTempPath(), "CustomDllEditorTests" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        [Fact]
        public void DetailsFileSavedOpensAgainWithTheSameContent()
        {
            CustomMeasModuleXML module = Load(Details);
            string saved = Save(module);
            CustomMeasModuleXML reopened = Load(saved);

            // Saving the reopened module must give the very same text as the first save, so a
            // load-save cycle is stable. The asserts after it check that typed values survived,
            // e.g. Usage "TestGroup, TestPoint" read back as the OR of both flags.
            Assert.Equal(saved, Save(reopened));
            Assert.Equal("Mode", reopened.GetSetting("Modes").EnumName);
            Assert.Equal(CustomXMLEnum.Type.EnumArray, reopened.GetSetting("Modes").TypeEnum);
            Assert.Equal((uint)(CustomXMLEnum.Usage.TestGroup | CustomXMLEnum.Usage.TestPoint), reopened.GetSetting("Gain").UsageValue);
            Assert.Equal("Live, Min, Max", reopened.GetResult("Pwr").ResultTypes);
            Assert.Equal(CustomXMLEnum.ResultIndexType.DoubleIndex, reopened.GetResult("Grid").DataIndexVariety);
            Assert.Equal(TraceStyle.Points, reopened.GetResult("Spec").Trace.StyleValue);
            Assert.Contains("<ModuleType>Measurement</ModuleType>", saved);
        }

        /// <summary>
        /// Sets a property of the object a tab's property grid shows, as the grid sets it.
        /// </summary>
        private static void Edit(MainForm form, string grid, string property, object value)
        {
            // SelectedObject is whatever the tab's grid currently shows, so the matching selection
            // combo must be set before editing.
            object shown = Shared.Field<PropertyGrid>(form, grid).SelectedObject;
            // Going through TypeDescriptor uses the same property descriptors a PropertyGrid uses,
            // rather than setting the CLR property directly.
            TypeDescriptor.GetProperties(shown)[property].SetValue(shown, value);
        }

        /// <summary>
        /// Types text into a cell of a tab's grid, as a user does.
        /// </summary>
        private static void Enter(MainForm form, string grid, int row, int column, string text)
        {
            DataGridView view = Shared.Field<DataGridView>(form, grid);
            // BeginEdit acts on CurrentCell, so the target cell is made current first.
            view.CurrentCell = view.Rows[row].Cells[column];
            view.BeginEdit(true);
            view.EditingControl.Text = text;
            // EndEdit commits the editing control's text through the grid's own commit path, as
            // leaving the cell would.
            view.EndEdit();
        }

        [Fact]
        public void EditsInEachTabChangeTheModelAndTheSavedXml()
        {
            string folder = NewFolder();
            string file = Path.Combine(folder, "Demo.xml");
            File.WriteAllText(file, Details);
            try
            {
                using (MainForm form = new MainForm())
                {
                    // The form is shown so its controls have handles, which grid cell editing
                    // needs.
                    form.Show();
                    // Opening goes through the menu item with the file dialog answered with the
                    // prepared file; the save below writes back to that same file.
                    Shared.AnsweringFileDialog(Shared.Field<ToolStripMenuItem>(form, "openToolStripMenuItem").PerformClick, file);

                    Edit(form, "generalProperties", "CompanyName", "Fenmenia");
                    // Row 1 of the enumeration grid is member High and column 1 its value, so High
                    // becomes 5.
                    Enter(form, "enumGrid", 1, 1, "5");
                    // Selecting Label makes the settings grid show that setting for the next two
                    // edits.
                    Shared.Field<ComboBox>(form, "settingsNameCombo").SelectedItem = "Label";
                    // Type takes the enumeration's name; the saved XML then shows EnumName Mode
                    // with Type Enum.
                    Edit(form, "settingsProperties", "Type", "Mode");
                    Edit(form, "settingsProperties", "DefaultValue", "High");
                    // Measurement "Spectrum" gets id 3; its result follows.
                    Enter(form, "measurementGrid", 1, 1, "3");
                    // Pwr is selected so the next edits go to it. Its MeasurementID is given as a
                    // measurement display name and saved as that measurement's id, 3.
                    Shared.Field<ComboBox>(form, "resultNameCombo").SelectedItem = "Pwr";
                    Edit(form, "resultProperties", "ResultTypes", CustomXMLEnum.ResultTypes.Live);
                    Edit(form, "resultProperties", "MeasurementID", "Spectrum");

                    // The asserts below reread the saved file from disk after the form is
                    // disposed.
                    Shared.AnsweringFileDialog(Shared.Field<ToolStripMenuItem>(form, "saveToolStripMenuItem").PerformClick, null);
                }

                XmlDocument saved = new XmlDocument();
                saved.Load(file);
                // Paths are relative to the document root; InnerText serves for elements and for
                // attributes such as @value.
                Func<string, string> at = path => saved.SelectSingleNode("/CustomDllConfiguration/" + path).InnerText;
                Assert.Equal("Fenmenia", at("Info/CompanyName"));
                Assert.Equal("5", at("Enumerations/Enumeration[@name='Mode']/Member[@name='High']/@value"));
                // Three fields are joined in one string so a single assert shows all of them on
                // failure.
                Assert.Equal("Mode Enum High", at("Settings/Setting[@name='Label']/EnumName") + " " + at("Settings/Setting[@name='Label']/Type") + " " + at("Settings/Setting[@name='Label']/Default"));
                Assert.Equal("3", at("Measurements/Measurement[DisplayName='Spectrum']/Id"));
                // Spec was never edited, so its id 3 shows that a result follows its measurement's
                // id change.
                Assert.Equal("3", at("Results/Result[@name='Spec']/MeasurementId"));
                Assert.Equal("3 Live", at("Results/Result[@name='Pwr']/MeasurementId") + " " + at("Results/Result[@name='Pwr']/ResultTypes"));
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void ValidationListsEachRuleBroken()
        {
            // The unmodified details must give no errors, so each error from the broken copy comes
            // from one replacement.
            Assert.Empty(Load(Details).Validate());

            // Four breaks: Gain's default 20 above its Max 10, ModeSel's default Medium outside
            // Low and High, measurement Id 101 above 100, and limits on the trace result Spec.
            // Spec's MeasurementId is moved to 101 too, so it still points at an existing
            // measurement.
            string broken = Details
                .Replace("<Default>1.5</Default>", "<Default>20</Default>")
                .Replace("<Default>Low</Default>", "<Default>Medium</Default>")
                .Replace("<Id>2</Id>", "<Id>101</Id>")
                .Replace("<MeasurementId>2</MeasurementId>", "<MeasurementId>101</MeasurementId><AllowLimits>true</AllowLimits>");
            List<string> errors = Load(broken).Validate();

            Assert.Contains("Setting \"Gain\" DefaultValue greater than MaximumValue", errors);
            Assert.Contains("Setting \"ModeSel\" DefaultValue is not a member of Mode", errors);
            Assert.Contains("Measurement \"Spectrum\" ID out of range, must be 1-100", errors);
            Assert.Contains("Result \"Spec\" - limits not allowed for trace types", errors);
            // Exactly four, so no rule fires beyond the ones broken on purpose.
            Assert.Equal(4, errors.Count);
        }

        /// <summary>
        /// Compiles the GUI definitions DLL in a process of its own, run from the editor's folder as
        /// the editor is: the compile looks for the assemblies it references beside the entry
        /// assembly or in the working directory, and a test host has no entry assembly.
        /// </summary>
        private static void CompileInEditorProcess(string details, string dll)
        {
            // The folder the editor assembly was loaded from; it becomes the working directory and
            // MONO_PATH of the child process.
            string bin = Path.GetDirectoryName(typeof(CustomGUIDefinitionsFileWriter).Assembly.Location);
            string driver = Path.Combine(Path.GetDirectoryName(dll), "Compile.exe");
            // The driver references the editor executable directly so
            // CustomGUIDefinitionsFileWriter and CustomMeasModuleXML resolve when it is compiled.
            CompilerParameters parameters = new CompilerParameters(new string[] { "System.dll", "System.Xml.dll", Path.Combine(bin, "CustomDllEditor.exe") }, driver);
            parameters.GenerateExecutable = true;
            // The driver's Main deserializes the details file named by its first argument and
            // passes the model and its second argument, the output path, to CompileAssembly.
            CompilerResults results = CodeDomProvider.CreateProvider("CSharp").CompileAssemblyFromSource(parameters,
                "class Compile { static void Main(string[] a) { CustomDllEditor.CustomGUIDefinitionsFileWriter.CompileAssembly(" +
                "(CustomDllEditor.CustomMeasModuleXML)new System.Xml.Serialization.XmlSerializer(typeof(CustomDllEditor.CustomMeasModuleXML))" +
                ".Deserialize(System.IO.File.OpenRead(a[0])), a[1]); } }");
            // A compile error in the driver itself fails here, before any process starts.
            Assert.Empty(results.Errors);

            // Each path is quoted so a path with spaces stays one argument.
            ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + driver + "\" \"" + details + "\" \"" + dll + "\"");
            start.WorkingDirectory = bin;
            start.UseShellExecute = false;
            start.RedirectStandardOutput = true;
            start.EnvironmentVariables["MONO_PATH"] = bin;
            using (Process process = Process.Start(start))
            {
                // Standard output is read to the end before WaitForExit, so a full pipe cannot
                // block the child while the test waits for it.
                string output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                // A nonzero exit code fails with the child's output as the message.
                Assert.True(0 == process.ExitCode, output);
            }
        }

        [Fact]
        public void GuiDefinitionsDllIsCompiledAndItsProviderGivesTheEmbeddedDefinition()
        {
            string folder = NewFolder();
            try
            {
                string dll = Path.Combine(folder, "Demo.UI.dll");
                string details = Path.Combine(folder, "Demo.xml");
                File.WriteAllText(details, Details);
                CompileInEditorProcess(details, dll);

                // Loading from bytes leaves no open handle on the DLL, so finally can delete the
                // folder.
                Assembly assembly = Assembly.Load(File.ReadAllBytes(dll));
                // Single requires exactly one type in the assembly assignable to
                // TestPlanStructureProvider.
                TestPlanStructureProvider provider = (TestPlanStructureProvider)Activator.CreateInstance(
                    assembly.GetTypes().Single(t => typeof(TestPlanStructureProvider).IsAssignableFrom(t)));
                // "Custom." followed by the configuration's name attribute, Demo.
                Assert.Equal("Custom.Demo", provider.Name);

                XmlDocument definition = new XmlDocument();
                definition.Load(provider.EmbeddedTestPlanDefinition);
                XmlElement group = (XmlElement)definition.SelectSingleNode("/TestPlanDefinition/TestGroupDefinition");
                Assert.Equal("Demo", group.GetAttribute("customName"));
                // The Enum[] setting is typed as the generated Mode enum, with array brackets.
                Assert.Equal("Fenmenia.PXI.Maestro.UI.Custom.Demo.Mode[]", ((XmlElement)group.SelectSingleNode("Setting[@name='Modes']")).GetAttribute("typeName"));
                // XPath positions count from 1, so ResultType[3] is the third entry under
                // measurement 1; its results list Live, Min, Max, and the third maps to
                // afPt_rtMaxHold.
                Assert.Equal("afPt_rtMaxHold", ((XmlElement)group.SelectSingleNode("Measurements/Measurement[@id='afPtCustom_miMeas1']/ResultType[3]")).GetAttribute("resultType"));

                // The double-indexed result's struct reads and writes its text through Common.
                XmlElement grid = (XmlElement)group.SelectSingleNode("Result[@name='Grid']");
                // The resultType attribute names an array type; trimming the brackets gives the
                // element struct's name in the generated assembly.
                Type gridType = assembly.GetType(grid.GetAttribute("resultType").TrimEnd('[', ']'));
                // Parse is found by its single string parameter and invoked as a static method.
                object value = gridType.GetMethod("Parse", new Type[] { typeof(string) }).Invoke(null, new object[] { "2, 3 = 4.5" });
                // "2, 3 = 4.5" gives primary index 2 and secondary index 3, and ToString writes
                // the same text back.
                Assert.Equal(new object[] { 2, 3 }, IndexedObjectHelper.GetIndexes((IndexedObjectBase)value));
                Assert.Equal("2, 3 = 4.5", value.ToString());
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void CppTemplateFilesAreWrittenWithTheModulesNames()
        {
            string folder = NewFolder();
            try
            {
                // Names in the output come from the module name, e.g. the DEMO_ prefixes and the
                // Demo file names asserted below.
                new CustomDllTemplateWriter(Load(Details)).WriteFiles(folder, false);

                string[] files = Directory.GetFiles(folder, "*", SearchOption.AllDirectories);
                // The exact file count across all subfolders, so an added or missing template file
                // fails the test.
                Assert.Equal(22, files.Length);
                // No file may keep a {0} placeholder, which would mean a format argument was left
                // unfilled.
                Assert.All(files, f => Assert.DoesNotContain("{0}", File.ReadAllText(f)));
                string generated = Path.Combine(folder, "AutoGenerated");
                // Modes is an Enum[] setting, so its setter takes a pointer to the Mode enum plus
                // a count.
                Assert.Contains("DEMO_API DEMO_STATUS DEMO_CALL Modes_Set(DEMO_HANDLE handle, const DEMO_MODE* values, AfUInt32_t count);",
                    File.ReadAllText(Path.Combine(generated, "DemoDll.h")));
                // Grid has a secondary index, so its secondary index count accessor is exported in
                // the module definition file.
                Assert.Contains("\tGrid_GetSecondaryIndexCount", File.ReadAllText(Path.Combine(generated, "Demo.def")));
                // ModeSel's member is initialised with its default member Low.
                Assert.Contains(",   m_modeSel(Low)", File.ReadAllText(Path.Combine(generated, "DemoSettings.cpp")));
                Assert.Contains("DoubleIndexedResult<AfReal64_t, AfInt32_t, AfInt32_t> m_grid;", File.ReadAllText(Path.Combine(generated, "DemoDutResults.h")));
                Assert.Contains("class DemoException", File.ReadAllText(Path.Combine(generated, "ThrowingStatus.h")));
                Assert.Contains("void DemoDutInstance::Measure(AfInt32_t measId)", File.ReadAllText(Path.Combine(folder, "DemoDutInstance.cpp")));
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }
    }
}
