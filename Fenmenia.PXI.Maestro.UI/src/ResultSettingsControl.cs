using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Fenmenia.PXI.Maestro.UI.Common;

namespace Fenmenia.PXI.Maestro.UI
{
    /// <summary>
    /// User control to set the result display settings: the result view's columns and their
    /// order, grouping, what a double-click locates, and the result set options.
    /// </summary>
    public partial class ResultSettingsControl : UserControl
    {
        /// <summary>
        /// Construct the control.
        /// </summary>
        public ResultSettingsControl()
        {
            InitializeComponent();

            // Column and grouping items are display strings, turned back into enum values in
            // Configuration. The locate items are in ResultSearchOption value order, so a list
            // position equals the option's value.
            foreach (object item in Enum.GetValues(typeof(ResultSettings.GroupByOption)))
            {
                groupByComboBox.Items.Add(TypeConversion.ConvertTypeToDisplayString(item));
            }
            groupByComboBox.SelectedIndex = 0;
            resultSearchComboBox.SelectedIndex = 0;

            // Ignore All Results is offered only where the registry switch enables it.
            ignoreAllResultsCheckBox.Visible = ResultSettings.IgnoreAllResultsEnabled;
            EnableControls();
        }

        /// <summary>
        /// Configure the control to reflect the specified settings.
        /// </summary>
        public void Configure(ResultSettings settings)
        {
            // The list shows every column in the saved order, checked when it is visible.
            columnsCheckedListBox.Items.Clear();
            foreach (ResultSettings.ColumnType column in settings.ColumnOrder)
            {
                columnsCheckedListBox.Items.Add(TypeConversion.ConvertTypeToDisplayString(column), settings.VisibleColumns.Contains(column));
            }
            groupByComboBox.SelectedItem = TypeConversion.ConvertTypeToDisplayString(settings.GroupBy);
            resultSearchComboBox.SelectedIndex = (int)settings.ResultSearchType;
            maxResultSetsTextBox.Text = settings.MaxResultSets.ToString();
            autoScrollResultsCheckBox.Checked = settings.AutoScrollResults;
            showOnlyFailedResultsCheckBox.Checked = settings.ShowOnlyFailedResults;
            clearResultsOnStartCheckBox.Checked = settings.ClearResultsOnStart;
            retainFailedResultsCheckBox.Checked = settings.RetainFailedResultsPreferred;
            // The stored choice is shown even while the registry switch disables it.
            ignoreAllResultsCheckBox.Checked = settings.IgnoreAllResultsGUI;
            suppressDetailsCheckBox.Checked = settings.SuppressDetails;
            combineRetryResultsCheckBox.Checked = settings.CombineRetryResults;
            EnableControls();
        }

        /// <summary>
        /// Gets settings from the control.
        /// </summary>
        [Browsable(false)]
        public ResultSettings Configuration
        {
            get
            {
                // Visible columns are returned in display order.
                List<ResultSettings.ColumnType> visibleColumns = new List<ResultSettings.ColumnType>();
                List<ResultSettings.ColumnType> columnOrder = new List<ResultSettings.ColumnType>();
                for (int index = 0; index < columnsCheckedListBox.Items.Count; index++)
                {
                    ResultSettings.ColumnType column = (ResultSettings.ColumnType)TypeConversion.ConvertDisplayStringToType(
                        (string)columnsCheckedListBox.Items[index], typeof(ResultSettings.ColumnType));
                    columnOrder.Add(column);
                    if (columnsCheckedListBox.GetItemChecked(index))
                    {
                        visibleColumns.Add(column);
                    }
                }
                ResultSettings.GroupByOption groupBy = (ResultSettings.GroupByOption)TypeConversion.ConvertDisplayStringToType(
                    (string)groupByComboBox.SelectedItem, typeof(ResultSettings.GroupByOption));
                // The getter does not validate; unparseable text gives the default of 20, so call
                // ValidateData first.
                uint maxResultSets;
                if (!uint.TryParse(maxResultSetsTextBox.Text, out maxResultSets))
                {
                    maxResultSets = 20;
                }
                return new ResultSettings(visibleColumns, groupBy, (ResultSettings.ResultSearchOption)resultSearchComboBox.SelectedIndex,
                    autoScrollResultsCheckBox.Checked, clearResultsOnStartCheckBox.Checked, showOnlyFailedResultsCheckBox.Checked,
                    retainFailedResultsCheckBox.Checked, maxResultSets, columnOrder, ignoreAllResultsCheckBox.Checked,
                    suppressDetailsCheckBox.Checked, combineRetryResultsCheckBox.Checked);
            }
        }

        /// <summary>
        /// Validate the data on the control and optionally displays a message box if the data
        /// is not valid.
        /// </summary>
        /// <param name="displayMessage">true to display an appropriate message if appropriate.</param>
        /// <returns>true if the data is valid, false otherwise.</returns>
        public bool ValidateData(bool displayMessage)
        {
            uint maxResultSets;
            if ((!uint.TryParse(maxResultSetsTextBox.Text, out maxResultSets)) || (maxResultSets < 1))
            {
                if (displayMessage)
                {
                    MessageBox.Show("Invalid maximum result set count");
                }
                return false;
            }
            return true;
        }

        private void EnableControls()
        {
            int index = columnsCheckedListBox.SelectedIndex;
            moveUpButton.Enabled = (index > 0);
            moveDownButton.Enabled = (index >= 0) && (index < columnsCheckedListBox.Items.Count - 1);
        }

        /// <summary>
        /// Moves the selected column by offset places, keeping its check state.
        /// </summary>
        private void MoveSelectedColumn(int offset)
        {
            int index = columnsCheckedListBox.SelectedIndex;
            int newIndex = index + offset;
            if ((index >= 0) && (newIndex >= 0) && (newIndex < columnsCheckedListBox.Items.Count))
            {
                object item = columnsCheckedListBox.Items[index];
                bool isChecked = columnsCheckedListBox.GetItemChecked(index);
                columnsCheckedListBox.Items.RemoveAt(index);
                columnsCheckedListBox.Items.Insert(newIndex, item);
                columnsCheckedListBox.SetItemChecked(newIndex, isChecked);
                columnsCheckedListBox.SelectedIndex = newIndex;
            }
            EnableControls();
        }

        private void columnsCheckedListBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            EnableControls();
        }

        private void moveUpButton_Click(object sender, EventArgs e)
        {
            MoveSelectedColumn(-1);
        }

        private void moveDownButton_Click(object sender, EventArgs e)
        {
            MoveSelectedColumn(1);
        }
    }
}
