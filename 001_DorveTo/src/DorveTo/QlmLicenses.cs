/*
 * Wraps the license server's admin web methods for organizations, queries, vendors and products
 * behind synchronous calls. Each public method follows the same sequence: it shows the nag dialog,
 * calls ActivateWithWebService, and encrypts the request argument with the shared wsUtils helper
 * and encryptionEncoding. It then sends the request either through the
 * QlmLicenseWebServiceExtensions path, when UseNetCoreServer says so, or through a SOAP QlmService
 * built by CreateServiceWithEndpoint, blocking on each async call with Result. WebException
 * failures become an error string from ConstructErrorResponse. Results are then read by
 * ParseResults or ParseProductResults, or decrypted by DecryptDataSet into a caller-supplied data
 * set.
 */
namespace DorveTo
{
    using System;
	using System.Net;
    using System.Windows.Forms;
    using System.ComponentModel.Design;
    using System.CodeDom.Compiler;
	using System.Xml;
	using System.Runtime.InteropServices;

	using DorveTo.QlmAspService;
	using DorveTo.QlmWebService;

    public partial class QlmLicense : DorveTo.IQlmLicense, IDisposable
    {
        // Request payload of DownloadVendors: the web method name, sent encoded (as QlmBase).
        private const string allVendors = "DownloadVendors";

        /// <summary>
        /// Returns the organizations matching filter as a decrypted data set. The server status or
        /// error text goes to response. On the SOAP path, the caller's incoming dataSet is also
        /// placed in the request before it is overwritten below.
        /// </summary>
        public void GetOrganizations(
            string webServiceUrl, 
            string filter,
            ref string dataSet, 
            out string response)
        {
            response = String.Empty;
            DisplayNagDialog();
            ActivateWithWebService(webServiceUrl);
            string encryptedString = String.Empty;
            try
            {
                // The filter is encrypted with the admin key, so the server sees only ciphertext
                // for the search term.
                string encSearch = wsUtils.EncryptArguments(filter, wsUtils.AdminEncryptionKey, this.encryptionEncoding);
                if (UseNetCoreServer(webServiceUrl))
                {
                    response = QlmLicenseWebServiceExtensions.GetOrganizations(this, GetWebServiceUrl(webServiceUrl), encSearch, ref encryptedString);
                }
                else
                {
                    QlmService service = CreateServiceWithEndpoint(webServiceUrl, GUID, this.enableSoapExtension);
                    GetOrganizationsRequest request = new GetOrganizationsRequest(QlmWebServiceUtils.soapExtension, encSearch, dataSet);
                    // Result blocks until the SOAP call completes. A failure here surfaces wrapped
                    // rather than as a bare WebException, so the catch below does not see it.
                    GetOrganizationsResponse response1 = service.GetOrganizationsAsync(request).Result;
                    encryptedString = response1.eDataSet;
                    response = response1.result;
                }
            }
            catch (WebException e)
            {
                // A caught network failure replaces response with an error message. Decryption
                // below still runs with encryptedString unchanged from empty.
                response = ConstructErrorResponse(Resources.tcc, e, webServiceUrl);
            }
            string msg = String.Empty;
            // Runs on success and failure alike, writing the decrypted result into the caller's
            // dataSet. The decryption message is discarded.
            wsUtils.DecryptDataSet(encryptedString, wsUtils.AdminEncryptionKey, this.encryptionEncoding, ref dataSet, ref msg);
        }

        /// <summary>
        /// Returns the outcome of ParseResults on the server reply, with its message in output.
        /// Only the organization argument is encrypted.
        /// </summary>
        public bool UpdateCustomersOrganizationByDomain(
            string webServiceUrl, 
            string organization,
            out string output)
        {
            // Starts as false, so a WebException leaves the method returning false, with the error
            // text in output.
            bool response = false;
            string result = String.Empty;
            output = String.Empty;
            DisplayNagDialog();
            ActivateWithWebService(webServiceUrl);
            try
            {
                string encReq = wsUtils.EncryptArguments(organization, wsUtils.AdminEncryptionKey, this.encryptionEncoding);
                if (UseNetCoreServer(webServiceUrl))
                {
                    result = QlmLicenseWebServiceExtensions.UpdateCustomersOrganizationByDomain(this, GetWebServiceUrl(webServiceUrl), encReq);
                }
                else
                {
                    QlmService service = CreateServiceWithEndpoint(webServiceUrl, GUID, this.enableSoapExtension);
					QlmAspService.QlmSoapHeader soap = QlmWebServiceUtils.soapExtension;
                    result = service.UpdateCustomersOrganizationByDomainAsync(soap, encReq).Result.result;
                }
                // The LicenseInfo is created only to satisfy ParseResults' ref parameter and is
                // not returned.
                ILicenseInfo lic = new LicenseInfo();
                response = ParseResults(result, ref lic, ref output);
            }
            catch (WebException e)
            {
                // Overwrites anything ParseResults may have put in output, since this catch runs
                // only when the call or parse threw.
                output = ConstructErrorResponse(Resources.tcc, e, webServiceUrl);
            }
            return response;
        }
		
        /// <summary>
        /// Same flow as UpdateCustomersOrganizationByDomain, but it targets one customer.
        /// Organization is encrypted, while customerEmail travels in plain form on both transport
        /// paths.
        /// </summary>
        public bool UpdateCustomerOrganization(
            string webServiceUrl,
            string organization,
			string customerEmail,
            out string output)
        {
            // False is the result whenever the request throws a WebException before ParseResults
            // runs.
            bool response = false;
            string result = String.Empty;
            output = String.Empty;
            DisplayNagDialog();
            ActivateWithWebService(webServiceUrl);
            try
            {
                string encReq = wsUtils.EncryptArguments(organization, wsUtils.AdminEncryptionKey, this.encryptionEncoding);

                if (UseNetCoreServer(webServiceUrl))
                {
                    result = QlmLicenseWebServiceExtensions.UpdateCustomerOrganization(this, GetWebServiceUrl(webServiceUrl), encReq, customerEmail);
                }
                else
                {
                    QlmService service = CreateServiceWithEndpoint(webServiceUrl, GUID, this.enableSoapExtension);
				    QlmAspService.QlmSoapHeader soap = QlmWebServiceUtils.soapExtension;
				
                    result = service.UpdateCustomerOrganizationAsync(soap, encReq, customerEmail).Result.result;
                }
                ILicenseInfo lic = new LicenseInfo();
                response = ParseResults(result, ref lic, ref output);
            }
            catch (WebException e)
            {
                output = ConstructErrorResponse(Resources.tcc, e, webServiceUrl);
            }
            return response;
        }

        /// <summary>
        /// Sets the primary and secondary contact IDs for an organization. Only the organization
        /// name is encrypted; both integer IDs are sent as given.
        /// </summary>
        public bool UpdateOrganizationContacts(
            string webServiceUrl,
            string organization,
			int primaryContactID,
			int secondaryContactID,
            out string output)
        {
            bool response = false;
            string result = String.Empty;
            output = String.Empty;
            DisplayNagDialog();
            ActivateWithWebService(webServiceUrl);
            try
            {
                string encReq = wsUtils.EncryptArguments(organization, wsUtils.AdminEncryptionKey, this.encryptionEncoding);
                if (UseNetCoreServer(webServiceUrl))
                {
                    result = QlmLicenseWebServiceExtensions.UpdateOrganizationContacts(this, GetWebServiceUrl(webServiceUrl), encReq, primaryContactID, secondaryContactID);
                }
                else
                {
                    QlmService service = CreateServiceWithEndpoint(webServiceUrl, GUID, this.enableSoapExtension);
				    QlmAspService.QlmSoapHeader soap = QlmWebServiceUtils.soapExtension;
                    result = service.UpdateOrganizationContactsAsync(soap, encReq, primaryContactID, secondaryContactID).Result.result;
                }
                ILicenseInfo lic = new LicenseInfo();
                // The returned bool comes straight from ParseResults, and its message lands in
                // output.
                response = ParseResults(result, ref lic, ref output);
            }
            catch (WebException e)
            {
                output = ConstructErrorResponse(Resources.tcc, e, webServiceUrl);
            }
            return response;
        }
		
        /// <summary>
        /// Here the parser result is computed outside the try block, so an error message from a
        /// WebException is also run through ParseResults. That call decides the return value,
        /// and its message output is thrown away.
        /// </summary>
        public bool UploadQueries(
            string webServiceUrl,
			string queriesXml,
			out string response)
        {
            // Because parsing happens after the try/catch, response must hold something parseable
            // on every path, either the server result or the constructed error text.
            response = String.Empty;
            DisplayNagDialog();
            ActivateWithWebService(webServiceUrl);
            try
            {
                // The whole queries XML document is encrypted as a single argument.
                string encReq = wsUtils.EncryptArguments(queriesXml, wsUtils.AdminEncryptionKey, this.encryptionEncoding);
                if (UseNetCoreServer(webServiceUrl))
                {
                    response = QlmLicenseWebServiceExtensions.UploadQueries(this, GetWebServiceUrl(webServiceUrl), encReq);
                }
                else
                {
                    QlmService service = CreateServiceWithEndpoint(webServiceUrl, GUID, this.enableSoapExtension);
				    QlmAspService.QlmSoapHeader soap = QlmWebServiceUtils.soapExtension;
                    response = service.UploadQueriesAsync(soap, encReq).Result.result;
                }
            }
            catch (WebException e)
            {
                response = ConstructErrorResponse(Resources.tcc, e, webServiceUrl);
            }
            ILicenseInfo lic = new LicenseInfo();
            string unused = String.Empty;
            return ParseResults(response, ref lic, ref unused);
        }
		
        /// <summary>
        /// Downloads the query data set since lastQueriesUpdate and advances that timestamp when
        /// the server supplies one.
        /// </summary>
        public void DownloadQueries(string webServiceUrl, 
		    ref System.DateTime lastQueriesUpdate,
			ref string dataSet,
            out string response)
        {
            string encryptedString = String.Empty;
            response = String.Empty;
            // Unlike GetOrganizations and DownloadVendors, the caller's dataSet is cleared first,
            // so nothing from the caller reaches the request.
            dataSet = String.Empty;
            DisplayNagDialog();
            ActivateWithWebService(webServiceUrl);
            try
            {
                // The encrypted payload is a fixed selector taken from QlmWebServiceUtils, not a
                // caller-supplied value.
                string encReq = wsUtils.EncryptArguments(QlmWebServiceUtils.allQueriesFeatures, wsUtils.AdminEncryptionKey, this.encryptionEncoding);
                if (UseNetCoreServer(webServiceUrl))
                {
                    response = QlmLicenseWebServiceExtensions.DownloadQueries(this, GetWebServiceUrl(webServiceUrl), encReq, ref lastQueriesUpdate, ref encryptedString);
                }
                else
                {
                    QlmService service = CreateServiceWithEndpoint(webServiceUrl, GUID, this.enableSoapExtension);

                    // Tries the extended method first, because only it returns an updated
                    // lastQueriesUpdate.
                    try
                    {
                        DownloadQueriesExRequest requestEx = new DownloadQueriesExRequest(QlmWebServiceUtils.soapExtension, encReq, lastQueriesUpdate, encryptedString);
                        DownloadQueriesExResponse responseEx = service.DownloadQueriesExAsync(requestEx).Result;
                        // The server's timestamp replaces the caller's value, so the next call
                        // asks only for later changes.
                        lastQueriesUpdate = responseEx.lastQueriesUpdate;
                        encryptedString = responseEx.eDataSet;
                        response = responseEx.result;

                    }
                    catch(System.AggregateException me)
                    {
                        // The HRESULT of the wrapping AggregateException decides whether to retry
                        // with the plain DownloadQueries method.
                        int errorCode = Marshal.GetHRForException(me);

                        // For any other HRESULT, the exception is absorbed here. response and
                        // encryptedString stay empty, and lastQueriesUpdate keeps the caller's
                        // value.
                        if (errorCode == unchecked((int)0x80131500))
                        {
                            // The server is running an older version of
                            // the WS and does not have the DownloadQueriesEx method.

                            // Skip lastQueriesUpdate as it does not apply.
                            
                            DownloadQueriesRequest request = new DownloadQueriesRequest(QlmWebServiceUtils.soapExtension, encReq, encryptedString);
                            // This fallback call is not inside a try. If it fails, the exception
                            // propagates out of the method unless it is a WebException.
                            DownloadQueriesResponse response1 = service.DownloadQueriesAsync(request).Result;
                            encryptedString = response1.eDataSet;
                            response = response1.result;
                        }
                    }
                }
            }
            catch (WebException e)
            {
                response = ConstructErrorResponse(Resources.tcc, e, webServiceUrl);
            }
            string msg = String.Empty;
            // The decrypted data set is written to dataSet even when the download failed. Whatever
            // DecryptDataSet yields for the current encryptedString ends up in dataSet.
            wsUtils.DecryptDataSet(encryptedString, wsUtils.AdminEncryptionKey, this.encryptionEncoding, ref dataSet, ref msg);
        }

        /// <summary>
        /// Mirrors DownloadQueries with no fallback method. The incoming dataSet is not cleared and
        /// is overwritten only by DecryptDataSet.
        /// </summary>
        public void DownloadVendors(string webServiceUrl, 
			ref System.DateTime lastVendorUpdate,
			ref string dataSet,
            out string response)
        {
            string encryptedString = String.Empty;
            response = String.Empty;
            DisplayNagDialog();
            ActivateWithWebService(webServiceUrl);
            try
            {
                // The request payload is the method-name constant allVendors, encrypted with the
                // admin key.
                string encReq = wsUtils.EncryptArguments(allVendors, wsUtils.AdminEncryptionKey, this.encryptionEncoding);
                if (UseNetCoreServer(webServiceUrl))
                {
                    response = QlmLicenseWebServiceExtensions.DownloadVendors(this, GetWebServiceUrl(webServiceUrl), encReq, ref lastVendorUpdate, ref encryptedString);
                }
                else
                {
                    QlmService service = CreateServiceWithEndpoint(webServiceUrl, GUID, this.enableSoapExtension);

                    DownloadVendorsRequest request = new DownloadVendorsRequest(QlmWebServiceUtils.soapExtension, encReq, lastVendorUpdate, encryptedString);
                    DownloadVendorsResponse response1 = service.DownloadVendorsAsync(request).Result;
                    // lastVendorUpdate is replaced by the server's value. The Core path updates it
                    // through its own ref parameter instead.
                    lastVendorUpdate = response1.lastVendorUpdate;
                    encryptedString = response1.eDataSet;
                    response = response1.result;
                }
            }
            catch (WebException e)
            {
                response = ConstructErrorResponse(Resources.tcc, e, webServiceUrl);
            }
            string msg = String.Empty;
            // The decryption message is thrown away, so a caller can detect failure only through
            // response.
            wsUtils.DecryptDataSet(encryptedString, wsUtils.AdminEncryptionKey, this.encryptionEncoding, ref dataSet, ref msg);
        }
		
        /// <summary>
        /// Looks up a product by vendor ID and returns its ID and version numbers through out
        /// parameters. No status or message is passed back.
        /// </summary>
        public void GetProductByVendorProductID(
            string webServiceUrl,
			string vendorProductID,
			out int productID,
			out int major,
		    out int minor)
        {
            string response = String.Empty;
            string pubKey = null;
            // All three outputs start at -1, and they stay at -1 if a WebException interrupts
            // either path before assignment.
            minor = -1;
            major = -1;
            productID = -1;
            DisplayNagDialog();
            ActivateWithWebService(webServiceUrl);
            try
            {
                // The Core path sends this encrypted string, while the SOAP request below sends
                // vendorProductID directly.
                string encReq = wsUtils.EncryptArguments(StringResolver.GetErrorMessage(46974), wsUtils.AdminEncryptionKey, this.encryptionEncoding);
                if (UseNetCoreServer(webServiceUrl))
                {
                    response = QlmLicenseWebServiceExtensions.GetProductByVendorProductID(this, GetWebServiceUrl(webServiceUrl), encReq);
                    // The public key parsed from the Core response lands in pubKey, which this
                    // method does not return.
                    QlmLicenseWebServiceExtensions.ParseGetProductByVendorProductIDResponse(response, out productID, out major, out minor, out pubKey);
                }
                else
                {
                    QlmService service = CreateServiceWithEndpoint(webServiceUrl, GUID, this.enableSoapExtension);
                    GetProductByVendorProductIDRequest request = new GetProductByVendorProductIDRequest(QlmWebServiceUtils.soapExtension, vendorProductID);
                    GetProductByVendorProductIDResponse response1 = service.GetProductByVendorProductIDAsync(request).Result;
                    productID = response1.productID;
                    major = response1.major;
                    minor = response1.minor;
                    // The SOAP result string is stored in response, which this method neither
                    // parses nor returns.
                    response = response1.result;
                }
            }
            catch (WebException)
            {
            }
        }

        /// <summary>
        /// Returns product details parsed from the server reply, or null when parsing reports
        /// failure.
        /// </summary>
        public IQlmProductInfo GetProductInfo(
            string webServiceUrl,
            string productName,
            int productID,
            int major,
            int minor)
		{
            var output = string.Empty;
            IQlmProductInfo prodInfo = null;
            DisplayNagDialog();
            ActivateWithWebService(webServiceUrl);

            try
            {
                // Unlike the other methods in this class, which encrypt with AdminEncryptionKey,
                // this one uses the communication key.
                string encReq = wsUtils.EncryptArguments(productName, this.wsUtils.CommunicationEncryptionKey, this.encryptionEncoding);
                if (UseNetCoreServer(webServiceUrl))
                {
                    output = QlmLicenseWebServiceExtensions.GetProductInfo(this, GetWebServiceUrl(webServiceUrl), encReq, productID, major, minor);
                }
                else
                {
                    QlmService service = CreateServiceWithEndpoint(webServiceUrl, GUID, this.enableSoapExtension);
                    output = service.GetProductInfoAsync(QlmWebServiceUtils.soapExtension, encReq, productID, major, minor).Result.result;
                }
            }
            catch (WebException) { }
			
			ILicenseInfo licInfo = new LicenseInfo();
			string message = string.Empty;
			// Seeded with the caller's name, ID and version so the parser has a base object to
			// fill. It is discarded if parsing fails.
			IQlmProductInfo parsedInfo = new QlmProductInfo(productName, productID, major, minor);
			// Only a true result from ParseProductResults makes the method return a non-null
			// object. The parser message and licInfo are not used afterwards.
			if (ParseProductResults(output, ref parsedInfo, ref message))
			{
				prodInfo = parsedInfo;
			}
			
			return prodInfo;
        }
	}
}
