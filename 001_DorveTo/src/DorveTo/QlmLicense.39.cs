using System;
using System.Collections;
using System.Diagnostics;
using System.Net;
using System.Text;
using System.Xml;

namespace DorveTo
{
    public partial class QlmLicense : IQlmLicense, IDisposable
    {
        /// <summary>
        /// Returns true only when the terminal-server limit is enabled and the running instance
        /// count is above the configured maximum. Any failure while counting is logged under event
        /// 110 and reported as false, so errors never stop the application here.
        /// </summary>
        private bool CheckInstanceLimit(out string errorMessage)
        {
            var ret = false;
            errorMessage = string.Empty;

            if (limitTerminalServerInstances)
			{
                try
                {
                    var processInfoDic = SystemHelp.GetRDHostProcessInfoDic();

                    var maxInstancecount = tbSessionRestoreHelp.GetMaxInstancecount(this);
                    // Strictly greater: with a maximum of 2, two running instances pass and a
                    // third triggers the exit message.
                    if (processInfoDic.Count > maxInstancecount)
                    {
                        var sb = new StringBuilder();
                        var productName = string.Empty;
                        // A failure while listing instances is swallowed so the message is still
                        // built with whatever rows were appended so far.
                        try
                        {
                            foreach (DictionaryEntry item in processInfoDic)
                            {
                                var pinfo = (ProcessInfo)item.Value;
                                // The product name in the message comes from the last entry
                                // enumerated.
                                productName = pinfo.ProductName;
                                sb.AppendFormat("\r\n\t{0}\t{1}\t{2}", productName, pinfo.ProcessName, pinfo.ProcessID, pinfo.SessionID);
                            }
                        }
                        catch
                        {
                        }
                        errorMessage = string.Format(
                            "Error: The maximum number of terminal server '{0}' instances allowed '{2}' has been exceeded since the session restore feature was used. Exiting application.\r\nRunning instances (count={1}):{3}",
                            productName,
                            processInfoDic.Count,
                            tbSessionRestoreHelp.GetMaxInstancecount(this),
                            sb.ToString());
                        SystemHelp.WriteEventLog(EventLogEntryType.Information, 100, "MelreRen", errorMessage);
                        ret = true;
                    }
                }
                catch (Exception ex)
                {
                    SystemHelp.WriteEventLog(EventLogEntryType.Error, 110, "MelreRen", "Error: " + ex.Message);
                }
            }

            return ret;
        }
        
        /// <summary>
        /// Always creates a new element and never looks up an existing one. With a null parent it
        /// becomes the document root. Any exception is swallowed and null is returned, so callers
        /// that set InnerText on the result depend on creation succeeding.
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

        protected string ConstructErrorResponse(string message, WebException ex, string webServiceUrl)
        {
            return ConstructErrorResponse(message, ex, webServiceUrl, false);
        }

        /// <summary>
        /// Builds an ErrorResponse with ErrorDescription and Parameters, plus a Status element only
        /// when a WebException is given. The response body is added to the description only when
        /// includeInnerException is set and a response exists.
        /// </summary>
        protected string ConstructErrorResponse(string message, WebException ex, string webServiceUrl, bool includeInnerException)
        {
            
            XmlDocument xmlDocument = SystemHelp.CreateXmlDocument();
            XmlNode xmlNode = FindOrCreateXmlNode(xmlDocument, null, "ErrorResponse");
            XmlNode innerNode = FindOrCreateXmlNode(xmlDocument, xmlNode, "ErrorDescription");
            string innerText = SystemHelp.JsonEncode(message);
            if (ex != null)
            {
                innerText = innerText + SystemHelp.JsonEncode(ex.Message);
                innerText = innerText + "\r\n  ";
                innerText = innerText + SystemHelp.JsonEncode(ex.Status.ToString());
                innerText = innerText + "\r\n  ";
                if (includeInnerException && ex.Response != null)
                {
                    innerText = innerText + SystemHelp.JsonEncode(ex.Response.ToString());
                    innerText = innerText + "\r\n  ";
                }
            }
            innerText = innerText + string.Format("  Web Service{0}", webServiceUrl);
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
        
        internal static string ConstructConnectionErrorResponse(string message, Exception ex, string webServiceUrl)
        {
            return ConstructServerErrorResponse(message, ex, webServiceUrl, EServerErrorCode.ConnectionToServer_Error);
        }
        
        /// <summary>
        /// Static so it can be called without a license instance. ErrorCode carries the enum name,
        /// so with ConnectionToServer_Error the element text is "ConnectionToServer_Error".
        /// </summary>
        internal static string ConstructServerErrorResponse(string message, Exception ex, string webServiceUrl, EServerErrorCode errorCode)
        {
            XmlDocument xmlDocument = SystemHelp.CreateXmlDocument();
            XmlNode innerNode = FindOrCreateXmlNode(xmlDocument, null, "ErrorResponse");
            XmlNode node = FindOrCreateXmlNode(xmlDocument, innerNode, "ErrorDescription");
            string innerText = SystemHelp.JsonEncode(message);
            if (ex != null)
            {
                innerText = innerText + SystemHelp.JsonEncode(ex.Message);
                innerText = innerText + "  Original Error:";
            }
            innerText = innerText + "\r\n  Web Service: " + webServiceUrl;
            node.InnerText = innerText;
            XmlNode xmlNode = FindOrCreateXmlNode(xmlDocument, innerNode, "ErrorCode");
            xmlNode.InnerText = errorCode.ToString();
            return xmlDocument.OuterXml;
        }

        /// <summary>
        /// Builds the XML as plain text, not through XmlDocument. Escaping of the description
        /// therefore rests on JsonEncode alone.
        /// </summary>
        internal static string ConstructErrorMessage(string message, Exception ex)
        {
            StringBuilder sb = new StringBuilder(128);
            sb.AppendLine("<ErrorResponse>");
            sb.AppendLine("<ErrorDescription>");
            var tempString = SystemHelp.JsonEncode(message);
            // Appended without a line break, so the exception message follows the message text
            // directly.
            sb.Append(tempString);
            if (ex != null)
            {
                sb.AppendLine(SystemHelp.JsonEncode(ex.Message));
            }
            sb.AppendLine("</ErrorDescription></ErrorResponse>");
            var temp = sb.ToString();
            return temp;
        }
        
        /// <summary>
        /// Timer callback. A call that arrives while another is running logs event 590 and returns
        /// at once.
        /// </summary>
        public void QlmTimerEvent(object stateInfo)
        {
            // Stays false unless this call is skipped as overlapping. The finally block then
            // leaves the flag set for the call still running, and clears it otherwise.
            var token = false;
            try
            {
                SystemHelp.WriteEventLog(EventLogEntryType.Information, 570, "QlmTimerEvent", string.Format(
                    "productID={0},serialNumber={1},actionStatisticsContext={2}",
                    productID,
                    OfflinePeriodExceededAction,
                    actionStatisticsContext));

                if (inTimerCallback)
                {
                    token = true;
                    SystemHelp.WriteEventLog(EventLogEntryType.Information, 590, "QlmTimerEvent", "QlmTimerEvent: previous call still in progress");
                    return;
                }

                // Set only after the overlap check, so every path below, including early returns
                // and exceptions, clears it in the finally block.
                inTimerCallback = true;
                var serverUrl = string.Empty;
                var floatingLicenseData = string.Empty;
                if (IsFloatingLicense)
                {
                    GetServerUrlAndFloatingLicenseData(ref serverUrl, ref floatingLicenseData);
                    // Gives up only when both values are blank. If either one is present, the
                    // offline check still runs.
                    if (string.IsNullOrWhiteSpace(serverUrl) && string.IsNullOrWhiteSpace(floatingLicenseData))
                    {
                        SystemHelp.WriteEventLog(EventLogEntryType.Error, 575, "QlmTimerEvent", "QlmTimerEvent Error: Server url or floating license data is empty");
                        return;
                    }

                    // Floating license data is dropped when no computer ID is set, so the check
                    // falls back to the server URL alone.
                    if (!string.IsNullOrWhiteSpace(floatingLicenseData) && string.IsNullOrWhiteSpace(computerID))
                    {
                        floatingLicenseData = string.Empty;
                        SystemHelp.WriteEventLog(EventLogEntryType.Warning, 760, "QlmTimerEvent", "Clear floatingLicenseData because how not use it.");
                    }

                    var ret = CheckHasOfflinePeriodExceeded(serverUrl, floatingLicenseData);
                    // Acts only when the offline check returns something other than -1 and an
                    // action other than DoNothing is configured.
                    if (ret != -1 && OfflinePeriodExceededAction != EOfflinePeriodExceededAction.DoNothing)
                    {
                        EServerErrorCode errorCode = default;
                        string errorMsg = null;
                        var hr = GetOfflineLicenseExpireDate(string.Empty, serverUrl, floatingLicenseData, computerID, ref errorCode, ref errorMsg);
                        if (hr == false)
                        {
                            SystemHelp.WriteEventLog(EventLogEntryType.Warning, 580, "QlmTimerEvent", "QlmTimerEvent Error: Cannot process offline period exceeded action: " + OfflinePeriodExceededAction.ToString());
                            // The actions are tested in order: exit, throw, fire event. Exit
                            // returns before the others are reached.
                            var processStr = offlinePeriodExceededAction == EOfflinePeriodExceededAction.ExitApp;
                            if (processStr == true)
                            {
                                SystemHelp.WriteEventLog(EventLogEntryType.Warning, 581, "QlmTimerEvent", "QlmTimerEvent Error: The exit application");
                                // Ends the process with exit code 4, so the finally block and any
                                // later action never run.
                                SystemHelp.ExitCurProcess(4);
                                return;
                            }
                            var bThrowException = offlinePeriodExceededAction == EOfflinePeriodExceededAction.ThrowException;
                            if (bThrowException == true)
                            {
                                SystemHelp.WriteEventLog(EventLogEntryType.Warning, 582, "QlmTimerEvent", "QlmTimerEvent Error: Throw exception");
                                // Thrown inside the outer try, so it is caught below and passed to
                                // ReportException rather than reaching the timer's caller.
                                throw new QlmLicenseException(errorMsg);
                            }
                            var bFireEvent = offlinePeriodExceededAction == EOfflinePeriodExceededAction.FireEvent;
                            if (bFireEvent == true)
                            {
                                SystemHelp.WriteEventLog(EventLogEntryType.Information, 583, "QlmTimerEvent", "QlmTimerEvent Error: Fire event callback");
                                var eventArgs = new OfflinePeriodExceeded_EventArgs();
                                eventArgs.ServerErrorCode = errorCode;
                                eventArgs.ErrorMsg = errorMsg;
                                eventArgs.ActivationKey = ActivationKey;
                                // The event handler takes precedence. The ref-style callback runs
                                // only when no handler is attached, so at most one of them is
                                // invoked.
                                if (offlinePeriodExceededHandler != null)
                                {
                                    offlinePeriodExceededHandler(this, eventArgs);
                                }
                                else if (offlinePeriodExceededCallack != null)
                                {
                                    IOfflinePeriodExceeded_EventArgs cbeventArgs = eventArgs;
                                    offlinePeriodExceededCallack(ref cbeventArgs);
                                }
                            }
                            
                        }
                        else
                        {
                            SystemHelp.WriteEventLog(EventLogEntryType.Information, 571, "QlmTimerEvent", "QlmTimerEvent Error: Get mail expireddate fail");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                SystemHelp.ReportException(ex.Message);
            }
            finally
            {
                // Restores the flag on every path, including early returns and exceptions.
                inTimerCallback = token;
            }
        }

        private void ApplyDllLoadOptions(bool loadDllFromMemory, bool registrationFreeAssembly, bool favorLoadDllFromMemory, bool disableExtractDllToDisk)
        {
            if (!SystemHelp.IsVista())
            {
            }
        }

        private nint DefaultHandle
        {
            get
            {
                // Always zero.
                nint val = IntPtr.Zero;
                return val;
            }
        }
    }
}
