/*
 * These tests drive the DUT selector, the result property form, the loop count filter form, the
 * production DUT panel and the trace display form the way a caller would, then compare what each
 * exposes with the inputs the test built. xUnit creates a fresh instance for every test, so every
 * test gets its own TestFiles, and Dispose tears it down afterwards. The Property and Settings
 * factories keep the constructor calls short, with only the scope or the two retain flags varying.
 * The nested Trace and Provider classes feed synthetic trace data whose y is x squared, so every
 * plotted point can be predicted exactly.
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
    /// The execution, result and trace forms and controls, driven as their callers drive them.
    /// UserPreferences writes the per-user preferences file, which starts empty in each test and is
    /// put back afterwards.
    /// </summary>
    public class ExecutionFormsTests : IDisposable
    {
        /// <summary>
        /// Owned by this test instance and disposed in Dispose, so whatever UserPreferences writes
        /// during one test is undone before the next.
        /// </summary>
        readonly TestFiles files = new TestFiles();

        public void Dispose()
        {
            files.Dispose();
        }

        /// <summary>
        /// The display text is set to the result name. fixedValue stays null unless given, and only
        /// the Fixed property in these tests passes one.
        /// </summary>
        static UserResultProperty Property(string name, UserResultProperty.PropertyScope scope, string fixedValue = null)
        {
            return new UserResultProperty { ResultName = name, DisplayText = name, Scope = scope, FixedValue = fixedValue };
        }

        /// <summary>
        /// Only the sixth and seventh constructor arguments come from the parameters. Every call
        /// from these tests passes the same values for all the others.
        /// </summary>
        static ExecutionSettings Settings(bool retainExecutionValues, bool retainDutValues)
        {
            return new ExecutionSettings(null, null, null, null, true, retainExecutionValues, retainDutValues, 3ul, false, 1u, false, 1u, 0u, "", "", false);
        }

        [Fact]
        public void CheckingADutBoxEnablesThatDutForExecution()
        {
            // Three DUTs named DUT0 to DUT2, each with an empty port list and identical flags, so
            // only their position tells them apart.
            var duts = Enumerable.Range(0, 3).Select(i => new DutManagerConfiguration.DutConfiguration(
                new List<DutManagerConfiguration.DutPortConfiguration>(), false, "DUT" + i, false, 0, false, 0)).ToList();
            var bench = new DutManagerConfiguration("Bench", "dm.dll", "", "", duts);
            var userPreferences = new UserPreferences(null);
            userPreferences.AddDutManagerConfiguration(bench);
            // The bench must be the execution DUT manager configuration before any DUTs are
            // enabled. UpdateEnabledDuts then leaves only DUT 0 on, which is the state the
            // selector reads in Configure.
            userPreferences.UpdateExecutionDutManagerConfiguration(bench, false);
            userPreferences.UpdateEnabledDuts(new List<int> { 0 });

            var selector = new DutSelectorControl();
            selector.Configure(userPreferences, new SystemConfiguration(null));
            // The boxes are sorted by text so the assertions do not depend on control order. Their
            // captions are the indices 0, 1 and 2, not the DUT names.
            List<CheckBox> boxes = selector.Controls.OfType<CheckBox>().OrderBy(c => c.Text).ToList();
            Assert.Equal(new[] { "0", "1", "2" }, boxes.Select(c => c.Text));
            Assert.True(boxes[0].Checked);

            // Setting Checked in code raises CheckedChanged just as a click would. That is how the
            // selector writes the change back into the preferences.
            boxes[2].Checked = true;

            // The enabled list now holds 0 and 2, in ascending order, for the same bench
            // configuration.
            Assert.Equal(new List<int> { 0, 2 }, userPreferences.ExecutionSettings.GetEnabledDuts(bench));
        }

        [Fact]
        public void PropertyFormGivesFixedAndGlobalValuesAndPerDutValuesOnlyWhenRetained()
        {
            // One property of each scope. Only the Fixed one carries its value in the definition
            // itself.
            var properties = new[] { Property("site", UserResultProperty.PropertyScope.Fixed, "Lab 2"),
                                     Property("operator", UserResultProperty.PropertyScope.Global),
                                     Property("serial", UserResultProperty.PropertyScope.PerDut) };
            // Previous values for DUTs 0 and 1. They share the global operator value and differ
            // only in the per-DUT serial.
            var previous = new[] { new Dictionary<string, string> { { "operator", "Ann" }, { "serial", "S0" } },
                                   new Dictionary<string, string> { { "operator", "Ann" }, { "serial", "S1" } } };

            // Settings(false, true) keeps DUT values but not execution values, so the per-DUT
            // serials should carry over.
            using (var form = new UserResultPropertyForm(properties, new List<int> { 0, 1 }, previous, Settings(false, true)))
            {
                // With AutoAcceptMode on, ShowDialog returns OK without any input, so the values
                // below are exactly what the form prefilled.
                form.AutoAcceptMode = true;
                Assert.Equal(DialogResult.OK, form.ShowDialog());
                Dictionary<string, string>[] values = form.PropertyValues;
                Assert.Equal("Lab 2", values[0]["site"]);
                Assert.Equal("Ann", values[1]["operator"]);
                // DUT 1 gets S1, its own previous serial, rather than DUT 0's.
                Assert.Equal("S1", values[1]["serial"]);
            }

            // DUT 1's previous entry is swapped for an unrelated key. The next form enables only
            // DUT 0, so this entry should come back untouched.
            previous[1] = new Dictionary<string, string> { { "batch", "B7" } };
            // Both retain flags are off here, and PropertyValues is read without showing the
            // dialog.
            using (var form = new UserResultPropertyForm(properties, new List<int> { 0 }, previous, Settings(false, false)))
            {
                Dictionary<string, string>[] values = form.PropertyValues;
                // The global value is still taken from the previous values with both flags off,
                // while the per-DUT serial is left out entirely.
                Assert.Equal("Ann", values[0]["operator"]);
                Assert.False(values[0].ContainsKey("serial"));
                // A DUT not enabled keeps what it had.
                Assert.Equal("B7", values[1]["batch"]);
            }
        }

        [Fact]
        public void SelectFormOffersEveryResultSetAndPreselectsTheShownOne()
        {
            var writer = new ScreenResultWriter();
            // Two DUTs, 0 and 1, are registered with the writer before the DUT contexts are
            // created from it.
            writer.StartExecution(true, 1, new List<int> { 0, 1 });
            var first = new ScreenResultWriter.DutContext(0, writer);
            var second = new ScreenResultWriter.DutContext(1, writer);
            // The dictionary initializer calls Add, which throws on a duplicate key, so the two
            // contexts' CurrentResultSet values must differ. The second DUT's entry is added
            // first, yet the first DUT's item is expected at the top of the list.
            var filterList = new Dictionary<int, List<DutResultsControl.ResultSetFilterItem>> {
                { second.CurrentResultSet, new List<DutResultsControl.ResultSetFilterItem> { new DutResultsControl.ResultSetFilterItem(second) } },
                { first.CurrentResultSet, new List<DutResultsControl.ResultSetFilterItem> { new DutResultsControl.ResultSetFilterItem(first) } } };

            using (var form = new LoopCountFilterSelectForm(filterList, second))
            {
                ListBox list = form.Controls.OfType<ListBox>().Single();
                Assert.Same(first, ((DutResultsControl.ResultSetFilterItem)list.Items[0]).DutContext);
                // The preselected item is the one that wraps the context passed as the shown set.
                Assert.Same(second, form.SelectedFilterItem.DutContext);
            }
        }

        [Fact]
        public void ProductionDutPanelConfiguredWhileItHasNoWidthGetsItsColumnsOnceLaidOut()
        {
            // The panel has zero width when Configure runs. Setting Width to 400 afterwards must
            // leave every list view column with a positive width.
            using (ProductionDUTControl panel = new ProductionDUTControl { Width = 0 })
            {
                panel.Configure(0, new UserPreferences(null));
                panel.Width = 400;
                Assert.All(((ListView)panel.Controls.Find("listView1", true)[0]).Columns.Cast<ColumnHeader>(), column => Assert.True(column.Width > 0));
            }
        }

        [Fact]
        public void TraceDisplayDrawsTraceWithReferencesAndResetsZoom()
        {
            var writer = new ScreenResultWriter();
            writer.StartExecution(true, 1, new List<int> { 0 });
            var dut = new ScreenResultWriter.DutContext(0, writer);
            // The mask has x values 1 and 3, giving points (1, 1) and (3, 9). Its reference list
            // is empty, so it reports itself as a reference trace.
            var mask = new Trace(dut, "Mask", TraceStyle.Points, new List<ITraceDisplayData>(), 1, 3);
            // The spectrum has x values 0 to 3, giving y values 0, 1, 4 and 9, and it lists the
            // mask as its single reference.
            var spectrum = new Trace(dut, "Spectrum", TraceStyle.ConnectingLines, new List<ITraceDisplayData> { mask }, 0, 1, 2, 3);

            using (var form = new TraceDisplayForm(new Provider(spectrum)))
            {
                form.SetTraceData(spectrum);
                TraceDisplayControl control = form.Controls.OfType<TraceDisplayControl>().Single();
                ZedGraph.GraphPane pane = control.Controls.OfType<ZedGraph.ZedGraphControl>().Single().GraphPane;

                // The control wraps each reference trace. The only wrapper holds the mask instance
                // itself.
                Assert.Same(mask, control.ReferenceTraces.Single().Trace);
                // Curve index 1 is the mask. Its second point has x = 3, taken from the second x
                // value passed to its constructor.
                Assert.Equal(3.0, pane.CurveList[1].Points[1].X);
                // The pane title comes from Heading, which is the trace name plus " heading".
                Assert.Equal("Spectrum heading", pane.Title.Text);

                // Hiding the reference through its wrapper must hide the matching curve in the
                // pane.
                control.ReferenceTraces[0].Visible = false;
                Assert.False(pane.CurveList[1].IsVisible);

                // Fixing the axis minimum at 2 with MinAuto off stands for a user zoom. ResetZoom
                // must bring back a minimum at or below 0, where the spectrum's first point sits.
                pane.XAxis.Scale.Min = 2;
                pane.XAxis.Scale.MinAuto = false;
                control.ResetZoom();
                Assert.True(pane.XAxis.Scale.Min <= 0);
            }
        }

        /// <summary>
        /// A trace whose y value is its x value squared.
        /// </summary>
        private class Trace : ITraceDisplayData
        {
            /// <summary>
            /// Each Trace belongs to this DUT context, which the provider hands back as its only
            /// DUT.
            /// </summary>
            readonly ScreenResultWriter.DutContext dut;
            readonly string name;
            readonly TraceStyle style;
            readonly List<ITraceDisplayData> references;
            readonly ResultDisplayWrapper.TraceEntry[] points;

            public Trace(ScreenResultWriter.DutContext dut, string name, TraceStyle style, List<ITraceDisplayData> references, params double[] x)
            {
                this.dut = dut;
                this.name = name;
                this.style = style;
                this.references = references;
                // Each x value becomes an entry (x, x * x). For example, 3 becomes (3, 9).
                points = x.Select(v => new ResultDisplayWrapper.TraceEntry(v, v * v)).ToArray();
            }

            public string Name { get { return name; } }
            public string IndexName { get { return null; } }
            public string Heading { get { return name + " heading"; } }
            public string XAxisName { get { return "Frequency (MHz)"; } }
            public string YAxisName { get { return "Power (dBm)"; } }
            public TraceStyle Style { get { return style; } }
            public TraceOptions Options { get { return TraceOptions.None; } }
            /// <summary>
            /// A trace with no references of its own counts as a reference trace. That is how the
            /// mask and the spectrum tell themselves apart.
            /// </summary>
            public bool IsReferenceTrace { get { return references.Count == 0; } }
            public int ReferenceIndex { get { return -1; } }
            public TraceAdjustmentMode AdjustmentMode { get { return TraceAdjustmentMode.ReferenceIndex; } }
            public ScreenResultWriter.DutContext DutContext { get { return dut; } }
            public string TestPointContext { get { return "TP1"; } }
            public string IndexString { get { return null; } }
            public afPt_ResultType_t ResultType { get { return afPt_ResultType_t.afPt_rtLive; } }
            public ResultDisplayWrapper.TraceEntry[] TraceData { get { return points; } }
            public List<ITraceDisplayData> ReferenceTraces { get { return references; } }
            /// <summary>
            /// Each Trace reports itself as its own master trace.
            /// </summary>
            public ITraceDisplayData MasterTrace { get { return this; } }
        }

        /// <summary>
        /// Serves exactly one trace. GetTraces ignores the DUT it is given, and DisplayTrace does
        /// nothing.
        /// </summary>
        private class Provider : ITraceProvider
        {
            readonly ITraceDisplayData trace;

            public Provider(ITraceDisplayData trace)
            {
                this.trace = trace;
            }

            /// <summary>
            /// A new list is built on every read, so callers cannot change the provider's contents.
            /// </summary>
            public List<ITraceDisplayData> Traces { get { return new List<ITraceDisplayData> { trace }; } }
            public List<ITraceDisplayData> GetTraces(ScreenResultWriter.DutContext dut) { return Traces; }
            public List<ScreenResultWriter.DutContext> Duts { get { return new List<ScreenResultWriter.DutContext> { trace.DutContext }; } }
            public void DisplayTrace(bool newWindow, ITraceDisplayData trace) { }
        }
    }
}
