using System.Xml;

namespace Fenmenia.PXI.Maestro.UI
{
    /// <summary>
    /// Reads attributes and element text of the XML files (test plans, structure definitions,
    /// settings).
    /// </summary>
    internal static class XmlHelper
    {
        /// <summary>
        /// Returns the attribute's value, or null when the node has no such attribute.
        /// </summary>
        public static string GetAttributeString(XmlNode node, string name)
        {
            XmlAttribute attribute = (node.Attributes == null) ? null : node.Attributes[name];
            return (attribute == null) ? null : attribute.Value;
        }

        /// <summary>
        /// Returns the attribute's value in lower case, or null when the node has no such attribute.
        /// </summary>
        public static string GetAttributeStringLowercase(XmlNode node, string name)
        {
            string value = GetAttributeString(node, name);
            return (value == null) ? null : value.ToLowerInvariant();
        }

        /// <summary>
        /// Returns the text of the element, or null when the element is empty.
        /// </summary>
        public static string GetValue(XmlNode node)
        {
            return (node.FirstChild == null) ? null : node.InnerText;
        }
    }
}
