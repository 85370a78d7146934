/*
 * Holds the static name lists that the editor's property-grid converters offer as choices. It
 * keeps fixed lists of type, indexing and execution-model names, plus replaceable lists of
 * enumeration and measurement names. Each replaceable list has a change flag that its setter
 * raises and its getter clears. A consumer can test the flag before reading to learn whether a new
 * list was assigned since the last read.
 */
using System;
using System.Collections.Generic;

namespace CustomDllEditor
{
    class GuiListNames
    {
        #region Types
        private static string[] commonTypes = { "Int16", "UInt16", "Int32", "UInt32", "Real32", "Real64", "Boolean", "Int16[]", "UInt16[]", "Int32[]", "UInt32[]", "Real32[]", "Real64[]", "Boolean[]" };
        public static string[] CommonTypes { get { return commonTypes; } }
        
        private static string[] settingTypes = { "Int64", "UInt64", "String" };
        public static string[] SettingTypes { get { return settingTypes; } }
        
        private static string[] resultTypes = { "Trace" };
        public static string[] ResultTypes { get { return resultTypes; } }

        private static List<string> enumTypes = new List<string>();
        public static List<string> EnumTypes
        {
            get
            {
                // Any read clears the flag, whoever the reader is, so EnumChanged must be checked
                // before this list is read. Adding to the returned list in place never raises the
                // flag; only assigning a new list does.
                enumChanged = false;
                return enumTypes;
            }
            set
            {
                enumChanged = true;
                enumTypes = value;
            }
        }

        private static bool enumChanged = false;
        public static bool EnumChanged { get { return enumChanged; } }
        #endregion

        #region Indexing
        private static string[] indexingNames = {"NoIndex", "SingleIndex", "DoubleIndex" }; 
        public static string[] IndexingNames { get { return indexingNames; } }
        #endregion

        #region ExecutionModel
        private static string[] executionModelNames = { "Sequential", "Parallel" }; 
        public static string[] ExecutionModelNames { get { return executionModelNames; } }
        #endregion

        #region Measurements
        private static List<string> measurementNames = new List<string>();
        public static List<string> MeasurementNames 
        { 
            get 
            { 
                // Same rule as EnumTypes: reading clears the flag, and only assigning a whole new
                // list raises it.
                measChanged = false;  
                return measurementNames; 
            } 
            set 
            {
                measChanged = true;             
                measurementNames = value; 
            }
        }

        private static bool measChanged = false;
        public static bool MeasurementChanged { get { return measChanged; } }
        #endregion
    }
}
