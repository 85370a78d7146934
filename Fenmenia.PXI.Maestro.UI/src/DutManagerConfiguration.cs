using System;
using System.Collections.Generic;

using Fenmenia.PXI.Maestro.UI.Common;

using System.Xml;


namespace Fenmenia.PXI.Maestro.UI
{
    /// <summary>
    /// Holds configurations, for various Duts.
    /// </summary>
    public class DutManagerConfiguration
    {
        private string name;
        private string dllPath;
        private string nvWriterDllPath;
        private string nvWriterResourceString;
        private List<DutConfiguration> duts = new List<DutConfiguration>();
        
        /// <summary>
        /// Creates a new DUT manage configuration.
        /// </summary>
        /// <param name="configurationName">Name for identifying this configuration.</param>
        /// <param name="dllPath">The path to the DUT Manager DLL</param>
        /// <param name="nvWriterDllPath">The path to the NV Writer DLL</param>
        /// <param name="nvWriterResourceString">The resource string used by the NVWriter to access the NV Writer harware</param>
        /// <param name="duts">A collection of duts manages by the DUT Manager</param>
        public DutManagerConfiguration(string configurationName, string dllPath, string nvWriterDllPath, string nvWriterResourceString, List<DutConfiguration> duts)
        {
            this.name = configurationName;
            this.dllPath = dllPath;
            this.nvWriterDllPath = nvWriterDllPath;
            this.nvWriterResourceString = nvWriterResourceString;
            this.duts = duts;
        }
        /// <summary>
        /// Load a Configuration from a Xml node configuration.
        /// </summary>
        /// <param name="node"></param>
        /// <param name="errorLog"></param>
        public DutManagerConfiguration(XmlNode node, ErrorLogForm errorLog)
        {
            name = XmlHelper.GetAttributeString(node, "Name");
            if (name == null)
            {
                // name is null here, so the logged message begins with an empty configuration
                // name.
                AddError(name, node, "Configuration Name not defined", errorLog);
            }
            dllPath = XmlHelper.GetAttributeString(node, "DllPath");
            if (dllPath == null)
            {
                AddError(name, node, "Dll Path not defined", errorLog);
            }
            nvWriterDllPath = XmlHelper.GetAttributeString(node, "NvWriterDllPath");
            nvWriterResourceString = XmlHelper.GetAttributeString(node, "NvWriterResourceString");
            foreach (XmlNode child in node.ChildNodes)
            {
                switch (child.Name)
                {
                    case "Dut":
                        // The configuration name is passed down so errors for each DUT are
                        // prefixed with it, for example "Cfg1:DutPort: Port Type not defined".
                        duts.Add(DutConfiguration.LoadXml(name, child, errorLog));
                        break;
                    default:
                        continue;
                }
            }
        }
        /// <summary>
        /// Returns the first child with the given element name, or null if there is none.
        /// </summary>
        private XmlNode FindNode(XmlNode parentNode, string nodeName)
        {
            XmlNode node = null;
            foreach (XmlNode childNode in parentNode.ChildNodes)
            {
                if (childNode.Name == nodeName)
                {
                    node = childNode;
                    break;
                }
            }
            return node;
        }

        public string Name
        {
            get { return name; }
        }
        public string DllPath
        {
            get { return dllPath; }
        }
        public string NvWriterDllPath
        {
            get { return nvWriterDllPath; }
        }
        public string NvWriterResourceString
        {
            get { return nvWriterResourceString; }
        }
        public List<DutConfiguration> Duts
        {
            get { return duts; }
        }
        /// <summary>
        /// Creates a child element under the specified document element
        /// containing this configuration.
        /// </summary>
        /// <param name="document"></param>
        /// <returns></returns>
        public XmlNode CreateXml(XmlDocument document, string nodeName)
        {
            var node = document.CreateElement(nodeName);

            // When name is null the attribute ends up with an empty value, which
            // GetAttributeString may then read back as an empty string rather than null.
            var attribute = document.CreateAttribute("Name");
            attribute.Value = name;
            node.Attributes.Append(attribute);
            attribute = document.CreateAttribute("DllPath");
            attribute.Value = dllPath;
            node.Attributes.Append(attribute);
            if (nvWriterDllPath != null)
            {
                attribute = document.CreateAttribute("NvWriterDllPath");
                attribute.Value = nvWriterDllPath;
                node.Attributes.Append(attribute);
            }
            if (nvWriterResourceString != null)
            {
                attribute = document.CreateAttribute("NvWriterResourceString");
                attribute.Value = nvWriterResourceString;
                node.Attributes.Append(attribute);
            }
            foreach (DutConfiguration config in duts)
            {
                node.AppendChild(config.CreateXml(document, "Dut"));
            }

            return node;
        }

        /// <summary>
        /// Error lines have the form "configuration:element: message", using the element name of
        /// the node at fault.
        /// </summary>
        private void AddError(string configurationName, XmlNode node, string error, ErrorLogForm errorLog)
        {
            errorLog.AddError(String.Format("{0}:{1}: {2}", configurationName, node.Name, error));
        }
        
        /// <summary>
        /// Returns information about this configuration.
        /// </summary>
        /// <returns>a string that contains information about this configuration.</returns>
        public override string ToString()
        {
            // Gives a fallback text for the list display when the Name attribute was missing on
            // load.
            if (name == null)
            {
                return "Unnamed Configuration";
            }
            return name;
        }

        /// <summary>
        /// Represents the ports which this Dut is using
        /// with the DCC, this information is used by the
        /// MultiDUT DCC API to configure the DCC
        /// </summary>
        public class DutPortConfiguration
        {
            private string dccPort;
            private string devicePort;
            private afPt_DevicePortType_t portType;

            /// <summary>
            /// bridges - two ports (the order SHOULD be VSG, VSA)
            /// 
            /// For bridges the DCC DEVICE_PORT IS USED to send the DCC port index
            /// of the other port involved in the bridge.  Also the DEVICE_PORT_TYPE IS SENT
            /// 
            /// tdd dut - one port
            /// 
            /// For the tdd dut the DCC DEVICE_PORT IS USED to send the DEVICED port
            /// index RECEIVED FROM THE DUTMANAGER of the port connected to the tdd dut
            /// 
            /// fdd dut - one port
            /// 
            /// For the fdd dut the DCC DEVICE_PORT IS USED to send the DEVICED port
            /// index RECEIVED FROM THE DUTMANAGER of the port connected to the fdd dut
            /// 
            /// </summary>
            /// <param name="dccPort"></param>
            /// <param name="devicePort"></param>
            /// <param name="portType"></param>
            public DutPortConfiguration(string dccPort, string devicePort, afPt_DevicePortType_t portType)
            {
                this.dccPort = dccPort;
                this.devicePort = devicePort;
                this.portType = portType;
            }
            public string DccPort
            {
                get { return dccPort; }
            }
            public string DevicePort
            {
                get { return devicePort; }
            }
            public afPt_DevicePortType_t PortType
            {
                get { return portType; }
            }
        }
        /// <summary>
        /// Holds the ports, resource string and optional PSU and DUT numbers of one device. The Has
        /// flags tell whether PsuId and DutId were given, because 0 is also a valid stored value.
        /// </summary>
        public class DutConfiguration
        {
            private List<DutPortConfiguration> ports;
            private bool usingPortNames;
            private string resourceString;
            private int psuId;
            private bool hasPsuId;
            private int dutId;
            private bool hasDutId;

            /// <summary>
            /// Reads one Dut element in either the DutPort list layout or the older two-attribute
            /// layout. Problems are reported to errorLog, and a configuration is returned anyway
            /// from whatever could be read.
            /// </summary>
            public static DutConfiguration LoadXml(string configurationName, XmlNode node, ErrorLogForm errorLog)
            {
                // this code has been written to be backwards compatible with the old format,
                // here is an example of the old format (note that it doesn't have port types
                // or a unified port list):
                // <Dut PortIndex="4" SecondaryPortIndex="5" ResourceString="[SIM5::INSTR]" />
                //
                // and here is an example of the new format:
                // <Dut UsePortNames="false" ResourceString="[SIM5::INSTR]" PsuIndex="51" >
                //   <DutPort DccPort="4" DevicePort="3" PortType="FDD" />
                //   <DutPort DccPort="5" DevicePort="4" PortType="TDD" />
                // </Dut>

                List<DutPortConfiguration> duts = new List<DutPortConfiguration>();
                bool usingPortNames = false;
                string resourceString = null;
                bool hasPsuId = false;
                int psuId = 0;
                bool hasDutId = false;
                int dutId = 0;
                // read the new style format - use ports
                bool foundDutPorts = false;
                foreach (XmlNode dutNode in node.ChildNodes)
                {
                    if (dutNode.Name == "DutPort")
                    {
                        foundDutPorts = true;

                        string dccPort = null;
                        dccPort = XmlHelper.GetAttributeString(dutNode, "DccPort");
                        if (dccPort == null)
                        {
                            AddError(configurationName, dutNode, "DCC Port Name/Index not defined", errorLog);
                            // A DutPort without DccPort is skipped entirely, so the port list can
                            // be shorter than the number of DutPort elements.
                            continue;
                        }
                        string devicePort = null;
                        devicePort = XmlHelper.GetAttributeString(dutNode, "DevicePort");
                        if (devicePort == null)
                        {
                            AddError(configurationName, dutNode, "Device Port Index not defined", errorLog);
                            continue;
                        }
                        // Starts as TDD so a port whose PortType is missing or unparseable is
                        // still added, as TDD, after the error is logged.
                        afPt_DevicePortType_t portType = afPt_DevicePortType_t.TDD;
                        string portTypeString = XmlHelper.GetAttributeString(dutNode, "PortType");
                        if (portTypeString == null)
                        {
                            AddError(configurationName, dutNode, "Port Type not defined", errorLog);
                        }
                        // When PortType is absent, portTypeString is null and Enum.Parse throws,
                        // so a missing type logs two errors: "not defined" and then "Illegal
                        // value".
                        try
                        {
                            portType = (afPt_DevicePortType_t)Enum.Parse(typeof(afPt_DevicePortType_t), portTypeString);
                        }
                        catch
                        {
                            AddError(configurationName, dutNode,
                                String.Format("Illegal value for PortType: {0}", portTypeString), errorLog);
                        }
                        duts.Add(new DutPortConfiguration(dccPort, devicePort, portType));
                    }
                }
                // The presence of even one DutPort child, including one skipped for errors,
                // selects the new format, and the old PortIndex/SecondaryPortIndex attributes are
                // then ignored.
                if (foundDutPorts)
                {
                    //read using port names
                    string str = XmlHelper.GetAttributeString(node, "UsePortNames");
                    if (str != null)
                        usingPortNames = (str == "true");
                }
                else
                {
                    // read the old style format - dut can only have two ports
                    bool primaryIsName = false;
                    string primaryPort = XmlHelper.GetAttributeString(node, "PortIndex");
                    if (primaryPort == null)
                    {
                        primaryPort = XmlHelper.GetAttributeString(node, "PortName");
                        if (primaryPort != null)
                        {
                            primaryIsName = true;
                        }
                        else
                        {
                            AddError(configurationName, node, "Port Name/Index not defined", errorLog);
                        }
                    }
                    bool secondaryIsName = false;
                    string secondaryPort = XmlHelper.GetAttributeString(node, "SecondaryPortIndex");
                    if (secondaryPort == null)
                    {
                        secondaryPort = XmlHelper.GetAttributeString(node, "SecondaryPortName");
                        if (secondaryPort != null)
                        {
                            secondaryIsName = true;
                        }
                    }
                    if (secondaryPort != null)
                    {
                        if (primaryIsName != secondaryIsName)
                        {
                            AddError(configurationName, node, "Port and Secondary Port must both use Name or Index", errorLog);
                        }
                    }
                    // The primary port decides the naming mode; a mismatched secondary port is
                    // logged but is still stored as a DCC port under that mode.
                    usingPortNames = primaryIsName;
                    // now add the info to the new style
                    // default to tdd, since we don't have any other info, and most 
                    // Ports are TDD
                    duts.Add(new DutPortConfiguration(primaryPort, null, afPt_DevicePortType_t.TDD));
                    // An empty SecondaryPortIndex, which CreateXml writes for a single-port DUT,
                    // is treated as no secondary port, so one-port DUTs read back with one port.
                    if (secondaryPort != null && secondaryPort.Length > 0)
                    {
                        // Old-format ports have no device port (null), which is what makes
                        // CreateXml write them back in the old format.
                        duts.Add(new DutPortConfiguration(secondaryPort, null, afPt_DevicePortType_t.FDD));
                    }
                }
                resourceString = XmlHelper.GetAttributeString(node, "ResourceString");
                string psuIndex = XmlHelper.GetAttributeString(node, "PsuIndex");
                if (psuIndex != null)
                {
                    // HasPsuId is set as soon as the attribute exists, even if parsing fails; in
                    // that case PsuId is 0.
                    hasPsuId = true;
                    if (!int.TryParse(psuIndex, out psuId))
                    {
                        AddError(configurationName, node, "Invalid PSU ID", errorLog);
                    }
                }
                string dutIdString = XmlHelper.GetAttributeString(node, "DutId");
                if (dutIdString != null)
                {
                    // As with the PSU index, an unparseable DutId still sets HasDutId and leaves
                    // DutId at 0.
                    hasDutId = true;
                    if (!int.TryParse(dutIdString, out dutId))
                    {
                        AddError(configurationName, node, "Invalid DUT ID", errorLog);
                    }
                }

                return new DutConfiguration(duts, usingPortNames, resourceString, hasPsuId, psuId, hasDutId, dutId);
            }
            private static void AddError(string configurationName, XmlNode node, string error, ErrorLogForm errorLog)
            {
                errorLog.AddError(String.Format("{0}:{1}: {2}", configurationName, node.Name, error));
            }
            public DutConfiguration(List<DutPortConfiguration> ports, bool usingPortNames, string resourceString,
                bool hasPsuId, int psuId, bool hasDutId, int dutId)
            {
                this.hasPsuId = hasPsuId;
                this.hasDutId = hasDutId;
                this.ports = ports;
                this.usingPortNames = usingPortNames;
                this.resourceString = resourceString;
                this.psuId = psuId;
                this.dutId = dutId;
            }

            public List<DutPortConfiguration> Ports
            {
                get { return ports; }
            }
            public bool UsingPortNames
            {
                get { return usingPortNames; }
            }
            public string ResourceString
            {
                get { return resourceString; }
            }
            public bool HasPsuId
            {
                get { return hasPsuId; }
            }
            public int PsuId
            {
                get { return psuId; }
            }
            public bool HasDutId
            {
                get { return hasDutId; }
            }
            public int DutId
            {
                get { return dutId; }
            }

            /// <summary>
            /// Creates a child element under the specified document element
            /// containing this configuration.
            /// </summary>
            /// <param name="document"></param>
            /// <returns></returns>
            public XmlNode CreateXml(XmlDocument document, string nodeName)
            {
                var node = document.CreateElement(nodeName);

                // decide if we have to use a port list, or can use the old child attribute
                bool secondPort = false;
                foreach (DutPortConfiguration port in ports)
                {
                    if (port.DevicePort != null)
                    {
                        // this is a sign that we are using the list
                        secondPort = true;
                    }
                }
                if (ports.Count > 2)
                {
                    // need more than 2 ports, these have to be list ports
                    secondPort = true;
                }
                // Port types are only kept in the list layout; in the old layout they are dropped
                // and reading back gives TDD for the first port and FDD for the second.
                if (secondPort)
                {
                    // use the port list
                    foreach (DutPortConfiguration port in ports)
                    {
                        // create a port element for this port
                        XmlNode dutPortNode = document.CreateElement("DutPort");
                        node.AppendChild(dutPortNode);

                        var attribute = document.CreateAttribute("DccPort");
                        attribute.Value = port.DccPort;
                        dutPortNode.Attributes.Append(attribute);
                        if (port.DevicePort != null)
                        {
                            attribute = document.CreateAttribute("DevicePort");
                            attribute.Value = port.DevicePort;
                            dutPortNode.Attributes.Append(attribute);
                        }
                        attribute = document.CreateAttribute("PortType");
                        attribute.Value = port.PortType.ToString();
                        dutPortNode.Attributes.Append(attribute);
                    }
                    var attribute2 = document.CreateAttribute("UsePortNames");
                    attribute2.Value = (usingPortNames ? "true" : "false");
                    node.Attributes.Append(attribute2);
                }
                else
                {
                    // use old child attribute
                    if (ports.Count > 0)
                    {
                        DutPortConfiguration port1 = ports[0];
                        XmlAttribute attribute = document.CreateAttribute((usingPortNames ? "PortName" : "PortIndex"));
                        attribute.Value = port1.DccPort;
                        node.Attributes.Append(attribute);
                        // SecondaryPort is always written, as an empty value for a single port,
                        // and LoadXml treats an empty value as absent.
                        attribute = document.CreateAttribute((usingPortNames ? "SecondaryPortName" : "SecondaryPortIndex"));
                        if (ports.Count > 1)
                        {
                            DutPortConfiguration port2 = ports[1];
                            attribute.Value = port2.DccPort;
                        }
                        else
                        {
                            attribute.Value = "";
                        }
                        node.Attributes.Append(attribute);
                    }
                }

                var attribute3 = document.CreateAttribute("ResourceString");
                // resourceString is null when the ResourceString attribute was missing on load,
                // and the attribute is then left out.
                if (resourceString != null)
                {
                    attribute3.Value = resourceString;
                    node.Attributes.Append(attribute3);
                }
                if (hasPsuId)
                {
                    attribute3 = document.CreateAttribute("PsuIndex");
                    attribute3.Value = psuId.ToString();
                    node.Attributes.Append(attribute3);
                }
                if (hasDutId)
                {
                    attribute3 = document.CreateAttribute("DutId");
                    attribute3.Value = dutId.ToString();
                    node.Attributes.Append(attribute3);
                }

                return node;
            }
            /// <summary>
            /// Joins all DCC ports in list order, for example "4,5" for ports 4 and 5.
            /// </summary>
            public string DccPortString
            {
                get
                {
                    string ret = "";
                    foreach (DutPortConfiguration port in ports)
                    {
                        if (ret.Length > 0)
                        {
                            ret += ",";
                        }
                        ret += port.DccPort;
                    }
                    return ret;
                }
            }
            /// <summary>
            /// Ports without a device port are left out, so this can be shorter than DccPortString,
            /// or empty for the old layout.
            /// </summary>
            public string DevicePortString
            {
                get
                {
                    string ret = "";
                    foreach (DutPortConfiguration port in ports)
                    {
                        if (port.DevicePort != null)
                        {
                            if (ret.Length > 0)
                            {
                                ret += ",";
                            }
                            ret += port.DevicePort;
                        }
                    }
                    return ret;
                }
            }
            /// <summary>
            /// displayFormat picks the display string for the UI, while false gives the enum names
            /// as written to XML.
            /// </summary>
            public string GetPortTypeString(bool displayFormat)
            {
                string ret = "";
                foreach (DutPortConfiguration port in ports)
                {
                    if (ret.Length > 0)
                    {
                        ret += ",";
                    }
                    if (displayFormat)
                    {
                        ret += TypeConversion.ConvertTypeToDisplayString(port.PortType);
                    }
                    else
                    {
                        ret += port.PortType.ToString();
                    }
                }
                return ret;
            }
            /// <summary>
            /// Returns information about this configuration, including
            /// port indices, the resource string, psu id, and tx/rx port mode.
            /// </summary>
            /// <returns></returns>
            public override string ToString()
            {
                string ports = DccPortString;
                string devices = DevicePortString;
                string portTypes = GetPortTypeString(true);
                ports = "DCC Port(s) = " + ports;
                // When there are no device ports, devices stays empty and the section is left out
                // of the text.
                if (devices != null && devices.Length > 0)
                {
                    devices = ", Device Port(s) = " + devices;
                }
                portTypes = "Port Type(s) = " + portTypes;
                string psu = "";
                if (hasPsuId)
                {
                    psu = String.Format(", PSU ID={0}", psuId);
                }
                string dut = "";
                if (hasDutId)
                {
                    dut = String.Format(", DUT ID={0}", dutId);
                }

                // For example: "DCC Port(s) = 4,5, Device Port(s) = 3,4, Port Type(s) = …,
                // Resource String=[SIM5::INSTR], PSU ID=51".
                return String.Format("{0}{1}, {2}, Resource String={3}{4}{5}", ports, devices,
                    portTypes, resourceString, psu, dut);
            }
        }
    }
}
