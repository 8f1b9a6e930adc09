using System;
using System.Net;
using DorveTo.QlmWebService;

#pragma warning disable 1591
namespace DorveTo
{

    public partial class QlmLicense
    {

        #region Web Service

        public void ActivateLicenseByAuthorizationCodeEx2(string webServiceUrl, string authorizationCode, string computerID,
            string computerName, string qlmVersion, string userData1, string affiliateID, string email, bool incrementActivationCount, out string response)
        {

            // The out parameter is set first so callers get an empty string, not an unset value,
            // if a later step throws an exception other than WebException.
            response = string.Empty;

            // The session guard and URL setup run outside the try, so any WebException they raise
            // is not turned into an XML response and reaches the caller.
            ServiceSessionGuard.BeginLicenseCall(this);
            ServiceUrlConfigurer.EnsureConnected(this, webServiceUrl);

            try
            {

                EComputerType computerType = ComputerTypeProvider.GetComputerType(this);
                // The authorization code is encoded with the computer key before either transport
                // path, so both paths send the same encoded value.
                string authorizationCode_ = XmlEncryptor.EncodeActivationKey(wsUtils, authorizationCode, EncryptionKeyProvider.GetComputerKey(wsUtils), encryptionEncoding);

                bool isHostedService = ServiceReachabilityChecker.IsValidServiceUrl(this, webServiceUrl);

                // A URL that fails the reachability check goes through the SOAP client; a valid
                // one goes through the hosted call.
                if (isHostedService == false)
                {
                    QlmService servicePort = ServiceClientFactory.CreateServiceClient(this, webServiceUrl, SoapExtensionProvider.GetProxyConfig(this), enableSoapExtension);

                    response = ActivateByCodeResponseReader.Read(ActivateByCodeRequestSender.Send(servicePort, QlmWebServiceUtils.soapExtension,
                        authorizationCode_, computerID, computerName, ClientInfoFieldOne.GetValue(this), ClientInfoFieldTwo.GetValue(this), ClientInfoFieldThree.GetValue(this), ClientInfoProvider.GetClientInfo(this),
                        userData1, affiliateID, (int)computerType, email, ClientInfoProvider2.GetVersionInfo(this), incrementActivationCount)).response;
                    // Returns early so the hosted call below never runs after a SOAP reply.
                    return;
                }

                // The hosted call passes qlmVersion, which the SOAP request does not carry; a null
                // version info is sent as an empty string.
                response = HostedActivateByCodeCall.Invoke(this, ServiceUrlResolver.ResolveServiceUrl(this, webServiceUrl),
                    authorizationCode_, computerID, computerName, ClientInfoFieldOne.GetValue(this), ClientInfoFieldTwo.GetValue(this), ClientInfoFieldThree.GetValue(this),
                    qlmVersion, userData1, affiliateID, 0, email, ClientInfoProvider2.GetVersionInfo(this) ?? string.Empty, incrementActivationCount);
            }
            catch (WebException exp)
            {
                // Only WebException is converted into an error response; other exceptions reach
                // the caller.
                response = ErrorResponseBuilder.BuildWebErrorMessage(this, ErrorContextProvider.GetErrorContext(), exp, webServiceUrl);
            }

        }

        public void ActivateLicenseByBasicAuthentication(string webServiceUrl, string username,
            string password, string computerID, string computerName, string qlmVersion,
            string userData1, string affiliateID, bool incrementActivationCount, out string response)
        {

            response = string.Empty;

            ServiceSessionGuard.BeginLicenseCall(this);
            ServiceUrlConfigurer.EnsureConnected(this, webServiceUrl);

            try
            {

                EComputerType computerType = ComputerTypeProvider.GetComputerType(this);
                // The password is encoded with the computer key before sending; the user name is
                // sent as given.
                string password_ = XmlEncryptor.EncodeActivationKey(wsUtils, password, EncryptionKeyProvider.GetComputerKey(wsUtils), encryptionEncoding);

                bool isHostedService = ServiceReachabilityChecker.IsValidServiceUrl(this, webServiceUrl);

                if (isHostedService == false)
                {

                    QlmService servicePort = ServiceClientFactory.CreateServiceClient(this, webServiceUrl, SoapExtensionProvider.GetProxyConfig(this), enableSoapExtension);

                    response = ActivateByBasicAuthResponseReader.Read(ActivateByBasicAuthRequestSender.Send(servicePort, QlmWebServiceUtils.soapExtension,
                        username, password_, computerID, computerName, ClientInfoFieldOne.GetValue(this), ClientInfoFieldTwo.GetValue(this), ClientInfoFieldThree.GetValue(this), ClientInfoProvider.GetClientInfo(this),
                        userData1, affiliateID, (int)computerType, ClientInfoProvider2.GetVersionInfo(this), incrementActivationCount)).response;
                    return;
                }

                response = HostedActivateByBasicAuthCall.Invoke(this, ServiceUrlResolver.ResolveServiceUrl(this, webServiceUrl),
                    username, password_, computerID, computerName, ClientInfoFieldOne.GetValue(this), ClientInfoFieldTwo.GetValue(this), ClientInfoFieldThree.GetValue(this),
                    qlmVersion, userData1, affiliateID, 0, ClientInfoProvider2.GetVersionInfo(this) ?? string.Empty, incrementActivationCount);
            }
            catch (WebException exp)
            {
                response = ErrorResponseBuilder.BuildWebErrorMessage(this, ErrorContextProvider.GetErrorContext(), exp, webServiceUrl);
            }
        }

        public void AuthenticateUser(string webServiceUrl, string username,
            string password, out string response)
        {

            response = string.Empty;

            ServiceSessionGuard.BeginLicenseCall(this);
            // Unlike the other calls, this one configures the service URL instead of calling
            // EnsureConnected.
            global::ServiceUrlConfigurer.ConfigureServiceUrl(this, webServiceUrl);

            try
            {

                string password_ = XmlEncryptor.EncodeActivationKey(wsUtils, password, EncryptionKeyProvider.GetComputerKey(wsUtils), encryptionEncoding);

                bool isHostedService = ServiceReachabilityChecker.IsValidServiceUrl(this, webServiceUrl);

                if (isHostedService == false)
                {
                    QlmService servicePort = ServiceClientFactory.CreateServiceClient(this, webServiceUrl, SoapExtensionProvider.GetProxyConfig(this), enableSoapExtension);
                    response = AuthenticateUserResponseReader.Read(AuthenticateUserRequestSender.Send(servicePort, QlmWebServiceUtils.soapExtension, username, password_)).response;
                    return;
                }

                response = HostedAuthenticateUserCall.Invoke(this, ServiceUrlResolver.ResolveServiceUrl(this, webServiceUrl), username, password_);

            }
            catch (WebException exp)
            {
                response = ErrorResponseBuilder.BuildWebErrorMessage(this, ErrorContextProvider.GetErrorContext(), exp, webServiceUrl);
            }
        }

        public void ReleaseLicense(string webServiceUrl,
                string activationKey, string computerID, out string response)
        {
            // Overloads fill in defaults: empty computerKey, logRelease true, useActivationCount
            // false, adminMode false.
            ReleaseLicense(webServiceUrl, activationKey, computerID, string.Empty, out response);

        }

        public void ReleaseLicense(string webServiceUrl,
            string activationKey, string computerID, string computerKey, out string response)
        {
            ReleaseLicense(webServiceUrl, activationKey, computerID, computerKey, true, false, out response);
        }

        public void ReleaseLicense(string webServiceUrl,
            string activationKey, string computerID, string computerKey, bool logRelease, out string response)
        {
            ReleaseLicense(webServiceUrl, activationKey, computerID, computerKey, logRelease, false, out response);
        }

        public void ReleaseLicense(string webServiceUrl,
           string activationKey, string computerID, string computerKey, bool logRelease, bool useActivationCount, out string response)
        {

            ReleaseLicense(webServiceUrl, activationKey, computerID, computerKey, logRelease, useActivationCount, false, out response);
        }

        public void ReleaseLicense(string webServiceUrl,
            string activationKey, string computerID, string computerKey, bool logRelease, bool useActivationCount, bool adminMode, out string response)
        {

            response = string.Empty;

            ServiceSessionGuard.BeginLicenseCall(this);
            ServiceUrlConfigurer.EnsureConnected(this, webServiceUrl);

            try
            {

                string encryptionKey = EncryptionKeyProvider.GetComputerKey(wsUtils);
                // Key choice order: adminMode wins and uses the service key; otherwise a non-blank
                // overrideEncryptionKey replaces the computer key; otherwise the computer key
                // stays.
                if (adminMode)
                {

                    encryptionKey = ServiceCredentialProvider.GetServiceKey(wsUtils);

                }else if (!StringChecks.IsNullOrWhiteSpace(overrideEncryptionKey))
                {
                    encryptionKey = overrideEncryptionKey;
                }

                // The activation key is encoded with whichever key was chosen above, so the server
                // must decode with the matching key for the chosen mode.
                string activationKey_ = XmlEncryptor.EncodeActivationKey(wsUtils, activationKey, encryptionKey, encryptionEncoding);

                bool isHostedService = ServiceReachabilityChecker.IsValidServiceUrl(this, webServiceUrl);

                if (isHostedService)
                {

                    // Both transports send the fixed version string "1.0" with the request.
                    response = HostedReleaseLicenseCall.Invoke(this, ServiceUrlResolver.ResolveServiceUrl(this, webServiceUrl),
                        "1.0", activationKey_, computerID, computerKey, logRelease, useActivationCount, adminMode);
                }
                else
                {

                    QlmService servicePort = ServiceClientFactory.CreateServiceClient(this, webServiceUrl, SoapExtensionProvider.GetProxyConfig(this), enableSoapExtension);

                    try
                    {
                        response = ReleaseLicenseEx3ResponseReader.Read(ReleaseLicenseEx3RequestSender.Send(servicePort, QlmWebServiceUtils.soapExtension,
                            "1.0", activationKey_, computerID, computerKey, logRelease, useActivationCount, adminMode)).result;
                    }
                    catch(AggregateException exp)
                    {

                        bool isMethodNotFound = false;

                        // The HRESULT -2146233088 is taken to mean the server lacks the Ex3
                        // operation; only then is the older Ex2 call retried, which drops
                        // useActivationCount and adminMode. Any other AggregateException is
                        // swallowed here and leaves response empty.
                        int hr = SelfHolder507.GetExceptionErrorCode(exp);

                        // Compared as a signed int because the error code is read as an int; the
                        // same value written in hex would not fit without a cast.
                        isMethodNotFound = (hr == -2146233088);

                        if (isMethodNotFound)
                        {

                            response = ReleaseLicenseEx2ResponseReader.Read(ReleaseLicenseEx2RequestSender.Send(servicePort, QlmWebServiceUtils.soapExtension,
                                "1.0", activationKey_, computerID, computerKey, logRelease)).result;

                        }
                    }
                }

            }
            catch (WebException exp)
            {
                response = ErrorResponseBuilder.BuildWebErrorMessage(this, ErrorContextProvider.GetErrorContext(), exp, webServiceUrl);
            }

            ILicenseInfo lic = LicenseInfoFactory.CreateEmptyLicenseInfo();
            string releaseHelpUrl = string.Empty;

            // The response is parsed even after a WebException, because the catch leaves an error
            // XML in response; a failed call then simply yields a false return code and skips the
            // local cleanup.
            bool isReleaseLicenseReturnCode = ResponseResultParser.ParseLicenseInfo(this, response, ref lic, ref releaseHelpUrl);

            if (isReleaseLicenseReturnCode)
            {

                // Local license data is cleaned only when the server reports success and the
                // product is installed, so a failed release never wipes the local license.
                bool isProductInstalled = ProductInstalledChecker.IsInstalled(this);
                if (isProductInstalled)
                {
                    string cleanupResult = null;
                    LicenseCleaner.Clean(this, ref cleanupResult);
                }

            }

        }

        public bool DeleteLicense(string webServiceUrl,
            string activationKey, string computerID,
            string computerKey, bool multipleActivationsKey, bool historyTable,
            out string response)
        {

            bool result = false;
            response = string.Empty;

            ServiceSessionGuard.BeginLicenseCall(this);
            ServiceUrlConfigurer.EnsureConnected(this, webServiceUrl);

            try
            {

                // Asterisks are stripped from the key before encoding, so "ABC*DEF" is sent as
                // "ABCDEF".
                activationKey = SelfHolder359.Replace(activationKey, "*", "");


                string activationKey_;
                // Deletion always encodes with the service key, unlike activation, which uses the
                // computer key.
                activationKey_ = XmlEncryptor.EncodeActivationKey(wsUtils, activationKey, ServiceCredentialProvider.GetServiceKey(wsUtils), encryptionEncoding);
                string rootCaption = StringResolver.GetErrorMessage(47513);
                // History-table deletes never go through the multiple-activations path, whatever
                // the caller passed.
                if (historyTable)
                {
                    multipleActivationsKey = false;
                }

                bool isHostedService = ServiceReachabilityChecker.IsValidServiceUrl(this, webServiceUrl);
                if (isHostedService)
                {

                    if (multipleActivationsKey)
                    {
                        // Hosted multiple-activation deletes pass computerID and computerKey;
                        // single-license deletes send only the key and the history flag.
                        response = HostedDeleteMultipleActivationsCall.Invoke(this, ServiceUrlResolver.ResolveServiceUrl(this, webServiceUrl),
                            rootCaption, activationKey_, computerID, computerKey, historyTable);
                    }
                    else
                    {

                        if (historyTable)
                        {
                            // Because historyTable forces multipleActivationsKey to false, this
                            // branch is the only way history records are deleted on the hosted
                            // path.
                            response = RequestFormatter.DeleteLiveLicense(this, ServiceUrlResolver.ResolveServiceUrl(this, webServiceUrl),
                                activationKey_, computerID);
                        }
                        else
                        {
                            response = HostedDeleteLicenseCall.Invoke(this, ServiceUrlResolver.ResolveServiceUrl(this, webServiceUrl),
                                rootCaption, activationKey_, historyTable);
                        }
                    }
                }
                else
                {

                    QlmService servicePort = ServiceClientFactory.CreateServiceClient(this, webServiceUrl, SoapExtensionProvider.GetProxyConfig(this), enableSoapExtension);

                    if (multipleActivationsKey)
                    {

                        // Only the web-service client path rejects a blank computerID; the hosted
                        // multiple-activations call passes it on unchecked.
                        bool computerIDIsEmpty = StringChecks.IsNullOrWhiteSpace(computerID);
                        if (computerIDIsEmpty)
                        {
                            // The result code -500 lets callers parse this local rejection the
                            // same way as a server reply.
                            response = "<return Result=\"-500\"><description xmlns:xsi=\"http:&#47;&#47;www.w3.org&#47;2001&#47;XMLSchema-instance\" xsi:type=\"xsd:string\">The computerID argument can't be an empty string.</description><helpUrl xmlns:xsi=\"http:&#47;&#47;www.w3.org&#47;2001&#47;XMLSchema-instance\" xsi:type=\"xsd:string\">http:&#47;&#47;faq.licensing-help.example&#47;40</helpUrl></return>";
                            // Returns before the response parse at the end, so a blank computerID
                            // always yields false.
                            return false;
                        }
                        response = DeleteMultipleActivationsResponseReader.Read(DeleteMultipleActivationsRequestSender.Send(servicePort, QlmWebServiceUtils.soapExtension,
                            rootCaption, activationKey_, computerID, computerKey, historyTable)).result;
                    }
                    else
                    {
                        if (historyTable)
                        {
                            response = ResponseParser.Read(RequestBuilder.Send(servicePort, QlmWebServiceUtils.soapExtension,
                                activationKey_, computerID)).result;
                        }
                        else
                        {
                            response = DeleteLiveLicenseExResponseReader.Read(DeleteLiveLicenseExRequestSender.Send(servicePort, QlmWebServiceUtils.soapExtension,
                                rootCaption, activationKey_, historyTable)).result;
                        }

                    }
                }


            }
            catch (WebException exp)
            {
                response = ErrorResponseBuilder.BuildWebErrorMessage(this, ErrorContextProvider.GetErrorContext(), exp, webServiceUrl);
            }

            ILicenseInfo lic = LicenseInfoFactory.CreateEmptyLicenseInfo();
            string releaseHelpUrl = string.Empty;

            // The method reports true only when the parsed response carries a success code; empty
            // or error responses give false.
            bool issueLicenseReturnCode = ResponseResultParser.ParseLicenseInfo(this, response, ref lic, ref releaseHelpUrl);
            if (issueLicenseReturnCode)
            {
                result = true;
            }

            return result;
        }

        #endregion Web Service
    }
}
#pragma warning restore 1591
