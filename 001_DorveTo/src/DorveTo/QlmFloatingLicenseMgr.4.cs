using System;
using System.Xml;
using System.IO;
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
            // When the file is missing it is restored from backup or created first. The loop below
            // then reads it back from disk.
            var createNewDB = !File.Exists(dbPath);

            if (createNewDB)
            {
                doc = GetOrCreateDocument();
            }

            for (var retry = 0; retry < LoadRetryCount; retry++)
            {
                try
                {
                    doc = LoadDocumentFromFile(dbPath);
                    if (doc != null)
                    {
                        break;
                    }
                    // A null result means the read or parse failed. Wait before the next attempt,
                    // since another process may be writing the file.
                    Thread.Sleep(LoadRetryDelay);
                }
                catch
                {
                    Thread.Sleep(LoadRetryDelay);
                }
            }

            // All LoadRetryCount attempts failed. Try once more while holding the file lock for
            // _nodeName, then fall back to the backup or a new file.
            if (doc == null)
            {
                //if reading the database fails, read or create it again while holding the file lock.
                using (new FileLock(DbCredential, _nodeName))
                {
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
            XmlDocument doc = null;

            try
            {
                // copy xml file into memory without locking it.
                // use read/write sharing so that other writers are not blocked.
                using (var fsSource = new FileStream(documentFile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    // The buffer is sized from the length at open time. Other processes may still
                    // write because the share mode is ReadWrite.
                    var fileBuffer = new byte[fsSource.Length];

                    int index = 0, bytesToRead = (int)fsSource.Length;

                    // Read may return fewer bytes than requested, so keep reading until the whole
                    // length is in. Stop early if a read returns zero.
                    while (bytesToRead > 0)
                    {
                        int n = fsSource.Read(fileBuffer, index, bytesToRead);
                        if (n <= 0)
                        {
                            break;
                        }
                        index += n;
                        bytesToRead -= n;
                    }

                    using (var msSource = new MemoryStream(fileBuffer))
                    {
                        doc = new XmlDocument();
                        // With no resolver, external DTDs and entities are not fetched while
                        // parsing.
                        doc.XmlResolver = null;
                        doc.Load(msSource);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any open, read or parse failure is logged and returned as null, which the caller
                // treats as "retry".
                LogMgr.Log(1, 25, Resources.DatabaseLoadError, ex.GetBaseException());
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
                var attrib = doc.CreateAttribute(attribute);

                // The attribute is attached before its value is set. If the node has no attribute
                // collection, the attribute is dropped and nothing is stored.
                node.Attributes?.SetNamedItem(attrib);

                attrib.Value = value;
            }
            catch (Exception ex)
            {
                // Errors are only logged, so the caller cannot tell whether the attribute was
                // written.
                LogMgr.Log(1, 30, Resources.ErrorCreatingAttribute, ex.GetBaseException());
            }
        }

        private string EncryptDatabasePath(string dbPath)
        {
            var name = string.Empty;

            try
            {
                // The path is expanded before use so that encryption and decryption derive the key
                // from the same string.
                dbPath = GetExpandedPath(dbPath);

                if (FloatingCryptAlogirithm == QlmEncryptionAlgorigthm.Aes)
                {
                    // The key combines the expanded path with the database key. The stored path
                    // decrypts only when the same path is given again.
                    name = ProtectAesAsString(dbPath, dbPath + LicenseFile.DatabaseEncryptionKey(), FloatingEncryptionSeed);
                }
                else
                {
                    // For any algorithm other than Aes the path is stored as plain text.
                    name = dbPath;
                }
            }
            catch (Exception ex)
            {
                // On failure an empty string is returned and written as the path attribute.
                LogMgr.Log(1, 35, Resources.DatabaseNameDecryptionError, ex.GetBaseException());
            }

            return name;
        }

        private string DecryptStoredPath(string encPath, string dbPath)
        {
            string name;

            dbPath = GetExpandedPath(dbPath);

            try
            {
                if (FloatingCryptAlogirithm == QlmEncryptionAlgorigthm.Aes)
                {
                    // The key must be built exactly as in EncryptDatabasePath, from the expanded
                    // path plus the database key.
                    name = UnProtectAesAsString(encPath, dbPath + LicenseFile.DatabaseEncryptionKey(), FloatingEncryptionSeed);
                }
                else
                {
                    name = encPath;
                }
            }
            catch
            {
                // If decryption throws, the stored text is returned unchanged. This lets a
                // plain-text path be read back.
                name = encPath;
            }
            return name;
        }

        private string DecryptValue(string value)
        {
            string name;
            if (FloatingCryptAlogirithm == QlmEncryptionAlgorigthm.Aes)
            {
                // Values use only the database key, unlike paths, so they do not depend on where
                // the file is located.
                name = UnProtectAesAsString(value, LicenseFile.DatabaseEncryptionKey(), FloatingEncryptionSeed);
            }
            else
            {
                name = value;
            }
            return name;

        }

        private string EncryptValue(string value)
        {
            string name;
            if (FloatingCryptAlogirithm == QlmEncryptionAlgorigthm.Aes)
            {
                name = ProtectAesAsString(value, LicenseFile.DatabaseEncryptionKey(), FloatingEncryptionSeed);
            }
            else
            {
                name = value;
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
            // This sets the dbPath field as a side effect. Later loads and saves go to this file.
            dbPath = file;

            var floatingNode = doc.CreateElement("Floating");
            doc.AppendChild(floatingNode);

            var informationNode = doc.CreateElement("Information");
            floatingNode.AppendChild(informationNode);

            // The path attribute is always written. The three identifiers below are written only
            // when they are not null or whitespace.
            SetNodeAttribute(doc, floatingNode, Resources.DatabasePathAttribute, EncryptDatabasePath(dbPath));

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
                doc.Save(file);
            }
            catch (Exception ex)
            {
                LogMgr.Log(1, 40, Resources.FileSaveError, ex.GetBaseException());
                // Rethrow so that a document which was never saved is not returned as if it exists
                // on disk.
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
            var backupPath = dbPath + Resources.DatabaseBackupExtension;
            XmlDocument doc = null;

            bool backupExists = File.Exists(backupPath);

            if (backupExists)
            {
                // The backup overwrites any existing file. The document is then loaded through
                // LoadLicenseDocument so it goes through the same retries.
                File.Copy(backupPath, dbPath, true);
                doc = LoadLicenseDocument();
            }
            else
            {
                // No backup exists, so a new file is created at dbPath.
                doc = CreateFloatingLicenseFile(dbPath);
            }
            return doc;
        }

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
                // The lock is held across load, change and save so that concurrent writers to this
                // node do not overwrite each other's changes.
                using (new FileLock(DbCredential, nodeName))
                {
                    var doc = LoadLicenseDocument();

                    if (doc == null)
                    {
                        throw new QlmLicenseException(Resources.DatabaseNotReady);
                    }

                    // The tag is evaluated as an XPath expression against the document.
                    var nodes = doc.SelectSingleNode(tag);
                    if (nodes != null)
                    {
                        XmlAttribute attrib = null;

                        try
                        {
                            // An existing attribute is reused. A new one is added only when it is
                            // absent.
                            attrib = nodes.Attributes?.GetNamedItem(attribute) as XmlAttribute;
                            if (attrib == null)
                            {
                                attrib = doc.CreateAttribute(attribute);
                                nodes.Attributes?.SetNamedItem(attrib);
                            }
                        }
                        catch
                        {
                            // If the lookup throws, the attribute is created and attached anyway.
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

                        // The tag is encoded so it is a valid element name.
                        XmlElement node = doc.CreateElement(XmlConvert.EncodeName(tag));

                        var attrib = doc.CreateAttribute(attribute);

                        attrib.Value = value;

                        node.Attributes?.SetNamedItem(attrib);

                        // When the document has no root, the new element is not attached, and the
                        // save below writes the document without it.
                        root?.AppendChild(node);
                    }

                    doc.Save(dbPath);
                }
            }
            catch (Exception ex)
            {
                LogMgr.Log(1, 45, Resources.NodeUnableToSave, ex.GetBaseException());
                throw;
            }
            // The method either returns true or throws. Failures are logged and rethrown.
            return bRet;
        }
    }
}
