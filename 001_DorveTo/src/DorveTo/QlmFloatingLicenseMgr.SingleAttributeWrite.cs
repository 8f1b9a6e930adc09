/*
 * Writes one attribute value into the license XML document and saves it back to disk while holding
 * a file lock. The method loads the document and uses the tag as an XPath query to find a node. It
 * updates or adds the attribute on the first match, or appends a new element carrying the
 * attribute under the root when nothing matches. Errors are logged and rethrown, so the method
 * either returns true or throws.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml;
using System.Xml.XPath;

namespace DorveTo
{
    /// <summary>
    /// This is the FloatingLicense Manager class.
    /// </summary>
    public partial class QlmFloatingLicenseMgr : QlmFloatingBase
    {
        /// <summary>
        /// Sets a given node attribute value.
        /// </summary>
        /// <param name="nodeName">
        /// The node name.
        /// </param>
        /// <param name="tag">
        /// The tag.
        /// </param>
        /// <param name="attribute">
        /// The attribute.
        /// </param>
        /// <param name="value">
        /// The value.
        /// </param>
        private bool TrySetNodeValue(string nodeName, string tag, string attribute, string value)
        {
            var bRet = true;
            try
            {
                // The lock spans loading, editing and saving, so the whole read-modify-write
                // happens inside one locked section.
                using (new FileLock(DbCredential, nodeName))
                {
                    var doc = LoadLicenseDocument();

                    if (doc == null)
                    {
                        // A missing document becomes an exception, which the outer catch logs and
                        // rethrows.
                        throw new QlmLicenseException(Resources.DatabaseNotReady);
                    }

                    var nodes = doc.SelectSingleNode(tag);
                    if (nodes != null)
                    {
                        XmlAttribute attrib = null;

                        try
                        {
                            // The lookup yields null when the attribute is absent, and the cast
                            // yields null for a non-attribute item; either way a new attribute is
                            // created and attached.
                            attrib = nodes.Attributes?.GetNamedItem(attribute) as XmlAttribute;
                            if (attrib == null)
                            {
                                attrib = doc.CreateAttribute(attribute);
                                nodes.Attributes?.SetNamedItem(attrib);
                            }
                        }
                        catch
                        {
                            // If the lookup throws, the same create-and-attach path still runs, so
                            // the value can still be written.
                            attrib = doc.CreateAttribute(attribute);
                            nodes.Attributes?.SetNamedItem(attrib);
                        }

                        if (attrib != null)
                        {
                            attrib.Value = value;
                        }
                    }
                    else
                    {
                        var root = doc.DocumentElement;

                        // EncodeName escapes characters that are not valid in an XML name; for
                        // example, a space becomes _x0020_.
                        XmlElement node = doc.CreateElement(XmlConvert.EncodeName(tag));

                        var attrib = doc.CreateAttribute(attribute);

                        attrib.Value = value;

                        node.Attributes?.SetNamedItem(attrib);

                        root?.AppendChild(node);
                    }

                    doc.Save(dbPath);
                }
            }
            catch (Exception ex)
            {
                LogMgr.Log(1, 45, Resources.NodeUnableToSave, ex.GetBaseException());
                // The plain rethrow keeps the original stack trace.
                throw;
            }
            return bRet;
        }
    }
}
