/*
 * Holds a result writer plugin's name, DLL path and resource string, either passed in directly or
 * read from attributes of an XML node, and can write them back out as attributes of a new element.
 * When reading from XML, a missing attribute leaves its field null and adds a message to the
 * supplied error log instead of throwing. The fields are set only in the constructors and exposed
 * through read-only properties.
 */
using System;
using System.Xml;

namespace Fenmenia.PXI.Maestro.UI
{
    //! Caches configuration for result writer plugins
    public class ResultWriterConfiguration
    {
        private string name;
        private string dllPath;
        private string resourceString;

        /// Cinstructor 
        public ResultWriterConfiguration(string configurationName,
                                   string dllPath,
                                   string resourceString)
        {
            name = configurationName;
            this.dllPath = dllPath;
            this.resourceString = resourceString;
        }

        //! Constructor, reads from config file
        public ResultWriterConfiguration(XmlNode node, ErrorLogForm errorLog)
        {
            // Each attribute is read and checked separately, so a node missing all three logs
            // three errors and the object is still built.
            name = XmlHelper.GetAttributeString(node, "Name");
            if (name == null)
            {
                // Name is null here, so string.Format leaves the part before the first colon empty
                // in the logged message.
                AddError(name, node, "Configuration Name not defined", errorLog);
            }

            dllPath = XmlHelper.GetAttributeString(node, "DllPath");
            if (dllPath == null)
            {
                AddError(name, node, "Dll Path not defined", errorLog);
            }

            resourceString = XmlHelper.GetAttributeString(node, "ResourceString");
            if (resourceString == null)
            {
                AddError(name, node, "Resource String not defined", errorLog);
            }
        }

        /// <summary>
        /// Returns the first direct child whose Name matches nodeName exactly (case-sensitive), or
        /// null if there is none; deeper descendants are not searched.
        /// </summary>
        XmlNode FindNode(XmlNode parentNode, string nodeName)
        {
            XmlNode foundNode = null;

            foreach (XmlNode childNode in parentNode.ChildNodes)
            {
                if (childNode.Name == nodeName)
                {
                    foundNode = childNode;
                    break;
                }
            }

            return foundNode;
        }

        //! Gets the name of the configuration
        public string Name
        {
            get
            {
                return name;
            }
        }
        
        //! Gets the path of the dll
        public string DllPath
        {
            get
            {
                return dllPath;
            }
        }

        //! Gets the resource string specified in the configuration
        public string ResourceString
        {
            get
            {
                return resourceString;
            }
        }

        //! Creates Xml representation of this object
        public XmlNode CreateXml(XmlDocument document,
                                 string nodeName)
        {
            // The element is created by document but not attached anywhere, so the caller must
            // insert it. Its attribute names match those the XML constructor reads.
            XmlNode node = document.CreateElement(nodeName);

            XmlAttribute attr;
            attr = document.CreateAttribute("Name");
            attr.Value = name;
            node.Attributes.Append(attr);

            attr = document.CreateAttribute("DllPath");
            attr.Value = dllPath;
            node.Attributes.Append(attr);

            attr = document.CreateAttribute("ResourceString");
            attr.Value = resourceString;
            node.Attributes.Append(attr);

            return node;
        }

        //! Adds a generated error to the error log
        private void AddError(string configurationName,
                              XmlNode node,
                              string error,
                              ErrorLogForm errorLog)
        {
            // For example, configuration "Csv" on node "Writer" with "Dll Path not defined" logs
            // "Csv:Writer: Dll Path not defined".
            errorLog.AddError(string.Format("{0}:{1}: {2}",
                                            configurationName,
                                            node.Name,
                                            error));
        }

        //! Gets a string representation for this object
        public override string ToString()
        {
            // Name is null when the XML node had no Name attribute or the first constructor was
            // given null.
            if (name == null)
            {
                return "Unnamed Configuration";
            }
            return name;
        }
    }
}
