using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;

namespace Fenmenia.PXI.Maestro.UI
{
    /// <summary>
    /// Event arguments for the UpdateChild event.
    /// </summary>
    internal class ChildUpdateEventArgs : EventArgs
    {
        /// <summary>
        /// Instantiates the object.
        /// </summary>
        /// <param name="newChild">The updated child node.</param>
        /// <param name="index">The index position of the node that has had its setting updated.</param>
        public ChildUpdateEventArgs(TestPlanNodeBase newChild, int index)
        {
            childNode = newChild;
            this.index = index;
        }

        private TestPlanNodeBase childNode;

        /// <summary>
        /// The updated child node.
        /// </summary>
        public TestPlanNodeBase ChildNode
        {
            get { return childNode; }
        }

        private int index;

        /// <summary>
        /// The index position of the node that has had its setting updated.
        /// </summary>
        public int Index
        {
            get { return index; }
        }
    }

    /// <summary>
    /// Contains a collection of test settings
    /// </summary>
    /// <remarks>
    /// This class loads and creates test settings for a test plan node.
    /// </remarks>
    internal class TestSettings
    {

        /// <summary>
        /// Implementation of TestPlanNodeDescriptor for TestSettings
        /// </summary>
        public class TestSettingsDescriptor : TestPlanNodeDescriptor
        {
            /// <summary>
            /// Implements the TestPlanNodeDescriptor interface
            /// constructor
            /// </summary>
            /// <param name="structure">The TestPlanStructure this element is a part of</param>
            public TestSettingsDescriptor(TestPlanStructure structure):
                base("Settings", "Settings", null, false, structure,null,typeof(TestSettings))
            {
            }

            /// <summary>
            /// Don't call this!
            /// </summary>
            /// <param name="node">The XmlNode to be loaded</param>
            /// <param name="loader">The TestPlan that is being loaded</param>
            /// <returns>The new TestSettings object</returns>
            public override TestPlanNodeBase Create(XmlNode node, TestPlanLoader loader)
            {
                // Settings are only ever built by the TestSettings constructor from the owner's
                // Settings element, so the generic factory path rejects every call; CanCreate and
                // CanUpdate also return false to keep tools from offering it.
                throw new System.ApplicationException("Illegal attempt to Create TestSettings node");
            }

            /// <summary>
            /// Don't call this!
            /// </summary>
            /// <param name="parent">The new node's parent.</param>
            /// <param name="userPreferences">The current user settings</param>
            /// <returns>The new TestSettings object</returns>
            public override TestPlanNodeBase CreateNew(TestPlanNodeBase parent, UserPreferences userPreferences)
            {
                throw new System.ApplicationException("Illegal attempt to Create TestSettings node");
            }

            /// <summary>
            /// Returns false
            /// </summary>
            public override bool CanCreate { get { return false; } }

            /// <summary>
            /// Returns false
            /// </summary>
            public override bool CanUpdate { get { return false; } }

        }

        /// <summary>
        /// The node that owns this TestSettings instance
        /// </summary>
        private TestPlanNodeBase owner;

        /// <summary>
        /// List of TestSetting objects
        /// </summary>
        private List<TestSetting> settings = new List<TestSetting>();

        /// <summary>
        /// Constructor from an Xml node
        /// </summary>
        /// <param name="settingsNode">The node containing the Settings element</param>
        /// <param name="owner">The owning TestPlanNodeBase node</param>
        /// <param name="validSettings">The list of valid settings for the owner node</param>
        /// <param name="usage">The SettingUsage to filter the list of settings by</param>
        /// <param name="loader">The current test plan loader object</param>
        public TestSettings(XmlNode settingsNode, TestPlanNodeBase owner, List<TestPlanStructure.SettingDefinition> validSettings, TestPlanStructure.SettingDefinition.Usage usage, TestPlanLoader loader)
        {
            this.owner = owner;

            // create default settings for the definitions matching the usage

            foreach (TestPlanStructure.SettingDefinition def in validSettings)
            {
                // A default is made only for definitions whose usage flags overlap the requested
                // usage and that are neither replaced, obsolete nor ignored, so loading a plan
                // with no Settings element still yields a full set of current settings.
                if (!((def.SettingUsage & usage) == 0) && def.ReplacedBy == null && def.ObsoleteSetting == false && def.IgnoreSetting == false)
                {
                    settings.Add(new TestSetting(def, this.owner, this));
                }
            }


            string settingName;
            TestSetting newSetting;
            List<TestPlanStructure.SettingDefinition> defList;

            // now parse settings nodes

            if (settingsNode != null)
            {
                foreach (XmlNode childNode in settingsNode.ChildNodes)
                {
                    settingName = TestPlanNodeBase.GetRealNodeName(childNode.Name);
                    if (String.Compare(settingName, "Setting", true) == 0 || String.Compare(settingName, "GUISetting", true) == 0)
                    {

                        try
                        {
                            // This may produce a setting with no definition when the entry is not
                            // in validSettings; such a setting is kept under its own name only
                            // when unknown settings are allowed.
                            newSetting = new TestSetting(childNode, this.owner, validSettings, usage, this, loader);
                            if (newSetting.SettingDefinition == null)
                            {
                                if (loader.UserPreferences.GeneralSettings.LoadUnknownSettings)
                                {
                                    loader.LogError(new TestPlanNodeBase.TestPlanNodeError(string.Format("Warning - unknown setting: {0}. Loading as string", newSetting.Name), this.owner, null));
                                }
                                else
                                {
                                    loader.LogError(new TestPlanNodeBase.TestPlanNodeError(string.Format("Ignoring unknown setting: {0}", newSetting.Name), this.owner, null));
                                    // Skipping here means the unknown entry is dropped entirely
                                    // and will not be written back by CreateXml.
                                    continue;
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            // A failure on one entry is logged against the owner and the remaining
                            // entries still load, so one bad setting never aborts the whole node.
                            loader.LogError(new TestPlanNodeBase.TestPlanNodeError(ex.Message, owner, null));
                            continue;
                        }
                        // Reset for every entry so a replacement list from an earlier entry is
                        // never applied to this one.
                        defList = null;
                        if (newSetting.SettingDefinition != null)
                            defList = newSetting.SettingDefinition.ReplacedBy;
                        // Obsolete entries are logged and discarded, and ignored entries are
                        // dropped silently; neither reaches the list, so neither is saved again.
                        if (newSetting.SettingDefinition != null && newSetting.SettingDefinition.ObsoleteSetting)
                        {
                            // log setting as no longer supported
                            loader.LogError(new TestPlanNodeBase.TestPlanNodeError(string.Format("Warning: Setting {0} no longer supported", newSetting.Name), owner, null));
                        }
                        else if (newSetting.SettingDefinition == null || !newSetting.SettingDefinition.IgnoreSetting)
                        {
                            // load setting as usual
                            if (defList == null)
                            {
                                // add single setting!
                                AddSetting(newSetting);
                            }
                            else
                            {
                                // we have an old setting, now replaced by possibly multiple setting definitions
                                // we load these new values instead
                                foreach (TestPlanStructure.SettingDefinition def in defList)
                                {
                                    try
                                    {
                                        // Each replacing definition reads its value from the same
                                        // old XML node under the new name, so one old entry can
                                        // expand into several settings; a failure on one
                                        // replacement skips only that one.
                                        newSetting = new TestSetting(childNode, def.Name, this.owner, validSettings, usage, this, loader);
                                    }
                                    catch (Exception ex)
                                    {
                                        loader.LogError(new TestPlanNodeBase.TestPlanNodeError(ex.Message, owner, null));
                                        continue;
                                    }
                                    AddSetting(newSetting);
                                }
                            }
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Adds a new setting to the settings list.
        /// </summary>
        /// <param name="newSetting">The setting to be added</param>
        private void AddSetting(TestSetting newSetting)
        {
            // Matching on the definition keeps at most one setting per definition, and a file
            // value overrides the default made in the constructor. Settings without a definition
            // are matched by name instead, so a later duplicate entry in the file wins over an
            // earlier one.
            TestSetting oldSetting = null;

            // see if a setting is already there modelled on the same definition
            foreach (TestSetting setting in settings)
            {
                // A new setting without a definition is compared by name even against settings
                // that have a definition, so an unknown entry can replace a defined setting with
                // the same name.
                if (newSetting.SettingDefinition == null)
                {
                    if (setting.Name == newSetting.Name)
                    {
                        oldSetting = setting;
                        break;
                    }
                }
                else
                {
                    if (setting.SettingDefinition == newSetting.SettingDefinition)
                    {
                        oldSetting = setting;
                        break;
                    }
                }
            }

            // if so, replace the old setting with the new one
            // if not, just add it
            if (oldSetting != null)
                settings.Remove(oldSetting);

            // The replacement goes to the end of the list, so list order, and therefore the order
            // written by CreateXml, follows the order in which settings were added or replaced,
            // not the order of the definitions.
            settings.Add(newSetting);
        }

        /// <summary>
        /// Accesses the list of settings
        /// </summary>
        public List< TestSetting> Settings
        {
            // This returns the live list, so callers that change it change what CreateXml writes
            // and what Validate checks.
            get { return settings; }
        }
        /// <summary>
        /// Creates an XmlElement that represents the settings
        /// </summary>
        /// <param name="document">The XMLDocument that is used to create elements</param>
        /// <param name="copyAllSettings">if set to <c>true</c> all settings should be copied.</param>
        /// <param name="autoDisableXmlTag">if set to <c>true</c> disable XML tag if not used.</param>
        /// <returns>An XmlNode containing the settings.</returns>
        public XmlElement CreateXml(XmlDocument document, bool copyAllSettings, bool autoDisableXmlTag)
        {
            string settingsTag = "Settings";
            System.Xml.XmlElement settingsElement = document.CreateElement(settingsTag);

            // now create entries for each setting
            System.Xml.XmlElement element;
            foreach (TestSetting setting in settings)
            {
                // A setting can decline to be written by returning null; it is then left out of
                // the element instead of adding an empty child.
                element = setting.CreateXml(document, copyAllSettings, autoDisableXmlTag);
                if (element != null)
                    settingsElement.AppendChild(element);
            }

            // With no settings, or none that produce XML, this is an empty Settings element.
            return settingsElement;
        }

        /// <summary>
        /// Validates the test settings.
        /// </summary>
        /// <param name="errorLogForm">The error log form.</param>
        /// <returns>
        /// 	<c>true</c> if valid, <c>false</c> if not
        /// </returns>
        public bool Validate(ErrorLogForm errorLogForm)
        {
            // Every setting is validated even after one fails, so all problems reach the error log
            // form in one pass; an empty list counts as valid.
            bool allValid = true;
            foreach (TestSetting setting in settings)
            {
                if (!setting.Validate(errorLogForm))
                    allValid = false;
            }
            return allValid;
        }

    }
}
