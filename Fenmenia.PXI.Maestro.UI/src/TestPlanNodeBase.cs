/*
 * Abstract base for the nodes of a test plan tree, keeping each node's child list and parent link
 * and raising events when children are added or removed, when the enabled state or display text
 * changes, and when the node is marked modified. Any structural or enabled change calls
 * SetModified, which forwards to the root node found by TopLevelParent (cast to TestPlan) and then
 * raises this node's ModifiedStateChanged. Saving walks the tree: CreateXmlNode asks the
 * subclass's CreateXmlTag for this node's element and then recurses into the children, passing
 * down an auto-disable flag that CreateXmlTag may change by ref. Validate recurses the same way
 * through the DoValidate hook. For the property grid, the ICustomTypeDescriptor members return
 * subclass-supplied descriptors merged with the reflected properties.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using System.Xml;
using Fenmenia.PXI.Maestro.UI.Common;

namespace Fenmenia.PXI.Maestro.UI
{
    internal abstract class TestPlanNodeBase : ICustomTypeDescriptor
    {
        public delegate void EnabledStateChangedHandler(object sender, EventArgs args);
        public delegate void ModifiedStateChangedEventHandler(object sender, bool modified);

        /// <summary>
        /// Error-log entry tied to a tree node: ToString supplies the text shown in the log, and a
        /// double-click asks the main form to highlight the node and the optional sub-node.
        /// </summary>
        public class TestPlanNodeError : ErrorLogControl.IErrorLogAction
        {
            private string error;
            private TestPlanNodeBase node;
            private TestPlanNodeBase subNode;

            public TestPlanNodeError(string error, TestPlanNodeBase node, TestPlanNodeBase subNode = null)
            {
                this.node = node;
                this.subNode = subNode;
                this.error = error;
            }

            #region IErrorLogAction Members

            void ErrorLogControl.IErrorLogAction.OnDoubleClick(TestPlanGUI mainForm)
            {
                mainForm.HighlightNode(node, subNode);
            }

            public override string ToString()
            {
                return error;
            }

            #endregion
        }

        public TestPlanNodeBase()
        {
        }

        #region Node Structure

        /// <summary>
        /// Owned by this node and exposed live through Children; adding to or removing from that
        /// list directly skips the parent link, the events and SetModified that AddChild and
        /// RemoveChild perform.
        /// </summary>
        private List<TestPlanNodeBase> children = new List<TestPlanNodeBase>();

        [Browsable(false)]
        public abstract List<TestPlanNodeDescriptor> ValidChildDescriptors { get; }

        [Browsable(false)]
        public abstract bool CanCreate { get; }

        [Browsable(false)]
        public abstract bool CanUpdate { get; }

        [Browsable(false)]
        public abstract bool CanDelete { get; }

        /// <summary>
        /// AddChild sets this when the node is inserted; IsGrayed, FullName, TopLevelParent and
        /// SetModified all walk upward through it.
        /// </summary>
        private TestPlanNodeBase parent;

        public event EnabledStateChangedHandler EnabledStateChanged;

        private bool enabled = true;

        [DefaultValue(true)]
        [Category("General")]
        [Browsable(false)]
        [Description("Enables or disables execution")]
        public bool Enabled
        {
            get
            {
                return enabled;
            }
            // There is no equality check, so assigning the current value still marks the plan
            // modified and raises both events. Modified is set first, then display text, then
            // EnabledStateChanged.
            set
            {
                enabled = value;
                SetModified(true);
                OnDisplayTextModified();
                OnEnabledStateChanged();
            }
        }

        /// <summary>
        /// A null delegate means no subscribers, so the call is skipped.
        /// </summary>
        protected void OnEnabledStateChanged()
        {
            if (EnabledStateChanged != null)
            {
                EnabledStateChanged(this, EventArgs.Empty);
            }
        }

        [Browsable(false)]
        public TestPlanNodeBase ParentNode
        {
            get
            {
                return parent;
            }
            // Sets only the back-link; it does not touch either parent's children list.
            set
            {
                parent = value;
            }
        }

        /// <summary>
        /// A null local name makes a node invisible in FullName: the node contributes no path
        /// segment.
        /// </summary>
        [Browsable(false)]
        public virtual string LocalName { get { return null; } }

        [Browsable(false)]
        public virtual bool HasLocalName { get { return true; } }

        [Browsable(false)]
        public virtual string ContextName { get { return LocalName; } }

        /// <summary>
        /// Builds a dotted path from the root down. For example, root "Plan" with a child whose
        /// LocalName is null, holding a node named "P1", gives "Plan.P1" for that node.
        /// </summary>
        [Browsable(false)]
        public string FullName
        {
            get
            {
                if (ParentNode == null)
                    return LocalName;
                else if (LocalName == null)
                    return ParentNode.FullName;
                else
                    return ParentNode.FullName + "." + LocalName;
            }
        }

        public virtual TestGroupTypeName GetTypeName()
        {
            return null;
        }

        public virtual bool OnDeleteNode()
        {
            return true;
        }

        [Browsable(false)]
        public virtual bool IsFixedNode { get { return false; } }

        /// <summary>
        /// By default a node can be saved to a file exactly when it can be created.
        /// </summary>
        [Browsable(false)]
        public virtual bool CanSaveToFile { get { return CanCreate; } }

        #endregion

        #region Add/Remove Children
        /// <summary>
        /// Subclass veto hook: a false return makes AddChild stop before marking anything modified,
        /// inserting or raising ChildAdded.
        /// </summary>
        protected virtual bool AddChildToNode(TestPlanNodeBase child)
        {
            return true;
        }

        public event ChildUpdateDelegate ChildAdded;

        /// <summary>
        /// The insert index comes from the mode; when next is not found with InsertBefore, or the
        /// mode matches no case, the index stays negative and the child is appended. The parent
        /// link is set after insertion and before ChildAdded, so handlers see a fully attached
        /// child together with its final index.
        /// </summary>
        public bool AddChild(TestPlanNodeBase child, InsertMode mode, TestPlanNodeBase next)
        {
            bool ok = AddChildToNode(child);
            if (!ok)
                return false;

            SetModified(true);

            int index = -1;
            switch (mode)
            {
                case InsertMode.AddChild:
                    index = children.Count;
                    break;
                case InsertMode.InsertBefore:
                    index = children.IndexOf(next);
                    break;
                case InsertMode.InsertAfter:
                    index = children.IndexOf(next) + 1;
                    break;
            }
            if (index < 0)
                index = children.Count;

            children.Insert(index, child);
            child.parent = this;
            if (ChildAdded != null)
            {
                ChildAdded(this, new ChildUpdateEventArgs(child, index));
            }

            return true;
        }

        /// <summary>
        /// Appends at the end of the child list.
        /// </summary>
        public bool AddChild(TestPlanNodeBase child)
        {
            return AddChild(child, InsertMode.AddChild, null);
        }

        public event ChildUpdateDelegate ChildRemoved;

        /// <summary>
        /// A child that is not present is ignored without marking modified or raising ChildRemoved.
        /// The index is taken before removal so ChildRemoved reports the position the child used to
        /// occupy; with duplicates, IndexOf and Remove both act on the first occurrence.
        /// </summary>
        public void RemoveChild(TestPlanNodeBase child)
        {
            if (!(children.Contains(child)))
                return;
            SetModified(true);

            int index = children.IndexOf(child);
            children.Remove(child);

            if (ChildRemoved != null)
            {
                ChildRemoved(this, new ChildUpdateEventArgs(child, index));
            }
        }

        [Browsable(false)]
        public List<TestPlanNodeBase> Children
        {
            get { return children; }
        }

        /// <summary>
        /// This event indicates that this nodes text (i.e. name) may have changed
        /// Possibly because the text of one of its children have changed
        /// </summary>
        public event EventHandler DisplayTextModified;

        /// <summary>
        /// Virtual so that subclasses can also notify others, for example a parent whose text
        /// depends on its children.
        /// </summary>
        public virtual void OnDisplayTextModified()
        {
            if (DisplayTextModified != null)
            {
                DisplayTextModified(this, EventArgs.Empty);
            }
        }


        #endregion

        #region GUI Node State

        /// <summary>
        /// Grayed if this node or any ancestor is disabled, checked recursively up to the root. An
        /// enabled child under a disabled parent is therefore grayed while IsChecked still reports
        /// true.
        /// </summary>
        [Browsable(false)]
        public virtual bool IsGrayed
        {
            get
            {
                return !Enabled || (parent != null && parent.IsGrayed);
            }
        }

        [Browsable(false)]
        public virtual bool IsChecked
        {
            get
            {
                return Enabled;
            }
        }

        [Browsable(false)]
        public virtual bool ExpandOnLoad
        {
            get
            {
                return true;
            }
        }

        #endregion

        #region PropertyGrid

        /// <summary>
        /// Returns a new empty list on each call, so callers may add to it.
        /// </summary>
        public virtual List<ToolStripItem> GetNodeMenuItems() { return new List<ToolStripItem>(); }

        /// <summary>
        /// Subclass extras come first, then the reflected properties; the second argument true of
        /// TypeDescriptor.GetProperties skips this custom descriptor and so avoids calling back
        /// into this method. The list from GetAdditionalProperties is appended to, so an override
        /// must return a new list each time, or the entries pile up on every call.
        /// </summary>
        public PropertyDescriptorCollection GetProperties()
        {
            // Get the collection of properties
            PropertyDescriptorCollection baseProps = TypeDescriptor.GetProperties(this, true);
            List<PropertyDescriptor> props = GetAdditionalProperties();

            foreach (PropertyDescriptor p in baseProps)
            {
                // Add to the collection
                props.Add(p);
            }

            // return the property descriptor
            return new PropertyDescriptorCollection(props.ToArray());
        }

        /// <summary>
        /// Supplies the descriptors that GetProperties places ahead of the reflected ones.
        /// </summary>
        protected abstract List<PropertyDescriptor> GetAdditionalProperties();

        #endregion

        #region Import/Export

        /// <summary>
        /// Follows parent links to the root and returns it only if it is a TestPlan; a detached
        /// subtree whose root is another node type yields null.
        /// </summary>
        [Browsable(false)]
        public TestPlan TopLevelParent
        {
            get
            {
                if (parent == null)
                    return this as TestPlan;
                else
                    return parent.TopLevelParent;
            }
        }

        public event ModifiedStateChangedEventHandler ModifiedStateChanged;

        /// <summary>
        /// When a root TestPlan exists, only its own SetModified is called, and
        /// ModifiedStateChanged on the intermediate ancestors is not raised. The event on this node
        /// always fires afterwards, whether or not a root was found.
        /// </summary>
        internal virtual void SetModified(bool modified)
        {
            TestPlan topLevel = TopLevelParent;
            if (topLevel != null)
                topLevel.SetModified(modified);
            else if (parent != null)
                parent.SetModified(modified);

            if (ModifiedStateChanged != null)
            {
                ModifiedStateChanged(this, modified);
            }
        }

        /// <summary>
        /// A null setting yields null instead of a default.
        /// </summary>
        public virtual object GetDefaultValue(TestPlanStructure.SettingDefinition setting)
        {
            if (setting == null)
                return null;
            return setting.DefaultValue;
        }

        /// <summary>
        /// Unlike SaveToXml, the file version starts with a UTF-8 XML declaration; XmlDocument.Save
        /// overwrites an existing file, and I/O exceptions propagate to the caller.
        /// </summary>
        public void SaveToFile(string filename, bool copyAllSettings)
        {
            XmlDocument document = SaveToXml(true, copyAllSettings);           
            document.Save(filename);
        }

        /// <summary>
        /// The subclass builds this node's own element. Setting autoDisableXmlTag here changes the
        /// flag passed to every child of this node.
        /// </summary>
        public abstract XmlElement CreateXmlTag(XmlDocument document, bool topLevel, bool copyAllSettings, ref bool autoDisableXmlTag);

        [Browsable(false)]
        public abstract string FileExtender { get; }

        /// <summary>
        /// Produces the same tree without an XML declaration.
        /// </summary>
        public XmlDocument SaveToXml(bool copyAllSettings)
        {
            return SaveToXml(false, copyAllSettings);
        }

        private XmlDocument SaveToXml(bool addDeclaration, bool copyAllSettings)
        {
            XmlDocument document = new XmlDocument();
            if (addDeclaration)
                document.AppendChild(document.CreateXmlDeclaration("1.0", "UTF-8", "yes"));
            document.AppendChild(CreateXmlNode(document, true, copyAllSettings, false));
            return document;
        }

        /// <summary>
        /// The local copy receives whatever CreateXmlTag sets through ref, and each child is passed
        /// that possibly changed value. A child that yields null is left out of the output.
        /// </summary>
        public XmlElement CreateXmlNode(XmlDocument document, bool topLevel, bool copyAllSettings, bool autoDisableXmlTag)
        {
            bool autoDisable = autoDisableXmlTag;
            XmlElement node = CreateXmlTag(document, topLevel, copyAllSettings, ref autoDisable);

            foreach (TestPlanNodeBase childNode in children)
            {
                XmlNode childXmlNode = childNode.CreateXmlNode(document, false, copyAllSettings, autoDisable);
                if (childXmlNode != null)
                    node.AppendChild(childXmlNode); 
            }

            return node;
        }

        #endregion

        #region ICustomTypeDescriptor Members

        /// <summary>
        /// Each explicit member defers to TypeDescriptor with noCustomTypeDesc set to true, so
        /// standard reflected metadata is returned without re-entering this implementation; only
        /// the property queries are customised.
        /// </summary>
        AttributeCollection System.ComponentModel.ICustomTypeDescriptor.GetAttributes()
        {
            return TypeDescriptor.GetAttributes(this, true);
        }

        string System.ComponentModel.ICustomTypeDescriptor.GetClassName()
        {
            return TypeDescriptor.GetClassName(this, true);
        }

        string System.ComponentModel.ICustomTypeDescriptor.GetComponentName()
        {
            return TypeDescriptor.GetComponentName(this, true);
        }

        TypeConverter System.ComponentModel.ICustomTypeDescriptor.GetConverter()
        {
            return TypeDescriptor.GetConverter(this, true);
        }

        EventDescriptor System.ComponentModel.ICustomTypeDescriptor.GetDefaultEvent()
        {
            return TypeDescriptor.GetDefaultEvent(this, true);
        }

        PropertyDescriptor System.ComponentModel.ICustomTypeDescriptor.GetDefaultProperty()
        {
            return TypeDescriptor.GetDefaultProperty(this, true);
        }

        object System.ComponentModel.ICustomTypeDescriptor.GetEditor(Type editorBaseType)
        {
            return TypeDescriptor.GetEditor(this, editorBaseType, true);
        }

        EventDescriptorCollection System.ComponentModel.ICustomTypeDescriptor.GetEvents(Attribute[] attributes)
        {
            return TypeDescriptor.GetEvents(this, attributes, true);
        }

        EventDescriptorCollection System.ComponentModel.ICustomTypeDescriptor.GetEvents()
        {
            return TypeDescriptor.GetEvents(this, true);
        }

        /// <summary>
        /// The attribute filter is not applied here: both GetProperties overloads return the same
        /// merged collection.
        /// </summary>
        PropertyDescriptorCollection System.ComponentModel.ICustomTypeDescriptor.GetProperties(Attribute[] attributes)
        {
            return GetProperties();
        }

        PropertyDescriptorCollection System.ComponentModel.ICustomTypeDescriptor.GetProperties()
        {
            return GetProperties();
        }

        /// <summary>
        /// Every descriptor, including the subclass extras, is bound to this node as its component.
        /// </summary>
        object System.ComponentModel.ICustomTypeDescriptor.GetPropertyOwner(PropertyDescriptor pd)
        {
            return this;
        }

        #endregion

        #region Miscellaneous

        /// <summary>
        /// Picks a number one above the highest numeric suffix among children whose names start
        /// with the template. int.Parse accepts the leading space, so with children "Group 1",
        /// "Group 3" and "Other", the template "Group" gives "Group 4". With no matching children
        /// the result is "Group 1", and suffixes that fail to parse, such as in "Groupx", are
        /// ignored.
        /// </summary>
        public string GetNextNewChildName(string template)
        {
            int maxIndex = 1;
            foreach (TestPlanNodeBase childNode in children)
            {
                if ((childNode.LocalName != null) && (childNode.LocalName.StartsWith(template)))
                {
                    try
                    {
                        string suffix = childNode.LocalName.Substring(template.Length);
                        int num = int.Parse(suffix);
                        if (num >= maxIndex)
                            maxIndex = num + 1;
                    }
                    catch
                    {
                    }
                }
            }

            return template + " " + maxIndex.ToString();
        }

        public virtual MeasurementNode LocateMeasurement(ScreenResultWriter.ContextBase context)
        {
            return null;
        }

        public virtual ResultTypeNode LocateResultType(ScreenResultWriter.ContextBase context)
        {
            return null;
        }

        public virtual MeasurementNode LocateInheritedMeasurement(TestPlanStructure.MeasurementDefinition measurement)
        {
            return null;
        }

        [Browsable(false)]
        public virtual MeasurementsNode Measurements
        {
            get
            {
                return null;
            }
        }

        [Browsable(false)]
        public virtual TestPlanStructure.MeasurementDefinition MeasurementDefinition
        {
            get
            {
                return null;
            }
        }

        [Browsable(false)]
        public virtual Limits Limits
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Validates this node first and then its children depth-first without stopping at the
        /// first failure, so every error in the subtree reaches the log.
        /// </summary>
        public bool Validate(ErrorLogForm errorLogForm)
        {
            bool valid = DoValidate(errorLogForm);
            foreach (TestPlanNodeBase childNode in children)
            {
                if (!(childNode.Validate(errorLogForm)))
                    valid = false;
            }
            return valid;
        }

        /// <summary>
        /// Per-node check for subclasses; the default accepts the node.
        /// </summary>
        protected virtual bool DoValidate(ErrorLogForm errorLogForm)
        {
            return true;
        }

        #endregion

        /// <summary>
        /// Strips at most one "Suppress", as a prefix or else a suffix, then at most one "Ignore"
        /// the same way. For example, "SuppressIgnoreTest" becomes "IgnoreTest" and then "Test",
        /// and "TestIgnoreSuppress" becomes "TestIgnore" and then "Test". nodeName must not be
        /// null.
        /// </summary>
        public static string GetRealNodeName(string nodeName)
        {
            string result = nodeName;
            if (result.StartsWith("Suppress"))
                result = result.Substring("Suppress".Length);
            else if (result.EndsWith("Suppress"))
                result = result.Substring(0, result.Length - "Suppress".Length);

            if (result.StartsWith("Ignore"))
                result = result.Substring("Ignore".Length);
            else if (result.EndsWith("Ignore"))
                result = result.Substring(0, result.Length - "Ignore".Length);

            return result;
        }

        [Browsable(false)]
        public abstract string DisplayText { get; }

        [Browsable(false)]
        public abstract string MenuText { get; }
    }
}
