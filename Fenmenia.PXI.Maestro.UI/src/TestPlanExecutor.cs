/*
 * Runs a test plan against configured hardware on a background thread and reports progress,
 * per-DUT status and completion back to a Windows Forms UI. StartExecution snapshots settings and
 * starts StartExecutionThread, which reuses or rebuilds the digitizer, signal generator, PSU,
 * switch and DCC objects, splits the enabled DUTs into DutGroup objects, loads the plan and then
 * runs it per group and loop iteration. In ping-pong mode groups start their comms on their own
 * threads and are queued until the run loop takes them. AbortExecution runs on a separate thread
 * and only changes the shared state held under executionMutex, which every stage polls. UI work is
 * marshalled to the main form with Invoke.
 */
using Fenmenia.PXI.Maestro.UI.Common;
using Fenmenia.PXI.Maestro.ResultWriter;
using MaestroDllInterface;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Threading;
using Microsoft.Win32;
using System.Diagnostics;


namespace Fenmenia.PXI.Maestro.UI
{
    /// <summary>
    /// Owns the execution engine and hardware objects across runs, so a later run reuses whatever
    /// still matches the new configuration and only rebuilds what changed.
    /// </summary>
    public class TestPlanExecutor
    {
        #region DELEGATES

        /// <summary>
        /// Raised with -1 as the percentage when no percentage applies, e.g. while initialising,
        /// waiting or after completion.
        /// </summary>
        public delegate void UpdateProgressDelegate(string text, int percentComplete);
        public delegate void AbortingExecutionDelegate();
        /// <summary>
        /// Raised on the UI thread once per run; aborted is true only when the whole run was
        /// aborted, not when just one DUT group was.
        /// </summary>
        public delegate void ExecutionCompleteHandler(object sender, bool aborted);
        /// <summary>
        /// Used to re-enter CompleteExecutionThread(bool) on the UI thread through Invoke.
        /// </summary>
        private delegate void CompleteExecutionThreadDelegate(bool aborted);
        /// <summary>
        /// Raised on the execution thread before each loop iteration, with the zero-based
        /// iteration, the loop count and the DUT indexes of the group being tested.
        /// </summary>
        public delegate void LoopExecutionStartedHandler(
            object sender, 
            int iteration, 
            int totalCount,
            List<int> testedDuts);
        /// <summary>
        /// Raised on the execution thread after each iteration with the executor's timers;
        /// isInitialExecutionTime flags runs whose times include hardware assignment or plan
        /// loading.
        /// </summary>
        public delegate void LoopExecutionCompleteHandler(
            object sender,
            bool aborted,
            MaestroExecutor.TimerData executionTime,
            MaestroExecutor.TimerData dutControlTime,
            MaestroExecutor.TimerData resultWritingTime,
            bool isInitialExecutionTime);
        /// <summary>
        /// Raised with enabled true after configuration and with false when a ping-pong run ends;
        /// primaryDutList holds the first DUT index of each group.
        /// </summary>
        public delegate void PingPongModeConfiguredHandler(
            object sender,
            bool enabled,
            List<int> primaryDutList);
        /// <summary>
        /// Raised when a group leaves the initialising list or ready queue without being tested,
        /// either through failure or a user abort.
        /// </summary>
        public delegate void DutInitialisationAbortedHandler(
            object sender,
            List<int> duts);
        public delegate void SetDutStatusHandler(
            List<int> duts,
            ProductionDUTControl.DutTestStatus testStatus,
            ExecutionControl.DutExecutionStatus status);
        /// <summary>
        /// Carries the DUT index whose ready signal completed its group.
        /// </summary>
        public delegate void AutoStartHandler(int dutIndex);

        private delegate void ReportSelfCalErrorDelegate(int errorcode);
        private delegate void DisplayExecutionExceptionDelegate(Exception ex, DutGroup group);
        private delegate void UpdateErrorLogDelegate(object o, bool suppressAutoDisplay);
        /// <summary>
        /// Invoked on the UI thread; the done event lets the calling callback thread wait until the
        /// operator has answered.
        /// </summary>
        private delegate void PsuStateCallbackHandler(int dutIndex, AFBOOL psuOn, AutoResetEvent doneEvent);
        
        #endregion



        #region DutGroup

        /// <summary>
        /// Holds one set of DUTs that is tested together by a single DUT manager. The lists
        /// dutDefinitions, enabledDuts, enabledDutIds and dutsReadyToTest are parallel: position i
        /// in each describes the same DUT, so a local index is not the DCC index.
        /// </summary>
        private class DutGroup
        {
            #region Types

            /// <summary>
            /// Called from the comms thread when InitComms was given a callback; exception is null
            /// on success.
            /// </summary>
            public delegate void DutGroupCommsInitialisedDelegate(DutGroup group, Exception exception);

            private delegate bool ContinueOnErrorDelegate(string msg, TestPlanGUI form, bool forceAbortOnError);
            private delegate void DisplayOnEndErrorDelegate(int dutIndex, Exception ex, TestPlanGUI form);

            #endregion


            #region Private Data

            /// <summary>
            /// DUT manager DLL path passed on to CreateDutManager.
            /// </summary>
            string dllName;
            bool autoPsuControl;
            int powerOnDelay;
            int commsRetryCount;
            int commsRetryDelay;
            /// <summary>
            /// Filled only through AddDutDefinition, which appends to all four parallel lists
            /// together.
            /// </summary>
            List<DutDefinition> dutDefinitions = new List<DutDefinition>();
            List<int> enabledDuts = new List<int>();
            /// <summary>
            /// Fixture-facing DUT ids, parallel to enabledDuts and passed with them to the fixture
            /// start and end calls.
            /// </summary>
            List<int> enabledDutIds = new List<int>();
            afPt_DccCtrlExtAddrSource_t dccExtAddressSource;
            FixtureControl fixtureControl;
            MaestroDutManager dutManager;
            /// <summary>
            /// Per-DUT ready flags set by the fixture's ready signal; cleared at every fixture
            /// start and end so each run needs fresh signals.
            /// </summary>
            List<bool> dutsReadyToTest = new List<bool>();
            /// <summary>
            /// True from InitComms until CloseComms or a failed comms start; while true, fixture
            /// ready signals are ignored.
            /// </summary>
            bool executing;
            DutGroupCommsInitialisedDelegate onDutGroupCommsInitialised;
            /// <summary>
            /// Background thread used only for the asynchronous comms start.
            /// </summary>
            Thread runThread;

            #endregion



            #region Constructor

            /// <summary>
            /// Stores the settings only; the DUT manager is built later in CreateDutManager once
            /// DUTs have been added.
            /// </summary>
            public DutGroup(
                string dllName,
                bool autoPsuControl,
                int powerOnDelay,
                int commsRetryCount,
                int commsRetryDelay,
                afPt_DccCtrlExtAddrSource_t dccExtAddressSource)
            {
                this.dllName = dllName;
                this.autoPsuControl = autoPsuControl;
                this.powerOnDelay = powerOnDelay;
                this.commsRetryCount = commsRetryCount;
                this.commsRetryDelay = commsRetryDelay;
                this.dccExtAddressSource = dccExtAddressSource;
            }

            #endregion



            #region Public Methods

            /// <summary>
            /// dccIndex is the DUT's configured index, used across the UI and result writer; the
            /// local position is the order of adding.
            /// </summary>
            public void AddDutDefinition(int dccIndex, DutDefinition dutDefinition)
            {
                dutDefinitions.Add(dutDefinition);
                enabledDuts.Add(dccIndex);
                enabledDutIds.Add(dutDefinition.DutId);
                dutsReadyToTest.Add(false);
            }

            public int DutCount
            {
                get { return dutDefinitions.Count; }
            }

            public List<int> EnabledDuts
            {
                get { return enabledDuts; }
            }

            /// <summary>
            /// Decides whether an existing group can be kept instead of this newly built one; a
            /// group without a DUT manager never matches, so CreateDutManager must have run first.
            /// </summary>
            public bool IsTheSame(DutGroup other)
            {
                if (other == null)
                {
                    return false;
                }

                if (dutManager == null)
                {
                    return false;
                }

                return 
                    dutManager.IsTheSame(other.DutManager) &&
                    autoPsuControl      == other.autoPsuControl &&
                    powerOnDelay        == other.powerOnDelay &&
                    commsRetryDelay     == other.commsRetryDelay &&
                    commsRetryCount     == other.commsRetryCount &&
                    dccExtAddressSource == other.dccExtAddressSource;
            }

            /// <summary>
            /// Must run after all AddDutDefinition calls, because the manager receives a copy of
            /// the definitions as an array at this point.
            /// </summary>
            public void CreateDutManager(
                MaestroPSUControl psuControl, 
                MaestroDCC dcc,
                MaestroSwitchControl switchControl)
            {
                dutManager = new MaestroDutManager(dllName, dutDefinitions.ToArray(), psuControl, dcc, switchControl);
            }

            /// <summary>
            /// The fixture control given here is used later by FixtureStart and FixtureEnd and may
            /// be null outside ping-pong mode with auto start.
            /// </summary>
            public void Initialise(FixtureControl fixtureControl)
            {
                this.fixtureControl = fixtureControl;
                dutManager.Initialise(
                    autoPsuControl, 
                    powerOnDelay, 
                    commsRetryCount, 
                    commsRetryDelay,
                    dccExtAddressSource);
            }

            /// <summary>
            /// With a null callback the fixture start and comms start run on the caller's thread
            /// and exceptions propagate to it; otherwise they run on a background thread and any
            /// exception is handed to the callback instead.
            /// </summary>
            public void InitComms(DutGroupCommsInitialisedDelegate onDutGroupCommsInitialised)
            {
                this.executing = true;

                if (onDutGroupCommsInitialised == null)
                {
                    FixtureStart();
                    dutManager.InitComms();
                }
                else
                {
                    this.onDutGroupCommsInitialised = onDutGroupCommsInitialised;
                    runThread = new Thread(InitCommsThread);
                    runThread.IsBackground = true;
                    // Copies the caller's culture so formatting on the comms thread matches the UI
                    // thread.
                    runThread.CurrentCulture = System.Threading.Thread.CurrentThread.CurrentCulture;
                    runThread.Start();
                }
            }
            /// <summary>
            /// Clears executing on failure so the group can accept fixture ready signals again; the
            /// callback is raised in every case from the finally block.
            /// </summary>
            private void InitCommsThread()
            {
                Exception exception = null;

                try
                {
                    FixtureStart();
                    dutManager.InitComms();
                }
                catch (Exception ex)
                {
                    exception = ex;
                    executing = false;
                }
                finally
                {

                    if (onDutGroupCommsInitialised != null)
                    {
                        onDutGroupCommsInitialised(this, exception);
                    }

                }
            }

            /// <summary>
            /// Closes comms before ending the fixture run and only then clears executing, so ready
            /// signals received during shutdown are still ignored.
            /// </summary>
            public void CloseComms()
            {
                dutManager.CloseComms();
                FixtureEnd();

                executing = false;
            }

            /// <summary>
            /// Returns false only when test control errors occurred and the user chose not to
            /// continue, or the force-abort option is set; a null test control always returns true.
            /// </summary>
            public bool TestControlOnStart(TestControl testControl, TestPlanGUI form, bool forceAbortOnError)
            {
                if (testControl != null)
                {

                    string errors = "";
                    for (int index = 0; index < dutDefinitions.Count; index++)
                    {
                        try
                        {
                            // OnStartDut receives the local position in this group together with
                            // the whole definition list.
                            testControl.OnStartDut(index, dutDefinitions);
                        }
                        catch (Exception ex)
                        {
                            // Errors are gathered for all DUTs and shown in one dialog, each line
                            // prefixed with the DCC index, e.g. "DUT #3: message".
                            if (errors.Length > 0)
                            {
                                errors += "\r\n";
                            }
                            errors += string.Format(
                                "DUT #{0}: {1}",
                                enabledDuts[index],
                                ex.Message);
                        }
                    }
                    if (errors.Length > 0)
                    {
                        if (!ContinueOnError(errors, form, forceAbortOnError))
                        {
                            return false;
                        }
                    }
                }

                return true;
            }

            /// <summary>
            /// Re-invokes itself on the form's thread when called from the execution thread and
            /// returns the user's choice through Invoke's boxed result.
            /// </summary>
            private bool ContinueOnError(string msg, TestPlanGUI form, bool forceAbortOnError)
            {
                if (form.InvokeRequired)
                {
                    return (bool)form.Invoke(new ContinueOnErrorDelegate(ContinueOnError), new object[] { msg, form, forceAbortOnError });
                }
                else
                {
                    // With force-abort the user is only told about the errors and testing stops;
                    // otherwise a Yes/No dialog decides.
                    if (forceAbortOnError)
                    {
                        MessageBox.Show(form, msg, "Test Control", MessageBoxButtons.OK);
                        return false;
                    }
                    else
                    {
                        string fullMsg = string.Format("{0}\r\n\r\nContinue testing?",msg);
                        if (MessageBox.Show(form, fullMsg, "Test Control", MessageBoxButtons.YesNo) == DialogResult.No)
                        {
                            return false;
                        }
                    }
                }
                return true;
            }

            /// <summary>
            /// Hands the per-DUT limit results and status codes to the test control's OnEndDut and
            /// writes any changes back into the matching result writer contexts.
            /// </summary>
            public void TestControlOnEnd(
                Fenmenia.PXI.Maestro.UI.TestControl testControl, 
                List<ScreenResultWriter.DutContext> dutContexts,
                bool aborted,
                TestPlanGUI form)
            {
                if (testControl != null)
                {
                    // Transfer contexts into ordered lists:
                    List<Limits.LimitsResult> limitsResults = new List<Limits.LimitsResult>();
                    List<int> dutStatuses = new List<int>();
                    for (int index = 0; index < dutDefinitions.Count; index++)
                    {
                        DutDefinition dutDefinition = dutDefinitions[index];
                        int dutIndex = enabledDuts[index];

                        // A DUT that has no context keeps NotChecked and status 0; if several
                        // contexts share a DUT index, the last one wins.
                        Limits.LimitsResult limitsResult = Limits.LimitsResult.NotChecked;
                        int dutStatus = 0;
                        foreach (ScreenResultWriter.DutContext dutContext in dutContexts)
                        {
                            if (dutContext.DutIndex == dutIndex)
                            {
                                // Passing -1 asks the context for its overall result status rather
                                // than one for a single index.
                                limitsResult = dutContext.GetResultStatus(-1);
                                dutStatus = dutContext.DutStatus;
                            }
                        }

                        limitsResults.Add(limitsResult);
                        dutStatuses.Add(dutStatus);
                    }

                    // A failure in one DUT's OnEndDut is shown and the loop carries on with the
                    // remaining DUTs.
                    for (int index = 0; index < dutDefinitions.Count; index++)
                    {
                        try
                        {
                            int dutStatus = dutStatuses[index];
                            // OnEndDut may change the status through ref and may also change
                            // entries of limitsResults, since the list itself is passed.
                            testControl.OnEndDut(index, dutDefinitions, limitsResults, aborted, ref dutStatus);

                            // Update status list
                            dutStatuses[index] = dutStatus;
                        }
                        catch (Exception ex)
                        {
                            DisplayOnEndError(index, ex, form);
                        }

                    }

                    // restore contexts from ordered lists:
                    for (int index = 0; index < dutDefinitions.Count; index++)
                    {
                        DutDefinition dutDefinition = dutDefinitions[index];
                        int dutIndex = enabledDuts[index];

                        foreach (ScreenResultWriter.DutContext dutContext in dutContexts)
                        {
                            if (dutContext.DutIndex == dutIndex)
                            {
                                dutContext.SetLimitsResult(limitsResults[index]);
                                dutContext.DutStatus = dutStatuses[index];
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// dutIndex here is the local position, mapped to the DCC index for the message.
            /// </summary>
            private void DisplayOnEndError(int dutIndex, Exception ex, TestPlanGUI form)
            {
                if (form.InvokeRequired)
                {
                    form.Invoke(new DisplayOnEndErrorDelegate(DisplayOnEndError), new object[] { dutIndex, ex, form });
                }
                else
                {
                    string msg = string.Format(
                        "Test Control: DUT #{0}: {1}.",
                        enabledDuts[dutIndex],
                        ex.Message);

                    MessageBox.Show(form, msg, "Test Control", MessageBoxButtons.OK);
                }
            }

            /// <summary>
            /// Notifies the fixture for every DUT in the group, then clears the ready flags so
            /// earlier signals cannot start a later run.
            /// </summary>
            private void FixtureStart()
            {
                if (fixtureControl != null)
                {
                    for (int dut = 0; dut < enabledDuts.Count; dut++)
                    {
                        fixtureControl.StartExecution(
                            (uint)enabledDuts[dut],
                            (uint)enabledDutIds[dut]);
                    }
                }
                for (int dut = 0; dut < dutsReadyToTest.Count; dut++)
                {
                    dutsReadyToTest[dut] = false;
                }
            }
            /// <summary>
            /// Clears the ready flags before telling the fixture the run has ended, so only signals
            /// received afterwards count.
            /// </summary>
            private void FixtureEnd()
            {
                for (int dut = 0; dut < dutsReadyToTest.Count; dut++)
                {
                    dutsReadyToTest[dut] = false;
                }
                if (fixtureControl != null)
                {
                    for (int dut = 0; dut < enabledDuts.Count; dut++)
                    {
                        fixtureControl.EndExecution(
                            (uint)enabledDuts[dut],
                            (uint)enabledDutIds[dut]);
                    }
                }
            }

            /// <summary>
            /// Ignored while the group is executing; an index that is not in this group is ignored
            /// too.
            /// </summary>
            public void SignalDutReadyToTest(int dutIndex)
            {
                if (executing)
                {
                    return;
                }

                int localIndex = enabledDuts.IndexOf(dutIndex);

                if (localIndex < 0 || localIndex >= dutsReadyToTest.Count)
                {
                    return;
                }

                dutsReadyToTest[localIndex] = true;
            }

            /// <summary>
            /// True when no flag is false, which also holds for a group with no DUTs.
            /// </summary>
            public bool AllDutsReady
            {
                get { return (dutsReadyToTest.IndexOf(false) < 0); }
            }

            public MaestroDutManager DutManager
            {
                get { return dutManager; }
            }

            #endregion
        }

        #endregion




        #region Private Data

        /// <summary>
        /// Created on the first run and kept until DestroyObject; a null value marks the next run
        /// as an initial one.
        /// </summary>
        MaestroExecutor executor;
        /// <summary>
        /// Local list of added writers, mirrored into resultWriterInterface when one was supplied.
        /// </summary>
        System.Collections.Generic.List<Fenmenia.PXI.Maestro.ResultWriter.IResultWriter> resultWriters = new System.Collections.Generic.List<Fenmenia.PXI.Maestro.ResultWriter.IResultWriter>();
        ResultWriterInterface resultWriterInterface = null;
        /// <summary>
        /// Guards executionState, which is read and written by the execution, abort, progress and
        /// UI threads.
        /// </summary>
        Mutex executionMutex = new Mutex();
        ExecutionState executionState;
        /// <summary>
        /// Keyed by file name; records each loaded plan file's write time so StartExecution can
        /// tell when a reload is needed.
        /// </summary>
        Dictionary<string, TestPlanFile> currentLoadedTestPlans = new Dictionary<string, TestPlanFile>();
        TestPlan executingTestPlan;
        /// <summary>
        /// Set by StartExecution or a new executor and cleared only after StartExecutionThread has
        /// loaded the plan, so a request survives a run that aborts before loading.
        /// </summary>
        bool reloadTestPlan = false;
        /// <summary>
        /// Plans recorded in currentLoadedTestPlans after loading; only executingTestPlan's file is
        /// passed to the executor.
        /// </summary>
        List<TestPlan> testPlansToBeLoaded;
        int executionLoopCount;
        TimeSpan executionDelay;
        /// <summary>
        /// True for runs that had to create the executor, reassign hardware or reload the plan, so
        /// their timings can be told apart from steady-state runs.
        /// </summary>
        bool isInitialExecutionTime = false;
        /// <summary>
        /// Indexed by the userData value passed to each QAlign callback; QAlignCallback reads the
        /// entry back by that index.
        /// </summary>
        List<TestGroup.QAlignNvOptionHolder> qAlignNvOptions = new List<TestGroup.QAlignNvOptionHolder>();

        /// <summary>
        /// The executing fields below are snapshots taken in InitialiseConfigurationSettings and
        /// used for the whole run.
        /// </summary>
        DutManagerConfiguration executingDutManagerConfiguration;
        List<int> executingEnabledDutList;

        PsuControlConfiguration executingPsuControlConfiguration;

        HardwareConfiguration executingHardwareConfiguration;
        ProductionModeSettings executingProductionModeSettings;
        GeneralSettings executingGeneralSettings;
        ExecutionSettings executingExecutionSettings;
        ScreenResultWriter executingScreenResultWriter;

        /// <summary>
        /// Cleared before each group's test pass; when set while aborting,
        /// DisplayExecutionException wraps the reported exception with it.
        /// </summary>
        string abortExecutionMessage;

        bool inPingPongMode = false;

        /// <summary>
        /// Chooses between aborting only the group under test (AbortingDutGroup) and aborting the
        /// whole run.
        /// </summary>
        bool abortCurrentDutOnly = false;

        MaestroModuleData currentDigitizer;
        MaestroModuleData currentSigGen;

        MaestroDCC currentDcc = null;
        MaestroPSUControl currentPSUControl = null;
        MaestroSwitchControl currentSwitchControl = null;

        /// <summary>
        /// Groups for the current configuration in creation order; position matters because
        /// CreateDutGroups compares new and existing groups by position.
        /// </summary>
        List<DutGroup> currentDutGroups = new List<DutGroup>();
        /// <summary>
        /// Result contexts collected from the screen result writer during one test pass and handed
        /// to test control at its end.
        /// </summary>
        List<ScreenResultWriter.DutContext> dutContexts = new List<ScreenResultWriter.DutContext>();
        
        /// <summary>
        /// Groups whose comms are up and which wait to be tested in ping-pong mode; the run loop
        /// always takes the first.
        /// </summary>
        List<DutGroup> dutReadyQueue = new List<DutGroup>();
        /// <summary>
        /// Groups whose comms start is in progress; StartDutGroup refuses a group already here or
        /// in the ready queue.
        /// </summary>
        List<DutGroup> dutInitialisingList = new List<DutGroup>();
        /// <summary>
        /// Groups aborted while their comms were still starting; OnDutGroupCommsInitialised closes
        /// their comms once the start finishes.
        /// </summary>
        List<DutGroup> dutAbortInitialisationList = new List<DutGroup>();
        /// <summary>
        /// Signalled while the ready queue is not empty, and also by an abort so the waiting run
        /// loop wakes up.
        /// </summary>
        ManualResetEvent dutReady = new ManualResetEvent(false);
        /// <summary>
        /// Guards the ready queue and the initialising and abort-initialisation lists.
        /// </summary>
        object dutGroupSyncObject = new object();

        string resultWriterDllName = null;
        /// <summary>
        /// Built by InitialiseConfigurationSettings as separator, DLL path, separator, resource
        /// string.
        /// </summary>
        string resultWriterResourceString = null;

        string fixtureControlDllName = null;
        string fixtureControlResourceString = null;
        FixtureControl fixtureControl = null;
        /// <summary>
        /// The delegates below are created once in the constructor and kept in fields, so the same
        /// instance is installed on every run.
        /// </summary>
        afPtFixtureControl_ReadyToStartCallback_t readyToStartCallback;

        string testControlDllName = null;
        string testControlResourceString = null;
        bool forceAbortOnTestControlError = false;
        TestControl testControl = null;

        MaestroDllInterface.afPtQAlign_DutAlignmentComplete_Callback_t qAlignCallback;
        /// <summary>
        /// Guards reads of qAlignNvOptions and the NV writer path inside QAlignCallback.
        /// </summary>
        object callbackSyncObject = new object();

        TestPlanGUI mainForm;
        ErrorLogForm errorLogForm;
        
        MaestroDllInterface.ProgressCallback progressCallback;

        PSUControlInterface.afPtManualPSUControl_Callback_t psuStateCallback;
        object psuLockObject = new object();
        /// <summary>
        /// Answer of the last PSU dialog, written by ProcessPsuStateCallback and returned by
        /// PsuStateCallback under psuLockObject.
        /// </summary>
        AutoResetEvent psuControlEvent = new AutoResetEvent(true);
        AFBOOL psuStateChangeStatus = AFBOOL.False;

        /// <summary>
        /// Set means no VST self-calibration is in progress; reset while one runs, which holds back
        /// normal progress messages and completion.
        /// </summary>
        ManualResetEvent vstSelCalibrationIdleEvent = new ManualResetEvent(true);
        MaestroDllInterface.VstSelfCalStatusCallback vstSelfCalStatusCallback;

        /// <summary>
        /// Last normal progress message and percentage, restored on screen when a self-calibration
        /// finishes.
        /// </summary>
        string lastProgressMessage = "";
        int lastPercentComplete = -1;
        UserResultPropertyForm userResultPropertyForm = null;
        /// <summary>
        /// Start of the current self-calibration, used to pass its duration to the executor.
        /// </summary>
        DateTime vstSelfCalStartTime;

        #endregion




        #region Constructor

        /// <summary>
        /// Only wires up fields and callback delegates; no hardware is touched until the first
        /// StartExecution.
        /// </summary>
        public TestPlanExecutor(TestPlanGUI mainForm, ResultWriterInterface resultWriterInterface, ErrorLogForm errorLogForm)
        {
            this.mainForm = mainForm;
            this.errorLogForm = errorLogForm;

            this.resultWriterInterface = resultWriterInterface;
            
            progressCallback = new MaestroDllInterface.ProgressCallback(ReportProgress);
            vstSelfCalStatusCallback = new MaestroDllInterface.VstSelfCalStatusCallback(VstSelfCalStatus);
            psuStateCallback = new PSUControlInterface.afPtManualPSUControl_Callback_t(PsuStateCallback);
            readyToStartCallback = new afPtFixtureControl_ReadyToStartCallback_t(FixtureControl_ReadyToStart);
        }

        #endregion


        #region Destructor

        /// <summary>
        /// Runs the same teardown as DestroyObject when the object is finalised.
        /// </summary>
        ~TestPlanExecutor()
        {
            DestroyObject();
        }

        /// <summary>
        /// Destroys the executor, instruments, DUT managers, fixture and test control and nulls
        /// every reference, so the next run rebuilds everything and counts as an initial run.
        /// </summary>
        public void DestroyObject()
        {
            if (executor != null)
            {
                executor.DestroyObject();
                currentDigitizer = null;
                currentSigGen = null;
            }
            executor = null;

            if (currentDcc != null)
            {
                currentDcc.DestroyObject();
            }
            currentDcc = null;

            if (currentPSUControl != null)
            {
                currentPSUControl.DestroyObject();
            }
            currentPSUControl = null;

            if (currentSwitchControl != null)
            {
                currentSwitchControl.DestroyObject();
            }
            currentSwitchControl = null;

            if (currentDutGroups != null)
            {
                foreach (DutGroup group in currentDutGroups)
                {
                    group.DutManager.DestroyObject();
                }
            }
            currentDutGroups.Clear();

            dutReadyQueue.Clear();
            dutInitialisingList.Clear();

            if (fixtureControl != null)
            {
                fixtureControl.Destroy();
            }
            fixtureControl = null;

            if (testControl != null)
            {
                testControl.Destroy();
            }
            testControl = null;
        }

        /// <summary>
        /// Frees the digitizer and signal generator while keeping the executor; clearing the
        /// current module data makes the next run reassign both.
        /// </summary>
        internal void ReleaseHardware()
        {
            if (executor != null)
            {
                if (currentDigitizer != null)
                {
                    executor.UnassignDigitizer();
                }
                currentDigitizer = null;

                if (currentSigGen != null)
                {
                    executor.UnassignSigGen();
                }
                currentSigGen = null;
            }
            ReleaseDccAndClearDutGroups();
        }

        

        /// <summary>
        /// DUT managers are built with the current DCC, so the groups are discarded whenever the
        /// DCC is, and CreateDutGroups rebuilds them.
        /// </summary>
        internal void ReleaseDccAndClearDutGroups()
        {
            if (currentDcc != null)
            {
                currentDcc.DestroyObject();
            }
            currentDcc = null;

            if (currentDutGroups != null)
            {
                foreach (DutGroup group in currentDutGroups)
                {
                    group.DutManager.DestroyObject();
                }
            }
            currentDutGroups.Clear();
        }

        #endregion



        #region Result Writer Methods


        /// <summary>
        /// Added to both the local list and the result writer interface when one exists.
        /// </summary>
        public void AddResultWriter(Fenmenia.PXI.Maestro.ResultWriter.IResultWriter resultWriter)
        {
            resultWriters.Add(resultWriter);
            
            if (resultWriterInterface != null)
            {
                resultWriterInterface.AddResultWriter(resultWriter);
            }
        }

        public void RemoveResultWriter(Fenmenia.PXI.Maestro.ResultWriter.IResultWriter resultWriter)
        {
            resultWriters.Remove(resultWriter);
            
            if (resultWriterInterface != null)
            {
                resultWriterInterface.RemoveResultWriter(resultWriter);
            }
        }

        #endregion


        #region ExecutionStarted Event

        /// <summary>
        /// Raised on the calling thread just before the execution thread starts.
        /// </summary>
        public event System.EventHandler ExecutionStarted;

        #endregion


        #region TestPlanReloaded Event

        /// <summary>
        /// Raised on the calling thread when the coming run will reload the test plan.
        /// </summary>
        public event System.EventHandler TestPlanReloaded;

        #endregion
        

        #region ExecutionComplete Event

        public event ExecutionCompleteHandler ExecutionComplete;

        #endregion


        #region LoopExecutionStarted Event

        public event LoopExecutionStartedHandler LoopExecutionStarted;

        #endregion


        #region LoopExecutionComplete Event

        public event LoopExecutionCompleteHandler LoopExecutionComplete;

        #endregion


        #region DutInitialisationAborted Event

        public event DutInitialisationAbortedHandler DutInitialisationAborted;

        #endregion


        #region PingPongModeConfigured Event

        public event PingPongModeConfiguredHandler PingPongModeConfigured;

        #endregion


        #region SetDutStatus Event

        public event SetDutStatusHandler SetDutStatus;

        #endregion


        #region AutoStart Event

        public event AutoStartHandler AutoStart;

        #endregion


        #region Execution Start Public Methods

        /// <summary>
        /// Validates the request, snapshots settings, asks for user property values outside
        /// ping-pong mode and then starts StartExecutionThread, returning immediately. Returns
        /// without starting when the user cancels a dialog; throws ApplicationException when no
        /// plan is given, a plan has no file name, or fixed per-DUT values are missing.
        /// </summary>
        internal void StartExecution(
            TestPlan testPlan,
            List<TestPlan> testPlans,
            UserPreferences userPreferences,
            SystemConfiguration systemConfiguration,
            ScreenResultWriter screenResultWriter,
            int loopCount,
            TimeSpan delay,
            bool allowPingPongMode)
        {
            errorLogForm.Clear();

            if (testPlan == null)
            {
                throw new ApplicationException("No test plan loaded");
            }
            foreach (TestPlan tp in testPlans)
            {
                if (tp.Filename == null)
                {
                    throw new ApplicationException("All Test plans must be saved");
                }
            }

            isInitialExecutionTime = false;

            // Must precede the checks below, which read the snapshotted enabled DUT list and
            // settings.
            InitialiseConfigurationSettings(userPreferences, systemConfiguration);

            inPingPongMode = allowPingPongMode && executingProductionModeSettings.EnablePingPongMode;

            // A loop count above 1 in ping-pong mode is either reduced to 1 or the start is
            // cancelled by the user.
            if (inPingPongMode && loopCount > 1)
            {
                if (MessageBox.Show(
                    "Loop mode is incompatible with ping-pong mode:\r\n\r\n" +
                    "Press OK to continue using a loop count of 1.\r\n" +
                    "Press Cancel to abort.",
                    "Execution",
                    MessageBoxButtons.OKCancel) == DialogResult.Cancel)
                {
                    return;
                }
                loopCount = 1;
            }

            // Fixture control is configured only when auto start is on; a null DLL name later
            // means no fixture control.
            fixtureControlDllName = null;
            if (userPreferences.ProductionModeSettings.UseAutoStart)
            {
                fixtureControlDllName = userPreferences.ProductionModeSettings.FixtureControlDllName;
                fixtureControlResourceString = userPreferences.ProductionModeSettings.FixtureControlResourceString;
            }

            testControlDllName = null;
            if (userPreferences.TestControlSettings.UseTestControl)
            {
                testControlDllName = userPreferences.TestControlSettings.TestControlDllName;
                testControlResourceString = userPreferences.TestControlSettings.TestControlResourceString;
                forceAbortOnTestControlError = userPreferences.TestControlSettings.ForceAbortOnError;
            }

            // Drops any groups left from an earlier run and resets the ready event so the run loop
            // waits for new ones.
            dutReadyQueue.Clear();
            dutInitialisingList.Clear();
            dutReady.Reset();

            // A missing executor means StartExecutionThread will create it, so timings of this run
            // include that setup.
            if (executor == null)
            {
                isInitialExecutionTime = true;
            }

            executingScreenResultWriter = screenResultWriter;

            if (!CheckFixedPerDutUserPropertyValues(testPlan))
            {
                throw new ApplicationException("Fixed (per DUT) property values are not defined for one or more of the active DUTs");
            }

            // In ping-pong mode values are asked per group in StartDutGroup instead.
            if (!inPingPongMode)
            {
                // Ask for User Result Properties here if not in ping-pong mode
                // (user result properties are assigned to duts individually in
                //  ping-pong mode)
                if (!GetUserPropertyValues(
                    null,
                    testPlan,
                    executingGeneralSettings.ReloadUserPropertyValues,
                    executingExecutionSettings))
                {
                    return;
                }
            }


            if (ExecutionStarted != null)
            {
                ExecutionStarted(this, EventArgs.Empty);
            }
        
            

            bool reload = false;

            // Reload is needed when the number of plans changed, a plan file was not loaded
            // before, or a loaded file's write time changed; e.g. two loaded plans and three
            // requested forces a reload.
            testPlansToBeLoaded = testPlans;

            // Load test plan if necessary
            if (currentLoadedTestPlans.Count != testPlans.Count)
            {
                reload = true;
            }
            else
            {
                foreach (TestPlan tp in testPlans)
                {
                    if (!currentLoadedTestPlans.ContainsKey(tp.Filename))
                    {
                        reload = true;
                    }
                    else
                    {
                        TestPlanFile current = currentLoadedTestPlans[tp.Filename];
                        if (current.IsModified)
                        {
                            reload = true;
                        }
                    }

                    if (reload)
                    {
                        break;
                    }
                }
            }

            // Only ever sets the flag; a pending reload from an earlier run stays pending.
            if (reload)
            {
                reloadTestPlan = true;
            }

            if (reloadTestPlan)
            {
                if (TestPlanReloaded != null)
                {
                    TestPlanReloaded(this, EventArgs.Empty);
                }

                isInitialExecutionTime = true;
            }

            try
            {
                executingTestPlan = testPlan;
                executionLoopCount = loopCount;
                executionDelay = delay;

                // Run in its own thread and return immediately
                Thread thread = new Thread(StartExecutionThread);
                thread.CurrentCulture = System.Threading.Thread.CurrentThread.CurrentCulture;
                thread.IsBackground = true;
                thread.Start();
            }
            catch (Exception ex)
            {
                executionMutex.WaitOne();
                executionState = ExecutionState.Idle;
                executionMutex.ReleaseMutex();

                ReportProgress("", -1);

                MessageBox.Show(string.Format("Exception: {0}", ex.Message));
            }
        }

        /// <summary>
        /// True only in ping-pong mode with a fixture control and a non-zero
        /// AutomatedPingPongTesting value under the application's HKEY_CURRENT_USER key; a missing
        /// value or any exception gives false.
        /// </summary>
        private bool AutomatedPingPongTestingSupported()
        {
            try
            {
                if (!InPingPongMode)
                {
                    return false;
                }
                if (fixtureControl == null)
                {
                    return false;
                }
                object val = Microsoft.Win32.Registry.GetValue("HKEY_CURRENT_USER\\Software\\Fenmenia\\PXI Maestro", "AutomatedPingPongTesting", 0);
                if (val != null)
                {
                    // Unboxing to int throws for non-DWORD values, which the empty catch turns
                    // into false.
                    return (0 != (int)val);
                }
            }
            catch { }
            return false;
        }


        /// <summary>
        /// Uses the registry setting to decide whether the property dialog is auto-accepted.
        /// </summary>
        private bool GetUserPropertyValues(DutGroup group, TestPlan testPlan, bool reloadValues, ExecutionSettings executionSettings)
        {
            return GetUserPropertyValues(group, testPlan, reloadValues, executionSettings, AutomatedPingPongTestingSupported());
        }

        /// <summary>
        /// Asks for or reuses user result property values and writes them into the screen result
        /// writer for each DUT of the group, or for all enabled DUTs when group is null. Returns
        /// false only when the dialog was shown and not accepted.
        /// </summary>
        private bool GetUserPropertyValues(DutGroup group, TestPlan testPlan, bool reloadValues, ExecutionSettings executionSettings, bool automatedPingPongTesting)
        {
            List<int> enabledDuts = executingEnabledDutList;
            if (group != null)
            {
                enabledDuts = group.EnabledDuts;
            }

            // Get result properties, using executing test plan if possible, and 
            // using recent user properties values if necessary or requested:


            UserResultProperty[] resultProperties = null;
            if (testPlan.UserProperties != null)
            {
                resultProperties = testPlan.UserProperties.UserProperties;
            }

            Dictionary<string, string>[] propertyValues = null;
            // Recent values are offered only when a plan has executed before or reloading was
            // requested.
            if (executingTestPlan != null || reloadValues)
            {
                propertyValues = RecentItemsList.GetRecentItemsList().LastUserPropertyValues;
            }
            
            
          
            // The dialog is shown only if some property is neither Fixed nor FixedPerDUT; with
            // only fixed properties the form is still updated so its values are used.
            bool askValues = true;
           
            if (resultProperties != null && resultProperties.Length > 0)
            {
                askValues = false;
                foreach (UserResultProperty property in resultProperties)
                {
                    if (property.Scope != UserResultProperty.PropertyScope.Fixed && 
                        property.Scope != UserResultProperty.PropertyScope.FixedPerDUT)
                    {
                        askValues = true;
                        break;
                    }
                }

                // In automated ping-pong testing the form keeps the user's values and accepts
                // itself without waiting for input.
                executionSettings.ForceRetainUserValues = automatedPingPongTesting;

                // A single form is created once and refilled on later calls.
                if (userResultPropertyForm == null)
                {
                    userResultPropertyForm = new UserResultPropertyForm(
                        resultProperties,
                        enabledDuts,
                        propertyValues,
                        executionSettings);
                }
                else
                {
                    userResultPropertyForm.SetResultProperties(
                        resultProperties,
                        enabledDuts,
                        propertyValues,
                        executionSettings);
                }

                if (askValues)
                {
                    userResultPropertyForm.AutoAcceptMode = automatedPingPongTesting;
                    if (userResultPropertyForm.ShowDialog() != DialogResult.OK)
                    {
                        return false;
                    }
                }

                propertyValues = userResultPropertyForm.PropertyValues;
            }
            else
            {
                // A plan without user properties clears any values per DUT.
                propertyValues = null;
            }

            foreach (int dutIndex in enabledDuts)
            {
                Dictionary<string, string> properties = null;

                // propertyValues is indexed by DCC index; a DUT beyond its length gets null
                // properties, e.g. DUT 4 with a 3-element array.
                if (propertyValues != null && dutIndex < propertyValues.Length)
                {
                    properties = propertyValues[dutIndex];
                }
                executingScreenResultWriter.SetExecutionPropertyValues(dutIndex, properties, testPlan.Version);
            }
            // Stored so UpdateRegistryUserProperties in the run loop can publish the same values.
            RecentItemsList.GetRecentItemsList().SetLastExecutedTestPlanProperties(propertyValues);
            return true;
        }

        /// <summary>
        /// Returns false when a mandatory FixedPerDUT property has a missing or blank value for any
        /// enabled DUT, e.g. values for DUTs 0 and 1 only with DUT 2 enabled; optional properties
        /// are not checked.
        /// </summary>
        private bool CheckFixedPerDutUserPropertyValues(TestPlan testPlan)
        {
            List<int> enabledDuts = executingEnabledDutList;
           
            UserResultProperty[] resultProperties = null;
            if (testPlan.UserProperties != null)
            {
                resultProperties = testPlan.UserProperties.UserProperties;
            }

            if (resultProperties != null && resultProperties.Length > 0)
            {
                foreach (UserResultProperty property in resultProperties)
                {
                    if (property.Scope == UserResultProperty.PropertyScope.FixedPerDUT)
                    {
                        // mandatory property
                        if (!property.Optional)
                        {
                            // property needs a value for the each of the DUTs
                            foreach (int dutIndex in enabledDuts)
                            {
                                if (dutIndex >= property.FixedValuesPerDut.Length ||
                                    property.FixedValuesPerDut[dutIndex].Trim().Length == 0)
                                {
                                    return false;
                                }
                            }
                        }
                    }
                }
            }

            return true;
        }

        #endregion





        #region Start/Abort Execution Private Methods

        /// <summary>
        /// Snapshots everything the run depends on and builds the result writer resource string.
        /// </summary>
        private void InitialiseConfigurationSettings(
                UserPreferences userPreferences, 
                SystemConfiguration systemConfiguration)
        {
            // Initialise configuration settings that are not expected to change during 
            // execution in case user tweaks settings in an attempt to mess things up:
            executingHardwareConfiguration   = userPreferences.GetExecutionHardwareConfiguration(systemConfiguration);
            executingDutManagerConfiguration = userPreferences.GetExecutionDutManagerConfiguration(systemConfiguration);
            executingEnabledDutList          = userPreferences.ExecutionSettings.GetEnabledDuts(executingDutManagerConfiguration);
            executingPsuControlConfiguration = userPreferences.GetExecutionPsuControlConfiguration(systemConfiguration);
            executingProductionModeSettings  = userPreferences.ProductionModeSettings;
            executingGeneralSettings         = userPreferences.GeneralSettings;
            executingExecutionSettings       = userPreferences.ExecutionSettings;

            // Result Writer dll...
            ResultWriterConfiguration rw = userPreferences.GetExecutionResultWriterConfiguration(systemConfiguration);
            resultWriterDllName = null;
            resultWriterResourceString = null;


            // The executor is always given the same .NET result writer DLL; the configured DLL
            // path travels inside the resource string instead.
            resultWriterDllName = "afPtDotNetResultWriter.dll";
            string dotNetResourceString = "";

            // dll path and resource string are concatenated using a single character that is not in the dll path or resource string
            if (rw != null)
            {
                // Picks the first character that occurs in neither the DLL path nor the resource
                // string, e.g. with a resource string containing ';' but no '|', the result is
                // "|path|resource"; if every candidate is used an exception stops the run.
                string testString = ";|:~#?0123456789";//minimal set of chars which might be compatible with all filenames
                char separator = ' ';
                foreach (char testChar in testString.ToCharArray())
                {
                    if (!rw.DllPath.Contains(testChar.ToString()) &&
                        !rw.ResourceString.Contains(testChar.ToString()))
                    {
                        separator = testChar;
                        break;
                    }
                }
                if (separator == ' ')
                {
                    // failed to find one!
                    throw new ApplicationException("All possible separator characters used in result writer configuration!");
                }

                dotNetResourceString = separator + rw.DllPath + separator + rw.ResourceString;
            }
            resultWriterResourceString = dotNetResourceString;
        }


        /// <summary>
        /// Used for fixture-driven starts, which may auto-accept the property dialog.
        /// </summary>
        public bool AutoStartDutGroup(int dutIndex)
        {
            return StartDutGroup(dutIndex, AutomatedPingPongTestingSupported());
        }

        public bool StartDutGroup(int dutIndex)
        {
            return StartDutGroup(dutIndex, false);
        }
        /// <summary>
        /// Starts comms for the group containing dutIndex in ping-pong mode. Returns false when no
        /// group contains the DUT, the property dialog is cancelled, or the group is already
        /// initialising or queued; otherwise comms start on a background thread and
        /// OnDutGroupCommsInitialised takes over.
        /// </summary>
        public bool StartDutGroup(int dutIndex, bool autoPingPongTestEnabled)
        {
            foreach (DutGroup group in currentDutGroups)
            {
                if (group.EnabledDuts.Contains(dutIndex))
                {

                    // Ask for User Result Properties here if necessary in ping-pong mode
                    // (user result properties are assigned to duts individually in
                    //  ping-pong mode)
                    if (!GetUserPropertyValues(
                        group,
                        executingTestPlan,
                        executingGeneralSettings.ReloadUserPropertyValues,
                        executingExecutionSettings,
                        autoPingPongTestEnabled))
                    {
                        return false;
                    }
                    // The check and the add happen under one lock so two starts for the same group
                    // cannot both pass.
                    lock (dutGroupSyncObject)
                    {
                        if (dutReadyQueue.Contains(group) ||
                            dutInitialisingList.Contains(group))
                        {
                            return false;
                        }

                        dutInitialisingList.Add(group);
                        DisplayDutStatus(group.EnabledDuts, ProductionDUTControl.DutTestStatus.InitialisingComms);
                        group.InitComms(OnDutGroupCommsInitialised);

                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Runs on the group's comms thread. On success the group moves to the ready queue and
        /// wakes the run loop; if it was aborted meanwhile its comms are closed and the abort is
        /// reported; on failure it is removed from both lists and the error shown.
        /// </summary>
        private void OnDutGroupCommsInitialised(DutGroup group, Exception exception)
        {
            if (exception != null)
            {
                lock (dutGroupSyncObject)
                {
                    dutInitialisingList.Remove(group);
                    dutAbortInitialisationList.Remove(group);
                }

                DisplayExecutionException(exception, group);
                if (DutInitialisationAborted != null)
                {
                    DutInitialisationAborted(this, group.EnabledDuts);
                }
            }
            else
            {
                lock (dutGroupSyncObject)
                {
                    if (dutInitialisingList.Contains(group))
                    {
                        dutInitialisingList.Remove(group);
                        dutReadyQueue.Add(group);
                        DisplayDutStatus(group.EnabledDuts, ProductionDUTControl.DutTestStatus.TestPending);
                        // Set under the same lock that the run loop uses to reset the event, so a
                        // group queued now cannot be missed.
                        dutReady.Set();
                    }
                    else if (dutAbortInitialisationList.Contains(group))
                    {
                        group.CloseComms();
                        dutAbortInitialisationList.Remove(group);
                        if (DutInitialisationAborted != null)
                        {
                            DutInitialisationAborted(this, group.EnabledDuts);
                        }
                    }
                }
            }
        }

        public bool AbortDutGroup(ProductionDUTControl control)
        {
            return AbortDutGroup(control.DutIndex);
        }

        /// <summary>
        /// Aborts the group containing dutIndex according to where it is: an initialising group is
        /// marked for closing once its comms start finishes, a queued group is dropped, and any
        /// other group is treated as under test and its run aborted. Returns false only when no
        /// group contains the DUT.
        /// </summary>
        public bool AbortDutGroup(int dutIndex)
        {
            foreach (DutGroup group in currentDutGroups)
            {
                if (group.EnabledDuts.Contains(dutIndex))
                {
                    lock (dutGroupSyncObject)
                    {
                        if (dutInitialisingList.Contains(group))
                        {
                            dutInitialisingList.Remove(group);
                            dutAbortInitialisationList.Add(group);
                            return true;
                        }
                        else if (dutReadyQueue.Contains(group))
                        {
                            dutReadyQueue.Remove(group);
                            if (DutInitialisationAborted != null)
                            {
                                DutInitialisationAborted(this, group.EnabledDuts);
                            }
                            return true;
                        }
                    }
                    // Called outside the lock because AbortExecution only starts a thread and
                    // returns.
                    AbortExecution(true);
                    return true;
                }
            }
            return false;
        }

        private void DisplayDutStatus(List<int> duts, ProductionDUTControl.DutTestStatus status)
        {
            if (SetDutStatus != null)
            {
                SetDutStatus(duts, status, ExecutionControl.DutExecutionStatus.None);
            }
        }

        public void AbortExecution()
        {
            AbortExecution(false);
        }

        /// <summary>
        /// Runs the abort on its own thread so the caller, typically the UI, is never blocked by
        /// the mutex or the executor.
        /// </summary>
        public void AbortExecution(bool abortCurrentDutOnly)
        {
            try
            {
                this.abortCurrentDutOnly = abortCurrentDutOnly;

                // Run in its own thread and return immediately
                Thread thread = new Thread(AbortExecutionThread);
                thread.CurrentCulture = System.Threading.Thread.CurrentThread.CurrentCulture;
                thread.IsBackground = true;
                thread.Start();
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error aborting execution: " + ex.Message);
            }
        }
        
        #endregion


        #region UpdateProgress Event

        /// <summary>
        /// Raised on whichever thread reports progress, which may be the execution thread or a
        /// native callback thread.
        /// </summary>
        public event UpdateProgressDelegate UpdateProgress;

        #endregion
        
        
        #region Progress Callback

        /// <summary>
        /// Progress callback from the executor; ignored while idle or aborting. Rounds to the
        /// nearest percent, e.g. done 2 of total 3 gives 66.67 + 0.5 = 67.17, truncated to 67; a
        /// total of 0 gives 0%.
        /// </summary>
        private void ReportProgress(uint done, uint total, IntPtr userData)
        {
            executionMutex.WaitOne();
            if (executionState == ExecutionState.Idle ||
                executionState == ExecutionState.Aborting ||
                executionState == ExecutionState.AbortingDutGroup)
            {
                executionMutex.ReleaseMutex();
                return;
            }
            executionMutex.ReleaseMutex();

            int percentComplete = 0;

            if (total > 0)
            {
                percentComplete = (int)((((float)done / (float)total) * 100.0) + 0.5);
            }

            ReportProgress(string.Format("Execution: {0}% complete", percentComplete), percentComplete);
        }

        private void ReportProgress(string text, int percentComplete)
        {
            ReportProgress(text, percentComplete, false);
        }

        /// <summary>
        /// While idle or aborting the percentage is forced to -1. Normal messages are remembered
        /// even when hidden, so a self-calibration can put the latest one back; they reach
        /// UpdateProgress only when no self-calibration is running.
        /// </summary>
        private void ReportProgress(string text, int percentComplete, bool isSelfCalMessage)
        {
            executionMutex.WaitOne();
            if (executionState == ExecutionState.Idle ||
                executionState == ExecutionState.Aborting ||
                executionState == ExecutionState.AbortingDutGroup)
            {
                percentComplete = -1;
            }
            executionMutex.ReleaseMutex();

            if (!isSelfCalMessage)
            {
                lastProgressMessage = text;
                lastPercentComplete = percentComplete;
            }

            // WaitOne(0) tests the event without blocking.
            if (isSelfCalMessage || vstSelCalibrationIdleEvent.WaitOne(0))
            {
                if (UpdateProgress != null)
                {
                    UpdateProgress(text, percentComplete);
                }
            }
        }

        #endregion
        



        #region VST Self Calibration Method

        /// <summary>
        /// A Performing status starts tracking unless one is already in progress; any other status
        /// ends it, reports a negative error code, passes the elapsed time to the executor,
        /// restores the last progress message and sets the idle event. Statuses that do not change
        /// the state are ignored.
        /// </summary>
        private void VstSelfCalStatus(afPt_VstSelfCalStatus_t status, int errorCode, IntPtr userData)
        {
            if (status == afPt_VstSelfCalStatus_t.VstSelfCalStatus_Performing)
            {
                if (!vstSelCalibrationIdleEvent.WaitOne(0))
                {
                    return;
                }

                vstSelfCalStartTime = DateTime.Now;
                // Resetting holds back normal progress and makes loop iterations and completion
                // wait until the calibration ends.
                vstSelCalibrationIdleEvent.Reset();
                ReportProgress("VST Self-Calibration in progress", -1, true);
            }
            else
            {
                if (vstSelCalibrationIdleEvent.WaitOne(0))
                {
                    return;
                }
                
                if (errorCode < 0)
                {
                    ReportSelfCalError(errorCode);
                }

                executor.SetVstSelfCalTime(
                    DateTime.Now - vstSelfCalStartTime);

                ReportProgress(lastProgressMessage, lastPercentComplete, true);
                // Set last, so waiting threads resume only after the executor has the duration and
                // the message is restored.
                vstSelCalibrationIdleEvent.Set();
            }
        }

        /// <summary>
        /// Marshalled to the main form so the message box has it as owner.
        /// </summary>
        private void ReportSelfCalError(int errorCode)
        {
            if (mainForm.InvokeRequired)
            {
                mainForm.Invoke(new ReportSelfCalErrorDelegate(ReportSelfCalError), new object[] { errorCode });
            }
            else
            {
                MessageBox.Show(mainForm, string.Format("VST Self Calibration failed: error code {0}", errorCode), "VST Self Calibration", MessageBoxButtons.OK);
            }
        }
        #endregion




        #region Start/Abort Execution Threads

        /// <summary>
        /// Prepares hardware and the plan, then runs test passes until done or aborted; every stage
        /// first checks for Aborting under the mutex and returns if set, which still runs the
        /// finally cleanup. Outside ping-pong mode the first group is tested executionLoopCount
        /// times; in ping-pong mode groups are taken from the ready queue one per pass until the
        /// run is aborted.
        /// </summary>
        private void StartExecutionThread()
        {
            bool testPlanAlignCallbackInstalled = false;
            bool loopExecutionStarted = false;
            try
            {
                // Save start time in registry
                SetRegistryExecStartTimestamp();

                executionMutex.WaitOne();
                executionState = ExecutionState.Initialising;
                executionMutex.ReleaseMutex();

                ReportProgress("Initializing Maestro...", -1);
                if (executor == null)
                {
                    // A new executor has no plan loaded, so a reload is forced.
                    executor = new MaestroExecutor();
                    reloadTestPlan = true;
                }

                executionMutex.WaitOne();
                if (executionState == ExecutionState.Aborting)
                {
                    executionMutex.ReleaseMutex();
                    return;
                }
                executionMutex.ReleaseMutex();

                // Reassign digitizer on registry change...
                MaestroModuleData digitizer = new MaestroModuleData(
                    executingHardwareConfiguration.Digitizer.GetResourceString(),
                    executingHardwareConfiguration.Digitizer.FrequencyStandard,
                    executingHardwareConfiguration.Digitizer.TerminateFrequencyStandard);

                // Only a change of resource string or frequency standard settings causes the
                // digitizer to be reassigned, which marks the run as an initial one.
                if (!digitizer.IsTheSame(currentDigitizer))
                {
                    ReportProgress("Booting Digitizer...", -1);
                    executor.AssignDigitizer(digitizer);
                    currentDigitizer = digitizer;
                    isInitialExecutionTime = true;
                }

                executionMutex.WaitOne();
                if (executionState == ExecutionState.Aborting)
                {
                    executionMutex.ReleaseMutex();
                    return;
                }
                executionMutex.ReleaseMutex();

                // Reassign signal generator on registry change...
                MaestroModuleData signalGenerator = new MaestroModuleData(
                    executingHardwareConfiguration.SignalGenerator.GetResourceString(),
                    executingHardwareConfiguration.SignalGenerator.FrequencyStandard,
                    executingHardwareConfiguration.SignalGenerator.TerminateFrequencyStandard);

                if (!signalGenerator.IsTheSame(currentSigGen))
                {
                    ReportProgress("Booting Signal Generator...", -1);
                    executor.AssignSigGen(signalGenerator);
                    currentSigGen = signalGenerator;
                    isInitialExecutionTime = true;
                }

                // Assign result writer
                executionMutex.WaitOne();
                if (executionState == ExecutionState.Aborting)
                {
                    executionMutex.ReleaseMutex();
                    return;
                }
                executionMutex.ReleaseMutex();
                ReportProgress("Configuring Result Writer...", -1);
                executor.InstallResultWriter(resultWriterDllName, resultWriterResourceString);

                // Manage PSU Control:
                executionMutex.WaitOne();
                if (executionState == ExecutionState.Aborting)
                {
                    executionMutex.ReleaseMutex();
                    return;
                }
                executionMutex.ReleaseMutex();
                MaestroPSUControl psuControl = null;

                string psuDllPath = null;
                if (executingPsuControlConfiguration != null)
                {
                    psuDllPath = executingPsuControlConfiguration.DllPath;
                }

                if (psuDllPath != null)
                {
                    ReportProgress("Configuring PSU Control...", -1);
                    // A new object is built to compare against the current one; it is initialised
                    // and kept only when they differ, and DUT managers are told first that the old
                    // one is gone.
                    psuControl = new MaestroPSUControl(psuDllPath, executingPsuControlConfiguration.ResourceString);

                    if (!psuControl.IsTheSame(currentPSUControl))
                    {
                        if (currentPSUControl != null)
                        {
                            currentPSUControl.DestroyObject();
                            InvalidatePSUControl();
                        }
                        currentPSUControl = psuControl;
                        psuControl.Initialise();
                    }
                }
                else
                {
                    // No PSU DLL configured destroys any PSU control kept from an earlier run.
                    if (currentPSUControl != null)
                    {
                        currentPSUControl.DestroyObject();
                        currentPSUControl = null;
                    }
                }

                // Manage Switch Control:
                MaestroSwitchControl switchControl = null;

                string switchDllPath = null;
                if (executingHardwareConfiguration.SwitchControl.UseSwitchControl)
                {
                    switchDllPath = executingHardwareConfiguration.SwitchControl.DllPath;
                }

                if (switchDllPath != null && switchDllPath.Length > 0)
                {
                    ReportProgress("Configuring Switch Control...", -1);
                    // Handled the same way as PSU control, with a missing or empty DLL path
                    // destroying the kept one.
                    switchControl = new MaestroSwitchControl(switchDllPath, executingHardwareConfiguration.SwitchControl.ResourceString);

                    if (!switchControl.IsTheSame(currentSwitchControl))
                    {
                        if (currentSwitchControl != null)
                        {
                            currentSwitchControl.DestroyObject();
                            InvalidateSwitchControl();
                        }
                        currentSwitchControl = switchControl;
                        switchControl.Initialise();
                    }
                }
                else
                {
                    if (currentSwitchControl != null)
                    {
                        currentSwitchControl.DestroyObject();
                        currentSwitchControl = null;
                    }
                }

                executionMutex.WaitOne();
                if (executionState == ExecutionState.Aborting)
                {
                    executionMutex.ReleaseMutex();
                    return;
                }
                executionMutex.ReleaseMutex();

                // Installs the manual PSU callback through the PSU DLL; failures are ignored.
                InstallPSUCallback();

                // Manage DCC:
                if (currentDcc != null && 
                    !currentDcc.IsTheSame(
                    executingHardwareConfiguration.Dcc.DllPath,
                    executingHardwareConfiguration.Dcc.ResourceString))
                {
                    ReleaseDccAndClearDutGroups();
                }

                if (currentDcc == null)
                {
                    ReportProgress("Creating Device Connection Control...", -1);
                    currentDcc = new MaestroDCC(
                        executingHardwareConfiguration.Dcc.DllPath,
                        executingHardwareConfiguration.Dcc.ResourceString);
                    currentDcc.Initialise();
                }

                executionMutex.WaitOne();
                if (executionState == ExecutionState.Aborting)
                {
                    executionMutex.ReleaseMutex();
                    return;
                }
                executionMutex.ReleaseMutex();

                // Configure Fixture Control:
                if (inPingPongMode && fixtureControlDllName != null)
                {
                    ReportProgress("Configuring Fixture Control...", -1);

                    uint dutCount = 0;
                    foreach (int dut in executingEnabledDutList)
                    {
                        if (dut > dutCount)
                        {
                            dutCount = (uint)dut;
                        }
                    }

                    // Sized by the number of enabled DUTs.
                    fixtureControl = new FixtureControl(
                        fixtureControlDllName, 
                        fixtureControlResourceString, 
                        (uint)(executingEnabledDutList.Count));
                }
                else
                {
                    fixtureControl = null;
                }

                // Configure DUT Manager:
                ReportProgress("Configuring DUT Manager...", -1);
                // Groups must be built after PSU, switch and DCC, which their DUT managers
                // receive.
                CreateDutGroups();
                foreach (DutGroup group in currentDutGroups)
                {
                    group.Initialise(fixtureControl);
                }


                executionMutex.WaitOne();
                if (executionState == ExecutionState.Aborting)
                {
                    executionMutex.ReleaseMutex();
                    return;
                }
                executionMutex.ReleaseMutex();

                

                // Initialise DUT prior to downloading test plan:
                executionMutex.WaitOne();
                if (executionState == ExecutionState.Aborting)
                {
                    executionMutex.ReleaseMutex();
                    return;
                }
                // The state changes inside the same lock as the abort check, so an abort cannot
                // slip between them.
                executionState = ExecutionState.Loading;
                executionMutex.ReleaseMutex();

                if (reloadTestPlan)
                {
                    ReportProgress("Loading Test Plan...", -1);
                    // Only the selected plan's file is loaded; every plan in the set is then
                    // recorded with its current write time.
                    executor.LoadTestPlan(executingTestPlan.Filename);
                    currentLoadedTestPlans.Clear();
                    foreach (TestPlan tp in testPlansToBeLoaded)
                    {
                        currentLoadedTestPlans.Add(tp.Filename, new TestPlanFile(tp.Filename));
                    }
                    reloadTestPlan = false;
                }

                executionMutex.WaitOne();
                if (executionState == ExecutionState.Aborting)
                {
                    executionMutex.ReleaseMutex();
                    return;
                }
                executionState = ExecutionState.Executing;
                executionMutex.ReleaseMutex();

                // Created once and kept, so the same delegate instance is installed on every run.
                if (qAlignCallback == null)
                {
                    qAlignCallback = new MaestroDllInterface.afPtQAlign_DutAlignmentComplete_Callback_t(QAlignCallback);
                }
                // Cleared before installing so the userData indexes given to the callbacks start
                // at 0.
                qAlignNvOptions.Clear();
                InstallQAlignCallbacks(executingTestPlan, qAlignCallback);
                // Tells the finally block that callbacks must be uninstalled.
                testPlanAlignCallbackInstalled = true;

                executor.InitialiseStopOnFaultAndRetry(
                    executingExecutionSettings.EnableStopOnFault,
                    executingExecutionSettings.StopOnFaultCount,
                    executingExecutionSettings.EnableRetry,
                    executingExecutionSettings.MaxRetries,
                    executingExecutionSettings.RetryDelay,
                    executingExecutionSettings.RetryControlDll,
                    executingExecutionSettings.RetryControlDllInitString,
                    executingExecutionSettings.SuppressRetryAfterStopOnFault);

                executor.InitialiseVstSelfCal(
                    executingHardwareConfiguration.VstSelfCalMode,
                    executingHardwareConfiguration.VstSelfCalTempDelta,
                    vstSelfCalStatusCallback,
                    System.IntPtr.Zero);

                if (PingPongModeConfigured != null)
                {
                    bool ppMode = inPingPongMode;
                    List<int> primaryDutList = new List<int>();

                    foreach (DutGroup group in currentDutGroups)
                    {
                        List<int> duts = group.EnabledDuts;
                        if (duts.Count > 0)
                        {
                            primaryDutList.Add(duts[0]);
                        }
                    }
                    PingPongModeConfigured(this, ppMode, primaryDutList);
                }

                // From here the fixture can signal DUTs as ready, which may raise AutoStart.
                if (fixtureControl != null)
                {
                    fixtureControl.InstallReadyToStartCallback(readyToStartCallback);
                }

                // Loop through repeated executions
                while (true)
                {
                    DutGroup group;

                    // Wait in PingPong mode until we are ready to start testing
                    if (inPingPongMode)
                    {
                        // Marks the run as Waiting so an abort in this phase takes the branch that
                        // only wakes this thread.
                        executionMutex.WaitOne();
                        if (executionState == ExecutionState.Aborting)
                        {
                            executionMutex.ReleaseMutex();
                            return;
                        }
                        executionState = ExecutionState.Waiting;
                        executionMutex.ReleaseMutex();

                        ReportProgress("Waiting to start testing...", -1);
                        // Returns when a group is queued or an abort sets the event.
                        dutReady.WaitOne();
                        executionMutex.WaitOne();
                        if (executionState == ExecutionState.Aborting)
                        {
                            executionMutex.ReleaseMutex();
                            return;
                        }
                        executionState = ExecutionState.Executing;
                        executionMutex.ReleaseMutex();

                        lock (dutGroupSyncObject)
                        {
                            // The event can be set by an abort or left set with nothing queued;
                            // with an empty queue the loop goes back to waiting, where an abort is
                            // seen.
                            if (dutReadyQueue.Count == 0)
                            {
                                continue;
                            }
                            group = dutReadyQueue[0];
                            dutReadyQueue.RemoveAt(0);
                            // The event is reset only when the last queued group is taken, so
                            // further groups keep it signalled.
                            if (dutReadyQueue.Count == 0)
                            {
                                dutReady.Reset();
                            }
                        }
                    }
                    else
                    {
                        if (currentDutGroups.Count > 0)
                        {
                            group = currentDutGroups[0];

                            // Outside ping-pong mode comms start synchronously here, and failures
                            // reach the outer catch.
                            ReportProgress("Initializing DUT Communications...", -1);
                            DisplayDutStatus(group.EnabledDuts, ProductionDUTControl.DutTestStatus.InitialisingComms);
                            group.InitComms(null);
                        }
                        else
                        {
                            // With no groups there is nothing to test, so the run ends as aborted.
                            executionMutex.WaitOne();
                            executionState = ExecutionState.Aborting;
                            executionMutex.ReleaseMutex();
                            return;
                        }
                    }

                    executionMutex.WaitOne();
                    if (executionState == ExecutionState.Aborting)
                    {
                        executionMutex.ReleaseMutex();
                        // In ping-pong mode the group's comms stay open here; the abort handling
                        // in the finally block closes only queued groups.
                        if (!inPingPongMode)
                        {
                            group.CloseComms();
                        }
                        return;
                    }
                    executionMutex.ReleaseMutex();


                    // DUT user properties have been interactively set, but we need to load them into the registry
                    // for retrieval from the User Data test operation
                    Dictionary<string, string>[] dutUserProps = RecentItemsList.GetRecentItemsList().LastUserPropertyValues;
                    // Publishes this group's DUT property values to the registry for the User Data
                    // test operation.
                    if (dutUserProps != null)
                    {
                        UpdateRegistryUserProperties(executingDutManagerConfiguration, dutUserProps, group.EnabledDuts);
                    }


                    // Configure Test Control for this pass:
                    if (testControlDllName != null)
                    {
                        ReportProgress("Configuring Test Control...", -1);
                        // A new test control is created for each group pass, sized by the group's
                        // DUT count, and destroyed after the pass.
                        testControl = new TestControl(testControlDllName, group.DutCount, testControlResourceString);
                    }
                    else
                    {
                        testControl = null;
                    }
                    
                    // Running:
                    abortExecutionMessage = null;
                    // Shows 0% before the executor reports its own progress.
                    ReportProgress(0, 100, System.IntPtr.Zero);
                    executor.InstallProgressCallback(progressCallback, System.IntPtr.Zero);

                    for (int iteration = 0; iteration < executionLoopCount; iteration++)
                    {
                        // Every iteration after the first waits for any self-calibration to finish
                        // and then for the configured delay, checking for an abort every 100 ms;
                        // e.g. with a 5 s delay it polls about 50 times.
                        if (iteration > 0)
                        {
                            DateTime startTime = DateTime.Now;
                            vstSelCalibrationIdleEvent.WaitOne();
                            while (true)
                            {
                                executionMutex.WaitOne();
                                if (executionState == ExecutionState.Aborting)
                                {
                                    executionMutex.ReleaseMutex();
                                    return;
                                }
                                executionMutex.ReleaseMutex();

                                if (DateTime.Now >= startTime + executionDelay)
                                {
                                    break;
                                }

                                executionMutex.WaitOne();
                                executionState = ExecutionState.Waiting;
                                executionMutex.ReleaseMutex();

                                TimeSpan delay = (startTime + executionDelay) - DateTime.Now;

                                ReportProgress(
                                    string.Format(
                                    "Waiting {0}...",
                                    TypeConversion.FormatTimeSpan(delay, false)),
                                    -1);

                                Thread.Sleep(100);
                            }

                            // Goes back to Executing only if still Waiting, so an abort state set
                            // meanwhile is kept.
                            executionMutex.WaitOne();
                            if (executionState == ExecutionState.Waiting)
                            {
                                executionState = ExecutionState.Executing;
                            }
                            executionMutex.ReleaseMutex();

                            ReportProgress("Initializing DUT Communications...", -1);
                            DisplayDutStatus(group.EnabledDuts, ProductionDUTControl.DutTestStatus.InitialisingComms);
                            // The previous iteration's finally closed the comms, so they are
                            // opened again for this one.
                            group.InitComms(null);
                            ReportProgress(0, 100, System.IntPtr.Zero);
                        }

                        // Call the test control OnStartDut methods:
                        if (!group.TestControlOnStart(testControl, mainForm, forceAbortOnTestControlError))
                        {
                            // The user declined to continue after test control errors, so the
                            // remaining iterations for this group are skipped.
                            group.CloseComms();
                            break;
                        }

                        executionMutex.WaitOne();
                        if (executionState == ExecutionState.Aborting)
                        {
                            executionMutex.ReleaseMutex();
                            group.CloseComms();
                            return;
                        }
                        executionMutex.ReleaseMutex();

                        dutContexts.Clear();
                        // Subscribed only for this pass so dutContexts collects just the contexts
                        // created by this run.
                        executingScreenResultWriter.NewDutContext += new NewDutContextEventHandler(executingScreenResultWriter_NewDutContext);

                        if (LoopExecutionStarted != null)
                        {
                            LoopExecutionStarted(this, iteration, executionLoopCount, group.EnabledDuts);
                        }
                        // Set after the event so the finally block can raise the matching
                        // LoopExecutionComplete if this pass fails.
                        loopExecutionStarted = true;
                        executingScreenResultWriter.StartExecution(iteration == 0, executionLoopCount, group.EnabledDuts);
                        try
                        {
                            // The first iteration is flagged to the executor as first.
                            executor.RunTestPlan(iteration == 0, group.DutManager);
                        }
                        catch (Exception ex)
                        {
                            // In ping-pong mode a failure is shown for this group and the loop
                            // goes on with other groups; otherwise it propagates to the outer
                            // catch.
                            if (inPingPongMode)
                            {
                                executionMutex.WaitOne();
                                if (executionState == ExecutionState.Aborting)
                                {
                                    executionMutex.ReleaseMutex();
                                    return;
                                }
                                executionMutex.ReleaseMutex();
                                DisplayExecutionException(ex,group);
                            }
                            else
                            {
                                throw;
                            }
                        }
                        finally
                        {
                            // Know, because of MaestroDutManager usage, that this thread is the only one affected by 
                            // possible dut manager aborts, do this after exception handler in case of exception aborting DUT(s)
                            bool aborted;
                            aborted = (executionState == ExecutionState.Aborting ||
                                                        executionState == ExecutionState.AbortingDutGroup);
                            
                            // Call the test control OnEndDut methods:
                            group.TestControlOnEnd(testControl, dutContexts, aborted, mainForm);
                            dutContexts.Clear();

                            // Removing a new delegate for the same instance method removes the one
                            // added before the pass.
                            executingScreenResultWriter.NewDutContext -= new NewDutContextEventHandler(executingScreenResultWriter_NewDutContext);
                            group.CloseComms();
                        }
                        // Cleared only after a normal finish of the pass; after a propagated
                        // exception it stays set for the outer finally.
                        loopExecutionStarted = false;


                        if (LoopExecutionComplete != null)
                        {
                            bool aborted;
                            executionMutex.WaitOne();
                            aborted = (executionState == ExecutionState.Aborting ||
                                                        executionState == ExecutionState.AbortingDutGroup);
                            executionMutex.ReleaseMutex();

                            MaestroExecutor.TimerData executionTime = executor.GetExecutionTime();
                            MaestroExecutor.TimerData dutControlTime = executor.GetDutControlTime();
                            MaestroExecutor.TimerData resultWritingTime = executor.GetResultsWritingTime();

                            LoopExecutionComplete(this, aborted, executionTime, dutControlTime, resultWritingTime, isInitialExecutionTime);
                        }
                        
                        // A group abort ends the remaining iterations for this group only; in
                        // ping-pong mode the outer loop then waits for the next group.
                        if (executionState == ExecutionState.AbortingDutGroup)
                        {
                            break;
                        }
                    }

                    // Clean up test control:
                    if (testControl != null)
                    {
                        testControl.Destroy();
                        testControl = null;
                    }
                    // Outside ping-pong mode a single group pass is the whole run.
                    if (!inPingPongMode)
                    {
                        break;
                    }
                }
                executionMutex.WaitOne();
                if (executionState == ExecutionState.Aborting)
                {
                    executionMutex.ReleaseMutex();
                    // Turns a run aborted after the loop into an exception so it is reported in
                    // the catch below.
                    throw new ApplicationException("Execution Aborted");
                }
                executionMutex.ReleaseMutex();

            }
            catch (Exception ex)
            {
                DisplayExecutionException(ex);
            }
            finally
            {
                // Waits until no group is still starting comms; the event wait doubles as a 100 ms
                // sleep that can return early.
                while (true)
                {
                    lock (dutGroupSyncObject)
                    {
                        // Wait for dut groups initialising
                        if (dutInitialisingList.Count == 0)
                        {
                            break;
                        }
                    }
                    dutReady.WaitOne(100);
                }
                // Waits until groups aborted during their comms start have been closed by their
                // callbacks.
                while (true)
                {
                    lock (dutGroupSyncObject)
                    {
                        // Wait for dut groups aborting initialisation
                        if (dutAbortInitialisationList.Count == 0)
                        {
                            break;
                        }
                    }
                    Thread.Sleep(100);
                }

                // Groups queued but never tested still have open comms, so they are closed here.
                lock (dutGroupSyncObject)
                {
                    // close dut groups not in execution
                    while (dutReadyQueue.Count != 0)
                    {
                        DutGroup group = dutReadyQueue[0];
                        dutReadyQueue.RemoveAt(0);

                        group.CloseComms();
                    }
                }

                if (fixtureControl != null)
                {
                    fixtureControl.Destroy();
                    fixtureControl = null;
                }


                // Uninstalls by installing a null callback for the same QAlign groups.
                if (testPlanAlignCallbackInstalled)
                {
                    try
                    {
                        InstallQAlignCallbacks(executingTestPlan, null);
                    }
                    catch (Exception ex)
                    {
                        DisplayExecutionException(ex);
                    }
                }

                // ensure that LoopExecutionComplete is always called if LoopExecutionStarted has been called
                if (loopExecutionStarted)
                {
                    if (LoopExecutionComplete != null)
                    {
                        bool aborted;
                        executionMutex.WaitOne();
                        aborted = (executionState == ExecutionState.Aborting ||
                                                    executionState == ExecutionState.AbortingDutGroup);
                        executionMutex.ReleaseMutex();

                        MaestroExecutor.TimerData executionTime = executor.GetExecutionTime();
                        MaestroExecutor.TimerData dutControlTime = executor.GetDutControlTime();
                        MaestroExecutor.TimerData resultWritingTime = executor.GetResultsWritingTime();

                        LoopExecutionComplete(this, aborted, executionTime, dutControlTime, resultWritingTime, isInitialExecutionTime);
                    }
                }
                else if (!inPingPongMode)
                {
                    ExecutionControl.DutExecutionStatus dutExecutionStatus = ExecutionControl.DutExecutionStatus.None;
                    if (executionState == ExecutionState.Aborting)
                    {
                        dutExecutionStatus = ExecutionControl.DutExecutionStatus.Aborted;
                    
                        foreach (DutGroup dutGroup in currentDutGroups)
                        {
                            SetDutStatus(dutGroup.EnabledDuts,
                                         ProductionDUTControl.DutTestStatus.ExecutionStatus,
                                         dutExecutionStatus);
                        }
                    }
                }
                if (inPingPongMode)
                {
                    // Update pingpong mode - Indicate we aren't in ping pong mode anymore
                    // (we are calling this second time, after the wait to indicate ping pong mode 
                    // is finished)
                    if (PingPongModeConfigured != null)
                    {
                        List<int> primaryDutList = new List<int>();

                        foreach (DutGroup group in currentDutGroups)
                        {
                            List<int> duts = group.EnabledDuts;
                            if (duts.Count > 0)
                            {
                                primaryDutList.Add(duts[0]);
                            }
                        }
                        PingPongModeConfigured(this, false, primaryDutList);
                    }
                }
                // Complete the execution thread
                CompleteExecutionThread();
            }
        }

        /// <summary>
        /// Collects the screen result writer's DUT contexts during a test pass.
        /// </summary>
        private void executingScreenResultWriter_NewDutContext(object sender, ScreenResultWriter.DutContext dut)
        {
            dutContexts.Add(dut);
        }

        /// <summary>
        /// Splits the enabled DUTs into groups, builds a DUT manager per group and merges them into
        /// currentDutGroups, reusing existing groups whose managers match. Outside ping-pong mode
        /// there is one group with all DUTs; otherwise group size comes from either a fixed
        /// DUTs-per-group setting or the group count rounded up.
        /// </summary>
        private void CreateDutGroups()
        {
            DutManagerConfiguration dutManagerConfiguration = executingDutManagerConfiguration;
            PsuControlConfiguration psuControlConfiguration = executingPsuControlConfiguration;
            HardwareConfiguration.DccConfiguration dccConfiguration = executingHardwareConfiguration.Dcc;
            ProductionModeSettings prodSettings = executingProductionModeSettings;
            List<int> enabledDuts = executingEnabledDutList;
            MaestroPSUControl mPsuControl = currentPSUControl;
            MaestroSwitchControl mSwitchControl = currentSwitchControl;
            MaestroDCC mDcc = currentDcc;

            List<DutGroup> groups = new List<DutGroup>();

            bool autoPsuControl = false;
            int powerOnDelay = 0;
            int commsRetryCount = 0;
            int commsRetryDelay = 0;
            afPt_DccCtrlExtAddrSource_t dccCtrlExtAddrSource = 
                dccConfiguration.DccCtrlExtAddrSource;

            if (psuControlConfiguration != null)
            {
                autoPsuControl = psuControlConfiguration.AutoPsuControl;
                powerOnDelay = psuControlConfiguration.PowerOnDelay;
                commsRetryCount = psuControlConfiguration.CommsRetryCount;
                commsRetryDelay = psuControlConfiguration.CommsRetryDelay;
            }

            List<uint> groupEndIndexes = new List<uint>();

            // Each DUT goes into the first group whose end index is at least its DCC index, so
            // groupEndIndexes must be ascending.
            if (!inPingPongMode)
            {
                groups.Add(new DutGroup(dutManagerConfiguration.DllPath, autoPsuControl, powerOnDelay, commsRetryCount, commsRetryDelay, dccCtrlExtAddrSource));
                groupEndIndexes.Add((uint)(dutManagerConfiguration.Duts.Count - 1));
            }
            else if (prodSettings.IncludeDisabledDuts)
            {
                int totalDutCount = dutManagerConfiguration.Duts.Count;
                uint endIndex = 0;
                uint groupSize;

                if (prodSettings.UseNumDutsPerGroup)
                {
                    groupSize = prodSettings.NumDutsPerGroup;
                }
                else
                {
                    groupSize = ((uint)(dutManagerConfiguration.Duts.Count + prodSettings.NumDutGroups - 1)) / prodSettings.NumDutGroups;
                }

                for (; endIndex < totalDutCount; endIndex += groupSize)
                {
                    groups.Add(new DutGroup(
                        dutManagerConfiguration.DllPath,
                        autoPsuControl,
                        powerOnDelay,
                        commsRetryCount,
                        commsRetryDelay,
                        dccCtrlExtAddrSource));
                    groupEndIndexes.Add(endIndex+groupSize-1);
                }
            }
            else
            {
                int totalDutCount = enabledDuts.Count;
                int groupIndex = 0;
                uint groupSize;

                if (prodSettings.UseNumDutsPerGroup)
                {
                    groupSize = prodSettings.NumDutsPerGroup;
                }
                else
                {
                    groupSize = ((uint)(totalDutCount + prodSettings.NumDutGroups - 1)) / prodSettings.NumDutGroups;
                }

                for (; groupIndex < totalDutCount; groupIndex += (int)groupSize)
                {
                    groups.Add(new DutGroup(
                        dutManagerConfiguration.DllPath,
                        autoPsuControl,
                        powerOnDelay,
                        commsRetryCount,
                        commsRetryDelay,
                        dccCtrlExtAddrSource));
                    int highestIndex = groupIndex + (int)groupSize - 1;
                    if (highestIndex >= enabledDuts.Count)
                    {
                        highestIndex = enabledDuts.Count - 1;
                    }
                    groupEndIndexes.Add((uint)enabledDuts[highestIndex]);
                }
            }

            // Enabled DUT indexes at or beyond the configured DUT count are skipped.
            foreach (int dccIndex in enabledDuts)
            {
                if (dccIndex < dutManagerConfiguration.Duts.Count)
                {

                    DutManagerConfiguration.DutConfiguration dutConfig = dutManagerConfiguration.Duts[dccIndex];
                    List<DutDefinition.PortDefinition> portDefinitions = new List<DutDefinition.PortDefinition>();
                    foreach (DutManagerConfiguration.DutPortConfiguration port in dutConfig.Ports)
                    {
                        int devicePort = 0;
                        // An empty device port means port 0.
                        if (!string.IsNullOrEmpty(port.DevicePort) && !int.TryParse(port.DevicePort, out devicePort))
                        {
                            // shouldn't happen due to previous checks...
                            throw new ApplicationException(
                                string.Format("Illegal Device Port Index: {0}", port.DevicePort));
                        }

                        // With port names the DCC port is passed as its name; otherwise it must
                        // parse as an integer.
                        if (dutConfig.UsingPortNames)
                        {
                            portDefinitions.Add(
                                new DutDefinition.PortDefinition(port.DccPort, devicePort, port.PortType));
                        }
                        else
                        {
                            int dccPort = 0;
                            if (!int.TryParse(port.DccPort, out dccPort))
                            {
                                // shouldn't happen due to previous checks...
                                throw new ApplicationException(
                                    string.Format("Illegal DCC Port Index: {0}", port.DccPort));
                            }
                            portDefinitions.Add(new DutDefinition.PortDefinition(dccPort, devicePort, port.PortType));
                        }
                    }

                    // PSU and DUT ids default to the DCC index unless the configuration sets them.
                    int psuId = dccIndex;
                    int dutId = dccIndex;

                    if (dutConfig.HasPsuId)
                    {
                        psuId = dutConfig.PsuId;
                    }
                    if (dutConfig.HasDutId)
                    {
                        dutId = dutConfig.DutId;
                    }
                    DutDefinition dutDefinition = new DutDefinition(dutConfig.ResourceString, portDefinitions.ToArray(), psuId, dutId);
                    for (int groupIndex = 0; groupIndex < groupEndIndexes.Count; groupIndex++)
                    {
                        if (dccIndex <= groupEndIndexes[groupIndex])
                        {
                            groups[groupIndex].AddDutDefinition(dccIndex, dutDefinition);
                            break;
                        }
                    }
                }
            }

            // Remove empty groups:
            List<DutGroup> groupsToBeExamined = new List<DutGroup>(groups);
            foreach (DutGroup group in groupsToBeExamined)
            {
                if (group.DutCount == 0)
                {
                    groups.Remove(group);
                }
            }

            // Create DUT Mangers in correct order (PSU Control and DCC must be created first)
            foreach (DutGroup group in groups)
            {
                group.CreateDutManager(mPsuControl, mDcc, mSwitchControl);
            }

            // Release unused DUT Managers
            while (groups.Count < currentDutGroups.Count)
            {
                DutGroup currentGroup = currentDutGroups[groups.Count];
                currentGroup.DutManager.DestroyObject();
                currentDutGroups.Remove(currentGroup);
            }
            

            // Reuse existing groups, if not recreated by the above methods otherwise
            for (int groupIndex = 0; groupIndex < groups.Count; groupIndex++)
            {
                DutGroup newGroup = groups[groupIndex];

                if (groupIndex < currentDutGroups.Count)
                {
                    if (!newGroup.IsTheSame(currentDutGroups[groupIndex]))
                    {
                        currentDutGroups[groupIndex].DutManager.DestroyObject();
                        currentDutGroups[groupIndex] = newGroup;
                    }
                    else
                    {
                        newGroup.DutManager.DestroyObject();
                    }
                 }
                else
                {
                    currentDutGroups.Add(newGroup);
                }
            }
        }

        /// <summary>
        /// Called before the PSU control is replaced so DUT managers drop their reference to it.
        /// </summary>
        public void InvalidatePSUControl()
        {
            foreach (DutGroup group in currentDutGroups)
            {
                group.DutManager.InvalidatePSUControl();
            }
        }
        public void InvalidateSwitchControl()
        {
            foreach (DutGroup group in currentDutGroups)
            {
                group.DutManager.InvalidateSwitchControl();
            }
        }

        /// <summary>
        /// Failures are ignored, so a PSU DLL without this callback still runs.
        /// </summary>
        private void InstallPSUCallback()
        {
            try
            {
                if (executingPsuControlConfiguration != null)
                {
                    string psuDllPath = executingPsuControlConfiguration.DllPath;
                    if (psuDllPath != null && psuDllPath.Length > 0)
                    {
                        PSUControlInterface.InstallPsuStateCallback(psuDllPath, psuStateCallback);
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Called when a DUT's PSU must be switched by hand. The lock lets only one request run at
        /// a time; the dialog runs on the UI thread and the result is True only if the operator
        /// pressed OK.
        /// </summary>
        private AFBOOL PsuStateCallback(int dutIndex, AFBOOL psuOn)
        {
            lock (psuLockObject)
            {
                psuStateChangeStatus = AFBOOL.False;
                if (mainForm.InvokeRequired)
                {
                    AutoResetEvent doneEvent = new AutoResetEvent(false);
                    mainForm.Invoke(new PsuStateCallbackHandler(ProcessPsuStateCallback), new object[] { dutIndex, psuOn, doneEvent });
                    doneEvent.WaitOne();
                }
                else
                {
                    ProcessPsuStateCallback(dutIndex, psuOn, null);
                }

                return psuStateChangeStatus;
            }
        }

        /// <summary>
        /// Writes its answer to psuStateChangeStatus and then sets doneEvent when one was given.
        /// </summary>
        private void ProcessPsuStateCallback(
            int psuId,
            AFBOOL psuOn,
            AutoResetEvent doneEvent)
        {
            string info;
            if (psuOn == AFBOOL.True)
            {
                info = string.Format("Please apply power to DUT using PSU #{0}", psuId);
            }
            else
            {
                info = string.Format("Please remove power from DUT using PSU #{0}", psuId);
            }

            if (MessageBox.Show(mainForm, info, "PSU Control", MessageBoxButtons.OKCancel) == DialogResult.OK)
            {
                psuStateChangeStatus = AFBOOL.True;
            }
            else
            {
                psuStateChangeStatus = AFBOOL.False;
            }

            if (doneEvent != null)
            {
                doneEvent.Set();
            }
        }

        /// <summary>
        /// Raised by the fixture; marks the DUT ready in its group and raises AutoStart once every
        /// DUT of that group is ready, e.g. for a group of DUTs 4 and 5 the second signal triggers
        /// it.
        /// </summary>
        private void FixtureControl_ReadyToStart(uint dutIndex)
        {
            foreach (DutGroup group in currentDutGroups)
            {
                if (group.EnabledDuts.Contains((int)dutIndex))
                {
                    group.SignalDutReadyToTest((int)dutIndex);
                    if (group.AllDutsReady)
                    {
                        if (AutoStart != null)
                        {
                            AutoStart((int)dutIndex);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// With no executor nothing is installed.
        /// </summary>
        private void InstallQAlignCallbacks(TestPlan testPlan, MaestroDllInterface.afPtQAlign_DutAlignmentComplete_Callback_t callback)
        {
            if (executor == null)
            {
                // Integrity check
                return;
            }
            InstallQAlignCallbacks(testPlan, callback, new List<uint>());
        }

        /// <summary>
        /// Walks the plan tree and installs a callback for each enabled QAlign test group whose NV
        /// write mode is not NoWrite. Its position is the list of child indexes from the root; e.g.
        /// a QAlign at child 1 of a sub-plan at child 2 gets [2, 1]. Every child counts towards the
        /// index, including tests of other types.
        /// </summary>
        private void InstallQAlignCallbacks(
            TestPlan parentTestPlan, 
            MaestroDllInterface.afPtQAlign_DutAlignmentComplete_Callback_t callback,
            List<uint> indexes)
        {
            uint i = 0;

            foreach (TestPlanNodeBase node in parentTestPlan.Children)
            {
                TestPlan subPlan = node as TestPlan;
                TestPlanInclude include = node as TestPlanInclude;
                // An include is walked as the plan it pulls in, as the engine indexes it.
                TestPlan plan = include != null ? include.IncludedTestPlan : subPlan;
                if (subPlan != null || include != null)
                {
                    List<uint> subIndexes = new List<uint>(indexes);
                    subIndexes.Add(i);
                    InstallQAlignCallbacks(
                        plan,
                        callback,
                        subIndexes);
                }
                else
                {
                    TestGroup testGroup = node as TestGroup;
                    if (testGroup != null &&
                        (testGroup.Type.CustomType == CustomType.None) &&
                        (testGroup.Type.TypeName == "QAlign") && testGroup.Enabled)
                    {
                        TestGroup.QAlignNvOptionHolder options = testGroup.QAlignNvOptions;
                        if (options.Mode != NVWriteMode.NoWrite)
                        {
                            List<uint> subIndexes = new List<uint>(indexes);
                            subIndexes.Add(i);
                            IntPtr userData = IntPtr.Zero;

                            if (callback != null)
                            {
                                // userData is this options entry's index in qAlignNvOptions, which
                                // QAlignCallback converts back.
                                userData = new IntPtr(qAlignNvOptions.Count);
                                qAlignNvOptions.Add(options);
                                // An NV writer DLL is required only when installing; uninstalling
                                // with a null callback skips the check.
                                if (executingDutManagerConfiguration.NvWriterDllPath == null ||
                                    executingDutManagerConfiguration.NvWriterDllPath.Length == 0)
                                {
                                    throw new ApplicationException("DUT Manager NV Writer DLL must be defined");
                                }
                            }
                            
                            executor.InstallQAlignCallback(
                                subIndexes,
                                callback,
                                userData,
                                executingDutManagerConfiguration.NvWriterResourceString);
                        }
                    }
                }
                i++;
            }
        }

        /// <summary>
        /// Called per DUT after alignment; writes NV data through the NV writer DLL using the
        /// options registered for this callback. Returns 0 when nothing needs writing or on
        /// success, the writer's status when non-zero, and -1 on any exception.
        /// </summary>
        private int QAlignCallback(
            string resourceString, 
            IntPtr tgHandle, 
            int dutIndex,
            IntPtr qmslHandle,
            System.IntPtr userData)
        {
            string nvWriterDllPath;
            TestGroup.QAlignNvOptionHolder options = null;

            try
            {

                lock (callbackSyncObject)
                {
                    int callbackIndex = userData.ToInt32();
                    // An index outside the list means no options were registered for it, so
                    // nothing is written.
                    if (callbackIndex < 0 || callbackIndex >= qAlignNvOptions.Count)
                    {
                        return 0;
                    }
                    options = qAlignNvOptions[callbackIndex];
                    if (options == null || options.Mode == NVWriteMode.NoWrite)
                    {
                        return 0;
                    }
                    nvWriterDllPath = executingDutManagerConfiguration.NvWriterDllPath;
                }

                // Called outside the lock so slow writes for several DUTs do not block each other
                // on it.
                int status = QAlignNvInterface.WriteNVData(
                    nvWriterDllPath, 
                    dutIndex, 
                    tgHandle, 
                    qmslHandle, 
                    resourceString, 
                    options.UserData);

                if (status != 0)
                {
                    return status;
                }
            }
            catch
            {
                return -1;
            }

            return 0;

        }


        /// <summary>
        /// Marshalled to the main form because the error log is a form.
        /// </summary>
        private void UpdateErrorLog(object o, bool suppressAutoDisplay)
        {
            if (mainForm.InvokeRequired)
            {
                mainForm.Invoke(new UpdateErrorLogDelegate(UpdateErrorLog), new object[] { o, suppressAutoDisplay });
            }
            else
            {
                errorLogForm.AddError(o,suppressAutoDisplay);
            }
        }


        /// <summary>
        /// Sets the abort state and tells the UI; during Initialising, Loading, Waiting or an
        /// earlier group abort only the state changes, while during Executing or Aborting the
        /// executor is also told to abort. In ping-pong mode a full abort also wakes the run loop
        /// waiting on dutReady.
        /// </summary>
        private void AbortExecutionThread()
        {
            try
            {
                executionMutex.WaitOne();
                // Nothing runs while idle, so there is nothing to abort.
                if (executionState == ExecutionState.Idle)
                {
                    executionMutex.ReleaseMutex();
                    return;
                }

                switch (executionState)
                {
                    case ExecutionState.Initialising:
                    case ExecutionState.Loading:
                    case ExecutionState.AbortingDutGroup:
                    case ExecutionState.Waiting:
                    
                        if (abortCurrentDutOnly)
                        {
                            // ReportProgress takes executionMutex again; this works because a
                            // Mutex can be re-entered by the thread that owns it.
                            ReportProgress("Aborting DUT Group...", -1);
                            executionState = ExecutionState.AbortingDutGroup;
                        }
                        else
                        {
                            ReportProgress("Aborting...", -1);
                            executionState = ExecutionState.Aborting;
                        }
                        // Released before OnAbortExecution, which waits on the UI thread through
                        // Invoke, so the UI thread can take the mutex meanwhile.
                        executionMutex.ReleaseMutex();
                    
                        OnAbortExecution();
                        if (inPingPongMode && !abortCurrentDutOnly)
                        {
                            dutReady.Set();
                        }
                        break;
                    
                    default:


                        if (abortCurrentDutOnly)
                        {
                            ReportProgress("Aborting DUT Group...", -1);
                            executionState = ExecutionState.AbortingDutGroup;
                        }
                        else
                        {
                            ReportProgress("Aborting...", -1);
                            executionState = ExecutionState.Aborting;
                        }
                        executionMutex.ReleaseMutex();
                        
                        OnAbortExecution();

                        if (executor != null)
                        {
                            executor.AbortExecution();
                        }
                        if (inPingPongMode && !abortCurrentDutOnly)
                        {
                            dutReady.Set();
                        }
                        break;
                } 
            }
            catch (Exception ex)
            {
                DisplayExecutionException(ex);
            }
        }

        #endregion


        #region AbortingExecution Event

        public event AbortingExecutionDelegate AbortingExecution;

        #endregion


        #region OnAbortExecution Event Method

        /// <summary>
        /// Raises AbortingExecution on the main form's thread.
        /// </summary>
        private void OnAbortExecution()
        {
            if (mainForm.InvokeRequired)
            {
                mainForm.Invoke(
                    new AbortingExecutionDelegate(OnAbortExecution), 
                    new object[] { });
            }
            else
            {
                if (AbortingExecution != null)
                {
                    AbortingExecution();
                }
            }
        }

        #endregion


        #region DisplayExecutionException Method

        private void DisplayExecutionException(Exception ex)
        {
            DisplayExecutionException(ex,null);
        }
        /// <summary>
        /// Shows an exception in the error log and the main form, prefixed with the group's DUTs,
        /// e.g. "DUT #3: " or "DUTs #0,2: ". While aborting, a MaestroException with error code -64
        /// is not shown. An error log exception with several errors is replaced by a summary and
        /// each error is logged with auto display enabled.
        /// </summary>
        private void DisplayExecutionException(Exception ex, DutGroup group)
        {
            if (mainForm.InvokeRequired)
            {
                mainForm.Invoke(new DisplayExecutionExceptionDelegate(DisplayExecutionException), new object[] { ex, group });
            }
            else
            {
                string dutString = "";
                if (group != null)
                {
                    foreach (int index in group.EnabledDuts)
                    {
                        if (dutString.Length != 0)
                        {
                            dutString += ",";
                        }
                        dutString += index.ToString();
                    }
                    if (group.EnabledDuts.Count < 2)
                    {
                        dutString = "DUT #" + dutString + ": ";
                    }
                    else
                    {
                        dutString = "DUTs #" + dutString + ": ";
                    }
                }

                // When an abort message is set, it becomes the shown message with the original
                // exception as inner exception.
                if (executionState == ExecutionState.Aborting && abortExecutionMessage != null)
                {
                    ex = new ApplicationException(dutString+abortExecutionMessage, ex);
                }

                MaestroException maestroException = ex as MaestroException;

                if (executionState == ExecutionState.Aborting || executionState == ExecutionState.AbortingDutGroup)
                {
                    if (maestroException != null && maestroException.ErrorCode == -64)
                    {
                        return;
                    }
                }
                bool suppressAutoDisplay = true;

                MaestroErrorLogException maestroErrorLogException = ex as MaestroErrorLogException;
                if (maestroErrorLogException != null)
                {
                    if (maestroErrorLogException.Errors != null)
                    {
                        if (maestroErrorLogException.Errors.Length > 1)
                        {
                            // Can only report the first error here as MessageBox
                            // shows only first error in main exception!
                            ex = new ApplicationException(dutString+"Multiple errors occurred - see Status Window", ex);
                            suppressAutoDisplay = false;
                        }
                        foreach (string error in maestroErrorLogException.Errors)
                        {
                            UpdateErrorLog(dutString + error, suppressAutoDisplay);
                        }
                    }
                }
                else
                {
                    UpdateErrorLog(dutString + ex.Message, suppressAutoDisplay);
                }
                mainForm.DisplayExecutionException(ex, dutString);
            }
        }
        #endregion


        #region CompleteExecutionThread Method

        /// <summary>
        /// Reads the abort state, waits for any self-calibration to end and then finishes on the UI
        /// thread; a group-only abort does not count as aborted.
        /// </summary>
        private void CompleteExecutionThread()
        {
            executionMutex.WaitOne();

            bool aborted = false;
            if (executionState == ExecutionState.Aborting)
            {
                aborted = true;
            }
            
            executionMutex.ReleaseMutex();

            vstSelCalibrationIdleEvent.WaitOne();

            CompleteExecutionThread(aborted);
        }

        /// <summary>
        /// On the UI thread: deletes the registry user properties, sets Idle, shows the final
        /// message and raises ExecutionComplete.
        /// </summary>
        private void CompleteExecutionThread(bool aborted)
        {
            if (mainForm.InvokeRequired)
            {
                mainForm.Invoke(
                    new CompleteExecutionThreadDelegate(CompleteExecutionThread), 
                    new object[] { aborted });
            }
            else
            {
                executionMutex.WaitOne();

                DeleteRegistryUserProperties();
                executionState = ExecutionState.Idle;
                
                executionMutex.ReleaseMutex();

                string message = "Execution Complete";
                if (aborted)
                {
                    message = "Execution Aborted";
                }

                ReportProgress(message, -1);
                
                if (ExecutionComplete != null)
                {
                    ExecutionComplete(this, aborted);
                }
            }
        }
        #endregion
        

        #region Properties

        public bool InPingPongMode
        {
            get { return inPingPongMode; }
        }

        #endregion



        #region Registry User Properties

        /// <summary>
        /// Returns true with the configured DUT id, or false with the DUT index when none is set or
        /// the index is beyond the configuration.
        /// </summary>
        private static bool GetDutId(DutManagerConfiguration dutManagerConfig, int dutIndex, out int dutId)
        {
            if (dutIndex < dutManagerConfig.Duts.Count &&
                dutManagerConfig.Duts[dutIndex].HasDutId)
            {
                dutId = dutManagerConfig.Duts[dutIndex].DutId;
                return true;
            }
            dutId = dutIndex;
            return false;
        }


        /// <summary>
        /// Writes one "Dut&lt;index&gt;" subkey under UserProperties for each enabled DUT that has
        /// an entry in userProps, with its DUT id, DUT index, position among the enabled entries
        /// and property values. E.g. enabled DUTs 1 and 3 get DutManagerDutIndex 0 and 1. Errors
        /// are shown in a message box.
        /// </summary>
        public static void UpdateRegistryUserProperties(
            DutManagerConfiguration dutManagerConfig,
            Dictionary<string, string>[] userProps, 
            List<int> enabledDuts)
        {
            try
            {
                RegistryKey baseKey = Registry.CurrentUser.CreateSubKey("Software\\Fenmenia\\PXI Maestro");

                if (baseKey != null)
                {
                    if (userProps != null && userProps.Length > 0)
                    {
                        RegistryKey userKey = baseKey.CreateSubKey("UserProperties");

                        if (userKey != null)
                        {
                            int index = 0;
                            int managerIndex = 0;
                            int dutId;

                            foreach (Dictionary<string, string> dut in userProps)
                            {
                                if (enabledDuts.Contains(index))
                                {
                                    GetDutId(dutManagerConfig, index, out dutId);

                                    RegistryKey dutKey = userKey.CreateSubKey("Dut" + index.ToString());
                                    if (dutKey != null)
                                    {
                                        dutKey.SetValue("DutId", dutId.ToString());
                                        dutKey.SetValue("DutIndex", index.ToString());
                                        dutKey.SetValue("DutManagerDutIndex", managerIndex.ToString());

                                        foreach (KeyValuePair<string, string> pair in dut)
                                        {
                                            dutKey.SetValue(pair.Key, pair.Value);
                                        }
                                    }
                                    managerIndex++;
                                }
                                index++;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error updating registry with current user properties: " + ex.Message);
            }
        }

        /// <summary>
        /// Deletes the whole UserProperties subtree.
        /// </summary>
        public static void DeleteRegistryUserProperties()
        {
            DeleteRegistryUserProperties(-1);
        }

        /// <summary>
        /// A negative index deletes all user properties; otherwise only the "Dut&lt;index&gt;"
        /// subkey, without failing if it is absent.
        /// </summary>
        public static void DeleteRegistryUserProperties(int dutManagerDutIndex)
        {
            try
            {
                RegistryKey baseKey = Registry.CurrentUser.CreateSubKey("Software\\Fenmenia\\PXI Maestro");

                if (baseKey != null)
                {
                    if (dutManagerDutIndex < 0)
                    {
                        baseKey.DeleteSubKeyTree("UserProperties");
                    }
                    else
                    {
                        RegistryKey userKey = baseKey.CreateSubKey("UserProperties");

                        if (userKey != null)
                        {
                            userKey.DeleteSubKey("Dut" + dutManagerDutIndex.ToString(), false);
                        }
                    }
                }
            }
            catch (ArgumentException)
            {
                // Subkey does not exist.
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error updating registry with current user properties: " + ex.Message);
            }
        }


        /// <summary>
        /// Stores the local start time as "dd/MM/yyyy HH:mm:ss"; errors are ignored.
        /// </summary>
        public void SetRegistryExecStartTimestamp()
        {
            try
            {
                RegistryKey baseKey = Registry.CurrentUser.CreateSubKey("Software\\Fenmenia\\PXI Maestro");
                if (baseKey != null)
                {
                    baseKey.SetValue("LastExecTimeStamp",  DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss"));
                }
            }
            catch (Exception)
            {
                // silently ignore exceptions in this function 
            }
        }

        #endregion







        #region Private Types

        /// <summary>
        /// Idle between runs; Initialising and Loading while preparing; Executing during a pass;
        /// Waiting in loop delays and the ping-pong queue; Aborting and AbortingDutGroup after an
        /// abort request.
        /// </summary>
        private enum ExecutionState
        {
            Idle,
            Initialising,
            Loading,
            Executing,
            Aborting,
            AbortingDutGroup,
            Waiting
        }
        /// <summary>
        /// Remembers a plan file's write time at load so a later change can be detected.
        /// </summary>
        private class TestPlanFile
        {
            string filename;
            DateTime dateTime;

            public TestPlanFile(string filename)
            {
                this.filename = filename;

                dateTime = System.IO.File.GetLastWriteTimeUtc(filename);
            }

            /// <summary>
            /// Any change of the file's last write time, earlier or later, counts as a
            /// modification.
            /// </summary>
            public bool IsModified
            {
                get { return (dateTime != System.IO.File.GetLastWriteTimeUtc(filename)); }
            }
        }

        #endregion
    }
}
