using System;
using System.Net;
using System.Net.Http;
using System.IO;
using System.Xml.Serialization;
using System.Runtime.InteropServices;
using System.Data;

namespace DorveTo
{
    public partial class QlmLicense : DorveTo.IQlmLicense, System.IDisposable
    {
        /// <summary>
        ///   Sets the UserData in the tbActivationLog database based on the WebServiceUrl and matching the request with an entry. Overrides previous value. ( UserData is any string that you want to associate with an activation record like purchase transaction number or who activated any given record )
        /// </summary>
        /// <param name="webServiceUrl">
        ///   The URL of the flex network license web service ( .asmx ) For example   http://www.mycompany.com/FLEX/QlmWebService.asmx
        /// </param>
        /// <param name="activationKey">
        ///   The Activation Key used to activate the license.
        /// </param>
        /// <param name="userData">
        ///   The UserData used to override any existing data in table field UserData.
        /// </param>
        /// <param name="errorMessage">
        ///   If the operation fails ( returns false) this contains the web services error message
        /// </param>
        /// <returns>
        ///   False if the the operation fails ( returns false) "DetailedMessage" in WebServices output contains more details
        /// </returns>
        public bool SetUserData(string webServiceUrl, string activationKey, string userData, out string errorMessage)
        {
            // Initialised empty so that, if no branch sets it, ParseResults still receives
            // a string and reports failure through errorMessage.
            string response = string.Empty;
            errorMessage = string.Empty;
            string productKey;

            DisplayNagDialog();
            ActivateWithWebService(webServiceUrl);

            try
            {
                // The activation key is encoded locally and only the encoded product key is sent;
                // an encoding failure other than WebException is not caught here and propagates to
                // the caller.
                productKey = wsUtils.EncryptArguments(activationKey, wsUtils.CommunicationEncryptionKey, encryptionEncoding);

                // The transport is picked from the URL alone: a URL that UseNetCoreServer accepts goes through the REST
                // path, anything else through the SOAP client built from the same URL.
                if (UseNetCoreServer(webServiceUrl))
                {
                    response = QlmLicenseWebServiceExtensions.SetUserData(this, GetWebServiceUrl(webServiceUrl), productKey, userData);
                }
                else
                {
                    DorveTo.QlmWebService.QlmService ws = CreateServiceWithEndpoint(webServiceUrl, GUID, enableSoapExtension);
                    QlmAspService.SetUserDataResponse outParameters = ws.SetUserDataAsync(new QlmAspService.SetUserDataRequest(QlmWebServiceUtils.soapExtension, productKey, userData)).Result;
                    response = outParameters.response;
                }

            }
            catch (System.Net.WebException e)
            {
                // The error response is parsed below just like a normal
                // server reply.
                response = ConstructErrorResponse(Resources.tcc, e, webServiceUrl);
            }

            // A fresh licence info object is filled only to test the reply; success and
            // errorMessage come from ParseResults, and the parsed object is then dropped.
            ILicenseInfo licenseInfo = new LicenseInfo();
            bool success = ParseResults(response, ref licenseInfo, ref errorMessage);
            return success;
        }



        /// <summary>
        ///    Sets the UserData in the tbActivationLog database based on the WebServiceUrl,  matching the request with an entry using two parameters ( ActivationKey and ComputerID). Overrides previous value. ( UserData is any string that you want to associate with an activation record like purchase transaction number or who activated any given record )
        /// </summary>
        /// <param name="webServiceUrl">
        ///   The URL of the flex network license web service ( .asmx ) For example   http://www.mycompany.com/FLEX/QlmWebService.asmx
        /// </param>
        /// <param name="activationKey">
        ///   The Activation Key used to activate the license.
        /// </param>
        /// <param name="computerID"></param>
        /// <param name="userData">
        ///   The UserData used to overide any existing data in table field UserData.
        /// </param>
        /// <param name="errorMessage">
        ///   If the operation fails ( returns false) this contains the web services error message
        /// </param>
        /// <returns>
        ///   False if the the operation fails ( returns false) "DetailedMessage" in WebServices output contains more details
        /// </returns>
        public bool SetUserDataInActivationLog(string webServiceUrl, string activationKey, string computerID, string userData, out string errorMessage)
        {
            string response = string.Empty;
            errorMessage = string.Empty;
            string productKey;

            DisplayNagDialog();
            ActivateWithWebService(webServiceUrl);

            try
            {
                productKey = wsUtils.EncryptArguments(activationKey, wsUtils.CommunicationEncryptionKey, encryptionEncoding);

                if (UseNetCoreServer(webServiceUrl))
                {
                    // ComputerID is passed through unchanged alongside the product key so the
                    // server can match a single activation record.
                    response = QlmLicenseWebServiceExtensions.SetUserDataInActivationLog(this, GetWebServiceUrl(webServiceUrl), productKey, computerID, userData);
                }
                else
                {
                    DorveTo.QlmWebService.QlmService ws = CreateServiceWithEndpoint(webServiceUrl, GUID, enableSoapExtension);
                    QlmAspService.SetUserDataInActivationLogResponse outParameters = ws.SetUserDataInActivationLogAsync(new QlmAspService.SetUserDataInActivationLogRequest(QlmWebServiceUtils.soapExtension, productKey, computerID, userData)).Result;
                    response = outParameters.response;
                }

            }
            catch (System.Net.WebException e)
            {
                response = ConstructErrorResponse(Resources.tcc, e, webServiceUrl);
            }

            ILicenseInfo licenseInfo = new LicenseInfo();
            bool success = ParseResults(response, ref licenseInfo, ref errorMessage);
            return success;
        }


        /// <summary>
        ///   Gets the contents of UserData field in tbActivationLog table based on ActivationKey and OptionalResCode ( ComputerID )
        /// </summary>
        /// <param name="webServiceUrl">
        ///   The URL of the flex network license web service ( .asmx ) For example   http://www.mycompany.com/FLEX/QlmWebService.asmx
        /// </param>
        /// <param name="activationKey">
        ///   The Activation Key ( ProductKey ) used to activate the license.
        /// </param>
        /// <param name="computerID">
        ///   Optional ComputerID (can be empty) - used to identify a licens activation when the same activation key was used multiple times on the same icense i.e. 1 client PC's want a license - you'd set it to the computer name of the PC doing the activation
        /// </param>
        /// <param name="response">
        ///   If the operation fails ( returns false) this contains the web services error message
        /// </param>
        /// <returns>
        ///   A string that is the requested data from tbActivationLog.UserData field - can be empty if not found
        /// </returns>
        public string GetUserDataFromActivationLog(string webServiceUrl, string activationKey, string computerID, out string response)
        {
            string rv = string.Empty;
            response = string.Empty;
            string productKey;
            string resultDataset = string.Empty;

            DisplayNagDialog();
            ActivateWithWebService(webServiceUrl);
            // Dashes are stripped before encoding here and in GetProductProperties, but
            // SetUserData, SetUserDataInActivationLog and SetProductProperties pass the key to
            // the encoder unchanged, so callers of those must supply the form the server accepts.
            activationKey = activationKey.Replace("-", "");

            try
            {
                productKey = wsUtils.EncryptArguments(activationKey, wsUtils.CommunicationEncryptionKey, encryptionEncoding);

                if (UseNetCoreServer(webServiceUrl))
                {
                    // The REST helper returns the status reply and fills resultDataset through
                    // ref; on SOAP the two come back as separate response fields.
                    response = QlmLicenseWebServiceExtensions.GetUserDataFromActivationLog(this, GetWebServiceUrl(webServiceUrl), productKey, ref resultDataset);
                }
                else
                {
                    DorveTo.QlmWebService.QlmService ws = CreateServiceWithEndpoint(webServiceUrl, GUID, enableSoapExtension);
                    // This request is built without the soap-extension argument that the other
                    // SOAP calls pass first.
                    var inParameters = new QlmAspService.GetUserDataFromActivationLogRequest(productKey);
                    QlmAspService.GetUserDataFromActivationLogResponse outParameters = ws.GetUserDataFromActivationLogAsync(inParameters).Result;
                    resultDataset = outParameters.dataSet;
                    response = outParameters.result;
                }
            }
            catch (System.Net.WebException e)
            {
                response = ConstructErrorResponse(Resources.tcc, e, webServiceUrl);
            }



            // resultDataset stays empty when the call throws, so the loader is handed an empty
            // string on failure and the null check below covers that case.
            DataSet dataset = QlmXmlUtils.LoadDataSetFromXml(resultDataset);
            bool result;
            if (dataset != null)
            {
                // Each step narrows the result: no tables, no rows or a null first row all leave
                // rv as an empty string, so an empty return does not tell "not found" apart from a
                // failed call.
                result = dataset.Tables.Count > 0;


                if (result)
                {
                    result = dataset.Tables[0].Rows.Count > 0;

                    if (result)
                    {

                        // Only the first row is read; if the server returns several activations
                        // for the key, the rest are ignored.
                        DataRow row = dataset.Tables[0].Rows[0];
                        bool success = row != null;

                        if (success)
                        {
                            // A missing UserData column or a failing conversion is swallowed and
                            // leaves rv empty.
                            try
                            {
                                // The column is looked up by the name UserData, so the server's
                                // dataset must use that column name.
                                rv = Convert.ToString(row["UserData"]);
                            }
                            catch { }
                        }
                    }
                }
            }

            return rv;
        }

        /// <summary>
        ///   Returns a list of all product properties ( name,value pairs) found in the tbProduct table field CustomProperties for the given ActivationKey of the license. Name and Value pairs are separted by the SEPARATOR string which is 0x0001 ( a binary 1). Name values pairs are typically formatted like so: Color=blue or FeatureA=enabled
        /// </summary>
        /// <param name="webServiceUrl">
        ///   The URL of the flex network license web service ( .asmx ) For example   http://www.mycompany.com/FLEX/QlmWebService.asmx
        /// </param>
        /// <param name="activationKey">
        ///   The Activation Key ( ProductKey ) used to activate the license.
        /// </param>
        /// <param name="response">
        ///   If the operation fails ( returns empty string) this contains the web services error message
        /// </param>
        /// <returns></returns>
        public string GetProductProperties(string webServiceUrl, string activationKey, out string response)
        {
            string productKey;
            response = string.Empty;
            string rv = string.Empty;

            DisplayNagDialog();
            ActivateWithWebService(webServiceUrl);
            activationKey = activationKey.Replace("-", "");

            try
            {
                productKey = wsUtils.EncryptArguments(activationKey, wsUtils.CommunicationEncryptionKey, encryptionEncoding);

                if (UseNetCoreServer(webServiceUrl))
                {
                    // On REST the properties come back through the out parameter and the status
                    // through the return value; on SOAP they are read from separate response
                    // fields.
                    response = QlmLicenseWebServiceExtensions.GetProductProperties(this, GetWebServiceUrl(webServiceUrl), productKey, ref rv);
                }
                else
                {
                    DorveTo.QlmWebService.QlmService ws = CreateServiceWithEndpoint(webServiceUrl, GUID, enableSoapExtension);
                    var inParameters = new QlmAspService.GetProductPropertiesRequest(QlmWebServiceUtils.soapExtension, productKey);
                    QlmAspService.GetProductPropertiesResponse outParameters = ws.GetProductPropertiesAsync(inParameters).Result;
                    rv = outParameters.productProperties;
                    response = outParameters.response;
                }
            }
            catch (System.Net.WebException e)
            {
                // Here the failure text goes to response and rv stays empty, so callers must check
                // response to tell an empty property list from an error.
                response = ConstructErrorResponse(Resources.tcc, e, webServiceUrl);
            }

            // No XML parsing is done on the reply here; the raw server response is handed back
            // through the out parameter.
            return rv;
        }



        /// <summary>
        ///   Sets the Product properties ( tbProduct.CustomProperties ) for the given ActivationKey with the supplied new ones. You can retreive current them with GetProductProperties.
        /// </summary>
        /// <param name="webServiceUrl">
        ///   The URL of the flex network license web service ( .asmx ) For example   http://www.mycompany.com/FLEX/QlmWebService.asmx
        /// </param>
        /// <param name="activationKey">
        ///   The Activation Key ( ProductKey ) used to activate the license.
        /// </param>
        /// <param name="customProperties">
        ///   String containing the custom properties ( name value pairs ) - SEPARATOR (binary char 1) delimited
        /// </param>
        /// <param name="errorMessage">
        ///   If the operation fails ( returns false) this contains the web services error message
        /// </param>
        /// <returns>
        ///   True if properties are set - False if operation failed and errorMessage contains details on error. 
        /// </returns>
        public bool SetProductProperties(string webServiceUrl, string activationKey, string customProperties, out string errorMessage)
        {
            string response = string.Empty;
            errorMessage = string.Empty;
            string productKey;

            DisplayNagDialog();
            ActivateWithWebService(webServiceUrl);

            try
            {
                productKey = wsUtils.EncryptArguments(activationKey, wsUtils.CommunicationEncryptionKey, encryptionEncoding);


                if (UseNetCoreServer(webServiceUrl))
                {
                    // The properties string is sent as given; its delimiter format is not checked
                    // on the client.
                    response = QlmLicenseWebServiceExtensions.SetProductProperties(this, GetWebServiceUrl(webServiceUrl), productKey, customProperties);
                }
                else
                {
                    DorveTo.QlmWebService.QlmService ws = CreateServiceWithEndpoint(webServiceUrl, GUID, enableSoapExtension);

                    QlmAspService.SetProductPropertiesResponse outParameters = ws.SetProductPropertiesAsync(new QlmAspService.SetProductPropertiesRequest(QlmWebServiceUtils.soapExtension, productKey, customProperties)).Result;
                    response = outParameters.response;
                }

            }
            catch (System.Net.WebException e)
            {
                response = ConstructErrorResponse(Resources.tcc, e, webServiceUrl);
            }

            ILicenseInfo licenseInfo = new LicenseInfo();
            bool success = ParseResults(response, ref licenseInfo, ref errorMessage);
            return success;
        }




        /// <summary>
        ///   Upgrades the product properties for all products in a select group of products base of properties we want to upgrade.
        ///   For instance after the Upgrade we want StatusID = 2 and SubscriptionDaysRemaining > 0 
        /// </summary>
        /// <param name="webServiceUrl">
        ///   The URL of the flex network license web service ( .asmx ) For example   http://www.mycompany.com/FLEX/QlmWebService.asmx
        /// </param>
        /// <param name="filter">
        ///   Filter is set as follows:
        ///   @"\name1=value1,value2\name2=value3\..\nameN=valueN
        ///   First set \ is Mandatory
        ///   after that name1...nameN can be any property of a License.
        /// </param>
        /// <param name="errorMessage">
        ///   If the operation fails ( returns false) this contains the web services error message
        ///</param>
        /// <returns>
        ///   True if operation succeeds or false otherwise
        /// </returns>
        public bool UpgradeProductProperties(string webServiceUrl, string filter, out string errorMessage)
        {
            string response = string.Empty;
            errorMessage = string.Empty;

            DisplayNagDialog();
            ActivateWithWebService(webServiceUrl);

            try
            {
                // The filter is encoded with the communication key, so the server must reverse it
                // with the same key and encoding.
                var outputFilter = wsUtils.EncryptArguments(filter, wsUtils.CommunicationEncryptionKey, encryptionEncoding);


                if (UseNetCoreServer(webServiceUrl))
                {
                    response = QlmLicenseWebServiceExtensions.UpgradeProductProperties(this, GetWebServiceUrl(webServiceUrl), outputFilter);
                }
                else
                {
                    var ws = CreateServiceWithEndpoint(webServiceUrl, GUID, enableSoapExtension);
                    response = ws.UpgradeProductPropertiesAsync(new QlmAspService.UpgradeProductPropertiesRequest(QlmWebServiceUtils.soapExtension, outputFilter)).Result.response;
                }
            }
            catch (System.Net.WebException e)
            {
                response = ConstructErrorResponse(Resources.tcc, e, webServiceUrl);
            }
            ILicenseInfo licenseInfo = new LicenseInfo();
            bool success = ParseResults(response, ref licenseInfo, ref errorMessage);
            return success;
        }

        /// <summary>
        ///    Gets information about the highest installer version available on WebServer and the download link and optional additional notes
        /// </summary>
        /// <param name="webServiceUrl">
        ///   The URL of the flex network license web service ( .asmx ) For example   http://www.mycompany.com/FLEX/QlmWebService.asmx
        /// </param>
        /// <param name="productID"></param>
        /// <param name="majorVersion"></param>
        /// <param name="minorVersion"></param>
        /// <param name="downloadUrl"></param>
        /// <param name="notes"></param>
        /// <param name="response"></param>
        /// <returns></returns>
        public string GetLatestVersion(string webServiceUrl, int productID, int majorVersion, int minorVersion, out string downloadUrl, out string notes, out string response)
        {
            string rv = string.Empty;
            downloadUrl = string.Empty;
            notes = string.Empty;
            response = string.Empty;

            // The outer catch turns any exception, including a failing parse, into response text,
            // so this method and GetLatestEligibleVersion never throw and return an empty string
            // on failure.
            try
            {
                DisplayNagDialog();
                ActivateWithWebService(webServiceUrl);

                // -1 is the marker for "use this instance's value": for example passing (-1, 2,
                // -1) asks for ProductID and MinorVersion from this object and major version 2.
                if (productID == -1)
                {
                    productID = this.ProductID;
                }

                if (majorVersion == -1)
                {
                    majorVersion = this.MajorVersion;
                }

                if (minorVersion == -1)
                {
                    minorVersion = this.MinorVersion;
                }

                try
                {
                    if (UseNetCoreServer(webServiceUrl))
                    {
                        // The REST helper also fills rv, downloadUrl and notes directly, but they
                        // are overwritten below when the reply parses successfully.
                        response = QlmLicenseWebServiceExtensions.GetLatestVersion(this, GetWebServiceUrl(webServiceUrl), productID, majorVersion, minorVersion,
                             ref rv, ref downloadUrl, ref notes);
                    }
                    else
                    {
                        DorveTo.QlmWebService.QlmService ws = CreateServiceWithEndpoint(webServiceUrl, GUID, enableSoapExtension);
                        // The SOAP reply carries only the XML result; version, link and notes are
                        // taken from the parsed licence info below.
                        response = ws.GetLatestVersionAsync(new QlmAspService.GetLatestVersionRequest(QlmWebServiceUtils.soapExtension, productID, majorVersion, minorVersion)).Result.result;
                    }
                }
                catch (System.Net.WebException e)
                {
                    response = ConstructErrorResponse(Resources.tcc, e, webServiceUrl);
                }

                // The version fields are copied only on a successful parse; otherwise the outputs
                // keep what the REST helper set, or stay empty on SOAP.
                ILicenseInfo licenseInfo = new LicenseInfo();
                string errorMessage = string.Empty;
                bool success = ParseResults(response, ref licenseInfo, ref errorMessage);

                // The version string comes from LatestVersion, not from the major and minor
                // numbers sent, so its format is whatever the server stores.
                if (success)
                {
                    notes = licenseInfo.LatestVersionNotes;
                    rv = licenseInfo.LatestVersion;
                    downloadUrl = licenseInfo.LatestVersionUrl;
                }
            }
            catch (System.Exception ex)
            {
                response = ex.Message;
            }

            return rv;
        }


        /// <summary>
        ///    When licenses can be upgraded by multiple paths use this method to get version and download link. If no eligible update license is the latest its the same as the GetLatestVersion
        ///    Gets information about the highest installer version available on WebServer based on activation key and computer key given. This method finds the first license instance that is
        ///    eligible to be upgraded to and does not return latest version if it's not eligible to be upgraded.
        ///    The download link and optional additional notes are also given.
        /// </summary>
        /// <param name="webServiceUrl">
        ///   The URL of the flex network license web service ( .asmx ) For example   http://www.mycompany.com/FLEX/QlmWebService.asmx
        /// </param>
        /// <param name="activationKey">
        ///   The Activation Key ( ProductKey ) used to activate the license.
        /// </param>
        /// <param name="computerKey"></param>
        /// <param name="productID"></param>
        /// <param name="majorVersion"></param>
        /// <param name="minorVersion"></param>
        /// <param name="downloadUrl"></param>
        /// <param name="notes"></param>
        /// <param name="response"></param>
        /// <returns></returns>
        public string GetLatestEligibleVersion(string webServiceUrl, string activationKey, string computerKey, int productID, int majorVersion, int minorVersion, out string downloadUrl, out string notes, out string response)
        {
            string rv = string.Empty;
            downloadUrl = string.Empty;
            notes = string.Empty;
            response = string.Empty;

            try
            {
                DisplayNagDialog();
                ActivateWithWebService(webServiceUrl);

                if (productID == -1)
                {
                    productID = this.ProductID;
                }

                if (majorVersion == -1)
                {
                    majorVersion = this.MajorVersion;
                }

                if (minorVersion == -1)
                {
                    minorVersion = this.MinorVersion;
                }

                try
                {
                    if (UseNetCoreServer(webServiceUrl))
                    {
                        // The activation key is sent as given, without stripping dashes or
                        // encoding, unlike the user-data and property methods.
                        response = QlmLicenseWebServiceExtensions.GetLatestEligibleVersion(this, GetWebServiceUrl(webServiceUrl), activationKey, computerKey,
                            productID, majorVersion, minorVersion, ref rv, ref downloadUrl, ref notes);
                    }
                    else
                    {
                        DorveTo.QlmWebService.QlmService ws = CreateServiceWithEndpoint(webServiceUrl, GUID, enableSoapExtension);
                        response = ws.GetLatestEligibleVersionAsync(new QlmAspService.GetLatestEligibleVersionRequest(QlmWebServiceUtils.soapExtension, activationKey, computerKey, productID, majorVersion, minorVersion)).Result.result;
                    }
                }
                catch (System.Net.WebException e)
                {
                    response = ConstructErrorResponse(Resources.tcc, e, webServiceUrl);
                }

                // The error message from parsing is discarded; on failure the caller only sees the
                // raw reply in response and an empty return.
                ILicenseInfo licenseInfo = new LicenseInfo();
                string errorMessage = string.Empty;
                bool success = ParseResults(response, ref licenseInfo, ref errorMessage);

                if (success)
                {
                    notes = licenseInfo.LatestVersionNotes;
                    rv = licenseInfo.LatestVersion;
                    downloadUrl = licenseInfo.LatestVersionUrl;
                }
            }
            catch (System.Exception ex)
            {
                response = ex.Message;
            }

            return rv;
        }
    }
}
