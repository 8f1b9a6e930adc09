using System;
using System.Net;
using System.Net.Security;
using Microsoft.Win32;
using System.Windows.Forms;
using System.Data;

namespace DorveTo
{
    /// <summary>
    /// This QLM product license management class is used by all QLM client applications and QLM plugin objects. 
    /// </summary>
    public partial class QlmLicense : IQlmLicense, IDisposable
    {
        #region Public Methods

        /// <summary>
        /// Retrieves a specific value for an extended server property (with an optional category specifier defined) on a QLM activation web server.
        /// </summary>
        /// <param name="webServiceUrl">
        /// The URL for the web service which manages vendor specific information to be returned.
        /// </param>
        /// <param name="category">
        /// The category for the property being requested. This parameter can be used to specify a category limitation for the property being returned.
        /// </param>
        /// <param name="property">
        /// Specifies the property whose value will be returned.
        /// </param>
        /// <param name="response">
        /// The error message returned from the web service server (if an error occurred). 
        /// 
        /// An empty string is returned if response was successful.
        /// </param>
        /// <returns>
        /// The property value which is requested (if any).
        /// </returns>
        public string GetServerPropertyEx(string webServiceUrl, string category, string property, out string response)
        {
            response = string.Empty;
            string ret = string.Empty;

            // Ensure that the secure communication channel is enabled at the web service server.
            DisplayNagDialog();
            ActivateWithWebService(webServiceUrl);

            try
            {
                // Encrypt property value to ensure that sensitive data is encrypted during the secure communication.
                string encryptedProperty = wsUtils.EncryptArguments(property, wsUtils.CommunicationEncryptionKey, this.encryptionEncoding);

                // The flag picks the channel: true sends the request over REST to the resolved
                // URL, false through the SOAP web service proxy. Both
                // branches send the same encrypted property.
                bool useusecomputerproperty = UseNetCoreServer(webServiceUrl);

                if (useusecomputerproperty)
                {
                    string encryptedValue = string.Empty;

                    // This overload returns the value through an out parameter and the result text
                    // as the return value, so response carries the server's message on this
                    // channel too.
                    response = QlmLicenseWebServiceExtensions.GetServerPropertyEx(this, GetWebServiceUrl(webServiceUrl), encryptedProperty, category, ref encryptedValue);

                    ret = encryptedValue;
                }
                else
                {

                    // Connection to a web Service
                    QlmWebService.QlmService qlmWsObj = CreateServiceWithEndpoint(webServiceUrl, GUID, enableSoapExtension);

                    QlmAspService.GetServerPropertyExRequest request = new QlmAspService.GetServerPropertyExRequest(QlmWebServiceUtils.soapExtension, encryptedProperty, category);
                    QlmAspService.GetServerPropertyExResponse getServerPropertyResponse = qlmWsObj.GetServerPropertyExAsync(request).Result;

                    response = getServerPropertyResponse.result;

                    ret = getServerPropertyResponse.value;
                }
            }
            catch (Exception ex)
            {
                // Any exception, not only WebException, is turned into response text, so this
                // method does not throw once the try is entered; ret stays empty in that case.
                response = ConstructConnectionErrorResponse(Resources.tcc, ex, webServiceUrl);
            }

            return ret;
        }

        /// <summary>
        /// Downloads all server properties from a QLM web server which matches a filter string.
        /// </summary>
        /// <remarks>
        /// The result is returned as an XML string.
        /// 
        /// Please note that if filter is empty all properties will be returned.
        /// 
        /// Please note that this method returns an empty DataSet when the web server is case sensitive and a case-sensitive mismatch occurs between the filter
        /// parameter and the actual case used for the table names in the web server database.
        /// </remarks>
        /// <param name="webServiceUrl">
        /// The URL for the web service which manages vendor specific information to be returned.
        /// </param>
        /// <param name="filter">
        /// Only properties which match this text string filter will be returned.
        /// </param>
        /// <param name="dataSet">
        /// The XML data set which is downloaded will be returned in this parameter. 
        /// 
        /// The format of this string represents the XML equivalent of the dataset.Tables() collection. 
        /// 
        /// If this property value is empty it means that no server properties are available for the specified match text.
        /// </param>
        /// <param name="response">
        /// This string acts as an out parameter. The error message returned from the web service server (if an error occurred). An empty string is returned if the call was successful.
        /// </param>
        public void GetServerProperties(string webServiceUrl, string filter, ref string dataSet, out string response)
        {
            response = string.Empty;

            // Ensure that the secure communication channel is enabled at the web service server.
            DisplayNagDialog();
            ActivateWithWebService(webServiceUrl);

            // The filter is prefixed and encrypted inside the try, so a failure while preparing it
            // is reported through response instead of being thrown to the caller.
            try
            {
                // Encrypt property value to ensure that sensitive data is encrypted during the secure communication.
                if (!string.IsNullOrWhiteSpace(filter))
                    filter = "%" + filter;
                // An empty or whitespace filter is left as is, so it is encrypted unchanged and
                // per the remarks returns all properties; a non-empty filter gets a leading "%",
                // so "Tax" is sent as "%Tax" before encryption.
                string encryptedFilter = wsUtils.EncryptArguments(filter, wsUtils.CommunicationEncryptionKey, encryptionEncoding);

                bool useusecomputerproperty = UseNetCoreServer(webServiceUrl);

                if (useusecomputerproperty)
                {
                    // On this channel dataSet is filled in place through the ref parameter; on the
                    // web service channel the current dataSet is sent in the request and then
                    // replaced by the returned one.
                    response = QlmLicenseWebServiceExtensions.DownloadServerProperties(this, GetWebServiceUrl(webServiceUrl), encryptedFilter, ref dataSet);
                }
                else
                {
                    // Connection to a web Service
                    QlmWebService.QlmService qlmWsObj = CreateServiceWithEndpoint(webServiceUrl, GUID, enableSoapExtension);

                    QlmAspService.DownloadServerPropertiesRequest request = new QlmAspService.DownloadServerPropertiesRequest(QlmWebServiceUtils.soapExtension, encryptedFilter, dataSet);
                    QlmAspService.DownloadServerPropertiesResponse downloadServerPropertiesResponse = qlmWsObj.DownloadServerPropertiesAsync(request).Result;

                    response = downloadServerPropertiesResponse.result;
                    dataSet = downloadServerPropertiesResponse.dataSet;
                }
            }
            catch (Exception ex)
            {
                // All exceptions are caught, so dataSet keeps whatever value it held before the
                // failure and response carries the error text.
                response = ConstructConnectionErrorResponse(Resources.tcc, ex, webServiceUrl);
            }
        }

        /// <summary>
        /// Retrieves the latest subscription expiry date of the license allocated in a license key from a QLM activation web service.
        /// </summary>
        /// <param name="webServiceUrl">
        /// The URL for the web service activation web server.
        /// </param>
        /// <param name="activationKey">
        /// The activation key which forms part of the license to be validated.
        /// </param>
        /// <param name="computerKey">
        /// The computer key which forms part of the license to be validated. This is the machine code if no computer ID is provided.
        /// </param>
        /// <param name="response">
        /// The response message, e.g. if an operation on the server was successful.
        /// </param>
        /// <returns>
        /// The subscription expiry date or DateTime.MinValue if this feature option has not been enabled and activated.
        /// </returns>
        public DateTime GetSubscriptionExpiryDate(string webServiceUrl, string activationKey, string computerKey, out string response)
        {
            response = string.Empty;
            DateTime subscriptionExpiryDate = DateTime.MinValue;

            // Ensure that the secure communication channel is enabled at the web service server.
            DisplayNagDialog();
            ActivateWithWebService(webServiceUrl);

            try
            {
                // Both keys are encrypted with the same password and encoding as every other call
                // in this class, so the server must decrypt them with matching settings.
                string encryptedActivationKey = wsUtils.EncryptArguments(activationKey, wsUtils.CommunicationEncryptionKey, encryptionEncoding);
                string encryptedComputerKey = wsUtils.EncryptArguments(computerKey, wsUtils.CommunicationEncryptionKey, encryptionEncoding);

                bool useusecomputerproperty = UseNetCoreServer(webServiceUrl);

                if (useusecomputerproperty)
                {
                    response = QlmLicenseWebServiceExtensions.GetSubscriptionExpiryDate(this, GetWebServiceUrl(webServiceUrl), encryptedActivationKey, encryptedComputerKey, ref subscriptionExpiryDate);
                }
                else
                {
                    // Connection to a web service
                    QlmWebService.QlmService qlmWsObj = CreateServiceWithEndpoint(webServiceUrl, GUID, enableSoapExtension);

                    QlmAspService.GetSubscriptionExpiryDateRequest request = new QlmAspService.GetSubscriptionExpiryDateRequest(QlmWebServiceUtils.soapExtension, encryptedActivationKey, encryptedComputerKey);

                    QlmAspService.GetSubscriptionExpiryDateResponse getSubscriptionExpiryDateResponse = qlmWsObj.GetSubscriptionExpiryDateAsync(request).Result;

                    response = getSubscriptionExpiryDateResponse.response;

                    subscriptionExpiryDate = getSubscriptionExpiryDateResponse.subscriptionExpiryDate;
                }
            }
            catch (WebException ex)
            {
                response = ConstructErrorResponse(Resources.tcc, ex, webServiceUrl);
            }

            // On a WebException the date stays DateTime.MinValue, the same value the documentation
            // gives for a disabled feature, so callers must check response to tell the two cases
            // apart.
            return subscriptionExpiryDate;
        }

        /// <summary>
        /// Uploads server properties to an activation web server. This method requires that the specific user has license administration rights at the web server.
        /// </summary>
        /// <param name="webServiceUrl">
        /// The URL for the product activation web server.
        /// </param>
        /// <param name="propertiesXml">
        /// The server properties XML string to be uploaded.
        /// </param>
        /// <param name="errorMessage">
        /// This string acts as an out parameter. The error message returned from the web service server (if an error occurred). 
        /// 
        /// An empty string is returned if the operation succeeded.
        /// </param>
        /// <returns>
        /// True if the operation is succesful.
        /// </returns>
        public bool UploadServerProperties(string webServiceUrl, string propertiesXml, out string errorMessage)
        {
            bool ret = false;
            string responseString = string.Empty;
            errorMessage = string.Empty;

            DisplayNagDialog();
            ActivateWithWebService(webServiceUrl);

            try
            {
                string encryptedXml = wsUtils.EncryptArguments(propertiesXml, wsUtils.CommunicationEncryptionKey, encryptionEncoding);

                bool useusecomputerproperty = UseNetCoreServer(webServiceUrl);

                if (useusecomputerproperty)
                {
                    // The server reply is kept as raw text and only interpreted later by
                    // ParseResults, the same for both channels.
                    responseString = QlmLicenseWebServiceExtensions.UploadServerProperties(this, GetWebServiceUrl(webServiceUrl), encryptedXml);
                }
                else
                {
                    // Connection to a web service
                    QlmWebService.QlmService qlmWsObj = CreateServiceWithEndpoint(webServiceUrl, GUID, enableSoapExtension);

                    QlmAspService.UploadServerPropertiesRequest request = new QlmAspService.UploadServerPropertiesRequest(QlmWebServiceUtils.soapExtension, encryptedXml);
                    QlmAspService.UploadServerPropertiesResponse uploadServerPropertiesResponse = qlmWsObj.UploadServerPropertiesAsync(request).Result;

                    responseString = uploadServerPropertiesResponse.result;
                }
            }
            catch (WebException ex)
            {
                responseString = ConstructErrorResponse(Resources.tcc, ex, webServiceUrl);
            }

            // The success check runs outside the try, so it also sees the text built from a caught
            // WebException and turns it into errorMessage; other exception types are not caught
            // and reach the caller.
            ILicenseInfo license = new LicenseInfo();
            if (ParseResults(responseString, ref license, ref errorMessage))
            {
                // Request was successful
                ret = true;
            }

            return ret;
        }

        /// <summary>
        /// Uploads server properties to an activation web server along with a history entry. This method requires that the specific user has license administration rights at the web server.
        /// </summary>
        /// <param name="webServiceUrl">
        /// The URL for the product activation web server.
        /// </param>
        /// <param name="propertiesXml">
        /// The server properties XML string to be uploaded.
        /// </param>
        /// <param name="errorMessage">
        /// This string acts as an out parameter. The error message returned from the web service server (if an error occurred). 
        /// 
        /// An empty string is returned if the operation succeeded.
        /// </param>
        /// <returns>
        /// True if the operation is succesful.
        /// </returns>
        public bool UploadServerPropertiesEx(string webServiceUrl, string propertiesXml, out string errorMessage)
        {
            bool ret = false;
            string responseString = string.Empty;
            errorMessage = string.Empty;

            DisplayNagDialog();
            ActivateWithWebService(webServiceUrl);

            try
            {
                string encryptedXml = wsUtils.EncryptArguments(propertiesXml, wsUtils.CommunicationEncryptionKey, encryptionEncoding);

                bool useusecomputerproperty = UseNetCoreServer(webServiceUrl);

                if (useusecomputerproperty)
                {
                    // Same flow as UploadServerProperties, but it calls the Ex operation on either
                    // channel.
                    responseString = QlmLicenseWebServiceExtensions.UploadServerPropertiesEx(this, GetWebServiceUrl(webServiceUrl), encryptedXml);
                }
                else
                {
                    // Connection to a web service
                    QlmWebService.QlmService qlmWsObj = CreateServiceWithEndpoint(webServiceUrl, GUID, enableSoapExtension);

                    QlmAspService.UploadServerPropertiesExRequest request = new QlmAspService.UploadServerPropertiesExRequest(QlmWebServiceUtils.soapExtension, encryptedXml);
                    QlmAspService.UploadServerPropertiesExResponse uploadServerPropertiesEx = qlmWsObj.UploadServerPropertiesExAsync(request).Result;

                    responseString = uploadServerPropertiesEx.result;
                }
            }
            catch (WebException ex)
            {
                responseString = ConstructErrorResponse(Resources.tcc, ex, webServiceUrl);
            }

            // The success check runs outside the try, so a caught WebException still flows through
            // it and ends up in errorMessage; the license object exists only to satisfy the ref
            // parameter and is discarded.
            ILicenseInfo license = new LicenseInfo();
            if (ParseResults(responseString, ref license, ref errorMessage))
            {
                // Request was successful
                ret = true;
            }

            return ret;
        }

        /// <summary>
        /// Updates the server administration properties at a QLM activation web server. 
        /// 
        /// If the property already exists it is updated, otherwise it is saved as a new property.
        /// 
        /// This method requires that the specific user has license administration rights at the web server.
        /// </summary>
        /// <param name="webServiceUrl">
        /// The URL of the web server.
        /// </param>
        /// <param name="propertiesXml">
        ///  The server properties XML string to be updated.
        /// </param>
        /// <param name="errorMessage">
        /// This string acts as an out parameter. The error message returned from the web service server (if an error occurred). 
        /// 
        /// An empty string is returned if the operation succeeded.
        /// </param>
        /// <returns>
        /// True if the update is successful.
        /// </returns>
        public bool SetServerProperties(string webServiceUrl, string propertiesXml, out string errorMessage)
        {
            bool ret = false;
            string responseString = string.Empty;
            errorMessage = string.Empty;

            DisplayNagDialog();
            ActivateWithWebService(webServiceUrl);

            try
            {
                string encryptedValue = wsUtils.EncryptArguments(propertiesXml, wsUtils.CommunicationEncryptionKey, encryptionEncoding);

                bool useusecomputerproperty = UseNetCoreServer(webServiceUrl);

                if (useusecomputerproperty)
                {
                    responseString = QlmLicenseWebServiceExtensions.SetServerProperties(this, GetWebServiceUrl(webServiceUrl), encryptedValue);
                }
                else
                {
                    // Unlike the other methods, the web service proxy here is built without a
                    // preceding channel comment, but it follows the same path: signature key and
                    // soap extension setting.
                    QlmWebService.QlmService qlmWsObj = CreateServiceWithEndpoint(webServiceUrl, GUID, enableSoapExtension);

                    QlmAspService.SetServerPropertiesRequest request = new QlmAspService.SetServerPropertiesRequest(QlmWebServiceUtils.soapExtension, encryptedValue);
                    QlmAspService.SetServerPropertiesResponse setServerPropertiesResponse = qlmWsObj.SetServerPropertiesAsync(request).Result;

                    responseString = setServerPropertiesResponse.result;
                }
            }
            catch (WebException ex)
            {
                responseString = ConstructErrorResponse(Resources.tcc, ex, webServiceUrl);
            }

            // A fresh license object is passed only because ParseResults takes it by ref;
            // its contents are not used afterwards, and ret stays false unless the response parses
            // as a success.
            ILicenseInfo license = new LicenseInfo();
            if (ParseResults(responseString, ref license, ref errorMessage))
            {
                // Request was successful
                ret = true;
            }

            return ret;
        }

        /// <summary>
        /// Updates a server admin property for a specific category. The updated server admin properties are then returned by GetServerProperty() or GetServerPropertyEx().
        /// 
        /// This method requires that the specific user has license administration rights at the web server.
        /// </summary>
        /// <param name="webServiceUrl">
        /// The URL for the web service activation web server.
        /// </param>
        /// <param name="category">
        /// The category for the property being updated. This parameter controls which the application modules that will be able to read the property.
        /// </param>
        /// <param name="name">
        /// The property name being updated.
        /// </param>
        /// <param name="value">
        /// The new property value being saved.
        /// </param>
        /// <returns>
        /// True if the operation is successful.
        /// </returns>
        public bool SetServerProperty(string webServiceUrl, string category, string name, string value)
        {
            bool ret = false;
            string errorMessage = string.Empty;
            string responseString = string.Empty;

            // The outer try wraps the connection setup as well, so unlike the other setters this
            // method never throws: any non-web failure is logged and reported as false.
            try
            {
                DisplayNagDialog();
                ActivateWithWebService(webServiceUrl);

                try
                {
                    // Only the property name is encrypted; category and value are sent as given on
                    // both channels.
                    string encryptedName = wsUtils.EncryptArguments(name, wsUtils.CommunicationEncryptionKey, encryptionEncoding);

                    bool useusecomputerproperty = UseNetCoreServer(webServiceUrl);

                    if (useusecomputerproperty)
                    {
                        responseString = QlmLicenseWebServiceExtensions.SetServerProperty(this, GetWebServiceUrl(webServiceUrl), encryptedName, category, value);
                    }
                    else
                    {
                        // Connection to a web Service
                        QlmWebService.QlmService qlmWsObj = CreateServiceWithEndpoint(webServiceUrl, GUID, enableSoapExtension);

                        QlmAspService.SetServerPropertyRequest request = new QlmAspService.SetServerPropertyRequest(QlmWebServiceUtils.soapExtension, encryptedName, category, value);
                        QlmAspService.SetServerPropertyResponse setServerPropertyResponse = qlmWsObj.SetServerPropertyAsync(request).Result;

                        responseString = setServerPropertyResponse.result;
                    }

                    // The success check sits inside the inner try here, so after a WebException
                    // errorMessage already holds the built message and the check is skipped,
                    // leaving ret false.
                    ILicenseInfo license = new LicenseInfo();
                    if (ParseResults(responseString, ref license, ref errorMessage))
                    {
                        // Request was successful
                        ret = true;
                    }
                }
                catch (WebException ex)
                {
                    errorMessage = ConstructErrorResponse(Resources.tcc, ex, webServiceUrl);
                    // Web failures are logged with one code and other failures with a different
                    // one, so log entries show which path failed.
                    LogEvent(4, 145, "SetServerProperty()", errorMessage);
                }
            }
            catch (Exception ex)
            {
                // Failures outside the web call, such as during EnableSecureWebCommunication or
                // EnsureConnected, land here and only the exception message is kept, without the
                // web error context.
                errorMessage = ex.Message;
                LogEvent(4, 150, "SetServerProperty()", errorMessage);
            }

            return ret;
        }

        /// <summary>
        /// Checks if a client license is valid and activated for the specified computer or device on a QLM activation web server.
        /// 
        /// A QLM license connection is established with the web service specified in order to validate a specific license, and to find out
        /// if the license is activated for the current computer (or device, if computerID was assigned). 
        /// </summary>
        /// <remarks>
        /// The name of this computer is sent to the server and the license is automatically re-activated if needed.
        /// 
        /// All mobile device identifiers that are stored in the computerID property 
        /// must be defined as a string, and in the following format: ##xxxxxxxx##, where xxxxxxxx represents the unique 
        /// mobile device ID, and the ## character sequence defines that it is a mobile device ID. If no ## character sequence is specified 
        /// the mobile device ID stored in computerID will not take effect.
        /// </remarks>
        /// <param name="webServiceUrl">
        /// The URL for the web service activation web server.
        /// </param>
        /// <param name="activationKey">
        /// The activation key to be validated.
        /// </param>
        /// <param name="computerKey">
        /// The computer key to be used for computer (or device) activation.
        /// </param>
        /// <param name="computerID">
        /// The computer ID to be used for computer (or device) activation. This parameter allows in particular a mobiile device identifier to be specified.
        /// 
        /// This identifier can be an empty string if no specific computer, or mobile device ID is to be checked.
        /// 
        /// The method ValidateLicenseOnServerEx adds an additional parameter for specifying the computer name.
        /// </param>
        /// <param name="errorCode">
        /// The error code returned from the web service server (if an error occurred). 
        /// 
        /// If the operation succeds, the code will be list as EServerErrorCode.Success.
        /// </param>
        /// <param name="returnMsg">
        /// This string acts as an out parameter. The return message returned from the web service server. 
        /// </param>
        /// <returns>
        /// True if the license is valid on the server and activated for this computer or device.
        /// </returns>
        public bool ValidateLicenseOnServer(string webServiceUrl, string activationKey, string computerKey, string computerID, out EServerErrorCode errorCode, out string returnMsg)
        {
            bool b = false;

            // Request from Web Service                
            b = ValidateLicenseOnServerEx(webServiceUrl, activationKey, computerKey, computerID, Environment.MachineName, true, out errorCode, out returnMsg);

            return b;
        }

        /// <summary>
        /// Checks if a client license is valid and activated for the specified computer or device on a QLM activation web server.
        /// 
        /// A QLM license connection is established with the web service specified in order to validate a specific license, and to find out
        /// if the license is activated for the current computer (or device, if computerID was assigned). 
        /// </summary>
        /// <remarks>
        /// This method is the same as QlmLicense.ValidateLicenseOnServer, except that the computer (or device) name and the re-activation behaviour are provided by the caller.
        /// </remarks>
        /// <param name="webServiceUrl">
        /// The URL for the web service activation web server.
        /// </param>
        /// <param name="activationKey">
        /// The activation key to be validated.
        /// </param>
        /// <param name="computerKey">
        /// The computer key to be used for computer (or device) activation.
        /// </param>
        /// <param name="computerID">
        /// The computer ID to be used for computer (or device) activation. This parameter allows in particular a mobiile device identifier to be specified.
        /// 
        /// This identifier can be an empty string if no specific computer, or mobile device ID is to be checked.
        /// </param>
        /// <param name="errorCode">
        /// The error code returned from the web service server (if an error occurred). 
        /// 
        /// If the operation succeds, the code will be list as EServerErrorCode.Success.
        /// </param>
        /// <param name="returnMsg">
        /// This string acts as an out parameter. The return message returned from the web service server.
        /// </param>
        /// <returns>
        /// True if the license is valid on the server and activated for this computer.
        /// </returns>
        public bool ValidateLicenseOnServerEx(string webServiceUrl, string activationKey, string computerKey, string computerID, string computerName, bool autoReactivate, out EServerErrorCode errorCode, out string returnMsg)
        {
            bool retVal = false;
            ILicenseInfo license = new LicenseInfo();

            // The license details filled by ValidateLicenseOnServerEx2 are dropped; only the
            // boolean result, error code and message reach the caller.
            retVal = ValidateLicenseOnServerEx2(webServiceUrl, activationKey, computerKey, computerID, computerName, autoReactivate, ref license, out errorCode, out returnMsg);

            return retVal;
        }

        /// <summary>
        /// This method is a version of ValidateLicenseOnServerEx which returns the license information as well.
        /// </summary>
        /// <param name="webServiceUrl">
        /// The URL for the web service activation web server.
        /// </param>
        /// <param name="activationKey">
        /// The activation key to be validated.
        /// </param>
        /// <param name="computerKey">
        /// The computer key to be used for computer (or device) activation.
        /// </param>
        /// <param name="computerID">
        /// The computer ID to be used for computer (or device) activation. This parameter allows in particular a mobiile device identifier to be specified.
        /// 
        /// This identifier can be an empty string if no specific computer, or mobile device ID is to be checked.
        /// </param>
        /// <param name="errorCode">
        /// The error code returned from the web service server (if an error occurred). 
        /// 
        /// If the operation succeds, the code will be list as EServerErrorCode.Success.
        /// </param>
        /// <param name="returnMsg">
        /// This string acts as an out parameter. The return message returned from the web service server.
        /// </param>
        /// <param name="result">
        /// A boolean acting as an out parameter. It is true if the license is valid on the server and activated for this computer.
        /// </param>
        /// <returns>
        /// A newly created object of type ILicenseInfo containing information regarding the license.
        /// </returns>
        public ILicenseInfo ValidateLicenseOnServerEx3(string webServiceUrl, string activationKey, string computerKey, string computerID, string computerName, bool autoReactivate, out EServerErrorCode errorCode, out string returnMsg, out bool result)
        {
            ILicenseInfo license = new LicenseInfo();

            // The license created above is replaced by the one ValidateLicenseOnServerEx2 returns
            // through its out parameter, and that object is what this method returns, with
            // validity in result.
            result = ValidateLicenseOnServerEx2(webServiceUrl, activationKey, computerKey, computerID, computerName, autoReactivate, ref license, out errorCode, out returnMsg);

            return license;
        }
        #endregion
    }
}
