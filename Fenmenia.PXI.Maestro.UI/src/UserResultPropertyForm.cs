using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Fenmenia.PXI.Maestro.UI
{
    /// <summary>
    /// Asks the values of a test plan's user result properties before an execution. Properties
    /// that apply to all DUTs have one value in the "All DUTs" column; per-DUT properties have a
    /// value in the column of each enabled DUT. Fixed values are shown but cannot be changed.
    /// </summary>
    internal partial class UserResultPropertyForm : Form
    {
        private UserResultProperty[] resultProperties;
        private List<int> enabledDuts;
        private Dictionary<string, string>[] previousValues;
        private bool autoAcceptMode;

        /// <summary>
        /// Index of the first DUT column; column 0 names the property, column 1 is "All DUTs".
        /// </summary>
        private const int firstDutColumn = 2;

        /// <summary>
        /// Construct the form
        /// </summary>
        /// <param name="resultProperties">The test plan's user result properties</param>
        /// <param name="enabledDuts">DUT indices values are asked for</param>
        /// <param name="previousValues">Values of the last execution per DUT index, or null</param>
        /// <param name="executionSettings">Decides which previous values are offered again</param>
        public UserResultPropertyForm(UserResultProperty[] resultProperties, List<int> enabledDuts,
            Dictionary<string, string>[] previousValues, ExecutionSettings executionSettings)
        {
            InitializeComponent();
            SetResultProperties(resultProperties, enabledDuts, previousValues, executionSettings);
        }

        /// <summary>
        /// When set, the form closes with OK as soon as it is shown, provided every mandatory value
        /// is present.
        /// </summary>
        public bool AutoAcceptMode
        {
            set { autoAcceptMode = value; }
        }

        /// <summary>
        /// Refills the form for another execution.
        /// </summary>
        public void SetResultProperties(UserResultProperty[] resultProperties, List<int> enabledDuts,
            Dictionary<string, string>[] previousValues, ExecutionSettings executionSettings)
        {
            this.resultProperties = resultProperties;
            this.enabledDuts = enabledDuts;
            this.previousValues = previousValues;

            propertyDataGridView.Rows.Clear();
            while (propertyDataGridView.Columns.Count > firstDutColumn)
            {
                propertyDataGridView.Columns.RemoveAt(firstDutColumn);
            }
            foreach (int dutIndex in enabledDuts)
            {
                DataGridViewTextBoxColumn column = new DataGridViewTextBoxColumn();
                column.HeaderText = string.Format("DUT #{0}", dutIndex);
                column.SortMode = DataGridViewColumnSortMode.NotSortable;
                propertyDataGridView.Columns.Add(column);
            }

            foreach (UserResultProperty property in resultProperties)
            {
                bool perDut = IsPerDut(property);
                // Session values are always offered again; execution values only when the
                // settings ask to retain them.
                bool retain = property.Scope == UserResultProperty.PropertyScope.Global ||
                              property.Scope == UserResultProperty.PropertyScope.GlobalPerDut ||
                              (property.Scope == UserResultProperty.PropertyScope.PerExecution && executionSettings.RetainUserExecutionValues) ||
                              (property.Scope == UserResultProperty.PropertyScope.PerDut && executionSettings.RetainUserDutValues);

                int rowIndex = propertyDataGridView.Rows.Add();
                DataGridViewRow row = propertyDataGridView.Rows[rowIndex];
                row.Cells[0].Value = property.Optional ? property.DisplayText + " (optional)" : property.DisplayText;
                row.Cells[0].ReadOnly = true;

                for (int column = 1; column < propertyDataGridView.Columns.Count; column++)
                {
                    DataGridViewCell cell = row.Cells[column];
                    int dutIndex = column < firstDutColumn ? (enabledDuts.Count > 0 ? enabledDuts[0] : 0) : enabledDuts[column - firstDutColumn];
                    if (perDut != (column >= firstDutColumn))
                    {
                        cell.ReadOnly = true;
                        cell.Style.BackColor = SystemColors.Control;
                    }
                    else if (property.Scope == UserResultProperty.PropertyScope.Fixed)
                    {
                        cell.ReadOnly = true;
                        cell.Value = property.FixedValue;
                    }
                    else if (property.Scope == UserResultProperty.PropertyScope.FixedPerDUT)
                    {
                        cell.ReadOnly = true;
                        if (property.FixedValuesPerDut != null && dutIndex < property.FixedValuesPerDut.Length)
                        {
                            cell.Value = property.FixedValuesPerDut[dutIndex];
                        }
                    }
                    else if (retain && previousValues != null && dutIndex < previousValues.Length &&
                             previousValues[dutIndex] != null && previousValues[dutIndex].ContainsKey(property.ResultName))
                    {
                        cell.Value = previousValues[dutIndex][property.ResultName];
                    }
                }
            }
        }

        /// <summary>
        /// Values per DUT index, keyed by result name. DUTs not enabled keep their previous values;
        /// empty optional values are left out.
        /// </summary>
        public Dictionary<string, string>[] PropertyValues
        {
            get
            {
                int count = previousValues != null ? previousValues.Length : 0;
                foreach (int dutIndex in enabledDuts)
                {
                    count = Math.Max(count, dutIndex + 1);
                }
                Dictionary<string, string>[] values = new Dictionary<string, string>[count];
                for (int dutIndex = 0; dutIndex < count; dutIndex++)
                {
                    if (previousValues != null && dutIndex < previousValues.Length && previousValues[dutIndex] != null)
                    {
                        values[dutIndex] = new Dictionary<string, string>(previousValues[dutIndex]);
                    }
                    else
                    {
                        values[dutIndex] = new Dictionary<string, string>();
                    }
                }
                for (int i = 0; i < enabledDuts.Count; i++)
                {
                    Dictionary<string, string> dutValues = new Dictionary<string, string>();
                    for (int rowIndex = 0; rowIndex < resultProperties.Length; rowIndex++)
                    {
                        string value = GetValue(rowIndex, i);
                        if (value.Length > 0)
                        {
                            dutValues[resultProperties[rowIndex].ResultName] = value;
                        }
                    }
                    values[enabledDuts[i]] = dutValues;
                }
                return values;
            }
        }

        private static bool IsPerDut(UserResultProperty property)
        {
            return property.Scope == UserResultProperty.PropertyScope.FixedPerDUT ||
                   property.Scope == UserResultProperty.PropertyScope.GlobalPerDut ||
                   property.Scope == UserResultProperty.PropertyScope.PerDut;
        }

        /// <summary>
        /// The trimmed value of a property for the DUT at the given position of the enabled list.
        /// </summary>
        private string GetValue(int rowIndex, int dutPosition)
        {
            int column = IsPerDut(resultProperties[rowIndex]) ? firstDutColumn + dutPosition : 1;
            object value = propertyDataGridView.Rows[rowIndex].Cells[column].Value;
            return value == null ? "" : value.ToString().Trim();
        }

        /// <summary>
        /// Every value that can be entered must be present unless its property is optional.
        /// </summary>
        private bool ValidateData(bool displayMessage)
        {
            for (int rowIndex = 0; rowIndex < resultProperties.Length; rowIndex++)
            {
                if (resultProperties[rowIndex].Optional)
                {
                    continue;
                }
                for (int column = 1; column < propertyDataGridView.Columns.Count; column++)
                {
                    DataGridViewCell cell = propertyDataGridView.Rows[rowIndex].Cells[column];
                    if (!cell.ReadOnly && (cell.Value == null || cell.Value.ToString().Trim().Length == 0))
                    {
                        if (displayMessage)
                        {
                            propertyDataGridView.CurrentCell = cell;
                            MessageBox.Show(this, string.Format("Please enter a value for {0} ({1}).", resultProperties[rowIndex].DisplayText,
                                propertyDataGridView.Columns[column].HeaderText), Text);
                        }
                        return false;
                    }
                }
            }
            return true;
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            if (autoAcceptMode && ValidateData(false))
            {
                DialogResult = DialogResult.OK;
            }
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            propertyDataGridView.EndEdit();
            if (ValidateData(true))
            {
                DialogResult = DialogResult.OK;
            }
        }
    }
}
