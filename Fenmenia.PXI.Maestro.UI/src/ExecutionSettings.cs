/*
 * Holds the settings for one test execution. These are references by name to hardware, DUT
 * manager, PSU control and result writer configurations, plus options for display, value
 * retention, DUT selection, stop-on-fault and retry. The settings round-trip through XML: the
 * XmlNode constructor reads the same element and attribute names that CreateXml writes. The Clone
 * overloads copy the settings and swap in one new value. SaveAsMaestroConfigFile looks up each
 * named configuration in the system configuration or the user preferences, turns the DUT bit mask
 * into indices with GetEnabledDuts, builds a MaestroConfig document and writes it to a file the
 * user picks.
 */
using Fenmenia.PXI.Maestro.UI.Common;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;

namespace Fenmenia.PXI.Maestro.UI
{
    /// <summary>
    /// Fields are set only by the constructors and by the Clone overloads, which write the private
    /// fields of the copy; apart from ForceRetainUserValues there are no setters, so a changed
    /// value means a cloned object.
    /// </summary>
    public class ExecutionSettings
    {
        /// <summary>
        /// Named references to the four sub-configurations; each may be null when not chosen, and
        /// CreateXml then leaves out its child element.
        /// </summary>
        private Configuration hardwareConfiguration;
        private Configuration dutManagerConfiguration;
        private Configuration psuControlConfiguration;
        private Configuration resultWriterConfiguration;
        /// <summary>
        /// True in both the default and the XML constructor when nothing overrides it.
        /// </summary>
        private bool displayWhileExecuting;
        private bool retainUserExecutionValues;
        private bool retainUserDutValues;
        /// <summary>
        /// Bit mask of selected DUTs, where bit n set enables DUT index n; the default constructor
        /// uses 1 (DUT 0 only) and the XML constructor defaults to ulong.MaxValue (every DUT).
        /// </summary>
        private ulong dutSelector;
        private bool enableStopOnFault;
        /// <summary>
        /// Defaults to 1 in both the default and the XML constructor.
        /// </summary>
        private uint stopOnFaultCount;
        private bool enableRetry;
        /// <summary>
        /// Defaults to 1 retry, and retryDelay below to 0, in both the default and the XML
        /// constructor.
        /// </summary>
        private uint maxRetries;
        private uint retryDelay;
        /// <summary>
        /// The default and XML constructors leave these two as empty strings rather than null when
        /// no value is given.
        /// </summary>
        private string retryControlDll;
        private string retryControlDllInitString;
        private bool suppressRetryAfterStopOnFault;

        /// <summary>
        /// Defaults: no configurations, display on, no retention, DUT 0 only, stop-on-fault off
        /// with count 1, retry off with 1 retry and delay 0, and no retry DLL.
        /// </summary>
        public ExecutionSettings()
            : this(null, null, null, null, true, false, false, 1ul, false, 1u, false, 1u, 0u, "", "", false)
        {
        }

        /// <summary>
        /// Stores each argument in the matching field as given, with no range or null checks; the
        /// default constructor chains here.
        /// </summary>
        public ExecutionSettings(Configuration hardwareConfiguration, Configuration dutManagerConfiguration, Configuration psuControlConfiguration, Configuration resultWriterConfiguration, bool displayWhileExecuting, bool retainUserExecutionValues, bool retainUserDutValues, ulong dutSelector, bool enableStopOnFault, uint stopOnFaultCount, bool enableRetry, uint maxRetries, uint retryDelay, string retryControlDll, string retryControlDllInitString, bool suppressRetryAfterStopOnFault)
        {
            this.hardwareConfiguration = hardwareConfiguration;
            this.dutManagerConfiguration = dutManagerConfiguration;
            this.psuControlConfiguration = psuControlConfiguration;
            this.resultWriterConfiguration = resultWriterConfiguration;
            this.displayWhileExecuting = displayWhileExecuting;
            this.retainUserExecutionValues = retainUserExecutionValues;
            this.retainUserDutValues = retainUserDutValues;
            this.dutSelector = dutSelector;
            this.enableStopOnFault = enableStopOnFault;
            this.stopOnFaultCount = stopOnFaultCount;
            this.enableRetry = enableRetry;
            this.maxRetries = maxRetries;
            this.retryDelay = retryDelay;
            this.retryControlDll = retryControlDll;
            this.retryControlDllInitString = retryControlDllInitString;
            this.suppressRetryAfterStopOnFault = suppressRetryAfterStopOnFault;
        }

        /// <summary>
        /// Copies each field; the four Configuration values are references, so the copy shares
        /// those objects with other. ForceRetainUserValues is an auto-property and is not copied,
        /// so the copy starts with it false. other must not be null.
        /// </summary>
        public ExecutionSettings(ExecutionSettings other)
        {
            hardwareConfiguration = other.hardwareConfiguration;
            dutManagerConfiguration = other.dutManagerConfiguration;
            psuControlConfiguration = other.psuControlConfiguration;
            resultWriterConfiguration = other.resultWriterConfiguration;
            displayWhileExecuting = other.displayWhileExecuting;
            retainUserExecutionValues = other.retainUserExecutionValues;
            retainUserDutValues = other.retainUserDutValues;
            dutSelector = other.dutSelector;
            enableStopOnFault = other.enableStopOnFault;
            stopOnFaultCount = other.stopOnFaultCount;
            enableRetry = other.enableRetry;
            maxRetries = other.maxRetries;
            retryDelay = other.retryDelay;
            retryControlDll = other.retryControlDll;
            retryControlDllInitString = other.retryControlDllInitString;
            suppressRetryAfterStopOnFault = other.suppressRetryAfterStopOnFault;
        }

        /// <summary>
        /// Shallow copy through the copy constructor, so Configuration objects are shared with the
        /// original.
        /// </summary>
        public ExecutionSettings Clone()
        {
            return new ExecutionSettings(this);
        }

        /// <summary>
        /// Copies everything and then replaces only the DUT manager reference; the source object
        /// keeps its own.
        /// </summary>
        public ExecutionSettings Clone(Configuration newDutManagerConfiguration)
        {
            ExecutionSettings clone = Clone();
            clone.dutManagerConfiguration = newDutManagerConfiguration;
            return clone;
        }

        /// <summary>
        /// Same as above but replaces the DUT bit mask; for example, passing 4 (binary 100) gives a
        /// copy that enables only DUT index 2.
        /// </summary>
        public ExecutionSettings Clone(ulong newDutSelector)
        {
            ExecutionSettings clone = Clone();
            clone.dutSelector = newDutSelector;
            return clone;
        }

        /// <summary>
        /// Reads settings in the layout CreateXml writes. Direct children named Hardware,
        /// DutManager, PsuControl and ResultWriter become Configuration objects; other children are
        /// ignored, and if a name repeats, the last one wins. Missing attributes keep the defaults
        /// set below.
        /// </summary>
        public ExecutionSettings(XmlNode node, ErrorLogForm errorLog)
        {
            // Set before parsing because the attribute may be absent; the other bools rely on the
            // field default of false.
            displayWhileExecuting = true;
            foreach (XmlNode child in node.ChildNodes)
            {
                if (child.Name == "Hardware")
                {
                    // Each Configuration built from a child reports its own problems, such as a
                    // missing Name, to errorLog.
                    hardwareConfiguration = new Configuration(child, errorLog);
                }
                else if (child.Name == "DutManager")
                {
                    dutManagerConfiguration = new Configuration(child, errorLog);
                }
                else if (child.Name == "PsuControl")
                {
                    psuControlConfiguration = new Configuration(child, errorLog);
                }
                else if (child.Name == "ResultWriter")
                {
                    resultWriterConfiguration = new Configuration(child, errorLog);
                }
            }

            string value = XmlHelper.GetAttributeString(node, "DisplayWhileExecuting");
            if (value != null)
            {
                // The match is exact and case-sensitive: "true" gives true, while "True" or "1"
                // give false.
                displayWhileExecuting = value == "true";
            }
            value = XmlHelper.GetAttributeString(node, "RetainUserExecutionValues");
            if (value != null)
            {
                retainUserExecutionValues = value == "true";
            }
            value = XmlHelper.GetAttributeString(node, "RetainUserDutValues");
            if (value != null)
            {
                retainUserDutValues = value == "true";
            }
            // All bits set, so a file without DutSelector enables every DUT that the DUT manager
            // defines.
            dutSelector = ulong.MaxValue;
            value = XmlHelper.GetAttributeString(node, "DutSelector");
            if (value != null)
            {
                // TryParse writes 0 into the field when the text is not a valid unsigned number,
                // so a bad value gives 0 rather than the default; with 0, GetEnabledDuts returns
                // an empty list for a non-null manager.
                ulong.TryParse(value, out dutSelector);
            }
            value = XmlHelper.GetAttributeString(node, "EnableStopOnFault");
            if (value != null)
            {
                enableStopOnFault = value == "true";
            }
            // Default applied before the lookup so that an absent attribute leaves 1.
            stopOnFaultCount = 1u;
            value = XmlHelper.GetAttributeString(node, "StopOnFaultCount");
            if (value != null)
            {
                // Same TryParse rule: text such as "-1" or "abc" leaves 0 in the field.
                uint.TryParse(value, out stopOnFaultCount);
            }
            value = XmlHelper.GetAttributeString(node, "EnableRetry");
            if (value != null)
            {
                enableRetry = value == "true";
            }
            maxRetries = 1u;
            value = XmlHelper.GetAttributeString(node, "MaxRetries");
            if (value != null)
            {
                uint.TryParse(value, out maxRetries);
            }
            // Set explicitly so that an absent attribute gives 0.
            retryDelay = 0u;
            value = XmlHelper.GetAttributeString(node, "RetryDelay");
            if (value != null)
            {
                uint.TryParse(value, out retryDelay);
            }
            retryControlDll = "";
            value = XmlHelper.GetAttributeString(node, "RetryControlDLL");
            // An empty attribute is treated like a missing one and keeps the field an empty
            // string; CreateXml writes an empty attribute for an empty string, so the value
            // round-trips.
            if (!string.IsNullOrEmpty(value))
            {
                retryControlDll = value;
            }
            retryControlDllInitString = "";
            value = XmlHelper.GetAttributeString(node, "RetryControlDLLInitString");
            if (!string.IsNullOrEmpty(value))
            {
                retryControlDllInitString = value;
            }
            value = XmlHelper.GetAttributeString(node, "SuppressRetryAfterStopOnFault");
            if (value != null)
            {
                suppressRetryAfterStopOnFault = value == "true";
            }
        }

        /// <summary>
        /// Returns the first direct child whose name matches exactly, or null if none does;
        /// grandchildren are not searched.
        /// </summary>
        private XmlNode FindNode(XmlNode parentNode, string nodeName)
        {
            XmlNode found = null;
            foreach (XmlNode child in parentNode.ChildNodes)
            {
                if (child.Name == nodeName)
                {
                    found = child;
                    break;
                }
            }
            return found;
        }

        public Configuration HardwareConfiguration
        {
            get { return hardwareConfiguration; }
        }

        public Configuration DutManagerConfiguration
        {
            get { return dutManagerConfiguration; }
        }

        public Configuration PsuControlConfiguration
        {
            get { return psuControlConfiguration; }
        }

        public Configuration ResultWriterConfiguration
        {
            get { return resultWriterConfiguration; }
        }

        public bool DisplayWhileExecuting
        {
            get { return displayWhileExecuting; }
        }

        /// <summary>
        /// True if either the stored value or ForceRetainUserValues is set; CreateXml writes only
        /// the stored field, so a forced value is never saved.
        /// </summary>
        public bool RetainUserExecutionValues
        {
            get { return ForceRetainUserValues || retainUserExecutionValues; }
        }

        public bool RetainUserDutValues
        {
            get { return ForceRetainUserValues || retainUserDutValues; }
        }

        /// <summary>
        /// Runtime override that is neither read from nor written to XML, and is not carried over
        /// by the copy constructor.
        /// </summary>
        public bool ForceRetainUserValues { get; set; }

        /// <summary>
        /// Raw bit mask; GetEnabledDuts turns it into a list of indices.
        /// </summary>
        public ulong DutSelectorInternal
        {
            get { return dutSelector; }
        }

        public bool EnableStopOnFault
        {
            get { return enableStopOnFault; }
        }

        public uint StopOnFaultCount
        {
            get { return stopOnFaultCount; }
        }

        public bool EnableRetry
        {
            get { return enableRetry; }
        }

        public uint MaxRetries
        {
            get { return maxRetries; }
        }

        public uint RetryDelay
        {
            get { return retryDelay; }
        }

        public string RetryControlDll
        {
            get { return retryControlDll; }
        }

        public string RetryControlDllInitString
        {
            get { return retryControlDllInitString; }
        }

        public bool SuppressRetryAfterStopOnFault
        {
            get { return suppressRetryAfterStopOnFault; }
        }

        /// <summary>
        /// Converts the DUT bit mask into indices, lowest first, limited to the DUT manager's DUT
        /// count. With a null manager it returns the single index 0, whatever the mask.
        /// </summary>
        public List<int> GetEnabledDuts(DutManagerConfiguration dutManagerConfiguration)
        {
            List<int> enabledDuts = new List<int>();
            if (dutManagerConfiguration != null)
            {
                ulong remaining = dutSelector;
                // Stops when every set bit has been used or the DUT count is reached. Example:
                // mask 11 (binary 1011) with 3 DUTs adds indices 0 and 1, skips clear bit 2, and
                // ends at count 3, so bit 3 is dropped and the result is [0, 1].
                for (int index = 0; remaining != 0ul && index < dutManagerConfiguration.Duts.Count; index++)
                {
                    ulong bit = 1ul << index;
                    if ((remaining & bit) != 0ul)
                    {
                        enabledDuts.Add(index);
                        // Clearing the used bit lets remaining reach 0, so the loop can end before
                        // Count once the mask is used up.
                        remaining &= ~bit;
                    }
                }
            }
            else
            {
                enabledDuts.Add(0);
            }
            return enabledDuts;
        }

        /// <summary>
        /// The inverse of the XML constructor: each present sub-configuration becomes a child
        /// element, then each scalar setting becomes an attribute. Bools are written as lowercase
        /// "true"/"false" to match the reader's exact comparison.
        /// </summary>
        public XmlNode CreateXml(XmlDocument document, string nodeName)
        {
            XmlNode node = document.CreateElement(nodeName);
            if (hardwareConfiguration != null)
            {
                node.AppendChild(hardwareConfiguration.CreateXml(document, "Hardware"));
            }
            if (dutManagerConfiguration != null)
            {
                node.AppendChild(dutManagerConfiguration.CreateXml(document, "DutManager"));
            }
            if (psuControlConfiguration != null)
            {
                node.AppendChild(psuControlConfiguration.CreateXml(document, "PsuControl"));
            }
            if (resultWriterConfiguration != null)
            {
                node.AppendChild(resultWriterConfiguration.CreateXml(document, "ResultWriter"));
            }
            // Every attribute is written each time, even at its default, so a reader never falls
            // back to a default for a saved object.
            XmlAttribute attribute = document.CreateAttribute("DisplayWhileExecuting");
            attribute.Value = displayWhileExecuting ? "true" : "false";
            node.Attributes.Append(attribute);
            attribute = document.CreateAttribute("RetainUserExecutionValues");
            attribute.Value = retainUserExecutionValues ? "true" : "false";
            node.Attributes.Append(attribute);
            attribute = document.CreateAttribute("RetainUserDutValues");
            attribute.Value = retainUserDutValues ? "true" : "false";
            node.Attributes.Append(attribute);
            attribute = document.CreateAttribute("DutSelector");
            // Written as a decimal string; ulong.MaxValue is written as its full number, which the
            // reader parses back into the same value.
            attribute.Value = dutSelector.ToString();
            node.Attributes.Append(attribute);
            attribute = document.CreateAttribute("EnableStopOnFault");
            attribute.Value = enableStopOnFault ? "true" : "false";
            node.Attributes.Append(attribute);
            attribute = document.CreateAttribute("StopOnFaultCount");
            attribute.Value = stopOnFaultCount.ToString();
            node.Attributes.Append(attribute);
            attribute = document.CreateAttribute("EnableRetry");
            attribute.Value = enableRetry ? "true" : "false";
            node.Attributes.Append(attribute);
            attribute = document.CreateAttribute("MaxRetries");
            attribute.Value = maxRetries.ToString();
            node.Attributes.Append(attribute);
            attribute = document.CreateAttribute("RetryDelay");
            attribute.Value = retryDelay.ToString();
            node.Attributes.Append(attribute);
            // This attribute is appended even when the path is empty, leaving an empty value,
            // which the reader maps back to an empty string.
            attribute = document.CreateAttribute("RetryControlDLL");
            if (!string.IsNullOrEmpty(retryControlDll))
            {
                attribute.Value = retryControlDll.ToString();
            }
            node.Attributes.Append(attribute);
            attribute = document.CreateAttribute("RetryControlDLLInitString");
            if (!string.IsNullOrEmpty(retryControlDllInitString))
            {
                attribute.Value = RetryControlDllInitString.ToString();
            }
            node.Attributes.Append(attribute);
            attribute = document.CreateAttribute("SuppressRetryAfterStopOnFault");
            attribute.Value = suppressRetryAfterStopOnFault ? "true" : "false";
            node.Attributes.Append(attribute);
            return node;
        }

        /// <summary>
        /// Formats messages as configuration name, node name and error text, separated by colons.
        /// </summary>
        private void AddError(string configurationName, XmlNode node, string error, ErrorLogForm errorLog)
        {
            errorLog.AddError(string.Format("{0}:{1}: {2}", configurationName, node.Name, error));
        }

        /// <summary>
        /// Validates the settings and exports them to a MaestroConfig XML file. Hardware and DUT
        /// manager must be set and found; PSU control and result writer are optional but, if set,
        /// must be found. Each failure shows a message box and returns false before any file dialog
        /// opens. Returns true when the file is saved or the user cancels, and false on a save
        /// exception.
        /// </summary>
        public bool SaveAsMaestroConfigFile(UserPreferences userPreferences, SystemConfiguration systemConfiguration)
        {
            Configuration config = this.HardwareConfiguration;
            if (config == null)
            {
                MessageBox.Show("Hardware configuration must be defined");
                return false;
            }
            HardwareConfiguration hardware = null;
            // IsSystemConfiguration chooses where the name is looked up: the system configuration
            // or the user preferences.
            if (config.IsSystemConfiguration)
            {
                hardware = systemConfiguration.FindHardwareConfiguration(config.Name);
            }
            else
            {
                hardware = userPreferences.FindHardwareConfiguration(config.Name);
            }
            if (hardware == null)
            {
                MessageBox.Show("Hardware configuration does not exist");
                return false;
            }

            config = this.DutManagerConfiguration;
            if (config == null)
            {
                MessageBox.Show("DUT Manager configuration must be defined");
                return false;
            }
            DutManagerConfiguration dutManager = null;
            if (config.IsSystemConfiguration)
            {
                dutManager = systemConfiguration.FindDutManagerConfiguration(config.Name);
            }
            else
            {
                dutManager = userPreferences.FindDutManagerConfiguration(config.Name);
            }
            if (dutManager == null)
            {
                MessageBox.Show("DUT Manager configuration does not exist");
                return false;
            }
            // Computed after the DUT manager is resolved, so the mask is limited to its real DUT
            // count.
            List<int> enabledDuts = GetEnabledDuts(dutManager);

            config = this.PsuControlConfiguration;
            PsuControlConfiguration psuControl = null;
            if (config != null)
            {
                if (config.IsSystemConfiguration)
                {
                    psuControl = systemConfiguration.FindPsuControlConfiguration(config.Name);
                }
                else
                {
                    psuControl = userPreferences.FindPsuControlConfiguration(config.Name);
                }
                if (psuControl == null)
                {
                    MessageBox.Show("PSU configuration does not exist");
                    return false;
                }
            }

            config = this.ResultWriterConfiguration;
            ResultWriterConfiguration resultWriter = null;
            if (config != null)
            {
                if (config.IsSystemConfiguration)
                {
                    resultWriter = systemConfiguration.FindResultWriterConfiguration(config.Name);
                }
                else
                {
                    resultWriter = userPreferences.FindResultWriterConfiguration(config.Name);
                }
                if (resultWriter == null)
                {
                    MessageBox.Show("Result Writer configuration does not exist");
                    return false;
                }
            }

            // Layout: a MaestroConfig root holding a SystemConfig section (digitizer, signal
            // generator, DUT connection control, optional switch control, self-calibration,
            // optional result writer and PSU) and a DeviceConfig section listing the enabled DUTs.
            XmlDocument document = new XmlDocument();
            document.AppendChild(document.CreateXmlDeclaration("1.0", "UTF-8", "yes"));
            XmlElement root = document.CreateElement("MaestroConfig");
            document.AppendChild(root);
            XmlElement section = document.CreateElement("SystemConfig");
            root.AppendChild(section);

            XmlElement element = document.CreateElement("Digitizer");
            section.AppendChild(element);
            XmlAttribute attribute = document.CreateAttribute("resourcestring");
            attribute.Value = hardware.Digitizer.GetResourceString();
            element.Attributes.Append(attribute);
            attribute = document.CreateAttribute("freqstdisinternal");
            // The frequency standard is flattened to a bool: only Internal gives "true", and any
            // other value is written as "false".
            attribute.Value = hardware.Digitizer.FrequencyStandard == FrequencyStandard.Internal ? "true" : "false";
            element.Attributes.Append(attribute);
            attribute = document.CreateAttribute("terminatefreqstd");
            attribute.Value = hardware.Digitizer.TerminateFrequencyStandard ? "true" : "false";
            element.Attributes.Append(attribute);

            element = document.CreateElement("SignalGenerator");
            section.AppendChild(element);
            attribute = document.CreateAttribute("resourcestring");
            attribute.Value = hardware.SignalGenerator.GetResourceString();
            element.Attributes.Append(attribute);
            attribute = document.CreateAttribute("freqstdisinternal");
            attribute.Value = hardware.SignalGenerator.FrequencyStandard == FrequencyStandard.Internal ? "true" : "false";
            element.Attributes.Append(attribute);
            attribute = document.CreateAttribute("terminatefreqstd");
            attribute.Value = hardware.SignalGenerator.TerminateFrequencyStandard ? "true" : "false";
            element.Attributes.Append(attribute);

            element = document.CreateElement("DutConnectionControl");
            section.AppendChild(element);
            attribute = document.CreateAttribute("dllPath");
            attribute.Value = hardware.Dcc.DllPath;
            element.Attributes.Append(attribute);
            attribute = document.CreateAttribute("resourceString");
            attribute.Value = hardware.Dcc.ResourceString;
            element.Attributes.Append(attribute);
            attribute = document.CreateAttribute("listModeAddressSource");
            attribute.Value = hardware.Dcc.DccCtrlExtAddrSource.ToString();
            element.Attributes.Append(attribute);

            // Switch control is written only when it exists and its UseSwitchControl flag is set.
            if (hardware.SwitchControl != null && hardware.SwitchControl.UseSwitchControl)
            {
                element = document.CreateElement("SwitchControl");
                section.AppendChild(element);
                attribute = document.CreateAttribute("dllPath");
                attribute.Value = hardware.SwitchControl.DllPath;
                element.Attributes.Append(attribute);
                attribute = document.CreateAttribute("resourceString");
                attribute.Value = hardware.SwitchControl.ResourceString;
                element.Attributes.Append(attribute);
            }

            element = document.CreateElement("VstSelfCal");
            section.AppendChild(element);
            attribute = document.CreateAttribute("Mode");
            attribute.Value = hardware.VstSelfCalMode.ToString();
            element.Attributes.Append(attribute);
            attribute = document.CreateAttribute("TemperatureDelta");
            attribute.Value = hardware.VstSelfCalTempDelta.ToString();
            element.Attributes.Append(attribute);

            // Result writer and PSU sections appear only when a configuration was chosen and found
            // above.
            if (resultWriter != null)
            {
                element = document.CreateElement("ResultWriter");
                section.AppendChild(element);
                attribute = document.CreateAttribute("dllPath");
                attribute.Value = resultWriter.DllPath;
                element.Attributes.Append(attribute);
                attribute = document.CreateAttribute("resourceString");
                attribute.Value = resultWriter.ResourceString;
                element.Attributes.Append(attribute);
            }

            if (psuControl != null)
            {
                element = document.CreateElement("PsuControlConfig");
                section.AppendChild(element);
                attribute = document.CreateAttribute("dllPath");
                attribute.Value = psuControl.DllPath;
                element.Attributes.Append(attribute);
                // resourceString is left out when null, unlike the other sections, which always
                // write it.
                if (psuControl.ResourceString != null)
                {
                    attribute = document.CreateAttribute("resourceString");
                    attribute.Value = psuControl.ResourceString;
                    element.Attributes.Append(attribute);
                }
                attribute = document.CreateAttribute("AutoPSUControl");
                attribute.Value = psuControl.AutoPsuControl ? "true" : "false";
                element.Attributes.Append(attribute);
                attribute = document.CreateAttribute("PowerOnDelay_ms");
                attribute.Value = psuControl.PowerOnDelay.ToString();
                element.Attributes.Append(attribute);
                attribute = document.CreateAttribute("CommsRetryCount");
                attribute.Value = psuControl.CommsRetryCount.ToString();
                element.Attributes.Append(attribute);
                attribute = document.CreateAttribute("CommsRetryDelay_ms");
                attribute.Value = psuControl.CommsRetryDelay.ToString();
                element.Attributes.Append(attribute);
            }

            section = document.CreateElement("DeviceConfig");
            root.AppendChild(section);
            XmlElement dutsElement = document.CreateElement("Duts");
            section.AppendChild(dutsElement);
            attribute = document.CreateAttribute("dllPath");
            attribute.Value = dutManager.DllPath;
            dutsElement.Attributes.Append(attribute);

            // One Dut element per enabled index in ascending order; the count check skips any
            // index past the DUT list.
            foreach (int dutIndex in enabledDuts)
            {
                if (dutIndex < dutManager.Duts.Count)
                {
                    DutManagerConfiguration.DutConfiguration dut = dutManager.Duts[dutIndex];
                    element = document.CreateElement("Dut");
                    dutsElement.AppendChild(element);

                    // Chooses between two layouts: if any port has a non-empty DevicePort, the
                    // DUT-level DCC and device port strings are used; otherwise the DCC values of
                    // the first and second ports are written separately.
                    bool hasDevicePorts = false;
                    foreach (DutManagerConfiguration.DutPortConfiguration port in dut.Ports)
                    {
                        if (port.DevicePort != null && port.DevicePort.Length > 0)
                        {
                            hasDevicePorts = true;
                        }
                    }

                    if (hasDevicePorts)
                    {
                        // UsingPortNames decides whether the DCC value is labelled as a port name
                        // or as a port index.
                        attribute = document.CreateAttribute(dut.UsingPortNames ? "dccPortName" : "dccPortIdx");
                        attribute.Value = dut.DccPortString;
                        element.Attributes.Append(attribute);
                        if (dut.DevicePortString != null && dut.DevicePortString.Length > 0)
                        {
                            attribute = document.CreateAttribute("devicePortIdx");
                            attribute.Value = dut.DevicePortString;
                            element.Attributes.Append(attribute);
                        }
                        attribute = document.CreateAttribute("devicePortType");
                        attribute.Value = dut.GetPortTypeString(false);
                        element.Attributes.Append(attribute);
                    }
                    else if (dut.Ports.Count > 0)
                    {
                        // Fallback when no port has a device port: only the first two ports are
                        // exported, and a DUT with no ports gets no port attributes.
                        DutManagerConfiguration.DutPortConfiguration primaryPort = dut.Ports[0];
                        attribute = document.CreateAttribute(dut.UsingPortNames ? "dccPortName" : "dccPortIdx");
                        attribute.Value = primaryPort.DccPort;
                        element.Attributes.Append(attribute);
                        if (dut.Ports.Count > 1)
                        {
                            DutManagerConfiguration.DutPortConfiguration secondaryPort = dut.Ports[1];
                            attribute = document.CreateAttribute(dut.UsingPortNames ? "SecondaryPortName" : "SecondaryPortIndex");
                            attribute.Value = secondaryPort.DccPort;
                            element.Attributes.Append(attribute);
                        }
                    }

                    attribute = document.CreateAttribute("resourceString");
                    attribute.Value = dut.ResourceString;
                    element.Attributes.Append(attribute);

                    // The PSU and DUT ids default to the DUT's position in the manager; for
                    // example, index 2 gives psuId 2 and dutId 2 unless the DUT sets its own.
                    int psuId = dutIndex;
                    if (dut.HasPsuId)
                    {
                        psuId = dut.PsuId;
                    }
                    attribute = document.CreateAttribute("psuId");
                    attribute.Value = psuId.ToString();
                    element.Attributes.Append(attribute);

                    int dutId = dutIndex;
                    if (dut.HasDutId)
                    {
                        dutId = dut.DutId;
                    }
                    attribute = document.CreateAttribute("dutId");
                    attribute.Value = dutId.ToString();
                    element.Attributes.Append(attribute);
                }
            }

            // The dialog opens only after every lookup has succeeded and the whole document has
            // been built.
            SaveFileDialog dialog = new SaveFileDialog();
            dialog.RestoreDirectory = true;
            dialog.DefaultExt = "XML";
            dialog.FileName = null;
            dialog.Filter = "XML Files|*.xml|All Files|*.*";
            // Cancelling skips the save, but the method still returns true.
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    document.Save(dialog.FileName);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(string.Format("Error saving file: {0}", ex.Message));
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// A reference to a named configuration and whether it comes from the system set or the
        /// user set. It stores only the name and source; SaveAsMaestroConfigFile resolves the
        /// actual settings by name.
        /// </summary>
        public class Configuration
        {
            private string name;
            private bool isSystemConfiguration;

            public Configuration(string name, bool isSystemConfiguration)
            {
                this.name = name;
                this.isSystemConfiguration = isSystemConfiguration;
            }

            /// <summary>
            /// Reads the Name and Source attributes. A missing Name is reported to errorLog, but
            /// construction still succeeds with a null name. Source must equal "System" exactly;
            /// anything else, including no attribute, means a user configuration.
            /// </summary>
            public Configuration(XmlNode node, ErrorLogForm errorLog)
            {
                name = XmlHelper.GetAttributeString(node, "Name");
                if (name == null)
                {
                    AddError(node, "Name not defined", errorLog);
                }
                string source = XmlHelper.GetAttributeString(node, "Source");
                isSystemConfiguration = source == "System";
            }

            public string Name
            {
                get { return name; }
            }

            public bool IsSystemConfiguration
            {
                get { return isSystemConfiguration; }
            }

            /// <summary>
            /// Writes the form that the XML constructor reads, with Source as "System" or "User".
            /// </summary>
            public XmlNode CreateXml(XmlDocument document, string nodeName)
            {
                XmlNode node = document.CreateElement(nodeName);
                XmlAttribute attribute = document.CreateAttribute("Name");
                attribute.Value = name;
                node.Attributes.Append(attribute);
                attribute = document.CreateAttribute("Source");
                attribute.Value = isSystemConfiguration ? "System" : "User";
                node.Attributes.Append(attribute);
                return node;
            }

            private void AddError(XmlNode node, string error, ErrorLogForm errorLog)
            {
                errorLog.AddError(string.Format("{0}: {1}", node.Name, error));
            }

            /// <summary>
            /// Source first, then name; for example, a system configuration named Default gives
            /// "System: Default".
            /// </summary>
            public override string ToString()
            {
                return string.Format("{1}: {0}", name, isSystemConfiguration ? "System" : "User");
            }
        }
    }
}
