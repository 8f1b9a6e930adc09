using System;
using System.Linq;
using System.ServiceModel;
using System.Runtime.InteropServices;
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
            DisplayNagDialog();
            ActivateWithWebService(webServiceUrl);

            string reply = String.Empty;

            try
            {
                // The activation key is encrypted with the service key before either path uses it;
                // the IsIllegalComputer methods use the computer key instead.
                var encryptedKey = wsUtils.EncryptArguments(activationKey, wsUtils.AdminEncryptionKey, encryptionEncoding);

                // A valid service URL takes the direct request path; any other URL goes through a
                // SOAP proxy created from the raw webServiceUrl.
                if (UseNetCoreServer(webServiceUrl))
                {
                    reply = QlmLicenseWebServiceExtensions.RenewSubscriptionEx2(this, GetWebServiceUrl(webServiceUrl), encryptedKey, expiryDate, quantity, floating, productProperties, QlmProductInfo.Version);
                }
                else
                {
                    var proxy = CreateServiceWithEndpoint(webServiceUrl, GUID, enableSoapExtension);

                    try
                    {
                        reply = proxy.RenewSubscriptionEx2Async(QlmWebServiceUtils.soapExtension, encryptedKey, expiryDate, quantity, floating, productProperties, QlmProductInfo.Version).Result.response;
                    }
                    catch (AggregateException aex)
                    {
                        // An AggregateException whose code is not -2146233088 is swallowed here:
                        // reply stays empty and the parse below reports the failure.
                        var code = Marshal.GetHRForException(aex);

                        // -2146233088 is the HRESULT of System.Exception (0x80131500); only that
                        // code triggers the retry against the older renew operation.
                        var unsuportedException = (code == -2146233088);

                        if (unsuportedException)
                        {
                            // The fallback request carries no client info, since the older
                            // operation takes one argument fewer than the primary call.
                            reply = proxy.RenewSubscriptionExAsync(QlmWebServiceUtils.soapExtension, encryptedKey, expiryDate, quantity, floating, productProperties).Result.response;
                        }
                    }
                }


            }
            catch (System.Net.WebException wex)
            {
                // A WebException becomes the reply text, so it still flows through the same parser
                // and surfaces through errorMessage rather than as a thrown exception.
                reply = ConstructErrorResponse(Resources.tcc, wex, webServiceUrl);
            }

            // The parser fills this placeholder; only its success flag is used by this method.
            ILicenseInfo li1 = new LicenseInfo();

            // Any exception other than WebException that escapes the try block propagates to the
            // caller, unlike RenewMaintenancePlanEx, which catches all exceptions.
            called = ParseResults(reply, ref li1, ref errorMessage);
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
                webServiceUrl = GetWebServiceUrl(webServiceUrl);

                var encryptedKey = wsUtils.EncryptArguments(activationKey, wsUtils.AdminEncryptionKey, encryptionEncoding);

                if (UseNetCoreServer(webServiceUrl))
                {
                    reply = QlmLicenseWebServiceExtensions.RenewMaintenancePlanEx(this, webServiceUrl, encryptedKey, renewalDate);
                }
                else
                {
                    // The session is created with this instance's guid rather than through the
                    // shared client factory used by the other methods.
                    QlmService proxy = GetService(webServiceUrl, guid);

                    reply = proxy.RenewMaintenancePlanExAsync(QlmWebServiceUtils.soapExtension, encryptedKey, renewalDate).Result.response;
                }

                // A null license info is passed in; ParseResults receives it by ref and may
                // replace it.
                ILicenseInfo li1 = null;
                success = ParseResults(reply, ref li1, ref errorMessage);
            }
            catch (System.Net.WebException wex)
            {
                errorMessage = ConstructErrorResponse(Resources.tcc, wex, webServiceUrl);
            }
            catch (Exception ex)
            {
                // Every other exception, including AggregateException from the SOAP call, ends
                // here with success left false; no fallback operation is tried.
                errorMessage = ConstructConnectionErrorResponse(Resources.tcc, ex, webServiceUrl);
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

            DisplayNagDialog();
            ActivateWithWebService(webServiceUrl);

            try
            {
                // The computer key, not the service key, encrypts the activation key for all
                // blocking requests.
                var encryptedKey = wsUtils.EncryptArguments(activationKey, wsUtils.CommunicationEncryptionKey, encryptionEncoding);

                if (UseNetCoreServer(webServiceUrl))
                {
                    response = QlmLicenseWebServiceExtensions.IsIllegalComputer(this, GetWebServiceUrl(webServiceUrl), encryptedKey, computerKey, computerID, computerName, qlmVersion);
                }
                else
                {
                    var proxy = CreateServiceWithEndpoint(webServiceUrl, GUID, enableSoapExtension);

                    // Unlike the renew call, no AggregateException fallback exists here, so such
                    // an exception propagates to the caller.
                    response = proxy.IsIllegalComputerAsync(QlmWebServiceUtils.soapExtension, encryptedKey, computerKey, computerID, computerName, qlmVersion).Result.results;
                }
            }
            catch (System.Net.WebException wex)
            {
                response = ConstructErrorResponse(Resources.tcc, wex, webServiceUrl);
            }

            ILicenseInfo li1 = new LicenseInfo();
            errorMessage = string.Empty;

            called = ParseResults(response, ref li1, ref errorMessage);

            // The return value is inverted: false means the response parsed and its status was not
            // Error; true covers a parse failure, an Error status, and a WebException reply.
            if (called && li1.Status != ReturnStatus.Error)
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

            DisplayNagDialog();
            ActivateWithWebService(webServiceUrl);

            try
            {
                var encryptedKey = wsUtils.EncryptArguments(activationKey, wsUtils.CommunicationEncryptionKey, encryptionEncoding);

                if (UseNetCoreServer(webServiceUrl))
                {
                    response = QlmLicenseWebServiceExtensions.IsIllegalComputerEx(this, GetWebServiceUrl(webServiceUrl), encryptedKey, computerKey, computerID, computerName, qlmVersion, autoActivate);
                }
                else
                {
                    QlmService proxy = CreateServiceWithEndpoint(webServiceUrl, GUID, enableSoapExtension);

                    response = proxy.IsIllegalComputerExAsync(QlmWebServiceUtils.soapExtension, encryptedKey, computerKey, computerID, computerName, qlmVersion, autoActivate).Result.results;
                }
            }
            catch (System.Net.WebException wex)
            {
                response = ConstructErrorResponse(Resources.tcc, wex, webServiceUrl);
            }

            ILicenseInfo li1 = new LicenseInfo();
            errorMessage = string.Empty;

            called = ParseResults(response, ref li1, ref errorMessage);

            if (called && li1.Status != ReturnStatus.Error)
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

            DisplayNagDialog();
            ActivateWithWebService(webServiceUrl);

            try
            {
                var encryptedKey = wsUtils.EncryptArguments(activationKey, wsUtils.CommunicationEncryptionKey, encryptionEncoding);

                if (UseNetCoreServer(webServiceUrl))
                {
                    response = QlmLicenseWebServiceExtensions.IsIllegalComputerEx2(this, GetWebServiceUrl(webServiceUrl), encryptedKey, computerKey, computerID, computerName, qlmVersion, autoActivate, computerType);
                }
                else
                {
                    QlmService proxy = CreateServiceWithEndpoint(webServiceUrl, GUID, enableSoapExtension);

                    // The enum is sent to the SOAP request as its integer value, while the direct
                    // path gets the enum itself.
                    response = proxy.IsIllegalComputerEx2Async(QlmWebServiceUtils.soapExtension, encryptedKey, computerKey, computerID, computerName, qlmVersion, autoActivate, (int)computerType).Result.results;
                }
            }
            catch (System.Net.WebException wex)
            {
                response = ConstructErrorResponse(Resources.tcc, wex, webServiceUrl);
            }

            ILicenseInfo li1 = new LicenseInfo();
            errorMessage = string.Empty;

            called = ParseResults(response, ref li1, ref errorMessage);

            if (called && li1.Status != ReturnStatus.Error)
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

            DisplayNagDialog();
            ActivateWithWebService(webServiceUrl);

            try
            {
                var encryptedKey = wsUtils.EncryptArguments(activationKey, wsUtils.CommunicationEncryptionKey, encryptionEncoding);

                // A null or whitespace caller version falls back to this instance's
                // applicationVersion, for example "" becomes the stored version.
                string _qlmApplicationVersion = string.IsNullOrWhiteSpace(_applicationVersion) ? this.applicationVersion : _applicationVersion;

                // EComputerType.None is replaced with the detected type, so the server never
                // receives None from this method.
                if (computerType == EComputerType.None)
                    computerType = GetComputerType();

                if (UseNetCoreServer(webServiceUrl))
                {
                    response = QlmLicenseWebServiceExtensions.IsIllegalComputerEx3(this, GetWebServiceUrl(webServiceUrl), encryptedKey, computerKey, computerID, computerName, qlmVersion, autoActivate, (int)computerType, _qlmApplicationVersion);
                }
                else
                {
                    var proxy = CreateServiceWithEndpoint(webServiceUrl, GUID, enableSoapExtension);

                    response = proxy.IsIllegalComputerEx3Async(QlmWebServiceUtils.soapExtension, encryptedKey, computerKey, computerID, computerName, qlmVersion, autoActivate, (int)computerType, _qlmApplicationVersion).Result.results;
                }
            }
            catch (System.Net.WebException wex)
            {
                response = ConstructErrorResponse(Resources.tcc, wex, webServiceUrl);
            }

            ILicenseInfo li1 = new LicenseInfo();
            errorMessage = string.Empty;

            called = ParseResults(response, ref li1, ref errorMessage);

            if (called && li1.Status != ReturnStatus.Error)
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
            DisplayNagDialog();
            ActivateWithWebService(webServiceUrl);

            string response = string.Empty;
            IDashboardInfo result;
            try
            {
                // The filter, not an activation key, is encrypted here with the service key; an
                // empty filter is still encrypted.
                var encryptedFilter = wsUtils.EncryptArguments(filter, wsUtils.AdminEncryptionKey, encryptionEncoding);

                if (UseNetCoreServer(webServiceUrl))
                {
                    response = QlmLicenseWebServiceExtensions.GetDashboardInfoEx2(this, GetWebServiceUrl(webServiceUrl), recentOrders, upcomingRenewals, encryptedFilter, affiliateID);
                }
                else
                {
                    QlmService proxy = CreateServiceWithEndpoint(webServiceUrl, GUID, enableSoapExtension);

                    try
                    {
                        var rslt = proxy.GetDashboardInfoExAsync(QlmWebServiceUtils.soapExtension, encryptedFilter, recentOrders, upcomingRenewals, affiliateID).Result;

                        response = rslt.result;

                        // When the reply contains the message for code 39180, the older dashboard
                        // operation is retried with an empty filter encrypted with the computer
                        // key. The affiliate ID and the caller's filter are dropped in that retry.
                        if (response.Contains(StringResolver.GetErrorMessage(39180)))
                        {
                            try
                            {
                                encryptedFilter = wsUtils.EncryptArguments(string.Empty, wsUtils.CommunicationEncryptionKey, encryptionEncoding);
                                var rslt2 = proxy.GetDashboardInfoAsync(QlmWebServiceUtils.soapExtension, encryptedFilter, recentOrders, upcomingRenewals).Result;

                                response = rslt2.result;
                            }
                            catch { }
                        }
                    }
                    catch (AggregateException aex)
                    {
                        var code = Marshal.GetHRForException(aex);

                        // Only the System.Exception HRESULT retries the older operation; here the
                        // filter is still encrypted with the service key, unlike the retry above.
                        var unsuportedException = (code == -2146233088);

                        if (unsuportedException)
                        {
                            response = proxy.GetDashboardInfoAsync(QlmWebServiceUtils.soapExtension, encryptedFilter, recentOrders, upcomingRenewals).Result.result;
                        }

                    }
                    catch (FaultException<QlmAspService.GetDashboardInfoExRequest>)
                    {
                        try
                        {
                            var rslt2 = proxy.GetDashboardInfoAsync(QlmWebServiceUtils.soapExtension, encryptedFilter, recentOrders, upcomingRenewals).Result;

                            response = rslt2.result;
                        }
                        catch { }
                    }


                }
            }
            catch (System.Net.WebException wex)
            {
                // Other exception types are not caught and propagate to the caller.
                response = ConstructErrorResponse(Resources.tcc, wex, webServiceUrl);
            }

            // An instance is always returned, even on failure; the error message from parsing is
            // discarded, so callers see only what DashboardInfo.ParseResults stores in the instance.
            DashboardInfo resp = new DashboardInfo();
            string errorMessage = "";

            resp.ParseResults(response, ref errorMessage);

            result = resp;
            return result;
        }

        #endregion

        #endregion
    }
}
