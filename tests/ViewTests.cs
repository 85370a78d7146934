using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using Fenmenia.PXI.Maestro.UI;
using Xunit;
using static Tests.Shared;

namespace Tests
{
    /// <summary>
    /// Start switches, production view (with fixture auto-start) and results view
    /// through a main window with the plan and run configuration of ExecutionTests: the plan's test
    /// group type is added as a module's is (its definition and the plans' child type for it), the
    /// window's preferences get the run configuration (two DUTs, ids 11 and 12), and the plan is
    /// loaded from File › Recent Test Plans.
    /// The window is made after ExecutionTests' executor, so its own result writer is the one the
    /// engine writes to (the last one made). It is not shown while it runs, like views the user has
    /// not opened yet.
    /// </summary>
    public class ViewTests : IDisposable
    {
        readonly ExecutionTests run = new ExecutionTests();
        readonly TestPlanGUI gui = new TestPlanGUI();
        readonly Dictionary<TestGroupTypeName, TestPlanStructure.TestGroupDefinition> groups;
        readonly TestGroup.TestGroupDescriptor descriptor;
        bool? aborted;

        public ViewTests()
        {
            IntPtr handle = gui.Handle;
            groups = Groups(TestPlanStructure.GetTestPlanStructure());
            groups[run.definition.TestGroupName] = run.definition;
            descriptor = new TestGroup.TestGroupDescriptor(run.definition.TestGroupName, TestPlanStructure.GetTestPlanStructure(), null);
            run.plan.ValidChildDescriptors.Add(descriptor);
            UserPreferences preferences = Field<UserPreferences>(gui, "userPreferences");
            preferences.HardwareConfigurations = run.preferences.HardwareConfigurations;
            preferences.DutManagerConfigurations = run.preferences.DutManagerConfigurations;
            preferences.ExecutionSettings = run.preferences.ExecutionSettings;
            Field<TestPlanExecutor>(gui, "testPlanExecutor").ExecutionComplete += (sender, wasAborted) => aborted = wasAborted;
            typeof(TestPlanGUI).GetMethod("recentItem_Click", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(gui, new object[] { new ToolStripMenuItem { Tag = run.plan.Filename }, EventArgs.Empty });
        }

        public void Dispose()
        {
            groups.Remove(run.definition.TestGroupName);
            run.plan.ValidChildDescriptors.Remove(descriptor);
            TestPlanManager.GetInstance().Clear();
            Field<TestPlanExecutor>(gui, "testPlanExecutor").DestroyObject();
            gui.Dispose();
            run.Dispose();
        }

        /// <summary>
        /// Clicks the menu item and waits for the run it starts to end.
        /// </summary>
        void Run(Action click)
        {
            aborted = null;
            click();
            ExecutionTests.Wait(() => aborted == false);
        }

        /// <summary>
        /// The rows of a list view, each as its cells joined by "|".
        /// </summary>
        static string[] Rows(ListView list, Func<ListViewItem, bool> which)
        {
            return list.Items.Cast<ListViewItem>().Where(which).Select(i => string.Join("|", i.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text))).ToArray();
        }

        [Fact]
        public void ProductionStartShowsEachDutsVerdictCountsAndHistoryAndResetClearsTheCounts()
        {
            Field<ToolStripMenuItem>(gui, "productionToolStripMenuItem").PerformClick();
            ProductionExecutionControl production = Field<ProductionExecutionControl>(gui, "productionExecutionControl1");
            Run(Field<ToolStripMenuItem>(gui, "runTestPlanToolStripMenuItem").PerformClick);

            List<ProductionDUTControl> panels = Field<List<ProductionDUTControl>>(production, "dutPanels");
            List<ListView> lists = panels.Select(p => (ListView)p.Controls.Find("listView1", true)[0]).ToList();
            ExecutionTests.Wait(() => lists.All(l => l.Items.Count == 1));
            Assert.Equal(new[] { "P|Pass", "P|Fail" }, lists.Select(l => Rows(l, i => true).Single()));
            // Laid out while the view is hidden, the panels and the start button still get their widths.
            Assert.All(panels, p => Assert.True(p.Width > 100));
            Assert.True(Field<Button>(production, "startButton").Width > 100);
            Assert.Equal(new[] { "2", "1", "1" }, new[] { "dutsTestedLabel", "dutsPassedLabel", "dutsFailedLabel" }.Select(l => Field<Label>(production, l).Text));
            ListView history = (ListView)production.Controls.Find("productionDUTHistoryControl1", true)[0].Controls.Find("listView1", true)[0];
            Assert.Equal(new[] { "0", "1" }, history.Items.Cast<ListViewItem>().Select(i => i.Text).OrderBy(t => t));

            Assert.Equal(1, AnsweringMessageBoxes(() => typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(Field<Button>(production, "resetButton"), new object[] { EventArgs.Empty }), DialogResult.Yes));
            Assert.Equal("", Field<Label>(production, "dutsTestedLabel").Text);
            Assert.Contains("<DUTCount tested=\"0\" passed=\"0\" />", File.ReadAllText(Path.Combine(TestPlanGUI.UserAppDataFolder, "DUTLog.xml")));
        }

        [Fact]
        public void PingPongRunStartsEachDutGroupWhenTheFixtureReportsItReady()
        {
            XmlDocument settings = new XmlDocument();
            settings.LoadXml("<ProductionMode EnablePingPongMode='true' NumDutGroups='2' UseAutoStart='true' " +
                "FixtureControlDllName='afPtFixtureControl.dll'/>");
            Field<UserPreferences>(gui, "userPreferences").ProductionModeSettings = new ProductionModeSettings(settings.DocumentElement);
            Field<ToolStripMenuItem>(gui, "productionToolStripMenuItem").PerformClick();
            ProductionExecutionControl production = Field<ProductionExecutionControl>(gui, "productionExecutionControl1");
            production.OnStart();   // Start: the run waits for each DUT group to be started, by no one but the fixture here

            List<ListView> lists = Field<List<ProductionDUTControl>>(production, "dutPanels").Select(p => (ListView)p.Controls.Find("listView1", true)[0]).ToList();
            ExecutionTests.Wait(() => lists.All(l => l.Items.Count == 1));
            Assert.Equal(new[] { "P|Pass", "P|Fail" }, lists.Select(l => Rows(l, i => true).Single()));
            Field<TestPlanExecutor>(gui, "testPlanExecutor").AbortExecution();
            ExecutionTests.Wait(() => aborted == true);
        }

        [Fact]
        public void StartSwitchesLoadThePlanRunItTwiceAndCloseTheWindow()
        {
            run.preferences.Save(false);    // the window reads the two-DUT run configuration
            string currentDirectory = Environment.CurrentDirectory;
            Environment.CurrentDirectory = Path.GetDirectoryName(run.plan.Filename);
            try
            {
                // As "mono FenmeniaPXIMaestroUI.exe /TestPlan=Exec.TestPlan /AutoRun /AutoRun=2 /AutoExit": Main
                // hands its command line on, a switch given twice takes its last value, and this returns once
                // the window has closed.
                Program.Execute(new[] { "FenmeniaPXIMaestroUI.exe", "/TestPlan=" + Path.GetFileName(run.plan.Filename), "/AutoRun", "/AutoRun=2", "/AutoExit" });
            }
            finally
            {
                Environment.CurrentDirectory = currentDirectory;
            }
            Assert.Contains("<DUTCount tested=\"4\" passed=\"2\">", File.ReadAllText(Path.Combine(TestPlanGUI.UserAppDataFolder, "DUTLog.xml")));
        }

        [Fact]
        public void ResultsViewFiltersSortsLocatesAndClearsResultSets()
        {
            ToolStripMenuItem runItem = Field<ToolStripMenuItem>(gui, "runTestPlanToolStripMenuItem");
            Run(runItem.PerformClick);
            Run(runItem.PerformClick);

            ResultViewControl view = Field<ResultViewControl>(gui, "resultViewControl");
            DutResultsControl results = (DutResultsControl)Field<Dictionary<int, TabPage>>(view, "tabPages")[0].Tag;
            ListView list = Field<ListView>(results, "resultsListView");
            Func<ListViewItem, bool> power = i => ((ResultListViewItem)i).Context is ScreenResultWriter.ResultTypeContext;
            ExecutionTests.Wait(() => Rows(list, power).Length == 1);

            // The results reached the view while it was never shown; now the user looks at it.
            // Filter (Result Set) › All, then Result Set column clicked twice: the latest set first.
            gui.Show();
            ToolStripMenuItem filter = Field<ToolStripMenuItem>(results, "loopCountFilterToolStripMenuItem");
            typeof(DutResultsControl).GetMethod("loopCountFilterToolStripMenuItem_DropDownOpening", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(results, new object[] { filter, EventArgs.Empty });
            filter.DropDownItems.Cast<ToolStripItem>().Single(i => i.Text == "All").PerformClick();
            int resultSet = list.Columns.Cast<ColumnHeader>().Single(c => c.Text == "Result Set").Index;
            MethodInfo columnClick = typeof(ListView).GetMethod("OnColumnClick", BindingFlags.NonPublic | BindingFlags.Instance);
            columnClick.Invoke(list, new object[] { new ColumnClickEventArgs(resultSet) });
            columnClick.Invoke(list, new object[] { new ColumnClickEventArgs(resultSet) });
            Assert.Equal(2, Rows(list, power).Length);
            Assert.True(string.CompareOrdinal(list.Items.Cast<ListViewItem>().Where(power).First().SubItems[resultSet].Text,
                                              list.Items.Cast<ListViewItem>().Where(power).Last().SubItems[resultSet].Text) > 0);

            // Double-click locates the row's test point in the editor.
            ListViewItem row = list.Items.Cast<ListViewItem>().First(power);
            row.Selected = true;
            typeof(Control).GetMethod("OnDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(list, new object[] { EventArgs.Empty });
            TestPlanEditControl editor = Field<TestPlanEditControl>(gui, "testPlanEditControl");
            TestPlanNodeBase located = ((TestPlanTreeNode)Field<TreeView>(editor, "testPlanTreeView").SelectedNode).Node;
            Assert.Equal("P", located.ContextName);

            // Clear › Displayed Result Set(s) removes DUT 0's sets and its tab.
            Field<ToolStripMenuItem>(results, "displayedResultSetsToolStripMenuItem").PerformClick();
            Assert.Equal(new[] { "DUT #1" }, Field<TabControl>(view, "tabControl1").TabPages.Cast<TabPage>().Select(p => p.Text));
        }
    }
}
