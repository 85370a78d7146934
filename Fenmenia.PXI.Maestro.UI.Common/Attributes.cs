using System;

namespace Fenmenia.PXI.Maestro.UI.Common
{
    /// <summary>
    /// The prefix every member name of an enum starts with; it is left out of the display text
    /// ("afPt_rtMinHold" shows as "MinHold"). An empty prefix shows the names unchanged.
    /// </summary>
    [AttributeUsage(AttributeTargets.Enum)]
    public class PrefixAttribute : Attribute
    {
        private string prefix;

        public PrefixAttribute(string prefix)
        {
            this.prefix = prefix;
        }

        public string Prefix
        {
            get { return prefix; }
        }
    }

    /// <summary>
    /// Display text of an enum member, used in place of its name.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class EnumTextAttribute : Attribute
    {
        private string text;

        public EnumTextAttribute(string text)
        {
            this.text = text;
        }

        public string Text
        {
            get { return text; }
        }
    }

    /// <summary>
    /// Label of an enum member in the test setting property grid.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class GUIDisplayTextAttribute : Attribute
    {
        private string text;

        public GUIDisplayTextAttribute(string text)
        {
            this.text = text;
        }

        public string Text
        {
            get { return text; }
        }
    }

    /// <summary>
    /// On a Units member: whether values in that unit may be shown rescaled, and the range of
    /// multipliers allowed for that.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class AllowScalingAttribute : Attribute
    {
        private bool allowScaling;
        private Multiplier minMultiplier;
        private Multiplier maxMultiplier;

        public AllowScalingAttribute(bool allowScaling, Multiplier minMultiplier, Multiplier maxMultiplier)
        {
            this.allowScaling = allowScaling;
            this.minMultiplier = minMultiplier;
            this.maxMultiplier = maxMultiplier;
        }

        public bool AllowScaling
        {
            get { return allowScaling; }
        }

        public Multiplier MinMultiplier
        {
            get { return minMultiplier; }
        }

        public Multiplier MaxMultiplier
        {
            get { return maxMultiplier; }
        }
    }

    /// <summary>
    /// Types of the index(es) and of the value of an indexed struct (IndexedObject with one index,
    /// DoubleIndexedObject with two). The struct's Index/Value setters unbox exactly these types.
    /// </summary>
    [AttributeUsage(AttributeTargets.Struct | AttributeTargets.Class)]
    public class IndexedObjectTypeAttribute : Attribute
    {
        private Type[] indexTypes;
        private Type valueType;

        public IndexedObjectTypeAttribute(Type indexType, Type valueType)
        {
            this.indexTypes = new Type[] { indexType };
            this.valueType = valueType;
        }

        public IndexedObjectTypeAttribute(Type index0Type, Type index1Type, Type valueType)
        {
            this.indexTypes = new Type[] { index0Type, index1Type };
            this.valueType = valueType;
        }

        /// <summary>
        /// Type of index number indexNumber (0 for the first) of the indexed struct type.
        /// </summary>
        public static Type GetIndexType(Type indexedStructType, int indexNumber)
        {
            return Get(indexedStructType).indexTypes[indexNumber];
        }

        /// <summary>
        /// Type of the value of the indexed struct type.
        /// </summary>
        public static Type GetValueType(Type indexedStructType)
        {
            return Get(indexedStructType).valueType;
        }

        private static IndexedObjectTypeAttribute Get(Type indexedStructType)
        {
            object[] attributes = indexedStructType.GetCustomAttributes(typeof(IndexedObjectTypeAttribute), false);
            if (attributes.Length == 0)
            {
                throw new ArgumentException(String.Format("{0} has no IndexedObjectType attribute", indexedStructType.FullName));
            }
            return (IndexedObjectTypeAttribute)attributes[0];
        }
    }
}
