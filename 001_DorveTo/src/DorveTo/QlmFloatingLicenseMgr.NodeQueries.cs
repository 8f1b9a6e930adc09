/*
 * Reads and edits the XML node database at dbPath, which records the nodes that hold floating
 * licenses. Attribute readers turn attribute text into typed values, fall back to a default when
 * the text is blank or unparsable, and decrypt only when asked to and the algorithm is Aes.
 * ReadNodeInfo, GetNodeCount and GetNodeList read read-only XPathDocument snapshots.
 * UnregisterNodes loads an editable document under a FileLock and saves it back. FindNode and
 * GetNodeListCacheFormatted retry reads, and ReleaseExpiredNodes picks stale nodes from a snapshot
 * and passes them to UnregisterNodes.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using System.Xml;
using System.Xml.XPath;

namespace DorveTo
{
    public partial class QlmFloatingLicenseMgr : QlmFloatingBase
    {
        /// <summary>
        /// Returns the attribute's text, or an empty string when the attribute is missing or
        /// reading it throws, as when node is null or has a null Attributes collection.
        /// </summary>
        private string GetXmlAttributeValue(XmlNode node, string attribute)
        {
            var FailSafeResult = string.Empty;
            try
            {
                var attr = node.Attributes[attribute];
                if (attr != null)
                {
                    FailSafeResult = attr.Value;
                }
            }
            catch { }

            return FailSafeResult;
        }

        /// <summary>
        /// A missing attribute, non-numeric text or a value beyond the Int32 range all yield
        /// defaultValue; "42" yields 42.
        /// </summary>
        private int GetXmlAttributeInt(XmlNode node, string attribute, int defaultValue)
        {
            var FailSafeResult = defaultValue;
            try
            {
                var attr = node.Attributes[attribute];
                if (attr != null)
                {
                    FailSafeResult = Convert.ToInt32(attr.Value);
                }
            }
            catch { }

            return FailSafeResult;
        }

        /// <summary>
        /// Blank text returns defaultValue without any decryption; Convert.ToBoolean accepts "true"
        /// or "False" in any case, and anything else falls back to defaultValue.
        /// </summary>
        private bool GetNavBool(XPathNavigator sub, string att_name, bool defaultValue, bool encrypted)
        {
            var FailSafeResult = defaultValue;
            var s = sub.GetAttribute(att_name, string.Empty);
            var valid = !string.IsNullOrWhiteSpace(s);
            if (valid)
            {
                try
                {
                    // Decryption runs only when the caller marks the attribute as encrypted and
                    // the configured algorithm is Aes; otherwise the stored text is parsed as it
                    // is.
                    if (encrypted && FloatingCryptAlogirithm == QlmEncryptionAlgorigthm.Aes)
                    {
                        s = DecryptValue(s);
                    }
                    FailSafeResult = Convert.ToBoolean(s);
                }
                catch { }
            }
            return FailSafeResult;
        }

        private DateTime GetNavDateTime(XPathNavigator sub, string att_name, DateTime defaultValue, bool encrypted)
        {
            var FailSafeResult = defaultValue;
            var s = sub.GetAttribute(att_name, string.Empty);
            var valid = !string.IsNullOrWhiteSpace(s);
            if (valid)
            {
                try
                {
                    if (encrypted && FloatingCryptAlogirithm == QlmEncryptionAlgorigthm.Aes)
                    {
                        s = DecryptValue(s);
                    }
                    // The text must match QlmLicense.DATE_FORMAT exactly under the invariant
                    // culture, or defaultValue is kept.
                    FailSafeResult = DateTime.ParseExact(s, QlmLicense.DATE_FORMAT, CultureInfo.InvariantCulture);
                }
                catch { }
            }
            return FailSafeResult;
        }

        private int GetNavInt(XPathNavigator sub, string att_name, int defaultValue, bool encrypted)
        {
            var FailSafeResult = defaultValue;
            var s = sub.GetAttribute(att_name, string.Empty);
            var valid = !string.IsNullOrWhiteSpace(s);
            if (valid)
            {
                try
                {
                    if (encrypted && FloatingCryptAlogirithm == QlmEncryptionAlgorigthm.Aes)
                    {
                        s = DecryptValue(s);
                    }
                    FailSafeResult = Convert.ToInt32(s);
                }
                catch { }
            }
            return FailSafeResult;
        }

        /// <summary>
        /// Returns the raw attribute text, decrypted under the same condition as the other readers;
        /// if decryption throws, the undecrypted text comes back, and a missing attribute gives an
        /// empty string.
        /// </summary>
        private string GetNavString(XPathNavigator sub, string att_name, string defaultValue, bool encrypted)
        {
            var s = sub.GetAttribute(att_name, string.Empty);
            var valid = !string.IsNullOrWhiteSpace(s);
            if (valid)
            {
                try
                {
                    if (encrypted && FloatingCryptAlogirithm == QlmEncryptionAlgorigthm.Aes)
                    {
                        s = DecryptValue(s);
                    }
                }
                catch { }
            }
            return s;
        }

        //Remove node from database file

        private bool UnregisterNodes(List<string> nodesToUnregister)
        {
            // Deletes every database entry whose nodeName matches a given name, ignoring case, and
            // saves only if something was removed. Each matched name is taken out of the caller's
            // list, so one name deletes at most one entry. Errors are logged and rethrown.
            System.Xml.XmlDocument xmlDoc = null;

            bool returnValue = false;

            try
            {
                // The lock spans load, edit and save so no other node writes the file in between;
                // leaving the using block deletes the lock file.
                using (FileLock fileLock = new FileLock(DbCredential, _nodeName))
                {
                    // An editable XmlDocument is required because XPathDocument navigators cannot
                    // delete nodes.
                    xmlDoc = LoadLicenseDocument();
                    System.Xml.XPath.XPathNavigator docNav = xmlDoc.CreateNavigator();
                    System.Xml.XPath.XPathNodeIterator nodeIterL = docNav.Select("/" + "LicGen" + "/");
                    while (nodeIterL.MoveNext())
                    {

                        System.Xml.XPath.XPathNavigator navL = nodeIterL.Current;
                        string nodeName = GetNavString(navL, "nodeName", "", false);
                        int i = 0;
                        foreach (string node in nodesToUnregister)
                        {
                            if (string.Compare(nodeName, node, true) == 0)
                            {
                                //remove node
                                navL.DeleteSelf();
                                // Deleting the current node invalidates the iterator, so the
                                // selection restarts from the root and rechecks earlier entries
                                // against the shortened list.
                                nodeIterL = docNav.Select("/" + "LicGen" + "/");
                                returnValue = true;
                                // i tracks the matched name's position; break leaves the foreach
                                // right after RemoveAt, so the list is not enumerated after it
                                // changes.
                                nodesToUnregister.RemoveAt(i);
                                break;
                            }
                            i++;
                        }
                    }

                    if (returnValue)
                    {
                        xmlDoc.Save(dbPath);
                    }
                }
            }
            catch (Exception ex)
            {
                QlmLicense.LogEvent(1, 75, StringResolver.GetString(54561), ex.Message);
                throw;
            }

            return returnValue;
        }



        /// <summary>
        /// Retries ReadNodeInfo up to MaxRetry times, sleeping RetryInterval after each exception,
        /// and returns false when all attempts fail or MaxRetry is zero or less. The NodeInfo is
        /// discarded.
        /// </summary>
        private bool FindNode(string nodeName, bool getCount, out int numRegisteredNodes)
        {
            NodeInfo nodeInfo = null;
            numRegisteredNodes = 0;
            int i = 0;
            while (i < MaxRetry)
            {
                try
                {
                    return ReadNodeInfo(nodeName, getCount, out nodeInfo, out numRegisteredNodes);
                }
                catch
                {
                    Thread.Sleep(RetryInterval);
                }
                i++;
            }
            return false;
        }


        /// <summary>
        /// Same retry loop, but it returns the NodeInfo and logs before each attempt. A completed
        /// read returns at once, so false means either not found or every retry failed.
        /// </summary>
        private bool FindNode(string nodeName, bool getCount, out NodeInfo nodeInfo, out int numRegisteredNodes)
        {
            nodeInfo = null;
            numRegisteredNodes = 0;
            int i = 0;
            while (i < MaxRetry)
            {
                try
                {
                    QlmLicense.LogEvent(4, 115, "GetNodesCount", string.Format(StringResolver.GetString(52171), _nodeName));

                    return ReadNodeInfo(nodeName, getCount, out nodeInfo, out numRegisteredNodes);
                }
                catch
                {
                    Thread.Sleep(RetryInterval);
                }
                i++;
            }

            return false;
        }


        /// <summary>
        /// Removes stale nodes from the database with notifications switched off; the finally block
        /// restores them even when an error is rethrown. Returns -1 when nothing expired, otherwise
        /// how many nodes were picked.
        /// </summary>
        private int ReleaseExpiredNodes()
        {
            int numActiveStations = -1;
            bool enableNotifications = EnableNotifications;
            EnableNotifications = false;
            try
            {
                // The scan reads a snapshot; the deletion happens in UnregisterNodes, which
                // reloads the file under the lock.
                System.Xml.XPath.XPathDocument xmlDoc1 = new System.Xml.XPath.XPathDocument(dbPath);
                System.Xml.XPath.XPathNavigator docNav1 = xmlDoc1.CreateNavigator();
                List<string> removedNodesId = new List<string>();
                System.Xml.XPath.XPathNodeIterator nodeIterator = docNav1.Select(StringResolver.GetString(52094));

                while (nodeIterator.MoveNext())
                {
                    System.Xml.XPath.XPathNavigator nav = nodeIterator.Current;

                    bool checkPing = GetNavBool(nav, StringResolver.GetString(51987), false, true);
                    string node = GetNavString(nav, StringResolver.GetString(51990), "", false);
                    bool removed = false;
                    // A value of -1 turns the last-access check off.
                    if (ActiveNodeMaxTimeWithOutPing != -1)
                    {
                        string lastAccess = GetNavString(nav, StringResolver.GetString(51979), "", false);
                        if (!string.IsNullOrWhiteSpace(lastAccess))
                        {
                            try
                            {
                                DateTime lastAccessDate;
                                try
                                {
                                    // One format is tried with the invariant culture, then a
                                    // second with the current culture, which a null provider
                                    // selects.
                                    lastAccessDate = DateTime.ParseExact(lastAccess, StringResolver.GetString(52026), CultureInfo.InvariantCulture);
                                }
                                catch
                                {
                                    lastAccessDate = DateTime.ParseExact(lastAccess, StringResolver.GetString(52001), null);
                                }
                                TimeSpan date = DateTime.Now - lastAccessDate;
                                // Example: with a limit of 24 and a last access 30 hours ago, 30 >
                                // 24 marks the node; at exactly 24 hours it stays.
                                if (date.TotalHours > ActiveNodeMaxTimeWithOutPing)
                                {
                                    removedNodesId.Add(node);
                                    removed = true;
                                }
                            }
                            catch
                            {
                                // Text that neither format parses also marks the node.
                                removedNodesId.Add(node);
                                removed = true;
                            }
                        }
                    }
                    // Runs only for unmarked nodes, so one entry is never added twice.
                    if (!removed && checkPing)
                    {
                        DateTime dateRegistered = GetNavDateTime(nav, StringResolver.GetString(51909), DateTime.MinValue, true);
                        int pingIntervalHours = GetNavInt(nav, StringResolver.GetString(51954), -1, true);
                        TimeSpan date = DateTime.Now - dateRegistered;
                        // Example: registered 5 hours ago with a 4-hour interval gives 5 >= 4, so
                        // the node is removed. A missing date defaults to DateTime.MinValue and a
                        // missing interval to -1, and either one makes the comparison true unless
                        // the date lies in the future.
                        if (date.TotalHours >= pingIntervalHours)
                        {
                            removedNodesId.Add(node);
                            removed = true;
                        }
                    }
                }

                if (removedNodesId.Count > 0)
                {
                    // Counted before UnregisterNodes runs, because that call removes names from
                    // this same list.
                    numActiveStations = removedNodesId.Count;
                    UnregisterNodes(removedNodesId);
                }
            }
            catch (System.Exception ex)
            {
                QlmLicense.LogEvent(1, 80, StringResolver.GetString(51938), ex.Message);
                throw;
            }
            finally
            {
                EnableNotifications = enableNotifications;
            }
            return numActiveStations;
        }



        /// <summary>
        /// Counts the selected entries and fills nodeInfo from the first name match, ignoring case.
        /// With getCount false the loop stops at the match: five entries matched at the second give
        /// 2, or 5 with getCount true. Errors are logged and rethrown for the retrying callers.
        /// </summary>
        private bool ReadNodeInfo(string nodeName, bool getCount, out NodeInfo nodeInfo, out int numRegisteredNodes)
        {
            bool foundInfo = false;
            numRegisteredNodes = 0;
            nodeInfo = null;
            try
            {
                System.Xml.XPath.XPathDocument xpathDoc = new System.Xml.XPath.XPathDocument(dbPath);

                System.Xml.XPath.XPathNavigator nav = xpathDoc.CreateNavigator();

                System.Xml.XPath.XPathNodeIterator nodeIterator = nav.Select(StringResolver.GetString(51258));

                while (nodeIterator.MoveNext())
                {
                    numRegisteredNodes = numRegisteredNodes + 1;

                    if (!foundInfo)
                    {
                        System.Xml.XPath.XPathNavigator nodeNav = nodeIterator.Current;

                        string xmlNodeName = GetNavString(nodeNav, StringResolver.GetString(53213), "", false);
                        if (string.Compare(xmlNodeName, nodeName, true) == 0)
                        {
                            foundInfo = true;
                            nodeInfo = new NodeInfo();

                            nodeInfo.NodeName = xmlNodeName;
                            // Offline fields are read as encrypted and default to false,
                            // DateTime.MinValue and -1.
                            nodeInfo.Offline = GetNavBool(nodeNav, StringResolver.GetString(53245), false, true);
                            nodeInfo.OfflineStartDate = GetNavDateTime(nodeNav, StringResolver.GetString(53206), DateTime.MinValue, true);
                            nodeInfo.OfflineDuration = GetNavInt(nodeNav, StringResolver.GetString(53237), -1, true);
                            string apXml = GetNavString(nodeNav, StringResolver.GetString(53191), "", false);
                            // Passed to DecryptValue whatever the configured algorithm is.
                            nodeInfo.UserData1 = DecryptValue(apXml);

                            if (!getCount)
                            {
                                break;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                QlmLicense.LogEvent(1, 85, StringResolver.GetString(53221), ex.Message);
                throw;
            }
            return foundInfo;

        }

        /// <summary>
        /// Tries GetNodeList up to MaxRetry times with RetryInterval pauses, and returns an empty
        /// string once all attempts fail or when MaxRetry is zero or less.
        /// </summary>
        private string GetNodeListCacheFormatted()
        {
            int i = 0;
            if (i < MaxRetry)
            {

                do
                {
                    try
                    {

                        return GetNodeList();
                    }
                    catch
                    {
                        Thread.Sleep(RetryInterval);
                        i++;
                    }
                }
                while (i < MaxRetry);
            }
            return string.Empty;

        }

        /// <summary>
        /// Logs errors without rethrowing and reports 0 in their place.
        /// </summary>
        private int GetNodeCount()
        {
            System.Xml.XPath.XPathDocument xmlDoc = null;
            System.Xml.XPath.XPathNavigator docNav = null;

            int numRegisteredNodes = 0;
            try
            {
                xmlDoc = new System.Xml.XPath.XPathDocument(dbPath);

                docNav = xmlDoc.CreateNavigator();

                System.Xml.XPath.XPathNodeIterator nodeIterator = docNav.Select(StringResolver.GetString(52692));
                numRegisteredNodes = nodeIterator.Count;

            }
            catch (System.Exception ex)
            {
                QlmLicense.LogEvent(1, 90, StringResolver.GetString(52712), ex.Message);
                numRegisteredNodes = 0;
            }

            return numRegisteredNodes;


        }

        /// <summary>
        /// Concatenates one fragment per entry, with no root element: PC1 with status active yields
        /// &lt;nodeinfo&gt;&lt;nodename&gt;PC1&lt;/nodename&gt;&lt;status&gt;active&lt;/status&gt;&lt;/nodeinfo&gt;.
        /// No entries give an empty string, and errors are rethrown.
        /// </summary>
        private string GetNodeList()
        {
            string nodesList = string.Empty;
            System.Xml.XPath.XPathDocument xmlDoc;
            try
            {
                xmlDoc = new System.Xml.XPath.XPathDocument(dbPath);

                System.Xml.XPath.XPathNavigator docNav = xmlDoc.CreateNavigator();

                System.Xml.XPath.XPathNodeIterator nodeIterator = docNav.Select(StringResolver.GetString(52657));

                while (nodeIterator.MoveNext())
                {

                    System.Xml.XPath.XPathNavigator nav = nodeIterator.Current;

                    string nodeName = GetNavString(nav, "nodeName", "", false);
                    string status = GetNavString(nav, "status", "", false);
                    nodesList += string.Format("<nodeinfo><nodename>{0}</nodename><status>{1}</status></nodeinfo>", nodeName, status);

                }
            }
            catch (System.Exception ex)
            {
                QlmLicense.LogEvent(1, 90, StringResolver.GetString(52537), ex.Message);
                throw;
            }
            return nodesList;
        }


        internal class AttributeEntry
        {
            public string AttributeName;
            public string AttributeValue;

            public AttributeEntry(string att, string val)
            {
                AttributeName = att;
                AttributeValue = val;
            }
        }

    }
}
