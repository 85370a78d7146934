using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;
using System.ComponentModel;
using Fenmenia.PXI.Maestro.UI.Common;
using Fenmenia.PXI.Maestro.ResultWriter;

namespace Fenmenia.PXI.Maestro.UI
{
    /// <summary>
    /// Represents a set of Tests that all are performed by the same test application and targeted at the same card type
    /// </summary>
    /// <remarks>
    /// Can contain the following children:
    ///   Measurements
    ///   Test Point
    ///   TestSettings
    /// </remarks>
    class TestGroup : TestPlanNodeBase
    {
        #region TestGroupDescriptor class

        /// <summary>
        /// Used for Factory pattern for TestGroup nodes
        /// </summary>
        public class TestGroupDescriptor : TestPlanNodeDescriptor
        {
            #region Construction

            /// <summary>
            /// Create an instance
            /// </summary>
            /// <param name="type">Test group type that this descriptor covers</param>
            /// <param name="structure">The test plan structure</param>
            public TestGroupDescriptor(TestGroupTypeName type, TestPlanStructure structure, string obsoleteGroupName)
                : base(
                    "TestGroup",
                    string.Format("{0} Test Group", type),
                    type,
                    true,
                    structure,
                    TestGroup.fileExtender,
                    typeof(TestGroup)
                )
            {
                // The alternative type name lets the factory recognise groups saved under an older
                // group name. It has no custom type or custom name.
                if (obsoleteGroupName != null)
                    altTypeName = new TestGroupTypeName(obsoleteGroupName, CustomType.None, null);
            }

            #endregion


            #region TestPlanNodeDescriptor members

            /// <summary>
            /// Create a Test Group node based on the supplied XML node defintion
            /// </summary>
            /// <param name="node">The XML node definition of the node to be created</param>
            /// <param name="loader">The test plan loader, for reporting any problems</param>
            /// <returns>The new node</returns>
            public override TestPlanNodeBase Create(XmlNode node, TestPlanLoader loader)
            {
                return new TestGroup(node, Structure, loader);
            }

            /// <summary>
            /// Create a new default Test Group node
            /// </summary>
            /// <returns>The new node</returns>
            public override TestPlanNodeBase CreateNew(TestPlanNodeBase parent, UserPreferences userPreferences)
            {
                // create a new default test group
                string newName = parent.GetNextNewChildName("Test Group");
                // The group is created before its default child so that the child name is
                // generated within the group's own name space.
                TestGroup newGroup = new TestGroup(newName, TypeName, Structure);

                // create a default test point 
                if (userPreferences.GeneralSettings.AutoCreateTestPoint)
                {
                    string newChildName = newGroup.GetNextNewChildName("Test Point");
                    TestPoint newChild = new TestPoint(newChildName, TypeName, Structure);
                    newGroup.AddChild(newChild, InsertMode.AddChild, null);
                }

                return newGroup;
            }

            /// <summary>
            /// Gets whether this type of node can be created
            /// </summary>
            public override bool CanCreate
            {
                get { return true; }
            }

            /// <summary>
            /// Gets whether this type of node supports the Update command
            /// </summary>
            public override bool CanUpdate
            {
                get { return false; }
            }

            public override TestGroupTypeName AltTestGroupTypeName { get { return altTypeName; } }

            #endregion

            #region Data members

            /// <summary>
            /// Alternative test name which can be used for Test Groups - to handle name changes for some test groups
            /// </summary>
            TestGroupTypeName altTypeName;

            #endregion
        }

        #endregion

        #region QAlign NV write hepler Class

        /// <summary>
        /// This class helps when executing tests by collecting the appropriate settings together
        /// </summary>
        public class QAlignNvOptionHolder
        {
            #region Construction 

            /// <summary>
            /// Initialises the QAlignNvOptionHolder
            /// </summary>
            /// <param name="parent">The TestGroupNode that contains the settings associated with the QAlign App</param>
            public QAlignNvOptionHolder(TestGroup parent)
            {
                //Get the values of the settings from the TestGroupNode 
                foreach (TestSetting setting in parent.settings.Settings)
                {
                    //When we find a new setting
                    switch (setting.Name)
                    {
                        // Each setting is stored only when its value has the expected runtime
                        // type. Otherwise the field keeps its default: the zero value of
                        // NVWriteMode, a null user data string, or AbortOnError set to True. If a
                        // name appears more than once, the last matching value wins.
                        case "NVWriteMode":  
                            //Read out the value 
                            object modeObj = setting.Value;
                            //if the value was set    
                            if ((modeObj != null) && (typeof(NVWriteMode).IsAssignableFrom(modeObj.GetType())))
                                //get the value and store it
                                mode = (NVWriteMode)modeObj;
                            break;

                        case "NVWriteUserData":
                            //Read out the value 
                            object userDataObj = setting.Value;
                            //if the value was set    
                            if ((userDataObj != null) && (userDataObj.GetType() == typeof(string)))
                                //get the value and store it
                                userData = (string)userDataObj;
                            break;

                        case "NVWriteAbortOnError":
                            //Read out the value 
                            object abortObj = setting.Value;
                            //if the value was set    
                            if ((abortObj != null) && (abortObj.GetType() == typeof(AFBOOL)))
                                //get the value and store it
                                abortOnError = (AFBOOL)abortObj;
                            break;
                    }
                }
            }

            #endregion 

            /// <summary>
            /// Whether to write the current state to NVRAM.
            /// </summary> 
            public NVWriteMode Mode { get { return mode; } }

            /// <summary>
            /// The optional user data string.
            /// </summary> 
            public string UserData { get { return userData; }  }

            /// <summary>
            /// Boolean whether application should attempt to continue operation or abort.
            /// </summary> 
            public AFBOOL AbortOnError { get { return abortOnError; } }

            #region Members

            NVWriteMode mode;

            // Null pointer
            string userData;

            /// <summary>
            /// The default is to abort when the plan supplies no valid value.
            /// </summary>
            AFBOOL abortOnError = AFBOOL.True;

            #endregion

        }

        #endregion

        #region Construction / Destruction

        /// <summary>
        /// Create an instance
        /// </summary>
        /// <param name="name">The user specified name for this test group</param>
        /// <param name="type">The target test type for this test group</param>
        public TestGroup(string name, TestGroupTypeName type, TestPlanStructure structure)
        {
            this.name = name;
            this.type = type;

            // determine valid test settings for this node
            validChildDescriptors.Add(new TestPoint.TestPointDescriptor(this.type, structure));
            validChildDescriptors.Add(new MeasurementsNode.MeasurementsNodeDescriptor(this.type, structure));
            validChildDescriptors.Add(new TestSettings.TestSettingsDescriptor(structure));

            CreateSettings(null, structure, null);
            CreateMeasurements(null, structure, null);
        }

        #endregion

        #region Construction / Destruction

        /// <summary>
        /// Create an instance from the specified XML definition
        /// </summary>
        /// <param name="testGroupNode">The Xml definition for this node</param>
        /// <param name="structure">The structure design for this test plan</param>
        /// <param name="loader">The test plan Loader, used for reporting load errors</param>
        public TestGroup(XmlNode testGroupNode, TestPlanStructure structure, TestPlanLoader loader)
        {
            // Files written with the older syntax mark suppression through the element name
            // itself. Loading such a group disables it and flags the plan as modified, so the next
            // save rewrites it with the ignore attribute that CreateXmlTag emits.
            if (testGroupNode.Name.StartsWith("Suppress") || testGroupNode.Name.EndsWith("Suppress"))
            {
                Enabled = false;
                loader.MarkAsModified();
                loader.LogError(new TestPlanNodeError("Legacy syntax to suppress execution detected - saved file will use new syntax", this, null));
            }

            // The attribute is lowercased before the comparison, so "True" and "TRUE" also disable
            // the group. Any other value, or no attribute at all, leaves Enabled unchanged.
            string ignoreAtt = XmlHelper.GetAttributeStringLowercase(testGroupNode, "ignore");
            if (ignoreAtt != null && ignoreAtt == "true")
                Enabled = false;

            name = XmlHelper.GetAttributeString(testGroupNode, "name");
            // A missing name is only logged and loading continues with a null name. DoValidate
            // later reports it as an empty Test Group Name.
            if (name == null) loader.LogError(new TestPlanNodeError("Missing name attribute for TestGroup tag", this, null));

            string typeName = XmlHelper.GetAttributeString(testGroupNode, "type");
            // Unlike a missing name, a missing type is fatal, because the type selects the
            // structure definition, the settings and the child descriptors.
            if (typeName == null) throw new ApplicationException("Missing type attribute for TestGroup tag");

            // check for and read the optional CustomType and CustomName attributes
            string customName = XmlHelper.GetAttributeString(testGroupNode, "customName");
            string customTypeStr = XmlHelper.GetAttributeString(testGroupNode, "customType");
            CustomType customType = CustomType.None;
            if (customTypeStr != null)
            {
                try
                {
                    // Enum.Parse is case-sensitive here, so the attribute must match a CustomType
                    // member name exactly. Any parse failure is rethrown with the offending text.
                    customType = (CustomType)Enum.Parse(typeof(CustomType), customTypeStr);
                }
                catch
                {
                    throw new ApplicationException(string.Format("Illegal customType attribute value: {0}", customTypeStr));
                }
            }

            // create the type, and for known custom test group types, which are all defined, fix the type and name as necessary to the defined type
            this.type = new TestGroupTypeName(typeName, customType, customName);
            // The lookup uses the type built from the file's attributes. The definition's own
            // TestGroupName then replaces it, so a type read through an alternative or obsolete
            // name is saved under the defined name.
            TestPlanStructure.TestGroupDefinition testDef = structure.FindTestGroupDefinition(this.type);
            if (testDef == null)
                throw new ApplicationException("Unrecognised Test Group type");

            // From here on this.type is the canonical definition name. The child descriptors,
            // settings and measurements below must be built after this assignment, or they would
            // be keyed on the name as written in the file.
            this.type = testDef.TestGroupName;

            // determine valid test settings for this node
            validChildDescriptors.Add(new TestPoint.TestPointDescriptor(this.type, structure));
            validChildDescriptors.Add(new MeasurementsNode.MeasurementsNodeDescriptor(this.type, structure));
            validChildDescriptors.Add(new TestSettings.TestSettingsDescriptor(structure));

            // create the settings
            CreateSettings(testGroupNode, structure, loader);

            // create the measurements
            CreateMeasurements(testGroupNode, structure, loader);

            // load the children from the test plan definition
            loader.LoadChildren(testGroupNode, structure, this);
        }
        #endregion

        #region Private methods

        /// <summary>
        /// testGroupNode and loader are null when a brand-new group is created. In that case the
        /// settings are built from the definition alone, with no overrides.
        /// </summary>
        void CreateSettings(XmlNode testGroupNode, TestPlanStructure structure, TestPlanLoader loader)
        {
            // find the settings node in the definition
            XmlNode settingsNode = null;
            if (testGroupNode != null)
            {
                foreach (XmlNode node in testGroupNode.ChildNodes)
                {
                    // GetRealNodeName is applied before the comparison, so decorated element names
                    // still match. The comparison ignores case, and only the first matching
                    // element is used.
                    string realName = TestPlanNodeBase.GetRealNodeName(node.Name);
                    if (string.Compare(realName, "Settings", true) == 0)
                    {
                        settingsNode = node;
                        break;
                    }
                }
            }

            // get the definition of test settings available for this tests type.
            testGroupDefinition = structure.FindTestGroupDefinition(this.type);
            List<TestPlanStructure.SettingDefinition> settingsDef;
            if (testGroupDefinition != null)
                settingsDef = testGroupDefinition.Settings;
            else
                settingsDef = new List<TestPlanStructure.SettingDefinition>();

            // create the settings and load the definition
            settings = new TestSettings(settingsNode, this, settingsDef,
                TestPlanStructure.SettingDefinition.Usage.TestGroup, loader);
        }

        void CreateMeasurements(XmlNode testGroupNode, TestPlanStructure structure, TestPlanLoader loader)
        {
            // find the measurements node in the definition
            XmlNode measurementsNode = null;
            if (testGroupNode != null)
            {
                foreach (XmlNode node in testGroupNode.ChildNodes)
                {
                    string realName = TestPlanNodeBase.GetRealNodeName(node.Name);
                    if (string.Compare(realName, "Measurements", true) == 0)
                    {
                        measurementsNode = node;
                        break;
                    }
                }
            }

            // create the measurements and load the definition
            measurements = new MeasurementsNode(type, structure, loader, this);
            // For a new group the measurements are created but nothing is loaded. A loaded group
            // whose file has no Measurements element still passes a null node to
            // LoadMeasurementsNode.
            if (testGroupNode != null)
                measurements.LoadMeasurementsNode(measurementsNode, structure, loader);

            // propogate modified events from the child node     
            measurements.ModifiedStateChanged += new ModifiedStateChangedEventHandler(measurements_ModifiedStateChanged);
        }

        private void measurements_ModifiedStateChanged(object sender, bool modified)
        {
            // if the measurement node is modified, so is this node
            SetModified(modified);
        }
        #endregion

        #region Navigation members

        /// <summary>
        /// Should always return the Name property of this node
        /// </summary>
        public override string LocalName { get { return this.Name; } }

        #endregion

        #region External properties

        /// <summary>
        /// Get / set the test group name
        /// </summary>
        [Category("General")]
        [Description("The name of this test group")]
        public string Name
        {
            get { return name; }
            set
            {
                name = value;
                SetModified(true);
                OnDisplayTextModified();
            }
        }

        /// <summary>
        /// Get the test group type name
        /// </summary>
        /// <remarks>Determines which software will be invoked to run it's tests</remarks>
        [Browsable(false)]
        [Category("General")]
        [Description("The type of this test group")]
        public TestGroupTypeName Type { get { return type; } }

        /// <summary>
        /// Get the test name for this node
        /// </summary>
        /// <returns>The type name</returns>
        public override TestGroupTypeName GetTypeName()
        {
            return type;
        }

        /// <summary>
        /// Get the parent test plan, may be null
        /// </summary>
        [Browsable(false)]
        public TestPlan Parent
        {
            get { return ParentNode as TestPlan; }
            set
            {
                ParentNode = value;
            }
        }

        /// <summary>
        /// Gets whether this node supports the Create menu command 
        /// </summary>
        public override bool CanCreate
        {
            get { return true; }
        }

        /// <summary>
        /// Gets whether this node supports the Update menu command 
        /// </summary>
        public override bool CanUpdate
        {
            get { return false; }
        }

        /// <summary>
        /// Gets whether this node supports the Delete menu command 
        /// </summary>
        public override bool CanDelete
        {
            get { return true; }
        }

        /// <summary>
        /// Gets the text to be displayed in the test plan treeview for this node
        /// </summary>
        public override string DisplayText
        {
            get
            {
                string text = string.Format("{1} Test Group: \"{0}\"", name, type);
                // For example, a group named "Cal" of type X displays as X Test Group: "Cal"
                // (Disabled) when it is disabled.
                if (!Enabled)
                    text += " (Disabled)";
                return text;
            }
        }

        /// <summary>
        /// Gets the text to be displayed in the right-click menu for creating this node
        /// </summary>
        public override string MenuText
        {
            get { return string.Format("{0} Test Group", type); }
        }

        /// <summary>
        /// Gets a property descriptor for each of the test settings of this node
        /// </summary>
        /// <returns>The property descriptors</returns>
        protected override List<PropertyDescriptor> GetAdditionalProperties()
        {
            List<PropertyDescriptor> properties = new List<PropertyDescriptor>();
            foreach (TestSetting setting in settings.Settings)
            {
                properties.Add(new TestSettingPropertyDescriptor(setting));
            }
            return properties;
        }

        #endregion
        #region Public properties

        /// <summary>
        /// Gets the descriptors of the valid child nodes of this Test Group Node
        /// </summary>
        public override List<TestPlanNodeDescriptor> ValidChildDescriptors
        {
            get { return validChildDescriptors; }
        }

        /// <summary>
        /// Get the relevant test setting for this node
        /// </summary>
        /// <param name="settingDefinition">The setting to find</param>
        /// <returns>The setting's value, or its default value if no setting override was found</returns>
        public object GetValue(TestPlanStructure.SettingDefinition settingDefinition)
        {
            // A matching setting is returned even when its value is null. The default value is
            // used only when no setting uses this definition.
            foreach (TestSetting setting in settings.Settings)
            {
                if (setting.SettingDefinition == settingDefinition) return setting.Value;
            }
            return GetDefaultValue(settingDefinition);
        }
        #endregion

        #region Save members

        /// <summary>
        /// Creates an XML node which contains all the data to describe this node
        /// </summary>
        /// <param name="document">The owning document</param>
        /// <param name="topLevel">Whether this node is the top level node for a test plan</param>
        /// <param name="copyAllSettings">Whether to force all node settings to be copied to the xml irrespective of inheritance</param>
        /// <param name="autoDisableXmlTag">(Output only) True if this node is disabled itself and if all its children are disabled, or have autodisable set to true</param>
        /// <returns>The XmlElement for this node</returns>
        public override XmlElement CreateXmlTag(XmlDocument document, bool topLevel, bool copyAllSettings, ref bool autoDisableXmlTag)
        {
            string tag = "TestGroup";
            XmlElement testGroupNode = document.CreateElement(tag);

            // Create ignore attribute
            if (!Enabled)
            {
                XmlAttribute atIgnore = document.CreateAttribute("ignore");
                atIgnore.Value = "true";
                testGroupNode.Attributes.Append(atIgnore);
            }

            // create name attribute
            XmlAttribute atName = document.CreateAttribute("name");
            // The saved attribute order is ignore, name, type, and then customType and customName.
            // The two custom attributes are written only for custom types, which mirrors the
            // optional attributes read by the loading constructor.
            atName.Value = name;
            testGroupNode.Attributes.Append(atName);

            // create type attribute
            XmlAttribute atType = document.CreateAttribute("type");
            atType.Value = type.TypeName;
            testGroupNode.Attributes.Append(atType);

            // create customType and customName attributes if necessary
            if (type.CustomType != CustomType.None)
            {
                XmlAttribute atCustomType = document.CreateAttribute("customType");
                atCustomType.Value = type.CustomType.ToString();
                testGroupNode.Attributes.Append(atCustomType);

                XmlAttribute atCustomName = document.CreateAttribute("customName");
                atCustomName.Value = type.CustomName;
                testGroupNode.Attributes.Append(atCustomName);
            }

            // create a node for any test settings
            testGroupNode.AppendChild(settings.CreateXml(document, copyAllSettings, autoDisableXmlTag));

            // create a node for the measurements
            testGroupNode.AppendChild(measurements.CreateXmlNode(document, false, copyAllSettings, autoDisableXmlTag));

            return testGroupNode;
        }

        /// <summary>
        /// Gets the file extender to be used when saving this xml node when breaking down the XML into smaller plan
        /// definition files (splitting).
        /// </summary>
        public override string FileExtender { get { return fileExtender; } }
        #endregion


        #region Searching methods

        public override MeasurementNode LocateMeasurement(ScreenResultWriter.ContextBase context)
        {
            MeasurementsNode mn = measurements;
            // A disabled measurements node hides every measurement from result lookup. The
            // overload below that takes a definition ignores Enabled.
            if (mn.Enabled)
                return mn.LocateMeasurement(context, testGroupDefinition);
            return null;
        }

        /// <summary>
        /// Locate a the measurement specified from the results in this Test Group
        /// </summary>
        /// <param name="measurement">The measurement definition to locate</param>
        /// <returns>The node corresponding to the measurement in the definition, or null if not found</returns>
        public MeasurementNode LocateMeasurement(TestPlanStructure.MeasurementDefinition measurement)
        {
            return measurements.LocateMeasurement(measurement);
        }
        #endregion


        /// <summary>
        /// Gets the Measurements node for this test group
        /// </summary>
        public override MeasurementsNode Measurements
        {
            get { return measurements; }
        }

        /// <summary>
        /// Validates this node and all its children
        /// </summary>
        /// <returns>True if all good, false if any errors were logged</returns>
        protected override bool DoValidate(ErrorLogForm errorLogForm)
        {
            bool result = true;
            string error;

            // see if the name has been set
            if (this.name == null)
            {
                result = false;
                error = string.Format("ERROR: Empty Test Group Name");
                errorLogForm.AddError(new TestPlanNodeBase.TestPlanNodeError(error, this, null));
            }

            // see if child nodes have duplicate names
            foreach (TestPlanNodeBase child1 in this.Children)
            {
                foreach (TestPlanNodeBase child2 in this.Children)
                {
                    if (child1 != child2 && child1.HasLocalName && child2.HasLocalName &&
                        child1.LocalName == child2.LocalName)
                    {
                        result = false;
                        error = string.Format("ERROR: Duplicate Name: {0}", child1.LocalName);
                        errorLogForm.AddError(new TestPlanNodeBase.TestPlanNodeError(error, child1, null));
                    }
                }
            }

            // test the settings
            if (!settings.Validate(errorLogForm))
                result = false;

            // test the measurements
            if (!measurements.Validate(errorLogForm))
                result = false;

            return result;
        }

        [Browsable(false)]
        public QAlignNvOptionHolder QAlignNvOptions { get { return new QAlignNvOptionHolder(this); } }

        public List<TestSetting> GetResultLogSettings()
        {
            List<TestSetting> settingsToLog = new List<TestSetting>();

            foreach (TestSetting testSetting in settings.Settings)
            {
                // Only settings flagged LogSettingToResults are returned, in their settings order.
                // The list is empty if none are flagged.
                if (testSetting.LogSettingToResults)
                    settingsToLog.Add(testSetting);
            }

            return settingsToLog;
        }

        #region TestPlanNodeBase members

        /// <summary>
        /// Gets a collection of items to be displayed in the right click menu for this node
        /// </summary>
        /// <returns>The menu items</returns>
        public override List<ToolStripItem> GetNodeMenuItems()
        {
            List<ToolStripItem> menuItems = new List<ToolStripItem>();

            // create a menu for enabling all the test points
            ToolStripMenuItem menu = new ToolStripMenuItem(string.Format("Enable All Test Points"),
                null, onEnableAllChildrenClicked);
            menuItems.Add(menu);

            // create a menu for disabling all the test points
            menu = new ToolStripMenuItem(string.Format("Disable All Test Points"),
                null, onDisableAllChildrenClicked);
            menuItems.Add(menu);

            return menuItems;
        }

        #endregion

        #region Event Handlers

        private void onEnableAllChildrenClicked(object sender, EventArgs args)
        {
            // Every direct child is changed, including the Settings and Measurements children if
            // they appear in Children, not only the test points.
            foreach (TestPlanNodeBase child in Children)
            {
                child.Enabled = true;
            }
        }

        private void onDisableAllChildrenClicked(object sender, EventArgs args)
        {
            foreach (TestPlanNodeBase child in Children)
            {
                child.Enabled = false;
            }
        }

        #endregion

        #region Data Members

        List<TestPlanNodeDescriptor> validChildDescriptors = new List<TestPlanNodeDescriptor>();

        string name;
        TestGroupTypeName type;
        TestSettings settings;
        MeasurementsNode measurements;
        TestPlanStructure.TestGroupDefinition testGroupDefinition;

        static string fileExtender = "TestGroup";

        #endregion

    }

}
