using System;
using System.Linq;
using System.ServiceModel;
using DorveTo.QlmWebService;

namespace DorveTo
{
    public partial class QlmLicense : IQlmLicense, IDisposable
    {
        #region Web Service Methods

        #region RenewSubscriptionEx
        /// <summary>
        /// Renew a product's subscription
        /// </summary>
        /// <param name="webServiceUrl">Web service URL</param>
        /// <param name="activationKey">Activation key.</param>
        /// <param name="expiryDate">License expiry date.</param>
        /// <param name="quantity">Number of seats.</param>
        /// <param name="floating">Floating licensing.</param>
        /// <param name="productProperties">Additional product properties encoded in XML</param>
        /// <param name="errorMessage">Error message</param>
        public bool RenewSubscriptionEx(string webServiceUrl, string activationKey, DateTime expiryDate, int quantity, bool floating, string productProperties, out string errorMessage)
        {
            errorMessage = String.Empty;

            bool success = false;
            //was the last request successful
            bool called = false;

            // The session guard and connection setup run before the try block, so exceptions from
            // them are not turned into an error message.
            ServiceSessionGuard.BeginLicenseCall(this);
            ServiceUrlConfigurer.EnsureConnected(this, webServiceUrl);

            string reply = String.Empty;

            try
            {
                // The activation key is encrypted with the service key before either path uses it;
                // the IsIllegalComputer methods use the computer key instead.
                var encryptedKey = XmlEncryptor.EncodeActivationKey(wsUtils, activationKey, ServiceCredentialProvider.GetServiceKey(wsUtils), encryptionEncoding);

                // A valid service URL takes the direct request path; any other URL goes through a
                // SOAP proxy created from the raw webServiceUrl.
                if (ServiceReachabilityChecker.IsValidServiceUrl(this, webServiceUrl))
                {
                    reply = SlotHolder210.BuildRenewSubscriptionRequest(this, ServiceUrlResolver.ResolveServiceUrl(this, webServiceUrl), encryptedKey, expiryDate, quantity, floating, productProperties, ClientInfoProvider.GetClientInfo(this));
                }
                else
                {
                    var proxy = ServiceClientFactory.CreateServiceClient(this, webServiceUrl, SoapExtensionProvider.GetProxyConfig(this), enableSoapExtension);

                    try
                    {
                        reply = SlotHolder212.ReadRenewSubscriptionResponse(SlotHolder211.CreateRenewSubscriptionSoapRequest(proxy, QlmWebServiceUtils.soapExtension, encryptedKey, expiryDate, quantity, floating, productProperties, ClientInfoProvider.GetClientInfo(this))).response;
                    }
                    catch (AggregateException aex)
                    {
                        // An AggregateException whose code is not -2146233088 is swallowed here:
                        // reply stays empty and the parse below reports the failure.
                        var code = SelfHolder507.GetExceptionErrorCode(aex);

                        // -2146233088 is the HRESULT of System.Exception (0x80131500); only that
                        // code triggers the retry against the older renew operation.
                        var unsuportedException = (code == -2146233088);

                        if (unsuportedException)
                        {
                            // The fallback request carries no client info, since the older
                            // operation takes one argument fewer than the primary call.
                            reply = SlotHolder214.ReadRenewSubscriptionFallbackResponse(SlotHolder213.CreateRenewSubscriptionFallbackRequest(proxy, QlmWebServiceUtils.soapExtension, encryptedKey, expiryDate, quantity, floating, productProperties)).response;
                        }
                    }
                }


            }
            catch (System.Net.WebException wex)
            {
                // A WebException becomes the reply text, so it still flows through the same parser
                // and surfaces through errorMessage rather than as a thrown exception.
                reply = ErrorResponseBuilder.BuildWebErrorMessage(this, ErrorContextProvider.GetErrorContext(), wex, webServiceUrl);
            }

            // The parser fills this placeholder; only its success flag is used by this method.
            ILicenseInfo li1 = LicenseInfoFactory.CreateEmptyLicenseInfo();

            // Any exception other than WebException that escapes the try block propagates to the
            // caller, unlike RenewMaintenancePlanEx, which catches all exceptions.
            called = ResponseResultParser.ParseLicenseInfo(this, reply, ref li1, ref errorMessage);
            if (called)
            {
                success = true;
            }
            return success;
        }
        #endregion

        #region RenewMaintenancePlanEx

        /// <summary>
        /// Renew a product's maintenance plan
        /// </summary>
        /// <param name="webServiceUrl">Web service URL</param>
        /// <param name="activationKey">Activation key.</param>
        /// <param name="renewalDate">License expiry date.</param>
        /// <param name="errorMessage">Error message</param>
        public bool RenewMaintenancePlanEx(string webServiceUrl, string activationKey, DateTime renewalDate, out string errorMessage)
        {
            errorMessage = string.Empty;
            var success = false;
            var reply = string.Empty;
            try
            {
                // The URL is resolved first, so both the reachability check and the SOAP session
                // use the resolved form, unlike the other methods, which pass the raw URL to the
                // proxy.
                webServiceUrl = ServiceUrlResolver.ResolveServiceUrl(this, webServiceUrl);

                var encryptedKey = XmlEncryptor.EncodeActivationKey(wsUtils, activationKey, ServiceCredentialProvider.GetServiceKey(wsUtils), encryptionEncoding);

                if (ServiceReachabilityChecker.IsValidServiceUrl(this, webServiceUrl))
                {
                    reply = SlotHolder215.BuildRenewMaintenancePlanRequest(this, webServiceUrl, encryptedKey, renewalDate);
                }
                else
                {
                    // The session is created with this instance's guid rather than through the
                    // shared client factory used by the other methods.
                    QlmService proxy = SlotHolder216.CreateServiceSession(this, webServiceUrl, guid);

                    reply = SlotHolder218.ReadRenewMaintenancePlanResponse(SlotHolder217.CreateRenewMaintenancePlanSoapRequest(proxy, QlmWebServiceUtils.soapExtension, encryptedKey, renewalDate)).response;
                }

                // A null license info is passed in; ParseLicenseInfo receives it by ref and may
                // replace it.
                ILicenseInfo li1 = null;
                success = ResponseResultParser.ParseLicenseInfo(this, reply, ref li1, ref errorMessage);
            }
            catch (System.Net.WebException wex)
            {
                errorMessage = ErrorResponseBuilder.BuildWebErrorMessage(this, LocalizeWebServiceMsg.Web_Exception, wex, webServiceUrl);
            }
            catch (Exception ex)
            {
                // Every other exception, including AggregateException from the SOAP call, ends
                // here with success left false; no fallback operation is tried.
                errorMessage = ErrorMessageBuilder.BuildUnexpectedErrorMessage(LocalizeWebServiceMsg.Web_Exception, ex, webServiceUrl);
            }
            return success;
        }
        #endregion

        #region IsIllegalComputer

        /// <summary>
        /// Requests a computer be blocked from executing the product
        /// </summary>
        /// <param name="webServiceUrl">The Web service URL.</param>
        /// <param name="activationKey">The activation key of the product.</param>
        /// <param name="computerKey">The computer key to remote protect.</param>
        /// <param name="computerID">The targeted computer ID.</param>
        /// <param name="computerName">The targeted computer name.</param>
        /// <param name="qlmVersion">The QLM version associated with the call.</param>
        /// <param name="response">Output response.</param>
        /// <returns>False if the response was parsed and reported no error, otherwise true.</returns>
        public bool IsIllegalComputer(string webServiceUrl, string activationKey, string computerKey, string computerID, string computerName,
            string qlmVersion, out string response)
        {
            response = string.Empty;
            //was the last request successful
            bool called = false;
            string errorMessage;

            ServiceSessionGuard.BeginLicenseCall(this);
            ServiceUrlConfigurer.EnsureConnected(this, webServiceUrl);

            try
            {
                // The computer key, not the service key, encrypts the activation key for all
                // blocking requests.
                var encryptedKey = XmlEncryptor.EncodeActivationKey(wsUtils, activationKey, EncryptionKeyProvider.GetComputerKey(wsUtils), encryptionEncoding);

                if (ServiceReachabilityChecker.IsValidServiceUrl(this, webServiceUrl))
                {
                    response = SlotHolder219.BuildIllegalComputerRequest(this, ServiceUrlResolver.ResolveServiceUrl(this, webServiceUrl), encryptedKey, computerKey, computerID, computerName, qlmVersion);
                }
                else
                {
                    var proxy = ServiceClientFactory.CreateServiceClient(this, webServiceUrl, SoapExtensionProvider.GetProxyConfig(this), enableSoapExtension);

                    // Unlike the renew call, no AggregateException fallback exists here, so such
                    // an exception propagates to the caller.
                    response = SlotHolder221.ReadIllegalComputerResponse(SlotHolder220.CreateIllegalComputerSoapRequest(proxy, QlmWebServiceUtils.soapExtension, encryptedKey, computerKey, computerID, computerName, qlmVersion)).results;
                }
            }
            catch (System.Net.WebException wex)
            {
                response = ErrorResponseBuilder.BuildWebErrorMessage(this, ErrorContextProvider.GetErrorContext(), wex, webServiceUrl);
            }

            ILicenseInfo li1 = LicenseInfoFactory.CreateEmptyLicenseInfo();
            errorMessage = string.Empty;

            called = ResponseResultParser.ParseLicenseInfo(this, response, ref li1, ref errorMessage);

            // The return value is inverted: false means the response parsed and its status was not
            // Error; true covers a parse failure, an Error status, and a WebException reply.
            if (called && SingletonHolder080.GetReturnStatus(li1) != ReturnStatus.Error)
                return false;
            return true;
        }

        /// <summary>
        /// Requests a computer be blocked from executing the product
        /// </summary>
        /// <param name="webServiceUrl">The Web service URL.</param>
        /// <param name="activationKey">The activation key of the product.</param>
        /// <param name="computerKey">The computer key to remote protect.</param>
        /// <param name="computerID">The targeted computer ID.</param>
        /// <param name="computerName">The targeted computer name.</param>
        /// <param name="qlmVersion">The QLM version associated with the call.</param>
        /// <param name="autoActivate">Auto activate computer key if the computer is successfully blocked.</param>
        /// <param name="response">Output response.</param>
        /// <returns>False if the response was parsed and reported no error, otherwise true.</returns>
        public bool IsIllegalComputerEx(string webServiceUrl, string activationKey, string computerKey, string computerID, string computerName,
            string qlmVersion, bool autoActivate, out string response)
        {
            response = string.Empty;
            //was the last request successful
            bool called = false;
            string errorMessage;

            ServiceSessionGuard.BeginLicenseCall(this);
            ServiceUrlConfigurer.EnsureConnected(this, webServiceUrl);

            try
            {
                var encryptedKey = XmlEncryptor.EncodeActivationKey(wsUtils, activationKey, EncryptionKeyProvider.GetComputerKey(wsUtils), encryptionEncoding);

                if (ServiceReachabilityChecker.IsValidServiceUrl(this, webServiceUrl))
                {
                    response = SlotHolder222.BuildIllegalComputerExRequest(this, ServiceUrlResolver.ResolveServiceUrl(this, webServiceUrl), encryptedKey, computerKey, computerID, computerName, qlmVersion, autoActivate);
                }
                else
                {
                    QlmService proxy = ServiceClientFactory.CreateServiceClient(this, webServiceUrl, SoapExtensionProvider.GetProxyConfig(this), enableSoapExtension);

                    response = SlotHolder224.ReadIllegalComputerExResponse(SlotHolder223.CreateIllegalComputerExSoapRequest(proxy, QlmWebServiceUtils.soapExtension, encryptedKey, computerKey, computerID, computerName, qlmVersion, autoActivate)).results;
                }
            }
            catch (System.Net.WebException wex)
            {
                response = ErrorResponseBuilder.BuildWebErrorMessage(this, ErrorContextProvider.GetErrorContext(), wex, webServiceUrl);
            }

            ILicenseInfo li1 = LicenseInfoFactory.CreateEmptyLicenseInfo();
            errorMessage = string.Empty;

            called = ResponseResultParser.ParseLicenseInfo(this, response, ref li1, ref errorMessage);

            if (called && SingletonHolder080.GetReturnStatus(li1) != ReturnStatus.Error)
                return false;
            return true;
        }

        /// <summary>
        /// Requests a computer be blocked from executing the product
        /// </summary>
        /// <param name="webServiceUrl">The Web service URL.</param>
        /// <param name="activationKey">The activation key of the product.</param>
        /// <param name="computerKey">The computer key to remote protect.</param>
        /// <param name="computerID">The targeted computer ID.</param>
        /// <param name="computerName">The targeted computer name.</param>
        /// <param name="qlmVersion">The QLM version associated with the call.</param>
        /// <param name="autoActivate">Auto activate computer key if the computer is successfully blocked.</param>
        /// <param name="computerType">Type of computer.</param>
        /// <param name="response">Output response.</param>
        /// <returns>False if the response was parsed and reported no error, otherwise true.</returns>
        public bool IsIllegalComputerEx2(string webServiceUrl, string activationKey, string computerKey, string computerID, string computerName,
            string qlmVersion, bool autoActivate, EComputerType computerType, out string response)
        {
            response = string.Empty;
            //was the last request successful
            bool called = false;
            string errorMessage;

            ServiceSessionGuard.BeginLicenseCall(this);
            ServiceUrlConfigurer.EnsureConnected(this, webServiceUrl);

            try
            {
                var encryptedKey = XmlEncryptor.EncodeActivationKey(wsUtils, activationKey, EncryptionKeyProvider.GetComputerKey(wsUtils), encryptionEncoding);

                if (ServiceReachabilityChecker.IsValidServiceUrl(this, webServiceUrl))
                {
                    response = SlotHolder225.BuildIllegalComputerEx2Request(this, ServiceUrlResolver.ResolveServiceUrl(this, webServiceUrl), encryptedKey, computerKey, computerID, computerName, qlmVersion, autoActivate, computerType);
                }
                else
                {
                    QlmService proxy = ServiceClientFactory.CreateServiceClient(this, webServiceUrl, SoapExtensionProvider.GetProxyConfig(this), enableSoapExtension);

                    // The enum is sent to the SOAP request as its integer value, while the direct
                    // path gets the enum itself.
                    response = SlotHolder227.ReadIllegalComputerEx2Response(SlotHolder226.CreateIllegalComputerEx2SoapRequest(proxy, QlmWebServiceUtils.soapExtension, encryptedKey, computerKey, computerID, computerName, qlmVersion, autoActivate, (int)computerType)).results;
                }
            }
            catch (System.Net.WebException wex)
            {
                response = ErrorResponseBuilder.BuildWebErrorMessage(this, ErrorContextProvider.GetErrorContext(), wex, webServiceUrl);
            }

            ILicenseInfo li1 = LicenseInfoFactory.CreateEmptyLicenseInfo();
            errorMessage = string.Empty;

            called = ResponseResultParser.ParseLicenseInfo(this, response, ref li1, ref errorMessage);

            if (called && SingletonHolder080.GetReturnStatus(li1) != ReturnStatus.Error)
                return false;
            return true;
        }

        /// <summary>
        /// Requests a computer be blocked from executing the product
        /// </summary>
        /// <param name="webServiceUrl">The Web service URL.</param>
        /// <param name="activationKey">The activation key of the product.</param>
        /// <param name="computerKey">The computer key to remote protect.</param>
        /// <param name="computerID">The targeted computer ID.</param>
        /// <param name="computerName">The targeted computer name.</param>
        /// <param name="qlmVersion">The QLM version associated with the call.</param>
        /// <param name="autoActivate">Auto activate computer key if the computer is successfully blocked.</param>
        /// <param name="computerType">Type of computer.</param>
        /// <param name="_applicationVersion">Caller application version information.</param>
        /// <param name="response">Output response.</param>
        /// <returns>False if the response was parsed and reported no error, otherwise true.</returns>
        public bool IsIllegalComputerEx3(string webServiceUrl, string activationKey, string computerKey, string computerID, string computerName,
    string qlmVersion, bool autoActivate, EComputerType computerType, string _applicationVersion, out string response)
        {
            response = string.Empty;
            //was the last request successful
            bool called = false;
            string errorMessage;

            ServiceSessionGuard.BeginLicenseCall(this);
            ServiceUrlConfigurer.EnsureConnected(this, webServiceUrl);

            try
            {
                var encryptedKey = XmlEncryptor.EncodeActivationKey(wsUtils, activationKey, EncryptionKeyProvider.GetComputerKey(wsUtils), encryptionEncoding);

                // A null or whitespace caller version falls back to this instance's
                // applicationVersion, for example "" becomes the stored version.
                string _qlmApplicationVersion = StringChecks.IsNullOrWhiteSpace(_applicationVersion) ? this.applicationVersion : _applicationVersion;

                // EComputerType.None is replaced with the detected type, so the server never
                // receives None from this method.
                if (computerType == EComputerType.None)
                    computerType = ComputerTypeProvider.GetComputerType(this);

                if (ServiceReachabilityChecker.IsValidServiceUrl(this, webServiceUrl))
                {
                    response = SlotHolder228.BuildIllegalComputerEx3Request(this, ServiceUrlResolver.ResolveServiceUrl(this, webServiceUrl), encryptedKey, computerKey, computerID, computerName, qlmVersion, autoActivate, (int)computerType, _qlmApplicationVersion);
                }
                else
                {
                    var proxy = ServiceClientFactory.CreateServiceClient(this, webServiceUrl, SoapExtensionProvider.GetProxyConfig(this), enableSoapExtension);

                    response = SlotHolder230.ReadIllegalComputerEx3Response(SlotHolder229.CreateIllegalComputerEx3SoapRequest(proxy, QlmWebServiceUtils.soapExtension, encryptedKey, computerKey, computerID, computerName, qlmVersion, autoActivate, (int)computerType, _qlmApplicationVersion)).results;
                }
            }
            catch (System.Net.WebException wex)
            {
                response = ErrorResponseBuilder.BuildWebErrorMessage(this,
                    ErrorContextProvider.GetErrorContext(), wex, webServiceUrl);
            }

            ILicenseInfo li1 = LicenseInfoFactory.CreateEmptyLicenseInfo();
            errorMessage = string.Empty;

            called = ResponseResultParser.ParseLicenseInfo(this, response, ref li1, ref errorMessage);

            if (called && SingletonHolder080.GetReturnStatus(li1) != ReturnStatus.Error)
                return false;
            return true;
        }
        #endregion

        #region GetDashboardInfo

        /// <summary>
        /// Gets lightweight portal dashboard information.
        /// </summary>
        /// <param name="webServiceUrl">The Web service URL.</param>
        /// <param name="recentOrders">Return recent orders (0 to 50 records).</param>
        /// <param name="upcomingRenewals">Return upcoming renewals (0 to 50 records) </param>
        /// <returns>Instance of <see cref="IDashboardInfo"/>.</returns>
        public IDashboardInfo GetDashboardInfo(string webServiceUrl, int recentOrders, int upcomingRenewals)
        {
            // Delegates with an empty filter; the chain always ends in GetDashboardInfoEx2.
            return GetDashboardInfoEx(webServiceUrl, recentOrders, upcomingRenewals, String.Empty);
        }

        /// <summary>
        /// Gets lightweight portal dashboard information.
        /// </summary>
        /// <param name="webServiceUrl">The Web service URL.</param>
        /// <param name="recentOrders">Return recent orders (0 to 50 records).</param>
        /// <param name="upcomingRenewals">Return upcoming renewals (0 to 50 records) </param>
        /// <param name="filter">Filter</param>
        /// <returns>Instance of <see cref="IDashboardInfo"/>.</returns>
        public IDashboardInfo GetDashboardInfoEx(string webServiceUrl, int recentOrders, int upcomingRenewals, string filter)
        {
            // Delegates with an empty affiliate ID.
            return GetDashboardInfoEx2(webServiceUrl, recentOrders, upcomingRenewals, filter, String.Empty);
        }

        /// <summary>
        /// Gets lightweight portal dashboard information.
        /// </summary>
        /// <param name="webServiceUrl">The Web service URL.</param>
        /// <param name="recentOrders">Return recent orders (0 to 50 records).</param>
        /// <param name="upcomingRenewals">Return upcoming renewals (0 to 50 records) </param>
        /// <param name="filter">Filter</param>
        /// <param name="affiliateID">Affiliate ID</param>
        /// <returns>Instance of <see cref="IDashboardInfo"/>.</returns>
        public IDashboardInfo GetDashboardInfoEx2(string webServiceUrl, int recentOrders, int upcomingRenewals, string filter, string affiliateID)
        {
            ServiceSessionGuard.BeginLicenseCall(this);
            ServiceUrlConfigurer.EnsureConnected(this, webServiceUrl);

            string response = string.Empty;
            IDashboardInfo result;
            try
            {
                // The filter, not an activation key, is encrypted here with the service key; an
                // empty filter is still encrypted.
                var encryptedFilter = XmlEncryptor.EncodeActivationKey(wsUtils, filter, ServiceCredentialProvider.GetServiceKey(wsUtils), encryptionEncoding);

                if (ServiceReachabilityChecker.IsValidServiceUrl(this, webServiceUrl))
                {
                    response = SlotHolder233.BuildDashboardInfoEx2Request(this, ServiceUrlResolver.ResolveServiceUrl(this, webServiceUrl), encryptedFilter, recentOrders, upcomingRenewals, affiliateID);
                }
                else
                {
                    QlmService proxy = ServiceClientFactory.CreateServiceClient(this, webServiceUrl, SoapExtensionProvider.GetProxyConfig(this), enableSoapExtension);

                    try
                    {
                        var rslt = SlotHolder235.ReadDashboardInfoEx2Response(SlotHolder234.CreateDashboardInfoEx2SoapRequest(proxy, QlmWebServiceUtils.soapExtension, encryptedFilter, recentOrders, upcomingRenewals, affiliateID));

                        response = rslt.result;

                        // When the reply contains the message for code 39180, the older dashboard
                        // operation is retried with an empty filter encrypted with the computer
                        // key. The affiliate ID and the caller's filter are dropped in that retry.
                        if (SelfHolder123.Contains2(response, StringResolver.GetErrorMessage(39180)))
                        {
                            try
                            {
                                encryptedFilter = XmlEncryptor.EncodeActivationKey(wsUtils, string.Empty, EncryptionKeyProvider.GetComputerKey(wsUtils), encryptionEncoding);
                                var rslt2 = SlotHolder237.ReadDashboardInfoResponse(SlotHolder236.CreateDashboardInfoSoapRequest(proxy, QlmWebServiceUtils.soapExtension, encryptedFilter, recentOrders, upcomingRenewals));

                                response = rslt2.result;
                            }
                            catch { }
                        }
                    }
                    catch (AggregateException aex)
                    {
                        var code = SelfHolder507.GetExceptionErrorCode(aex);

                        // Only the System.Exception HRESULT retries the older operation; here the
                        // filter is still encrypted with the service key, unlike the retry above.
                        var unsuportedException = (code == -2146233088);

                        if (unsuportedException)
                        {
                            response = SlotHolder237.ReadDashboardInfoResponse(SlotHolder236.CreateDashboardInfoSoapRequest(proxy, QlmWebServiceUtils.soapExtension, encryptedFilter, recentOrders, upcomingRenewals)).result;
                        }

                    }
                    catch (FaultException<QlmAspService.GetDashboardInfoExRequest>)
                    {
                        try
                        {
                            var rslt2 = SlotHolder237.ReadDashboardInfoResponse(SlotHolder236.CreateDashboardInfoSoapRequest(proxy, QlmWebServiceUtils.soapExtension, encryptedFilter, recentOrders, upcomingRenewals));

                            response = rslt2.result;
                        }
                        catch { }
                    }


                }
            }
            catch (System.Net.WebException wex)
            {
                // Other exception types are not caught and propagate to the caller.
                response = ErrorResponseBuilder.BuildWebErrorMessage(this,
                    ErrorContextProvider.GetErrorContext(), wex, webServiceUrl);
            }

            // An instance is always returned, even on failure; the error message from parsing is
            // discarded, so callers see only what ReadDashboardInfoMessage stores in the instance.
            IDashboardInfo resp = SlotHolder238.CreateEmptyDashboardInfo();
            string errorMessage = "";

            SlotHolder239.ReadDashboardInfoMessage(resp, response, ref errorMessage);

            result = resp;
            return result;
        }

        #endregion

        #endregion
    }
}
