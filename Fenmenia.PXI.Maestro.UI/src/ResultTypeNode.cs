/*
 * Represents one result type of a measurement as a fixed child of a MeasurementNode in the test
 * plan tree. It wraps a ResultTypeDefinition and, when the measurement has a limit-check result, a
 * Limits object. Grayed state and display text come from the node's own Enabled flag and the
 * parent's MeasurementEnabled. When the parent is disabled, they come instead from the matching
 * node in the inherited measurement that the parent locates. Limits' properties are added to the
 * node's own, and validation and enum checks are passed to Limits. The nested descriptor marks
 * these nodes as updatable but not creatable, and it returns null from both factory methods.
 */
using System;
using System.Xml;
using System.Collections.Generic;
using System.ComponentModel;
using Fenmenia.PXI.Maestro.UI.Common;

namespace Fenmenia.PXI.Maestro.UI
{
    //----------------------------------------------------------------------------------
    //----------------------------------------------------------------------------------
    class ResultTypeNode : TestPlanNodeBase, IEnumTextValidator
    {
        /// <summary>
        /// Descriptor for result type nodes, registered under the shared "TestPoint" file extender
        /// with TestPoint as its type. Its display name is the group type followed by " Test
        /// Point".
        /// </summary>
        public class ResultTypeNodeDescriptor : TestPlanNodeDescriptor
        {
            private TestGroupTypeName type;

            
                //------------------------------------------------------------------------------
                public ResultTypeNodeDescriptor(TestGroupTypeName type, TestPlanStructure structure) 
                    : base(fileExtender, type + " Test Point", type, false, structure, fileExtender, typeof(TestPoint))
                
            {
                this.type = type;
            }
            
                //------------------------------------------------------------------------------
                public override TestPlanNodeBase Create(XmlNode node, TestPlanLoader loader)
            {
                // Returns null instead of building a node; together with CanCreate being false,
                // this descriptor yields no instances itself.
                return null; 
            }
            
                //------------------------------------------------------------------------------
                public override TestPlanNodeBase CreateNew(TestPlanNodeBase parent, UserPreferences userPreferences)
            {
                return null; 
            }
            
                //------------------------------------------------------------------------------
                public override bool CanCreate
            {
                get
                { 
                    return false; 
                }
            }

            
                //------------------------------------------------------------------------------
                public override bool CanUpdate
            {
                get
                { 
                    return true; 
                }
            }
        }

        
        /// <summary>
        /// Shared by the descriptor's base constructor call and the FileExtender property, so both
        /// report the same extender.
        /// </summary>
        private static string fileExtender = "TestPoint";
        /// <summary>
        /// Static and shared by every instance; it starts empty and nothing in this class adds to
        /// it, so result type nodes report no valid children.
        /// </summary>
        private static List<TestPlanNodeDescriptor>  validChildDescriptors = new List<TestPlanNodeDescriptor>();


        private TestGroupTypeName          testGroupType;
        /// <summary>
        /// Definition this node stands for; it supplies the result type, the owning measurement
        /// definition and the limit-check result.
        /// </summary>
        private TestPlanStructure.ResultTypeDefinition  resultType;
        /// <summary>
        /// Stays null when the measurement definition has no LimitCheckResult; every member that
        /// uses it checks for null first.
        /// </summary>
        private Limits                     limits;

        /// <summary>
        /// Owning measurement node; IsGrayed, DisplayText and LocateInheritedMeasurement all read
        /// through it without a null check.
        /// </summary>
        private MeasurementNode parent;
        
        //------------------------------------------------------------------------------
        public ResultTypeNode(TestPlanStructure.ResultTypeDefinition resultType, TestGroupTypeName testGroupType, TestPlanStructure structure, 
                              bool enabled, MeasurementNode parent)
        {
            this.resultType    = resultType;
            this.testGroupType = testGroupType;
            this.parent        = parent;

            // Limits are built only when the measurement defines a limit-check result; they are
            // tied to this result type and to this node as owner.
            TestPlanStructure.ResultDefinition res = this.resultType.MeasurementDefinition.LimitCheckResult;
            if (res != null)
            {
                this.limits = new Limits(res, resultType.ResultType, this);
            }

            Enabled = enabled;
        }

        //------------------------------------------------------------------------------
        public override bool CanCreate 
        { 
            get
            {
                return false;
            }
        }
        
        
        //------------------------------------------------------------------------------
        public override bool CanUpdate
        {
            get
            {
                return true;
            }
        }


        //------------------------------------------------------------------------------
        public override bool CanDelete
        {
            get
            {
                // Result type nodes exist for as long as their measurement does, so the user
                // cannot delete them one by one.
                return false;
            }
        }


        //------------------------------------------------------------------------------
        public override bool IsFixedNode
        {
            get
            {
                return true;
            }
        }


        //------------------------------------------------------------------------------
        [Browsable(false)]
        public TestPlanStructure.ResultTypeDefinition ResultTypeDefinition
        {
            get
            {
                return this.resultType;
            }
        }


        //------------------------------------------------------------------------------
        [Browsable(false)]
        public MeasurementNode Parent
        {
            get
            {
                return this.parent;
            }
        }


        //------------------------------------------------------------------------------
        public override TestGroupTypeName GetTypeName()
        {
            return this.testGroupType;
        }

        
        //------------------------------------------------------------------------------
        public override bool IsGrayed
        {
            get
            {
                // With an enabled parent, the node is active only if the parent's measurement and
                // this result type are both enabled. For example, parent enabled,
                // MeasurementEnabled true and Enabled false gives grayed.
                if (this.parent.Enabled == true)
                {
                    if ((this.parent.MeasurementEnabled == true) && (this.Enabled == true))
                    {
                        return false;
                    }
                    else
                    {
                        return true;
                    }                    
                }
                else
                {
                    // Parent is disabled (it's inherited from another test group), so we need
                    // to check if this result type is disabled too, regardless of what it says
                    // in the file.
                    MeasurementNode inheritedMeasurement = this.parent.LocateInheritedMeasurement(this.resultType.MeasurementDefinition);
                    // A disabled parent with no inherited measurement to fall back on always grays
                    // the node.
                    if (inheritedMeasurement != null)
                    {
                        // Looks up the node for the same result type definition within the
                        // inherited measurement, so the inherited enabled state is used instead of
                        // this one.
                        ResultTypeNode inheritedResultType = inheritedMeasurement.LocateResultType(this.resultType);
                        if ((inheritedMeasurement.MeasurementEnabled == true) && (inheritedResultType.Enabled == true))
                        {
                            return false;
                        }
                        else
                        {
                            return true;
                        }
                    }
                    else
                    {
                        return true;
                    }
                    
                }
            }
        }


        //------------------------------------------------------------------------------
        public override string DisplayText
        {
            get
            {
                // Builds text such as "<type> (Enabled, Limits: ...)". Example: the parent is
                // disabled, its inherited measurement is enabled, and the inherited result type is
                // disabled. That gives "<type> (Inherited: Disabled)" with no limits, because the
                // node being described is not this one.
                string displayText = TypeConversion.ConvertTypeToDisplayString(this.resultType.ResultType) + " (";
                
                MeasurementNode    eventualParent = this.parent;
                ResultTypeNode     resultTypeNode = this;

                // Looked up on every read, so the text follows any change in inheritance without
                // caching.
                MeasurementNode inheritedMeasurement = this.parent.LocateInheritedMeasurement(this.resultType.MeasurementDefinition);
                ResultTypeNode inheritedResultType = null;
                if (inheritedMeasurement != null)
                {
                    inheritedResultType = inheritedMeasurement.LocateResultType(this.resultType);
                }
                                 

                // The inherited node is described only when this parent is disabled and the
                // inherited measurement is enabled. Otherwise this node and its parent are
                // described, even when the parent is disabled.
                if ((this.parent.Enabled == false) && (inheritedMeasurement != null) && (inheritedMeasurement.Enabled == true))
                {
                    displayText += "Inherited: ";
                    eventualParent       = inheritedMeasurement;
                    resultTypeNode       = inheritedResultType;
                }

                bool addLimits = false;

                if ((resultTypeNode.Enabled == true) && (eventualParent.MeasurementEnabled == true))
                {
                    displayText += "Enabled";
                    addLimits = true;
                }
                else
                {
                    displayText += "Disabled";
                    // A disabled node still shows limits when it describes itself, but not when it
                    // describes an inherited node.
                    if (resultTypeNode == this)
                    {
                        addLimits = true;
                    }
                }

                if ((addLimits == true) && (limits != null))
                {
                    // Finds the Limits object actually in effect. When it is not this node's own
                    // Limits, the text marks the limits as inherited.
                    Limits usedLimits = limits.LocateUsedLimitsNode(null);
                    if (usedLimits != null)
                    {
                        if (usedLimits.HasLimits() == true)
                        {
                            // {0} is the limits text and {1} is the suffix, which is empty for the
                            // node's own limits and " (Inherited)" otherwise.
                            displayText += String.Format(", Limits{1}: {0}", 
                                                         usedLimits.GetLimitsString(), 
                                                         usedLimits == this.Limits ? "" : " (Inherited)");
                        }
                        else if (usedLimits.CanBeLimitChecked() == true)
                        {
                            displayText += ", Limits: None";
                        }
                    }              
                }
                displayText += ")";
                return displayText;
            }
        }


        //------------------------------------------------------------------------------
        [Browsable(false)]
        public afPt_ResultType_t ResultType
        {
            get
            {
                return this.resultType.ResultType;
            }
        }


        //****************************************************************
        public override TestPlanStructure.MeasurementDefinition MeasurementDefinition
        {
            get
            {
                return this.resultType.MeasurementDefinition;
            }
        }


        //------------------------------------------------------------------------------
        public override Limits Limits
        {
            get
            {
                return this.limits;
            }
        }


        //------------------------------------------------------------------------------
        public override string MenuText
        {
            get
            {
                // For example, a group type whose ToString gives "Foo" shows the menu entry "Foo
                // Result Type".
                return this.testGroupType.ToString() + " Result Type";
            }
        }
        
        
        //------------------------------------------------------------------------------
        protected override List<PropertyDescriptor> GetAdditionalProperties()
        {
            // Adds each property of Limits to the node's property list, so limit values can be
            // shown and edited together with the node's own properties. When there are no limits,
            // the list is empty.
            List<PropertyDescriptor> mList = new List<PropertyDescriptor>();

            if (this.Limits != null)
            {
                foreach (PropertyDescriptor p in TypeDescriptor.GetProperties(this.Limits))
                {
                    mList.Add(p);
                }
            }

            return mList;
        }

        //------------------------------------------------------------------------------
        public override List<TestPlanNodeDescriptor> ValidChildDescriptors
        {
            get
            {
                return ResultTypeNode.validChildDescriptors;
            }
        }
        

        //------------------------------------------------------------------------------
        public override MeasurementNode LocateInheritedMeasurement(TestPlanStructure.MeasurementDefinition measurement)
        {
            // Inheritance is resolved by the parent measurement, so asking either node gives the
            // same answer.
            return this.parent.LocateInheritedMeasurement(measurement);
        }


        //------------------------------------------------------------------------------
        public override XmlElement CreateXmlTag(XmlDocument document, bool topLevel, bool copyAllSettings, ref bool autoDisableXmlTag)
        {
            // Returns null, so this node writes no XML element of its own.
            return null;
        }


        //------------------------------------------------------------------------------
        public override string FileExtender
        {
            get
            {
                return ResultTypeNode.fileExtender;
            }
        }

        
        //------------------------------------------------------------------------------
        protected override bool DoValidate(ErrorLogForm errorLogForm)
        {
            bool validated = true;

            // Missing limits count as valid; otherwise the result is whatever Limits.Validate
            // reports to the error log form.
            if ((this.limits != null) && (this.limits.Validate(errorLogForm) == false))
            {
                validated = false;    
            }
            
            return validated;
        }

        #region IEnumTextValidator Members
        bool IEnumTextValidator.IsValidEnumMember(Enum enumMember)
        {
            // With no limits, every enum member is accepted.
            if (Limits == null)
                return true;

            // Passes the check to Limits through the interface, so Limits has to implement
            // IEnumTextValidator or the cast fails.
            return ((IEnumTextValidator)Limits).IsValidEnumMember(enumMember);
        }
        #endregion
    }
}
