/*
 * Shows one trace at a time from the traces an ITraceProvider holds for a chosen DUT, and lets the
 * user narrow the choice through cascading menus for DUT, test point, trace name, result type and
 * index. Each drop-down rebuilds its items when it opens, using the provider's current list. Each
 * click goes through SelectNewTrace with four keys, and DetermineNewTrace filters on them one key
 * at a time. The shared state is currentDut, the traces list (reloaded before most lookups) and
 * currentTrace. A successful selection updates the display control, the menus, the title and an
 * optional trace selector form, in that order, and the selector's visibility follows this form's
 * hide and minimize state.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Fenmenia.PXI.Maestro.UI.Common;

namespace 
Fenmenia.PXI.Maestro.UI
{
	public class TraceDisplayForm : Form
	{
		/// <summary>
		/// Supplies the DUT list and the per-DUT trace lists, and receives DisplayTrace requests
		/// for new windows; it is assigned only in the constructor.
		/// </summary>
		private ITraceProvider	traceProvider;

		/// <summary>
		/// Traces for currentDut as last returned by the provider, reloaded by UpdateTraceList
		/// before most lookups; it is null when no DUT is selected.
		/// </summary>
		private List<ITraceDisplayData> traces;
		/// <summary>
		/// Trace shown in the display control; it changes only in SelectNewTrace, after the control
		/// has accepted the new data without throwing.
		/// </summary>
		private ITraceDisplayData		currentTrace;
		/// <summary>
		/// Main series plus any reference series of the display control, rebuilt by
		/// UpdateMenuContents; the Display submenu toggles visibility on these entries.
		/// </summary>
		private List<TraceDisplayControl.SeriesWrapper>	currentTraces;

		/// <summary>
		/// DUT whose traces are listed; menu tags and the RemoveDut argument are compared against
		/// it by reference.
		/// </summary>
		private	ScreenResultWriter.DutContext	currentDut;

		/// <summary>
		/// Index strings offered the last time the Index drop-down opened; UpdateCurrentIndex hands
		/// them to the index dialog, so "Select..." relies on that opening having filled this list.
		/// </summary>
		private List<string> menuIndexStrings = new List<string>();

		/// <summary>
		/// Companion selector window, created on the first "Display Trace Selector" click and null
		/// until then.
		/// </summary>
		private TraceSelectForm traceSelectForm;

		/// <summary>
		/// Selector visibility remembered while this form is hidden or minimized, so it can be
		/// restored afterwards.
		/// </summary>
		private bool			traceSelectFormVisible;

		#region Form Objects
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void
		Dispose
		(	bool	disposing
		)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		// parent/child references

		/// <summary>
		/// The IContainer object.
		/// </summary>
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Trace display control #1.
		/// </summary>
		private TraceDisplayControl traceDisplayControl1;

		/// <summary>
		/// MenuStrip #1.
		/// </summary>
		private System.Windows.Forms.MenuStrip menuStrip1;

		/// <summary>
		/// Test point menu item.
		/// </summary>
		private System.Windows.Forms.ToolStripMenuItem testPointToolStripMenuItem;

		/// <summary>
		/// Trace menu item.
		/// </summary>
		private System.Windows.Forms.ToolStripMenuItem traceToolStripMenuItem;

		/// <summary>
		/// Index menu item.
		/// </summary>
		private System.Windows.Forms.ToolStripMenuItem indexToolStripMenuItem;

		/// <summary>
		/// Result type menu item.
		/// </summary>
		private System.Windows.Forms.ToolStripMenuItem resultTypeToolStripMenuItem;

		/// <summary>
		/// Zoom menu item.
		/// </summary>
		private System.Windows.Forms.ToolStripMenuItem zoomToolStripMenuItem;

		/// <summary>
		/// Reset zoom menu item.
		/// </summary>
		private System.Windows.Forms.ToolStripMenuItem resetZoomToolStripMenuItem;

		/// <summary>
		/// Display menu item.
		/// </summary>
		private System.Windows.Forms.ToolStripMenuItem displayToolStripMenuItem;

		/// <summary>
		/// DUT menu item.
		/// </summary>
		private System.Windows.Forms.ToolStripMenuItem dUTToolStripMenuItem;

		/// <summary>
		/// New window menu item.
		/// </summary>
		private System.Windows.Forms.ToolStripMenuItem newWindowToolStripMenuItem;

		/// <summary>
		/// Always on top menu item.
		/// </summary>
		private System.Windows.Forms.ToolStripMenuItem alwaysOnTopToolStripMenuItem;

		/// <summary>
		/// Display trace selector menu item.
		/// </summary>
		private System.Windows.Forms.ToolStripMenuItem displayTraceSelectorToolStripMenuItem;
		#endregion
		#endregion


		/// <summary>
		/// No DUT or trace is set yet, so the first title reads "DUT Trace".
		/// </summary>
		internal		TraceDisplayForm
		(	ITraceProvider	traceProvider
		)
		{
			InitializeComponent();

			this.traceProvider	= traceProvider;			

			UpdateTitle();
		}

		/// <summary>
		/// A null argument means "refresh": it reuses currentTrace, or else takes the provider's
		/// first trace over all DUTs, and with no traces at all it returns unchanged. The chosen
		/// trace's DutContext becomes currentDut and that DUT's list is loaded before selecting.
		/// Passing the trace already shown only refreshes the title.
		/// </summary>
		internal void
		SetTraceData
		(	ITraceDisplayData	traceData
		)
		{
			if (traceData == null)
			{
				if (currentTrace != null)
				{
					traceData	= currentTrace;
				}
				else
				{
					List<ITraceDisplayData>	traceList	= traceProvider.Traces;

					if (traceList.Count < 1)
					{
						return;
					}

					traceData	= traceList[0];
				}
			}

			if (traceData != null)
			{
				currentDut	= traceData.DutContext;
				traces		= traceProvider.GetTraces(currentDut);
			}

			SelectNewTrace(traceData);
		}

		/// <summary>
		/// currentDut is cleared before the selection so the title written by SelectNewTrace(null)
		/// falls back to "DUT Trace"; the list is dropped last.
		/// </summary>
		internal void
		ClearTraceData
		(
		)
		{
			currentDut	= null;
			SelectNewTrace(null);
			traces		= null;
		}

		/// <summary>
		/// Only reacts when the shown DUT is the one removed. It reloads that DUT's list and
		/// reselects by the current trace's four keys, so DetermineNewTrace picks the closest
		/// surviving match or the first trace; a null result clears the display.
		/// </summary>
		internal void
		RemoveDut
		(	ScreenResultWriter.DutContext	dutContext
		)
		{
			if (	(currentTrace != null)
				&&	(dutContext == currentDut)
				)
			{
				UpdateTraceList();
				SelectNewTrace(
					currentTrace.TestPointContext,
					currentTrace.Name,
					currentTrace.ResultType,
					currentTrace.IndexString
				);
			}
		}

		/// <summary>
		/// Built fresh on each opening from the provider's DUTs. Each item carries its DutContext
		/// in Tag, and the item that is the same object as currentDut is checked.
		/// </summary>
		private void
		dUTToolStripMenuItem_DropDownOpening
		(	object		sender,
			EventArgs	e
		)
		{
			dUTToolStripMenuItem.DropDownItems.Clear();

			List<ScreenResultWriter.DutContext>	dutList	= GetCurrentDutList();

			foreach (ScreenResultWriter.DutContext dut in dutList)
			{
				ToolStripMenuItem	menuItem	=
					new ToolStripMenuItem(
						CreateDutText(dut),
						null,	//Image
						onDutClicked
					);

				menuItem.Tag	= dut;

				if (dut == currentDut)
				{
					menuItem.Checked	= true;
				}

				dUTToolStripMenuItem.DropDownItems.Add(menuItem);
			}
		}
		
		internal List<ScreenResultWriter.DutContext>
		GetCurrentDutList()
		{
			return traceProvider.Duts;
		}

		/// <summary>
		/// Example: result set "A", DUT index 3, result set index 2, loop 1 of 4 gives "A - DUT #3
		/// Retry #2 (1 of 4)". The loop part appears only for more than one iteration, and the
		/// retry part is dropped for index 0. dut must be non-null.
		/// </summary>
		internal static string
		CreateDutText
		(	ScreenResultWriter.DutContext	dut
		)
		{
			// currentLoopCount = 'pass#'
			// totalNumIterations = 'total passes'

			string	loopCountText	= "";
			if (dut.TotalNumIterations > 1)
			{
				loopCountText	= string.Format(" ({0} of {1})", dut.CurrentLoopCount, dut.TotalNumIterations);
			}

			string	retryText	= "";
			if (dut.CurrentResultSetIndex != 0)
			{
				retryText	= string.Format(" Retry #{0}", dut.CurrentResultSetIndex);
			}

			return	string.Format(
							"{0} - DUT #{1}{2}{3}",
							dut.CurrentResultSet,
							dut.DutIndex,
							retryText,
							loopCountText
						);
		}

		/// <summary>
		/// The Tag set in the DUT drop-down is cast back to a DutContext.
		/// </summary>
		private void
		onDutClicked
		(	object		sender,
			EventArgs	e
		)
		{
			ToolStripMenuItem menuItem = sender as ToolStripMenuItem;
			if (menuItem == null)
			{
				return;
			}

			ScreenResultWriter.DutContext dut	= (ScreenResultWriter.DutContext)menuItem.Tag;

			UpdateCurrentDut(dut);
		}

		/// <summary>
		/// Switching DUT tries to keep the same view. GetDefaultTrace reloads the list for the new
		/// DUT but still returns the old currentTrace, so its test point, name, result type and
		/// index select the matching trace in the new DUT's list. With no current trace it takes
		/// the new list's first entry.
		/// </summary>
		internal void
		UpdateCurrentDut
		(	ScreenResultWriter.DutContext	dut
		)
		{
			currentDut	= dut;
			UpdateTitle();

			ITraceDisplayData	defaultTrace	= GetDefaultTrace();

			if (defaultTrace == null)
			{
				return;
			}

			SelectNewTrace(
				defaultTrace.TestPointContext,
				defaultTrace.Name,
				defaultTrace.ResultType,
				defaultTrace.IndexString
			);
		}

		/// <summary>
		/// Lists test points of the current DUT's traces, checking the one of the shown trace.
		/// </summary>
		private void
		testPointToolStripMenuItem_DropDownOpening
		(	object		sender,
			EventArgs	e
		)
		{
			testPointToolStripMenuItem.DropDownItems.Clear();

			List<string> contextNames = GetCurrentContextNames();

			foreach (string s in contextNames)
			{
				ToolStripMenuItem	menuItem	=
					new ToolStripMenuItem(
						s,
						null,	//Image
						onTestPointClicked
					);

				menuItem.Tag	= s;

				if (	(currentTrace != null)
					&&	(s == currentTrace.TestPointContext)
					)
				{
					menuItem.Checked	= true;
				}

				testPointToolStripMenuItem.DropDownItems.Add(menuItem);
			}
		}

		/// <summary>
		/// Reloads the list, then returns distinct test point contexts in first-seen order; the
		/// result is empty, not null, when no DUT is selected.
		/// </summary>
		public List<string>
		GetCurrentContextNames()
		{
			UpdateTraceList();

			List<string>	contextList	= new List<string>();

			if (traces != null)
			{
				foreach (ITraceDisplayData trace in traces)
				{
					if (!contextList.Contains(trace.TestPointContext))
					{
						contextList.Add(trace.TestPointContext);
					}
				}
			}

			return contextList;
		}

		private void
		onTestPointClicked
		(	object		sender,
			EventArgs	e
		)
		{
			ToolStripMenuItem menuItem = sender as ToolStripMenuItem;
			if (menuItem == null)
			{
				return;
			}

			string contextName = (string)menuItem.Tag;

			UpdateCurrentContextName(contextName);
		}

		/// <summary>
		/// Changes only the test point and keeps the current name, result type and index; if the
		/// new point lacks that name, DetermineNewTrace falls back to the first trace at that
		/// point.
		/// </summary>
		public void
		UpdateCurrentContextName
		(	string	contextName
		)
		{
			ITraceDisplayData defaultTrace	= GetDefaultTrace();

			if (defaultTrace == null)
			{
				return;
			}

			SelectNewTrace(
				contextName,
				defaultTrace.Name,
				defaultTrace.ResultType,
				defaultTrace.IndexString
			);
		}

		/// <summary>
		/// A null name list means there is no trace at all, and the menu is then left empty.
		/// </summary>
		private void
		traceToolStripMenuItem_DropDownOpening
		(	object		sender,
			EventArgs	e
		)
		{
			traceToolStripMenuItem.DropDownItems.Clear();

			List<string>	traceNames	= GetCurrentTraceNames();
			if (traceNames == null)
			{
				return;
			}

			foreach (string s in traceNames)
			{
				ToolStripMenuItem	menuItem	=
					new ToolStripMenuItem(
						s,
						null,	//Image
						onTraceClicked
					);

				menuItem.Tag	= s;

				if (	(currentTrace != null)
					&&	(s == currentTrace.Name)
					)
				{
					menuItem.Checked	= true;
				}

				traceToolStripMenuItem.DropDownItems.Add(menuItem);
			}
		}

		/// <summary>
		/// Distinct trace names under the default trace's test point, in list order; null when
		/// there is no default trace.
		/// </summary>
		public List<string>
		GetCurrentTraceNames()
		{
			ITraceDisplayData defaultTrace = GetDefaultTrace();

			if (defaultTrace == null)
			{
				return null;
			}

			List<string> nameList	= new List<string>();

			if (traces != null)
			{
				foreach (ITraceDisplayData trace in traces)
				{
					if (	(trace.TestPointContext == defaultTrace.TestPointContext)
						&&	(!nameList.Contains(trace.Name))
						)
					{
						nameList.Add(trace.Name);
					}
				}
			}

			return nameList;
		}

		private void
		onTraceClicked
		(	object		sender,
			EventArgs	e
		)
		{
			ToolStripMenuItem menuItem = sender as ToolStripMenuItem;
			if (menuItem == null)
			{
				return;
			}

			string traceName = (string)menuItem.Tag;

			UpdateCurrentTraceName(traceName);
		}

		/// <summary>
		/// Keeps test point, result type and index, and swaps the name.
		/// </summary>
		public void
		UpdateCurrentTraceName
		(	string	traceName
		)
		{
			ITraceDisplayData defaultTrace	= GetDefaultTrace();

			if (defaultTrace == null)
			{
				return;
			}

			SelectNewTrace(
				defaultTrace.TestPointContext,
				traceName,
				defaultTrace.ResultType,
				defaultTrace.IndexString
			);
		}

		/// <summary>
		/// Items show display strings from TypeConversion but carry the enum value in Tag for the
		/// click handler.
		/// </summary>
		private void
		resultTypeToolStripMenuItem_DropDownOpening
		(	object		sender,
			EventArgs	e
		)
		{
			resultTypeToolStripMenuItem.DropDownItems.Clear();

			List<afPt_ResultType_t>	resultTypes	= GetCurrentResultTypes();
			if (resultTypes == null)
			{
				return;
			}

			foreach (afPt_ResultType_t resultType in resultTypes)
			{
				string displayType = TypeConversion.ConvertTypeToDisplayString(resultType);

				ToolStripMenuItem	menuItem	=
					new ToolStripMenuItem(
						displayType,
						null,	//Image
						onResultTypeClicked
					);

				menuItem.Tag	= resultType;

				if (	(currentTrace != null)
					&&	(resultType == currentTrace.ResultType)
					)
				{
					menuItem.Checked	= true;
				}

				resultTypeToolStripMenuItem.DropDownItems.Add(menuItem);
			}
		}

		/// <summary>
		/// Distinct result types among traces sharing both the default trace's test point and its
		/// name.
		/// </summary>
		public List<afPt_ResultType_t>
		GetCurrentResultTypes()
		{
			ITraceDisplayData defaultTrace = GetDefaultTrace();

			if (defaultTrace == null)
			{
				return null;
			}

			List<afPt_ResultType_t> resultTypes	= new List<afPt_ResultType_t>();

			if (traces != null)
			{
				foreach (ITraceDisplayData trace in traces)
				{
					if (	(trace.TestPointContext == defaultTrace.TestPointContext)
						&&	(trace.Name == defaultTrace.Name)
						&&	(!resultTypes.Contains(trace.ResultType))
						)
					{
						resultTypes.Add(trace.ResultType);
					}
				}
			}

			return resultTypes;
		}

		private void
		onResultTypeClicked
		(	object		sender,
			EventArgs	e
		)
		{
			ToolStripMenuItem menuItem = sender as ToolStripMenuItem;
			if (menuItem == null)
			{
				return;
			}

			afPt_ResultType_t resultType = (afPt_ResultType_t)menuItem.Tag;

			UpdateCurrentResultType(resultType);
		}

		/// <summary>
		/// Keeps test point, name and index, and swaps the result type.
		/// </summary>
		public void
		UpdateCurrentResultType
		(	afPt_ResultType_t	resultType
		)
		{
			ITraceDisplayData defaultTrace	= GetDefaultTrace();

			if (defaultTrace == null)
			{
				return;
			}

			SelectNewTrace(
				defaultTrace.TestPointContext,
				defaultTrace.Name,
				resultType,
				defaultTrace.IndexString
			);
		}

		/// <summary>
		/// With more than 15 indexes the menu shows just the current index (checked) and
		/// "Select...", whose null Tag makes UpdateCurrentIndex open the dialog. For example, 40
		/// indexes give 2 items and 10 indexes give 10.
		/// </summary>
		private void
		indexToolStripMenuItem_DropDownOpening
		(	object		sender,
			EventArgs	e
		)
		{
			indexToolStripMenuItem.DropDownItems.Clear();

			menuIndexStrings = GetCurrentIndexStrings();

			// A null here means no default trace exists; the field keeps that null until the next
			// opening.
			if (menuIndexStrings == null)
			{
				return;
			}

			if (menuIndexStrings.Count > 15)
			{
				if (currentTrace != null)
				{
					ToolStripMenuItem currentMenuItem =
						new ToolStripMenuItem(
							currentTrace.IndexString,
							null,	//Image
							onIndexClicked
						);
					currentMenuItem.Tag		= currentTrace.IndexString;
					currentMenuItem.Checked	= true;

					indexToolStripMenuItem.DropDownItems.Add(currentMenuItem);
				}

				ToolStripMenuItem menuItem =
					new ToolStripMenuItem(
						"Select...",
						null,	//Image
						onIndexClicked
					);

				menuItem.Tag	= null;

				indexToolStripMenuItem.DropDownItems.Add(menuItem);
			}
			else
			{
				foreach (string s in menuIndexStrings)
				{
					ToolStripMenuItem	menuItem	=
						new ToolStripMenuItem(
							s,
							null,	//Image
							onIndexClicked
						);

					menuItem.Tag	= s;

					if (	(currentTrace != null)
						&&	(s == currentTrace.IndexString)
						)
					{
						menuItem.Checked	= true;
					}

					indexToolStripMenuItem.DropDownItems.Add(menuItem);
				}
			}
		}

		/// <summary>
		/// Distinct, non-null index strings of traces that match the default trace on test point,
		/// name and result type.
		/// </summary>
		public List<string>
		GetCurrentIndexStrings()
		{
			ITraceDisplayData defaultTrace = GetDefaultTrace();

			if (defaultTrace == null)
			{
				return null;
			}

			List<string> indexStrings	= new List<string>();

			if (traces != null)
			{
				foreach (ITraceDisplayData trace in traces)
				{
					if (	(trace.TestPointContext == defaultTrace.TestPointContext)
						&&	(trace.Name == defaultTrace.Name)
						&&	(trace.ResultType == defaultTrace.ResultType)
						&&	(trace.IndexString != null)
						&&	(!indexStrings.Contains(trace.IndexString))
						)
					{
						indexStrings.Add(trace.IndexString);
					}
				}
			}

			return indexStrings;
		}

		private void
		onIndexClicked
		(	object		sender,
			EventArgs	e
		)
		{
			ToolStripMenuItem menuItem = sender as ToolStripMenuItem;
			if (menuItem == null)
			{
				return;
			}

			string index = (string)menuItem.Tag;

			UpdateCurrentIndex(index);
		}

		/// <summary>
		/// A null index comes from "Select..." and opens TraceIndexSelectForm over
		/// menuIndexStrings, preselecting the current index. Cancelling leaves the selection as it
		/// was; OK selects the chosen index with the other three keys unchanged.
		/// </summary>
		public void
		UpdateCurrentIndex
		(	string	newIndex
		)
		{
			ITraceDisplayData defaultTrace	= GetDefaultTrace();

			if (defaultTrace == null)
			{
				return;
			}

			if (newIndex == null)
			{
				TraceIndexSelectForm	frm	=
					new TraceIndexSelectForm(
						defaultTrace.IndexName,
						menuIndexStrings,
						defaultTrace.IndexString
					);

				DialogResult	result	= frm.ShowDialog(this);
				if (result != DialogResult.OK)
				{
					return;
				}

				newIndex	= frm.SelectedIndex;
			}

			SelectNewTrace(
				defaultTrace.TestPointContext,
				defaultTrace.Name,
				defaultTrace.ResultType,
				newIndex
			);
		}

		private void
		resetZoomToolStripMenuItem_Click
		(	object		sender,
			EventArgs	e
		)
		{
			traceDisplayControl1.ResetZoom();
		}

		private void
		newWindowToolStripMenuItem_Click
		(	object		sender,
			EventArgs	e
		)
		{
			// Passes true and the shown trace, which may be null, to the provider.
			traceProvider.DisplayTrace(true, currentTrace);
		}

		/// <summary>
		/// Without a DUT the list is null, which the menu builders treat as empty.
		/// </summary>
		private void
		UpdateTraceList()
		{
			if (currentDut == null)
			{
				traces	= null;
				return;
			}

			traces = traceProvider.GetTraces(currentDut);
		}

		/// <summary>
		/// Reloads the list, then prefers currentTrace over the list's first entry. currentTrace
		/// may belong to another DUT's list here; callers use only its keys or pass it to
		/// DetermineNewTrace.
		/// </summary>
		private ITraceDisplayData
		GetDefaultTrace()
		{
			UpdateTraceList();

			if (currentTrace != null)
			{
				return currentTrace;
			}

			if (	(traces != null)
				&&	(traces.Count > 0)
				)
			{
				return traces[0];
			}

			return null;
		}

		/// <summary>
		/// Resolves the four keys to a trace in the current list and then selects it.
		/// </summary>
		private void
		SelectNewTrace
		(	string								contextName,
			string								traceName,
			afPt_ResultType_t	resultType,
			string								indexString
		)
		{
			ITraceDisplayData newTrace	=
				DetermineNewTrace(
					contextName,
					traceName,
					resultType,
					indexString
				);

			SelectNewTrace(newTrace);
		}

		/// <summary>
		/// Reference equality means the same trace, and only the title is refreshed. The control is
		/// given the data first, so if it throws, currentTrace, menus and title stay as they were
		/// and the exception message is shown. currentTrace is set before UpdateMenuContents
		/// because that method reads it.
		/// </summary>
		private void
		SelectNewTrace
		(	ITraceDisplayData	newTrace
		)
		{
			if (newTrace == currentTrace)
			{
				UpdateTitle();
				return;
			}

			try
			{
				traceDisplayControl1.SetTraceData(newTrace);

				currentTrace = newTrace;

				UpdateMenuContents();

				UpdateTitle();

				if (traceSelectForm != null)
				{
					traceSelectForm.SetNewTrace(newTrace);
				}

			}
			catch (Exception ex)
			{
				MessageBox.Show(string.Format("Exception displaying trace: {0}", ex.Message));
			}
		}

		/// <summary>
		/// Filters the current list by test point, then name, then result type, then index. At each
		/// stage, no match returns the first trace that survived the previous stage (null only for
		/// an empty list), and exactly one match returns at once, ignoring later keys. Example: at
		/// point P, traces A-Live, A-other and B; keys P, B return B after the name stage, while
		/// keys P, C return A-Live. Several index matches return the first.
		/// </summary>
		private ITraceDisplayData
		DetermineNewTrace
		(	string								contextName,
			string								traceName,
			afPt_ResultType_t	resultType,
			string								indexString
		)
		{
			// Each stage iterates one list and removes from a copy, so no collection is changed
			// while it is being enumerated.
			List<ITraceDisplayData>	newTraces	= new List<ITraceDisplayData>();
			
			if (traces != null)
			{
				newTraces.AddRange(traces);
			}

			List<ITraceDisplayData>	remainingTraces	=
				new List<ITraceDisplayData>(newTraces);

			foreach (ITraceDisplayData trace in newTraces)
			{
				if (trace.TestPointContext != contextName)
				{
					remainingTraces.Remove(trace);
				}
			}

			if (remainingTraces.Count == 0)
			{
				if (newTraces.Count > 0)
				{
					return newTraces[0];
				}

				return null;
			}

			if (remainingTraces.Count == 1)
			{
				return remainingTraces[0];
			}

			newTraces		= remainingTraces;
			remainingTraces	= new List<ITraceDisplayData>(newTraces);

			foreach (ITraceDisplayData trace in newTraces)
			{
				if (trace.Name != traceName)
				{
					remainingTraces.Remove(trace);
				}
			}

			if (remainingTraces.Count == 0)
			{
				if (newTraces.Count > 0)
				{
					return newTraces[0];
				}

				return null;
			}

			if (remainingTraces.Count == 1)
			{
				return remainingTraces[0];
			}

			newTraces		= remainingTraces;
			remainingTraces	= new List<ITraceDisplayData>(newTraces);

			foreach (ITraceDisplayData trace in newTraces)
			{
				if (trace.ResultType != resultType)
				{
					remainingTraces.Remove(trace);
				}
			}

			if (remainingTraces.Count == 0)
			{
				if (newTraces.Count > 0)
				{
					return newTraces[0];
				}

				return null;
			}

			if (remainingTraces.Count == 1)
			{
				return remainingTraces[0];
			}

			// for a single trace, at this point (which with the test point and trace
			// name and result type is unique) we need to find one with the correct
			// index

			newTraces		= remainingTraces;
			remainingTraces	= new List<ITraceDisplayData>(newTraces);

			foreach (ITraceDisplayData trace in newTraces)
			{
				if (trace.IndexString != indexString)
				{
					remainingTraces.Remove(trace);
				}
			}

			if (remainingTraces.Count == 0)
			{
				if (newTraces.Count > 0)
				{
					return newTraces[0];
				}

				return null;
			}

			return remainingTraces[0];
		}

		/// <summary>
		/// The Index menu is shown and titled with the current trace's IndexName, and hidden when
		/// there is none; the selector form is told the same. The Display submenu appears only when
		/// reference series exist beside the main series, with each entry checked by its series'
		/// visibility.
		/// </summary>
		private void
		UpdateMenuContents()
		{
			string	indexName	= null;
			if (	(currentTrace == null)
				||	(currentTrace.IndexName == null)
				)
			{
				indexToolStripMenuItem.Visible	= false;
			}
			else
			{
				indexName						= currentTrace.IndexName;

				indexToolStripMenuItem.Text		= indexName;
				indexToolStripMenuItem.Visible	= true;
			}

			if (traceSelectForm != null)
			{
				traceSelectForm.SetIndexSelectorVisible(indexToolStripMenuItem.Visible, false);
			}

			currentTraces	= new List<TraceDisplayControl.SeriesWrapper>();

			// Without a main series the list stays empty and the Display submenu stays hidden.
			TraceDisplayControl.SeriesWrapper mainTrace	= traceDisplayControl1.MainTrace;
			if (mainTrace != null)
			{
				currentTraces.Add(mainTrace);

				List<TraceDisplayControl.SeriesWrapper>	referenceTraces	= traceDisplayControl1.ReferenceTraces;
				if (referenceTraces != null)
				{
					currentTraces.AddRange(referenceTraces);
				}
			}

			displayToolStripMenuItem.Visible	= false;
			if (currentTraces.Count > 1)
			{
				displayToolStripMenuItem.Visible		= true;

				displayToolStripMenuItem.DropDownItems.Clear();

				foreach (TraceDisplayControl.SeriesWrapper trace in currentTraces)
				{
					ToolStripMenuItem	menuItem	=
						new ToolStripMenuItem(
							trace.Trace.Name,
							null,	//Image
							onTraceDisplaySelect
						);

					menuItem.Tag		= trace;
					menuItem.Checked	= trace.Visible;

					displayToolStripMenuItem.DropDownItems.Add(menuItem);
				}
			}
		}

		/// <summary>
		/// Toggles one series. If that leaves every series hidden, the first entry (the main
		/// series) is turned back on, so at least one series stays visible. The menu is then
		/// rebuilt to refresh the check marks.
		/// </summary>
		private void
		onTraceDisplaySelect
		(	object		sender,
			EventArgs	e
		)
		{
			ToolStripMenuItem menuItem = sender as ToolStripMenuItem;

			if (menuItem == null)
			{
				return;
			}

			TraceDisplayControl.SeriesWrapper trace =
				menuItem.Tag as TraceDisplayControl.SeriesWrapper;

			trace.Visible	= !trace.Visible;

			// now see if any is visible
			bool	anyVisible	= false;
			foreach (TraceDisplayControl.SeriesWrapper t in currentTraces)
			{
				if (t.Visible)
				{
					anyVisible	= true;
					break;
				}
			}

			if (!anyVisible)
			{
				currentTraces[0].Visible	= true;
			}

			UpdateMenuContents();
		}

		/// <summary>
		/// Example: no trace and DUT 2 gives "DUT #2 Trace". With a trace the title reads "Name
		/// [type] - DUT text - test point", and the bracket is omitted for the live result type.
		/// currentDut must be non-null whenever a trace is shown, because CreateDutText
		/// dereferences it.
		/// </summary>
		private void
		UpdateTitle()
		{
			string	title	= null;
			if (currentTrace == null)
			{
				if (currentDut != null)
				{
					title	=
						string.Format(
							"DUT #{0} Trace",
							currentDut.DutIndex
						);
				}
				else
				{
					title	=
						string.Format(
							"DUT Trace"
						);
				}
			}
			else
			{
				string	resultString	= "";

				if (currentTrace.ResultType != afPt_ResultType_t.afPt_rtLive)
				{
					resultString	=
						string.Format(
							" [{0}]",
							TypeConversion.ConvertTypeToDisplayString(currentTrace.ResultType)
						);
				}

				title	=
					string.Format(
						"{0}{1} - {2} - {3}",
						currentTrace.Name,
						resultString,
						CreateDutText(currentDut),
						currentTrace.TestPointContext
					);
			}
			
			Text	= title;
		}

		private void
		alwaysOnTopToolStripMenuItem_Click
		(	object		sender,
			EventArgs	e
		)
		{
			// Flips TopMost and keeps the menu check mark matching it.
			bool isTopMost	= !TopMost;

			TopMost	= isTopMost;

			alwaysOnTopToolStripMenuItem.Checked	= isTopMost;
		}

		/// <summary>
		/// The first click creates the selector tied to this form and seeds it with the shown
		/// trace, then shows it. Later clicks toggle its visibility. Each click also passes the
		/// Index menu's visibility to the selector.
		/// </summary>
		private void
		displayTraceSelectorToolStripMenuItem_Click
		(	object		sender,
			EventArgs	e
		)
		{
			bool	isTraceSelectFormVisible	= false;

			if (traceSelectForm == null)
			{
				traceSelectForm	= new TraceSelectForm(this);
				traceSelectForm.SetNewTrace(currentTrace);

				isTraceSelectFormVisible	= false;
			}
			else
			{
				isTraceSelectFormVisible	= traceSelectForm.Visible;
			}

			traceSelectForm.Visible	= !isTraceSelectFormVisible;

			traceSelectForm.SetIndexSelectorVisible(indexToolStripMenuItem.Visible, true);
		}

		/// <summary>
		/// The check mark is computed when the Control menu opens instead of being updated on each
		/// visibility change.
		/// </summary>
		private void
		zoomToolStripMenuItem_DropDownOpening
		(	object		sender,
			EventArgs	e
		)
		{
			displayTraceSelectorToolStripMenuItem.Checked	=
				(	traceSelectForm != null
				&&	traceSelectForm.Visible
				);
		}

		/// <summary>
		/// Hiding this form remembers whether the selector was visible and hides it; showing this
		/// form restores that remembered state.
		/// </summary>
		protected override void OnVisibleChanged(EventArgs e)
		{
			if (traceSelectForm != null)
			{
				if (Visible)
				{
					traceSelectForm.Visible	= traceSelectFormVisible;
				}
				else
				{
					traceSelectFormVisible	= traceSelectForm.Visible;
					traceSelectForm.Visible	= false;
				}
			}

			base.OnVisibleChanged(e);
		}

		/// <summary>
		/// Minimizing remembers the selector's visibility and hides it. Any later size change
		/// re-shows the selector only if it was remembered as visible.
		/// </summary>
		protected override void OnSizeChanged(EventArgs e)
		{
			if (traceSelectForm != null)
			{
				if (WindowState == FormWindowState.Minimized)
				{
					traceSelectFormVisible	= traceSelectForm.Visible;
					traceSelectForm.Visible	= false;
				}
				else if (traceSelectFormVisible)
				{
					traceSelectForm.Visible	= traceSelectFormVisible;
				}			
			}

			base.OnSizeChanged(e);
		}

		/// <summary>
		/// Initialize the Form Objects.
		/// </summary>
		private void
		InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources =
				new System.ComponentModel.ComponentResourceManager(typeof(TraceDisplayForm));

			this.menuStrip1								= new System.Windows.Forms.MenuStrip();
			this.dUTToolStripMenuItem					= new System.Windows.Forms.ToolStripMenuItem();
			this.testPointToolStripMenuItem				= new System.Windows.Forms.ToolStripMenuItem();
			this.traceToolStripMenuItem					= new System.Windows.Forms.ToolStripMenuItem();
			this.resultTypeToolStripMenuItem			= new System.Windows.Forms.ToolStripMenuItem();
			this.indexToolStripMenuItem					= new System.Windows.Forms.ToolStripMenuItem();
			this.zoomToolStripMenuItem					= new System.Windows.Forms.ToolStripMenuItem();
			this.resetZoomToolStripMenuItem				= new System.Windows.Forms.ToolStripMenuItem();
			this.displayToolStripMenuItem				= new System.Windows.Forms.ToolStripMenuItem();
			this.newWindowToolStripMenuItem				= new System.Windows.Forms.ToolStripMenuItem();
			this.alwaysOnTopToolStripMenuItem			= new System.Windows.Forms.ToolStripMenuItem();
			this.displayTraceSelectorToolStripMenuItem	= new System.Windows.Forms.ToolStripMenuItem();
			this.traceDisplayControl1					= new TraceDisplayControl();
			this.menuStrip1.SuspendLayout();
			this.SuspendLayout();

			////////////////////////////////////////////////////////////
			// menuStrip1
			////////////////////////////////////////////////////////////
			this.menuStrip1.Items.AddRange(
				new System.Windows.Forms.ToolStripItem[] {
					this.dUTToolStripMenuItem,
					this.testPointToolStripMenuItem,
					this.traceToolStripMenuItem,
					this.resultTypeToolStripMenuItem,
					this.indexToolStripMenuItem,
					this.zoomToolStripMenuItem});

			this.menuStrip1.Location = new System.Drawing.Point(0, 0);
			this.menuStrip1.Name = "menuStrip1";
			this.menuStrip1.Size = new System.Drawing.Size(549, 24);
			this.menuStrip1.TabIndex = 1;
			this.menuStrip1.Text = "menuStrip1";

			////////////////////////////////////////////////////////////
			// dUTToolStripMenuItem
			////////////////////////////////////////////////////////////
			this.dUTToolStripMenuItem.Name		= "dUTToolStripMenuItem";
			this.dUTToolStripMenuItem.Size		= new System.Drawing.Size(104, 20);
			this.dUTToolStripMenuItem.Text		= "Result Set (&DUT)";
			this.dUTToolStripMenuItem.DropDownOpening +=
				new System.EventHandler(this.dUTToolStripMenuItem_DropDownOpening);

			////////////////////////////////////////////////////////////
			// testPointToolStripMenuItem 
			////////////////////////////////////////////////////////////
			this.testPointToolStripMenuItem.Name = "testPointToolStripMenuItem";
			this.testPointToolStripMenuItem.Size = new System.Drawing.Size(72, 20);
			this.testPointToolStripMenuItem.Text = "Test &Point";
			this.testPointToolStripMenuItem.DropDownOpening +=
				new System.EventHandler(this.testPointToolStripMenuItem_DropDownOpening);

			////////////////////////////////////////////////////////////
			// traceToolStripMenuItem 
			////////////////////////////////////////////////////////////
			this.traceToolStripMenuItem.Name = "traceToolStripMenuItem";
			this.traceToolStripMenuItem.Size = new System.Drawing.Size(48, 20);
			this.traceToolStripMenuItem.Text = "&Trace";
			this.traceToolStripMenuItem.DropDownOpening +=
				new System.EventHandler(this.traceToolStripMenuItem_DropDownOpening);

			////////////////////////////////////////////////////////////
			// resultTypeToolStripMenuItem 
			////////////////////////////////////////////////////////////
			this.resultTypeToolStripMenuItem.Name = "resultTypeToolStripMenuItem";
			this.resultTypeToolStripMenuItem.Size = new System.Drawing.Size(80, 20);
			this.resultTypeToolStripMenuItem.Text = "&Result Type";
			this.resultTypeToolStripMenuItem.DropDownOpening +=
				new System.EventHandler(this.resultTypeToolStripMenuItem_DropDownOpening);

			////////////////////////////////////////////////////////////
			// indexToolStripMenuItem 
			////////////////////////////////////////////////////////////
			this.indexToolStripMenuItem.Name = "indexToolStripMenuItem";
			this.indexToolStripMenuItem.Size = new System.Drawing.Size(47, 20);
			this.indexToolStripMenuItem.Text = "Index";
			this.indexToolStripMenuItem.DropDownOpening +=
				new System.EventHandler(this.indexToolStripMenuItem_DropDownOpening);

			////////////////////////////////////////////////////////////
			// zoomToolStripMenuItem 
			////////////////////////////////////////////////////////////
			this.zoomToolStripMenuItem.DropDownItems.AddRange(
				new System.Windows.Forms.ToolStripItem[] {
					this.resetZoomToolStripMenuItem,
					this.displayToolStripMenuItem,
					this.newWindowToolStripMenuItem,
					this.alwaysOnTopToolStripMenuItem,
					this.displayTraceSelectorToolStripMenuItem});
			
			this.zoomToolStripMenuItem.Name = "zoomToolStripMenuItem";
			this.zoomToolStripMenuItem.Size = new System.Drawing.Size(59, 20);
			this.zoomToolStripMenuItem.Text = "&Control";
			this.zoomToolStripMenuItem.DropDownOpening +=
				new System.EventHandler(this.zoomToolStripMenuItem_DropDownOpening);

			////////////////////////////////////////////////////////////
			// resetZoomToolStripMenuItem 
			////////////////////////////////////////////////////////////
			this.resetZoomToolStripMenuItem.Name = "resetZoomToolStripMenuItem"; 
			this.resetZoomToolStripMenuItem.Size = new System.Drawing.Size(189, 22); 
			this.resetZoomToolStripMenuItem.Text = "&Reset Zoom";
			this.resetZoomToolStripMenuItem.Click +=
				new System.EventHandler(this.resetZoomToolStripMenuItem_Click);

			////////////////////////////////////////////////////////////
			// displayToolStripMenuItem 
			////////////////////////////////////////////////////////////
			this.displayToolStripMenuItem.Name = "displayToolStripMenuItem";
			this.displayToolStripMenuItem.Size = new System.Drawing.Size(189, 22);
			this.displayToolStripMenuItem.Text = "&Display";
			this.displayToolStripMenuItem.Visible = false;

			////////////////////////////////////////////////////////////
			// newWindowToolStripMenuItem 
			////////////////////////////////////////////////////////////
			this.newWindowToolStripMenuItem.Name = "newWindowToolStripMenuItem";
			this.newWindowToolStripMenuItem.Size = new System.Drawing.Size(189, 22);
			this.newWindowToolStripMenuItem.Text = "&New Window";
			this.newWindowToolStripMenuItem.Click +=
				new System.EventHandler(this.newWindowToolStripMenuItem_Click);

			////////////////////////////////////////////////////////////
			// alwaysOnTopToolStripMenuItem 
			////////////////////////////////////////////////////////////
			this.alwaysOnTopToolStripMenuItem.Name = "alwaysOnTopToolStripMenuItem";
			this.alwaysOnTopToolStripMenuItem.Size = new System.Drawing.Size(189, 22);
			this.alwaysOnTopToolStripMenuItem.Text = "&Always on Top";
			this.alwaysOnTopToolStripMenuItem.Click +=
				new System.EventHandler(this.alwaysOnTopToolStripMenuItem_Click);

			////////////////////////////////////////////////////////////
			// displayTraceSelectorToolStripMenuItem 
			////////////////////////////////////////////////////////////
			this.displayTraceSelectorToolStripMenuItem.Name = "displayTraceSelectorToolStripMenuItem";
			this.displayTraceSelectorToolStripMenuItem.Size = new System.Drawing.Size(189, 22);
			this.displayTraceSelectorToolStripMenuItem.Text = "Display &Trace Selector"; 
			this.displayTraceSelectorToolStripMenuItem.Click += 
				new System.EventHandler(this.displayTraceSelectorToolStripMenuItem_Click);

			////////////////////////////////////////////////////////////
			// traceDisplayControl1
			////////////////////////////////////////////////////////////
			this.traceDisplayControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.traceDisplayControl1.Location = new System.Drawing.Point(0, 24);
			this.traceDisplayControl1.Name = "traceDisplayControl1";
			this.traceDisplayControl1.Size = new System.Drawing.Size(549, 238);
			this.traceDisplayControl1.TabIndex = 0;

			////////////////////////////////////////////////////////////
			// TraceDisplayForm - Forms
			////////////////////////////////////////////////////////////
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(549, 262);
			this.Controls.Add(this.traceDisplayControl1);
			this.Controls.Add(this.menuStrip1);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MainMenuStrip = this.menuStrip1;
			this.Name = "TraceDisplayForm";
			this.Text = "Trace Display";
			this.menuStrip1.ResumeLayout(false);
			this.menuStrip1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
