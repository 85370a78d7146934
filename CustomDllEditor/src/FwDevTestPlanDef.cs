using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;

namespace CustomDllEditor
{
    [Serializable]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.1432")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType = true)]
    [XmlRootAttribute(Namespace = "", IsNullable = false)]
    public class TestPlanDefinition
    {

        private TestPlanDefinitionTestGroupDefinition groupField;

        [XmlElementAttribute("TestGroupDefinition", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public TestPlanDefinitionTestGroupDefinition TestGroupDefinition
        {
            get
            {
                return this.groupField;
            }
            set
            {
                this.groupField = value;
            }
        }
    }

    [Serializable]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.1432")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class TestPlanDefinitionTestGroupDefinition
    {

        private System.Collections.Generic.List<TestPlanDefinitionTestGroupDefinitionSetting> settingField;

        private System.Collections.Generic.List<TestPlanDefinitionTestGroupDefinitionMeasurements> measurementsField;

        private System.Collections.Generic.List<TestPlanDefinitionTestGroupDefinitionResult> resultField;

        private string typeField;

        private string customTypeField;

        private string customNameField;

        private string requiredGUIFeaturesField;

        private string moduleFeaturesField;

        [System.Xml.Serialization.XmlElementAttribute("Setting", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<TestPlanDefinitionTestGroupDefinitionSetting> Setting
        {
            get
            {
                return this.settingField;
            }
            set
            {
                this.settingField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("Measurements", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<TestPlanDefinitionTestGroupDefinitionMeasurements> Measurements
        {
            get
            {
                return this.measurementsField;
            }
            set
            {
                this.measurementsField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("Result", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<TestPlanDefinitionTestGroupDefinitionResult> Result
        {
            get
            {
                return this.resultField;
            }
            set
            {
                this.resultField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string type
        {
            get
            {
                return this.typeField;
            }
            set
            {
                this.typeField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string customType
        {
            get
            {
                return this.customTypeField;
            }
            set
            {
                this.customTypeField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string customName
        {
            get
            {
                return this.customNameField;
            }
            set
            {
                this.customNameField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string requiredGUIFeatures
        {
            get
            {
                return this.requiredGUIFeaturesField;
            }
            set
            {
                this.requiredGUIFeaturesField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string moduleFeatures
        {
            get
            {
                return this.moduleFeaturesField;
            }
            set
            {
                this.moduleFeaturesField = value;
            }
        }
    }

    [Serializable]
    [XmlTypeAttribute(AnonymousType = true)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.1432")]
    public class TestPlanDefinitionTestGroupDefinitionSetting
    {

        private string nameField;

        private string typeNameField;

        private string defaultValueField;

        private string categoryField;

        private string displayNameField;

        private string descriptionField;

        private string unitsField;

        private string displayUnitsField;

        private string usageField;

        private string multiplierField;

        private string defaultMultiplierField;

        private string ignoreParentSettingField;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string name
        {
            get
            {
                return this.nameField;
            }
            set
            {
                this.nameField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string typeName
        {
            get
            {
                return this.typeNameField;
            }
            set
            {
                this.typeNameField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string defaultValue
        {
            get
            {
                return this.defaultValueField;
            }
            set
            {
                this.defaultValueField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string category
        {
            get
            {
                return this.categoryField;
            }
            set
            {
                this.categoryField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string displayName
        {
            get
            {
                return this.displayNameField;
            }
            set
            {
                this.displayNameField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string description
        {
            get
            {
                return this.descriptionField;
            }
            set
            {
                this.descriptionField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string units
        {
            get
            {
                return this.unitsField;
            }
            set
            {
                this.unitsField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string displayUnits
        {
            get
            {
                return this.displayUnitsField;
            }
            set
            {
                this.displayUnitsField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string usage
        {
            get
            {
                return this.usageField;
            }
            set
            {
                this.usageField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string multiplier
        {
            get
            {
                return this.multiplierField;
            }
            set
            {
                this.multiplierField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string defaultMultiplier
        {
            get
            {
                return this.defaultMultiplierField;
            }
            set
            {
                this.defaultMultiplierField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ignoreParentSetting
        {
            get
            {
                return this.ignoreParentSettingField;
            }
            set
            {
                this.ignoreParentSettingField = value;
            }
        }
    }

    [Serializable]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.1432")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class TestPlanDefinitionTestGroupDefinitionMeasurements
    {

        private System.Collections.Generic.List<TestPlanDefinitionTestGroupDefinitionMeasurementsMeasurement> measurementField;

        private string typeNameField;

        private string allField;

        [System.Xml.Serialization.XmlElementAttribute("Measurement", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<TestPlanDefinitionTestGroupDefinitionMeasurementsMeasurement> Measurement
        {
            get
            {
                return this.measurementField;
            }
            set
            {
                this.measurementField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string typeName
        {
            get
            {
                return this.typeNameField;
            }
            set
            {
                this.typeNameField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string all
        {
            get
            {
                return this.allField;
            }
            set
            {
                this.allField = value;
            }
        }
    }

    [Serializable]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.1432")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class TestPlanDefinitionTestGroupDefinitionMeasurementsMeasurement
    {

        private System.Collections.Generic.List<TestPlanDefinitionTestGroupDefinitionMeasurementsMeasurementResultType> resultTypeField;

        private string idField;

        private string displayNameField;

        private string defaultField;

        [System.Xml.Serialization.XmlElementAttribute("ResultType", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<TestPlanDefinitionTestGroupDefinitionMeasurementsMeasurementResultType> ResultType
        {
            get
            {
                return this.resultTypeField;
            }
            set
            {
                this.resultTypeField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string id
        {
            get
            {
                return this.idField;
            }
            set
            {
                this.idField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string displayName
        {
            get
            {
                return this.displayNameField;
            }
            set
            {
                this.displayNameField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string @default
        {
            get
            {
                return this.defaultField;
            }
            set
            {
                this.defaultField = value;
            }
        }
    }

    [Serializable]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.1432")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class TestPlanDefinitionTestGroupDefinitionMeasurementsMeasurementResultType
    {

        private string resultTypeField;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string resultType
        {
            get
            {
                return this.resultTypeField;
            }
            set
            {
                this.resultTypeField = value;
            }
        }
    }
}
