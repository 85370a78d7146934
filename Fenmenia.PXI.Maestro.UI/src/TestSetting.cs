/*
 * Holds one named setting value of a test plan node. It loads the value from a Setting XML
 * element, exposes it to the property grid, writes it back to XML and checks indexed arrays for
 * duplicate indexes. The name is matched case-insensitively against the structure's setting
 * definitions. A matched definition fixes the value's type; an unmatched name is kept as a string,
 * or as a string array. A null stored value stands for "use the default": Value then asks the
 * owner for a default unless a related setting in the same parent has a value, and assigning a
 * non-null value clears those related settings.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Collections;
using System.Reflection;

namespace Fenmenia.PXI.Maestro.UI
{
    using Fenmenia.PXI.Maestro.UI.Common;

    class TestSetting
    {
        private string name;
        /// <summary>
        /// Null means no explicit value was given; the Value and InternalValue getters then fall
        /// back to defaults.
        /// </summary>
        private object value;
        /// <summary>
        /// Stays null when the name matches none of the valid settings; many members then fall back
        /// to string type, null metadata or a "*" display name.
        /// </summary>
        private TestPlanStructure.SettingDefinition settingDefinition;
        private TestPlanNodeBase owner;
        /// <summary>
        /// Its Settings list is scanned to find the related settings that are cleared, or that
        /// suppress defaults.
        /// </summary>
        private TestSettings parent;

        /// <summary>
        /// Starts with no explicit value, so Value yields the owner's default until something is
        /// assigned.
        /// </summary>
        public TestSetting(TestPlanStructure.SettingDefinition setting, TestPlanNodeBase owner, TestSettings parent)
        {
            this.owner = owner;
            this.parent = parent;
            name = setting.Name;
            settingDefinition = setting;
            value = null;
        }

        public TestSetting(System.Xml.XmlNode settingNode, TestPlanNodeBase owner, List<TestPlanStructure.SettingDefinition> validSettings,
            TestPlanStructure.SettingDefinition.Usage usage, TestSettings parent, TestPlanLoader loader)
            : this(settingNode, null, owner, validSettings, usage, parent, loader)
        {
        }

        /// <summary>
        /// An explicit name overrides the XML name attribute. The missing-name and wrong-usage
        /// checks run before the try below, so those errors throw to the caller instead of being
        /// logged.
        /// </summary>
        public TestSetting(System.Xml.XmlNode settingNode, string name, TestPlanNodeBase owner, List<TestPlanStructure.SettingDefinition> validSettings,
            TestPlanStructure.SettingDefinition.Usage usage, TestSettings parent, TestPlanLoader loader)
        {
            this.owner = owner;
            this.parent = parent;

            if (name == null)
            {
                this.name = XmlHelper.GetAttributeString(settingNode, "name");

                if (this.name == null)
                {
                    throw new ApplicationException("Missing name attribute for Setting tag");
                }
            }
            else
            {
                this.name = name;
            }

            settingDefinition = null;

            bool bSingleValue = false;
            bool bArrayValue = false;
            List<TestPlanStructure.IndexDefinition> indexedStructIndexInfo = null;
            Type indexedStructType = typeof(string);

            // The first definition whose name matches, ignoring case, wins, and the stored name
            // takes that definition's spelling, so a file's "TIMEOUT" would be saved with the
            // definition's own casing.
            foreach (TestPlanStructure.SettingDefinition tstSetting in validSettings)
            {
                if (string.Compare(tstSetting.Name, this.name, true) == 0)
                {
                    settingDefinition = tstSetting;

                    //Case correct the name
                    this.name = settingDefinition.Name;
                    break;
                }
            }

            if (settingDefinition != null)
            {
                // SettingUsage is a flag set; the setting is accepted if it shares at least one
                // flag with the context being loaded.
                if ((settingDefinition.SettingUsage & usage) == 0)
                {
                    throw new ApplicationException(string.Format("Setting ({0}) is not valid in {1} context", this.name, usage));
                }

                // For array definitions the element type drives parsing: typed array elements, or
                // IndexedObjectBase payloads when index definitions apply.
                if (settingDefinition.Type.IsArray == true)
                {
                    bArrayValue = true;

                    indexedStructType = settingDefinition.Type.GetElementType();
                    indexedStructIndexInfo = settingDefinition.Indexes;

                    // Index info only applies to element types derived from IndexedObjectBase
                    if (indexedStructIndexInfo != null)
                    {
                        if (typeof(IndexedObjectBase).IsAssignableFrom(indexedStructType) == false)
                        {
                            indexedStructIndexInfo = null;
                        }
                    }
                }
                else
                {
                    bSingleValue = true;
                }
            }
            else
            {
                // With no definition, both forms are tried: a scalar string first, then an Array
                // child if no scalar text was found.
                bSingleValue = true;
                bArrayValue = true;
            }

            try
            {
                ArrayList values = null;

                if (bSingleValue == true)
                {
                    Type objectType = null;
                    if (settingDefinition != null) objectType = settingDefinition.Type;

                    // Value types that are neither enums nor primitives are read as structs from
                    // exactly one child element, which LoadElementValueFromXml expects to be a
                    // Struct tag.
                    if ((objectType != null) && (objectType.IsValueType)
                        && (!objectType.IsEnum) && (!objectType.IsPrimitive))
                    {
                        // Load a struct
                        if (settingNode.ChildNodes.Count != 1)
                            throw new ApplicationException("Struct child node expected");

                        value = LoadElementValueFromXml(settingNode.ChildNodes[0], objectType);
                    }
                    else
                    {
                        // A value attribute takes precedence over the element's text body.
                        string settingValue = XmlHelper.GetAttributeString(settingNode, "value");
                        if (settingValue == null)
                        {
                            // Use the tag body instead
                            settingValue = XmlHelper.GetValue(settingNode);
                        }

                        if (settingValue != null)
                        {
                            // A scalar was found, so an undefined setting skips the Array parsing
                            // below.
                            bArrayValue = false;
                            if (settingDefinition != null)
                            {
                                value = TypeConversion.ConvertStringToType(settingValue, settingDefinition.Type);
                            }
                            else
                            {
                                value = settingValue;
                            }
                        }
                        else
                        {
                            // For string or undefined settings an empty element yields an empty
                            // string. Other types keep a null value and fall through to the
                            // missing-value error below.
                            if ((settingDefinition == null) || (settingDefinition.Type == typeof(string)))
                            {
                                // it is valid to store a 'null' string
                                value = string.Empty;
                            }
                        }
                    }
                }

                // For an undefined setting with no scalar text, an Array child here replaces the
                // empty string with a string array.
                if (bArrayValue == true)
                {
                    values = new ArrayList();
                    foreach (XmlNode node in settingNode.ChildNodes)
                    {
                        // Only children named Array (in any case) are read; other child elements
                        // are ignored.
                        if (string.Compare(node.Name, "Array", true) == 0)
                        {
                            foreach (XmlNode arrNode in node.ChildNodes)
                            {
                                object val = null;
                                if (indexedStructIndexInfo != null)
                                {
                                    // This is a payload array
                                    val = LoadIndexedValueFromXml(arrNode, indexedStructType, indexedStructIndexInfo);
                                }
                                else
                                {
                                    // Just a regular value
                                    val = LoadElementValueFromXml(arrNode, indexedStructType);
                                }

                                // LoadElementValueFromXml returns null for element tags other than
                                // Struct and Value, so such elements are dropped from the array.
                                if (val != null)
                                {
                                    values.Add(val);
                                }
                            }

                            // The size attribute is looked up on the setting element; a missing or
                            // unparsable size leaves the parsed element count as the size.
                            string strArraySize = XmlHelper.GetAttributeString(settingNode, "size");
                            int arraySize = values.Count; // sensible defaults...
                            if (strArraySize != null)
                            {
                                try
                                {
                                    arraySize = int.Parse(strArraySize);
                                }
                                catch
                                {
                                    arraySize = values.Count;
                                }
                            }

                            // Extra elements are only ever cut, never padded. For example, size 2
                            // with three parsed elements removes the third and logs one error for
                            // it.
                            while (values.Count > arraySize)
                            {
                                values.RemoveAt(arraySize);
                                loader.LogError(new TestPlanNodeBase.TestPlanNodeError(string.Format("Array Size mismatch for Setting ({0}) - truncated", this.name), owner));
                            }

                            // ToArray builds a typed array of the element type, for example int[]
                            // rather than object[], or string[] for undefined settings.
                            this.value = values.ToArray(indexedStructType);
                        }
                    }
                }

                // values is non-null whenever array parsing ran, so this error fires only on the
                // scalar path. An example is an int setting whose element has no value attribute
                // and no text.
                if ((value == null) && (values == null))
                {
                    loader.LogError(new TestPlanNodeBase.TestPlanNodeError(string.Format("Missing Value for Setting ({0})", this.name), owner));
                }

                // An explicit value read from the file clears related settings already present in
                // the parent, so of two related settings in one file the later one wins. Clearing
                // goes through the Value setter, which also marks the related setting's owner
                // modified.
                if ((settingDefinition != null) && (value != null))
                {
                    List<TestPlanStructure.SettingDefinition> relatedSettings = settingDefinition.RelatedSettings;
                    if (relatedSettings != null)
                    {
                        foreach (TestPlanStructure.SettingDefinition relSetting in relatedSettings)
                        {
                            foreach (TestSetting reloadSetting in this.parent.Settings)
                            {
                                if (reloadSetting.SettingDefinition == relSetting)
                                {
                                    reloadSetting.Value = null;
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception error)
            {
                // Conversion and struct errors inside the try are logged rather than thrown, and
                // value keeps whatever was assigned before the failure, possibly null.
                loader.LogError(new TestPlanNodeBase.TestPlanNodeError(string.Format("Error parsing value for Setting {0}: {1}",
                    this.name, error.Message), owner));
            }
        }

        /// <summary>
        /// Builds one value from a Struct or Value element. A struct is created through a
        /// constructor taking bool, called with true, when one exists; otherwise, or if that call
        /// reports a missing method, the parameterless form is used. Its members are then set from
        /// named Value children. Any other tag name returns null.
        /// </summary>
        private object LoadElementValueFromXml(XmlNode node, Type objectType)
        {
            if (string.Compare(node.Name, "Struct", true) == 0)
            {
                // Load a structure
                object returnObj = null;

                if (objectType.GetConstructor(new Type[] { typeof(bool) }) != null)
                {
                    try
                    {
                        returnObj = Activator.CreateInstance(objectType, new object[] { true });
                    }
                    catch (MissingMethodException)
                    {
                        returnObj = Activator.CreateInstance(objectType);
                    }
                }
                else
                {
                    returnObj = Activator.CreateInstance(objectType);
                }

                foreach (XmlNode aNode in node.ChildNodes)
                {
                    string name =
                        XmlHelper.GetAttributeString(aNode, "name");

                    if (name == null)
                        throw new ApplicationException("Missing name for struct member");

                    // Only non-public instance fields are searched, ignoring case, matching the
                    // fields CreateXmlValue writes; a name naming a public field fails to resolve
                    // and throws.
                    FieldInfo memberInfo = objectType.GetField(name,
                        BindingFlags.IgnoreCase | BindingFlags.Instance | BindingFlags.NonPublic);

                    if (memberInfo == null)
                        throw new ApplicationException(string.Format("Cannot resolve struct member {0}", name));

                    // NonSerialized fields are skipped on load just as CreateXmlValue skips them
                    // on save.
                    if (memberInfo.GetCustomAttributes(typeof(System.NonSerializedAttribute), false).Length > 0)
                        continue;

                    string strValue = XmlHelper.GetValue(aNode);

                    // A missing member text is tolerated only for string fields; any other field
                    // type throws.
                    if ((strValue == null) && (memberInfo.FieldType.Equals(typeof(string)) == false))
                        throw new ApplicationException(string.Format("Missing value for struct member {0}", name));

                    object objValue = TypeConversion.ConvertStringToType(strValue,
                       memberInfo.FieldType);

                    try
                    {
                        // returnObj holds a boxed struct, so SetValue updates that box, and the
                        // changes survive in the returned object.
                        memberInfo.SetValue(returnObj, objValue);
                    }
                    catch
                    {
                        throw new ApplicationException(string.Format("Error setting struct member {0}", name));
                    }
                }

                return returnObj;
            }
            else if (string.Compare(node.Name, "Value", true) == 0)
            {
                string strValue =
                     XmlHelper.GetValue(node);

                if (strValue == null)
                    throw new ApplicationException("Missing value in array");

                return TypeConversion.ConvertStringToType(strValue, objectType);
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Builds one IndexedObjectBase payload. Each index is read from the attribute named by its
        /// IndexDefinition and converted to the type declared for that position. The element itself
        /// is then parsed as the datum value. For example, an element such as a Value tag carrying
        /// a channel attribute of 3 and text 1.5 yields index 3 with value 1.5, given an index
        /// named channel.
        /// </summary>
        private object LoadIndexedValueFromXml(XmlNode node, Type indexedStructType, List<TestPlanStructure.IndexDefinition> indexDefinition)
        {
            List<object> indexes = new List<object>();

            for (int i = 0; i < indexDefinition.Count; i++)
            {
                TestPlanStructure.IndexDefinition index = indexDefinition[i];

                // Every defined index must be present on the element, or the whole setting's load
                // fails and is logged by the caller's catch.
                string strIndex = XmlHelper.GetAttributeString(node, index.IndexName);
                if (strIndex == null)
                {
                    throw new ApplicationException(string.Format("Missing {0} value", index.IndexName));
                }

                Type indexType = IndexedObjectTypeAttribute.GetIndexType(indexedStructType, i);

                // Convert the string representation to the actual struct index type
                indexes.Add(TypeConversion.ConvertStringToType(strIndex, indexType));
            }

            Type datumType = IndexedObjectTypeAttribute.GetValueType(indexedStructType);
            object val = LoadElementValueFromXml(node, datumType);

            IndexedObjectBase pld = Activator.CreateInstance(indexedStructType) as IndexedObjectBase;
            for (int i = 0; i < indexes.Count; ++i)
            {
                IndexedObjectHelper.SetIndex(pld, i, indexes[i]);
            }
            // val can be null here when the element is neither Struct nor Value, since
            // LoadElementValueFromXml returns null for other tags.
            IndexedObjectHelper.SetValue(pld, val);

            return pld;
        }
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        /// <summary>
        /// Undefined settings are always treated as strings.
        /// </summary>
        public Type Type
        {
            get
            {
                if (settingDefinition != null)
                {
                    return settingDefinition.Type;
                }
                else
                {
                    return typeof(string);
                }
            }
        }

        /// <summary>
        /// Returns the explicit value if there is one. Otherwise it returns null as soon as any
        /// related setting's InternalValue is non-null, where that is its own explicit value or its
        /// default, and the owner's default only when none is. For example, with two related
        /// settings where one holds 5, the other reads null instead of its default. InternalValue
        /// is used for the check because it does not consult related settings, so mutually related
        /// settings cannot recurse.
        /// </summary>
        public object Value
        {
            get
            {
                if (value != null)
                {
                    return value;
                }
                if (settingDefinition == null)
                {
                    return null;
                }
                List<TestPlanStructure.SettingDefinition> relatedSettings = settingDefinition.RelatedSettings;
                if (relatedSettings != null)
                {
                    foreach (TestPlanStructure.SettingDefinition relSetting in relatedSettings)
                    {
                        foreach (TestSetting tstSetting in this.parent.Settings)
                        {
                            if (tstSetting.SettingDefinition == relSetting &&
                                tstSetting.InternalValue != null)
                            {
                                return null;
                            }
                        }
                    }
                }
                return owner.GetDefaultValue(settingDefinition);
            }
            set
            {
                // Any assignment, including null, marks the owner modified.
                this.value = value;

                owner.SetModified(true);

                // Only a non-null assignment clears related settings. Those are cleared with null,
                // which does not trigger further clearing, so the cascade stops after one level.
                if ((settingDefinition != null) && (this.value != null))
                {
                    List<TestPlanStructure.SettingDefinition> relatedSettings = settingDefinition.RelatedSettings;
                    if (relatedSettings != null)
                    {
                        foreach (TestPlanStructure.SettingDefinition relSetting in relatedSettings)
                        {
                            foreach (TestSetting tstSetting in this.parent.Settings)
                            {
                                if (tstSetting.SettingDefinition == relSetting)
                                {
                                    tstSetting.Value = null;
                                    break;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Like Value but ignoring related settings: the explicit value, else the owner's default,
        /// else null for undefined settings.
        /// </summary>
        public object InternalValue
        {
            get
            {
                if (value != null)
                {
                    return value;
                }
                if (settingDefinition == null)
                {
                    return null;
                }
                return owner.GetDefaultValue(settingDefinition);
            }
        }

        /// <summary>
        /// True only for an explicit value; a value that comes from a default does not count.
        /// </summary>
        public bool HasValue
        {
            get { return value != null; }
        }

        public string Category
        {
            get
            {
                if (settingDefinition != null)
                {
                    return settingDefinition.Category;
                }

                return null;
            }
        }

        public string Description
        {
            get
            {
                if (settingDefinition != null)
                {
                    return settingDefinition.Description;
                }
                return null;
            }
        }

        /// <summary>
        /// Falls back to Name when the definition has no display name. When units are defined, it
        /// appends the multiplier and units in parentheses, each as text from its TypeConverter.
        /// Undefined settings are shown with a leading "*".
        /// </summary>
        public string DisplayName
        {
            get
            {
                if (settingDefinition != null)
                {
                    string displayName = settingDefinition.DisplayName;
                    if ((displayName == null) || (displayName.Length == 0))
                    {
                        displayName = Name;
                    }
                    if (settingDefinition.Units != Units.None)
                    {
                        System.ComponentModel.TypeConverter unitsConverter = System.ComponentModel.TypeDescriptor.GetConverter(settingDefinition.Units);
                        System.ComponentModel.TypeConverter multiplierConverter = System.ComponentModel.TypeDescriptor.GetConverter(settingDefinition.Multiplier);
                        displayName += string.Format(" ({0}{1})", multiplierConverter.ConvertToString(settingDefinition.Multiplier),
                            unitsConverter.ConvertToString(settingDefinition.Units));
                    }
                    return displayName;
                }
                return "*" + Name;
            }
        }

        public TestPlanNodeBase Owner
        {
            get { return owner; }
        }

        public TestPlanStructure.SettingDefinition SettingDefinition
        {
            get { return settingDefinition; }
        }

        public bool LogSettingToResults
        {
            // Undefined settings are never logged to results.
            get { return (settingDefinition != null) && (settingDefinition.LogToResultWriter == true); }
        }

        /// <summary>
        /// Returns null when there is no explicit value, unless copyAllSettings is set and Value
        /// yields a non-null default, so callers must handle a null element. autoDisableXmlTag is
        /// not used. GUI settings are written under a GUISetting tag instead of Setting.
        /// </summary>
        public System.Xml.XmlElement CreateXml(System.Xml.XmlDocument document, bool copyAllSettings, bool autoDisableXmlTag)
        {
            string tagName = "Setting";

            if (settingDefinition != null)
            {
                if (settingDefinition.IsGuiSetting)
                {
                    tagName = "GUISetting";
                }
            }

            XmlElement settingNode = document.CreateElement(tagName);

            XmlAttribute newAttribute = document.CreateAttribute("name");
            newAttribute.Value = name;
            settingNode.Attributes.Append(newAttribute);

            object toSave = value;

            if (toSave == null)
            {
                if (copyAllSettings == true)
                {
                    toSave = Value;
                }

                if (toSave == null)
                {
                    return null;
                }
            }

            // Arrays are written as an Array child holding one element per item, with the item
            // count in its size attribute.
            if (toSave.GetType().IsArray == true)
            {
                XmlElement arrayNode =
                    document.CreateElement("Array");

                XmlAttribute newSizeAttribute =
                    document.CreateAttribute("size");

                newSizeAttribute.Value =
                    ((Array)toSave).Length.ToString();

                arrayNode.Attributes.Append(newSizeAttribute);

                bool isIndexed = (settingDefinition != null) &&
                    (settingDefinition.Indexes != null);

                // Inside this loop value is the array element, shadowing the field of the same
                // name.
                foreach (object value in ((Array)toSave))
                {
                    XmlNode arrayValue;

                    // Indexed payloads are written as the datum's Value or Struct element, with
                    // one attribute per index definition; this is the shape
                    // LoadIndexedValueFromXml reads back.
                    if (isIndexed && typeof(IndexedObjectBase).IsAssignableFrom(value.GetType()))
                    {
                        // Save a struct that also has indexes
                        arrayValue = CreateXmlValue(document,
                            IndexedObjectHelper.GetValue(value as Fenmenia.PXI.Maestro.UI.Common.IndexedObjectBase), true);

                        object[] indexes =
                            IndexedObjectHelper.GetIndexes(value as Fenmenia.PXI.Maestro.UI.Common.IndexedObjectBase);

                        // Loops over the definition's index count, so each payload must report at
                        // least that many indexes.
                        for (int i = 0; i < settingDefinition.Indexes.Count; i++)
                        {
                            TestPlanStructure.IndexDefinition indexDefinition =
                                settingDefinition.Indexes[i];

                            XmlAttribute indexAttribute =
                                document.CreateAttribute(indexDefinition.IndexName);

                            // Write out useful string representation of the index
                            indexAttribute.Value = TypeConversion.ConvertObjectToString(indexes[i]);

                            arrayValue.Attributes.Append(indexAttribute);
                        }
                    }
                    else
                    {
                        // Save just a regular array element
                        arrayValue = CreateXmlValue(document, value, true);
                    }

                    arrayNode.AppendChild(arrayValue);
                }

                settingNode.AppendChild(arrayNode);
            }
            else
            {
                // A scalar becomes bare text inside the setting element, or a single Struct child;
                // these match the two scalar forms the loader accepts.
                settingNode.AppendChild(CreateXmlValue(document, toSave, false));
            }

            return settingNode;
        }

        /// <summary>
        /// Structs become a Struct element with one named Value child per non-public instance field
        /// that is not NonSerialized. Other values become a Value element inside arrays, or a bare
        /// text node for a scalar.
        /// </summary>
        private System.Xml.XmlNode CreateXmlValue(System.Xml.XmlDocument document, object v, bool isArrayElement)
        {
            Type type = v.GetType();
            if ((type.IsValueType) && (!type.IsEnum) && (!type.IsPrimitive))
            {
                // This object is some structure - write out its members
                XmlElement structVal =
                    document.CreateElement("Struct");

                FieldInfo[] fields = type.GetFields(BindingFlags.Instance | BindingFlags.NonPublic);
                foreach (FieldInfo field in fields)
                {
                    if (field.GetCustomAttributes(typeof(System.NonSerializedAttribute), false).Length > 0)
                        continue;

                    XmlElement member =
                        document.CreateElement("Value");

                    XmlAttribute memberName =
                        document.CreateAttribute("name");

                    memberName.Value = field.Name;

                    member.Attributes.Append(memberName);

                    XmlText memberValue =
                        document.CreateTextNode(TypeConversion.ConvertObjectToString(field.GetValue(v)));

                    member.AppendChild(memberValue);

                    structVal.AppendChild(member);
                }
                return structVal;
            }
            else
            {
                if (isArrayElement)
                {
                    XmlElement value =
                        document.CreateElement("Value");

                    value.AppendChild(document.CreateTextNode(TypeConversion.ConvertObjectToString(v)));

                    return value;
                }
                else
                {
                    return document.CreateTextNode(TypeConversion.ConvertObjectToString(v));
                }
            }
        }
        /// <summary>
        /// Only explicit array values with index definitions are checked; any other value passes.
        /// Each payload's indexes are compared position by position with those of every earlier
        /// payload. For example, indexes (1,2), (1,3), (1,2) report the third as "Duplicate Index:
        /// 1, 2" and return false. Every repeat of a tuple is reported separately.
        /// </summary>
        public bool Validate(ErrorLogForm errorLogForm)
        {
            bool returnValue = true;
            if ((value != null) && (value.GetType().IsArray == true))
            {
                bool isIndexed = (settingDefinition != null) && (settingDefinition.Indexes != null);
                if (isIndexed)
                {
                    List<object[]> used_indexes = new List<object[]>();

                    foreach (object val in ((Array)value))
                    {
                        // Elements that are not IndexedObjectBase payloads are skipped and never
                        // enter the uniqueness check.
                        if (typeof(IndexedObjectBase).IsAssignableFrom(val.GetType()))
                        {
                            // Payload Type Indexed Array
                            object[] indexes =
                                IndexedObjectHelper.GetIndexes(val as Fenmenia.PXI.Maestro.UI.Common.IndexedObjectBase);

                            // Check for uniqueness
                            bool duplicate = false;
                            foreach (object[] testArray in used_indexes)
                            {
                                bool mismatch = false;
                                // The comparison runs over the earlier tuple's length, so tuples
                                // are assumed to have the same number of indexes.
                                for (int i = 0; i < testArray.Length; i++)
                                {
                                    if (!testArray[i].Equals(indexes[i]))
                                    {
                                        mismatch = true;
                                        break;
                                    }
                                }

                                if (!mismatch)
                                {
                                    duplicate = true;
                                    break;
                                }
                            }

                            if (duplicate == true)
                            {
                                returnValue = false;
                                string indexVal = indexes[0].ToString();
                                for (int i = 1; i < indexes.Length; i++)
                                    indexVal += string.Format(", {0}", indexes[i]);
                                string message =
                                    string.Format("ERROR: {0}: Duplicate Index: {1}", DisplayName, indexVal);
                                errorLogForm.AddError(new TestPlanNodeBase.TestPlanNodeError(message, owner));
                            }

                            used_indexes.Add(indexes);
                        }
                    }
                }
            }
            return returnValue;
        }
    }
}
