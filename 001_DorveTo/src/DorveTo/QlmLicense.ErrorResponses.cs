/*
 * Checks whether more copies of the application are running than the licence count allows, and
 * builds error replies as XML text. CheckInstanceLimit gets a table of running instances from
 * IsTerminalServer.GetNumberOfInstances and compares its size with NumberOfLicenses, logging an
 * event either way it trips or fails. The error builders share one shape: an ErrorResponse root
 * with an ErrorDescription child whose text is passed through HttpUtility.JavaScriptStringEncode,
 * plus code-specific children. FindOrCreateXmlNode is the helper each XmlDocument-based builder
 * uses to add those elements.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Net;
using System.Text;
using System.Xml;
using System.Web;

namespace DorveTo
{
    public partial class QlmLicense : IQlmLicense, IDisposable
    {
        /// <summary>
        /// Returns true only when limitTerminalServerInstances is set and the table has more
        /// entries than NumberOfLicenses; otherwise errorMessage stays empty. Any exception is
        /// logged as an error with event id 110 and the method returns false.
        /// </summary>
        private bool CheckInstanceLimit(out string errorMessage)
        {
            var ret = false;
            errorMessage = string.Empty;

            if (limitTerminalServerInstances)
			{
                try
                {
                    Hashtable processInfoDic;
                    IsTerminalServer.GetNumberOfInstances(out processInfoDic);

                    var maxInstancecount = NumberOfLicenses;
                    // Strictly greater: with NumberOfLicenses at 2, two entries pass and a third
                    // trips the limit.
                    if (processInfoDic.Count > maxInstancecount)
                    {
                        var sb = new StringBuilder();
                        var productName = string.Empty;
                        // A failure while listing entries is swallowed, so the message below is
                        // still built from whatever was gathered before it.
                        try
                        {
                            foreach (DictionaryEntry item in processInfoDic)
                            {
                                var pinfo = (ProcessInfo)item.Value;
                                // The name in the message is the process name of the last entry
                                // enumerated.
                                productName = pinfo.ProcessName;
                                sb.AppendFormat("\r\n\t{0}\t{1}\t{2}", productName, pinfo.ProcessName, pinfo.ProcessID, pinfo.SessionID);
                            }
                        }
                        catch
                        {
                        }
                        // Placeholders map as {0} process name, {1} entry count, {2} licence
                        // limit, {3} the list of running instances.
                        errorMessage = string.Format(
                            "Error: The maximum number of terminal server '{0}' instances allowed '{2}' has been exceeded since the session restore feature was used. Exiting application.\r\nRunning instances (count={1}):{3}",
                            productName,
                            processInfoDic.Count,
                            NumberOfLicenses,
                            sb.ToString());
                        // The exceeded case is logged as Information with event id 100 before the
                        // method reports true.
                        LogEvent_Old(EventLogEntryType.Information, 100, "MelreRen", errorMessage);
                        ret = true;
                    }
                }
                catch (Exception ex)
                {
                    LogEvent_Old(EventLogEntryType.Error, 110, "MelreRen", "Error: " + ex.Message);
                }
            }

            return ret;
        }
        
        /// <summary>
        /// Always creates a new element rather than searching for one. It is appended under
        /// nodeParent, or as the document root when nodeParent is null. Any exception is swallowed
        /// and null is returned.
        /// </summary>
        private static XmlNode FindOrCreateXmlNode(XmlDocument doc, XmlNode nodeParent, string name)
        {
            XmlNode node = null;
            try
            {
                node = doc.CreateElement(name);
                if (nodeParent != null)
                {
                    nodeParent.AppendChild(node);
                }
                else
                {
                    doc.AppendChild(node);
                }
            }
            catch (Exception)
            {
            }
            return node;
        }

        /// <summary>
        /// Same as the four-argument overload with the response text left out.
        /// </summary>
        protected string ConstructErrorResponse(string message, WebException ex, string webServiceUrl)
        {
            return ConstructErrorResponse(message, ex, webServiceUrl, false);
        }

        /// <summary>
        /// Produces ErrorResponse with ErrorDescription, a Parameters element holding "100", and a
        /// Status element only when ex is given. The description is the message, then the exception
        /// message, status and optionally the response, each followed by a line break and two
        /// spaces, and finally the service URL.
        /// </summary>
        protected string ConstructErrorResponse(string message, WebException ex, string webServiceUrl, bool includeInnerException)
        {
            
            XmlDocument xmlDocument = new XmlDocument();
            XmlNode xmlNode = FindOrCreateXmlNode(xmlDocument, null, "ErrorResponse");
            XmlNode innerNode = FindOrCreateXmlNode(xmlDocument, xmlNode, "ErrorDescription");
            string innerText = HttpUtility.JavaScriptStringEncode(message);
            if (ex != null)
            {
                innerText = innerText + HttpUtility.JavaScriptStringEncode(ex.Message);
                innerText = innerText + "\r\n  ";
                innerText = innerText + HttpUtility.JavaScriptStringEncode(ex.Status.ToString());
                innerText = innerText + "\r\n  ";
                if (includeInnerException && ex.Response != null)
                {
                    innerText = innerText + HttpUtility.JavaScriptStringEncode(ex.Response.ToString());
                    innerText = innerText + "\r\n  ";
                }
            }
            innerText = innerText + string.Format("  Web Service{0}", webServiceUrl);
            // Setting InnerText lets OuterXml escape markup characters, so the encoded text cannot
            // break the XML structure.
            innerNode.InnerText = innerText;
            XmlNode xmlNode2 = FindOrCreateXmlNode(xmlDocument, xmlNode, "Parameters");
            xmlNode2.InnerText = 100.ToString();
            if (ex != null)
            {
                XmlNode xmlNode3 = FindOrCreateXmlNode(xmlDocument, xmlNode, "Status");
                xmlNode3.InnerText = ex.Status.ToString();
            }
            string result = xmlDocument.OuterXml;
            return result;
        }
        
        /// <summary>
        /// Shortcut that fixes the error code to ConnectionToServer_Error.
        /// </summary>
        internal static string ConstructConnectionErrorResponse(string message, Exception ex, string webServiceUrl)
        {
            return ConstructServerErrorResponse(message, ex, webServiceUrl, EServerErrorCode.ConnectionToServer_Error);
        }
        
        /// <summary>
        /// Static variant accepting any Exception. It records the code in an ErrorCode element in
        /// place of the Parameters and Status elements.
        /// </summary>
        internal static string ConstructServerErrorResponse(string message, Exception ex, string webServiceUrl, EServerErrorCode errorCode)
        {
            XmlDocument xmlDocument = new XmlDocument();
            XmlNode innerNode = FindOrCreateXmlNode(xmlDocument, null, "ErrorResponse");
            XmlNode node = FindOrCreateXmlNode(xmlDocument, innerNode, "ErrorDescription");
            string innerText = HttpUtility.JavaScriptStringEncode(message);
            if (ex != null)
            {
                innerText = innerText + HttpUtility.JavaScriptStringEncode(ex.Message);
                innerText = innerText + "  Original Error:";
            }
            innerText = innerText + "\r\n  Web Service: " + webServiceUrl;
            node.InnerText = innerText;
            XmlNode xmlNode = FindOrCreateXmlNode(xmlDocument, innerNode, "ErrorCode");
            // For a defined enum value this is the member name, e.g. "ConnectionToServer_Error".
            xmlNode.InnerText = errorCode.ToString();
            return xmlDocument.OuterXml;
        }

        /// <summary>
        /// Builds the same root and description shape by string concatenation instead of
        /// XmlDocument. The message is appended without a line break, so the exception message
        /// follows it directly, and each AppendLine adds Environment.NewLine.
        /// </summary>
        internal static string ConstructErrorMessage(string message, Exception ex)
        {
            StringBuilder sb = new StringBuilder(128);
            sb.AppendLine("<ErrorResponse>");
            sb.AppendLine("<ErrorDescription>");
            var tempString = HttpUtility.JavaScriptStringEncode(message);
            sb.Append(tempString);
            if (ex != null)
            {
                sb.AppendLine(HttpUtility.JavaScriptStringEncode(ex.Message));
            }
            sb.AppendLine("</ErrorDescription></ErrorResponse>");
            var temp = sb.ToString();
            return temp;
        }
        
        private void ApplyDllLoadOptions(bool loadDllFromMemory, bool registrationFreeAssembly, bool favorLoadDllFromMemory, bool disableExtractDllToDisk)
        {
            if (Environment.OSVersion.Version.Major < 6)
            {
            }
        }

        /// <summary>
        /// Yields IntPtr.Zero on every read, a null native handle.
        /// </summary>
        private nint DefaultHandle
        {
            get
            {
                nint val = IntPtr.Zero;
                return val;
            }
        }
    }
}
