using System;
using System.Net;
using System.ServiceModel;
using System.Text;
using System.Xml;
using System.Globalization;

namespace DorveTo
{
    public partial class QlmLicense : IQlmLicense, IDisposable
    {
        #region IQlmLicense Members
        /// <summary>
        ///     Save the user's response to a request for privacy consent: either they
        ///     consent or they do not.
        /// </summary>
        /// <param name="webServiceUrl">The URL of the QLM Web Service</param>
        /// <param name="email">The email of the user updating consent</param>
        /// <param name="consent">Whether the user consents</param>
        /// <param name="response">XML containing the response, eg &lt;Response ReturnStatus="Success"&gt;&lt;/Response&gt;</param>
        /// <returns>True if the method call was successful (check response for further information); False if there was an error</returns>
        public bool UpdatePrivacyConsent(string webServiceUrl, string email, bool consent, out string response)
        {
            // The out parameter is set first so it is assigned on every path, including after a
            // caught exception.
            response = string.Empty;

            // The session guard runs before connecting, so every license call passes through it
            // before any URL is set up.
            DisplayNagDialog();

            ActivateWithWebService(webServiceUrl);

            try
            {
                /*encrypt email*/
                var _strEmail = wsUtils.EncryptArguments(email, wsUtils.CommunicationEncryptionKey, encryptionEncoding);

                // A URL of the newer server goes through its REST call; any other URL
                // falls back to a generated WCF client built with the proxy configuration.
                if (UseNetCoreServer(webServiceUrl))
                    response = QlmLicenseWebServiceExtensions.UpdatePrivacyConsent(this, GetWebServiceUrl(webServiceUrl), _strEmail, consent);
                else
                {
                    var service = CreateServiceWithEndpoint(webServiceUrl, GUID, enableSoapExtension);

                    // .Result blocks until the async call ends; a SOAP fault there surfaces as an
                    // AggregateException, which the WebException handler below does not catch.
                    response = service.UpdatePrivacyConsentAsync(QlmWebServiceUtils.soapExtension, _strEmail, consent).Result.result;
                }
            }
            catch (WebException ex)
            {
                // A transport failure is turned into an error response string, so the parsing step
                // below still runs and reports false instead of throwing.
                response = ConstructErrorResponse(Resources.tcc, ex, webServiceUrl);
            }

            // The parsed license info and message are discarded; only the success flag is
            // returned, and details stay in the response string.
            ILicenseInfo responseLicense = new LicenseInfo();

            var strMessage = string.Empty;

            /*verify response answer*/
            return ParseResults(response, ref responseLicense, ref strMessage);
        }

        /// <summary>
        ///     Delete a user's account AND all licenses associated with the account
        /// </summary>
        /// <param name="webServiceUrl">The URL of the webservice</param>
        /// <param name="response">The web response</param>
        /// <returns><c>true</c> if successful, otherwise <c>false</c></returns>
        /// <param name="email">The email of the user's account that is to be deleted - empty if to be ignored</param>
        public bool DeleteUser(string webServiceUrl, string email, out string response)
        {
            // Passes false for deleteUserAccount; the flag is forwarded unchanged to the server in
            // DeleteUserEx.
            return DeleteUserEx(webServiceUrl, email, false, out response);
        }

        /// <summary>
        ///     Delete a user's account.
        /// </summary>
        /// <param name="webServiceUrl">The URL of the webservice</param>
        /// <param name="response">The web response</param>
        /// <returns><c>true</c> if successful, otherwise <c>false</c></returns>
        /// <param name="email">The email of the user's account that is to be deleted - empty if to be ignored</param>
        public bool DeleteUserEx(string webServiceUrl, string email, bool deleteUserAccount, out string response)
        {
            response = string.Empty;

            DisplayNagDialog();

            ActivateWithWebService(webServiceUrl);

            try
            {
                /*encrypt email*/
                var _strEmail = wsUtils.EncryptArguments(email, wsUtils.AdminEncryptionKey, encryptionEncoding);

                if (UseNetCoreServer(webServiceUrl))
                    response = QlmLicenseWebServiceExtensions.DeleteUserEx(this, GetWebServiceUrl(webServiceUrl), _strEmail, deleteUserAccount);
                else
                {
                    var service = CreateServiceWithEndpoint(webServiceUrl, GUID, enableSoapExtension);

                    response = service.DeleteUserAsync(QlmWebServiceUtils.soapExtension, _strEmail, deleteUserAccount).Result.result;
                }
            }
            catch (WebException ex)
            {
                response = ConstructErrorResponse(Resources.tcc, ex, webServiceUrl);
            }

            ILicenseInfo responseLicense = new LicenseInfo();

            var strMessage = string.Empty;

            /*verify response answer*/
            return ParseResults(response, ref responseLicense, ref strMessage);
        }

        /// <summary>
        ///     Validate a key
        /// </summary>
        /// <param name="webServiceUrl">The URL of the webservice</param>
        /// <param name="activationKey">The product key to validate</param>
        /// <param name="response">The xml key and value pair collection</param>
        public void IsLicenseKeyValid(string webServiceUrl, string activationKey, out string response)
        {
            response = string.Empty;

            DisplayNagDialog();

            ActivateWithWebService(webServiceUrl);

            try
            {
                // An empty or blank key returns before any network call. The message is written
                // into an error response that is not kept, so response itself stays empty.
                if (string.IsNullOrWhiteSpace(activationKey))
                {
                    var message = Resources.QlmMsg_ConfigActivationKeyEmpty;

                    ConstructServerErrorResponse(message, null, webServiceUrl, EServerErrorCode.License_MissingArgument);
                    return;
                }

                var encryptedKey = wsUtils.EncryptArguments(activationKey, wsUtils.CommunicationEncryptionKey, encryptionEncoding);

                if (UseNetCoreServer(webServiceUrl))
                    response = QlmLicenseWebServiceExtensions.IsLicenseKeyValid(this, GetWebServiceUrl(webServiceUrl), encryptedKey);
                else
                {
                    var service = CreateServiceWithEndpoint(webServiceUrl, GUID, enableSoapExtension);

                    response = service.IsLicenseKeyValidAsync(QlmWebServiceUtils.soapExtension, encryptedKey).Result.response;
                }
            }
            catch (WebException ex)
            {
                response = ConstructErrorResponse(Resources.tcc, ex, webServiceUrl);
            }
        }

        /// <summary>
        ///     Verify if a product key is revoked.
        /// </summary>
        /// <param name="webServiceUrl">The URL to the webserver</param>
        /// <param name="activationKey">The product key</param>
        /// <returns>True if the server reports an error for the product key, otherwise False</returns>
        public bool IsLicenseKeyRevoked(string webServiceUrl, string activationKey)
        {
            string response;

            // Reuses the validity call, which already begins the session and connects, so no
            // separate guard is needed here.
            IsLicenseKeyValid(webServiceUrl, activationKey, out response);

            ILicenseInfo responseLicense = new LicenseInfo();

            var errorMessage = string.Empty;

            ParseResults(response, ref responseLicense, ref errorMessage);

            // Any Error status counts as revoked, including unreachable server or a missing key,
            // so a false result means only that no error came back.
            return responseLicense.Status == ReturnStatus.Error;
        }

        /// <summary>
        ///     Check if a license (product key) is revoked.
        /// </summary>
        /// <param name="webServiceUrl">The URL of the webservice</param>
        /// <param name="activationKey">The product key</param>
        /// <returns><c>true</c> if the server reports an error for the product key, otherwise <c>false</c></returns>
        private bool ValidateLicenseKey(string webServiceUrl, string activationKey, out EServerErrorCode errorCode, out string errorMessage)
        {
            string response;

            errorMessage = string.Empty;

            IsLicenseKeyValid(webServiceUrl, activationKey, out response);

            ILicenseInfo responseLicense = new LicenseInfo();

            ParseResults(response, ref responseLicense, ref errorMessage);

            // The error code is read even on success; callers should check the returned flag
            // before treating errorCode as meaningful.
            errorCode = responseLicense.ServerErrorCode;

            return responseLicense.Status == ReturnStatus.Error;
        }

        /// <summary>
        ///     Check whether a license key have been activated.
        /// </summary>
        /// <param name="webServiceUrl">The URL of the webserver</param>
        /// <param name="activationKey">The product key</param>
        /// <param name="computerID">The computer which the key was activated on</param>
        /// <param name="errorMsg">Error message if any</param>
        /// <returns>True if a valid license existed, otherwise false</returns>
        public bool IsLicenseKeyActivated(string webServiceUrl, string activationKey, string computerID, out string errorMsg)
        {
            DisplayNagDialog();

            ActivateWithWebService(webServiceUrl);

            var response = string.Empty;

            try
            {
                // A blank key returns false with the missing argument message and never contacts
                // the server.
                if (string.IsNullOrWhiteSpace(activationKey))
                {
                    errorMsg = Resources.QlmMsg_ConfigActivationKeyEmpty;
                    return false;
                }

                var enclicenseKey = wsUtils.EncryptArguments(activationKey, wsUtils.CommunicationEncryptionKey, encryptionEncoding);

                if (UseNetCoreServer(webServiceUrl))
                    response = QlmLicenseWebServiceExtensions.IsLicenseKeyActivated(this, GetWebServiceUrl(webServiceUrl), enclicenseKey, computerID);
                else
                {
                    var service = CreateServiceWithEndpoint(webServiceUrl, GUID, enableSoapExtension);

                    response = service.IsLicenseKeyActivatedAsync(QlmWebServiceUtils.soapExtension, enclicenseKey, computerID).Result.response;
                }
            }
            catch (WebException ex)
            {
                response = ConstructErrorResponse(Resources.tcc, ex, webServiceUrl);
            }

            /*verify response answer*/
            var blnVerifyResponse = GetResponseValue(response, StringResolver.GetErrorMessage(48786), false, out errorMsg);

            return blnVerifyResponse;
        }

        /// <summary>
        ///     Get the number of remaining activations for a product key.
        /// </summary>
        /// <param name="webServiceUrl">The URL of the webserver</param>
        /// <param name="activationKey">The prdouct key</param>
        /// <param name="errorMsg">Error message if any</param>
        /// <returns>The number of remaining activations, otherwise -1</returns>
        public int GetRemainingActivations(string webServiceUrl, string activationKey, out string errorMsg)
        {
            var xmlEncResponse = string.Empty;

            DisplayNagDialog();

            ActivateWithWebService(webServiceUrl);

            try
            {
                // No blank key check here, unlike the validity and activation checks; an empty key
                // is encoded and sent as is.
                var encryptedKey = wsUtils.EncryptArguments(activationKey, wsUtils.CommunicationEncryptionKey, encryptionEncoding);

                if (UseNetCoreServer(webServiceUrl))
                    xmlEncResponse = QlmLicenseWebServiceExtensions.GetRemainingActivations(this, GetWebServiceUrl(webServiceUrl), encryptedKey);
                else
                {
                    var service = CreateServiceWithEndpoint(webServiceUrl, GUID, enableSoapExtension);

                    xmlEncResponse = service.GetRemainingActivationsAsync(QlmWebServiceUtils.soapExtension, encryptedKey).Result.response;
                }
            }
            catch (WebException ex)
            {
                xmlEncResponse = ConstructErrorResponse(Resources.tcc, ex, webServiceUrl);
            }

            // -1 is returned when the response cannot be read, keeping it distinct from a real
            // count of zero remaining activations.
            return GetResponseValue(xmlEncResponse, StringResolver.GetErrorMessage(48588), -1, out errorMsg);
        }
        #endregion

        /// <summary>
        ///     Revoke or unrevoke a license
        /// </summary>
        /// <param name="webServiceUrl">The URL of the webservice</param>
        /// <param name="activationKey">The key (activation key) to be revoked</param>
        /// <param name="revoke">
        ///     <c>true</c>  if the key is to be revoked and <c>false</c>  if the key is  to be unrevoked (ie
        ///     revocation removed)
        /// </param>
        /// <param name="response">The response from the server</param>
        /// <returns><c>true</c> if successful, otherwise <c>false</c></returns>
        public bool RevokeLicense(string webServiceUrl, string activationKey, bool revoke, out string response)
        {
            string action;

            // The action name chosen here decides the server operation; both revoke and restore
            // share one web service call.
            if (revoke)
            {
                action = StringResolver.GetErrorMessage(48551);
            }
            else
            {
                action = StringResolver.GetErrorMessage(48503);
            }

            // The result is whatever the shared web service call reports, and response carries the
            // raw server reply.
            var bResult = WebServiceCall(webServiceUrl, activationKey, action, out response);

            return bResult;
        }

        /// <summary>
        ///     Sends an action on one license (RevokeLicense) to the server as the web method of that
        ///     name, with the key encrypted with the admin key.
        /// </summary>
        /// <returns><c>true</c> if the server's reply parses as success, otherwise <c>false</c></returns>
        private bool WebServiceCall(string webServiceUrl, string activationKey, string action, out string response)
        {
            response = string.Empty;

            DisplayNagDialog();

            ActivateWithWebService(webServiceUrl);

            try
            {
                var encryptedKey = wsUtils.EncryptArguments(activationKey, wsUtils.AdminEncryptionKey, encryptionEncoding);

                response = QlmLicenseWebServiceExtensions.InvokeWebService(this, GetWebServiceUrl(webServiceUrl), action, ("eActivationKey", encryptedKey));
            }
            catch (WebException ex)
            {
                response = ConstructErrorResponse(Resources.tcc, ex, webServiceUrl);
            }

            ILicenseInfo responseLicense = new LicenseInfo();

            var strMessage = string.Empty;

            return ParseResults(response, ref responseLicense, ref strMessage);
        }

        /// <summary>
        ///     Reads one element of a server reply (under its QuickLicenseManager root) as <typeparamref name="T"/>.
        /// </summary>
        /// <returns>
        ///     The element's value; <paramref name="defaultValue"/> when the reply fails ParseResults, lacks the
        ///     element or holds a value that does not convert. errorMessage is the text ParseResults reads.
        /// </returns>
        private T GetResponseValue<T>(string response, string elementName, T defaultValue, out string errorMessage)
        {
            errorMessage = string.Empty;

            ILicenseInfo responseLicense = new LicenseInfo();

            if (!ParseResults(response, ref responseLicense, ref errorMessage))
                return defaultValue;

            try
            {
                var xmldoc = new XmlDocument { XmlResolver = null };

                xmldoc.LoadXml(response);

                var xmlnode = xmldoc.SelectSingleNode("QuickLicenseManager/" + elementName);

                return xmlnode == null ? defaultValue : (T)Convert.ChangeType(xmlnode.InnerText, typeof(T), CultureInfo.InvariantCulture);
            }
            catch (Exception)
            {
                return defaultValue;
            }
        }

        /// <summary>
        ///     Configure the <see cref="BasicHttpBinding" />
        /// </summary>
        /// <param name="https">If we are going to use HTTPS (secured connection)</param>
        /// <returns>A valid <see cref="BasicHttpBinding" /> configuration</returns>
        public BasicHttpBinding ConfigBinding(bool https)
        {
            // Base send/receive timeout in milliseconds: 60 * 30 * 1000 = 1,800,000 ms, which is
            // 30 minutes. WebServiceTimeout can only raise it; a smaller or zero value leaves 30
            // minutes in place.
            var timespan = 60L * 30L * 1000; //default value = 30 minutes

            BasicHttpBinding basicHttpBinding;

            // Transport security requires an https address; pairing it with an http endpoint fails
            // when the channel opens.
            if (https)
                basicHttpBinding = new BasicHttpBinding(BasicHttpSecurityMode.Transport);
            else
                basicHttpBinding = new BasicHttpBinding(BasicHttpSecurityMode.None);

            basicHttpBinding.Name = StringResolver.GetErrorMessage(48405);

            // Opening and closing the channel are limited to one minute regardless of the longer
            // send and receive timeouts.
            basicHttpBinding.OpenTimeout = TimeSpan.FromMinutes(1L);
            basicHttpBinding.CloseTimeout = TimeSpan.FromMinutes(1L);

            // WebServiceTimeout is compared in milliseconds, so a setting of 3,600,000 gives a 60
            // minute timeout, while 60,000 still yields 30 minutes.
            if (wsUtils.WebServiceTimeout > timespan)
                timespan = wsUtils.WebServiceTimeout;

            basicHttpBinding.SendTimeout = TimeSpan.FromMilliseconds(timespan);
            basicHttpBinding.ReceiveTimeout = TimeSpan.FromMilliseconds(timespan);

            // Local addresses still go through the default system proxy, since bypassing is turned
            // off.
            basicHttpBinding.BypassProxyOnLocal = false;
            // 2147483647 is Int32.MaxValue, so buffer pool and received message size are
            // effectively uncapped; large license responses are not rejected by size.
            basicHttpBinding.MaxBufferPoolSize = 2147483647L;
            basicHttpBinding.MaxReceivedMessageSize = 2147483647L;
            basicHttpBinding.TextEncoding = Encoding.UTF8;
            basicHttpBinding.UseDefaultWebProxy = true;
            // Cookies are not kept between calls, so each request stands alone from the binding's
            // side.
            basicHttpBinding.AllowCookies = false;
            // Reader quotas bound XML parsing. Depth stays at 32 and reads at 4096 bytes per call,
            // while string and array lengths are raised to Int32.MaxValue to match the message
            // size limit.
            basicHttpBinding.ReaderQuotas.MaxDepth = 32;
            basicHttpBinding.ReaderQuotas.MaxStringContentLength = 2147483647;
            basicHttpBinding.ReaderQuotas.MaxArrayLength = 2147483647;
            basicHttpBinding.ReaderQuotas.MaxBytesPerRead = 4096;
            basicHttpBinding.ReaderQuotas.MaxNameTableCharCount = 163840;

            // The constructor already chose Transport for HTTPS; this repeats it and sets no
            // client credential, so the server sees no HTTP authentication and relies on TLS only.
            if (https)
            {
                basicHttpBinding.Security.Mode = BasicHttpSecurityMode.Transport;
                basicHttpBinding.Security.Transport.ClientCredentialType = HttpClientCredentialType.None;
            }

            return basicHttpBinding;
        }
    }
}
