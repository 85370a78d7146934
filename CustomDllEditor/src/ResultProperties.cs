/*
 * Exposes one CustomMeasModuleResultsResult to a TypeDescriptor-based editor such as a Windows
 * Forms property grid, with each property reading or writing a field of that result.
 * SelectedObject must be set before any other property is read, because every property goes
 * through the wrapped result. Setting it re-runs the Type and Indexing setters, which turn other
 * properties on or off and make them editable or read-only by writing into their attribute
 * instances through reflection. Module is optional; when it is set, measurement IDs are shown and
 * entered as names through it.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing.Design;

using Fenmenia.PXI.Maestro.UI.Common;


namespace CustomDllEditor
{
    class ResultProperties
    {

        /// <summary>
        /// Stays null unless Module is set; MeasurementID then shows and stores only the plain
        /// measurement name.
        /// </summary>
        CustomMeasModuleXML module = null;
        /// <summary>
        /// Null until SelectedObject is assigned, so reading any displayed property before that
        /// throws NullReferenceException.
        /// </summary>
        CustomMeasModuleResultsResult result;
        [Browsable(false)]
        public CustomMeasModuleResultsResult SelectedObject
        {
            get { return result; }
            // The result is stored first because the Type and Indexing setters read it. Assigning
            // them their own current values changes no data; it only brings the Browsable and
            // ReadOnly flags of the dependent properties in line with the new result.
            set 
            {
                result = value;
                Type = result.Type;
                Indexing = result.DataIndexVariety.ToString();
            }
        }

        /// <summary>
        /// Write-only: nothing outside this class reads the module back.
        /// </summary>
        [Browsable(false)]
        public CustomMeasModuleXML Module
        {
            set { module = value; }
        }

        /// <summary>
        /// Marked read-only, so the grid shows the name but does not let the user edit it there.
        /// </summary>
        [ReadOnly(true)]
        [Description("Name identifying the result in the DLL. (Must be legal C name.)")]
        [Category("Data")]
        [Browsable(true)]
        public string Name
        {
            get { return result.name; }
            // Leading and trailing blanks are removed before storing, so "  gain " is saved as
            // "gain". A null value throws.
            set { result.name = value.Trim(); }
        }

        [ReadOnly(false)]
        [Description("Measurement identifier")]
        [Category("Data")]
        [Browsable(true)]
        [TypeConverter(typeof(MeasurementConverter))]
        public string MeasurementID
        {
            // Prefers the module's name for the stored numeric ID. It falls back to the stored
            // MeasurementName when there is no module or when the module returns null or an empty
            // string for that ID.
            get
            {
                if (module != null)
                {
                    string result = module.MeasurementIdToString(this.result.MeasurementId);
                    if (!string.IsNullOrEmpty(result))
                    {
                        return result;
                    }
                }
                return this.result.MeasurementName;
            }
            // The typed name is always kept. The numeric ID changes only when the module resolves
            // the name; -1 means it did not, so the old ID stays. For example, an unknown name is
            // saved as text while MeasurementId keeps its previous value.
            set
            {
                this.result.MeasurementName = value;
                if (module != null)
                {
                    int id = module.StringToMeasurementId(value);
                    if (id != -1)
                    {
                        this.result.MeasurementId = id;
                    }
                }
            }
        }

        /// <summary>
        /// RefreshProperties.All makes the grid query every property again after a change, so the
        /// visibility and read-only changes made below take effect at once.
        /// </summary>
        [RefreshProperties(RefreshProperties.All)]
        [ReadOnly(false)]
        [Description("Data type of result")]
        [Category("Data")]
        [Browsable(true)]
        [TypeConverter(typeof(ResultTypeConverter))]
        public string Type
        {
            get { return result.Type; }
            set 
            { 
                result.Type = value;
                // For trace types, the scalar Unit and Multiplier are hidden and the eight Trace*
                // properties are shown. For other types it is the reverse.
                bool trace = CustomXMLEnum.IsTypeTrace(result.TypeEnum);

                // Descriptors are looked up by name on the type, not the instance. Renaming any
                // property named here makes the lookup return null, and the next line then throws.
                PropertyDescriptor propertyDescriptor = TypeDescriptor.GetProperties(GetType())["Unit"];

                BrowsableAttribute browse = (BrowsableAttribute)
                propertyDescriptor.Attributes[typeof(BrowsableAttribute)];

                // BrowsableAttribute and ReadOnlyAttribute expose no setters, so their private
                // backing fields are written through reflection, under the names AttributeFieldNames
                // gives for the running framework.
                FieldInfo browseField = browse.GetType().GetField(AttributeFieldNames.Browsable, BindingFlags.IgnoreCase |
                                        BindingFlags.NonPublic | BindingFlags.Instance);
                browseField.SetValue(browse, !trace);

                ReadOnlyAttribute readOnlyAttribute = (ReadOnlyAttribute)
                propertyDescriptor.Attributes[typeof(ReadOnlyAttribute)];

                FieldInfo fieldToChange = readOnlyAttribute.GetType().GetField(AttributeFieldNames.ReadOnly,
                   BindingFlags.NonPublic | BindingFlags.Instance);

                // Unit stays visible for non-trace types but becomes read-only when the result
                // cannot carry a unit and multiplier.
                fieldToChange.SetValue(readOnlyAttribute, !result.CanHaveUnitAndMultiplier);



                // Multiplier gets the same visible and read-only rules as Unit.
                propertyDescriptor = TypeDescriptor.GetProperties(GetType())["Multiplier"];

                browse = (BrowsableAttribute)
                propertyDescriptor.Attributes[typeof(BrowsableAttribute)];

                browseField = browse.GetType().GetField(AttributeFieldNames.Browsable, BindingFlags.IgnoreCase |
                                        BindingFlags.NonPublic | BindingFlags.Instance);
                browseField.SetValue(browse, !trace);

                readOnlyAttribute = (ReadOnlyAttribute)
                propertyDescriptor.Attributes[typeof(ReadOnlyAttribute)];

                fieldToChange = readOnlyAttribute.GetType().GetField(AttributeFieldNames.ReadOnly,
                   BindingFlags.NonPublic | BindingFlags.Instance);

                fieldToChange.SetValue(readOnlyAttribute, !result.CanHaveUnitAndMultiplier);



                // TraceStyle and the seven properties after it have only their Browsable flag
                // switched. Their ReadOnly flag is left as declared.
                propertyDescriptor = TypeDescriptor.GetProperties(GetType())["TraceStyle"];
                browse = (BrowsableAttribute)
                propertyDescriptor.Attributes[typeof(BrowsableAttribute)];

                browseField = browse.GetType().GetField(AttributeFieldNames.Browsable, BindingFlags.IgnoreCase |
                                        BindingFlags.NonPublic | BindingFlags.Instance);
                browseField.SetValue(browse, trace);


                propertyDescriptor = TypeDescriptor.GetProperties(GetType())["TraceOptions"];
                browse = (BrowsableAttribute)
                propertyDescriptor.Attributes[typeof(BrowsableAttribute)];

                browseField = browse.GetType().GetField(AttributeFieldNames.Browsable, BindingFlags.IgnoreCase |
                                        BindingFlags.NonPublic | BindingFlags.Instance);
                browseField.SetValue(browse, trace);


                propertyDescriptor = TypeDescriptor.GetProperties(GetType())["TraceXaxisName"];
                browse = (BrowsableAttribute)
                propertyDescriptor.Attributes[typeof(BrowsableAttribute)];

                browseField = browse.GetType().GetField(AttributeFieldNames.Browsable, BindingFlags.IgnoreCase |
                                        BindingFlags.NonPublic | BindingFlags.Instance);
                browseField.SetValue(browse, trace);

                propertyDescriptor = TypeDescriptor.GetProperties(GetType())["TraceXaxisUnit"];
                browse = (BrowsableAttribute)
                propertyDescriptor.Attributes[typeof(BrowsableAttribute)];

                browseField = browse.GetType().GetField(AttributeFieldNames.Browsable, BindingFlags.IgnoreCase |
                                        BindingFlags.NonPublic | BindingFlags.Instance);
                browseField.SetValue(browse, trace);

                propertyDescriptor = TypeDescriptor.GetProperties(GetType())["TraceXaxisMultiplier"];
                browse = (BrowsableAttribute)
                propertyDescriptor.Attributes[typeof(BrowsableAttribute)];

                browseField = browse.GetType().GetField(AttributeFieldNames.Browsable, BindingFlags.IgnoreCase |
                                        BindingFlags.NonPublic | BindingFlags.Instance);
                browseField.SetValue(browse, trace);

                propertyDescriptor = TypeDescriptor.GetProperties(GetType())["TraceYaxisName"];
                browse = (BrowsableAttribute)
                propertyDescriptor.Attributes[typeof(BrowsableAttribute)];

                browseField = browse.GetType().GetField(AttributeFieldNames.Browsable, BindingFlags.IgnoreCase |
                                        BindingFlags.NonPublic | BindingFlags.Instance);
                browseField.SetValue(browse, trace);

                propertyDescriptor = TypeDescriptor.GetProperties(GetType())["TraceYaxisUnit"];
                browse = (BrowsableAttribute)
                propertyDescriptor.Attributes[typeof(BrowsableAttribute)];

                browseField = browse.GetType().GetField(AttributeFieldNames.Browsable, BindingFlags.IgnoreCase |
                                        BindingFlags.NonPublic | BindingFlags.Instance);
                browseField.SetValue(browse, trace);

                propertyDescriptor = TypeDescriptor.GetProperties(GetType())["TraceYaxisMultiplier"];
                browse = (BrowsableAttribute)
                propertyDescriptor.Attributes[typeof(BrowsableAttribute)];

                browseField = browse.GetType().GetField(AttributeFieldNames.Browsable, BindingFlags.IgnoreCase |
                                        BindingFlags.NonPublic | BindingFlags.Instance);
                browseField.SetValue(browse, trace);

                // Logarithmic is never hidden. It is only locked when the data type is not
                // floating point.
                propertyDescriptor = TypeDescriptor.GetProperties(GetType())["Logarithmic"];
                readOnlyAttribute = (ReadOnlyAttribute)
                propertyDescriptor.Attributes[typeof(ReadOnlyAttribute)];

                fieldToChange = readOnlyAttribute.GetType().GetField(AttributeFieldNames.ReadOnly,
                   BindingFlags.NonPublic | BindingFlags.Instance);

                fieldToChange.SetValue(readOnlyAttribute, !CustomXMLEnum.IsTypeFloating(result.TypeEnum));

            }
        }


        /// <summary>
        /// Plain pass-through to the result's flag; BooleanConverter gives the grid a true/false
        /// choice.
        /// </summary>
        [TypeConverterAttribute(typeof(BooleanConverter))]
        [Description("Keep iterations separate")]
        [Category("Data")]
        [Browsable(true)]
        [ReadOnly(false)]
        public bool UseIterationCount
        {
            get { return result.UseIterationCount; }
            set { result.UseIterationCount = value; }
        }

        /// <summary>
        /// FlagEnumUIEditor lets several ResultTypes flags be picked together. The combined value
        /// is kept on the result as a uint.
        /// </summary>
        [Description("Types of results supported")]        
        [Editor(typeof(Utils.FlagEnumUIEditor), typeof(UITypeEditor))]
        [Category("Data")]
        [Browsable(true)]
        [ReadOnly(false)]
        public CustomXMLEnum.ResultTypes ResultTypes
        {
            // Casting the stored uint back to the flags enum keeps every bit, including bits with
            // no named flag.
            get { return  (CustomXMLEnum.ResultTypes) result.ResultTypesValue; }
            set { result.ResultTypesValue = (uint)value; }
        }


        /// <summary>
        /// Like Type, this refresh makes the grid show at once the ReadOnly changes made to the two
        /// index display names.
        /// </summary>
        [RefreshProperties(RefreshProperties.All)]
        [ReadOnly(false)]
        [Description("Indexing of result data")]
        [Category("Data")]
        [Browsable(true)]
        [TypeConverter(typeof(IndexingConverter))]
        public string Indexing
        {
            get { return result.DataIndexVariety.ToString(); }
            set 
            {
                // The text is turned back into a ResultIndexType by CustomXMLEnum.ParseEnum. It
                // comes from IndexingConverter or from DataIndexVariety.ToString in
                // SelectedObject.
                result.DataIndexVariety = CustomXMLEnum.ParseEnum<CustomXMLEnum.ResultIndexType>(value);
                PropertyDescriptor propertyDescriptor = TypeDescriptor.GetProperties(GetType())["IndexDisplayName"];
                ReadOnlyAttribute readOnlyAttribute = (ReadOnlyAttribute)
                    propertyDescriptor.Attributes[typeof(ReadOnlyAttribute)];

                FieldInfo fieldToChange = readOnlyAttribute.GetType().GetField(AttributeFieldNames.ReadOnly,
                   BindingFlags.NonPublic | BindingFlags.Instance);

                // With NoIndex there is no primary index, so its display name is locked.
                fieldToChange.SetValue(readOnlyAttribute, result.DataIndexVariety == CustomXMLEnum.ResultIndexType.NoIndex);

                propertyDescriptor = TypeDescriptor.GetProperties(GetType())["SecondaryIndexDisplayName"];
                readOnlyAttribute = (ReadOnlyAttribute)
                    propertyDescriptor.Attributes[typeof(ReadOnlyAttribute)];

                fieldToChange = readOnlyAttribute.GetType().GetField(AttributeFieldNames.ReadOnly,
                    BindingFlags.NonPublic | BindingFlags.Instance);

                // The secondary name is editable only for DoubleIndex. For example, NoIndex locks
                // both names, DoubleIndex unlocks both, and any other kind unlocks only the
                // primary.
                fieldToChange.SetValue(readOnlyAttribute, result.DataIndexVariety != CustomXMLEnum.ResultIndexType.DoubleIndex);

            }

        }

        /// <summary>
        /// Editable only when Indexing is not NoIndex; the Indexing setter changes this flag.
        /// </summary>
        [ReadOnly(false)]
        [Description("Name to display for (primary) index")]
        [Category("Display")]
        [Browsable(true)]
        public string IndexDisplayName
        {
            get { return result.IndexDisplayName; }
            set { result.IndexDisplayName = value;}
        }

        /// <summary>
        /// Editable only when Indexing is DoubleIndex.
        /// </summary>
        [ReadOnly(false)]
        [Description("Name to display for secondary index")]
        [Category("Display")]
        [Browsable(true)]
        public string SecondaryIndexDisplayName
        {
            get { return result.SecondaryIndexDisplayName; }
            set { result.SecondaryIndexDisplayName = value;}
        }

        [ReadOnly(false)]
        [Description("Name to display")]
        [Category("Display")]
        [Browsable(true)]
        public string DisplayName
        {
            get { return result.DisplayName; }
            set { result.DisplayName = value; }
        }

        [ReadOnly(false)]
        [Description("Allow limit checks on result")]
        [Category("Display")]
        [Browsable(true)]
        [TypeConverterAttribute(typeof(BooleanConverter))]
        public bool AllowLimits
        {
            get { return result.AllowLimits; }
            set { result.AllowLimits = value; }
        }

        [ReadOnly(false)]
        [Description("The result is logarithmic")]
        [Category("Display")]
        [Browsable(true)]
        [TypeConverterAttribute(typeof(BooleanConverter))]
        public bool Logarithmic
        {
            get { return result.Logarithmic; }
            set { result.Logarithmic = value; }
        }

        /// <summary>
        /// Declared visible and editable, but the Type setter hides this for trace types and locks
        /// it when the result cannot have a unit.
        /// </summary>
        [Description("Unit of result data")]
        [Category("Display")]
        [Browsable(true)]
        [ReadOnly(false)]
        public Units Unit
        {
            get { return result.UnitValue; }
            set { result.UnitValue = value; }
        }

        /// <summary>
        /// Follows the same Type-driven rules as Unit.
        /// </summary>
        [Description("Multiplier of result data")]
        [Category("Display")]
        [Browsable(true)]
        [ReadOnly(false)]
        public Multiplier Multiplier
        {
            get { return result.MultiplierValue; }
            set { result.MultiplierValue = value; }
        }

        [Description("Graphing style")]
        [Category("Trace display")]
        [Browsable(true)]
        [ReadOnly(false)]
        public TraceStyle TraceStyle
        {
            // Reaches through result.Trace, so a result with no Trace object throws here. This
            // property is shown only while Type is a trace type.
            get { return result.Trace.StyleValue; }
            set { result.Trace.StyleValue = value; }
        }


        [Description("Graphing options")]
        [Category("Trace display")]
        [Browsable(true)]
        [Editor(typeof(Utils.FlagEnumUIEditor), typeof(UITypeEditor))]
        [ReadOnly(false)]
        public TraceOptions TraceOptions
        {
            // The options are stored as a UInt32 bit set and cast to and from the TraceOptions
            // flags enum.
            get { return (TraceOptions)result.Trace.OptionsValue; }
            set { result.Trace.OptionsValue = (UInt32)value; }
        }
       
        [Description("X-axis name")]
        [Category("Trace display")]
        [Browsable(true)]
        [ReadOnly(false)]
        public string TraceXaxisName
        {
            get 
            {
                // A missing axis name is shown as an empty string rather than null. The setter
                // still stores exactly what it is given.
                if (result.Trace.XDisplay.Name == null)
                {
                    return "";
                }
                return result.Trace.XDisplay.Name; 
            }
            set { result.Trace.XDisplay.Name = value; }
        }

        [Description("X-axis unit")]
        [Category("Trace display")]
        [Browsable(true)]
        [ReadOnly(false)]
        public Units TraceXaxisUnit
        {
            // X-axis unit and multiplier are stored on the XDisplay object, apart from the
            // result's own Unit and Multiplier.
            get { return result.Trace.XDisplay.UnitValue; }
            set { result.Trace.XDisplay.UnitValue = value; }
        }

        [Description("X-axis multiplier")]
        [Category("Trace display")]
        [Browsable(true)]
        [ReadOnly(false)]
        public Multiplier TraceXaxisMultiplier
        {
            get { return result.Trace.XDisplay.MultiplierValue; }
            set { result.Trace.XDisplay.MultiplierValue = value; }
        }

        [Description("Y-axis name")]
        [Category("Trace display")]
        [Browsable(true)]
        [ReadOnly(false)]
        public string TraceYaxisName
        {
            get {
                // Same null-to-empty rule as the X-axis name.
                if (result.Trace.YDisplay.Name == null)
                {
                    return "";
                }
                return result.Trace.YDisplay.Name; 
            }
            set { result.Trace.YDisplay.Name = value; }
        }

        [Description("Y-axis unit")]
        [Category("Trace display")]
        [Browsable(true)]
        [ReadOnly(false)]
        public Units TraceYaxisUnit
        {
            // Y-axis unit and multiplier are stored on YDisplay, apart from the X axis and the
            // scalar values.
            get { return result.Trace.YDisplay.UnitValue; }
            set { result.Trace.YDisplay.UnitValue = value; }
        }

        [Description("Y-axis multiplier")]
        [Category("Trace display")]
        [Browsable(true)]
        [ReadOnly(false)]
        public Multiplier TraceYaxisMultiplier
        {
            get { return result.Trace.YDisplay.MultiplierValue; }
            set { result.Trace.YDisplay.MultiplierValue = value; }
        }

    }
}
