using System;
using System.Collections.Generic;
using Fenmenia.PXI.Maestro.UI.Common;
using System.Xml;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing.Design;
using static Fenmenia.PXI.Maestro.UI.ScreenResultWriter;

namespace Fenmenia.PXI.Maestro.UI
{
    /// <summary>
    /// Instances of the MeasurementNode class represent Measurements belonging to TestPlans and TestGroups.
    /// These instances are actively responsible for loading their own data from a node of the TestPlan BXML
    /// document, and also for creating a node of the BXML document which stores all their own details.
    /// </summary>
    internal class MeasurementNode : TestPlanNodeBase, IEnumTextValidator
	{

		//
		// STATIC OPERATIONS ==========================================================================
		//

		/// <summary>
		/// This class is used to specify the details of a Measurement for which a node can be added as a
		/// child within another TestPlanNodeBase.
		/// </summary>
		public class MeasurementNodeDescriptor : TestPlanNodeDescriptor
		{
			private TestGroupTypeName type;
			private TestPlanStructure.MeasurementDefinition measurementDefinition;

			/// <summary>
			/// Basic constructor for this class
			/// </summary>
			public MeasurementNodeDescriptor(TestPlanStructure.MeasurementDefinition measurementDefinition, TestGroupTypeName type, TestPlanStructure structure)
				: base("Measurement", string.Format("{0} Measurement", type), type, false, structure, fileExtender, typeof(MeasurementNode))
			{
				this.measurementDefinition = measurementDefinition;
				this.type = type;
			}

			/// <summary>
			/// Creates a node of the BXML document (not supported for Measurement)
			/// </summary>
			public override TestPlanNodeBase Create(XmlNode node, TestPlanLoader loader)
			{
				return null;
			}

			/// <summary>
			/// Attempts to create a new instance of the corresponding Measurement (not supported for Measurement)
			/// </summary>
			public override TestPlanNodeBase CreateNew(TestPlanNodeBase parent, UserPreferences userPreferences)
			{
				return null;
			}

			public override bool CanCreate
			{
				get { return false; }
			}

			public override bool CanUpdate
			{
				get { return true; }
			}
		}

		//
		// INSTANCE OPERATIONS =========================================================================
		//

		private static string fileExtender = "Measurement";
		private const afPt_ResultType_t DefaultResultTypeFlag = (afPt_ResultType_t)0x01000000;
		private const afPt_ResultType_t AllResultTypesFlag = (afPt_ResultType_t)0x02000000;
		private TestPlanStructure.MeasurementDefinition measurementDefinition;
		private TestGroupTypeName testGroupType;
		private bool measurementEnabled;
		private MeasurementsNode owner;

		private Dictionary<string, ResultTypeNode> resultTypeNodes = new Dictionary<string,ResultTypeNode>();

		/// <summary>
		/// Base constructor
		/// </summary>
		public MeasurementNode(TestPlanStructure.MeasurementDefinition measurementDefinition, TestGroupTypeName testGroupType, TestPlanStructure structure, MeasurementsNode owner)
		{
            this.measurementDefinition = measurementDefinition;
			this.testGroupType = testGroupType;
            this.owner = owner;
            measurementEnabled = true;
			// The node starts as not set in this plan level, so it shows the inherited state until
			// LoadMeasurementNode sets Enabled; measurementEnabled separately starts true.
			Enabled = false;

			// Create child nodes (greyed out) based on the result types allowable for this mesaurement
			foreach (TestPlanStructure.ResultTypeDefinition resultTypeDef in this.measurementDefinition.ResultTypes)
			{
				bool isDefault = this.measurementDefinition.DefaultResultType == resultTypeDef.ResultType;
				ResultTypeNode node = new ResultTypeNode(resultTypeDef, this.testGroupType, structure, isDefault, this);
				// Keys are the result type's ToString text, which LocateResultType(ContextBase)
				// relies on; two definitions with the same result type would make Add throw.
				resultTypeNodes.Add(resultTypeDef.ResultType.ToString(), node);
				this.AddChild(node);
			}
		}

        public void LoadMeasurementNode(XmlNode measurementNode, TestPlanStructure structure, TestPlanLoader loader, bool includeLimitCheck)
        {
			// Actually load the setting and ensure it is enabled
			Enabled = true;

			// Legacy element names carrying "Suppress" as prefix or suffix load as not set at this
			// level, and the plan is marked modified so the next save writes the ignore attribute
			// instead.
			if (measurementNode.Name.StartsWith("Suppress") || measurementNode.Name.EndsWith("Suppress"))
			{
				Enabled = false;
				loader.MarkAsModified();
				loader.LogError(new TestPlanNodeBase.TestPlanNodeError("Legacy syntax to suppress execution detected - saved file will use new syntax", owner.Owner, this));
			}

			// The attribute is read lowercased, so "True" and "TRUE" also switch the node off; any
			// other value or a missing attribute leaves it on.
			string ignore = XmlHelper.GetAttributeStringLowercase(measurementNode, "ignore");
			if (ignore != null && ignore == "true")
			{
				Enabled = false;
			}

            // A missing "enabled" attribute means true; any value other than "true" means false.
            // Setting the property also marks the node modified and refreshes the display text.
            bool enabled = true;
            string enabledAttribute = XmlHelper.GetAttributeStringLowercase(measurementNode, "enabled");
            if (enabledAttribute != null)
            {
                enabled = enabledAttribute == "true";
            }
            MeasurementEnabled = enabled;

			// Enable all specified result type nodes, and grey-out those that are not specified
			string result_type_string_including_mask = XmlHelper.GetAttributeString(measurementNode, "type");
			afPt_ResultType_t result_type;
			// With no "type" attribute, only the definition's default result type is enabled.
			if (result_type_string_including_mask == null)
			{
				result_type = measurementDefinition.DefaultResultType;
			}
			else
			{
				result_type = (afPt_ResultType_t)TypeConversion.ConvertStringToType(result_type_string_including_mask, typeof(afPt_ResultType_t));
			}
			// Apply default result types
			if (((int)result_type & (int)DefaultResultTypeFlag) != 0)
			{
				result_type &= ~DefaultResultTypeFlag;
				result_type |= measurementDefinition.DefaultResultType;
			}
			// If appropriate, enable ALL result types
			if ((result_type & AllResultTypesFlag) != 0)
			{
				result_type &= ~AllResultTypesFlag;
				foreach (KeyValuePair<string, ResultTypeNode> pair in resultTypeNodes)
				{
					pair.Value.Enabled = true;
				}
			}
			else
			{
				foreach (KeyValuePair<string, ResultTypeNode> pair in resultTypeNodes)
				{
					// A result type stays enabled only if its flag bit appears in the combined
					// mask; those not named are greyed out.
					pair.Value.Enabled = (result_type & pair.Value.ResultType) != 0;
				}
			}

			// Limits are read only when asked, from GUIData/GUILimits children; other child
			// elements are ignored.
			if (includeLimitCheck)
			{
				foreach (XmlNode childNode in measurementNode.ChildNodes)
				{
					if (childNode.Name == "GUIData")
					{
						foreach (XmlNode guiChildNode in childNode.ChildNodes)
						{
							if (guiChildNode.Name == "GUILimits")
							{
								this.LoadLimits(guiChildNode, loader);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// The test group or test point that owns this measurement
		/// </summary>
		[Browsable(false)]
		public TestPlanNodeBase OwnerTestGroupOrPoint
		{
			get { return owner.Owner; }
		}
       
		/// <summary>
		/// This property is stored and represents whether or not the measurement will be
		/// executed on a state of the test plan where the measurement will normally be enabled.
		/// </summary>
		[DisplayName("Enabled")]
		[Category("Measurement")]
		public bool MeasurementEnabled
		{
			get { return measurementEnabled; }
			set
			{
				measurementEnabled = value;
                OnDisplayTextModified();
				OnEnabledStateChanged();
				SetModified(true);
			}
		}

		/// <summary>
		/// Measurements can never be created - you can only fill in the details of the measurement from the setup specified in the plan XML
		/// </summary>
		public override bool CanCreate
		{
			get { return false; }
		}

		/// <summary>
		/// Measurements can always be updated
		/// </summary>
		public override bool CanUpdate
		{
			get { return true; }
		}

		/// <summary>
		/// Measurements can never be deleted
		/// </summary>
		public override bool CanDelete
		{
			get { return false; }
		}

		/// <summary>
		/// Measurments must always be enabled if their owner group is enabled
		/// </summary>
		public override bool IsFixedNode
		{
			get { return true; }
		}

		public override TestGroupTypeName GetTypeName()
		{
			return testGroupType;
		}

		public override bool IsGrayed
		{
			get
            {
                // When set at this level, greyed just follows the stored flag; otherwise it
                // mirrors the inherited node, and with nothing to inherit it is greyed.
                if (Enabled)
                {
                    return !measurementEnabled;
                }
                MeasurementNode inheritedMeasurement = LocateInheritedMeasurement(measurementDefinition);
                return ((inheritedMeasurement == null) || ! inheritedMeasurement.Enabled || ! inheritedMeasurement.MeasurementEnabled);
            }
		}

		public override string DisplayText
		{
			get
			{
				// Set at this level shows its own state; otherwise the inherited state is shown,
				// and with no enabled inherited node it reads as "(Disabled)".
				if (Enabled)
				{
                    if (measurementEnabled)
                    {
                        return string.Format("{0} (Enabled)", measurementDefinition.DisplayName);
                    }
                    else
                    {
                        return string.Format("{0} (Disabled)", measurementDefinition.DisplayName);
                    }
				}
                else
				{
					MeasurementNode inheritedMeasurement = LocateInheritedMeasurement(measurementDefinition);
					if (inheritedMeasurement != null && inheritedMeasurement.Enabled)
					{
                        if (inheritedMeasurement.MeasurementEnabled)
                        {
                            return string.Format("{0} (Inherited: Enabled)", measurementDefinition.DisplayName);
                        }
                        else
                        {
						    return string.Format("{0} (Inherited: Disabled)", measurementDefinition.DisplayName);
                        }
					}
					else
					{
                        return string.Format("{0} (Disabled)", measurementDefinition.DisplayName);
					}
				}
			}
		}

		/// <summary>
		/// Child result type nodes also get refreshed, since their display depends on this node's
		/// enabled state.
		/// </summary>
		public override void OnDisplayTextModified()
		{
			base.OnDisplayTextModified();
			foreach (TestPlanNodeBase child in Children)
			{
				child.OnDisplayTextModified();
			}
		}

		public override string MenuText
		{
			get
			{
				return string.Format("{0} Measurement", testGroupType);
			}
		}


		protected override List<PropertyDescriptor> GetAdditionalProperties()
		{
			List<PropertyDescriptor> result = new List<PropertyDescriptor>();
			// Limit properties are added to the property grid only when this measurement has its
			// own Limits.
			if (Limits != null)
			{
				foreach (PropertyDescriptor descriptor in TypeDescriptor.GetProperties(Limits))
				{
					result.Add(descriptor);
				}
			}
			return result;
		}

		/// <summary>
		/// Shared and never filled here, so the list is empty and no child can be added from the
		/// menu.
		/// </summary>
		private static List<TestPlanNodeDescriptor> validChildDescriptors = new List<TestPlanNodeDescriptor>();
		public override List<TestPlanNodeDescriptor> ValidChildDescriptors
		{
			get
			{
				return validChildDescriptors;
			}
		}

        /// <summary>
        /// Creates an XmlElement to contain the entire data for this measurement
        /// </summary>
        public override XmlElement CreateXmlTag(XmlDocument document, bool topLevel, bool copyAllSettings, ref bool autoDisableXmlTag)
        {
            // The ref flag is passed by value, so CreateXml never changes the caller's
            // autoDisableXmlTag.
            return CreateXml(document, topLevel, copyAllSettings, autoDisableXmlTag);
        }

		/// <summary>
		/// Creates an XmlElement to contain the details of this measurement
		/// </summary>
		public XmlElement CreateXml(XmlDocument document, bool topLevel, bool copyAllSettings, bool autoDisableXmlTag)
		{
			string tagName = "Measurement";
			XmlElement result = document.CreateElement(tagName);
			XmlAttribute enabled;
			// "ignore" is written only when not set at this level, matching LoadMeasurementNode,
			// which treats a missing attribute as set.
			if (!Enabled)
			{
				enabled = document.CreateAttribute("ignore");
				enabled.Value = "true";
				result.Attributes.Append(enabled);
			}
            enabled = document.CreateAttribute("enabled");
            enabled.Value = measurementEnabled ? "true" : "false";
			result.Attributes.Append(enabled);
			XmlAttribute idAttribute = document.CreateAttribute("id");
			idAttribute.Value = measurementDefinition.MeasurementID.ToString();
			result.Attributes.Append(idAttribute);

			// Group type identification is written only for a top level element, where there is no
			// enclosing group element to supply it.
			if (topLevel)
			{
				enabled = document.CreateAttribute("groupType");
				enabled.Value = testGroupType.TypeName;
				result.Attributes.Append(enabled);
				if (testGroupType.CustomType != CustomType.None)
				{
					enabled = document.CreateAttribute("customType");
					enabled.Value = testGroupType.CustomType.ToString();
					result.Attributes.Append(enabled);

					enabled = document.CreateAttribute("customName");
					enabled.Value = testGroupType.CustomName;
					result.Attributes.Append(enabled);
				}
			}

			// Create type attribute, only including enabled result types
			string typeList = null;
			// Children are cast to ResultTypeNode, so every child must be one. Result: for enabled
			// types A and C the attribute is "A, C".
			foreach (ResultTypeNode node in Children)
			{
				if (node.Enabled)
				{
					string s = node.ResultType.ToString();
					if (typeList == null)
						typeList = s;
					else
						typeList += ", " + s;
				}
			}
			// If no result type is enabled the "type" attribute is omitted, and on reload that
			// means the default type only.
			if (typeList != null)
			{
				enabled = document.CreateAttribute("type");
				enabled.Value = typeList;
				result.Attributes.Append(enabled);
			}

			// Create 'GUIData' tag containing ALL the limits for this measurement
			XmlElement guiData = null;
			// The measurement's own limits go first, then each result type's; GUIData is created
			// only when at least one limits block produced XML.
			if (this.Limits != null)
			{
				this.CreateLimitsXml(document, ref guiData, this.Limits);
			}
			foreach (ResultTypeNode node in Children)
			{
				this.CreateLimitsXml(document, ref guiData, node.Limits);
			}
			if (guiData != null)
				result.AppendChild(guiData);

			return result;
		}

		// This function does the work of creating the 'GUILimits' node containing the limits specified
		private void CreateLimitsXml(XmlDocument document, ref XmlElement guiData, Limits limits)
		{
			if (limits != null)
			{
				// Limits are told whether the owner is a test group; a test point or other owner
				// passes false.
				TestPlanNodeBase group = OwnerTestGroupOrPoint as TestGroup;
				XmlNode n = limits.CreateXml(document, group != null);

				// If there were any valid limits to write, add an entry to the limits list for this result type
				if (n != null)
				{
					if (guiData == null)
						guiData = document.CreateElement("GUIData");

					XmlElement guiLimits = document.CreateElement("GUILimits");
					guiData.AppendChild(guiLimits);

					XmlAttribute attr = document.CreateAttribute("resultType");
					// The resultType attribute is what LoadLimits parses to send this block back
					// to the matching child.
					attr.Value = limits.ResultType.ToString();
					guiLimits.Attributes.Append(attr);

					guiLimits.AppendChild(n);
				}
			}
		}

		private void LoadLimits(XmlNode limitsNode, TestPlanLoader loader)
		{
			string guiResultType = XmlHelper.GetAttributeString(limitsNode, "resultType");
			
			// A GUILimits block without resultType is skipped.
			if (guiResultType == null)
				return;

			// Parsing is case-insensitive; an unknown name throws and is swallowed, so its limits
			// are dropped silently, as is any exception from LoadXml.
			try
			{
				afPt_ResultType_t type = (afPt_ResultType_t)Enum.Parse(typeof(afPt_ResultType_t), guiResultType, true);
				foreach (ResultTypeNode node in Children)
				{
					// Every child matching the type with Limits loads the same block.
					if (node.ResultType == type && node.Limits != null)
					{
						node.Limits.LoadXml(limitsNode, loader);
					}
				}
			}
			catch
			{
				// No match to ResultType
			}
		}

		public override bool ExpandOnLoad
		{
			get
			{
				return false;
			}
		}

		public override List<ToolStripItem> GetNodeMenuItems()
		{
			List<ToolStripItem> result = new List<ToolStripItem>();
			ToolStripMenuItem item = new ToolStripMenuItem(string.Format("Enable All Result Types"), null, new EventHandler(this.onEnableAllResultTypesClicked));
			result.Add(item);
			item = new ToolStripMenuItem(string.Format("Disable All Result Types"), null, new EventHandler(this.onDisableAllResultTypesClicked));
			result.Add(item);
			return result;
		}

		private void onEnableAllResultTypesClicked(object sender, EventArgs args)
		{
			foreach (KeyValuePair<string, ResultTypeNode> pair in resultTypeNodes)
			{
				pair.Value.Enabled = true;
			}
		}
		private void onDisableAllResultTypesClicked(object sender, EventArgs args)
		{
			foreach (KeyValuePair<string, ResultTypeNode> pair in resultTypeNodes)
			{
				pair.Value.Enabled = false;
			}
		}

		public override string FileExtender
		{
			get
			{
				return fileExtender;
			}
		}

		public override ResultTypeNode LocateResultType(ContextBase context)
		{
			afPt_ResultType_t resultType = context.ResultType;
			string name = resultType.ToString();
			// Lookup uses the enum text as key, so it finds only result types created from this
			// measurement's definition.
			if (resultTypeNodes.ContainsKey(name))
				return resultTypeNodes[name];
			return null;
		}

        public ResultTypeNode LocateResultType(TestPlanStructure.ResultTypeDefinition resultType)
        {
            foreach (ResultTypeNode node in resultTypeNodes.Values)
            {
                // Matches by reference equality of the definition object, not by value.
                if (resultType == node.ResultTypeDefinition)
                    return node;
            }
            return null;
        }

		public override MeasurementNode LocateInheritedMeasurement(TestPlanStructure.MeasurementDefinition measurement)
		{
            // Inheritance search starts at the parent, never this node, so a node never inherits
            // from itself.
            if (this.ParentNode != null)
            {
                return this.ParentNode.LocateInheritedMeasurement(measurement);
            }
            return null;
        }

		public override TestPlanStructure.MeasurementDefinition MeasurementDefinition
		{
			get
			{
				return measurementDefinition;
			}
		}

		protected override bool DoValidate(ErrorLogForm errorLogForm)
		{
			bool success = true;

			// If a measurement is enabled, make sure that the result types are valid
			if (Enabled && measurementEnabled)
			{
				int enabled = 0;
				foreach (ResultTypeNode child in Children)
				{
					if (child.Enabled)
						enabled++;
				}
				if (enabled == 0)
				{
					success = false;
					string message = string.Format("ERROR: {0}: No Result Type enabled", measurementDefinition.DisplayName);
					errorLogForm.AddError(new TestPlanNodeBase.TestPlanNodeError(message, OwnerTestGroupOrPoint, this));
				}
			}

			return success;
		}

		bool IEnumTextValidator.IsValidEnumMember(Enum enumMember)
		{
			// squench errors in GUI since it doesn't handle measurement specifics
			if (Limits == null)
				return true;
			return ((IEnumTextValidator)Limits).IsValidEnumMember(enumMember);
		}
	}
}
