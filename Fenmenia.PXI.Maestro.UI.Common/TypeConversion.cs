using System;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;
using System.Text;

namespace Fenmenia.PXI.Maestro.UI.Common
{
    /// <summary>
    /// Conversions between values and the text stored in XML files (invariant culture, enum member
    /// names) or shown in the GUI (enum members without their prefix or as their EnumText).
    /// Arrays are written as comma separated lists; inside a struct or another array they are
    /// enclosed in braces, "{1.5, 2}". Structs use their own ToString/Parse (see StructHelper).
    /// </summary>
    public static class TypeConversion
    {
        #region Text to value

        /// <summary>
        /// Converts stored text to a value of type t. Enums also take their display text and
        /// numbers; [Flags] enums take comma separated lists.
        /// </summary>
        public static object ConvertStringToType(string s, Type t)
        {
            if (t == typeof(string))
            {
                return s;
            }
            if (t.IsArray)
            {
                Type elementType = t.GetElementType();
                string[] elements = StructHelper.SplitTopLevel(StructHelper.StripBraces(s), ',');
                if (elements.Length == 1 && elements[0].Trim().Length == 0)
                {
                    elements = new string[0];
                }
                Array array = Array.CreateInstance(elementType, elements.Length);
                for (int i = 0; i < elements.Length; i++)
                {
                    array.SetValue(ConvertStringToType(elements[i].Trim(), elementType), i);
                }
                return array;
            }
            if (t.IsEnum)
            {
                return ParseEnum(s, t);
            }
            if (t == typeof(bool))
            {
                return bool.Parse(s.Trim());
            }
            if (t.IsPrimitive)
            {
                return Convert.ChangeType(s.Trim(), t, CultureInfo.InvariantCulture);
            }
            // Structs of the measurement modules bring their own Parse, which also sets their
            // defaults.
            MethodInfo parse = t.GetMethod("Parse", BindingFlags.Public | BindingFlags.Static, null, new Type[] { typeof(string) }, null);
            if (parse != null && parse.ReturnType == t)
            {
                try
                {
                    return parse.Invoke(null, new object[] { s });
                }
                catch (TargetInvocationException e)
                {
                    throw e.InnerException;
                }
            }
            if (typeof(IndexedObjectBase).IsAssignableFrom(t))
            {
                return StructHelper.ConvertStringToIndexedStruct(s, t, null);
            }
            if (t.IsValueType)
            {
                return StructHelper.ConvertStringToStruct(s, t);
            }
            return TypeDescriptor.GetConverter(t).ConvertFromInvariantString(s);
        }

        /// <summary>
        /// Converts text as shown in the GUI back to a value of type t.
        /// </summary>
        public static object ConvertDisplayStringToType(string s, Type t)
        {
            return ConvertStringToType(s, t);
        }

        /// <summary>
        /// Converts v to the type t: enums from their underlying number or text, text through
        /// ConvertStringToType, other values through Convert.ChangeType.
        /// </summary>
        internal static object ChangeType(object v, Type t)
        {
            if (v == null || v.GetType() == t)
            {
                return v;
            }
            if (v is string)
            {
                return ConvertStringToType((string)v, t);
            }
            if (t.IsEnum)
            {
                return Enum.ToObject(t, v);
            }
            return Convert.ChangeType(v, t, CultureInfo.InvariantCulture);
        }

        private static object ParseEnum(string s, Type t)
        {
            string[] parts = t.IsDefined(typeof(FlagsAttribute), false) ? s.Split(',') : new string[] { s };
            long result = 0;
            foreach (string part in parts)
            {
                result |= Convert.ToInt64(ParseEnumMember(part.Trim(), t), CultureInfo.InvariantCulture);
            }
            return Enum.ToObject(t, result);
        }

        /// <summary>
        /// Finds a member by its exact name, its EnumText, its name or its name without prefix
        /// (ignoring case), or its number.
        /// </summary>
        private static object ParseEnumMember(string s, Type t)
        {
            FieldInfo[] fields = t.GetFields(BindingFlags.Public | BindingFlags.Static);
            foreach (FieldInfo field in fields)
            {
                if (field.Name == s)
                {
                    return field.GetValue(null);
                }
            }
            foreach (FieldInfo field in fields)
            {
                EnumTextAttribute text = (EnumTextAttribute)Attribute.GetCustomAttribute(field, typeof(EnumTextAttribute));
                if (text != null && text.Text == s)
                {
                    return field.GetValue(null);
                }
            }
            string prefix = GetPrefix(t);
            foreach (FieldInfo field in fields)
            {
                if (String.Compare(field.Name, s, true, CultureInfo.InvariantCulture) == 0 ||
                    String.Compare(field.Name, prefix + s, true, CultureInfo.InvariantCulture) == 0)
                {
                    return field.GetValue(null);
                }
            }
            long number;
            if (long.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out number))
            {
                return Enum.ToObject(t, number);
            }
            throw new ArgumentException(String.Format("'{0}' is not a value of {1}", s, t.Name));
        }

        #endregion

        #region Value to text

        /// <summary>
        /// Converts a value to the text ConvertStringToType reads back.
        /// </summary>
        public static string ConvertObjectToString(object v)
        {
            return ConvertObjectToString(v, false);
        }

        /// <summary>
        /// A nested array (a struct member or array element) is enclosed in braces.
        /// </summary>
        internal static string ConvertObjectToString(object v, bool nested)
        {
            if (v == null)
            {
                return String.Empty;
            }
            if (v is Array)
            {
                StringBuilder sb = new StringBuilder();
                foreach (object element in (Array)v)
                {
                    if (sb.Length != 0)
                    {
                        sb.Append(", ");
                    }
                    sb.Append(ConvertObjectToString(element, true));
                }
                return nested ? "{" + sb.ToString() + "}" : sb.ToString();
            }
            if (v is double)
            {
                return ((double)v).ToString("R", CultureInfo.InvariantCulture);
            }
            if (v is float)
            {
                return ((float)v).ToString("R", CultureInfo.InvariantCulture);
            }
            if (v is IFormattable && !(v is Enum))
            {
                return ((IFormattable)v).ToString(null, CultureInfo.InvariantCulture);
            }
            return v.ToString();
        }

        /// <summary>
        /// Converts a value to the text shown in the GUI. Enum members show their EnumText, or
        /// their name without the enum's prefix; arrays show their elements separated by commas.
        /// </summary>
        public static string ConvertTypeToDisplayString(object v)
        {
            if (v == null)
            {
                return String.Empty;
            }
            if (v is Enum)
            {
                Type t = v.GetType();
                string[] names = v.ToString().Split(',');
                for (int i = 0; i < names.Length; i++)
                {
                    names[i] = GetMemberDisplayText(t, names[i].Trim());
                }
                return String.Join(", ", names);
            }
            if (v is Array)
            {
                StringBuilder sb = new StringBuilder();
                foreach (object element in (Array)v)
                {
                    if (sb.Length != 0)
                    {
                        sb.Append(", ");
                    }
                    sb.Append(ConvertTypeToDisplayString(element));
                }
                return sb.ToString();
            }
            if (v is IFormattable)
            {
                return ((IFormattable)v).ToString(null, CultureInfo.InvariantCulture);
            }
            return v.ToString();
        }

        /// <summary>
        /// Shows a trace as its first 50 points, "{x, y}, {x, y}, ...". Returns null unless both
        /// axes are arrays.
        /// </summary>
        public static string ConvertTraceToDisplayString(object xAxis, object yAxis)
        {
            Array x = xAxis as Array;
            Array y = yAxis as Array;
            if (x == null || y == null)
            {
                return null;
            }
            int length = Math.Min(x.Length, y.Length);
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < length && i < 50; i++)
            {
                if (sb.Length != 0)
                {
                    sb.Append(", ");
                }
                sb.Append("{" + String.Format(CultureInfo.InvariantCulture, "{0:G6}, {1:G6}", x.GetValue(i), y.GetValue(i)) + "}");
            }
            if (length > 50)
            {
                sb.Append(", ...");
            }
            return sb.ToString();
        }

        /// <summary>
        /// Formats a time span as [h:]mm:ss.fff, or without the milliseconds.
        /// </summary>
        public static string FormatTimeSpan(TimeSpan timeSpan)
        {
            return FormatTimeSpan(timeSpan, true);
        }

        public static string FormatTimeSpan(TimeSpan timeSpan, bool showMilliseconds)
        {
            string sign = timeSpan < TimeSpan.Zero ? "-" : "";
            timeSpan = timeSpan.Duration();
            string s;
            if (timeSpan.TotalHours >= 1)
            {
                s = String.Format("{0}:{1:00}:{2:00}", (int)timeSpan.TotalHours, timeSpan.Minutes, timeSpan.Seconds);
            }
            else
            {
                s = String.Format("{0:00}:{1:00}", timeSpan.Minutes, timeSpan.Seconds);
            }
            if (showMilliseconds)
            {
                s += String.Format(".{0:000}", timeSpan.Milliseconds);
            }
            return sign + s;
        }

        #endregion

        #region Enum helpers

        /// <summary>
        /// The prefix of the enum's PrefixAttribute, or "" without one.
        /// </summary>
        internal static string GetPrefix(Type enumType)
        {
            PrefixAttribute prefix = (PrefixAttribute)Attribute.GetCustomAttribute(enumType, typeof(PrefixAttribute));
            return (prefix == null || prefix.Prefix == null) ? "" : prefix.Prefix;
        }

        private static string GetMemberDisplayText(Type enumType, string name)
        {
            FieldInfo field = enumType.GetField(name, BindingFlags.Public | BindingFlags.Static);
            if (field == null)
            {
                // A number that names no member
                return name;
            }
            EnumTextAttribute text = (EnumTextAttribute)Attribute.GetCustomAttribute(field, typeof(EnumTextAttribute));
            if (text != null)
            {
                return text.Text;
            }
            string prefix = GetPrefix(enumType);
            if (prefix.Length != 0 && name.StartsWith(prefix) && name.Length > prefix.Length)
            {
                return name.Substring(prefix.Length);
            }
            return name;
        }

        #endregion
    }
}
