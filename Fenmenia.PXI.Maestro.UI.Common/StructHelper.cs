using System;
using System.Collections.Generic;
using System.Reflection;

namespace Fenmenia.PXI.Maestro.UI.Common
{
    /// <summary>
    /// Text form of the measurement modules' structs, used by their ToString and Parse:
    /// <list type="bullet">
    /// <item>struct: "{PaRange = 2, HDetRequired = True}" (public properties by name, values as
    /// TypeConversion.ConvertObjectToString writes them, arrays in braces);</item>
    /// <item>indexed struct: "index = value", with two indexes "index0, index1 = value"; without
    /// "index =" the default index is used;</item>
    /// <item>indexed trace: "index = {x, y}, {x, y}, ..." (display only).</item>
    /// </list>
    /// </summary>
    public static class StructHelper
    {
        #region Structs

        public static string ConvertStructToString(object o)
        {
            List<string> members = new List<string>();
            foreach (PropertyInfo property in GetMembers(o.GetType()))
            {
                members.Add(property.Name + " = " + TypeConversion.ConvertObjectToString(property.GetValue(o, null), true));
            }
            return "{" + String.Join(", ", members.ToArray()) + "}";
        }

        /// <summary>
        /// Returns a boxed t with the members named in s set; members not named keep the value of
        /// a new t.
        /// </summary>
        public static object ConvertStringToStruct(string s, Type t)
        {
            object o = Activator.CreateInstance(t);
            string body = StripBraces(s);
            if (body.Trim().Length == 0)
            {
                return o;
            }
            foreach (string member in SplitTopLevel(body, ','))
            {
                int equals = IndexOfTopLevel(member, '=');
                if (equals < 0)
                {
                    throw new FormatException(String.Format("Missing '=' in member '{0}' of {1}", member.Trim(), t.Name));
                }
                string name = member.Substring(0, equals).Trim();
                PropertyInfo property = t.GetProperty(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
                if (property == null)
                {
                    throw new ArgumentException(String.Format("{0} has no member {1}", t.Name, name));
                }
                property.SetValue(o, TypeConversion.ConvertStringToType(member.Substring(equals + 1).Trim(), property.PropertyType), null);
            }
            return o;
        }

        private static List<PropertyInfo> GetMembers(Type t)
        {
            List<PropertyInfo> members = new List<PropertyInfo>();
            foreach (PropertyInfo property in t.GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (property.CanRead && property.CanWrite && property.GetIndexParameters().Length == 0)
                {
                    members.Add(property);
                }
            }
            return members;
        }

        #endregion

        #region Indexed structs and traces

        public static string ConvertIndexedStructToString(object o)
        {
            IndexedObjectBase indexedObject = (IndexedObjectBase)o;
            object[] indexes = IndexedObjectHelper.GetIndexes(indexedObject);
            string[] indexTexts = new string[indexes.Length];
            for (int i = 0; i < indexes.Length; i++)
            {
                indexTexts[i] = TypeConversion.ConvertObjectToString(indexes[i], true);
            }
            return String.Join(", ", indexTexts) + " = " +
                TypeConversion.ConvertObjectToString(IndexedObjectHelper.GetValue(indexedObject), true);
        }

        /// <summary>
        /// Returns a boxed t holding the index(es) and value of s. defaultIndexValue is the index
        /// text used when s holds only the value; when it is null, s must hold the index.
        /// </summary>
        public static object ConvertStringToIndexedStruct(string s, Type t, string defaultIndexValue)
        {
            string indexText = defaultIndexValue;
            string valueText = s;
            int equals = IndexOfTopLevel(s, '=');
            if (equals >= 0)
            {
                indexText = s.Substring(0, equals);
                valueText = s.Substring(equals + 1);
            }
            else if (defaultIndexValue == null)
            {
                throw new FormatException(String.Format("Missing index in '{0}'", s));
            }

            IndexedObjectBase o = (IndexedObjectBase)Activator.CreateInstance(t);
            string[] indexes = SplitTopLevel(indexText, ',');
            for (int i = 0; i < indexes.Length; i++)
            {
                Type indexType = IndexedObjectTypeAttribute.GetIndexType(t, i);
                IndexedObjectHelper.SetIndex(o, i, TypeConversion.ConvertStringToType(indexes[i].Trim(), indexType));
            }
            Type valueType = IndexedObjectTypeAttribute.GetValueType(t);
            IndexedObjectHelper.SetValue(o, TypeConversion.ConvertStringToType(valueText.Trim(), valueType));
            return o;
        }

        public static string ConvertIndexedTraceToString(object o)
        {
            IndexedTrace trace = (IndexedTrace)o;
            return TypeConversion.ConvertObjectToString(trace.Index, true) + " = " +
                TypeConversion.ConvertTraceToDisplayString(trace.XAxis, trace.YAxis);
        }

        #endregion

        #region Text helpers

        /// <summary>
        /// Splits s at each separator that is outside braces.
        /// </summary>
        internal static string[] SplitTopLevel(string s, char separator)
        {
            List<string> parts = new List<string>();
            int depth = 0;
            int start = 0;
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] == '{')
                {
                    depth++;
                }
                else if (s[i] == '}')
                {
                    depth--;
                }
                else if (s[i] == separator && depth == 0)
                {
                    parts.Add(s.Substring(start, i - start));
                    start = i + 1;
                }
            }
            parts.Add(s.Substring(start));
            return parts.ToArray();
        }

        /// <summary>
        /// Removes the braces around s when they enclose all of it.
        /// </summary>
        internal static string StripBraces(string s)
        {
            string trimmed = s.Trim();
            if (trimmed.StartsWith("{") && IndexOfClosingBrace(trimmed) == trimmed.Length - 1)
            {
                return trimmed.Substring(1, trimmed.Length - 2);
            }
            return s;
        }

        private static int IndexOfClosingBrace(string s)
        {
            int depth = 0;
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] == '{')
                {
                    depth++;
                }
                else if (s[i] == '}' && --depth == 0)
                {
                    return i;
                }
            }
            return -1;
        }

        private static int IndexOfTopLevel(string s, char c)
        {
            string[] parts = SplitTopLevel(s, c);
            return parts.Length > 1 ? parts[0].Length : -1;
        }

        #endregion
    }
}
