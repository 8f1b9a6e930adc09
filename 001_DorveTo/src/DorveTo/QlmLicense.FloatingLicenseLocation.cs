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
                var timeout = this.Timeout;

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
                LogEvent(1, 0, THIS_MODULE, "HasConnection: " + ex.Message);
            }
            return hasAccess;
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
            DisplayNagDialog();
            ActivateWithWebService(webServiceUrl);

            string resultXml = string.Empty;

            try
            {
                //protect the activation key
                activationKey = activationKey.Replace("-", "");
                activationKey = activationKey.Trim();
                encryptedKey = wsUtils.EncryptArguments(activationKey,
                    wsUtils.CommunicationEncryptionKey, encryptionEncoding);

                isValidUrl = UseNetCoreServer(webServiceUrl);
                if (isValidUrl)
                {
                    resultXml = QlmLicenseWebServiceExtensions.GetFloatingLicenseLocation(this, 
                        GetWebServiceUrl(webServiceUrl), encryptedKey, ref location);
                }
                else
                {
                    asl = CreateServiceWithEndpoint(webServiceUrl,
                        GUID, enableSoapExtension);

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
                resultXml = ConstructErrorResponse(Resources.tcc,
                    webException, webServiceUrl);
            }

            // Parsing runs even after a WebException, since resultXml then holds the error text;
            // location is set only when the parse reports success.
            try
            {
                ILicenseInfo license = new LicenseInfo();

                // The out parameter cannot be passed by ref from inside this block, so it goes
                // through a local and is copied back afterwards.
                var localMessage = message;
                bool status = ParseResults(resultXml, ref license, ref localMessage);

                message = localMessage;

                if (status)
                {
                    // Whatever the service wrote into location is replaced here by the
                    // location that the parse read from the reply.
                    location = license.FloatingLicenseLocation;
                    success = true;
                }
            }
            catch (Exception ex)
            {                
                message = ex.Message;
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

            DisplayNagDialog();
            ActivateWithWebService(webServiceUrl);

            try
            {
                activationKey = activationKey.Replace("-", "");
                activationKey = activationKey.Trim();
                encryptedKey = wsUtils.EncryptArguments(activationKey,
                    wsUtils.CommunicationEncryptionKey, encryptionEncoding);

                isValidUrl = UseNetCoreServer(webServiceUrl);
                if (isValidUrl)
                {
                    response = QlmLicenseWebServiceExtensions.SetFloatingLicenseLocation(this, 
                        GetWebServiceUrl(webServiceUrl), encryptedKey, location);
                }
                else
                {
                    asl = CreateServiceWithEndpoint(webServiceUrl,
                        GUID, enableSoapExtension);

                    // A fault from .Result arrives as an AggregateException, which the
                    // WebException catch does not handle.
                    response = asl.SetFloatingLicenseLocationAsync(QlmWebServiceUtils.soapExtension,
                        encryptedKey, location).Result.result;
                }
            }
            catch (WebException webException)
            {
                response = ConstructErrorResponse(Resources.tcc,
                    webException, webServiceUrl);
            }

            // Unlike GetFloatingLicenseLocation this parse has no try, so an exception thrown
            // while parsing the reply reaches the caller; the parsed message is dropped and only
            // success is returned.
            ILicenseInfo license = new LicenseInfo();


            string message = string.Empty;

            if (ParseResults(response, ref license, ref message))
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

            DisplayNagDialog();
            ActivateWithWebService(webServiceUrl);

            try
            {
                // The property name is encoded with the same routine used for activation keys;
                // category is sent as plain text.
                string encryptedProperty = wsUtils.EncryptArguments(property,
                    wsUtils.CommunicationEncryptionKey, encryptionEncoding);

                isValidUrl = UseNetCoreServer(webServiceUrl);
                if (isValidUrl)
                {
                    response = QlmLicenseWebServiceExtensions.GetServerPropertyEx(this, 
                        GetWebServiceUrl(webServiceUrl), encryptedProperty, category, ref result);
                }
                else
                {
                    asl = CreateServiceWithEndpoint(webServiceUrl,
                        GUID, enableSoapExtension);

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
                response = ConstructConnectionErrorResponse(Resources.tcc,
                    ex, webServiceUrl);
            }

            // The value is empty whenever the call failed; check response to tell a failure from
            // an empty property.
            return result;
        }
    }
}
