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
        private bool SaveXmlDataValues(string nodeName, List<ConfigEntry> xmlDataValues)
        {
            bool retVal = false;
            try
            {
                // Everything from reading the encrypted document to saving it runs inside the file
                // lock. This keeps other writers from loading the same file and overwriting these
                // changes with an older copy.
                using (var firstNode = new FileLock(DbCredential, nodeName))
                {
                    XmlDocument xmlDocument = GetCryptedXmlDocument();
                    XmlNode xmlNode = null;

                    string companyXPath = String.Empty;

                    foreach (var attValuePair in xmlDataValues)
                    {
                        // companyXPath is never reassigned here, so this comparison differs from
                        // the empty string for any non-empty tag and the node is looked up again
                        // for each entry. An empty tag keeps the node found by the previous entry,
                        // or null if it is the first.
                        if (String.Compare(attValuePair.Tag, companyXPath) != 0)
                        {
                            xmlNode = xmlDocument.SelectSingleNode(attValuePair.Tag);
                        }

                        if (xmlNode != null)
                        {
                            XmlAttribute xmlAtt = null;
                            // The indexer returns null for a missing attribute, so it is created
                            // and appended. The catch covers a node whose attribute collection
                            // cannot be read by name and falls back to creating the attribute
                            // directly.
                            try
                            {
                                xmlAtt = xmlNode.Attributes[attValuePair.AttributeName];
                                if (xmlAtt == null)
                                {
                                    xmlAtt = xmlDocument.CreateAttribute(attValuePair.AttributeName);
                                    xmlNode.Attributes.Append(xmlAtt);
                                }
                            }
                            catch
                            {
                                xmlAtt = xmlDocument.CreateAttribute(attValuePair.AttributeName);
                                xmlNode.Attributes.Append(xmlAtt);
                            }
                            if (xmlAtt != null)
                            {
                                xmlAtt.Value = attValuePair.Value;
                            }
                        }
                        else
                        {
                            // When the tag matches no node, a new element named from the tag is
                            // added under the document root rather than at the tag's path. If the
                            // document has no root, the element is built but never attached, so
                            // the value is not stored.
                            var rootElement = xmlDocument.DocumentElement;
                            string companyXPath1 = ComputeReleaseManager.GetCompanyXPathFromDb(attValuePair.Tag);
                            XmlElement newElement = xmlDocument.CreateElement(companyXPath1);
                            var xmlAtt = xmlDocument.CreateAttribute(attValuePair.AttributeName);
                            xmlAtt.Value = attValuePair.Value;
                            newElement.Attributes.Append(xmlAtt);
                            if (rootElement != null)
                            {
                                rootElement.AppendChild(newElement);
                            }
                        }
                    }

                    // The document is saved even when no entry touched it, so every call rewrites
                    // the file at dbPath while the lock is still held.
                    xmlDocument.Save(dbPath);
                }
            }
            catch (Exception ex)
            {
                // The failure is logged and then rethrown, so the method only returns true. A
                // false result never reaches the caller.
                LogMessage.Write(1, 50, StringResolver.GetString(3830), ex.ToString());
                throw;
            }

            retVal = true;
            return retVal;
        }


        private bool SaveAttributeValues(string nodeName, string tag, List<AttributeEntry> attValuePairs)
        {
            bool retVal = false;
            try
            {
                using (var firstNode = new FileLock(DbCredential, nodeName))
                {
                    XmlDocument xmlDocument = GetCryptedXmlDocument();
                    XmlNode xmlNode = null;
                    xmlNode = xmlDocument.SelectSingleNode(tag);
                    // If the tag selects nothing, no attributes are written and the file is not
                    // saved, yet the method still returns true.
                    if (xmlNode != null)
                    {
                        foreach (var attValuePair in attValuePairs)
                        {
                            XmlAttribute xmlAtt = null;
                            try
                            {
                                xmlAtt = xmlNode.Attributes[attValuePair.AttributeName];
                                if (xmlAtt == null)
                                {
                                    xmlAtt = xmlDocument.CreateAttribute(attValuePair.AttributeName);
                                    xmlNode.Attributes.Append(xmlAtt);
                                }
                            }
                            catch
                            {
                                xmlAtt = xmlDocument.CreateAttribute(attValuePair.AttributeName);
                                xmlNode.Attributes.Append(xmlAtt);
                            }
                            if (xmlAtt != null)
                            {
                                xmlAtt.Value = attValuePair.AttributeValue;
                            }
                        }

                        xmlDocument.Save(dbPath);
                    }
                }
            }
            catch (Exception ex)
            {
                LogMessage.Write(1, 55, StringResolver.GetString(2011), ex.ToString());
                throw;
            }

            retVal = true;
            return retVal;
        }


        private bool SaveChildNodeAttributes(string nodeName, List<AttributeEntry> attValuePairs)
        {
            bool retVal = false;
            try
            {
                using (var firstNode = new FileLock(DbCredential, nodeName))
                {
                    XmlDocument xmlDocument = GetCryptedXmlDocument();
                    // Product nodes are matched anywhere in the document by their "name"
                    // attribute, ignoring case. Only the first match is updated and saved, and the
                    // loop then stops.
                    XmlNodeList xmlListNode = xmlDocument.SelectNodes("descendant::product");
                    foreach (XmlNode xmlNodeOuter in xmlListNode)
                    {
                        if (xmlNodeOuter != null)
                        {
                            XmlAttribute xmlAtt = xmlNodeOuter.Attributes["name"];
                            // This assumes every product node carries a "name" attribute.
                            bool isTargetNode = String.Compare(nodeName, xmlAtt.Value, true) == 0;
                            if (!isTargetNode)
                            {
                                continue;
                            }
                            foreach (var attValuePair in attValuePairs)
                            {
                                xmlAtt = null;
                                try
                                {
                                    xmlAtt = xmlNodeOuter.Attributes[attValuePair.AttributeName];
                                    if (xmlAtt == null)
                                    {
                                        xmlAtt = xmlDocument.CreateAttribute(attValuePair.AttributeName);
                                        xmlNodeOuter.Attributes.Append(xmlAtt);
                                    }
                                }
                                catch
                                {
                                    xmlAtt = xmlDocument.CreateAttribute(attValuePair.AttributeName);
                                    xmlNodeOuter.Attributes.Append(xmlAtt);
                                }
                                if (xmlAtt != null)
                                {
                                    xmlAtt.Value = attValuePair.AttributeValue;
                                }
                            }
                            // The save is inside the match branch, so when no product matches
                            // nodeName the file is left unchanged and true is still returned.
                            xmlDocument.Save(dbPath);
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LogMessage.Write(1, 95, StringResolver.GetString(61496), ex.ToString());
                throw;
            }

            retVal = true;
            return retVal;
        }

        /// <summary>
        /// Gets the database reference items.
        /// </summary>
        /// <param name="dbPathInDb">The database path in db.</param>
        /// <param name="dbDecryptedPathInDb">The database decrypted path in db.</param>
        /// <param name="activationKey">The activation key.</param>
        /// <param name="computerKey">The computer key.</param>
        /// <param name="computerID">The computer ID.</param>
        /// <param name="errorMessage">The error message.</param>
        /// <returns><c>true</c> if no-error; else <c>false</c></returns>
        public override bool GetDbData(
            out string dbPathInDb,
            out string dbDecryptedPathInDb,
            out string activationKey,
            out string computerKey,
            out string computerID,
            out string errorMessage)
        {
            int majorVersion;
            int minorVersion;

            // The version numbers are read and then dropped. Callers of this overload only get the
            // paths, keys and computer id.
            return GetDbDataEx1(out dbPathInDb, out dbDecryptedPathInDb, out activationKey, out computerKey, out computerID, out majorVersion, out minorVersion,
                                out errorMessage);
        }

        /// <summary>
        /// Gets the DB data ex1.
        /// </summary>
        /// <param name="dbPathInDb">The database path in db.</param>
        /// <param name="dbDecryptedPathInDb">The database decrypted path in db.</param>
        /// <param name="activationKey">The activation key.</param>
        /// <param name="computerKey">The computer key.</param>
        /// <param name="computerID">The computer ID.</param>
        /// <param name="majorVersion">The major version.</param>
        /// <param name="minorVersion">The minor version.</param>
        /// <param name="errorMessage">The error message.</param>
        /// <returns>System.Boolean.</returns>
        public override bool GetDbDataEx1(
            out string dbPathInDb,
            out string dbDecryptedPathInDb,
            out string activationKey,
            out string computerKey,
            out string computerID,
            out int majorVersion,
            out int minorVersion,
            out string errorMessage)
        {
            var resultCode = false;
            errorMessage = String.Empty;
            try
            {
                // Every out value is set to its default before any early return, so callers can
                // read them even when false comes back. Versions default to -1, meaning not
                // present.
                dbPathInDb = String.Empty;
                dbDecryptedPathInDb = String.Empty;
                activationKey = String.Empty;
                computerKey = String.Empty;
                computerID = String.Empty;
                majorVersion = -1;
                minorVersion = -1;
                if (String.IsNullOrWhiteSpace(dbPath))
                {
                    errorMessage = Resources.ResLicenseObject_CouldNotLoadProduct_;
                    return false;
                }
                if (false == File.Exists(dbPath))
                {
                    errorMessage = Resources.ResLicenseObject_CouldNotLoadProduct_ + dbPath;
                    return false;
                }
                XmlDocument xmlDocument = GetCryptedXmlDocument();
                if (xmlDocument == null)
                {
                    errorMessage = Resources.ResLicenseObject_CouldNotReadDatabase_ + dbPath;
                    return false;
                }

                // A missing activationProfile node is not an error. The method returns false with
                // an empty errorMessage and default outputs.
                XmlNode node = xmlDocument.SelectSingleNode("activationProfile");
                if (node != null)
                {
                    try
                    {
                        dbDecryptedPathInDb = SelectSingleNodeValueString(node, "LicFilePath");

                        dbPathInDb = SelectSingleNodeValueString(node, "DbServerReference");
                        if (!String.IsNullOrWhiteSpace(dbPathInDb))
                        {
                            // A stored server reference is resolved against the current dbPath. An
                            // empty or whitespace reference is left as it is.
                            dbPathInDb = ConvertFromServerRef(dbPathInDb, dbPath);
                        }

                        activationKey = SelectSingleNodeValueString(node, "ActivationKey");

                        computerKey = SelectSingleNodeValueString(node, "ComputerKey");

                        computerID = SelectSingleNodeValueString(node, "ComputerId");

                        majorVersion = SelectSingleNodeValueInt32(node, "majorVersion", -1);

                        minorVersion = SelectSingleNodeValueInt32(node, "minorVersion", -1);

                        resultCode = true;
                    }
                    catch (Exception ex)
                    {
                        errorMessage = Resources.ResQlmLicenseObject_SubCode_7101_ + dbPath + ex.ToString();
                        LogMessage.Write(1, 60, StringResolver.GetString(60138), errorMessage);
                    }
                }
            }
            catch (Exception ex)
            {
                errorMessage = Resources.ResQlmLicenseObject_SubCode_7103_ + dbPath + ex.ToString();
                LogMessage.Write(1, 5, StringResolver.GetString(60138), errorMessage);
                throw;
            }
            return resultCode;
        }

        private bool LoadOrCreateNode(string nodeName)
        {
            try
            {
                string dbFilePath = dbPath + StringResolver.GetString(59915);
                // The database file is created before the lock is taken, so the locked section
                // always has a file to read.
                if (!File.Exists(dbFilePath))
                {
                    CreateDatabaseFile();
                }

                using (var firstNode = new FileLock(DbCredential, nodeName))
                {
                    int tempVersion = 0;

                    // If the node already exists it is left untouched. Defaults are only written
                    // for a node that is missing.
                    if (DatabaseReq(nodeName, false, ref tempVersion))
                    {
                        return true;
                    }

                    XmlDocument docFinal = GetCryptedXmlDocument();
                    XmlNode nodeParent = docFinal.SelectSingleNode(StringResolver.GetString(57795));
                    XmlElement nodeNew = docFinal.CreateElement(StringResolver.GetString(57732));
                    // nodeParent is used without a null check, so the document must already hold
                    // the parent node that StringResolver.GetString(57795) selects.
                    nodeParent.AppendChild(nodeNew);

                    XmlAttribute xmlAtt = docFinal.CreateAttribute(StringResolver.GetString(54208));
                    xmlAtt.Value = nodeName;
                    nodeNew.Attributes.Append(xmlAtt);

                    xmlAtt = docFinal.CreateAttribute(StringResolver.GetString(57987));
                    // This timestamp uses local time and the current culture, while the encrypted
                    // minimum date below uses the invariant culture. Code that parses these
                    // attributes back must account for the difference.
                    xmlAtt.Value = DateTime.Now.ToString(StringResolver.GetString(55336));
                    nodeNew.Attributes.Append(xmlAtt);

                    xmlAtt = docFinal.CreateAttribute(StringResolver.GetString(54153));
                    // The default attribute values are stored encrypted, while the name and
                    // timestamp attributes are stored as plain text.
                    xmlAtt.Value = EncryptString(StringResolver.GetString(58570));
                    nodeNew.Attributes.Append(xmlAtt);

                    xmlAtt = docFinal.CreateAttribute(StringResolver.GetString(58615));
                    xmlAtt.Value = EncryptString(DateTime.MinValue.ToString(StringResolver.GetString(55336), CultureInfo.InvariantCulture));
                    nodeNew.Attributes.Append(xmlAtt);

                    xmlAtt = docFinal.CreateAttribute(StringResolver.GetString(54169));
                    xmlAtt.Value = EncryptString(StringResolver.GetString(59963));
                    nodeNew.Attributes.Append(xmlAtt);

                    docFinal.Save(dbPath);
                }
            }
            catch (Exception ex)
            {
                LogMessage.Write(1, 65, StringResolver.GetString(54145), ex.ToString());
                throw;
            }

            return true;
        }

        private bool RemoveUnusedNodes(string nodeName)
        {
            var isRemoved = false;

            try
            {
                using (var firstNode = new FileLock(DbCredential, nodeName))
                {
                    XmlDocument xmlDoc = GetCryptedXmlDocument();
                    XPathNavigator nav = xmlDoc.CreateNavigator();
                    XPathNodeIterator iterator = nav.Select(StringResolver.GetString(53906));

                    // Each product visited is logged before the name check, so the log shows every
                    // node examined and not only the one removed.
                    while (iterator.MoveNext())
                    {
                        LogMessage.Write(4, 205, StringResolver.GetString(53780), StringResolver.GetString(55187) + nodeName);

                        XPathNavigator current = iterator.Current;
                        string cn = current.GetAttribute(StringResolver.GetString(53787), "");

                        // Names are compared ignoring case. Only the first match is deleted, so
                        // duplicates that differ only in case remain.
                        if (String.Compare(cn, nodeName, true) != 0)
                        {
                            continue;
                        }

                        LogMessage.Write(4, 210, StringResolver.GetString(53780), StringResolver.GetString(55200) + nodeName);
                        // The iterator is left at once after DeleteSelf, because continuing to
                        // move through it after the tree has changed is not reliable.
                        current.DeleteSelf();
                        xmlDoc.Save(dbPath);
                        isRemoved = true;
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                LogMessage.Write(1, 70, StringResolver.GetString(53780), ex.ToString());
                throw;
            }

            // The result is false when no node with that name was found, and in that case the file
            // is not saved.
            return isRemoved;
        }
    }
}
