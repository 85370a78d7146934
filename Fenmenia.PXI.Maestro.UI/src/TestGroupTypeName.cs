using System;

using Fenmenia.PXI.Maestro.UI.Common;
namespace Fenmenia.PXI.Maestro.UI
{
    class TestGroupTypeName
    {
        String typeName;
        CustomType customType;
        String customName;

        String stringRepresentation; // Cached string

        public TestGroupTypeName(String typeName, CustomType customType, String customName)
        {
            this.typeName = typeName;
            this.customType = customType;
            this.customName = customName;
        }

        public String TypeName
        {
            get
            {
                return typeName;
            }
        }
        public CustomType CustomType
        {
            get
            {
                return customType;
            }
        }
        public String CustomName
        {
            get
            {
                return customName;
            }
        }

        public override bool Equals(Object obj)
        {
            TestGroupTypeName p = obj as TestGroupTypeName;
            if ((System.Object)p == null)
            {
                return false;
            }

            return this == p;
        }
        public bool Equals(TestGroupTypeName obj)
        {
            return this == obj;
        }


        /// <summary>
        /// Two nulls are equal and one null is not. The casts to Object keep these null checks from
        /// calling this operator again. Type names match ignoring case. The custom name counts only
        /// when the custom type is not None.
        /// </summary>
        public static bool operator ==(TestGroupTypeName a, TestGroupTypeName b)
        {
            // Check what the arguments are null
            if ((System.Object)a == null || (System.Object)b == null)
            {
                if ((System.Object)a == null && (System.Object)b == null)
                {
                    return true;
                }
                return false;
            }

            // Compare the bytes (strings) describing the type do not worry about case
            if (String.Compare(a.typeName, b.typeName, true) != 0)
            {
                return false;
            }
            if (a.customType!=b.customType)
            {
                return false;
            }


            // If not custom we can leave
            if (a.customType != CustomType.None)
            {
                // Other wise compare custom name strings
                if (String.Compare(a.customName, b.customName, true) != 0)
                {
                    return false;
                }
            }

            // Looks like they are all the same
            return true;
        }

        public static bool operator !=(TestGroupTypeName a, TestGroupTypeName b)
        {
            return !(a == b);
        }
        /// <summary>
        /// Agrees with ==: the string leaves out the custom name when the custom type is none, and
        /// the hash ignores case as the compare does.
        /// </summary>
        public override int GetHashCode()
        {
            String strRep = this.ToString();
            
            return StringComparer.CurrentCultureIgnoreCase.GetHashCode(strRep);
        }
        /// <summary>
        /// Cached on first call, which holds because the fields are set only in the constructor.
        /// </summary>
        public override String  ToString()
        {
            if (stringRepresentation == null)
            {
                // Create string used by the hash function first time called

                // If not custom then just type
                if (customType != CustomType.None && customName != null)
                {
                    // A custom name "Probe" with type name "DC" gives "Probe (DC/" then the custom
                    // type's name and ")".
                    stringRepresentation = String.Format("{0} ({1}/{2})", customName, typeName, customType);
                }
                else
                {
                    // A custom type with a null custom name also shows just the type name.
                    stringRepresentation = typeName;
                }                
            }
            return stringRepresentation;
        }

        public String GetMenuText() 
        {
            return ToString();
        }
    }
}
