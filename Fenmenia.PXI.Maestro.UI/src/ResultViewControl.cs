/*
 * A WinForms user control that shows test results in one tab per DUT index. A ScreenResultWriter
 * raises events for results, test group and test point starts, and DUT information, possibly off
 * the UI thread. The handlers queue a ResultItem under resultMutex, and a 750 ms UI timer drains
 * the queue into the DutResultsControl held in each tab page's Tag. Result-set contexts are kept
 * oldest-first in duts and trimmed at each loop start; a removal spreads to the tabs and the open
 * trace windows. Initialise must run before the first tick, because the tick and tab creation read
 * userPreferences.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using Fenmenia.PXI.Maestro.ResultWriter;
using System.Windows.Forms;
using System.Threading;

namespace Fenmenia.PXI.Maestro.UI
{
	/// <summary>
	/// Every TabPage's Tag is the DutResultsControl that ConfigureTabPage put there, and every cast
	/// of Tag in this class depends on that.
	/// </summary>
	public class ResultViewControl : UserControl, ITraceProvider
	{
		private IContainer components;
		private SplitContainer splitContainer1;
		private TabControl tabControl1;
		private System.Windows.Forms.Timer resultDisplayTimer;

		private TestPlanGUI topLevelForm;
		/// <summary>
		/// Holds every page ever created, keyed by DUT index, including pages currently removed
		/// from tabControl1. Nothing removes entries, so a hidden page and its results control are
		/// reused when ShowTabPage shows that DUT again.
		/// </summary>
		private Dictionary<int, TabPage> tabPages = new Dictionary<int, TabPage>();
		private bool timerEnabled;
		/// <summary>
		/// Filled on the writer's threads and drained on the UI thread by the timer tick; every
		/// access in those two paths holds resultMutex.
		/// </summary>
		private List<ResultItem> pendingResults = new List<ResultItem>();
		private Mutex resultMutex = new Mutex();
		private UserPreferences userPreferences;
		private ScreenResultWriter screenResultWriter;
		private delegate void StartTimerDelegate();
		private delegate void NewDutContextDelegate(object sender, ScreenResultWriter.DutContext dut);
		/// <summary>
		/// Returns the matching test plan node and passes a sub-node back through the out
		/// parameter.
		/// </summary>
		internal delegate TestPlanNodeBase GetTestPlanItemHandler(ScreenResultWriter.ContextBase context, ResultSettings.ResultSearchOption resultSearchType, out TestPlanNodeBase subNode);

		/// <summary>
		/// The writer's GetTestPlanItem request is answered by GetTestPlanElement, which forwards
		/// it to this control's own GetTestPlanItem event.
		/// </summary>
		public ResultViewControl()
		{
			InitializeComponent();
			screenResultWriter = new ScreenResultWriter();
			screenResultWriter.NewIteration += new NewIterationEventHandler(screenResultWriter_NewIteration);
			screenResultWriter.NewDutContext += new NewDutContextEventHandler(screenResultWriter_NewDutContext);
			screenResultWriter.CloseDutContext += new CloseDutContextEventHandler(screenResultWriter_CloseDutContext);
			screenResultWriter.ResultAvailable += new ResultAvailableEventHandler(screenResultWriter_ResultAvailable);
			screenResultWriter.TestGroupStarted += new TestGroupStartedEventHandler(screenResultWriter_TestGroupStarted);
			screenResultWriter.TestPointStarted += new TestPointStartedEventHandler(screenResultWriter_TestPointStarted);
			screenResultWriter.DutInformationAvailable += new DutInformationEventHandler(screenResultWriter_DutInformationAvailableAvailable);
			screenResultWriter.GetTestPlanItem += new GetTestPlanItemHandler(GetTestPlanElement);
		}

		private void InitializeComponent()
		{
			this.components = new Container();
			this.splitContainer1 = new SplitContainer();
			this.tabControl1 = new TabControl();
			this.resultDisplayTimer = new System.Windows.Forms.Timer(this.components);
			this.splitContainer1.Panel2.SuspendLayout();
			this.splitContainer1.SuspendLayout();
			this.SuspendLayout();
			// 
			// splitContainer1
			// 
			this.splitContainer1.Dock = DockStyle.Fill;
			this.splitContainer1.Location = new Point(0, 0);
			this.splitContainer1.Name = "splitContainer1";
			this.splitContainer1.Orientation = Orientation.Horizontal;
			this.splitContainer1.Panel1Collapsed = true;
			// 
			// splitContainer1.Panel2
			// 
			this.splitContainer1.Panel2.Controls.Add(this.tabControl1);
			this.splitContainer1.Size = new Size(670, 444);
			this.splitContainer1.SplitterDistance = 27;
			this.splitContainer1.TabIndex = 0;
			// 
			// tabControl1
			// 
			this.tabControl1.Dock = DockStyle.Fill;
			this.tabControl1.Location = new Point(0, 0);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new Size(670, 444);
			this.tabControl1.TabIndex = 0;
			// 
			// resultDisplayTimer
			// 
			this.resultDisplayTimer.Interval = 750;
			this.resultDisplayTimer.Tick += new EventHandler(this.resultDisplayTimer_Tick);
			// 
			// ResultViewControl
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(this.splitContainer1);
			this.Name = "ResultViewControl";
			this.Size = new Size(670, 444);
			this.splitContainer1.Panel2.ResumeLayout(false);
			this.splitContainer1.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Can be called again with new preferences; the handler on the previous object is detached
		/// first, so ConfigurationChanged never reaches this control twice.
		/// </summary>
		public void Initialise(UserPreferences userPreferences)
		{
			if (this.userPreferences != null)
			{
				this.userPreferences.ConfigurationChanged -= new EventHandler(userPreferences_ConfigurationChanged);
			}
			this.userPreferences = userPreferences;
			this.userPreferences.ConfigurationChanged += new EventHandler(userPreferences_ConfigurationChanged);
			// Reading Handle creates it here, on the UI thread: without it InvokeRequired is false on
			// the writer's threads while the view has never been shown, and the display timer would
			// be started there, where it never ticks.
			IntPtr handle = Handle;
			// Ensures the DUT 0 tab exists and is visible, so the control has a tab before any
			// result arrives.
			ShowTabPage(0, false);
		}

		void userPreferences_ConfigurationChanged(object sender, EventArgs e)
		{
			// Copied into the writer each time the preferences raise ConfigurationChanged.
			screenResultWriter.IgnoreAllResults = userPreferences.ResultSettings.IgnoreAllResults;
		}

		private void screenResultWriter_ResultAvailable(object sender, ScreenResultWriter.ResultTypeContext result)
		{
			AddPendingResult(new ResultItem(result));
		}

		private void screenResultWriter_TestGroupStarted(object sender, ScreenResultWriter.TestGroupContext testGroup)
		{
			AddPendingResult(new ResultItem(testGroup));
		}

		private void screenResultWriter_TestPointStarted(object sender, ScreenResultWriter.TestPointContext testPoint)
		{
			AddPendingResult(new ResultItem(testPoint));
		}

		/// <summary>
		/// Runs on the writer's thread. The mutex is released before the timer is started, because
		/// Invoke blocks until the UI thread runs StartTimer. If the UI thread were then waiting
		/// for the mutex inside the tick, both threads would wait for ever.
		/// </summary>
		private void AddPendingResult(ResultItem item)
		{
			bool started = false;

			try
			{
				resultMutex.WaitOne();
				// Tracks whether this thread holds the mutex, so the finally block releases it
				// only when Add threw before the explicit release.
				started = true;
				pendingResults.Add(item);
				bool turnOnTimer = !timerEnabled;
				resultMutex.ReleaseMutex();
				started = false;
				if (turnOnTimer)
				{
					if (InvokeRequired)
					{
						this.Invoke(new StartTimerDelegate(StartTimer));
					}
					else
					{
						StartTimer();
					}
				}
			}
			finally
			{
				if (started)
				{
					resultMutex.ReleaseMutex();
				}
			}
		}

		private int firstProtectedResultSet;
		/// <summary>
		/// Stores the first result-set number of the new iteration. RemoveDutsIfRequired stops its
		/// scan for a removable set at the first context whose CurrentResultSet equals it.
		/// </summary>
		private void screenResultWriter_NewIteration(object sender, int firstNewResultSet)
		{
			firstProtectedResultSet = firstNewResultSet;
		}

		/// <summary>
		/// Marshals onto the UI thread, then appends the context, so duts stays in arrival order;
		/// RemoveDutsIfRequired treats index 0 as the oldest. The tab is shown without BeginUpdate
		/// because no display batch is open here.
		/// </summary>
		private void screenResultWriter_NewDutContext(object sender, ScreenResultWriter.DutContext dut)
		{
			if (InvokeRequired)
			{
				this.Invoke(new NewDutContextDelegate(screenResultWriter_NewDutContext),
					new object[] { sender, dut });
				return;
			}

			duts.Add(dut);

			int dutIndex = dut.DutIndex;
			ShowTabPage(dutIndex, false);
		}

		delegate void CloseDutContextDelegate(object sender, ScreenResultWriter.DutContext dut);
		private void screenResultWriter_CloseDutContext(object sender, ScreenResultWriter.DutContext dut)
		{
			if (InvokeRequired)
			{
				this.Invoke(new CloseDutContextDelegate(screenResultWriter_CloseDutContext),
					new object[] { sender, dut });
				return;
			}
		}

		/// <summary>
		/// Builds one information row for the DUT's current result set. RetryCount is added only
		/// for a nonzero CurrentResultSetIndex: index 2 gives "2", and the first attempt leaves the
		/// column empty.
		/// </summary>
		private void screenResultWriter_DutInformationAvailableAvailable(object sender, ScreenResultWriter.DutContext dutContext, string name, string data)
		{
			Dictionary<ResultSettings.ColumnType, string> values = new Dictionary<ResultSettings.ColumnType, string>();
			values.Add(ResultSettings.ColumnType.ResultName, name);
			values.Add(ResultSettings.ColumnType.Value, data);
			values.Add(ResultSettings.ColumnType.ResultSetID, dutContext.GetText(ResultFields.CurrentResultSetID, 0));
			if (dutContext.CurrentResultSetIndex != 0)
			{
				values.Add(ResultSettings.ColumnType.RetryCount, dutContext.CurrentResultSetIndex.ToString());
			}
			values.Add(ResultSettings.ColumnType.LoopCount, dutContext.GetText(ResultFields.CurrentLoopCount, 0));

			ResultItem resultItem = new ResultItem(values, dutContext);
			AddPendingResult(resultItem);
		}

		/// <summary>
		/// Must run on the UI thread, because a Windows Forms timer raises Tick on the thread that
		/// started it; AddPendingResult marshals the call for that reason.
		/// </summary>
		private void StartTimer()
		{
			resultDisplayTimer.Enabled = true;
		}

		/// <summary>
		/// Disables the timer on every tick. When display is suppressed during execution, results
		/// stay queued until something starts the timer again, such as EndExecution or the next
		/// AddPendingResult.
		/// </summary>
		private void resultDisplayTimer_Tick(object sender, EventArgs e)
		{
			bool started = false;

			try
			{
				resultMutex.WaitOne();
				if (pendingResults.Count > 0)
				{
					if (userPreferences.ExecutionSettings.DisplayWhileExecuting || !executing)
					{
						List<int> dutsToUpdate = new List<int>();
						foreach (ResultItem result in pendingResults)
						{
							int dutIndex = result.DutContext.DutIndex;
							// Only DUTs that already have a page get BeginUpdate here. A page
							// created while draining gets it from ShowTabPage, called by
							// DisplayResultItem with beginUpdateIfNewPage true.
							if (!dutsToUpdate.Contains(dutIndex) && tabPages.ContainsKey(dutIndex))
							{
								dutsToUpdate.Add(dutIndex);
							}
						}
						foreach (int dutIndex in dutsToUpdate)
						{
							((DutResultsControl)tabPages[dutIndex].Tag).BeginUpdate();
						}
						// Set before anything is drawn, so the finally block still ends the
						// updates if DisplayResultItem throws.
						started = true;
						foreach (ResultItem result in pendingResults)
						{
							DisplayResultItem(result);
						}
						pendingResults.Clear();
					}
				}
				resultDisplayTimer.Enabled = false;
			}
			finally
			{
				// Ends the batch on every page in tabPages and scrolls each one to its last row
				// when AutoScrollResults is on.
				if (started)
				{
					foreach (TabPage tabPage in tabPages.Values)
					{
						((DutResultsControl)tabPage.Tag).EndUpdate();
						if (userPreferences.ResultSettings.AutoScrollResults)
						{
							((DutResultsControl)tabPage.Tag).ScrollToEnd();
						}
					}
				}
				resultMutex.ReleaseMutex();
			}
		}

		/// <summary>
		/// Result-set contexts, oldest first. DutCount and ITraceProvider.Duts expose this same
		/// list.
		/// </summary>
		private List<ScreenResultWriter.DutContext> duts = new List<ScreenResultWriter.DutContext>();

		/// <summary>
		/// Runs inside the tick's update batch, so a page created for a new DUT here begins its
		/// update at once.
		/// </summary>
		private void DisplayResultItem(ResultItem resultItem)
		{
			int dutIndex = resultItem.DutContext.DutIndex;
			ShowTabPage(dutIndex, true);

			TabPage tabPage = tabPages[dutIndex];
			DutResultsControl control = (DutResultsControl)tabPage.Tag;
			resultItem.AddToDisplay(control);
		}

		/// <summary>
		/// Works in two stages: first it ensures a page exists in tabPages, creating it through
		/// ConfigureTabPage; then it ensures that page is inside tabControl1, which re-inserts
		/// pages that were hidden earlier.
		/// </summary>
		private void ShowTabPage(int dutIndex, bool beginUpdateIfNewPage)
		{
			if (!tabPages.ContainsKey(dutIndex))
			{
				TabPage tabPage = new TabPage();
				ConfigureTabPage(tabPage, dutIndex);
				DutResultsControl resultsControl = (DutResultsControl)tabPage.Tag;
				resultsControl.SetTopLevelParent(topLevelForm);
				if (beginUpdateIfNewPage)
				{
					resultsControl.BeginUpdate();
				}
			}

			TabPage tabPageToInsert = tabPages[dutIndex];
			if (!tabControl1.TabPages.Contains(tabPageToInsert))
			{
				InsertTabPage(tabPageToInsert);
			}
		}

		/// <summary>
		/// Keeps tabs sorted by DUT index by inserting before the first page with a larger index,
		/// or appending. For example, with tabs 0 and 3, inserting DUT 2 stops at pageIndex 1,
		/// which gives 0, 2, 3.
		/// </summary>
		private void InsertTabPage(TabPage pageToInsert)
		{
			DutResultsControl resultsControl = (DutResultsControl)pageToInsert.Tag;
			int dutIndex = resultsControl.DutIndex;
			int pageIndex = 0;
			bool inserted = false;
			foreach (TabPage tabPage in tabControl1.TabPages)
			{
				resultsControl = (DutResultsControl)tabPage.Tag;
				if (resultsControl.DutIndex > dutIndex)
				{
					// Reading Handle creates the native tab control before Insert runs; the Add
					// path below does not do this.
					if (!tabControl1.IsHandleCreated)
					{
						IntPtr handle = tabControl1.Handle;
					}
					tabControl1.TabPages.Insert(pageIndex, pageToInsert);
					inserted = true;
					break;
				}
				pageIndex++;
			}
			if (!inserted)
			{
				tabControl1.TabPages.Add(pageToInsert);
			}
		}

		/// <summary>
		/// Registers the page in tabPages without adding it to tabControl1. Dictionary.Add throws
		/// on a duplicate index, so callers check ContainsKey first, as ShowTabPage does.
		/// </summary>
		private void ConfigureTabPage(TabPage tabPage, int dutIndex)
		{
			DutResultsControl resultsControl = new DutResultsControl(this, userPreferences, dutIndex);
			tabPage.Controls.Add(resultsControl);
			tabPage.Text = "DUT #" + dutIndex.ToString();
			tabPage.Tag = resultsControl;
			resultsControl.Dock = DockStyle.Fill;
			tabPages.Add(dutIndex, tabPage);

			resultsControl.LocateTestPlanElement += new ResultItemDoubleClickedHandler(dutResultsControl_ResultItemDoubleClicked);
			resultsControl.EditResultDisplaySettings += new EventHandler(dutResultsControl_EditResultDisplaySettings);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private bool executing = false;
		private List<int> enabledDuts;

		/// <summary>
		/// Steps run in order: enabledDuts is stored first, because ClearOnStart reads that field
		/// to decide which tabs to hide. Enabled DUTs are shown before the clear, every control is
		/// told that execution has started, and the tabs outside enabledDuts are relabelled
		/// Inactive.
		/// </summary>
		public void StartExecution(List<int> enabledDuts)
		{
			this.executing = true;
			this.enabledDuts = enabledDuts;

			foreach (int dut in enabledDuts)
			{
				ShowTabPage(dut, false);
			}

			if (userPreferences.ResultSettings.ClearResultsOnStart)
			{
				ClearOnStart();
			}
			foreach (TabPage tabPage in tabPages.Values)
			{
				DutResultsControl resultsControl = (DutResultsControl)tabPage.Tag;
				resultsControl.StartExecution();
			}

			foreach (KeyValuePair<int, TabPage> pair in tabPages)
			{
				if (enabledDuts.Contains(pair.Key))
				{
					pair.Value.Text = "DUT #" + pair.Key;
				}
				else
				{
					pair.Value.Text = "DUT #" + pair.Key + " (Inactive)";
				}
			}

			this.Refresh();
		}

		/// <summary>
		/// Restarts the timer when results were held back during execution; its first tick comes an
		/// interval later.
		/// </summary>
		public void EndExecution()
		{
			if (!resultDisplayTimer.Enabled && pendingResults.Count > 0)
			{
				StartTimer();
			}
			this.executing = false;
		}


		/// <summary>
		/// Trims the stored result sets to the MaxResultSets preference at the start of each loop.
		/// </summary>
		public void LoopExecutionStarted()
		{
			RemoveDutsIfRequired(userPreferences.ResultSettings.MaxResultSets);
		}

		public int DutCount
		{
			get
			{
				return duts.Count;
			}
		}

		/// <summary>
		/// Removes result sets, oldest first, until at most maxToRetain remain. With
		/// RetainFailedResultsPreferred set, the scan stops at the first set belonging to the
		/// protected iteration and removes the oldest Pass or NotChecked set found before it. If there is
		/// none, it removes the oldest set even if it failed. For example, with a maximum of 3 and
		/// sets A Fail, B Pass, C and D, B is removed. With a maximum of 0 everything is removed
		/// and Clear runs.
		/// </summary>
		void RemoveDutsIfRequired(uint maxToRetain)
		{
			while (duts.Count > maxToRetain)
			{
				if (userPreferences.ResultSettings.RetainFailedResultsPreferred)
				{
					bool removed = false;
					// Iterates over a copy because RemoveDutContext removes from duts.
					List<ScreenResultWriter.DutContext> tempList = new List<ScreenResultWriter.DutContext>(duts);
					foreach (ScreenResultWriter.DutContext dutContext in tempList)
					{
						if (dutContext.CurrentResultSet == firstProtectedResultSet)
						{
							break;
						}
						else if (dutContext.LimitsResult == Limits.LimitsResult.Pass || dutContext.LimitsResult == Limits.LimitsResult.NotChecked)
						{
							RemoveDutContext(dutContext);
							removed = true;
							break;
						}
					}
					if (!removed)
					{
						RemoveDutContext(duts[0]);
					}
				}
				else
				{
					RemoveDutContext(duts[0]);
				}
			}

			// Also runs when duts was already empty on entry, so a loop start with no stored sets
			// still clears every control and trace window.
			if (duts.Count == 0)
			{
				Clear();
			}

		}

		/// <summary>
		/// Removes the context from duts and from the results control of its DUT's page. When
		/// RemoveDut returns true, the page is taken out of tabControl1 but stays in tabPages. If
		/// no tab remains, DUT 0 is shown, and every open trace window drops the context.
		/// </summary>
		private void RemoveDutContext(ScreenResultWriter.DutContext dutContext)
		{
			duts.Remove(dutContext);
			foreach (KeyValuePair<int, TabPage> pair in tabPages)
			{
				TabPage tabPage = pair.Value;
				DutResultsControl resultsControl = (DutResultsControl)tabPage.Tag;
				if (resultsControl.DutIndex == dutContext.DutIndex && resultsControl.RemoveDut(dutContext))
				{
					tabControl1.TabPages.Remove(tabPage);
				}
			}

			if (tabControl1.TabPages.Count == 0)
			{
				ShowTabPage(0, false);
			}

			foreach (TraceDisplayForm tdf in traces)
			{
				tdf.RemoveDut(dutContext);
			}

			this.Refresh();
		}

		public void RemoveDisplayedDuts()
		{
			RemoveDisplayedDuts(null);
		}

		/// <summary>
		/// A null dutControl means every page. Only contexts marked Complete are removed; contexts
		/// still running stay on display.
		/// </summary>
		public void RemoveDisplayedDuts(DutResultsControl dutControl)
		{
			foreach (KeyValuePair<int, TabPage> pair in tabPages)
			{
				TabPage tabPage = pair.Value;
				DutResultsControl thisDutResultsControl = (DutResultsControl)tabPage.Tag;
				if (dutControl == null || thisDutResultsControl == dutControl)
				{
					List<ScreenResultWriter.DutContext> dutsToDelete = thisDutResultsControl.GetDisplayedDuts();
					foreach (ScreenResultWriter.DutContext dut in dutsToDelete)
					{
						if (dut.Complete)
						{
							RemoveDutContext(dut);
						}
					}
				}
			}

		}

		public bool AnyDisplayedDutsToRemove()
		{
			return AnyDisplayedDutsToRemove(null);
		}

		/// <summary>
		/// Applies the same test as RemoveDisplayedDuts and returns true at the first Complete
		/// context, without removing anything.
		/// </summary>
		public bool AnyDisplayedDutsToRemove(DutResultsControl dutControl)
		{
			foreach (KeyValuePair<int, TabPage> pair in tabPages)
			{
				TabPage tabPage = pair.Value;
				DutResultsControl thisDutResultsControl = (DutResultsControl)tabPage.Tag;
				if (dutControl == null || thisDutResultsControl == dutControl)
				{
					List<ScreenResultWriter.DutContext> dutsToDelete = thisDutResultsControl.GetDisplayedDuts();
					foreach (ScreenResultWriter.DutContext dut in dutsToDelete)
					{
						if (dut.Complete)
						{
							return true;
						}
					}
				}
			}
			return false;
		}

		public void RemoveAllDuts()
		{
			RemoveAllDuts(null);
		}

		/// <summary>
		/// dutIndices maps each target DUT index to whether its tab may be hidden. Each entry
		/// starts true and becomes false when a context for that index that is not Complete
		/// remains. For example, DUT 1 with a complete set A and a running set B: A is removed, B
		/// sets the flag to false, and the tab stays. A dutControl whose index has no page adds no
		/// entry, so no tab is hidden.
		/// </summary>
		public void RemoveAllDuts(DutResultsControl dutControl)
		{
			Dictionary<int, bool> dutIndices = new Dictionary<int, bool>();
			if (dutControl == null)
			{
				foreach (KeyValuePair<int, TabPage> pair in tabPages)
				{
					dutIndices.Add(pair.Key, true);
				}
			}
			else
			{
				if (tabPages.ContainsKey(dutControl.DutIndex))
				{
					dutIndices.Add(dutControl.DutIndex, true);
				}
			}
			{
				List<ScreenResultWriter.DutContext> tempList = new List<ScreenResultWriter.DutContext>(duts);
				foreach (ScreenResultWriter.DutContext dut in tempList)
				{
					if ((dutControl == null ||dut.DutIndex == dutControl.DutIndex) && dut.Complete)
					{
						RemoveDutContext(dut);
					}
					else if (dutIndices.ContainsKey(dut.DutIndex))
					{
						dutIndices[dut.DutIndex] = false;
					}
				}
				foreach (KeyValuePair<int, TabPage> pair in tabPages)
				{
					if (dutIndices.ContainsKey(pair.Key) && dutIndices[pair.Key])
					{
						tabControl1.TabPages.Remove(pair.Value);
					}
				}
				if (tabControl1.TabPages.Count == 0)
				{
					ShowTabPage(0, false);
				}
			}

		}

		public void Clear()
		{
			Clear(null);
		}

		/// <summary>
		/// Uses the enabledDuts field stored by StartExecution; while that field is still null,
		/// this behaves like Clear().
		/// </summary>
		public void ClearOnStart()
		{
			Clear(enabledDuts);
		}

		/// <summary>
		/// Open trace windows. Index 0 is the window that DisplayTrace reuses when no new window is
		/// requested.
		/// </summary>
		List<TraceDisplayForm> traces = new List<TraceDisplayForm>();
		/// <summary>
		/// Empties duts and every results control. A non-null enabledDuts also hides the tabs of
		/// DUTs not in it, while null keeps every tab; DUT 0 is shown if no tab is left.
		/// </summary>
		public void Clear(List<int> enabledDuts)
		{
			duts.Clear();
			foreach (KeyValuePair<int, TabPage> pair in tabPages)
			{
				TabPage tabPage = pair.Value;
				DutResultsControl resultsControl = (DutResultsControl)tabPage.Tag;
				resultsControl.Clear();
				if (enabledDuts != null && !enabledDuts.Contains(pair.Key))
				{
					tabControl1.TabPages.Remove(tabPage);
				}
			}
			if (tabControl1.TabPages.Count == 0)
			{
				ShowTabPage(0, false);
			}

			foreach (TraceDisplayForm tdf in traces)
			{
				tdf.ClearTraceData();
			}

			this.Refresh();
		}

		public bool AnyDutsToRemove()
		{
			return AnyDutsToRemove(null);
		}

		/// <summary>
		/// Checks the stored contexts in duts rather than the ones each control reports as
		/// displayed.
		/// </summary>
		public bool AnyDutsToRemove(DutResultsControl dutControl)
		{
			foreach (ScreenResultWriter.DutContext dut in duts)
			{
				if ((dutControl == null || dut.DutIndex == dutControl.DutIndex) && dut.Complete)
				{
					return true;
				}
			}
			return false;
		}

		public int DutTabCount
		{
			get
			{
				return tabControl1.TabPages.Count;
			}
		}

		internal ScreenResultWriter ResultWriter
		{
			get
			{
				return screenResultWriter;
			}
		}

		/// <summary>
		/// Stored so that pages created later receive it through ShowTabPage, and passed on at once
		/// to the pages that already exist.
		/// </summary>
		public void SetTopLevelParent(TestPlanGUI topLevelForm)
		{
			this.topLevelForm = topLevelForm;
			foreach (KeyValuePair<int, TabPage> pair in tabPages)
			{
				TabPage tabPage = pair.Value;
				DutResultsControl thisDutResultsControl = (DutResultsControl)tabPage.Tag;
				thisDutResultsControl.SetTopLevelParent(topLevelForm);
			}
		}

		#region Event forwarding to outside world
		internal event ResultItemDoubleClickedHandler LocateTestPlanElement;
		private void dutResultsControl_ResultItemDoubleClicked(object sender, ScreenResultWriter.ContextBase context, ResultSettings.ResultSearchOption resultSearchType)
		{
			if (LocateTestPlanElement != null)
			{
				LocateTestPlanElement(this, context, resultSearchType);
			}
		}

		internal event GetTestPlanItemHandler GetTestPlanItem;
		/// <summary>
		/// With no subscriber on GetTestPlanItem, it returns null and sets subNode to null.
		/// </summary>
		internal TestPlanNodeBase GetTestPlanElement(ScreenResultWriter.ContextBase context, ResultSettings.ResultSearchOption resultSearchType, out TestPlanNodeBase subNode)
		{
			subNode = null;
			if (GetTestPlanItem != null)
			{
				return GetTestPlanItem(context, resultSearchType, out subNode);
			}
			return null;
		}

		public event EventHandler EditResultDisplaySettings;
		private void dutResultsControl_EditResultDisplaySettings(object sender, EventArgs e)
		{
			if (EditResultDisplaySettings != null)
			{
				EditResultDisplaySettings(this, EventArgs.Empty);
			}
		}
		#endregion

		#region ITraceProvider Members
		/// <summary>
		/// Collects traces from every page in tabPages, including pages hidden from the tab
		/// control, and skips controls that return null.
		/// </summary>
		List<ITraceDisplayData> ITraceProvider.Traces
		{
			get 
			{
				List<ITraceDisplayData> traces = new List<ITraceDisplayData>();
				foreach (TabPage tabPage in tabPages.Values)
				{
					DutResultsControl resultsControl = (DutResultsControl)tabPage.Tag;
					List<ITraceDisplayData> resultTraces = resultsControl.Traces;
					if (resultTraces != null)
					{
						traces.AddRange(resultTraces);
					}
				}
				return traces;
			}
		}

		/// <summary>
		/// Returns null when the DUT index has no page.
		/// </summary>
		List<ITraceDisplayData> ITraceProvider.GetTraces(ScreenResultWriter.DutContext dut)
		{
			if (tabPages.ContainsKey(dut.DutIndex))
			{
				TabPage tabPage = tabPages[dut.DutIndex];
				DutResultsControl resultsControl = (DutResultsControl)tabPage.Tag;
				return resultsControl.GetTraces(dut);
			}
			return null;
		}

		List<ScreenResultWriter.DutContext> ITraceProvider.Duts
		{
			get { return duts; }
		}

		/// <summary>
		/// Reuses traces[0] unless a new window is requested or none exists. A new window is
		/// inserted at the front, so it becomes the one reused by later calls.
		/// </summary>
		void ITraceProvider.DisplayTrace(bool newWindow, ITraceDisplayData trace)
		{
			if (newWindow || traces.Count == 0)
			{
				TraceDisplayForm tdf = new TraceDisplayForm(this);
				tdf.FormClosing += new FormClosingEventHandler(newForm_FormClosing);
				traces.Insert(0, tdf);
			}
			TraceDisplayForm tdf2 = traces[0];
			tdf2.SetTraceData(trace);
			tdf2.Show();
			tdf2.Activate();
			if (tdf2.WindowState == FormWindowState.Minimized)
			{
				tdf2.WindowState = FormWindowState.Normal;
			}
		}

		/// <summary>
		/// The last remaining window is hidden and its close cancelled, so it stays available for
		/// reuse; any other window is dropped from traces and closes.
		/// </summary>
		void newForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			TraceDisplayForm tdf = sender as TraceDisplayForm;
			if (tdf != null && traces.Contains(tdf))
			{
				if (traces.Count > 1)
				{
					traces.Remove(tdf);
				}
				else
				{
					e.Cancel = true;
					tdf.Hide();
				}
			}
		}

		#endregion

		/// <summary>
		/// Holds either a writer context (a result, test group or test point) or a set of column
		/// values for DUT information. AddToDisplay chooses by which one was set, and DutContext
		/// comes from context.Dut in the first case.
		/// </summary>
		private class ResultItem
		{
			ScreenResultWriter.ContextBase context;
			Dictionary<ResultSettings.ColumnType, string> values;
			ScreenResultWriter.DutContext dutContext;
			public ResultItem(ScreenResultWriter.ContextBase context)
			{
				this.context = context;
				this.dutContext = context.Dut;
			}

			public ResultItem(Dictionary<ResultSettings.ColumnType, string> values, ScreenResultWriter.DutContext dutContext)
			{
				this.values = values;
				this.dutContext = dutContext;
			}

			public ScreenResultWriter.DutContext DutContext { get { return dutContext; } }

			public void AddToDisplay(DutResultsControl control)
			{
				if (context != null)
				{
					control.AddResult(context);
				}
				else if (values != null)
				{
					control.AddInformation(values, dutContext);
				}
			}
		}
	}
}
