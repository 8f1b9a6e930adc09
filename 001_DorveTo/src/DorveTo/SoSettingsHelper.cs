using System;
using System.Globalization;
using System.Xml;

namespace DorveTo
{
    /// <summary>
    /// Reads the elements of a settings file, which stand as "so:Name" in the root's namespace.
    /// </summary>
    internal static class SoSettingsHelper
    {
        internal static XmlNode SelectSingleNode(XmlNode parent, string name, XmlNamespaceManager nsmgr)
        {
            return parent.SelectSingleNode("so:" + name, nsmgr);
        }

        internal static string NodeValueOf(XmlNode node)
        {
            return node.InnerText;
        }

        /// <summary>
        /// The element's text as stored (an encrypted value is decrypted by the caller), read as
        /// the type of the default value; the default when the element is absent.
        /// </summary>
        internal static T ValueOfEncrypted<T>(QlmLicense license, XmlNamespaceManager nsmgr, XmlNode parent, string name, T defaultValue)
        {
            XmlNode node = SelectSingleNode(parent, name, nsmgr);
            if (node == null)
            {
                return defaultValue;
            }
            return (T)Convert.ChangeType(NodeValueOf(node), typeof(T), CultureInfo.InvariantCulture);
        }
    }
}
