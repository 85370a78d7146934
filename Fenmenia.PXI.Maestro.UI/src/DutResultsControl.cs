/*
 * Shows the test results of one DUT tab in a details list view, with grouping, filtering, sorting,
 * a context menu and trace hand-off. Results arrive through AddResult, and free-text rows arrive
 * through AddInformation. Each becomes a ResultListViewItem that is always kept in the items list,
 * but FilterItem decides whether it is also placed in the list view. RedisplayResults rebuilds the
 * view from items whenever the result-set filter, grouping or display settings change. Rows that
 * carry a drawable trace are wrapped in TraceData objects held in traceList and traceIndex, and
 * the context menu passes them to the parent, cast to ITraceProvider, for display. The constructor
 * snapshots the user preferences so the ConfigurationChanged handler can tell which settings
 * changed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Fenmenia.PXI.Maestro.ResultWriter;
using Fenmenia.PXI.Maestro.UI.Common;

namespace Fenmenia.PXI.Maestro.UI
{
  public class DutResultsControl : UserControl
  {
    /// <summary>
    /// Wraps one DutContext as an entry of the result-set filter menu and of the selection dialog;
    /// ToString supplies the visible label.
    /// </summary>
    public class ResultSetFilterItem
    {
      private ScreenResultWriter.DutContext dutContext;

      internal ResultSetFilterItem( ScreenResultWriter.DutContext dutContext )
      {
        this.dutContext = dutContext;
      }

      internal ScreenResultWriter.DutContext DutContext
      {
        get { return this.dutContext; }
      }

      /// <summary>
      /// Builds the label from the result set number, an optional iteration counter, an optional
      /// retry marker and a status suffix. For example, result set 3, loop 2 of 5, retry index 1
      /// and status Fail give "3 (2 of 5) Retry #1 - Failed". Only Error and Fail add a suffix;
      /// every other status leaves it empty.
      /// </summary>
      override public string ToString()
      {
        string status = "";
        switch( dutContext.GetResultStatus() )
        {
          case Limits.LimitsResult.Error:
            status = " - Error";
            break;
          case Limits.LimitsResult.Fail:
            status = " - Failed";
            break;
        }
        string iteration = "";
        // The counter only appears when the DUT runs more than one iteration, so a single-pass run
        // shows just the set number.
        if( dutContext.TotalNumIterations > 1 )
        {
                  iteration = string.Format( " ({0} of {1})", dutContext.CurrentLoopCount, 
                                             dutContext.TotalNumIterations );
        }
        // A result set index of 0 is the first attempt; any other value is shown as a retry number
        // appended after the iteration text.
        if( dutContext.CurrentResultSetIndex != 0 )
        {
          iteration += " Retry #" + dutContext.CurrentResultSetIndex.ToString();
        }
        return string.Format( "{0}{1}{2}", dutContext.CurrentResultSet,
                              iteration, status );
      }
    }

    /// <summary>
    /// Adapts one ResultTypeContext plus a row index to ITraceDisplayData for the trace window.
    /// Most members read straight from the result definition captured at construction. Reference
    /// and master traces are wrapped lazily on first access and then cached.
    /// </summary>
    private class TraceData : ITraceDisplayData
    {
      private ScreenResultWriter.ResultTypeContext resultTypeContext;
      private int index;
      private string testPlanContext;
      /// <summary>
      /// Passed on unchanged to every reference and master TraceData created from this one.
      /// </summary>
      private int loopCount;
      private TestPlanStructure.ResultDefinition resultDefinition;
      private List<ITraceDisplayData> referenceTraceData;
      private ITraceDisplayData masterTraceData;

      public TraceData( ScreenResultWriter.ResultTypeContext resultTypeContext, int index, string testPlanContext, int loopCount )
      {
        this.resultTypeContext = resultTypeContext;
        this.index = index;
        this.testPlanContext = testPlanContext;
        this.loopCount = loopCount;
        // The definition is read once here, so the interface getters below all use this captured
        // value rather than asking the context again.
        resultDefinition = this.resultTypeContext.ResultDefinition;
      }

      /// <summary>
      /// Joins the converter text of the multiplier and of the unit with no separator, multiplier
      /// first. The axis-name getters wrap the result in parentheses.
      /// </summary>
      private string GetDisplayUnits( Units units, Multiplier multipler )
      {
        TypeConverter converter = TypeDescriptor.GetConverter( units );
        TypeConverter multConverter = TypeDescriptor.GetConverter( multipler );
        string result = string.Format( "{0}{1}", multConverter.ConvertToString( multipler ), converter.ConvertToString( units ) );
        return result;
      }

      #region ITraceDisplayData Members

      /// <summary>
      /// Prefers the display name and falls back to the raw result name only when the display name
      /// is null; an empty display name is still used.
      /// </summary>
      string ITraceDisplayData.Name
      {
        get 
        {
          if ( resultDefinition.DisplayName != null )
          {
            return resultDefinition.DisplayName;
          }
          return resultDefinition.ResultName;
        }
      }

      /// <summary>
      /// Returns null when the definition has no index list, and the single index's display name
      /// when there is exactly one. A list that is empty or has several indexes gets the generic
      /// "Index".
      /// </summary>
      string ITraceDisplayData.IndexName
      {
        get
        {
          if( resultDefinition.Indexes == null )
          {
            return null;
          }
          if( resultDefinition.Indexes.Count == 1 )
          {
            return resultDefinition.Indexes[0].IndexDisplayName;
          }
          return "Index";
        }
      }

      /// <summary>
      /// Same name choice as Name, but a result type other than live gets its converted type text
      /// appended in brackets, e.g. "Name [type]".
      /// </summary>
      string ITraceDisplayData.Heading
      {
        get
        {
          string heading = resultDefinition.DisplayName;
          if( heading == null )
          {
            heading = resultDefinition.ResultName;
          }
          // Result types other than afPt_rtLive get their type name appended in brackets, so that
          // traces of the same result stay distinguishable.
          if( resultTypeContext.ResultType != afPt_ResultType_t.afPt_rtLive )
          {
            heading += string.Format( " [{0}]", TypeConversion.ConvertTypeToDisplayString( resultTypeContext.ResultType ) );
          }
          return heading;
        }
      }

      /// <summary>
      /// Appends " (multiplier+unit)" to the axis name unless the units are None. With None the
      /// bare name is returned, which may itself be null.
      /// </summary>
      string ITraceDisplayData.XAxisName
      {
        get 
        {
          string xAxisName = resultDefinition.XAxisName;
          if( resultDefinition.XAxisUnits != Units.None )
          {
            xAxisName += string.Format( " ({0})", GetDisplayUnits( resultDefinition.XAxisUnits, resultDefinition.XAxisMultiplier ) );
          }
          return xAxisName;
        }
      }

      /// <summary>
      /// Same rule as the X axis, using the Y name, units and multiplier.
      /// </summary>
      string ITraceDisplayData.YAxisName
      {
        get 
        {
          string yAxisName = resultDefinition.YAxisName;
          if( resultDefinition.YAxisUnits != Units.None )
          {
            yAxisName += string.Format( " ({0})", GetDisplayUnits( resultDefinition.YAxisUnits, resultDefinition.YAxisMultiplier ) );
          }
          return yAxisName;

        }
      }

      TraceStyle ITraceDisplayData.Style
      {
        get { return resultDefinition.TraceStyle; }
      }

      TraceOptions ITraceDisplayData.Options
      {
        get { return resultDefinition.TraceOptions; }
      }

      /// <summary>
      /// Reference comparison: the trace counts as a reference unless its definition is its own
      /// master. A null master definition also yields true here.
      /// </summary>
      bool ITraceDisplayData.IsReferenceTrace
      {
        get { return resultDefinition != resultDefinition.MasterTraceResultDefinition; }
      }

      int ITraceDisplayData.ReferenceIndex
      {
        get { return resultDefinition.ReferenceIndex; }
      }

      TraceAdjustmentMode ITraceDisplayData.AdjustmentMode
      {
        get { return resultDefinition.TraceAdjustmentMode; }
      }

      string ITraceDisplayData.TestPointContext
      {
        get { return testPlanContext; }
      }

      ScreenResultWriter.DutContext ITraceDisplayData.DutContext
      {
        get { return resultTypeContext.Dut; }
      }

      /// <summary>
      /// Uses the row index captured at construction, so every TraceData made for the same row
      /// reports the same index text.
      /// </summary>
      string ITraceDisplayData.IndexString
      {
        get { return resultTypeContext.GetText( ResultFields.Index, index ); }
      }

      afPt_ResultType_t ITraceDisplayData.ResultType
      {
        get { return resultTypeContext.ResultType; }
      }

      /// <summary>
      /// Points are fetched from the context on every call and are not cached, unlike the reference
      /// and master lists.
      /// </summary>
      ResultDisplayWrapper.TraceEntry[] ITraceDisplayData.TraceData
      {
        get { return resultTypeContext.GetTracePoints( index ); }
      }

      /// <summary>
      /// Built on first access with this trace's index, test-point context and loop count shared by
      /// every reference. If the context returns null, the field stays null, null is returned, and
      /// the lookup is retried on the next call.
      /// </summary>
      List<ITraceDisplayData> ITraceDisplayData.ReferenceTraces
      {
        get
        {
          if( referenceTraceData == null )
          {
            List<ScreenResultWriter.ResultTypeContext> resultTraces = resultTypeContext.GetReferenceTraceResults( index );
            if( resultTraces != null )
            {
              referenceTraceData = new List<ITraceDisplayData>();
              foreach( ScreenResultWriter.ResultTypeContext ds in resultTraces )
              {
                TraceData td = new TraceData( ds, index, testPlanContext, this.loopCount );
                referenceTraceData.Add( td );
              }
            }
          }
          return referenceTraceData;
        }
      }


      /// <summary>
      /// A master is wrapped only when the definition names a master other than itself and the
      /// context can supply its results. In every other case this trace becomes its own master.
      /// After the first call the cached value is therefore never null.
      /// </summary>
      ITraceDisplayData ITraceDisplayData.MasterTrace
      {
        get
        {
          if( masterTraceData == null )
          {
            if( resultDefinition != null && resultDefinition.MasterTraceResultDefinition != null &&
                resultDefinition != resultDefinition.MasterTraceResultDefinition )
            {
              ScreenResultWriter.ResultTypeContext master = this.resultTypeContext.MasterTraceResults;
              if( master != null )
              {
                  masterTraceData = new TraceData( master, this.index, this.testPlanContext, this.loopCount );
              }
            }
            if( masterTraceData == null )
            {
              masterTraceData = this;
            }
          }
          return masterTraceData;
        }
      }

      #endregion
    }

    /// <summary>
    /// Orders list view rows by the text of one sub-item column, numerically or as strings
    /// depending on the mode, and flips the sign for descending order.
    /// </summary>
    private class ListViewItemComparer : System.Collections.IComparer
    {
        private int column;
        private SortOrder order;
        private ColumnSortMode mode;
        /// <summary>
        /// The parameterless form sorts column 0 ascending; the mode is left at the enum default,
        /// Integer.
        /// </summary>
        public ListViewItemComparer()
        {
            column = 0;
            order = SortOrder.Ascending;
        }
        public ListViewItemComparer(int column, SortOrder order, ColumnSortMode mode)
        {
            this.column = column;
            this.order = order;
            this.mode = mode;
        }
        /// <summary>
        /// Numeric comparison applies only when both texts parse; otherwise it falls back to
        /// String.Compare. For example, "10" and "9" give 1 in Integer mode but -1 in String mode,
        /// and "abc" against "5" in Integer mode falls back to the string comparison. Each row must
        /// have a sub-item at the chosen column index.
        /// </summary>
        public int Compare(object x, object y)
        {
          int returnVal = -1;
          string xText = ( (ListViewItem) x ).SubItems[ column ].Text;
          string yText = ( (ListViewItem) y ).SubItems[ column ].Text;

          bool sorted = false;
            // check it's an integer column
          if ( ( mode == ColumnSortMode.Integer ) )
          {
            long xl, yl;
            if ( ( long.TryParse( xText, out xl ) ) && ( long.TryParse( yText, out yl ) ) )
            {
              if ( xl == yl )
                returnVal = 0;
              else
                returnVal = xl > yl ? 1 : -1;
              sorted = true;
            }
          }

          // Tried only in Double mode, so a row in Integer mode whose text holds a decimal point
          // fails the integer parse and falls through to the string comparison.
          if ( mode == ColumnSortMode.Double)
          {
            double xl, yl;
            if ( ( double.TryParse( xText, out xl ) ) && ( double.TryParse( yText, out yl ) ) )
            {
              if ( xl == yl )
                returnVal = 0;
              else
                returnVal = xl > yl ? 1 : -1;
              sorted = true;
            }
          }
          // Reached in String mode, or when either text fails the numeric parse for the chosen
          // mode.
          if ( !sorted )
          {
            returnVal = String.Compare( xText, yText );
          }

          // Descending order is the ascending result with its sign flipped, so ties stay 0.
          if ( order == SortOrder.Descending )
            returnVal *= -1;

          return returnVal;
        }

    }

    TestPlanGUI topLevelForm;
    ResultViewControl parent;
    private UserPreferences userPreferences;
    private int dutIndex;
    private ResultSettings.GroupByOption currentGrouping;
    /// <summary>
    /// Column types last applied by ConfigureColumns, in order; ColumnUpdateRequired compares new
    /// preferences against this list.
    /// </summary>
    private List<ResultSettings.ColumnType> currentColumns = new List<ResultSettings.ColumnType>();
    /// <summary>
    /// Set after the first visibility change so that proportional column sizing happens only once
    /// per control.
    /// </summary>
    private bool initialised = false;
    /// <summary>
    /// Relative width weights per column type, shared by all instances and used by
    /// InitialiseColumns.
    /// </summary>
    private static Dictionary<ResultSettings.ColumnType, int> columnProportions;
    /// <summary>
    /// Maps each heading to its list view group so that rows with the same heading share one group;
    /// it is cleared together with resultsListView.Groups.
    /// </summary>
    private Dictionary<string, ListViewGroup> groups = new Dictionary<string, ListViewGroup>();
    private bool currentShowOnlyFailedResults;
    private bool currentSuppressDetails;
    /// <summary>
    /// Index of the column last clicked, or -1 before any click; clicking the same column again
    /// toggles the direction.
    /// </summary>
    private int currentSortColumn = -1;
    /// <summary>
    /// Every row received, in arrival order, whether or not it passes the filter. The list view
    /// holds only the rows that pass.
    /// </summary>
    private List<ResultListViewItem> items = new List<ResultListViewItem>();
    private FilterLoopCount loopCountFilterMode = FilterLoopCount.Current;
    /// <summary>
    /// Built each time the filter menu opens: keyed by result set number, with one entry per
    /// distinct retry index.
    /// </summary>
    private Dictionary<int, List<ResultSetFilterItem>> resultSetFilterList = new Dictionary<int, List<ResultSetFilterItem>>();
    /// <summary>
    /// DUT context whose rows are shown; null means no result-set restriction (All mode, or nothing
    /// received yet).
    /// </summary>
    private ScreenResultWriter.DutContext resultSetFilter = null;
    /// <summary>
    /// DUT context of the most recently added row; Current mode makes this the filter.
    /// </summary>
    private ScreenResultWriter.DutContext currentDut = null;
    private List<ITraceDisplayData> traceList = new List<ITraceDisplayData>();
    /// <summary>
    /// Traces of each row, used by the context menu to find what a row or its reference rows can
    /// display.
    /// </summary>
    private Dictionary<ResultListViewItem, List<ITraceDisplayData>> traceIndex = new Dictionary<ResultListViewItem, List<ITraceDisplayData>>();

    enum ColumnSortMode
    {
      Integer,
          Double,
      String
    }

    /// <summary>
    /// Current follows the newest result set, All shows every set, and SelectedValue pins the set
    /// the user chose.
    /// </summary>
    enum FilterLoopCount
    {
      Current = 0,
      All = -1,
      SelectedValue = -2
    }

    /// <summary>
    /// Row under the mouse when the results menu last opened; every row-level menu handler acts on
    /// it.
    /// </summary>
    private ResultListViewItem contextMenuItem;
    /// <summary>
    /// Y position of the first row, which marks where the header ends; it is measured once and
    /// shared by all instances.
    /// </summary>
    static private int columnHeight = -1;
    /// <summary>
    /// Designer texts saved by the constructor so the menu can restore them after renaming the
    /// trace items for a single master trace.
    /// </summary>
    private string displayTraceToolStripMenuItemText;
    private string displayTraceInNewWindowToolStripMenuItemText;
    private bool combineRetryResults;
    /// <summary>
    /// First fully visible row, captured when the scroll bar moves; ScrollToEnd returns to it when
    /// auto-scroll is off, and -1 means none.
    /// </summary>
    private int topItemIndex = -1;

    private System.ComponentModel.IContainer components = null;
    private ResultListView resultsListView;
    private System.Windows.Forms.ContextMenuStrip resultsContextMenuStrip;
    private System.Windows.Forms.ToolStripMenuItem selectTestPointToolStripMenuItem;
    private System.Windows.Forms.ContextMenuStrip headerContextMenuStrip;
    private System.Windows.Forms.ToolStripMenuItem displaySettingsToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem sortAscendingToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem sortDescendingToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem selectMeasurementToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem selectResultTypeToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem selectTestGroupToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem removeSortToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem inspectResultToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem saveAsCSVToolStripMenuItem;
    private System.Windows.Forms.SaveFileDialog saveAsCsvDialog;
    private System.Windows.Forms.ToolStripMenuItem loopCountFilterToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem displayTraceToolStripMenuItem;
    private System.Windows.Forms.ToolStripSeparator traceContextToolStripSeparator;
    private System.Windows.Forms.ToolStripMenuItem displayTraceInNewWindowToolStripMenuItem;
    private System.Windows.Forms.ToolStripSeparator traceToolStripSeparator;
    private System.Windows.Forms.ToolStripMenuItem displayTraceWindowToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem displayedResultSetsToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem allResultSetsToolStripMenuItem;
    private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
    private System.Windows.Forms.ToolStripMenuItem clearToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem allResultSetsToolStripMenuItemAllDuts;
    private System.Windows.Forms.ToolStripMenuItem displayedResultSetsToolStripMenuItemAllDuts;
    private System.Windows.Forms.ToolStripMenuItem saveCollectionAsCSVToolStripMenuItem;


    /// <summary>
    /// Weights are relative. For the seven default columns they sum to 107, so Value gets 40/107 of
    /// the width. A visible column type without an entry here makes the dictionary lookup in
    /// InitialiseColumns throw.
    /// </summary>
    static DutResultsControl()
    {
      columnProportions = new Dictionary<ResultSettings.ColumnType, int>();
      columnProportions.Add( ResultSettings.ColumnType.Iterations, 7 );
      columnProportions.Add( ResultSettings.ColumnType.Limits, 15 );
      columnProportions.Add( ResultSettings.ColumnType.ResultName, 20 );
      columnProportions.Add( ResultSettings.ColumnType.ResultType, 8 );
      columnProportions.Add( ResultSettings.ColumnType.Index, 7 );
      columnProportions.Add( ResultSettings.ColumnType.Status, 10 );
      columnProportions.Add( ResultSettings.ColumnType.TestGroup, 15 );
      columnProportions.Add( ResultSettings.ColumnType.TestGroupType, 10 );
      columnProportions.Add( ResultSettings.ColumnType.TestPlan, 15 );
      columnProportions.Add( ResultSettings.ColumnType.TestPoint, 15 );
      columnProportions.Add( ResultSettings.ColumnType.Value, 40 );
      columnProportions.Add( ResultSettings.ColumnType.ResultSetID, 7 );
      columnProportions.Add( ResultSettings.ColumnType.RetryCount, 7 );
                columnProportions.Add(ResultSettings.ColumnType.LoopCount, 7);
                columnProportions.Add(ResultSettings.ColumnType.ResultGroup, 25);
    }

    /// <summary>
    /// InitializeComponent must run first so that the trace menu items exist before their texts are
    /// saved. The settings snapshots taken below are what the ConfigurationChanged handler later
    /// compares against.
    /// </summary>
    public DutResultsControl( ResultViewControl parent, UserPreferences userPreferences, int dutIndex )
    {
      InitializeComponent();
      displayTraceToolStripMenuItemText = displayTraceToolStripMenuItem.Text;
      displayTraceInNewWindowToolStripMenuItemText = displayTraceInNewWindowToolStripMenuItem.Text;
      this.parent = parent;
      this.dutIndex = dutIndex;
      this.userPreferences = userPreferences;
      this.userPreferences.ConfigurationChanged += new EventHandler( userPreferences_ConfigurationChanged );
      // ConfigureColumns adds the default columns to the very list it is given when that list is
      // empty.
      ConfigureColumns( this.userPreferences.ResultSettings.VisibleColumns );
      this.currentGrouping = userPreferences.ResultSettings.GroupBy;
      currentShowOnlyFailedResults = userPreferences.ResultSettings.ShowOnlyFailedResults;
      currentSuppressDetails = userPreferences.ResultSettings.SuppressDetails;
      combineRetryResults = userPreferences.ResultSettings.CombineRetryResults;
      resultsListView.ScrollBarMoved += new EventHandler( resultsListView_ScrollBarMoved );

    }
    public int DutIndex
    {
      get { return this.dutIndex; }
    }

    /// <summary>
    /// Applies preference changes in a fixed order: columns first, for every stored row including
    /// hidden ones, then grouping and filter flags. The view is rebuilt once at the end, however
    /// many of these settings changed.
    /// </summary>
    void userPreferences_ConfigurationChanged( object sender, EventArgs e )
    {
      List<ResultSettings.ColumnType> newColumns = userPreferences.ResultSettings.VisibleColumns;
      if( ColumnUpdateRequired( newColumns ) )
      {
        ConfigureColumns( newColumns );
        foreach( ListViewItem item in items )
        {
          ResultListViewItem rowItem = item as ResultListViewItem;
          if( rowItem != null )
          {
            rowItem.UpdateColumns( newColumns );
          }
        }
      }

      bool redisplay = false;
      if ( currentGrouping != userPreferences.ResultSettings.GroupBy)
      {
        currentGrouping = userPreferences.ResultSettings.GroupBy;
        // Regroups the rows currently displayed; the redisplay that follows rebuilds the groups
        // again from the full item list.
        UpdateGroups();
        redisplay = true;
      }
      if ( currentShowOnlyFailedResults != userPreferences.ResultSettings.ShowOnlyFailedResults )
      {
          currentShowOnlyFailedResults = userPreferences.ResultSettings.ShowOnlyFailedResults;
          redisplay = true;
      }
      if ( currentSuppressDetails != userPreferences.ResultSettings.SuppressDetails )
      {
          currentSuppressDetails = userPreferences.ResultSettings.SuppressDetails;
          redisplay = true;
      }
      if( combineRetryResults != userPreferences.ResultSettings.CombineRetryResults )
      {
        combineRetryResults = userPreferences.ResultSettings.CombineRetryResults;
        redisplay = true;
      }
      if( redisplay )
      {
        RedisplayResults();
      }
    }

    /// <summary>
    /// Drops every row and trace that belongs to the given DUT context and returns true when this
    /// control holds no rows afterwards. The list view is rebuilt only in All mode or when the
    /// active filter pointed at the removed DUT.
    /// </summary>
    internal bool RemoveDut( ScreenResultWriter.DutContext dutContext )
    {
      // remove the results clutter
      List<ResultListViewItem> itemsToRemove = new List<ResultListViewItem>( items );
      foreach ( ResultListViewItem item in itemsToRemove )
      {
        if ( item.DutContext == dutContext )
        {
          items.Remove( item );
        }
      }

      // remove the traces clutter
      List<ITraceDisplayData> tracesToRemove = new List<ITraceDisplayData>( this.traceList );
      foreach ( ITraceDisplayData traceData in tracesToRemove )
      {
        if ( traceData.DutContext == dutContext )
        {
          traceList.Remove( traceData );

          // tidy up the traces index as well
          bool foundTrace = false;
          // Finds the first row list holding this trace, removes the trace, and drops the row key
          // once its list is empty. The breaks are required because both collections are modified
          // while they are being enumerated.
          foreach ( KeyValuePair<ResultListViewItem, List<ITraceDisplayData>> index in this.traceIndex )
          {
            foreach ( ITraceDisplayData item in index.Value )
            {
              if ( item == traceData )
              {
                index.Value.Remove( item );
                foundTrace = true;
                break;
              }
            }
            if ( foundTrace )
            {
              if ( index.Value.Count == 0 )
              {
                traceIndex.Remove( index.Key );
              }
              break;
            }
          }
        }
      }

      // if the filter is out-of-date, clear it
      bool filterUpdate = false;
      // A filter on the removed DUT reverts to Current mode, following the newest DUT, so the view
      // is not left filtering on data that no longer exists.
      if ( resultSetFilter == dutContext )
      {
        loopCountFilterMode = FilterLoopCount.Current;
        resultSetFilter = currentDut;
        filterUpdate = true;
      }
      if( this.loopCountFilterMode == FilterLoopCount.All || filterUpdate )
      {
          this.RedisplayResults();
      }
      return items.Count == 0;
    }

    /// <summary>
    /// Clears the list view and its groups, then re-adds every stored row that passes FilterItem in
    /// arrival order, regrouping each one from its Tag. Afterwards it reselects rows from the
    /// captured selection collection that are still shown.
    /// </summary>
    void RedisplayResults()
    {
        ListView.SelectedListViewItemCollection selectedItems = resultsListView.SelectedItems;
        resultsListView.Items.Clear();
        resultsListView.Groups.Clear();
      groups.Clear();
          // Creates the "Details" group first so that it precedes the result groups; with grouping
          // set to None it creates nothing.
          CreateGroup(null);
      foreach ( ResultListViewItem item in items )
      {
          if (FilterItem(item)   &&   !resultsListView.Items.Contains(item))
          {
            resultsListView.Items.Add( item );
            // Rows from AddInformation carry no result context in Tag, so the cast gives null and
            // they land in the "Details" group.
            ScreenResultWriter.ResultTypeContext itemContext = item.Tag as ScreenResultWriter.ResultTypeContext;
            AddResultToGroup( item, itemContext );
          }
      }
      foreach( ListViewItem item in selectedItems )
      {
        if( resultsListView.Items.Contains( item ) )
        {
          item.Selected = true;
          item.EnsureVisible();
        }
      }
    }

        public void SetTopLevelParent(TestPlanGUI topLevelForm)
        {
            this.topLevelForm = topLevelForm;
        }

        /// <summary>
        /// Order-sensitive: the same column types in a different order, e.g. Name, Value against
        /// Value, Name, still count as a change.
        /// </summary>
        bool ColumnUpdateRequired( List<ResultSettings.ColumnType> newColumns )
        {
            bool result = false;
            if ( currentColumns.Count != newColumns.Count )
            {
                result = true;
            }
          else
          {
              for ( int i = 0; i < newColumns.Count; i++ )
              {
                  if ( newColumns[ i ] != currentColumns[ i ] )
                  {
                      result = true;
                      break;
                  }
              }
          }
          return result;
      }

    /// <summary>
    /// Rebuilds the headers in the order given and keeps the previous width of any column type that
    /// survives; new columns start at 100 pixels. Each header's Tag holds its column type, which
    /// sorting and width recovery rely on.
    /// </summary>
    void ConfigureColumns( List<ResultSettings.ColumnType> columns )
    {
      // Add some default columns if the preferences file doesn't specify any
      if( columns.Count == 0 )
      {
        columns.Add( ResultSettings.ColumnType.ResultName );
        columns.Add( ResultSettings.ColumnType.ResultType );
        columns.Add( ResultSettings.ColumnType.Index );
        columns.Add( ResultSettings.ColumnType.Value );
        columns.Add( ResultSettings.ColumnType.Status );
        columns.Add( ResultSettings.ColumnType.Limits );
        columns.Add( ResultSettings.ColumnType.Iterations );
      }

      // remember the existing column widths
      Dictionary<ResultSettings.ColumnType, int> columnWidths = new Dictionary<ResultSettings.ColumnType, int>();
      foreach( ColumnHeader column in resultsListView.Columns )
      {
        try
        {
          // A Tag that is not a column type fails the unboxing cast, and a repeated type fails
          // Add; either header is skipped, so the first width seen wins.
          ResultSettings.ColumnType key = (ResultSettings.ColumnType)column.Tag;
          columnWidths.Add( key, column.Width );
        }
        catch
        {
            // ignore if there's a problem
        }
      }
      resultsListView.Columns.Clear();
      foreach( ResultSettings.ColumnType columnType in columns )
      {
        string text = GetText( columnType );
        int width = 100;
        if( columnWidths.ContainsKey( columnType ) )
        {
          width = columnWidths[ columnType ];
        }

        ColumnHeader header = new ColumnHeader();
        header.Text = text;
        header.Width = width;
        header.Tag = columnType;
        resultsListView.Columns.Add( header );
      }
      // A copy, so later edits to the preferences list do not silently match in
      // ColumnUpdateRequired.
      currentColumns = new List<ResultSettings.ColumnType>( columns );
    }

      /// <summary>
      /// Header captions per column type; any type without a case shows its enum name.
      /// </summary>
      string GetText(ResultSettings.ColumnType column)
      {
        switch( column )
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
      /// Value sorts as a double and the count-like columns sort as integers. Index and every text
      /// column, including unlisted types, sort as strings.
      /// </summary>
      private DutResultsControl.ColumnSortMode GetColumnSortMode( ResultSettings.ColumnType column )
      {
          switch( column )
          {
              case ResultSettings.ColumnType.Iterations:
                  return ColumnSortMode.Integer;
              case ResultSettings.ColumnType.Limits:
                  return ColumnSortMode.String;
              case ResultSettings.ColumnType.ResultName:
                  return ColumnSortMode.String;
              case ResultSettings.ColumnType.ResultType:
                  return ColumnSortMode.String;
              case ResultSettings.ColumnType.Status:
                  return ColumnSortMode.String;
              case ResultSettings.ColumnType.TestGroup:
                  return ColumnSortMode.String;
              case ResultSettings.ColumnType.TestGroupType:
                  return ColumnSortMode.String;
              case ResultSettings.ColumnType.TestPlan:
                  return ColumnSortMode.String;
              case ResultSettings.ColumnType.TestPoint:
                  return ColumnSortMode.String;
              case ResultSettings.ColumnType.ResultGroup:
                  return ColumnSortMode.String;
              case ResultSettings.ColumnType.Index:
                  return ColumnSortMode.String;
              case ResultSettings.ColumnType.Value:
                  return ColumnSortMode.Double;
              case ResultSettings.ColumnType.LoopCount:
                  return ColumnSortMode.Integer;
              case ResultSettings.ColumnType.ResultSetID:
                  return ColumnSortMode.Integer;
              case ResultSettings.ColumnType.RetryCount:
                  return ColumnSortMode.Integer;
              default:
                  return ColumnSortMode.String;
          }
      }

      /// <summary>
      /// Empties rows, groups, filter choices and traces. All mode survives a clear, while any
      /// other mode returns to Current.
      /// </summary>
      public void Clear()
      {
          items.Clear();
          resultsListView.Items.Clear();
          resultsListView.Groups.Clear();
         groups.Clear();
        if ( this.loopCountFilterMode != FilterLoopCount.All )
        {
            loopCountFilterMode = FilterLoopCount.Current;
        }
          resultSetFilter = null;
          currentDut = null;
          resultSetFilterList.Clear();
          traceList.Clear();
          traceIndex.Clear();
      }

      /// <summary>
      /// In Current mode, forgetting the DUT makes FilterItem hide every row, so the list stays
      /// empty until the first result of the new run arrives.
      /// </summary>
      internal void StartExecution()
      {
        if ( loopCountFilterMode == FilterLoopCount.Current )
        {
          // reset every test
          currentDut = null;
          resultSetFilter = null;
          RedisplayResults();
        }
      }

    /// <summary>
    /// Only ResultTypeContext results are shown. Each index of the result array becomes its own
    /// row, and a result reporting zero values still gets one row so that its error remains
    /// visible.
    /// </summary>
    internal void AddResult( ScreenResultWriter.ContextBase result )
      {
          ScreenResultWriter.ResultTypeContext resContext = result as ScreenResultWriter.ResultTypeContext;
          if (resContext != null)
          {
              int indexCount = result.GetResultCount();
              if( indexCount == 0 )
              {
                // we'll do this because even if the result has an error, it will stitll contain an index error which we need to see
                indexCount = 1;
              }
              // Add an item for each indexed value in the results array
              for( int resultIndex = 0; resultIndex < indexCount; resultIndex++ )
              {
                ResultListViewItem item = new ResultListViewItem( result, resultIndex, userPreferences.ResultSettings.VisibleColumns );
                this.currentDut = item.DutContext;
                // The first row of a new DUT context in Current mode moves the filter and rebuilds
                // the view before the row is stored. For example, when result set 4 starts, the
                // rows of set 3 disappear, unless combined retries keep earlier retries of the
                // same set.
                if ( this.loopCountFilterMode == FilterLoopCount.Current && this.resultSetFilter != this.currentDut )
                {
                  this.resultSetFilter = this.currentDut;
                  RedisplayResults();
                }
                items.Add( item );

                if (FilterItem(item))
                {
                    resultsListView.Items.Add(item);
                    item.EnsureVisible();
                  AddResultToGroup( item, result );
                }

                // Tag holds the result context that RedisplayResults and UpdateGroups later read
                // to regroup the row.
                item.Tag = result;
                // A trace is registered only when the context can draw one for this index and the
                // definition has a trace style other than None.
                if( result.CanDisplayTrace( resultIndex, false ) )
                {
                  ScreenResultWriter.ResultTypeContext resultTypeContext = result as ScreenResultWriter.ResultTypeContext;
                  if( resultTypeContext != null && resultTypeContext.ResultDefinition.TraceStyle != TraceStyle.None )
                  {
                    AddTraceData( item, resultIndex );
                  }
                }
              }
          }
      }

    /// <summary>
    /// Creates one TraceData for a row and records it both per row and in the overall list. The
    /// context heading is always built with the test point and result group option, regardless of
    /// the current grouping, so trace labels stay stable.
    /// </summary>
    private void AddTraceData( ResultListViewItem item, int index )
    {
      ScreenResultWriter.ResultTypeContext resTyp = item.Context as ScreenResultWriter.ResultTypeContext;
      if( resTyp == null )
      {
          return;
      }
      string testPointHeading = GetGroupHeading( item.Context, ResultSettings.GroupByOption.TestPointResultGroup );
      List<ITraceDisplayData> traceData;
      // A row's list is created on its first trace; DisplayCurrentTrace later shows only the first
      // entry.
      if ( !traceIndex.ContainsKey( item ) )
      {
        traceData = new List<ITraceDisplayData>();
        traceIndex.Add( item, traceData );
      }
      else
      {
        traceData = traceIndex[ item ];
      }

      int loopCount = 0;
      // A loop count text that does not parse leaves loopCount at 0.
      int.TryParse( item.Context.GetText( ResultFields.CurrentLoopCount, index ), out loopCount );
      TraceData td = new TraceData( resTyp, index, testPointHeading, loopCount );
      traceData.Add( td );
      this.traceList.Add( td );
    }

    /// <summary>
    /// Rows whose heading resolves to null, as with grouping None, are simply left ungrouped.
    /// </summary>
    internal void AddResultToGroup( ListViewItem item, ScreenResultWriter.ContextBase result )
    {
      ListViewGroup group = CreateGroup( result );
      if( group == null )
      {
        return;
      }
      group.Items.Add( item );
    }

        /// <summary>
        /// Returns the shared group for a heading, creating and registering it on first use. A null
        /// result means an information row, which goes under "Details" unless grouping is None. The
        /// Tag of a group keeps the result that created it.
        /// </summary>
        ListViewGroup CreateGroup(ScreenResultWriter.ContextBase result)
        {
            string groupHeading;
            if (result == null)
            {
                if (currentGrouping == ResultSettings.GroupByOption.None)
                {
                    return null;
                }
                groupHeading = "Details";
            }
            else
            {
                groupHeading = GetGroupHeading(result);
            }
            if (groupHeading == null)
            {
                return null;
            }
            ListViewGroup listGroup;
            if (groups.ContainsKey(groupHeading))
            {
                listGroup = groups[groupHeading];
            }
            else
            {
                listGroup = new ListViewGroup(groupHeading);
                listGroup.Tag = result;
                resultsListView.Groups.Add(listGroup);
                groups.Add(groupHeading, listGroup);
        }
            return listGroup;
        }

    /// <summary>
    /// Decides visibility in stages. The result-set filter applies first; when there is no filter,
    /// Current mode with no DUT yet hides everything. Then the failed-only and suppress-details
    /// settings apply. With combined retries and a filter on set 4 retry 2, rows of set 4 retries 0
    /// to 2 pass, while set 4 retry 3 and set 5 do not.
    /// </summary>
    private bool FilterItem( ResultListViewItem item )
    {
      if( this.resultSetFilter != null )
      {
        bool display = false;
        if ( item.DutContext == this.resultSetFilter )
        {
          display = true;
        }
        else if( combineRetryResults )
        {
          display = ( item.DutContext.CurrentResultSet == this.resultSetFilter.CurrentResultSet &&
                      item.DutContext.CurrentResultSetIndex <= this.resultSetFilter.CurrentResultSetIndex );
        }
        if( !display )
        {
          return false;
        }
      }
            else if ((loopCountFilterMode == FilterLoopCount.Current) && (currentDut == null))
            {
            return false;
      }
          // Information rows without a context always survive this check. Result rows survive only
          // with a Fail or Error status for their index, or when the context reports an error.
          if (currentShowOnlyFailedResults)
          {
              if (((item.Context != null)
                  && (item.Context.GetResultStatus(item.ResultIndex) != Limits.LimitsResult.Fail) 
                  && (item.Context.GetResultStatus(item.ResultIndex) != Limits.LimitsResult.Error))
                  && (!item.Context.HasError))
              {
                  return false;
              }
          }

          // Suppressing details hides exactly the information rows, i.e. those without a result
          // context.
          if (currentSuppressDetails)
          {
              if (item.Context == null)
              {
                  return false;
              }
          }
      return true;
    }

      /// <summary>
      /// Regroups only the rows currently in the list view, rebuilding the "Details" group first as
      /// RedisplayResults does.
      /// </summary>
      private void UpdateGroups()
      {
          resultsListView.Groups.Clear();
          groups.Clear();
          CreateGroup(null);
          //Recreate the Groups from the Result Type
          foreach (ListViewItem item in resultsListView.Items)
          {
              AddResultToGroup(item, item.Tag as ScreenResultWriter.ResultTypeContext);
          }
      }

      /// <summary>
      /// Adds a text-only row built from column-to-text values for the given DUT, with the same
      /// Current-mode filter switch as AddResult. The row is grouped under "Details" before the
      /// filter check, and it is placed in the view only if it passes.
      /// </summary>
      internal void AddInformation( Dictionary<ResultSettings.ColumnType, string> values, ScreenResultWriter.DutContext dut )
      {
          ResultListViewItem item = new ResultListViewItem( values, userPreferences.ResultSettings.VisibleColumns, dut );
          this.currentDut = item.DutContext;
          if ( this.loopCountFilterMode == FilterLoopCount.Current && this.resultSetFilter != this.currentDut )
          {
            this.resultSetFilter = this.currentDut;
            RedisplayResults();
          }
          items.Add( item );

          AddResultToGroup( item, null );
          if( FilterItem( item ) )
          {
              resultsListView.Items.Add( item );
              item.EnsureVisible();
          }
      }

      /// <summary>
      /// Uses the grouping currently selected by the user.
      /// </summary>
      private string GetGroupHeading( ScreenResultWriter.ContextBase result )
      {
        return GetGroupHeading( result, currentGrouping );
      }
      /// <summary>
      /// Builds the heading cumulatively and cuts it off at the requested level. With plan P, group
      /// G, point T and result group R, the levels give "P", "P::G", "P::G::T" and "P::G::T::R",
      /// while the result-group-only option gives "Result Group: R", or "Result Group: None" when R
      /// is null. A null plan becomes an empty string, and None or any unlisted option gives null.
      /// </summary>
      private string GetGroupHeading( ScreenResultWriter.ContextBase result, 
                                      ResultSettings.GroupByOption groupOption )
        {
            string testPoint = result.GetText( ResultFields.TestPointName, -1 );
            string testGroup = result.GetText( ResultFields.TestGroupName, -1 );
            string testPlan = result.GetText( ResultFields.TestPlanName, -1 );
            string resultGroup = result.GetText( ResultFields.ResultGroup, -1 );

            if( groupOption == ResultSettings.GroupByOption.None )
            {
                return null;
            }
            string heading;
            heading = resultGroup;
            if( heading == null )
            {
                heading = "None";
            }
            if( groupOption == ResultSettings.GroupByOption.ResultGroupOnly )
            {
                return "Result Group: " + heading;
            }
            heading = testPlan;
            if( heading == null )
            {
                heading = "";
            }
            if( groupOption == ResultSettings.GroupByOption.TestPlan )
            {
                return heading;
            }
            if( testGroup != null )
            {
                heading += "::" + testGroup;
            }
            if( groupOption == ResultSettings.GroupByOption.TestGroup )
            {
                return heading;
            }
            if( testPoint != null )
            {
                heading += "::" + testPoint;
            }
            if( groupOption == ResultSettings.GroupByOption.TestPoint )
            {
                return heading;
            }
            if( resultGroup != null )
            {
                heading += "::" + resultGroup;
            }
            if( groupOption == ResultSettings.GroupByOption.TestPointResultGroup )
            {
                return heading;
            }
            return null;
      }

      /// <summary>
      /// With auto-scroll the view follows the newest row; otherwise it returns to the row that was
      /// at the top after the user last scrolled, if that index is still valid.
      /// </summary>
      public void ScrollToEnd()
      {
        if( resultsListView.Items.Count > 0 )
        {
          if( resultsListView.AllowAutoScroll )
          {
          resultsListView.EnsureVisible( resultsListView.Items.Count - 1 );
          }
          else
          {
            if( topItemIndex >= 0 && topItemIndex < resultsListView.Items.Count )
            {
          resultsListView.EnsureVisible( topItemIndex );
            }
        }
      }
      }

      /// <summary>
      /// Remembers the top row each time the user moves the scroll bar, so that later additions can
      /// restore the position.
      /// </summary>
      void resultsListView_ScrollBarMoved( object sender, EventArgs e )
      {
        topItemIndex = FindTopVisibleItemIndex();
        
      }

      /// <summary>
      /// Scans rows in order and returns the first whose bounds lie wholly inside this control's
      /// client area, or -1 if none does. The list view fills the control from 0,0, so both use the
      /// same coordinates.
      /// </summary>
      int FindTopVisibleItemIndex()
      {
        foreach( ListViewItem item in resultsListView.Items )
        {
          if( this.ClientRectangle.Contains( item.Bounds ) )
          {
             return item.Index;
          }
        }
        return -1;
     }

      void resultsListView_VisibleChanged( object sender, EventArgs e )
      {
          InitialiseColumns();
      }

      /// <summary>
      /// Splits the client width by the weights of the visible columns, pairing headers and
      /// preference entries by position. For example, a width of 1070 with the seven defaults
      /// (total 107) gives Value floor(1070*40/107) = 400 and Name 200. Only the first call does
      /// anything.
      /// </summary>
      private void InitialiseColumns()
      {
          if ( !initialised )
          {
              int totalProportions = 0;
              int clientWidth = resultsListView.ClientRectangle.Width;
              List<ResultSettings.ColumnType> columns = userPreferences.ResultSettings.VisibleColumns;
              foreach ( ResultSettings.ColumnType type in columns )
              {
                  totalProportions += columnProportions[ type ];
              }
              int count = Math.Min( columns.Count, resultsListView.Columns.Count );
              for ( int i = 0; i < count; i++ )
              {
                  resultsListView.Columns[ i ].Width = (int)Math.Floor( (double)clientWidth * columnProportions[ columns[ i ] ] / totalProportions );
              }
              // Adding a temporary row and reading its Y position gives the header height, which
              // the context menu uses to tell header clicks from row clicks; this happens once per
              // process.
              if ( columnHeight < 0 )
              {
                  ListViewItem item = new ListViewItem( "" );
                  resultsListView.Items.Add( item );
                  columnHeight = item.Position.Y;
                  resultsListView.Items.Remove( item );
              }
          }
          initialised = true;
      }

      /// <summary>
      /// Suspends list view painting during bulk additions; each call must be paired with
      /// EndUpdate.
      /// </summary>
      public void BeginUpdate()
      {
        resultsListView.BeginUpdate();
      }

      public void EndUpdate()
      {
        resultsListView.EndUpdate();
      }


      #region event handing

      /// <summary>
      /// Raised with the clicked row's context and the search type so that a listener can select
      /// the matching test plan element.
      /// </summary>
      internal event ResultItemDoubleClickedHandler LocateTestPlanElement;

      /// <summary>
      /// Double-click uses the search type from the preferences; a search type of Nothing makes it
      /// do nothing.
      /// </summary>
      void resultsListView_DoubleClick( object sender, EventArgs e )
      {
        if( resultsListView.SelectedItems.Count > 0 )
        {
          ResultListViewItem item = resultsListView.SelectedItems[ 0 ] as ResultListViewItem;
          SelectTestPlanElement( item, userPreferences.ResultSettings.ResultSearchType );
        }
      }

      /// <summary>
      /// Prepares the row menu, or diverts to the header menu. A click above the first row selects
      /// the header column by summing widths from the left; for example, widths of 100 and 150 put
      /// x = 120 in the second column. That column is stored for the sort handlers and the row menu
      /// is cancelled. Row items then depend on the row's result context and its traces.
      /// </summary>
      private void resultsContextMenuStrip_Opening( object sender, CancelEventArgs e )
      {
        Point point = resultsListView.PointToClient( Control.MousePosition );
        if ( point.Y < columnHeight )
        {
          // this is the column header - show the column context menu
          int x = 0;
          ColumnHeader column = null;
          foreach( ColumnHeader col in resultsListView.Columns )
          {
            x += col.Width;
            if ( point.X < x )
            {
              column = col;
              break;
            }
          }
          displaySettingsToolStripMenuItem.Tag = column;
          // The point is in list view coordinates, but converting it through this control gives
          // the same screen position because the list view fills the control from 0,0.
          this.headerContextMenuStrip.Show( PointToScreen( point ) );
          e.Cancel = true;
          return;
        }
        // Information rows have no context and get no menu.
        contextMenuItem = resultsListView.GetItemAt( point.X, point.Y ) as ResultListViewItem;
        if( contextMenuItem == null || contextMenuItem.Context == null )
        {
          e.Cancel = true;
          return;
        }

        // have to have a ResultTypeContext for remaining items ...
        ScreenResultWriter.ResultTypeContext resTyp = contextMenuItem.Context as ScreenResultWriter.ResultTypeContext;
        if ( resTyp == null )
        {
            e.Cancel = true;
            return;
        }

        // A row either has its own trace or acts as a master for associated reference results. For
        // a master, each reference's row is looked up in traceIndex; an indexed reference must
        // match this row's index, while an unindexed one matches any row. Only the first matching
        // row per reference is kept.
        bool traceAvailable = false;
        {
          Dictionary<ScreenResultWriter.ResultTypeContext, ResultListViewItem> availableTraces = null;
          if ( resTyp != null && resTyp.ResultDefinition != null )
          {
            if( resTyp.CanDisplayTrace( contextMenuItem.ResultIndex, false ) && 
                resTyp.ResultDefinition.TraceStyle != TraceStyle.None )
            {
              traceAvailable = true;
            }
            else
            {
                // maybe it's a master trace file!
                List<ScreenResultWriter.ResultTypeContext> references = resTyp.AssociatedTraceResults;
              if ( references != null && references.Count > 0 )
              {
                availableTraces = new Dictionary<ScreenResultWriter.ResultTypeContext, ResultListViewItem>();
                foreach( ScreenResultWriter.ResultTypeContext context in references )
                {
                  TestPlanStructure.ResultDefinition def = context.ResultDefinition;
                  bool hasIndex = def != null && def.Indexes != null && def.Indexes.Count > 0;
                  foreach( ResultListViewItem item in traceIndex.Keys )
                  {
                    if( item.Context == context )
                    {
                      if( !hasIndex || ( item.ResultIndex == contextMenuItem.ResultIndex ) )
                      {
                        if( !availableTraces.ContainsKey( context ) )
                        {
                          availableTraces.Add( context, item );
                        }
                      }
                    }
                  }
                }
                if ( availableTraces.Count == 0 )
                {
                  availableTraces = null;
                }
              }
            }
          }
          // Each remaining menu entry is shown only when the context reports that the action is
          // possible for this row's index.
          bool inspectValue = contextMenuItem.Context.CanInspectValue( contextMenuItem.ResultIndex );
          bool saveAsCsv = contextMenuItem.Context.CanSaveAsCsv( contextMenuItem.ResultIndex );
          bool saveCollectionAsCsv = contextMenuItem.Context.CanSaveCollectionAsCsv();

          traceContextToolStripSeparator.Visible = traceAvailable || availableTraces != null || inspectValue || saveAsCsv;

          // Every handler on the trace items is removed before being re-added below. Without this,
          // repeated openings would stack subscriptions and one click would display the trace
          // several times.
          if ( displayTraceToolStripMenuItem.DropDownItems.Count > 0 )
          {
            foreach ( ToolStripItem item in displayTraceToolStripMenuItem.DropDownItems )
            {
              item.Click -= new EventHandler( displayTraceToolStripMenuItem_Click );
            }
            displayTraceToolStripMenuItem.DropDownItems.Clear();
          }
          else
          {
            displayTraceToolStripMenuItem.Click -= new EventHandler( displayTraceToolStripMenuItem_Click );
          }

          if ( displayTraceInNewWindowToolStripMenuItem.DropDownItems.Count > 0 )
          {
            foreach ( ToolStripItem item in displayTraceInNewWindowToolStripMenuItem.DropDownItems )
            {
              item.Click -= new EventHandler( displayTraceInNewWindowToolStripMenuItem_Click );
            }
            displayTraceInNewWindowToolStripMenuItem.DropDownItems.Clear();
          }
          else
          {
            displayTraceInNewWindowToolStripMenuItem.Click -= new EventHandler( displayTraceInNewWindowToolStripMenuItem_Click );
          }

          // Restores the designer texts, because the single-reference branch renames the items for
          // one particular reference.
          displayTraceToolStripMenuItem.Text = displayTraceToolStripMenuItemText;
          displayTraceInNewWindowToolStripMenuItem.Text = displayTraceInNewWindowToolStripMenuItemText;
          
          if ( traceAvailable )
          {
            displayTraceToolStripMenuItem.Visible = true;
            displayTraceInNewWindowToolStripMenuItem.Visible = true;
            displayTraceToolStripMenuItem.Click += new EventHandler( displayTraceToolStripMenuItem_Click );
            // A null Tag makes DisplayCurrentTrace fall back to the row the menu was opened on.
            displayTraceToolStripMenuItem.Tag = null;
            displayTraceInNewWindowToolStripMenuItem.Tag = null;
            displayTraceInNewWindowToolStripMenuItem.Click += new EventHandler( displayTraceInNewWindowToolStripMenuItem_Click );
          }
          else if ( availableTraces != null )
          {
            displayTraceToolStripMenuItem.Visible = true;
            displayTraceInNewWindowToolStripMenuItem.Visible = true;
            // drop down items for each master trace file ...
            if ( availableTraces.Count == 1 )
            {
              foreach( KeyValuePair<ScreenResultWriter.ResultTypeContext, ResultListViewItem> valuePair in availableTraces )
              {
                ScreenResultWriter.ResultTypeContext availableContext = valuePair.Key;
                TestPlanStructure.ResultDefinition def = availableContext.ResultDefinition;
                displayTraceToolStripMenuItem.Text = String.Format( "Display {0} &Trace", def.DisplayName );
                displayTraceToolStripMenuItem.Tag = valuePair.Value;
                displayTraceToolStripMenuItem.Click += new EventHandler( displayTraceToolStripMenuItem_Click );
                displayTraceInNewWindowToolStripMenuItem.Text = String.Format( "Display {0} Trace in &New Window", def.DisplayName );
                displayTraceInNewWindowToolStripMenuItem.Tag = valuePair.Value;
                displayTraceInNewWindowToolStripMenuItem.Click += new EventHandler( displayTraceInNewWindowToolStripMenuItem_Click );
              }
            }
            else
            {
              foreach( KeyValuePair<ScreenResultWriter.ResultTypeContext, ResultListViewItem> valuePair in availableTraces )
              {
                ScreenResultWriter.ResultTypeContext availableContext = valuePair.Key;
                TestPlanStructure.ResultDefinition def = availableContext.ResultDefinition;
                ToolStripMenuItem traceItem = new ToolStripMenuItem( def.DisplayName );
                traceItem.Tag = valuePair.Value;
                traceItem.Click += new EventHandler( displayTraceToolStripMenuItem_Click );
                displayTraceToolStripMenuItem.DropDownItems.Add( traceItem );
                traceItem = new ToolStripMenuItem( def.DisplayName );
                traceItem.Tag = valuePair.Value;
                traceItem.Click += new EventHandler( displayTraceInNewWindowToolStripMenuItem_Click );
                displayTraceInNewWindowToolStripMenuItem.DropDownItems.Add( traceItem );
              }
            }
          }
          else
          {
            displayTraceToolStripMenuItem.Visible = false;
            displayTraceInNewWindowToolStripMenuItem.Visible = false;
          }
          // Each visibility mirrors the capability checked above for this row.
          inspectResultToolStripMenuItem.Visible = inspectValue;
          saveAsCSVToolStripMenuItem.Visible = saveAsCsv;
          saveCollectionAsCSVToolStripMenuItem.Visible = saveCollectionAsCsv;
        }
      }

      private void selectTestGroupToolStripMenuItem_Click( object sender, EventArgs e )
      {
        SelectTestPlanElement( contextMenuItem, ResultSettings.ResultSearchOption.TestGroup );
      }

      private void selectTestPointToolStripMenuItem_Click( object sender, EventArgs e )
      {
        SelectTestPlanElement( contextMenuItem, ResultSettings.ResultSearchOption.TestPoint );
      }

      private void selectMeasurementToolStripMenuItem_Click( object sender, EventArgs e )
      {
        SelectTestPlanElement( contextMenuItem, ResultSettings.ResultSearchOption.Measurement );
      }

      private void selectResultTypeToolStripMenuItem_Click( object sender, EventArgs e )
      {
        SelectTestPlanElement( contextMenuItem, ResultSettings.ResultSearchOption.ResultType );
      }

      /// <summary>
      /// Stores the row in the context's Tag before raising the event so that the listener can find
      /// the row again; it does nothing when there is no row, no context or no listener.
      /// </summary>
      void SelectTestPlanElement( ResultListViewItem item, ResultSettings.ResultSearchOption searchType )
      {
        if ( searchType == ResultSettings.ResultSearchOption.Nothing )
        {
          return;
        }
        if( item != null && item.Context != null && LocateTestPlanElement != null )
        {
          item.Context.Tag = item;
          LocateTestPlanElement( this, item.Context, searchType );
        }
      }

    private void displayTraceToolStripMenuItem_Click( object sender, EventArgs e )
    {
      DisplayCurrentTrace( sender, false );
    }

    private void displayTraceInNewWindowToolStripMenuItem_Click( object sender, EventArgs e )
    {
      DisplayCurrentTrace( sender, true );
    }

    /// <summary>
    /// Takes the row from the clicked item's Tag, which is set for reference traces, or else from
    /// the row the menu was opened on. It shows that row's first registered trace and reports any
    /// exception from the display in a message box.
    /// </summary>
    private void DisplayCurrentTrace( object sender, bool newWindow )
    {
      ToolStripMenuItem clickButton = sender as ToolStripMenuItem;
      ResultListViewItem item = null;
      if ( clickButton != null )
      {
        item = clickButton.Tag as ResultListViewItem;
      }
      if ( item == null )
      {
        item = contextMenuItem;
      }

      ScreenResultWriter.ResultTypeContext resTypeContext = item.Context as ScreenResultWriter.ResultTypeContext;
      if ( resTypeContext == null )
      {
          return;
      }
      if ( !traceIndex.ContainsKey( item ) )
      {
          return;
      }
      List<ITraceDisplayData> traceData = traceIndex[ item ];
      try
      {
        DisplayTrace( newWindow, traceData[ 0 ] );
      }
      catch ( Exception traceException )
      {
        MessageBox.Show( string.Format( "Exception displaying trace: {0}", traceException.Message ) );
      }
    }

    /// <summary>
    /// The parent must implement ITraceProvider or the cast throws. A null trace is passed when
    /// only the trace window itself is requested.
    /// </summary>
    private void DisplayTrace( bool newWindow, ITraceDisplayData trace )
    {
      ((ITraceProvider)parent).DisplayTrace( newWindow, trace );
    }
      #endregion

      private void inspectResultToolStripMenuItem_Click( object sender, EventArgs e )
      {
        if ( contextMenuItem.Context != null )
        {
          contextMenuItem.Context.InspectValue( contextMenuItem.ResultIndex );
        }
      }

      /// <summary>
      /// The dialog is pre-filled with the result name for this row's index; the file is written
      /// only when the user confirms.
      /// </summary>
      private void saveAsCSVToolStripMenuItem_Click( object sender, EventArgs e )
      {
        if( contextMenuItem.Context != null )
        {
          string name = contextMenuItem.Context.GetText( ResultFields.ResultName, contextMenuItem.ResultIndex );
          saveAsCsvDialog.FileName = name;
          if( saveAsCsvDialog.ShowDialog( this ) == DialogResult.OK )
          {
            contextMenuItem.Context.SaveAsCsv( contextMenuItem.ResultIndex, saveAsCsvDialog.FileName );
          }
        }
      }

      /// <summary>
      /// The suggested name comes from index 0, since the whole collection is saved rather than one
      /// row.
      /// </summary>
      private void saveCollectionAsCSVToolStripMenuItem_Click( object sender, EventArgs e )
      {
        if( contextMenuItem.Context != null )
        {
          string name = contextMenuItem.Context.GetText( ResultFields.ResultName, 0 );
          saveAsCsvDialog.FileName = name;
          if( saveAsCsvDialog.ShowDialog( this ) == DialogResult.OK )
          {
            contextMenuItem.Context.SaveCollectionAsCsv( saveAsCsvDialog.FileName );
          }
        }
      }

      #region event handlers

      public event EventHandler EditResultDisplaySettings;
      private void displaySettingsToolStripMenuItem_Click( object sender, EventArgs e )
      {
        if( EditResultDisplaySettings != null )
        {
          EditResultDisplaySettings( this, EventArgs.Empty );
        }
      }

      /// <summary>
      /// The column comes from the Tag stored when the header menu opened; a click beyond the last
      /// column stored null, so nothing happens.
      /// </summary>
      private void sortAscendingToolStripMenuItem_Click( object sender, EventArgs e )
      {
        ColumnHeader _ColumnHeader = displaySettingsToolStripMenuItem.Tag as ColumnHeader;
        if ( _ColumnHeader == null )
        {
          return;
        }
        resultsListView.Sorting = System.Windows.Forms.SortOrder.Ascending;
        ResultSettings.ColumnType ColumnType = (ResultSettings.ColumnType)_ColumnHeader.Tag;
       
        DutResultsControl.ColumnSortMode ColumnMode = GetColumnSortMode(ColumnType);
        resultsListView.ListViewItemSorter = new ListViewItemComparer(_ColumnHeader.Index, resultsListView.Sorting,ColumnMode);
        resultsListView.Sort();
      }

      /// <summary>
      /// Mirrors the ascending handler with the opposite order.
      /// </summary>
      private void sortDescendingToolStripMenuItem_Click(object sender, EventArgs e)
      {
          ColumnHeader _ColumnHeader = displaySettingsToolStripMenuItem.Tag as ColumnHeader;
          if ( _ColumnHeader == null )
          {
            return;
          }
          resultsListView.Sorting = System.Windows.Forms.SortOrder.Descending;
          ResultSettings.ColumnType ColumnType = (ResultSettings.ColumnType)_ColumnHeader.Tag;

          DutResultsControl.ColumnSortMode ColumnMode = GetColumnSortMode(ColumnType);
          resultsListView.ListViewItemSorter = new ListViewItemComparer(_ColumnHeader.Index, resultsListView.Sorting, ColumnMode);
          resultsListView.Sort();
      }

      /// <summary>
      /// Dropping the sorter and rebuilding from items restores arrival order, because items is
      /// never reordered.
      /// </summary>
      private void removeSortToolStripMenuItem_Click(object sender, EventArgs e)
      {
          resultsListView.Sorting = System.Windows.Forms.SortOrder.None;
          resultsListView.ListViewItemSorter = null;
          RedisplayResults();
      }

      /// <summary>
      /// Rebuilds the result-set menu on every opening: "Current" first, then either one
      /// "Select..." entry when there are more than 30 result sets or one entry per set and retry,
      /// and "All" last. For example, rows from set 1 and from set 2 retries 0 and 1 give three
      /// entries between Current and All. The first row seen for each set and retry supplies the
      /// DUT context of its entry.
      /// </summary>
      private void loopCountFilterToolStripMenuItem_DropDownOpening( object sender, EventArgs e )
      {
        // pick up all the filter options now - we could do this incrementally as results are added or dut tabs added/removed, but we'd have to reset the combobox
        // anyway, so its presumably fastish
        resultSetFilterList.Clear();
        // update the list of loop counts
        foreach( ResultListViewItem item in items )
        {
          int index = item.DutContext.CurrentResultSet;
          bool add = false;
          List<ResultSetFilterItem> filterItems;
          if ( !resultSetFilterList.ContainsKey( index ) )
          {
            filterItems = new List<ResultSetFilterItem>();
            resultSetFilterList.Add( index, filterItems );
            add = true;
          }
          else
          {
            filterItems = resultSetFilterList[index];
            add = true;
            foreach ( ResultSetFilterItem resultItem in filterItems )
            {
              if ( resultItem.DutContext.CurrentResultSetIndex == item.DutContext.CurrentResultSetIndex)
              {
                add = false;
                break;
              }
            }
          }
          if ( add )
          {
            filterItems.Add( new ResultSetFilterItem( item.DutContext ) );
          }
        }
        loopCountFilterToolStripMenuItem.DropDownItems.Clear();
        ToolStripMenuItem menuItem = new ToolStripMenuItem( "Current" );
        menuItem.Tag = FilterLoopCount.Current;
        menuItem.Click += new EventHandler( loopCountFilter_Click );
        if ( loopCountFilterMode == FilterLoopCount.Current )
        {
          menuItem.Checked = true;
        }
        loopCountFilterToolStripMenuItem.DropDownItems.Add( menuItem );
        // only offer the direct select method if it's quick to do so
        if ( resultSetFilterList.Count > 30 )
        {
          menuItem = new ToolStripMenuItem( "Select..." );
          menuItem.Tag = FilterLoopCount.SelectedValue;
          menuItem.Click += new EventHandler( loopCountFilter_Click );
          if ( loopCountFilterMode == FilterLoopCount.SelectedValue )
          {
            menuItem.Checked = true;
          }
          loopCountFilterToolStripMenuItem.DropDownItems.Add( menuItem );
      }
      else
      {
            foreach( List<ResultSetFilterItem> loopList in resultSetFilterList.Values )
      {
                foreach( ResultSetFilterItem filterItem in loopList )
        {
                    menuItem = new ToolStripMenuItem( filterItem.ToString() );
                    menuItem.Tag = filterItem.DutContext;
                    menuItem.Click += new EventHandler( loopCountFilter_Click );
                    // A direct entry is checked only when a selected value is active and that
                    // entry's context is the filter.
                    if ( loopCountFilterMode == FilterLoopCount.SelectedValue &&
                         resultSetFilter == filterItem.DutContext )
          {
            menuItem.Checked = true;
          }
                    loopCountFilterToolStripMenuItem.DropDownItems.Add( menuItem );
                }
      }
      }
        menuItem = new ToolStripMenuItem( "All" );
        menuItem.Tag = FilterLoopCount.All;
        menuItem.Click += new EventHandler( loopCountFilter_Click );
        if ( loopCountFilterMode == FilterLoopCount.All )
        {
          menuItem.Checked = true;
        }
        loopCountFilterToolStripMenuItem.DropDownItems.Add( menuItem );
      }

      /// <summary>
      /// A menu Tag is either a filter mode (Current, All, Select...) or the DUT context of a
      /// direct entry. All asks for confirmation when there are more than 10 result sets, and
      /// declining returns with nothing changed. The selection dialog opens on the current DUT or
      /// on the current filter; cancelling it keeps the old mode, though the view is still rebuilt.
      /// </summary>
      private void loopCountFilter_Click( object sender, EventArgs e )
      {
        ToolStripMenuItem clickedItem = sender as ToolStripMenuItem;
        object result;
        if( clickedItem != null )
        {
          result = clickedItem.Tag;
          if( result.GetType() == typeof( FilterLoopCount ) )
          {
            FilterLoopCount filterMode = (FilterLoopCount)result;
            switch( filterMode )
            {
              case FilterLoopCount.All:
                                // the potentially time and memory-collapsing display all option!
                                if ( resultSetFilterList.Count > 10 )
                                {
                                    if ( MessageBox.Show( "Displaying All results may take time and require significant memory - are you sure?", "Filter Selection",
                                                          MessageBoxButtons.YesNo ) != DialogResult.Yes )
                                    {
                                        return;
                                    }
                                }
                  this.loopCountFilterMode = FilterLoopCount.All;
                                this.resultSetFilter = null;
                break;
              case FilterLoopCount.Current:
                this.loopCountFilterMode = FilterLoopCount.Current;
                this.resultSetFilter = currentDut;
                break;
              case FilterLoopCount.SelectedValue:
                // bring up the dialog for selecting the entry
                                ScreenResultWriter.DutContext selectedDut = null;
                switch ( loopCountFilterMode )
                {
                    case FilterLoopCount.Current:
                    selectedDut = this.currentDut;
                    break;
                    case FilterLoopCount.SelectedValue:
                    selectedDut = this.resultSetFilter;
                    break;
                }
                                // basically deal with any descrepancies between the currentDut and the filter (Current and SelectedValue)
                                LoopCountFilterSelectForm filterForm = new LoopCountFilterSelectForm( resultSetFilterList, selectedDut );
                if( filterForm.ShowDialog() == DialogResult.OK )
                {
                  this.loopCountFilterMode = FilterLoopCount.SelectedValue;
                  this.resultSetFilter = filterForm.SelectedFilterItem.DutContext;
                }
                break;
            }
          }
          else
        {
            // A direct entry pins the filter to that result set, switching to SelectedValue mode.
            this.loopCountFilterMode = FilterLoopCount.SelectedValue;
            this.resultSetFilter = (ScreenResultWriter.DutContext)result;
          }
        }
        else
        {
            // something wrong? - display all?
            this.resultSetFilter = null;
        }
          RedisplayResults();
      }

      /// <summary>
      /// Passing no trace asks the provider to show the trace window on its own.
      /// </summary>
      private void displayTraceWindowToolStripMenuItem_Click( object sender, EventArgs e )
      {
        DisplayTrace( false, null );
      }

      /// <summary>
      /// Clicking a new column sorts it ascending, and clicking the same column again toggles the
      /// direction. For example, three clicks on one column give ascending, descending, ascending.
      /// </summary>
      private void resultsListView_ColumnClick( object sender, ColumnClickEventArgs e )
      {
          if ( e.Column != currentSortColumn )
          {
            currentSortColumn = e.Column;
            resultsListView.Sorting = SortOrder.Ascending;
          }
          else if ( resultsListView.Sorting == SortOrder.Ascending )
          {
          resultsListView.Sorting = SortOrder.Descending;
          }
        else
        {
          resultsListView.Sorting = SortOrder.Ascending;
        }
      ResultSettings.ColumnType ColumnType = (ResultSettings.ColumnType)resultsListView.Columns[e.Column].Tag;
       
      DutResultsControl.ColumnSortMode ColumnMode = GetColumnSortMode(ColumnType);
      resultsListView.ListViewItemSorter = new ListViewItemComparer( e.Column, resultsListView.Sorting,ColumnMode );
          resultsListView.Sort();
      }

      /// <summary>
      /// Clearing is delegated to the parent; passing this limits it to this tab, while the AllDuts
      /// variants below pass no tab.
      /// </summary>
      private void allResultSetsToolStripMenuItem_Click( object sender, EventArgs e )
      {
        parent.RemoveAllDuts( this );
      }

      private void allResultSetsToolStripMenuItemAllDuts_Click( object sender, EventArgs e )
      {
        parent.RemoveAllDuts();
      }

      private void displayedResultSetsToolStripMenuItem_Click( object sender, EventArgs e )
      {
        parent.RemoveDisplayedDuts( this );
      }

      private void displayedResultSetsToolStripMenuItemAllDuts_Click( object sender, EventArgs e )
      {
        parent.RemoveDisplayedDuts();
      }

      /// <summary>
      /// Lists each distinct DUT context among the rows that pass the current filter, in order of
      /// first appearance.
      /// </summary>
      internal List<ScreenResultWriter.DutContext> GetDisplayedDuts()
      {
        List<ScreenResultWriter.DutContext> duts = new List<ScreenResultWriter.DutContext>();
        foreach ( ResultListViewItem item in items )
        {
          if ( !duts.Contains( item.DutContext ) && FilterItem( item ) )
          {
            duts.Add( item.DutContext );
          }
        }
        return duts;
      }

      /// <summary>
      /// Enables each clear entry from the parent's answers for this tab. The all-tabs entries
      /// appear only when there is more than one DUT tab, and they are then enabled the same way.
      /// </summary>
      private void clearToolStripMenuItem_DropDownOpening( object sender, EventArgs e )
      {
        // check if there are any duts to remove first ...
        if ( !parent.AnyDutsToRemove( this ) )
        {
          // this tab means no dut tabs can be cleared
          displayedResultSetsToolStripMenuItem.Enabled = false;
          allResultSetsToolStripMenuItem.Enabled = false;
        }
        else if ( !parent.AnyDisplayedDutsToRemove( this ) )
        {
          // but this one can possibly be cleared
          displayedResultSetsToolStripMenuItem.Enabled = false;
          allResultSetsToolStripMenuItem.Enabled = true;
        }
        else
        {
          displayedResultSetsToolStripMenuItem.Enabled = true;
          allResultSetsToolStripMenuItem.Enabled = true;
        }

        if ( parent.DutTabCount > 1 )
        {
          displayedResultSetsToolStripMenuItemAllDuts.Visible = true;
          allResultSetsToolStripMenuItemAllDuts.Visible = true;
          if ( !parent.AnyDutsToRemove() )
          {
            displayedResultSetsToolStripMenuItemAllDuts.Enabled = false;
            allResultSetsToolStripMenuItemAllDuts.Enabled = false;
          }
          else if ( !parent.AnyDisplayedDutsToRemove() )
          {
            displayedResultSetsToolStripMenuItemAllDuts.Enabled = false;
            allResultSetsToolStripMenuItemAllDuts.Enabled = true;
          }
          else
          {
            displayedResultSetsToolStripMenuItemAllDuts.Enabled = true;
            allResultSetsToolStripMenuItemAllDuts.Enabled = true;
          }
        }
        else
        {
          displayedResultSetsToolStripMenuItemAllDuts.Visible = false;
          allResultSetsToolStripMenuItemAllDuts.Visible = false;
          }
      }
      #endregion

      /// <summary>
      /// Returns the live list, so callers see later additions and removals.
      /// </summary>
      internal List<ITraceDisplayData> Traces
    {
      get{ return this.traceList;}
    }

      /// <summary>
      /// Returns the traces whose DUT context is the given one, in the order they were added.
      /// </summary>
      internal List<ITraceDisplayData> GetTraces( ScreenResultWriter.DutContext dut )
    {
      List<ITraceDisplayData> traces = new List<ITraceDisplayData>();
      foreach ( ITraceDisplayData item in this.traceList )
      {
        if ( item.DutContext == dut )
        {
          traces.Add( item );
        }
      }
      return traces;
    }

      /// <summary>
      /// Distinct DUT contexts taken from the traces, not from the rows, so DUTs without traces are
      /// absent.
      /// </summary>
      internal List<ScreenResultWriter.DutContext> GetDuts()
    {
        List<ScreenResultWriter.DutContext> duts = new List<ScreenResultWriter.DutContext>();
        foreach ( ITraceDisplayData item in this.traceList )
      {
            if ( !duts.Contains( item.DutContext ) )
          {
                duts.Add( item.DutContext );
          }
      }
        return duts;
      }

    /// <summary>
    /// The components container owns the two context menus; the base class disposes the child
    /// controls.
    /// </summary>
    protected override void Dispose( bool disposing )
    {
      if( disposing && ( components != null ) )
      {
        components.Dispose();
      }
      base.Dispose( disposing );
    }

    #region Component Designer generated code

    /// <summary>
    /// Creates the two context menus, the list view and the save dialog and wires their handlers.
    /// The results menu is attached to the list view, and its Opening handler decides when the
    /// header menu is shown instead.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      this.resultsContextMenuStrip = new System.Windows.Forms.ContextMenuStrip( this.components );
      this.selectTestGroupToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.selectTestPointToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.selectMeasurementToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.selectResultTypeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.traceContextToolStripSeparator = new System.Windows.Forms.ToolStripSeparator();
      this.displayTraceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.displayTraceInNewWindowToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.inspectResultToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.saveAsCSVToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.headerContextMenuStrip = new System.Windows.Forms.ContextMenuStrip( this.components );
      this.displaySettingsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.sortAscendingToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.sortDescendingToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.removeSortToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.loopCountFilterToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.traceToolStripSeparator = new System.Windows.Forms.ToolStripSeparator();
      this.clearToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.allResultSetsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.displayedResultSetsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.allResultSetsToolStripMenuItemAllDuts = new System.Windows.Forms.ToolStripMenuItem();
      this.displayedResultSetsToolStripMenuItemAllDuts = new System.Windows.Forms.ToolStripMenuItem();
      this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
      this.displayTraceWindowToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.resultsListView = new ResultListView();
      this.saveAsCsvDialog = new System.Windows.Forms.SaveFileDialog();
      this.saveCollectionAsCSVToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.resultsContextMenuStrip.SuspendLayout();
      this.headerContextMenuStrip.SuspendLayout();
      this.SuspendLayout();
      // 
      // resultsContextMenuStrip
      // 
      this.resultsContextMenuStrip.Items.AddRange( new System.Windows.Forms.ToolStripItem[] {
            this.selectTestGroupToolStripMenuItem,
            this.selectTestPointToolStripMenuItem,
            this.selectMeasurementToolStripMenuItem,
            this.selectResultTypeToolStripMenuItem,
            this.traceContextToolStripSeparator,
            this.displayTraceToolStripMenuItem,
            this.displayTraceInNewWindowToolStripMenuItem,
            this.inspectResultToolStripMenuItem,
            this.saveAsCSVToolStripMenuItem,
            this.saveCollectionAsCSVToolStripMenuItem} );
      this.resultsContextMenuStrip.Name = "resultsContextMenuStrip";
      this.resultsContextMenuStrip.Size = new System.Drawing.Size( 232, 230 );
      this.resultsContextMenuStrip.Opening += new System.ComponentModel.CancelEventHandler( this.resultsContextMenuStrip_Opening );
      // 
      // selectTestGroupToolStripMenuItem
      // 
      this.selectTestGroupToolStripMenuItem.Name = "selectTestGroupToolStripMenuItem";
      this.selectTestGroupToolStripMenuItem.Size = new System.Drawing.Size( 231, 22 );
      this.selectTestGroupToolStripMenuItem.Text = "Select Test &Group";
      this.selectTestGroupToolStripMenuItem.Click += new System.EventHandler( this.selectTestGroupToolStripMenuItem_Click );
      // 
      // selectTestPointToolStripMenuItem
      // 
      this.selectTestPointToolStripMenuItem.Name = "selectTestPointToolStripMenuItem";
      this.selectTestPointToolStripMenuItem.Size = new System.Drawing.Size( 231, 22 );
      this.selectTestPointToolStripMenuItem.Text = "Select Test &Point";
      this.selectTestPointToolStripMenuItem.Click += new System.EventHandler( this.selectTestPointToolStripMenuItem_Click );
      // 
      // selectMeasurementToolStripMenuItem
      // 
      this.selectMeasurementToolStripMenuItem.Name = "selectMeasurementToolStripMenuItem";
      this.selectMeasurementToolStripMenuItem.Size = new System.Drawing.Size( 231, 22 );
      this.selectMeasurementToolStripMenuItem.Text = "Select &Measurement";
      this.selectMeasurementToolStripMenuItem.Click += new System.EventHandler( this.selectMeasurementToolStripMenuItem_Click );
      // 
      // selectResultTypeToolStripMenuItem
      // 
      this.selectResultTypeToolStripMenuItem.Name = "selectResultTypeToolStripMenuItem";
      this.selectResultTypeToolStripMenuItem.Size = new System.Drawing.Size( 231, 22 );
      this.selectResultTypeToolStripMenuItem.Text = "Select &Result Type";
      this.selectResultTypeToolStripMenuItem.Click += new System.EventHandler( this.selectResultTypeToolStripMenuItem_Click );
      // 
      // traceContextToolStripSeparator
      // 
      this.traceContextToolStripSeparator.Name = "traceContextToolStripSeparator";
      this.traceContextToolStripSeparator.Size = new System.Drawing.Size( 228, 6 );
      // 
      // displayTraceToolStripMenuItem
      // 
      this.displayTraceToolStripMenuItem.Name = "displayTraceToolStripMenuItem";
      this.displayTraceToolStripMenuItem.Size = new System.Drawing.Size( 231, 22 );
      this.displayTraceToolStripMenuItem.Text = "Display &Trace";
      this.displayTraceToolStripMenuItem.Click += new System.EventHandler( this.displayTraceToolStripMenuItem_Click );
      // 
      // displayTraceInNewWindowToolStripMenuItem
      // 
      this.displayTraceInNewWindowToolStripMenuItem.Name = "displayTraceInNewWindowToolStripMenuItem";
      this.displayTraceInNewWindowToolStripMenuItem.Size = new System.Drawing.Size( 231, 22 );
      this.displayTraceInNewWindowToolStripMenuItem.Text = "Display Trace in &New Window";
      this.displayTraceInNewWindowToolStripMenuItem.Click += new System.EventHandler( this.displayTraceInNewWindowToolStripMenuItem_Click );
      // 
      // inspectResultToolStripMenuItem
      // 
      this.inspectResultToolStripMenuItem.Name = "inspectResultToolStripMenuItem";
      this.inspectResultToolStripMenuItem.Size = new System.Drawing.Size( 231, 22 );
      this.inspectResultToolStripMenuItem.Text = "&Inspect Result";
      this.inspectResultToolStripMenuItem.Click += new System.EventHandler( this.inspectResultToolStripMenuItem_Click );
      // 
      // saveAsCSVToolStripMenuItem
      // 
      this.saveAsCSVToolStripMenuItem.Name = "saveAsCSVToolStripMenuItem";
      this.saveAsCSVToolStripMenuItem.Size = new System.Drawing.Size( 231, 22 );
      this.saveAsCSVToolStripMenuItem.Text = "&Save as CSV ...";
      this.saveAsCSVToolStripMenuItem.Click += new System.EventHandler( this.saveAsCSVToolStripMenuItem_Click );
      // 
      // headerContextMenuStrip
      // 
      this.headerContextMenuStrip.Items.AddRange( new System.Windows.Forms.ToolStripItem[] {
            this.displaySettingsToolStripMenuItem,
            this.sortAscendingToolStripMenuItem,
            this.sortDescendingToolStripMenuItem,
            this.removeSortToolStripMenuItem,
            this.loopCountFilterToolStripMenuItem,
            this.traceToolStripSeparator,
            this.clearToolStripMenuItem,
            this.toolStripSeparator1,
            this.displayTraceWindowToolStripMenuItem} );
      this.headerContextMenuStrip.Name = "headerContextMenuStrip";
      this.headerContextMenuStrip.Size = new System.Drawing.Size( 204, 170 );
      // 
      // displaySettingsToolStripMenuItem
      // 
      this.displaySettingsToolStripMenuItem.Name = "displaySettingsToolStripMenuItem";
      this.displaySettingsToolStripMenuItem.Size = new System.Drawing.Size( 203, 22 );
      this.displaySettingsToolStripMenuItem.Text = "&Configure Result Display";
      this.displaySettingsToolStripMenuItem.Click += new System.EventHandler( this.displaySettingsToolStripMenuItem_Click );
      // 
      // sortAscendingToolStripMenuItem
      // 
      this.sortAscendingToolStripMenuItem.Name = "sortAscendingToolStripMenuItem";
      this.sortAscendingToolStripMenuItem.Size = new System.Drawing.Size( 203, 22 );
      this.sortAscendingToolStripMenuItem.Text = "Sort &Ascending";
      this.sortAscendingToolStripMenuItem.Click += new System.EventHandler( this.sortAscendingToolStripMenuItem_Click );
      // 
      // sortDescendingToolStripMenuItem
      // 
      this.sortDescendingToolStripMenuItem.Name = "sortDescendingToolStripMenuItem";
      this.sortDescendingToolStripMenuItem.Size = new System.Drawing.Size( 203, 22 );
      this.sortDescendingToolStripMenuItem.Text = "Sort &Descending";
      this.sortDescendingToolStripMenuItem.Click += new System.EventHandler( this.sortDescendingToolStripMenuItem_Click );
      // 
      // removeSortToolStripMenuItem
      // 
      this.removeSortToolStripMenuItem.Name = "removeSortToolStripMenuItem";
      this.removeSortToolStripMenuItem.Size = new System.Drawing.Size( 203, 22 );
      this.removeSortToolStripMenuItem.Text = "&Remove Sort";
      this.removeSortToolStripMenuItem.Click += new System.EventHandler( this.removeSortToolStripMenuItem_Click );
      // 
      // loopCountFilterToolStripMenuItem
      // 
      this.loopCountFilterToolStripMenuItem.Name = "loopCountFilterToolStripMenuItem";
      this.loopCountFilterToolStripMenuItem.Size = new System.Drawing.Size( 203, 22 );
      this.loopCountFilterToolStripMenuItem.Text = "&Filter (Result Set)";
      this.loopCountFilterToolStripMenuItem.DropDownOpening += new System.EventHandler( this.loopCountFilterToolStripMenuItem_DropDownOpening );
      // 
      // traceToolStripSeparator
      // 
      this.traceToolStripSeparator.Name = "traceToolStripSeparator";
      this.traceToolStripSeparator.Size = new System.Drawing.Size( 200, 6 );
      // 
      // clearToolStripMenuItem
      // 
      this.clearToolStripMenuItem.DropDownItems.AddRange( new System.Windows.Forms.ToolStripItem[] {
            this.allResultSetsToolStripMenuItem,
            this.displayedResultSetsToolStripMenuItem,
            this.allResultSetsToolStripMenuItemAllDuts,
            this.displayedResultSetsToolStripMenuItemAllDuts} );
      this.clearToolStripMenuItem.Name = "clearToolStripMenuItem";
      this.clearToolStripMenuItem.Size = new System.Drawing.Size( 203, 22 );
      this.clearToolStripMenuItem.Text = "C&lear";
      this.clearToolStripMenuItem.DropDownOpening += new System.EventHandler( this.clearToolStripMenuItem_DropDownOpening );
      // 
      // allResultSetsToolStripMenuItem
      // 
      this.allResultSetsToolStripMenuItem.Name = "allResultSetsToolStripMenuItem";
      this.allResultSetsToolStripMenuItem.Size = new System.Drawing.Size( 283, 22 );
      this.allResultSetsToolStripMenuItem.Text = "&All Completed Result Sets";
      this.allResultSetsToolStripMenuItem.Click += new System.EventHandler( this.allResultSetsToolStripMenuItem_Click );
      // 
      // displayedResultSetsToolStripMenuItem
      // 
      this.displayedResultSetsToolStripMenuItem.Name = "displayedResultSetsToolStripMenuItem";
      this.displayedResultSetsToolStripMenuItem.Size = new System.Drawing.Size( 283, 22 );
      this.displayedResultSetsToolStripMenuItem.Text = "&Displayed Result Set(s)";
      this.displayedResultSetsToolStripMenuItem.Click += new System.EventHandler( this.displayedResultSetsToolStripMenuItem_Click );
      // 
      // allResultSetsToolStripMenuItemAllDuts
      // 
      this.allResultSetsToolStripMenuItemAllDuts.Name = "allResultSetsToolStripMenuItemAllDuts";
      this.allResultSetsToolStripMenuItemAllDuts.Size = new System.Drawing.Size( 283, 22 );
      this.allResultSetsToolStripMenuItemAllDuts.Text = "&All Completed Result Sets - all DUT tabs";
      this.allResultSetsToolStripMenuItemAllDuts.Click += new System.EventHandler( this.allResultSetsToolStripMenuItemAllDuts_Click );
      // 
      // displayedResultSetsToolStripMenuItemAllDuts
      // 
      this.displayedResultSetsToolStripMenuItemAllDuts.Name = "displayedResultSetsToolStripMenuItemAllDuts";
      this.displayedResultSetsToolStripMenuItemAllDuts.Size = new System.Drawing.Size( 283, 22 );
      this.displayedResultSetsToolStripMenuItemAllDuts.Text = "&Displayed Result Set(s) - all DUT tabs";
      this.displayedResultSetsToolStripMenuItemAllDuts.Click += new System.EventHandler( this.displayedResultSetsToolStripMenuItemAllDuts_Click );
      // 
      // toolStripSeparator1
      // 
      this.toolStripSeparator1.Name = "toolStripSeparator1";
      this.toolStripSeparator1.Size = new System.Drawing.Size( 200, 6 );
      // 
      // displayTraceWindowToolStripMenuItem
      // 
      this.displayTraceWindowToolStripMenuItem.Name = "displayTraceWindowToolStripMenuItem";
      this.displayTraceWindowToolStripMenuItem.Size = new System.Drawing.Size( 203, 22 );
      this.displayTraceWindowToolStripMenuItem.Text = "Display &Trace Window";
      this.displayTraceWindowToolStripMenuItem.Click += new System.EventHandler( this.displayTraceWindowToolStripMenuItem_Click );
      // 
      // resultsListView
      // 
      this.resultsListView.ContextMenuStrip = this.resultsContextMenuStrip;
      this.resultsListView.Dock = System.Windows.Forms.DockStyle.Fill;
      this.resultsListView.FullRowSelect = true;
      this.resultsListView.Location = new System.Drawing.Point( 0, 0 );
      this.resultsListView.MultiSelect = false;
      this.resultsListView.Name = "resultsListView";
      this.resultsListView.ShowItemToolTips = true;
      this.resultsListView.Size = new System.Drawing.Size( 549, 241 );
      this.resultsListView.TabIndex = 0;
      this.resultsListView.UseCompatibleStateImageBehavior = false;
      this.resultsListView.View = System.Windows.Forms.View.Details;
      this.resultsListView.VisibleChanged += new System.EventHandler( this.resultsListView_VisibleChanged );
      this.resultsListView.DoubleClick += new System.EventHandler( this.resultsListView_DoubleClick );
      this.resultsListView.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler( this.resultsListView_ColumnClick );
      // 
      // saveAsCsvDialog
      // 
      this.saveAsCsvDialog.DefaultExt = "csv";
      this.saveAsCsvDialog.Filter = "CSV Files|*.csv|All Files|*.*";
      this.saveAsCsvDialog.RestoreDirectory = true;
      // 
      // saveCollectionAsCSVToolStripMenuItem
      // 
      this.saveCollectionAsCSVToolStripMenuItem.Name = "saveCollectionAsCSVToolStripMenuItem";
      this.saveCollectionAsCSVToolStripMenuItem.Size = new System.Drawing.Size( 231, 22 );
      this.saveCollectionAsCSVToolStripMenuItem.Text = "Save Collection as CSV ...";
      this.saveCollectionAsCSVToolStripMenuItem.Click += new System.EventHandler( this.saveCollectionAsCSVToolStripMenuItem_Click );
      // 
      // DutResultsControl
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add( this.resultsListView );
      this.Font = new System.Drawing.Font( "Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( (byte)( 0 ) ) );
      this.Name = "DutResultsControl";
      this.Size = new System.Drawing.Size( 549, 241 );
      this.resultsContextMenuStrip.ResumeLayout( false );
      this.headerContextMenuStrip.ResumeLayout( false );
      this.ResumeLayout( false );
    }

    #endregion
  }
}
