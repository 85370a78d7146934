/*
 * Runs saved test plans through TestPlanExecutor on two DUTs and checks the results it reports,
 * covering single runs, loops, PSU prompts, aborts, hardware release, unreadable plan files and
 * trace display. The constructor builds the window, error log, executor and a ScreenResultWriter,
 * fills the user preferences with one hardware and one DUT manager configuration, and saves a
 * one-group plan to the per-user folder. Each test calls Start, which feeds that saved plan to the
 * executor, then pumps messages in Wait until ExecutionComplete sets aborted. Results() reads the
 * list that the ResultAvailable handler fills, turning each result into a sortable string.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using Fenmenia.PXI.Maestro.UI;
using Fenmenia.PXI.Maestro.UI.Common;
using MaestroDllInterface;
using Microsoft.Win32;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Run (with manual PSU control), loop, abort (with test control), save as CSV, trace display and
    /// release hardware:
    /// TestPlanExecutor joined as TestPlanGUI joins it (with a ResultWriterInterface and an ErrorLogForm) runs a saved plan on
    /// two DUTs (ids 11 and 12) against the engine stand-in, and a ScreenResultWriter receives the
    /// results. The stand-in gives power = Gain + 1 + 0.1 * DUT id, checked against the plan's
    /// limit. The per-user files the window reads and writes start empty in each test and are put
    /// back afterwards.
    /// </summary>
    public class ExecutionTests : IDisposable
    {
        /// <summary>
        /// Measurement ids are names of System.DayOfWeek: 'Sunday' is the all value and 'Monday' is
        /// the one measurement that the limit-checked power result and the group's limit refer to.
        /// </summary>
        private const string StructureXml =
            "<TestGroupDefinition type='ExecTest'>" +
            "  <Setting name='Gain' typeName='System.Double'/>" +
            "  <Measurements typeName='System.DayOfWeek' all='Sunday'>" +
            "    <Measurement id='Monday' default='afPt_rtLive'><ResultType resultType='afPt_rtLive'/></Measurement>" +
            "  </Measurements>" +
            "  <Result name='power' resultType='System.Double' measId='Monday' limitCheck='true'/>" +
            "</TestGroupDefinition>";

        // As the editor saves it: the test point takes the group's measurement (ignore="true").
        private const string GroupXml =
            "<TestGroup name='G' type='ExecTest'><Settings><Setting name='Gain'>0.5</Setting></Settings>" +
            "<Measurements><Measurement enabled='true' id='Monday' type='afPt_rtLive'><GUIData><GUILimits resultType='afPt_rtLive'>" +
            "<Limit result='power' comparison='HighLimit' highLimit='2.65'/></GUILimits></GUIData></Measurement></Measurements>" +
            "<TestPoint name='P'><Measurements><Measurement ignore='true' enabled='true' id='Monday' type='afPt_rtLive'/></Measurements></TestPoint>" +
            "</TestGroup>";

        // A custom module with a trace result, its registry entry naming this details file (the engine
        // stand-in reads it), and its group definition as its GUI definitions DLL gives it.
        private const string ModuleXml =
            "<CustomDllConfiguration name='TraceTest'><Settings><Setting name='Gain'><Type>Real64</Type><Default>1.5</Default></Setting></Settings>" +
            "<Results><Result name='Spec'><MeasurementId>1</MeasurementId><Type>Trace</Type><ResultTypes>Live</ResultTypes></Result></Results></CustomDllConfiguration>";
        /// <summary>
        /// The last key segment matches the customName 'tracetest' used for the module's group
        /// definition and group, and the trace test deletes the whole key in its finally block.
        /// </summary>
        private const string ModuleKey = @"Software\Fenmenia\PXIMaestro\CustomModule\User\tracetest";

        /// <summary>
        /// The names are used as measurement ids in the custom definition, with -1 as its all
        /// value, and the value 1 matches the module's MeasurementId.
        /// </summary>
        public enum TraceTestMeasId { afPtCustom_miAll = -1, afPtCustom_miMeas1 = 1 }

        private readonly TestFiles files = new TestFiles();
        private readonly TestPlanGUI gui;
        private readonly ErrorLogForm errorLogForm;
        private readonly TestPlanExecutor executor;
        private readonly ScreenResultWriter screenResultWriter = new ScreenResultWriter();
        /// <summary>
        /// Locked wherever it is read or written, because the ResultAvailable handler adds to it
        /// while Results() may be reading.
        /// </summary>
        private readonly List<ScreenResultWriter.ResultTypeContext> results = new List<ScreenResultWriter.ResultTypeContext>();
        internal readonly UserPreferences preferences;
        internal readonly TestPlanStructure.TestGroupDefinition definition;
        internal readonly TestPlan plan;
        /// <summary>
        /// Null while a run is in progress; ExecutionComplete sets it to whether that run was
        /// aborted.
        /// </summary>
        private bool? aborted;

        public ExecutionTests()
        {
            Shared.LoadModules();

            gui = new TestPlanGUI();
            IntPtr handle = gui.Handle;     // the executor reports to the window's thread, this one
            errorLogForm = new ErrorLogForm(gui);
            executor = new TestPlanExecutor(gui, new ResultWriterInterface(), errorLogForm);
            executor.AddResultWriter(screenResultWriter);
            executor.ExecutionComplete += (sender, wasAborted) => aborted = wasAborted;
            screenResultWriter.ResultAvailable += (sender, result) => { lock (results) results.Add(result); };

            // Configurations are given by name, and Execution refers to them as "StandIn" and
            // "TwoDuts", so the lists must be filled before it is called.
            preferences = new UserPreferences(null);
            preferences.HardwareConfigurations = new List<HardwareConfiguration> { new HardwareConfiguration("StandIn",
                new HardwareConfiguration.DigitizerConfiguration(HardwareConfiguration.DigitizerModel.Digitizer303x, "PXI1::10::INSTR", "PXI1::11::INSTR", FrequencyStandard.Internal, false),
                new HardwareConfiguration.SigGenConfiguration(HardwareConfiguration.SigGenModel.SigGen302x, "PXI1::12::INSTR", "PXI1::13::INSTR", "", FrequencyStandard.Internal, false),
                new HardwareConfiguration.DccConfiguration("afPtDcc.dll", "RF1,RF2", afPt_DccCtrlExtAddrSource_t.afPt_DccCtrlExtAddrSourceContinuousCopy),
                new HardwareConfiguration.SwitchControlConfiguration(false, "", ""), HardwareConfiguration.DefaultVstSelfCalMode, 5) };
            // DUT 11 uses DCC port 0 and PSU 1, and DUT 12 uses port 1 and PSU 2; the PSU numbers
            // are the ones that appear in the PSU control prompts.
            preferences.DutManagerConfigurations = new List<DutManagerConfiguration> { new DutManagerConfiguration("TwoDuts", "afPtDevice.dll", null, null,
                new List<DutManagerConfiguration.DutConfiguration> { Dut("0", 11, 1), Dut("1", 12, 2) }) };
            // Default settings: no retry, no PSU control.
            Execution(false, 0);

            XmlDocument structureDocument = new XmlDocument();
            structureDocument.LoadXml(StructureXml);
            definition = new TestPlanStructure.TestGroupDefinition(structureDocument.DocumentElement, CustomType.None, null);
            TestPlanStructure structure = Shared.Structure(definition);
            XmlDocument groupDocument = new XmlDocument();
            groupDocument.LoadXml(GroupXml);
            plan = new TestPlan("Exec", structure);
            // The group is loaded through the same TestPlanLoader path as a file load, so the Gain
            // of 0.5 and the 2.65 high limit come from GroupXml.
            plan.AddChild(new TestGroup(groupDocument.DocumentElement, structure, new TestPlanLoader(errorLogForm, false, null)));
            plan.Filename = Path.Combine(files.Folder, "Exec.TestPlan");
            // Runs read the plan from this file, so any later change to the plan must be saved
            // before it reaches the executor.
            plan.Save(new GeneralSettings());
        }

        public void Dispose()
        {
            // The executor's engine objects are destroyed first, then the shared TestPlanManager
            // is cleared because LoadTestPlan fills it, then the forms are disposed, and last the
            // per-user files are restored.
            executor.DestroyObject();
            TestPlanManager.GetInstance().Clear();
            errorLogForm.Dispose();
            gui.Dispose();
            files.Dispose();
        }

        /// <summary>
        /// The DUT's name is "DUT" plus its id.
        /// </summary>
        private static DutManagerConfiguration.DutConfiguration Dut(string dccPort, int dutId, int psuId)
        {
            return new DutManagerConfiguration.DutConfiguration(new List<DutManagerConfiguration.DutPortConfiguration> {
                new DutManagerConfiguration.DutPortConfiguration(dccPort, "0", afPt_DevicePortType_t.TDD) }, false, "DUT" + dutId, true, psuId, true, dutId);
        }

        /// <summary>
        /// Each call replaces the whole ExecutionSettings. A null psuControl leaves PSU control
        /// unset, and any other value must name an entry in preferences.PsuControlConfigurations.
        /// </summary>
        private void Execution(bool enableRetry, uint retryDelay, string psuControl = null)
        {
            preferences.ExecutionSettings = new ExecutionSettings(new ExecutionSettings.Configuration("StandIn", false), new ExecutionSettings.Configuration("TwoDuts", false),
                psuControl == null ? null : new ExecutionSettings.Configuration(psuControl, false), null, true, false, false, 3, false, 1, enableRetry, 1, retryDelay, "", "", false);
        }

        /// <summary>
        /// Starts the run as the Run and Loop commands do.
        /// </summary>
        private void Start(int loopCount, double delaySeconds = 0)
        {
            // Resetting these makes Wait and Results see only this run, not the one before it.
            aborted = null;
            results.Clear();
            executor.StartExecution(plan, new List<TestPlan> { plan }, preferences, new SystemConfiguration(null), screenResultWriter, loopCount, TimeSpan.FromSeconds(delaySeconds), false);
        }

        /// <summary>
        /// Pumps the window's messages until done() holds; an "Execution Exception" box is closed
        /// as it comes up.
        /// </summary>
        internal static void Wait(Func<bool> done)
        {
            Shared.Answering(() =>
            {
                // A run that has not finished within 30 seconds ends the loop, and the assert
                // below then fails the test.
                DateTime end = DateTime.Now.AddSeconds(30);
                while (!done() && DateTime.Now < end)
                {
                    // Messages have to be pumped here because the executor's reports arrive on
                    // this thread through the window.
                    Application.DoEvents();
                    Thread.Sleep(10);
                }
            }, box =>
            {
                if (box.Text == "Execution Exception") box.Close();
            });
            Assert.True(done());
        }

        /// <summary>
        /// "DUT index: name value pass/fail result set", in DUT and result set order.
        /// </summary>
        private string[] Results()
        {
            lock (results)
            {
                // G10 rounds away binary noise, so 0.5 + 1 + 1.1 prints as 2.6. The invariant
                // culture keeps '.' as the decimal separator. Because the index comes first, a
                // plain sort groups the strings by DUT and then by loop count, which holds while
                // both are single digits.
                return results.Select(r => string.Format(CultureInfo.InvariantCulture, "{0}: {1} {2:G10} {3} {4}", r.Dut.DutIndex,
                    r.ParentContext.ContextName, r.Value, r.LimitsResult, r.Dut.CurrentLoopCount)).OrderBy(s => s).ToArray();
            }
        }

        [Fact]
        public void RunGivesEachDutItsComputedValueCheckedAgainstTheSavedLimit()
        {
            // DUT 11 gives 0.5 + 1 + 1.1 = 2.6, under the 2.65 high limit, so it passes; DUT 12
            // gives 2.7, which fails.
            Start(1);
            Wait(() => aborted != null);
            Assert.False(aborted);
            Assert.Equal(new[] { "0: power 2.6 Pass 1", "1: power 2.7 Fail 1" }, Results());

            TestGroup group = (TestGroup)plan.Children[0];
            TestPlanStructure.MeasurementDefinition power = definition.Measurements.Measurements[0];
            // Raising the high limit to 2.75 puts 2.7 within it, so the next run passes DUT 12
            // once the plan is saved.
            group.Measurements.LocateMeasurement(power).LocateResultType(power.ResultTypes[0]).Limits.HighLimit = "2.75";
            plan.Save(new GeneralSettings());
            Start(1);
            Wait(() => aborted != null);
            Assert.Equal(new[] { "0: power 2.6 Pass 1", "1: power 2.7 Pass 1" }, Results());

            // A plan that includes the saved plan, opened as File › Open does, runs the included plan's group.
            string including = Path.Combine(files.Folder, "Including.TestPlan");
            // The include path is relative and is resolved next to the including file, which is in
            // the same folder as Exec.TestPlan.
            File.WriteAllText(including, "<TestPlan name='Including'><Include path='Exec.TestPlan'/></TestPlan>");
            TestPlanManager manager = TestPlanManager.GetInstance();
            // Start is bypassed here because the plan to run is the one LoadTestPlan returns,
            // together with the manager's plan list, so the reset is done by hand.
            aborted = null;
            results.Clear();
            executor.StartExecution(manager.LoadTestPlan(true, including, Shared.Structure(definition), true, preferences), manager.TestPlans,
                preferences, new SystemConfiguration(null), screenResultWriter, 1, TimeSpan.Zero, false);
            Wait(() => aborted != null);
            Assert.False(aborted);
            // The included plan was saved with the 2.75 limit, so both DUTs pass.
            Assert.Equal(new[] { "0: power 2.6 Pass 1", "1: power 2.7 Pass 1" }, Results());
        }

        [Fact]
        public void AutoPsuControlAsksForEachDutsPowerAndACancelFailsThatDut()
        {
            preferences.PsuControlConfigurations = new List<PsuControlConfiguration> {
                new PsuControlConfiguration("Manual", "PSUControlInterface.dll", "", true, 0, 0, 0),
                new PsuControlConfiguration("ManualOff", "PSUControlInterface.dll", "", false, 0, 0, 0) };
            List<ScreenResultWriter.DutContext> duts = new List<ScreenResultWriter.DutContext>();
            screenResultWriter.NewDutContext += (sender, dut) => duts.Add(dut);
            List<string> prompts = new List<string>();
            Action<Form> answer = box =>
            {
                // Boxes that already have a DialogResult are skipped, so each prompt is recorded
                // and answered only once.
                if (box.Text != "PSU Control" || box.DialogResult != DialogResult.None) return;
                string prompt = Shared.Field<string>(box, "msgbox_text");
                prompts.Add(prompt);
                // Only the request to apply power to PSU #2, which is DUT 12's, is cancelled;
                // every other prompt is confirmed.
                box.DialogResult = prompt == "Please apply power to DUT using PSU #2" ? DialogResult.Cancel : DialogResult.OK;
            };

            Execution(false, 0, "Manual");
            Start(1);
            Shared.Answering(() => Wait(() => aborted != null), answer);
            // DUT 11 is asked to power up and later to power down. DUT 12 is only asked to power
            // up, because the cancel stops it before it is measured or powered down.
            Assert.Equal(new[] { "Please apply power to DUT using PSU #1", "Please remove power from DUT using PSU #1",
                                 "Please apply power to DUT using PSU #2" }, prompts);
            Assert.Equal(new[] { "0: power 2.6 Pass 1" }, Results());
            // The cancelled DUT yields no result and ends with an Error status and a non-zero
            // DutStatus.
            Assert.Equal(new[] { Limits.LimitsResult.Pass, Limits.LimitsResult.Error }, duts.Select(d => d.GetResultStatus()).ToArray());
            Assert.NotEqual(0, duts[1].DutStatus);

            prompts.Clear();
            // With the "ManualOff" configuration no prompt appears and both DUTs run as if there
            // were no PSU control.
            Execution(false, 0, "ManualOff");
            Start(1);
            Shared.Answering(() => Wait(() => aborted != null), answer);
            Assert.Empty(prompts);
            Assert.Equal(new[] { "0: power 2.6 Pass 1", "1: power 2.7 Fail 1" }, Results());
        }

        [Fact]
        public void LoopOfThreeGivesThreeResultSetsPerDut()
        {
            Start(3);
            Wait(() => aborted != null);
            Assert.False(aborted);
            Assert.Equal(new[] { "0: power 2.6 Pass 1", "0: power 2.6 Pass 2", "0: power 2.6 Pass 3",
                                 "1: power 2.7 Fail 1", "1: power 2.7 Fail 2", "1: power 2.7 Fail 3" }, Results());
            // Three loops on two DUTs give six result sets, and each DUT and loop pair has its
            // own.
            Assert.Equal(6, results.Select(r => r.Dut.CurrentResultSet).Distinct().Count());
        }

        [Fact]
        public void AbortStopsTheRunWhileTheFailedDutWaitsForItsRetryAndTestControlMarksEachDutAborted()
        {
            // With retry on, DUT 12 fails and waits 20000 before retrying. The 15-second bound
            // below holds only if the abort ends that wait.
            Execution(true, 20000);
            preferences.TestControlSettings = new TestControlSettings(true, "afPtTestControl.dll", null, false);
            List<ScreenResultWriter.DutContext> duts = new List<ScreenResultWriter.DutContext>();
            screenResultWriter.NewDutContext += (sender, dut) => duts.Add(dut);
            DateTime start = DateTime.Now;
            Start(1);
            // The abort is sent only once DUT 12's failed result has arrived, so it lands while
            // the retry is pending.
            Wait(() => Results().Contains("1: power 2.7 Fail 1"));
            executor.AbortExecution();
            Wait(() => aborted != null);
            Assert.True(aborted);
            Assert.True(DateTime.Now - start < TimeSpan.FromSeconds(15));
            Assert.Equal(new[] { "0: power 2.6 Pass 1", "1: power 2.7 Fail 1" }, Results());
            // Both DUTs ended without an engine error; the status the program keeps is the one test control gave the aborted DUTs.
            Assert.Equal(2, duts.Count(dut => dut.DutStatus != 0));

            // A loop with a delay between its runs: an abort during the second run stops that run too.
            Execution(true, 3000);
            // Two loops with 0.2 s between them and a 3000 retry delay.
            Start(2, 0.2);
            // DUT 12's second-loop failure means its retry wait for loop 2 has begun.
            Wait(() => Results().Contains("1: power 2.7 Fail 2"));
            executor.AbortExecution();
            Wait(() => aborted != null);
            Assert.True(aborted);
            // Loop 1's retry ran once and failed again, which gives the second "Fail 1". Loop 2
            // was then aborted during its own retry wait, so no retry result follows "Fail 2".
            Assert.Equal(new[] { "0: power 2.6 Pass 1", "0: power 2.6 Pass 2", "1: power 2.7 Fail 1", "1: power 2.7 Fail 1", "1: power 2.7 Fail 2" }, Results());
        }

        [Fact]
        public void ReleaseHardwareUnassignsTheInstrumentsAndDestroysTheEngineObjectsAndTheNextRunWorks()
        {
            Start(1);
            Wait(() => aborted != null);
            // The DCC object is kept here because the executor's field becomes null on release,
            // and its handle is checked afterwards.
            MaestroDCC dcc = Shared.Field<MaestroDCC>(executor, "currentDcc");
            Assert.NotEqual(IntPtr.Zero, Shared.Field<IntPtr>(dcc, "handle"));

            executor.ReleaseHardware();     // as Configuration › Release Hardware does
            Assert.Null(Shared.Field<MaestroModuleData>(executor, "currentDigitizer"));
            Assert.Null(Shared.Field<MaestroModuleData>(executor, "currentSigGen"));
            Assert.Null(Shared.Field<MaestroDCC>(executor, "currentDcc"));
            // Release sets the DCC's engine handle back to zero, in addition to dropping the
            // executor's reference to it.
            Assert.Equal(IntPtr.Zero, Shared.Field<IntPtr>(dcc, "handle"));
            Assert.Empty(Shared.Field<System.Collections.IList>(executor, "currentDutGroups"));

            Start(1);
            Wait(() => aborted != null);
            Assert.False(aborted);
            Assert.Equal(new[] { "0: power 2.6 Pass 1", "1: power 2.7 Fail 1" }, Results());
            // The next run assigns the instruments again.
            Assert.NotNull(Shared.Field<MaestroModuleData>(executor, "currentDigitizer"));
        }

        [Fact]
        public void PlanTheEngineCannotReadEndsTheRunWithItsErrorsInTheStatusWindow()
        {
            // Keeping only the first 100 characters leaves the saved XML unfinished, so the run
            // cannot read the plan.
            File.WriteAllText(plan.Filename, File.ReadAllText(plan.Filename).Substring(0, 100));
            Start(1);
            Wait(() => aborted != null);
            // No DUT produces a result; the failure is reported in the error log instead.
            Assert.Empty(Results());
            ListBox errors = (ListBox)errorLogForm.Controls.Find("errorListBox", true)[0];
            Assert.Contains(errors.Items.Cast<object>(), e => e.ToString().Contains(plan.Filename + ": the test plan file could not be read"));
        }

        [Fact]
        public void CustomModuleTraceResultIsDrawnInTheTraceDisplayFromItsComputedData()
        {
            // The registry value points at this details file.
            File.WriteAllText(Path.Combine(files.Folder, "TraceTest.xml"), ModuleXml);
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(ModuleKey))
            {
                key.SetValue("XML", Path.Combine(files.Folder, "TraceTest.xml"));
                key.Flush();
            }
            XmlDocument document = new XmlDocument();
            // The measurements' typeName is the enum's assembly-qualified name, so the ids
            // 'afPtCustom_miAll' and 'afPtCustom_miMeas1' are resolved against TraceTestMeasId.
            document.LoadXml("<TestGroupDefinition type='Custom'><Measurements typeName='" + typeof(TraceTestMeasId).AssemblyQualifiedName +
                "' all='afPtCustom_miAll'><Measurement id='afPtCustom_miMeas1' default='afPt_rtLive'><ResultType resultType='afPt_rtLive'/></Measurement>" +
                "</Measurements><Result name='Spec' resultType='System.Double[]' measId='afPtCustom_miMeas1' isTrace='true' xAxis='Freq'/></TestGroupDefinition>");
            TestPlanStructure.TestGroupDefinition module = new TestPlanStructure.TestGroupDefinition(document.DocumentElement, CustomType.User, "tracetest");
            TestPlanStructure structure = TestPlanStructure.GetTestPlanStructure();
            var groups = Shared.Groups(structure);
            // The definition is put into the shared structure's group table so groups of type
            // Custom/tracetest can be loaded; the finally block takes it out again so other tests
            // do not see it.
            groups[module.TestGroupName] = module;
            ResultViewControl view = new ResultViewControl();
            try
            {
                document.LoadXml("<TestGroup name='T' type='Custom' customType='User' customName='tracetest'><Measurements>" +
                    "<Measurement enabled='true' id='afPtCustom_miMeas1' type='afPt_rtLive'/></Measurements></TestGroup>");
                TestPlan tracePlan = new TestPlan("Trace", structure);
                tracePlan.AddChild(new TestGroup(document.DocumentElement, structure, new TestPlanLoader(errorLogForm, false, null)));
                tracePlan.Filename = Path.Combine(files.Folder, "Trace.TestPlan");
                tracePlan.Save(new GeneralSettings());

                view.Initialise(preferences);
                executor.AddResultWriter(view.ResultWriter);
                aborted = null;
                executor.StartExecution(tracePlan, new List<TestPlan> { tracePlan }, preferences, new SystemConfiguration(null), view.ResultWriter, 1, TimeSpan.Zero, false);
                ITraceProvider provider = view;
                // Two traces are expected, one per DUT, and they may arrive after
                // ExecutionComplete, so both conditions are awaited.
                Wait(() => aborted != null && provider.Traces.Count == 2);

                // DUT 1 (id 12): module default Gain 1.5 + measurement 1 + 0.1 * 12, the trace's peak in its middle.
                ITraceDisplayData trace = provider.Traces.Single(t => t.DutContext.DutIndex == 1);
                provider.DisplayTrace(false, trace);
                using (TraceDisplayForm form = Application.OpenForms.OfType<TraceDisplayForm>().Single())
                {
                    TraceDisplayControl control = form.Controls.OfType<TraceDisplayControl>().Single();
                    ZedGraph.IPointList points = control.Controls.OfType<ZedGraph.ZedGraphControl>().Single().GraphPane.CurveList[0].Points;
                    Assert.Same(trace, control.MainTrace.Trace);
                    Assert.Equal(101, points.Count);
                    // The peak is at index 50, the middle of 101 points: 1.5 + 1 + 1.2 = 3.7. The
                    // first point is 1 lower, at 2.7.
                    Assert.Equal(3.7, points[50].Y, 9);
                    Assert.Equal(2.7, points[0].Y, 9);

                    // The results view's Save As CSV on that row writes the points drawn.
                    DutResultsControl results = (DutResultsControl)Shared.Field<Dictionary<int, TabPage>>(view, "tabPages")[1].Tag;
                    ListView list = Shared.Field<ListView>(results, "resultsListView");
                    // Save As CSV acts on the row that was right-clicked, so the trace result's
                    // row is set as that row directly.
                    results.GetType().GetField("contextMenuItem", BindingFlags.Instance | BindingFlags.NonPublic)
                        .SetValue(results, list.Items.Cast<ListViewItem>().OfType<ResultListViewItem>().Single(i => i.Context is ScreenResultWriter.ResultTypeContext));
                    string csv = Path.Combine(files.Folder, "Spec.csv");
                    Shared.AnsweringFileDialog(Shared.Field<ToolStripMenuItem>(results, "saveAsCSVToolStripMenuItem").PerformClick, csv);
                    // Each CSV line is one drawn point written as X,Y with six significant digits,
                    // in the same order as the curve.
                    Assert.Equal(Enumerable.Range(0, points.Count).Select(k => string.Format("{0:G6},{1:G6}", points[k].X, points[k].Y)), File.ReadAllLines(csv));
                }
            }
            finally
            {
                view.Dispose();
                groups.Remove(module.TestGroupName);
                // The whole module key is deleted even if the test fails.
                Registry.LocalMachine.DeleteSubKeyTree(ModuleKey);
            }
        }
    }
}
