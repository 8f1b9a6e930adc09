namespace DorveTo
{
    using System;
	using System.Net;
    using System.Windows.Forms;
    using System.ComponentModel.Design;
    using System.CodeDom.Compiler;
	using System.Xml;

	using DorveTo.QlmAspService;
	using DorveTo.QlmWebService;

    public partial class QlmLicense : DorveTo.IQlmLicense, IDisposable
    {
        /// <summary>
        /// Gets organizations that match filter. The filter goes out encrypted with the service
        /// key, and the encrypted data set that comes back is decrypted into dataSet. Errors are
        /// reported through response, not thrown, except for anything other than a WebException.
        /// </summary>
        public void GetOrganizations(
            string webServiceUrl, 
            string filter,
            ref string dataSet, 
            out string response)
        {
            response = String.Empty;
            // Every public call follows the same order: begin the license call, make sure the
            // service URL is set up, encrypt the request, then choose a transport. Encryption must
            // come before either branch, because both send the same encSearch.
            ServiceSessionGuard.BeginLicenseCall(this);
            ServiceUrlConfigurer.EnsureConnected(this, webServiceUrl);
            string encryptedString = String.Empty;
            try
            {
                string encSearch = XmlEncryptor.EncodeActivationKey(wsUtils, filter, ServiceCredentialProvider.GetServiceKey(wsUtils), this.encryptionEncoding);
                // When the URL passes this check, the request goes through the direct web call.
                // Otherwise it goes through the generated SOAP client, which carries the shared
                // soapExtension header.
                if (ServiceReachabilityChecker.IsValidServiceUrl(this, webServiceUrl))
                {
                    response = QueryResponseFactory.GetOrganizations(this, ServiceUrlResolver.ResolveServiceUrl(this, webServiceUrl), encSearch, ref encryptedString);
                }
                else
                {
                    QlmService service = ServiceClientFactory.CreateServiceClient(this, webServiceUrl, SoapExtensionProvider.GetProxyConfig(this), this.enableSoapExtension);
                    // dataSet is passed in here as sent. Only the returned eDataSet is used to
                    // rebuild it.
                    GetOrganizationsRequest request = GetOrganizationsRequestBuilder.Build(QlmWebServiceUtils.soapExtension, encSearch, dataSet);
                    GetOrganizationsResponse response1 = GetOrganizationsResponseReader.Read(GetOrganizationsInvoker.Invoke(service, request));
                    encryptedString = response1.eDataSet;
                    response = response1.result;
                }
            }
            catch (WebException e)
            {
                response = ErrorResponseBuilder.BuildWebErrorMessage(this, ErrorContextProvider.GetErrorContext(), e, webServiceUrl);
            }
            // Unpacking runs even after a WebException. In that case encryptedString is still
            // empty, and any unpack message is kept in msg and never returned to the caller.
            string msg = String.Empty;
            DataSetWriter.UnpackDataSet(wsUtils, encryptedString, ServiceCredentialProvider.GetServiceKey(wsUtils), this.encryptionEncoding, ref dataSet, ref msg);
        }

        /// <summary>
        /// Assigns customers to organization by their domain. Returns true only when the server
        /// result parses as success. On a WebException it returns false and output holds the error
        /// text.
        /// </summary>
        public bool UpdateCustomersOrganizationByDomain(
            string webServiceUrl, 
            string organization,
            out string output)
        {
            bool response = false;
            string result = String.Empty;
            output = String.Empty;
            ServiceSessionGuard.BeginLicenseCall(this);
            ServiceUrlConfigurer.EnsureConnected(this, webServiceUrl);
            try
            {
                string encReq = XmlEncryptor.EncodeActivationKey(wsUtils, organization, ServiceCredentialProvider.GetServiceKey(wsUtils), this.encryptionEncoding);
                if (ServiceReachabilityChecker.IsValidServiceUrl(this, webServiceUrl))
                {
                    result = UpdateCustomersOrganizationRequestBuilder.Send(this, ServiceUrlResolver.ResolveServiceUrl(this, webServiceUrl), encReq);
                }
                else
                {
                    QlmService service = ServiceClientFactory.CreateServiceClient(this, webServiceUrl, SoapExtensionProvider.GetProxyConfig(this), this.enableSoapExtension);
					System.Xml.XmlElement soap = QlmWebServiceUtils.soapExtension;
                    result = SlotHolder002.Read(SlotHolder001.Invoke(service, soap, encReq)).result;
                }
                // The empty license info is only a receiver the parser needs. The method returns
                // just the success flag and output.
                ILicenseInfo lic = LicenseInfoFactory.CreateEmptyLicenseInfo();
                response = ResponseResultParser.ParseLicenseInfo(this, result, ref lic, ref output);
            }
            catch (WebException e)
            {
                output = ErrorResponseBuilder.BuildWebErrorMessage(this, ErrorContextProvider.GetErrorContext(), e, webServiceUrl);
            }
            return response;
        }
		
        /// <summary>
        /// Same flow as UpdateCustomersOrganizationByDomain, but only the organization is
        /// encrypted. customerEmail is sent as plain text on both paths.
        /// </summary>
        public bool UpdateCustomerOrganization(
            string webServiceUrl,
            string organization,
			string customerEmail,
            out string output)
        {
            bool response = false;
            string result = String.Empty;
            output = String.Empty;
            ServiceSessionGuard.BeginLicenseCall(this);
            ServiceUrlConfigurer.EnsureConnected(this, webServiceUrl);
            try
            {
                string encReq = XmlEncryptor.EncodeActivationKey(wsUtils, organization, ServiceCredentialProvider.GetServiceKey(wsUtils), this.encryptionEncoding);

                if (ServiceReachabilityChecker.IsValidServiceUrl(this, webServiceUrl))
                {
                    result = SlotHolder003.Send(this, ServiceUrlResolver.ResolveServiceUrl(this, webServiceUrl), encReq, customerEmail);
                }
                else
                {
                    QlmService service = ServiceClientFactory.CreateServiceClient(this, webServiceUrl, SoapExtensionProvider.GetProxyConfig(this), this.enableSoapExtension);
				    System.Xml.XmlElement soap = QlmWebServiceUtils.soapExtension;
				
                    result = SlotHolder005.Read(SlotHolder004.Invoke(service, soap, encReq, customerEmail)).result;
                }
                ILicenseInfo lic = LicenseInfoFactory.CreateEmptyLicenseInfo();
                response = ResponseResultParser.ParseLicenseInfo(this, result, ref lic, ref output);
            }
            catch (WebException e)
            {
                output = ErrorResponseBuilder.BuildWebErrorMessage(this, ErrorContextProvider.GetErrorContext(), e, webServiceUrl);
            }
            return response;
        }

        /// <summary>
        /// The contact IDs are sent unencrypted alongside the encrypted organization name.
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
            ServiceSessionGuard.BeginLicenseCall(this);
            ServiceUrlConfigurer.EnsureConnected(this, webServiceUrl);
            try
            {
                string encReq = XmlEncryptor.EncodeActivationKey(wsUtils, organization, ServiceCredentialProvider.GetServiceKey(wsUtils), this.encryptionEncoding);
                if (ServiceReachabilityChecker.IsValidServiceUrl(this, webServiceUrl))
                {
                    result = SlotHolder006.Send(this, ServiceUrlResolver.ResolveServiceUrl(this, webServiceUrl), encReq, primaryContactID, secondaryContactID);
                }
                else
                {
                    QlmService service = ServiceClientFactory.CreateServiceClient(this, webServiceUrl, SoapExtensionProvider.GetProxyConfig(this), this.enableSoapExtension);
				    System.Xml.XmlElement soap = QlmWebServiceUtils.soapExtension;
                    result = SlotHolder008.Read(SlotHolder007.Invoke(service, soap, encReq, primaryContactID, secondaryContactID)).result;
                }
                ILicenseInfo lic = LicenseInfoFactory.CreateEmptyLicenseInfo();
                response = ResponseResultParser.ParseLicenseInfo(this, result, ref lic, ref output);
            }
            catch (WebException e)
            {
                output = ErrorResponseBuilder.BuildWebErrorMessage(this, ErrorContextProvider.GetErrorContext(), e, webServiceUrl);
            }
            return response;
        }
		
        /// <summary>
        /// Here the parser result is computed outside the try block, so an error message from a
        /// WebException is also run through ParseLicenseInfo. That call decides the return value,
        /// and its message output is thrown away.
        /// </summary>
        public bool UploadQueries(
            string webServiceUrl,
			string queriesXml,
			out string response)
        {
            response = String.Empty;
            ServiceSessionGuard.BeginLicenseCall(this);
            ServiceUrlConfigurer.EnsureConnected(this, webServiceUrl);
            try
            {
                string encReq = XmlEncryptor.EncodeActivationKey(wsUtils, queriesXml, ServiceCredentialProvider.GetServiceKey(wsUtils), this.encryptionEncoding);
                if (ServiceReachabilityChecker.IsValidServiceUrl(this, webServiceUrl))
                {
                    response = SlotHolder009.Send(this, ServiceUrlResolver.ResolveServiceUrl(this, webServiceUrl), encReq);
                }
                else
                {
                    QlmService service = ServiceClientFactory.CreateServiceClient(this, webServiceUrl, SoapExtensionProvider.GetProxyConfig(this), this.enableSoapExtension);
				    System.Xml.XmlElement soap = QlmWebServiceUtils.soapExtension;
                    response = SlotHolder011.Read(SlotHolder010.Invoke(service, soap, encReq)).result;
                }
            }
            catch (WebException e)
            {
                response = ErrorResponseBuilder.BuildWebErrorMessage(this, ErrorContextProvider.GetErrorContext(), e, webServiceUrl);
            }
            ILicenseInfo lic = LicenseInfoFactory.CreateEmptyLicenseInfo();
            string unused = String.Empty;
            return ResponseResultParser.ParseLicenseInfo(this, response, ref lic, ref unused);
        }
		
        /// <summary>
        /// lastQueriesUpdate is both input and output. The server receives the caller's timestamp
        /// and, through the Ex call, returns the new one.
        /// </summary>
        public void DownloadQueries(string webServiceUrl, 
		    ref System.DateTime lastQueriesUpdate,
			ref string dataSet,
            out string response)
        {
            string encryptedString = String.Empty;
            response = String.Empty;
            // dataSet is cleared before the call, so a failed download never hands back the
            // caller's previous contents. DownloadVendors does not clear it first.
            dataSet = String.Empty;
            ServiceSessionGuard.BeginLicenseCall(this);
            ServiceUrlConfigurer.EnsureConnected(this, webServiceUrl);
            try
            {
                // The request payload is the fixed allQueriesFeatures value, not anything the
                // caller supplies.
                string encReq = XmlEncryptor.EncodeActivationKey(wsUtils, QlmWebServiceUtils.allQueriesFeatures, ServiceCredentialProvider.GetServiceKey(wsUtils), this.encryptionEncoding);
                if (ServiceReachabilityChecker.IsValidServiceUrl(this, webServiceUrl))
                {
                    response = SlotHolder012.Send(this, ServiceUrlResolver.ResolveServiceUrl(this, webServiceUrl), encReq, ref lastQueriesUpdate, ref encryptedString);
                }
                else
                {
                    QlmService service = ServiceClientFactory.CreateServiceClient(this, webServiceUrl, SoapExtensionProvider.GetProxyConfig(this), this.enableSoapExtension);

                    try
                    {
                        // Try the newer Ex operation first, because it is the only one that
                        // carries lastQueriesUpdate.
                        DownloadQueriesExRequest requestEx = SlotHolder013.Build(QlmWebServiceUtils.soapExtension, encReq, lastQueriesUpdate, encryptedString);
                        DownloadQueriesExResponse responseEx = SlotHolder015.Read(SlotHolder014.Invoke(service, requestEx));
                        lastQueriesUpdate = responseEx.lastQueriesUpdate;
                        encryptedString = responseEx.eDataSet;
                        response = responseEx.result;

                    }
                    catch(System.AggregateException me)
                    {
                        int errorCode = SelfHolder507.GetExceptionErrorCode(me);

                        // Only this one error code triggers the fallback to the plain
                        // DownloadQueries call. Any other AggregateException is caught and
                        // dropped, so response and encryptedString stay empty and dataSet is
                        // unpacked from an empty string below.
                        if (errorCode == unchecked((int)0x80131500))
                        {
                            // The server is running an older version of
                            // the WS and does not have the DownloadQueriesEx method.

                            // Skip lastQueriesUpdate as it does not apply.
                            
                            DownloadQueriesRequest request = SlotHolder016.Build(QlmWebServiceUtils.soapExtension, encReq, encryptedString);
                            // The fallback response has no timestamp, so lastQueriesUpdate keeps
                            // the value the caller passed in.
                            DownloadQueriesResponse response1 = SlotHolder018.Read(SlotHolder017.Invoke(service, request));
                            encryptedString = response1.eDataSet;
                            response = response1.result;
                        }
                    }
                }
            }
            catch (WebException e)
            {
                response = ErrorResponseBuilder.BuildWebErrorMessage(this, ErrorContextProvider.GetErrorContext(), e, webServiceUrl);
            }
            string msg = String.Empty;
            DataSetWriter.UnpackDataSet(wsUtils, encryptedString, ServiceCredentialProvider.GetServiceKey(wsUtils), this.encryptionEncoding, ref dataSet, ref msg);
        }

        /// <summary>
        /// Like DownloadQueries, but there is no fallback to an older operation. lastVendorUpdate
        /// is updated only when the call succeeds.
        /// </summary>
        public void DownloadVendors(string webServiceUrl, 
			ref System.DateTime lastVendorUpdate,
			ref string dataSet,
            out string response)
        {
            string encryptedString = String.Empty;
            response = String.Empty;
            ServiceSessionGuard.BeginLicenseCall(this);
            ServiceUrlConfigurer.EnsureConnected(this, webServiceUrl);
            try
            {
                // The request payload is the fixed allVendors value.
                string encReq = XmlEncryptor.EncodeActivationKey(wsUtils, allVendors, ServiceCredentialProvider.GetServiceKey(wsUtils), this.encryptionEncoding);
                if (ServiceReachabilityChecker.IsValidServiceUrl(this, webServiceUrl))
                {
                    response = DownloadVendorsRequestBuilder.Send(this, ServiceUrlResolver.ResolveServiceUrl(this, webServiceUrl), encReq, ref lastVendorUpdate, ref encryptedString);
                }
                else
                {
                    QlmService service = ServiceClientFactory.CreateServiceClient(this, webServiceUrl, SoapExtensionProvider.GetProxyConfig(this), this.enableSoapExtension);

                    DownloadVendorsRequest request = DownloadVendorsRequestFactory.Build(QlmWebServiceUtils.soapExtension, encReq, lastVendorUpdate, encryptedString);
                    DownloadVendorsResponse response1 = DownloadVendorsResponseReader.Read(DownloadVendorsInvoker.Invoke(service, request));
                    lastVendorUpdate = response1.lastVendorUpdate;
                    encryptedString = response1.eDataSet;
                    response = response1.result;
                }
            }
            catch (WebException e)
            {
                response = ErrorResponseBuilder.BuildWebErrorMessage(this, ErrorContextProvider.GetErrorContext(), e, webServiceUrl);
            }
            string msg = String.Empty;
            DataSetWriter.UnpackDataSet(wsUtils, encryptedString, ServiceCredentialProvider.GetServiceKey(wsUtils), this.encryptionEncoding, ref dataSet, ref msg);
        }
		
        /// <summary>
        /// All three outputs start at -1. A WebException is swallowed, so -1 is what the caller
        /// sees when the lookup fails.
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
            minor = -1;
            major = -1;
            productID = -1;
            ServiceSessionGuard.BeginLicenseCall(this);
            ServiceUrlConfigurer.EnsureConnected(this, webServiceUrl);
            try
            {
                string encReq = XmlEncryptor.EncodeActivationKey(wsUtils, StringResolver.GetErrorMessage(46974), ServiceCredentialProvider.GetServiceKey(wsUtils), this.encryptionEncoding);
                if (ServiceReachabilityChecker.IsValidServiceUrl(this, webServiceUrl))
                {
                    response = GetProductByVendorProductIDRequestBuilder.Send(this, ServiceUrlResolver.ResolveServiceUrl(this, webServiceUrl), encReq);
                    // On the direct path the IDs are parsed out of the response text. The parsed
                    // pubKey is kept only in a local variable.
                    ProductIdentityParser.Parse(response, ref productID, ref major, ref minor, ref pubKey);
                }
                else
                {
                    QlmService service = ServiceClientFactory.CreateServiceClient(this, webServiceUrl, SoapExtensionProvider.GetProxyConfig(this), this.enableSoapExtension);
                    // The SOAP path sends vendorProductID as is, not the encrypted request built
                    // above.
                    GetProductByVendorProductIDRequest request = GetProductByVendorProductIDRequestFactory.Build(QlmWebServiceUtils.soapExtension, vendorProductID);
                    GetProductByVendorProductIDResponse response1 = GetProductByVendorProductIDResponseReader.Read(GetProductByVendorProductIDInvoker.Invoke(service, request));
                    productID = response1.productID;
                    major = response1.major;
                    minor = response1.minor;
                    response = response1.result;
                }
            }
            catch (WebException)
            {
            }
        }

        /// <summary>
        /// Returns null unless the server output parses as valid product info. This includes an
        /// empty output after a WebException, which is swallowed.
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
            ServiceSessionGuard.BeginLicenseCall(this);
            ServiceUrlConfigurer.EnsureConnected(this, webServiceUrl);

            try
            {
                // This request is encrypted with the computer key, while the other methods in this
                // file use the service key.
                string encReq = XmlEncryptor.EncodeActivationKey(wsUtils, productName, EncryptionKeyProvider.GetComputerKey(this.wsUtils), this.encryptionEncoding);
                if (ServiceReachabilityChecker.IsValidServiceUrl(this, webServiceUrl))
                {
                    output = GetProductInfoRequestBuilder.Send(this, ServiceUrlResolver.ResolveServiceUrl(this, webServiceUrl), encReq, productID, major, minor);
                }
                else
                {
                    QlmService service = ServiceClientFactory.CreateServiceClient(this, webServiceUrl, SoapExtensionProvider.GetProxyConfig(this), this.enableSoapExtension);
                    output = GetProductInfoResponseReader.Read(GetProductInfoInvoker.Invoke(service, QlmWebServiceUtils.soapExtension, encReq, productID, major, minor)).result;
                }
            }
            catch (WebException) { }
			
			ILicenseInfo licInfo = LicenseInfoFactory.CreateEmptyLicenseInfo();
			string message = string.Empty;
			// The parsed object starts from the caller's name, ID and version, so the parser fills
			// in or overrides these values.
			IQlmProductInfo parsedInfo = ProductInfoFactory.CreateProductInfo(productName, productID, major, minor);
			if (ProductInfoResultParser.ParseProductInfo(this, output, ref parsedInfo, ref message))
			{
				prodInfo = parsedInfo;
			}
			
			return prodInfo;
        }
	}
}
