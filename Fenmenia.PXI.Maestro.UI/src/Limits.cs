using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Xml;
using Fenmenia.PXI.Maestro.UI.Common;

namespace Fenmenia.PXI.Maestro.UI
{
    /// <summary>
    /// The limits of one result type of a measurement: how the measurement's limit-check result is
    /// compared and with which values. Stored as the &lt;Limit&gt; element inside
    /// &lt;GUILimits resultType="..."&gt;; "inherited" limits are stored as no element at all.
    /// The property grid of the owning node shows these properties (see GetProperties).
    /// </summary>
    internal class Limits : CustomTypeDescriptor, IEnumTextValidator
    {
        /// <summary>
        /// Outcome of a limit check, in the order of the engine's result status values.
        /// </summary>
        public enum LimitsResult
        {
            NotChecked,
            Pass,
            Fail,
            Error
        }

        private TestPlanStructure.ResultDefinition limitCheckResult;
        private afPt_ResultType_t resultType;
        private ResultTypeNode owner;
        private ComparisonType comparisonType = ComparisonType.InheritedFromTestGroup;
        private LimitType limitType = LimitType.CompareAgainstFixedValue;
        private string lowLimit = "";
        private string highLimit = "";
        private string matchValue = "";

        public Limits(TestPlanStructure.ResultDefinition limitCheckResult, afPt_ResultType_t resultType, ResultTypeNode owner)
        {
            this.limitCheckResult = limitCheckResult;
            this.resultType = resultType;
            this.owner = owner;
        }

        #region Properties

        [Browsable(false)]
        public afPt_ResultType_t ResultType
        {
            get { return resultType; }
        }

        /// <summary>
        /// In a test group there is nothing to inherit, so "inherited" reads as no check there.
        /// </summary>
        [Category("Limits")]
        [DisplayName("Limit Check")]
        [RefreshProperties(RefreshProperties.All)]
        public ComparisonType ComparisonType
        {
            get { return (comparisonType == ComparisonType.InheritedFromTestGroup && OwnerIsTestGroup) ? ComparisonType.None : comparisonType; }
            set { comparisonType = value; OnChanged(); }
        }

        [Category("Limits")]
        [DisplayName("Array Limits")]
        public LimitType LimitType
        {
            get { return limitType; }
            set { limitType = value; OnChanged(); }
        }

        [Category("Limits")]
        [DisplayName("Low Limit")]
        [Description("Lowest passing value (for array limits: comma-separated values, one per element)")]
        public string LowLimit
        {
            get { return lowLimit; }
            set { lowLimit = value; OnChanged(); }
        }

        [Category("Limits")]
        [DisplayName("High Limit")]
        [Description("Highest passing value (for array limits: comma-separated values, one per element)")]
        public string HighLimit
        {
            get { return highLimit; }
            set { highLimit = value; OnChanged(); }
        }

        [Category("Limits")]
        [DisplayName("Match Value")]
        [Description("Value the result must (or must not) match (for array limits: comma-separated values, one per element)")]
        public string MatchValue
        {
            get { return matchValue; }
            set { matchValue = value; OnChanged(); }
        }

        private bool OwnerIsTestGroup
        {
            get { return owner.Parent.OwnerTestGroupOrPoint is TestGroup; }
        }

        private bool IsArray
        {
            get { return limitCheckResult.Type.IsArray; }
        }

        /// <summary>
        /// Strings and enumerations (AFBOOL) can only be matched, not compared with low/high limits.
        /// </summary>
        private bool IsOrdered
        {
            get
            {
                Type type = IsArray ? limitCheckResult.Type.GetElementType() : limitCheckResult.Type;
                return type != typeof(string) && type != typeof(bool) && !type.IsEnum;
            }
        }

        private bool UsesLowLimit
        {
            get { return ComparisonType == ComparisonType.BothLimits || ComparisonType == ComparisonType.LowLimit; }
        }

        private bool UsesHighLimit
        {
            get { return ComparisonType == ComparisonType.BothLimits || ComparisonType == ComparisonType.HighLimit; }
        }

        private bool UsesMatchValue
        {
            get { return ComparisonType == ComparisonType.MatchValue || ComparisonType == ComparisonType.NoMatchValue; }
        }

        private void OnChanged()
        {
            owner.SetModified(true);
            owner.OnDisplayTextModified();
        }

        #endregion

        #region Limits

        /// <summary>
        /// Returns the limits that apply to this result type: these, unless they are inherited, in
        /// which case the limits of the same result type in the enclosing test group (followed
        /// further if those are inherited too). Without anything to inherit, these limits apply.
        /// </summary>
        /// <param name="start">The limits the search started from (null on the first call).</param>
        public Limits LocateUsedLimitsNode(Limits start)
        {
            if (ComparisonType != ComparisonType.InheritedFromTestGroup)
                return this;
            if (start == this)
                return null;

            MeasurementNode inheritedMeasurement = owner.LocateInheritedMeasurement(owner.MeasurementDefinition);
            ResultTypeNode inheritedResultType = (inheritedMeasurement == null) ? null : inheritedMeasurement.LocateResultType(owner.ResultTypeDefinition);
            if (inheritedResultType == null || inheritedResultType.Limits == null)
                return this;
            return inheritedResultType.Limits.LocateUsedLimitsNode(start == null ? this : start);
        }

        public bool HasLimits()
        {
            return ComparisonType != ComparisonType.InheritedFromTestGroup && ComparisonType != ComparisonType.None;
        }

        /// <summary>
        /// Traces are not compared with limits (their pass/fail comes from a pass/fail trace).
        /// </summary>
        public bool CanBeLimitChecked()
        {
            return !limitCheckResult.IsTrace;
        }

        /// <summary>
        /// Text of the limits, as the result display writes them, e.g. "-70 &lt;= Result &lt;= -20".
        /// Null without limits.
        /// </summary>
        public string GetLimitsString()
        {
            string result = (resultType == afPt_ResultType_t.afPt_rtAbsMinHold || resultType == afPt_ResultType_t.afPt_rtAbsMaxHold) ? "Abs(Result)" : "Result";
            switch (ComparisonType)
            {
                case ComparisonType.BothLimits:
                    return string.Format("{0} <= {1} <= {2}", lowLimit, result, highLimit);
                case ComparisonType.HighLimit:
                    return string.Format("{0} <= {1}", result, highLimit);
                case ComparisonType.LowLimit:
                    return string.Format("{0} >= {1}", result, lowLimit);
                case ComparisonType.MatchValue:
                    return string.Format("{0} == {1}", result, matchValue);
                case ComparisonType.NoMatchValue:
                    return string.Format("{0} != {1}", result, matchValue);
            }
            return null;
        }

        /// <summary>
        /// Logs an error for a comparison the result cannot have, a missing or unreadable value,
        /// or a low limit above the high limit.
        /// </summary>
        public bool Validate(ErrorLogForm errorLogForm)
        {
            string error = GetValidationError();
            if (error == null)
                return true;

            string message = string.Format("ERROR: {0} ({1}): {2}", owner.MeasurementDefinition.DisplayName, TypeConversion.ConvertTypeToDisplayString(resultType), error);
            errorLogForm.AddError(new TestPlanNodeBase.TestPlanNodeError(message, owner.Parent.OwnerTestGroupOrPoint, owner));
            return false;
        }

        private string GetValidationError()
        {
            if (!HasLimits())
                return null;
            if (!((IEnumTextValidator)this).IsValidEnumMember(ComparisonType))
                return string.Format("'{0}' is not possible for this result", TypeConversion.ConvertTypeToDisplayString(ComparisonType));
            if (UsesLowLimit && !IsValidValue(lowLimit))
                return "Invalid low limit";
            if (UsesHighLimit && !IsValidValue(highLimit))
                return "Invalid high limit";
            if (UsesMatchValue && !IsValidValue(matchValue))
                return "Invalid match value";

            if (ComparisonType == ComparisonType.BothLimits)
            {
                string[] low = GetItems(lowLimit);
                string[] high = GetItems(highLimit);
                if (low.Length != high.Length)
                    return "Low and high limits have different numbers of values";
                for (int i = 0; i < low.Length; i++)
                {
                    if (ParseDouble(low[i]) > ParseDouble(high[i]))
                        return "Low limit is greater than high limit";
                }
            }
            return null;
        }

        /// <summary>
        /// Array limits hold one comma-separated value per element; all others one value.
        /// </summary>
        private string[] GetItems(string value)
        {
            if (IsArray && limitType == LimitType.CompareAgainstArray)
                return value.Split(',');
            return new string[] { value };
        }

        private bool IsValidValue(string value)
        {
            Type type = IsArray ? limitCheckResult.Type.GetElementType() : limitCheckResult.Type;
            foreach (string item in GetItems(value))
            {
                if (type == typeof(string))
                    continue;
                if (item.Trim().Length == 0)
                    return false;
                try
                {
                    if (IsOrdered)
                        ParseDouble(item);
                    else
                        TypeConversion.ConvertStringToType(item.Trim(), type);
                }
                catch
                {
                    return false;
                }
            }
            return true;
        }

        private static double ParseDouble(string value)
        {
            return double.Parse(value.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture);
        }

        #endregion

        #region XML

        /// <summary>
        /// Creates the &lt;Limit&gt; element, or null when there is nothing to store: inherited
        /// limits, or no check in a test group (which has nothing to inherit).
        /// </summary>
        public XmlNode CreateXml(XmlDocument document, bool ownerIsTestGroup)
        {
            if (comparisonType == ComparisonType.InheritedFromTestGroup || (ownerIsTestGroup && comparisonType == ComparisonType.None))
                return null;

            XmlElement limit = document.CreateElement("Limit");
            limit.SetAttribute("result", limitCheckResult.ResultName);
            limit.SetAttribute("comparison", comparisonType.ToString());
            if (IsArray)
                limit.SetAttribute("limitType", limitType.ToString());
            if (UsesLowLimit)
                limit.SetAttribute("lowLimit", lowLimit);
            if (UsesHighLimit)
                limit.SetAttribute("highLimit", highLimit);
            if (UsesMatchValue)
                limit.SetAttribute("targetValue", matchValue);
            return limit;
        }

        /// <summary>
        /// Reads the &lt;Limit&gt; element of a &lt;GUILimits&gt; block; an unknown comparison or
        /// limit type throws.
        /// </summary>
        public void LoadXml(XmlNode guiLimitsNode, TestPlanLoader loader)
        {
            XmlNode limit = guiLimitsNode.SelectSingleNode("Limit");
            if (limit == null)
                return;

            comparisonType = (ComparisonType)Enum.Parse(typeof(ComparisonType), XmlHelper.GetAttributeString(limit, "comparison"));
            string limitTypeString = XmlHelper.GetAttributeString(limit, "limitType");
            limitType = (limitTypeString == null) ? LimitType.CompareAgainstFixedValue : (LimitType)Enum.Parse(typeof(LimitType), limitTypeString);
            lowLimit = XmlHelper.GetAttributeString(limit, "lowLimit") ?? "";
            highLimit = XmlHelper.GetAttributeString(limit, "highLimit") ?? "";
            matchValue = XmlHelper.GetAttributeString(limit, "targetValue") ?? "";
        }

        #endregion

        #region Property grid

        /// <summary>
        /// The owning node shows these properties in its own grid and hands itself to them as the
        /// component, so each property reads and writes the node's Limits. Only the properties the
        /// chosen comparison uses are shown.
        /// </summary>
        public override PropertyDescriptorCollection GetProperties()
        {
            List<PropertyDescriptor> properties = new List<PropertyDescriptor>();
            foreach (PropertyDescriptor property in TypeDescriptor.GetProperties(this, new Attribute[] { BrowsableAttribute.Yes }, true))
            {
                if ((property.Name == "LimitType" && !IsArray) || (property.Name == "LowLimit" && !UsesLowLimit)
                    || (property.Name == "HighLimit" && !UsesHighLimit) || (property.Name == "MatchValue" && !UsesMatchValue))
                    continue;
                properties.Add(new LimitsPropertyDescriptor(property));
            }
            return new PropertyDescriptorCollection(properties.ToArray());
        }

        public override PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            return GetProperties();
        }

        public override object GetPropertyOwner(PropertyDescriptor pd)
        {
            return this;
        }

        private class LimitsPropertyDescriptor : PropertyDescriptor
        {
            private PropertyDescriptor property;

            public LimitsPropertyDescriptor(PropertyDescriptor property)
                : base(property)
            {
                this.property = property;
            }

            private static object GetLimits(object component)
            {
                TestPlanNodeBase node = component as TestPlanNodeBase;
                return (node == null) ? component : node.Limits;
            }

            public override Type ComponentType { get { return typeof(Limits); } }
            public override bool IsReadOnly { get { return property.IsReadOnly; } }
            public override Type PropertyType { get { return property.PropertyType; } }
            public override bool CanResetValue(object component) { return false; }
            public override void ResetValue(object component) { }
            public override bool ShouldSerializeValue(object component) { return false; }

            public override object GetValue(object component)
            {
                return property.GetValue(GetLimits(component));
            }

            public override void SetValue(object component, object value)
            {
                property.SetValue(GetLimits(component), value);
            }
        }

        #endregion

        #region IEnumTextValidator Members

        /// <summary>
        /// Inheriting needs an enclosing test group; high/low comparisons need a numeric result;
        /// array limits need an array result.
        /// </summary>
        bool IEnumTextValidator.IsValidEnumMember(Enum enumMember)
        {
            if (enumMember.Equals(ComparisonType.InheritedFromTestGroup))
                return !OwnerIsTestGroup;
            if (enumMember.Equals(ComparisonType.BothLimits) || enumMember.Equals(ComparisonType.HighLimit) || enumMember.Equals(ComparisonType.LowLimit))
                return IsOrdered;
            if (enumMember.Equals(LimitType.CompareAgainstArray))
                return IsArray;
            return true;
        }

        #endregion
    }
}
