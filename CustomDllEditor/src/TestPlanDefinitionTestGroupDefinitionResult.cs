using System.Runtime.CompilerServices;

namespace CustomDllEditor {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.1432")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class TestPlanDefinitionTestGroupDefinitionResult {
        
        private string nameField;
        
        private string resultTypeField;
        
        private string displayNameField;
        
        private string measIdField;
        
        private string limitCheckField;
        
        private string unitsField;
        
        private string displayUnitsField;
        
        private string multiplierField;
        
        private string defaultMultiplierField;
        
        private string isTraceField;
        
        private string traceStyleField;
        
        private string traceDisplayStyleField;
        
        private string traceOptionsField;
        
        private string xAxisField;
        
        private string xUnitsField;
        
        private string xDisplayUnitsField;
        
        private string xMultiplierField;
        
        private string xDefaultMultiplierField;
        
        private string yAxisField;
        
        private string yUnitsField;
        
        private string yDisplayUnitsField;
        
        private string yMultiplierField;
        
        private string yDefaultMultiplierField;
        
        private string indexNameField;
        
        private string indexTypeNameField;
        
        private string indexDisplayNameField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string resultType {
            get {
                return this.resultTypeField;
            }
            set {
                this.resultTypeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string displayName {
            get {
                return this.displayNameField;
            }
            set {
                this.displayNameField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string measId {
            get {
                return this.measIdField;
            }
            set {
                this.measIdField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string limitCheck {
            get {
                return this.limitCheckField;
            }
            set {
                this.limitCheckField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string units {
            get {
                return this.unitsField;
            }
            set {
                this.unitsField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string displayUnits {
            get {
                return this.displayUnitsField;
            }
            set {
                this.displayUnitsField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string multiplier {
            get {
                return this.multiplierField;
            }
            set {
                this.multiplierField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string defaultMultiplier {
            get {
                return this.defaultMultiplierField;
            }
            set {
                this.defaultMultiplierField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string xAxis {
            get {
                return this.xAxisField;
            }
            set {
                this.xAxisField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string yAxis {
            get {
                return this.yAxisField;
            }
            set {
                this.yAxisField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string yUnits {
            get {
                return this.yUnitsField;
            }
            set {
                this.yUnitsField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string yDisplayUnits {
            get {
                return this.yDisplayUnitsField;
            }
            set {
                this.yDisplayUnitsField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string isTrace {
            get {
                return this.isTraceField;
            }
            set {
                this.isTraceField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string traceStyle {
            get {
                return this.traceStyleField;
            }
            set {
                this.traceStyleField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string traceDisplayStyle {
            get {
                return this.traceDisplayStyleField;
            }
            set {
                this.traceDisplayStyleField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string traceOptions {
            get {
                return this.traceOptionsField;
            }
            set {
                this.traceOptionsField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string xUnits {
            get {
                return this.xUnitsField;
            }
            set {
                this.xUnitsField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string xDisplayUnits {
            get {
                return this.xDisplayUnitsField;
            }
            set {
                this.xDisplayUnitsField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string xMultiplier {
            get {
                return this.xMultiplierField;
            }
            set {
                this.xMultiplierField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string xDefaultMultiplier {
            get {
                return this.xDefaultMultiplierField;
            }
            set {
                this.xDefaultMultiplierField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string yMultiplier {
            get {
                return this.yMultiplierField;
            }
            set {
                this.yMultiplierField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string yDefaultMultiplier {
            get {
                return this.yDefaultMultiplierField;
            }
            set {
                this.yDefaultMultiplierField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string indexName {
            get {
                return this.indexNameField;
            }
            set {
                this.indexNameField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string indexTypeName {
            get {
                return this.indexTypeNameField;
            }
            set {
                this.indexTypeNameField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string indexDisplayName {
            get {
                return this.indexDisplayNameField;
            }
            set {
                this.indexDisplayNameField = value;
            }
        }

        [System.Xml.Serialization.XmlAttribute]
        public string index0Name { get; set; }

        [System.Xml.Serialization.XmlAttribute]
        public string index0TypeName { get; set; }

        [System.Xml.Serialization.XmlAttribute]
        public string index0DisplayName { get; set; }

        [System.Xml.Serialization.XmlAttribute]
        public string index1Name { get; set; }

        [System.Xml.Serialization.XmlAttribute]
        public string index1TypeName { get; set; }

        [System.Xml.Serialization.XmlAttribute]
        public string index1DisplayName { get; set; }
    }
}
