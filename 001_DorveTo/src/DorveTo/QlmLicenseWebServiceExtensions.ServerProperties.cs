/*
 * Extension methods on QlmLicense, each of which calls one named web-service operation through the
 * shared InvokeWebService helper and returns the response string. Arguments are passed as
 * name/value tuples. Several methods also read data back out of the response. The provider lists
 * go through ParseStringCollectionResponse. The order counts and the session token are taken from
 * the result element via ExtractResultElement and FindResultElement. In each of these, the ref
 * argument is written only when a value is actually found, so the caller's previous value survives
 * an empty or unparseable response.
 */
using System;
using System.Collections.Specialized;
using System.Xml.Linq;

namespace DorveTo
{
    public static partial class QlmLicenseWebServiceExtensions
    {
        /// <summary>
        /// The operation name is a string literal handed straight to InvokeWebService, so renaming
        /// this method does not change which operation is called; the literal must be edited
        /// separately.
        /// </summary>
        public static string UploadServerProperties(this QlmLicense instance, string webServiceUrl, string ePropertiesXml)
        {
            return InvokeWebService(instance, webServiceUrl, "UploadServerProperties",
                    ("ePropertiesXml", ePropertiesXml));
        }
        public static string UploadServerPropertiesEx(this QlmLicense instance, string webServiceUrl, string ePropertiesXml)
        {
            return InvokeWebService(instance, webServiceUrl, "UploadServerPropertiesEx",
                    ("ePropertiesXml", ePropertiesXml));
        }

        public static string SetServerProperties(this QlmLicense instance, string webServiceUrl, string ePropertiesXml)
        {
            return InvokeWebService(instance, webServiceUrl, "SetServerProperties",
                    ("ePropertiesXml", ePropertiesXml));
        }
        public static string SetServerProperty(this QlmLicense instance, string webServiceUrl, string ePropertyName, string propertyCategory, string value)
        {
            return InvokeWebService(instance, webServiceUrl, "SetServerProperty",
                    ("ePropertyName", ePropertyName), ("propertyCategory", propertyCategory), ("value", value));
        }
        /// <summary>
        /// The bool, int and DateTime arguments go into the tuples unconverted, so how they are
        /// formatted for the call is decided entirely inside InvokeWebService.
        /// </summary>
        public static string ArchiveLicenses(this QlmLicense instance, string webServiceUrl, 
            string eActivationKeys, bool revoked, bool expiredTrials, int expiredDays, DateTime from, DateTime to, bool simulate)
        {
            return InvokeWebService(instance, webServiceUrl, "ArchiveLicenses",
                    ("eActivationKeys", eActivationKeys), ("revoked", revoked), ("expiredTrials", expiredTrials), ("expiredDays", expiredDays), 
                    ("from", from), ("to", to), ("simulate", simulate));
        }
        public static string UnarchiveLicenses(this QlmLicense instance, string webServiceUrl, string eActivationKeys)
        {
            return InvokeWebService(instance, webServiceUrl, "UnarchiveLicenses",
                    ("eActivationKeys", eActivationKeys));
        }
        public static string GetGenericEmailProviders(this QlmLicense instance, string webServiceUrl,
                     ref string[] genericEmailProviders)
        {
            string result = InvokeWebService(instance, webServiceUrl, "GetGenericEmailProviders");
            StringCollection providers = null;
            // ParseStringCollectionResponse also rewrites result through its out parameter, so the
            // string returned below is whatever it hands back, not necessarily the raw response
            // from the call above.
            if (ParseStringCollectionResponse(result, StringTable.GetErrorMessage(93125), out providers, out result))
            {
                // The array is allocated only on a successful parse; otherwise
                // genericEmailProviders keeps whatever the caller passed in, which may be null. It
                // is sized to match the collection, so with three providers CopyTo fills indices 0
                // to 2 exactly.
                genericEmailProviders = new string[providers.Count];
                providers.CopyTo(genericEmailProviders, 0);
            }
            return result;
        }

        public static string GetBannedEmailProviders(this QlmLicense instance, string webServiceUrl,
                        ref string[] bannedEmailProviders)
        {
            string result = InvokeWebService(instance, webServiceUrl, "GetBannedEmailProviders");
            StringCollection providers = null;
            // Same pattern as the generic-provider method, differing only in the operation name
            // and the string-table entry passed to the parser.
            if (ParseStringCollectionResponse(result, StringTable.GetErrorMessage(93079), out providers, out result))
            {
                bannedEmailProviders = new string[providers.Count];
                providers.CopyTo(bannedEmailProviders, 0);
            }
            return result;
        }
        public static string GetNonInstalledOrdersCountEx(this QlmLicense instance, string webServiceUrl,
                string eFilter, ref int nonInstalledOrdersCount)
        {
            string result = InvokeWebService(instance, webServiceUrl, "GetNonInstalledOrdersCountEx",
                    ("eFilter", eFilter));
            XElement response = ExtractResultElement(result);
            if (response != null)
            {
                // Two candidate element names are supplied, so the count is found under whichever
                // one FindResultElement matches.
                XElement countElement = FindResultElement(response,
                    new string[] { StringTable.GetErrorMessage(93021), StringTable.GetErrorMessage(92997) });
                int count = 0;
                // Both checks must pass before the ref is written. A missing element or
                // non-numeric text such as "abc" leaves nonInstalledOrdersCount untouched instead
                // of setting it to 0, so the caller cannot tell that case apart from an unchanged
                // count.
                if (countElement != null && int.TryParse(countElement.Value, out count))
                {
                    nonInstalledOrdersCount = count;
                }
            }
            return result;
        }
        public static string GetNonInstalledOrdersCount(this QlmLicense instance, string webServiceUrl, int licenseModel,
            DateTime minDate, DateTime maxDate, ref int nonInstalledOrdersCount)
        {
            string result = InvokeWebService(instance, webServiceUrl, "GetNonInstalledOrdersCount",
                    ("licenseModel", licenseModel), ("minDate", minDate), ("maxDate", maxDate));
            XElement response = ExtractResultElement(result);
            if (response != null)
            {
                // Uses the same lookup-and-parse steps as the filtered variant above, but with its
                // own pair of candidate names.
                XElement countElement = FindResultElement(response,
                    new string[] { StringTable.GetErrorMessage(92871), StringTable.GetErrorMessage(92911) });
                int count = 0;
                if (countElement != null && int.TryParse(countElement.Value, out count))
                {
                    nonInstalledOrdersCount = count;
                }
            }
            return result;
        }

        public static string CheckOutForOfflineUsage(this QlmLicense instance, string webServiceUrl, string eActivationKey,
             string computerID, DateTime offlineExpiryDate)
        {
            return InvokeWebService(instance, webServiceUrl, "CheckOutForOfflineUsage",
                    ("eActivationKey", eActivationKey), ("computerID", computerID), ("offlineExpiryDate", offlineExpiryDate));
        }
        /// <summary>
        /// Unlike MobileAppLogin, this returns only the raw response and extracts nothing from it.
        /// </summary>
        public static string LogIn(this QlmLicense instance, string webServiceUrl, string userName,
                string ePassword)
        {
            return InvokeWebService(instance, webServiceUrl, "LogIn",
                    ("userName", userName), ("ePassword", ePassword));
        }
        public static string MobileAppLogin(this QlmLicense instance, string webServiceUrl, string userName,
                string ePassword, string deviceId, string deviceName, bool forceLogin, ref string sessionToken)
        {
            string result = InvokeWebService(instance, webServiceUrl, "MobileAppLogin",
                    ("userName", userName), ("ePassword", ePassword), ("deviceId", deviceId), ("deviceName", deviceName), ("forceLogin", forceLogin));
            XElement response = ExtractResultElement(result);
            if (response != null)
            {
                XElement tokenElement = FindResultElement(response,
                    new string[] { StringTable.GetErrorMessage(92669), StringTable.GetErrorMessage(92654), StringTable.GetErrorMessage(92643), StringTable.GetErrorMessage(92573) });
                if (tokenElement != null)
                {
                    // The token is copied verbatim from the element text, so an element that is
                    // present but empty sets sessionToken to an empty string rather than leaving
                    // it unchanged.
                    sessionToken = tokenElement.Value;
                }
            }
            return result;
        }
    }
}
