using System;
using System.ComponentModel;
using Fenmenia.PXI.Maestro.UI.Common;

namespace Fenmenia.PXI.Maestro.UI
{
    /// <summary>
    /// A user implementation of the URP system. 
    /// This class is used in the UI components.
    /// </summary>
    class UserResultProperty
    {
        string resultName;
        string displayText;
        PropertyScope scope;
        bool optional;
        string fixedValue;
        string[] fixedValuesPerDut;

        /// <summary>
        /// Constructor
        /// </summary>
        public UserResultProperty()
        {
            // These defaults keep both names non-empty, as the setters require, before any value
            // is assigned.
            displayText = "Name";
            resultName = "name";
            scope = PropertyScope.Global;
        }

        /// <summary>
        /// The name that will be used in the result xml
        /// </summary>
        public string ResultName
        {
            get
            {
                return resultName;
            }
            set
            {
                // Null and empty are rejected; whitespace-only names are allowed.
                if (value == null || value.Length == 0)
                {
                    throw new ApplicationException("Illegal result name");
                }
                resultName = value;
            }
        }

        /// <summary>
        /// The display text that will be shown in the UI
        /// </summary>
        public string DisplayText
        {
            get
            {
                return displayText;
            }
            set
            {
                if (value == null || value.Length == 0)
                {
                    throw new ApplicationException("Illegal display text");
                }
                displayText = value;
            }
        }

        /// <summary>
        /// One of the allowable scopes
        /// </summary>
        public PropertyScope Scope
        {
            get
            {
                return scope;
            }
            set
            {
                scope = value;
            }
        }

        /// <summary>
        /// Whether the property is optional
        /// </summary>
        public bool Optional
        {
            get
            {
                return optional;
            }
            set
            {
                optional = value;
            }
        }

        /// <summary>
        /// The fixed value if the scope is <see cref="PropertyScope.Fixed"/>
        /// </summary>
        public string FixedValue
        {
            get
            {
                return fixedValue;
            }
            set
            {
                fixedValue = value;
            }
        }

        /// <summary>
        /// The array of fixed values if the scope is <see cref="PropertyScope.FixedPerDUT"/>
        /// </summary>
        public string[] FixedValuesPerDut
        {
            get
            {
                return fixedValuesPerDut;
            }
            set
            {
                fixedValuesPerDut = value;
            }
        }

        /// <summary>
        /// To be used by the checkedListBox as it's display text
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            string tail = "";
            if (optional)
            {
                tail = ", Optional";
            }
            
            string tail2 = "";

            // show the fixed value, if specified
            if (scope == PropertyScope.Fixed && fixedValue != null && fixedValue.Trim().Length > 0)
            {
                tail2 = String.Format(", value = {0}", fixedValue);
            }
            else if (scope == PropertyScope.FixedPerDUT && fixedValuesPerDut != null && fixedValuesPerDut.Length > 0)
            {
                bool first = true;
                tail2 = ", values = ";
                // Per-DUT values are joined with commas and no spaces; a null element adds
                // nothing.
                foreach (string v in fixedValuesPerDut)
                {
                    if (!first)
                    {
                        tail2 += ",";
                    }
                    tail2 += v;
                    first = false;
                }
            }

            // For example: "Name (result name = name, scope = Fixed, value = 5, Optional)". The
            // scope is written with the enum's member name, not its EnumText.
            return String.Format("{0} (result name = {1}, scope = {2}{3}{4})", 
                displayText, resultName, scope, tail2, tail);
        }

        /// <summary>
        /// An enum defining the various scopes to support.
        /// </summary>
        [TypeConverter(typeof(EnumTextTypeConverter))]
        public enum PropertyScope
        {
            /// <summary>
            /// The value will be fixed, presumably specified by the user
            /// </summary>
            [EnumText("Fixed value")]
            Fixed,

            /// <summary>
            /// The value will be one per device under test, and between sessions
            /// </summary>
            [EnumText("Fixed value per DUT")]
            FixedPerDUT,

            /// <summary>
            /// A single value per session, applying to all DUTs
            /// </summary>
            [EnumText("Single value per session (applies to all DUTs)")]
            Global,

            /// <summary>
            /// A single value per session for each DUT
            /// </summary>
            [EnumText("Single value per session (per DUT)")]
            GlobalPerDut,

            /// <summary>
            /// A single value per execution, applying to all DUTs
            /// </summary>
            [EnumText("Single value per execution (applies to all DUTs)")]
            PerExecution,

            /// <summary>
            /// A single value per execution for each DUT
            /// </summary>
            [EnumText("Single value per execution (per DUT)")]
            PerDut,
        }
    }
}
