using Microsoft.Win32;
using System;
using System.ComponentModel;
using System.Security.Cryptography;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.ServiceModel.Security.Tokens;
using System.Security.Cryptography.Xml;
using System.Net;
using DorveTo.QlmWebService;
using System.Linq;

namespace DorveTo
{
    /// <summary>
    /// QlmLicenseObj - Represents your software license. Most of the actual license functionality is applied by using the property values assigned to this object.
    /// </summary>
    public partial class QlmLicense : IQlmLicense, IDisposable
    {
        /// <summary>
        ///  AddUserEx3 - Add a new end user customer to the OLM.
        /// </summary>
        /// <param name="webServiceUrl">Web Service URL </param>
        /// <param name="customerInfo">New customer details</param>
        /// <param name="updateIfExists">Indicates whether or not to update existing customer information if the customer already exists.</param>
        /// <param name="createUserAccount">Indicates whether to create a corresponding end user customer account which will allow the customer to login to the Customer Portal and purchase/download products registered in the OLM</param>
        /// <param name="response">XML formatted error information is returned on failure.</param>
        /// <returns>True if the operation was completed successfully. False if failure occured.</returns>
        public bool AddUserEx3(string webServiceUrl, IQlmCustomerInfo customerInfo, 
            bool updateIfExists, bool createUserAccount, out String response)
        {
            // Stays false unless the response parses as success, so network failures and
            // unrecognised responses both return false.
            bool bReturn = false;
            response = String.Empty;
            DisplayNagDialog();
            // This runs before the try block, so any exception it throws reaches the caller
            // instead of being turned into an error response.
            ActivateWithWebService(webServiceUrl);

            try
            {
                //Plain text email texts by encrypting it
                string email = wsUtils.
                    EncryptArguments(customerInfo.Email, 
                    wsUtils.CommunicationEncryptionKey, encryptionEncoding);

                bool bUseNetCoreServer = UseNetCoreServer(webServiceUrl);

                if (bUseNetCoreServer)
                {
                    // Create a new QlmCustomerInfo with the encrypted email

                    QlmCustomerInfo ci = new QlmCustomerInfo(customerInfo)
                    {
                        Email = email
                    };
                    
                    // On the new server the whole customer object goes in one call, with only
                    // Email replaced by its encrypted form. The copy leaves customerInfo itself
                    // unencrypted for the parse step later.
                    response = QlmLicenseWebServiceExtensions.
                        AddUserEx5(this, GetWebServiceUrl(webServiceUrl), ci, updateIfExists, createUserAccount);
                }
                else
                {
                    // Convert customer into an ASP.NET customer info object
                    QlmAspService.QlmCustomerInfo ci = ConvertQlmCustomerInfo(customerInfo);
                    
                    // Set the encrypted email value
                    ci.Email = email;
                    
                    QlmWebService.QlmService service = CreateServiceWithEndpoint(webServiceUrl, GUID, enableSoapExtension);

                    try
                    {
                        // Call the function
                        response = service.AddUserEx5Async(QlmWebServiceUtils.soapExtension, ci, updateIfExists, createUserAccount).Result.response;
                    }
                    catch (AggregateException ex)
                    {
                        // Missing method was thrown in case of using an old server, so use the older version
                        int hrValue = Marshal.GetHRForException(ex);
                        // Fall back to the older call only when the exception's HRESULT equals
                        // this exact value. Any other AggregateException leaves response empty, so
                        // the later ParseResults call decides the return value from an empty
                        // string.
                        if (hrValue == -2146233088)
                            response = service.AddUserEx2Async(QlmWebServiceUtils.soapExtension, customerInfo.FullName, email, customerInfo.Phone, 
                                customerInfo.Fax, customerInfo.Mobile, customerInfo.Company, customerInfo.Address1, customerInfo.Address2, customerInfo.City, 
                                customerInfo.State, customerInfo.Zip, customerInfo.Country, customerInfo.IpAddress, customerInfo.Notes, customerInfo.IncludeInMailList, 
                                customerInfo.CreatedByAffiliate, updateIfExists, customerInfo.PrivacyConsent).Result.response;
                    }
                }
            }
            catch (WebException we)
            {
                // Only a WebException is turned into an error response here. Other exceptions from
                // encryption or the service call reach the caller.
                response = ConstructErrorResponse(Resources.tcc, we, webServiceUrl);
            }

            try
            {
                string errorMessage = String.Empty;

                // This runs even after a WebException, so it parses the error text built by
                // ConstructErrorResponse. The method then returns true only if ParseResults
                // accepts the response.
                ILicenseInfo li = new LicenseInfo();

                if (ParseResults(response, ref li, ref errorMessage))
                {
                    bReturn = true;
                }
            }
            catch (WebException we)
            {
                response = ConstructErrorResponse(Resources.tcc, we, webServiceUrl);
            }
            return bReturn;
        }

        /// <summary>
        ///  UpdateUser - Update an existing end user customer in the OLM.
        /// </summary>
        /// <param name="webServiceUrl">Web Service URL </param>
        /// <param name="previousEmail">The previous email address of the customer</param>
        /// <param name="customerName">Name of customer</param>
        /// <param name="customerEmail">Email address of customer.</param>
        /// <param name="customerPhone">Contact phone number of customer</param>
        /// <param name="customerFax">Contact fax number of customer</param>
        /// <param name="customerMobile">Contact mobile number of customer</param>
        /// <param name="customerCompany">Company name of customer</param>
        /// <param name="customerAddress1">Address of customer</param>
        /// <param name="customerAddress2">Address of customer</param>
        /// <param name="customerCity">Address of customer</param>
        /// <param name="customerState">Address of customer</param>
        /// <param name="customerZip">Address of customer</param>
        /// <param name="customerCountry">Address of customer</param>
        /// <param name="customerIP">Last known IP address of customer</param>
        /// <param name="customerNotes">Additional information about customer</param>
        /// <param name="includeInMailList">Specifies whether the customer information should be included in the mailing list.</param>
        /// <param name="response">XML formatted error information is returned on failure.</param>
        public void UpdateUser(string webServiceUrl, string previousEmail, string customerName,
            string customerEmail, string customerPhone, string customerFax, string customerMobile, string customerCompany,
            string customerAddress1, string customerAddress2, string customerCity, string customerState,
            string customerZip, string customerCountry, string customerIP, string customerNotes, bool includeInMailList,
            out String response)
        {
            // Forwards with an empty affiliate ID.
            UpdateUserEx(webServiceUrl, previousEmail, customerName, customerEmail, customerPhone, customerFax, customerMobile, customerCompany,
            customerAddress1, customerAddress2, customerCity, customerState, customerZip, customerCountry, customerIP, customerNotes, includeInMailList, "", out response);            
        }

        public void UpdateUserEx(string webServiceUrl, string previousEmail, string customerName,
            string customerEmail, string customerPhone, string customerFax, string customerMobile, string customerCompany,
            string customerAddress1, string customerAddress2, string customerCity, string customerState,
            string customerZip, string customerCountry, string customerIP, string customerNotes, bool includeInMailList, 
            string affiliateID, out String response)
        {
            // Forwards with privacyConsent set to false. Callers of this overload therefore always
            // send no consent.
            UpdateUserEx2(webServiceUrl, previousEmail: previousEmail, customerName: customerName, customerEmail: customerEmail, customerPhone: customerPhone, customerFax: customerFax, customerMobile: customerMobile, customerCompany: customerCompany,
            customerAddress1: customerAddress1, customerAddress2: customerAddress2, customerCity: customerCity, customerState: customerState, customerZip: customerZip, customerCountry: customerCountry, customerIP: customerIP, customerNotes: customerNotes, 
                includeInMailList: includeInMailList, affiliateID: affiliateID, false, out response);            
        }

        /// <summary>
        /// UpdateUserEx2 - Update an existing end user customer in the OLM.
        /// </summary>
        /// <param name="webServiceUrl">Web Service URL </param>
        /// <param name="previousEmail">The previous email address of the customer</param>
        /// <param name="customerName">Name of customer</param>
        /// <param name="customerEmail">Email address of customer.</param>
        /// <param name="customerPhone">Contact phone number of customer</param>
        /// <param name="customerFax">Contact fax number of customer</param>
        /// <param name="customerMobile">Contact mobile number of customer</param>
        /// <param name="customerCompany">Company name of customer</param>
        /// <param name="customerAddress1">Address of customer</param>
        /// <param name="customerAddress2">Address of customer</param>
        /// <param name="customerCity">Address of customer</param>
        /// <param name="customerState">Address of customer</param>
        /// <param name="customerZip">Address of customer</param>
        /// <param name="customerCountry">Address of customer</param>
        /// <param name="customerIP">Last known IP address of customer</param>
        /// <param name="customerNotes">Additional information about customer</param>
        /// <param name="includeInMailList">Specifies whether the customer information should be included in the mailing list.</param>
        /// <param name="affiliateID">ID of the affiliate that referred this purchase if any.</param>
        /// <param name="privacyConsent">Indicates whether the customer has given consent regarding the data collected on them.</param>
        /// <param name="response">XML formatted error information is returned on failure.</param>
        public void UpdateUserEx2(string webServiceUrl, string previousEmail, string customerName,
            string customerEmail, string customerPhone, string customerFax, string customerMobile, string customerCompany,
            string customerAddress1, string customerAddress2, string customerCity, string customerState,
            string customerZip, string customerCountry, string customerIP, string customerNotes, bool includeInMailList, string affiliateID,
            bool privacyConsent, out String response)
        {
            response = string.Empty;
            DisplayNagDialog();
            ActivateWithWebService(webServiceUrl);

            try
            {
                //Plain text email texts by encrypting it
                string prevEmail = wsUtils.
                    EncryptArguments(previousEmail,
                    wsUtils.CommunicationEncryptionKey, encryptionEncoding);

                QlmWebService.QlmService service = null;

                // The older SOAP service is created only on this branch. The new server is reached
                // through the extension method with the resolved URL.
                if (!UseNetCoreServer(webServiceUrl))
                {
                    service = CreateServiceWithEndpoint(webServiceUrl, GUID, enableSoapExtension);
                    response = service.UpdateUserEx2Async(QlmWebServiceUtils.soapExtension, prevEmail, customerName, customerEmail,
                                customerPhone, customerFax, customerMobile, customerCompany, customerAddress1, customerAddress2, customerCity,
                                customerState, customerZip, customerCountry, customerIP, customerNotes, includeInMailList,
                                affiliateID, privacyConsent).Result.response;
                }
                else
                {
                    response = QlmLicenseWebServiceExtensions.
                        UpdateUserEx2(this, GetWebServiceUrl(webServiceUrl), prevEmail, customerName, customerEmail,
                                customerPhone, customerFax, customerMobile, customerCompany, customerAddress1, customerAddress2, customerCity,
                                customerState, customerZip, customerCountry, customerIP, customerNotes, includeInMailList,
                                affiliateID, privacyConsent);
                }
            }
            catch (WebException we)
            {
                // UpdateUserEx2 returns nothing. The response text is the caller's only sign of
                // success or failure.
                response = ConstructErrorResponse(Resources.tcc, we, webServiceUrl);
            }
        }
        /// <summary>
        /// UpdateUserEx3 - Update an existing end user customer in the OLM.
        /// </summary>
        /// <param name="webServiceUrl">Web Service URL </param>
        /// <param name="previousEmail">Previous email address of customer</param>
        /// <param name="customerInfo">New customer details</param>
        /// <param name="response">XML formatted error information is returned on failure.</param>
        public void UpdateUserEx3(string webServiceUrl, string previousEmail, IQlmCustomerInfo customerInfo, out String response)
        {
            response = String.Empty;
            DisplayNagDialog();
            ActivateWithWebService(webServiceUrl);

            try
            {
                //Plain text email texts by encrypting it
                string prevEmail = wsUtils.
                    EncryptArguments(previousEmail,
                    wsUtils.CommunicationEncryptionKey, encryptionEncoding);

                if (UseNetCoreServer(webServiceUrl))
                {
                    // The new-server path passes the organization ID read from OrganizationInfo.
                    // This dereferences OrganizationInfo without a null check, so a customer
                    // without one throws NullReferenceException, which this method does not catch.
                    response = QlmLicenseWebServiceExtensions.UpdateUserEx3(this, GetWebServiceUrl(webServiceUrl),
                        prevEmail, customerInfo.FullName, customerInfo.Email, customerInfo.Phone, customerInfo.Fax, customerInfo.Mobile, customerInfo.Company, customerInfo.Address1, customerInfo.Address2,
                        customerInfo.City, customerInfo.State, customerInfo.Zip, customerInfo.Country, customerInfo.IpAddress, customerInfo.Notes, customerInfo.IncludeInMailList, customerInfo.CreatedByAffiliate,
                        customerInfo.PrivacyConsent, customerInfo.OrganizationInfo.OrganizationID);
                }
                else
                {
                    QlmWebService.QlmService service = CreateServiceWithEndpoint(webServiceUrl, GUID, enableSoapExtension);
                    try
                    {
                        // Try using ver 3
                        response = service.UpdateUserEx3Async(QlmWebServiceUtils.soapExtension, prevEmail, customerInfo.FullName, customerInfo.Email, customerInfo.Phone, customerInfo.Fax, customerInfo.Mobile, customerInfo.Company, customerInfo.Address1, customerInfo.Address2,
                            customerInfo.City, customerInfo.State, customerInfo.Zip, customerInfo.Country, customerInfo.IpAddress, customerInfo.Notes, customerInfo.IncludeInMailList, customerInfo.CreatedByAffiliate,
                            customerInfo.PrivacyConsent, customerInfo.OrganizationInfo.OrganizationID).Result.response;
                    }
                    catch (AggregateException ex)
                    {
                        // Missing method was thrown in case of using an old server, so use the older version
                        int hrValue = Marshal.GetHRForException(ex);
                        // Same HRESULT test as in AddUserEx3. For any other value, response keeps
                        // its initial empty string.
                        if (hrValue == -2146233088)
                            response = service.UpdateUserEx2Async(QlmWebServiceUtils.soapExtension, prevEmail, customerInfo.FullName, customerInfo.Email, customerInfo.Phone, customerInfo.Fax, customerInfo.Mobile, customerInfo.Company, customerInfo.Address1, customerInfo.Address2,
                                customerInfo.City, customerInfo.State, customerInfo.Zip, customerInfo.Country, customerInfo.IpAddress, customerInfo.Notes, customerInfo.IncludeInMailList, customerInfo.CreatedByAffiliate,
                                customerInfo.PrivacyConsent).Result.response;
                    }
                }
            }
            catch (WebException we)
            {
                // As in the other update methods, an AggregateException that fails the HRESULT
                // test leaves response empty and is not reported.
                response = ConstructErrorResponse(Resources.tcc, we, webServiceUrl);
            }
        }

        /// <summary>
        /// AddOrganization - Creates a new organization.
        /// </summary>
        /// <param name="webServiceUrl">Stores the web service URL pointing to the Online License Manager server.</param>
        /// <param name="orgInfo">New organization details.</param>
        /// <param name="response">XML formatted error information is returned on failure.</param>
        /// <returns>True if the operation was completed successfully. False if failure occured.</returns>
        public bool AddOrganization(string webServiceUrl, IQlmOrganizationInfo orgInfo, out String response)
        {
            bool bReturn = false;
            response = String.Empty;
            DisplayNagDialog();
            // The organization methods refresh rather than activate, and they encrypt the name
            // with the admin key, not the communication key used for customer emails.
            RefreshWithWebService(webServiceUrl);

            try
            {
                // Both the SOAP object and the new-server object carry the encrypted name. orgInfo
                // itself keeps the plaintext name.
                QlmAspService.QlmOrganizationInfo qoi = ConvertQlmOrganizationInfo(orgInfo);

                string orgName = wsUtils.EncryptArguments(orgInfo.OrganizationName,
                    wsUtils.AdminEncryptionKey, encryptionEncoding);
                qoi.OrganizationName = orgName;

                if (UseNetCoreServer(webServiceUrl))
                {
                    // The new server takes the library's own type, built from orgInfo, and gets
                    // the same encrypted name.
                    QlmOrganizationInfo qoi2 = new QlmOrganizationInfo(orgInfo);
                    qoi2.OrganizationName = orgName;

                    response = QlmLicenseWebServiceExtensions.AddOrganization(this, GetWebServiceUrl(webServiceUrl), qoi2);
                }
                else
                {
                    QlmWebService.QlmService service = CreateServiceWithEndpoint(webServiceUrl, GUID, enableSoapExtension);
                    response = service.AddOrganizationAsync(QlmWebServiceUtils.soapExtension, qoi).Result.response;
                }
            }
            catch (WebException we)
            {
                response = ConstructErrorResponse(Resources.tcc, we, webServiceUrl);
            }

            try
            {
                string errorMessage = String.Empty;
                // A new LicenseInfo is used only to receive the organization ID. Its other parsed
                // fields are discarded.
                ILicenseInfo li = new LicenseInfo();

                if (ParseResults(response, ref li, ref errorMessage))
                {
                    // After creating the organization we need to update its ID
                    if (li.OrganizationID != -1)
                    {
                        orgInfo.OrganizationID = li.OrganizationID;
                    }
                    bReturn = true;
                }
            }
            catch (WebException we)
            {
                response = ConstructErrorResponse(Resources.tcc, we, webServiceUrl);
            }
            return bReturn;
        }

        /// <summary>
        /// UpdateOrganization - Updates an existing organization.
        /// </summary>
        /// <param name="webServiceUrl">Stores the web service URL pointing to the Online License Manager server.</param>
        /// <param name="orgInfo">Organization details to update.</param>
        /// <param name="response">XML formatted error information is returned on failure.</param>
        /// <returns>True if the operation was completed successfully. False if failure occured.</returns>
        public bool UpdateOrganization(string webServiceUrl, IQlmOrganizationInfo orgInfo, out String response)
        {
            bool bReturn = false;
            response = String.Empty;
            DisplayNagDialog();
            RefreshWithWebService(webServiceUrl);

            try
            {
                QlmAspService.QlmOrganizationInfo qoi = ConvertQlmOrganizationInfo(orgInfo);

                string orgName = wsUtils.EncryptArguments(orgInfo.OrganizationName,
                    wsUtils.AdminEncryptionKey, encryptionEncoding);
                qoi.OrganizationName = orgName;

                if (UseNetCoreServer(webServiceUrl))
                {
                    QlmOrganizationInfo qoi2 = new QlmOrganizationInfo(orgInfo);
                    qoi2.OrganizationName = orgName;

                    response = QlmLicenseWebServiceExtensions.UpdateOrganization(this, GetWebServiceUrl(webServiceUrl), qoi2);
                }
                else
                {
                    QlmWebService.QlmService service = CreateServiceWithEndpoint(webServiceUrl, GUID, enableSoapExtension);
                    response = service.UpdateOrganizationAsync(QlmWebServiceUtils.soapExtension, qoi).Result.response;
                }
            }
            catch (WebException we)
            {
                response = ConstructErrorResponse(Resources.tcc, we, webServiceUrl);
            }

            try
            {
                string errorMessage = String.Empty;
                ILicenseInfo li = new LicenseInfo();

                // ParseResults decides success. The filled LicenseInfo is not used.
                if (ParseResults(response, ref li, ref errorMessage))
                {                    
                    bReturn = true;
                }
            }
            catch (WebException we)
            {
                response = ConstructErrorResponse(Resources.tcc, we, webServiceUrl);
            }
            return bReturn;
        }

        /// <summary>
        /// DeleteOrganization - Deletes an organization.
        /// </summary>
        /// <param name="webServiceUrl">Stores the web service URL pointing to the Online License Manager server.</param>
        /// <param name="orgInfo">Organization details to delete.</param>
        /// <param name="response">XML formatted error information is returned on failure.</param>
        /// <returns>True if the operation was completed successfully. False if failure occured.</returns>
        public bool DeleteOrganization(string webServiceUrl, IQlmOrganizationInfo orgInfo, out String response)
        {
            bool bReturn = false;
            response = String.Empty;
            DisplayNagDialog();
            RefreshWithWebService(webServiceUrl);

            try
            {
                // For a delete the whole object is sent, including the name encrypted with the
                // admin key. The server sees the same shape as for add and update.
                QlmAspService.QlmOrganizationInfo qoi = ConvertQlmOrganizationInfo(orgInfo);

                string orgName = wsUtils.EncryptArguments(orgInfo.OrganizationName,
                    wsUtils.AdminEncryptionKey, encryptionEncoding);
                qoi.OrganizationName = orgName;

                if (UseNetCoreServer(webServiceUrl))
                {
                    QlmOrganizationInfo qoi2 = new QlmOrganizationInfo(orgInfo);
                    qoi2.OrganizationName = orgName;

                    response = QlmLicenseWebServiceExtensions.DeleteOrganization(this, GetWebServiceUrl(webServiceUrl), qoi2);
                }
                else
                {
                    QlmWebService.QlmService service = CreateServiceWithEndpoint(webServiceUrl, GUID, enableSoapExtension);
                    response = service.DeleteOrganizationAsync(QlmWebServiceUtils.soapExtension, qoi).Result.response;
                }
            }
            catch (WebException we)
            {
                response = ConstructErrorResponse(Resources.tcc, we, webServiceUrl);
            }

            try
            {
                string errorMessage = String.Empty;
                ILicenseInfo li = new LicenseInfo();

                if (ParseResults(response, ref li, ref errorMessage))
                {
                    bReturn = true;
                }
            }
            catch (WebException we)
            {
                response = ConstructErrorResponse(Resources.tcc, we, webServiceUrl);
            }
            return bReturn;
        }

        /// <summary>
        /// GetOrganization - Retrieves an organization based on the organization ID that exists in the Online License Manager.
        /// </summary>
        /// <param name="webServiceUrl">Web Service URL</param>
        /// <param name="orgID">Organization ID</param>
        /// <param name="orgName">Organization name</param>
        /// <returns>XML Organization information formatted as an object</returns>
        public IQlmOrganizationInfo GetOrganization(string webServiceUrl, int orgID, string orgName)
        {
            // Returns null on any failure, including a WebException, because the error response
            // built in the catch block is never returned.
            IQlmOrganizationInfo orgInfo = null;
            String response = String.Empty;
            QlmAspService.QlmOrganizationInfo qoi = null;
            DisplayNagDialog();
            RefreshWithWebService(webServiceUrl);

            try
            {
                // This object holds only the lookup values. It is replaced by the server's record,
                // or by null, before the method returns.
                orgInfo = new QlmOrganizationInfo();
                orgInfo.OrganizationID = orgID;
                orgInfo.OrganizationName = orgName;

                // The name is encrypted with the admin key, in the same way as in add, update and
                // delete.
                string strOrgName = wsUtils.EncryptArguments(orgInfo.OrganizationName,
                        wsUtils.AdminEncryptionKey, encryptionEncoding);

                if (UseNetCoreServer(webServiceUrl))
                {
                    // The new-server branch returns straight from inside the try block, so the
                    // conversion below applies only to the SOAP result.
                    var result = QlmLicenseWebServiceExtensions.GetOrganization(this, GetWebServiceUrl(webServiceUrl), orgID, strOrgName);
                    return QlmLicenseWebServiceExtensions.ParseOrganizationResponse(result);
                }
                else
                {
                    QlmWebService.QlmService service = CreateServiceWithEndpoint(webServiceUrl, GUID, enableSoapExtension);
                    
                    QlmAspService.GetOrganizationRequest request = new QlmAspService.GetOrganizationRequest(QlmWebServiceUtils.soapExtension, orgID, strOrgName);

                    var response2 = service.GetOrganizationAsync(request).Result;

                    // The organization object and the response text come back together. Only the
                    // object decides what the method returns.
                    qoi = response2.organizationInfo;
                    response = response2.response;
                }                
            }
            catch (WebException we)
            {
                response = ConstructErrorResponse(Resources.tcc, we, webServiceUrl);
            }

            // When the SOAP result has no organization object, null is returned. This also covers
            // an empty response after an exception.
            if (qoi != null)
            {
                orgInfo = ConvertAspOrganizationInfo(qoi);
            }
            else
            {
                orgInfo = null;
            }
            return orgInfo;
        }

        /// <summary>
        /// Returns null only when the input is null. Otherwise it returns a new LicenseInfo, even
        /// if the copy stopped partway through.
        /// </summary>
        internal static LicenseInfo ConvertLicenseInfo(QlmAspService.LicenseInfo aspli)
        {
            LicenseInfo li;
            if (aspli == null)
                return null;
            li = new LicenseInfo();
            try
            {
                // These assignments run in order inside one try block. If any ParseExact call
                // fails, for example on a date string that does not match the format, every field
                // after it keeps its default value. The caller still gets the partly filled object
                // rather than null.
                li.ActivationDate = DateTime.ParseExact(aspli.activationDate, RETURN_DATE_FORMAT, System.Globalization.CultureInfo.InvariantCulture);
                li.ActivationKey = aspli.avkey;
                // This date is parsed with DATE_FORMAT, while the activation, expiry and order
                // dates use RETURN_DATE_FORMAT. A server value in the other format fails here and
                // stops the assignments that follow.
                li.MaintenanceRenewalDate = DateTime.ParseExact(aspli.maintenanceRenewalDate, DATE_FORMAT, System.Globalization.CultureInfo.InvariantCulture);
                li.Company = aspli.userCompany;
                li.Country = aspli.country;
                li.ComputerKey = aspli.pckey;
                li.ComputerID = aspli.computerID;
                li.ComputerName = aspli.computerName;
                li.Duration = aspli.duration;
                li.Email = aspli.userEmail;
                li.ExpiryDate = DateTime.ParseExact(aspli.expiryDate, RETURN_DATE_FORMAT, System.Globalization.CultureInfo.InvariantCulture);
                li.Features = aspli.features;
                li.FloatingLicenseLocation = aspli.floatingLicenseLocation;
                li.FullName = aspli.userFullName;
                // These are plain integer casts, so an out-of-range server value becomes an
                // undefined enum value instead of throwing.
                li.LicenseModel = (ELicenseModel)aspli.licenseModel;
                li.OrderID = aspli.orderID;
                li.ReceiptID = aspli.receiptID;
                li.ProductID = aspli.productID;
                li.MajorVersion = aspli.majorVersion;
                li.MinorVersion = aspli.minorVersion;
                li.NumLicenses = aspli.numLicenses;
                li.FloatingSeats = aspli.floatingSeats;
                li.UserData = aspli.userData;
                li.AffiliateID = aspli.affiliateID;
                li.UserID = aspli.userID;
                li.ComputerType = (EComputerType)aspli.computerType;
                li.OrderStatus = (EOrderStatus)aspli.orderStatus;
                li.Comment = aspli.comment;
                li.LegacyKey = aspli.legacyKey;
                li.GenericLicense = aspli.genericLicense;
                li.AvailableLicenses = aspli.availableLicenses;
                li.RevokedLicense = aspli.disabled;
                li.OrderDate = DateTime.ParseExact(aspli.orderDate, RETURN_DATE_FORMAT, System.Globalization.CultureInfo.InvariantCulture);
                li.ActivationCount = aspli.activationCount;
                li.ProductProperties = aspli.productProperties;
                li.BundleID = aspli.bundleID;
                li.ProductName = aspli.productName;
                li.MaxReleaseCount = aspli.maxReleaseCount;
                li.MaxReleasePeriodInDays = aspli.maxReleasePeriodInDays;
                li.OrganizationID = aspli.organizationID;
            }
            catch
            {
            }
            return li;
        }

        /// <summary>
        /// Copies every field as is, including the plaintext email. Callers overwrite Email
        /// afterwards where encryption is needed.
        /// </summary>
        private QlmAspService.QlmCustomerInfo ConvertQlmCustomerInfo(IQlmCustomerInfo ci)
        {
            QlmAspService.QlmCustomerInfo qci = new QlmAspService.QlmCustomerInfo();
            qci.Address1 = ci.Address1;
            qci.Address2 = ci.Address2;
            qci.City = ci.City;
            qci.Company = ci.Company;
            qci.Country = ci.Country;
            qci.CreatedByAffiliate = ci.CreatedByAffiliate;
            qci.CreationDate = ci.CreationDate;
            qci.CustomerID = ci.CustomerID;
            qci.Email = ci.Email;
            qci.Fax = ci.Fax;
            qci.FullName = ci.FullName;
            qci.IncludeInMailList = ci.IncludeInMailList;
            qci.IpAddress = ci.IpAddress;
            qci.LoginName = ci.LoginName;
            qci.Mobile = ci.Mobile;
            qci.ModifiedDate = ci.ModifiedDate;
            qci.Notes = ci.Notes;
            // This reads OrganizationInfo without a null check, so a customer without one throws
            // here. In the callers this conversion runs inside the try block but outside the
            // WebException handler.
            qci.OrganizationID = ci.OrganizationInfo.OrganizationID;
            qci.Phone = ci.Phone;
            qci.PrivacyConsent = ci.PrivacyConsent;
            qci.PrivacyConsentLastUpdate = ci.PrivacyConsentLastUpdate;
            qci.State = ci.State;
            qci.TransientData = ci.TransientData;
            qci.Zip = ci.Zip;
            qci.UserData1 = ci.UserData1;
            qci.ExternalID = ci.ExternalID;
            qci.EmailDistributionList = ci.EmailDistributionList;
            return qci;
        }



        /// <summary>
        /// A field-for-field copy with no encryption. The callers replace OrganizationName
        /// afterwards.
        /// </summary>
        public static QlmAspService.QlmOrganizationInfo ConvertQlmOrganizationInfo(IQlmOrganizationInfo oi)
        {
            QlmAspService.QlmOrganizationInfo qoi = new QlmAspService.QlmOrganizationInfo();
            qoi.PrimaryContactID = oi.PrimaryContactID;
            qoi.SecondaryContactID = oi.SecondaryContactID;
            qoi.OrganizationName = oi.OrganizationName;
            qoi.OrganizationID = oi.OrganizationID;
            qoi.OrganizationNotes = oi.OrganizationNotes;
            qoi.AllowOrganizationUsersToAcquireLicenses = oi.AllowOrganizationUsersToAcquireLicenses;
            qoi.UserGroupID = oi.UserGroupID;
            qoi.Domains = oi.Domains;
            return qoi;
        }

        /// <summary>
        /// Builds the array at the exact count, so an empty collection gives an empty array rather
        /// than null. Each entry keeps its name, value and type at the same position.
        /// </summary>
        public static QlmAspService.QlmArguments ConvertQlmArguments(QlmArguments qlmArguments)
        {
            QlmAspService.QlmArguments arguments = new QlmAspService.QlmArguments();
            arguments.ArgumentList = new QlmAspService.QlmArgument[qlmArguments.ArgumentList.Count];
            for (int pos = 0; pos < qlmArguments.ArgumentList.Count; pos++)
            {
                QlmAspService.QlmArgument q = new QlmAspService.QlmArgument();
                q.Name = qlmArguments.ArgumentList[pos].Name;
                q.Value = qlmArguments.ArgumentList[pos].Value;
                q.Type = qlmArguments.ArgumentList[pos].Type;
                arguments.ArgumentList[pos] = q;
            }
            return arguments;
        }

        /// <summary>
        /// The reverse copy of ConvertQlmOrganizationInfo. It assumes oi is not null;
        /// GetOrganization checks that before calling.
        /// </summary>
        public static IQlmOrganizationInfo ConvertAspOrganizationInfo(QlmAspService.QlmOrganizationInfo oi)
        {
            IQlmOrganizationInfo qoi = new QlmOrganizationInfo();
            qoi.PrimaryContactID = oi.PrimaryContactID;
            qoi.SecondaryContactID = oi.SecondaryContactID;
            qoi.OrganizationName = oi.OrganizationName;
            qoi.OrganizationID = oi.OrganizationID;
            qoi.OrganizationNotes = oi.OrganizationNotes;
            qoi.AllowOrganizationUsersToAcquireLicenses = oi.AllowOrganizationUsersToAcquireLicenses;
            qoi.UserGroupID = oi.UserGroupID;
            qoi.Domains = oi.Domains;
            return qoi;
        }

        /// <summary>
        /// UpdateUserEx4 - Update an existing end user customer in the OLM.
        /// </summary>
        /// <param name="webServiceUrl">Web Service URL </param>
        /// <param name="previousEmail">Previous email address of customer</param>
        /// <param name="customerInfo">New customer details</param>
        /// <param name="response">XML formatted error information is returned on failure.</param>
        public void UpdateUserEx4(string webServiceUrl, string previousEmail, IQlmCustomerInfo customerInfo, out String response)
        {
            response = String.Empty;
            DisplayNagDialog();
            ActivateWithWebService(webServiceUrl);

            try
            {
                //Plain text email texts by encrypting it
                string prevEmail = wsUtils.
                    EncryptArguments(previousEmail,
                    wsUtils.CommunicationEncryptionKey, encryptionEncoding);

                // Convert customer into an ASP.NET customer info object
                QlmAspService.QlmCustomerInfo ci = ConvertQlmCustomerInfo(customerInfo);

                // The new server receives customerInfo unencrypted apart from prevEmail.
                if (UseNetCoreServer(webServiceUrl))
                {
                    response = QlmLicenseWebServiceExtensions.
                        UpdateUserEx4(this, GetWebServiceUrl(webServiceUrl), prevEmail, customerInfo);
                }
                else
                {
                    QlmWebService.QlmService service = CreateServiceWithEndpoint(webServiceUrl, GUID, enableSoapExtension);
                    try
                    {
                        // Try using ver 4
                        response = service.UpdateUserEx4Async(QlmWebServiceUtils.soapExtension, prevEmail, ci).Result.response;
                    }
                    catch (AggregateException ex)
                    {
                        // Missing method was thrown in case of using an old server, so use the lower version
                        int hrValue = Marshal.GetHRForException(ex);
                        // Same HRESULT test as the other fallbacks. For any other value, response
                        // stays empty.
                        if (hrValue == -2146233088)
                            response = service.UpdateUserEx2Async(QlmWebServiceUtils.soapExtension, prevEmail, customerInfo.FullName, customerInfo.Email, customerInfo.Phone, customerInfo.Fax, customerInfo.Mobile, customerInfo.Company, customerInfo.Address1, customerInfo.Address2,
                                customerInfo.City, customerInfo.State, customerInfo.Zip, customerInfo.Country, customerInfo.IpAddress, customerInfo.Notes, customerInfo.IncludeInMailList, customerInfo.CreatedByAffiliate,
                                customerInfo.PrivacyConsent).Result.response;
                    }
                }
            }
            catch (WebException we)
            {
                // Only a WebException becomes an error response. The method has no return value,
                // so callers must inspect response.
                response = ConstructErrorResponse(Resources.tcc, we, webServiceUrl);
            }
        }
    }
}
