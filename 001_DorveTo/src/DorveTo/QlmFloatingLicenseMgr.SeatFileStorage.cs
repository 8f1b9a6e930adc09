/*
 * Keeps a floating-license database as an XML file at the shared dbPath and offers reading,
 * creating, updating, adding and removing entries in it. LoadLicenseDocument reads the file with
 * retries into memory. If every read fails, it retries once under a FileLock and then falls back
 * to GetOrCreateDocument, which restores a backup copy or writes a new base file via
 * CreateFloatingLicenseFile. Every writer here follows the same order: take a FileLock built from
 * DbCredential and a node name, load the document fresh, change it in memory, then Save it back to
 * dbPath. GetDbDataEx1 reads the header attributes of the Floating root and decrypts the stored
 * path with the same key scheme that EncryptDatabasePath uses.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;
using System.Xml.XPath;
using System.IO;
using System.Text;
using System.Threading;

namespace DorveTo
{
    public partial class QlmFloatingLicenseMgr : QlmFloatingBase
    {
        /// <summary>
        /// Load the database or create a new one if it does not exist.
        /// </summary>
        private XmlDocument LoadLicenseDocument()
        {
            XmlDocument doc = null;
            // When the file is missing, the document from GetOrCreateDocument is not used
            // directly: the loop below rereads the file that GetOrCreateDocument just restored or
            // wrote.
            var createNewDB = !File.Exists(dbPath);

            if (createNewDB)
            {
                doc = GetOrCreateDocument();
            }

            // Each attempt rereads the whole file. A null result or an exception sleeps
            // RetryInterval before the next try, even after the last attempt. With MaxRetry = 3,
            // for example, a file that never parses costs three reads and three sleeps before the
            // locked fallback.
            for (var retry = 0; retry < MaxRetry; retry++)
            {
                try
                {
                    doc = LoadDocumentFromFile(dbPath);
                    if (doc != null)
                    {
                        break;
                    }
                    Thread.Sleep(RetryInterval);
                }
                catch
                {
                    // Any exception that escapes the load is treated the same as a null document.
                    Thread.Sleep(RetryInterval);
                }
            }

            // All MaxRetry attempts failed. Try once more while holding the file lock for
            // _nodeName, then fall back to the backup or a new file.
            if (doc == null)
            {
                //if reading the database fails, read or create it again while holding the file lock.
                using (new FileLock(DbCredential, _nodeName))
                {
                    // This is a single read with no retry. If it also yields null,
                    // GetOrCreateDocument replaces the file from the backup or with a new base
                    // document, so that a document is returned rather than null.
                    doc = LoadDocumentFromFile(dbPath);
                    if (doc == null)
                    {
                        doc = GetOrCreateDocument();
                    }
                }
            }
            return doc;
        }

        /// <summary>
        /// Loads the database from file.
        /// </summary>
        /// <param name="documentFile">
        /// The file to load.
        /// </param>
        /// <returns>
        /// A <see cref="XmlDocument"/>.
        /// </returns>
        private XmlDocument LoadDocumentFromFile(string documentFile)
        {
            // Stays null on any failure, and that null is what LoadLicenseDocument retries on.
            XmlDocument doc = null;

            try
            {
                // copy xml file into memory without locking it.
                // use read/write sharing so that other writers are not blocked.
                using (var fsSource = new FileStream(documentFile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    // The buffer is sized from the length at open time. If the file grows
                    // meanwhile, only that many bytes are read. If it shrinks, Read returns 0, the
                    // loop stops early and the zero tail usually makes the parse fail.
                    var fileBuffer = new byte[fsSource.Length];

                    int index = 0, bytesToRead = (int)fsSource.Length;

                    while (bytesToRead > 0)
                    {
                        // Read may return fewer bytes than requested, so index and bytesToRead
                        // advance by n until the buffer is full.
                        int n = fsSource.Read(fileBuffer, index, bytesToRead);
                        if (n <= 0)
                        {
                            break;
                        }
                        index += n;
                        bytesToRead -= n;
                    }

                    // The XML is parsed from the in-memory copy rather than from the file stream
                    // itself.
                    using (var msSource = new MemoryStream(fileBuffer))
                    {
                        doc = new XmlDocument();
                        // With no resolver, Load does not fetch external resources such as DTDs
                        // that the file refers to.
                        doc.XmlResolver = null;
                        doc.Load(msSource);
                    }
                }
            }
            catch (Exception ex)
            {
                // IO and parse errors alike are logged and reported as null instead of being
                // thrown, so callers see a failed read rather than an exception.
                QlmLicense.LogEvent(1, 25, Resources.DatabaseLoadError, ex.GetBaseException().ToString());
                doc = null;
            }
            return doc;
        }

        /// <summary>
        /// Sets the value of an attribute in a given node.
        /// </summary>
        /// <param name="doc">
        /// The document to work with.
        /// </param>
        /// <param name="node">
        /// The node to search into.
        /// </param>
        /// <param name="attribute">
        /// The attribute to set.
        /// </param>
        /// <param name="value">
        /// The value to set.
        /// </param>
        private void SetNodeAttribute(XmlDocument doc, XmlNode node, string attribute, string value)
        {
            try
            {
                // The attribute is created by doc, so it belongs to the same document as node.
                var attrib = doc.CreateAttribute(attribute);

                // SetNamedItem replaces any attribute of the same name, so calling this twice
                // leaves one attribute. If node has no attribute collection, nothing is attached,
                // but the value is still set on the detached attribute.
                node.Attributes?.SetNamedItem(attrib);

                // The value is set after attaching, which works because the attribute in the
                // collection is this same object.
                attrib.Value = value;
            }
            catch (Exception ex)
            {
                // Failures are logged and swallowed, so the caller goes on with the attribute
                // missing.
                QlmLicense.LogEvent(1, 30, Resources.ErrorCreatingAttribute, ex.GetBaseException().ToString());
            }
        }

        /// <summary>
        /// Environment variables are expanded first, so "%ProgramData%\db.xml" and its expanded
        /// form give the same result. Under Aes, the key is the expanded path joined with
        /// lv.QlmLicense.EncryptionKey, so the stored value only decrypts against the same expanded
        /// path. Any other algorithm stores the path as plain text.
        /// </summary>
        private string EncryptDatabasePath(string dbPath)
        {
            // Remains the result when encryption throws, so a failure yields an empty string after
            // logging.
            var name = string.Empty;

            try
            {
                dbPath = Environment.ExpandEnvironmentVariables(dbPath);

                if (FloatingCryptAlogirithm == QlmEncryptionAlgorigthm.Aes)
                {
                    // Key example: a path "C:\d.xml" and an EncryptionKey "K" give the key
                    // "C:\d.xmlK".
                    name = QlmCrypto.EncryptString(dbPath, dbPath + lv.QlmLicense.EncryptionKey, Encoding.UTF8);
                }
                else
                {
                    name = dbPath;
                }
            }
            catch (Exception ex)
            {
                QlmLicense.LogEvent(1, 35, Resources.DatabaseNameDecryptionError, ex.GetBaseException().ToString());
            }

            return name;
        }

        /// <summary>
        /// Reverses EncryptDatabasePath. dbPath must be the path the file is read through, because
        /// it forms part of the key.
        /// </summary>
        private string DecryptStoredPath(string encPath, string dbPath)
        {
            string name;

            // This expansion matches the one done when encrypting. It sits outside the try, so an
            // error here propagates to the caller.
            dbPath = Environment.ExpandEnvironmentVariables(dbPath);

            try
            {
                if (FloatingCryptAlogirithm == QlmEncryptionAlgorigthm.Aes)
                {
                    name = QlmCrypto.DecryptString(encPath, dbPath + lv.QlmLicense.EncryptionKey, Encoding.UTF8);
                }
                else
                {
                    name = encPath;
                }
            }
            catch
            {
                // If the key does not match, for example because the file was reached through a
                // different path, decryption can fail. The stored text is then returned unchanged
                // instead of throwing.
                name = encPath;
            }
            return name;
        }

        /// <summary>
        /// Creates the base structure for a floating license .xml file and returns the <see cref="XmlDocument"/>
        /// </summary>
        /// <param name="file">the file name to create.</param>
        /// <returns>The base xml document</returns>
        public XmlDocument CreateFloatingLicenseFile(string file)
        {
            var doc = default(XmlDocument);
            var booleanActivationKey = default(bool);
            var booleanComputerKey = default(bool);
            var booleanComputerName = default(bool);

            doc = new XmlDocument();
            // This changes the shared dbPath, so later loads and saves in this class target this
            // file.
            dbPath = file;

            // The base layout is a Floating root with an empty Information child. The header
            // values go on the root as attributes.
            var floatingNode = doc.CreateElement("Floating");
            doc.AppendChild(floatingNode);

            var informationNode = doc.CreateElement("Information");
            floatingNode.AppendChild(informationNode);

            // The path written here is the one being created, encrypted when Aes is selected.
            // GetDbDataEx1 later decrypts it against the current dbPath.
            SetNodeAttribute(doc, floatingNode, Resources.DatabasePathAttribute, EncryptDatabasePath(dbPath));

            // A key or ID that is null, empty or whitespace is left out entirely rather than
            // written as an empty attribute.
            booleanActivationKey = !string.IsNullOrWhiteSpace(activationKey);

            if (booleanActivationKey)
            {
                SetNodeAttribute(doc, floatingNode, "activationKey", activationKey);
            }

            booleanComputerKey = !string.IsNullOrWhiteSpace(computerKey);

            if (booleanComputerKey)
            {
                SetNodeAttribute(doc, floatingNode, "computerKey", computerKey);
            }

            booleanComputerName = !string.IsNullOrWhiteSpace(computerID);

            if (booleanComputerName)
            {
                SetNodeAttribute(doc, floatingNode, "computerID", computerID);
            }

            try
            {
                // Save overwrites any existing file at this path. A failure is logged and
                // rethrown, but dbPath has already been switched to file.
                doc.Save(file);
            }
            catch (Exception ex)
            {
                QlmLicense.LogEvent(1, 40, Resources.FileSaveError, ex.GetBaseException().ToString());
                throw;
            }
            return doc;
        }

        /// <summary>
        /// Restores the database from its backup if one exists, otherwise creates a new database file.
        /// </summary>
        /// <returns>The database document.</returns>
        private XmlDocument GetOrCreateDocument()
        {
            // The backup is expected next to the database, at the same path plus the backup
            // extension.
            var backupPath = dbPath + Resources.DatabaseBackupExtension;
            XmlDocument doc = null;

            bool backupExists = File.Exists(backupPath);

            if (backupExists)
            {
                // With overwrite set to true, the backup replaces whatever file is at dbPath. The
                // result is then read through LoadLicenseDocument with its full retry logic, which
                // can call back into this method if the restored copy is unreadable.
                File.Copy(backupPath, dbPath, true);
                doc = LoadLicenseDocument();
            }
            else
            {
                // With no backup, a fresh base file replaces any unreadable file at dbPath, and
                // the entries it held are lost.
                doc = CreateFloatingLicenseFile(dbPath);
            }
            return doc;
        }

        /// <summary>
        /// Applies every entry to one document loaded under the lock named nodeName and saves once
        /// at the end. Any exception skips the save, is logged and is rethrown, so true is the only
        /// value ever returned.
        /// </summary>
        private bool SaveXmlDataValues(string nodeName, List<ConfigEntry> xmlDataValues)
        {
            bool retVal = false;
            try
            {
                using (var firstNode = new FileLock(DbCredential, nodeName))
                {
                    XmlDocument xmlDocument = LoadLicenseDocument();
                    XmlNode xmlNode = null;

                    // companyXPath is never reassigned. Each non-empty Tag is therefore looked up
                    // again, while an entry with an empty Tag reuses the node found for the
                    // previous entry, or null if it comes first.
                    string companyXPath = String.Empty;

                    foreach (var attValuePair in xmlDataValues)
                    {
                        if (String.Compare(attValuePair.Tag, companyXPath) != 0)
                        {
                            // Tag is evaluated as an XPath against the whole document, for example
                            // "Floating/Information".
                            xmlNode = xmlDocument.SelectSingleNode(attValuePair.Tag);
                        }

                        if (xmlNode != null)
                        {
                            XmlAttribute xmlAtt = null;
                            try
                            {
                                // An existing attribute is overwritten in place and a missing one
                                // is appended, so each attribute name appears at most once on the
                                // node.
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
                            // When Tag matches nothing, a new child of the root is created
                            // instead. XmlConvert.EncodeName escapes invalid name characters, so a
                            // tag such as "a/b" becomes one flat element "a_x002F_b" rather than a
                            // nested path.
                            var rootElement = xmlDocument.DocumentElement;
                            string companyXPath1 = XmlConvert.EncodeName(attValuePair.Tag);
                            XmlElement newElement = xmlDocument.CreateElement(companyXPath1);
                            var xmlAtt = xmlDocument.CreateAttribute(attValuePair.AttributeName);
                            xmlAtt.Value = attValuePair.Value;
                            newElement.Attributes.Append(xmlAtt);
                            // A document without a root element drops the new element, and the
                            // save below still runs.
                            if (rootElement != null)
                            {
                                rootElement.AppendChild(newElement);
                            }
                        }
                    }

                    xmlDocument.Save(dbPath);
                }
            }
            catch (Exception ex)
            {
                QlmLicense.LogEvent(1, 50, StringResolver.GetString(3830), ex.ToString());
                throw;
            }

            retVal = true;
            return retVal;
        }


        /// <summary>
        /// Updates the one node that tag selects, under the lock named nodeName. If the XPath
        /// matches nothing, no save happens and the method still returns true. Errors are logged
        /// and rethrown.
        /// </summary>
        private bool UpdateNodeAttributes(string nodeName, string tag, List<AttributeEntry> attValuePairs)
        {
            bool retVal = false;
            try
            {
                using (var firstNode = new FileLock(DbCredential, nodeName))
                {
                    XmlDocument xmlDocument = LoadLicenseDocument();
                    XmlNode xmlNode = null;
                    xmlNode = xmlDocument.SelectSingleNode(tag);
                    if (xmlNode != null)
                    {
                        foreach (var attValuePair in attValuePairs)
                        {
                            XmlAttribute xmlAtt = null;
                            try
                            {
                                // An existing attribute is overwritten and a missing one is
                                // appended, so names are not duplicated.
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
                QlmLicense.LogEvent(1, 55, StringResolver.GetString(2011), ex.ToString());
                throw;
            }

            retVal = true;
            return retVal;
        }


        /// <summary>
        /// Here nodeName is both the lock name and the product to update. Product elements at any
        /// depth are compared to it by their name attribute, ignoring case, so "Seat1" matches
        /// "seat1".
        /// </summary>
        private bool UpdateNodeAttributes(string nodeName, List<AttributeEntry> attValuePairs)
        {
            bool retVal = false;
            try
            {
                using (var firstNode = new FileLock(DbCredential, nodeName))
                {
                    XmlDocument xmlDocument = LoadLicenseDocument();
                    XmlNodeList xmlListNode = xmlDocument.SelectNodes("descendant::product");
                    foreach (XmlNode xmlNodeOuter in xmlListNode)
                    {
                        if (xmlNodeOuter != null)
                        {
                            // A product element with no name attribute makes xmlAtt null, and
                            // reading Value then throws. That error is logged and rethrown.
                            XmlAttribute xmlAtt = xmlNodeOuter.Attributes["name"];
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
                                    // As in the other overloads, a missing attribute is appended
                                    // and an existing one is overwritten.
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
                            // Only the first matching product is changed and saved. If no product
                            // matches, the file is not saved and the method still returns true.
                            xmlDocument.Save(dbPath);
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                QlmLicense.LogEvent(1, 95, StringResolver.GetString(61496), ex.ToString());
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
            // The version numbers are read and then discarded, so callers of this overload get the
            // remaining fields only.
            int majorVersion;
            int minorVersion;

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
                // Every output is set before any check, so each early return leaves empty strings
                // and -1 versions.
                dbPathInDb = String.Empty;
                dbDecryptedPathInDb = String.Empty;
                activationKey = String.Empty;
                computerKey = String.Empty;
                computerID = String.Empty;
                majorVersion = -1;
                minorVersion = -1;
                // A blank dbPath fails with a message that has no path appended.
                if (String.IsNullOrWhiteSpace(dbPath))
                {
                    errorMessage = Resources.ResLicenseObject_CouldNotLoadProduct_;
                    return false;
                }
                // This check keeps LoadLicenseDocument from creating a new database here, since a
                // missing file would otherwise be created by GetOrCreateDocument.
                if (false == File.Exists(dbPath))
                {
                    errorMessage = Resources.ResLicenseObject_CouldNotLoadProduct_ + dbPath;
                    return false;
                }
                XmlDocument xmlDocument = LoadLicenseDocument();
                if (xmlDocument == null)
                {
                    errorMessage = Resources.ResLicenseObject_CouldNotReadDatabase_ + dbPath;
                    return false;
                }

                // A missing Floating root is not an error. The method returns false with
                // an empty errorMessage and default outputs.
                XmlNode node = xmlDocument.SelectSingleNode("Floating");
                if (node != null)
                {
                    try
                    {
                        // dbDecryptedPathInDb receives the attribute exactly as stored. Only
                        // dbPathInDb goes through DecryptStoredPath below.
                        dbDecryptedPathInDb = GetXmlAttributeValue(node, Resources.DatabasePathAttribute);

                        dbPathInDb = GetXmlAttributeValue(node, Resources.DatabasePathAttribute);
                        if (!String.IsNullOrWhiteSpace(dbPathInDb))
                        {
                            // The stored path is decrypted against the current dbPath. An empty or
                            // whitespace path is left as it is.
                            dbPathInDb = DecryptStoredPath(dbPathInDb, dbPath);
                        }

                        activationKey = GetXmlAttributeValue(node, "activationKey");

                        computerKey = GetXmlAttributeValue(node, "computerKey");

                        computerID = GetXmlAttributeValue(node, "computerID");

                        // -1 is passed as the fallback for the version attributes, matching the
                        // defaults set above.
                        majorVersion = GetXmlAttributeInt(node, "majorVersion", -1);

                        minorVersion = GetXmlAttributeInt(node, "minorVersion", -1);

                        resultCode = true;
                    }
                    catch (Exception ex)
                    {
                        // Errors while reading the attributes return false with a message and do
                        // not propagate.
                        errorMessage = Resources.ResQlmLicenseObject_SubCode_7101_ + dbPath + ex.ToString();
                        QlmLicense.LogEvent(1, 60, StringResolver.GetString(60138), errorMessage);
                    }
                }
            }
            catch (Exception ex)
            {
                // Only failures outside the attribute reads reach here, and unlike the inner catch
                // they are rethrown after logging.
                errorMessage = Resources.ResQlmLicenseObject_SubCode_7103_ + dbPath + ex.ToString();
                QlmLicense.LogEvent(1, 5, StringResolver.GetString(60138), errorMessage);
                throw;
            }
            return resultCode;
        }

        private bool ActivateNode(string nodeName)
        {
            try
            {
                // The existence check uses dbPath with a resolved suffix. GetOrCreateDocument
                // itself works on dbPath.
                string dbFilePath = dbPath + StringResolver.GetString(59915);
                if (!File.Exists(dbFilePath))
                {
                    GetOrCreateDocument();
                }

                // The check and the insert run under one lock named nodeName. When FindNode
                // reports true, the method returns true without writing, so a repeated call adds
                // no second entry.
                using (var firstNode = new FileLock(DbCredential, nodeName))
                {
                    int tempVersion = 0;

                    if (FindNode(nodeName, false, out tempVersion))
                    {
                        return true;
                    }

                    XmlDocument docFinal = LoadLicenseDocument();
                    // The parent comes from a resolved XPath. If it selects nothing, AppendChild
                    // throws, and the error is logged and rethrown.
                    XmlNode nodeParent = docFinal.SelectSingleNode(StringResolver.GetString(57795));
                    XmlElement nodeNew = docFinal.CreateElement(StringResolver.GetString(57732));
                    nodeParent.AppendChild(nodeNew);

                    XmlAttribute xmlAtt = docFinal.CreateAttribute(StringResolver.GetString(54208));
                    xmlAtt.Value = nodeName;
                    nodeNew.Attributes.Append(xmlAtt);

                    xmlAtt = docFinal.CreateAttribute(StringResolver.GetString(57987));
                    // This timestamp uses DateTime.Now with the current culture and is stored
                    // unencrypted, while the three attributes below pass through EncryptValue.
                    xmlAtt.Value = DateTime.Now.ToString(StringResolver.GetString(55336));
                    nodeNew.Attributes.Append(xmlAtt);

                    xmlAtt = docFinal.CreateAttribute(StringResolver.GetString(54153));
                    xmlAtt.Value = EncryptValue(StringResolver.GetString(58570));
                    nodeNew.Attributes.Append(xmlAtt);

                    xmlAtt = docFinal.CreateAttribute(StringResolver.GetString(58615));
                    // DateTime.MinValue is formatted with the invariant culture, so the stored
                    // text does not depend on the machine's regional settings.
                    xmlAtt.Value = EncryptValue(DateTime.MinValue.ToString(StringResolver.GetString(55336), CultureInfo.InvariantCulture));
                    nodeNew.Attributes.Append(xmlAtt);

                    xmlAtt = docFinal.CreateAttribute(StringResolver.GetString(54169));
                    xmlAtt.Value = EncryptValue(StringResolver.GetString(59963));
                    nodeNew.Attributes.Append(xmlAtt);

                    // The new element and all its attributes are written in one save.
                    docFinal.Save(dbPath);
                }
            }
            catch (Exception ex)
            {
                QlmLicense.LogEvent(1, 65, StringResolver.GetString(54145), ex.ToString());
                throw;
            }

            return true;
        }

        /// <summary>
        /// Removes the first entry whose resolved attribute matches nodeName, ignoring case, under
        /// the lock of that name. It returns true only when an entry was deleted and saved, and
        /// false with no save otherwise. Errors are logged and rethrown.
        /// </summary>
        private bool DeactivateNode(string nodeName)
        {
            var isRemoved = false;

            try
            {
                using (var firstNode = new FileLock(DbCredential, nodeName))
                {
                    XmlDocument xmlDoc = LoadLicenseDocument();
                    XPathNavigator nav = xmlDoc.CreateNavigator();
                    XPathNodeIterator iterator = nav.Select(StringResolver.GetString(53906));

                    while (iterator.MoveNext())
                    {
                        // Logged once for each candidate visited, not only for the one that
                        // matches.
                        QlmLicense.LogEvent(4, 205, StringResolver.GetString(53780), StringResolver.GetString(55187) + nodeName);

                        XPathNavigator current = iterator.Current;
                        // GetAttribute returns an empty string when the attribute is missing, so
                        // such entries simply do not match.
                        string cn = current.GetAttribute(StringResolver.GetString(53787), "");

                        if (String.Compare(cn, nodeName, true) != 0)
                        {
                            continue;
                        }

                        QlmLicense.LogEvent(4, 210, StringResolver.GetString(53780), StringResolver.GetString(55200) + nodeName);
                        // A navigator created from an XmlDocument is editable, so DeleteSelf
                        // removes the element from the loaded document.
                        current.DeleteSelf();
                        xmlDoc.Save(dbPath);
                        isRemoved = true;
                        // Iteration stops at the first match, so only one entry is removed per
                        // call even if duplicates exist.
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                QlmLicense.LogEvent(1, 70, StringResolver.GetString(53780), ex.ToString());
                throw;
            }

            return isRemoved;
        }
    }
}
