namespace CustomDllEditor
{
    using System;
    using System.Collections.Generic;
    using System.Text;
    using System.Text.RegularExpressions;
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.1432")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = false, ElementName = "CustomDllConfiguration")]
    public class CustomMeasModuleXML : ModificationMonitor
    {
        private CustomMeasModuleInfo infoField;

        private List<CustomMeasModuleEnumerationsEnumeration> enumerationsField;

        private List<CustomMeasModuleSettingsSetting> settingsField = new List<CustomMeasModuleSettingsSetting>();

        private List<CustomMeasModuleMeasurementsMeasurement> measurementsField;

        private List<CustomMeasModuleResultsResult> resultsField;

        private string nameField;

        private static Regex cNameRegex = new Regex(@"[a-z_][a-z0-9_]*", RegexOptions.IgnoreCase);

        private static Regex cVersionRegex = new Regex(@"\d+.\d+.\d+.\d+");

        private class ValidationMeasResultInfo
        {
            public bool useIterationCount;
            public uint resultTypes;
            public bool limitsUsed;
        }

        private static bool IsValidCName(string name)
        {
            Match m = cNameRegex.Match(name);
            return m.Success && (m.Captures.Count == 1) && (m.Index == 0) && (name.Length == m.Length);
        }

        /// <summary>
        /// Performs Module structure validation, based on validation rules
        /// in clause 5.1 of the "Maestro Custom D-KIT Requirements" document
        /// </summary>
        /// <returns>List of violations, empty means valid</returns>
        public List<string> Validate()
        {
            List<string> violations = new List<string>();
            Match match;

            // 1.  The GuiDllVersion element must exist.
            // 2.  The GuiDllVersion element shall not be empty
            // 3.  The GuiDllVersion element shall have a "major.minor.build[.revision]"
            //     value format.
            if (string.IsNullOrEmpty(name))
            {
                violations.Add("Configuration must have Name");
            }
            else if (!IsValidCName(name))
            {
                violations.Add(string.Format("Configuration has illegal name")); // don't display illegal name because it might be too nasty/evil for the reverse interpreter
            }

            if (string.IsNullOrEmpty(Info.GuiDllVersion))
            {
                violations.Add("Configuration must have GuiDllVersion");
            }
            else
            {
                match = cVersionRegex.Match(Info.GuiDllVersion);
                if (!match.Success || (match.Value != Info.GuiDllVersion))
                {
                    violations.Add("GuiDllVersion must have 'major.minor.build.revision' format");
                }
            }

            // Create supporting storage for name verification
            List<string> labelTable = new List<string>();
            List<string> enumLabelTable = new List<string>();

            // 4.  Each declared <Enumeration> element must have a unique name.
            foreach (CustomMeasModuleEnumerationsEnumeration e in enumerationsField)
            {
                if (string.IsNullOrEmpty(e.name))
                {
                    violations.Add("Enumeration must have Name");
                }
                else if (labelTable.Contains(e.name))
                {
                    violations.Add(string.Format("Enumeration \"{0}\" has duplicate name", e.name));
                }
                else
                {
                    if (!IsValidCName(e.name))
                    {
                        violations.Add(string.Format("Enumeration \"{0}\" has illegal name", e.name));
                    }

                    labelTable.Add(e.name);
                }
                List<int> valueTable = new List<int>();

                foreach (CustomMeasModuleEnumerationsEnumerationMember v in e.Member)
                {
                    if (string.IsNullOrEmpty(v.name))
                    {
                        violations.Add(string.Format("Enumeration value in \"{0}\" must have Name", e.name));
                    }
                    else if (enumLabelTable.Contains(v.name))
                    {
                        violations.Add(string.Format("Enumeration value \"{0}.{1}\" has duplicate name", e.name, v.name));
                    }
                    else
                    {
                        if (!IsValidCName(v.name))
                        {
                            violations.Add(string.Format("Enumeration value \"{0}.{1}\" has illegal name", e.name, v.name));
                        }
                        enumLabelTable.Add(v.name);
                    }
                    if (valueTable.Contains(v.value))
                    {
                        violations.Add(string.Format("Enumeration value \"{0}.{1}\" has duplicate value", e.name, v.name));
                    }
                    else
                    {
                        valueTable.Add(v.value);
                    }
                }
            }

            // 5.  All elements in <Setting> element List
            labelTable.Clear();

            foreach (CustomMeasModuleSettingsSetting s in settingsField)
            {
                bool haveMin = !string.IsNullOrEmpty(s.Min);
                bool haveMax = !string.IsNullOrEmpty(s.Max);
                string objectName = s.name;

                if (string.IsNullOrEmpty(s.name))
                {
                    violations.Add("Setting must have Name");
                    objectName = "";
                }
                else if (labelTable.Contains(objectName))
                {
                    violations.Add(string.Format("Setting \"{0}\" has duplicate name", objectName));
                }
                else
                {
                    if (!IsValidCName(objectName))
                    {
                        violations.Add(string.Format("Setting \"{0}\" has illegal name", objectName));
                    }
                    labelTable.Add(objectName);
                }

                if (string.IsNullOrEmpty(s.DisplayName))
                {
                    violations.Add(string.Format("Setting \"{0}\" must have DisplayName", objectName));
                }
                if (string.IsNullOrEmpty(s.Category))
                {
                    violations.Add(string.Format("Setting \"{0}\" must have Category", objectName));
                }
                if (string.IsNullOrEmpty(s.Type))
                {
                    violations.Add(string.Format("Setting \"{0}\" must have Type", objectName));
                }

                if (CustomXMLEnum.IsTypeEnum(s.TypeEnum))
                {
                    if (string.IsNullOrEmpty(s.EnumName))
                    {
                        violations.Add(string.Format("Setting \"{0}\" must have EnumName", objectName));
                    }
                    else if (GetEnumeration(s.EnumName) == null)
                    {
                        violations.Add(string.Format("Setting \"{0}\" has unknown EnumName: {1}", objectName, s.EnumName));
                    }
                }

                if (haveMin)
                {
                    if (!CustomXMLEnum.IsTypeNumber(s.TypeEnum))
                    {
                        violations.Add(string.Format("Setting \"{0}\" - only scalar types can have MinimumValue", objectName));
                        haveMin = false;
                    }
                    else // test numerical value
                    {
                        try
                        {
                            CustomXMLEnum.TryValidNumerical(s.Min, s.TypeEnum);
                        }
                        catch (FormatException)
                        {
                            violations.Add(string.Format("Setting \"{0}\" MinimumValue has invalid format", objectName));
                            haveMin = false;
                        }
                        catch (OverflowException)
                        {
                            violations.Add(string.Format("Setting \"{0}\" MinimumValue is out of bounds", objectName));
                            haveMin = false;
                        }
                    }
                }

                if (haveMax)
                {
                    if (!CustomXMLEnum.IsTypeNumber(s.TypeEnum))
                    {
                        violations.Add(string.Format("Setting \"{0}\" - only scalar types can have MaxValue", objectName));
                        haveMax = false;
                    }
                    else // test numerical value
                    {
                        try
                        {
                            CustomXMLEnum.TryValidNumerical(s.Max, s.TypeEnum);
                            if (haveMin && (Convert.ToDouble(s.Max) <= Convert.ToDouble(s.Min)))
                            {
                                violations.Add(string.Format("Setting \"{0}\" MaximumValue less than or equal to than MinimumValue", objectName));
                            }
                        }
                        catch (FormatException)
                        {
                            violations.Add(string.Format("Setting \"{0}\" MaximumValue has invalid format", objectName));
                            haveMax = false;
                        }
                        catch (OverflowException)
                        {
                            violations.Add(string.Format("Setting \"{0}\" MaximumValue is out of bounds", objectName));
                            haveMax = false;
                        }
                    }
                }

                if (s.MustHaveDefault && string.IsNullOrEmpty(s.Default))
                {
                    violations.Add(string.Format("Setting \"{0}\" must have DefaultValue", objectName));
                }
                else if (!string.IsNullOrEmpty(s.Default) && !CustomXMLEnum.IsTypeArray(s.TypeEnum))
                {
                    if (CustomXMLEnum.IsTypeBoolean(s.TypeEnum))
                    {
                        if (!s.Default.Equals("true", StringComparison.InvariantCultureIgnoreCase) &&
                            !s.Default.Equals("false", StringComparison.InvariantCultureIgnoreCase))
                        {
                            violations.Add(string.Format("Setting \"{0}\" must have DefaultValue \"True\" or \"False\"", objectName));
                        }
                    }
                    else if (CustomXMLEnum.IsTypeEnum(s.TypeEnum) && !string.IsNullOrEmpty(s.EnumName))
                    {
                        CustomMeasModuleEnumerationsEnumeration enumDef = GetEnumeration(s.EnumName);
                        if (enumDef != null)
                        {
                            List<CustomMeasModuleEnumerationsEnumerationMember> members = enumDef.Member;
                            CustomMeasModuleEnumerationsEnumerationMember member = members.Find(delegate(CustomMeasModuleEnumerationsEnumerationMember x)
                                                                                                         { return x.name == s.Default; });
                            if (member == null)
                            {
                                violations.Add(string.Format("Setting \"{0}\" DefaultValue is not a member of {1}", objectName, s.EnumName));
                            }
                        }
                    }
                    else if (CustomXMLEnum.IsTypeScalar(s.TypeEnum))
                    {
                        bool defaultValid = true;
                        try
                        {
                            CustomXMLEnum.TryValidNumerical(s.Default, s.TypeEnum);
                        }
                        catch (FormatException)
                        {
                            violations.Add(string.Format("Setting \"{0}\" DefaultValue has invalid format", objectName));
                            defaultValid = false;
                        }
                        catch (OverflowException)
                        {
                            violations.Add(string.Format("Setting \"{0}\" DefaultValue is out of bounds", objectName));
                            defaultValid = false;
                        }

                        if (defaultValid && haveMin && (Convert.ToDouble(s.Default) < Convert.ToDouble(s.Min)))
                        {
                            violations.Add(string.Format("Setting \"{0}\" DefaultValue less than MinimumValue", objectName));
                        }
                        if (defaultValid && haveMax && (Convert.ToDouble(s.Default) > Convert.ToDouble(s.Max)))
                        {
                            violations.Add(string.Format("Setting \"{0}\" DefaultValue greater than MaximumValue", objectName));
                        }
                    }
                }
            }
            // labelTable holds the Settings names
            List<string> nameTable = labelTable;

            // 6.  All elements in <Measurement> element list
            labelTable = new List<string>();
            List<uint> idTable = new List<uint>();

            foreach (CustomMeasModuleMeasurementsMeasurement m in measurementsField)
            {
                if (!CustomMeasModuleMeasurementsMeasurement.IsDefault(m))
                {
                    if (string.IsNullOrEmpty(m.DisplayName))
                    {
                        violations.Add(string.Format("Measurement (ID:{0}) must have DisplayName", m.Id));
                    }
                    else if (labelTable.Contains(m.DisplayName))
                    {
                        violations.Add(string.Format("Measurement \"{0}\" has duplicate name", m.DisplayName));
                    }
                    else
                    {
                        labelTable.Add(m.DisplayName);
                    }
                    if (idTable.Contains(m.Id))
                    {
                        violations.Add(string.Format("Measurement \"{0}\" has duplicate ID: {1}", m.DisplayName, m.Id));
                    }

                    if ((m.Id > 100) || (m.Id < 1))
                    {
                        violations.Add(string.Format("Measurement \"{0}\" ID out of range, must be 1-100", m.DisplayName));
                    }

                    idTable.Add(m.Id);
                }
            }
            if (idTable.Count == 0)
            {
                violations.Add("Configuration must have at least one Measurement");
            }

            // 7.  All elements in <Result>
            labelTable.Clear(); // prepare for result name table

            if (resultsField.Count == 0)
            {
                violations.Add("Configuration must have at least one Result");
            }

            List<uint> missingResultTable = new List<uint>();
            missingResultTable.AddRange(idTable);
            Dictionary<uint, ValidationMeasResultInfo> groupTable = new Dictionary<uint, ValidationMeasResultInfo>();

            foreach (CustomMeasModuleResultsResult r in resultsField)
            {
                string resultName = r.name;

                if (string.IsNullOrEmpty(resultName))
                {
                    violations.Add("Result must have Name");
                    resultName = "";
                }
                else if (nameTable.Contains(resultName))
                {
                    violations.Add(string.Format("Name duplication Setting/Result \"{0}\"", resultName));
                }
                else if (!IsValidCName(resultName))
                {
                    violations.Add(string.Format("Result \"{0}\" has illegal name", resultName));
                }

                if (string.IsNullOrEmpty(r.DisplayName))
                {
                    violations.Add(string.Format("Result \"{0}\" must have DisplayName", resultName));
                }

                if ((r.MeasurementId < 0) || !idTable.Contains((uint)r.MeasurementId))
                {
                    violations.Add(string.Format("Result \"{0}\" has unknown MeasurementId", resultName));
                }

                if (string.IsNullOrEmpty(r.Type) || (r.TypeEnum == CustomXMLEnum.Type.NotSet))
                {
                    violations.Add(string.Format("Result \"{0}\" must have Type", resultName));
                }

                if (!r.UseIterationCount && (r.ResultTypesValue != (uint)CustomXMLEnum.ResultTypes.Live))
                {
                    violations.Add(string.Format("Result \"{0}\" - Result with UseIterationCount set to False may only have Live results", resultName));
                }

                if (CustomXMLEnum.IsTypeInteger(r.TypeEnum) && ((r.ResultTypesValue & (uint)(CustomXMLEnum.ResultTypes.Average | CustomXMLEnum.ResultTypes.StdDev)) != 0))
                {
                    violations.Add(string.Format("Result \"{0}\" - Average/StdDev resuls not allowed for integer types", resultName));
                }

                if (CustomXMLEnum.IsTypeTrace(r.TypeEnum))
                {
                    if (r.ResultTypesValue != (uint)CustomXMLEnum.ResultTypes.Live)
                    {
                        violations.Add(string.Format("Result \"{0}\" - only Live resuls allowed for trace types", resultName));
                    }
                    if (r.AllowLimits)
                    {
                        violations.Add(string.Format("Result \"{0}\" - limits not allowed for trace types", resultName));
                    }
                }

                if (r.DataIndexVariety == CustomXMLEnum.ResultIndexType.DoubleIndex)
                {
                    if (CustomXMLEnum.IsTypeTrace(r.TypeEnum))
                    {
                        violations.Add(string.Format("Result \"{0}\" - trace type not allowed for double indexed results", resultName));
                    }
                    else if (CustomXMLEnum.IsTypeArray(r.TypeEnum))
                    {
                        violations.Add(string.Format("Result \"{0}\" - array types not allowed for double indexed results", resultName));
                    }
                }

                if (r.MeasurementId >= 0)
                {
                    uint resultMeasId = (uint)r.MeasurementId;
                    missingResultTable.Remove(resultMeasId);

                    if (groupTable.ContainsKey(resultMeasId))
                    {
                        ValidationMeasResultInfo resultInfo = groupTable[resultMeasId];
                        if (resultInfo.useIterationCount != r.UseIterationCount)
                        {
                            violations.Add(string.Format("Result \"{0}\"  - all results sharing the same MeasurementID must have the same UseIterationCount setting",
                                resultName));
                        }
                        if (resultInfo.resultTypes != r.ResultTypesValue)
                        {
                            violations.Add(string.Format("Result \"{0}\" - all results sharing the same MeasurementID must have the same ResultTypes",
                                resultName));
                        }

                        if (r.AllowLimits)
                        {
                            if (!resultInfo.limitsUsed)
                            {
                                resultInfo.limitsUsed = true;
                            }
                            else
                                violations.Add(string.Format("Result \"{0}\" - only one result for a MeasurementID may have AllowLimits set to True", resultName));
                        }
                    }
                    else
                    {
                        ValidationMeasResultInfo resultInfo = new ValidationMeasResultInfo();
                        resultInfo.limitsUsed = r.AllowLimits;
                        resultInfo.resultTypes = r.ResultTypesValue;
                        resultInfo.useIterationCount = r.UseIterationCount;
                        groupTable.Add(resultMeasId, resultInfo);
                    }
                }
            }

            if (1 == missingResultTable.Count)
            {
                violations.Add("Measurement without result: " + MeasurementIdToString((int)(missingResultTable[0])));
            }
            else if (1 < missingResultTable.Count)
            {
                StringBuilder strb = new StringBuilder(missingResultTable.Count);

                bool firstOne = true;
                foreach (uint unassignedMeasId in missingResultTable)
                {
                    if (firstOne)
                    {
                        firstOne = false;
                        strb.Append(MeasurementIdToString((int)unassignedMeasId));
                    }
                    else
                    {
                        strb.AppendFormat(", {0}", MeasurementIdToString((int)unassignedMeasId));
                    }
                }
                violations.Add("Measurements without result: " + strb.ToString());
            }
            return violations;
        }

        /// <summary>
        /// Provides a """bit field""" of all the <Result> elements referring
        /// to the specified measurement
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public CustomXMLEnum.ResultTypes GetResultTypesForMeasurement(uint id)
        {
            CustomXMLEnum.ResultTypes types = CustomXMLEnum.ResultTypes.None;

            foreach (CustomMeasModuleResultsResult r in resultsField)
            {
                if (id == r.MeasurementId)
                {
                    types |= (CustomXMLEnum.ResultTypes)r.ResultTypesValue;
                }
            }
            return types;
        }

        /// <summary>
        /// Converts a <Measurement> Id value to its corresponding
        /// DisplayName value
        /// </summary>
        /// <param name="id"> MeasurementId attribute value </param>
        /// <returns>DisplayName attribute value of the specified <Measurement> element</returns>
        public string MeasurementIdToString(int id)
        {
            if ((id > 0) && (id < 101))
            {
                foreach (CustomMeasModuleMeasurementsMeasurement meas in measurementsField)
                {
                    if (meas.Id == id)
                    {
                        return meas.DisplayName;
                    }
                }
            }
            return "";
        }

        public int StringToMeasurementId(string name)
        {
            foreach (CustomMeasModuleMeasurementsMeasurement meas in measurementsField)
            {
                if (meas.DisplayName == name)
                {
                    return (int)meas.Id;
                }
            }

            return -1;
        }

        public void PopulateResultMeasNames()
        {
            foreach (CustomMeasModuleMeasurementsMeasurement measurementObj in measurementsField)
            {
                foreach (CustomMeasModuleResultsResult resultObj in resultsField)
                {
                    if (resultObj.MeasurementId == measurementObj.Id)
                    {
                        resultObj.MeasurementName = measurementObj.DisplayName;
                    }
                }
            }
        }

        public CustomMeasModuleXML()
        {
            this.infoField = new CustomMeasModuleInfo();
            this.enumerationsField = new List<CustomMeasModuleEnumerationsEnumeration>();
            this.settingsField = new List<CustomMeasModuleSettingsSetting>();
            this.measurementsField = new List<CustomMeasModuleMeasurementsMeasurement>();
            this.resultsField = new List<CustomMeasModuleResultsResult>();
            this.nameField = "";
            Modified = false;
        }

        [XmlIgnoreAttribute]
        public bool IsModified
        {
            get
            {
                return Modified || VersionModified;
            }
            set
            {
                Modified = value;

                if (!Modified)
                {
                    VersionModified = false;
                }
            }
        }

        [XmlIgnoreAttribute]
        public bool IsVersionModified
        {
            get
            {
                return VersionModified;
            }
            set
            {
                Modified = value;
                if (!Modified)
                {
                    VersionModified = false;
                }
            }
        }
        /// <summary>
        /// Fetch <Enumeration> object by name
        /// </summary>
        /// <param name="name"> Enumeration name attribute value </param>
        /// <returns>reference to the desired Enumeration element or null</returns>
        public CustomMeasModuleEnumerationsEnumeration GetEnumeration(string name)
        {
            foreach (CustomMeasModuleEnumerationsEnumeration e in this.enumerationsField)
            {
                if (e.name == name)
                {
                    return e;
                }
            }
            return null;
        }

        /// <summary>
        /// Fetch <Setting> object by name
        /// </summary>
        /// <param name="name"> Setting name attribute value </param>
        /// <returns>reference to the desired Setting element or null</returns>
        public CustomMeasModuleSettingsSetting GetSetting(string name)
        {
            foreach (CustomMeasModuleSettingsSetting s in this.settingsField)
            {
                if (s.name == name)
                {
                    return s;
                }
            }
            return null;
        }

        public CustomMeasModuleResultsResult GetResult(string name)
        {
            foreach (CustomMeasModuleResultsResult r in this.resultsField)
            {
                if (r.name == name)
                {
                    return r;
                }
            }
            return null;
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public CustomMeasModuleInfo Info
        {
            get
            {
                return this.infoField;
            }
            set
            {
                if ((value != null))
                {
                    this.infoField = value;
                }
            }
        }

        /// <summary>
        /// property placemarker... for deserialize purposes only
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public String ExecutionModel
        {
            get { return null; }
            set { }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlArrayItemAttribute("Enumeration", typeof(CustomMeasModuleEnumerationsEnumeration), Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = false)]
        public List<CustomMeasModuleEnumerationsEnumeration> Enumerations
        {
            get
            {
                return this.enumerationsField;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlArrayItemAttribute("Setting", typeof(CustomMeasModuleSettingsSetting), Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = false)]
        public List<CustomMeasModuleSettingsSetting> Settings
        {
            get
            {
                return this.settingsField;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlArrayItemAttribute("Measurement", typeof(CustomMeasModuleMeasurementsMeasurement), Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = false)]
        public List<CustomMeasModuleMeasurementsMeasurement> Measurements
        {
            get
            {
                return this.measurementsField;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlArrayItemAttribute("Result", typeof(CustomMeasModuleResultsResult), Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = false)]
        public List<CustomMeasModuleResultsResult> Results
        {
            get
            {
                return this.resultsField;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string name
        {
            get
            {
                return this.nameField;
            }
            set
            {
                Modified |= (this.nameField != value);
                this.nameField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.1432")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class CustomMeasModuleInfo : ModificationMonitor
    {
        private string companyNameField = "";

        private string productNameField = "";

        private string copyrightYearField = DateTime.Now.Year.ToString();

        private string guiDllVersionField = "1.0.0.0";

        private CustomXMLEnum.ModuleType moduleTypeField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string CompanyName
        {
            get
            {
                return this.companyNameField;
            }
            set
            {
                Modified |= (this.companyNameField != value);
                this.companyNameField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string ProductName
        {
            get
            {
                return this.productNameField;
            }
            set
            {
                Modified |= (this.productNameField != value);
                this.productNameField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string CopyrightYear
        {
            get
            {
                return this.copyrightYearField;
            }
            set
            {
                Modified |= (this.copyrightYearField != value);
                this.copyrightYearField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string GuiDllVersion
        {
            get
            {
                return this.guiDllVersionField;
            }
            set
            {
                Modified |= (this.guiDllVersionField != value);
                VersionModified |= (this.guiDllVersionField != value);
                this.guiDllVersionField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute()]
        public CustomXMLEnum.ModuleType ModuleType
        {
            get
            {
                return this.moduleTypeField;
            }
            set
            {
                if (value != CustomXMLEnum.ModuleType.Measurement)
                {
                    throw new ApplicationException("Custom module type System not supported by editor");
                }
                else
                {
                    Modified |= (this.moduleTypeField != value);
                    this.moduleTypeField = value;
                }
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.1432")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class CustomMeasModuleEnumerationsEnumeration : ModificationMonitor
    {
        private List<CustomMeasModuleEnumerationsEnumerationMember> memberField = new List<CustomMeasModuleEnumerationsEnumerationMember>();

        private string nameField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Member", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public List<CustomMeasModuleEnumerationsEnumerationMember> Member
        {
            get
            {
                return this.memberField;
            }
            set
            {
                Modified |= (!ReferenceEquals(this.memberField, value));
                this.memberField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string name
        {
            get
            {
                return this.nameField;
            }
            set
            {
                Modified |= (this.nameField != value);
                this.nameField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.1432")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class CustomMeasModuleEnumerationsEnumerationMember : ModificationMonitor
    {
        private string nameField;

        private int valueField;

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string name
        {
            get
            {
                return this.nameField;
            }
            set
            {
                Modified |= (this.nameField != value);
                this.nameField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int value
        {
            get
            {
                return this.valueField;
            }
            set
            {
                Modified |= (this.valueField != value);
                this.valueField = value;
            }
        }
    }

}
