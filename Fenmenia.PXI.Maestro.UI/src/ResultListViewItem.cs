/*
 * A list-view row for one test result, built either from a result-writer context plus a result
 * index or from a ready-made map of column values. In context mode each cell's text is fetched
 * from the context through a column-to-field mapping, result names are swapped for display names
 * from the test plan structure, and the row is coloured by pass/fail status. UpdateColumnDisplay
 * keeps the sub-items aligned one-to-one with the displayed column list. That alignment is what
 * lets UpdateColumnText find a cell by the column's index in the list.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using Fenmenia.PXI.Maestro.ResultWriter;
using Fenmenia.PXI.Maestro.UI.Common;

namespace Fenmenia.PXI.Maestro.UI
{
    /// <summary>
    /// Tag is set to the context in both constructors, so code holding only the ListViewItem can
    /// reach the context through Tag.
    /// </summary>
    internal class ResultListViewItem : ListViewItem
    {
        /// <summary>
        /// Null in value-map mode; CreateText uses this null check to choose between the context
        /// and the values dictionary.
        /// </summary>
        private ScreenResultWriter.ContextBase context;
        private int resultIndex;
        private Dictionary<ResultSettings.ColumnType, string> values;

        private Limits.LimitsResult resultStatus;
        private ScreenResultWriter.DutContext dutContext;

        /// <summary>
        /// Ordered columns shown by this row; position N in this list is sub-item N.
        /// </summary>
        List<ResultSettings.ColumnType> displayedColumns;

        /// <summary>
        /// Value-map mode: there is no context, and only the context constructor calls
        /// UpdateColour, so the row keeps its default colour.
        /// </summary>
        public ResultListViewItem(Dictionary<ResultSettings.ColumnType, string> values, List<ResultSettings.ColumnType> columns, ScreenResultWriter.DutContext dutContext)
        {
            this.context = null;
            this.values = values;
            this.Tag = context;
            this.dutContext = dutContext;

            this.displayedColumns = columns;
            UpdateColumnDisplay();
        }
        public int ResultIndex
        {
            get { return resultIndex; }
        }

        /// <summary>
        /// Context mode: the DUT context is taken from the result context, and the colour is set
        /// before the cells are filled.
        /// </summary>
        public ResultListViewItem(ScreenResultWriter.ContextBase context, int index, List<ResultSettings.ColumnType> columns)
        {
            this.context = context;
            this.values = null;
            this.Tag = context;
            this.resultIndex = index;
            this.dutContext = context.Dut;

            this.displayedColumns = columns;

            this.UpdateColour();
            
            UpdateColumnDisplay();

        }

        public void UpdateColumns(List<ResultSettings.ColumnType> columns)
        {
            displayedColumns = columns;
            UpdateColumnDisplay();
        }

        /// <summary>
        /// Reuses existing sub-items, appends missing ones and trims extras. Sub-item 0 is the
        /// item's own text, so the first displayed column fills the main cell. Example: 5 sub-items
        /// and 3 columns overwrite 0 to 2, then remove two.
        /// </summary>
        public void UpdateColumnDisplay()
        {
            int size = SubItems.Count;

            int position = 0;
            foreach (ResultSettings.ColumnType column in displayedColumns)
            {
                if (position < size)
                {
                    SubItems[position].Text = CreateText(column, false);
                }
                else
                {
                    // Appends in order, so the new sub-item lands at index `position`.
                    AddSubItem(column);
                }
                position++;
            }
            for (int index = position; index < size; index++)
            {
                // Removing at the same index each time works because each removal shifts the next
                // extra sub-item into that slot.
                SubItems.RemoveAt(position);
            }
            
        }

        /// <summary>
        /// Column types with no case here fall back to the result name field.
        /// </summary>
        private ResultFields GetField(ResultSettings.ColumnType column)
        {
            switch (column)
            {
                case ResultSettings.ColumnType.Iterations:
                    return ResultFields.IterationCount;
                case ResultSettings.ColumnType.Limits:
                    return ResultFields.Limits;
                case ResultSettings.ColumnType.ResultName:
                    return ResultFields.ResultName;
                case ResultSettings.ColumnType.ResultType:
                    return ResultFields.ResultType;
                case ResultSettings.ColumnType.Status:
                    return ResultFields.PassFail;
                case ResultSettings.ColumnType.TestGroup:
                    return ResultFields.TestGroupName;
                case ResultSettings.ColumnType.TestGroupType:
                    return ResultFields.TestGroupType;
                case ResultSettings.ColumnType.TestPlan:
                    return ResultFields.TestPlanName;
                case ResultSettings.ColumnType.TestPoint:
                    return ResultFields.TestPointName;
                case ResultSettings.ColumnType.ResultGroup:
                    return ResultFields.ResultGroup;
                case ResultSettings.ColumnType.Value:
                    return ResultFields.Value;
                case ResultSettings.ColumnType.Index:
                    return ResultFields.Index;
                case ResultSettings.ColumnType.LoopCount:
                    return ResultFields.CurrentLoopCount;
                case ResultSettings.ColumnType.ResultSetID:
                    return ResultFields.CurrentResultSetID;
                case ResultSettings.ColumnType.RetryCount:
                    return ResultFields.RetryCount;
            }
            return ResultFields.ResultName;
        }

        private void AddSubItem(ResultSettings.ColumnType column)
        {
            ListViewItem.ListViewSubItem subItem = new ListViewItem.ListViewSubItem(this, CreateText(column, false));
            this.SubItems.Add(subItem);
        }
        /// <summary>
        /// addStatusOnComplete is true only when a caller of UpdateColumnText asks for it; the
        /// column refresh always passes false.
        /// </summary>
        private string CreateText(ResultSettings.ColumnType column, bool addStatusOnComplete)
        {
            if (context != null)
            {
                string resultText = (context.GetText(GetField(column), resultIndex));


                if (addStatusOnComplete)
                {
                    if ((context is ScreenResultWriter.TestGroupContext) ||
                        (context is ScreenResultWriter.TestPointContext))
                    {
                        // For group and test point contexts, an empty or null value is shown as
                        // "Complete".
                        if ((resultText == null) || (resultText.Length == 0))
                        {
                            resultText = "Complete";
                        }
                    }
                }

                if (column == ResultSettings.ColumnType.ResultName)
                {
                    TestPlanStructure structure = TestPlanStructure.GetTestPlanStructure();
                    // Display-name lookup only runs when the raw test group type is present.
                    string testGroupTypeString = context.GetText(ResultFields.RawTestGroupType, resultIndex);
                    if (testGroupTypeString != null)
                    {
                        string customTypeName = context.GetText(ResultFields.RawCustomTestGroupType, resultIndex);
                        string customGroupName = context.GetText(ResultFields.RawCustomTestGroupName, resultIndex);
                        CustomType cType = CustomType.None;

                        // An unparseable custom type name leaves cType as None rather than failing
                        // the row.
                        if ((customTypeName != null) && (customTypeName != ""))
                        {
                            try
                            {
                                cType = (CustomType)Enum.Parse(typeof(CustomType), customTypeName);
                            }
                            catch
                            {
                                // Not a problem
                            }
                        }
                        TestPlanStructure.TestGroupDefinition tgDef = structure.FindTestGroupDefinition(new TestGroupTypeName(testGroupTypeString, cType, customGroupName));
                        if (tgDef != null)
                        {
                            // The loop does not stop at the first match, so if several definitions
                            // match, the last non-null DisplayName wins.
                            foreach (TestPlanStructure.ResultDefinition resultDef in tgDef.Results)
                            {
                                if ((resultDef.ResultName == resultText) &&
                                    (resultDef.DisplayName != null))
                                {
                                    resultText = resultDef.DisplayName;
                                }
                            }
                        }
                    }
                }

                return resultText;
            }
            else
            {
                // A column absent from the map shows as an empty string.
                if (values.ContainsKey(column))
                {
                    return values[column];
                }
                else
                {
                    return "";
                }
            }
        }
        public ScreenResultWriter.ContextBase Context
        {
            get
            {
                return context;
            }
        }

        public ScreenResultWriter.DutContext DutContext
        {
            get
            {
                return dutContext;
            }
        }

        /// <summary>
        /// Does nothing if the column is not displayed; otherwise the index in displayedColumns is
        /// also the sub-item index.
        /// </summary>
        internal void UpdateColumnText(ResultSettings.ColumnType columnType, bool addStatusOnComplete)
        {
            int position = displayedColumns.IndexOf(columnType);
            if (position < 0)
            {
                return;
            }
            SubItems[position].Text = CreateText(columnType, addStatusOnComplete);
            UpdateColour();

        }

        /// <summary>
        /// Error and Fail both show red and Pass shows green; NotChecked leaves whatever colour was
        /// set before.
        /// </summary>
        private void UpdateColour()
        {
            resultStatus = this.context.GetResultStatus(resultIndex);
            switch (resultStatus)
            {
                case Limits.LimitsResult.Error:
                case Limits.LimitsResult.Fail:
                    this.ForeColor = Color.Red;
                    break;
                case Limits.LimitsResult.Pass:
                    this.ForeColor = Color.Green;
                    break;
                case Limits.LimitsResult.NotChecked:
                    break;

            }
        }
    }
}
