/*
 * Asks a licence server to create activation keys for this licence's product and returns the
 * server's reply text through an out parameter. Every creation method follows the same order: show
 * the nag dialog, call ActivateWithWebService for the given URL, encrypt the email with the admin
 * key, then pick a transport with UseNetCoreServer. When it returns true, the call goes to
 * QlmLicenseWebServiceExtensions with the URL from GetWebServiceUrl. Otherwise a SOAP client from
 * CreateServiceWithEndpoint is awaited synchronously. Product ID and major and minor version are
 * always read from the instance, and a WebException is turned into error text by
 * ConstructErrorResponse. CreateFloatingLicenseKey adds no transport of its own and routes through
 * the Ex3 overload; a simulated-date property passes through to netLicenseMgr.
 */
using System;
using QlmIO;
using DorveTo.QlmWebService;

namespace DorveTo
{
    public partial class QlmLicense : IQlmLicense, IDisposable
    {
        /// <summary>
        /// The getter and setter only touch the enableFastPing field; none of the key-creation
        /// methods here read it.
        /// </summary>
        public bool EnableFastPing { get { return this.enableFastPing; } set { this.enableFastPing = value; } }
        /// <summary>
        /// The value lives in netLicenseMgr, not in this class, so reads always reflect whatever
        /// that manager currently holds.
        /// </summary>
        public DateTime SimulatedDateTime
        {
            get { return this.netLicenseMgr.SimulatedDateTime; }
            set
            {
                // Assigning DateTime.MinValue first runs ActivateWithWebService with an empty URL
                // and only then stores the value; any other date is stored without that call.
                if (value.Equals(DateTime.MinValue))
                    ActivateWithWebService(string.Empty);
                this.netLicenseMgr.SimulatedDateTime = value;
            }
        }

        /// <summary>
        /// A fixed mapping onto Ex3: one key, numSeats as ordinary seats, zero floating seats,
        /// multiple-activations key on, empty vendor and affiliate, maintenance and generic flags
        /// off. Ex3's response is handed back unchanged as results.
        /// </summary>
        public void CreateFloatingLicenseKey(string webServiceUrl, string email, string features, int numSeats, string qlmVersion, string userData1, System.DateTime expiryDate, int expiryDuration, out string results)
        {
            // Ex3 runs DisplayNagDialog and ActivateWithWebService again itself, so one call here
            // performs each of these steps twice.
            DisplayNagDialog();
            ActivateWithWebService(webServiceUrl);

            CreateActivationKeyWithExpiryDateEx3(webServiceUrl,
                                        email,
                                        features,
                                        1,
                                        numSeats,
                                        0,
                                        true,
                                        qlmVersion,
                                        string.Empty,
                                        userData1,
                                        string.Empty,
                                        expiryDate,
                                        expiryDuration,
                                        false,
                                        false,
                                        out results);
        }

        /// <summary>
        /// Features arrive as integer IDs and go to the server as an array; there is no expiry date
        /// in this form.
        /// </summary>
        public void CreateActivationKeyEx(
            string webServiceUrl,
            string email,
            int[] features,
            int numSeats,
            bool useMultipleActivationsKey,
            string qlmVersion,
            string vendor,
            string userData1,
            string affiliateID,
            out string response)
        {
            // When true the REST branch is taken; the value comes from UseNetCoreServer's test of
            // the URL, not from checking whether a server answers.
            bool serverIsOnline;
            string encryptedEmail;

            // Gives response a defined value before any work, so a caller sees an empty string
            // rather than stale text if neither branch writes it.
            response = string.Empty;
            // Both calls precede encryption and any server request in every creation method;
            // moving them after the request would send it before this licence is activated.
            DisplayNagDialog();
            ActivateWithWebService(webServiceUrl);

            // Only the email is encrypted, using the admin key and this instance's
            // encryptionEncoding; every other argument goes to the server as given.
            encryptedEmail = this.wsUtils.EncryptArguments(email, this.wsUtils.AdminEncryptionKey, this.encryptionEncoding);
            // The server URL decides the transport. A URL of the newer server goes through its
            // REST call. Otherwise a SOAP client is built with the enableSoapExtension setting and
            // used instead.
            serverIsOnline = UseNetCoreServer(webServiceUrl);

            if (serverIsOnline)
            {
                // The product and its version come from this licence's settings, not from the
                // arguments.
                response = QlmLicenseWebServiceExtensions.CreateActivationKey(this, GetWebServiceUrl(webServiceUrl),
                    encryptedEmail,
                    ProductID, MajorVersion, MinorVersion,
                    features,
                    numSeats,
                    useMultipleActivationsKey,
                    qlmVersion,
                    vendor,
                    userData1,
                    affiliateID);
            }
            else
            {
                // Only this SOAP branch is inside the try here, so an exception from encryption,
                // the URL test or the REST call leaves the method. The expiry-date overloads wrap
                // all of these steps instead.
                try
                {
                    // The client is built from the raw URL, while the REST branch passes the URL
                    // through GetWebServiceUrl first.
                    QlmService qlmSrv = CreateServiceWithEndpoint(webServiceUrl, GUID, enableSoapExtension);

                    // .Result blocks the calling thread until the SOAP call completes. The
                    // soapExtension value is always the first argument.
                    response = qlmSrv.CreateActivationKeyAsync(QlmWebServiceUtils.soapExtension,
                            encryptedEmail,
                            ProductID, MajorVersion, MinorVersion,
                            features,
                            numSeats,
                            useMultipleActivationsKey,
                            qlmVersion,
                            vendor,
                            userData1,
                            affiliateID).Result.response;
                }
                catch (System.Net.WebException ex)
                {
                    // The error text is built from the exception and the URL and replaces whatever
                    // response held.
                    response = ConstructErrorResponse(Resources.tcc, ex, webServiceUrl);
                }
            }
        }

        /// <summary>
        /// Same flow as CreateActivationKeyEx with an expiry date and expiry duration appended;
        /// both go to either transport unchanged.
        /// </summary>
        public void CreateActivationKeyWithExpiryDateEx(
            string webServiceUrl,
            string email,
            int[] features,
            int numSeats,
            bool useMultipleActivationsKey,
            string qlmVersion,
            string vendor,
            string userData1,
            string affiliateID,
            DateTime expiryDate,
            int expiryDuration,
            out string response)
        {
            QlmService qlmSrv;
            string encryptedEmail;
            bool serverIsOnline;

            response = string.Empty;
            DisplayNagDialog();
            ActivateWithWebService(webServiceUrl);

            // Here the try covers encryption, the transport choice and both server calls, so a
            // WebException from any of them ends in an error response instead of escaping.
            try
            {

                encryptedEmail = this.wsUtils.EncryptArguments(email, this.wsUtils.AdminEncryptionKey, this.encryptionEncoding);
                serverIsOnline = UseNetCoreServer(webServiceUrl);

                if (serverIsOnline)
                {
                    // The REST call takes the same arguments in the same order as the SOAP call
                    // below, so a change to one branch has to be mirrored in the other.
                    response = QlmLicenseWebServiceExtensions.CreateActivationKeyWithExpiryDate(this, GetWebServiceUrl(webServiceUrl),
                        encryptedEmail,
                        ProductID, MajorVersion, MinorVersion,
                        features,
                        numSeats,
                        useMultipleActivationsKey,
                        qlmVersion,
                        vendor,
                        userData1,
                        affiliateID,
                        expiryDate,
                        expiryDuration);

                }
                else
                {
                    // The SOAP client is created per call and not kept, so each key request builds
                    // its own endpoint.
                    qlmSrv = CreateServiceWithEndpoint(webServiceUrl, GUID, enableSoapExtension);

                    response = qlmSrv.CreateActivationKeyWithExpiryDateAsync(QlmWebServiceUtils.soapExtension,
                        encryptedEmail,
                        ProductID, MajorVersion, MinorVersion,
                        features,
                        numSeats,
                        useMultipleActivationsKey,
                        qlmVersion,
                        vendor,
                        userData1,
                        affiliateID,
                        expiryDate,
                        expiryDuration).Result.response;
                }
            }
            catch (System.Net.WebException ex)
            {
                // The response is the constructed error text, not an exception; callers must
                // inspect the string to detect failure.
                response = ConstructErrorResponse(Resources.tcc, ex, webServiceUrl);
            }
        }
        /// <summary>
        /// Features arrive as a string and are sent as given. The product and its version still
        /// come from this licence's settings.
        /// </summary>
        public void CreateActivationKeyWithExpiryDateEx2(string webServiceUrl,
            string email, string features, int numSeats, bool useMultipleActivationsKey, string qlmVersion,
            string vendor, string userData1, string affiliateID, System.DateTime expiryDate, int expiryDuration, out string response)
        {
            string encryptedEmail;
            bool serverIsOnline;
            QlmService qlmSrv;

            response = string.Empty;
            DisplayNagDialog();
            ActivateWithWebService(webServiceUrl);

            try
            {
                encryptedEmail = this.wsUtils.EncryptArguments(email, this.wsUtils.AdminEncryptionKey, this.encryptionEncoding);
                serverIsOnline = UseNetCoreServer(webServiceUrl);

                // The same transport choice as the other overloads; only the type of features
                // differs from the integer-array form.
                if (serverIsOnline)
                {
                    response = QlmLicenseWebServiceExtensions.CreateActivationKeyWithExpiryDateEx2(this, GetWebServiceUrl(webServiceUrl),
                        encryptedEmail,
                        ProductID, MajorVersion, MinorVersion,
                        features,
                        numSeats,
                        useMultipleActivationsKey,
                        qlmVersion,
                        vendor,
                        userData1,
                        affiliateID,
                        expiryDate,
                        expiryDuration);
                }
                else
                {
                    qlmSrv = CreateServiceWithEndpoint(webServiceUrl, GUID, enableSoapExtension);
                    // Argument positions match the REST call above one for one, with the
                    // soapExtension value prepended.
                    response = qlmSrv.CreateActivationKeyWithExpiryDateEx2Async(QlmWebServiceUtils.soapExtension, encryptedEmail, ProductID, MajorVersion, MinorVersion,
                        features, numSeats, useMultipleActivationsKey, qlmVersion, vendor, userData1, affiliateID, expiryDate, expiryDuration).Result.response;
                }
            }
            catch (System.Net.WebException ex)
            {
                // The same WebException handling as the other overloads; other exception types are
                // not caught here.
                response = ConstructErrorResponse(Resources.tcc, ex, webServiceUrl);
            }
        }
        /// <summary>
        /// Here features are a string. numKeysToCreate, numSeats and
        /// numFloatingSeats are forwarded separately, together with the maintenance and
        /// genericLicense flags.
        /// </summary>
        public void CreateActivationKeyWithExpiryDateEx3(
            string webServiceUrl,
            string email,
            string features,
            int numKeysToCreate,
            int numSeats,
            int numFloatingSeats,
            bool useMultipleActivationsKey,
            string qlmVersion,
            string vendor,
            string userData1,
            string affiliateID,
            DateTime expiryDate,
            int expiryDuration,
            bool maintenance,
            bool genericLicense,
            out string response)
        {
            QlmService qlmSrv;
            string encryptedEmail;
            bool serverIsOnline;

            // Empty until a branch assigns it, so the out value is set before the nag dialog and
            // activation run.
            response = string.Empty;
            DisplayNagDialog();
            ActivateWithWebService(webServiceUrl);

            try
            {
                // The encrypted email is computed once and used by whichever branch runs.
                encryptedEmail = this.wsUtils.EncryptArguments(email, this.wsUtils.AdminEncryptionKey, this.encryptionEncoding);

                serverIsOnline = UseNetCoreServer(webServiceUrl);

                if (serverIsOnline)
                {
                    // numKeysToCreate, numSeats and numFloatingSeats follow features in this
                    // order, and the two booleans close the list; swapping two adjacent int counts
                    // compiles silently and sends wrong numbers.
                    response = QlmLicenseWebServiceExtensions.CreateActivationKeyWithExpiryDateEx3(this, GetWebServiceUrl(webServiceUrl),
                        encryptedEmail,
                        ProductID,
                        MajorVersion,
                        MinorVersion,
                        features,
                        numKeysToCreate,
                        numSeats,
                        numFloatingSeats,
                        useMultipleActivationsKey,
                        qlmVersion,
                        vendor,
                        userData1,
                        affiliateID,
                        expiryDate,
                        expiryDuration,
                        maintenance,
                        genericLicense);
                }
                else
                {
                    // The GUID and the enableSoapExtension setting of this instance decide how the
                    // SOAP endpoint is configured.
                    qlmSrv = CreateServiceWithEndpoint(webServiceUrl, GUID, enableSoapExtension);
                    response = qlmSrv.CreateActivationKeyWithExpiryDateEx3Async(QlmWebServiceUtils.soapExtension,
                        encryptedEmail,
                        ProductID,
                        MajorVersion,
                        MinorVersion,
                        features,
                        numKeysToCreate,
                        numSeats,
                        numFloatingSeats,
                        useMultipleActivationsKey,
                        qlmVersion,
                        vendor,
                        userData1,
                        affiliateID,
                        expiryDate,
                        expiryDuration,
                        maintenance,
                        genericLicense).Result.response;
                }
            }
            catch (System.Net.WebException ex)
            {
                // The error text replaces the empty string set at the start.
                response = ConstructErrorResponse(Resources.tcc, ex, webServiceUrl);
            }
        }

        /// <summary>
        /// Identical to Ex3 except that a licence model is appended as the last argument.
        /// </summary>
        public void CreateActivationKeyWithExpiryDateEx4(
            string webServiceUrl,
            string email,
            string features,
            int numKeysToCreate,
            int numSeats,
            int numFloatingSeats,
            bool useMultipleActivationsKey,
            string qlmVersion,
            string vendor,
            string userData1,
            string affiliateID,
            DateTime expiryDate,
            int expiryDuration,
            bool maintenance,
            bool genericLicense,
            ELicenseModel licenseModel,
            out string response)
        {
            QlmService qlmSrv;
            string encryptedEmail;
            bool serverIsOnline;

            response = string.Empty;
            DisplayNagDialog();
            // Activation for the URL happens before the email is encrypted, as in every creation
            // method.
            ActivateWithWebService(webServiceUrl);

            try
            {
                encryptedEmail = this.wsUtils.EncryptArguments(email, this.wsUtils.AdminEncryptionKey, this.encryptionEncoding);
                serverIsOnline = UseNetCoreServer(webServiceUrl);

                if (serverIsOnline)
                {
                    // The enum is cast to int, so the server receives its numeric value;
                    // renumbering ELicenseModel members changes what is sent without any compile
                    // error.
                    response = QlmLicenseWebServiceExtensions.CreateActivationKeyWithExpiryDateEx4(this, GetWebServiceUrl(webServiceUrl),
                        encryptedEmail,
                        ProductID,
                        MajorVersion,
                        MinorVersion,
                        features,
                        numKeysToCreate,
                        numSeats,
                        numFloatingSeats,
                        useMultipleActivationsKey,
                        qlmVersion,
                        vendor,
                        userData1,
                        affiliateID,
                        expiryDate,
                        expiryDuration,
                        maintenance,
                        genericLicense,
                        (int)licenseModel);
                }
                else
                {
                    qlmSrv = CreateServiceWithEndpoint(webServiceUrl, GUID, enableSoapExtension);
                    // Same argument list as the REST call, licence model included as an int.
                    response = qlmSrv.CreateActivationKeyWithExpiryDateEx4Async(QlmWebServiceUtils.soapExtension,
                        encryptedEmail,
                        ProductID,
                        MajorVersion,
                        MinorVersion,
                        features,
                        numKeysToCreate,
                        numSeats,
                        numFloatingSeats,
                        useMultipleActivationsKey,
                        qlmVersion,
                        vendor,
                        userData1,
                        affiliateID,
                        expiryDate,
                        expiryDuration,
                        maintenance,
                        genericLicense,
                        (int)licenseModel).Result.response;
                }
            }
            catch (System.Net.WebException ex)
            {
                // Built from the exception and the URL, as in the other overloads.
                response = ConstructErrorResponse(Resources.tcc, ex, webServiceUrl);
            }
        }

        /// <summary>
        /// Integer feature IDs are passed straight through here. This overload also forwards a
        /// free-text comment. The string
        /// argument before the number is always empty.
        /// </summary>
        public void CreateActivationKeyWithExpiryDateEx5(
            string webServiceUrl,
            string email,
            int[] features,
            int numKeysToCreate,
            int numSeats,
            int numFloatingSeats,
            bool useMultipleActivationsKey,
            string qlmVersion,
            string vendor,
            string userData1,
            string affiliateID,
            DateTime expiryDate,
            int expiryDuration,
            bool maintenance,
            bool genericLicense,
            ELicenseModel licenseModel,
            string comment,
            out string response)
        {
            QlmService qlmSrv;
            string encryptedEmail;
            bool serverIsOnline;

            // Starts empty like the other overloads, before the nag dialog and activation.
            response = string.Empty;
            DisplayNagDialog();
            ActivateWithWebService(webServiceUrl);

            try
            {
                // The email is encrypted with the admin key before either branch, so both
                // transports receive the same encrypted text.
                encryptedEmail = this.wsUtils.EncryptArguments(email, this.wsUtils.AdminEncryptionKey, this.encryptionEncoding);
                serverIsOnline = UseNetCoreServer(webServiceUrl);

                if (serverIsOnline)
                {
                    // This overload takes its arguments in a different order from Ex3 and
                    // Ex4: counts and flags come before qlmVersion, and features follows
                    // qlmVersion. Check positions rather than copying a neighbouring call.
                    response = QlmLicenseWebServiceExtensions.IssueActivationKeyEx3(this, GetWebServiceUrl(webServiceUrl),
                        encryptedEmail,
                        ProductID,
                        MajorVersion,
                        MinorVersion,
                        numKeysToCreate,
                        numSeats,
                        numFloatingSeats,
                        maintenance,
                        genericLicense,
                        useMultipleActivationsKey,
                        qlmVersion,
                        features,
                        userData1,
                        affiliateID,
                        expiryDate,
                        expiryDuration,
                        string.Empty,
                        0,
                        comment,
                        (int)licenseModel);
                }
                else
                {
                    qlmSrv = CreateServiceWithEndpoint(webServiceUrl, GUID, enableSoapExtension);
                    // This SOAP call passes -1 where the REST call above passes 0 in the same
                    // position, and it reads the reply's results member rather than response.
                    response = qlmSrv.IssueActivationKeyEx3Async(QlmWebServiceUtils.soapExtension,
                        encryptedEmail,
                        ProductID,
                        MajorVersion,
                        MinorVersion,
                        numKeysToCreate,
                        numSeats,
                        numFloatingSeats,
                        maintenance,
                        genericLicense,
                        useMultipleActivationsKey,
                        qlmVersion,
                        features,
                        userData1,
                        affiliateID,
                        expiryDate,
                        expiryDuration,
                        string.Empty,
                        -1,
                        comment,
                        (int)licenseModel).Result.results;
                }
            }
            catch (System.Net.WebException ex)
            {
                // Any WebException from encryption, the transport choice or either call ends here
                // as error text.
                response = ConstructErrorResponse(Resources.tcc, ex, webServiceUrl);
            }
        }
    }
}
