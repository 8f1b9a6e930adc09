using System;
using System.Runtime.InteropServices;
using System.Xml.XPath;
using System.Management;
using System.Security.Cryptography.Xml;
using DorveTo.QlmWebService;

namespace DorveTo
{
    public partial class QlmLicense : IQlmLicense, IDisposable
    {
        /// <summary>
        /// Checks whether an update exists for the current application. 
        /// This queries the QLM license server.
        /// </summary>
        /// <param name="webServiceUrl">Web service URL ex. http://www.mystore.com/QLM/LicenseService.asmx</param>
        /// <param name="activationKey">Activated key of the software. An empty string if the software has not been activated.</param>
        /// <param name="computerKey">Encrypted value returned by GenerateComputerKey.</param>
        public string GetEligibleVersion(string webServiceUrl, string activationKey, string computerKey,
            int productID, int majorVersion, int minorVersion, out string latestVersion,
            out string downloadUrl, out string notes, out string response)
        {
            var result = string.Empty;
            latestVersion = string.Empty;
            downloadUrl = string.Empty;
            notes = string.Empty;
            response = string.Empty;

            try
            {
                DisplayNagDialog();
                ActivateWithWebService(webServiceUrl);

                try
                {
                    if (UseNetCoreServer(webServiceUrl))
                    {
                        response = QlmLicenseWebServiceExtensions.GetEligibleVersion(this,
                            GetWebServiceUrl(webServiceUrl),
                            activationKey,
                            computerKey,
                            productID,
                            majorVersion,
                            minorVersion,
                            out latestVersion,
                            out downloadUrl,
                            out notes);
                    }
                    else
                    {
                        QlmWebService.QlmService ws = CreateServiceWithEndpoint(webServiceUrl, GUID, enableSoapExtension);

                        // .Result blocks the calling thread until the SOAP call completes.
                        // Transport failures then arrive as AggregateException and are caught by
                        // the outer catch, not by the WebException handler.
                        response = ws.GetEligibleVersionAsync(QlmWebServiceUtils.soapExtension, activationKey, computerKey,
                            productID, majorVersion, minorVersion).Result.result;
                    }
                }
                catch (System.Net.WebException e)
                {
                    // A network failure is turned into an error response string, so ParseResults
                    // still runs and reports failure instead of the exception escaping.
                    response = ConstructErrorResponse(Resources.GenericQLMNetworkCredentialErrorToUser, e, webServiceUrl);
                }

                ILicenseInfo lic = new LicenseInfo();
                var sxml = string.Empty;

                // The version fields below are read only when parsing succeeded.
                var ok = ParseResults(response, ref lic, ref sxml);

                if (ok)
                {
                    latestVersion = lic.LatestVersion;
                    notes = lic.LatestVersionNotes;
                    downloadUrl = lic.LatestVersionUrl;
                    response = lic.InfoMessage;
                    // The return value is the eligible-version text from the server reply. It
                    // stays empty on any failure.
                    result = lic.EligibleVersion;
                }
            }
            catch (System.Exception e)
            {
                // Any other exception, including ones from the nag dialog or activation, ends up
                // as the response text. The method never throws to the caller.
                response = e.Message;
            }

            return result;
        }

        /// <summary>
        /// Subscribes or unsubscribes the customer from the email list.
        /// You define the email list in the Customization tab of the QLM Manager.
        /// </summary>
        /// <param name="webServiceUrl">Web service URL ex. http://www.mystore.com/QLM/LicenseService.asmx</param>
        /// <param name="response">XML string response.</param>
        public bool SubscribeToMailList(string webServiceUrl, string customerEmail, bool includeInMailList,
            out string response)
        {
            response = string.Empty;

            // Unlike GetEligibleVersion, these calls sit outside the try, so exceptions from them
            // propagate to the caller.
            DisplayNagDialog();
            ActivateWithWebService(webServiceUrl);

            try
            {
                // Arguments that identify a customer or key are encrypted with the admin
                // encryption key before being sent on either server path.
                string encryptedCustomerEmail = wsUtils.EncryptArguments(customerEmail, wsUtils.AdminEncryptionKey, encryptionEncoding);

                if (UseNetCoreServer(webServiceUrl))
                {
                    response = QlmLicenseWebServiceExtensions.SubscribeToMailList(this, GetWebServiceUrl(webServiceUrl), encryptedCustomerEmail, includeInMailList);
                }
                else
                {
                    QlmWebService.QlmService ws = CreateServiceWithEndpoint(webServiceUrl, GUID, enableSoapExtension);
                    // Only WebException is caught. An AggregateException from .Result propagates
                    // out of this method.
                    response = ws.SubscribeToMailListAsync(QlmWebServiceUtils.soapExtension, encryptedCustomerEmail, includeInMailList).Result.response;
                }
            }
            catch (System.Net.WebException e)
            {
                response = ConstructErrorResponse(Resources.GenericQLMNetworkCredentialErrorToUser, e, webServiceUrl);
            }

            ILicenseInfo lic = new LicenseInfo();
            var sxml = string.Empty;

            var ok = ParseResults(response, ref lic, ref sxml);

            return ok;
        }


        /// <summary>
        /// Updates the license info of an activated customer. This method allows dynamic adding and removal of 
        /// custom tags created in the license info tab of the QLM Manager.
        /// </summary>
        /// <param name="webServiceUrl">Web service URL ex. http://www.mystore.com/QLM/LicenseService.asmx</param>
        /// <param name="activationKey">Customer Activation key of the software.</param>
        /// <param name="licenseData">XML data of the license.</param>
        /// <param name="response">XML string response.</param>
        public bool UpdateLicenseInfo(string webServiceUrl, string activationKey, string licenseData,
            out string response)
        {
            // This wrapper always targets the live LicenseKeys table with no filter.
            var result = UpdateLicenseInfoEx(webServiceUrl, activationKey, licenseData, false, string.Empty, out response);           
            
            return result;
        }


        /// <summary>
        /// Updates the license info of an activated customer. This method allows dynamic adding and removal of 
        /// custom tags created in the license info tab of the QLM Manager.
        /// </summary>
        /// <param name="webServiceUrl">Web service URL ex. http://www.mystore.com/QLM/LicenseService.asmx</param>
        /// <param name="activationKey">Customer Activation key of the software.</param>
        /// <param name="licenseData">XML data of the license.</param>
        /// <param name="historyTable">If true the information from the history table are returned in the response.</param>
        /// <param name="filter">The custom SQL filter of the records in the license key table.</param>
        /// <param name="response">XML string response.</param>
        public bool UpdateLicenseInfoEx(string webServiceUrl, string activationKey, string licenseData, bool historyTable, string filter, out string response)
        {
            response = string.Empty;

            DisplayNagDialog();
            ActivateWithWebService(webServiceUrl);

            try
            {
                string encryptedActivationKey = wsUtils.EncryptArguments(activationKey, wsUtils.AdminEncryptionKey, encryptionEncoding);
                // The history flag picks the table name for the legacy service. The newer server
                // receives the flag itself.
                var table = historyTable ? "LicenseKeysHistory" : "LicenseKeys";

                if (UseNetCoreServer(webServiceUrl))
                {
                    // USE NET CORE server
                    response = QlmLicenseWebServiceExtensions.UpdateLicenseInfoEx(this, GetWebServiceUrl(webServiceUrl), encryptedActivationKey,
                        licenseData, historyTable, filter);
                }
                else
                {
                    // USE legacy ASPx server
                    QlmWebService.QlmService ws = CreateServiceWithEndpoint(webServiceUrl, GUID, enableSoapExtension);

                    try
                    {
                        // Version is passed as the last argument. The retry below drops it for
                        // servers that lack the Ex operation.
                        response = ws.UpdateLicenseInfoExAsync(QlmWebServiceUtils.soapExtension, encryptedActivationKey,
                            licenseData, table, filter, Version).Result.response;
                    }
                    catch (System.AggregateException ae)
                    {
                        // Every legacy web call goes through the async proxy and blocks on
                        // .Result, so a fault surfaces wrapped in an AggregateException rather
                        // than as the inner exception. The HRESULT is read from that wrapper to
                        // decide whether to retry.
                        var hr = Marshal.GetHRForException(ae);
                        const Int32 MONO_ERROR = unchecked((Int32) 0x80131500);
                        // Only an HRESULT of 0x80131500 triggers the retry with the older
                        // UpdateLicenseInfo operation. Any other AggregateException is swallowed
                        // here, leaving response empty, so ParseResults then decides the return
                        // value.
                        if (hr == MONO_ERROR)
                        {
                            // invoke the older version of UpdateLicenseInfo
                            response = ws.UpdateLicenseInfoAsync(QlmWebServiceUtils.soapExtension, encryptedActivationKey,
                                licenseData, table, filter).Result.response;
                        }
                    }
                }
            }
            catch (System.Net.WebException e)
            {
                response = ConstructErrorResponse(Resources.GenericQLMNetworkCredentialErrorToUser, e, webServiceUrl);
            }

            ILicenseInfo lic = new LicenseInfo();
            var parsedErrorMessage = string.Empty;

            var result = ParseResults(response, ref lic, ref parsedErrorMessage);

            if (result)
            {
                return true;
            }
            else
            {
                return false;
            }
        }


        /// <summary>
        /// Same as the UpdateLicenseInfoEx method but instead returns the updated license information.
        /// </summary>
        /// <param name="webServiceUrl">Web service URL ex. http://www.mystore.com/QLM/LicenseService.asmx</param>
        /// <param name="activationKey">Customer Activation key of the software.</param>
        /// <param name="licenseData">XML data of the license.</param>
        /// <param name="historyTable">If true the information from the history table are returned in the response.</param>
        /// <param name="filter">The custom SQL filter of the records in the license key table.</param>
        /// <param name="errorMessage">Error message returned if the operation failed</param>
        public ILicenseInfo UpdateLicenseInfoEx2(string webServiceUrl, string activationKey, string licenseData, bool historyTable, string filter, out string errorMessage)
        {
            errorMessage = string.Empty;
            var dataSetXML2 = string.Empty;
            var response = string.Empty;
            
            DisplayNagDialog();
            ActivateWithWebService(webServiceUrl);

            try
            {
                string encryptedActivationKey = wsUtils.EncryptArguments(activationKey, wsUtils.AdminEncryptionKey, encryptionEncoding);
                var table = historyTable ? "LicenseKeysHistory" : "LicenseKeys";

                if (UseNetCoreServer(webServiceUrl))
                {
                    // USE NET CORE server
                    response = QlmLicenseWebServiceExtensions.UpdateLicenseInfoEx2(this, GetWebServiceUrl(webServiceUrl), encryptedActivationKey,
                        licenseData, historyTable, filter, out dataSetXML2);
                }
                else
                {
                    // USE legacy ASPx server
                    QlmWebService.QlmService ws = CreateServiceWithEndpoint(webServiceUrl, GUID, enableSoapExtension);

                    try
                    {
                        // dataSetXML2 is still empty at this point. The request slot is filled
                        // from the local and overwritten with the returned data set after the
                        // call.
                        var requestData = new QlmAspService.UpdateLicenseInfoEx2Request(QlmWebServiceUtils.soapExtension, encryptedActivationKey,
                            licenseData, table, filter, Version, dataSetXML2);
                                                                                       
                        var responseData = ws.UpdateLicenseInfoEx2Async(requestData).Result;
                        response = responseData.response;
                        dataSetXML2 = responseData.dataSet;
                    }
                    catch (System.AggregateException ae)
                    {
                        // Same fallback rule as UpdateLicenseInfoEx. On 0x80131500 it retries with
                        // UpdateLicenseInfoExAsync, which returns no data set, so dataSetXML2
                        // stays empty for the conversion below.
                        var hr = Marshal.GetHRForException(ae);
                        const Int32 MONO_ERROR = unchecked((Int32)0x80131500);
                        if (hr == MONO_ERROR)
                        {
                            // invoke the older version of UpdateLicenseInfo
                            response = ws.UpdateLicenseInfoExAsync(QlmWebServiceUtils.soapExtension, encryptedActivationKey,
                                licenseData, table, filter, Version).Result.response;
                        }
                    }
                }
            }
            catch (System.Net.WebException e)
            {
                response = ConstructErrorResponse(Resources.GenericQLMNetworkCredentialErrorToUser, e, webServiceUrl);
            }

            ILicenseInfo lic = new LicenseInfo();
            var parsedErrorMessage = string.Empty;

            // errorMessage is passed by ref here, so whatever ParseResults writes into it reaches
            // the caller through the out parameter. parsedErrorMessage is not used.
            var result = ParseResults(response, ref lic, ref errorMessage);

            if (result)
            {                
                // The plain activationKey is passed, not the encrypted one, together with both the
                // raw response and the data set XML. The basic level limits which extended fields
                // get filled.
                lic = ConvertDataSetToLicenseInfo(activationKey, response, dataSetXML2, ExtendedLicenseInformation.Basic);
            }
            else
            {
                // A failed parse returns null rather than an empty LicenseInfo, so callers must
                // null-check and read errorMessage.
                lic = null;
            }            

            return lic;
        }

        /// <summary>
        /// Update the activation log of a customer's license key. 
        /// </summary>
        /// <param name="webServiceUrl">Web service URL ex. http://www.mystore.com/QLM/LicenseService.asmx</param>
        /// <param name="activationKey">Customer Activation key of the software.</param>
        /// <param name="computerID">Encrypted value returned by GenerateComputerID.</param>
        /// <param name="computerKey">Encrypted value returned by GenerateComputerKey.</param>
        /// <param name="computerName">Name of the computer to update the activation log with.
        /// If an empty string is passed the server uses the remote computer name.
        /// </param>
        /// <param name="licenseData">XML data of the license set by previous calls ot SetLicenseInfo.</param>
        /// <param name="response">XML string response.</param>         
        public bool UpdateActivationLogInfo(string webServiceUrl, string activationKey, string computerID,
            string computerKey, string computerName, string licenseData, out string response)
        {
            response = string.Empty;

            DisplayNagDialog();
            ActivateWithWebService(webServiceUrl);

            string postData = string.Empty;

            try
            {
                // Each identifier is appended only when non-empty. If all three are empty, nothing
                // is sent and the method returns false without calling the server.
                if (computerKey.Length > 0)
                {
                    postData += Qlm.Parameter("ComputerKey", computerKey);
                }
                if (computerID.Length > 0)
                {
                    postData += Qlm.Parameter("ComputerID", computerID);
                }            
                if (computerName.Length > 0)
                {
                    postData += Qlm.Parameter("ComputerName", computerName);
                }

                if (postData.Length > 0)
                {
                    string encryptedActivationKey = wsUtils.EncryptArguments(activationKey, wsUtils.AdminEncryptionKey, encryptionEncoding);

                    if (UseNetCoreServer(webServiceUrl))
                    {
                        response = QlmLicenseWebServiceExtensions.UpdateActivationLogInfo(this, GetWebServiceUrl(webServiceUrl), encryptedActivationKey, computerID,
                            computerKey, computerName, licenseData);
                    }
                    else
                    {
                        QlmWebService.QlmService ws = CreateServiceWithEndpoint(webServiceUrl, GUID, enableSoapExtension);

                        // The legacy service has no dedicated activation log call. The log update
                        // goes through UpdateLicenseInfo with the "ComputerToken1" marker and the
                        // concatenated parameters as the last argument.
                        response = ws.UpdateLicenseInfoAsync(QlmWebServiceUtils.soapExtension, encryptedActivationKey, licenseData,
                            "ComputerToken1", postData).Result.response;
                    }
                }
            }
            catch (System.Net.WebException e)
            {
                response = ConstructErrorResponse(Resources.GenericQLMNetworkCredentialErrorToUser, e, webServiceUrl);
            }

            // This guard must match the one above. With no parameters, response is still empty and
            // must not be parsed as a server reply.
            if (postData.Length > 0)
            {
                ILicenseInfo lic = new LicenseInfo(); 
                var sxml = string.Empty;

                var ok = ParseResults(response, ref lic, ref sxml);

                return ok;
            }

            return false;
        }

        /// <summary>
        /// Updates the customer's license key. This may only be called for non activated keys.
        /// The updated key will not be activated.
        /// </summary>
        /// <param name="webServiceUrl">Web service URL ex. http://www.mystore.com/QLM/LicenseService.asmx</param>
        /// <param name="currentKey">Current customer key to be updated.</param>
        /// <param name="newKey">The new customer key.</param>
        /// <param name="response">XML string response.</param>
        public bool UpdateLicenseKey(string webServiceUrl, string currentKey, string newKey, out string response)
        {
            response = string.Empty;

            DisplayNagDialog();
            ActivateWithWebService(webServiceUrl);

            try
            {
                var xmlArg = new IsXmlArgument();
                xmlArg.WriteStartElement("LicenseData");
                
                var newActivationKey = wsUtils.EncryptArguments(newKey, wsUtils.CommunicationEncryptionKey, encryptionEncoding);
                // The new key is wrapped in CDATA so that characters in the encrypted key cannot
                // break the XML. ChallengeResponse is sent empty.
                xmlArg.AddRawXml(
                    "<LicenseKeysUpdate>" +
                        "<LicenseKey><![CDATA[" + newActivationKey + "]]></LicenseKey>" +
                        "<ChallengeResponse></ChallengeResponse>" +
                    "</LicenseKeysUpdate>");
                
                // This closes the LicenseData tag opened above; the open, text and close order
                // builds the nested argument, and ToString then serialises it.
                xmlArg.WriteEndElement();
                
                // The current key is encrypted with the admin key, while the new key is encrypted with
                // the communication key. The two keys are encoded differently on purpose, so
                // swapping these calls would change what the server receives.
                string encryptedCurrentKey = wsUtils.EncryptArguments(currentKey, wsUtils.AdminEncryptionKey, encryptionEncoding);
                var encryptedData = xmlArg.ToString();

                if (UseNetCoreServer(webServiceUrl))
                {
                    // Use the ASP.NET CORE service
                    response = QlmLicenseWebServiceExtensions.UpdateLicenseInfoEx2(this, GetWebServiceUrl(webServiceUrl), encryptedCurrentKey, encryptedData, false, string.Empty, out _);
                }
                else
                {
                    // Use legacy ASPx server
                    QlmWebService.QlmService ws = CreateServiceWithEndpoint(webServiceUrl, GUID, enableSoapExtension);
                    // As with the activation log, the legacy path reuses UpdateLicenseInfo, here
                    // with the "ActivationKeyUpdate" marker and an empty filter.
                    response = ws.UpdateLicenseInfoAsync(QlmWebServiceUtils.soapExtension, encryptedCurrentKey, encryptedData,
                        "ActivationKeyUpdate", string.Empty).Result.response;
                }
            }
            catch (System.Net.WebException e)
            {
                response = ConstructErrorResponse(Resources.GenericQLMNetworkCredentialErrorToUser, e, webServiceUrl);
            }

            ILicenseInfo lic = new LicenseInfo();
            var sxml = string.Empty;

            var ok = ParseResults(response, ref lic, ref sxml);

            if (ok)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Updates the logging level on the server.
        /// </summary>
        /// <param name="webServiceUrl">Web service URL ex. http://www.mystore.com/QLM/LicenseService.asmx</param>
        /// <param name="loggingLevel">0,1,2</param>
        public bool UpdateLoggingLevel(string webServiceUrl, int loggingLevel)
        {
            string response = string.Empty;

            DisplayNagDialog();
            ActivateWithWebService(webServiceUrl);

            try
            {
                // encryptedProdName is computed, but neither branch sends it.
                string encryptedProdName = wsUtils.EncryptArguments(productName, wsUtils.AdminEncryptionKey, encryptionEncoding);

                if (UseNetCoreServer(webServiceUrl))
                {
                    // The newer server path takes only the level, with no encrypted arguments.
                    response = QlmLicenseWebServiceExtensions.UpdateLoggingLevel(this, GetWebServiceUrl(webServiceUrl), loggingLevel);
                }
                else
                {
                    QlmWebService.QlmService ws = CreateServiceWithEndpoint(webServiceUrl, GUID, enableSoapExtension);

                    response = ws.UpdateLoggingLevelAsync(QlmWebServiceUtils.soapExtension, loggingLevel).Result.result;
                }
            }
            catch (System.Net.WebException e)
            {
                response = ConstructErrorResponse(Resources.GenericQLMNetworkCredentialErrorToUser, e, webServiceUrl);
            }

            ILicenseInfo lic = new LicenseInfo();
            var sxml = string.Empty;

            var ok = ParseResults(response, ref lic, ref sxml);

            if (ok)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public bool UpdateOrderStatus(string webServiceUrl, string orderID, int orderStatus, out string response)
        {
            response = string.Empty;

            DisplayNagDialog();
            ActivateWithWebService(webServiceUrl);

            try
            {
                string encryptedOrderID = wsUtils.EncryptArguments(orderID, wsUtils.AdminEncryptionKey, encryptionEncoding);

                if (UseNetCoreServer(webServiceUrl))
                {
                    response = QlmLicenseWebServiceExtensions.UpdateOrderStatus(this, GetWebServiceUrl(webServiceUrl), encryptedOrderID,  orderStatus);
                }
                else
                {
                    QlmWebService.QlmService ws = CreateServiceWithEndpoint(webServiceUrl, GUID, enableSoapExtension);

                    response = ws.UpdateOrderStatusAsync(QlmWebServiceUtils.soapExtension, encryptedOrderID, orderStatus).Result.response;
                }
            }
            catch (System.Net.WebException e)
            {
                response = ConstructErrorResponse(Resources.GenericQLMNetworkCredentialErrorToUser, e, webServiceUrl);
            }

            ILicenseInfo lic = new LicenseInfo();
            var sxml = string.Empty;

            var ok = ParseResults(response, ref lic, ref sxml);

            if (ok)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        ///  Handles the upgrading of licenses. If allows the user to change/add/remove any of the information about the license. Setting QlmProductID,
        ///  QlmMajorVersion, QlmMinorVersion, QlmVersion, QlmFlags, QlmExpiryDate, QlmExpiryDuration will upgrade the license as defined in the QLM Manger upgrade manager.
        /// </summary>
        /// <param name="webServiceUrl">Web service URL, eg. http://mystore.com/QLM/LicenseService.asmx </param>
        /// <param name="activationKey">Activation key to be upgraded.</param>
        /// <param name="productID">Encrypted ProductID obtianed from a call to IQlmLicense::GenerateCrc32</param>
        /// <param name="majorVersion">Major product version. </param>
        /// <param name="minorVersion">Minor product version.</param>
        /// <param name="qlmVersion">Licensing version used when licensing this application eg. 6.11.0.0.</param>
        /// <param name="features">Array of feature values eg new int[]{1,4,5}; Or null, empty array if no features are changing.</param>
        /// <param name="dtExpiry">A datetime value representing the new expiry date if the expiry date policy is set to ExpiryDateExpires. Set to new DateTime(2000,1,1) if not used.</param>
        /// <param name="expiryDuration">The number of days the license is to be valid for once the user activates the license.</param>
        /// <param name="comment">An encrypted comment if encryption is enabled in QLM Manager.</param>
        /// <param name="newActivationKey">The newly generated activation key.</param>
        /// <param name="response">XML string response.</param>
        public bool UpgradeLicense(string webServiceUrl, string activationKey, int productID, int majorVersion, int minorVersion,
             string qlmVersion, int[] features, DateTime dtExpiry, int expiryDuration, string comment, out string newActivationKey, out string response)
        {
            response = string.Empty;
            bool result = false;
            newActivationKey = string.Empty;
                       
            try
            {
                // These calls are inside the outer try, so their failures become a
                // GenericExceptionMessage response and a false result.
                DisplayNagDialog();
                ActivateWithWebService(webServiceUrl);

                try
                {
                    string encryptedActivationKey = wsUtils.EncryptArguments(activationKey, wsUtils.AdminEncryptionKey, encryptionEncoding);

                    if (UseNetCoreServer(webServiceUrl))
                    {
                        response = QlmLicenseWebServiceExtensions.UpgradeLicense(this, GetWebServiceUrl(webServiceUrl), encryptedActivationKey, productID,
                            majorVersion, minorVersion, qlmVersion, features, dtExpiry, expiryDuration, comment);
                    }
                    else
                    {
                        QlmWebService.QlmService ws = CreateServiceWithEndpoint(webServiceUrl, GUID, enableSoapExtension);

                        // features is forwarded as given, so null and empty both reach the server
                        // unchanged.
                        response = ws.UpgradeLicenseAsync(QlmWebServiceUtils.soapExtension, encryptedActivationKey, productID,
                             majorVersion, minorVersion, qlmVersion, features, dtExpiry, expiryDuration, comment).Result.response;
                    }
                }
                catch (System.Net.WebException e)
                {
                    response = ConstructErrorResponse(Resources.GenericQLMNetworkCredentialErrorToUser, e, webServiceUrl);
                }

                ILicenseInfo lic = new LicenseInfo();
                var sxml = string.Empty;

                // The same response variable is both the input and the ref error output. After
                // parsing, response holds whatever ParseResults writes back, typically the error
                // text on failure.
                var ok = ParseResults(response, ref lic, ref response);

                if (ok)
                {
                    // The new key is read from the parsed reply only on success. Otherwise
                    // newActivationKey stays empty and the result stays false.
                    newActivationKey = lic.ActivationKey;
                    result = true;
                }
            }
            catch (System.Exception e)
            {
                // The plain activation key is placed into the error text alongside the exception
                // message.
                response = string.Format(Resources.GenericExceptionMessage, activationKey, e.Message);
            }

            return result;
        }
    }
}
