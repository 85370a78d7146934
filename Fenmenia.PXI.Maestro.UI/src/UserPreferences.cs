/*
 * Stores a user's UI preferences in UIPreferences.xml under the user's application data folder, on
 * top of the four configuration collections it inherits. Five settings sections are read through
 * OnLoadSettingsNode by their element names and written back by OnSave under the same names, so
 * the two lists must stay in step. The GetExecution methods resolve the currently selected
 * configurations either from a supplied SystemConfiguration or from this object's own collections,
 * and the Update methods replace the execution settings and save at once.
 */
using System.Collections.Generic;
using System.Xml;
using System.IO;

namespace Fenmenia.PXI.Maestro.UI
{
    public class UserPreferences : ConfigurationBase
    {
        /// <summary>
        /// These defaults are in place before the base constructor loads the file, because C# runs
        /// field initializers before the base constructor; a section missing from the file leaves
        /// its default untouched.
        /// </summary>
        ExecutionSettings executionSettings = new ExecutionSettings();
        ResultSettings resultSettings = new ResultSettings();
        GeneralSettings generalSettings = new GeneralSettings();
        ProductionModeSettings productionModeSettings = new ProductionModeSettings();
        TestControlSettings testControlSettings = new TestControlSettings();
        UserPreferencesForm.Tabs lastTab;

        public UserPreferences(ErrorLogForm errorLogForm)
            : base(Path.Combine(TestPlanGUI.UserAppDataFolder, "UIPreferences.xml"), errorLogForm)
        {
        }

        public ExecutionSettings ExecutionSettings
        {
            get
            {
                return this.executionSettings;
            }
            set
            {
                this.executionSettings = value;
                OnConfigurationChanged();
            }
        }

        public ResultSettings ResultSettings
        {
            get
            {
                return this.resultSettings;
            }
            set
            {
                this.resultSettings = value;
                OnConfigurationChanged();
            }
        }

        public GeneralSettings GeneralSettings
        {
            get
            {
                return this.generalSettings;
            }
            set
            {
                this.generalSettings = value;
                OnConfigurationChanged();
            }
        }

        public ProductionModeSettings ProductionModeSettings
        {
            get
            {
                return this.productionModeSettings;
            }
            set
            {
                this.productionModeSettings = value;
                OnConfigurationChanged();
            }
        }

        public TestControlSettings TestControlSettings
        {
            get
            {
                return this.testControlSettings;
            }
            set
            {
                this.testControlSettings = value;
                OnConfigurationChanged();
            }
        }

        /// <summary>
        /// Kept only in memory: OnSave does not write it and no load path reads it, and setting it
        /// raises no ConfigurationChanged.
        /// </summary>
        public UserPreferencesForm.Tabs LastTab
        {
            get
            {
                return this.lastTab;
            }
            set
            {
                this.lastTab = value;
            }
        }

        /// <summary>
        /// Invoked from the base constructor during loading; element names not listed here are
        /// ignored, which includes the four collection sections handled by the base class.
        /// </summary>
        protected override void OnLoadSettingsNode(XmlNode node, ErrorLogForm errorLogForm)
        {
            base.OnLoadSettingsNode(node, errorLogForm);

            if (node.Name == "Execution")
            {
                this.executionSettings = new ExecutionSettings(node, errorLogForm);
            }
            if (node.Name == "ResultDisplay")
            {
                this.resultSettings = new ResultSettings(node, errorLogForm);
            }
            if (node.Name == "General")
            {
                this.generalSettings = new GeneralSettings(node, errorLogForm);
            }
            if (node.Name == "ProductionMode")
            {
                this.productionModeSettings = new ProductionModeSettings(node, errorLogForm);
            }
            if (node.Name == "TestControl")
            {
                this.testControlSettings = new TestControlSettings(node, errorLogForm);
            }
        }

        /// <summary>
        /// The element names here must match those tested in OnLoadSettingsNode, or a saved section
        /// will not be read back.
        /// </summary>
        protected override void OnSave(XmlNode parentNode)
        {
            base.OnSave(parentNode);

            parentNode.AppendChild(this.executionSettings.CreateXml(parentNode.OwnerDocument, "Execution"));
            parentNode.AppendChild(this.resultSettings.CreateXml(parentNode.OwnerDocument, "ResultDisplay"));
            parentNode.AppendChild(this.generalSettings.CreateXml(parentNode.OwnerDocument, "General"));
            parentNode.AppendChild(this.productionModeSettings.CreateXml(parentNode.OwnerDocument, "ProductionMode"));
            parentNode.AppendChild(this.testControlSettings.CreateXml(parentNode.OwnerDocument, "TestControl"));
        }

        /// <summary>
        /// Returns null when no hardware configuration is selected or when the selected name is not
        /// found in the chosen source.
        /// </summary>
        public HardwareConfiguration GetExecutionHardwareConfiguration(SystemConfiguration systemConfiguration)
        {
            ExecutionSettings.Configuration config = this.ExecutionSettings.HardwareConfiguration;
            if (config == null)
            {
                return null;
            }
            HardwareConfiguration hwConfig = null;

            // systemConfiguration is dereferenced only when the selection is marked as a system
            // one; otherwise this user's own collection is searched.
            if (config.IsSystemConfiguration)
            {
                hwConfig = systemConfiguration.FindHardwareConfiguration(config.Name);
            }
            else
            {
                hwConfig = this.FindHardwareConfiguration(config.Name);
            }

            return hwConfig;
        }

        public DutManagerConfiguration GetExecutionDutManagerConfiguration(SystemConfiguration systemConfiguration)
        {
            ExecutionSettings.Configuration config = this.ExecutionSettings.DutManagerConfiguration;
            if (config == null)
            {
                return null;
            }
            DutManagerConfiguration dutManagerConfig = null;

            if (config.IsSystemConfiguration)
            {
                dutManagerConfig = systemConfiguration.FindDutManagerConfiguration(config.Name);
            }
            else
            {
                dutManagerConfig = this.FindDutManagerConfiguration(config.Name);
            }

            return dutManagerConfig;
        }

        public PsuControlConfiguration GetExecutionPsuControlConfiguration(SystemConfiguration systemConfiguration)
        {
            ExecutionSettings.Configuration config = this.ExecutionSettings.PsuControlConfiguration;
            if (config == null)
            {
                return null;
            }
            PsuControlConfiguration psuConfig = null;

            if (config.IsSystemConfiguration)
            {
                psuConfig = systemConfiguration.FindPsuControlConfiguration(config.Name);
            }
            else
            {
                psuConfig = this.FindPsuControlConfiguration(config.Name);
            }

            return psuConfig;
        }

        public ResultWriterConfiguration GetExecutionResultWriterConfiguration(SystemConfiguration systemConfiguration)
        {
            ExecutionSettings.Configuration config = this.ExecutionSettings.ResultWriterConfiguration;
            if (config == null)
            {
                return null;
            }
            ResultWriterConfiguration resultWriterConfig = null;

            if (config.IsSystemConfiguration)
            {
                resultWriterConfig = systemConfiguration.FindResultWriterConfiguration(config.Name);
            }
            else
            {
                resultWriterConfig = this.FindResultWriterConfiguration(config.Name);
            }

            return resultWriterConfig;
        }

        /// <summary>
        /// Assigning through the ExecutionSettings property rather than the field raises
        /// ConfigurationChanged before saving; Save(false) sends any write error to the error log
        /// instead of a message box.
        /// </summary>
        public void UpdateExecutionDutManagerConfiguration(DutManagerConfiguration dutManagerConfiguration, bool isSystemConfiguration)
        {
            ExecutionSettings.Configuration dutManagerConfigurationSetting = new ExecutionSettings.Configuration(dutManagerConfiguration.Name, isSystemConfiguration);
            this.ExecutionSettings = this.executionSettings.Clone(dutManagerConfigurationSetting);
            Save(false);
        }

        /// <summary>
        /// Packs DUT indices into a 64-bit mask, one bit per DUT: for DUTs 0 and 3 the mask is 1 |
        /// 8 = 9; an empty list gives 0 and duplicates set the same bit again.
        /// </summary>
        public void UpdateEnabledDuts(List<int> enabledDuts)
        {
            ulong dutMask = 0;

            foreach (int dut in enabledDuts)
            {
                // C# masks a ulong shift count to its low six bits, so DUT 65 sets the same bit as
                // DUT 1.
                dutMask = dutMask | (1UL << dut);
            }

            this.ExecutionSettings = this.executionSettings.Clone(dutMask);
            Save(false);
        }

    }
}
