/*
 * Represents a test plan node that pulls another test plan file into the tree by path. The path
 * comes either from an Include XML element read by the loader, or from the Path property editor.
 * Each time a path is taken, the included plan is loaded through the shared TestPlanManager. When
 * the path changes, the previously loaded plan is first removed from the manager. The node writes
 * itself back as an Include element, and its validation delegates to the included plan once one is
 * loaded.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace Fenmenia.PXI.Maestro.UI
{
    using System.Windows.Forms.Design;
    using System.Drawing.Design;
    using System.ComponentModel;
    using Fenmenia.PXI.Maestro.UI.Common;

    class TestPlanInclude : TestPlanNodeBase
    {
        /// <summary>
        /// Shared by all instances; it is passed to the descriptor's base constructor and returned
        /// by FileExtender.
        /// </summary>
        private static string fileExtender = "TestPlanInclude";

        private string path;
        private TestPlan includedTestPlan;
        private TestPlanStructure structure;
        private UserPreferences userPreferences;

        /// <summary>
        /// Every load and removal of the included plan goes through this one manager instance, so
        /// the plan a node loads is the one it later removes.
        /// </summary>
        private TestPlanManager testPlanManager = TestPlanManager.GetInstance();

        /// <summary>
        /// Used for nodes created in the editor: path and includedTestPlan stay null until Path is
        /// set, and userPreferences is filled in by the descriptor's CreateNew.
        /// </summary>
        public TestPlanInclude(TestPlanStructure structure)
        {
            path = null;
            this.structure = structure;
        }

        public TestPlanInclude(System.Xml.XmlNode node, TestPlanStructure structure, TestPlanLoader loader)
        {
            // Any element name that starts or ends with Suppress disables the node, for example a
            // name such as SuppressInclude. The file is marked modified so that a save rewrites it
            // in the form CreateXmlTag produces.
            if (node.Name.StartsWith("Suppress") || node.Name.EndsWith("Suppress"))
            {
                Enabled = false;

                // Mark the file as modified
                loader.MarkAsModified();

                // Log that the legacy file syntax was detected and will be 
                //	updated upon file save
                loader.LogError(new TestPlanNodeBase.TestPlanNodeError("Legacy syntax to suppress execution detected - saved file will use new syntax", this));
            }

            // The attribute is read lowercased, so "True" or "TRUE" also disable the node; any
            // other value leaves Enabled unchanged, so a Suppress element name still wins.
            string ignore_string = XmlHelper.GetAttributeStringLowercase(node, "ignore");
            if (ignore_string != null)
            {
                if (ignore_string == "true") Enabled = false;
            }

            path = XmlHelper.GetAttributeString(node, "path");

            // A missing path is only logged, so loading continues with a null included plan, and
            // DoValidate reports it again later.
            if(path == null)
            {
               loader.LogError(new TestPlanNodeError("Missing path attribute for Include tag", this));
            }

            this.structure = structure;

            // Kept so that a later change to Path can reload the plan with the same preferences.
            userPreferences = loader.UserPreferences;

            if (path != null)
            {
                // Unlike the Path setter, a load failure here is not caught, so it propagates out
                // of this constructor to the loader.
                includedTestPlan = testPlanManager.LoadTestPlan(false, path, this.structure, true, userPreferences);
            }
            else
            {
                includedTestPlan = null;
            }
        }

        [Browsable(false)]
        public TestPlan Parent
        {
            get { return ParentNode as TestPlan; }
            set { ParentNode = value; }
        }

        #region Properties

        [Description("The name of the file containing the test plan to be included"),
        Category("General"),
        EditorAttribute(typeof(System.Windows.Forms.Design.FileNameEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public string Path
        {
            get { return path; }
            set
            {
                // The old plan is released before anything changes; if the manager refuses, the
                // throw leaves path and includedTestPlan at their old values.
                if (includedTestPlan != null)
                {
                    if (testPlanManager.RemoveTestPlan(includedTestPlan) == false)
                    {
                        throw new ApplicationException("Modified Test Plan not saved");
                    }
                }

                path = value;
                // On a failed load the error is shown and includedTestPlan becomes null, but path
                // keeps the new value, so DisplayText shows it and DoValidate later fails.
                try
                {
                    includedTestPlan = testPlanManager.LoadTestPlan(false, path, structure, true, userPreferences);
                }
                catch (Exception e)
                {
                    System.Windows.Forms.MessageBox.Show(string.Format("Error loading {0}: {1}", path, e.Message));
                    includedTestPlan = null;
                }

                // Runs after both a successful and a failed load, so the node is marked modified
                // and its tree text refreshed either way.
                SetModified(true);
                OnDisplayTextModified();
            }
        }

        public override string ContextName
        {
            get
            {
                // No plan is loaded when the path is missing or failed to load, so there is no
                // context name to report.
                if (includedTestPlan == null) return null;

                return includedTestPlan.ContextName;
            }
        }
        #endregion

        #region Node-Specific Info

        public override bool CanCreate
        {
            get
            {
                return true;
            }
        }

        public override bool CanUpdate
        {
            get
            {
                return false;
            }
        }

        public override bool CanDelete
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Releases the included plan from the manager and hands the manager's result back to the
        /// caller; a node with no loaded plan always reports true.
        /// </summary>
        public override bool OnDeleteNode()
        {
            if (includedTestPlan != null)
            {
                return testPlanManager.RemoveTestPlan(includedTestPlan);
            }
            else
            {
                return true;
            }
        }

        public override bool CanSaveToFile
        {
            get
            {
                return false;
            }
        }

        public override string DisplayText
        {
            get
            {
                // For example, a disabled node with path a.xml shows as Test Plan Include: "a.xml"
                // (Disabled).
                string displayText = string.Format("Test Plan Include: \"{0}\"", path);
                if (Enabled == false)
                {
                    displayText += " (Disabled)";
                }
                return displayText;
            }
        }

        public override string MenuText
        {
            get
            {
                return "Test Plan Include";
            }
        }
        #endregion

        #region "Abstract" Members

        [Browsable(false)]
        public override bool HasLocalName
        {
            get { return false; }
        }

        [Browsable(false)]
        public TestPlan IncludedTestPlan
        {
            get { return includedTestPlan; }
        }

        /// <summary>
        /// An include exposes no settings of its own in the property grid beyond its declared
        /// properties.
        /// </summary>
        protected override List<PropertyDescriptor> GetAdditionalProperties()
        {
            return new List<PropertyDescriptor>();
        }

        /// <summary>
        /// Ties the "Include" XML tag to this class; Create builds a node from a parsed element,
        /// and CreateNew builds an empty one for the editor.
        /// </summary>
        public class TestPlanIncludeDescriptor : TestPlanNodeDescriptor
        {
            public TestPlanIncludeDescriptor(TestPlanStructure structure) :
                base("Include", "Include Test Plan", structure, fileExtender, typeof(TestPlanInclude))
            {
            }

            public override TestPlanNodeBase Create(System.Xml.XmlNode node, TestPlanLoader loader)
            {
                return new TestPlanInclude(node, Structure, loader);
            }

            public override TestPlanNodeBase CreateNew(TestPlanNodeBase parent, UserPreferences userPreferences)
            {
                // The structure-only constructor has no loader to take preferences from, so they
                // are set here for later Path loads.
                TestPlanInclude include = new TestPlanInclude(Structure);
                include.userPreferences = userPreferences;
                return include;
            }

            public override bool CanCreate
            {
                get
                {
                    return true;
                }
            }

            public override bool CanUpdate
            {
                get
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Returns a static list that nothing in this class fills, so an include offers no child
        /// node types.
        /// </summary>
        public override System.Collections.Generic.List<TestPlanNodeDescriptor> ValidChildDescriptors
        {
            get { return validChildDescriptors; }
        }

        /// <summary>
        /// Whatever element name was read, the node is written back as Include. Only ignore (when
        /// disabled) and path are written. topLevel, copyAllSettings and autoDisableXmlTag are not
        /// used.
        /// </summary>
        public override XmlElement CreateXmlTag(XmlDocument document, bool topLevel, bool copyAllSettings, ref bool autoDisableXmlTag)
        {
            string tagName = "Include";
            XmlElement returnValue = document.CreateElement(tagName);
            XmlAttribute newAttribute;

            if (Enabled == false)
            {
                newAttribute = document.CreateAttribute("ignore");
                newAttribute.Value = "true";
                returnValue.Attributes.Append(newAttribute);
            }

            newAttribute = document.CreateAttribute("path");
            newAttribute.Value = path;
            returnValue.Attributes.Append(newAttribute);

            return returnValue;
        }
        #endregion

        public override String FileExtender
        {
            get { return fileExtender; }
        }

        /// <summary>
        /// A null included plan covers both a missing path and a failed load; otherwise the result
        /// is whatever the included plan's own validation returns.
        /// </summary>
        protected override bool DoValidate(ErrorLogForm errorLogForm)
        {
            if (includedTestPlan == null)
            {
                errorLogForm.AddError(new TestPlanNodeError("TestPlanInclude: empty or invalid path", this));
                return false;
            }

            return includedTestPlan.Validate(errorLogForm);
        }
        private static List<TestPlanNodeDescriptor> validChildDescriptors = new List<TestPlanNodeDescriptor>();
    }
}
