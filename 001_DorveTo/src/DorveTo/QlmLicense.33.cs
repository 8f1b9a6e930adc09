#region "Using directives"
using System;
using System.IO;
using System.Net;
using System.Net.NetworkInformation;
using System.Text.RegularExpressions;
using System.Xml;
using DorveTo.QlmWebService;
#endregion

namespace DorveTo
{
    public partial class QlmLicense : IQlmLicense, IDisposable
    {
        /// <summary>
        /// <para>Returns whether the client has internet access. Pings the default ping address. A configured
        /// timeout of -1 falls back to 2 seconds.</para>        
        /// </summary>
        /// <param name="errorMessage">Error Messge.</param>
        /// <returns>Returns true if the client has Internet access.</returns>
        private bool PingServer(out string errorMessage)
        {
            var hasAccess = false;
            errorMessage = string.Empty;

            try
            {
                var ping = new Ping();
                var host = "bratelor.co";
                var timeout = this.PingTimeout;

                var buffer = new byte[32];
                var pingOptions = new PingOptions();

                // -1 is the only sentinel; any other value, including 0, goes straight to
                // Ping.Send.
                if (timeout == -1)
                {
                    timeout = 2000;
                }

                // Ping.Send throws for a timeout below zero other than the -1 handled above, and
                // for an unresolvable host; both end in the catch and leave hasAccess false.
                var reply = ping.Send(host, timeout, buffer, pingOptions);

                // Every non-success status, such as TimedOut, returns false with an empty
                // errorMessage; errorMessage is filled only when an exception is thrown.
                if (reply.Status == IPStatus.Success)
                {
                    hasAccess = true;
                }
            }
            catch (Exception ex)
            {
                errorMessage = ex.Message;
                QlmPublicLogger.GeneralLogger.Error("HasConnection", ex);
            }
            return hasAccess;
        }

        internal string GetFormattedIdentity()
        {
            string licenseInfo = this.productInfo.LicenseInformation;

            // A blank template shows the plain product name without the cleanup that a filled
            // template gets.
            if (string.IsNullOrWhiteSpace(licenseInfo))
            {
                licenseInfo = this.productInfo.ProductName;
            }
            else
            {
                // Utils.ProductName is used as a regex pattern, so any metacharacters in it take
                // effect; the match ignores case.
                licenseInfo = Regex.Replace(licenseInfo, Utils.ProductName,
                    this.productInfo.ProductName ?? string.Empty,
                    RegexOptions.IgnoreCase);

                // The version placeholder is filled with the proxy configuration from
                // SoapExtensionProvider, and with an empty string when that is null.
                licenseInfo = Regex.Replace(licenseInfo, Utils.ProductVersion,
                    SoapExtensionProvider.GetProxyConfig(this) ?? string.Empty,
                    RegexOptions.IgnoreCase);

                // Cleanup runs after both replacements, so the substituted values are also subject
                // to it.
                licenseInfo = Utils.CleanStringWithSpecialChars(licenseInfo);
            }

            return licenseInfo;
        }

        internal string GetFormattedDeviceId()
        {
            string deviceId = this.productInfo.DeviceId;

            // A blank DeviceId gets the default id without substitution or cleanup.
            if (string.IsNullOrWhiteSpace(deviceId))
            {
                deviceId = Utils.DefaultDeviceId;
            }
            else
            {
                deviceId = Regex.Replace(deviceId, Utils.ProductName,
                    this.productInfo.ProductName ?? string.Empty, RegexOptions.IgnoreCase);

                deviceId = Regex.Replace(deviceId, Utils.ProductVersion,
                    SoapExtensionProvider.GetProxyConfig(this) ?? string.Empty,
                    RegexOptions.IgnoreCase);

                deviceId = Utils.CleanStringWithSpecialChars(deviceId);
            }

            return deviceId;
        }

        /// <summary>
        /// For a StorageKey of "lic.xml" and suffix "a", the result is "lic" + separator + "a" +
        /// ".xml"; any directory part of the key is dropped.
        /// </summary>
        internal string BuildKeyWithSuffix(string suffix)
        {
            string key = this.StorageKey;
            string extension = Path.GetExtension(key);
            string baseName = Path.GetFileNameWithoutExtension(key);

            key = string.Concat(baseName, Utils.KeySuffixSeparator, suffix, extension);

            return key;
        }

        private string ReadXmlString(XmlNamespaceManager nsmgr, XmlNode parentNode, string property, string defaultValue)
        {
            try
            {
                // The XPath is CommonValueName followed directly by property, so property must fit
                // that prefix with no separator added here.
                XmlNode node = parentNode.SelectSingleNode(string.Concat(DorveTo.Utils.CommonValueName, property), nsmgr);
                
                if (node != null)
                {
                    return node.InnerText;
                }
            }
            catch
            {
            }

            return defaultValue;
        }

        private bool ReadXmlBool(XmlNamespaceManager nsmgr, XmlNode parentNode, string property, bool defaultVal)
        {
            try
            {
                XmlNode node = parentNode.SelectSingleNode(string.Concat(DorveTo.Utils.CommonValueName, property), nsmgr);
                
                if (node != null)
                {
                    return bool.Parse(node.InnerText);
                }
            }
            catch
            {
            }

            return defaultVal;
        }

        private int ReadXmlInt(XmlNamespaceManager nsmgr, XmlNode parentNode, string property, int defaultVal)
        {
            try
            {
                XmlNode node = parentNode.SelectSingleNode(string.Concat(DorveTo.Utils.CommonValueName, property), nsmgr);
                
                if (node != null)
                {
                    return int.Parse(node.InnerText);
                }
            }
            catch
            {
            }
            return defaultVal;
        }

        /// <summary>
        /// <para>Returns the location where the floating license count is stored.</para>        
        /// </summary>
        /// <param name="webServiceUrl">The full Url of the web service used to manage floating licenses.</param>
        /// <param name="activationKey">The key that was returned when the floating license was purchased.</param>
        /// <param name="location">The location where the floating license count is stored.</param>   
        /// <param name="message">Error message if failed.</param>
        /// <returns>True if the location was retrieved.</returns>
        public bool GetFloatingLicenseLocation(string webServiceUrl, string activationKey,
            out string location, out string message)
        {
            bool success = false;
            string encryptedKey;
            bool isValidUrl;
            QlmService asl;

            message = string.Empty;

            location = string.Empty;

            // Both setup calls sit outside the try, so any exception they raise reaches the caller
            // instead of becoming a message.
            ServiceSessionGuard.BeginLicenseCall(this);
            ServiceUrlConfigurer.EnsureConnected(this, webServiceUrl);

            string resultXml = string.Empty;

            try
            {
                //protect the activation key
                activationKey = activationKey.Replace("-", "");
                activationKey = activationKey.Trim();
                encryptedKey = XmlEncryptor.EncodeActivationKey(wsUtils, activationKey,
                    EncryptionKeyProvider.GetComputerKey(wsUtils), encryptionEncoding);

                isValidUrl = ServiceReachabilityChecker.IsValidServiceUrl(this, webServiceUrl);
                if (isValidUrl)
                {
                    resultXml = this.GetFloatingLicenseLocationFromService(
                        ServiceUrlResolver.ResolveServiceUrl(this, webServiceUrl), encryptedKey, ref location);
                }
                else
                {
                    asl = ServiceClientFactory.CreateServiceClient(this, webServiceUrl,
                        SoapExtensionProvider.GetProxyConfig(this), enableSoapExtension);

                    // This path blocks on .Result; a fault surfaces as an AggregateException,
                    // which the WebException catch below does not take, so it leaves this method.
                    resultXml = asl.GetFloatingLicenseLocationAsync(QlmWebServiceUtils.soapExtension,
                        encryptedKey).Result.result;
                }
            }
            catch (WebException webException)
            {
                // The built error text takes the place of the reply, so the parse step below still
                // runs on it and reports its message through the out parameter.
                resultXml = ErrorResponseBuilder.BuildWebErrorMessage(this, ErrorContextProvider.GetErrorContext(),
                    webException, webServiceUrl);
            }

            // Parsing runs even after a WebException, since resultXml then holds the error text;
            // location is set only when the parse reports success.
            try
            {
                ILicenseInfo license = LicenseInfoFactory.CreateEmptyLicenseInfo();

                // The out parameter cannot be passed by ref from inside this block, so it goes
                // through a local and is copied back afterwards.
                var localMessage = message;
                bool status = ResponseResultParser.ParseLicenseInfo(this, resultXml, ref license, ref localMessage);

                message = localMessage;

                if (status)
                {
                    // Whatever the service wrote into location is replaced here by the encrypted
                    // form of the parsed license info.
                    location = QlmPublicLogger.EncryptCachedLicense(license);
                    success = true;
                }
            }
            catch (Exception ex)
            {                
                message = QlmPublicLogger.GetErrorBase(Utils.ResourceManager,
                    QlmPublicLogger.ASProtectError, ex.Message);
            }

            return success;
        }

        /// <summary>
        /// <para>Sets the location for the floating license count.</para>        
        /// </summary>
        /// <param name="webServiceUrl">The full Url of the web service used to manage floating licenses.</param>
        /// <param name="activationKey">The key that was returned when the floating license was purchased.</param>
        /// <param name="location">The location where the floating license count is stored.</param>
        /// <param name="response">The response returned from the server.</param>
        /// <returns>True if the call was successful.</returns>
        public bool SetFloatingLicenseLocation(string webServiceUrl, string activationKey, 
            string location, out string response)
        {
            bool success = false;
            string encryptedKey;
            bool isValidUrl;
            QlmService asl;

            response = string.Empty;

            ServiceSessionGuard.BeginLicenseCall(this);
            ServiceUrlConfigurer.EnsureConnected(this, webServiceUrl);

            try
            {
                activationKey = activationKey.Replace("-", "");
                activationKey = activationKey.Trim();
                encryptedKey = XmlEncryptor.EncodeActivationKey(wsUtils, activationKey,
                    EncryptionKeyProvider.GetComputerKey(wsUtils), encryptionEncoding);

                isValidUrl = ServiceReachabilityChecker.IsValidServiceUrl(this, webServiceUrl);
                if (isValidUrl)
                {
                    response = this.SetFloatingLicenseLocationFromService(
                        ServiceUrlResolver.ResolveServiceUrl(this, webServiceUrl), encryptedKey, location);
                }
                else
                {
                    asl = ServiceClientFactory.CreateServiceClient(this, webServiceUrl,
                        SoapExtensionProvider.GetProxyConfig(this), enableSoapExtension);

                    // A fault from .Result arrives as an AggregateException, which the
                    // WebException catch does not handle.
                    response = asl.SetFloatingLicenseLocationAsync(QlmWebServiceUtils.soapExtension,
                        encryptedKey, location).Result.result;
                }
            }
            catch (WebException webException)
            {
                response = ErrorResponseBuilder.BuildWebErrorMessage(this, ErrorContextProvider.GetErrorContext(),
                    webException, webServiceUrl);
            }

            // Unlike GetFloatingLicenseLocation this parse has no try, so an exception thrown
            // while parsing the reply reaches the caller; the parsed message is dropped and only
            // success is returned.
            ILicenseInfo license = LicenseInfoFactory.CreateEmptyLicenseInfo();


            string message = string.Empty;

            if (ResponseResultParser.ParseLicenseInfo(this, response, ref license, ref message))
            {
                success = true;
            }

            return success;
        }

        /// <summary>
        /// <para>
        /// Gets a property stored on the license server.
        /// </para>
        /// </summary>
        /// <param name="webServiceUrl">The Url of the license server web service.</param>
        /// <param name="property">The name of the property to get.</param>
        /// <param name="response">The response returned from the server.</param>
        /// <returns>The value of the server property.</returns>
        public string GetServerProperty(string webServiceUrl, string property, out string response)
        {
            return this.GetServerProperty(webServiceUrl, string.Empty, property, out response);
        }

        /// <summary>
        /// <para>
        /// Gets a property stored on the license server.
        /// </para>
        /// </summary>
        /// <param name="webServiceUrl">The Url of the license server web service.</param>
        /// <param name="category">Category or section where the property is searched for.</param>
        /// <param name="property">The name of the property to get.</param>
        /// <param name="response">The response returned from the server.</param>
        /// <returns>The value of the server property.</returns>
        public string GetServerProperty(string webServiceUrl, string category, string property, 
            out string response)
        {
            string result = string.Empty;
            bool isValidUrl;
            QlmService asl;

            response = string.Empty;

            ServiceSessionGuard.BeginLicenseCall(this);
            ServiceUrlConfigurer.EnsureConnected(this, webServiceUrl);

            try
            {
                // The property name is encoded with the same routine used for activation keys;
                // category is sent as plain text.
                string encryptedProperty = XmlEncryptor.EncodeActivationKey(wsUtils, property,
                    EncryptionKeyProvider.GetComputerKey(wsUtils), encryptionEncoding);

                isValidUrl = ServiceReachabilityChecker.IsValidServiceUrl(this, webServiceUrl);
                if (isValidUrl)
                {
                    response = this.GetServerPropertyFromService(
                        ServiceUrlResolver.ResolveServiceUrl(this, webServiceUrl), encryptedProperty, category, ref result);
                }
                else
                {
                    asl = ServiceClientFactory.CreateServiceClient(this, webServiceUrl,
                        SoapExtensionProvider.GetProxyConfig(this), enableSoapExtension);

                    // The Ex request carries the category; the two-argument overload above passes
                    // an empty string for it.
                    var request = new QlmAspService.GetServerPropertyExRequest(QlmWebServiceUtils.soapExtension,
                        encryptedProperty,
                        category);
                    QlmAspService.GetServerPropertyExResponse serverResponse = asl.GetServerPropertyExAsync(request).Result;
                    response = serverResponse.result;
                    result = serverResponse.value;
                }
            }
            catch (Exception ex)
            {
                response = ErrorMessageBuilder.BuildUnexpectedErrorMessage(ErrorContextProvider.GetErrorContext(),
                    ex, webServiceUrl);
            }

            // The value is empty whenever the call failed; check response to tell a failure from
            // an empty property.
            return result;
        }
    }
}
