using System;
using System.Collections.Generic;
using System.Xml;
using System.Windows.Forms;
using Fenmenia.PXI.Maestro.ResultWriter;
using Fenmenia.PXI.Maestro.UI.Common;

namespace Fenmenia.PXI.Maestro.UI
{
    /// <summary>
    /// Class for loading test plans. This is a separate class rather than using the TestPlan
    /// methods so that TestPlanNodes don't have any knowledge of XmlDocuments.
    /// 
    /// an instance of TestPlanLoader is also passed around the load methods of TestPlans etc
    /// to allow access to UI elements used during the loading of a testplan, so that TestPlanManager
    /// could have used this class.
    /// </summary>
    class TestPlanLoader
    {
        ErrorLogForm errorLogForm;
        string filename;
        UserPreferences userPreferences;
        bool modifiedDuringLoad;

        /// <summary>
        /// This constructor uses all the available 'load' features, namely 'include' and 'flat'. 
        /// The other versions are provided for backward compatibility with the API.
        /// </summary>
        /// <param name="errorLogForm"></param>
        /// <param name="clearLog"></param>
        /// <param name="userPreferences"></param>
        public TestPlanLoader(ErrorLogForm errorLogForm, bool clearLog, UserPreferences userPreferences)
        {
            // Only this constructor is shown; when clearLog is true, errorLogForm must not be
            // null.
            this.userPreferences = userPreferences; ;
            this.errorLogForm = errorLogForm;
            if (clearLog)
            {
                // ensure the error log is starting cleanly
                this.errorLogForm.Clear();
            }
        }

        /// <summary>
        /// Loads a test plan from a file.
        /// This loader method will apply a valid (@file:filename) to provided for general use, eg from the result
        /// editing and exporting tools. @file:filename tag is only used is the load method is called on the top-level 
        /// of a test plan.
        /// $$Should be considered as obsolete
        /// </summary>
        /// <param name="filename">filename to load</param>
        /// <returns></returns>
        public TestPlan Load(string filename, TestPlanStructure structure)
        {
            this.filename = filename;
            // Reset on every Load so that migrations noted during an earlier load don't mark this
            // plan as changed.
            modifiedDuringLoad = false;
            TestPlan ret = LoadSnippet(filename, structure, null, null, InsertMode.AddChild) as TestPlan;
            if (ret == null)
            {
                // should not occur, as the LoadSnippet == null on failure, unless the xml node is of the wrong type,
                // and this was a TestPlanInclude, and it is that that caused the exception.
                this.errorLogForm.AddError("Failed to find TestPlan XML tag");
            }
            else
            {
                // A plan changed by migration during load is flagged as modified, so the user can
                // be asked to save it.
                ret.SetModified(modifiedDuringLoad);
            }
            return ret;
        }

        /// <summary>
        /// Loads a snippet of a test plan from a file
        /// This method is used by the include feature
        /// This loader method will NOT apply a valid (@file:filename) to provided for general use, eg from the result
        /// editing and exporting tools. @file:filename tag is only used is the load method is called on the top-level 
        /// of a test plan.
        /// </summary>
        /// <param name="filename">filename to load</param>
        /// <param name="parent">null or the parent node to insert into</param>
        /// <param name="nextNode">null, or the adjacent node to insert into</param>
        /// <param name="insertMode">Only valid when nextNode is not null. Used as the positioning within a testplan (sub branch, sibling)</param>
        /// <returns>null or the first child 'loaded'</returns>
        public TestPlanNodeBase LoadSnippet(string filename, TestPlanStructure structure, TestPlanNodeBase parent, TestPlanNodeBase nextNode, InsertMode insertMode)
        {
            // Overwrites the filename set by Load, so while nested includes are loading, Filename
            // gives the file being read at that moment.
            this.filename = filename;
            XmlDocument document = new XmlDocument();
            // With no resolver, external DTDs and entities are not fetched while the file is
            // parsed.
            document.XmlResolver = null;
            // load the document
            document.Load(filename);
            return Load(document, structure, parent, nextNode, insertMode);
        }

        /// <summary>
        /// Will load a test plan from an xml document
        /// This loader method will apply a valid (@file:filename) to provided for general use, eg from the result
        /// editing and exporting tools. @file:filename tag is only used is the load method is called on the top-level 
        /// of a test plan.
        /// </summary>
        /// <param name="document">The cited document</param>
        /// <param name="parent">null or the parent node to insert into</param>
        /// <param name="nextNode">null or the adjacent node to insert into</param>
        /// <param name="insertMode">Only used when nextNode is not null. Used as the positioning within a testplan (sub branch, sibling)</param>
        /// <returns>null or the first child 'loaded'</returns>
        public TestPlanNodeBase LoadFromXml(XmlDocument document, TestPlanStructure structure, TestPlanNodeBase parent, TestPlanNodeBase nextNode, InsertMode insertMode)
        {
            return Load(document, structure, parent, nextNode, insertMode);
        }

        /// <summary>
        /// Used only by other Test Plan Nodes to allow a subset of xml (eg the first child) to be
        /// processed (loaded).
        /// This loader method is for internal usage.
        /// </summary>
        /// <param name="xmlNode">The XML node representing the Test Plan Node, Test Plans etc.</param>
        /// <param name="parentTestPlanNode">The TestPlanNodeBase to conatin new nodes loaded from xml</param>
        /// <returns></returns>
        public TestPlanNodeBase LoadChildren(XmlNode xmlNode, TestPlanStructure structure, TestPlanNodeBase parentTestPlanNode)
        {
            return Load(xmlNode, structure, parentTestPlanNode, null, InsertMode.AddChild);
        }

        /// <summary>
        /// used internally, and also by any object derived from TestPlanNodeBase that
        /// wants to allow loading of the child nodes.
        /// </summary>
        /// <param name="xmlNode">the current xml node to process (and also, this, plus all children)</param>
        /// <param name="parentTestPlanNode">the current parent node to insert new Test plans into</param>
        /// <param name="nextNode">null or the adjacent node to insert into</param>
        /// <param name="insertMode">Only used when nextNode is not null. Used as the positioning within a testplan (sub branch, sibling)</param>
        /// <returns>null or the first child 'loaded'</returns>
        TestPlanNodeBase Load(XmlNode xmlNode, TestPlanStructure structure, TestPlanNodeBase parentTestPlanNode, TestPlanNodeBase nextNode, InsertMode insertMode)
        {
            List<TestPlanNodeDescriptor> validChildDescriptors;
            if (parentTestPlanNode != null)
            {
                // use the stored list of descriptors
                validChildDescriptors = parentTestPlanNode.ValidChildDescriptors;
            }
            else
            {
                validChildDescriptors = new List<TestPlanNodeDescriptor>();
                // At the root only a TestPlan element is accepted; below that, the parent node
                // decides which child kinds are valid.
                validChildDescriptors.Add(new TestPlan.TestPlanDescriptor(structure));
            }
            TestPlanNodeBase childNode = null;

            foreach (XmlNode childXml in xmlNode.ChildNodes)
            {
                bool typeFailure = false;
                bool xmlFailure = false;
                TestGroupTypeName foundType = null;
                foreach (TestPlanNodeDescriptor descriptor in validChildDescriptors)
                {
                    bool x = descriptor.MatchXmlTag(childXml);
                    if (x)
                    {
                        // Despite their names, typeFailure means "the tag matched some descriptor"
                        // and xmlFailure means "the tag and Type matched"; the reporting after the
                        // loop relies on exactly these meanings.
                        typeFailure = true;
                        // this might be ok, just check the/a 'Type' attribute
                        if (descriptor.MatchXmlTagAndType(childXml, parentTestPlanNode == null, out foundType))
                        {
                            xmlFailure = true;
                            // Matching under an older type name is accepted, but the plan is
                            // marked as changed so the migrated form gets saved.
                            if (foundType != null && foundType.TypeName != descriptor.TypeName.TypeName)
                            {
                                // mark the file as changed, so we can prompt to save it on closure
                                MarkAsModified();
                                errorLogForm.AddError("Information: Migrated " + descriptor.AltStringDescriptor + " to " + descriptor.StringDescriptor);
                            }
                            // A recognised element that cannot be created is skipped silently,
                            // with no error logged.
                            if (!descriptor.CanCreate)
                            {
                                // no need to go on
                                break;
                            }
                            try
                            {
                                childNode = descriptor.Create(childXml, this);
                            }
                            catch (Exception ex)
                            {
                                // catch any unexpected create exceptions here to prevent the
                                // application bombing out. Note that most errors should be
                                // handled within the respective create methods, and errors
                                // handled gracefully, with several errors observed being reported
                                // at the same time
                                // The assumption is however made that any error shown in the 
                                // traylog be accurate
                                errorLogForm.AddError(ex.Message);
                                childNode = null;
                            }
                            // A single failed child stops loading at this level; siblings after it
                            // are not read, and the caller sees null.
                            if (childNode == null)
                            {
                                // general 'failure', just stop
                                return null;
                            }
                            // At the root the created node is returned at once, so XML after the
                            // first matched element is ignored.
                            if (parentTestPlanNode == null)
                            {
                                // we won't 'insert' the root node that would be needed to be
                                // inserted if the call was made from 'LoadSnippet'
                                return childNode;
                            }
                            else if (!parentTestPlanNode.AddChild(childNode, insertMode, nextNode))
                            {
                                // now an error to report any issues
                                errorLogForm.AddError("Failed to add new element to Test Plan: " + childNode.DisplayText);

                            }
                            // definitely no need to go on
                            break;
                        }
                        // else failed due to xml content
                    }
                    // else continuing on, until it is known that no child node actually
                    // recognises the Xml. Not efficient, but doesn't matter since it's
                    // not performance sensitive
                }
                if (!typeFailure)
                {
                    // deliberately let @file:filename be processed for generalisation
                    // report a typeFailure of a given 'class'
                    if (childXml.GetType() != typeof(XmlDeclaration) && (childXml.GetType() != typeof(XmlElement) || (childXml.Name != "GUIData" && childXml.Name != "Settings")))
                    {
                        if (childXml.GetType() == typeof(XmlComment))
                        {
                            errorLogForm.AddError(String.Format("XML Comment ignored"));
                        }
                        else
                        {
                            errorLogForm.AddError(String.Format("Invalid Xml tag in current context: {0}", childXml.Name));
                        }
                    }
                }
                else if (!xmlFailure)
                {
                    // could be a missing, or an invalid value for 'Type' field
                    if (foundType == null)
                    {
                        errorLogForm.AddError(String.Format("Missing {0} type", childXml.Name));
                    }
                    else
                    {
                        errorLogForm.AddError(String.Format("Invalid or unsupported {0} type: {1}", childXml.Name, foundType));
                    }
                }
            }
            // This is the node created from the last matched child, or null when nothing matched;
            // it is not necessarily the first one.
            return childNode;
        }

        /// <summary>
        /// Logs an error to the ErrorLogForm component of the gui
        /// </summary>
        /// <param name="error">the error to display</param>
        public void LogError(object error)
        {
            errorLogForm.AddError(error);
        }

        public void MarkAsModified()
        {
            modifiedDuringLoad = true;
        }

        public string Filename
        {
            get
            {
                return filename;
            }
        }

        public UserPreferences UserPreferences
        {
            get
            {
                return userPreferences;
            }
        }
    }
}
