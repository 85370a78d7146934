/*
 * Shows the progress and results of a test run across several DUTs and keeps lifetime tested and
 * passed counts that survive restarts through an XML file in the user's application data folder. A
 * run is driven from outside in order: StartExecution fixes which DUT serials are enabled and
 * builds one status panel per enabled DUT, then LoopExecutionComplete is called once per loop
 * iteration, and EndExecution and CompleteExecution finish the run. Each iteration's per-DUT
 * statuses are kept per panel and recounted to label the panels, while Passed and Failed results
 * also raise the cumulative totals, which are then saved. The layout can be switched between a
 * side-by-side split and a single stacked column.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Xml;
using MaestroDllInterface;
using Fenmenia.PXI.Maestro.UI.Common;
using Fenmenia.PXI.Maestro.ResultWriter;

namespace Fenmenia.PXI.Maestro.UI
{
    public class ExecutionControl : UserControl
    {
        /// <summary>
        /// Cumulative totals over all runs since the last reset; loaded from and saved to the XML
        /// file, and failures are derived as totalTested minus totalPassed.
        /// </summary>
        private int totalTested;
        private int totalPassed;
        /// <summary>
        /// Cumulative counts indexed by DUT serial number, not panel position; both lists are
        /// padded with zeros whenever a larger serial is seen.
        /// </summary>
        private List<int> totalTestedPerDut = new List<int>();
        private List<int> totalPassedPerDut = new List<int>();
        /// <summary>
        /// One panel per enabled DUT, in the same order as enabledDuts, so panel i always shows DUT
        /// enabledDuts[i]; index 0 is the designer-made panel and is never removed.
        /// </summary>
        private List<DutExecutionStatusPanel> dutPanels = new List<DutExecutionStatusPanel>();
        private Color defaultColor;
        /// <summary>
        /// Maps panel position to DUT serial, e.g. { 2, 5 } puts DUT 2 on panel 0 and DUT 5 on
        /// panel 1.
        /// </summary>
        private int[] enabledDuts = new int[0]; // list of the enabled DUTs for the current measurement

        // last entered list of DUT statuses for each panel - this is a gross buildup and should
        // eventually be changed to a more logical arrangement
        private Dictionary<int, List<TestPlanGUI.DutStatusInfo>> dutStatusList = 
            new Dictionary<int, List<TestPlanGUI.DutStatusInfo>>(); 
            
        /// <summary>
        /// Full path of the XML file holding the cumulative counts, read by LoadCounts and written
        /// by Save.
        /// </summary>
        private string filename;
        private int lastSplitterDistance = 250; // starting value for horizontal layout

        /// <summary>
        /// Only stores the value; the splitter itself moves to it at the next Reconfigure into the
        /// vertical layout.
        /// </summary>
        public int SplitterDistance
        {
            get { return lastSplitterDistance; }
            set { lastSplitterDistance = value; }
        }

        // enums

        public enum OverallExecutionStatus
        {
            Idle,
            Testing,
            Complete,
            Aborted,
        }

        /// <summary>
        /// The per-DUT result carried in each DutStatusInfo.Status; it decides both the cumulative
        /// counters and the panel text.
        /// </summary>
        public enum DutExecutionStatus
        {
            None,
            Passed,
            Failed,
            Aborted,
            NoLimitCheck
        }

        /// <summary>
        /// Runs InitializeComponent first because every later step uses the designer controls: the
        /// default colour is read from a label, and resetting to Idle walks dutPanels to clear
        /// panel 0.
        /// </summary>
        public ExecutionControl()
        {

            filename = Path.Combine(TestPlanGUI.UserAppDataFolder, "DUTLog.xml");

            InitializeComponent();

            // add the first panel to the list
            dutPanels.Add(dut0ExecutionStatusPanel);            

            enabledDuts = new int[] { 0 };  // preset to panel 0 (further presets may be done in 
                                            // StartExecution after the number of duts is known

            defaultColor = executionStatusLabel.ForeColor;
  
            SetOverallExecutionStatus(OverallExecutionStatus.Idle);
            LoadCounts();
        }

        /// <summary>
        /// A fixed splitter is set to 0 in the horizontal layout, so only moves made while it is
        /// free are remembered; this keeps the collapse from overwriting the width restored later.
        /// </summary>
        private void splitContainer1_SplitterMoved(object sender, SplitterEventArgs e)
        {
            if (!splitContainer1.IsSplitterFixed)
            {
                lastSplitterDistance = splitContainer1.SplitterDistance;
            }
        }

        public void Configure(UserPreferences userPreferences, SystemConfiguration systemConfiguration)
        {
            dutSelectorControl1.Configure(userPreferences, systemConfiguration);
        }

        /// <summary>
        /// Moves the Execution Status box between the two split panels; the horizontal layout
        /// collapses Panel1 to 0 and stacks all three group boxes in Panel2, as InitializeComponent
        /// sets up initially.
        /// </summary>
        public void Reconfigure(Orientation currentOrientation, Orientation newOrientation)
        {
            // cancel if we are already in the right orientation
            if (currentOrientation == newOrientation)
            {
                return;
            }

            if (newOrientation == Orientation.Vertical)
            {
                // The splitter is freed before the saved distance is applied so the SplitterMoved
                // handler records later user drags.
                splitContainer1.IsSplitterFixed = false;
                splitContainer1.SplitterDistance = lastSplitterDistance;
                splitContainer1.Panel2.Controls.Remove(groupBox2);
                splitContainer1.Panel1.Controls.Add(groupBox2);
            }
            else
            {
                // The current width is stored before the splitter is collapsed, so a return to
                // vertical restores it.
                lastSplitterDistance = splitContainer1.SplitterDistance;
                splitContainer1.IsSplitterFixed = true;
                splitContainer1.SplitterDistance = 0;
                // The boxes are removed and re-added in the order InitializeComponent adds them;
                // with Top docking this rebuilds Configuration, Execution Status and Cumulative
                // from top to bottom.
                splitContainer1.Panel1.Controls.Remove(groupBox1);
                splitContainer1.Panel2.Controls.Remove(groupBox2);
                splitContainer1.Panel2.Controls.Remove(dutCheckBoxGroupBox);
                splitContainer1.Panel2.Controls.Add(groupBox1);
                splitContainer1.Panel2.Controls.Add(groupBox2);
                splitContainer1.Panel2.Controls.Add(dutCheckBoxGroupBox);
            }
        }

        /// <summary>
        /// Must run before the first LoopExecutionComplete of a run, because UpdateDutPanels here
        /// grows dutPanels to match enabledDuts and UpdateDutPanelDisplay indexes dutPanels by the
        /// same positions.
        /// </summary>
        public void StartExecution(List<int> enabledDuts)
        {
            this.enabledDuts = enabledDuts.ToArray();  // convert list to an array
            // Configuration and Reset stay disabled until EndExecution so the DUT set and the
            // counters cannot change mid-run.
            dutCheckBoxGroupBox.Enabled = false;
            resetButton.Enabled = false;

            // reset the formatted time columns to spaces so they don't resize the window later on.
            resultWritingTimeLabel.Text = "";
            dutControlTimeLabel.Text = "";
            totalExecutionTimeLabel.Text = "";
            dutStatusList.Clear(); // clear the dut status list - else we will add each execution to the list and hence older statuses will be displayed
            UpdateDutPanels();
        }

        public void EndExecution()
        {
            dutCheckBoxGroupBox.Enabled = true;
            resetButton.Enabled = true;
        }

        /// <summary>
        /// Testing starts the 750 ms blink and clears the loop counter; every state but Complete
        /// also blanks all DUT panels, so only a completed run leaves its per-DUT results on
        /// screen.
        /// </summary>
        public void SetOverallExecutionStatus(OverallExecutionStatus status)
        {
            bool blink = false;

            switch (status)
            {
                case OverallExecutionStatus.Idle:
                    executionStatusLabel.Text = "";
                    break;

                case OverallExecutionStatus.Testing:
                    executionStatusLabel.Text = "Testing...";
                    iterationLabel.Text = "";
                    blink = true;
                    break;

                case OverallExecutionStatus.Complete:
                    executionStatusLabel.Text = "Complete";
                    break;

                case OverallExecutionStatus.Aborted:
                    executionStatusLabel.Text = "Aborted";
                    break;
            }

            blinkTimer.Enabled = blink;
            // Forces the label visible when blinking stops, since the timer may have left it
            // hidden on its last tick.
            if (!blink)
            {
                executionStatusLabel.Visible = true;
            }

            if (status != OverallExecutionStatus.Complete)
            {
                // reset all dut status indicators
                for (int i = 0; i < dutPanels.Count; i++)
                {
                    SetDutExecutionStatus(i, 0, 0, 0, 0);
                }
            }
        }

        void blinkTimer_Tick(object sender, EventArgs e)
        {
            executionStatusLabel.Visible = !executionStatusLabel.Visible;
        }

        /// <summary>
        /// Turns counts for one panel into a status word and colour; out-of-range indexes are
        /// ignored. Failures win over passes, counts are added only when tested is above 1, and
        /// aborts matter only when nothing was tested. Examples: tested 3, failed 1, passed 2 gives
        /// red "Failed (1), Passed (2)"; tested 1, failed 1 gives "Failed"; tested 0, aborted 2
        /// gives red "Aborted"; all zero gives a blank label in the default colour.
        /// </summary>
        public void SetDutExecutionStatus(int panelIndex, int tested, int passed, int failed, int aborted)
        {
            if (panelIndex < dutPanels.Count)
            {
                string label = null;
                DutExecutionStatus status;
                if (tested == 0)
                {
                    if (aborted != 0)
                    {
                        status = DutExecutionStatus.Aborted;
                    }
                    else
                    {
                        status = DutExecutionStatus.None;
                    }
                }
                else if (failed > 0)
                {
                    // initially we tested and the DUT failed
                    status = DutExecutionStatus.Failed;
                    if (tested > 1)
                    {
                        label = string.Format(" ({0})", failed);
                        if (passed > 0) // possible for tested to be > 0 and yet passed = 0
                        {
                            label = label + string.Format(", Passed ({0})", passed);
                        }
                    }
                }
                else if (passed > 0)
                {
                    // initially we tested and the DUT passed
                    status = DutExecutionStatus.Passed;
                    if (tested > 1)
                    {
                        label = string.Format(" ({0})", passed);
                    }
                }
                else
                {
                    // we executed, but no limit checks were performed (e.g. diagnostic only tests)
                    status = DutExecutionStatus.NoLimitCheck;
                }
                // The None case shares the default branch, so any value not listed also blanks the
                // panel.
                switch (status)
                {
                    case DutExecutionStatus.NoLimitCheck:
                        dutPanels[panelIndex].DutStatusLabel = "No Limit Check";
                        dutPanels[panelIndex].DutStatusForeColor = defaultColor;
                        break;
                    case DutExecutionStatus.Aborted:
                        dutPanels[panelIndex].DutStatusLabel = "Aborted";
                        dutPanels[panelIndex].DutStatusForeColor = Color.Red;
                        break;
                    case DutExecutionStatus.Failed:
                        dutPanels[panelIndex].DutStatusLabel = "Failed";
                        dutPanels[panelIndex].DutStatusForeColor = Color.Red;
                        break;
                    case DutExecutionStatus.None:
                    default:
                        dutPanels[panelIndex].DutStatusLabel = "";
                        dutPanels[panelIndex].DutStatusForeColor = defaultColor;
                        break;
                    case DutExecutionStatus.Passed:
                        dutPanels[panelIndex].DutStatusLabel = "Passed";
                        dutPanels[panelIndex].DutStatusForeColor = Color.Green;
                        break;
                }
                // The count suffix is appended after the switch so it follows whichever status
                // word was set.
                if (label != null)
                {
                    dutPanels[panelIndex].DutStatusLabel = dutPanels[panelIndex].DutStatusLabel + label;
                }
            }
        }

        /// <summary>
        /// Matches LoopExecutionComplete exactly so the method can re-invoke itself through
        /// Control.Invoke.
        /// </summary>
        delegate void LoopExecutionCompleteHandler(Dictionary<int, TestPlanGUI.DutStatusInfo> dutStatusInfo, bool aborted, 
            MaestroExecutor.TimerData executionTime, MaestroExecutor.TimerData dutControlTime, MaestroExecutor.TimerData resultWritingTime,
            bool isInitialExecutionTime);

        /// <summary>
        /// The iteration is zero-based, so iteration 0 with totalCount 5 shows "1 of 5".
        /// </summary>
        internal void LoopExecutionStarted(int iteration, int totalCount)
        {
            iterationLabel.Text = string.Format("{0} of {1}", iteration + 1, totalCount);
        }

        /// <summary>
        /// Called after each loop iteration, from any thread. For each enabled DUT found in
        /// dutStatusInfo it appends the status to that panel's history, even when aborted, and,
        /// only when not aborted, raises the cumulative counters for Passed and Failed results. The
        /// counts are saved after every call, changed or not, and the panels and timing labels are
        /// then refreshed.
        /// </summary>
        internal void LoopExecutionComplete(Dictionary<int, TestPlanGUI.DutStatusInfo> dutStatusInfo, 
            bool aborted, 
            MaestroExecutor.TimerData executionTime, 
            MaestroExecutor.TimerData dutControlTime, 
            MaestroExecutor.TimerData resultWritingTime,
            bool isInitialExecutionTime)
        {
            // Invoke blocks until the UI thread has run the same method, and the return stops the
            // calling thread from running the body a second time.
            if (this.InvokeRequired)
            {
                // call the delegate to execute this method on the main thread
                this.Invoke(new LoopExecutionCompleteHandler(LoopExecutionComplete), 
                    new object[] { dutStatusInfo, aborted, executionTime, dutControlTime, resultWritingTime,
                        isInitialExecutionTime });
                return;
            }

            bool changed = false;

            for (int i = 0; i < enabledDuts.Length; i++)
            {
                int serial = enabledDuts[i];
                if (dutStatusInfo.ContainsKey(serial))
                {
                    // update the overall DUT statuses shown in the test panels
                    TestPlanGUI.DutStatusInfo status = dutStatusInfo[serial];
                    // dutStatusList is keyed by panel position i while the counters below are
                    // keyed by serial.
                    if (!dutStatusList.ContainsKey(i)) // update the list of dut statuses for this panel
                    {
                        dutStatusList.Add(i, new List<TestPlanGUI.DutStatusInfo>());
                    }
                    List<TestPlanGUI.DutStatusInfo> dsl = dutStatusList[i];
                    dsl.Add(status);

                    // Padding keeps serial a valid index, e.g. serial 3 with empty lists adds four
                    // zeros to each.
                    while (serial >= totalTestedPerDut.Count)
                    {
                        // add more entries for all missing DUT indexes
                        totalTestedPerDut.Add(0);
                    }
                    while (serial >= totalPassedPerDut.Count)
                    {
                        totalPassedPerDut.Add(0);
                    }

                    // An aborted iteration is still stored in the panel history but never changes
                    // the cumulative totals.
                    if (!aborted)
                    {
                        switch (status.Status)
                        {
                            case DutExecutionStatus.None:
                                // DUT wasn't tested
                                break;

                            case DutExecutionStatus.Aborted:
                                // we aborted so nothing to do here
                                break;

                            case DutExecutionStatus.NoLimitCheck:
                                // no change to the counters
                                break;

                            case DutExecutionStatus.Failed:
                                changed = true;
                                totalTested++;
                                List<int> set1 = totalTestedPerDut; // get the reference so we don't keep evaluating
                                                                    // the expression on the left hand side below
                                int nextval = set1[serial] + 1;
                                set1[serial] = nextval;
                                break;

                            case DutExecutionStatus.Passed:
                                changed = true;
                                totalPassed++;
                                totalTested++;
                                List<int> set2 =  totalTestedPerDut; // as above
                                int nextval2 = set2[serial] + 1;
                                set2[serial] = nextval2;
                                List<int> set3 = totalPassedPerDut; // as above
                                int nextval3 = set3[serial] + 1;
                                set3[serial] = nextval3;
                                break;
                        }
                    }
                }

            }

            // The cumulative labels are redrawn only when a counter moved.
            if (changed)
            {
                UpdateDisplay();
            }

            Save();
            UpdateDutPanelDisplay(executionTime, dutControlTime, resultWritingTime, isInitialExecutionTime);
        }

        /// <summary>
        /// Recounts each panel's whole status history for the current run, so a panel shows results
        /// over all iterations so far. Tested counts only Passed and Failed entries, so a history
        /// of NoLimitCheck entries alone reaches SetDutExecutionStatus with tested 0 and shows a
        /// blank panel, while still marking the run as tested so the times are shown.
        /// </summary>
        private void UpdateDutPanelDisplay(MaestroExecutor.TimerData executionTime, MaestroExecutor.TimerData dutControlTime, 
            MaestroExecutor.TimerData resultWritingTime, bool isInitialExecutionTime)
        {
            bool anyTested = false;

            for (int i = 0; i < enabledDuts.Length; i++)
            {
                // Relies on dutPanels having at least as many entries as enabledDuts, which
                // UpdateDutPanels guarantees.
                DutExecutionStatusPanel p = dutPanels[i];
                int serial = enabledDuts[i];

                if (dutStatusList.ContainsKey(i))
                {
                    // we have a list, count through the dut status list 
                    List<TestPlanGUI.DutStatusInfo> list = dutStatusList[i];

                    int tested = 0;
                    int passed = 0;
                    int failed = 0;
                    int aborted = 0;

                    foreach (TestPlanGUI.DutStatusInfo status in list)
                    {
                        switch (status.Status)
                        {
                            case DutExecutionStatus.NoLimitCheck:
                                anyTested = true;
                                break;

                            case DutExecutionStatus.Aborted:
                                aborted++;
                                break;

                            case DutExecutionStatus.Failed:
                                anyTested = true;
                                tested++;
                                failed++;
                                break;

                            case DutExecutionStatus.Passed:
                                anyTested = true;
                                passed++;
                                tested++;
                                break;

                            case DutExecutionStatus.None:
                                break;
                        }
                    }

                    SetDutExecutionStatus(i, tested, passed, failed, aborted);
                }
                else
                {
                    SetDutExecutionStatus(i, 0, 0, 0, 0);
                }
            }

            // Timing labels keep their previous text unless some DUT actually ran in the
            // histories.
            if (anyTested)
            {
                string text = FormatTime(executionTime, isInitialExecutionTime);
                totalExecutionTimeLabel.Text = text;
                dutControlTimeLabel.Text = FormatTime(dutControlTime, isInitialExecutionTime);
                resultWritingTimeLabel.Text = FormatTime(resultWritingTime, isInitialExecutionTime);
            }
        }

        /// <summary>
        /// Complete keeps the per-DUT panel results; Aborted clears them through
        /// SetOverallExecutionStatus.
        /// </summary>
        public void CompleteExecution(bool aborted)
        {
            SetOverallExecutionStatus(aborted ? OverallExecutionStatus.Aborted : OverallExecutionStatus.Complete);
        }

        /// <summary>
        /// Makes dutPanels match enabledDuts: new panels are stacked below panel 0 at multiples of
        /// its height, existing ones are relabelled with their DUT serial, and surplus ones are
        /// removed from both the container and the list.
        /// </summary>
        private void UpdateDutPanels() // add/remove DUT panels
        {
            // add any panels to the list
            for (int i = 0; i < enabledDuts.Length; i++)
            {
                DutExecutionStatusPanel p;
                if (i >= dutPanels.Count)
                {
                    p = new DutExecutionStatusPanel();
                    p.Location = new Point(dut0ExecutionStatusPanel.Location.X, dut0ExecutionStatusPanel.Height * i); // stack them vertically

                    dutStatusContainerPanel.Controls.Add(p);
                    dutPanels.Add(p);
                }
                else
                {
                    p = dutPanels[i];
                }
                p.DutIndexLabel = string.Format("DUT #{0}:", enabledDuts[i]);
            }

            // remove any extra panels from the list (but don't ever remove panel 0)
            for (int i = (enabledDuts.Length < 1) ? 1 : enabledDuts.Length; i < dutPanels.Count; )
            {
                DutExecutionStatusPanel p = dutPanels[i];
                dutStatusContainerPanel.Controls.Remove(p);
                dutPanels.Remove(p);
            }
        }

        /// <summary>
        /// Appends "*" when isInitialExecutionTime is set, and adds mean, min and max only when the
        /// timer has more than one sample.
        /// </summary>
        private string FormatTime(MaestroExecutor.TimerData timer, bool isInitialExecutionTime)
        {
            string formattedtime = Common.TypeConversion.FormatTimeSpan(timer.Time);
            if (isInitialExecutionTime)
            {
                formattedtime += "*";
            }
            if (timer.Count > 1)
            {
                formattedtime = formattedtime + string.Format(" (mean {0}, min {1}, max {2})",
                                                              TypeConversion.FormatTimeSpan(timer.MeanTime),
                                                              TypeConversion.FormatTimeSpan(timer.MinTime),
                                                              TypeConversion.FormatTimeSpan(timer.MaxTime));
            }

            return formattedtime;
        }

        /// <summary>
        /// Shows the cumulative totals, or blanks all four labels while nothing has been tested.
        /// Yield uses four significant digits, so 2 passed of 3 shows "66.67%".
        /// </summary>
        private void UpdateDisplay()
        {
            int tested, passed, failed;
            double yield;
            GetCumulativeCounts(out tested, out passed, out failed, out yield);

            if (tested != 0)
            {
                dutsTestedLabel.Text = tested.ToString();
                dutsPassedLabel.Text = passed.ToString();
                dutsFailedLabel.Text = failed.ToString();
                yieldLabel.Text = yield.ToString("G4") + "%";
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
        /// Raised after a confirmed reset, once the counters are cleared and saved.
        /// </summary>
        public event EventHandler ResetCumulativeCounts;

        /// <summary>
        /// Does nothing unless the user answers Yes; it clears the same list instances handed out
        /// by GetCumulativeDutCountLists.
        /// </summary>
        public void ResetCumulative()
        {
            if (MessageBox.Show("Reset all cumulative DUT counts - are you sure?", "Confirm Reset",
                MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                totalTested = 0;
                totalPassed = 0;
                totalTestedPerDut.Clear();
                totalPassedPerDut.Clear();
                UpdateDisplay();
                Save();

                if (ResetCumulativeCounts != null)
                {
                    ResetCumulativeCounts(this, System.EventArgs.Empty);
                }
            }
        }

        private void resetButton_Click(object sender, EventArgs e)
        {
            ResetCumulative();
        }

        /// <summary>
        /// Writes a DUTCount root with tested and passed attributes and one DUTData child per entry
        /// of totalTestedPerDut, carrying index, tested and passed. Any exception is swallowed, so
        /// a failed write leaves the in-memory counts unchanged and the file as it was.
        /// </summary>
        private void Save()
        {
            try
            {
                XmlDocument xmlfile = new XmlDocument();

                XmlNode declaration = xmlfile.CreateXmlDeclaration("1.0", "UTF-8", "yes");
                xmlfile.AppendChild(declaration);

                XmlNode newelement = xmlfile.CreateElement("DUTCount");
                xmlfile.AppendChild(newelement);

                XmlAttribute a = xmlfile.CreateAttribute("tested");
                a.Value = totalTested.ToString();
                newelement.Attributes.Append(a);

                a = xmlfile.CreateAttribute("passed");
                a.Value = totalPassed.ToString();
                newelement.Attributes.Append(a);

                for (int i = 0; i < totalTestedPerDut.Count; i++)
                {
                    XmlNode dutwrapper = xmlfile.CreateElement("DUTData");
                    newelement.AppendChild(dutwrapper);

                    XmlAttribute c = xmlfile.CreateAttribute("index");
                    c.Value = i.ToString();
                    dutwrapper.Attributes.Append(c);

                    c = xmlfile.CreateAttribute("tested");
                    c.Value = totalTestedPerDut[i].ToString();
                    dutwrapper.Attributes.Append(c);

                    // Defaults to 0 when the passed list is shorter than the tested list.
                    int totalPassedForDut = 0;
                    if (i < totalPassedPerDut.Count)
                    {
                        // if we have not recorded any passing for this DUT we will ignore it
                        totalPassedForDut = totalPassedPerDut[i];
                    }

                    c = xmlfile.CreateAttribute("passed");
                    c.Value = totalPassedForDut.ToString();
                    dutwrapper.Attributes.Append(c);
                }

                xmlfile.Save(filename);
            }
            catch
            {
                // not much else we can do here...
            }
        }

        /// <summary>
        /// Reads the file written by Save, when it exists, and always refreshes the labels
        /// afterwards.
        /// </summary>
        private void LoadCounts()
        {
            if (File.Exists(filename))
            {
                try
                {
                    XmlDocument xmlfile = new XmlDocument();
                    // Clearing the resolver stops XmlDocument from fetching any external resources
                    // the file refers to.
                    xmlfile.XmlResolver = null;
                    xmlfile.Load(filename);

                    totalTestedPerDut.Clear(); // we will re-populate later
                    totalPassedPerDut.Clear();

                    foreach (XmlNode elem in xmlfile.ChildNodes)
                    {
                        if (elem.Name == "DUTCount")
                        {
                            string s = XmlHelper.GetAttributeString(elem, "tested");
                            // TryParse sets its out value to 0 on failure, so an unreadable total
                            // becomes 0.
                            int.TryParse(s, out totalTested);

                            s = XmlHelper.GetAttributeString(elem, "passed");
                            int.TryParse(s, out totalPassed);

                            // child nodes (between 0 and totalTestedPerDut.Count inclusive)
                            foreach (XmlNode dutnode in elem.ChildNodes)
                            {
                                if (dutnode.Name == "DUTData")
                                {
                                    s = XmlHelper.GetAttributeString(dutnode, "index");
                                    int dutindex = 0;
                                    // Entries with an unreadable index are skipped; a negative
                                    // index skips the padding and a parsed tested or passed value
                                    // then throws, which the catch absorbs and which ends the load
                                    // there.
                                    if (int.TryParse(s, out dutindex))
                                    {
                                        while (dutindex >= totalTestedPerDut.Count)
                                        {
                                            totalTestedPerDut.Add(0); // keep both lists the same length
                                            totalPassedPerDut.Add(0);
                                        }

                                        // while we are using TryParse below, we want to preserve whatever was stored in case of error
                                        s = XmlHelper.GetAttributeString(dutnode, "tested");
                                        int tmp;
                                        if (int.TryParse(s, out tmp))
                                        {
                                            totalTestedPerDut[dutindex] = tmp;
                                        }

                                        s = XmlHelper.GetAttributeString(dutnode, "passed");
                                        if (int.TryParse(s, out tmp))
                                        {
                                            totalPassedPerDut[dutindex] = tmp;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                catch
                {
                    // don't do anything here - although we may have partially filled in the variables.
                }
            }

            UpdateDisplay();
        }

        /// <summary>
        /// Failures and yield are derived, e.g. tested 8 and passed 6 give failed 2 and yield 75.0;
        /// yield is 0 when nothing has been tested, avoiding division by zero.
        /// </summary>
        public void GetCumulativeCounts(out int tested, out int passed, out int failed, out double yield)
        {
            tested = totalTested;
            passed = totalPassed;
            failed = totalTested - totalPassed;
            if (totalTested > 0)
            {
                yield = 100.0 * totalPassed / totalTested;                
            }
            else
            {
                yield = 0;
            }
        }

        /// <summary>
        /// Callers that change these lists change the live counters and what the next Save writes.
        /// </summary>
        public void GetCumulativeDutCountLists(out List<int> tested, out List<int> passed)
        {
            // return a reference to the internal lists
            tested = totalTestedPerDut;
            passed = totalPassedPerDut;
        }

        #region Windows Form Code

        private System.ComponentModel.IContainer components;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the control tree with the splitter fixed at 0 and all three group boxes docked in
        /// Panel2, the horizontal layout Reconfigure expects; the blink timer starts disabled.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.label2 = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.panel3 = new System.Windows.Forms.Panel();
            this.totalExecutionTimeLabel = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.dutControlTimeLabel = new System.Windows.Forms.Label();
            this.resultWritingTimeLabel = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.iterationLabel = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.dutStatusContainerPanel = new System.Windows.Forms.Panel();
            this.dut0ExecutionStatusPanel = new Fenmenia.PXI.Maestro.UI.DutExecutionStatusPanel();
            this.executionStatusLabel = new System.Windows.Forms.Label();
            this.dutCheckBoxGroupBox = new System.Windows.Forms.GroupBox();
            this.dutSelectorControl1 = new Fenmenia.PXI.Maestro.UI.DutSelectorControl();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.resetButton = new System.Windows.Forms.Button();
            this.yieldLabel = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.dutsFailedLabel = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.dutsPassedLabel = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.dutsTestedLabel = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.blinkTimer = new System.Windows.Forms.Timer(this.components);
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.groupBox2.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel2.SuspendLayout();
            this.dutStatusContainerPanel.SuspendLayout();
            this.dutCheckBoxGroupBox.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(5, 1);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(42, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "Status:";
            // 
            // groupBox2
            // 
            this.groupBox2.AutoSize = true;
            this.groupBox2.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.groupBox2.Controls.Add(this.panel3);
            this.groupBox2.Controls.Add(this.panel2);
            this.groupBox2.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox2.Location = new System.Drawing.Point(0, 71);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(279, 161);
            this.groupBox2.TabIndex = 4;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Execution Status";
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.totalExecutionTimeLabel);
            this.panel3.Controls.Add(this.label7);
            this.panel3.Controls.Add(this.label5);
            this.panel3.Controls.Add(this.dutControlTimeLabel);
            this.panel3.Controls.Add(this.resultWritingTimeLabel);
            this.panel3.Controls.Add(this.label1);
            this.panel3.Controls.Add(this.iterationLabel);
            this.panel3.Controls.Add(this.label4);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel3.Location = new System.Drawing.Point(3, 64);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(273, 94);
            this.panel3.TabIndex = 14;
            // 
            // totalExecutionTimeLabel
            // 
            this.totalExecutionTimeLabel.AutoSize = true;
            this.totalExecutionTimeLabel.Location = new System.Drawing.Point(126, 22);
            this.totalExecutionTimeLabel.Name = "totalExecutionTimeLabel";
            this.totalExecutionTimeLabel.Size = new System.Drawing.Size(52, 13);
            this.totalExecutionTimeLabel.TabIndex = 5;
            this.totalExecutionTimeLabel.Text = "               ";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(5, 46);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(94, 13);
            this.label7.TabIndex = 6;
            this.label7.Text = "DUT Control Time:";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(5, 23);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(110, 13);
            this.label5.TabIndex = 4;
            this.label5.Text = "Total Execution Time:";
            // 
            // dutControlTimeLabel
            // 
            this.dutControlTimeLabel.AutoSize = true;
            this.dutControlTimeLabel.Location = new System.Drawing.Point(126, 46);
            this.dutControlTimeLabel.Name = "dutControlTimeLabel";
            this.dutControlTimeLabel.Size = new System.Drawing.Size(61, 13);
            this.dutControlTimeLabel.TabIndex = 7;
            this.dutControlTimeLabel.Text = "                  ";
            // 
            // resultWritingTimeLabel
            // 
            this.resultWritingTimeLabel.AutoSize = true;
            this.resultWritingTimeLabel.Location = new System.Drawing.Point(126, 70);
            this.resultWritingTimeLabel.Name = "resultWritingTimeLabel";
            this.resultWritingTimeLabel.Size = new System.Drawing.Size(61, 13);
            this.resultWritingTimeLabel.TabIndex = 11;
            this.resultWritingTimeLabel.Text = "                  ";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(5, 70);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(103, 13);
            this.label1.TabIndex = 10;
            this.label1.Text = "Result Writing Time:";
            // 
            // iterationLabel
            // 
            this.iterationLabel.AutoSize = true;
            this.iterationLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.iterationLabel.Location = new System.Drawing.Point(126, 0);
            this.iterationLabel.Name = "iterationLabel";
            this.iterationLabel.Size = new System.Drawing.Size(47, 13);
            this.iterationLabel.TabIndex = 9;
            this.iterationLabel.Text = "          ";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(5, 0);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(34, 13);
            this.label4.TabIndex = 8;
            this.label4.Text = "Loop:";
            // 
            // panel2
            // 
            this.panel2.AutoSize = true;
            this.panel2.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.panel2.Controls.Add(this.dutStatusContainerPanel);
            this.panel2.Controls.Add(this.executionStatusLabel);
            this.panel2.Controls.Add(this.label2);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(3, 17);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(273, 47);
            this.panel2.TabIndex = 13;
            // 
            // dutStatusContainerPanel
            // 
            this.dutStatusContainerPanel.AutoSize = true;
            this.dutStatusContainerPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.dutStatusContainerPanel.Controls.Add(this.dut0ExecutionStatusPanel);
            this.dutStatusContainerPanel.Location = new System.Drawing.Point(8, 24);
            this.dutStatusContainerPanel.Name = "dutStatusContainerPanel";
            this.dutStatusContainerPanel.Size = new System.Drawing.Size(171, 20);
            this.dutStatusContainerPanel.TabIndex = 12;
            // 
            // dut0ExecutionStatusPanel
            // 
            this.dut0ExecutionStatusPanel.AutoSize = true;
            this.dut0ExecutionStatusPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.dut0ExecutionStatusPanel.DutIndexLabel = "DUT #0:";
            this.dut0ExecutionStatusPanel.DutStatusForeColor = System.Drawing.SystemColors.ControlText;
            this.dut0ExecutionStatusPanel.DutStatusLabel = "          ";
            this.dut0ExecutionStatusPanel.Location = new System.Drawing.Point(-3, 0);
            this.dut0ExecutionStatusPanel.Name = "dut0ExecutionStatusPanel";
            this.dut0ExecutionStatusPanel.Size = new System.Drawing.Size(171, 17);
            this.dut0ExecutionStatusPanel.TabIndex = 0;
            // 
            // executionStatusLabel
            // 
            this.executionStatusLabel.AutoSize = true;
            this.executionStatusLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.executionStatusLabel.Location = new System.Drawing.Point(126, 1);
            this.executionStatusLabel.Name = "executionStatusLabel";
            this.executionStatusLabel.Size = new System.Drawing.Size(47, 13);
            this.executionStatusLabel.TabIndex = 3;
            this.executionStatusLabel.Text = "          ";
            // 
            // dutCheckBoxGroupBox
            // 
            this.dutCheckBoxGroupBox.AutoSize = true;
            this.dutCheckBoxGroupBox.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.dutCheckBoxGroupBox.Controls.Add(this.dutSelectorControl1);
            this.dutCheckBoxGroupBox.Dock = System.Windows.Forms.DockStyle.Top;
            this.dutCheckBoxGroupBox.Location = new System.Drawing.Point(0, 0);
            this.dutCheckBoxGroupBox.Name = "dutCheckBoxGroupBox";
            this.dutCheckBoxGroupBox.Size = new System.Drawing.Size(279, 71);
            this.dutCheckBoxGroupBox.TabIndex = 15;
            this.dutCheckBoxGroupBox.TabStop = false;
            this.dutCheckBoxGroupBox.Text = "Configuration";

            // 
            // dutSelectorControl1
            // 
            this.dutSelectorControl1.AutoSize = true;
            this.dutSelectorControl1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.dutSelectorControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dutSelectorControl1.Location = new System.Drawing.Point(3, 17);
            this.dutSelectorControl1.Name = "dutSelectorControl1";
            this.dutSelectorControl1.Size = new System.Drawing.Size(273, 51);
            this.dutSelectorControl1.TabIndex = 0;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.resetButton);
            this.groupBox1.Controls.Add(this.yieldLabel);
            this.groupBox1.Controls.Add(this.label11);
            this.groupBox1.Controls.Add(this.dutsFailedLabel);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.dutsPassedLabel);
            this.groupBox1.Controls.Add(this.label6);
            this.groupBox1.Controls.Add(this.dutsTestedLabel);
            this.groupBox1.Controls.Add(this.label9);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox1.Location = new System.Drawing.Point(0, 232);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(279, 146);
            this.groupBox1.TabIndex = 5;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Cumulative Execution Status";
            // 
            // resetButton
            // 
            this.resetButton.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.resetButton.Location = new System.Drawing.Point(111, 114);
            this.resetButton.Name = "resetButton";
            this.resetButton.Size = new System.Drawing.Size(75, 23);
            this.resetButton.TabIndex = 16;
            this.resetButton.Text = "Reset";
            this.resetButton.UseVisualStyleBackColor = true;
            this.resetButton.Click += new System.EventHandler(this.resetButton_Click);
            // 
            // yieldLabel
            // 
            this.yieldLabel.AutoSize = true;
            this.yieldLabel.Location = new System.Drawing.Point(129, 94);
            this.yieldLabel.Name = "yieldLabel";
            this.yieldLabel.Size = new System.Drawing.Size(61, 13);
            this.yieldLabel.TabIndex = 15;
            this.yieldLabel.Text = "                  ";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(8, 92);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(33, 13);
            this.label11.TabIndex = 14;
            this.label11.Text = "Yield:";
            // 
            // dutsFailedLabel
            // 
            this.dutsFailedLabel.AutoSize = true;
            this.dutsFailedLabel.Location = new System.Drawing.Point(129, 69);
            this.dutsFailedLabel.Name = "dutsFailedLabel";
            this.dutsFailedLabel.Size = new System.Drawing.Size(61, 13);
            this.dutsFailedLabel.TabIndex = 13;
            this.dutsFailedLabel.Text = "                  ";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(8, 69);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(67, 13);
            this.label3.TabIndex = 12;
            this.label3.Text = "DUTs Failed:";
            // 
            // dutsPassedLabel
            // 
            this.dutsPassedLabel.AutoSize = true;
            this.dutsPassedLabel.Location = new System.Drawing.Point(129, 45);
            this.dutsPassedLabel.Name = "dutsPassedLabel";
            this.dutsPassedLabel.Size = new System.Drawing.Size(52, 13);
            this.dutsPassedLabel.TabIndex = 11;
            this.dutsPassedLabel.Text = "               ";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(8, 46);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(73, 13);
            this.label6.TabIndex = 10;
            this.label6.Text = "DUTs Passed:";
            // 
            // dutsTestedLabel
            // 
            this.dutsTestedLabel.AutoSize = true;
            this.dutsTestedLabel.Location = new System.Drawing.Point(129, 23);
            this.dutsTestedLabel.Name = "dutsTestedLabel";
            this.dutsTestedLabel.Size = new System.Drawing.Size(37, 13);
            this.dutsTestedLabel.TabIndex = 9;
            this.dutsTestedLabel.Text = "          ";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(8, 23);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(72, 13);
            this.label9.TabIndex = 8;
            this.label9.Text = "DUTs Tested:";
            // 
            // blinkTimer
            // 
            this.blinkTimer.Interval = 750;
            this.blinkTimer.Tick += new System.EventHandler(this.blinkTimer_Tick);
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer1.IsSplitterFixed = true;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Panel1MinSize = 0;
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.AutoScroll = true;
            this.splitContainer1.Panel2.Controls.Add(this.groupBox1);
            this.splitContainer1.Panel2.Controls.Add(this.groupBox2);
            this.splitContainer1.Panel2.Controls.Add(this.dutCheckBoxGroupBox);
            this.splitContainer1.Size = new System.Drawing.Size(283, 422);
            this.splitContainer1.SplitterDistance = 0;
            this.splitContainer1.TabIndex = 16;
            this.splitContainer1.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.splitContainer1_SplitterMoved);
            // 
            // ExecutionControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.AutoScrollMinSize = new System.Drawing.Size(281, 237);
            this.Controls.Add(this.splitContainer1);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "ExecutionControl";
            this.Size = new System.Drawing.Size(283, 422);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.dutStatusContainerPanel.ResumeLayout(false);
            this.dutStatusContainerPanel.PerformLayout();
            this.dutCheckBoxGroupBox.ResumeLayout(false);
            this.dutCheckBoxGroupBox.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.Panel2.PerformLayout();
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label dutControlTimeLabel;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label totalExecutionTimeLabel;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label executionStatusLabel;
        private System.Windows.Forms.Button resetButton;
        private System.Windows.Forms.Label yieldLabel;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label dutsFailedLabel;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label dutsPassedLabel;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label dutsTestedLabel;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label iterationLabel;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label resultWritingTimeLabel;
        private System.Windows.Forms.Panel dutStatusContainerPanel;
        private DutExecutionStatusPanel dut0ExecutionStatusPanel;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Timer blinkTimer;
        private System.Windows.Forms.GroupBox dutCheckBoxGroupBox;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private DutSelectorControl dutSelectorControl1;
    }
}
