using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Threading;

namespace DorveTo
{
    public partial class QlmFloatingLicenseMgr : QlmFloatingBase
    {
        #region "private methods"

        //Remove node from database file

        private bool UnregisterNodes(List<string> nodesToUnregister)
        {
            System.Xml.XmlDocument xmlDoc = null;

            bool returnValue = false;

            try
            {
                // The file lock is held across the load, the edits and the save, so other
                // processes cannot interleave writes with this one.
                using (FileLock fileLock = new FileLock(DbCredential, _nodeName))
                {
                    xmlDoc = ProductInfo.LoadCurrentUserXmlFile(this);
                    System.Xml.XPath.XPathNavigator docNav = xmlDoc.CreateNavigator();
                    System.Xml.XPath.XPathNodeIterator nodeIterL = docNav.Select("/" + "LicGen" + "/");
                    while (nodeIterL.MoveNext())
                    {

                        System.Xml.XPath.XPathNavigator navL = nodeIterL.Current;
                        string nodeName = QlmXmlLib.eBuyGetValueOrDefault(navL, "nodeName", "");
                        int i = 0;
                        foreach (string node in nodesToUnregister)
                        {
                            // The machine name comparison ignores case, so "PC1" and "pc1" are the
                            // same seat.
                            if (string.Compare(nodeName, node, true) == 0)
                            {
                                //remove node
                                navL.DeleteSelf();
                                // DeleteSelf invalidates the iterator, so the selection restarts
                                // from the top. Rows already checked are visited again, but their
                                // names no longer match because each matched name is taken out of
                                // the list.
                                nodeIterL = docNav.Select("/" + "LicGen" + "/");
                                returnValue = true;
                                // Removing the matched name keeps a duplicate row with the same
                                // machine name from being deleted twice in one call. This mutates
                                // the caller's list, so the caller must not reuse it afterwards.
                                nodesToUnregister.RemoveAt(i);
                                break;
                            }
                            i++;
                        }
                    }

                    // The store is written back only when at least one row was deleted, so an
                    // unmatched list leaves the file untouched.
                    if (returnValue)
                    {
                        xmlDoc.Save(dbPath);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Log(1, 75, StringResolver.GetString(54561), ExceptionResponseBuilder.GetExceptionMessage(ex));
                // The failure is logged and then rethrown so that the retry wrappers and callers
                // still see it.
                throw;
            }

            return returnValue;
        }



        private bool TryRegisterNodes(string nodeName, bool getCount, out int numRegisteredNodes)
        {
            NodeInfo nodeInfo = null;
            numRegisteredNodes = 0;
            int i = 0;
            // Any exception counts as a busy store. The read is attempted up to MaxRetry times
            // with RetryInterval between tries, and false is returned if every try fails. If
            // MaxRetry is zero or less, nothing is read.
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


        private bool TryGetNodeInfo(string nodeName, bool getCount, out NodeInfo nodeInfo, out int numRegisteredNodes)
        {
            nodeInfo = null;
            numRegisteredNodes = 0;
            int i = 0;
            while (i < MaxRetry)
            {
                try
                {
                    Logger.Log(4, 115, "GetNodesCount", string.Format(StringResolver.GetString(52171), _nodeName));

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


        private int GetRemainingDays()
        {
            int numActiveStations = -1;
            bool enableNotifications = EnableNotifications;
            // Notifications are switched off during the purge and restored in finally, even when
            // the purge throws.
            EnableNotifications = false;
            try
            {
                System.Xml.XPath.XPathDocument xmlDoc1 = new System.Xml.XPath.XPathDocument(dbPath);
                System.Xml.XPath.XPathNavigator docNav1 = xmlDoc1.CreateNavigator();
                List<string> removedNodesId = new List<string>();
                System.Xml.XPath.XPathNodeIterator nodeIterator = docNav1.Select(StringResolver.GetString(52094));

                while (nodeIterator.MoveNext())
                {
                    System.Xml.XPath.XPathNavigator nav = nodeIterator.Current;

                    bool checkPing = GetNodeValue(nav, StringResolver.GetString(51987), false, true);
                    string node = QlmXmlLib.eBuyGetValueOrDefault(nav, StringResolver.GetString(51990), "");
                    bool removed = false;
                    // A value of -1 for ActiveNodeMaxTimeWithOutPing disables the last-access
                    // check.
                    if (ActiveNodeMaxTimeWithOutPing != -1)
                    {
                        string lastAccess = QlmXmlLib.eBuyGetValueOrDefault(nav, StringResolver.GetString(51979), "");
                        if (!string.IsNullOrWhiteSpace(lastAccess))
                        {
                            try
                            {
                                DateTime lastAccessDate;
                                try
                                {
                                    lastAccessDate = DateTime.ParseExact(lastAccess, StringResolver.GetString(52026), CultureInfo.InvariantCulture);
                                }
                                catch
                                {
                                    // The fallback format is parsed with the current culture. If
                                    // both formats fail, the outer catch treats the machine as
                                    // expired.
                                    lastAccessDate = DateTime.ParseExact(lastAccess, StringResolver.GetString(52001), null);
                                }
                                // The age is measured in local time. For example, a machine last
                                // seen 30 hours ago, with a limit of 24, is purged.
                                TimeSpan date = DateTime.Now - lastAccessDate;
                                if (date.TotalHours > ActiveNodeMaxTimeWithOutPing)
                                {
                                    removedNodesId.Add(node);
                                    removed = true;
                                }
                            }
                            catch
                            {
                                removedNodesId.Add(node);
                                removed = true;
                            }
                        }
                    }
                    // The ping check runs only on rows not already marked, so a machine is never
                    // listed twice.
                    if (!removed && checkPing)
                    {
                        DateTime dateRegistered = GetNodeValue(nav, StringResolver.GetString(51909), DateTime.MinValue, true);
                        int pingIntervalHours = GetNodeValue(nav, StringResolver.GetString(51954), -1, true);
                        // The age is measured from the registration date, not from the last
                        // access. A missing ping interval defaults to -1, and a missing date
                        // defaults to DateTime.MinValue, so either case makes the row expire.
                        TimeSpan date = DateTime.Now - dateRegistered;
                        if (date.TotalHours >= pingIntervalHours)
                        {
                            removedNodesId.Add(node);
                            removed = true;
                        }
                    }
                }

                if (removedNodesId.Count > 0)
                {
                    // The value returned is the number of purged machines, or -1 when none were
                    // purged, despite the variable's name.
                    numActiveStations = removedNodesId.Count;
                    // The unregister call takes its own file lock and reloads the store, so this
                    // read-only pass does not hold the lock.
                    UnregisterNodes(removedNodesId);
                }
            }
            catch (System.Exception ex)
            {
                Logger.Log(1, 80, StringResolver.GetString(51938), ExceptionResponseBuilder.GetExceptionMessage(ex));
                throw;
            }
            finally
            {
                EnableNotifications = enableNotifications;
            }
            return numActiveStations;
        }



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
                    // Every row is counted even after the match is found, so that the count is
                    // complete when getCount is true.
                    numRegisteredNodes = numRegisteredNodes + 1;

                    if (!foundInfo)
                    {
                        System.Xml.XPath.XPathNavigator nodeNav = nodeIterator.Current;

                        string xmlNodeName = QlmXmlLib.eBuyGetValueOrDefault(nodeNav, StringResolver.GetString(53213), "");
                        if (string.Compare(xmlNodeName, nodeName, true) == 0)
                        {
                            foundInfo = true;
                            nodeInfo = new NodeInfo();

                            nodeInfo.NodeID = xmlNodeName;
                            nodeInfo.LogicalRegistrationSupported = GetNodeValue(nodeNav, StringResolver.GetString(53245), false, true);
                            nodeInfo.DateRegistered = GetNodeValue(nodeNav, StringResolver.GetString(53206), DateTime.MinValue, true);
                            nodeInfo.PingIntervalHours = GetNodeValue(nodeNav, StringResolver.GetString(53237), -1, true);
                            string apXml = GetNodeValue(nodeNav, StringResolver.GetString(53191), "", false);
                            nodeInfo.APxml = DecodeNodeData(apXml);

                            // When no count is needed, the scan stops at the first match.
                            // numRegisteredNodes then holds only the rows seen so far.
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
                Logger.Log(1, 85, StringResolver.GetString(53221), ExceptionResponseBuilder.GetExceptionMessage(ex));
                throw;
            }
            return foundInfo;

        }

        private string GetNodeIdentity()
        {
            int i = 0;
            // The do-while repeats the same test as the if. With MaxRetry at zero or less, an
            // empty string is returned without reading the store.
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
                // Unlike the other readers, a failed count is logged and reported as zero instead
                // of being thrown.
                Logger.Log(1, 90, StringResolver.GetString(52712), ExceptionResponseBuilder.GetExceptionMessage(ex));
                numRegisteredNodes = 0;
            }

            return numRegisteredNodes;


        }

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

                    string nodeName = QlmXmlLib.eBuyGetValueOrDefault(nav, "nodeName", "");
                    string status = QlmXmlLib.eBuyGetValueOrDefault(nav, "status", "");
                    // Names and statuses are inserted without XML escaping, so the result is
                    // well-formed only if the values contain no markup characters.
                    nodesList += string.Format("<nodeinfo><nodename>{0}</nodename><status>{1}</status></nodeinfo>", nodeName, status);

                }
            }
            catch (System.Exception ex)
            {
                Logger.Log(1, 90, StringResolver.GetString(52537), ExceptionResponseBuilder.GetExceptionMessage(ex));
                throw;
            }
            return nodesList;
        }

        private void SaveNodeSettings(System.Xml.XPath.XPathNavigator nav)
        {
            System.Xml.XmlWriterSettings wsettings = new System.Xml.XmlWriterSettings();

            wsettings.Indent = true;

            // XmlWriter.Create overwrites dbPath with the given subtree, indented. No file lock is
            // taken here.
            using (System.Xml.XmlWriter writer = System.Xml.XmlWriter.Create(dbPath, wsettings))
            {
                nav.WriteSubtree(writer);
                writer.Flush();
            }
        }

        #endregion
    }
}
