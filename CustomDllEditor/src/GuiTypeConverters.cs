/*
 * Supplies the drop-down choices for the property-grid fields, drawing names from GuiListNames.
 * The type and measurement converters cache a sorted copy in a static field shared by all
 * instances. They rebuild it only when it is missing or the matching change flag is raised.
 * DefaultValueConverter instead holds an enumeration's member names, which are set from outside
 * through SetEnum.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace CustomDllEditor
{
    public class SettingsTypeConverter : StringListConverter
    {
        private static List<string> types = null;
        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            // EnumChanged is tested before EnumTypes is read, because reading EnumTypes clears the
            // flag.
            if (null == types || GuiListNames.EnumChanged)
            {
                types = new List<string>(GuiListNames.CommonTypes);
                types.AddRange(GuiListNames.SettingTypes);
                types.AddRange(GuiListNames.EnumTypes);
                types.Sort();
            }

            return new StandardValuesCollection(types);
        }
    }
    
    public class ResultTypeConverter : StringListConverter
    {
        private static List<string> types = null;
        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            // Result types come only from fixed arrays, so the list is built once and kept.
            if (null == types)
            {
                types = new List<string>(GuiListNames.CommonTypes);
                types.AddRange(GuiListNames.ResultTypes);
                types.Sort();
            }

            return new StandardValuesCollection(types);
        }
    }    

    public class IndexingConverter : StringListConverter
    {
        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            return new StandardValuesCollection(GuiListNames.IndexingNames);
        }
    }

    public class MeasurementConverter : StringListConverter
    {
        private static List<string> names = null;
        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            if (null == names || GuiListNames.MeasurementChanged)
            {
                names = new List<string>(GuiListNames.MeasurementNames);
                names.Sort();
            }

            return new StandardValuesCollection(names);
        }
    }

    public class DefaultValueConverter : StringListConverter
    {
        private static List<string> names = null;

        public static void SetEnum(CustomMeasModuleXML module, string enumName)
        {
            // An unknown enumeration name, a null module or an empty name clears the list, which
            // turns the grid field back into free text.
            if (null != module && !String.IsNullOrEmpty(enumName) 
                && null != module.GetEnumeration(enumName))
            {
                names = new List<string>();
                foreach (CustomMeasModuleEnumerationsEnumerationMember member 
                    in module.GetEnumeration(enumName).Member)
                {
                    names.Add(member.name);
                }
                names.Sort();
            }
            else
            {
                names = null;
            }
        }

        /// <summary>
        /// A drop-down, limited to its entries, is offered only while a member list is set.
        /// </summary>
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return (null == names) ? false : true;
        }

        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {

            return (null == names) ? false : true;
        }

        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            // With no list set, an empty list is created and kept, so an empty collection is
            // returned.
            if (null == names)
            {
                names = new List<string>();
            }
            return new StandardValuesCollection(names);

        }
    }


}
