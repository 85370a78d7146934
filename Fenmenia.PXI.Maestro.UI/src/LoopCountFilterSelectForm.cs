using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Fenmenia.PXI.Maestro.UI
{
    /// <summary>
    /// Lets the user pick the result set to display when there are too many for the filter menu.
    /// </summary>
    public partial class LoopCountFilterSelectForm : Form
    {
        /// <summary>
        /// Construct the form
        /// </summary>
        /// <param name="resultSetFilterList">Filter items keyed by result set</param>
        /// <param name="selectedDut">The result set to preselect, or null</param>
        internal LoopCountFilterSelectForm(Dictionary<int, List<DutResultsControl.ResultSetFilterItem>> resultSetFilterList, ScreenResultWriter.DutContext selectedDut)
        {
            InitializeComponent();

            // Listed in ascending result set order, retries after their first run.
            List<int> resultSets = new List<int>(resultSetFilterList.Keys);
            resultSets.Sort();
            foreach (int resultSet in resultSets)
            {
                foreach (DutResultsControl.ResultSetFilterItem filterItem in resultSetFilterList[resultSet])
                {
                    filterListBox.Items.Add(filterItem);
                    if (selectedDut != null && filterItem.DutContext == selectedDut)
                    {
                        filterListBox.SelectedItem = filterItem;
                    }
                }
            }
            EnableControls();
        }

        /// <summary>
        /// The chosen filter item
        /// </summary>
        public DutResultsControl.ResultSetFilterItem SelectedFilterItem
        {
            get { return filterListBox.SelectedItem as DutResultsControl.ResultSetFilterItem; }
        }

        private void EnableControls()
        {
            okButton.Enabled = filterListBox.SelectedItem != null;
        }

        private void filterListBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            EnableControls();
        }

        private void filterListBox_DoubleClick(object sender, EventArgs e)
        {
            if (filterListBox.SelectedItem != null)
            {
                DialogResult = DialogResult.OK;
            }
        }
    }
}
