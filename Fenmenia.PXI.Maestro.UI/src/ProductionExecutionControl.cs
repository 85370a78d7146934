/*
 * Runs the production test screen: start and abort buttons with loop settings, one result panel
 * per DUT, a recent-DUT history and cumulative pass/fail counts. Configure must run before
 * anything else, because it stores the preferences, the result writer and the owner's per-DUT
 * count lists, builds the DUT panels and subscribes to the writer's events. Writer events can
 * arrive off the UI thread, so they are queued in pendingResults under resultMutex and a one-shot
 * display timer drains the queue on the UI thread in batches. The owner drives execution through
 * StartExecution, the loop callbacks and EndExecution, and user actions go back to it through the
 * public events.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using MaestroDllInterface;
using Fenmenia.PXI.Maestro.ResultWriter;
using Fenmenia.PXI.Maestro.UI.Common;

namespace Fenmenia.PXI.Maestro.UI
{
    public partial class ProductionExecutionControl : UserControl
    {
        #region Private Variables

        /// <summary>
        /// DUT indices passed to the last StartExecution. This is the caller's list object, not a
        /// copy. It stays null until StartExecution runs, and the loop callbacks read it.
        /// </summary>
        private List<int> executingDuts;

        /// <summary>
        /// True between StartExecution and EndExecution. EnableControls uses it to lock the
        /// configuration and Reset, and to enable only Abort.
        /// </summary>
        private bool executing;

        /// <summary>
        /// Set by SelectTestPlan. Start is enabled only while this is true and nothing is
        /// executing.
        /// </summary>
        private bool testPlanLoaded;

        /// <summary>
        /// Set by ConfigurePingPongMode. It decides the ping pong wording on both buttons.
        /// </summary>
        private bool inPingPongMode;

        /// <summary>
        /// Read under resultMutex in AddPendingResult; when it is false, queuing a result also
        /// starts the display timer.
        /// </summary>
        private bool timerEnabled;

        /// <summary>
        /// Null until Configure runs. The constructor's EnableControls call reaches
        /// UpdateProdViewButtonText before that, which is why that method checks for null.
        /// </summary>
        private UserPreferences userPreferences;

        private ScreenResultWriter screenResultWriter;

        /// <summary>
        /// Owner's list of tested counts, indexed by DUT index. It is only read here. passedPerDut
        /// is read with the same index, so it must be at least as long.
        /// </summary>
        private List<int> testedPerDut;

        private List<int> passedPerDut;

        /// <summary>
        /// A panel's position in this list is its DUT index. Element 0 is the designer's panel.
        /// UpdateDutPanels appends and removes panels at the end.
        /// </summary>
        private List<ProductionDUTControl> dutPanels = new List<ProductionDUTControl>();

        /// <summary>
        /// Results waiting for the display timer. Writer threads add to it and the timer tick
        /// drains it, both under resultMutex.
        /// </summary>
        private List<ResultItem> pendingResults = new List<ResultItem>();

        /// <summary>
        /// Guards pendingResults and the timer decision between writer threads and the UI thread. A
        /// Mutex is owned by the thread that acquires it, so each WaitOne needs a ReleaseMutex on
        /// the same thread.
        /// </summary>
        private System.Threading.Mutex resultMutex = new System.Threading.Mutex();

        // Buttun colors
        private Color startColor;

        /// <summary>
        /// The first UpdateProdViewButtonColors call replaces the designer's Abort colour with the
        /// non-highlighted colour held here.
        /// </summary>
        private Color abortColor;

        #endregion

        #region Constructors

        public ProductionExecutionControl()
        {
            InitializeComponent();

            // Registers the designer panel as DUT 0, so UpdateDutPanels reuses it for index 0
            // instead of creating a new one.
            dutPanels.Add(productionDUTControl1);

            blinkTimer.Stop();
            // No plan is loaded and nothing is executing yet, so this disables both Start and
            // Abort. Button text keeps the designer values because userPreferences is still null.
            EnableControls();
            // The progress bar and label stay hidden until UpdateProgress is called.
            progressBar.Visible = false;
            progressLabel.Visible = false;
        }

        #endregion 

        #region Public Methods

        #region Graphical State

        /// <summary>
        /// Connects the control to the owner's objects. Each call adds the writer, panel and
        /// preference subscriptions again.
        /// </summary>
        internal void Configure(UserPreferences userPreferences,
                                SystemConfiguration systemConfiguration,
                                ScreenResultWriter screenResultWriter,
                                List<int> testedPerDut,
                                List<int> passedPerDut)
        {
            this.screenResultWriter = screenResultWriter;

            // Reading Handle creates it here, on the UI thread: without it InvokeRequired is false on
            // the writer's threads while the view has never been shown, and the display timer would
            // be started there, where it never ticks.
            IntPtr handle = Handle;

            this.userPreferences = userPreferences;

            this.testedPerDut = testedPerDut;

            this.passedPerDut = passedPerDut;

            productionDUTHistoryControl1.UpdateOptions(userPreferences.ProductionModeSettings.ShowRecentDutDetails,
                                                       userPreferences.ProductionModeSettings.ShowRecentDutUserProperties);
            
            // Panel 0 is set up here by hand. Panels created later by UpdateDutPanels get the same
            // index, preferences and button forwarding.
            dutSelectorControl1.Configure(userPreferences, systemConfiguration);
            productionDUTControl1.Configure(0, this.userPreferences);
            productionDUTControl1.StartButtonPressed += new ProductionDUTControl.ButtonPressedHandler(productionDUTControl_StartButtonPressed);
            productionDUTControl1.AbortButtonPressed += new ProductionDUTControl.ButtonPressedHandler(productionDUTControl_AbortButtonPressed);

            ExecutionSettings executionSettings = userPreferences.ExecutionSettings;
            DutManagerConfiguration dutManagerConfiguration = userPreferences.GetExecutionDutManagerConfiguration(systemConfiguration);

            // compatibility with very old IBUC setups where no DUT manager configuration exists
            List<int> duts = executionSettings.GetEnabledDuts(dutManagerConfiguration);
            // With no DUT manager configuration, only the single designer panel is kept.
            int dutCount = 1;
            if (dutManagerConfiguration != null)
            {
                dutCount = dutManagerConfiguration.Duts.Count;
            }

            // Creates or removes panels until there is exactly one per configured DUT, then lays
            // them out and fills their counts.
            UpdateDutPanels(dutCount, duts);
            UpdateDutPanelPositions();

            foreach (ProductionDUTControl panel in dutPanels)
            {
                // Clears any status left from earlier, so every panel starts with no execution
                // status shown.
                panel.SetStatus(ProductionDUTControl.DutTestStatus.ExecutionStatus, ExecutionControl.DutExecutionStatus.None);
            }

            // Needs testedPerDut and passedPerDut, which were assigned above.
            UpdateTestedDutCounts();


            // These events may be raised on the writer's threads. The handlers either Invoke onto
            // the UI thread or go through the mutex-guarded queue.
            this.screenResultWriter.NewIteration += new NewIterationEventHandler(screenResultWriter_NewIteration);
            this.screenResultWriter.NewDutContext += new NewDutContextEventHandler(screenResultWriter_NewDutContext);
            this.screenResultWriter.CloseDutContext += new CloseDutContextEventHandler(screenResultWriter_CloseDutContext);
            this.screenResultWriter.TestGroupStarted += new TestGroupStartedEventHandler(screenResultWriter_TestGroupStarted);
            this.screenResultWriter.TestGroupFinished += new TestGroupFinishedEventHandler(screenResultWriter_TestGroupFinished);
            this.screenResultWriter.TestPointStarted += new TestPointStartedEventHandler(screenResultWriter_TestPointStarted);
            this.screenResultWriter.TestPointFinished += new TestPointFinishedEventHandler(screenResultWriter_TestPointFinished);
            this.screenResultWriter.DutInformationAvailable += new DutInformationEventHandler(screenResultWriter_DutInformationAvailable);
            this.screenResultWriter.ResultAvailable += new ResultAvailableEventHandler(screenResultWriter_ResultAvailable);

            UpdateProdViewButtonText();
            UpdateProdViewButtonColors();

            // After Configure, a preference change refreshes the history options and the button
            // text and colours. The DUT panels are not reconfigured.
            this.userPreferences.ConfigurationChanged += new EventHandler(userPreferences_ConfigurationChanged);
        }

        void userPreferences_ConfigurationChanged(object sender, EventArgs e)
        {
            productionDUTHistoryControl1.UpdateOptions(userPreferences.ProductionModeSettings.ShowRecentDutDetails,
                                                       userPreferences.ProductionModeSettings.ShowRecentDutUserProperties);

            UpdateProdViewButtonText();
            UpdateProdViewButtonColors();
        }

        /// <summary>
        /// A null plan blanks the label and disables Start. Otherwise the plan's ToString text is
        /// shown.
        /// </summary>
        internal void SelectTestPlan(TestPlan testPlan)
        {
            if (testPlan == null)
            {
                this.testPlanLabel.Text = "";
                this.testPlanLoaded = false;
            }
            else
            {
                this.testPlanLabel.Text = testPlan.ToString();
                this.testPlanLoaded = true;
            }

            // Recomputes Start's enabled state from the new testPlanLoaded value.
            EnableControls();
        }
        #endregion

        #region Event Handlers

        void screenResultWriter_NewIteration(object sender, int firstNewResultSet)
        {
        }

        /// <summary>
        /// Invoke is synchronous, so the writer thread waits until the panel has handled the new
        /// DUT context.
        /// </summary>
        void screenResultWriter_NewDutContext(object sender, ScreenResultWriter.DutContext dut)
        {
            if (this.InvokeRequired)
            {
                Invoke(new NewDutContextDelegate(screenResultWriter_NewDutContext), sender, dut);
                return;
            }

            int dutId = dut.DutIndex;

            // A DUT index with no matching panel is ignored.
            if (dutId < dutPanels.Count)
            {
                dutPanels[dutId].NewDutContext();
            }
        }

        void screenResultWriter_CloseDutContext(object sender, ScreenResultWriter.DutContext dut)
        {
            if (this.InvokeRequired)
            {
                Invoke(new CloseDutContextDelegate(screenResultWriter_CloseDutContext), sender, dut);
            }
        }

        /// <summary>
        /// Start and finish events are only queued. The writer thread never waits for the display,
        /// except for the Invoke that starts the timer.
        /// </summary>
        void screenResultWriter_TestGroupStarted(object sender, ScreenResultWriter.TestGroupContext testGroup)
        {
            AddPendingResult(new ResultItem(testGroup));
        }

        void screenResultWriter_TestGroupFinished(object sender, ScreenResultWriter.TestGroupContext testGroup)
        {
            AddPendingResult(new ResultItem(testGroup, true));
        }

        void screenResultWriter_TestPointStarted(object sender, ScreenResultWriter.TestPointContext testPoint)
        {
            AddPendingResult(new ResultItem(testPoint));
        }

        void screenResultWriter_TestPointFinished(object sender, ScreenResultWriter.TestPointContext testPoint)
        {
            AddPendingResult(new ResultItem(testPoint, true));
        }

        void screenResultWriter_ResultAvailable(object sender, ScreenResultWriter.ResultTypeContext result)
        {
            AddPendingResult(new ResultItem(result));
        }

        /// <summary>
        /// Turns a DUT information item into a row of four column values: name, data, and the DUT's
        /// current result set ID and loop count.
        /// </summary>
        void screenResultWriter_DutInformationAvailable(object sender, ScreenResultWriter.DutContext dutContext, string name, string data)
        {
            Dictionary<ResultSettings.ColumnType, string> values = new Dictionary<ResultSettings.ColumnType, string>();
            values.Add(ResultSettings.ColumnType.ResultName, name);
            values.Add(ResultSettings.ColumnType.Value, data);
            values.Add(ResultSettings.ColumnType.ResultSetID, dutContext.GetText(ResultFields.CurrentResultSetID, 0));
            values.Add(ResultSettings.ColumnType.LoopCount, dutContext.GetText(ResultFields.CurrentLoopCount, 0));

            AddPendingResult(new ResultItem(values, dutContext));
        }

        /// <summary>
        /// Queues one item and makes sure the display timer gets started. The flag records whether
        /// this thread still owns the mutex, so the finally block releases it only when an
        /// exception left it held.
        /// </summary>
        private void AddPendingResult(ResultItem item)
        {
            bool displayTimerHeld = false;

            try
            {
                resultMutex.WaitOne();
                displayTimerHeld = true;

                pendingResults.Add(item);

                bool startTimer = !timerEnabled;

                // The mutex is released before the Invoke below. Invoke blocks until the UI thread
                // runs StartTimer, and if the UI thread were waiting for the mutex in the tick
                // handler at that moment, holding it would deadlock both threads.
                resultMutex.ReleaseMutex();
                displayTimerHeld = false;

                if (startTimer)
                {
                    // On the UI thread, or when no handle exists yet, the timer is enabled
                    // directly. The Handle read in Configure keeps writer threads on the Invoke
                    // path.
                    if (this.InvokeRequired)
                    {
                        Invoke(new StartTimerDelegate(StartTimer));
                    }
                    else
                    {
                        StartTimer();
                    }
                }
            }
            finally
            {
                if (displayTimerHeld)
                {
                    resultMutex.ReleaseMutex();
                }
            }
        }

        private void StartTimer()
        {
            resultDisplayTimer.Enabled = true;
        }

        /// <summary>
        /// Drains the whole queue in one batch on the UI thread, holding resultMutex throughout, so
        /// writer threads calling AddPendingResult wait until the batch is done.
        /// </summary>
        private void resultDisplayTimer_Tick(object sender, EventArgs e)
        {
            bool dutPanelHeld = false;

            try
            {
                resultMutex.WaitOne();

                if (pendingResults.Count > 0)
                {
                    // Collects each distinct DUT index that has a panel. For queued items for DUTs
                    // 0, 0, 1 and 3 with two panels, this gives {0, 1}, so each panel gets one
                    // BeginUpdate.
                    List<int> controlsToUpdate = new List<int>();

                    foreach (ResultItem item in pendingResults)
                    {
                        int dutId = item.DutContext.DutIndex;

                        if (!controlsToUpdate.Contains(dutId) && dutId < dutPanels.Count)
                        {
                            controlsToUpdate.Add(dutId);
                        }
                    }

                    foreach (int index in controlsToUpdate)
                    {
                        dutPanels[index].BeginUpdate();
                    }

                    // Set only after the BeginUpdate calls, so the finally block ends updates only
                    // when a batch was actually begun.
                    dutPanelHeld = true;

                    foreach (ResultItem item in pendingResults)
                    {
                        DisplayResultItem(item);
                    }

                    // Clearing happens while the mutex is still held, so an item added by a writer
                    // thread is either in this batch or in the next one, never lost.
                    pendingResults.Clear();
                }

                // The timer is one-shot. With its 750 ms interval, results queued within about 750
                // ms of the first one are shown together, and the next AddPendingResult starts it
                // again.
                resultDisplayTimer.Enabled = false;
            }
            finally
            {
                // Ends the update on every panel and optionally scrolls to the newest result. This
                // runs in finally, so it happens even when displaying an item threw.
                if (dutPanelHeld)
                {
                    foreach (ProductionDUTControl panel in dutPanels)
                    {
                        panel.EndUpdate();

                        if (userPreferences.ProductionModeSettings.AutoScrollResults)
                        {
                            panel.ScrollToEnd();
                        }
                    }
                }

                resultMutex.ReleaseMutex();
            }
        }

        /// <summary>
        /// The same bounds check as in the tick handler: items for DUT indices without a panel are
        /// dropped.
        /// </summary>
        private void DisplayResultItem(ResultItem resultItem)
        {
            int dutId = resultItem.DutContext.DutIndex;

            if (dutId < dutPanels.Count)
            {
                resultItem.AddToDisplay(dutPanels[dutId]);
            }
        }





        /// <summary>
        /// Raised with the validated loop count and the delay between executions in seconds.
        /// </summary>
        public event StartEventDelegate Start;

        /// <summary>
        /// With Loop unchecked, the text boxes are ignored and the event gets count 1 and delay 0.
        /// With Loop checked, "abc" or "0" as the count, or "-1" as the delay, shows a message and
        /// raises nothing. A delay such as "0.5" is accepted and parsed with the current culture.
        /// </summary>
        public void OnStart()
        {
            int loopCount = 1;
            double delay = 0;

            if (enableLoopCheckBox.Checked)
            {
                if (!int.TryParse(loopCountTextBox.Text, out loopCount) || loopCount < 1)
                {
                    MessageBox.Show("Illegal Loop Count");
                    return;
                }

                if (!double.TryParse(delayTextBox.Text, out delay) || delay < 0)
                {
                    MessageBox.Show("Illegal Delay");
                    return;
                }
            }

            // If nobody subscribes, pressing Start has no effect.
            if (Start != null)
            {
                Start(this, loopCount, delay);
            }
        }

        public event EventHandler Abort;
        
        private void OnAbort()
        {
            if (Abort != null)
            {
                Abort(this, EventArgs.Empty);
            }
        }
        
        /// <summary>
        /// Derives every control's enabled state from executing, testPlanLoaded and the Loop
        /// checkbox. For example, with a plan loaded and idle, Start and Reset are enabled and
        /// Abort is not. During execution the whole configuration box, including the loop fields,
        /// is disabled and only Abort is enabled.
        /// </summary>
        private void EnableControls()
        {
            bool enableLoop = enableLoopCheckBox.Checked;
            loopCountTextBox.Enabled = enableLoop;
            delayTextBox.Enabled = enableLoop;

            configurationGroupBox.Enabled = !executing;
            resetButton.Enabled = !executing;
            startButton.Enabled = testPlanLoaded && !executing;
            abortButton.Enabled = executing;

            // Runs after the Enabled flags are set, because a disabled button is painted in the
            // system control colour instead of its own colour.
            UpdateProdViewButtonText();
            UpdateProdViewButtonColors();
        }

        /// <summary>
        /// Each button takes half the panel width; with an odd width, such as 279, both get 139 and
        /// a 1 px gap is left. Size is read because under Mono a splitter panel's Width and Height
        /// read 0 while the view is hidden.
        /// </summary>
        private void splitContainerExecutionControl_Panel1_SizeChanged(object sender, EventArgs e)
        {
            int width = splitContainerExecutionControl.Panel1.Size.Width;
            startButton.Size = new Size(width / 2, startButton.Height);
            abortButton.Size = new Size(width / 2, abortButton.Height);
        }

        /// <summary>
        /// Lays the DUT panels out again so they keep filling the lower area after a resize.
        /// </summary>
        private void splitContainerMain_Panel2_SizeChanged(object sender, EventArgs e)
        {
            UpdateDutPanelPositions();
        }

        private void startButton_Click(object sender, EventArgs e)
        {
            OnStart();
        }

        private void abortButton_Click(object sender, EventArgs e)
        {
            OnAbort();
        }

        /// <summary>
        /// The control clears no counts itself. The labels change only when the owner calls
        /// UpdateTestedCounts or UpdateTestedDutCounts.
        /// </summary>
        public event EventHandler ResetCumulativeCounts;

        private void resetButton_Click(object sender, EventArgs e)
        {
            if (ResetCumulativeCounts != null)
            {
                ResetCumulativeCounts(this, EventArgs.Empty);
            }
        }

        private void enableLoopCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            EnableControls();
        }
        
        #endregion

        /// <summary>
        /// Ticks every second while a loop executes. It is started by StartExecution and
        /// LoopExecutionStarted and stopped by LoopExecutionComplete.
        /// </summary>
        private void blinkTimer_Tick(object sender, EventArgs e)
        {
            foreach (ProductionDUTControl control in dutPanels)
            {
                control.BlinkTimer();
            }
        }

        public event ProductionDUTControl.ButtonPressedHandler StartButtonPressed;

        public event ProductionDUTControl.ButtonPressedHandler AbortButtonPressed;

        /// <summary>
        /// Forwards a panel's Start press with its DUT index. With no subscriber it returns false;
        /// otherwise it returns the subscriber's result, which for several subscribers is the last
        /// one's.
        /// </summary>
        private bool productionDUTControl_StartButtonPressed(int dutIndex)
        {
            return StartButtonPressed != null && StartButtonPressed(dutIndex);
        }

        private bool productionDUTControl_AbortButtonPressed(int dutIndex)
        {
            return AbortButtonPressed != null && AbortButtonPressed(dutIndex);
        }

        #region Execution Control

        /// <summary>
        /// Touches controls with no Invoke, so it has to be called on the UI thread. The enabled
        /// list is stored for the loop callbacks before the panels are resized to dutCount.
        /// </summary>
        public void StartExecution(int dutCount, List<int> enabledDuts)
        {
            executingDuts = enabledDuts;

            executing = true;
            EnableControls();

            totalExecutionTimeLabel.Text = "";

            UpdateDutPanels(dutCount, enabledDuts);

            foreach (ProductionDUTControl control in dutPanels)
            {
                control.StartExecution();
            }

            // Only enabled DUTs show the initialisation status. The other panels keep whatever
            // their StartExecution call left.
            foreach (ProductionDUTControl control in dutPanels)
            {
                if (enabledDuts.Contains(control.DutIndex))
                {
                    control.SetStatus(ProductionDUTControl.DutTestStatus.InitialisingMaestro, ExecutionControl.DutExecutionStatus.None);
                }
            }

            blinkTimer.Start();
            blinkTimer.Enabled = true;
        }





        public delegate void StartEventDelegate(object sender, int loopCount, double delay);


        /// <summary>
        /// The iteration is zero-based: iteration 0 with a total of 5 shows "1 of 5". Panels in
        /// testedDuts are told they are tested, and panels outside executingDuts are told they are
        /// not. A panel in executingDuts but not in testedDuts is left unchanged.
        /// </summary>
        internal void LoopExecutionStarted(int iteration, int totalCount, List<int> testedDuts)
        {
            if (this.InvokeRequired)
            {
                Invoke(new LoopExecutionStartedHandler(LoopExecutionStarted), iteration, totalCount, testedDuts);
                return;
            }

            iterationLabel.Text = string.Format("{0} of {1}", iteration + 1, totalCount);

            foreach (ProductionDUTControl control in dutPanels)
            {
                if (testedDuts.Contains(control.DutIndex))
                {
                    control.LoopExecutionStarted(true);
                }
                else if (!executingDuts.Contains(control.DutIndex))
                {
                    // already failed
                    control.LoopExecutionStarted(false);
                }
            }

            blinkTimer.Start();
            blinkTimer.Enabled = true;
        }

        /// <summary>
        /// Stops blinking and applies each executing DUT's final status to its panel and to the
        /// history. Statuses for DUTs outside executingDuts, or without a panel, are skipped.
        /// </summary>
        internal void LoopExecutionComplete(Dictionary<int, TestPlanGUI.DutStatusInfo> dutStatusInfo,
                                            bool aborted,
                                            MaestroExecutor.TimerData executionTime,
                                            bool isInitialExecutionTime)
        {
            if (this.InvokeRequired)
            {
                Invoke(new LoopExecutionCompleteHandler(LoopExecutionComplete), dutStatusInfo, aborted, executionTime, isInitialExecutionTime);
                return;
            }

            blinkTimer.Stop();
            blinkTimer.Enabled = false;

            uint maxCachedDutCount = userPreferences.ProductionModeSettings.MaxRecentDutCount;
            bool updatedTimer = false;

            foreach (KeyValuePair<int, TestPlanGUI.DutStatusInfo> pair in dutStatusInfo)
            {
                int index = pair.Key;

                if (executingDuts.Contains(index) && index < dutPanels.Count)
                {
                    ProductionDUTControl control = dutPanels[index];

                    ExecutionControl.DutExecutionStatus status = pair.Value.Status;

                    // NoLimitCheck is shown as no status. The execution time label is updated only
                    // if at least one DUT reported NoLimitCheck, Passed or Failed; any other
                    // status updates the panel and history but not the time.
                    switch (status)
                    {
                        case ExecutionControl.DutExecutionStatus.NoLimitCheck:
                            status = ExecutionControl.DutExecutionStatus.None;
                            updatedTimer = true;
                            break;

                        case ExecutionControl.DutExecutionStatus.Passed:
                        case ExecutionControl.DutExecutionStatus.Failed:
                            updatedTimer = true;
                            break;
                    }

                    control.SetStatus(ProductionDUTControl.DutTestStatus.ExecutionStatus, status);
                    control.LoopExecutionComplete();

                    // The history control receives the preference's maximum as the number of
                    // recent DUTs to keep.
                    productionDUTHistoryControl1.AddDut(index, status, pair.Value.DutDetails, pair.Value.DateTime, maxCachedDutCount);
                }
            }

            if (updatedTimer)
            {
                string time = FormatTime(executionTime, isInitialExecutionTime);
                totalExecutionTimeLabel.Text = time;
            }
        }

        /// <summary>
        /// Calls every panel directly with no Invoke, so it must run on the UI thread.
        /// </summary>
        internal void AbortingExecution()
        {
            foreach (ProductionDUTControl control in dutPanels)
            {
                control.AbortingExecution();
            }
        }

        /// <summary>
        /// Starts the display timer if results are still queued and the timer is off, so the last
        /// results of the run still appear. It then unlocks the controls, hides the progress
        /// display and ends every panel's execution.
        /// </summary>
        public void EndExecution()
        {
            if (!resultDisplayTimer.Enabled && pendingResults.Count > 0)
            {
                StartTimer();
            }

            executing = false;
            EnableControls();

            UpdateProdViewButtonText();

            progressBar.Visible = false;
            progressLabel.Visible = false;

            foreach (ProductionDUTControl control in dutPanels)
            {
                control.EndExecution();
            }
        }

        #endregion

        #region Cumulative Information

        public void UpdateTestedCounts(int totalTested, int totalPassed, int totalFailed, double yield)
        {
            UpdateCumulativeDisplay(totalTested, totalPassed, totalFailed, yield);
        }

        /// <summary>
        /// Copies each DUT's tested and passed counts to its panel. A panel with no entry in
        /// testedPerDut shows zero: three panels and two entries give the third panel (0, 0).
        /// </summary>
        internal void UpdateTestedDutCounts()
        {
            if (this.InvokeRequired)
            {
                Invoke(new UpdateTestedDutCountsHandler(UpdateTestedDutCounts));
                return;
            }

            for (int index = 0; index < dutPanels.Count; index++)
            {
                if (index < testedPerDut.Count)
                {
                    dutPanels[index].UpdateDutCounts(testedPerDut[index], passedPerDut[index]);
                }
                else
                {
                    dutPanels[index].UpdateDutCounts(0, 0);
                }
            }
        }

        #endregion

        /// <summary>
        /// Formats the last run time and appends "*" when isInitialExecutionTime is set.
        /// </summary>
        private string FormatTime(MaestroExecutor.TimerData timer, bool isInitialExecutionTime)
        {
            string result = TypeConversion.FormatTimeSpan(timer.LastTime);

            if (isInitialExecutionTime)
            {
                result += "*";
            }

            return result;
        }

        #endregion

        /// <summary>
        /// Grows or shrinks the panel list to exactly dutCount. New panels need userPreferences, so
        /// Configure must have run first.
        /// </summary>
        private void UpdateDutPanels(int dutCount, List<int> enabledDuts)
        {
            for (int index = 0; index < dutCount; index++)
            {
                ProductionDUTControl control;

                if (index >= dutPanels.Count)
                {
                    control = new ProductionDUTControl();
                    control.Configure(index, userPreferences);
                    control.StartButtonPressed += new ProductionDUTControl.ButtonPressedHandler(productionDUTControl_StartButtonPressed);
                    control.AbortButtonPressed += new ProductionDUTControl.ButtonPressedHandler(productionDUTControl_AbortButtonPressed);

                    splitContainerMain.Panel2.Controls.Add(control);

                    dutPanels.Add(control);
                }
                else
                {
                    control = dutPanels[index];
                }
            }

            // Removes from the end. Four panels with dutCount 2 remove the panel at index 2 twice,
            // because the list shifts down after each removal. A dutCount of 0 removes every
            // panel, including the designer one.
            while (dutCount < dutPanels.Count)
            {
                ProductionDUTControl control = dutPanels[dutCount];
                splitContainerMain.Panel2.Controls.Remove(control);
                dutPanels.Remove(control);
            }

            UpdateDutPanelPositions();

            UpdateTestedDutCounts();
        }

        /// <summary>
        /// Panels share the width equally. Integer division leaves the remainder blank on the
        /// right: for example, 963 px across 2 panels gives 481 px each and 1 px left over. Size is
        /// read because under Mono a splitter panel's Width and Height read 0 while the view is hidden.
        /// </summary>
        private void UpdateDutPanelPositions()
        {
            // The guard avoids dividing by zero when no panels are left.
            if (dutPanels.Count > 0)
            {
                int width = splitContainerMain.Panel2.Size.Width / dutPanels.Count;
                int height = splitContainerMain.Panel2.Size.Height;
                int x = 0;

                foreach (ProductionDUTControl control in dutPanels)
                {
                    control.Size = new Size(width, height);
                    control.Location = new Point(x, 0);

                    x += width;
                }
            }

            // Repaints at once instead of waiting for the next paint message.
            this.Refresh();
        }

        #region Cumulative Display

        /// <summary>
        /// When tested is 0, all four labels are blanked, so no yield is shown before any DUT is
        /// tested. The yield uses G4: 97.53086 shows as "97.53%" and 100 as "100%".
        /// </summary>
        private void UpdateCumulativeDisplay(int tested, int passed, int failed, double yield)
        {
            if (this.InvokeRequired)
            {
                Invoke(new UpdateCumulativeDisplayHandler(UpdateCumulativeDisplay), tested, passed, failed, yield);
                return;
            }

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
        /// A negative percent hides the bar and sets it to 0 while the label text is still shown.
        /// Values above 100 fall outside the bar's default 0–100 range and are rejected by
        /// ProgressBar.Value. It makes no Invoke, so it must run on the UI thread.
        /// </summary>
        internal void UpdateProgress(string text, int percentComplete)
        {
            progressBar.Visible = percentComplete >= 0;
            progressBar.Value = percentComplete < 0 ? 0 : percentComplete;
            progressLabel.Text = text;
            progressLabel.Visible = true;
            progressBar.Refresh();
        }

        #endregion

        #region Layout configuration

        /// <summary>
        /// Splitter distance between the configuration and buttons area and the status area.
        /// </summary>
        public int ProductionSplitterConfiguration
        {
            get
            {
                return splitContainerExecutionControl.SplitterDistance;
            }

            set
            {
                splitContainerExecutionControl.SplitterDistance = value;
            }
        }

        /// <summary>
        /// Splitter distance between the execution side and the test plan and recent DUT side.
        /// </summary>
        public int ProductionSplitterStatus
        {
            get
            {
                return splitContainerTop.SplitterDistance;
            }

            set
            {
                splitContainerTop.SplitterDistance = value;
            }
        }

        #endregion

        /// <summary>
        /// One queued display action. It holds either a writer context, with isFinished marking a
        /// finish event, or a row of information values with their DUT context. DutContext is what
        /// the tick handler uses to choose a panel.
        /// </summary>
        private class ResultItem
        {
            #region Private Variables

            private ScreenResultWriter.ContextBase context;

            private Dictionary<ResultSettings.ColumnType, string> values;

            private bool isFinished;

            private ScreenResultWriter.DutContext dutContext;

            #endregion

            #region Constructors

            public ResultItem(ScreenResultWriter.ContextBase context)
            {
                this.context = context;
                dutContext = context.Dut;
            }

            public ResultItem(ScreenResultWriter.ContextBase context, bool isFinished)
            {
                this.context = context;
                dutContext = context.Dut;
                this.isFinished = isFinished;
            }

            public ResultItem(Dictionary<ResultSettings.ColumnType, string> values, ScreenResultWriter.DutContext dutContext)
            {
                this.values = values;
                this.dutContext = dutContext;
            }

            #endregion

            #region Accessors

            public ScreenResultWriter.DutContext DutContext
            {
                get
                {
                    return dutContext;
                }
            }

            #endregion

            #region Public Methods

            /// <summary>
            /// A finished group or finished point goes to its own finish method. Any other context,
            /// such as a started group or point, or a result, goes to AddResult, and a values row
            /// goes to AddInformation.
            /// </summary>
            public void AddToDisplay(ProductionDUTControl control)
            {
                if (context != null)
                {
                    if (isFinished && context is ScreenResultWriter.TestGroupContext)
                    {
                        control.TestGroupFinished(context as ScreenResultWriter.TestGroupContext);
                    }
                    else if (isFinished && context is ScreenResultWriter.TestPointContext)
                    {
                        control.TestPointFinished(context as ScreenResultWriter.TestPointContext);
                    }
                    else
                    {
                        control.AddResult(context);
                    }
                }
                else if (values != null)
                {
                    control.AddInformation(values, dutContext);
                }
            }

            #endregion
        }

        #region Delegates

        /// <summary>
        /// These delegate types let handlers pass themselves and their arguments to Control.Invoke.
        /// </summary>
        private delegate void NewDutContextDelegate(object sender, ScreenResultWriter.DutContext dut);

        private delegate void CloseDutContextDelegate(object sender, ScreenResultWriter.DutContext dut);

        private delegate void LoopExecutionStartedHandler(int iteration, int totalCount, List<int> testedDuts);

        private delegate void LoopExecutionCompleteHandler(Dictionary<int, TestPlanGUI.DutStatusInfo> dutStatusInfo,
                                                           bool aborted,
                                                           MaestroExecutor.TimerData executionTime,
                                                           bool isInitialExecutionTime);

        private delegate void UpdateCumulativeDisplayHandler(int tested, int passed, int failed, double yield);

        private delegate void TestPointFinishedDelegate(object sender, ScreenResultWriter.TestPointContext testPoint);

        private delegate void TestGroupFinishedDelegate(object sender, ScreenResultWriter.TestGroupContext testGroup);

        private delegate void StartTimerDelegate();

        /// <summary>
        /// The two flags tell the owner whether the Start and Abort actions are currently in their
        /// ping pong form.
        /// </summary>
        public delegate void UpdateExecuteMenuTextHandler(bool startPingPong, bool abortPingPong);

        private delegate void UpdateTestedDutCountsHandler();
       #endregion

        #region Button highlight

        /// <summary>
        /// Highlights only the button the mouse is over. Leaving the button restores its normal
        /// colour.
        /// </summary>
        private void startStopButton_MouseEnter(object sender, EventArgs e)
        {
            UpdateProdViewButtonColors(sender, true);
        }

        private void startStopButton_MouseLeave(object sender, EventArgs e)
        {
            UpdateProdViewButtonColors(sender, false);
        }

        private void UpdateProdViewButtonColors()
        {
            UpdateProdViewButtonColors(null, false);
        }

        /// <summary>
        /// A null sender recolours both buttons. Both colour fields are overwritten on every call,
        /// and a disabled button gets the system control colour instead.
        /// </summary>
        private void UpdateProdViewButtonColors(object sender, bool highLight)
        {
            if (highLight)
            {
                startColor = Color.Lime;
                abortColor = Color.Red;
            }
            else
            {
                startColor = Color.LimeGreen;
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

        public event UpdateExecuteMenuTextHandler UpdateExecuteMenuText;

        /// <summary>
        /// Start reads as ping pong when the preference enables it or the mode is already active.
        /// Abort reads as ping pong only while the mode is active. The same two flags are sent
        /// through UpdateExecuteMenuText.
        /// </summary>
        private void UpdateProdViewButtonText()
        {
            // if it is not set, just return.
            if (userPreferences != null)
            {
                bool startIsPingPong = false;
                bool abortIsPingPong = false;

                if (userPreferences.ProductionModeSettings.EnablePingPongMode || inPingPongMode)
                {
                    startButton.Text = "Start Ping Pong Mode";
                    startIsPingPong = true;
                }
                else
                {
                    startButton.Text = "Start";
                }

                if (inPingPongMode)
                {
                    abortButton.Text = "Exit Ping Pong Mode";
                    abortIsPingPong = true;
                }
                else
                {
                    abortButton.Text = "Abort";
                }

                if (UpdateExecuteMenuText != null)
                {
                    UpdateExecuteMenuText(startIsPingPong, abortIsPingPong);
                }
            }
        }
        #endregion

        #region Ping Pong mode

        /// <summary>
        /// Sets the mode and updates the button text, then passes the mode and the primary DUT list
        /// to every panel. Button colours are not recomputed here.
        /// </summary>
        internal void ConfigurePingPongMode(bool enabled, List<int> primaryDutList)
        {
            inPingPongMode = enabled;

            UpdateProdViewButtonText();

            foreach (ProductionDUTControl panel in dutPanels)
            {
                panel.ConfigurePingPongMode(enabled, primaryDutList);
            }
        }

        #endregion

        /// <summary>
        /// Sets the status only on panels whose DUT index is in the list. Other panels keep theirs,
        /// and no Invoke is made.
        /// </summary>
        internal void testPlanExecutor_SetDutStatus(List<int> duts, ProductionDUTControl.DutTestStatus testStatus, ExecutionControl.DutExecutionStatus status)
        {
            foreach (ProductionDUTControl control in dutPanels)
            {
                if (duts.Contains(control.DutIndex))
                {
                    control.SetStatus(testStatus, status);
                }
            }
        }

        /// <summary>
        /// Notifies only the panels whose DUT index is in the list.
        /// </summary>
        internal void OnDutInitialisationAborted(List<int> duts)
        {
            foreach (ProductionDUTControl panel in dutPanels)
            {
                if (duts.Contains(panel.DutIndex))
                {
                    panel.OnDutInitialisationAborted();
                }
            }
        }
    }


}
