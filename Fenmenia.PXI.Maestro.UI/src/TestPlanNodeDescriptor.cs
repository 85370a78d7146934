/*
 * Describes one kind of test plan node: the XML tag it is read from, an optional test group type
 * it must carry, its menu text and file extender, and the node Type it produces. MatchXmlTag and
 * MatchXmlTagAndType test a saved XML element against the descriptor, and Match tests an existing
 * node. Subclasses supply creation, CanCreate and CanUpdate, and may add a second accepted group
 * type through AltTestGroupTypeName.
 */
using System;

using System.Xml;

namespace Fenmenia.PXI.Maestro.UI
{
    /// <summary>
    /// Maintains details of a test plan node type and the ability to match XML nodes
    /// against it and to create test plan nodes
    /// </summary>
    abstract class TestPlanNodeDescriptor
    {
        #region Variables
        private string xmlTag;
        private string menuText;
        private TestGroupTypeName typeAttribute;
        private bool typeAlwaysRequired;
        private string extender;
        private TestPlanStructure structure;
        private Type nodeType;
        #endregion
        #region Construction
        /// <summary>
        /// Builds a descriptor with no group type and typeAlwaysRequired false.
        /// </summary>
        public TestPlanNodeDescriptor(string xmlTag, string menuText, TestPlanStructure structure, string extender, Type nodeType):
            this(xmlTag, menuText, null, false, structure, extender, nodeType)
        {
        }
        public TestPlanNodeDescriptor(string xmlTag, string menuText, TestGroupTypeName typeAttribute, bool typeAlwaysRequired, TestPlanStructure structure, string extender, Type nodeType)
        {
            this.xmlTag = xmlTag;
            this.menuText = menuText;
            this.typeAttribute = typeAttribute;
            this.typeAlwaysRequired = typeAlwaysRequired;
            this.structure = structure;
            this.extender = extender;
            this.nodeType = nodeType;
        }
        #endregion
        #region Creation
        public abstract TestPlanNodeBase Create(XmlNode node, TestPlanLoader loader);
        public abstract TestPlanNodeBase CreateNew(TestPlanNodeBase parent, UserPreferences userPreferences);
        #endregion
        #region XmlTag
        /// <summary>
        /// Accepts the tag itself or its Suppress and Ignore variants, with the word either before
        /// or after, ignoring case. With xmlTag "Measurements", both "IgnoreMeasurements" and
        /// "measurementsSuppress" match.
        /// </summary>
        public virtual bool MatchXmlTag(XmlNode node)
        {
            string suppressXmlTag1 = "Suppress" + xmlTag;
            string suppressXmlTag2 = xmlTag + "Suppress";
            string ignoreXmlTag1 = "Ignore" + xmlTag;
            string ignoreXmlTag2 = xmlTag + "Ignore";

            if (string.Compare(node.Name, xmlTag, true) != 0 &&
                string.Compare(node.Name, suppressXmlTag1, true) != 0 &&
                string.Compare(node.Name, suppressXmlTag2, true) != 0 &&
                string.Compare(node.Name, ignoreXmlTag1, true) != 0 &&
                string.Compare(node.Name, ignoreXmlTag2, true) != 0)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Sets typeName from "type", falling back to "groupType", before the tag name is tested,
        /// so a caller gets it even when false is returned. The exception is a customType that is
        /// not a CustomType name, which returns false with a null typeName.
        /// </summary>
        public virtual bool MatchXmlTagAndType(XmlNode node, bool topLevel, out TestGroupTypeName typeName)
        {

            string tagTypeAttribute = XmlHelper.GetAttributeString(node, "type");
            if (tagTypeAttribute == null)
            {
                tagTypeAttribute = XmlHelper.GetAttributeString(node, "groupType");
            }

            string customName = XmlHelper.GetAttributeString(node, "customName");
            string customType = XmlHelper.GetAttributeString(node, "customType");
            CustomType customTypeEnum = CustomType.None;
            if (customType != null)
            {
                try
                {
                    customTypeEnum = (CustomType)Enum.Parse(typeof(CustomType), customType);
                  }
                catch
                {
                    typeName = null;
                    return false;
                }
            }
            if (tagTypeAttribute != null)
            {
               typeName = new TestGroupTypeName(tagTypeAttribute, customTypeEnum, customName);
            }
            else
            {
                typeName = null;
            }

            if (!MatchXmlTag(node))
            {
                return false;
            }

            // With a descriptor type, a top-level element must have a type. A type that is present
            // must equal typeAttribute or a non-null AltTestGroupTypeName, and a missing one fails
            // only when typeAlwaysRequired is set. Without a descriptor type, typeAlwaysRequired
            // alone rejects the element.
            if (typeAttribute != null)
            {
                if (topLevel && tagTypeAttribute == null)
                {
                    return false;
                }
                if (tagTypeAttribute != null)
                {
                    if (typeName != typeAttribute)
                    {
                        TestGroupTypeName altType = AltTestGroupTypeName;
                        if (altType == null || typeName != altType)
                        {
                            return false;
                        }
                    }
                }
                else if (typeAlwaysRequired)
                {
                    return false;
                }
            }
            else if (typeAlwaysRequired)
            {
                return false;
            }

            return true;
        }
        /// <summary>
        /// Requires the exact runtime type, so subclasses of nodeType do not match; topLevel is not
        /// consulted.
        /// </summary>
        public virtual bool Match(TestPlanNodeBase node, bool topLevel)
        {
            if (nodeType != node.GetType())
            {
                return false;
            }

            if (node.GetTypeName() != typeAttribute)
            {
                return false;
            }

            return true;
        }
        #endregion
        #region Properties
        public string MenuText { get { return menuText; } }
        public TestGroupTypeName TypeName { get { return typeAttribute; } }
        public TestPlanStructure Structure { get { return structure; } }
        public string Extender { get { return extender; } }
        public abstract bool CanCreate { get; }
        public abstract bool CanUpdate { get; }
        /// <summary>
        /// Null by default, meaning no second group type is accepted.
        /// </summary>
        public virtual TestGroupTypeName AltTestGroupTypeName { get { return null; } }
        /// <summary>
        /// Group type name followed by the tag, such as "X Measurements" for type X.
        /// </summary>
        public virtual string StringDescriptor { get { return TypeName.TypeName + " " + xmlTag; } }
        public virtual string AltStringDescriptor { get { return AltTestGroupTypeName.TypeName + " " + xmlTag; } }
        #endregion

    }
}
