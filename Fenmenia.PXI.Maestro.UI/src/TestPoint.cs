/*
 * A test point node in the test plan tree, tied to one test group type and owning a settings child
 * and a measurements child. It is built either from a TestPoint XML element through a loader or as
 * a new blank node through its descriptor. Either way, both children are always created. Setting
 * defaults and measurement lookups fall back to the parent test group. Changes in the measurements
 * child feed back into this node's modified flag, and CreateXmlTag writes the node back out in the
 * form the loading constructor reads.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml;
using System.Windows.Forms;
using System.Drawing.Design;
using Fenmenia.PXI.Maestro.ResultWriter;
using Fenmenia.PXI.Maestro.UI.Common;

namespace Fenmenia.PXI.Maestro.UI
{
    // Test Point
    internal class TestPoint : TestPlanNodeBase
    {
        /// <summary>
        /// Passed to the descriptor's base and returned by FileExtender.
        /// </summary>
        private static string fileExtender = "TestPoint";

        /// <summary>
        /// Filled in the constructor with a measurements descriptor and then a settings descriptor.
        /// </summary>
        private List<TestPlanNodeDescriptor> validChildDescriptors = new List<TestPlanNodeDescriptor>();

        /// <summary>
        /// Factory for test points of one test group type, used both for loading from XML and for
        /// creating new nodes.
        /// </summary>
        public class TestPointDescriptor : TestPlanNodeDescriptor
        {
            private TestGroupTypeName type;

            /// <summary>
            /// The menu label is the type's string form followed by " Test Point", matching
            /// MenuText on the node.
            /// </summary>
            public TestPointDescriptor(TestGroupTypeName type, TestPlanStructure structure)
                : base("TestPoint", string.Format("{0} Test Point", type), type, false, structure, TestPoint.fileExtender, typeof(TestPoint))
            {
                this.type = type;
            }

            public override TestPlanNodeBase Create(XmlNode node, TestPlanLoader loader)
            {
                return new TestPoint(node, Structure, type, loader);
            }

            /// <summary>
            /// The new point gets the parent's next free "Test Point" name and no XML, so settings
            /// and measurements start empty.
            /// </summary>
            public override TestPlanNodeBase  CreateNew(TestPlanNodeBase parent, UserPreferences userPreferences)
	        {
                string name = parent.GetNextNewChildName("Test Point");
                return new TestPoint(name, type, Structure);
	        }

            public override bool CanCreate
            {
                get { return true; }
            }

            public override bool CanUpdate
            {
                get { return false; }
            }
        }

        /// <summary>
        /// Passes a null node and a null loader. The name is assigned to the field afterwards, so
        /// this neither marks the node modified nor raises the display-text event.
        /// </summary>
        public TestPoint(string name, TestGroupTypeName testGroupType, TestPlanStructure structure)
            : this(null, structure, testGroupType, null)
        {
            this.name = name;
        }

        public TestPoint(XmlNode testPointNode, TestPlanStructure structure, TestGroupTypeName testGroupType, TestPlanLoader loader)
        {
            // First check for the legacy suppression syntax
            this.testGroupType = testGroupType;
            // An element name that starts or ends with "Suppress" disables the point and marks the
            // loader modified. A later save then writes the ignore attribute instead.
            if (testPointNode != null)
            {
                if (testPointNode.Name.StartsWith("Suppress") || testPointNode.Name.EndsWith("Suppress"))
                {
                    Enabled = false;
                    loader.MarkAsModified();
                    loader.LogError(new TestPlanNodeError("Legacy syntax to suppress execution detected - saved file will use new syntax", this, null));
                }
                string val = XmlHelper.GetAttributeStringLowercase(testPointNode, "ignore");
                // Only the value "true" returned by the helper disables the point; any other value
                // leaves Enabled unchanged.
                if ((val != null) && (val == "true"))
                {
                    Enabled = false;
                }

                name = XmlHelper.GetAttributeString(testPointNode, "name");
                // A missing name is logged but loading continues; the null name is reported again
                // by DoValidate.
                if (name == null)
                {
                    loader.LogError(new TestPlanNodeError("Missing name attribute for TestPoint tag", this, null));
                }
            }

            // Find the settings element, if there is one
            XmlNode settingsNode = null;
            if (testPointNode != null)
            {
                // Takes the first child whose real name equals "Settings", ignoring case; any
                // later Settings elements are not used.
                foreach (XmlNode subNode in testPointNode.ChildNodes)
                {
                    string childTagName = TestPlanNodeBase.GetRealNodeName(subNode.Name);
                    if (string.Compare(childTagName, "Settings", true) == 0)
                    {
                        settingsNode = subNode;
                        break;
                    }
                }
            }
            XmlNode measurementsNode = null;
            if (testPointNode != null)
            {
                // Same search as above for the first "Measurements" child; it stays null when
                // there is none.
                foreach (XmlNode subNode in testPointNode.ChildNodes)
                {
                    string childTagName = TestPlanNodeBase.GetRealNodeName(subNode.Name);
                    if (string.Compare(childTagName, "Measurements", true) == 0)
                    {
                        measurementsNode = subNode;
                        break;
                    }
                }
            }

            validChildDescriptors.Add(new MeasurementsNode.MeasurementsNodeDescriptor(this.testGroupType, structure));
            validChildDescriptors.Add(new TestSettings.TestSettingsDescriptor(structure));

            // May be null for an unknown type. The settings then get an empty definition list, and
            // LocateMeasurement passes the null definition on.
            testGroupDefinition = structure.FindTestGroupDefinition(testGroupType);
            List<TestPlanStructure.SettingDefinition> settingDefs;
            if (testGroupDefinition != null)
            {
                settingDefs = testGroupDefinition.Settings;
            }
            else
            {
                settingDefs = new List<TestPlanStructure.SettingDefinition>();
            }
            
            // settingsNode is null for a new point or for XML without a Settings element.
            settings = new TestSettings(settingsNode, this, settingDefs, TestPlanStructure.SettingDefinition.Usage.TestPoint, loader);

            measurements = new MeasurementsNode(this.testGroupType, structure, loader, this);

            // The measurements node always exists but is only loaded from XML when there is a
            // source element, which may be null.
            if (testPointNode != null)
            {
                measurements.LoadMeasurementsNode(measurementsNode, structure, loader);
            }
            // Forwards the measurements child's modified state to this node.
            measurements.ModifiedStateChanged += new Fenmenia.PXI.Maestro.UI.TestPlanNodeBase.ModifiedStateChangedEventHandler(measurements_ModifiedStateChanged);
        }

        private void measurements_ModifiedStateChanged(object sender, bool modified)
        {
            SetModified(modified);
        }

        #region Variables


        private string name;
        private TestGroupTypeName testGroupType;
        private TestPlanStructure.TestGroupDefinition testGroupDefinition;
        private TestSettings settings;
        private MeasurementsNode measurements;
        #endregion

        #region TestPlanNodeBase overrides
        public override string LocalName
        {
           get { return this.Name; }
        }
        #endregion

        #region Parameters

        [Category("General")]
        [Description("The name of this test point")]
        public string Name
        {
            get { 
                return name; 
            }
            // Unlike the constructors, setting Name marks the node modified and refreshes its
            // display text.
            set 
            {
                name = value;
                SetModified(true);
                OnDisplayTextModified();
            }
        }

        [Browsable(false)]
        public TestGroup Parent
        {
            get
            {
                // Null when there is no parent or when the parent is not a TestGroup. Setting
                // defaults and measurement lookups then stop here.
                return ParentNode as TestGroup;
            }
            set
            {
                ParentNode = value;
            }
        }
        #endregion

        #region Operations
        #region TestPlanNodeBase overrides

        public override bool CanCreate
        {
            get
            {
                return true;
            }
        }

        public override bool CanUpdate
        {
            get { return false; }
        }

        public override bool CanDelete
        {
            get { return true; }
        }

        public override TestGroupTypeName GetTypeName()
        {
            return testGroupType;
        }


        public override string DisplayText
        {
            get
            {
                // Example: name "Gain" on a disabled point whose type formats as "X" gives: X Test
                // Point: "Gain" (Disabled).
                string text = string.Format("{1} Test Point: \"{0}\"", name, testGroupType);
                if (!Enabled)
                {
                    text += " (Disabled)";
                }
                return text;
            }
        }

        public override string MenuText
        {
            get
            {
                return string.Format("{0} Test Point", testGroupType);
            }
        }

        /// <summary>
        /// Exposes each test setting as an extra property, in the order of settings.Settings.
        /// </summary>
        protected override List<PropertyDescriptor> GetAdditionalProperties()
        {
            List<PropertyDescriptor> result = new List<PropertyDescriptor>();
            foreach (TestSetting setting in settings.Settings)
            {
                TestSettingPropertyDescriptor desc = new TestSettingPropertyDescriptor(setting);
                result.Add(desc);
            }
            return result;
        }

        public override List<TestPlanNodeDescriptor> ValidChildDescriptors
        {
            get { return validChildDescriptors; }
        }

        /// <summary>
        /// Inherits the parent group's value unless the setting ignores the parent. When
        /// CloneRequired is set and the value is ICloneable, the clone is returned rather than the
        /// parent's instance. Non-cloneable values are returned as they are.
        /// </summary>
        public override object GetDefaultValue(TestPlanStructure.SettingDefinition setting)
        {
            if (!setting.IgnoreParentSetting)
            {
                TestGroup parent = Parent;
                if (parent != null)
                {
                    object val = parent.GetValue(setting);
                    if (setting.CloneRequired)
                    {
                        ICloneable cloneable = val as ICloneable;
                        if (cloneable != null)
                        {
                            val = cloneable.Clone();
                        }
                    }
                    return val;
                }
            }

            return base.GetDefaultValue(setting);
        }
        /// <summary>
        /// groupType, customType and customName are written only when topLevel is true; the custom
        /// pair appears only for a non-None custom type.
        /// </summary>
        public override XmlElement CreateXmlTag(XmlDocument document, bool topLevel, bool copyAllSettings, ref bool autoDisableXmlTag)
        {
            string xmlTagName = "TestPoint";
            XmlElement xmlTag = document.CreateElement(xmlTagName);

            XmlAttribute attribute;
            // Disabled is saved as ignore="true", the form the loading constructor reads back.
            if (!Enabled)
            {
                attribute = document.CreateAttribute("ignore");
                attribute.Value = "true";
                xmlTag.Attributes.Append(attribute);
            }
            attribute = document.CreateAttribute("name");
            attribute.Value = name;
            xmlTag.Attributes.Append(attribute);

            if (topLevel)
            {
                attribute = document.CreateAttribute("groupType");
                attribute.Value = testGroupType.TypeName;
                xmlTag.Attributes.Append(attribute);

                if (testGroupType.CustomType != CustomType.None)
                {
                    attribute = document.CreateAttribute("customType");
                    attribute.Value = testGroupType.CustomType.ToString();
                    xmlTag.Attributes.Append(attribute);
                    attribute = document.CreateAttribute("customName");
                    attribute.Value = testGroupType.CustomName;
                    xmlTag.Attributes.Append(attribute);
                }
            }

            // Settings are written before measurements; both are always appended, whatever their
            // content.
            xmlTag.AppendChild(settings.CreateXml(document, copyAllSettings, autoDisableXmlTag));
            xmlTag.AppendChild(measurements.CreateXmlNode(document, false, copyAllSettings, autoDisableXmlTag));

            return xmlTag;
        }

        public override string FileExtender
        {
            get { return fileExtender; }
        }

        /// <summary>
        /// If the own measurements node is enabled, the search stays there, even when it finds
        /// nothing. Only a disabled node defers to the parent group, and with no parent the result
        /// is null.
        /// </summary>
        public override MeasurementNode LocateMeasurement(ScreenResultWriter.ContextBase context)
        {
            MeasurementsNode mNode = measurements;
            if (mNode.Enabled)
            {
                return mNode.LocateMeasurement(context, testGroupDefinition);
            }
            TestGroup parent = Parent;
            if (parent != null)
            {
                return parent.LocateMeasurement(context);
            }

            return null;
        }

        /// <summary>
        /// Skips this point's own measurements and asks the parent group directly; null without a
        /// parent.
        /// </summary>
        public override MeasurementNode LocateInheritedMeasurement(TestPlanStructure.MeasurementDefinition measurement)
        {
            TestGroup parent = Parent;
            if (parent != null)
            {
                return parent.LocateMeasurement(measurement);
            }
            return null;
        }

        public override MeasurementsNode Measurements
        {
            get
            {
                return measurements;
            }
        }

        /// <summary>
        /// Returns only the settings flagged for result logging, in the order of settings.Settings.
        /// </summary>
        public List<TestSetting> GetResultLogSettings()
        {
            List<TestSetting> result = new List<TestSetting>();

            foreach (TestSetting setting in settings.Settings)
            {
                if (setting.LogSettingToResults)
                {
                    result.Add(setting);
                }
            }
            return result;
        }

        /// <summary>
        /// Every check runs without returning early, so all errors are logged together. Only a null
        /// name is reported as empty, and a name containing "/" is rejected.
        /// </summary>
        protected override bool DoValidate(ErrorLogForm errorLogForm)
        {
            bool valid = true;

            if (name == null)
            {
                valid = false;
                string msg = string.Format("ERROR: Empty Test Point Name");
                errorLogForm.AddError(new TestPlanNodeError(msg, this, null));
            }
            else if (name.Contains("/"))
            {
                valid = false;
                string msg = string.Format("ERROR: Illegal character in Test Point Name: {0}", name);
                errorLogForm.AddError(new TestPlanNodeError(msg, this, null));
            }

            if (!settings.Validate(errorLogForm))
            {
                valid = false;
            }

            if (!measurements.Validate(errorLogForm))
            {
                valid = false;
            }

            return valid;
        }
        #endregion

        #endregion

    } // end class TestPoint
}
