/*
 * Holds one named set of power-supply control settings, built either from explicit values or from
 * the attributes of an XML element, and written back to an element by CreateXml. Every field is
 * set only by the constructors and exposed through read-only properties. When the XML constructor
 * finds a bad or missing attribute, it logs an error and keeps reading, so it always produces an
 * object.
 */
using System.Windows.Forms;
using System.IO;

namespace Fenmenia.PXI.Maestro.UI
{
    public class PsuControlConfiguration
    {
        string name;
        string dllPath;
        string resourceString;
        bool autoPsuControl;

        // Power On Delay
        // Time in ms from PSU being turned on to attempts to talk to it.
		int powerOnDelay = 1000;

        // CommsRetryCount
        // Number of times communication are reattempted
		int commsRetryCount = 3;

        // Time in ms between retries at communication
		int commsRetryDelay = 1000;

        /// <summary>
        /// Stores the values exactly as given, with no range or null checks.
        /// </summary>
        public PsuControlConfiguration(string configurationName, string dllPath, string resourceString, bool autoPsuControl,
            int powerOnDelay, int commsRetryCount, int commsRetryDelay)
        {
            name = configurationName;
            this.dllPath = dllPath;
            this.resourceString = resourceString;
            this.autoPsuControl =  autoPsuControl;

            this.powerOnDelay = powerOnDelay;
            this.commsRetryCount = commsRetryCount;
            this.commsRetryDelay = commsRetryDelay;
        }

        /// <summary>
        /// Name and DllPath are required but may still be left null after an error is logged.
        /// ResourceString is optional. Missing numeric attributes keep the field defaults of 1000,
        /// 3 and 1000.
        /// </summary>
        public PsuControlConfiguration(System.Xml.XmlNode node, ErrorLogForm errorLog)
        {
            name = XmlHelper.GetAttributeString(node, "Name");
            if (name == null)
            {
                // Name is null here, and string.Format renders a null argument as empty text, so
                // the message starts with ":" followed by the element name.
                AddError(name, node, "Configuration Name not defined", errorLog);
            }

            dllPath = XmlHelper.GetAttributeString(node, "DllPath");
            if (dllPath == null)
            {
                AddError(name, node, "Dll Path not defined", errorLog);
            }

            resourceString = XmlHelper.GetAttributeString(node, "ResourceString");

			string attrString = XmlHelper.GetAttributeString(node, "AutoPsuControl");
			// The match is exact and case-sensitive, so "True", "1" or a missing attribute all
			// leave the flag false.
			if (attrString == "true")
                autoPsuControl = true;

			attrString = XmlHelper.GetAttributeString(node, "PowerOnDelay");
            if (attrString != null)
            {
                // TryParse writes 0 to its out field when it fails, so an illegal value such as
                // "abc" leaves powerOnDelay at 0 rather than at 1000.
                if (!int.TryParse(attrString, out powerOnDelay))
                {
                    AddError(name, node, "Illegal Power On Delay", errorLog);
                }
            }

			attrString = XmlHelper.GetAttributeString(node, "CommsRetryCount");
            if (attrString != null)
            {
                if (!int.TryParse(attrString, out commsRetryCount))
                {
                    AddError(name, node, "Illegal Comms Retry Count", errorLog);
                }
            }

			attrString = XmlHelper.GetAttributeString(node, "CommsRetryDelay");
            if (attrString != null)
            {
                if (!int.TryParse(attrString, out commsRetryDelay))
                {
                    AddError(name, node, "Illegal Comms Retry Delay", errorLog);
                }
            }
        }

        public string Name { get { return name; } }
        public string DllPath { get { return dllPath; } }
        public string ResourceString { get { return resourceString; } }
        public bool AutoPsuControl { get { return autoPsuControl; } }
        public int PowerOnDelay { get { return powerOnDelay; } }
        public int CommsRetryCount { get { return commsRetryCount; } }
        public int CommsRetryDelay { get { return commsRetryDelay; } }

        /// <summary>
        /// The returned element is not attached to the document, so the caller must append it. The
        /// attribute names match those the XML constructor reads, so saving and reloading gives
        /// back the same values.
        /// </summary>
        public System.Xml.XmlNode CreateXml(System.Xml.XmlDocument document, string nodeName)
        {
            System.Xml.XmlNode node = document.CreateElement(nodeName);

            System.Xml.XmlAttribute attr = document.CreateAttribute("Name");
            attr.Value = name;
            node.Attributes.Append(attr);

            attr = document.CreateAttribute("DllPath");
            attr.Value = dllPath;
            node.Attributes.Append(attr);

            // Leaving the attribute out when the value is null means a reload reads null again.
            if (resourceString != null)
            {
                attr = document.CreateAttribute("ResourceString");
                attr.Value = resourceString;
                node.Attributes.Append(attr);
            }

			attr = document.CreateAttribute("AutoPsuControl");
            // Writes the exact lowercase "true" that the XML constructor compares against.
            attr.Value = autoPsuControl ? "true" : "false";
            node.Attributes.Append(attr);

            attr = document.CreateAttribute("PowerOnDelay");
            attr.Value = powerOnDelay.ToString();
            node.Attributes.Append(attr);

            attr = document.CreateAttribute("CommsRetryCount");
            attr.Value = commsRetryCount.ToString();
            node.Attributes.Append(attr);

            attr = document.CreateAttribute("CommsRetryDelay");
            attr.Value = commsRetryDelay.ToString();
            node.Attributes.Append(attr);
            return node;
        }

        private void AddError(string configurationName, System.Xml.XmlNode node, string error, ErrorLogForm errorLog)
        {
            // Each message is prefixed with the configuration name and the XML element name, for
            // example "Main:Psu: Illegal Comms Retry Count".
            errorLog.AddError(string.Format("{0}:{1}: {2}", configurationName, node.Name, error));
        }

        public override string ToString()
        {
			// Gives display text to a configuration that was loaded without a Name attribute.
			if (name == null)
				return "Unnamed Configuration";

            return name;
        }
    }
}
