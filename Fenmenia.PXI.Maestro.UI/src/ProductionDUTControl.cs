/*
 * Shows one DUT's run in production mode: a status box, an optional serial number, pass/fail
 * counts with yield, a result list and optional ping-pong start/abort buttons. The execution code
 * drives it through calls such as StartExecution, LoopExecutionStarted, SetStatus, AddResult,
 * TestGroupFinished/TestPointFinished and EndExecution, while a timer calls BlinkTimer to flash
 * the status box. The display mode read from the user preferences decides which context type
 * AddResult accepts, which columns exist and how list groups are headed. Configure must run before
 * any method that reads userPreferences, since that field is only set there. Result items are kept
 * in lookup tables and list groups, and all of these are cleared together by ClearResults.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ResultStatus = Fenmenia.PXI.Maestro.UI.Limits.LimitsResult;


namespace Fenmenia.PXI.Maestro.UI
{
    /// <summary>
    /// Production Mode DUT control.
    /// </summary>
    public partial class ProductionDUTControl : UserControl
    {
        /// <summary>
        /// Current phase of the DUT; SetStatus writes it and BlinkTimer, EndExecution,
        /// AbortingExecution and the finished handlers read it to choose their behaviour.
        /// </summary>
        private DutTestStatus dutTestStatus = DutTestStatus.ExecutionStatus;
        /// <summary>
        /// Items made when a test group opens, keyed by its context, so TestGroupFinished can later
        /// add the same item and refresh its status; Add throws if the same context arrives twice
        /// before a clear.
        /// </summary>
        private Dictionary<ScreenResultWriter.TestGroupContext, ResultListViewItem> testGroupItems =
            new Dictionary<ScreenResultWriter.TestGroupContext, ResultListViewItem>();
        /// <summary>
        /// Same as the test group table but for test points, read by TestPointFinished.
        /// </summary>
        private Dictionary<ScreenResultWriter.TestPointContext, ResultListViewItem> testPointItems =
            new Dictionary<ScreenResultWriter.TestPointContext, ResultListViewItem>();
        /// <summary>
        /// Column kinds in display order, rebuilt by UpdateDisplayMode and passed to every new
        /// ResultListViewItem, so item cells line up with the headers built from the same list.
        /// </summary>
        private List<ResultSettings.ColumnType> displayedColumns = new List<ResultSettings.ColumnType>();
        /// <summary>
        /// Handler for the ping-pong buttons; for the start button a false return leaves the
        /// buttons unchanged, while the abort button ignores the returned value.
        /// </summary>
        public delegate bool ButtonPressedHandler(int dutIndex);
        /// <summary>
        /// Create a new instance.
        /// </summary>
        public ProductionDUTControl()
        {
            // Builds the designer controls; every later step in the constructor reads them.
            InitializeComponent();

            // ping-pong
            pingPongModePanel.Visible = false;
            // visual update
            UpdateButtonColors();

            // Initialize textbox font size.
            InitTextBoxFontSizes();

            // Keeps topItemIndex current so ScrollToEnd can restore the user's scroll position
            // when auto scroll is off.
            listView1.ScrollBarMoved += new EventHandler(listView1_ScrollBarMoved);
        }

        /// <summary>
        /// Configure the DUT.
        /// </summary>
        /// <param name="dutIndex">The index of this DUT window.</param>
        public void Configure(int dutIndex, UserPreferences userPreferences)
        {
            // Stored for later reads of the production settings in NewDutContext,
            // LoopExecutionStarted, UpdateDisplayMode and the configuration handler.
            this.userPreferences = userPreferences;
            this.userPreferences.ConfigurationChanged += new EventHandler(userPreferences_ConfigurationChanged);

            // Takes the mode before UpdateDisplayMode, which reads it again; the forced update
            // below rebuilds the columns whatever the old value was.
            displayMode = this.userPreferences.ProductionModeSettings.DisplayMode;
            this.dutIndex = dutIndex;
            // For example dutIndex 3 gives the group box title "DUT #3".
            titleGroupBox.Text = "DUT #" + this.dutIndex.ToString();
            // Forced so the designer's three fixed columns are replaced by the columns of the
            // configured mode.
            UpdateDisplayMode(true);
            serialNumberPanel.Visible = userPreferences.ProductionModeSettings.DisplaySerialNumber;
        }

        /// <summary>
        /// Reacts only to the serial number visibility setting; a changed display mode or
        /// failed-only filter takes effect at the next LoopExecutionStarted.
        /// </summary>
        void userPreferences_ConfigurationChanged(object sender, EventArgs e)
        {
            serialNumberPanel.Visible = userPreferences.ProductionModeSettings.DisplaySerialNumber;
        }

        /// <summary>
        /// Gets the index of this DUT window.
        /// </summary>
        public int DutIndex { get { return dutIndex; } }

        /// <summary>
        /// Index of this DUT, reported to the start and abort handlers and matched against the
        /// ping-pong primary list.
        /// </summary>
        int dutIndex = 0;
        UserPreferences userPreferences;
        ProductionModeSettings.DisplayModeType displayMode;
        /// <summary>
        /// Copied from the settings at each loop start, so a change made during a loop does not
        /// alter which results that loop shows.
        /// </summary>
        bool showOnlyFailedResults;
        /// <summary>
        /// When true, group and point items appear as soon as they open; nothing shown here sets
        /// it, so at its default false they appear only when finished.
        /// </summary>
        bool displayTestGroupPointOnOpen;

        /// <summary>
        /// Start the execution.
        /// </summary>
        internal void StartExecution()
        {
            // Clears the list before the status is set, so the status box shows Idle over an empty
            // list.
            ClearResults();
            UpdateButtonColors();
            // Empties the serial number box until AddInformation finds a new number.
            UpdateSerialNumber(null);
            SetStatus(DutTestStatus.ExecutionStatus, ExecutionControl.DutExecutionStatus.None);
        }

        internal void LoopExecutionStarted(bool testing)
        {
            // Start is disabled and abort enabled for the loop; LoopExecutionComplete reverses
            // this.
            startButton.Enabled = false;
            abortButton.Enabled = true;
            // Reset DUT results.
            ClearResults();
            // Read here so the filter in FilterItem is fixed for the whole loop.
            showOnlyFailedResults = userPreferences.ProductionModeSettings.ShowOnlyFailedResults;
            // Not forced: the columns are rebuilt only when the mode has changed since the last
            // call, although displayedColumns is always refilled.
            UpdateDisplayMode(false);
            UpdateSerialNumber(null);
            // Passing false shows Idle instead of Testing.
            SetStatus(testing ? DutTestStatus.Testing : DutTestStatus.ExecutionStatus, ExecutionControl.DutExecutionStatus.None);
            // Runs after the Enabled changes because the colour chosen depends on whether each
            // button is enabled.
            UpdateButtonColors();
        }

        /// <summary>
        /// Re-enables start and disables abort once a loop ends.
        /// </summary>
        internal void LoopExecutionComplete()
        {
            startButton.Enabled = true;
            abortButton.Enabled = false;
            UpdateButtonColors();
        }

        /// <summary>
        /// End the execution.
        /// </summary>
        internal void EndExecution()
        {
            // Maps the phase at the end of execution to a final display: phases before testing
            // return to Idle, a run stopped during testing or aborting shows Aborted, and a final
            // pass/fail status already shown is left in place.
            switch (dutTestStatus)
            {
                case DutTestStatus.InitialisingMaestro:
                case DutTestStatus.InitialisingComms:
                case DutTestStatus.TestPending:
                    SetStatus(DutTestStatus.ExecutionStatus, ExecutionControl.DutExecutionStatus.None);
                    break;
                case DutTestStatus.Testing:
                case DutTestStatus.Aborting:
                    SetStatus(DutTestStatus.ExecutionStatus, ExecutionControl.DutExecutionStatus.Aborted);
                    break;
                case DutTestStatus.ExecutionStatus:
                    break;
            }
            UpdateButtonColors();
        }

        /// <summary>
        /// The execution is aborting.
        /// </summary>
        internal void AbortingExecution()
        {
            // Only a DUT that is testing moves to Aborting; DUTs still initialising or pending
            // keep their state until EndExecution.
            if (dutTestStatus == DutTestStatus.Testing)
            {
                SetStatus(DutTestStatus.Aborting, ExecutionControl.DutExecutionStatus.None);
            }
        }

        /// <summary>
        /// Clear the results.
        /// </summary>
        public void ClearResults()
        {
            // Items, list groups, the heading table and both context tables are cleared together,
            // so no later finish call can find an item that is no longer listed.
            listView1.Items.Clear();
            listView1.Groups.Clear();
            groups.Clear();
            testGroupItems.Clear();
            testPointItems.Clear();
        }


        /// <summary>
        /// Clear results when a new context arrives.
        /// </summary>
        internal void NewDutContext()
        {
            // Results of an earlier attempt are kept unless the retry setting asks for a clear.
            if (userPreferences.ProductionModeSettings.ClearResultsOnRetry)
            {
                ClearResults();
            }
        }

        /// <summary>
        /// Refills displayedColumns for the current mode and, when forced or when the mode changed,
        /// rebuilds the headers with widths as percentages of the list width.
        /// </summary>
        private void UpdateDisplayMode(bool forceUpdate)
        {
            ProductionModeSettings.DisplayModeType oldDisplayMode = displayMode;
            displayMode = userPreferences.ProductionModeSettings.DisplayMode;
            // Holds one percentage per column in the same order as displayedColumns; each mode's
            // values add to 100.
            List<int> widthPercents = new List<int>();
            displayedColumns.Clear();
            switch (displayMode)
            {
                case ProductionModeSettings.DisplayModeType.Result:
                    displayedColumns.Add(ResultSettings.ColumnType.ResultName);
                    widthPercents.Add(65);
                    displayedColumns.Add(ResultSettings.ColumnType.Value);
                    widthPercents.Add(20);
                    displayedColumns.Add(ResultSettings.ColumnType.Status);
                    widthPercents.Add(15);
                    break;
                case ProductionModeSettings.DisplayModeType.TestGroup:
                    displayedColumns.Add(ResultSettings.ColumnType.TestGroup);
                    widthPercents.Add(75);
                    displayedColumns.Add(ResultSettings.ColumnType.Status);
                    widthPercents.Add(25);
                    break;
                case ProductionModeSettings.DisplayModeType.TestPoint:
                    displayedColumns.Add(ResultSettings.ColumnType.TestPoint);
                    widthPercents.Add(75);
                    displayedColumns.Add(ResultSettings.ColumnType.Status);
                    widthPercents.Add(25);
                    break;
                case ProductionModeSettings.DisplayModeType.TestGroupAndPoint:
                    displayedColumns.Add(ResultSettings.ColumnType.TestGroup);
                    widthPercents.Add(40);
                    displayedColumns.Add(ResultSettings.ColumnType.TestPoint);
                    widthPercents.Add(45);
                    displayedColumns.Add(ResultSettings.ColumnType.Status);
                    widthPercents.Add(15);
                    break;
            }
            // With a 315 pixel wide list in Result mode, 315*65/100 = 204, 315*20/100 = 63 and
            // 315*15/100 = 47, since integer division drops the fractions.
            if (forceUpdate || displayMode != oldDisplayMode)
            {
                listView1.Columns.Clear();
                int columnIndex = 0;
                // At zero width every column gets width 0, which ResizeColumns later detects and
                // corrects by calling back here.
                int width = listView1.Width;
                foreach (ResultSettings.ColumnType col in displayedColumns)
                {
                    string text = GetText(col);

                    int columnWidth = width * widthPercents[columnIndex] / 100;

                    ColumnHeader item = new ColumnHeader();
                    item.Text = text;
                    item.Width = columnWidth;
                    // The column kind is kept in Tag so the column can be identified apart from
                    // its header text.
                    item.Tag = col;
                    listView1.Columns.Add(item);
                    ++columnIndex;
                }
            }
        }

        /// <summary>
        /// Header text for each column kind; kinds not listed fall back to the enum name.
        /// </summary>
        private string GetText(ResultSettings.ColumnType column)
        {
            switch (column)
            {
                case ResultSettings.ColumnType.Iterations:
                    return "Iterations";
                case ResultSettings.ColumnType.Limits:
                    return "Limits";
                case ResultSettings.ColumnType.ResultName:
                    return "Name";
                case ResultSettings.ColumnType.ResultType:
                    return "Result Type";
                case ResultSettings.ColumnType.Status:
                    return "Status";
                case ResultSettings.ColumnType.TestGroup:
                    return "Test Group";
                case ResultSettings.ColumnType.TestGroupType:
                    return "Test Group Type";
                case ResultSettings.ColumnType.TestPlan:
                    return "Test Plan";
                case ResultSettings.ColumnType.TestPoint:
                    return "Test Point";
                case ResultSettings.ColumnType.ResultGroup:
                    return "Result Group";
                case ResultSettings.ColumnType.Index:
                    return "Index";
                case ResultSettings.ColumnType.Value:
                    return "Value";
                case ResultSettings.ColumnType.LoopCount:
                    return "Loop Count";
                case ResultSettings.ColumnType.ResultSetID:
                    return "Result Set";
                case ResultSettings.ColumnType.RetryCount:
                    return "Retry Count";
                default:
                    return column.ToString();
            }
        }

        /// <summary>
        /// Set the execution status.
        /// </summary>
        /// <param name="dutTestStatus">Mode.</param>
        /// <param name="status">Status.</param>
        public void SetStatus(DutTestStatus dutTestStatus, ExecutionControl.DutExecutionStatus status)
        {
            // When called from a non-UI thread the call is resent to the UI thread with Invoke,
            // which waits for it, and this pass returns so the controls are only touched on the UI
            // thread.
            if (this.InvokeRequired)
            {
                this.Invoke(new SetStatusHandler(SetStatus), dutTestStatus, status);
                return;
            }

            // Stored before the display switch so BlinkTimer and the other checks see the new
            // phase at once.
            this.dutTestStatus = dutTestStatus;
            switch (dutTestStatus)
            {
                case DutTestStatus.InitialisingMaestro: // Initializing Maestro
                    textBox1.Text = "Initializing Maestro...";
                    textBox1.BackColor = Color.SkyBlue;
                    break;
                case DutTestStatus.InitialisingComms: // Opening Comms
                    textBox1.Text = "Opening Comms...";
                    textBox1.BackColor = Color.SkyBlue;
                    // Opening comms also empties the result list, so a new connection starts with
                    // no results shown.
                    ClearResults();
                    break;
                case DutTestStatus.TestPending: // Test Pending
                    textBox1.Text = "Test Pending...";
                    textBox1.BackColor = Color.SkyBlue;
                    break;
                case DutTestStatus.Testing: // Testing
                    textBox1.Text = "Testing...";
                    textBox1.BackColor = Color.SkyBlue;
                    break;
			    case DutTestStatus.Aborting: // Aborting
                    textBox1.Text = "Aborting...";
				    textBox1.BackColor = Color.SkyBlue;
                    break;
                case DutTestStatus.ExecutionStatus: // Pass/Fail/Idle
                    // None and NoLimitCheck both show Idle; any other value leaves the status box
                    // unchanged.
                    switch (status)
                    {
                        case ExecutionControl.DutExecutionStatus.None:
                        case ExecutionControl.DutExecutionStatus.NoLimitCheck:
                            textBox1.Text = "Idle";
                            textBox1.BackColor = SystemColors.Control;
                            break;
                        case ExecutionControl.DutExecutionStatus.Aborted:
                            textBox1.Text = "Aborted";
                            textBox1.BackColor = Color.Red;
                            break;
                        case ExecutionControl.DutExecutionStatus.Passed:
                            textBox1.Text = "Pass";
                            textBox1.BackColor = Color.LimeGreen;
                            break;
                        case ExecutionControl.DutExecutionStatus.Failed:
                            textBox1.Text = "Fail";
                            textBox1.BackColor = Color.Red;
                            break;
                    }
                    break;
            }
        }

        /// <summary>
        /// A null argument clears the box, as StartExecution and LoopExecutionStarted do.
        /// </summary>
        private void UpdateSerialNumber(string serialNumber)
        {
            serialNumberTextBox.Text = serialNumber;
        }

        /// <summary>
        /// Timer tick - update status box.
        /// </summary>
        public void BlinkTimer()
        {
            // Called on each timer tick, it flashes the status box only while initialising,
            // opening comms or testing; Test Pending and Aborting stay solid sky blue and
            // pass/fail colours are left alone.
            bool blink = false;
            switch (dutTestStatus)
            {
                case DutTestStatus.InitialisingMaestro: // Initializing Maestro
                case DutTestStatus.InitialisingComms: // Opening Comms
                case DutTestStatus.Testing: // Testing
                    blink = true;
                    break;
                case DutTestStatus.Aborting: // Aborting
                    break;
            }
            if (blink)
            {
                // Switches between the control colour and sky blue, so two ticks make one blink.
                if (textBox1.BackColor == SystemColors.Control)
                {
                    textBox1.BackColor = Color.SkyBlue;
                }
                else
                {
                    textBox1.BackColor = SystemColors.Control;
                }
            }
        }

        /// <summary>
        /// Window size changed.
        /// </summary>
        /// <param name="e">Size properties.</param>
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            // Keeps column widths proportional when the control is resized.
            ResizeColumns();
        }

        /// <summary>
        /// Resize the columns.
        /// </summary>
        public void ResizeColumns()
        {
            // Keeps the current column widths as proportions and scales them to the new list
            // width.
            List<int> widths = new List<int>();
            int totalWidth = 0;
            foreach (ColumnHeader ch in listView1.Columns)
            {
                widths.Add(ch.Width);
                totalWidth += ch.Width;
            }
            int width = listView1.Width;
            // A list laid out at zero width keeps its column widths, and columns made while it had
            // zero width get the widths of the display mode.
            if (width <= 0)
            {
                return;
            }
            if (totalWidth <= 0)
            {
                // Columns with no total width carry no proportions, so they are rebuilt from the
                // display mode percentages.
                UpdateDisplayMode(true);
                return;
            }
            int columnIndex = 0;
            foreach (ColumnHeader ch in listView1.Columns)
            {
                // For example widths 204, 63 and 47 (total 314) scaled to a width of 400 become
                // 259, 80 and 59 after integer division.
                ch.Width = width * widths[columnIndex] / totalWidth;
                ++columnIndex;
            }
        }

        internal void BeginUpdate()
        {
            // Paired with EndUpdate to stop the list repainting while many results are added.
            listView1.BeginUpdate();
        }

        internal void EndUpdate()
        {
            listView1.EndUpdate();
        }

        /// <summary>
        /// Index of the first fully visible item when the scroll bar last moved, or -1 when none
        /// was found.
        /// </summary>
        int topItemIndex;

        /// <summary>
        /// When auto scroll is allowed the last item is brought into view; otherwise the item that
        /// was at the top stays in view, unless topItemIndex is -1 or past the end after a clear.
        /// </summary>
        internal void ScrollToEnd()
        {
            if (listView1.Items.Count > 0)
            {
                if (listView1.AllowAutoScroll)
                {
                    listView1.EnsureVisible(listView1.Items.Count - 1);
                }
                else
                {
                    if (topItemIndex >= 0 && topItemIndex < listView1.Items.Count)
                    {
                        listView1.EnsureVisible(topItemIndex);
                    }
                }
            }
        }

        private void listView1_ScrollBarMoved(object sender, EventArgs e)
        {
            topItemIndex = FindTopVisibleItemIndex();
        }

        /// <summary>
        /// Returns the first item, in list order, whose bounds lie wholly inside this control's
        /// client rectangle, or -1 when none does.
        /// </summary>
        private int FindTopVisibleItemIndex()
        {
            foreach (ListViewItem lvi in listView1.Items)
            {
                if (ClientRectangle.Contains(lvi.Bounds))
                {
                    return lvi.Index;
                }
            }
            return -1;
        }

        /// <summary>
        /// Maps each heading to its list group so results with the same heading share one group;
        /// ClearResults empties it along with the list groups.
        /// </summary>
        Dictionary<string, ListViewGroup> groups = new Dictionary<string, ListViewGroup>();

        /// <summary>
        /// Items whose heading is null are added to the list without a group.
        /// </summary>
        internal void AddResultToGroup(ListViewItem item, ScreenResultWriter.ContextBase result)
        {
            ListViewGroup group = CreateGroup(result);
            if (group == null)
            {
                return;
            }
            group.Items.Add(item);
        }

        /// <summary>
        /// Finds or creates the list group for a result; a null result gets the group named
        /// "Details".
        /// </summary>
        private ListViewGroup CreateGroup(ScreenResultWriter.ContextBase result)
        {
            string heading;
            if (result == null)
            {
                heading = "Details";
            }
            else
            {
                heading = GetGroupHeading(result);
            }
            if (heading == null)
            {
                return null;
            }
            ListViewGroup group;
            if (groups.ContainsKey(heading))
            {
                group = groups[heading];
            }
            else
            {
                group = new ListViewGroup(heading);
                // Tag holds the context of the first result that created the group; later results
                // with the same heading reuse it unchanged.
                group.Tag = result;
                listView1.Groups.Add(group);
                groups.Add(heading, group);
            }
            return group;
        }

        /// <summary>
        /// Outside Result mode the heading carries only the retry number, so the first attempt
        /// (index 0) gets null and no group; index 2 gives "Retry #2", because adding a string to a
        /// null string yields the string.
        /// </summary>
        private string GetGroupHeading(ScreenResultWriter.ContextBase result)
        {
            string heading;
            if (displayMode != ProductionModeSettings.DisplayModeType.Result)
            {
                heading = null;
                if (result.Dut.CurrentResultSetIndex != 0)
                {
                    heading += "Retry #" + result.Dut.CurrentResultSetIndex;
                }
                return heading;
            }
            // In Result mode the heading joins plan, group, point and result group with "::",
            // skipping null parts; for plan "P", group "G", no point or result group and result
            // set index 1 the heading is "P::G (Retry #1)".
            string testPoint = result.GetText(ResultFields.TestPointName, -1);
            string testGroup = result.GetText(ResultFields.TestGroupName, -1);
            string testPlan = result.GetText(ResultFields.TestPlanName, -1);
            string resultGroup = result.GetText(ResultFields.ResultGroup, -1);
            heading = testPlan;
            if (heading == null)
            {
                heading = "";
            }
            if (testGroup != null)
            {
                heading += "::" + testGroup;
            }
            if (testPoint != null)
            {
                heading += "::" + testPoint;
            }
            if (resultGroup != null)
            {
                heading += "::" + resultGroup;
            }
            if(result.Dut.CurrentResultSetIndex != 0)
            {
                heading += " (Retry #" + result.Dut.CurrentResultSetIndex + ")";
            }
            return heading;
        }

        /// <summary>
        /// Add result.
        /// </summary>
        /// <param name="result">Result.</param>
        internal void AddResult(ScreenResultWriter.ContextBase result)
        {
            // Make sure the correct type has arrived.
            switch (displayMode)
            {
                // Each mode accepts one context type and drops the others: result contexts in
                // Result mode, test point contexts in TestPoint and TestGroupAndPoint modes, test
                // group contexts in TestGroup mode.
                case ProductionModeSettings.DisplayModeType.Result:
                    if (!(result is ScreenResultWriter.ResultTypeContext))
                    {
                        return;
                    }
                    break;
                case ProductionModeSettings.DisplayModeType.TestPoint:
                case ProductionModeSettings.DisplayModeType.TestGroupAndPoint:
                    if (!(result is ScreenResultWriter.TestPointContext))
                    {
                        return;
                    }
                    break;
                case ProductionModeSettings.DisplayModeType.TestGroup:
                    if (!(result is ScreenResultWriter.TestGroupContext))
                    {
                        return;
                    }
                    break;
            }
            // Result contexts are listed at once, one row per iteration; test group and point
            // contexts are kept and shown when they finish.
            if (result is ScreenResultWriter.ResultTypeContext)
            {
                // Add one item per iteration.
                int count = result.GetResultCount();
                // A result with no recorded iterations still gets one row, built from index 0.
                if (count == 0)
                {
                    count = 1;
                }
                for (int i = 0; i < count; i++)
                {
                    ResultListViewItem lvi = new ResultListViewItem(result, i, displayedColumns);
                    lvi.Font = new Font(lvi.Font, FontStyle.Bold);
                    // Rows rejected by the failed-only filter are created but never added to the
                    // list or a group.
                    if (FilterItem(result, i))
                    {
                        listView1.Items.Add(lvi);
                        AddResultToGroup(lvi, result);
                        lvi.EnsureVisible();
                    }
                    // Tag is set after the item is added to the list, so the item holds its
                    // context whether or not it was shown.
                    lvi.Tag = result;
                }
            }
            else
            {
                // Just record the item and status will be updated at the end of the test/group.
                ResultListViewItem lvi = new ResultListViewItem(result, 0, displayedColumns);
                // Opened groups and points get a bold item too, matching the result rows.
                lvi.Font = new Font(lvi.Font, FontStyle.Bold);
                lvi.Tag = result;
                // When displayTestGroupPointOnOpen is false the item is only stored here, and the
                // finished handler adds it to the list.
                if (displayTestGroupPointOnOpen)
                {
                    listView1.Items.Add(lvi);
                    AddResultToGroup(lvi, result);
                }
                if (result is ScreenResultWriter.TestGroupContext)
                {
                    testGroupItems.Add(result as ScreenResultWriter.TestGroupContext, lvi);
                }
                else if (result is ScreenResultWriter.TestPointContext)
                {
                    testPointItems.Add(result as ScreenResultWriter.TestPointContext, lvi);
                }
            }
        }

        /// <summary>
        /// On a group's finish the filter decides both whether the stored item is added and whether
        /// its status cell is refreshed; groups never seen by AddResult are ignored.
        /// </summary>
        internal void TestGroupFinished(ScreenResultWriter.TestGroupContext testGroup)
        {
            if (testGroupItems.ContainsKey(testGroup))
            {
                // Don't handle the results if the execution
                // is aborting since the execution contexts may be deleted.
                if (dutTestStatus != DutTestStatus.Aborting)
                {
                    if (FilterItem(testGroup, -1))
                    {
                        ResultListViewItem lvi = testGroupItems[testGroup];
                        if (!displayTestGroupPointOnOpen)
                        {
                            listView1.Items.Add(lvi);
                            AddResultToGroup(lvi, testGroup);
                        }
                        // The status cell is filled only now, since the group's status is known
                        // only when it has finished.
                        lvi.UpdateColumnText(ResultSettings.ColumnType.Status, true);
                        lvi.EnsureVisible();
                    }
                }
            }
        }

        /// <summary>
        /// Unlike the group case, the filter here only decides whether the item is added to the
        /// list; the status cell is refreshed and scrolled to either way.
        /// </summary>
        internal void TestPointFinished(ScreenResultWriter.TestPointContext testPoint)
        {
            if (testPointItems.ContainsKey(testPoint))
            {
                // Don't handle the results if the execution
                // is aborting since the execution contexts may be deleted.
                if (dutTestStatus != DutTestStatus.Aborting)
                {
                    ResultListViewItem lvi = testPointItems[testPoint];
                    if (!displayTestGroupPointOnOpen)
                    {
                        if (FilterItem(testPoint, -1))
                        {
                            listView1.Items.Add(lvi);
                            AddResultToGroup(lvi, testPoint);
                        }
                    }
                    lvi.UpdateColumnText(ResultSettings.ColumnType.Status, true);
                    lvi.EnsureVisible();
                }
            }
        }

        /// <summary>
        /// Returns false only when failed-only display is on, the context is non-null, its status
        /// at the index is neither Fail nor Error and it has no error; every other case, null
        /// context included, passes.
        /// </summary>
        private bool FilterItem(ScreenResultWriter.ContextBase context, int index)
        {
            // filter by status
            if (showOnlyFailedResults
                && context != null
                && context.GetResultStatus(index) != ResultStatus.Fail
                && context.GetResultStatus(index) != ResultStatus.Error
                && context.HasError == false)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Update DUT serial number, if found.
        /// </summary>
        /// <param name="values">Result information values.</param>
        internal void AddInformation(Dictionary<ResultSettings.ColumnType, string> values, ScreenResultWriter.DutContext dut)
        {
            // Only a result named "dutdetails" (any case) that also has a value is searched for a
            // serial number; all other results are ignored.
            if (values.ContainsKey(ResultSettings.ColumnType.ResultName)
                && values.ContainsKey(ResultSettings.ColumnType.Value)
                && values[ResultSettings.ColumnType.ResultName].ToLower() == "dutdetails")
            {
                // Extract SN.
                string value = values[ResultSettings.ColumnType.Value];
                char[] DELIMITER = new char[] { ';' };
                // The value is split on ';' into parts, and the first part starting with
                // "serialnumber:" after trimming is used; later parts are not searched.
                string[] parts = value.Split(DELIMITER);
                foreach (string part in parts)
                {
                    if (part.Trim().ToLower().StartsWith("serialnumber:"))
                    {
                        // Found it.
                        DELIMITER = new char[] { ':' };
                        string[] serialPart = part.Split(DELIMITER);
                        // " SerialNumber: ABC123" splits on ':' into exactly two pieces and shows
                        // "ABC123"; a blank number or a number holding another ':' shows "No DUT
                        // Serial Number".
                        if (serialPart.Length == 2
                            && serialPart[0].Trim().ToLower() == "serialnumber"
                            && serialPart[1] != "")
                        {
                            UpdateSerialNumber(serialPart[1].Trim());
                        }
                        else
                        {
                            UpdateSerialNumber("No DUT Serial Number");
                        }
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Update DUT counts.
        /// </summary>
        /// <param name="tested">Per DUT count.</param>
        /// <param name="passed">Per DUT count.</param>
        public void UpdateDutCounts(int tested, int passed)
        {
            // With nothing tested all four counts are blanked instead of showing a yield from
            // dividing by zero.
            if (tested != 0)
            {
                dutsTestedLabel.Text = tested.ToString();
                dutsPassedLabel.Text = passed.ToString();
                dutsFailedLabel.Text = (tested - passed).ToString();
                // For tested 7 and passed 5 the failed count is 2 and the yield is 500/7 =
                // 71.428..., shown with four significant digits as "71.43%".
                yieldLabel.Text = ((100.0 * (double)passed) / tested).ToString("G4") + "%";
            }
            else
            {
                dutsTestedLabel.Text = "";
                dutsPassedLabel.Text = "";
                dutsFailedLabel.Text = "";
                yieldLabel.Text = "";
            }
        }

        /// <summary>
        /// Gives each ping-pong button half of the panel width, heights unchanged; for width 315
        /// each is 157 pixels, since integer division drops the remainder.
        /// </summary>
        private void pingPongModePanel_SizeChanged(object sender, EventArgs e)
        {
            int width = pingPongModePanel.Width;
            startButton.Size = new Size(width / 2, startButton.Height);
            abortButton.Size = new Size(width / 2, abortButton.Height);
        }

        // Execution Start
        public event ButtonPressedHandler StartButtonPressed;

        private void startButton_Click(object sender, EventArgs e)
        {
            // With no subscriber the buttons switch to the running state; a subscriber returning
            // false leaves start enabled and abort disabled.
            if (StartButtonPressed != null && !StartButtonPressed(dutIndex))
            {
                return;
            }
            startButton.Enabled = false;
            abortButton.Enabled = true;
            UpdateButtonColors();
        }

        // Execution Abort
        public event ButtonPressedHandler AbortButtonPressed;

        /// <summary>
        /// Abort only raises the event; the buttons are changed later by LoopExecutionComplete or
        /// OnDutInitialisationAborted.
        /// </summary>
        private void abortButton_Click(object sender, EventArgs e)
        {
            if (AbortButtonPressed != null)
            {
                AbortButtonPressed(dutIndex);
            }
        }

        /// <summary>
        /// Both buttons share these hover handlers; sender tells which button to recolour.
        /// </summary>
        private void startStopButton_MouseEnter(object sender, EventArgs e)
        {
            UpdateButtonColors(sender, true);
        }

        private void startStopButton_MouseLeave(object sender, EventArgs e)
        {
            UpdateButtonColors(sender, false);
        }
        /// <summary>
        /// Last colours chosen for each button, recomputed on every UpdateButtonColors call.
        /// </summary>
        Color startColor;
        Color abortColor;

        private void UpdateButtonColors()
        {
            UpdateButtonColors(null, false);
        }
        /// <summary>
        /// Picks hover or normal colours, then recolours the button named by sender, or both when
        /// sender is null; disabled buttons always take the control colour.
        /// </summary>
        private void UpdateButtonColors(object sender, bool highLight)
        {
            if (highLight)
            {
                startColor = Color.RoyalBlue;
                abortColor = Color.Red;
            }
            else
            {
                startColor = Color.CornflowerBlue;
                abortColor = Color.FromArgb(220, 50, 50);
            }
            if (sender == null || sender == startButton)
            {
                startButton.BackColor = startButton.Enabled ? startColor : SystemColors.Control;
            }
            if (sender == null || sender == abortButton)
            {
                abortButton.BackColor = abortButton.Enabled ? abortColor : SystemColors.Control;
            }
        }

        /// <summary>
        /// The ping-pong panel shows only when enabled, and its buttons only for DUTs in the
        /// primary list; start is enabled and abort disabled either way.
        /// </summary>
        internal void ConfigurePingPongMode(bool enabled, List<int> primaryDutList)
        {
            pingPongModePanel.Visible = enabled;
            pingPongButtonsPanel.Visible = primaryDutList.Contains(dutIndex);
            startButton.Enabled = true;
            abortButton.Enabled = false;
            if (enabled)
            {
                // Turning ping-pong on resets the status box to Idle.
                SetStatus(DutTestStatus.ExecutionStatus, ExecutionControl.DutExecutionStatus.None);
            }
            UpdateButtonColors();
        }

        internal void OnDutInitialisationAborted()
        {
            // This is called from a non UI thread, so we must invoke.
            SetStatus(DutTestStatus.ExecutionStatus, ExecutionControl.DutExecutionStatus.None);
            // Start is re-enabled and abort disabled so the user can start the group again.
            startButton.Enabled = true;
            abortButton.Enabled = false;
            UpdateButtonColors();
        }

        // font resize
        private float defaultStatusTextBoxFontSize = 0.0f;
        /// <summary>
        /// Flags that keep the designer font sizes from being read more than once, so the sizes
        /// later shrunk by UpdateTextBoxFont are not taken as the defaults.
        /// </summary>
        private bool doneDefaultStatusTextBoxFontSize = false;
        private float defaultSerialNumberTextBoxFontSize = 0.0f;
        private bool doneDefaultSerialNumberTextBoxFontSize = false;

        /// <summary>
        /// Refits the status font whenever its text changes.
        /// </summary>
        private void textBox1_TextChanged(object sender, EventArgs e)
        {
            UpdateTextBoxFont(textBox1, defaultStatusTextBoxFontSize);
        }

        private void serialNumberTextBox_TextChanged(object sender, EventArgs e)
        {
            UpdateTextBoxFont(serialNumberTextBox, defaultSerialNumberTextBoxFontSize);
        }

        /// <summary>
        /// A control resize refits both text boxes to the new space.
        /// </summary>
        private void ProductionDUTControl_Resize(object sender, EventArgs e)
        {
            UpdateTextBoxFont(textBox1, defaultStatusTextBoxFontSize);
            UpdateTextBoxFont(serialNumberTextBox, defaultSerialNumberTextBoxFontSize);
        }

        /// <summary>
        /// Scales the font by the smaller of the width and height ratios between the box and the
        /// measured text, capped at the designer size and held to at least 13 points.
        /// </summary>
        private void UpdateTextBoxFont(TextBox textBox, float defaultFontSize)
        {
            // Lazy initialization of the default sizes.
            InitTextBoxFontSizes();
            
            // Get the text.
            string text = textBox.Text;
            // Empty text has no extent to measure, so the font is left as it is.
            if (text.Length == 0)
            {
                return;
            }
            // Calculate the font to fix the score box.
            Graphics graphics = textBox.CreateGraphics();

            Font currentFont = textBox.Font;
            SizeF extent = graphics.MeasureString(text, currentFont);

            graphics.Dispose();

            // Text measuring 200 by 40 in a 315 by 49 box gives ratios 1.575 and 1.225; 27.75 *
            // 1.225 is about 34, which the cap brings back to 27.75.
            float widthFraction = (float)textBox.Width / extent.Width;
            float heightFraction = (float)textBox.Height / extent.Height;

            float newSize = currentFont.Size * Math.Min(widthFraction, heightFraction);
            if (newSize > defaultFontSize)
            {
                newSize = defaultFontSize;
            }
            else if (newSize < 13.0f)
            {
                newSize = 13.0f;
            }
            // After the 13 point floor this branch is reached only if the default size is zero or
            // less.
            if (newSize <= 0.0f)
            {
                newSize = 1.0f;
            }
            // Set font.
            textBox.Font = new Font(currentFont.FontFamily, newSize);
        }

        /// <summary>
        /// Called from the constructor after InitializeComponent, so the defaults recorded are the
        /// designer sizes (27.75 for the status box, 18 for the serial box); later calls change
        /// nothing.
        /// </summary>
        private void InitTextBoxFontSizes()
        {
            // Initialise default font sizes.
            if (!doneDefaultStatusTextBoxFontSize)
            {
                defaultStatusTextBoxFontSize = textBox1.Font.Size;
            }
            if (!doneDefaultSerialNumberTextBoxFontSize)
            {
                defaultSerialNumberTextBoxFontSize = serialNumberTextBox.Font.Size;
            }
            doneDefaultStatusTextBoxFontSize = true;
            doneDefaultSerialNumberTextBoxFontSize = true;
        }

        /// <summary>
        /// The test process states.
        /// </summary>
        public enum DutTestStatus
        {
            /// <summary>
            /// Initialising Maestro.
            /// </summary>
            InitialisingMaestro,
            /// <summary>
            /// Initialising Comms.
            /// </summary>
            InitialisingComms,
            /// <summary>
            /// Test is pending.
            /// </summary>
            TestPending,
            /// <summary>
            /// Test in progress.
            /// </summary>
            Testing,
            /// <summary>
            /// Aborting.
            /// </summary>
            Aborting,
            /// <summary>
            /// Test execution status.
            /// </summary>
            ExecutionStatus
        }

        /// <summary>
        /// Signature used to resend SetStatus to the UI thread through Invoke.
        /// </summary>
        delegate void SetStatusHandler(DutTestStatus dutTestStatus, ExecutionControl.DutExecutionStatus status);
    }
}
