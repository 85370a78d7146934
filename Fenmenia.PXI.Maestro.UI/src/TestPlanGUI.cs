/*
 * Hosts a test-plan editor and runner in one window, with a developer view (editor, execution
 * status, results) and a production view. Before the layout file path is fixed, a static step
 * moves per-user and shared settings files out of older folders. The constructor connects a plan
 * manager obtained from GetInstance, an executor whose events may arrive on other threads, an edit
 * control, an execution control, a result view and a production control. It then loads a plan
 * named on the command line or the most recent one, and restores the layout from XML. The
 * executionInProgress flag, the current plan and the view mode decide which menus and buttons
 * EnableControls shows or enables. On closing, a running execution is aborted, modified plans are
 * offered for saving and the layout is written back.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Threading;
using System.Xml;
using Microsoft.Win32;

using MaestroDllInterface;
using Fenmenia.PXI.Maestro.ResultWriter;

namespace Fenmenia.PXI.Maestro.UI
{
    /// <summary>
    /// Several plans can be loaded in the manager at once. The field testPlan is the one that is
    /// run, validated and renamed by Save As, while Save and Save Copy As act on the edit control's
    /// current plan. Save All and the save step before a run walk every plan the manager holds.
    /// </summary>
    public class TestPlanGUI : Form
    {
        /// <summary>
        /// Relative folder that is combined with both the common and the per-user application data
        /// roots. It is used by GlobalAppDataFolder and UserAppDataFolder and by the migration
        /// helpers.
        /// </summary>
        static readonly string appDataFolder = "Fenmenia\\PXI Maestro\\UI";
        /// <summary>
        /// Assigned once by the static constructor, after migration has run, so it points at the
        /// file's current location. SaveLayout and LoadLayout read and write it.
        /// </summary>
        static readonly string layoutConfigFile;

        /// <summary>
        /// Stays true unless a registry value of zero is read. When it is false, EnableControls
        /// never touches the two view toggle buttons, so they keep the hidden state the designer
        /// gives them.
        /// </summary>
        bool guiModeControlEnabled;

        /// <summary>
        /// Starts in DeveloperView and changes only through UpdateView, which asks for a password
        /// before entering developer view from the production view.
        /// </summary>
        MaestroGuiMode guiMode;
        TestPlanManager testPlanManager = TestPlanManager.GetInstance();
        RecentItemsList recentItemsList = RecentItemsList.GetRecentItemsList();
        ResultWriterInterface resultWriterInterface = new ResultWriterInterface();
        /// <summary>
        /// Set by load, new, recent-item and command-line loading. It can differ from
        /// testPlanEditControl.CurrentTestPlan when several plans are loaded, and it stays null
        /// when a load throws.
        /// </summary>
        TestPlan testPlan;
        TestPlanExecutor testPlanExecutor;
        TestPlanStructure testPlanStructure;
        ErrorLogForm errorLogForm;
        SystemConfiguration systemConfiguration;
        UserPreferences userPreferences;
        LossCalibrationForm lossCalibrationForm;
        LossCalibrationUpdateForm lossCalibrationUpdateForm;
        CreateLossCalibrationTemplateForm createLossCalibrationTemplateForm;
        /// <summary>
        /// Set true in the ExecutionStarted handler only after every view has started. It is
        /// cleared in the ExecutionComplete handler only when that handler's steps all succeed. It
        /// gates most Enabled states, the menu texts and the closing sequence.
        /// </summary>
        bool executionInProgress;
        /// <summary>
        /// Filled by SetSize while LoadLayout runs in the constructor and applied in
        /// TestPlanGUI_Load. Point.Empty means no saved position was accepted, so the designer's
        /// CenterScreen start position stays in force.
        /// </summary>
        System.Drawing.Point initialLocation = System.Drawing.Point.Empty;
        FormWindowState initialWindowState = FormWindowState.Normal;
        /// <summary>
        /// Comes from the command line. A value above zero makes OnShown start that many loops with
        /// ping-pong allowed.
        /// </summary>
        int autoLoopCount = 0;
        /// <summary>
        /// When set, the form closes when execution completes. If autoLoopCount is zero, it closes
        /// as soon as it is shown.
        /// </summary>
        bool autoExit = false;
        /// <summary>
        /// Last flags reported by the production control through UpdateExecuteMenuText.
        /// UpdateMenuText masks them in developer view.
        /// </summary>
        bool startButtonInPingPongMode = false;
        bool abortButtonInPingPongMode = false;
        /// <summary>
        /// Filled by the result writer's NewDutContext event. ProcessCompletedDuts consumes and
        /// clears it at each loop end and at execution end, and ExecutionStarted empties it so that
        /// contexts from an earlier run are never counted.
        /// </summary>
        List<ScreenResultWriter.DutContext> dutContexts = new List<ScreenResultWriter.DutContext>();
        /// <summary>
        /// A single dialog instance is reused, so whatever the user last entered is still there the
        /// next time a loop count is requested.
        /// </summary>
        ExecutionLoopCount loopCountForm = new ExecutionLoopCount();

        /// <summary>
        /// One stored splitter distance for each arrangement of executeSplitContainer. Switching
        /// between Below and Right saves the distance of the arrangement being left and restores
        /// the one for the arrangement being entered.
        /// </summary>
        int splitterDistanceAtBottom = 285;
        int splitterDistanceAtRight = 240;

        /// <summary>
        /// Read from the registry at start-up. It picks the XML filter (index 2) rather than the
        /// TestPlan filter (index 1) whenever no filter has been chosen yet.
        /// </summary>
        bool _shouldUseXmlSuffixAsDefault = false;
        /// <summary>
        /// Dialog filter index: 1 for *.TestPlan, 2 for *.xml, 3 for all files, matching the
        /// dialogs' filter strings. A value of 0 means nothing has been chosen yet, so the
        /// TestPlanFileFilterIndex getter falls back to the registry default.
        /// </summary>
        int _testPlanFileFilterIndex = 0;

        /// <summary>
        /// Designer container. Dispose releases it when it has been created.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem loadToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveCopyAsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
        private TestPlanEditControl testPlanEditControl;
        /// <summary>
        /// Panel1 holds the editor and Panel2 holds executeSplitContainer. Collapsing Panel1 hides
        /// the editor, and collapsing Panel2 hides both the execution status and the results.
        /// </summary>
        private System.Windows.Forms.SplitContainer topLevelSplitContainer;
        private System.Windows.Forms.OpenFileDialog openTestPlanDialog;
        private System.Windows.Forms.SaveFileDialog saveTestPlanDialog;
        private System.Windows.Forms.ToolStripMenuItem newTestPlanToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem editToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem viewToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem testPlanEditorToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem testPlanExecutorToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem resultsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem executeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem runTestPlanToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem abortTestPlanToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveAllToolStripMenuItem;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        /// <summary>
        /// Panel1 holds executionControl and Panel2 holds resultViewControl. Its Orientation
        /// decides whether the results sit beside or below the status.
        /// </summary>
        private System.Windows.Forms.SplitContainer executeSplitContainer;
        private ResultViewControl resultViewControl;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton newTestPlanToolStripButton;
        private System.Windows.Forms.ToolStripButton loadTestPlanToolStripButton;
        private System.Windows.Forms.ToolStripButton saveTestPlanToolStripButton;
        private System.Windows.Forms.ToolStripButton saveAllTestPlanToolStripButton;
        private System.Windows.Forms.ToolStripSeparator fileToolStripSeparator;
        private System.Windows.Forms.ToolStripButton cutToolStripButton;
        private System.Windows.Forms.ToolStripButton copyToolStripButton;
        private System.Windows.Forms.ToolStripButton pasteBeforeToolStripButton;
        private System.Windows.Forms.ToolStripButton pasteAfterToolStripButton;
        private System.Windows.Forms.ToolStripButton pasteChildToolStripButton;
        private System.Windows.Forms.ToolStripSeparator editToolStripSeparator;
        private System.Windows.Forms.ToolStripButton startToolStripButton;
        private System.Windows.Forms.ToolStripButton abortToolStripButton;
        private System.Windows.Forms.ToolStripSeparator executeToolStripSeparator;
        private System.Windows.Forms.ToolStripButton viewEditorToolStripButton;
        private System.Windows.Forms.ToolStripButton viewExecutorToolStripButton;
        private System.Windows.Forms.ToolStripButton viewResultsToolStripButton;
        private System.Windows.Forms.ToolStripButton deleteToolStripButton;
        private System.Windows.Forms.ToolStripSeparator viewToolbarToolStripSeparator;
        private System.Windows.Forms.ToolStripButton userPreferencesToolStripButton;
        private System.Windows.Forms.StatusStrip statusStrip;
        private System.Windows.Forms.ToolStripStatusLabel statusLabel;
        private System.Windows.Forms.ToolStripProgressBar statusProgressBar;
        private System.Windows.Forms.ToolStripMenuItem configurationToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem systemConfigurationToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem userPreferencesToolStripMenuItem;
        private System.Windows.Forms.ToolStripButton systemConfigurationToolStripButton;
        private System.Windows.Forms.ToolStripMenuItem resultsWindowPositionToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem belowToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem rightToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem errorLogToolStripMenuItem;
        private System.Windows.Forms.ToolStripButton viewErrorLogToolStripButton;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem;
        private ExecutionControl executionControl;
        private System.Windows.Forms.ToolStripMenuItem recentTestPlansToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator recentTestPlansToolStripSeparator;
        private System.Windows.Forms.ToolStripMenuItem validateToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator validateToolStripSeparator;
        private System.Windows.Forms.ToolStripMenuItem loopTestPlanToolStripMenuItem;
        private System.Windows.Forms.ToolStripButton loopToolStripButton;
        private System.Windows.Forms.ToolStripMenuItem saveAsToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator configurationMenuSeparator;
        private System.Windows.Forms.ToolStripMenuItem runLossCalibrationToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem modeToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator viewToolStripSeparator;
        private System.Windows.Forms.ToolStripMenuItem productionToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem developerToolStripMenuItem;
        private ProductionExecutionControl productionExecutionControl1;
        /// <summary>
        /// Holds topLevelSplitContainer, while productionViewPanel holds the production control.
        /// UpdateView keeps exactly one of the two visible, and UpdateMenuCheckMarks reads their
        /// visibility back.
        /// </summary>
        private System.Windows.Forms.Panel developerViewPanel;
        private System.Windows.Forms.Panel productionViewPanel;
        private System.Windows.Forms.ToolStripMenuItem updateDUTCableLossToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem lossCalibrationToolStripMenuItem;
        private System.Windows.Forms.ToolStripButton prodViewToolStripButton;
        private System.Windows.Forms.ToolStripButton devViewToolStripButton;
        private System.Windows.Forms.ToolStripSeparator dccLossCalibrationToolStripSeparator;
        private System.Windows.Forms.ToolStripMenuItem releaseHardwareToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem createTemplateToolStripMenuItem;

        /// <summary>
        /// Runs once, before the type is first used. It moves four per-user files and one shared
        /// configuration file from older folders into the current ones, and only then builds the
        /// layout file path. Every failure is swallowed inside the helpers, so start-up goes on
        /// with whatever files are already present.
        /// </summary>
        static TestPlanGUI()
        {
            MoveFile(UserAppDataFolder, "DUTLog.xml");
            MoveFile(UserAppDataFolder, "UIRecentItems.xml");
            MoveFile(UserAppDataFolder, "UILayout.xml");
            MoveFile(UserAppDataFolder, "UIPreferences.xml");

            MoveFile(GlobalAppDataFolder, "UIConfiguration.xml");

            layoutConfigFile = System.IO.Path.Combine(UserAppDataFolder, "UILayout.xml");
        }

        /// <summary>
        /// Recomputed on every read from the machine-wide application data folder. It is the target
        /// for settings shared by all users.
        /// </summary>
        public static string GlobalAppDataFolder
        {
            get
            {
                return System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), appDataFolder);
            }
        }

        /// <summary>
        /// Recomputed on every read from the roaming per-user application data folder. Recent
        /// items, layout, preferences and the DUT log live here.
        /// </summary>
        public static string UserAppDataFolder
        {
            get
            {
                return System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), appDataFolder);
            }
        }

        /// <summary>
        /// Returns true only when the old file exists, no file exists at the new path, and the move
        /// succeeds. An existing file at the new path is never overwritten. The target folder is
        /// created first because File.Move needs it to exist, and any exception, such as access
        /// denied, gives false.
        /// </summary>
        static bool MoveFile(string targetFolder, string oldPath, string newPath)
        {
            if (File.Exists(oldPath) && !File.Exists(newPath))
            {
                try
                {
                    if (!Directory.Exists(targetFolder))
                    {
                        Directory.CreateDirectory(targetFolder);
                    }

                    File.Move(oldPath, newPath);

                    return true;
                }
                catch
                {
                }
            }

            return false;
        }

        /// <summary>
        /// Removes the folder only if it has no files and no subfolders. When deleteParent is set,
        /// it then removes the parent under the same emptiness test. The parent path is taken
        /// before the delete. All exceptions are ignored, so a folder still in use is simply left
        /// behind.
        /// </summary>
        static void DeleteFolderAndParentIfEmpty(string folderName, bool deleteParent)
        {
            try
            {
                if (Directory.Exists(folderName) &&
                    (Directory.GetDirectories(folderName).Length == 0) &&
                    (Directory.GetFiles(folderName).Length == 0))
                {
                    string parentFolder = Directory.GetParent(folderName).FullName;

                    Directory.Delete(folderName);

                    if (deleteParent &&
                        Directory.Exists(parentFolder) &&
                        (Directory.GetDirectories(parentFolder).Length == 0) &&
                        (Directory.GetFiles(parentFolder).Length == 0))
                    {
                        Directory.Delete(parentFolder);
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Migrates one file from an older folder layout into the current folder. The old folders
        /// are relative to the new one: with folder X\Fenmenia\PXI Maestro\UI, "..\..\Maestro\UI"
        /// resolves to X\Fenmenia\Maestro\UI. The three old locations are tried in order and the
        /// first successful move ends the search.
        /// </summary>
        static void MoveFile(string folder, string filename)
        {
            string newFilePath = System.IO.Path.Combine(folder, filename);

            string oldFolder = System.IO.Path.Combine(folder, @"..\..\Maestro\UI");
            string oldPath = System.IO.Path.Combine(oldFolder, filename);
            if (MoveFile(folder, oldPath, newFilePath))
            {
                // The old folder is two levels deep, so its now-empty product folder is removed
                // too.
                DeleteFolderAndParentIfEmpty(oldFolder, true);

                return;
            }

            oldFolder = System.IO.Path.Combine(folder, @"..\..\MuFAST\UI");
            oldPath = System.IO.Path.Combine(oldFolder, filename);
            if (MoveFile(folder, oldPath, newFilePath))
            {
                DeleteFolderAndParentIfEmpty(oldFolder, true);

                return;
            }

            oldFolder = System.IO.Path.Combine(folder, @"..\..\MuFAST");
            oldPath = System.IO.Path.Combine(oldFolder, filename);
            // This old folder sits directly beside the current product folder, so its parent also
            // contains the new location and is left alone.
            if (MoveFile(folder, oldPath, newFilePath))
            {
                DeleteFolderAndParentIfEmpty(oldFolder, false);
            }
        }

        /// <summary>
        /// Default start: no file, no automatic looping and no automatic exit.
        /// </summary>
        public TestPlanGUI()
            : this(null, 0, false)
        {
        }

        /// <summary>
        /// Order matters. Controls exist only after InitializeComponent, the error log must exist
        /// before the objects that report into it, and event wiring must be in place before a plan
        /// is loaded so the editor hears TestPlanAdded.
        /// </summary>
        public TestPlanGUI(string commandLineFilename, int autoLoopCount, bool autoExit)
        {
            InitializeComponent();

            guiModeControlEnabled = true;
            try
            {
                // Registry.GetValue returns the default 1 when the value is missing and null when
                // the key is missing, and both leave the flag true. A value that is not an integer
                // makes the cast throw, which the catch absorbs, so the flag stays true.
                object o = Registry.GetValue(@"HKEY_CURRENT_USER\Software\Fenmenia\PXI Maestro", "EnableGuiModeControl", 1);
                if (o != null)
                {
                    guiModeControlEnabled = !((int)o == 0);
                }
            }
            catch
            {
            }

            guiMode = MaestroGuiMode.DeveloperView;
            this.autoLoopCount = autoLoopCount;
            this.autoExit = autoExit;

            this.Text = ProductName;
            // The error log is created first because SystemConfiguration, UserPreferences, the
            // manager, the structure, the editor and the executor all take it to report problems.
            errorLogForm = new ErrorLogForm(this);
            systemConfiguration = new SystemConfiguration(errorLogForm);
            userPreferences = new UserPreferences(errorLogForm);
            
            testPlanManager.ErrorLogForm = errorLogForm;
            // These events keep the editor tree in step with the manager. TestPlanRemoving lets
            // the save prompt cancel a removal.
            testPlanManager.TestPlanAdded += new TestPlanAddedDelegate(testPlanManager_TestPlanAdded);
            testPlanManager.TestPlanRemoved += new TestPlanRemovedDelegate(testPlanManager_TestPlanRemoved);
            testPlanManager.TestPlanRemoving += new TestPlanRemovingDelegate(testPlanManager_TestPlanRemoving);

            // The structure gets its error log and preferences before GetTestPlanStructure returns
            // the instance used by the editor and by every load.
            TestPlanStructure.SetErrorLogForm(errorLogForm, userPreferences);
            testPlanStructure = TestPlanStructure.GetTestPlanStructure();
            
            executionControl.Configure(userPreferences, systemConfiguration);

            List<int> cumulativeTestedDutList, cumulativePassedDutList;
            // The production control is given the cumulative tested and passed lists obtained from
            // the execution control, so both views start from the execution control's counts.
            executionControl.GetCumulativeDutCountLists(out cumulativeTestedDutList, out cumulativePassedDutList);
            productionExecutionControl1.Configure(userPreferences, systemConfiguration, resultViewControl.ResultWriter, cumulativeTestedDutList, cumulativePassedDutList);

            // The reset events are cross-wired. A reset in the production view resets the
            // execution control, and a reset in the execution control refreshes the production
            // view's counts.
            executionControl.ResetCumulativeCounts += new EventHandler(executionControl_ResetCumulativeCounts);
            productionExecutionControl1.ResetCumulativeCounts += new EventHandler(productionExecutionControl1_ResetCumulativeCounts);
            UpdateProductionControlCounts();
            
            testPlanEditControl.UserPreferences = userPreferences;
            testPlanEditControl.TestPlanStructure = testPlanStructure;
            testPlanEditControl.ErrorLogForm = errorLogForm;
            testPlanEditControl.SelectedNodeChanged += new EventHandler(testPlanEditControl_SelectedNodeChanged);
            testPlanEditControl.CurrentTestPlanChanged += new EventHandler(testPlanEditControl_CurrentTestPlanChanged);

            testPlanExecutor = new TestPlanExecutor(this, resultWriterInterface, errorLogForm);
            // The result view's writer is both an executor output and the source of NewDutContext,
            // which feeds dutContexts for per-DUT status.
            testPlanExecutor.AddResultWriter(resultViewControl.ResultWriter);
            testPlanExecutor.UpdateProgress += new TestPlanExecutor.UpdateProgressDelegate(testPlanExecuteControl_UpdateProgress);
            testPlanExecutor.PingPongModeConfigured += new TestPlanExecutor.PingPongModeConfiguredHandler(testPlanExecutor_PingPongModeConfigured);
            testPlanExecutor.SetDutStatus += new TestPlanExecutor.SetDutStatusHandler(testPlanExecutor_SetDutStatus);
            testPlanExecutor.ExecutionStarted += new EventHandler(testPlanExecuteControl_ExecutionStarted);
            testPlanExecutor.TestPlanReloaded += new EventHandler(testPlanExecutor_TestPlanReloaded);
            testPlanExecutor.LoopExecutionStarted += new TestPlanExecutor.LoopExecutionStartedHandler(testPlanExecutor_LoopExecutionStarted);
            testPlanExecutor.LoopExecutionComplete += new TestPlanExecutor.LoopExecutionCompleteHandler(testPlanExecutor_LoopExecutionComplete);
            testPlanExecutor.ExecutionComplete += new TestPlanExecutor.ExecutionCompleteHandler(testPlanExecuteControl_ExecutionComplete);
            testPlanExecutor.AbortingExecution += new TestPlanExecutor.AbortingExecutionDelegate(testPlanExecutor_AbortingExecution);
            testPlanExecutor.DutInitialisationAborted += new TestPlanExecutor.DutInitialisationAbortedHandler(testPlanExecutor_DutInitialisationAborted);
            testPlanExecutor.AutoStart += new TestPlanExecutor.AutoStartHandler(testPlanExecutor_AutoStart);
            
            resultViewControl.Initialise(userPreferences);
            resultViewControl.LocateTestPlanElement += new ResultItemDoubleClickedHandler(resultViewControl_ResultItemDoubleClicked);
            resultViewControl.GetTestPlanItem += new ResultViewControl.GetTestPlanItemHandler(resultViewControl_GetTestPlanItem);
            resultViewControl.EditResultDisplaySettings += new EventHandler(resultViewControl_EditResultDisplaySettings);
            resultViewControl.ResultWriter.NewDutContext += new NewDutContextEventHandler(ScreenResultWriter_NewDutContext);
            resultViewControl.ResultWriter.SetDotNetResultWriter(resultWriterInterface.DotNetResultWriter);

            productionExecutionControl1.Start += new ProductionExecutionControl.StartEventDelegate(productionExecutionControl1_Start);
            productionExecutionControl1.Abort += new EventHandler(productionExecutionControl1_Abort);
            productionExecutionControl1.StartButtonPressed += new ProductionDUTControl.ButtonPressedHandler(productionExecutionControl1_StartButtonPressed);
            productionExecutionControl1.AbortButtonPressed += new ProductionDUTControl.ButtonPressedHandler(productionExecutionControl1_AbortButtonPressed);
            productionExecutionControl1.UpdateExecuteMenuText += new ProductionExecutionControl.UpdateExecuteMenuTextHandler(productionExecutionControl1_UpdateExecuteMenuText);

            // Must run before any dialog reads TestPlanFileFilterIndex, because the getter depends
            // on the registry default.
            InitTestPlanFileFilterSelection();

            errorLogForm.VisibleChanged += new EventHandler(errorLogForm_VisibleChanged);

            // The last plan is reloaded only when no file was named and the preference asks for
            // it. Entry 0 of the recent list is used.
            if (commandLineFilename == null && userPreferences.GeneralSettings.ReloadLastTestPlan)
            {
                List<string> recentItems = recentItemsList.RecentItems;

                if (recentItems.Count > 0)
                {
                    commandLineFilename = recentItems[0];
                }
            }

            if (commandLineFilename != null)
            {
                try
                {
                    // Sets the filter index from the file's extension, so later open and save
                    // dialogs start on the matching filter, for example 2 for a .xml file.
                    UpdateTestPlanFileFilterSelection(commandLineFilename);

                    testPlan = testPlanManager.LoadTestPlan(true, commandLineFilename, testPlanStructure, false, userPreferences);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(string.Format("Execption loading test plan: {0}", ex.Message));
                }

                if (testPlan != null)
                {
                    testPlanEditControl.SelectTestPlan(testPlan);
                    productionExecutionControl1.SelectTestPlan(testPlan);

                    recentItemsList.AddFile(commandLineFilename);
                    UpdateTitle();
                }
            }

            // LoadLayout may press the view and mode menu handlers. The check marks are refreshed
            // first so those handlers compare against the real panel state.
            UpdateMenuCheckMarks();
            LoadLayout();

            // If the window is still in developer view after the layout is restored and the
            // password prompt fails, it falls back to the production view, which needs no
            // password.
            if ((guiMode == MaestroGuiMode.DeveloperView) && !userPreferences.GeneralSettings.CheckPassword())
            {
                UpdateView(MaestroGuiMode.ProductionView);
            }

            EnableControls();
        }

        /// <summary>
        /// Sets the title to "&lt;full path&gt; - &lt;product name&gt;" when the plan has a file,
        /// and to the product name alone for a new, unsaved plan or no plan.
        /// </summary>
        void UpdateTitle()
        {
            if (testPlan != null && testPlan.Filename != null)
            {
                Text = testPlan.Filename + " - " + ProductName;
            }
            else
            {
                Text = ProductName;
            }
        }

        bool IsProductionMode()
        {
            return guiMode == MaestroGuiMode.ProductionView;
        }

        void testPlanEditControl_CurrentTestPlanChanged(object sender, EventArgs e)
        {
            EnableControls();
        }

        /// <summary>
        /// Automatic work waits until the window is on screen. With a loop count, the run starts
        /// with ping-pong allowed, and autoExit then closes the form in the ExecutionComplete
        /// handler. Without one, autoExit closes the form at once.
        /// </summary>
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);

            errorLogForm.BringToFront();

            if (autoLoopCount > 0)
            {
                RunTestPlan(autoLoopCount, 0, true);
            }
            else if (autoExit)
            {
                Close();
            }
        }

        /// <summary>
        /// Each new DUT context is stored so ProcessCompletedDuts can read its metadata and limit
        /// result when the loop ends.
        /// </summary>
        void ScreenResultWriter_NewDutContext(object sender, ScreenResultWriter.DutContext dut)
        {
            dutContexts.Add(dut);
        }

        void errorLogForm_VisibleChanged(object sender, EventArgs e)
        {
            UpdateMenuCheckMarks();
        }

        /// <summary>
        /// Opens preferences on the result display tab and passes whether a ping-pong run is
        /// currently active.
        /// </summary>
        void resultViewControl_EditResultDisplaySettings(object sender, EventArgs e)
        {
            UserPreferencesForm form = new UserPreferencesForm(userPreferences, systemConfiguration, UserPreferencesForm.Tabs.ResultDisplay, executionInProgress && testPlanExecutor.InPingPongMode);
            form.ShowDialog();
        }

        void testPlanEditControl_SelectedNodeChanged(object sender, EventArgs e)
        {
            EnableControls();
        }

        /// <summary>
        /// Invoke is synchronous, so the calling thread waits until the production control has
        /// applied the ping-pong setup and its list of primary DUTs.
        /// </summary>
        void testPlanExecutor_PingPongModeConfigured(object sender, bool enabled, List<int> primaryDutList)
        {
            if (InvokeRequired)
            {
                Invoke(new TestPlanExecutor.PingPongModeConfiguredHandler(testPlanExecutor_PingPongModeConfigured), new object[] { sender, enabled, primaryDutList });
                return;
            }

            productionExecutionControl1.ConfigurePingPongMode(enabled, primaryDutList);
        }

        /// <summary>
        /// BeginInvoke queues the update and returns at once, so the executor is not held up by
        /// status display. Queued updates run in the order they were posted.
        /// </summary>
        void testPlanExecutor_SetDutStatus(List<int> duts, ProductionDUTControl.DutTestStatus testStatus, ExecutionControl.DutExecutionStatus status)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new TestPlanExecutor.SetDutStatusHandler(testPlanExecutor_SetDutStatus), new object[] { duts, testStatus, status });
                return;
            }

            productionExecutionControl1.testPlanExecutor_SetDutStatus(duts, testStatus, status);
        }

        /// <summary>
        /// Resets per-run state and starts every view with the enabled DUT list. maxDut is the
        /// number of configured DUTs, or 1 when no DUT manager configuration exists. Any exception
        /// shows a message and leaves executionInProgress unchanged. The finally block refreshes
        /// controls either way.
        /// </summary>
        void testPlanExecuteControl_ExecutionStarted(object sender, EventArgs e)
        {
            try
            {
                dutContexts.Clear();

                DutManagerConfiguration dutManagerConfiguration = userPreferences.GetExecutionDutManagerConfiguration(systemConfiguration);
                List<int> duts = userPreferences.ExecutionSettings.GetEnabledDuts(dutManagerConfiguration);
                int maxDut = 1;
                if (dutManagerConfiguration != null)
                {
                    maxDut = dutManagerConfiguration.Duts.Count;
                }
                resultViewControl.StartExecution(duts);
                testPlanEditControl.StartExecution();
                executionControl.StartExecution(duts);
                productionExecutionControl1.StartExecution(maxDut, duts);
                executionControl.SetOverallExecutionStatus(ExecutionControl.OverallExecutionStatus.Testing);
                executionInProgress = true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(string.Format("Exception occurred: {0}", ex.Message));
            }
            finally
            {
                EnableControls();
            }
        }

        /// <summary>
        /// In the production view the results are cleared without asking. In developer view the
        /// user is asked only when results already exist for at least one DUT.
        /// </summary>
        void testPlanExecutor_TestPlanReloaded(object sender, EventArgs e)
        {
            if (IsProductionMode())
            {
                resultViewControl.ClearOnStart();
            }
            else if (resultViewControl.DutCount > 0)
            {
                if (MessageBox.Show("Test Plan has been modified - do you wish to clear all results?", "Clear Results", MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    resultViewControl.ClearOnStart();
                }
            }
        }

        /// <summary>
        /// Marshalled synchronously so the loop counter, the production display and the result view
        /// all show the new iteration before the executor continues.
        /// </summary>
        void testPlanExecutor_LoopExecutionStarted(object sender, int iteration, int totalCount, List<int> testedDuts)
        {
            if (InvokeRequired)
            {
                Invoke(new TestPlanExecutor.LoopExecutionStartedHandler(testPlanExecutor_LoopExecutionStarted), new object[] { sender, iteration, totalCount, testedDuts });
                return;
            }

            executionControl.LoopExecutionStarted(iteration, totalCount);
            productionExecutionControl1.LoopExecutionStarted(iteration, totalCount, testedDuts);
            resultViewControl.LoopExecutionStarted();
        }

        /// <summary>
        /// Per-DUT status is built first. The execution control then updates its cumulative counts,
        /// those counts are copied into the production view, and only then is the production
        /// control given the same per-DUT status.
        /// </summary>
        void testPlanExecutor_LoopExecutionComplete(object sender, bool aborted, MaestroExecutor.TimerData executionTime, MaestroExecutor.TimerData dutControlTime, MaestroExecutor.TimerData resultWritingTime, bool isInitialExecutionTime)
        {
            if (InvokeRequired)
            {
                Invoke(new TestPlanExecutor.LoopExecutionCompleteHandler(testPlanExecutor_LoopExecutionComplete), new object[] { sender, aborted, executionTime, dutControlTime, resultWritingTime, isInitialExecutionTime });
                return;
            }

            Dictionary<int, DutStatusInfo> completedDutsInfo = ProcessCompletedDuts(aborted);

            executionControl.LoopExecutionComplete(completedDutsInfo, aborted, executionTime, dutControlTime, resultWritingTime, isInitialExecutionTime);
            UpdateProductionControlCounts();
            productionExecutionControl1.LoopExecutionComplete(completedDutsInfo, aborted, executionTime, isInitialExecutionTime);
        }

        /// <summary>
        /// Runs on the UI thread and lets the production control mark the listed DUTs as having had
        /// their initialisation aborted.
        /// </summary>
        void testPlanExecutor_DutInitialisationAborted(object sender, List<int> duts)
        {
            if (InvokeRequired)
            {
                Invoke(new TestPlanExecutor.DutInitialisationAbortedHandler(testPlanExecutor_DutInitialisationAborted), new object[] { sender, duts });
                return;
            }

            productionExecutionControl1.OnDutInitialisationAborted(duts);
        }

        /// <summary>
        /// The executor's request is bounced back to itself on the UI thread, so AutoStartDutGroup
        /// always runs there.
        /// </summary>
        void testPlanExecutor_AutoStart(int dutIndex)
        {
            if (InvokeRequired)
            {
                Invoke(new TestPlanExecutor.AutoStartHandler(testPlanExecutor_AutoStart), new object[] { dutIndex });
                return;
            }

            testPlanExecutor.AutoStartDutGroup(dutIndex);
        }

        /// <summary>
        /// Turns the DUT contexts gathered this loop into a map from DUT index to status. Abort or
        /// a DUT execution error wins over the limit result. Pass maps to Passed, Error and Fail
        /// both map to Failed, and NotChecked maps to NoLimitCheck. Any other result leaves the DUT
        /// out of the map. The list is cleared afterwards, so each context is reported once.
        /// </summary>
        Dictionary<int, DutStatusInfo> ProcessCompletedDuts(bool aborted)
        {
            Dictionary<int, DutStatusInfo> currentLoopStatus = new Dictionary<int, DutStatusInfo>();

            foreach (ScreenResultWriter.DutContext dut in dutContexts)
            {
                int dutIndex = dut.DutIndex;
                string dutDetails = dut.GetMetaData("details");
                string dateTime = dut.GetMetaData("testDate");
                string testTime = dut.GetMetaData("testTime");
                string formattedDateTime = null;

                // Date and time metadata are combined: date "D" with time "T" gives "D T", a date
                // alone gives "D", a time alone gives "T", and neither gives null.
                if (dateTime != null)
                {
                    if (testTime != null)
                    {
                        formattedDateTime = dateTime + " " + testTime;
                    }
                    else
                    {
                        formattedDateTime = dateTime;
                    }
                }
                else
                {
                    formattedDateTime = testTime;
                }
                DutStatusInfo statusInfo = null;
                if (aborted || dut.DutExecutionError)
                {
                    statusInfo = new DutStatusInfo(ExecutionControl.DutExecutionStatus.Aborted, dutDetails, formattedDateTime);
                }
                else
                {
                    switch (dut.GetResultStatus(-1))
                    {
                        case Limits.LimitsResult.NotChecked:
                            statusInfo = new DutStatusInfo(ExecutionControl.DutExecutionStatus.NoLimitCheck, dutDetails, formattedDateTime);
                            break;
                        case Limits.LimitsResult.Pass:
                            statusInfo = new DutStatusInfo(ExecutionControl.DutExecutionStatus.Passed, dutDetails, formattedDateTime);
                            break;
                        case Limits.LimitsResult.Error:
                        case Limits.LimitsResult.Fail:
                            statusInfo = new DutStatusInfo(ExecutionControl.DutExecutionStatus.Failed, dutDetails, formattedDateTime);
                            break;
                    }
                }

                if (statusInfo != null)
                {
                    // The indexer overwrites, so if two contexts share a DUT index, the later one
                    // in the list decides the status.
                    currentLoopStatus[dutIndex] = statusInfo;
                }
            }

            dutContexts.Clear();

            return currentLoopStatus;
        }

        /// <summary>
        /// Not marshalled. It forwards the abort notice to the production control on whatever
        /// thread raised it.
        /// </summary>
        void testPlanExecutor_AbortingExecution()
        {
            productionExecutionControl1.AbortingExecution();
        }

        /// <summary>
        /// Every view is ended first. ProcessCompletedDuts then runs with its result discarded,
        /// emptying any contexts left over from an unfinished loop, before the overall status is
        /// completed. If anything throws, the status is forced to Aborted and executionInProgress
        /// stays true. Controls are refreshed and autoExit still closes the form.
        /// </summary>
        void testPlanExecuteControl_ExecutionComplete(object sender, bool aborted)
        {
            try
            {
                resultViewControl.EndExecution();
                testPlanEditControl.EndExecution();
                executionControl.EndExecution();
                productionExecutionControl1.EndExecution();
                ProcessCompletedDuts(aborted);
                executionControl.CompleteExecution(aborted);

                executionInProgress = false;
            }
            catch (Exception ex)
            {
                executionControl.SetOverallExecutionStatus(ExecutionControl.OverallExecutionStatus.Aborted);
                MessageBox.Show(string.Format("Exception occurred: {0}", ex.Message));
            }
            finally
            {
                EnableControls();
                if (autoExit)
                {
                    Close();
                }
            }
        }

        void executionControl_ResetCumulativeCounts(object sender, EventArgs e)
        {
            UpdateProductionControlCounts();
        }

        void productionExecutionControl1_ResetCumulativeCounts(object sender, EventArgs e)
        {
            executionControl.ResetCumulative();
        }

        /// <summary>
        /// Reads the cumulative tested, passed and failed counts and the yield from the execution
        /// control and pushes them to the production control, then asks it to refresh its per-DUT
        /// counts.
        /// </summary>
        void UpdateProductionControlCounts()
        {
            int cumulativeTestedDutCount, cumulativePassedDutCount, cumulativeFailedDutCount;
            double cumulativeYield;
            executionControl.GetCumulativeCounts(out cumulativeTestedDutCount, out cumulativePassedDutCount, out cumulativeFailedDutCount, out cumulativeYield);
            productionExecutionControl1.UpdateTestedCounts(cumulativeTestedDutCount, cumulativePassedDutCount, cumulativeFailedDutCount, cumulativeYield);
            productionExecutionControl1.UpdateTestedDutCounts();
        }

        /// <summary>
        /// Stores the production control's ping-pong flags so EnableControls can reapply the texts
        /// later, then updates the texts now.
        /// </summary>
        void productionExecutionControl1_UpdateExecuteMenuText(bool startButtonInPingPongMode, bool abortButtonInPingPongMode)
        {
            this.startButtonInPingPongMode = startButtonInPingPongMode;
            this.abortButtonInPingPongMode = abortButtonInPingPongMode;

            UpdateMenuText();
        }

        /// <summary>
        /// Chooses the Start and Abort texts. In developer view Start never shows ping-pong text,
        /// and Abort keeps it only while executing. For example, in developer view with both flags
        /// true and nothing running, the texts are "Run Test Plan" and "Abort Test Plan".
        /// </summary>
        void UpdateMenuText()
        {
            bool startInPingPongMode = startButtonInPingPongMode;
            bool abortInPingPongMode = abortButtonInPingPongMode;

            if (!IsProductionMode())
            {
                startInPingPongMode = false;
                if (!executionInProgress)
                {
                    abortInPingPongMode = false;
                }
            }

            if (startInPingPongMode)
            {
                runTestPlanToolStripMenuItem.Text = "&Start Ping Pong Mode";
                startToolStripButton.Text = "Start Ping Pong Mode";
            }
            else
            {
                runTestPlanToolStripMenuItem.Text = "&Run Test Plan";
                startToolStripButton.Text = "Start Execution";
            }

            if (abortInPingPongMode)
            {
                abortTestPlanToolStripMenuItem.Text = "&Exit Ping Pong Mode";
                abortToolStripButton.Text = "Exit Ping Pong Mode";
            }
            else
            {
                abortTestPlanToolStripMenuItem.Text = "&Abort Test Plan";
                abortToolStripButton.Text = "Abort Execution";
            }
        }

        void testPlanManager_TestPlanAdded(TestPlan testPlan, int index)
        {
            testPlanEditControl.AddTestPlan(testPlan, index);
        }

        void testPlanManager_TestPlanRemoved(TestPlan testPlan)
        {
            testPlanEditControl.RemoveTestPlan(testPlan);
        }

        /// <summary>
        /// Removal is cancelled when the user presses Cancel on the save prompt or the save itself
        /// is cancelled.
        /// </summary>
        void testPlanManager_TestPlanRemoving(TestPlan testPlan, ref bool cancel)
        {
            if (!CheckModifiedFile(testPlan))
            {
                cancel = true;
            }
        }

        /// <summary>
        /// Double-clicking a result locates the matching plan node and optional sub-node through
        /// the manager, then shows it in the editor.
        /// </summary>
        void resultViewControl_ResultItemDoubleClicked(object sender, ScreenResultWriter.ContextBase context, ResultSettings.ResultSearchOption resultSearchType)
        {
            TestPlanNodeBase subNode;
            TestPlanNodeBase node = testPlanManager.LocateNode(context, resultSearchType, out subNode);
            HighlightNode(node, subNode);
        }

        TestPlanNodeBase resultViewControl_GetTestPlanItem(ScreenResultWriter.ContextBase context, ResultSettings.ResultSearchOption resultSearchType, out TestPlanNodeBase subNode)
        {
            return testPlanManager.LocateNode(context, resultSearchType, out subNode);
        }

        /// <summary>
        /// The editor panel is always uncollapsed, even when no node was found, so the user sees
        /// the editor after the request.
        /// </summary>
        internal void HighlightNode(TestPlanNodeBase node, TestPlanNodeBase subNode)
        {
            if (node != null)
            {
                testPlanEditControl.HighlightNode(node, subNode);
            }

            topLevelSplitContainer.Panel1Collapsed = false;
            UpdateMenuCheckMarks();
        }

        /// <summary>
        /// During a run, a user close asks for confirmation with No as the default button. Any
        /// close other than one from Task Manager aborts execution and pumps messages so the
        /// completion handler can clear executionInProgress. Afterwards, unsaved plans can still
        /// cancel the close. Once the layout is saved and the executor's object destroyed, a run
        /// that is still flagged ends the process.
        /// </summary>
        private void TestPlanGUI_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (executionInProgress)
            {
                if (e.CloseReason == CloseReason.UserClosing)
                {
                    string question = "Execution in progress - do you wish to exit PXI Maestro anyway";
                    if (testPlanExecutor.InPingPongMode)
                    {
                        question = "Executing in Ping-Pong mode - do you wish to exit PXI Maestro anyway";
                    }

                    if (MessageBox.Show(question + ":\r\n    Press Yes to exit immediately.\r\n    Press No to continue.", "Exit PXI Maestro?", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
                    {
                        e.Cancel = true;
                        return;
                    }
                }

                if (e.CloseReason != CloseReason.TaskManagerClosing)
                {
                    testPlanExecutor.AbortExecution();
                    
                    DateTime startTime = DateTime.Now;

                    // Polls every 100 ms with DoEvents, so handlers marshalled with Invoke from
                    // the executor can run on this thread while the form waits.
                    while ((DateTime.Now - startTime).Seconds < 5 && executionInProgress)
                    {
                        System.Threading.Thread.Sleep(100);
                        System.Windows.Forms.Application.DoEvents();
                    }
                }
            }

            if (!CheckModifiedFiles())
            {
                e.Cancel = true;
                return;
            }

            SaveLayout();

            // Detached before the executor's object is destroyed, so no later ping-pong
            // notification is routed into this closing form.
            testPlanExecutor.PingPongModeConfigured -= testPlanExecutor_PingPongModeConfigured;
            testPlanExecutor.DestroyObject();

            if (executionInProgress)
            {
                System.Diagnostics.Process.GetCurrentProcess().Kill();
            }
        }

        /// <summary>
        /// The recent list is rebuilt each time the File menu opens. Each entry shows "name
        /// (folder)", for example "a.TestPlan (C:\plans)", and carries the full path in Tag for
        /// recentItem_Click. The submenu is disabled when the list is empty or a run is active.
        /// </summary>
        private void fileToolStripMenuItem_DropDownOpening(object sender, EventArgs e)
        {
            List<string> recentItems = recentItemsList.RecentItems;
            recentTestPlansToolStripMenuItem.DropDownItems.Clear();

            foreach (string thisItem in recentItems)
            {
                string title = string.Format("{0} ({1})", Path.GetFileName(thisItem), Path.GetDirectoryName(thisItem));
                System.Windows.Forms.ToolStripMenuItem recentItem = new System.Windows.Forms.ToolStripMenuItem(title);
                recentItem.Tag = thisItem;
                recentItem.Click += new EventHandler(recentItem_Click);
                recentTestPlansToolStripMenuItem.DropDownItems.Add(recentItem);
            }

            recentTestPlansToolStripMenuItem.Enabled = (recentItems.Count != 0) && !executionInProgress;
            
        }

        /// <summary>
        /// Unsaved plans are offered for saving first, and Cancel leaves everything as it is. The
        /// new plan becomes testPlan and is selected in both views.
        /// </summary>
        private void newTestPlanToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (!CheckModifiedFiles())
            {
                return;
            }

            try
            {
                testPlan = testPlanManager.CreateTestPlan(testPlanStructure);
                testPlanEditControl.SelectTestPlan(testPlan);
                productionExecutionControl1.SelectTestPlan(testPlan);
                UpdateTitle();
            }
            catch (Exception ex)
            {
                MessageBox.Show(string.Format("Exception occurred: {0}", ex.Message));
            }
            finally
            {
                EnableControls();
            }
        }

        /// <summary>
        /// A password is asked only in the production view and only when the preference requires
        /// it. Unsaved plans are offered for saving, and the dialog opens on the remembered filter.
        /// The filter the user picks is stored for later dialogs.
        /// </summary>
        private void loadToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (IsProductionMode() && userPreferences.GeneralSettings.LoadTestPlanRequiresPassword)
            {
                if (!userPreferences.GeneralSettings.CheckPassword())
                {
                    return;
                }
            }

            if (!CheckModifiedFiles())
            {
                return;
            }

            openTestPlanDialog.FilterIndex = TestPlanFileFilterIndex;

            if (openTestPlanDialog.ShowDialog(this) == DialogResult.OK)
            {
                try
                {
                    TestPlanFileFilterIndex = openTestPlanDialog.FilterIndex;
                    string filename = openTestPlanDialog.FileName;
                    testPlan = testPlanManager.LoadTestPlan(true, filename, testPlanStructure, true, userPreferences);
                    testPlanEditControl.SelectTestPlan(testPlan);
                    productionExecutionControl1.SelectTestPlan(testPlan);
                    recentItemsList.AddFile(filename);
                    UpdateTitle();
                }
                catch (Exception ex)
                {
                    MessageBox.Show(string.Format("Exception occurred: {0}", ex.Message));
                }
                finally
                {
                    EnableControls();
                }
            }
        }

        /// <summary>
        /// Same path as loading from the dialog, except that the file comes from the menu item's
        /// Tag. The password and save checks both run before any load.
        /// </summary>
        private void recentItem_Click(object sender, EventArgs e)
        {
            if (IsProductionMode() && userPreferences.GeneralSettings.LoadTestPlanRequiresPassword)
            {
                if (!userPreferences.GeneralSettings.CheckPassword())
                {
                    return;
                }
            }

            ToolStripMenuItem menuItem = sender as ToolStripMenuItem;
            if (menuItem != null)
            {
                string filename = menuItem.Tag as string;
                if (filename != null)
                {
                    if (!CheckModifiedFiles())
                    {
                        return;
                    }

                    try
                    {
                        testPlan = testPlanManager.LoadTestPlan(true, filename, testPlanStructure, true, userPreferences);
                        testPlanEditControl.SelectTestPlan(testPlan);
                        productionExecutionControl1.SelectTestPlan(testPlan);
                        recentItemsList.AddFile(filename);
                        UpdateTitle();
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(string.Format("Exception occurred: {0}", ex.Message));
                    }
                    finally
                    {
                        EnableControls();
                    }
                }
            }
        }

        /// <summary>
        /// The local variable shadows the field, so this saves whichever plan is current in the
        /// editor, which need not be testPlan.
        /// </summary>
        private void saveToolStripMenuItem_Click(object sender, EventArgs e)
        {
            TestPlan testPlan = testPlanEditControl.CurrentTestPlan;
            
            if (testPlan != null)
            {
                try
                {
                    SaveTestPlan(testPlan);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(string.Format("Exception occurred: {0}", ex.Message));
                }
                finally
                {
                    EnableControls();
                }
            }
        }

        /// <summary>
        /// Saves each modified plan in the manager's order and stops at the first Cancel, which
        /// means a dismissed dialog or a failed save. Declining the overwrite prompt returns No and
        /// moves on to the next plan.
        /// </summary>
        private void saveAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                foreach (TestPlan testPlan in testPlanManager.TestPlans)
                {
                    if (testPlan.Modified && SaveTestPlan(testPlan) == DialogResult.Cancel)
                    {
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(string.Format("Exception occurred: {0}", ex.Message));
            }
            finally
            {
                EnableControls();
            }
        }

        /// <summary>
        /// Renames testPlan to the chosen file and saves it there. Reselecting the plan lets both
        /// views pick up the new name, and the new path goes to the top of the recent list.
        /// </summary>
        private void saveAsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                saveTestPlanDialog.FilterIndex = TestPlanFileFilterIndex;
                if (testPlan.Filename != null)
                {
                    UpdateTestPlanFileFilterSelection(testPlan.Filename);
                    saveTestPlanDialog.InitialDirectory = Path.GetDirectoryName(testPlan.Filename);
                }
                
                if (saveTestPlanDialog.ShowDialog(this) == DialogResult.OK)
                {
                    TestPlanFileFilterIndex = saveTestPlanDialog.FilterIndex;
                    testPlan.Filename = saveTestPlanDialog.FileName;
                    testPlan.Save(userPreferences.GeneralSettings);
                    testPlanEditControl.SelectTestPlan(testPlan);
                    productionExecutionControl1.SelectTestPlan(testPlan);
                    recentItemsList.AddFile(testPlan.Filename);
                    UpdateTitle();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(string.Format("Exception occurred: {0}", ex.Message));
            }
            finally
            {
                EnableControls();
            }
        }

        /// <summary>
        /// Writes the editor's current plan to another file without changing its Filename or
        /// modified state as seen here. The start folder and filter come from testPlan's file.
        /// </summary>
        private void saveCopyAsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            TestPlan currentTestPlan = testPlanEditControl.CurrentTestPlan;

            if (currentTestPlan != null)
            {
                try
                {
                    saveTestPlanDialog.FilterIndex = TestPlanFileFilterIndex;
                    if (testPlan.Filename != null)
                    {
                        UpdateTestPlanFileFilterSelection(testPlan.Filename);
                        saveTestPlanDialog.InitialDirectory = Path.GetDirectoryName(testPlan.Filename);
                    }

                    if (saveTestPlanDialog.ShowDialog(this) == DialogResult.OK)
                    {
                        TestPlanFileFilterIndex = saveTestPlanDialog.FilterIndex;
                        currentTestPlan.SaveToFile(saveTestPlanDialog.FileName, userPreferences.GeneralSettings.OutputAllSettings);
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(string.Format("Exception occurred: {0}", ex.Message));
                }
                finally
                {
                    EnableControls();
                }
            }
        }

        /// <summary>
        /// The log is cleared first, so only this validation's messages appear in it. A message box
        /// appears only on success, and failures are left in the log.
        /// </summary>
        private void validateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (testPlan != null)
            {
                errorLogForm.Clear();
                if (testPlan.Validate(errorLogForm))
                {
                    MessageBox.Show("Validation succeeded");
                }
            }
        }

        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// The Edit menu is rebuilt by the editor on each opening while the editor is visible. With
        /// the editor collapsed the menu is left empty.
        /// </summary>
        private void editToolStripMenuItem_DropDownOpening(object sender, EventArgs e)
        {
            if (!topLevelSplitContainer.Panel1Collapsed)
            {
                testPlanEditControl.ConstructEditMenu(editToolStripMenuItem.DropDownItems);
            }
            else
            {
                editToolStripMenuItem.DropDownItems.Clear();
            }
        }

        /// <summary>
        /// A password is needed only in the production view and only when the preference requires
        /// it. The form edits the configuration shared by all users.
        /// </summary>
        private void systemConfigurationToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (IsProductionMode() && userPreferences.GeneralSettings.SystemConfigurationRequiresPassword)
            {
                if (!userPreferences.GeneralSettings.CheckPassword())
                {
                    return;
                }
            }

            SystemConfigurationForm systemConfigurationForm = new SystemConfigurationForm(systemConfiguration, userPreferences);
            systemConfigurationForm.ShowDialog();
        }

        /// <summary>
        /// In the production view the form opens on the production tab after the optional password
        /// check. Otherwise it opens on its default tab. Controls are refreshed afterwards because
        /// the visibility preferences may have changed.
        /// </summary>
        private void userPreferencesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            UserPreferencesForm userPreferencesForm;

            if (IsProductionMode())
            {
                if (userPreferences.GeneralSettings.UserPreferencesRequiresPassword)
                {
                    if (!userPreferences.GeneralSettings.CheckPassword())
                    {
                        return;
                    }
                }

                userPreferencesForm = new UserPreferencesForm(userPreferences, systemConfiguration, UserPreferencesForm.Tabs.ProductionMode, executionInProgress && testPlanExecutor.InPingPongMode);
            }
            else
            {
                userPreferencesForm = new UserPreferencesForm(userPreferences, systemConfiguration, executionInProgress && testPlanExecutor.InPingPongMode);
            }
            userPreferencesForm.ShowDialog();
            EnableControls();
        }

        /// <summary>
        /// After the optional production-view password check, the executor's object is destroyed
        /// before the calibration form opens. The form is created once and reused on later
        /// openings.
        /// </summary>
        private void lossCalibrationToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (IsProductionMode() && userPreferences.GeneralSettings.DccCalibrationRequiresPassword)
            {
                if (!userPreferences.GeneralSettings.CheckPassword())
                {
                    return;
                }
            }

            try
            {
                testPlanExecutor.DestroyObject();
                
                if (lossCalibrationForm == null)
                {
                    this.lossCalibrationForm = new LossCalibrationForm(userPreferences, systemConfiguration);
                }

                this.lossCalibrationForm.ShowDialog();
            }
            catch (Exception ex)
            {
                MessageBox.Show(string.Format("Exception occurred: {0}", ex.Message));
            }
        }

        /// <summary>
        /// Same gate and executor teardown as loss calibration, using its own reusable form for
        /// updating only the DUT cable loss and system offsets.
        /// </summary>
        private void updateDUTCableLossToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (IsProductionMode() && userPreferences.GeneralSettings.DccCalibrationRequiresPassword)
            {
                if (!userPreferences.GeneralSettings.CheckPassword())
                {
                    return;
                }
            }

            try
            {
                testPlanExecutor.DestroyObject();
                
                if (lossCalibrationUpdateForm == null)
                {
                    this.lossCalibrationUpdateForm = new LossCalibrationUpdateForm(userPreferences, systemConfiguration);
                }

                this.lossCalibrationUpdateForm.ShowDialog();
            }
            catch (Exception ex)
            {
                MessageBox.Show(string.Format("Exception occurred: {0}", ex.Message));
            }
        }

        /// <summary>
        /// Same gate and executor teardown as loss calibration, using its own reusable form for
        /// creating a loss calibration template.
        /// </summary>
        private void createTemplateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (IsProductionMode() && userPreferences.GeneralSettings.DccCalibrationRequiresPassword)
            {
                if (!userPreferences.GeneralSettings.CheckPassword())
                {
                    return;
                }
            }
            try
            {
                testPlanExecutor.DestroyObject();
                
                if (createLossCalibrationTemplateForm == null)
                {
                    this.createLossCalibrationTemplateForm = new CreateLossCalibrationTemplateForm(userPreferences, systemConfiguration);
                }
                this.createLossCalibrationTemplateForm.ShowDialog();
            }
            catch (Exception ex)
            {
                MessageBox.Show(string.Format("Exception occurred: {0}", ex.Message));
            }
        }

        private void productionToolStripMenuItem_Click(object sender, EventArgs e)
        {
            UpdateView(MaestroGuiMode.ProductionView);
        }

        private void developerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            UpdateView(MaestroGuiMode.DeveloperView);
        }

        /// <summary>
        /// Entering developer view from another view needs the password, and a failed check leaves
        /// the mode unchanged. Switching to the production view, or reselecting the current view,
        /// needs none. Panel visibility, check marks and control states follow the new mode.
        /// </summary>
        void UpdateView(MaestroGuiMode mode)
        {
            if (mode == MaestroGuiMode.DeveloperView && guiMode != MaestroGuiMode.DeveloperView)
            {
                if (!userPreferences.GeneralSettings.CheckPassword())
                {
                    return;
                }
            }

            guiMode = mode;
            productionViewPanel.Visible = IsProductionMode();
            developerViewPanel.Visible = !IsProductionMode();

            UpdateMenuCheckMarks();
            EnableControls();
        }

        /// <summary>
        /// Collapses or restores the editor panel. Controls are refreshed because the edit buttons
        /// need the editor to be visible.
        /// </summary>
        private void testPlanEditorToolStripMenuItem_Click(object sender, EventArgs e)
        {
            topLevelSplitContainer.Panel1Collapsed = !topLevelSplitContainer.Panel1Collapsed;
            UpdateMenuCheckMarks();
            EnableControls();
        }
        /// <summary>
        /// Steps through four states. When the whole lower area is hidden, it is shown with only
        /// the status. When only the status is shown, the lower area is hidden. When both panes are
        /// shown, the status pane collapses. When only the results are shown, the status pane is
        /// restored. resultsToolStripMenuItem_Click mirrors this for the results pane.
        /// </summary>
        private void testPlanExecutorToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (topLevelSplitContainer.Panel2Collapsed)
            {
                topLevelSplitContainer.Panel2Collapsed = false;
                executeSplitContainer.Panel1Collapsed = false;
                executeSplitContainer.Panel2Collapsed = true;
            }
            else if (!executeSplitContainer.Panel1Collapsed)
            {
                if (executeSplitContainer.Panel2Collapsed)
                {
                    topLevelSplitContainer.Panel2Collapsed = true;
                }
                else
                {
                    executeSplitContainer.Panel1Collapsed = true;
                }
            }
            else
            {
                executeSplitContainer.Panel1Collapsed = false;
            }

            UpdateMenuCheckMarks();
        }

        private void resultsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (topLevelSplitContainer.Panel2Collapsed)
            {
                topLevelSplitContainer.Panel2Collapsed = false;
                executeSplitContainer.Panel2Collapsed = false;
                executeSplitContainer.Panel1Collapsed = true;
            }
            else if (!executeSplitContainer.Panel2Collapsed)
            {
                if (executeSplitContainer.Panel1Collapsed)
                {
                    topLevelSplitContainer.Panel2Collapsed = true;
                }
                else
                {
                    executeSplitContainer.Panel2Collapsed = true;
                }
            }
            else
            {
                executeSplitContainer.Panel2Collapsed = false;
            }

            UpdateMenuCheckMarks();
        }

        private void belowToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ReconfigureExecuteControlPosition(Orientation.Vertical);
        }

        private void rightToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ReconfigureExecuteControlPosition(Orientation.Horizontal);
        }

        /// <summary>
        /// Saves the splitter distance under the arrangement being left, then sets the top-level
        /// split at right angles to the new one. For example, Below passes Vertical: the top-level
        /// split becomes Horizontal (editor above), the status and results sit side by side, and
        /// splitterDistanceAtBottom (285 at start) is restored.
        /// </summary>
        private void ReconfigureExecuteControlPosition(Orientation newOrientation)
        {
            Orientation currentOrientation = executeSplitContainer.Orientation;

            if (currentOrientation == Orientation.Horizontal)
            {
                splitterDistanceAtRight = executeSplitContainer.SplitterDistance;
            }
            else
            {
                splitterDistanceAtBottom = executeSplitContainer.SplitterDistance;
            }

            topLevelSplitContainer.Orientation = newOrientation == Orientation.Vertical ? Orientation.Horizontal : Orientation.Vertical;
            executeSplitContainer.Orientation = newOrientation;

            if (newOrientation == Orientation.Horizontal)
            {
                executeSplitContainer.SplitterDistance = splitterDistanceAtRight;
            }
            else
            {
                executeSplitContainer.SplitterDistance = splitterDistanceAtBottom;
            }

            // The execution control is told both the old and the new orientation so it can
            // rearrange itself.
            executionControl.Reconfigure(currentOrientation, newOrientation);

            UpdateMenuCheckMarks();
        }

        /// <summary>
        /// Check marks come from the live panel and form state rather than from stored flags. Below
        /// is checked whenever the top-level split is Horizontal, and Right in every other case.
        /// </summary>
        void UpdateMenuCheckMarks()
        {
            testPlanEditorToolStripMenuItem.Checked = topLevelSplitContainer.Panel1Collapsed == false;
            testPlanExecutorToolStripMenuItem.Checked = !topLevelSplitContainer.Panel2Collapsed && !executeSplitContainer.Panel1Collapsed;
            resultsToolStripMenuItem.Checked = !topLevelSplitContainer.Panel2Collapsed && !executeSplitContainer.Panel2Collapsed;
            belowToolStripMenuItem.Checked = topLevelSplitContainer.Orientation == Orientation.Horizontal;
            rightToolStripMenuItem.Checked = !(topLevelSplitContainer.Orientation == Orientation.Horizontal);
            errorLogToolStripMenuItem.Checked = errorLogForm.Visible;
            developerToolStripMenuItem.Checked = developerViewPanel.Visible;
            productionToolStripMenuItem.Checked = productionViewPanel.Visible;
        }

        private void errorLogToolStripMenuItem_Click(object sender, EventArgs e)
        {
            errorLogForm.Visible = !errorLogForm.Visible;
            UpdateMenuCheckMarks();
        }

        /// <summary>
        /// In the production view the production control's start is used. In developer view there
        /// is one pass with ping-pong not allowed.
        /// </summary>
        private void runTestPlanToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (IsProductionMode())
            {
                productionExecutionControl1.OnStart();
            }
            else
            {
                int loopCount = 1;

                RunTestPlan(loopCount, 0, false);
            }
        }

        private void loopTestPlanToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (IsProductionMode())
            {
                productionExecutionControl1.OnStart();
            }
            else
            {
                // A loop count of 0 makes RunTestPlan ask for the count and delay with the loop
                // dialog.
                int loopCount = 0;

                RunTestPlan(loopCount, 0, false);
            }
        }

        /// <summary>
        /// Checks run in this order: a plan exists, it validates, every modified loaded plan is
        /// saved, and the execution configuration is valid with at least one DUT enabled. A count
        /// is asked for when loopCount is below 1, and then the executor starts. Any refusal or
        /// failure returns without starting, and exceptions raised when starting are shown in an
        /// error box.
        /// </summary>
        void RunTestPlan(int loopCount, double delay, bool allowPingPongMode)
        {
            if (testPlan == null)
            {
                return;
            }

            errorLogForm.Clear();

            if (!testPlan.Validate(errorLogForm))
            {
                MessageBox.Show("Validation errors - please correct before executing");
                return;
            }

            bool systemValid = true;
            bool saveModeEnabled = false;

            foreach (TestPlan loadedTestPlan in testPlanManager.TestPlans)
            {
                if (loadedTestPlan.Modified)
                {
                    string question;
                    if (testPlanManager.TestPlans.Count > 1)
                    {
                        question = "All loaded test plans must be saved before executing - save now?";
                    }
                    else
                    {
                        question = "Test plan must be saved before executing - save now?";
                    }

                    // Only the first modified plan triggers the question. After a Yes,
                    // saveModeEnabled makes the remaining modified plans save without asking.
                    if (!saveModeEnabled && MessageBox.Show(question, "Save Test Plans?", MessageBoxButtons.YesNo) == DialogResult.No)
                    {
                        return;
                    }

                    saveModeEnabled = true;
                    try
                    {
                        DialogResult result = SaveTestPlan(loadedTestPlan);
                        // Both Cancel and a declined overwrite stop the run, because every loaded
                        // plan must be saved before it can be executed.
                        if (result == DialogResult.Cancel || result == DialogResult.No)
                        {
                            return;
                        }

                        recentItemsList.AddFile(loadedTestPlan.Filename);
                        UpdateTitle();
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(string.Format("Exception occurred: {0}", ex.Message));
                        return;
                    }
                }
            }

            ExecutionSettings executionSettings = userPreferences.ExecutionSettings;

            // Repeats until the configuration is complete and at least one DUT is enabled, or the
            // user declines to edit. Hardware and DUT manager configurations are always required.
            // Result writer and PSU configurations are checked only when the settings name one.
            // After each preferences dialog the settings are read again.
            while (true)
            {
                systemValid = true;
                DutManagerConfiguration dutManagerConfiguration = null;

                if (userPreferences.GetExecutionHardwareConfiguration(systemConfiguration) == null)
                {
                    systemValid = false;
                }
                else if ((dutManagerConfiguration = userPreferences.GetExecutionDutManagerConfiguration(systemConfiguration)) == null)
                {
                    systemValid = false;
                }
                else if (executionSettings.ResultWriterConfiguration != null && userPreferences.GetExecutionResultWriterConfiguration(systemConfiguration) == null)
                {
                    systemValid = false;
                }
                else if (executionSettings.PsuControlConfiguration != null && userPreferences.GetExecutionPsuControlConfiguration(systemConfiguration) == null)
                {
                    systemValid = false;
                }

                if (systemValid)
                {
                    List<int> dutsToUse = executionSettings.GetEnabledDuts(dutManagerConfiguration);
                    if (dutsToUse.Count != 0)
                    {
                        break;
                    }

                    if (MessageBox.Show("At least one DUT must be enabled - edit settings now?", "Execution error", MessageBoxButtons.YesNo) == DialogResult.No)
                    {
                        return;
                    }
                }
                else if (MessageBox.Show("Execution settings are not valid - edit them now?", "Execution error", MessageBoxButtons.YesNo) == DialogResult.No)
                {
                    return;
                }

                UserPreferencesForm preferencesDialog = new UserPreferencesForm(userPreferences, systemConfiguration, UserPreferencesForm.Tabs.Execution, executionInProgress && testPlanExecutor.InPingPongMode);
                preferencesDialog.ShowDialog();

                executionSettings = userPreferences.ExecutionSettings;
            }

            TimeSpan aDelay = new TimeSpan(0);
            
            // Reached from the loop command with 0, or from a production start that passes a count
            // below 1. If the dialog is cancelled, nothing runs. The dialog can also clear all
            // results before the run.
            if (loopCount < 1)
            {
                if (loopCountForm.ShowDialog() != DialogResult.OK)
                {
                    return;
                }

                loopCount = loopCountForm.LoopCount;
                delay = loopCountForm.Delay;

                if (loopCountForm.ClearAllResults)
                {
                    resultViewControl.Clear();
                }
            }

            // The delay is in seconds, either the caller's value or the dialog's. For example, 2.5
            // becomes a TimeSpan of 2.5 seconds between loops.
            aDelay = TimeSpan.FromSeconds(delay);
            try
            {
                testPlanExecutor.StartExecution(testPlan, testPlanManager.TestPlans, userPreferences, systemConfiguration, resultViewControl.ResultWriter, loopCount, aDelay, allowPingPongMode);
            }
            catch (Exception e)
            {
                DisplayExecutionException(e);
            }
        }

        private void abortTestPlanToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                testPlanExecutor.AbortExecution();
            }
            catch (Exception ex)
            {
                DisplayExecutionException(ex);
            }
        }

        void productionExecutionControl1_Start(object sender, int loopCount, double delay)
        {
            RunTestPlan(loopCount, delay, true);
        }

        void productionExecutionControl1_Abort(object sender, EventArgs e)
        {
            abortTestPlanToolStripMenuItem_Click(sender, e);
        }

        /// <summary>
        /// Returns the executor's answer for starting the DUT group at this index, so the
        /// production control can tell whether the request was accepted.
        /// </summary>
        bool productionExecutionControl1_StartButtonPressed(int dutIndex)
        {
            return testPlanExecutor.StartDutGroup(dutIndex);
        }

        /// <summary>
        /// Returns the executor's answer for aborting the DUT group at this index.
        /// </summary>
        bool productionExecutionControl1_AbortButtonPressed(int dutIndex)
        {
            return testPlanExecutor.AbortDutGroup(dutIndex);
        }

        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            About about = new About();
            about.ShowDialog();
        }

        private void newTestPlanToolStripButton_Click(object sender, EventArgs e)
        {
            newTestPlanToolStripMenuItem_Click(sender, e);
        }

        private void loadTestPlanToolStripButton_Click(object sender, EventArgs e)
        {
            loadToolStripMenuItem_Click(sender, e);
        }

        private void saveTestPlanToolStripButton_Click(object sender, EventArgs e)
        {
            saveToolStripMenuItem_Click(sender, e);
        }

        private void saveAllTestPlanToolStripButton_Click(object sender, EventArgs e)
        {
            saveAllToolStripMenuItem_Click(sender, e);
        }

        private void cutToolStripButton_Click(object sender, EventArgs e)
        {
            testPlanEditControl.Cut();
        }

        private void copyToolStripButton_Click(object sender, EventArgs e)
        {
            testPlanEditControl.Copy();
        }

        private void pasteBeforeToolStripButton_Click(object sender, EventArgs e)
        {
            testPlanEditControl.PasteBefore();
        }

        private void pasteAfterToolStripButton_Click(object sender, EventArgs e)
        {
            testPlanEditControl.PasteAfter();
        }

        private void pasteChildToolStripButton_Click(object sender, EventArgs e)
        {
            testPlanEditControl.PasteAsChild();
        }

        private void deleteToolStripButton_Click(object sender, EventArgs e)
        {
            testPlanEditControl.Delete();
        }

        private void startToolStripButton_Click(object sender, EventArgs e)
        {
            runTestPlanToolStripMenuItem_Click(sender, e);
        }

        private void loopToolStripButton_Click(object sender, System.EventArgs e)
        {
            loopTestPlanToolStripMenuItem_Click(sender, e);
        }

        private void abortToolStripButton_Click(object sender, EventArgs e)
        {
            abortTestPlanToolStripMenuItem_Click(sender, e);
        }

        private void viewEditorToolStripButton_Click(object sender, EventArgs e)
        {
            testPlanEditorToolStripMenuItem_Click(sender, e);
        }

        private void viewExecutorToolStripButton_Click(object sender, EventArgs e)
        {
            testPlanExecutorToolStripMenuItem_Click(sender, e);
        }

        private void viewResultsToolStripButton_Click(object sender, EventArgs e)
        {
            resultsToolStripMenuItem_Click(sender, e);
        }

        private void viewErrorLogToolStripButton_Click(object sender, EventArgs e)
        {
            errorLogToolStripMenuItem_Click(sender, e);
        }

        private void systemConfigurationToolStripButton_Click(object sender, EventArgs e)
        {
            systemConfigurationToolStripMenuItem_Click(sender, e);
        }

        private void userPreferencesToolStripButton_Click(object sender, EventArgs e)
        {
            userPreferencesToolStripMenuItem_Click(sender, e);
        }

        /// <summary>
        /// Shared by both toggle buttons. It switches to the other view, so going to developer view
        /// still needs the password.
        /// </summary>
        private void guiModeToolStripButton_Click(object sender, EventArgs e)
        {
            UpdateView(IsProductionMode() ? MaestroGuiMode.DeveloperView : MaestroGuiMode.ProductionView);
        }

        /// <summary>
        /// A missing value gives the default false. Its text "False" does not end in XML, so the
        /// TestPlan filter stays the default. Text such as "xml" or ".XML" selects the XML filter,
        /// matched without regard to case. Any exception leaves the default false.
        /// </summary>
        private void InitTestPlanFileFilterSelection()
        {
            try
            {
                object defaultSuffixSetting = Registry.GetValue(@"HKEY_CURRENT_USER\Software\Fenmenia\PXI Maestro", @"DefaultTestPlanSuffix", false);
                if (defaultSuffixSetting != null)
                {
                    _shouldUseXmlSuffixAsDefault = defaultSuffixSetting.ToString().EndsWith(@"XML", StringComparison.CurrentCultureIgnoreCase);
                }
                else
                {
                    _shouldUseXmlSuffixAsDefault = false;
                }
            }
            catch
            {
                _shouldUseXmlSuffixAsDefault = false;
            }
        }

        /// <summary>
        /// Matches the end of the extension without regard to case. ".xml" gives 2, ".TestPlan"
        /// gives 1, and anything else, including no extension, gives 0, which hands the choice back
        /// to the registry default.
        /// </summary>
        private void UpdateTestPlanFileFilterSelection(String currentFileName)
        {
            String currentFileExtension = Path.GetExtension(currentFileName);
            if (currentFileExtension.EndsWith(@"XML", StringComparison.CurrentCultureIgnoreCase))
            {
                _testPlanFileFilterIndex = 2;
            }
            else if (currentFileExtension.EndsWith(@"TestPlan", StringComparison.CurrentCultureIgnoreCase))
            {
                _testPlanFileFilterIndex = 1;
            }
            else
            {
                _testPlanFileFilterIndex = 0;
            }
        }

        /// <summary>
        /// The getter never returns 0 or less: such values fall back to 2 when XML is the default,
        /// otherwise 1. The setter stores a value only when it differs from what the getter
        /// returns. So with nothing chosen and the default at 1, picking filter 1 keeps the stored
        /// 0, while picking 3 stores 3.
        /// </summary>
        private int TestPlanFileFilterIndex
        {
            get
            {
                if (_testPlanFileFilterIndex <= 0)
                {
                    return _shouldUseXmlSuffixAsDefault ? 2 : 1;
                }
                return _testPlanFileFilterIndex;
            }
            set 
            {
                if (value != TestPlanFileFilterIndex)
                {
                    _testPlanFileFilterIndex = value;
                }
            }
        }

        void testPlanExecuteControl_UpdateProgress(string text, int percentComplete)
        {
            UpdateProgress(text, percentComplete);
        }

        delegate void UpdateProgressDelegate(string text, int percentComplete);

        /// <summary>
        /// Marshalled synchronously. A negative percentage hides the bar and sets it to 0, for
        /// example -1 shows text only, while 40 shows the bar at 40. Refresh repaints the strip at
        /// once, and the same text and percentage go to the production control.
        /// </summary>
        void UpdateProgress(string text, int percentComplete)
        {
            if (InvokeRequired)
            {
                Invoke(new UpdateProgressDelegate(UpdateProgress), new object[] { text, percentComplete });
                return;
            }

            statusProgressBar.Visible = percentComplete >= 0;
            statusProgressBar.Value = percentComplete < 0 ? 0 : percentComplete;

            statusLabel.Text = text;
            statusLabel.Visible = true;

            statusStrip.Refresh();

            productionExecutionControl1.UpdateProgress(text, percentComplete);
        }

        internal void DisplayExecutionException(Exception ex)
        {
            DisplayExecutionException(ex, "");
        }

        /// <summary>
        /// The prefix is put directly in front of the exception message in an error box owned by
        /// this form.
        /// </summary>
        internal void DisplayExecutionException(Exception ex, string prefix)
        {
            MessageBox.Show(this, prefix + ex.Message, "Execution Exception", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// Returns Cancel when the file dialog is dismissed or the save throws, No when the user
        /// declines to overwrite a file changed on disk, and Yes after a successful save. An
        /// unnamed plan gets a dialog prefilled with its Name, and only then is the new path added
        /// to the recent list and the title refreshed.
        /// </summary>
        DialogResult SaveTestPlan(TestPlan testPlan)
        {
            bool setTitle = false;

            if (testPlan.Filename == null)
            {
                saveTestPlanDialog.FileName = testPlan.Name;
                saveTestPlanDialog.FilterIndex = TestPlanFileFilterIndex;

                if (saveTestPlanDialog.ShowDialog(this) != DialogResult.OK)
                {
                    return DialogResult.Cancel;
                }

                TestPlanFileFilterIndex = saveTestPlanDialog.FilterIndex;
                testPlan.Filename = saveTestPlanDialog.FileName;
                setTitle = true;
            }

            if (testPlan.FileModifiedOnDisk)
            {
                // Yes goes on to overwrite the changed file. No and Cancel return different
                // results so callers can tell declining to overwrite apart from cancelling.
                DialogResult result = MessageBox.Show(string.Format("File {0} has been modified - are you sure you want to overwrite it?", testPlan.Filename), "File Modified", MessageBoxButtons.YesNoCancel);

                if (result == DialogResult.Cancel)
                {
                    return DialogResult.Cancel;
                }
                else  if (result == DialogResult.No)
                {
                    return DialogResult.No;
                }
            }

            try
            {
                testPlan.Save(userPreferences.GeneralSettings);
                if (setTitle)
                {
                    recentItemsList.AddFile(testPlan.Filename);
                    UpdateTitle();
                }

                return DialogResult.Yes;
            }
            catch (Exception ex)
            {
                MessageBox.Show(string.Format("Exception occurred: {0}", ex.Message));
            }
            finally
            {
                EnableControls();
            }

            return DialogResult.Cancel;
        }

        /// <summary>
        /// Walks every loaded plan and stops at the first one the user refuses to resolve,
        /// returning false. With no plans, or none modified, it returns true.
        /// </summary>
        bool CheckModifiedFiles()
        {
            foreach (TestPlan thisTestPlan in testPlanManager.TestPlans)
            {
                if (!CheckModifiedFile(thisTestPlan))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Returns true for an unmodified plan, when the user answers No, or when saving returns
        /// Yes or No. It returns false for Cancel at this prompt or a Cancel from SaveTestPlan. A
        /// plan without a file is named by its plan name, otherwise by its path.
        /// </summary>
        bool CheckModifiedFile(TestPlan testPlan)
        {
            if (testPlan.Modified)
            {
                string description;

                if (testPlan.Filename == null)
                {
                    description = string.Format("Test Plan \"{0}\"", testPlan.Name);
                }
                else 
                {
                    description = string.Format("File \"{0}\"", testPlan.Filename);
                }

                DialogResult result = MessageBox.Show(string.Format("{0} has been modified - save now?", description), "File Modified", MessageBoxButtons.YesNoCancel);

                if (result == DialogResult.Cancel)
                {
                    return false;
                }
                else if (result == DialogResult.Yes)
                {
                    if (SaveTestPlan(testPlan) == DialogResult.Cancel)
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Visibility depends on the view mode and the production-visibility preferences. Enabled
        /// state depends on whether testPlan is set and whether a run is active. Edit buttons also
        /// need the editor to be visible and the edit control to accept the action. The menu texts
        /// are refreshed last.
        /// </summary>
        void EnableControls()
        {
            bool productionMode = IsProductionMode();

            newTestPlanToolStripMenuItem.Visible = !productionMode;
            newTestPlanToolStripMenuItem.Enabled = !executionInProgress;

            loadToolStripMenuItem.Visible = userPreferences.GeneralSettings.LoadTestPlanVisibleInProductionMode || !productionMode;
            loadToolStripMenuItem.Enabled = !executionInProgress;

            saveToolStripMenuItem.Visible = !productionMode;
            saveToolStripMenuItem.Enabled = testPlan != null && !executionInProgress;

            saveAllToolStripMenuItem.Visible = !productionMode;
            saveAllToolStripMenuItem.Enabled = testPlan != null && !executionInProgress;

            saveAsToolStripMenuItem.Visible = !productionMode;
            // Save As is enabled only when the run target is also the editor's current plan,
            // because the handler renames testPlan.
            saveAsToolStripMenuItem.Enabled = testPlan != null && (testPlan == testPlanEditControl.CurrentTestPlan) && !executionInProgress;

            saveCopyAsToolStripMenuItem.Visible = !productionMode;
            saveCopyAsToolStripMenuItem.Enabled = testPlan != null && !executionInProgress;

            recentTestPlansToolStripMenuItem.Visible = userPreferences.GeneralSettings.LoadTestPlanVisibleInProductionMode || !productionMode;
            recentTestPlansToolStripSeparator.Visible = recentTestPlansToolStripMenuItem.Visible;

            validateToolStripMenuItem.Visible = !productionMode;
            validateToolStripMenuItem.Enabled = testPlan != null && !executionInProgress;
            validateToolStripSeparator.Visible = !productionMode;

            systemConfigurationToolStripButton.Visible = userPreferences.GeneralSettings.SystemConfigurationVisibleInProductionMode || !productionMode;
            userPreferencesToolStripButton.Visible = userPreferences.GeneralSettings.UserPreferencesVisibleInProductionMode || !productionMode;
            // Shown when either production-visibility preference is set or the preferences button
            // is visible, which is always the case in developer view.
            executeToolStripSeparator.Visible = userPreferences.GeneralSettings.SystemConfigurationVisibleInProductionMode ||
                                                userPreferences.GeneralSettings.UserPreferencesVisibleInProductionMode ||
                                                userPreferencesToolStripButton.Visible;
            lossCalibrationToolStripMenuItem.Visible = userPreferences.GeneralSettings.DccCalibrationVisibleInProductionMode || !productionMode;

            dccLossCalibrationToolStripSeparator.Visible = lossCalibrationToolStripMenuItem.Visible;

            newTestPlanToolStripButton.Visible = !productionMode;
            newTestPlanToolStripButton.Enabled = !executionInProgress;

            loadTestPlanToolStripButton.Visible = userPreferences.GeneralSettings.LoadTestPlanVisibleInProductionMode || !productionMode;
            loadTestPlanToolStripButton.Enabled = !executionInProgress;

            saveTestPlanToolStripButton.Visible = !productionMode;
            saveTestPlanToolStripButton.Enabled = testPlan != null && !executionInProgress;

            saveAllTestPlanToolStripButton.Visible = !productionMode;
            saveAllTestPlanToolStripButton.Enabled = testPlan != null && !executionInProgress;
            
            fileToolStripSeparator.Visible = loadTestPlanToolStripButton.Visible;

            editToolStripMenuItem.Visible = !productionMode;

            systemConfigurationToolStripMenuItem.Visible = userPreferences.GeneralSettings.SystemConfigurationVisibleInProductionMode || !productionMode;
            userPreferencesToolStripMenuItem.Visible = userPreferences.GeneralSettings.UserPreferencesVisibleInProductionMode || !productionMode;

            configurationMenuSeparator.Visible = userPreferences.GeneralSettings.SystemConfigurationVisibleInProductionMode || 
                                                 userPreferences.GeneralSettings.UserPreferencesVisibleInProductionMode || 
                                                 !productionMode;
            runLossCalibrationToolStripMenuItem.Enabled = !executionInProgress;
            updateDUTCableLossToolStripMenuItem.Enabled = !executionInProgress;
            createTemplateToolStripMenuItem.Enabled = !executionInProgress;
            releaseHardwareToolStripMenuItem.Enabled = !executionInProgress;

            bool editorVisible = !topLevelSplitContainer.Panel1Collapsed;
            
            cutToolStripButton.Visible = !productionMode;
            cutToolStripButton.Enabled = testPlanEditControl.IsCutValid() && !executionInProgress && editorVisible;

            copyToolStripButton.Visible = !productionMode;
            copyToolStripButton.Enabled = testPlanEditControl.IsCopyValid() && !executionInProgress && editorVisible;

            pasteBeforeToolStripButton.Visible = !productionMode;
            pasteBeforeToolStripButton.Enabled = testPlanEditControl.IsPasteValid(InsertMode.InsertBefore) && !executionInProgress && editorVisible;

            pasteAfterToolStripButton.Visible = !productionMode;
            pasteAfterToolStripButton.Enabled = testPlanEditControl.IsPasteValid(InsertMode.InsertAfter) && !executionInProgress && editorVisible;

            pasteChildToolStripButton.Visible = !productionMode;
            pasteChildToolStripButton.Enabled = testPlanEditControl.IsPasteValid(InsertMode.AddChild) && !executionInProgress && editorVisible;

            deleteToolStripButton.Visible = !productionMode;
            deleteToolStripButton.Enabled = testPlanEditControl.IsDeleteValid() && !executionInProgress && editorVisible;

            editToolStripSeparator.Visible = !productionMode;

            testPlanEditorToolStripMenuItem.Visible = !productionMode;
            testPlanExecutorToolStripMenuItem.Visible = !productionMode;
            resultsToolStripMenuItem.Visible = !productionMode;

            resultsWindowPositionToolStripMenuItem.Visible = !productionMode;
            errorLogToolStripMenuItem.Visible = !productionMode;

            viewToolStripSeparator.Visible = !productionMode;

            viewEditorToolStripButton.Visible = !productionMode;
            viewExecutorToolStripButton.Visible = !productionMode;
            viewResultsToolStripButton.Visible = !productionMode;

            viewErrorLogToolStripButton.Visible = !productionMode;

            viewToolbarToolStripSeparator.Visible = !productionMode;

            runTestPlanToolStripMenuItem.Enabled = testPlan != null && !executionInProgress;
            loopTestPlanToolStripMenuItem.Visible = !productionMode;
            loopTestPlanToolStripMenuItem.Enabled = testPlan != null && !executionInProgress;
            abortTestPlanToolStripMenuItem.Enabled = executionInProgress;

            startToolStripButton.Enabled = testPlan != null && !executionInProgress;
            loopToolStripButton.Visible = !productionMode;
            loopToolStripButton.Enabled = testPlan != null && !executionInProgress;
            abortToolStripButton.Enabled = executionInProgress;

            // Each toggle button appears only in the opposite view, so it always offers a switch
            // to the other mode.
            if (guiModeControlEnabled)
            {
                prodViewToolStripButton.Visible = developerViewPanel.Visible;
                devViewToolStripButton.Visible = productionViewPanel.Visible;
            }

            UpdateMenuText();
        }

        /// <summary>
        /// Writes one Layout element whose attributes hold the orientation, production mode and the
        /// five splitter values, with child elements for the main window and the three panes. Pane
        /// visibility is taken from the menu check marks. A failure to create the folder is
        /// ignored, while a save failure goes to the error log.
        /// </summary>
        void SaveLayout()
        {
            XmlDocument layoutConfiguration = new XmlDocument();
            layoutConfiguration.AppendChild(layoutConfiguration.CreateXmlDeclaration("1.0", "UTF-8", "yes"));

            XmlNode layoutNode = layoutConfiguration.CreateElement("Layout");
            layoutConfiguration.AppendChild(layoutNode);

            SaveWindowDetails(layoutNode, this, "MainWindow", true);
            SaveWindowDetails(layoutNode, executionControl, "ExecutionWindow", testPlanExecutorToolStripMenuItem.Checked);
            SaveWindowDetails(layoutNode, testPlanEditControl, "EditWindow", testPlanEditorToolStripMenuItem.Checked);
            SaveWindowDetails(layoutNode, resultViewControl, "ResultsWindow", resultsToolStripMenuItem.Checked);

            XmlAttribute attribute = layoutConfiguration.CreateAttribute("Orientation");
            attribute.Value = topLevelSplitContainer.Orientation.ToString();
            layoutNode.Attributes.Append(attribute);

            attribute = layoutConfiguration.CreateAttribute("ProductionMode");
            attribute.Value = productionViewPanel.Visible.ToString();
            layoutNode.Attributes.Append(attribute);

            attribute = layoutConfiguration.CreateAttribute("SplitterMain");
            attribute.Value = topLevelSplitContainer.SplitterDistance.ToString();
            layoutNode.Attributes.Append(attribute);

            attribute = layoutConfiguration.CreateAttribute("SplitterResults");
            attribute.Value = executeSplitContainer.SplitterDistance.ToString();
            layoutNode.Attributes.Append(attribute);

            attribute = layoutConfiguration.CreateAttribute("SplitterEditor");
            attribute.Value = testPlanEditControl.SplitterPosition.ToString();
            layoutNode.Attributes.Append(attribute);

            attribute = layoutConfiguration.CreateAttribute("ExecuteSplitterDistance");
            attribute.Value = executionControl.SplitterDistance.ToString();
            layoutNode.Attributes.Append(attribute);

            attribute = layoutConfiguration.CreateAttribute("ProductionSplitterConfiguration");
            attribute.Value = productionExecutionControl1.ProductionSplitterConfiguration.ToString();
            layoutNode.Attributes.Append(attribute);

            attribute = layoutConfiguration.CreateAttribute("ProductionSplitterStatus");
            attribute.Value = productionExecutionControl1.ProductionSplitterStatus.ToString();
            layoutNode.Attributes.Append(attribute);

            try
            {
                string basePath = System.IO.Path.GetDirectoryName(layoutConfigFile);

                try
                {
                    if (!Directory.Exists(basePath))
                    {
                        Directory.CreateDirectory(basePath);
                    }
                }
                catch
                {
                }

                layoutConfiguration.Save(layoutConfigFile);
            }
            catch (Exception ex)
            {
                errorLogForm.AddError(string.Format("Error saving layout details: {0}", ex.Message));
            }
        }

        /// <summary>
        /// Adds an element holding the control's size and the given visibility. A minimized window
        /// is restored to Normal first so real sizes are recorded, while the state saved is the one
        /// from before that change. Window state and X and Y are written only for a Form, using
        /// this window's position.
        /// </summary>
        void SaveWindowDetails(XmlNode parentNode, Control control, string tag, bool visible)
        {
            XmlDocument doc = parentNode.OwnerDocument;
            XmlNode childNode = doc.CreateElement(tag);

            parentNode.AppendChild(childNode);

            FormWindowState previousState = WindowState;
            if (WindowState == FormWindowState.Minimized)
            {
                WindowState = FormWindowState.Normal;
            }

            Size size = control.Size;
            XmlAttribute attribute = doc.CreateAttribute("Width");
            attribute.Value = size.Width.ToString();
            childNode.Attributes.Append(attribute);

            attribute = doc.CreateAttribute("Height");
            attribute.Value = size.Height.ToString();
            childNode.Attributes.Append(attribute);

            attribute = doc.CreateAttribute("Visible");
            attribute.Value = visible.ToString();
            childNode.Attributes.Append(attribute);
            
            Form form = control as Form;
            if (form != null)
            {
                attribute = doc.CreateAttribute("WindowState");
                attribute.Value = previousState.ToString();
                childNode.Attributes.Append(attribute);

                attribute = doc.CreateAttribute("X");
                attribute.Value = Location.X.ToString();
                childNode.Attributes.Append(attribute);

                attribute = doc.CreateAttribute("Y");
                attribute.Value = Location.Y.ToString();
                childNode.Attributes.Append(attribute);
            }
        }

        /// <summary>
        /// Restores the layout in a fixed order. The status splitter comes first, then the
        /// orientation through the Below and Right handlers, then sizes and pane visibility, then
        /// the remaining splitters, and the production view last. An exception anywhere ends the
        /// restore silently, leaving later items at their defaults.
        /// </summary>
        void LoadLayout()
        {
            try
            {
                if (File.Exists(layoutConfigFile))
                {
                    XmlDocument doc = new XmlDocument();
                    doc.Load(layoutConfigFile);

                    foreach (XmlNode node in doc.ChildNodes)
                    {
                        if (node.Name == "Layout")
                        {
                            string value = XmlHelper.GetAttributeString(node, "ExecuteSplitterDistance");
                            int result;
                            if (value != null && int.TryParse(value, out result))
                            {
                                executionControl.SplitterDistance = result;
                            }

                            string orientation = XmlHelper.GetAttributeString(node, "Orientation");
                            if (orientation != null)
                            {
                                try
                                {
                                    // The saved text comes from Orientation.ToString, for example
                                    // "Horizontal", which maps to the Below handler. Text that
                                    // cannot be parsed is skipped without affecting the other
                                    // attributes.
                                    Orientation o = (Orientation)Enum.Parse(typeof(Orientation), orientation);
                                    if (o == Orientation.Horizontal)
                                    {
                                        belowToolStripMenuItem_Click(this, EventArgs.Empty);
                                    }
                                    else
                                    {
                                        rightToolStripMenuItem_Click(this, EventArgs.Empty);
                                    }
                                }
                                catch
                                {
                                }
                            }

                            SetSize(node, this, "MainWindow", null, null);
                            SetSize(node, executionControl, "ExecutionWindow", testPlanExecutorToolStripMenuItem, testPlanExecutorToolStripMenuItem_Click);
                            SetSize(node, testPlanEditControl, "EditWindow", testPlanEditorToolStripMenuItem, testPlanEditorToolStripMenuItem_Click);
                            SetSize(node, resultViewControl, "ResultsWindow", resultsToolStripMenuItem, resultsToolStripMenuItem_Click);

                            value = XmlHelper.GetAttributeString(node, "SplitterMain");
                            if (value != null && int.TryParse(value, out result))
                            {
                                topLevelSplitContainer.SplitterDistance = result;
                            }
 
                            // Applied after the orientation change, so the saved distance replaces
                            // the one the Below or Right handler restored.
                            value = XmlHelper.GetAttributeString(node, "SplitterResults");
                            if (value != null && int.TryParse(value, out result))
                            {
                                executeSplitContainer.SplitterDistance = result;
                            }

                            value = XmlHelper.GetAttributeString(node, "SplitterEditor");
                            if (value != null && int.TryParse(value, out result))
                            {
                                testPlanEditControl.SplitterPosition = result;
                            }

                            value = XmlHelper.GetAttributeString(node, "ProductionSplitterConfiguration");
                            if (value != null && int.TryParse(value, out result))
                            {
                                productionExecutionControl1.ProductionSplitterConfiguration = result;
                            }

                            value = XmlHelper.GetAttributeString(node, "ProductionSplitterStatus");
                            if (value != null && int.TryParse(value, out result))
                            {
                                productionExecutionControl1.ProductionSplitterStatus = result;
                            }

                            string productionMode = XmlHelper.GetAttributeString(node, "ProductionMode");
                            // Saved with bool.ToString, so "True" is compared in lower case.
                            // Entering the production view needs no password.
                            if (productionMode.ToLower() == "true")
                            {
                                productionToolStripMenuItem_Click(this, EventArgs.Empty);
                            }
                        }
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Looks up the child element by tag. Size and position are applied only when the control
        /// is a Form. A pane whose saved visibility differs from its menu check mark gets one call
        /// to its toggle handler. Position and window state are stored for TestPlanGUI_Load instead
        /// of being applied here.
        /// </summary>
        void SetSize(XmlNode parentNode, Control control, string tag, ToolStripMenuItem menuItem, EventHandler handler)
        {
            XmlNode childNode = parentNode[tag];

            if (childNode != null)
            {
                Form form = control as Form;

                if (form != null)
                {
                    string value = XmlHelper.GetAttributeString(childNode, "Width");

                    if (value != null)
                    {
                        string value2 = XmlHelper.GetAttributeString(childNode, "Height");

                        if (value2 != null)
                        {
                            control.Size = new Size(int.Parse(value), int.Parse(value2));
                        }
                    }
                }

                if (menuItem != null)
                {
                    string value = XmlHelper.GetAttributeString(childNode, "Visible");
                    if (value != null)
                    {
                        bool visible = bool.Parse(value);

                        if (visible != menuItem.Checked)
                        {
                            handler(this, EventArgs.Empty);
                        }
                    }
                }

                if (form != null)
                {
                    string xValue = XmlHelper.GetAttributeString(childNode, "X");
                    string yValue = XmlHelper.GetAttributeString(childNode, "Y");

                    if (xValue != null && yValue != null)
                    {
                        int x, y;

                        // A saved position is accepted only if the window at that spot overlaps
                        // the union of all screens shrunk by 50 pixels on every side. With one
                        // 1920x1080 screen the test area is (50,50,1820,980), so a position such
                        // as x=-2000 is rejected and the window is centred instead.
                        if (int.TryParse(xValue, out x) && int.TryParse(yValue, out y))
                        {
                            Rectangle equivalentBounds = new Rectangle(x, y, Size.Width, Size.Height);
                            Rectangle allScreens = Rectangle.Empty;

                            foreach (Screen screen in Screen.AllScreens)
                            {
                                allScreens = Rectangle.Union(allScreens, screen.Bounds);
                            }

                            allScreens.Offset(50, 50);
                            allScreens.Height -= 100;
                            allScreens.Width -= 100;
                            
                            if (allScreens.IntersectsWith(equivalentBounds))
                            {
                                initialLocation = new Point(x, y);
                            }
                        }
                    }

                    string stateValue = XmlHelper.GetAttributeString(childNode, "WindowState");
                    if (stateValue != null)
                    {
                        // Only names of the enum, such as "Maximized", are parsed. Anything else
                        // leaves the Normal default.
                        if (Enum.IsDefined(typeof(FormWindowState), stateValue))
                        {
                            initialWindowState = (FormWindowState)Enum.Parse(typeof(FormWindowState), stateValue);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Applies the position and window state captured during LoadLayout. The position is set
        /// only when one was accepted, and the state only when it differs.
        /// </summary>
        private void TestPlanGUI_Load(object sender, EventArgs e)
        {
            if (!initialLocation.IsEmpty)
            {
                Location = initialLocation;
            }
            if (this.WindowState != initialWindowState)
            {
                this.WindowState = initialWindowState;
            }

            UpdateMenuCheckMarks();
            EnableControls();
        }

        /// <summary>
        /// Asks the executor to release its hardware. EnableControls disables this item while a run
        /// is active.
        /// </summary>
        private void releaseHardwareToolStripMenuItem_Click(object sender, EventArgs e)
        {
            testPlanExecutor.ReleaseHardware();
        }

        /// <summary>
        /// Disposes the designer's component container when called from Dispose, then lets the base
        /// class release the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer-built layout. The menu bar, toolbar and status strip are docked around two
        /// panels that fill the same area. The production panel and both view toggle buttons start
        /// hidden, and the open and save dialogs share one three-entry filter string.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TestPlanGUI));
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.newTestPlanToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.loadToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveAsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveCopyAsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.recentTestPlansToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.recentTestPlansToolStripSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.validateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.validateToolStripSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.editToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.configurationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.systemConfigurationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.userPreferencesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.configurationMenuSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.lossCalibrationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.runLossCalibrationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.updateDUTCableLossToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.createTemplateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.dccLossCalibrationToolStripSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.releaseHardwareToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.viewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.modeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.productionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.developerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.viewToolStripSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.testPlanEditorToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.testPlanExecutorToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.resultsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.resultsWindowPositionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.belowToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.rightToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.errorLogToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.executeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.runTestPlanToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.loopTestPlanToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.abortTestPlanToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.topLevelSplitContainer = new System.Windows.Forms.SplitContainer();
            this.testPlanEditControl = new TestPlanEditControl();
            this.executeSplitContainer = new System.Windows.Forms.SplitContainer();
            this.executionControl = new ExecutionControl();
            this.resultViewControl = new ResultViewControl();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.newTestPlanToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.loadTestPlanToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.saveTestPlanToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.saveAllTestPlanToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.fileToolStripSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.cutToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.copyToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.pasteBeforeToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.pasteAfterToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.pasteChildToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.deleteToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.editToolStripSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.startToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.loopToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.abortToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.executeToolStripSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.viewEditorToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.viewExecutorToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.viewResultsToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.viewErrorLogToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.viewToolbarToolStripSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.systemConfigurationToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.userPreferencesToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.prodViewToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.devViewToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.openTestPlanDialog = new System.Windows.Forms.OpenFileDialog();
            this.saveTestPlanDialog = new System.Windows.Forms.SaveFileDialog();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.statusStrip = new System.Windows.Forms.StatusStrip();
            this.statusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.statusProgressBar = new System.Windows.Forms.ToolStripProgressBar();
            this.developerViewPanel = new System.Windows.Forms.Panel();
            this.productionViewPanel = new System.Windows.Forms.Panel();
            this.productionExecutionControl1 = new ProductionExecutionControl();
            this.menuStrip1.SuspendLayout();
            this.topLevelSplitContainer.Panel1.SuspendLayout();
            this.topLevelSplitContainer.Panel2.SuspendLayout();
            this.topLevelSplitContainer.SuspendLayout();
            this.executeSplitContainer.Panel1.SuspendLayout();
            this.executeSplitContainer.Panel2.SuspendLayout();
            this.executeSplitContainer.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.statusStrip.SuspendLayout();
            this.developerViewPanel.SuspendLayout();
            this.productionViewPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.editToolStripMenuItem,
            this.configurationToolStripMenuItem,
            this.viewToolStripMenuItem,
            this.executeToolStripMenuItem,
            this.helpToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(1096, 24);
            this.menuStrip1.TabIndex = 0;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.newTestPlanToolStripMenuItem,
            this.loadToolStripMenuItem,
            this.saveToolStripMenuItem,
            this.saveAsToolStripMenuItem,
            this.saveCopyAsToolStripMenuItem,
            this.saveAllToolStripMenuItem,
            this.toolStripSeparator1,
            this.recentTestPlansToolStripMenuItem,
            this.recentTestPlansToolStripSeparator,
            this.validateToolStripMenuItem,
            this.validateToolStripSeparator,
            this.exitToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new System.Drawing.Size(37, 20);
            this.fileToolStripMenuItem.Text = "&File";
            this.fileToolStripMenuItem.DropDownOpening += new System.EventHandler(this.fileToolStripMenuItem_DropDownOpening);
            // 
            // newTestPlanToolStripMenuItem
            // 
            this.newTestPlanToolStripMenuItem.Name = "newTestPlanToolStripMenuItem";
            this.newTestPlanToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.N;
            this.newTestPlanToolStripMenuItem.Size = new System.Drawing.Size(208, 22);
            this.newTestPlanToolStripMenuItem.Text = "&New Test Plan";
            this.newTestPlanToolStripMenuItem.ToolTipText = "Creates a new test plan.";
            this.newTestPlanToolStripMenuItem.Click += new System.EventHandler(this.newTestPlanToolStripMenuItem_Click);
            // 
            // loadToolStripMenuItem
            // 
            this.loadToolStripMenuItem.Name = "loadToolStripMenuItem";
            this.loadToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.O;
            this.loadToolStripMenuItem.Size = new System.Drawing.Size(208, 22);
            this.loadToolStripMenuItem.Text = "&Load Test Plan";
            this.loadToolStripMenuItem.ToolTipText = "Loads a test plan.";
            this.loadToolStripMenuItem.Click += new System.EventHandler(this.loadToolStripMenuItem_Click);
            // 
            // saveToolStripMenuItem
            // 
            this.saveToolStripMenuItem.Name = "saveToolStripMenuItem";
            this.saveToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S;
            this.saveToolStripMenuItem.Size = new System.Drawing.Size(208, 22);
            this.saveToolStripMenuItem.Text = "&Save Test Plan";
            this.saveToolStripMenuItem.ToolTipText = "Saves the current test plan.";
            this.saveToolStripMenuItem.Click += new System.EventHandler(this.saveToolStripMenuItem_Click);
            // 
            // saveAsToolStripMenuItem
            // 
            this.saveAsToolStripMenuItem.Name = "saveAsToolStripMenuItem";
            this.saveAsToolStripMenuItem.Size = new System.Drawing.Size(208, 22);
            this.saveAsToolStripMenuItem.Text = "Save Test Plan &As ...";
            this.saveAsToolStripMenuItem.ToolTipText = resources.GetString("saveAsToolStripMenuItem.ToolTipText");
            this.saveAsToolStripMenuItem.Click += new System.EventHandler(this.saveAsToolStripMenuItem_Click);
            // 
            // saveCopyAsToolStripMenuItem
            // 
            this.saveCopyAsToolStripMenuItem.Name = "saveCopyAsToolStripMenuItem";
            this.saveCopyAsToolStripMenuItem.Size = new System.Drawing.Size(208, 22);
            this.saveCopyAsToolStripMenuItem.Text = "Save Test Plan &Copy As ...";
            this.saveCopyAsToolStripMenuItem.ToolTipText = "Saves the current test plan using a different file name, but does not change the name of the currently loaded test plan.";
            this.saveCopyAsToolStripMenuItem.Click += new System.EventHandler(this.saveCopyAsToolStripMenuItem_Click);
            // 
            // saveAllToolStripMenuItem
            // 
            this.saveAllToolStripMenuItem.Name = "saveAllToolStripMenuItem";
            this.saveAllToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Shift | System.Windows.Forms.Keys.S;
            this.saveAllToolStripMenuItem.Size = new System.Drawing.Size(208, 22);
            this.saveAllToolStripMenuItem.Text = "Save All";
            this.saveAllToolStripMenuItem.ToolTipText = "Saves all test plans that have been modified, which is useful if the currently loaded test plan includes any other nested test plans.";
            this.saveAllToolStripMenuItem.Click += new System.EventHandler(this.saveAllToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(205, 6);
            // 
            // recentTestPlansToolStripMenuItem
            // 
            this.recentTestPlansToolStripMenuItem.Name = "recentTestPlansToolStripMenuItem";
            this.recentTestPlansToolStripMenuItem.Size = new System.Drawing.Size(208, 22);
            this.recentTestPlansToolStripMenuItem.Text = "&Recent Test Plans";
            this.recentTestPlansToolStripMenuItem.ToolTipText = "This provides a list of recently used test plans, with the most recent at the top of the list.";
            // 
            // recentTestPlansToolStripSeparator
            // 
            this.recentTestPlansToolStripSeparator.Name = "recentTestPlansToolStripSeparator";
            this.recentTestPlansToolStripSeparator.Size = new System.Drawing.Size(205, 6);
            // 
            // validateToolStripMenuItem
            // 
            this.validateToolStripMenuItem.Name = "validateToolStripMenuItem";
            this.validateToolStripMenuItem.Size = new System.Drawing.Size(208, 22);
            this.validateToolStripMenuItem.Text = "&Validate";
            this.validateToolStripMenuItem.ToolTipText = "Validates the test plan.";
            this.validateToolStripMenuItem.Click += new System.EventHandler(this.validateToolStripMenuItem_Click);
            // 
            // validateToolStripSeparator
            // 
            this.validateToolStripSeparator.Name = "validateToolStripSeparator";
            this.validateToolStripSeparator.Size = new System.Drawing.Size(205, 6);
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Size = new System.Drawing.Size(208, 22);
            this.exitToolStripMenuItem.Text = "E&xit";
            this.exitToolStripMenuItem.ToolTipText = "Exits the application.";
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // editToolStripMenuItem
            // 
            this.editToolStripMenuItem.Name = "editToolStripMenuItem";
            this.editToolStripMenuItem.Size = new System.Drawing.Size(39, 20);
            this.editToolStripMenuItem.Text = "&Edit";
            this.editToolStripMenuItem.DropDownOpening += new System.EventHandler(this.editToolStripMenuItem_DropDownOpening);
            // 
            // configurationToolStripMenuItem
            // 
            this.configurationToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.systemConfigurationToolStripMenuItem,
            this.userPreferencesToolStripMenuItem,
            this.configurationMenuSeparator,
            this.lossCalibrationToolStripMenuItem,
            this.dccLossCalibrationToolStripSeparator,
            this.releaseHardwareToolStripMenuItem});
            this.configurationToolStripMenuItem.Name = "configurationToolStripMenuItem";
            this.configurationToolStripMenuItem.Size = new System.Drawing.Size(93, 20);
            this.configurationToolStripMenuItem.Text = "&Configuration";
            // 
            // systemConfigurationToolStripMenuItem
            // 
            this.systemConfigurationToolStripMenuItem.Name = "systemConfigurationToolStripMenuItem";
            this.systemConfigurationToolStripMenuItem.Size = new System.Drawing.Size(245, 22);
            this.systemConfigurationToolStripMenuItem.Text = "&System Configuration (All Users)";
            this.systemConfigurationToolStripMenuItem.ToolTipText = "Edit the System Configuration (shared by all users)";
            this.systemConfigurationToolStripMenuItem.Click += new System.EventHandler(this.systemConfigurationToolStripMenuItem_Click);
            // 
            // userPreferencesToolStripMenuItem
            // 
            this.userPreferencesToolStripMenuItem.Name = "userPreferencesToolStripMenuItem";
            this.userPreferencesToolStripMenuItem.Size = new System.Drawing.Size(245, 22);
            this.userPreferencesToolStripMenuItem.Text = "User &Preferences";
            this.userPreferencesToolStripMenuItem.ToolTipText = "Edit the User Preferences (unique to this user)";
            this.userPreferencesToolStripMenuItem.Click += new System.EventHandler(this.userPreferencesToolStripMenuItem_Click);
            // 
            // configurationMenuSeparator
            // 
            this.configurationMenuSeparator.Name = "configurationMenuSeparator";
            this.configurationMenuSeparator.Size = new System.Drawing.Size(242, 6);
            // 
            // lossCalibrationToolStripMenuItem
            // 
            this.lossCalibrationToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.runLossCalibrationToolStripMenuItem,
            this.updateDUTCableLossToolStripMenuItem,
            this.createTemplateToolStripMenuItem});
            this.lossCalibrationToolStripMenuItem.Name = "lossCalibrationToolStripMenuItem";
            this.lossCalibrationToolStripMenuItem.Size = new System.Drawing.Size(245, 22);
            this.lossCalibrationToolStripMenuItem.Text = "DCC &Loss Calibration";
            // 
            // runLossCalibrationToolStripMenuItem
            // 
            this.runLossCalibrationToolStripMenuItem.Name = "runLossCalibrationToolStripMenuItem";
            this.runLossCalibrationToolStripMenuItem.Size = new System.Drawing.Size(280, 22);
            this.runLossCalibrationToolStripMenuItem.Text = "&Run Loss Calibration";
            this.runLossCalibrationToolStripMenuItem.ToolTipText = "Calibrate the system losses.";
            this.runLossCalibrationToolStripMenuItem.Click += new System.EventHandler(this.lossCalibrationToolStripMenuItem_Click);
            // 
            // updateDUTCableLossToolStripMenuItem
            // 
            this.updateDUTCableLossToolStripMenuItem.Name = "updateDUTCableLossToolStripMenuItem";
            this.updateDUTCableLossToolStripMenuItem.Size = new System.Drawing.Size(280, 22);
            this.updateDUTCableLossToolStripMenuItem.Text = "&Update DUT Cable Loss/System Offsets";
            this.updateDUTCableLossToolStripMenuItem.ToolTipText = "Update the DUT cable loss without running a full loss calibration";
            this.updateDUTCableLossToolStripMenuItem.Click += new System.EventHandler(this.updateDUTCableLossToolStripMenuItem_Click);
            // 
            // createTemplateToolStripMenuItem
            // 
            this.createTemplateToolStripMenuItem.Name = "createTemplateToolStripMenuItem";
            this.createTemplateToolStripMenuItem.Size = new System.Drawing.Size(280, 22);
            this.createTemplateToolStripMenuItem.Text = "Create Loss Calibration &Template";
            this.createTemplateToolStripMenuItem.Click += new System.EventHandler(this.createTemplateToolStripMenuItem_Click);
            // 
            // dccLossCalibrationToolStripSeparator
            // 
            this.dccLossCalibrationToolStripSeparator.Name = "dccLossCalibrationToolStripSeparator";
            this.dccLossCalibrationToolStripSeparator.Size = new System.Drawing.Size(242, 6);
            // 
            // releaseHardwareToolStripMenuItem
            // 
            this.releaseHardwareToolStripMenuItem.Name = "releaseHardwareToolStripMenuItem";
            this.releaseHardwareToolStripMenuItem.Size = new System.Drawing.Size(245, 22);
            this.releaseHardwareToolStripMenuItem.Text = "&Release Hardware";
            this.releaseHardwareToolStripMenuItem.Click += new System.EventHandler(this.releaseHardwareToolStripMenuItem_Click);
            // 
            // viewToolStripMenuItem
            // 
            this.viewToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.modeToolStripMenuItem,
            this.viewToolStripSeparator,
            this.testPlanEditorToolStripMenuItem,
            this.testPlanExecutorToolStripMenuItem,
            this.resultsToolStripMenuItem,
            this.resultsWindowPositionToolStripMenuItem,
            this.errorLogToolStripMenuItem});
            this.viewToolStripMenuItem.Name = "viewToolStripMenuItem";
            this.viewToolStripMenuItem.Size = new System.Drawing.Size(44, 20);
            this.viewToolStripMenuItem.Text = "&View";
            // 
            // modeToolStripMenuItem
            // 
            this.modeToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.productionToolStripMenuItem,
            this.developerToolStripMenuItem});
            this.modeToolStripMenuItem.Name = "modeToolStripMenuItem";
            this.modeToolStripMenuItem.Size = new System.Drawing.Size(204, 22);
            this.modeToolStripMenuItem.Text = "&Mode";
            // 
            // productionToolStripMenuItem
            // 
            this.productionToolStripMenuItem.Name = "productionToolStripMenuItem";
            this.productionToolStripMenuItem.Size = new System.Drawing.Size(145, 22);
            this.productionToolStripMenuItem.Text = "&Production";
            this.productionToolStripMenuItem.Click += new System.EventHandler(this.productionToolStripMenuItem_Click);
            // 
            // developerToolStripMenuItem
            // 
            this.developerToolStripMenuItem.Name = "developerToolStripMenuItem";
            this.developerToolStripMenuItem.Size = new System.Drawing.Size(145, 22);
            this.developerToolStripMenuItem.Text = "&Development";
            this.developerToolStripMenuItem.Click += new System.EventHandler(this.developerToolStripMenuItem_Click);
            // 
            // viewToolStripSeparator
            // 
            this.viewToolStripSeparator.Name = "viewToolStripSeparator";
            this.viewToolStripSeparator.Size = new System.Drawing.Size(201, 6);
            // 
            // testPlanEditorToolStripMenuItem
            // 
            this.testPlanEditorToolStripMenuItem.Name = "testPlanEditorToolStripMenuItem";
            this.testPlanEditorToolStripMenuItem.Size = new System.Drawing.Size(204, 22);
            this.testPlanEditorToolStripMenuItem.Text = "Test Plan &Editor";
            this.testPlanEditorToolStripMenuItem.ToolTipText = "View or Hide the Editor Window";
            this.testPlanEditorToolStripMenuItem.Click += new System.EventHandler(this.testPlanEditorToolStripMenuItem_Click);
            // 
            // testPlanExecutorToolStripMenuItem
            // 
            this.testPlanExecutorToolStripMenuItem.Name = "testPlanExecutorToolStripMenuItem";
            this.testPlanExecutorToolStripMenuItem.Size = new System.Drawing.Size(204, 22);
            this.testPlanExecutorToolStripMenuItem.Text = "E&xecution Status";
            this.testPlanExecutorToolStripMenuItem.ToolTipText = "View or Hide the Execution Status Window";
            this.testPlanExecutorToolStripMenuItem.Click += new System.EventHandler(this.testPlanExecutorToolStripMenuItem_Click);
            // 
            // resultsToolStripMenuItem
            // 
            this.resultsToolStripMenuItem.Name = "resultsToolStripMenuItem";
            this.resultsToolStripMenuItem.Size = new System.Drawing.Size(204, 22);
            this.resultsToolStripMenuItem.Text = "&Results";
            this.resultsToolStripMenuItem.ToolTipText = "View or Hide the Results Window";
            this.resultsToolStripMenuItem.Click += new System.EventHandler(this.resultsToolStripMenuItem_Click);
            // 
            // resultsWindowPositionToolStripMenuItem
            // 
            this.resultsWindowPositionToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.belowToolStripMenuItem,
            this.rightToolStripMenuItem});
            this.resultsWindowPositionToolStripMenuItem.Name = "resultsWindowPositionToolStripMenuItem";
            this.resultsWindowPositionToolStripMenuItem.Size = new System.Drawing.Size(204, 22);
            this.resultsWindowPositionToolStripMenuItem.Text = "Results Window &Position";
            // 
            // belowToolStripMenuItem
            // 
            this.belowToolStripMenuItem.Name = "belowToolStripMenuItem";
            this.belowToolStripMenuItem.Size = new System.Drawing.Size(106, 22);
            this.belowToolStripMenuItem.Text = "&Below";
            this.belowToolStripMenuItem.ToolTipText = "Position the Results Window below the Editor Window.";
            this.belowToolStripMenuItem.Click += new System.EventHandler(this.belowToolStripMenuItem_Click);
            // 
            // rightToolStripMenuItem
            // 
            this.rightToolStripMenuItem.Name = "rightToolStripMenuItem";
            this.rightToolStripMenuItem.Size = new System.Drawing.Size(106, 22);
            this.rightToolStripMenuItem.Text = "&Right";
            this.rightToolStripMenuItem.ToolTipText = "Position the Results Window to the right of the Editor Window.";
            this.rightToolStripMenuItem.Click += new System.EventHandler(this.rightToolStripMenuItem_Click);
            // 
            // errorLogToolStripMenuItem
            // 
            this.errorLogToolStripMenuItem.Name = "errorLogToolStripMenuItem";
            this.errorLogToolStripMenuItem.Size = new System.Drawing.Size(204, 22);
            this.errorLogToolStripMenuItem.Text = "&Status Window";
            this.errorLogToolStripMenuItem.ToolTipText = "View or Hide the Status Window";
            this.errorLogToolStripMenuItem.Click += new System.EventHandler(this.errorLogToolStripMenuItem_Click);
            // 
            // executeToolStripMenuItem
            // 
            this.executeToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.runTestPlanToolStripMenuItem,
            this.loopTestPlanToolStripMenuItem,
            this.abortTestPlanToolStripMenuItem});
            this.executeToolStripMenuItem.Name = "executeToolStripMenuItem";
            this.executeToolStripMenuItem.Size = new System.Drawing.Size(59, 20);
            this.executeToolStripMenuItem.Text = "E&xecute";
            // 
            // runTestPlanToolStripMenuItem
            // 
            this.runTestPlanToolStripMenuItem.Name = "runTestPlanToolStripMenuItem";
            this.runTestPlanToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F5;
            this.runTestPlanToolStripMenuItem.Size = new System.Drawing.Size(206, 22);
            this.runTestPlanToolStripMenuItem.Text = "&Run Test Plan";
            this.runTestPlanToolStripMenuItem.ToolTipText = "Start Execution of the Test Plan.";
            this.runTestPlanToolStripMenuItem.Click += new System.EventHandler(this.runTestPlanToolStripMenuItem_Click);
            // 
            // loopTestPlanToolStripMenuItem
            // 
            this.loopTestPlanToolStripMenuItem.Name = "loopTestPlanToolStripMenuItem";
            this.loopTestPlanToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F5;
            this.loopTestPlanToolStripMenuItem.Size = new System.Drawing.Size(206, 22);
            this.loopTestPlanToolStripMenuItem.Text = "&Loop Test Plan";
            this.loopTestPlanToolStripMenuItem.ToolTipText = "Execute the Test Plan a number of times.";
            this.loopTestPlanToolStripMenuItem.Click += new System.EventHandler(this.loopTestPlanToolStripMenuItem_Click);
            // 
            // abortTestPlanToolStripMenuItem
            // 
            this.abortTestPlanToolStripMenuItem.Name = "abortTestPlanToolStripMenuItem";
            this.abortTestPlanToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.Shift | System.Windows.Forms.Keys.F5;
            this.abortTestPlanToolStripMenuItem.Size = new System.Drawing.Size(206, 22);
            this.abortTestPlanToolStripMenuItem.Text = "&Abort Test Plan";
            this.abortTestPlanToolStripMenuItem.ToolTipText = "Abort execution of the Test Plan.";
            this.abortTestPlanToolStripMenuItem.Click += new System.EventHandler(this.abortTestPlanToolStripMenuItem_Click);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.aboutToolStripMenuItem});
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Size = new System.Drawing.Size(44, 20);
            this.helpToolStripMenuItem.Text = "&Help";
            // 
            // aboutToolStripMenuItem
            // 
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            this.aboutToolStripMenuItem.Size = new System.Drawing.Size(107, 22);
            this.aboutToolStripMenuItem.Text = "&About";
            this.aboutToolStripMenuItem.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
            // 
            // topLevelSplitContainer
            // 
            this.topLevelSplitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.topLevelSplitContainer.Location = new System.Drawing.Point(0, 0);
            this.topLevelSplitContainer.Name = "topLevelSplitContainer";
            this.topLevelSplitContainer.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.topLevelSplitContainer.Panel1.Controls.Add(this.testPlanEditControl);
            this.topLevelSplitContainer.Panel2.Controls.Add(this.executeSplitContainer);
            this.topLevelSplitContainer.Size = new System.Drawing.Size(1096, 625);
            this.topLevelSplitContainer.SplitterDistance = 388;
            this.topLevelSplitContainer.TabIndex = 2;
            // 
            // testPlanEditControl
            // 
            this.testPlanEditControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.testPlanEditControl.Location = new System.Drawing.Point(0, 0);
            this.testPlanEditControl.Name = "testPlanEditControl";
            this.testPlanEditControl.Size = new System.Drawing.Size(1096, 388);
            this.testPlanEditControl.SplitterPosition = 706;
            this.testPlanEditControl.TabIndex = 1;
            // 
            // executeSplitContainer
            // 
            this.executeSplitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.executeSplitContainer.Location = new System.Drawing.Point(0, 0);
            this.executeSplitContainer.Name = "executeSplitContainer";
            this.executeSplitContainer.Panel1.Controls.Add(this.executionControl);
            this.executeSplitContainer.Panel2.Controls.Add(this.resultViewControl);
            this.executeSplitContainer.Size = new System.Drawing.Size(1096, 233);
            this.executeSplitContainer.SplitterDistance = 282;
            this.executeSplitContainer.TabIndex = 0;
            // 
            // executionControl
            // 
            this.executionControl.AutoScroll = true;
            this.executionControl.AutoScrollMinSize = new System.Drawing.Size(281, 237);
            this.executionControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.executionControl.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.executionControl.Location = new System.Drawing.Point(0, 0);
            this.executionControl.Name = "executionControl";
            this.executionControl.Size = new System.Drawing.Size(282, 233);
            this.executionControl.SplitterDistance = 250;
            this.executionControl.TabIndex = 0;
            // 
            // resultViewControl
            // 
            this.resultViewControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.resultViewControl.Location = new System.Drawing.Point(0, 0);
            this.resultViewControl.Name = "resultViewControl";
            this.resultViewControl.Size = new System.Drawing.Size(810, 233);
            this.resultViewControl.TabIndex = 0;
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.newTestPlanToolStripButton,
            this.loadTestPlanToolStripButton,
            this.saveTestPlanToolStripButton,
            this.saveAllTestPlanToolStripButton,
            this.fileToolStripSeparator,
            this.cutToolStripButton,
            this.copyToolStripButton,
            this.pasteBeforeToolStripButton,
            this.pasteAfterToolStripButton,
            this.pasteChildToolStripButton,
            this.deleteToolStripButton,
            this.editToolStripSeparator,
            this.startToolStripButton,
            this.loopToolStripButton,
            this.abortToolStripButton,
            this.executeToolStripSeparator,
            this.viewEditorToolStripButton,
            this.viewExecutorToolStripButton,
            this.viewResultsToolStripButton,
            this.viewErrorLogToolStripButton,
            this.viewToolbarToolStripSeparator,
            this.systemConfigurationToolStripButton,
            this.userPreferencesToolStripButton,
            this.prodViewToolStripButton,
            this.devViewToolStripButton});
            this.toolStrip1.Location = new System.Drawing.Point(0, 24);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(1096, 25);
            this.toolStrip1.TabIndex = 2;
            this.toolStrip1.Text = "Toggle between Developer and Production View";
            // 
            // newTestPlanToolStripButton
            // 
            this.newTestPlanToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.newTestPlanToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("newTestPlanToolStripButton.Image")));
            this.newTestPlanToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.newTestPlanToolStripButton.Name = "newTestPlanToolStripButton";
            this.newTestPlanToolStripButton.Size = new System.Drawing.Size(23, 22);
            this.newTestPlanToolStripButton.Text = "New Test Plan";
            this.newTestPlanToolStripButton.ToolTipText = "Create a new Test Plan";
            this.newTestPlanToolStripButton.Click += new System.EventHandler(this.newTestPlanToolStripButton_Click);
            // 
            // loadTestPlanToolStripButton
            // 
            this.loadTestPlanToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.loadTestPlanToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("loadTestPlanToolStripButton.Image")));
            this.loadTestPlanToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.loadTestPlanToolStripButton.Name = "loadTestPlanToolStripButton";
            this.loadTestPlanToolStripButton.Size = new System.Drawing.Size(23, 22);
            this.loadTestPlanToolStripButton.Text = "Load Test Plan";
            this.loadTestPlanToolStripButton.ToolTipText = "Load a Test Plan";
            this.loadTestPlanToolStripButton.Click += new System.EventHandler(this.loadTestPlanToolStripButton_Click);
            // 
            // saveTestPlanToolStripButton
            // 
            this.saveTestPlanToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.saveTestPlanToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("saveTestPlanToolStripButton.Image")));
            this.saveTestPlanToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.saveTestPlanToolStripButton.Name = "saveTestPlanToolStripButton";
            this.saveTestPlanToolStripButton.Size = new System.Drawing.Size(23, 22);
            this.saveTestPlanToolStripButton.Text = "Save Test Plan";
            this.saveTestPlanToolStripButton.ToolTipText = "Save the current Test Plan";
            this.saveTestPlanToolStripButton.Click += new System.EventHandler(this.saveTestPlanToolStripButton_Click);
            // 
            // saveAllTestPlanToolStripButton
            // 
            this.saveAllTestPlanToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.saveAllTestPlanToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("saveAllTestPlanToolStripButton.Image")));
            this.saveAllTestPlanToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.saveAllTestPlanToolStripButton.Name = "saveAllTestPlanToolStripButton";
            this.saveAllTestPlanToolStripButton.Size = new System.Drawing.Size(23, 22);
            this.saveAllTestPlanToolStripButton.Text = "Save All Test Plans";
            this.saveAllTestPlanToolStripButton.ToolTipText = "Save all Test Plans";
            this.saveAllTestPlanToolStripButton.Click += new System.EventHandler(this.saveAllTestPlanToolStripButton_Click);
            // 
            // fileToolStripSeparator
            // 
            this.fileToolStripSeparator.Name = "fileToolStripSeparator";
            this.fileToolStripSeparator.Size = new System.Drawing.Size(6, 25);
            // 
            // cutToolStripButton
            // 
            this.cutToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cutToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("cutToolStripButton.Image")));
            this.cutToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cutToolStripButton.Name = "cutToolStripButton";
            this.cutToolStripButton.Size = new System.Drawing.Size(23, 22);
            this.cutToolStripButton.Text = "Cut";
            this.cutToolStripButton.Click += new System.EventHandler(this.cutToolStripButton_Click);
            // 
            // copyToolStripButton
            // 
            this.copyToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.copyToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("copyToolStripButton.Image")));
            this.copyToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.copyToolStripButton.Name = "copyToolStripButton";
            this.copyToolStripButton.Size = new System.Drawing.Size(23, 22);
            this.copyToolStripButton.Text = "Copy";
            this.copyToolStripButton.Click += new System.EventHandler(this.copyToolStripButton_Click);
            // 
            // pasteBeforeToolStripButton
            // 
            this.pasteBeforeToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.pasteBeforeToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("pasteBeforeToolStripButton.Image")));
            this.pasteBeforeToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.pasteBeforeToolStripButton.Name = "pasteBeforeToolStripButton";
            this.pasteBeforeToolStripButton.Size = new System.Drawing.Size(23, 22);
            this.pasteBeforeToolStripButton.Text = "Paste Before";
            this.pasteBeforeToolStripButton.Click += new System.EventHandler(this.pasteBeforeToolStripButton_Click);
            // 
            // pasteAfterToolStripButton
            // 
            this.pasteAfterToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.pasteAfterToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("pasteAfterToolStripButton.Image")));
            this.pasteAfterToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.pasteAfterToolStripButton.Name = "pasteAfterToolStripButton";
            this.pasteAfterToolStripButton.Size = new System.Drawing.Size(23, 22);
            this.pasteAfterToolStripButton.Text = "Paste After";
            this.pasteAfterToolStripButton.Click += new System.EventHandler(this.pasteAfterToolStripButton_Click);
            // 
            // pasteChildToolStripButton
            // 
            this.pasteChildToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.pasteChildToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("pasteChildToolStripButton.Image")));
            this.pasteChildToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.pasteChildToolStripButton.Name = "pasteChildToolStripButton";
            this.pasteChildToolStripButton.Size = new System.Drawing.Size(23, 22);
            this.pasteChildToolStripButton.Text = "Paste as Child";
            this.pasteChildToolStripButton.Click += new System.EventHandler(this.pasteChildToolStripButton_Click);
            // 
            // deleteToolStripButton
            // 
            this.deleteToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.deleteToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("deleteToolStripButton.Image")));
            this.deleteToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.deleteToolStripButton.Name = "deleteToolStripButton";
            this.deleteToolStripButton.Size = new System.Drawing.Size(23, 22);
            this.deleteToolStripButton.Text = "Delete";
            this.deleteToolStripButton.Click += new System.EventHandler(this.deleteToolStripButton_Click);
            // 
            // editToolStripSeparator
            // 
            this.editToolStripSeparator.Name = "editToolStripSeparator";
            this.editToolStripSeparator.Size = new System.Drawing.Size(6, 25);
            // 
            // startToolStripButton
            // 
            this.startToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.startToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("startToolStripButton.Image")));
            this.startToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.startToolStripButton.Name = "startToolStripButton";
            this.startToolStripButton.Size = new System.Drawing.Size(23, 22);
            this.startToolStripButton.Text = "Start Execution";
            this.startToolStripButton.Click += new System.EventHandler(this.startToolStripButton_Click);
            // 
            // loopToolStripButton
            // 
            this.loopToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.loopToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("loopToolStripButton.Image")));
            this.loopToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.loopToolStripButton.Name = "loopToolStripButton";
            this.loopToolStripButton.Size = new System.Drawing.Size(23, 22);
            this.loopToolStripButton.Text = "Loop Execution";
            this.loopToolStripButton.Click += new System.EventHandler(this.loopToolStripButton_Click);
            // 
            // abortToolStripButton
            // 
            this.abortToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.abortToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("abortToolStripButton.Image")));
            this.abortToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.abortToolStripButton.Name = "abortToolStripButton";
            this.abortToolStripButton.Size = new System.Drawing.Size(23, 22);
            this.abortToolStripButton.Text = "Abort Execution";
            this.abortToolStripButton.Click += new System.EventHandler(this.abortToolStripButton_Click);
            // 
            // executeToolStripSeparator
            // 
            this.executeToolStripSeparator.Name = "executeToolStripSeparator";
            this.executeToolStripSeparator.Size = new System.Drawing.Size(6, 25);
            // 
            // viewEditorToolStripButton
            // 
            this.viewEditorToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.viewEditorToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("viewEditorToolStripButton.Image")));
            this.viewEditorToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.viewEditorToolStripButton.Name = "viewEditorToolStripButton";
            this.viewEditorToolStripButton.Size = new System.Drawing.Size(23, 22);
            this.viewEditorToolStripButton.Text = "View Editor";
            this.viewEditorToolStripButton.ToolTipText = "View or Hide the Editor Window";
            this.viewEditorToolStripButton.Click += new System.EventHandler(this.viewEditorToolStripButton_Click);
            // 
            // viewExecutorToolStripButton
            // 
            this.viewExecutorToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.viewExecutorToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("viewExecutorToolStripButton.Image")));
            this.viewExecutorToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.viewExecutorToolStripButton.Name = "viewExecutorToolStripButton";
            this.viewExecutorToolStripButton.Size = new System.Drawing.Size(23, 22);
            this.viewExecutorToolStripButton.Text = "View Execution Control";
            this.viewExecutorToolStripButton.ToolTipText = "View or Hide the Execution Status Window";
            this.viewExecutorToolStripButton.Click += new System.EventHandler(this.viewExecutorToolStripButton_Click);
            // 
            // viewResultsToolStripButton
            // 
            this.viewResultsToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.viewResultsToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("viewResultsToolStripButton.Image")));
            this.viewResultsToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.viewResultsToolStripButton.Name = "viewResultsToolStripButton";
            this.viewResultsToolStripButton.Size = new System.Drawing.Size(23, 22);
            this.viewResultsToolStripButton.Text = "View Results";
            this.viewResultsToolStripButton.ToolTipText = "View or Hide the Results Window";
            this.viewResultsToolStripButton.Click += new System.EventHandler(this.viewResultsToolStripButton_Click);
            // 
            // viewErrorLogToolStripButton
            // 
            this.viewErrorLogToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.viewErrorLogToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("viewErrorLogToolStripButton.Image")));
            this.viewErrorLogToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.viewErrorLogToolStripButton.Name = "viewErrorLogToolStripButton";
            this.viewErrorLogToolStripButton.Size = new System.Drawing.Size(23, 22);
            this.viewErrorLogToolStripButton.Text = "View Status Window";
            this.viewErrorLogToolStripButton.ToolTipText = "View or Hide the Status Window";
            this.viewErrorLogToolStripButton.Click += new System.EventHandler(this.viewErrorLogToolStripButton_Click);
            // 
            // viewToolbarToolStripSeparator
            // 
            this.viewToolbarToolStripSeparator.Name = "viewToolbarToolStripSeparator";
            this.viewToolbarToolStripSeparator.Size = new System.Drawing.Size(6, 25);
            // 
            // systemConfigurationToolStripButton
            // 
            this.systemConfigurationToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.systemConfigurationToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("systemConfigurationToolStripButton.Image")));
            this.systemConfigurationToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.systemConfigurationToolStripButton.Name = "systemConfigurationToolStripButton";
            this.systemConfigurationToolStripButton.Size = new System.Drawing.Size(23, 22);
            this.systemConfigurationToolStripButton.Text = "Edit the System Configuration (shared by all users)";
            this.systemConfigurationToolStripButton.Click += new System.EventHandler(this.systemConfigurationToolStripButton_Click);
            // 
            // userPreferencesToolStripButton
            // 
            this.userPreferencesToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.userPreferencesToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("userPreferencesToolStripButton.Image")));
            this.userPreferencesToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.userPreferencesToolStripButton.Name = "userPreferencesToolStripButton";
            this.userPreferencesToolStripButton.Size = new System.Drawing.Size(23, 22);
            this.userPreferencesToolStripButton.Text = "Edit the User Preferences (unique to this user)";
            this.userPreferencesToolStripButton.Click += new System.EventHandler(this.userPreferencesToolStripButton_Click);
            // 
            // prodViewToolStripButton
            // 
            this.prodViewToolStripButton.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.prodViewToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.prodViewToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("prodViewToolStripButton.Image")));
            this.prodViewToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.prodViewToolStripButton.Name = "prodViewToolStripButton";
            this.prodViewToolStripButton.Size = new System.Drawing.Size(23, 22);
            this.prodViewToolStripButton.Text = "Switch to Production View";
            this.prodViewToolStripButton.Visible = false;
            this.prodViewToolStripButton.Click += new System.EventHandler(this.guiModeToolStripButton_Click);
            // 
            // devViewToolStripButton
            // 
            this.devViewToolStripButton.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.devViewToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.devViewToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("devViewToolStripButton.Image")));
            this.devViewToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.devViewToolStripButton.Name = "devViewToolStripButton";
            this.devViewToolStripButton.Size = new System.Drawing.Size(23, 22);
            this.devViewToolStripButton.Text = "Switch to Developer View";
            this.devViewToolStripButton.Visible = false;
            this.devViewToolStripButton.Click += new System.EventHandler(this.guiModeToolStripButton_Click);
            // 
            // openTestPlanDialog
            // 
            this.openTestPlanDialog.DefaultExt = "TestPlan";
            this.openTestPlanDialog.Filter = "Test Plan Files|*.TestPlan|XML Files|*.xml|All Files|*.*";
            this.openTestPlanDialog.RestoreDirectory = true;
            // 
            // saveTestPlanDialog
            // 
            this.saveTestPlanDialog.DefaultExt = "TestPlan";
            this.saveTestPlanDialog.Filter = "Test Plan Files|*.TestPlan|XML Files|*.xml|All Files|*.*";
            this.saveTestPlanDialog.RestoreDirectory = true;
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(61, 4);
            // 
            // statusStrip
            // 
            this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.statusLabel,
            this.statusProgressBar});
            this.statusStrip.Location = new System.Drawing.Point(0, 674);
            this.statusStrip.Name = "statusStrip";
            this.statusStrip.Size = new System.Drawing.Size(1096, 22);
            this.statusStrip.TabIndex = 3;
            // 
            // statusLabel
            // 
            this.statusLabel.Name = "statusLabel";
            this.statusLabel.Size = new System.Drawing.Size(0, 17);
            this.statusLabel.Visible = false;
            // 
            // statusProgressBar
            // 
            this.statusProgressBar.Name = "statusProgressBar";
            this.statusProgressBar.Size = new System.Drawing.Size(100, 16);
            this.statusProgressBar.Visible = false;
            // 
            // developerViewPanel
            // 
            this.developerViewPanel.Controls.Add(this.topLevelSplitContainer);
            this.developerViewPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.developerViewPanel.Location = new System.Drawing.Point(0, 49);
            this.developerViewPanel.Name = "developerViewPanel";
            this.developerViewPanel.Size = new System.Drawing.Size(1096, 625);
            this.developerViewPanel.TabIndex = 4;
            // 
            // productionViewPanel
            // 
            this.productionViewPanel.Controls.Add(this.productionExecutionControl1);
            this.productionViewPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.productionViewPanel.Location = new System.Drawing.Point(0, 49);
            this.productionViewPanel.Name = "productionViewPanel";
            this.productionViewPanel.Size = new System.Drawing.Size(1096, 625);
            this.productionViewPanel.TabIndex = 5;
            this.productionViewPanel.Visible = false;
            // 
            // productionExecutionControl1
            // 
            this.productionExecutionControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.productionExecutionControl1.Location = new System.Drawing.Point(0, 0);
            this.productionExecutionControl1.Name = "productionExecutionControl1";
            this.productionExecutionControl1.ProductionSplitterConfiguration = 279;
            this.productionExecutionControl1.ProductionSplitterStatus = 700;
            this.productionExecutionControl1.Size = new System.Drawing.Size(1096, 625);
            this.productionExecutionControl1.TabIndex = 0;
            // 
            // TestPlanGUI
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1096, 696);
            this.Controls.Add(this.productionViewPanel);
            this.Controls.Add(this.developerViewPanel);
            this.Controls.Add(this.statusStrip);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.menuStrip1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "TestPlanGUI";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Ixvitra PXI Maestro";
            this.Load += new System.EventHandler(this.TestPlanGUI_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.TestPlanGUI_FormClosing);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.topLevelSplitContainer.Panel1.ResumeLayout(false);
            this.topLevelSplitContainer.Panel2.ResumeLayout(false);
            this.topLevelSplitContainer.ResumeLayout(false);
            this.executeSplitContainer.Panel1.ResumeLayout(false);
            this.executeSplitContainer.Panel2.ResumeLayout(false);
            this.executeSplitContainer.ResumeLayout(false);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.statusStrip.ResumeLayout(false);
            this.statusStrip.PerformLayout();
            this.developerViewPanel.ResumeLayout(false);
            this.productionViewPanel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// One DUT's outcome for one loop, built by ProcessCompletedDuts and passed to the
        /// execution and production controls. Its values are set only by the constructor. The
        /// details and date-time text may be null when the DUT context had no such metadata.
        /// </summary>
        public class DutStatusInfo
        {
            ExecutionControl.DutExecutionStatus status;
            string dutDetails;
            string dateTime;

            public DutStatusInfo(ExecutionControl.DutExecutionStatus status, string dutDetails, string dateTime)
            {
                this.status = status;
                this.dutDetails = dutDetails;
                this.dateTime = dateTime;
            }

            public ExecutionControl.DutExecutionStatus Status
            {
                get
                {
                    return status;
                }
            }

            public string DutDetails
            {
                get
                {
                    return dutDetails;
                }
            }

            /// <summary>
            /// Holds the combined test date and time text, which may be only a date, only a time,
            /// or null.
            /// </summary>
            public string DateTime
            {
                get
                {
                    return dateTime;
                }
            }
        }
    }
}
