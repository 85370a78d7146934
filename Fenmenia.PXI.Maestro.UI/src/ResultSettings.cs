/*
 * Holds the result-view display options (visible columns, column order, grouping, search type,
 * several flags and a result-set limit), loads them from the attributes of one XML node and writes
 * them back with CreateXml under the same attribute names. The XML constructor starts from the
 * field initializers and replaces a value only when its attribute is present, so a partial node
 * keeps the defaults for every missing setting. A static constructor reads a registry switch once
 * per process, and IgnoreAllResults is true only when that switch and the saved per-instance flag
 * are both on. Settings have no public setters, but the two list properties hand out the live
 * lists.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml;
using Fenmenia.PXI.Maestro.UI.Common;

namespace Fenmenia.PXI.Maestro.UI
{
    public class ResultSettings
    {
        /// <summary>
        /// Members are saved by name through ToString and read back with Enum.Parse, so renaming a
        /// member makes an older saved GroupBy value fail to parse, and the default TestPoint is
        /// kept instead.
        /// </summary>
        [TypeConverter(typeof(Fenmenia.PXI.Maestro.UI.Common.EnumTextTypeConverter))]
        public enum GroupByOption
        {
            None,
            [EnumText("Test Plan")]
            TestPlan,
            [EnumText("Test Group")]
            TestGroup,
            [EnumText("Test Point")]
            TestPoint,
            [EnumText("Test Point and Result Group")]
            TestPointResultGroup,
            [EnumText("Result Group (Only)")]
            ResultGroupOnly,
        }

        /// <summary>
        /// Saved by name, but Enum.Parse also accepts the numeric form, so an attribute of "3"
        /// loads as Measurement.
        /// </summary>
        public enum ResultSearchOption
        {
            Nothing = 0,
            TestGroup = 1,
            TestPoint = 2,
            Measurement = 3,
            ResultType = 4,
            ResultView = 5
        }
        /// <summary>
        /// Declaration order matters: the XML constructor appends any column missing from the saved
        /// ColumnOrder in this order, because Enum.GetValues sorts by the implicit numeric values.
        /// </summary>
        [TypeConverter(typeof(Fenmenia.PXI.Maestro.UI.Common.EnumTextTypeConverter))]
        public enum ColumnType
        {
            [EnumText("Test Plan")]
            TestPlan,
            [EnumText("Test Group")]
            TestGroup,
            [EnumText("Test Group Type")]
            TestGroupType,
            [EnumText("Test Point")]
            TestPoint,
            [EnumText("Result Group")]
            ResultGroup,
            [EnumText("Result Set")]
            ResultSetID,
            [EnumText("Loop Count")]
            LoopCount,
            [EnumText("Result Name")]
            ResultName,
            [EnumText("Result Type")]
            ResultType,
            Index,
            Value,
            Status,
            Limits,
            Iterations,
            [EnumText("Retry Count")]
            RetryCount
        }

        private bool showOnlyFailedResults;
        private bool clearResultsOnStart;
        private bool retainFailedResultsPreferred;
        /// <summary>
        /// Process-wide and written only by the static constructor, so changing the registry value
        /// takes effect on the next start.
        /// </summary>
        private static bool ignoreAllResultsEnabled;

        private bool suppressDetails;
        private bool ignoreAllResults;
        private bool combineRetryResults;

        /// <summary>
        /// Registry.GetValue returns null when the key is missing and the given default 0 when only
        /// the value is missing, so both cases leave the feature off. Any exception, such as denied
        /// access, is swallowed with the same result. The value goes through ToString before
        /// parsing, so both a DWORD 1 and a string "1" enable it, and any nonzero number counts as
        /// on.
        /// </summary>
        static ResultSettings()
        {
            bool enabled = false;
            try
            {
                object regValue = Microsoft.Win32.Registry.GetValue(@"HKEY_CURRENT_USER\Software\Fenmenia\PXI Maestro", "EnableIgnoreAllResults", 0);
                int val;
                if (regValue != null && int.TryParse(regValue.ToString(), out val))
                    enabled = (val != 0);
            }
            catch { }

            ignoreAllResultsEnabled = enabled;
        }
        /// <summary>
        /// Passing a null node gives the eight default visible columns, the full column order and
        /// the field-initializer defaults.
        /// </summary>
        internal ResultSettings()
            : this(null, null)
        { }

        /// <summary>
        /// These initializers run before either constructor body, and in the XML constructor they
        /// are the fallback for every attribute that is absent.
        /// </summary>
        private List<ColumnType> visibleColumns = new List<ColumnType>();
        private List<ColumnType> columnOrder = new List<ColumnType>();
        private GroupByOption groupBySetting = GroupByOption.TestPoint;
        private ResultSearchOption resultSearchType = ResultSearchOption.TestPoint;
        private bool autoScrollResults = true;
        private uint maxResultSets = 20;

        /// <summary>
        /// The lists are stored by reference, not copied, so later changes to the caller's lists
        /// show up in VisibleColumns and ColumnOrder. Unlike the XML constructor, this one does not
        /// complete columnOrder with missing columns.
        /// </summary>
        internal ResultSettings(List<ColumnType> visibleColumns, GroupByOption groupBySetting, ResultSearchOption resultSearchType, bool autoScrollResults, 
            bool clearResultsOnStart, bool showOnlyFailedResults, bool retainFailedResultsPreferred, uint maxResultSets, List<ColumnType> columnOrder,
            bool ignoreAllResults, bool suppressDetails, bool combineRetryResults)
        {
            this.visibleColumns = visibleColumns;
            this.columnOrder = columnOrder;
            this.groupBySetting = groupBySetting;
            this.resultSearchType = resultSearchType;
            this.autoScrollResults = autoScrollResults;
            this.clearResultsOnStart = clearResultsOnStart;
            this.showOnlyFailedResults = showOnlyFailedResults;
            this.retainFailedResultsPreferred = retainFailedResultsPreferred;
            this.maxResultSets = maxResultSets;
            this.ignoreAllResults = ignoreAllResults;
            this.suppressDetails = suppressDetails;
            this.combineRetryResults = combineRetryResults;
        }

        public ResultSettings(XmlNode node, ErrorLogForm errorLog)
        {
            List<ColumnType> newVisibleColumns = new List<ColumnType>();
            string nodeString = null;
            // Only a null node gets the default column set; a node without a Columns attribute
            // leaves the visible list empty, so no columns are shown.
            if (node == null)
            {
                newVisibleColumns.Add(ColumnType.ResultSetID);
                newVisibleColumns.Add(ColumnType.ResultName);
                newVisibleColumns.Add(ColumnType.ResultType);
                newVisibleColumns.Add(ColumnType.Index);
                newVisibleColumns.Add(ColumnType.Value);
                newVisibleColumns.Add(ColumnType.Status);
                newVisibleColumns.Add(ColumnType.Limits);
                newVisibleColumns.Add(ColumnType.Iterations);
            }
            else
            {
                nodeString = XmlHelper.GetAttributeString(node, "Columns");
                if (nodeString != null)
                {
                    // Splitting on commas and trimming reads the ", " separator that CreateXml
                    // writes. Enum.Parse is case-sensitive, and an unknown or empty entry throws
                    // and is dropped: "Value, Bogus, Status" gives [Value, Status]. Duplicates are
                    // kept.
                    string[] columnStrings = nodeString.Split(',');
                    foreach (string columnString in columnStrings)
                    {
                        string columnStringCleaned = columnString.Trim();
                        try
                        {
                            ColumnType col = (ColumnType)Enum.Parse(typeof(ColumnType), columnStringCleaned);
                            newVisibleColumns.Add(col);
                        }
                        catch { }
                    }
                }
            }
            visibleColumns = newVisibleColumns;

            List<ColumnType> newColumnOrder = new List<ColumnType>();
            nodeString = null;
            if (node != null)
            {
                nodeString = XmlHelper.GetAttributeString(node, "ColumnOrder");
                if (nodeString != null)
                {
                    string[] columnStrings = nodeString.Split(',');
                    foreach (string columnString in columnStrings)
                    {
                        string columnStringCleaned = columnString.Trim();
                        try
                        {
                            ColumnType col = (ColumnType)Enum.Parse(typeof(ColumnType), columnStringCleaned);
                            newColumnOrder.Add(col);
                        }
                        catch { }
                    }
                }
            }
            // Every column is guaranteed a slot in the order. For example, a saved "Value, Index"
            // becomes Value, Index, TestPlan, TestGroup, TestGroupType and so on, with no repeats
            // of Value or Index.
            foreach (ColumnType column in Enum.GetValues(typeof(ColumnType)))
            {
                if (!(newColumnOrder.Contains(column)))
                    newColumnOrder.Add(column);
            }
            columnOrder = newColumnOrder;

            if (node != null)
            {
                nodeString = XmlHelper.GetAttributeString(node, "GroupBy");
                if (nodeString != null)
                {
                    try
                    {
                        // A failed parse leaves the TestPoint default in place.
                        groupBySetting = (GroupByOption)Enum.Parse(typeof(GroupByOption), nodeString);
                    }
                    catch { }
                }

                nodeString = XmlHelper.GetAttributeString(node, "ResultSearchType");
                if (nodeString != null)
                {
                    try
                    {
                        resultSearchType = (ResultSearchOption)Enum.Parse(typeof(ResultSearchOption), nodeString);
                    }
                    catch { }
                }

                nodeString = XmlHelper.GetAttributeString(node, "AutoScrollResults");
                if (nodeString != null)
                {
                    // Only the exact lowercase "true" gives true; a present "True" or "1" gives
                    // false, whereas a missing attribute keeps the initializer default (true for
                    // this one).
                    autoScrollResults = (nodeString == "true");
                }

                nodeString = XmlHelper.GetAttributeString(node, "ShowOnlyFailedResults");
                if (nodeString != null)
                {
                    showOnlyFailedResults = (nodeString == "true");
                }

                nodeString = XmlHelper.GetAttributeString(node, "ClearResultsOnStart");
                if (nodeString != null)
                {
                    clearResultsOnStart = (nodeString == "true");
                }

                nodeString = XmlHelper.GetAttributeString(node, "RetainFailedResultsPreferred");
                if (nodeString != null)
                {
                    retainFailedResultsPreferred = (nodeString == "true");
                }

                nodeString = XmlHelper.GetAttributeString(node, "MaxResultSets");
                if (nodeString != null)
                {
                    // uint.TryParse writes 0 when it fails, so a present but unparsable or
                    // negative value sets the limit to 0 instead of keeping 20; a missing
                    // attribute keeps 20.
                    uint.TryParse(nodeString, out maxResultSets);
                }

                nodeString = XmlHelper.GetAttributeString(node, "IgnoreAllResults");
                if (nodeString != null)
                {
                    ignoreAllResults = (nodeString == "true");
                }

                nodeString = XmlHelper.GetAttributeString(node, "SuppressDetails");
                if (nodeString != null)
                {
                    suppressDetails = (nodeString == "true");
                }

                nodeString = XmlHelper.GetAttributeString(node, "CombineRetryResults");
                if (nodeString != null)
                {
                    combineRetryResults = (nodeString == "true");
                }
            }
        }

        /// <summary>
        /// Returns the live list, so changes made through it alter these settings and what
        /// CreateXml writes next.
        /// </summary>
        public List<ColumnType> VisibleColumns { get { return visibleColumns; } }
        public List<ColumnType> ColumnOrder { get { return columnOrder; } }
        public GroupByOption GroupBy { get { return groupBySetting; } }
        public ResultSearchOption ResultSearchType { get { return resultSearchType; } }
        public bool AutoScrollResults { get { return autoScrollResults; } }
        public bool ShowOnlyFailedResults { get { return showOnlyFailedResults; } }
        public bool ClearResultsOnStart { get { return clearResultsOnStart; } }
        public bool RetainFailedResultsPreferred { get { return retainFailedResultsPreferred; } }
        public uint MaxResultSets { get { return maxResultSets; } }

        /// <summary>
        /// Gated by the registry switch. For example, registry 0 with a saved true gives false
        /// here, while IgnoreAllResultsGUI still reports true, so the UI can show the stored
        /// choice.
        /// </summary>
        public bool IgnoreAllResults { get { return ignoreAllResultsEnabled && ignoreAllResults; } }
        public bool IgnoreAllResultsGUI { get { return ignoreAllResults; } }
        public static bool IgnoreAllResultsEnabled { get { return ignoreAllResultsEnabled; } }
        public bool SuppressDetails { get { return suppressDetails; } }
        public bool CombineRetryResults { get { return combineRetryResults; } }

        /// <summary>
        /// Builds the element but does not attach it to the document; the caller must insert the
        /// returned node. The raw ignoreAllResults flag is written, not the gated value, so the
        /// user's choice survives a save while the registry switch is off. An empty visible list is
        /// written as an empty attribute, which loads back as an empty list.
        /// </summary>
        public XmlNode CreateXml(XmlDocument document, string nodeName)
        {
            XmlNode node = document.CreateElement(nodeName);
            XmlAttribute attr = document.CreateAttribute("Columns");
            string value = "";
            foreach (ColumnType column in visibleColumns)
            {
                // An empty string marks the first item, which works because no ColumnType name is
                // empty; items are joined with ", " to match the parser.
                if (value == "")
                    value = column.ToString();
                else
                    value = value + ", " + column.ToString();
            }
            attr.Value = value;
            node.Attributes.Append(attr);

            attr = document.CreateAttribute("ColumnOrder");
            value = "";
            foreach (ColumnType column in columnOrder)
            {
                if (value == "")
                    value = column.ToString();
                else
                    value = value + ", " + column.ToString();
            }
            attr.Value = value;
            node.Attributes.Append(attr);

            attr = document.CreateAttribute("GroupBy");
            attr.Value = groupBySetting.ToString();
            node.Attributes.Append(attr);

            attr = document.CreateAttribute("ResultSearchType");
            attr.Value = resultSearchType.ToString();
            node.Attributes.Append(attr);

            attr = document.CreateAttribute("AutoScrollResults");
            attr.Value = autoScrollResults ? "true" : "false";
            node.Attributes.Append(attr);

            attr = document.CreateAttribute("ShowOnlyFailedResults");
            attr.Value = showOnlyFailedResults ? "true" : "false";
            node.Attributes.Append(attr);

            attr = document.CreateAttribute("ClearResultsOnStart");
            attr.Value = clearResultsOnStart ? "true" : "false";
            node.Attributes.Append(attr);

            attr = document.CreateAttribute("RetainFailedResultsPreferred");
            attr.Value = retainFailedResultsPreferred ? "true" : "false";
            node.Attributes.Append(attr);

            attr = document.CreateAttribute("MaxResultSets");
            // Written as a plain decimal so uint.TryParse reads it back unchanged.
            attr.Value = maxResultSets.ToString();
            node.Attributes.Append(attr);

            attr = document.CreateAttribute("IgnoreAllResults");
            attr.Value = ignoreAllResults ? "true" : "false";
            node.Attributes.Append(attr);

            attr = document.CreateAttribute("SuppressDetails");
            attr.Value = suppressDetails ? "true" : "false";
            node.Attributes.Append(attr);

            attr = document.CreateAttribute("CombineRetryResults");
            attr.Value = combineRetryResults ? "true" : "false";
            node.Attributes.Append(attr);

            return node;
        }
    }
}
