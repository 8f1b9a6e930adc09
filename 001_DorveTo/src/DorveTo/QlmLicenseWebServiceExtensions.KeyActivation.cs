/*
 * Wraps license web-service operations as extension methods on QlmLicense: validation, activation
 * by key, field, authorization code or credentials, user authentication, release and deletion.
 * Each method follows one path: it picks a lowercase operation name, pairs every argument with the
 * key the service expects in a fresh array of (name, object) tuples, and passes these with the
 * instance and URL to the class's InvokeWebService helper. The methods keep no state of their own
 * and do not parse or check the helper's reply; they return it to the caller as is.
 */
using DorveTo;

namespace DorveTo
{
    public static partial class QlmLicenseWebServiceExtensions
    {
        /// <summary>
        /// Sends an activation key and the computer's key, ID and name to "validatelicensekeyex2".
        /// Each of the fourteen keys is spelled exactly like its parameter, so renaming a parameter
        /// leaves the request unchanged, but editing a key string changes what the service
        /// receives.
        /// </summary>
        public static string ValidateLicenseKeyEx2(this QlmLicense instance,
                                                   string webServiceUrl,
                                                   string activationKey,
                                                   string computerKey,
                                                   string computerID,
                                                   string computerName,
                                                   string qlmVersion,
                                                   string userData1,
                                                   string aLogUserData1,
                                                   string affiliateID,
                                                   string email,
                                                   int productID,
                                                   int majorVersion,
                                                   int minorVersion,
                                                   bool oaep,
                                                   bool sign)
        {
            // The int and bool arguments are boxed into object as they stand. Turning productID,
            // majorVersion, oaep or sign into request text is left to InvokeWebService, so no
            // formatting happens here.
            string jsonReply = InvokeWebService(
                instance,
                webServiceUrl,
                "validatelicensekeyex2",
                new (string, object)[]
                {
                    ("activationKey", activationKey),
                    ("computerKey", computerKey),
                    ("computerID", computerID),
                    ("computerName", computerName),
                    ("qlmVersion", qlmVersion),
                    ("userData1", userData1),
                    ("aLogUserData1", aLogUserData1),
                    ("affiliateID", affiliateID),
                    ("email", email),
                    ("productID", productID),
                    ("majorVersion", majorVersion),
                    ("minorVersion", minorVersion),
                    ("oaep", oaep),
                    ("sign", sign)
                }
            );
            // Whatever the helper returns, including an error reply, goes back untouched. Callers
            // must inspect the string themselves to tell success from failure.
            return jsonReply;
        }


        /// <summary>
        /// Activates a key for one computer through "activatekeyforuserex5" with fifteen pairs. Two
        /// parameter names differ from their keys: eActivationKey is sent as "activationKey" and
        /// pcid as "computerID". enforceProductProperties is forwarded as a string, and
        /// incrementActivationCount and privacyConsent as booleans.
        /// </summary>
        public static string ActivateKeyForUserEx5(this QlmLicense instance,
                                                   string webServiceUrl,
                                                   string eActivationKey,
                                                   string email,
                                                   string pcid,
                                                   string computerName,
                                                   int productID,
                                                   int majorVersion,
                                                   int minorVersion,
                                                   string qlmVersion,
                                                   string userData1,
                                                   string affiliateID,
                                                   int computerType,
                                                   bool privacyConsent,
                                                   string clientVersion,
                                                   bool incrementActivationCount,
                                                   string enforceProductProperties)
        {
            // Keys follow the service's naming, not the parameters'. For example, a call with pcid
            // "PC-1" and eActivationKey "K1" puts ("computerID", "PC-1") and ("activationKey",
            // "K1") into the array.
            string jsonReply = InvokeWebService(
                instance,
                webServiceUrl,
                "activatekeyforuserex5",
                new (string, object)[]
                {
                    ("activationKey", eActivationKey),
                    ("email", email),
                    ("computerID", pcid),
                    ("computerName", computerName),
                    ("productID", productID),
                    ("majorVersion", majorVersion),
                    ("minorVersion", minorVersion),
                    ("qlmVersion", qlmVersion),
                    ("userData1", userData1),
                    ("affiliateID", affiliateID),
                    ("computerType", computerType),
                    ("privacyConsent", privacyConsent),
                    ("clientVersion", clientVersion),
                    ("incrementActivationCount", incrementActivationCount),
                    ("enforceProductProperties", enforceProductProperties)
                }
            );
            // The reply is returned without parsing, like the other methods.
            return jsonReply;
        }

        /// <summary>
        /// Activates a license located by a field name and value pair instead of an activation key,
        /// via "activatekeyfield". Every other key carries a "license-" prefix, and the casing
        /// differs: "license-productID" and "license-computerName" keep capitals, while
        /// "license-majorversion" or "license-qlmversion" are all lowercase.
        /// </summary>
        public static string ActivateKeyByField(this QlmLicense instance,
                                                string webServiceUrl,
                                                string eFieldName,
                                                string fieldValue,
                                                string email,
                                                string pcid,
                                                string computerName,
                                                int productID,
                                                int majorVersion,
                                                int minorVersion,
                                                string qlmVersion,
                                                string userData1,
                                                string affiliateID,
                                                int computerType)
        {
            // Keys are sent exactly as spelled here, so the mixed casing above must be kept as is.
            // Nothing in this method normalizes it. Unlike ActivateKeyForUserEx5, no
            // clientVersion, privacyConsent or incrementActivationCount is sent.
            string jsonReply = InvokeWebService(
                instance,
                webServiceUrl,
                "activatekeyfield",
                new (string, object)[]
                {
                    ("fieldName", eFieldName),
                    ("fieldValue", fieldValue),
                    ("license-email", email),
                    ("license-pcid", pcid),
                    ("license-computerName", computerName),
                    ("license-productID", productID),
                    ("license-majorversion", majorVersion),
                    ("license-minorversion", minorVersion),
                    ("license-qlmversion", qlmVersion),
                    ("license-userdata1", userData1),
                    ("license-affiliateid", affiliateID),
                    ("license-computertype", computerType)
                }
            );
            return jsonReply;
        }


        /// <summary>
        /// Requests an authorization code from "requestauthorizationcodeforactivation" using an
        /// email, a mobile value and a computer ID, along with the product and version numbers. No
        /// computer name is sent. The computer ID goes under the all-lowercase key "computerid",
        /// unlike the "computerID" used by the activation methods.
        /// </summary>
        public static string RequestAuthorizationCodeForActivation(this QlmLicense instance,
                                                                   string webServiceUrl,
                                                                   string eEmail,
                                                                   string mobile,
                                                                   string pcid,
                                                                   int productID,
                                                                   int majorVersion,
                                                                   int minorVersion)
        {
            // The mobile pair comes last in this array, although mobile is the second parameter.
            // The order of tuples is simply the order written, and the helper receives it as is.
            string jsonReply = InvokeWebService(
                instance,
                webServiceUrl,
                "requestauthorizationcodeforactivation",
                new (string, object)[]
                {
                    ("email", eEmail),
                    ("computerid", pcid),
                    ("productID", productID),
                    ("majorVersion", majorVersion),
                    ("minorVersion", minorVersion),
                    ("mobile", mobile),
                }
            );
            // Returns the service's reply string unchanged.
            return jsonReply;
        }

        /// <summary>
        /// Same request as RequestAuthorizationCodeForActivation, sent to
        /// "requestauthorizationcodeforactivationex" with two extra pairs: authProvider as an int
        /// and accessToken as a string.
        /// </summary>
        public static string RequestAuthorizationCodeForActivationEx(this QlmLicense instance,
                                                                     string webServiceUrl,
                                                                     string eEmail,
                                                                     string mobile,
                                                                     string pcid,
                                                                     int productID,
                                                                     int majorVersion,
                                                                     int minorVersion,
                                                                     int authProvider,
                                                                     string accessToken)
        {
            // Here mobile is placed second, right after email. The eight pairs keep the lowercase
            // "computerid" key of the non-Ex method.
            string jsonReply = InvokeWebService(
                instance,
                webServiceUrl,
                "requestauthorizationcodeforactivationex",
                new (string, object)[]
                {
                    ("email", eEmail),
                    ("mobile", mobile),
                    ("computerid", pcid),
                    ("productID", productID),
                    ("majorVersion", majorVersion),
                    ("minorVersion", minorVersion),
                    ("authProvider", authProvider),
                    ("accessToken", accessToken),
                }
            );
            return jsonReply;
        }

        /// <summary>
        /// Activates through "activatekeybyauthorizationcodeex2" with thirteen pairs. eAuthCode is
        /// sent under "authorizationCode" and pcid under "computerID". Unlike
        /// ActivateKeyForUserEx5, this request uses "appVersion" instead of "clientVersion" and
        /// sends no privacyConsent.
        /// </summary>
        public static string ActivateKeyByAuthorizationCodeEx2(this QlmLicense instance,
                                                               string webServiceUrl,
                                                               string eAuthCode,
                                                               string pcid,
                                                               string computerName,
                                                               int productID,
                                                               int majorVersion,
                                                               int minorVersion,
                                                               string qlmVersion,
                                                               string userData1,
                                                               string affiliateID,
                                                               int computerType,
                                                               string email,
                                                               string appVersion,
                                                               bool incrementActivationCount)

        {
            // email is forwarded alongside the authorization code. incrementActivationCount is
            // sent as a boolean, so the service decides whether this activation counts, not this
            // method.
            string jsonReply = InvokeWebService(
                instance,
                webServiceUrl,
                "activatekeybyauthorizationcodeex2",
                new (string, object)[]
                {
                    ("authorizationCode", eAuthCode),
                    ("computerID", pcid),
                    ("computerName", computerName),
                    ("productID", productID),
                    ("majorVersion", majorVersion),
                    ("minorVersion", minorVersion),
                    ("qlmVersion", qlmVersion),
                    ("userData1", userData1),
                    ("affiliateID", affiliateID),
                    ("computerType", computerType),
                    ("email", email),
                    ("appVersion", appVersion),
                    ("incrementActivationCount", incrementActivationCount)
                }
            );
            return jsonReply;
        }


        /// <summary>
        /// Activates using a username and password instead of a key or code, via
        /// "activatekeybybasicauthentication". ePwd is sent as "pwd" and pcid as "computerID".
        /// Compared with ActivateKeyByAuthorizationCodeEx2, the same computer, product and version
        /// keys are used, but no email is sent.
        /// </summary>
        public static string ActivateKeyByBasicAuthentication(this QlmLicense instance,
                                                              string webServiceUrl,
                                                              string username,
                                                              string ePwd,
                                                              string pcid,
                                                              string computerName,
                                                              int productID,
                                                              int majorVersion,
                                                              int minorVersion,
                                                              string qlmVersion,
                                                              string userData1,
                                                              string affiliateID,
                                                              int computerType,
                                                              string appVersion,
                                                              bool incrementActivationCount)

        {
            // The password goes into the array just like the other strings. This method adds no
            // handling of its own between the caller and InvokeWebService.
            string jsonReply = InvokeWebService(
                instance,
                webServiceUrl,
                "activatekeybybasicauthentication",
                new (string, object)[]
                {
                    ("username", username),
                    ("pwd", ePwd),
                    ("computerID", pcid),
                    ("computerName", computerName),
                    ("productID", productID),
                    ("majorVersion", majorVersion),
                    ("minorVersion", minorVersion),
                    ("qlmVersion", qlmVersion),
                    ("userData1", userData1),
                    ("affiliateID", affiliateID),
                    ("computerType", computerType),
                    ("appVersion", appVersion),
                    ("incrementActivationCount", incrementActivationCount)
                }
            );
            // The reply is returned unparsed.
            return jsonReply;
        }

        /// <summary>
        /// Sends only the "username" and "pwd" pairs, the same keys as
        /// ActivateKeyByBasicAuthentication, to "authenticateuser". No computer, product or version
        /// data is included.
        /// </summary>
        public static string AuthenticateUser(this QlmLicense instance,
                                               string webServiceUrl,
                                               string username,
                                               string ePwd)
        {
            // With just two pairs this is the smallest request here; its reply string is passed
            // straight back.
            string jsonReply = InvokeWebService(
                instance,
                webServiceUrl,
                "authenticateuser",
                new (string, object)[]
                {
                    ("username", username),
                    ("pwd", ePwd)
                }
            );
            return jsonReply;
        }


        /// <summary>
        /// Releases a license located by a field name and value pair through "releasekeyex4".
        /// Unlike ActivateKeyByField, these keys carry no "license-" prefix. eFieldValue is sent as
        /// "fieldValue", and the computer ID and key are also sent.
        /// </summary>
        public static string ReleaseKeyEx4(this QlmLicense instance,
                                           string webServiceUrl,
                                           string fieldName,
                                           string eFieldValue,
                                           string computerID,
                                           string computerKey,
                                           bool logRelease,
                                           bool useActivationCount,
                                           bool adminMode)
        {
            // logRelease, useActivationCount and adminMode are forwarded as raw booleans. Their
            // effect is decided by the service, since this method branches on none of them.
            string jsonReply = InvokeWebService(
                instance,
                webServiceUrl,
                "releasekeyex4",
                new (string, object)[]
                {
                    ("fieldName", fieldName),
                    ("fieldValue", eFieldValue),
                    ("computerID", computerID),
                    ("computerKey", computerKey),
                    ("logRelease", logRelease),
                    ("useActivationCount", useActivationCount),
                    ("adminMode", adminMode)
                }
            );
            return jsonReply;
        }

        /// <summary>
        /// Deletes a license located by field name and value through "deletelicense". The
        /// historyTable boolean goes along unchanged, and no computer data is sent.
        /// </summary>
        public static string DeleteLicense(this QlmLicense instance,
                                           string webServiceUrl,
                                           string fieldName,
                                           string eFieldValue,
                                           bool historyTable)
        {
            // Three pairs only; eFieldValue is sent under "fieldValue", as in ReleaseKeyEx4.
            string jsonReply = InvokeWebService(
                instance,
                webServiceUrl,
                "deletelicense",
                new (string, object)[]
                {
                    ("fieldName", fieldName),
                    ("fieldValue", eFieldValue),
                    ("historyTable", historyTable)
                }
            );
            return jsonReply;
        }

        /// <summary>
        /// Like DeleteLicense, but through "deletemultipleactivationskeylicenseex" and with the
        /// computer ID and key added. The computerId parameter, with a lowercase d, is sent under
        /// "computerID".
        /// </summary>
        public static string DeleteMultipleActivationsKeyLicenseEx(this QlmLicense instance,
                                                                   string webServiceUrl,
                                                                   string fieldName,
                                                                   string eFieldValue,
                                                                   string computerId,
                                                                   string computerKey,
                                                                   bool historyTable)
        {
            // The five pairs reuse the field and computer keys of ReleaseKeyEx4, plus historyTable
            // from DeleteLicense.
            string jsonReply = InvokeWebService(
                instance,
                webServiceUrl,
                "deletemultipleactivationskeylicenseex",
                new (string, object)[]
                {
                    ("fieldName", fieldName),
                    ("fieldValue", eFieldValue),
                    ("computerID", computerId),
                    ("computerKey", computerKey),
                    ("historyTable", historyTable)
                }
            );
            return jsonReply;
        }

        /// <summary>
        /// Removes an entry through "deletelicensefromhistorytable" by activation key and computer
        /// ID, not by a field pair. eActivationKey is sent as "activationKey".
        /// </summary>
        public static string DeleteLicenseFromHistoryTable(this QlmLicense instance,
                                                           string webServiceUrl,
                                                           string eActivationKey,
                                                           string computerID)
        {
            // The two pairs are the whole request; as with every method here, the helper's reply
            // is returned without inspection.
            string jsonReply = InvokeWebService(
                instance,
                webServiceUrl,
                "deletelicensefromhistorytable",
                new (string, object)[]
                {
                    ("activationKey", eActivationKey),
                    ("computerID", computerID)
                }
            );
            return jsonReply;
        }
    }
}
