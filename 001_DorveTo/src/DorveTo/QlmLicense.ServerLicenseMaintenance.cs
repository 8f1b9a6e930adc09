/*
 * Client-side license maintenance calls to a licensing web service, covering history deletion, key
 * validation and activation, license file retrieval, illegal-computer cleanup and adding
 * customers. Each history, validation, file and illegal-computer method first runs
 * DisplayNagDialog and ActivateWithWebService with the caller's URL. UseNetCoreServer then picks
 * one of two transports: the static QlmLicenseWebServiceExtensions calls, given the URL from
 * GetWebServiceUrl, or a legacy QlmService SOAP client built by CreateServiceWithEndpoint and
 * waited on with Result. A WebException is turned into a response string by
 * ConstructErrorResponse. The deletion and illegal-computer methods then decide their return value
 * with ParseResults. The AddUser overloads only build or forward customer data down to AddUserEx3.
 */
using DorveTo.QlmWebService;
using System;
using System.Net;                // for WebException

namespace DorveTo
{
    public partial class QlmLicense : IQlmLicense, IDisposable
    {
        /// <summary>
        /// Removes an activation record from the server's history table and returns true only when
        /// ParseResults accepts the server's reply. The raw reply, or the error text on failure, is
        /// always passed back through response so the caller can show it.
        /// </summary>
        public bool DeleteLicenseFromHistory(string webServiceUrl, string activationKey, string computerID, out string response)
        {
            var retVal = false;
            response = string.Empty;

            DisplayNagDialog();
            ActivateWithWebService(webServiceUrl);

            try
            {
                // clean up the key
                activationKey = activationKey.Replace(StringResolver.GetErrorMessage(47411), "");

                // Admin operations encrypt the key with AdminEncryptionKey. The validation and
                // file methods below use CommunicationEncryptionKey instead.
                var encActvKeyCode = wsUtils.EncryptArguments(activationKey, wsUtils.AdminEncryptionKey, encryptionEncoding);
                // UseNetCoreServer decides the transport for the whole call, and every method in
                // this class that makes a request branches on it the same way.
                bool newSoapVersion = UseNetCoreServer(webServiceUrl);

                if (newSoapVersion)
                {
                    // The new API is given the URL as rewritten by GetWebServiceUrl, while the
                    // legacy client receives the caller's URL unchanged.
                    response = QlmLicenseWebServiceExtensions.DeleteLicenseFromHistoryTable(
                        this,
                        GetWebServiceUrl(webServiceUrl),
                        encActvKeyCode,
                        computerID);
                }
                else
                {
                    QlmService client = CreateServiceWithEndpoint(webServiceUrl, GUID, enableSoapExtension);
                    // Result blocks the calling thread until the SOAP call completes. The server's
                    // text is read from the result member of the returned object.
                    var soapResult = client.DeleteLicenseFromHistoryTableAsync(QlmWebServiceUtils.soapExtension, encActvKeyCode, computerID).Result;
                    response = soapResult.result;
                }
            }
            catch (WebException e)
            {
                // The error text built here still goes through ParseResults below, so the method
                // returns false unless ParseResults accepts it.
                response = ConstructErrorResponse(Resources.tcc, e, webServiceUrl);
            }

            ILicenseInfo licenseInfo = new LicenseInfo();
            string strResult = string.Empty;

            // ParseResults fills licenseInfo and strResult, but only its boolean result is kept.
            // Both filled values are discarded when the method returns.
            bool flag = ParseResults(response, ref licenseInfo, ref strResult);
            if (flag)
                retVal = true;

            return retVal;
        }

        /// <summary>
        /// Same flow as DeleteLicenseFromHistory, with licenseID passed through to the Ex
        /// endpoints. The key is cleaned with the text from resolver entry 47359 rather than 47411.
        /// </summary>
        public bool DeleteLicenseFromHistoryEx(string webServiceUrl, string activationKey, string computerID, int licenseID, out string response)
        {
            var retVal = false;
            response = string.Empty;

            DisplayNagDialog();
            ActivateWithWebService(webServiceUrl);

            try
            {
                activationKey = activationKey.Replace(StringResolver.GetErrorMessage(47359), "");

                var encActvKeyCode = wsUtils.EncryptArguments(activationKey, wsUtils.AdminEncryptionKey, encryptionEncoding);
                bool newSoapVersion = UseNetCoreServer(webServiceUrl);

                if (newSoapVersion)
                {
                    // licenseID is sent as the last argument on both transports.
                    response = QlmLicenseWebServiceExtensions.DeleteLicenseFromHistoryTableEx(
                        this,
                        GetWebServiceUrl(webServiceUrl),
                        encActvKeyCode,
                        computerID,
                        licenseID);
                }
                else
                {
                    QlmService client = CreateServiceWithEndpoint(webServiceUrl, GUID, enableSoapExtension);
                    var soapResult = client.DeleteLicenseFromHistoryTableExAsync(QlmWebServiceUtils.soapExtension, encActvKeyCode, computerID, licenseID).Result;

                    response = soapResult.result;
                }
            }
            catch (WebException e)
            {
                response = ConstructErrorResponse(Resources.tcc, e, webServiceUrl);
            }

            ILicenseInfo licenseInfo = new LicenseInfo();
            string strResult = string.Empty;

            // As in DeleteLicenseFromHistory, the return value follows ParseResults and the parsed
            // license details are not kept.
            var ok = ParseResults(response, ref licenseInfo, ref strResult);
            if (ok)
                retVal = true;

            return retVal;
        }

        /// <summary>
        /// Sends the key and computer details to the server's ValidateLicenseKeyEx operation.
        /// Unlike the deletion methods, the reply is not parsed. The method returns true whenever
        /// either branch completes without a WebException, so a rejection from the server still
        /// yields true, and the caller must inspect response.
        /// </summary>
        public bool ValidateAndActivateLicenseOnServer(
            string webServiceUrl,
            string activationKey,
            string email,
            string computerKey,
            string computerID,
            string computerName,
            string qlmVersion,
            string userData1,
            string affiliateID,
            EComputerType computerType,
            out string response)
        {
            bool retVal = false;
            response = string.Empty;

            DisplayNagDialog();
            ActivateWithWebService(webServiceUrl);

            try
            {
                var encActvKeyCode = wsUtils.EncryptArguments(activationKey, wsUtils.CommunicationEncryptionKey, encryptionEncoding);

                bool newSoapVersion = UseNetCoreServer(webServiceUrl);
                // Both branches pass the same arguments in the same order. ProductID, MajorVersion
                // and MinorVersion come from this instance rather than from the parameters.
                if (newSoapVersion)
                {
                    // call new web service api
                    response = QlmLicenseWebServiceExtensions.ValidateLicenseKeyEx(
                        this,
                        GetWebServiceUrl(webServiceUrl),
                        activationKey,
                        computerKey,
                        computerID,
                        computerName,
                        qlmVersion,
                        userData1,
                        affiliateID,
                        email,
                        ProductID,
                        MajorVersion,
                        MinorVersion,
                        true,
                        true);
                    // true here only means the server answered. It says nothing about whether the
                    // key was accepted.
                    retVal = true;
                }
                else
                {
                    QlmService client = CreateServiceWithEndpoint(webServiceUrl, GUID, enableSoapExtension);

                    response = client.ValidateLicenseKeyExAsync(
                        activationKey,
                        computerKey,
                        computerID,
                        computerName,
                        qlmVersion,
                        userData1,
                        affiliateID,
                        email,
                        ProductID,
                        MajorVersion,
                        MinorVersion,
                        true,
                        true).Result;
                    retVal = true;
                }
            }
            catch (WebException e)
            {
                // retVal is still false on this path, so a false return means the request failed
                // at the transport level.
                response = ConstructErrorResponse(Resources.tcc, e, webServiceUrl);
            }

            return retVal;
        }

        /// <summary>
        /// Variant of ValidateAndActivateLicenseOnServer that also sends aLogUserData1, placed
        /// right after userData1, and calls the Ex2 operations. The return rule is the same: true
        /// when a reply arrives, false after a WebException.
        /// </summary>
        public bool ValidateAndActivateLicenseOnServerEx(
            string webServiceUrl,
            string activationKey,
            string email,
            string computerKey,
            string computerID,
            string computerName,
            string qlmVersion,
            string userData1,
            string aLogUserData1,
            string affiliateID,
            EComputerType computerType,
            out string response)
        {
            bool retVal = false;
            response = string.Empty;

            DisplayNagDialog();
            ActivateWithWebService(webServiceUrl);

            try
            {
                var encActvKeyCode = wsUtils.EncryptArguments(activationKey, wsUtils.CommunicationEncryptionKey, encryptionEncoding);

                bool newSoapVersion = UseNetCoreServer(webServiceUrl);
                if (newSoapVersion)
                {
                    // call new web service api
                    response = QlmLicenseWebServiceExtensions.ValidateLicenseKeyEx2(
                        this,
                        GetWebServiceUrl(webServiceUrl),
                        activationKey,
                        computerKey,
                        computerID,
                        computerName,
                        qlmVersion,
                        userData1,
                        aLogUserData1,
                        affiliateID,
                        email,
                        ProductID,
                        MajorVersion,
                        MinorVersion,
                        true,
                        true);
                    retVal = true;
                }
                else
                {
                    QlmService client = CreateServiceWithEndpoint(webServiceUrl, GUID, enableSoapExtension);

                    response = client.ValidateLicenseKeyEx2Async(
                        activationKey,
                        computerKey,
                        computerID,
                        computerName,
                        qlmVersion,
                        userData1,
                        aLogUserData1,
                        affiliateID,
                        email,
                        ProductID,
                        MajorVersion,
                        MinorVersion,
                        true,
                        true).Result;
                    retVal = true;
                }
            }
            catch (WebException e)
            {
                response = ConstructErrorResponse(Resources.tcc, e, webServiceUrl);
            }

            return retVal;
        }

        /// <summary>
        /// Requests a license file for the given key and computer. The server's string is returned
        /// unparsed in response, and the method returns true whenever the call completes without a
        /// WebException.
        /// </summary>
        public bool GetLicenseFile(
            string webServiceUrl,
            string activationKey,
            string computerKey,
            string computerID,
            out string response)
        {
            bool retVal = false;
            response = string.Empty;

            DisplayNagDialog();
            ActivateWithWebService(webServiceUrl);

            try
            {
                var encActvKeyCode = wsUtils.EncryptArguments(activationKey, wsUtils.CommunicationEncryptionKey, encryptionEncoding);

                bool newSoapVersion = UseNetCoreServer(webServiceUrl);
                // The argument order matches ValidateLicenseKeyEx minus the name, version, user
                // and email fields.
                if (newSoapVersion)
                {
                    // call new web service api
                    response = QlmLicenseWebServiceExtensions.GetLicenseFile(
                        this,
                        GetWebServiceUrl(webServiceUrl),
                        activationKey,
                        computerKey,
                        computerID,
                        ProductID,
                        MajorVersion,
                        MinorVersion,
                        true,
                        true);
                    retVal = true;
                }
                else
                {
                    QlmService client = CreateServiceWithEndpoint(webServiceUrl, GUID, enableSoapExtension);

                    response = client.GetLicenseFileAsync(
                        activationKey,
                        computerKey,
                        computerID,
                        ProductID,
                        MajorVersion,
                        MinorVersion,
                        true,
                        true).Result;
                    retVal = true;
                }
            }
            catch (WebException e)
            {
                response = ConstructErrorResponse(Resources.tcc, e, webServiceUrl);
            }

            return retVal;
        }

        /// <summary>
        /// Deletes a flagged computer record by its numeric id and returns the ParseResults verdict
        /// on the reply.
        /// </summary>
        public bool DeleteIllegalComputer(string webServiceUrl, long id, out string response)
        {
            bool retVal = false;
            response = string.Empty;

            DisplayNagDialog();
            ActivateWithWebService(webServiceUrl);

            // The id is sent as its decimal text, so id 42 is encrypted as "42", using the admin
            // key.
            var encComputerID = wsUtils.EncryptArguments(id.ToString(), wsUtils.AdminEncryptionKey, encryptionEncoding);

            bool newSoapVersion = UseNetCoreServer(webServiceUrl);
            if (newSoapVersion)
            {
                response = QlmLicenseWebServiceExtensions.DeleteIllegalComputer(
                    this,
                    GetWebServiceUrl(webServiceUrl),
                    encComputerID);
            }
            else
            {
                // The WebException handling covers only the legacy client here. The new-API call
                // above sits outside any try block.
                try
                {
                    var client = CreateServiceWithEndpoint(webServiceUrl, GUID, enableSoapExtension);
                    var soapResult = client.DeleteIllegalComputerAsync(QlmWebServiceUtils.soapExtension, encComputerID).Result;
                    response = soapResult.result;
                }
                catch (WebException e)
                {
                    response = ConstructErrorResponse(Resources.tcc, e, webServiceUrl);
                }
            }

            // Any exception while parsing replaces response with a formatted message that includes
            // the id and the exception text. retVal then stays false.
            try
            {
                ILicenseInfo licenseInfo = new LicenseInfo();
                string strResult = string.Empty;
                bool flag = ParseResults(response, ref licenseInfo, ref strResult);
                if (flag)
                    retVal = true;
            }
            catch (Exception e)
            {
                response = string.Format(StringResolver.GetErrorMessage(47287), id, e.Message);
            }

            return retVal;
        }

        /// <summary>
        /// Marks the flagged computer entry for this activation key and computer key as resolved on
        /// the server. It returns the ParseResults verdict, and the admin-encrypted key goes to
        /// both transports.
        /// </summary>
        public bool ResolveIllegalComputer(
            string webServiceUrl,
            string activationKey,
            string computerKey,
            out string response)
        {
            bool retVal = false;
            response = string.Empty;

            DisplayNagDialog();
            ActivateWithWebService(webServiceUrl);

            var encActvKeyCode = wsUtils.EncryptArguments(activationKey, wsUtils.AdminEncryptionKey, encryptionEncoding);

            try
            {
                // The outer try around both branches means any exception from the new-API call is
                // also caught, by the general handler at the end.
                if (UseNetCoreServer(webServiceUrl))
                {
                    // call new web service api
                    response = QlmLicenseWebServiceExtensions.ResolveIllegalComputer(
                        this,
                        GetWebServiceUrl(webServiceUrl),
                        encActvKeyCode,
                        computerKey);
                }
                else
                {
                    // The inner handler turns a legacy WebException into a response string, so
                    // parsing below still runs on that text.
                    try
                    {
                        QlmService client = CreateServiceWithEndpoint(webServiceUrl, GUID, enableSoapExtension);

                        // This branch sends the encoded key, as the new API branch does.
                        var soapResult = client.ResolveIllegalComputerAsync(QlmWebServiceUtils.soapExtension,
                            encActvKeyCode,
                            computerKey).Result;

                        response = soapResult.result;
                    }
                    catch (WebException e)
                    {
                        response = ConstructErrorResponse(Resources.tcc, e, webServiceUrl);
                    }
                }

                // see what server string response was
                ILicenseInfo licenseInfo = new LicenseInfo();
                // retVal becomes true only if ParseResults accepts the reply. A reply that
                // ParseResults does not accept leaves it false without changing response.
                string strResult = string.Empty;
                bool flag = ParseResults(response, ref licenseInfo, ref strResult);
                if (flag)
                    retVal = true;
            }
            catch (Exception e)
            {
                // On any other exception, response is overwritten with a message built from the
                // plain activation key and the exception text. The return value stays false.
                response = string.Format(StringResolver.GetErrorMessage(49064), activationKey, e.Message);
            }

            return retVal;
        }

        /// <summary>
        /// Convenience overload that adds a customer with no affiliate and with updating of an
        /// existing record enabled.
        /// </summary>
        public void AddUser(
            string webServiceUrl,
            string customerName,
            string customerEmail,
            string customerPhone,
            string customerFax,
            string customerMobile,
            string customerCompany,
            string customerAddress1,
            string customerAddress2,
            string customerCity,
            string customerState,
            string customerZip,
            string customerCountry,
            string customerIP,
            string customerNotes,
            bool includeInMailList,
            out string response)
        {
            // The empty string and true fill AddUserEx's affiliateID and updateIfExists
            // parameters.
            AddUserEx(
                webServiceUrl,
                customerName,
                customerEmail,
                customerPhone,
                customerFax,
                customerMobile,
                customerCompany,
                customerAddress1,
                customerAddress2,
                customerCity,
                customerState,
                customerZip,
                customerCountry,
                customerIP,
                customerNotes,
                includeInMailList,
                string.Empty,
                true,
                out response);
        }

        /// <summary>
        /// Packs the loose customer fields into a QlmCustomerInfo and hands it on. The fixed empty
        /// strings, the false flag and -1 passed to the constructor are the same for every customer
        /// added through this path, and the boolean result of AddUserEx2 is dropped.
        /// </summary>
        public void AddUserEx(
            string webServiceUrl,
            string customerName,
            string customerEmail,
            string customerPhone,
            string customerFax,
            string customerMobile,
            string customerCompany,
            string customerAddress1,
            string customerAddress2,
            string customerCity,
            string customerState,
            string customerZip,
            string customerCountry,
            string customerIP,
            string customerNotes,
            bool includeInMailList,
            string affiliateID,
            bool updateIfExists,
            out string response)
        {
            // The constructor takes state, country, IP, zip and city in a different order from this
            // method's parameters. Keep the order the constructor expects, or the fields will be
            // stored in the wrong columns.
            QlmCustomerInfo customerInfo = new QlmCustomerInfo(
                customerName,
                customerEmail,
                customerPhone,
                customerFax,
                customerMobile,
                customerCompany,
                customerAddress1,
                customerAddress2,
                customerState,
                customerCountry,
                customerIP,
                customerZip,
                customerCity,
                customerNotes,
                affiliateID,
                "",
                includeInMailList,
                false,
                -1,
                string.Empty,
                string.Empty,
                string.Empty,
                string.Empty);

            // The server call and its error handling happen in AddUserEx2. This method only
            // builds the customer record.
            AddUserEx2(webServiceUrl, customerInfo, updateIfExists, out response);
        }

        /// <summary>
        /// Forwards to AddUserEx3 with its extra boolean fixed to false. It returns AddUserEx3's
        /// result unchanged, and response comes back from that call as well.
        /// </summary>
        public bool AddUserEx2(string webServiceUrl, IQlmCustomerInfo customerInfo, bool updateIfExists, out string response)
        {
            return AddUserEx3(webServiceUrl, customerInfo, updateIfExists, false, out response);
        }
    }
}
