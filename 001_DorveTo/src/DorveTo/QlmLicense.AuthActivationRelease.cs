/*
 * Sends licensing requests to a license server: activation by authorization code, activation by
 * username and password, user authentication, release of an activation, and deletion of license
 * records. Each public method shows the nag dialog, prepares the connection with
 * ActivateWithWebService or RefreshWithWebService, and encrypts the sensitive argument with a key
 * from wsUtils and the instance's encryptionEncoding. UseNetCoreServer then chooses between the
 * hosted path, which goes through QlmLicenseWebServiceExtensions with the URL from
 * GetWebServiceUrl, and a SOAP client built by CreateServiceWithEndpoint. A WebException becomes
 * an error response through ConstructErrorResponse. Release and delete then pass the response to
 * ParseResults: release removes the local license file on success, and delete returns the outcome
 * as a bool.
 */
using System;
using System.IO;
using System.Net;
using System.Runtime.InteropServices;
using DorveTo.QlmWebService;

#pragma warning disable 1591
namespace DorveTo
{

    public partial class QlmLicense
    {

        #region Web Service

        /// <summary>
        /// Only the authorization code is encrypted; every other argument is sent as given. The
        /// SOAP call sends QlmProductInfo.Version and the detected computer type, while the hosted
        /// call sends the caller's qlmVersion, a computer type of 0, and an empty string when
        /// ApplicationVersion is null.
        /// </summary>
        public void ActivateLicenseByAuthorizationCodeEx2(string webServiceUrl, string authorizationCode, string computerID,
            string computerName, string qlmVersion, string userData1, string affiliateID, string email, bool incrementActivationCount, out string response)
        {

            // The out parameter is given a value before any call can throw, so a normal return
            // always yields at least an empty string.
            response = string.Empty;

            DisplayNagDialog();
            ActivateWithWebService(webServiceUrl);

            try
            {

                EComputerType computerType = GetComputerType();
                // The authorization code is encrypted with the communication key, the same key
                // that activation by basic authentication and user authentication use.
                string authorizationCode_ = wsUtils.EncryptArguments(authorizationCode, wsUtils.CommunicationEncryptionKey, encryptionEncoding);

                bool isHostedService = UseNetCoreServer(webServiceUrl);

                // A URL of the newer (hosted) server goes through the hosted call; any other goes
                // through the SOAP client.
                if (isHostedService == false)
                {
                    // Blocking on .Result makes the async SOAP call synchronous. A failed task
                    // surfaces as an AggregateException, which the WebException handler below does
                    // not catch.
                    QlmService servicePort = CreateServiceWithEndpoint(webServiceUrl, GUID, enableSoapExtension);

                    response = servicePort.ActivateKeyByAuthorizationCodeEx2Async(QlmWebServiceUtils.soapExtension,
                        authorizationCode_, computerID, computerName, ProductID, MajorVersion, MinorVersion, QlmProductInfo.Version,
                        userData1, affiliateID, (int)computerType, email, ApplicationVersion, incrementActivationCount).Result.response;
                    // The early return keeps the SOAP answer from being overwritten by the hosted
                    // call.
                    return;
                }

                response = QlmLicenseWebServiceExtensions.ActivateKeyByAuthorizationCodeEx2(this, GetWebServiceUrl(webServiceUrl),
                    authorizationCode_, computerID, computerName, ProductID, MajorVersion, MinorVersion,
                    qlmVersion, userData1, affiliateID, 0, email, ApplicationVersion ?? string.Empty, incrementActivationCount);
            }
            catch (WebException exp)
            {
                // Only a WebException is turned into a response here; any other exception leaves
                // the method.
                response = ConstructErrorResponse(Resources.tcc, exp, webServiceUrl);
            }

        }

        /// <summary>
        /// Only the password is encrypted; the username travels as given. Computer type and version
        /// are handled the same way as in activation by authorization code.
        /// </summary>
        public void ActivateLicenseByBasicAuthentication(string webServiceUrl, string username,
            string password, string computerID, string computerName, string qlmVersion,
            string userData1, string affiliateID, bool incrementActivationCount, out string response)
        {

            response = string.Empty;

            DisplayNagDialog();
            ActivateWithWebService(webServiceUrl);

            try
            {

                EComputerType computerType = GetComputerType();
                string password_ = wsUtils.EncryptArguments(password, wsUtils.CommunicationEncryptionKey, encryptionEncoding);

                bool isHostedService = UseNetCoreServer(webServiceUrl);

                if (isHostedService == false)
                {

                    QlmService servicePort = CreateServiceWithEndpoint(webServiceUrl, GUID, enableSoapExtension);

                    response = servicePort.ActivateKeyByBasicAuthenticationAsync(QlmWebServiceUtils.soapExtension,
                        username, password_, computerID, computerName, ProductID, MajorVersion, MinorVersion, QlmProductInfo.Version,
                        userData1, affiliateID, (int)computerType, ApplicationVersion, incrementActivationCount).Result.response;
                    return;
                }

                response = QlmLicenseWebServiceExtensions.ActivateKeyByBasicAuthentication(this, GetWebServiceUrl(webServiceUrl),
                    username, password_, computerID, computerName, ProductID, MajorVersion, MinorVersion,
                    qlmVersion, userData1, affiliateID, 0, ApplicationVersion ?? string.Empty, incrementActivationCount);
            }
            catch (WebException exp)
            {
                response = ConstructErrorResponse(Resources.tcc, exp, webServiceUrl);
            }
        }

        /// <summary>
        /// Unlike the activation methods, this calls RefreshWithWebService rather than
        /// ActivateWithWebService and sends no computer or product details, only the username and
        /// the encrypted password.
        /// </summary>
        public void AuthenticateUser(string webServiceUrl, string username,
            string password, out string response)
        {

            response = string.Empty;

            DisplayNagDialog();
            RefreshWithWebService(webServiceUrl);

            try
            {

                string password_ = wsUtils.EncryptArguments(password, wsUtils.CommunicationEncryptionKey, encryptionEncoding);

                bool isHostedService = UseNetCoreServer(webServiceUrl);

                if (isHostedService == false)
                {
                    QlmService servicePort = CreateServiceWithEndpoint(webServiceUrl, GUID, enableSoapExtension);
                    response = servicePort.AuthenticateUserAsync(QlmWebServiceUtils.soapExtension, username, password_).Result.response;
                    return;
                }

                response = QlmLicenseWebServiceExtensions.AuthenticateUser(this, GetWebServiceUrl(webServiceUrl), username, password_);

            }
            catch (WebException exp)
            {
                response = ConstructErrorResponse(Resources.tcc, exp, webServiceUrl);
            }
        }

        /// <summary>
        /// The ReleaseLicense overloads chain down to the full version, filling in defaults: an
        /// empty computerKey, logRelease true, useActivationCount false and adminMode false.
        /// </summary>
        public void ReleaseLicense(string webServiceUrl,
                string activationKey, string computerID, out string response)
        {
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

        /// <summary>
        /// The server answer is always passed to ParseResults afterwards, whichever path produced
        /// it, and also after a WebException has been turned into an error response.
        /// </summary>
        public void ReleaseLicense(string webServiceUrl,
            string activationKey, string computerID, string computerKey, bool logRelease, bool useActivationCount, bool adminMode, out string response)
        {

            response = string.Empty;

            DisplayNagDialog();
            ActivateWithWebService(webServiceUrl);

            try
            {

                // Key choice: adminMode takes the admin key and ignores any override; otherwise a
                // non-blank overrideEncryptionKey replaces the communication key. For example,
                // with adminMode false and overrideEncryptionKey set to whitespace, the
                // communication key is used.
                string encryptionKey = wsUtils.CommunicationEncryptionKey;
                if (adminMode)
                {

                    encryptionKey = wsUtils.AdminEncryptionKey;

                }else if (!string.IsNullOrWhiteSpace(overrideEncryptionKey))
                {
                    encryptionKey = overrideEncryptionKey;
                }

                string activationKey_ = wsUtils.EncryptArguments(activationKey, encryptionKey, encryptionEncoding);

                bool isHostedService = UseNetCoreServer(webServiceUrl);

                if (isHostedService)
                {

                    // The hosted path has no fallback and always calls ReleaseKeyEx4 with every
                    // flag.
                    response = QlmLicenseWebServiceExtensions.ReleaseKeyEx4(this, GetWebServiceUrl(webServiceUrl),
                        "1.0", activationKey_, computerID, computerKey, logRelease, useActivationCount, adminMode);
                }
                else
                {

                    QlmService servicePort = CreateServiceWithEndpoint(webServiceUrl, GUID, enableSoapExtension);

                    try
                    {
                        // ReleaseKeyEx4 is tried first because it is the only call that carries
                        // useActivationCount and adminMode.
                        response = servicePort.ReleaseKeyEx4Async(QlmWebServiceUtils.soapExtension,
                            "1.0", activationKey_, computerID, computerKey, logRelease, useActivationCount, adminMode).Result.result;
                    }
                    catch(AggregateException exp)
                    {

                        bool isMethodNotFound = false;

                        // The HRESULT of the wrapping AggregateException is compared with one
                        // fixed value. A match retries with ReleaseKeyEx2, which drops
                        // useActivationCount and adminMode; any other value leaves response empty.
                        int hr = Marshal.GetHRForException(exp);

                        isMethodNotFound = (hr == -2146233088);

                        if (isMethodNotFound)
                        {

                            response = servicePort.ReleaseKeyEx2Async(QlmWebServiceUtils.soapExtension,
                                "1.0", activationKey_, computerID, computerKey, logRelease).Result.result;

                        }
                    }
                }

            }
            catch (WebException exp)
            {
                response = ConstructErrorResponse(Resources.tcc, exp, webServiceUrl);
            }

            // ParseResults fills lic and releaseHelpUrl, but this method uses only the bool it
            // returns.
            ILicenseInfo lic = new LicenseInfo();
            string releaseHelpUrl = string.Empty;

            bool isReleaseLicenseReturnCode = ParseResults(response, ref lic, ref releaseHelpUrl);

            if (isReleaseLicenseReturnCode)
            {

                // The downloaded licence file is removed only when the server reports success and
                // licence files are downloaded, so a failed release never wipes the local license.
                bool isProductInstalled = DownloadLicenseFile;
                // The file at LicenseFilePath is deleted only when DownloadLicenseFile is set.
                if (isProductInstalled)
                {
                    string cleanupResult = null;
                    // A failure to delete the file is caught so that the release still completes;
                    // the exception message is kept only in a local variable.
                    try { File.Delete(LicenseFilePath); } catch (Exception ex) { cleanupResult = ex.Message; }
                }

            }

        }

        /// <summary>
        /// Always encrypts with the admin key, never the override or communication key, and returns
        /// true only when ParseResults reports success for the server answer.
        /// </summary>
        public bool DeleteLicense(string webServiceUrl,
            string activationKey, string computerID,
            string computerKey, bool multipleActivationsKey, bool historyTable,
            out string response)
        {

            bool result = false;
            response = string.Empty;

            DisplayNagDialog();
            ActivateWithWebService(webServiceUrl);

            try
            {

                // Asterisks are stripped before encryption, so "AB*CD" is sent as the encrypted
                // form of "ABCD". A null activationKey throws here, and the WebException handler
                // does not catch that.
                activationKey = activationKey.Replace("*", "");


                string activationKey_;
                activationKey_ = wsUtils.EncryptArguments(activationKey, wsUtils.AdminEncryptionKey, encryptionEncoding);
                // The caption text looked up through StringResolver is sent as the first argument
                // of the multiple-activations and plain delete calls.
                string rootCaption = StringResolver.GetErrorMessage(47513);
                if (historyTable)
                {
                    // The history table takes precedence: with both flags true, the request goes
                    // to the history-table delete instead of the multiple-activations delete.
                    multipleActivationsKey = false;
                }

                bool isHostedService = UseNetCoreServer(webServiceUrl);
                if (isHostedService)
                {

                    if (multipleActivationsKey)
                    {
                        response = QlmLicenseWebServiceExtensions.DeleteMultipleActivationsKeyLicenseEx(this, GetWebServiceUrl(webServiceUrl),
                            rootCaption, activationKey_, computerID, computerKey, historyTable);
                    }
                    else
                    {

                        if (historyTable)
                        {
                            response = QlmLicenseWebServiceExtensions.DeleteLicenseFromHistoryTable(this, GetWebServiceUrl(webServiceUrl),
                                activationKey_, computerID);
                        }
                        else
                        {
                            // historyTable is always false at this point, because the true case
                            // was handled in the branch above.
                            response = QlmLicenseWebServiceExtensions.DeleteLicense(this, GetWebServiceUrl(webServiceUrl),
                                rootCaption, activationKey_, historyTable);
                        }
                    }
                }
                else
                {

                    QlmService servicePort = CreateServiceWithEndpoint(webServiceUrl, GUID, enableSoapExtension);

                    if (multipleActivationsKey)
                    {

                        // Only the SOAP path checks this. A blank computerID returns a prebuilt
                        // -500 result without contacting the server and skips ParseResults; the
                        // hosted path sends the request anyway.
                        bool computerIDIsEmpty = string.IsNullOrWhiteSpace(computerID);
                        if (computerIDIsEmpty)
                        {
                            response = "<return Result=\"-500\"><description xmlns:xsi=\"http:&#47;&#47;www.w3.org&#47;2001&#47;XMLSchema-instance\" xsi:type=\"xsd:string\">The computerID argument can't be an empty string.</description><helpUrl xmlns:xsi=\"http:&#47;&#47;www.w3.org&#47;2001&#47;XMLSchema-instance\" xsi:type=\"xsd:string\">http:&#47;&#47;faq.licensing-help.example&#47;40</helpUrl></return>";
                            return false;
                        }
                        response = servicePort.DeleteMultipleActivationsKeyLicenseExAsync(QlmWebServiceUtils.soapExtension,
                            rootCaption, activationKey_, computerID, computerKey, historyTable).Result.result;
                    }
                    else
                    {
                        if (historyTable)
                        {
                            response = servicePort.DeleteLicenseFromHistoryTableAsync(QlmWebServiceUtils.soapExtension,
                                activationKey_, computerID).Result.result;
                        }
                        else
                        {
                            // As on the hosted path, historyTable is false here, so only the main
                            // license table is targeted.
                            response = servicePort.DeleteLicenseAsync(QlmWebServiceUtils.soapExtension,
                                rootCaption, activationKey_, historyTable).Result.result;
                        }

                    }
                }


            }
            catch (WebException exp)
            {
                response = ConstructErrorResponse(Resources.tcc, exp, webServiceUrl);
            }

            ILicenseInfo lic = new LicenseInfo();
            string releaseHelpUrl = string.Empty;

            // The same parsing as for a release. An error response built from a WebException
            // reaches this point too and ends up as false if ParseResults rejects it.
            bool issueLicenseReturnCode = ParseResults(response, ref lic, ref releaseHelpUrl);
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
