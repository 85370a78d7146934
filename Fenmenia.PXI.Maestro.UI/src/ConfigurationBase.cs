/*
 * Holds four named collections of hardware, DUT manager, PSU control and result writer
 * configurations, and persists them to one XML file. The constructor loads the file straight away,
 * filling the dictionaries and handing every child of the root Settings element to the
 * OnLoadSettingsNode hook so a subclass can read its own sections. The Add, Replace, Remove and
 * list-setter members each raise ConfigurationChanged after editing a dictionary, while loading
 * fills them directly and raises nothing. Save rebuilds the whole document from memory, lets
 * OnSave append subclass sections, and writes the file, reporting failures to a message box or the
 * error log.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Windows.Forms;
using System.IO;

namespace Fenmenia.PXI.Maestro.UI
{
    public abstract class ConfigurationBase
    {
        string configFileName;

        /// <summary>
        /// Each dictionary is keyed by the configuration's Name, so a name can appear at most once
        /// per kind; lookups use the default string comparer, so "Rack" and "rack" are separate
        /// entries.
        /// </summary>
        Dictionary<string, HardwareConfiguration> hardwareConfigurations = new Dictionary<string, HardwareConfiguration>();
        Dictionary<string, DutManagerConfiguration> dutManagerConfigurations = new Dictionary<string, DutManagerConfiguration>();
        Dictionary<string, PsuControlConfiguration> psuControlConfigurations = new Dictionary<string, PsuControlConfiguration>();
        Dictionary<string, ResultWriterConfiguration> resultWriterConfigurations = new Dictionary<string, ResultWriterConfiguration>();

        ErrorLogForm errorLogForm;
        bool canEdit = false;

        /// <summary>
        /// Load runs inside this constructor, so a subclass's OnLoadSettingsNode override executes
        /// before the subclass constructor body, though after its field initializers.
        /// </summary>
        public ConfigurationBase(string configFileName, ErrorLogForm errorLogForm)
        {
            this.configFileName = configFileName;
            this.errorLogForm = errorLogForm;

            Load();
        }

        public bool CanEdit
        {
            get
            {
                return this.canEdit;
            }
        }

        public bool HardwareConfigurationNameExists(string name)
        {
            return hardwareConfigurations.ContainsKey(name);
        }

        /// <summary>
        /// Dictionary.Add throws ArgumentException if the name is already present, and then no
        /// event is raised; callers can check HardwareConfigurationNameExists first or use
        /// ReplaceHardwareConfiguration.
        /// </summary>
        public void AddHardwareConfiguration(HardwareConfiguration config)
        {
            hardwareConfigurations.Add(config.Name, config);
            OnConfigurationChanged();
        }

        /// <summary>
        /// The indexer inserts when the name is new and overwrites when it exists, so this never
        /// throws on a duplicate name.
        /// </summary>
        public void ReplaceHardwareConfiguration(HardwareConfiguration config)
        {
            hardwareConfigurations[config.Name] = config;
            OnConfigurationChanged();
        }

        /// <summary>
        /// Removal matches by name only, so whatever entry is stored under config.Name is removed
        /// even if it is a different object; the event fires only when something was actually
        /// removed.
        /// </summary>
        public void RemoveHardwareConfiguration(HardwareConfiguration config)
        {
            if (hardwareConfigurations.ContainsKey(config.Name))
            {
                hardwareConfigurations.Remove(config.Name);
                OnConfigurationChanged();
            }
        }

        /// <summary>
        /// Returns null rather than throwing when the name is unknown; callers must check the
        /// result.
        /// </summary>
        public HardwareConfiguration FindHardwareConfiguration(string name)
        {
            if (hardwareConfigurations.ContainsKey(name))
            {
                return hardwareConfigurations[name];
            }
            return null;
        }

        public List<HardwareConfiguration> HardwareConfigurations
        {
            get
            {
                // Builds a new list on every read, so adding to or removing from the returned list
                // leaves the stored set unchanged.
                List<HardwareConfiguration> configs = new List<HardwareConfiguration>();
                foreach (HardwareConfiguration config in hardwareConfigurations.Values)
                {
                    configs.Add(config);
                }
                return configs;
            }
            // Each item goes through AddHardwareConfiguration, so ConfigurationChanged fires once
            // per item and once more at the end; a duplicate name in value throws partway, leaving
            // only the items before it stored.
            set
            {
                hardwareConfigurations.Clear();
                foreach (HardwareConfiguration config in value)
                {
                    AddHardwareConfiguration(config);
                }
                OnConfigurationChanged();
            }
        }

        /// <summary>
        /// The DUT manager, PSU control and result writer members below follow the same rules as
        /// the hardware members: Add throws on a duplicate name, Replace overwrites, Remove and
        /// Find go by name, and the list getter returns a copy.
        /// </summary>
        public bool DutManagerConfigurationNameExists(string name)
        {
            return dutManagerConfigurations.ContainsKey(name);
        }

        public void AddDutManagerConfiguration(DutManagerConfiguration config)
        {
            dutManagerConfigurations.Add(config.Name, config);
            OnConfigurationChanged(); 
        }

        public void ReplaceDutManagerConfiguration(DutManagerConfiguration config)
        {
            dutManagerConfigurations[config.Name] = config;
            OnConfigurationChanged();
        }

        public void RemoveDutManagerConfiguration(DutManagerConfiguration config)
        {
            if (dutManagerConfigurations.ContainsKey(config.Name))
            {
                dutManagerConfigurations.Remove(config.Name);
                OnConfigurationChanged();
            }
        }

        public DutManagerConfiguration FindDutManagerConfiguration(string name)
        {
            if (dutManagerConfigurations.ContainsKey(name))
            {
                return dutManagerConfigurations[name];
            }
            return null;
        }

        public List<DutManagerConfiguration> DutManagerConfigurations
        {
            get
            {
                List<DutManagerConfiguration> configs = new List<DutManagerConfiguration>();
                foreach (DutManagerConfiguration config in dutManagerConfigurations.Values)
                {
                    configs.Add(config);
                }
                return configs;
            }
            set
            {
                dutManagerConfigurations.Clear();
                foreach (DutManagerConfiguration config in value)
                {
                    AddDutManagerConfiguration(config);
                }
                OnConfigurationChanged();
            }
        }

        public bool PsuControlConfigurationNameExists(string name)
        {
            return psuControlConfigurations.ContainsKey(name);
        }

        public void AddPsuControlConfiguration(PsuControlConfiguration config)
        {
            psuControlConfigurations.Add(config.Name, config);
            OnConfigurationChanged();
        }

        public void ReplacePsuControlConfiguration(PsuControlConfiguration config)
        {
            psuControlConfigurations[config.Name] = config;
            OnConfigurationChanged();
        }

        public void RemovePsuControlConfiguration(PsuControlConfiguration config)
        {
            if (psuControlConfigurations.ContainsKey(config.Name))
            {
                psuControlConfigurations.Remove(config.Name);
                OnConfigurationChanged();
            }
        }

        public PsuControlConfiguration FindPsuControlConfiguration(string name)
        {
            if (psuControlConfigurations.ContainsKey(name))
            {
                return psuControlConfigurations[name];
            }
            return null;
        }

        public List<PsuControlConfiguration> PsuControlConfigurations
        {
            get
            {
                List<PsuControlConfiguration> configs = new List<PsuControlConfiguration>();
                foreach (PsuControlConfiguration config in psuControlConfigurations.Values)
                {
                    configs.Add(config);
                }
                return configs;
            }
            set
            {
                psuControlConfigurations.Clear();
                foreach (PsuControlConfiguration config in value)
                {
                    AddPsuControlConfiguration(config);
                }
                OnConfigurationChanged();
            }
        }

        public bool ResultWriterConfigurationNameExists(string name)
        {
            return resultWriterConfigurations.ContainsKey(name);
        }

        public void AddResultWriterConfiguration(ResultWriterConfiguration config)
        {
            resultWriterConfigurations.Add(config.Name, config);
            OnConfigurationChanged();
        }

        public void ReplaceResultWriterConfiguration(ResultWriterConfiguration config)
        {
            resultWriterConfigurations[config.Name] = config;
            OnConfigurationChanged();
        }

        public void RemoveResultWriterConfiguration(ResultWriterConfiguration config)
        {
            if (resultWriterConfigurations.ContainsKey(config.Name))
            {
                resultWriterConfigurations.Remove(config.Name);
                OnConfigurationChanged();
            }
        }

        public ResultWriterConfiguration FindResultWriterConfiguration(string name)
        {
            if (resultWriterConfigurations.ContainsKey(name))
            {
                return resultWriterConfigurations[name];
            }
            return null;
        }

        public List<ResultWriterConfiguration> ResultWriterConfigurations
        {
            get
            {
                List<ResultWriterConfiguration> configs = new List<ResultWriterConfiguration>();
                foreach (ResultWriterConfiguration config in resultWriterConfigurations.Values)
                {
                    configs.Add(config);
                }
                return configs;
            }
            set
            {
                resultWriterConfigurations.Clear();
                foreach (ResultWriterConfiguration config in value)
                {
                    AddResultWriterConfiguration(config);
                }
                OnConfigurationChanged();
            }
        }

        /// <summary>
        /// Raised synchronously after any in-memory change made through this class's public members
        /// or a subclass calling OnConfigurationChanged; loading from file does not raise it.
        /// </summary>
        public event EventHandler ConfigurationChanged;

        protected void OnConfigurationChanged()
        {
            if(ConfigurationChanged != null)
            {
                ConfigurationChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Returns true only when the file was written; on failure the message goes to a message
        /// box when displayMessageBox is true, otherwise to the error log, and false is returned.
        /// </summary>
        public bool Save(bool displayMessageBox)
        {
            XmlDocument doc = new XmlDocument();
            doc.AppendChild(doc.CreateXmlDeclaration("1.0", "UTF-8", "yes"));
            // Layout written: a Settings root holding HardwareConfigurations,
            // DutManagerConfigurations, PsuControlConfigurations and ResultWriterConfigurations,
            // each with one Configuration element per entry, followed by any subclass sections.
            XmlNode settingsNode = doc.CreateElement("Settings");
            doc.AppendChild(settingsNode);

            XmlNode hardwareConfigurationsNode = doc.CreateElement("HardwareConfigurations");
            settingsNode.AppendChild(hardwareConfigurationsNode);
            foreach (HardwareConfiguration config in hardwareConfigurations.Values)
            {
                hardwareConfigurationsNode.AppendChild(config.CreateXml(doc, "Configuration"));
            }

            XmlNode dutManagerConfigurationsNode = doc.CreateElement("DutManagerConfigurations");
            settingsNode.AppendChild(dutManagerConfigurationsNode);
            foreach (DutManagerConfiguration config in dutManagerConfigurations.Values)
            {
                dutManagerConfigurationsNode.AppendChild(config.CreateXml(doc, "Configuration"));
            }

            XmlNode psuControlConfigurationsNode = doc.CreateElement("PsuControlConfigurations");
            settingsNode.AppendChild(psuControlConfigurationsNode);
            foreach (PsuControlConfiguration config in psuControlConfigurations.Values)
            {
                psuControlConfigurationsNode.AppendChild(config.CreateXml(doc, "Configuration"));
            }

            XmlNode resultWriterConfigurationsNode = doc.CreateElement("ResultWriterConfigurations");
            settingsNode.AppendChild(resultWriterConfigurationsNode);
            foreach (ResultWriterConfiguration config in resultWriterConfigurations.Values)
            {
                resultWriterConfigurationsNode.AppendChild(config.CreateXml(doc, "Configuration"));
            }

            // Runs after the four collection elements are appended, so subclass sections follow
            // them under Settings; exceptions thrown while building the document, here or in
            // CreateXml, occur before the try and reach the caller.
            OnSave(settingsNode);

            try
            {
                string dirName = Path.GetDirectoryName(this.configFileName);
                // Any exception while checking or creating the folder is swallowed, so the
                // doc.Save call alone decides success and reports the error if the folder is still
                // unusable.
                try
                {                    
                    if (!Directory.Exists(dirName))
                    {
                        Directory.CreateDirectory(dirName);
                    }
                }
                catch { }
          
                // Overwrites the whole file with the in-memory state, so anything in the old file
                // that was not loaded is lost.
                doc.Save(this.configFileName);

                return true;
            }
            catch(Exception e)
            {
                if (displayMessageBox)
                {
                    MessageBox.Show(String.Format("Error saving settings: {0}", e.Message));
                }
                else
                {
                    this.errorLogForm.AddError(String.Format("Error saving settings: {0}", e.Message));
                }
            }
            return false;
        }

        protected virtual void OnSave(XmlNode parentNode)
        {
        }

        /// <summary>
        /// A missing file is not an error: the dictionaries stay empty and subclass settings keep
        /// their initial values.
        /// </summary>
        void Load()
        {
            try
            {
                if (File.Exists(configFileName))
                {
                    XmlDocument doc = new XmlDocument();
                    doc.Load(configFileName);

                    // ChildNodes also contains the XML declaration and any comments, hence the
                    // name test; only the first top-level Settings element is read.
                    foreach (XmlNode node in doc.ChildNodes)
                    {
                        if (node.Name == "Settings")
                        {
                            LoadSettings(node);
                            break;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Failures are logged only when an error log was supplied; sections read before
                // the failure keep their loaded contents.
                if (this.errorLogForm != null)
                {
                    this.errorLogForm.AddError(String.Format("Error loading {0}: {1}", configFileName, e.Message));
                }
            }
        }

        /// <summary>
        /// Sections are handled in file order; unknown element names fall through to the hook only,
        /// and Configuration children with other names are skipped.
        /// </summary>
        void LoadSettings(XmlNode settingsNode)
        {
            foreach (XmlNode node in settingsNode.ChildNodes)
            {
                if (node.Name == "HardwareConfigurations")
                {
                    // Each section replaces its collection rather than merging, so a repeated
                    // section in the file keeps only its last contents; a duplicate name inside a
                    // section throws from Add and ends the load in Load's catch.
                    hardwareConfigurations.Clear();
                    foreach (XmlNode configNode in node.ChildNodes)
                    {
                        if (configNode.Name == "Configuration")
                        {
                            HardwareConfiguration config = new HardwareConfiguration(configNode, this.errorLogForm);
                            if (config != null)
                            {
                                hardwareConfigurations.Add(config.Name, config);
                            }
                        }
                    }
                }
                else if (node.Name == "DutManagerConfigurations")
                {
                    dutManagerConfigurations.Clear();
                    foreach (XmlNode configNode in node.ChildNodes)
                    {
                        if (configNode.Name == "Configuration")
                        {
                            DutManagerConfiguration config = new DutManagerConfiguration(configNode, this.errorLogForm);
                            if (config != null)
                            {
                                dutManagerConfigurations.Add(config.Name, config);
                            }
                        }
                    }
                }

                else if (node.Name == "PsuControlConfigurations")
                {
                    psuControlConfigurations.Clear();
                    foreach (XmlNode configNode in node.ChildNodes)
                    {
                        if (configNode.Name == "Configuration")
                        {
                            PsuControlConfiguration config = new PsuControlConfiguration(configNode, this.errorLogForm);
                            if (config != null)
                            {
                                psuControlConfigurations.Add(config.Name, config);
                            }
                        }
                    }
                }

                else if (node.Name == "ResultWriterConfigurations")
                {
                    resultWriterConfigurations.Clear();
                    foreach (XmlNode configNode in node.ChildNodes)
                    {
                        if (configNode.Name == "Configuration")
                        {
                            ResultWriterConfiguration config = new ResultWriterConfiguration(configNode, this.errorLogForm);
                            if (config != null)
                            {
                                resultWriterConfigurations.Add(config.Name, config);
                            }
                        }
                    }
                }
                
                // Called for every child of Settings, including the four collection sections
                // above, so overrides must filter by node name.
                OnLoadSettingsNode(node, this.errorLogForm);
            }
        }

        /// <summary>
        /// Default does nothing; subclasses override it to read their own sections.
        /// </summary>
        protected virtual void OnLoadSettingsNode(XmlNode node, ErrorLogForm errorLogForm)
        {
        }
    }
}
