/*
 * Builds a fixed tree node that groups every measurement defined for one test group type. The
 * constructor creates one MeasurementNode child per definition and adds them sorted by display
 * name. LoadMeasurementsNode then applies each saved "Measurement" XML tag to the matching child,
 * found by its id, by an "all measurements" id, or by an obsolete name. The measurementNodes
 * dictionary is filled by the constructor and read by loading, the context menu handlers and both
 * LocateMeasurement overloads, so construction must come first. CreateXmlTag writes only this
 * node's own element, and the nested descriptor throws on both creation paths.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Windows.Forms;
using System.ComponentModel;

using Fenmenia.PXI.Maestro.ResultWriter;

namespace Fenmenia.PXI.Maestro.UI
{
    internal class MeasurementsNode : TestPlanNodeBase
    {
        #region Descriptor
        /// <summary>
        /// Describes the Measurements tag for one test group type. Because false is passed as
        /// typeAlwaysRequired, a nested tag without a type attribute still matches this descriptor,
        /// while a top-level tag must carry one.
        /// </summary>
        public class MeasurementsNodeDescriptor : TestPlanNodeDescriptor
        {
            private TestGroupTypeName type;

            public MeasurementsNodeDescriptor(TestGroupTypeName type, TestPlanStructure structure)
                : base("Measurements", string.Format("{0} Measurement", type), type, false,  structure, MeasurementsNode.fileExtender, typeof(MeasurementsNode))
            {
                this.type = type;
            }
            /// <summary>
            /// Both factory methods throw an ApplicationException, so instances only come from the
            /// MeasurementsNode constructor; CanCreate returns false to match.
            /// </summary>
            public override TestPlanNodeBase Create(XmlNode node, TestPlanLoader loader)
            {
                throw new ApplicationException("MeasurementsNode created in the wrong context");
            }
            public override TestPlanNodeBase CreateNew(TestPlanNodeBase parent, UserPreferences userPreferences)
            {
                throw new ApplicationException("MeasurementsNode created in the wrong context");
            }
            public override bool CanCreate
            {
                get
                {
                    return false;
                }
            }
            public override bool CanUpdate
            {
                get
                {
                    return true;
                }
            }
        }
        #endregion

        #region Variables
        /// <summary>
        /// Shared by all instances; it is handed to the descriptor base and returned by
        /// FileExtender.
        /// </summary>
        static private string fileExtender = "Measurements";
        private TestGroupTypeName testGroupType;
        private TestPlanStructure.MeasurementsDefinition measurementsDefinition;
        private TestPlanNodeBase owner;

        /// <summary>
        /// Children keyed by MeasurementID.ToString(). Dictionary.Add throws ArgumentException if
        /// two definitions share an id, which aborts construction.
        /// </summary>
        private Dictionary<string, MeasurementNode> measurementNodes = new Dictionary<string, MeasurementNode>();
        /// <summary>
        /// Filled only for definitions with an ObsoleteName, mapping the child to the old id that a
        /// saved plan may still use; obsoleteLimitChecks holds the ObsoleteLimitCheck flag for the
        /// same keys.
        /// </summary>
        private Dictionary<MeasurementNode, string> obsoleteMeasIds = new Dictionary<MeasurementNode,string>();
        private Dictionary<MeasurementNode, bool> obsoleteLimitChecks = new Dictionary<MeasurementNode,bool>();

        /// <summary>
        /// One list shared by every instance and exposed through ValidChildDescriptors.
        /// </summary>
        static List<TestPlanNodeDescriptor> validChildDescriptors = new List<TestPlanNodeDescriptor>();
        #endregion

        #region Construction
        /// <summary>
        /// If the test group definition or its Measurements is missing, the error is logged against
        /// owner and the constructor returns early. The node then has no children and a null
        /// measurementsDefinition, which LoadMeasurementsNode checks before the all-measurements
        /// test.
        /// </summary>
        public MeasurementsNode(TestGroupTypeName testGroupType, TestPlanStructure structure, TestPlanLoader loader, TestPlanNodeBase owner):base()
        {
            this.testGroupType = testGroupType;
            this.owner = owner;

            TestPlanStructure.TestGroupDefinition testGroupDefinition = structure.FindTestGroupDefinition(testGroupType);
            if (testGroupDefinition == null)
            {
                TestPlanNodeError tpne = new TestPlanNodeError(string.Format("Failed to find measurement definition for {0} Test Group", testGroupType), owner, null);
                loader.LogError(tpne);
                return;
            }
            measurementsDefinition = testGroupDefinition.Measurements;
            if (measurementsDefinition == null)
            {
                TestPlanNodeError tpne = new TestPlanNodeError(string.Format("{0} Test Group has no measurements defined", testGroupType), owner, null);
                loader.LogError(tpne);
                return;
            }

            // Children are collected first and attached only after sorting, so the tree shows
            // display-name order while the dictionary stays keyed by id.
            List<MeasurementNode> sortedMeasurementNodes = new List<MeasurementNode>();
            foreach (TestPlanStructure.MeasurementDefinition measurementDefinition in measurementsDefinition.Measurements)
            {
                MeasurementNode node = new MeasurementNode(measurementDefinition, testGroupType, structure, this);
                measurementNodes.Add(measurementDefinition.MeasurementID.ToString(), node);
                sortedMeasurementNodes.Add(node);

                if (measurementDefinition.ObsoleteName != null)
                {
                    obsoleteMeasIds.Add(node, measurementDefinition.ObsoleteName);
                    obsoleteLimitChecks.Add(node, measurementDefinition.ObsoleteLimitCheck);
                }
            }
            sortedMeasurementNodes.Sort(CompareMeasurementNodes);
            foreach (MeasurementNode node in sortedMeasurementNodes)
            {
                AddChild(node);
            }

        }
        /// <summary>
        /// Uses the default culture-sensitive, case-sensitive compare; a null display name sorts
        /// before any non-null one.
        /// </summary>
        private int CompareMeasurementNodes(MeasurementNode node1, MeasurementNode node2)
        {
            return string.Compare(node1.MeasurementDefinition.DisplayName, node2.MeasurementDefinition.DisplayName);
        }
        #endregion

        #region Loading
        /// <summary>
        /// A null measurementsNode does nothing. Only child tags whose real name equals
        /// "Measurement", ignoring case, are processed, and every other tag is skipped silently.
        /// </summary>
        public void LoadMeasurementsNode(XmlNode measurementsNode, TestPlanStructure structure, TestPlanLoader loader)
        {
            if (measurementsNode != null)
            {
                foreach (XmlNode node in measurementsNode.ChildNodes)
                {
                    string name = GetRealNodeName(node.Name);
                    if (string.Compare(name, "Measurement", true) == 0)
                    {
                        string measId = XmlHelper.GetAttributeString(node, "id");
                        // A tag without an id is logged and skipped, and loading continues with
                        // the next tag.
                        if (measId == null)
                        {
                            TestPlanNodeError tpne = new TestPlanNodeError("Missing id attribute for Measurement tag", Owner, null);
                            loader.LogError(tpne);
                            continue;
                        }

                        // An id that is the all-measurements string applies the tag to every
                        // child. It passes false as the last argument, where a single-id match
                        // passes true.
                        if (measurementsDefinition != null && measurementsDefinition.IsAllMeasurementsString(measId))
                        {
                            foreach (KeyValuePair<string, MeasurementNode> pair in measurementNodes)
                            {
                                pair.Value.LoadMeasurementNode(node, structure, loader, false);
                            }
                            continue;
                        }

                        MeasurementNode measNode = null;
                        // A linear scan instead of a dictionary lookup lets the id match ignore
                        // case, so a tag id "meas_a" finds the key "MEAS_A".
                        foreach (KeyValuePair<string, MeasurementNode> pair in measurementNodes)
                        {
                            if (string.Compare(pair.Key, measId, true) == 0)
                            {
                                measNode = pair.Value;
                                break;
                            }
                        }
                        // Order of preference is current id, then obsolete name, then an error.
                        // ContainsValue compares case-sensitively, so this second branch is
                        // entered only when an obsolete name matches exactly.
                        if (measNode != null)
                        {
                            measNode.LoadMeasurementNode(node, structure, loader, true);
                        }
                        else if (obsoleteMeasIds.ContainsValue(measId))
                        {
                            // Every child whose obsolete name matches receives the tag with its
                            // stored obsolete limit-check flag. The loader is marked modified
                            // because the plan was read through an old id.
                            foreach (KeyValuePair<MeasurementNode, string> pair in obsoleteMeasIds)
                            {
                                if (string.Compare(pair.Value, measId, true) == 0)
                                {
                                    pair.Key.LoadMeasurementNode(node, structure, loader, obsoleteLimitChecks[pair.Key]);
                                    loader.MarkAsModified();
                                }
                            }
                        }
                        else
                        {
                            // Unknown ids are logged, and the remaining tags are still loaded.
                            TestPlanNodeError tpne = new TestPlanNodeError(string.Format("Unrecognised measurement id ({0}) for Measurement tag", measId), Owner, null);
                            loader.LogError(tpne);
                        }
                    }
                }
            }
        }
        #endregion
        #region ITestPlanNode
        /// <summary>
        /// Hidden from the property grid.
        /// </summary>
        [Browsable(false)]
        public TestPlanNodeBase Owner { get { return owner; } }
        public override bool CanCreate
        {
            get
            {
                return false;
            }
        }
        public override bool CanUpdate
        {
            get
            {
                return true;
            }
        }
        public override bool CanDelete
        {
            get
            {
                return false;
            }
        }
        public override bool IsFixedNode
        {
            get
            {
                return true;
            }
        }
        public override TestGroupTypeName GetTypeName()
        {
            return testGroupType;
        }
        /// <summary>
        /// Adds a suffix when this node itself is disabled, giving "Measurements (Excluded)".
        /// </summary>
        public override string DisplayText
        {
            get
            {
                string sDisplay = "Measurements";
                if (!Enabled)
                {
                    sDisplay += " (Excluded)";
                }
                return sDisplay;
            }
        }
        public override string MenuText
        {
            get
            {
                return string.Format("{0} Measurements", testGroupType);
            }
        }
        protected override List<PropertyDescriptor> GetAdditionalProperties()
        {
            List<PropertyDescriptor> propDescs = new List<PropertyDescriptor>();
            return propDescs;
        }
        public override List<TestPlanNodeDescriptor> ValidChildDescriptors
        {
            get
            {
                return validChildDescriptors;
            }
        }
        /// <summary>
        /// Writes an empty Measurements element: ignore="true" when the node is disabled, and
        /// groupType plus optional customType and customName only at top level, where
        /// MatchXmlTagAndType insists on a type attribute. No child elements are added here.
        /// </summary>
        public override XmlElement CreateXmlTag(XmlDocument document, bool topLevel, bool copyAllSettings, ref bool autoDisableXmlTag)
        {
            string tagName = "Measurements";
            XmlElement tag = document.CreateElement(tagName);
            if (!Enabled)
            {
                XmlAttribute ignoreAtt = document.CreateAttribute("ignore");
                ignoreAtt.Value = "true";
                tag.Attributes.Append(ignoreAtt);
            }
            if (topLevel)
            {
                XmlAttribute att;
                att = document.CreateAttribute("groupType");
                att.Value = testGroupType.TypeName;
                tag.Attributes.Append(att);
                if (testGroupType.CustomType != CustomType.None)
                {
                    att = document.CreateAttribute("customType");
                    att.Value = testGroupType.CustomType.ToString();
                    tag.Attributes.Append(att);
                    att = document.CreateAttribute("customName");
                    att.Value = testGroupType.CustomName;
                    tag.Attributes.Append(att);
                }
            }
            return tag;
        }
        public override bool ExpandOnLoad
        {
            get
            {
                return false;
            }
        }
        /// <summary>
        /// Select and Deselect set each child's Enabled flag, while Enable and Disable set its
        /// separate MeasurementEnabled flag.
        /// </summary>
        public override List<ToolStripItem> GetNodeMenuItems()
        {
            List<ToolStripItem> items = new List<ToolStripItem>();
            ToolStripMenuItem viewMenu = new ToolStripMenuItem(string.Format("Select All Measurements"), null, new EventHandler(onSelectAllMeasurementsClicked));
            items.Add(viewMenu);
            viewMenu = new ToolStripMenuItem(string.Format("Deselect All Measurements"), null, new EventHandler(onDeselectAllMeasurementsClicked));
            items.Add(viewMenu);
            ToolStripSeparator sep = new ToolStripSeparator();
            items.Add(sep);
            viewMenu = new ToolStripMenuItem(string.Format("Enable All Measurements"), null, new EventHandler(onEnableAllMeasurementsClicked));
            items.Add(viewMenu);
            viewMenu = new ToolStripMenuItem(string.Format("Disable All Measurements"), null, new EventHandler(onDisableAllMeasurementsClicked));
            items.Add(viewMenu);
            return items;
        }
        private void onSelectAllMeasurementsClicked(object sender, EventArgs args)
        {
            foreach (KeyValuePair<string, MeasurementNode> pair in measurementNodes)
            {
                pair.Value.Enabled = true;
            }
        }
        private void onDeselectAllMeasurementsClicked(object sender, EventArgs args)
        {
            foreach (KeyValuePair<string, MeasurementNode> pair in measurementNodes)
            {
                pair.Value.Enabled = false;
            }
        }
        private void onEnableAllMeasurementsClicked(object sender, EventArgs args)
        {
            foreach (KeyValuePair<string, MeasurementNode> pair in measurementNodes)
            {
                pair.Value.MeasurementEnabled = true;
            }
        }
        private void onDisableAllMeasurementsClicked(object sender, EventArgs args)
        {
            foreach (KeyValuePair<string, MeasurementNode> pair in measurementNodes)
            {
                pair.Value.MeasurementEnabled = false;
            }
        }
        public override string FileExtender
        {
            get { return fileExtender; }
        }
        /// <summary>
        /// Reads the result name from the context and turns it into a dictionary key. With a group
        /// definition, the first ResultDefinition whose name matches exactly supplies its
        /// MeasurementID string. If no definition matches, the name itself is used. Without a group
        /// definition, EnumPrefix is prepended, so prefix "Meas" and name "Gain" give the key
        /// "MeasGain". The key lookup is exact, unlike the case-insensitive load. Returns null when
        /// there is no name or no key matches.
        /// </summary>
        public MeasurementNode LocateMeasurement(ScreenResultWriter.ContextBase context, TestPlanStructure.TestGroupDefinition testGroupDefinition)
        {
            string measName = context.GetText(ResultFields.ResultName, -1);
            if (measName != null)
            {
                if (testGroupDefinition != null)
                {
                    foreach (TestPlanStructure.ResultDefinition resultDef in testGroupDefinition.Results)
                    {
                        if (resultDef.ResultName == measName &&
                            resultDef.MeasurementDefinition != null && resultDef.MeasurementDefinition.MeasurementID != null)
                        {
                            measName = resultDef.MeasurementDefinition.MeasurementID.ToString();
                            break;
                        }
                    }
                }
                else
                {
                    measName = measurementsDefinition.EnumPrefix + measName;
                }
                if (measurementNodes.ContainsKey(measName))
                {
                    return measurementNodes[measName];
                }
            }
            return null;
        }
        /// <summary>
        /// Matches by reference to the definition object, scanning every child; returns null if
        /// none holds it.
        /// </summary>
        public MeasurementNode LocateMeasurement(TestPlanStructure.MeasurementDefinition measurement)
        {
            foreach (MeasurementNode mnode in measurementNodes.Values)
            {
                if (mnode.MeasurementDefinition == measurement)
                {
                    return mnode;
                }
            }
            return null;
        }
        /// <summary>
        /// Does not search this node's own children: it delegates to owner, and returns null when
        /// there is no owner.
        /// </summary>
        public override MeasurementNode LocateInheritedMeasurement(TestPlanStructure.MeasurementDefinition measurement)
        {
            if (owner != null)
            {
                return owner.LocateInheritedMeasurement(measurement);
            }
            return null;
        }
        #endregion
    }
}
