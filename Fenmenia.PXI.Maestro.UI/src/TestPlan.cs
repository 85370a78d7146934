/*
 * Models one test plan node for the editor. It is built either from a TestPlan XML element through
 * a loader or fresh with defaults, shows its settings in a property grid, writes itself back as
 * XML and saves to its file with an optional one-time backup. Loading reads the element's
 * attributes, then the first Settings element (CreateSettings), then the first GUIData element
 * (LoadUserProperties), and then hands the children to the loader. CreateXmlTag writes the same
 * Settings and GUIData shapes back. Setters report edits through SetModified, which raises the
 * dirty flag up the parent chain. Save and FileModifiedOnDisk share a last-write-time snapshot of
 * the file, and one static list of allowed child kinds is shared by every instance.
 */
using Fenmenia.PXI.Maestro.UI.Common;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using System.Xml;

namespace Fenmenia.PXI.Maestro.UI
{
    /// <summary>
    /// Root or nested plan node: loading, editing, XML output and saving all run through this type.
    /// Nested types supply the creation descriptor and the single property-grid entry for user
    /// result properties.
    /// </summary>
    internal class TestPlan : TestPlanNodeBase
    {
        /// <summary>
        /// Shared extender string, assigned "TestPlan" in the static constructor before any
        /// descriptor reads it, and returned by FileExtender.
        /// </summary>
        private static string fileExtender;
        private string name;
        private string version;
        /// <summary>
        /// Dirty flag. SetModified sets it, Save clears it, and ToString shows it as a trailing
        /// "*".
        /// </summary>
        private bool modified;
        private string filename;
        /// <summary>
        /// UTC last-write time of the file as of load, Filename assignment or Save.
        /// FileModifiedOnDisk compares the file's current time against it.
        /// </summary>
        private DateTime fileDateTime;
        private afPt_TestNodeExecutionMode_t execMode;
        private afPt_TestNodeRepeatExecutionMode_t repeatExecMode;
        private string comment;
        /// <summary>
        /// Allowed child kinds, built once in the static constructor and returned by
        /// ValidChildDescriptors for every instance.
        /// </summary>
        private static List<TestPlanNodeDescriptor> validChildDescriptors;
        /// <summary>
        /// Null when the plan has no user-defined result properties. LoadUserProperties sets it to
        /// null rather than wrapping an empty array.
        /// </summary>
        private UserPropertyWrapper userProperties;

        /// <summary>
        /// Override default TestPlanDescriptor to make it creatable to users.
        /// </summary>
        public new class TestPlanDescriptor : TestPlanNodeDescriptor
        {
            /// <summary>
            /// Passes the static fileExtender to the base, so this descriptor relies on the static
            /// constructor having assigned it before the descriptor is built.
            /// </summary>
            public TestPlanDescriptor(TestPlanStructure structure)
                : base("TestPlan", "Test Plan", structure, fileExtender, typeof(TestPlan))
            {
            }

            public override TestPlanNodeBase Create(XmlNode node, TestPlanLoader loader)
            {
                // Delegates to the loading constructor, which reads the element's attributes,
                // settings, GUI data and children.
                return new TestPlan(node, this.Structure, loader);
            }

            public override TestPlanNodeBase CreateNew(TestPlanNodeBase parent, UserPreferences userPreferences)
            {
                // The parent supplies a default name based on "Test Plan", and the new-plan
                // constructor then marks the node as modified.
                string name = parent.GetNextNewChildName("Test Plan");
                return new TestPlan(name, this.Structure);
            }

            /// <summary>
            /// Returning true lets users add a nested test plan from the editor through this
            /// descriptor.
            /// </summary>
            public override bool CanCreate
            {
                get
                {
                    return true;
                }
            }

            public override bool CanUpdate
            {
                get
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Holds the user result property array behind one reference, so
        /// UserPropertyWrapperDescriptor can show and replace the whole list as a single
        /// property-grid entry.
        /// </summary>
        internal class UserPropertyWrapper
        {
            private UserResultProperty[] userProperties;

            public UserPropertyWrapper(UserResultProperty[] userProperties)
            {
                this.userProperties = userProperties;
            }

            public UserResultProperty[] UserProperties
            {
                get
                {
                    return this.userProperties;
                }
            }
        }

        /// <summary>
        /// Exposes the wrapped array in the property grid under "User Defined". It reads and writes
        /// through the plan it was built with, not through the component argument, so each instance
        /// serves exactly one plan.
        /// </summary>
        private class UserPropertyWrapperDescriptor : PropertyDescriptor
        {
            private TestPlan testPlan;

            public UserPropertyWrapperDescriptor(TestPlan testPlan)
                : base("Logged Result Properties", new Attribute[0])
            {
                this.testPlan = testPlan;
            }

            public override Type ComponentType
            {
                get
                {
                    return typeof(TestPlan);
                }
            }

            public override bool IsReadOnly
            {
                get
                {
                    return false;
                }
            }

            public override Type PropertyType
            {
                get { return typeof(UserResultProperty[]); }
            }

            public override bool CanResetValue(object component)
            {
                // Reset is offered only while an array exists, and resetting clears it to null.
                return this.GetValue(component) != null;
            }

            public override object GetValue(object component)
            {
                // With no wrapper the grid sees null, which also makes CanResetValue and
                // ShouldSerializeValue return false.
                if (this.testPlan.UserProperties == null)
                {
                    return null;
                }
                return this.testPlan.UserProperties.UserProperties;
            }

            public override void SetValue(object component, object value)
            {
                // A value that is not a UserResultProperty array becomes a wrapper holding null.
                // Because the assignment goes through the UserProperties setter, the plan is
                // marked modified.
                this.testPlan.UserProperties = new UserPropertyWrapper(value as UserResultProperty[]);
            }

            public override void ResetValue(object component)
            {
                // Drops the whole list, and the UserProperties setter still marks the plan
                // modified.
                this.testPlan.UserProperties = null;
            }

            public override bool ShouldSerializeValue(object component)
            {
                return GetValue(component) != null;
            }

            public override TypeConverter Converter
            {
                // Each call builds a new converter for the array type.
                get { return new TestSettingTypeConverter(typeof(UserResultProperty[]), null); }
            }

            public override object GetEditor(Type editorBaseType)
            {
                // Uses the editor registered for the array type, not for the wrapper type.
                return TypeDescriptor.GetEditor(typeof(UserResultProperty[]), editorBaseType);
            }

            public override PropertyDescriptorCollection GetChildProperties(object instance, Attribute[] filter)
            {
                return base.GetChildProperties(instance, filter);
            }

            public override string DisplayName
            {
                get { return "Logged Result Properties"; }
            }

            public override string Category
            {
                get { return "User Defined"; }
            }

            public override string Description
            {
                get { return "A list of additional properties that will be entered by the operator and added to the logged results"; }
            }
        }

        /// <summary>
        /// Runs once, before the first use of the class. fileExtender must be set before
        /// TestPlanDescriptor is constructed, because that descriptor passes it to its base. The
        /// list ends up holding one group descriptor per group definition in structure order, then
        /// a nested test plan, then an include.
        /// </summary>
        static TestPlan()
        {
            TestPlan.fileExtender = "TestPlan";
            TestPlan.validChildDescriptors = new List<TestPlanNodeDescriptor>();

            TestPlanStructure structure = TestPlanStructure.GetTestPlanStructure();

            TestPlanStructure.TestGroupDefinition[] testGroups = structure.GetTestGroups();
            foreach (TestPlanStructure.TestGroupDefinition testGroupDefinition in testGroups)
            {
                // Each group definition contributes one descriptor, carrying both its current name
                // and its obsolete name.
                TestPlan.validChildDescriptors.Add(new TestGroup.TestGroupDescriptor(testGroupDefinition.TestGroupName, structure, testGroupDefinition.ObsoleteTestGroupName));
            }

            TestPlan.validChildDescriptors.Add(new TestPlanDescriptor(structure));
            TestPlan.validChildDescriptors.Add(new TestPlanInclude.TestPlanIncludeDescriptor(structure));
        }

        /// <summary>Create a new TestPlan</summary>
        public TestPlan(string name, TestPlanStructure structure)
            : this(null, structure, null)
        {
            // Chaining with a null node and a null loader skips all XML reading and leaves
            // filename null. The assignments below then supply the defaults.
            this.name = name;
            // A new plan starts dirty, so it shows "*" until it is first saved.
            this.modified = true;
            // Turns off the one-time backup in Save for plans created in the editor.
            this.needFirstBackupFile = false;
            // These defaults equal the DefaultValue attributes on ExecutionMode and
            // RepeatExecutionMode, so CreateXmlTag omits both unless all settings are copied.
            this.execMode = afPt_TestNodeExecutionMode_t.afPt_tnemDefault;
            this.repeatExecMode = afPt_TestNodeRepeatExecutionMode_t.afPt_tnremFailedChildNodesOnly;
            // An empty string matches Comment's DefaultValue, so an untouched comment is also
            // omitted from the XML.
            this.comment = "";
        }

        /// <summary>
        /// This constructor gets called by TestPlanXmlLoader while
        /// loading test plan from an XML file.
        /// </summary>
        bool needFirstBackupFile = true;
        /// <summary>
        /// Loads a plan from XML. A null node leaves every setting at its field value, and a null
        /// loader leaves filename null. A non-null node requires a non-null loader, which receives
        /// errors and loads the children.
        /// </summary>
        public TestPlan(XmlNode testPlanNode, TestPlanStructure structure, TestPlanLoader loader)
        {
            if (testPlanNode != null)
            {
                // An element whose name starts or ends with "Suppress" loads as disabled and flags
                // the loader as modified. The next save writes the ignore attribute instead,
                // because CreateXmlTag always names the element TestPlan.
                if (testPlanNode.Name.StartsWith("Suppress") || testPlanNode.Name.EndsWith("Suppress"))
                {
                    this.Enabled = false;    // convert from old style Suppress tag to the new 'ignore' attribute
                    loader.MarkAsModified();
                    loader.LogError(new TestPlanNodeError("Legacy syntax to suppress execution detected - saved file will use new syntax", this));
                }
                // The attribute value is lowercased before the comparison, so "True" or "TRUE"
                // also disables the plan. Any other value leaves Enabled unchanged.
                string ignore = XmlHelper.GetAttributeStringLowercase(testPlanNode, "ignore");
                if (ignore != null && ignore == "true")
                {
                    this.Enabled = false;
                }

                // Assigned to the field, not through Name, so this step raises no modified flag or
                // display event. A missing name is logged, and loading continues with a null name.
                this.name = XmlHelper.GetAttributeString(testPlanNode, "name");
                if (this.name == null)
                {
                    loader.LogError(new TestPlanNodeError("Missing name attribute for TestPlan tag", this));
                }

                // Order matters: this node's settings come first, then its user properties and
                // version, and only then its children.
                CreateSettings(testPlanNode, loader);

                LoadUserProperties(testPlanNode);

                loader.LoadChildren(testPlanNode, structure, this);
            }

            if (loader != null)
            {
                // The file's write time is captured after the whole tree is loaded, giving
                // FileModifiedOnDisk and Save their baseline.
                this.filename = loader.Filename;
                if (this.filename != null)
                {
                    this.fileDateTime = File.GetLastWriteTimeUtc(this.filename);
                }
            }
            else
            {
                this.filename = null;
            }
        }

        /// <summary>
        /// Reads only the first child whose real name is "Settings" (case-insensitive). The break
        /// after its inner loop stops the scan, so later Settings elements are ignored. Inside it,
        /// only "Setting" children are read, each one selected by its name attribute.
        /// </summary>
        private void CreateSettings(XmlNode testPlanNode, TestPlanLoader loader)
        {
            if (testPlanNode != null)
            {
                foreach (XmlNode child in testPlanNode.ChildNodes)
                {
                    string nodeName = GetRealNodeName(child.Name);

                    // Settings
                    if (string.Compare(nodeName, "Settings", true) == 0)
                    {
                        foreach (XmlNode setting in child.ChildNodes)
                        {
                            nodeName = GetRealNodeName(setting.Name);
                            if (string.Compare(nodeName, "Setting", true) == 0)
                            {
                                // Any exception from one setting is logged with its message, and
                                // the loop moves on to the next setting.
                                try
                                {
                                    string attribName = XmlHelper.GetAttributeString(setting, "name");
                                    // The name match is case-sensitive. For example, a setting
                                    // named "comment" falls to the default branch and is logged as
                                    // unknown.
                                    switch (attribName)
                                    {
                                        case "ExecutionMode":
                                            {
                                                string value = XmlHelper.GetValue(setting);
                                                Type enumType = typeof(afPt_TestNodeExecutionMode_t);
                                                // Enum.IsDefined needs the exact member name, so a
                                                // value that differs only in letter case is logged
                                                // as invalid even though Parse would accept it.
                                                if (Enum.IsDefined(enumType, value))
                                                {
                                                    // Assigning through the property runs its setter,
                                                    // which also calls SetModified(true) on this node.
                                                    this.ExecutionMode = (afPt_TestNodeExecutionMode_t)Enum.Parse(enumType, value, true);
                                                }
                                                else
                                                {
                                                    loader.LogError(new TestPlanNodeError(string.Format("Invalid setting value in {0}: {1}", attribName, value), this));
                                                }
                                            }
                                            break;

                                        case "RepeatExecutionMode":
                                            {
                                                string value = XmlHelper.GetValue(setting);
                                                Type enumType = typeof(afPt_TestNodeRepeatExecutionMode_t);
                                                if (Enum.IsDefined(enumType, value))
                                                {
                                                    this.RepeatExecutionMode = (afPt_TestNodeRepeatExecutionMode_t)Enum.Parse(enumType, value, true);
                                                }
                                                else
                                                {
                                                    loader.LogError(new TestPlanNodeError(string.Format("Invalid setting value in {0}: {1}", attribName, value), this));
                                                }
                                            }
                                            break;

                                        case "Comment":
                                            {
                                                // Stored straight into the field, so unlike the two
                                                // enum settings it does not call SetModified.
                                                this.comment = XmlHelper.GetValue(setting);
                                            }
                                            break;

                                        default:
                                            // Unknown settings are logged and skipped, and loading
                                            // goes on.
                                            loader.LogError(new TestPlanNodeError(string.Format("Ignoring unknown setting: {0}", attribName), this));
                                            break;
                                    }
                                }
                                catch (Exception ex)
                                {
                                    loader.LogError(new TestPlanNodeError(ex.Message, this));
                                }
                            }
                        }
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// The plan's local name is its Name, which a parent's DoValidate compares when it checks
        /// for duplicate child names.
        /// </summary>
        public override string LocalName
        {
            get
            {
                return this.Name;
            }
        }

        [Description("The name of this test plan")]
        [Category("General")]
        public string Name
        {
            get
            {
                return this.name;
            }
            set
            {
                // The SetModified call that follows marks the ancestor chain dirty and refreshes
                // the displayed text.
                this.name = value;
                this.SetModified(true);
                this.OnDisplayTextModified();
            }
        }

        [Category("General")]
        [Description("The version of this test plan")]
        public string Version
        {
            get
            {
                return this.version;
            }
            set
            {
                // Version is written to and read from the GUIData element, not from Settings.
                this.version = value;
                this.SetModified(true);
            }
        }

        [Description("The comment text of this test plan")]
        [Category("General"),
        System.ComponentModel.DefaultValue(typeof(string), "")]
        public string Comment
        {
            get { return this.comment; }
            // Because the DefaultValue is "", an empty comment is omitted from the XML unless all
            // settings are copied. A null comment is omitted as well.
            set { this.comment = value; SetModified(true); }
        }

        /// <summary>
        /// The DefaultValue attribute lets ShouldSerializeValue in CreateXmlTag skip this setting
        /// while it holds afPt_tnemDefault.
        /// </summary>
        [DefaultValue(typeof(afPt_TestNodeExecutionMode_t), "afPt_tnemDefault")]
        [DisplayName("Execution Mode")]
        [Category("Execution")]
        [Description("This property defines how this test node will get executed during initial and repeat executions")]
        public afPt_TestNodeExecutionMode_t ExecutionMode
        {
            get
            {
                return this.execMode;
            }
            set
            {
                this.execMode = value;
                this.SetModified(true);
            }
        }

        /// <summary>
        /// The DefaultValue attribute lets CreateXmlTag skip this setting while it holds
        /// afPt_tnremFailedChildNodesOnly.
        /// </summary>
        [DisplayName("Repeat Execution Mode")]
        [Category("Execution")]
        [DefaultValue(typeof(afPt_TestNodeRepeatExecutionMode_t), "afPt_tnremFailedChildNodesOnly")]
        [Description("This property defines defines how the test node's child nodes get executed during retries")]
        public afPt_TestNodeRepeatExecutionMode_t RepeatExecutionMode
        {
            get
            {
                return this.repeatExecMode;
            }
            set
            {
                this.repeatExecMode = value;
                this.SetModified(true);
            }
        }

        // Not directly shown in the property editor.
        // Done this way to show the user property values directly in the property editor.
        [Browsable(false)]
        public UserPropertyWrapper UserProperties
        {
            get { return this.userProperties; }
            set
            {
                // Both SetValue and ResetValue on the grid descriptor land here, so any grid edit
                // marks the plan modified.
                this.userProperties = value;
                SetModified(true);
            }
        }

        [Browsable(false)]
        public bool Modified
        {
            get
            {
                return this.modified;
            }
        }

        [Browsable(false)]
        public TestPlan Parent
        {
            get
            {
                // Returns null when the parent is not a TestPlan, even if ParentNode is set.
                // CanDelete depends on this.
                return this.ParentNode as TestPlan;
            }
            set
            {
                // Only TestPlan parents can be given here, and null clears the parent.
                this.ParentNode = value;
            }
        }

        [Browsable(false)]
        public string Filename
        {
            get
            {
                return this.filename;
            }
            set
            {
                // Refreshes the write-time snapshot so FileModifiedOnDisk compares against the
                // newly named file. Assigning null keeps the old snapshot, and FileModifiedOnDisk
                // then returns false.
                this.filename = value;
                if (this.filename != null)
                {
                    this.fileDateTime = File.GetLastWriteTimeUtc(this.filename);
                }
                this.OnDisplayTextModified();
            }
        }

        public override bool CanCreate
        {
            get
            {
                return true;
            }
        }

        public override bool CanUpdate
        {
            get
            {
                return false;
            }
        }

        public override bool CanDelete
        {
            get
            {
                // Only a plan nested directly under another TestPlan can be deleted. A top-level
                // plan, or one under another kind of node, cannot.
                return this.Parent != null;
            }
        }

        public override string DisplayText
        {
            get
            {
                // For example, a disabled plan named Main gives: Test Plan: "Main" (Disabled).
                // Unlike ToString, this text shows neither the file name nor the dirty marker.
                string result = string.Format("Test Plan: \"{0}\"", this.name);
                if (!this.Enabled)
                {
                    result += " (Disabled)";
                }
                return result;
            }
        }

        public override string MenuText
        {
            get
            {
                return "Test Plan";
            }
        }

        protected override List<PropertyDescriptor> GetAdditionalProperties()
        {
            // Adds the wrapper descriptor, which is how the user result properties reach the
            // property grid while the UserProperties property itself stays hidden.
            List<PropertyDescriptor> result = new List<PropertyDescriptor>();
            result.Add(new UserPropertyWrapperDescriptor(this));
            return result;
        }

        /// <summary>
        /// Sets the whole ancestor chain to the same value before setting this node, then raises
        /// the display-text event. The Name, Version, Comment, execution-mode and UserProperties
        /// setters call it with true.
        /// </summary>
        internal override void SetModified(bool modified)
        {
            if (this.ParentNode != null)
            {
                this.ParentNode.SetModified(modified);
            }
            this.modified = modified;
            OnDisplayTextModified();
        }

        public override List<TestPlanNodeDescriptor> ValidChildDescriptors
        {
            get
            {
                // The same static list goes to every instance, so any change to it affects all
                // plans.
                return TestPlan.validChildDescriptors;
            }
        }

        /// <summary>
        /// Reads only the first GUIData child. Without one, the method returns before touching
        /// userProperties or version, so both keep their prior values. Each UserProperty child
        /// needs a ResultName, a DisplayText and a Scope that parses to PropertyScope. A property
        /// missing any of these is skipped without an error being logged.
        /// </summary>
        private void LoadUserProperties(XmlNode testPlanNode)
        {
            XmlNode guiDataNode = null;
            foreach (XmlNode node in testPlanNode.ChildNodes)
            {
                if (node.Name == "GUIData")
                {
                    guiDataNode = node;
                    break;
                }
            }

            if (guiDataNode == null)
            {
                return;
            }

            // read user properties
            List<UserResultProperty> props = new List<UserResultProperty>();

            foreach (XmlNode node in guiDataNode.ChildNodes)
            {
                if (node.Name == "UserProperty")
                {
                    UserResultProperty prop = new UserResultProperty();

                    string resultName = XmlHelper.GetAttributeString(node, "ResultName");
                    if (resultName != null)
                    {
                        prop.ResultName = resultName;
                        string displayText = XmlHelper.GetAttributeString(node, "DisplayText");
                        if (displayText != null)
                        {
                            prop.DisplayText = displayText;
                            string scopeName = XmlHelper.GetAttributeString(node, "Scope");

                            try
                            {
                                // Enum.Parse here is case-sensitive and throws on a missing or
                                // unknown scope name. The catch then skips this property entirely.
                                prop.Scope = (UserResultProperty.PropertyScope)Enum.Parse(typeof(UserResultProperty.PropertyScope), scopeName);
                            }
                            catch { continue; }

                            bool optionalBool = false;
                            string opt = XmlHelper.GetAttributeString(node, "Optional");

                            if (opt != null)
                            {
                                // Only the exact lowercase "true" makes the property optional. A
                                // missing or any other value gives false.
                                optionalBool = (opt == "true");
                            }
                            prop.Optional = optionalBool;
                            string fixedValue = XmlHelper.GetAttributeString(node, "FixedValue");
                            if (fixedValue == null)
                            {
                                fixedValue = null;
                            }
                            prop.FixedValue = fixedValue;

                            // DutFixedValueN attributes fill a list at index N, with gaps padded
                            // by empty strings. For example, DutFixedValue0="a" and
                            // DutFixedValue2="c" give ["a", "", "c"]. A suffix that is not an
                            // integer is ignored.
                            const string dutfixedValStart = "DutFixedValue";
                            List<string> dutFixedVals = new List<string>();
                            foreach (XmlAttribute attribute in node.Attributes)
                            {
                                if (attribute.Name.StartsWith(dutfixedValStart))
                                {
                                    string valueStr = XmlHelper.GetAttributeString(node, attribute.Name);
                                    int idx;
                                    if((valueStr != null) && int.TryParse(attribute.Name.Substring(dutfixedValStart.Length), out idx))
                                    {
                                        // Grows the list until index idx exists. With Count 2 and
                                        // idx 4, it adds three empty entries.
                                        while (dutFixedVals.Count <= idx)
                                        {
                                            dutFixedVals.Add("");
                                        }
                                        dutFixedVals[idx] = valueStr;
                                    }
                                }
                            }
                            // Without any per-DUT attributes, FixedValuesPerDut is left unassigned
                            // rather than set to an empty array.
                            if (dutFixedVals.Count > 0)
                            {
                                prop.FixedValuesPerDut = dutFixedVals.ToArray();
                            }
                            props.Add(prop);
                        }
                    }
                }
            }

            // An empty list becomes null, so the grid shows nothing and CreateXmlTag writes no
            // UserProperty elements.
            if (props.Count > 0)
            {
                this.userProperties = new UserPropertyWrapper(props.ToArray());
            }
            else
            {
                this.userProperties = null;
            }


            // Version is read from GUIData only, so a freshly loaded plan without GUIData keeps a
            // null version.
            this.version = XmlHelper.GetAttributeString(guiDataNode, "Version");
        }

        /// <summary>
        /// Builds this plan's own element from its name, its ignore flag, a Settings element and a
        /// GUIData element. When copyAllSettings is false, a setting is written only when its
        /// property descriptor reports a non-default value.
        /// </summary>
        public override XmlElement CreateXmlTag(XmlDocument document, bool topLevel, bool copyAllSettings, ref bool autoDisableXmlTag)
        {
            // The top level node must always be a TestPlan
            string name = "TestPlan";
            XmlElement me = document.CreateElement(name);
            // The disabled state round-trips through ignore="true", which the loading constructor
            // reads back.
            if (!this.Enabled)
            {
                XmlAttribute xmlAttrib = document.CreateAttribute("ignore");
                xmlAttrib.Value = "true";
                me.Attributes.Append(xmlAttrib);
            }
            XmlAttribute attrib = document.CreateAttribute("name");
            attrib.Value = this.name;
            me.Attributes.Append(attrib);

            // The Settings element is appended even when no setting ends up in it.
            XmlElement settingsNode = document.CreateElement("Settings");
            me.AppendChild(settingsNode);

            // settings
            bool outputComment = true;
            bool outputExecMode = true;
            bool outputRepeatExecMode = true;

            // ShouldSerializeValue compares each value with its DefaultValue attribute. For
            // example, ExecutionMode afPt_tnemDefault and RepeatExecutionMode
            // afPt_tnremFailedChildNodesOnly produce no Setting elements.
            if (!copyAllSettings)
            {
                // we only want to output settings that are set to non-default values
                PropertyDescriptorCollection props = TypeDescriptor.GetProperties(this);

                foreach (PropertyDescriptor prop in props)
                {
                    switch (prop.Name)
                    {
                        case "Comment":
                            // A null comment is skipped too, since it differs from the "" default
                            // and has no text to write.
                            if (!prop.ShouldSerializeValue(this) || comment == null)
                            {
                                outputComment = false;
                            }
                            break;

                        case "ExecutionMode":
                            if (!prop.ShouldSerializeValue(this))
                            {
                                outputExecMode = false;
                            }
                            break;

                        case "RepeatExecutionMode":
                            if (!prop.ShouldSerializeValue(this))
                            {
                                outputRepeatExecMode = false;
                            }
                            break;
                    }
                }
            }

            if (outputComment)
            {
                XmlElement settingNode = document.CreateElement("Setting");
                attrib = document.CreateAttribute("name");
                attrib.Value = "Comment";
                settingNode.Attributes.Append(attrib);
                XmlText settingValNode = document.CreateTextNode(this.comment);
                settingNode.AppendChild(settingValNode);
                settingsNode.AppendChild(settingNode);
            }

            if (outputExecMode)
            {
                XmlElement settingNode = document.CreateElement("Setting");
                attrib = document.CreateAttribute("name");
                attrib.Value = "ExecutionMode";
                settingNode.Attributes.Append(attrib);
                // The enum is written by name with ToString, the form that CreateSettings checks
                // with Enum.IsDefined on load.
                XmlText settingValNode = document.CreateTextNode(this.execMode.ToString());
                settingNode.AppendChild(settingValNode);
                settingsNode.AppendChild(settingNode);
            }

            if (outputRepeatExecMode)
            {
                XmlElement settingNode = document.CreateElement("Setting");
                attrib = document.CreateAttribute("name");
                attrib.Value = "RepeatExecutionMode";
                settingNode.Attributes.Append(attrib);
                XmlText settingValNode = document.CreateTextNode(this.repeatExecMode.ToString());
                settingNode.AppendChild(settingValNode);
                settingsNode.AppendChild(settingNode);
            }

            // save user properties
            if ((userProperties != null && userProperties.UserProperties != null && userProperties.UserProperties.Length > 0) || version != null)
            {
                XmlElement guiDataNode = document.CreateElement("GUIData");
                me.AppendChild(guiDataNode);
                    if (version != null)
                    {
                        attrib = document.CreateAttribute("Version");
                        attrib.Value = version;
                        guiDataNode.Attributes.Append(attrib);
                    }
                    
                if(userProperties != null && userProperties.UserProperties != null)
                {
                    foreach (UserResultProperty prop in userProperties.UserProperties)
                    {
                        XmlElement userPropertyNode = document.CreateElement("UserProperty");
                        attrib = document.CreateAttribute("ResultName");
                        attrib.Value = prop.ResultName;
                        userPropertyNode.Attributes.Append(attrib);
                        attrib = document.CreateAttribute("DisplayText");
                        attrib.Value = prop.DisplayText;
                        userPropertyNode.Attributes.Append(attrib);
                        attrib = document.CreateAttribute("Scope");
                        attrib.Value = prop.Scope.ToString();
                        userPropertyNode.Attributes.Append(attrib);
                        attrib = document.CreateAttribute("Optional");
                        // Written as lowercase "true" or "false", the exact form the loader
                        // compares against.
                        attrib.Value = prop.Optional ? "true" : "false";
                        userPropertyNode.Attributes.Append(attrib);
                        attrib = document.CreateAttribute("FixedValue");
                        attrib.Value = prop.FixedValue;
                        userPropertyNode.Attributes.Append(attrib);
                        if (prop.FixedValuesPerDut != null)
                        {
                            for (int i = 0; i < prop.FixedValuesPerDut.Length; i++)
                            {
                                // Indices start at 0 and run without gaps, so the loader rebuilds
                                // the same array from these attribute names.
                                attrib = document.CreateAttribute(string.Format("DutFixedValue{0}", i));
                                attrib.Value = prop.FixedValuesPerDut[i];
                                userPropertyNode.Attributes.Append(attrib);
                            }
                        }
                        guiDataNode.AppendChild(userPropertyNode);
                    }
                }

            }

            return me;
        }

        public override string FileExtender
        {
            get
            {
                return fileExtender;
            }
        }

        /// <summary>
        /// For a disabled, modified plan named Main saved as main.xml, this builds "Main (Disabled)
        /// (main.xml)*". An unsaved plan shows "Unsaved" in place of the file name.
        /// </summary>
        public override string ToString()
        {
            string result = this.name;
            if (!this.Enabled)
            {
                result += " (Disabled)";
            }

            string filenameExtra = "Unsaved";
            if (this.filename != null)
            {
                filenameExtra = Path.GetFileName(this.filename);
            }
            result = string.Format("{0} ({1})", result, filenameExtra);

            if (this.modified)
            {
                result += "*";
            }

            return result;
        }

        [Browsable(false)]
        public bool FileModifiedOnDisk
        {
            get
            {
                // A plan with no file never reports an outside change. Otherwise any difference
                // from the stored time counts, whether earlier or later.
                if (this.filename == null)
                {
                    return false;
                }
                DateTime curModDate = File.GetLastWriteTimeUtc(this.filename);
                return curModDate != this.fileDateTime;
            }
        }

        /// <summary>
        /// Requires a filename. Writes the one-time backup if it is due, then saves through
        /// SaveToFile with options.OutputAllSettings. Afterwards it resets the disk-time snapshot
        /// and clears the dirty flag.
        /// </summary>
        public void Save(GeneralSettings options)
        {
            if (this.filename == null)
            {
                throw new ApplicationException("Filename not defined");
            }

            // The backup happens at most once per instance, and only when enabled and when the
            // file already exists. After a failed attempt the flag stays set, so the next Save
            // tries again.
            if (needFirstBackupFile && options.SaveBackupFile && File.Exists(filename))
            {
                string backupFile = filename + ".Backup";
                try
                {
                    string backupfileName = filename + ".Backup";
                    // Overwrites any earlier backup with the current file before that file is
                    // replaced.
                    File.Copy(filename, backupfileName, true);
                    FileAttributes atr = File.GetAttributes(backupfileName);
                    // A read-only source gives a read-only copy. Clearing the flag lets a later
                    // File.Copy overwrite this backup, which it could not do while the flag is
                    // set.
                    if ((atr & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                    {
                        atr &= ~(FileAttributes.ReadOnly);
                        File.SetAttributes(backupFile, atr);
                    }
                    needFirstBackupFile = false;
                }
                catch(Exception ex)
                {
                    // A failed backup is reported to the user but does not stop the save.
                    MessageBox.Show(string.Format("Error saving backup file {0}: {1}", backupFile, ex.Message));
                }
            }
            SaveToFile(this.filename, options.OutputAllSettings);
            // Taken after writing, so the plan's own save is not later seen as an outside change.
            this.fileDateTime = File.GetLastWriteTimeUtc(this.filename);
            // Cleared on the field directly, not through SetModified, so the ancestors' flags are
            // left as they were.
            this.modified = false;
            this.OnDisplayTextModified();
        }

        /// <summary>
        /// Reports every problem found rather than stopping at the first one. The result is false
        /// if any check fails.
        /// </summary>
        protected override bool DoValidate(ErrorLogForm errorLogForm)
        {
            bool valid = true;

            // check that node names are unique
            foreach (TestPlanNodeBase child1 in this.Children)
            {
                // Compares every ordered pair, so one duplicate pair yields two errors, one
                // attached to each child. For example, two children named X give two "Duplicate
                // Name: X" entries, and three such children give six.
                foreach (TestPlanNodeBase child2 in this.Children)
                {
                    if (child1 == child2)
                    {
                        // don't compare with self!
                        continue;
                    }
                    // Children without a local name are left out of the check.
                    if (child1.HasLocalName && child2.HasLocalName && child1.LocalName == child2.LocalName)
                    {
                        valid = false;
                        string text = string.Format("ERROR: Duplicate Name: {0}", child1.LocalName);
                        errorLogForm.AddError(new TestPlanNodeError(text, child1));
                    }
                }
            }

            // check user properties
            if (this.userProperties != null && this.userProperties.UserProperties != null)
            {
                List<string> resultNames = new List<string>();
                List<string> displayTexts = new List<string>();

                foreach (UserResultProperty prop in this.userProperties.UserProperties)
                {
                    // Each repeat of a name after its first occurrence adds one error. For
                    // example, three properties with ResultName R give two errors.
                    if (resultNames.Contains(prop.ResultName))
                    {
                        valid = false;
                        string text = string.Format("ERROR: Duplicate ResultName for user-defined result property: {0}", prop.ResultName);
                        errorLogForm.AddError(new TestPlanNodeError(text, this));
                    }
                    resultNames.Add(prop.ResultName);
                    if (displayTexts.Contains(prop.DisplayText))
                    {
                        valid = false;
                        string text = string.Format("ERROR: Duplicate DisplayText for user-defined result property: {0}", prop.DisplayText);
                        errorLogForm.AddError(new TestPlanNodeError(text, this));
                    }
                    displayTexts.Add(prop.DisplayText);
                    // A required Fixed property needs a FixedValue that is not blank after
                    // trimming.
                    if (prop.Scope == UserResultProperty.PropertyScope.Fixed && !prop.Optional)
                    {
                        if (prop.FixedValue == null || (prop.FixedValue.Trim().Length == 0))
                        {
                            valid = false;
                            string text = string.Format("ERROR: Value of Fixed user-defined result property not defined: {0}", prop.DisplayText);
                            errorLogForm.AddError(new TestPlanNodeError(text, this));
                        }
                    }

                    // A required FixedPerDUT property needs a non-empty array. The entries
                    // themselves are not checked, so [""] passes.
                    if (prop.Scope == UserResultProperty.PropertyScope.FixedPerDUT && !prop.Optional)
                    {
                        if (prop.FixedValuesPerDut == null || (prop.FixedValuesPerDut.Length == 0))
                        {
                            valid = false;
                            string text = string.Format("ERROR: Value of Fixed user-defined result property not defined: {0}", prop.DisplayText);
                            errorLogForm.AddError(new TestPlanNodeError(text, this));
                        }
                    }
                }
            }
            return valid;
        }

        /// <summary>
        /// Adds two context-menu entries whose handlers change Enabled on the direct children only.
        /// </summary>
        public override List<ToolStripItem> GetNodeMenuItems()
        {
            List<ToolStripItem> customFunctions = new List<ToolStripItem>();
            ToolStripMenuItem item = new ToolStripMenuItem(string.Format("Enable All Children"), null, this.onEnableAllChildrenClicked);
            customFunctions.Add(item);
            item = new ToolStripMenuItem(string.Format("Disable All Children"), null, this.onDisableAllChildrenClicked);
            customFunctions.Add(item);
            return customFunctions;
        }

        private void onEnableAllChildrenClicked(object sender, EventArgs args)
        {
            // Sets Enabled on each direct child. What that does to deeper nodes depends on the
            // child's type.
            foreach (TestPlanNodeBase child in this.Children)
            {
                child.Enabled = true;
            }
        }

        private void onDisableAllChildrenClicked(object sender, EventArgs args)
        {
            foreach (TestPlanNodeBase child in this.Children)
            {
                child.Enabled = false;
            }
        }
    }
}
