using System;
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;
using Fenmenia.PXI.Maestro.UI.Common;
using System.ComponentModel;
using System.Windows.Forms;

namespace CustomDllEditor {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.1432")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class CustomMeasModuleSettingsSetting : ModificationMonitor {
        
        private string displayNameField;

        private CustomXMLEnum.Type typeField;

        private string descriptionField;

        private Units unitField;

        private string minField;

        private string maxField;

        private string nameField;

        private string enumName;

        private uint usageField;

        [XmlIgnore]
        public bool CanHaveUnitAndMultiplier {
            get {
                return CustomXMLEnum.IsTypeNumber(this.typeField);
            }
        }


        [XmlIgnore]
        public bool CanHaveMaxMin {
            get {
                return CustomXMLEnum.IsTypeNumber(this.typeField);
            }
        }

        [XmlIgnore]
        public bool MustHaveDefault {
            get {
                return CustomXMLEnum.IsTypeScalar(this.typeField) ||
                    (!CustomXMLEnum.IsTypeArray(this.typeField) && (CustomXMLEnum.IsTypeEnum(this.typeField) || CustomXMLEnum.IsTypeBoolean(this.typeField)));
            }
        }

        [XmlIgnore]
        public CustomXMLEnum.Type TypeEnum {
            get {
                return this.typeField;
            }
            set {
                if (value == CustomXMLEnum.Type.Trace) {
                    throw new ArgumentException("Trace not supported as Setting Type");
                }
                if (value == CustomXMLEnum.Type.NotSet) {
                    throw new ArgumentException("Unknown setting type");
                }
                bool modified = (this.typeField != value);
                ModificationMonitor.Modified |= modified;
                this.typeField = value;
                if (modified) {
                    if (!this.CanHaveMaxMin) {
                        this.minField = null;
                        this.maxField = null;
                    }
                    if (!this.CanHaveUnitAndMultiplier) {
                        this.unitField = Units.None;
                        this.multiplierField = Fenmenia.PXI.Maestro.UI.Common.Multiplier.Unity;
                    }
                    if (!this.MustHaveDefault && string.IsNullOrEmpty(this.defaultField)) {
                        this.defaultField = null;
                    }
                    if (!CustomXMLEnum.IsTypeEnum(value)) {
                        this.enumName = null;
                    }
                }
            }
        }

        [XmlIgnore]
        public uint UsageValue {
            get {
                return this.usageField;
            }
            set {
                ModificationMonitor.Modified |= (this.usageField != value);
                this.usageField = value;
            }
        }

        [XmlIgnore]
        public Units UnitValue {
            get {
                return this.unitField;
            }
            set {
                ModificationMonitor.Modified |= (this.unitField != value);
                this.unitField = value;
            }
        }

        [XmlIgnore]
        public Multiplier MultiplierValue {
            get {
                return this.multiplierField;
            }
            set {
                ModificationMonitor.Modified |= (this.multiplierField != value);
                this.multiplierField = value;
            }
        }


        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string EnumName {
            get {
                return this.enumName;
            }
            set {
                ModificationMonitor.Modified |= (this.enumName != value);
                this.enumName = value;
            }
        }

        [XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string DisplayName {
            get {
                return this.displayNameField;
            }
            set {
                ModificationMonitor.Modified |= (this.displayNameField != value);
                this.displayNameField = value;
            }
        }
        
        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string Type {
            get {
                return CustomXMLEnum.TypeToString(this.typeField);
            }
            set {
                this.TypeEnum = CustomXMLEnum.TypeFromString(value);
            }
        }

        private string defaultField = "";
        
        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string Default {
            get {
                if (!MustHaveDefault && string.IsNullOrEmpty(this.defaultField))
                        return null;
                else
                    return this.defaultField;
            }
            set {
                ModificationMonitor.Modified |= (this.defaultField != value);
                this.defaultField = value;
            }
        }

        private string categoryField = "Configuration";
        
        [XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string Category {
            get {
                return this.categoryField;
            }
            set {
                ModificationMonitor.Modified |= (this.categoryField != value);
                this.categoryField = value;
            }
        }


        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string Description {
            get {
                return this.descriptionField;
            }
            set {
                ModificationMonitor.Modified |= (this.descriptionField != value);
                this.descriptionField = value;
            }
        }
        
        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string Unit {
            get {
                if (this.unitField == Units.None)
                        return null;
                else
                    return this.unitField.ToString();
            }
            set {
                Units unit;
                if (!CustomXMLEnum.TryParse(value, out unit))
                    unit = Units.None;
                this.UnitValue = unit;
            }
        }
        
        private Multiplier multiplierField = Fenmenia.PXI.Maestro.UI.Common.Multiplier.Unity;
        
        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string Multiplier {
            get {
                if (this.multiplierField == Fenmenia.PXI.Maestro.UI.Common.Multiplier.Unity)
                        return null;
                else
                    return this.multiplierField.ToString();
            }
            set {
                Fenmenia.PXI.Maestro.UI.Common.Multiplier multiplier;
                if (!CustomXMLEnum.TryParse(value, out multiplier))
                    multiplier = Fenmenia.PXI.Maestro.UI.Common.Multiplier.Unity;
                this.MultiplierValue = multiplier;
            }
        }
        
        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string Min {
            get {
                return this.minField;
            }
            set {
                ModificationMonitor.Modified |= (this.minField != value);
                this.minField = value;
            }
        }
        
        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string Max {
            get {
                return this.maxField;
            }
            set {
                ModificationMonitor.Modified |= (this.maxField != value);
                this.maxField = value;
            }
        }
        
        [XmlAttribute()]
        public string name {
            get {
                return this.nameField;
            }
            set {
                ModificationMonitor.Modified |= (this.nameField != value);
                this.nameField = value;
            }
        }

        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string Usage {
            get {
                return ((CustomXMLEnum.Usage)this.usageField).ToString();
            }
            set {
                this.UsageValue = CustomXMLEnum.ParseFlagEnum<CustomXMLEnum.Usage>(value);
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.1432")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class CustomMeasModuleMeasurementsMeasurement : ModificationMonitor {
        
        private uint idField;

        private string displayNameField;

        public static bool IsDefault(CustomMeasModuleMeasurementsMeasurement meas) {
            return meas.idField == 0 &&
                meas.displayNameField == null;
        }
        
        [XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public uint Id {
            get {
                return this.idField;
            }
            set {
                ModificationMonitor.Modified |= (this.idField != value);
                this.idField = value;
            }
        }

        public bool ShouldSerializeId() {
            return !IsDefault(this);
        }

        [XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string DisplayName {
            get {
                return this.displayNameField;
            }
            set {
                ModificationMonitor.Modified |= (this.displayNameField != value);
                this.displayNameField = value;
            }
        }

        public bool ShouldSerializeDisplayName() {
            return !IsDefault(this);
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.1432")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class CustomMeasModuleResultsResult : ModificationMonitor {
        
        private string displayNameField;

        private string measurementNameField;

        private int measurementIdField = -1;

        private CustomXMLEnum.Type typeField;

        private uint resultTypesField = 1;

        private bool allowLimitsField;

        private bool useIterationCountField = true;

        private bool logarithmicField;

        private Units unitField;

        private CustomMeasModuleResultsResultTrace traceField;

        private string nameField;

        private string indexDisplayNameField;

        private CustomXMLEnum.Type indexTypeField;

        private Multiplier multiplierField = Fenmenia.PXI.Maestro.UI.Common.Multiplier.Unity;

        private string secondaryIndexDisplayNameField;

        private CustomXMLEnum.Type secondaryIndexTypeField;

        [XmlIgnore]
        public bool CanHaveUnitAndMultiplier {
            get {
                return CustomXMLEnum.IsTypeNumber(this.typeField);
            }
        }


        [XmlIgnore]
        public CustomXMLEnum.ResultIndexType DataIndexVariety {
            get {
                if (this.indexTypeField == CustomXMLEnum.Type.Int32) {
                    if (this.secondaryIndexTypeField == CustomXMLEnum.Type.Int32)
                        return CustomXMLEnum.ResultIndexType.DoubleIndex;
                    else
                        return CustomXMLEnum.ResultIndexType.SingleIndex;
                }
                return CustomXMLEnum.ResultIndexType.NoIndex;
            }
            set {

                switch (value) {
                    case CustomXMLEnum.ResultIndexType.NoIndex:
                        this.SecondaryIndexTypeEnum = CustomXMLEnum.Type.NotSet;
                        this.IndexTypeEnum = CustomXMLEnum.Type.NotSet;
                        break;
                    case CustomXMLEnum.ResultIndexType.SingleIndex:
                        this.SecondaryIndexTypeEnum = CustomXMLEnum.Type.NotSet;
                        this.IndexTypeEnum = CustomXMLEnum.Type.Int32;
                        break;
                    case CustomXMLEnum.ResultIndexType.DoubleIndex:
                        this.IndexTypeEnum = CustomXMLEnum.Type.Int32;
                        this.SecondaryIndexTypeEnum = CustomXMLEnum.Type.Int32;
                        break;
                }
            }
        }


        [XmlIgnore]
        public CustomXMLEnum.Type TypeEnum {
            get {
                return this.typeField;
            }
            set {
                if ((value & CustomXMLEnum.Type.Enum) == CustomXMLEnum.Type.Enum) {
                    throw new ArgumentException("Enumeration not supported as Result Type");
                }
                if (((value & CustomXMLEnum.Type.Int64) == CustomXMLEnum.Type.Int64) ||
                    ((value & CustomXMLEnum.Type.UInt64) == CustomXMLEnum.Type.UInt64)) {
                    throw new ArgumentException("64-bit integer not supported as Result Type");
                }
                if (value == CustomXMLEnum.Type.String) {
                    throw new ArgumentException("String not supported as Result Type");
                }
                bool modified = (this.typeField != value);
                ModificationMonitor.Modified |= modified;
                this.typeField = value;
                if (modified) {
                    if (!this.CanHaveUnitAndMultiplier) {
                        this.unitField = Units.None;
                        this.multiplierField = Fenmenia.PXI.Maestro.UI.Common.Multiplier.Unity;
                    }
                    if (CustomXMLEnum.IsTypeTrace(this.typeField)) {
                        this.traceField = new CustomMeasModuleResultsResultTrace();
                    } else {
                        this.traceField = null;
                        
                    }
                }
            }
        }
        
        [XmlIgnore]
        public CustomXMLEnum.Type IndexTypeEnum {
            get {
                return this.indexTypeField;
            }
            set {
                if ((CustomXMLEnum.Type.Int32 != value) && (value != CustomXMLEnum.Type.NotSet)) {
                    throw new ArgumentException("Result Index Type must be Int32 or NotSet");
                }
                ModificationMonitor.Modified |= (this.indexTypeField != value);
                this.indexTypeField = value;
                if (CustomXMLEnum.Type.Int32 == this.indexTypeField) {
                    if (string.IsNullOrEmpty(this.indexDisplayNameField)) {
                        this.indexDisplayNameField = "index";
                    }
                } else {
                    this.indexDisplayNameField = null;
                    this.SecondaryIndexTypeEnum = CustomXMLEnum.Type.NotSet;
                }
            }
        }
        
        [XmlIgnore]
        public CustomXMLEnum.Type SecondaryIndexTypeEnum {
            get {
                return this.secondaryIndexTypeField;
            }
            set {
                if ((CustomXMLEnum.Type.Int32 != value) && (value != CustomXMLEnum.Type.NotSet)) {
                    throw new ArgumentException("Result Secondary Index Type must be Int32 or NotSet");
                }
                ModificationMonitor.Modified |= (this.secondaryIndexTypeField != value);
                this.secondaryIndexTypeField = value;
                if (CustomXMLEnum.Type.Int32 == this.secondaryIndexTypeField) {
                    if (string.IsNullOrEmpty(this.secondaryIndexDisplayNameField)) {
                        this.secondaryIndexDisplayNameField = "secondary index";
                    }
                } else {
                    this.secondaryIndexDisplayNameField = null;
                }
            }
        }


        [XmlIgnore]
        public uint ResultTypesValue {
            get {
                return this.resultTypesField;
            }
            set {
                this.resultTypesField = value;
            }
        }

        [XmlIgnore]
        public string MeasurementName {
            get {
                return this.measurementNameField;
            }
            set {
                this.measurementNameField = value;
            }
        }
        
        [XmlIgnore]
        public Units UnitValue {
            get {
                return this.unitField;
            }
            set {
                ModificationMonitor.Modified |= (this.unitField != value);
                this.unitField = value;
            }
        }

        [XmlIgnore]
        public Multiplier MultiplierValue {
            get {
                return this.multiplierField;
            }
            set {
                ModificationMonitor.Modified |= (this.multiplierField != value);
                this.multiplierField = value;
            }
        }
        
        [XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string DisplayName {
            get {
                return this.displayNameField;
            }
            set {
                ModificationMonitor.Modified |= (this.displayNameField != value);
                this.displayNameField = value;
            }
        }


        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int MeasurementId {
            get {
                return this.measurementIdField;
            }
            set {
                ModificationMonitor.Modified |= (this.measurementIdField != value);
                this.measurementIdField = value;
            }
        }

        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string Type {
            get {
                return CustomXMLEnum.TypeToString(this.typeField);
            }
            set {
                this.TypeEnum = CustomXMLEnum.TypeFromString(value);
            }
        }

        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string ResultTypes {
            get {
                if (this.resultTypesField == 0) {
                    return null;
                } else {
                    return ((CustomXMLEnum.ResultTypes)this.resultTypesField).ToString();
                }
            }
            set {
                uint resultTypes = CustomXMLEnum.ParseFlagEnum<CustomXMLEnum.ResultTypes>(value);
                ModificationMonitor.Modified |= (this.resultTypesField != resultTypes);
                this.resultTypesField = resultTypes;
            }
        }
        
        [XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public bool AllowLimits {
            get {
                return this.allowLimitsField;
            }
            set {
                ModificationMonitor.Modified |= (this.allowLimitsField != value);
                this.allowLimitsField = value;
            }
        }

        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public bool Logarithmic {
            get {
                return this.logarithmicField;
            }
            set {
                ModificationMonitor.Modified |= (this.logarithmicField != value);
                this.logarithmicField = value;
            }
        }

        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public bool UseIterationCount {
            get {
                return this.useIterationCountField;
            }
            set {
                ModificationMonitor.Modified |= (this.useIterationCountField != value);
                this.useIterationCountField = value;
            }
        }
        
        [XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string Unit {
            get {
                if (this.unitField == Units.None)
                        return null;
                else
                    return this.unitField.ToString();
            }
            set {
                Units unit;
                if (!CustomXMLEnum.TryParse(value, out unit))
                    unit = Units.None;
                this.UnitValue = unit;
            }
        }
        
        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string Multiplier {
            get {
                if (this.multiplierField == Fenmenia.PXI.Maestro.UI.Common.Multiplier.Unity)
                        return null;
                else
                    return this.multiplierField.ToString();
            }
            set {
                Fenmenia.PXI.Maestro.UI.Common.Multiplier multiplier;
                if (!CustomXMLEnum.TryParse(value, out multiplier))
                    multiplier = Fenmenia.PXI.Maestro.UI.Common.Multiplier.Unity;
                this.MultiplierValue = multiplier;
            }
        }
        
        [XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public CustomMeasModuleResultsResultTrace Trace {
            get {
                return this.traceField;
            }
            set {
                ModificationMonitor.Modified |= (this.traceField != value);
                this.traceField = value;
            }
        }
        
        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string IndexType {
            get {
                if (this.indexTypeField == CustomXMLEnum.Type.NotSet)
                        return null;
                else
                    return CustomXMLEnum.TypeToString(this.indexTypeField);
            }
            set {
                this.IndexTypeEnum = CustomXMLEnum.TypeFromString(value);
            }
        }
        
        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string SecondaryIndexType {
            get {
                if (this.secondaryIndexTypeField == CustomXMLEnum.Type.NotSet)
                        return null;
                else
                    return CustomXMLEnum.TypeToString(this.secondaryIndexTypeField);
            }
            set {
                this.SecondaryIndexTypeEnum = CustomXMLEnum.TypeFromString(value);
            }
        }
        
        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string IndexDisplayName {
            get {
                return this.indexDisplayNameField;
            }
            set {
                ModificationMonitor.Modified |= (this.indexDisplayNameField != value);
                this.indexDisplayNameField = value;
            }
        }
        
        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string SecondaryIndexDisplayName {
            get {
                return this.secondaryIndexDisplayNameField;
            }
            set {
                ModificationMonitor.Modified |= (this.secondaryIndexDisplayNameField != value);
                this.secondaryIndexDisplayNameField = value;
            }
        }
        
        [XmlAttribute()]
        public string name {
            get {
                return this.nameField;
            }
            set {
                ModificationMonitor.Modified |= (this.nameField != value);
                this.nameField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.1432")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class CustomMeasModuleResultsResultTrace : ModificationMonitor {

        private Fenmenia.PXI.Maestro.UI.Common.TraceStyle styleField;

        private uint optionsField;
        
        private CustomMeasModuleResultsResultTraceDisplay xDisplayField = new CustomMeasModuleResultsResultTraceDisplay();

        private CustomMeasModuleResultsResultTraceDisplay yDisplayField = new CustomMeasModuleResultsResultTraceDisplay();
        
        [XmlIgnore]
        public uint OptionsValue {
            get {
                return this.optionsField;
            }
            set {
                ModificationMonitor.Modified |= (this.optionsField != value);
                this.optionsField = value;
            }
        }

        [XmlIgnore]
        public Fenmenia.PXI.Maestro.UI.Common.TraceStyle StyleValue {
            get {
                return this.styleField;
            }
            set {
                ModificationMonitor.Modified |= (this.styleField != value);
                this.styleField = value;
            }
        }

        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string Style {
            get {
                return this.styleField.ToString();
            }
            set {
                Fenmenia.PXI.Maestro.UI.Common.TraceStyle style;
                if (!CustomXMLEnum.TryParse(value, out style))
                    style = Fenmenia.PXI.Maestro.UI.Common.TraceStyle.ConnectingLines;
                this.StyleValue = style;
            }
        }

        [XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string Options {
            get {
                if (this.optionsField == (uint)Fenmenia.PXI.Maestro.UI.Common.TraceOptions.None) {
                    return null;
                } else {
                    return ((Fenmenia.PXI.Maestro.UI.Common.TraceOptions)this.optionsField).ToString();
                }
            }
            set {
                this.OptionsValue = CustomXMLEnum.ParseFlagEnum<Fenmenia.PXI.Maestro.UI.Common.TraceOptions>(value);
            }
        }

        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public CustomMeasModuleResultsResultTraceDisplay XDisplay {
            get {
                return this.xDisplayField;
            }
            set {
                ModificationMonitor.Modified |= (this.xDisplayField != value);
                this.xDisplayField = value;
            }
        }

        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public CustomMeasModuleResultsResultTraceDisplay YDisplay {
            get {
                return this.yDisplayField;
            }
            set {
                ModificationMonitor.Modified |= (this.yDisplayField != value);
                this.yDisplayField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.1432")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class CustomMeasModuleResultsResultTraceDisplay : ModificationMonitor {

        private string nameField;

        Multiplier multiplierField = Fenmenia.PXI.Maestro.UI.Common.Multiplier.Unity;

        private Units unitField;

        [XmlIgnore]
        public Units UnitValue {
            get {
                return this.unitField;
            }
            set {
                ModificationMonitor.Modified |= (this.unitField != value);
                this.unitField = value;
            }
        }

        [XmlIgnore]
        public Multiplier MultiplierValue {
            get {
                return this.multiplierField;
            }
            set {
                ModificationMonitor.Modified |= (this.multiplierField != value);
                this.multiplierField = value;
            }
        }

        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string Name {
            get {
                return this.nameField;
            }
            set {
                ModificationMonitor.Modified |= (this.nameField != value);
                this.nameField = value;
            }
        }

        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string Unit {
            get {
                if (this.unitField == Units.None)
                        return null;
                else
                    return this.unitField.ToString();
            }
            set {
                Units unit;
                if (!CustomXMLEnum.TryParse<Units>(value, out unit))
                    unit = Units.None;
                this.UnitValue = unit;
            }
        }
        
        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string Multiplier {
            get {
                if (this.multiplierField == Fenmenia.PXI.Maestro.UI.Common.Multiplier.Unity) {
                    return null;
                } else {
                    return this.multiplierField.ToString();
                }
            }
            set {
                Fenmenia.PXI.Maestro.UI.Common.Multiplier multiplier;
                if (!CustomXMLEnum.TryParse<Fenmenia.PXI.Maestro.UI.Common.Multiplier>(value, out multiplier))
                    multiplier = Fenmenia.PXI.Maestro.UI.Common.Multiplier.Unity;
                this.MultiplierValue = multiplier;
            }
        }
    }
}
