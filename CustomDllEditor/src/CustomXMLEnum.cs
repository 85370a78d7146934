/*
 * Defines flag and plain enumerations, and static helpers that parse enum names from text,
 * classify a Type value by testing its bits, and convert Type to and from text. In that text an
 * array is written as a base name followed by "[]". Each listed array variant is its base bit ORed
 * with Array, which TypeFromString and TypeToString rely on.
 */
using System;
using System.Xml.Schema;

namespace CustomDllEditor
{
    public class CustomXMLEnum
    {
        /// <summary>
        /// Flags can be combined, e.g. TestGroup | TestPoint = 0x0003, which ParseFlagEnum builds
        /// from "TestGroup, TestPoint".
        /// </summary>
        [Flags]
        public enum Usage : uint
        {
            NotSet = 0,
            TestGroup = 0x0001,
            TestPoint = 0x0002
        }

        [Flags]
        public enum ResultTypes : uint
        {
            None = 0,
            Live = 0x0001,
            Min = 0x0002,
            Max = 0x0004,
            AbsMin = 0x0008,
            AbsMax = 0x0010,
            Average = 0x0020,
            StdDev = 0x0040
        }

        public enum ResultIndexType
        {
            NoIndex         = 0,
            SingleIndex     = 1,
            DoubleIndex     = 2
        }

        /// <summary>
        /// Low bits name a base type and 0x0400 marks an array, so Int32Array is 0x0004 | 0x0400 =
        /// 0x0404; the last three members are masks for the IsType checks, and FloatingType also
        /// covers Trace.
        /// </summary>
        [Flags]
        public enum Type : uint
        {
            NotSet          = 0,
            Int16           = 0x0001,
            UInt16          = 0x0002,
            Int32           = 0x0004,
            UInt32          = 0x0008,
            Int64           = 0x0010,
            UInt64          = 0x0020,
            Real32          = 0x0040,
            Real64          = 0x0080,
            Boolean         = 0x0100,
            Enum            = 0x0200,
            Array           = 0x0400,
            String          = 0x0800,
            Trace           = 0x1000,
            Int16Array      = Int16 | Array,
            UInt16Array     = UInt16 | Array,
            Int32Array      = Int32 | Array,
            UInt32Array     = UInt32 | Array,
            Int64Array      = Int64 | Array,
            UInt64Array     = UInt64 | Array,
            Real32Array     = Real32 | Array,
            Real64Array     = Real64 | Array,
            BooleanArray    = Boolean | Array,
            EnumArray       = Enum | Array,
            IntegerType     = Int16 | UInt16 | Int32 | UInt32 | Int64 | UInt64,
            NumberType      = IntegerType | Real64 | Real32,
            FloatingType    = Real32 | Real64 | Trace
        }

        public enum ExecutionModel
        {
            Sequential = 0,
            Parallel = 1
        }

        public enum ModuleType
        {
            Measurement = 0,
            System = 1
        }

        // utility functions
        public static T ParseEnum<T>(string value)
        {
            // Matching is case-sensitive; an unknown name makes Enum.Parse throw.
            return (T)Enum.Parse(typeof(T), value, false);
        }

        public static bool TryParse<T>(string value, out T enumValue)
        {
            /// Use this function insead of parseEnum when checking an input beforehand.
            /// If passed value does not match any of the enum options false will be returned.
            /// Otherwise true will be returned and enumValue will contain the return enum option.
            if(Enum.IsDefined(typeof(T), value))
            {
                // IsDefined matches only one exact member name, so combined text such as "Live,
                // Max" or numeric text takes the false branch.
                enumValue = ParseEnum<T>(value);
                return true;
            }
            //return the first enum
            enumValue = (T)(Enum.GetValues(typeof(T)).GetValue(0));
            // GetValues is sorted by value, so enumValue becomes the lowest member (NotSet for
            // Type); callers must use the return value, not enumValue, to detect failure.
            return false;
        }
        
        public static uint ParseFlagEnum<T>(string value)
        {
            uint flagValue = 0;
            // "Live, Max" splits into "Live" and " Max", and Trim drops the space; an empty
            // segment, as in "Live,,Max", throws in ParseEnum.
            string[] names = value.Split(new char[] { ',' });
            foreach (string name in names)
            {
                // ChangeType yields the member's underlying number, so "Live, Max" ORs to 0x0001 |
                // 0x0004 = 0x0005.
                uint intValue = (uint)Convert.ChangeType(ParseEnum<T>(name.Trim()), typeof(uint));
                flagValue |= intValue;
            }
            return flagValue;
        }

        public static bool IsTypeArray(Type value)
        {
            return ((value & Type.Array) == Type.Array);
        }

        public static bool IsTypeString(Type value)
        {
            return ((value & Type.String) == Type.String);
        }

        public static bool IsTypeTrace(Type value)
        {
            return ((value & Type.Trace) == Type.Trace);
        }

        public static bool IsTypeEnum(Type value)
        {
            return ((value & Type.Enum) == Type.Enum);
        }

        public static bool IsTypeInteger(Type value)
        {
            // Any integer bit counts, so Int32Array is also reported as integer; pair this with
            // IsTypeArray to tell arrays apart.
            return ((value & Type.IntegerType) != 0);
        }

        public static bool IsTypeFloating(Type value)
        {
            return ((value & Type.FloatingType) != 0);
        }

        public static bool IsTypeScalar(Type value)
        {
            // NotSet, Boolean and Enum pass as scalar, because only the Array, String and Trace
            // bits are excluded.
            return (!IsTypeArray(value) && !IsTypeString(value) && !IsTypeTrace(value));
        }

        public static bool IsTypeNumber(Type value)
        {
            return ((value & Type.NumberType) != 0);
        }

        public static bool IsTypeBoolean(Type value)
        {
            return ((value & Type.Boolean) == Type.Boolean);
        }

        public static bool IsTypeReal32(Type value)
        {
            return ((value & Type.Real32) == Type.Real32);
        }

        public static Type TypeFromString(string value)
        {
            // Null or empty text yields NotSet, but text of only spaces throws.
            if (string.IsNullOrEmpty(value))
                return Type.NotSet;

            string trimmedValue = value.Trim();
            if (trimmedValue.Length == 0)
                throw new ArgumentException("Empty type name");

            // try matching with a single type
            Type returnValue;
            // Exact names are tried first, so "Int32Array" resolves here without the [] path.
            if (TryParse<Type>(trimmedValue, out returnValue))
                return returnValue;

            // check fo []
            if (trimmedValue.EndsWith("[]"))
            {
                // "Int32[]" gives "Int32", which becomes Int32Array; "Int32[][]" leaves "Int32[]",
                // which is no member name and throws.
                string typeOnly = trimmedValue.Substring(0, trimmedValue.LastIndexOf("[]"));
                if (!TryParse<Type>(typeOnly, out returnValue))
                    throw new ArgumentException("Invalid array type definition: " + value);
                if (returnValue == Type.String || returnValue == Type.Trace || ((returnValue & Type.Array) != 0))
                    throw new ArgumentException("Invalid internal array type: " + value);
                returnValue |= Type.Array;
            }

            // An unknown name without "[]" arrives here holding TryParse's fallback, NotSet.
            return returnValue;
        }

        public static string TypeToString(Type value)
        {
            // The Array bit is tested before ToString so Int32Array prints as "Int32[]", the form
            // TypeFromString reads back.
            if (((int)value & (int)Type.Array) == (int)Type.Array)
                return TypeToString(value&~Type.Array) + "[]";
            return value.ToString();
        }

        public static void TryValidNumerical(String value, Type valueType)
        {
            // Validation works only by letting Convert throw, e.g. OverflowException for "70000"
            // as Int16; results are discarded, and types without a case, such as Boolean or
            // arrays, pass unchecked.
            switch (valueType)
            {
                case Type.Int16:
                    Convert.ToInt16(value);
                    break;
                case Type.UInt16:
                    Convert.ToUInt16(value);
                    break;
                case Type.Int32:
                    Convert.ToInt32(value);
                    break;
                case Type.UInt32:
                    Convert.ToUInt32(value);
                    break;
                case Type.Int64:
                    Convert.ToInt64(value);
                    break;
                case Type.UInt64:
                    Convert.ToUInt64(value);
                    break;
                case Type.Real32:
                    Convert.ToSingle(value);
                    break;
                case Type.Real64:
                    Convert.ToDouble(value);
                    break;
            }
        }
    }
}
