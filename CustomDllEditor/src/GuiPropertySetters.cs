/*
 * Exposes a custom measurement module and its settings to a property grid through wrapper objects
 * whose properties read and write the underlying XML-bound objects directly. GeneralProperties
 * edits module-level identity and version fields. SettingProperties edits whichever setting is
 * assigned to SelectedObject, which must be set before any other property is touched, since every
 * accessor dereferences it. Changing a setting's type rewrites the read-only state of the limit,
 * unit and multiplier properties through reflection. It also hands the enumeration, if any, to
 * DefaultValueConverter so the default value can be picked from its members.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Reflection;
using Fenmenia.PXI.Maestro.UI.Common;

namespace CustomDllEditor
{
    class GeneralProperties
    {
        private CustomMeasModuleXML module;

        /// <summary>
        /// Reads and writes go straight to the passed module; nothing is validated here.
        /// </summary>
        public GeneralProperties(CustomMeasModuleXML value)
        {
            module = value;
        }


        [Browsable(true),
        ReadOnly(false),
        Description("Internal name of this custom module. (Must be legal C name.)")]
        public string Name
        {
            get
            {
                return module.name;
            }
            set
            {
                // Leading and trailing blanks are dropped before storing; a null value throws on
                // Trim.
                module.name = value.Trim();
            }
        }

        [Browsable(true),
        ReadOnly(false),
        Description("Name of company providing this custom module.")]
        public string CompanyName
        {
            get
            {
                return module.Info.CompanyName;
            }
            set
            {
                module.Info.CompanyName = value;
            }
        }

        [Browsable(true),
        ReadOnly(false),
        Description("Name of this custom module.")]
        public string ProductName
        {
            get
            {
                return module.Info.ProductName;
            }
            set
            {
                module.Info.ProductName = value;
            }
        }

        [Browsable(true),
        ReadOnly(false),
        Description("Year for DLL copyright notice.")]
        public string CopyrightYear
        {
            get
            {
                return module.Info.CopyrightYear;
            }
            set
            {
                module.Info.CopyrightYear = value;
            }
        }

        [Browsable(true),
        ReadOnly(false),
        Description("GUI DLL version.")]
        public string GuiDllVersion
        {
            get
            {
                return module.Info.GuiDllVersion;
            }
            set
            {
                module.Info.GuiDllVersion = value;
            }
        }

    }

    class SettingProperties
    {
        #region Variables
        private CustomMeasModuleSettingsSetting setting;
        private CustomMeasModuleXML module;
        #endregion

        #region Properties
        /// <summary>
        /// The module is used only to look up enumeration members when the setting's type is an
        /// enumeration.
        /// </summary>
        public SettingProperties(CustomMeasModuleXML value)
        {
            module = value;
        }

        /// <summary>
        /// Hidden from the grid; assigning it switches every property below to the given setting.
        /// </summary>
        [Browsable(false)]
        public CustomMeasModuleSettingsSetting SelectedObject
        {
            get { return setting; }
            set
            {
                setting = value;
                // Feeds the setting's stored type string back through the Type setter, which
                // refreshes the read-only flags and the default-value choices for the new setting.
                // If that string is in none of the name lists, the setting itself is left
                // unchanged.
                Type = setting.Type;
            }
        }

        [Browsable(true),
        ReadOnly(true),
        Category("Data"),
        Description("Name identifying the result in the DLL. (Must be legal C name.)")]
        public string Name
        {
            get
            {
                return setting.name;
            }
            set
            {
                setting.name = value.Trim();
            }
        }

        [Browsable(true),
        ReadOnly(false),
        Category("Data"),
        Description("Data type of setting"),
        TypeConverterAttribute(typeof(SettingsTypeConverter)),
        RefreshProperties(RefreshProperties.All)]
        public string Type
        {
            get
            {
                string type = "Unknown type";
                // Enumeration types are reported by enumeration name rather than by the stored
                // type string; for example, an enum setting named Mode with the array bit set
                // shows as Mode[].
                if (CustomXMLEnum.Type.Enum == (setting.TypeEnum & CustomXMLEnum.Type.Enum))
                {
                    type = setting.EnumName;
                    if (CustomXMLEnum.Type.Array == (setting.TypeEnum & CustomXMLEnum.Type.Array))
                    {
                        type += "[]";
                    }
                }
                else
                {
                    type = setting.Type;
                }
                return type;
            }
            set
            {
                // Only names found in a list are accepted. Any other string leaves the setting's
                // type fields as they were, yet the read-only flags and the converter below are
                // still refreshed.
                int idxCommon = Array.FindIndex(GuiListNames.CommonTypes, s => s == value);
                int idxSetting = Array.FindIndex(GuiListNames.SettingTypes, s => s == value);
                int idxArray;
                if (-1 < idxCommon || -1 < idxSetting)
                {
                    setting.Type = value;
                }
                else if (GuiListNames.EnumTypes.Contains(value))
                {
                    // The enumeration list can carry array forms: for Mode[] the index is 4, so
                    // EnumName becomes Mode and the type becomes EnumArray.
                    idxArray = value.IndexOf("[]");
                    if (-1 < idxArray)
                    {
                        setting.TypeEnum = CustomXMLEnum.Type.EnumArray;
                        setting.EnumName = value.Substring(0, idxArray);
                    }
                    else
                    {
                        setting.TypeEnum = CustomXMLEnum.Type.Enum;
                        setting.EnumName = value;
                    }
                }

                // The ReadOnlyAttribute found through the class's type descriptor is changed in
                // place by setting its non-public field via reflection. This makes the grid show
                // the limits as read-only for types that cannot have a minimum and maximum. The
                // change is made on the attribute obtained for the type, not on this one object.
                PropertyDescriptor generics = TypeDescriptor.GetProperties(GetType())["MinimumValue"];
                ReadOnlyAttribute ro = (ReadOnlyAttribute)generics.Attributes[typeof(ReadOnlyAttribute)];
                FieldInfo isReadOnly = ro.GetType().GetField(AttributeFieldNames.ReadOnly, BindingFlags.NonPublic | BindingFlags.Instance);
                isReadOnly.SetValue(ro, !setting.CanHaveMaxMin);

                generics = TypeDescriptor.GetProperties(GetType())["MaximumValue"];
                ro = (ReadOnlyAttribute)generics.Attributes[typeof(ReadOnlyAttribute)];
                isReadOnly = ro.GetType().GetField(AttributeFieldNames.ReadOnly, BindingFlags.NonPublic | BindingFlags.Instance);
                isReadOnly.SetValue(ro, !setting.CanHaveMaxMin);

                // Unit and multiplier follow the same pattern, keyed on whether the type can carry
                // a unit and multiplier.
                generics = TypeDescriptor.GetProperties(GetType())["Unit"];
                ro = (ReadOnlyAttribute)generics.Attributes[typeof(ReadOnlyAttribute)];
                isReadOnly = ro.GetType().GetField(AttributeFieldNames.ReadOnly, BindingFlags.NonPublic | BindingFlags.Instance);
                isReadOnly.SetValue(ro, !setting.CanHaveUnitAndMultiplier);

                generics = TypeDescriptor.GetProperties(GetType())["Multiplier"];
                ro = (ReadOnlyAttribute)generics.Attributes[typeof(ReadOnlyAttribute)];
                isReadOnly = ro.GetType().GetField(AttributeFieldNames.ReadOnly, BindingFlags.NonPublic | BindingFlags.Instance);
                isReadOnly.SetValue(ro, !setting.CanHaveUnitAndMultiplier);

                // DefaultValueConverter keeps its member list in a static field, so this call
                // decides the default-value choices until the type is set again.
                if (CustomXMLEnum.Type.Enum == (setting.TypeEnum & CustomXMLEnum.Type.Enum))
                {
                    DefaultValueConverter.SetEnum(module, setting.EnumName);
                }
                else
                {
                    DefaultValueConverter.SetEnum(null, null);
                }

            }
        }

        [Browsable(true),
        ReadOnly(false),
        Category("Data"),
        Description("Default value"),
        TypeConverterAttribute(typeof(DefaultValueConverter))]
        public string DefaultValue
        {
            get
            {
                // A missing default is shown as empty text. The setter stores whatever it gets, so
                // an empty string written back stays empty rather than becoming null.
                if (null == setting.Default)
                {
                    return "";
                }
                else
                {
                    return setting.Default;
                }
            }
            set
            {
                setting.Default = value;
            }
        }


        [Browsable(true),
        ReadOnly(false),
        Category("Data"),
        Description("Minimum value")]
        public string MinimumValue
        { 
            get
            {
                // The limits use the same null-to-empty-text mapping as the default value.
                if (null == setting.Min)
                {
                    return "";
                }
                else
                {
                    return setting.Min;
                }
            }
            set
            {
                setting.Min = value;
            }
        }


        [Browsable(true),
        ReadOnly(false),
        Category("Data"),
        Description("Maximum value")]
        public string MaximumValue
        { 
            get {

                if (null == setting.Max)
                {
                    return "";
                }
                else
                {
                    return setting.Max;
                }
            }
            set
            {
                setting.Max = value;
            }
        }


        [Browsable(true),
        ReadOnly(false),
        Category("Display"),
        Description("Category of setting")]
        public string Category
        {
            get
            {
                return setting.Category;
            }
            set
            {
                // Null or empty input is ignored and the previous category kept, so a setting's
                // category cannot be cleared here.
                if (!String.IsNullOrEmpty(value))
                {
                    setting.Category = value;
                }
            }
        }


        [Browsable(true),
        ReadOnly(false),
        Category("Data"),
        Description("Usage"),
        Editor(typeof(Utils.FlagEnumUIEditor), typeof(UITypeEditor))]
        public CustomXMLEnum.Usage Usage
        {
            get 
            {
                // The flags are stored as a raw unsigned number and cast to and from the
                // enumeration on each access.
                return (CustomXMLEnum.Usage)setting.UsageValue;
            }
            set
            {
                setting.UsageValue = (uint)value;
            }
        }


        [Browsable(true),
        ReadOnly(false),
        Category("Display"),
        Description("Name to display")]
        public string DisplayName
        {
            get
            {
                return setting.DisplayName;
            }
            set
            {
                setting.DisplayName = value;
            }
        }

        [Browsable(true),
        ReadOnly(false),
        Category("Display"),
        Description("Description of setting")]
        public string Description
        {
            get
            {
                return setting.Description;
            }
            set
            {
                setting.Description = value;
            }
        }
        [Browsable(true),
        ReadOnly(false),
        Category("Display"),
        Description("Unit of setting data")]
        public Units Unit
        {
            get
            {
                return setting.UnitValue;
            }
            set
            {
                setting.UnitValue = value;
            }
        }

        [Browsable(true),
        ReadOnly(false),
        Category("Display"),
        Description("Multiplier of setting data")]
        public Multiplier Multiplier
        {
            get
            {
                return setting.MultiplierValue;
            }
            set
            {
                setting.MultiplierValue = value;
            }
        }
        #endregion
    }
}
