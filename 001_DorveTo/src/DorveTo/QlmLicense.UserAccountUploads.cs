/*
 * Each public method sends one administrative request to a license web service and turns the reply
 * into a result for the caller. All of them follow the same steps: show the nag dialog, call
 * RefreshWithWebService, encrypt the main argument with the admin encryption key, and then take
 * one of two transports. UseNetCoreServer chooses between the static
 * QlmLicenseWebServiceExtensions calls and a SOAP QlmService client whose async call is waited on
 * through .Result. Only WebException is caught, and it is turned into an error response string.
 * The boolean methods pass the reply to ParseResults with a fresh LicenseInfo and return its
 * outcome, while the two data set methods return the raw reply and fill a dataSet string.
 */
using System;
using System.Windows.Forms;
using System.Data.OleDb;
using System.Management;
using System.Net;
using System.ServiceModel;
using System.Web;

namespace DorveTo
{
    using DorveTo.QlmWebService;	
	
#region QlmLicense Object

    public partial class QlmLicense :  IQlmLicense, IDisposable
    {      
        #region Upload

        /// <summary>
        /// Sends organization XML together with a last-update timestamp; output receives the
        /// message ParseResults extracts, and the method returns true only when ParseResults
        /// succeeds.
        /// </summary>
        public bool UploadOrganizations(string webServiceUrl, string orgXml, DateTime lastUpdate, out string output)
        {
            string response = string.Empty;
            ILicenseInfo licInfoFilter = null;
            bool success = false;

            // Assigned before any remote work so the out parameter is set on every normal return;
            // it stays empty unless ParseResults writes into it.
            output = string.Empty;                                    
            DisplayNagDialog();
           
            // Runs before the payload is encrypted and sent, the same order every method in this
            // file uses.
            RefreshWithWebService(webServiceUrl);
            
            try
            {
                // Only orgXml is encrypted; lastUpdate is passed to either transport as a plain
                // DateTime.
                string fileData = wsUtils.EncryptArguments(orgXml, wsUtils.AdminEncryptionKey, encryptionEncoding);
                // Both branches yield a reply string of the form ParseResults reads below, so
                // everything after the try block is the same whichever server type answers.
                if (UseNetCoreServer(webServiceUrl))
                {
                    response = QlmLicenseWebServiceExtensions.UploadOrganizations(this, GetWebServiceUrl(webServiceUrl), fileData, lastUpdate);
                }
                else
                {
                    QlmService server = CreateServiceWithEndpoint(webServiceUrl, GUID, enableSoapExtension);
                    // .Result blocks the calling thread until the SOAP call completes, and the
                    // reply text is taken from the response's result field.
                    response = server.UploadOrganizationsAsync(QlmWebServiceUtils.soapExtension, fileData, lastUpdate).Result.result;
                }
            }
            catch (WebException ex)
            {
                // Replacing the reply with constructed error text lets the method continue to
                // ParseResults instead of throwing to the caller.
                response = ConstructErrorResponse(Resources.tcc, ex, webServiceUrl);
            }

            // The LicenseInfo is only a ref target that ParseResults needs; whatever it fills in
            // is discarded, and only the boolean and message are used.
            licInfoFilter = new LicenseInfo();
            bool productParsed = ParseResults(response, ref licInfoFilter, ref output);
            if (productParsed)
            {
                success = true;
            }
            return success;
        }
        
        /// <summary>
        /// Unlike UploadOrganizations, the out parameter here carries the raw service reply, not
        /// the message parsed from it.
        /// </summary>
        public bool UploadUserAccounts(string webServiceUrl, string userAccountsXml, out string response) 
        {
            ILicenseInfo licInfoFilter = null;
            bool success = false;
            
            response = string.Empty;
            DisplayNagDialog();                       
            RefreshWithWebService(webServiceUrl);

            try
            {
                string fileData = wsUtils.EncryptArguments(userAccountsXml, wsUtils.AdminEncryptionKey, encryptionEncoding);
                if (UseNetCoreServer(webServiceUrl))
                {
                    response = QlmLicenseWebServiceExtensions.UploadUserAccounts(this, GetWebServiceUrl(webServiceUrl), fileData);
                }
                else
                {
                    QlmService server = CreateServiceWithEndpoint(webServiceUrl, GUID, enableSoapExtension);
                    response = server.UploadUserAccountsAsync(QlmWebServiceUtils.soapExtension, fileData).Result.result;
                }
            }
            catch (WebException ex)
            {
                response = ConstructErrorResponse(Resources.tcc, ex, webServiceUrl);
            }

            // ParseResults writes its message into this local, which is not returned, so callers
            // only see the raw reply and the boolean.
            string res = string.Empty;
            licInfoFilter = new LicenseInfo();
            bool parsed = ParseResults(response, ref licInfoFilter, ref res);
            if (parsed)
            {
                success = true;
            }
            return success;
        }

        /// <summary>
        /// Encrypts the single account string; message receives the text ParseResults extracts from
        /// the reply.
        /// </summary>
        public bool UnlockUserAccount(string webServiceUrl, string userAccount, out string message)
        {
            message = string.Empty;
            string response = string.Empty;            
            ILicenseInfo licInfoFilter = null;            
            bool success = false;
            
            DisplayNagDialog();
            RefreshWithWebService(webServiceUrl);

            try
            {
                string fileData =  wsUtils.EncryptArguments(userAccount, wsUtils.AdminEncryptionKey, encryptionEncoding);
                if (UseNetCoreServer(webServiceUrl))
                {
                    response = QlmLicenseWebServiceExtensions.UnlockUserAccount(this, GetWebServiceUrl(webServiceUrl), fileData);
                }
                else
                {
                    QlmService server = CreateServiceWithEndpoint(webServiceUrl, GUID, enableSoapExtension);
                    response = server.UnlockUserAccountAsync(QlmWebServiceUtils.soapExtension, fileData).Result.result;
                }
            }
            catch (WebException ex)
            {
                response = ConstructErrorResponse(Resources.tcc, ex, webServiceUrl);
            }

            licInfoFilter = new LicenseInfo();
            bool parsed = ParseResults(response, ref licInfoFilter, ref message);
            if (parsed)
            {
                success = true;
            }
            return success;
        }

        /// <summary>
        /// Only the account name is encrypted; the QlmUserAccount object is handed to either
        /// transport unchanged.
        /// </summary>
        public bool CreateUserAccount(string webServiceUrl, string userAccountName, QlmAspService.QlmUserAccount ua, out string message)
        {
            message = string.Empty;
            string res = string.Empty;

            DisplayNagDialog();
            RefreshWithWebService(webServiceUrl);
            
            try
            {                                             
                string fileData = wsUtils.EncryptArguments(userAccountName, wsUtils.AdminEncryptionKey, encryptionEncoding);

                if (UseNetCoreServer(webServiceUrl))
                {
                    res = QlmLicenseWebServiceExtensions.CreateUserAccount(this, GetWebServiceUrl(webServiceUrl), fileData, ua);
                }
                else
                {
                    QlmService server = CreateServiceWithEndpoint(webServiceUrl, GUID, enableSoapExtension);
                    res = server.CreateUserAccountAsync(QlmWebServiceUtils.soapExtension, fileData, ua).Result.result;
                }
            }
            catch (WebException ex)
            {
                res = ConstructErrorResponse(Resources.tcc, ex, webServiceUrl);
            }

            ILicenseInfo licInfoFilter = new LicenseInfo();
            // The ParseResults outcome is the return value, so a reply built from a WebException
            // is reported through the same path as a server reply.
            bool success = ParseResults(res, ref licInfoFilter, ref message);
            if (success)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Same shape as CreateUserAccount, with the same encrypted name and unencrypted account
        /// object, but calling the update operation.
        /// </summary>
        public bool UpdateUserAccount(string webServiceUrl, string userAccountName, QlmAspService.QlmUserAccount ua, out string message)
        {
            message = string.Empty;
            string res = string.Empty;

            DisplayNagDialog();
            RefreshWithWebService(webServiceUrl);

            try
            {
                string fileData = wsUtils.EncryptArguments(userAccountName, wsUtils.AdminEncryptionKey, encryptionEncoding);

                if (UseNetCoreServer(webServiceUrl))
                {
                    res = QlmLicenseWebServiceExtensions.UpdateUserAccount(this, GetWebServiceUrl(webServiceUrl), fileData, ua);
                }
                else
                {
                    QlmService server = CreateServiceWithEndpoint(webServiceUrl, GUID, enableSoapExtension);
                    res = server.UpdateUserAccountAsync(QlmWebServiceUtils.soapExtension, fileData, ua).Result.result;
                }
            }
            catch (WebException ex)
            {
                res = ConstructErrorResponse(Resources.tcc, ex, webServiceUrl);
            }

            ILicenseInfo licInfoFilter = new LicenseInfo();
            bool success = ParseResults(res, ref licInfoFilter, ref message);
            if (success)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Sends only the encrypted account name; message receives the parsed reply text.
        /// </summary>
        public bool DeleteUserAccount(string webServiceUrl, string userAccountName, out string message)
        {
            message = string.Empty;
            string res = string.Empty;

            DisplayNagDialog();
            RefreshWithWebService(webServiceUrl);
            try
            {
                string fileData = wsUtils.EncryptArguments(userAccountName, wsUtils.AdminEncryptionKey, encryptionEncoding);

                if (UseNetCoreServer(webServiceUrl))
                {
                    res = QlmLicenseWebServiceExtensions.DeleteUserAccount(this, GetWebServiceUrl(webServiceUrl), fileData);
                }
                else
                {
                    QlmService server = CreateServiceWithEndpoint(webServiceUrl, GUID, enableSoapExtension);
                    res = server.DeleteUserAccountAsync(QlmWebServiceUtils.soapExtension, fileData).Result.result;
                }
            }
            catch (WebException ex)
            {
                res = ConstructErrorResponse(Resources.tcc, ex, webServiceUrl);
            }

            ILicenseInfo licInfoFilter = new LicenseInfo();
            bool success = ParseResults(res, ref licInfoFilter, ref message);
            if (success)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Behaves like UploadUserAccounts: response is the raw reply, the parsed message is
        /// dropped, and lastVendorUpdate travels unencrypted beside the encrypted XML.
        /// </summary>
        public bool UploadVendors(string webServiceUrl, string vendorsXml, DateTime lastVendorUpdate, out string response)
        {
            ILicenseInfo licInfoFilter = null;            
            bool success = false;

            response = string.Empty;
            DisplayNagDialog();
            RefreshWithWebService(webServiceUrl);

            try
            {
                string fileData = wsUtils.EncryptArguments(vendorsXml, wsUtils.AdminEncryptionKey, encryptionEncoding);

                if (UseNetCoreServer(webServiceUrl))
                {
                    response = QlmLicenseWebServiceExtensions.UploadVendors(this, GetWebServiceUrl(webServiceUrl), fileData, lastVendorUpdate);
                }
                else
                {
                    QlmService server = CreateServiceWithEndpoint(webServiceUrl, GUID, enableSoapExtension);
                    response = server.UploadVendorsAsync(QlmWebServiceUtils.soapExtension, fileData, lastVendorUpdate).Result.result;
                }
            }
            catch (WebException ex)
            {
                response = ConstructErrorResponse(Resources.tcc, ex, webServiceUrl);
            }

            string res = string.Empty;
            licInfoFilter = new LicenseInfo();
            bool parsed = ParseResults(response, ref licInfoFilter, ref res);
            if (parsed)
            {
                success = true;
            }
            return success;
        }

        /// <summary>
        /// Same pattern as UploadVendors without a timestamp argument.
        /// </summary>
        public bool UploadECommerceProviders(string webServiceUrl, string providersXml, out string response)
        {
            ILicenseInfo licInfoFilter = null;
            bool success = false;
            response = string.Empty;
            DisplayNagDialog();
            RefreshWithWebService(webServiceUrl);

            try
            {
                string fileData = wsUtils.EncryptArguments(providersXml, wsUtils.AdminEncryptionKey, encryptionEncoding);

                if (UseNetCoreServer(webServiceUrl))
                {
                    response = QlmLicenseWebServiceExtensions.UploadECommerceProviders(this, GetWebServiceUrl(webServiceUrl), fileData);
                }
                else
                {
                    QlmService server = CreateServiceWithEndpoint(webServiceUrl, GUID, enableSoapExtension);
                    response = server.UploadECommerceProvidersAsync(QlmWebServiceUtils.soapExtension, fileData).Result.result;
                }
            }
            catch (WebException ex)
            {
                response = ConstructErrorResponse(Resources.tcc, ex, webServiceUrl);
            }

            string res = string.Empty;
            licInfoFilter = new LicenseInfo();
            bool parsed = ParseResults(response, ref licInfoFilter, ref res);
            if (parsed)
            {
                success = true;
            }
            return success;
        }

        #endregion

        /// <summary>
        /// Returns nothing; response holds the raw reply and dataSet is both sent to the service
        /// and replaced by what it returns.
        /// </summary>
        public void GetDataSetFromFeatures(string webServiceUrl, string features, LicenseInfo licenseInfoFilter, string featureOperator, ref string dataSet, out string response)
        {
            response = string.Empty;
            DisplayNagDialog();
            RefreshWithWebService(webServiceUrl);
            try
            {
                // The features list is encrypted; the filter XML and featureOperator are sent in
                // plain form.
                string featuresString = wsUtils.EncryptArguments(features, wsUtils.AdminEncryptionKey, encryptionEncoding);
                string filterString = string.Empty;
                // A null filter is sent as an empty string, never as null.
                if (licenseInfoFilter != null)
                {
                    filterString = licenseInfoFilter.SerializeToXml();
                }

                if (UseNetCoreServer(webServiceUrl))
                {
                    response = QlmLicenseWebServiceExtensions.GetDataSetFromFeatures(this, GetWebServiceUrl(webServiceUrl), featuresString, filterString, featureOperator, ref dataSet);
                }
                else
                {
                    QlmService server = CreateServiceWithEndpoint(webServiceUrl, GUID, enableSoapExtension);

                    // The request carries the caller's current dataSet value to the server.
                    QlmAspService.GetDataSetFromFeaturesRequest req = new QlmAspService.GetDataSetFromFeaturesRequest(QlmWebServiceUtils.soapExtension, featuresString, filterString, featureOperator, dataSet);

                    QlmAspService.GetDataSetFromFeaturesResponse res = server.GetDataSetFromFeaturesAsync(req).Result;

                    response = res.result;
                    // Overwrites the caller's dataSet with the server's value; on the .NET Core
                    // branch the extension method receives dataSet by ref instead.
                    dataSet = res.dataSet;
                }
            }

            catch (WebException ex)
            {
                // After a WebException, dataSet keeps the value it had when the call was made.
                response = ConstructErrorResponse(Resources.tcc, ex, webServiceUrl);
            }
        }

        /// <summary>
        /// Queries a fixed set of three tables with an optional SQL-style filter; response is the
        /// raw reply and dataSet is filled from the server.
        /// </summary>
        public void GetDataSet(string webServiceUrl, string filter, ref string dataSet, out string response)
        {
            response = string.Empty;
            // Cleared up front, unlike in GetDataSetFromFeatures, so the incoming ref value is
            // never sent and a WebException leaves it empty.
            dataSet = string.Empty;
            DisplayNagDialog();
            RefreshWithWebService(webServiceUrl);

            try
            {
                // A null or whitespace-only filter skips normalization and is passed on exactly as
                // given, so null stays null and "  " stays "  ".
                bool hasFilter = !String.IsNullOrWhiteSpace(filter);
                if (hasFilter)
                {
                    filter = filter.Trim();
                    // The check is done on an upper-cased copy, so "where id=5" is kept as is,
                    // while " id = 5 " is trimmed and becomes "WHERE id = 5".
                    if (!filter.ToUpper().StartsWith("WHERE "))
                    {
                        filter = "WHERE " + filter;
                    }
                }
                // Only the table list is encrypted; the normalized filter is sent unencrypted on
                // both branches.
                string tables = wsUtils.EncryptArguments("QLM_USER,QLM_LICENSE,QLM_FEATURE", wsUtils.AdminEncryptionKey, encryptionEncoding);          

                if (UseNetCoreServer(webServiceUrl))
                {
                    response = QlmLicenseWebServiceExtensions.GetDataSet(this, GetWebServiceUrl(webServiceUrl), tables, filter, ref dataSet);
                }
                else
                {
                    QlmService server = CreateServiceWithEndpoint(webServiceUrl, GUID, enableSoapExtension);             

                    // The request includes the cleared dataSet, which is an empty string at this
                    // point.
                    QlmAspService.GetDataSetRequest req = new QlmAspService.GetDataSetRequest(QlmWebServiceUtils.soapExtension, tables, filter, dataSet);
                    QlmAspService.GetDataSetResponse res = server.GetDataSetAsync(req).Result;

                    response = res.result;
                    // The server's data set replaces the empty string that was set at the start of
                    // the method.
                    dataSet = res.dataSet;
                }
            }

            catch (WebException ex)
            {
                response = ConstructErrorResponse(Resources.tcc, ex, webServiceUrl);
            }
        }
    }
#endregion
}
