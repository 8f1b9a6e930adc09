/*
 * Exposes named remote operations as extension methods on QlmLicense. Each method packs its
 * arguments into an array of (name, value) pairs and passes that array, the URL and the operation
 * name to InvokeWebService. Most return the string they get back unchanged.
 * GetFloatingLicenseLocation also reads an element from that reply into its ref argument. The last
 * three methods hand the reply to a parsing helper that fills a ref argument and overwrites the
 * returned string through an out parameter.
 */
using System;
using System.Xml.Linq;

namespace DorveTo
{
    public static partial class QlmLicenseWebServiceExtensions
    {
        /// <summary>
        /// The string in each tuple, not the C# parameter name, is what InvokeWebService receives
        /// as the argument's name. Renaming a parameter here changes nothing sent, but editing a
        /// tuple's string does.
        /// </summary>
        public static string ActivatePortalCALs(this QlmLicense instance, string webServiceUrl, string ePortalLicenseKeys)
        {
            string result = InvokeWebService(instance, webServiceUrl, "ActivatePortalCALs", new (string, object)[] {
                ("ePortalLicenseKeys", ePortalLicenseKeys) });

            return result;
        }

        /// <summary>
        /// productID, majorVersion and minorVersion travel as boxed int values in the object slot
        /// of their tuples. Turning them into text is left to InvokeWebService, and no range check
        /// is made here.
        /// </summary>
        public static string ActivateExtensionLicense(this QlmLicense instance, string webServiceUrl, string eLicenseKey, string extensionName, int productID, int majorVersion, int minorVersion, string publicKey)
        {
            string result = InvokeWebService(instance, webServiceUrl, "ActivateExtensionLicense", new (string, object)[] {
                ("eLicenseKey", eLicenseKey),
                ("extensionName", extensionName),
                ("productID", productID),
                ("majorVersion", majorVersion),
                ("minorVersion", minorVersion),
                ("publicKey", publicKey) });

            return result;
        }

        /// <summary>
        /// The pair list is identical in names and order to ActivateExtensionLicense, so a change
        /// to one list usually belongs in the other as well.
        /// </summary>
        public static string ValidateExtensionLicense(this QlmLicense instance, string webServiceUrl, string eLicenseKey, string extensionName, int productID, int majorVersion, int minorVersion, string publicKey)
        {
            string result = InvokeWebService(instance, webServiceUrl, "ValidateExtensionLicense", new (string, object)[] {
                ("eLicenseKey", eLicenseKey),
                ("extensionName", extensionName),
                ("productID", productID),
                ("majorVersion", majorVersion),
                ("minorVersion", minorVersion),
                ("publicKey", publicKey) });

            return result;
        }

        public static string AddLicenseSettingsTemplate(this QlmLicense instance, string webServiceUrl, string eTemplateName, string templateCategory, string licenseInfoXml)
        {
            string result = InvokeWebService(instance, webServiceUrl, "AddLicenseSettingsTemplate", new (string, object)[] {
                ("eTemplateName", eTemplateName),
                ("templateCategory", templateCategory),
                ("licenseInfoXml", licenseInfoXml) });

            return result;
        }

        /// <summary>
        /// Adds templateID as the second pair, after eTemplateName, compared with
        /// AddLicenseSettingsTemplate. Pairs follow the parameter order.
        /// </summary>
        public static string UpdateLicenseSettingsTemplate(this QlmLicense instance, string webServiceUrl, string eTemplateName, int templateID, string templateCategory, string licenseInfoXml)
        {
            string result = InvokeWebService(instance, webServiceUrl, "UpdateLicenseSettingsTemplate", new (string, object)[] {
                ("eTemplateName", eTemplateName),
                ("templateID", templateID),
                ("templateCategory", templateCategory),
                ("licenseInfoXml", licenseInfoXml) });

            return result;
        }

        /// <summary>
        /// Sends both the template name and its ID. Neither value is checked for null, empty or
        /// zero before the call.
        /// </summary>
        public static string DeleteLicenseSettingsTemplate(this QlmLicense instance, string webServiceUrl, string eTemplateName, int templateID)
        {
            string result = InvokeWebService(instance, webServiceUrl, "DeleteLicenseSettingsTemplate", new (string, object)[] {
                ("eTemplateName", eTemplateName),
                ("templateID", templateID) });

            return result;
        }

        public static string ValidateQlmDll(this QlmLicense instance, string webServiceUrl)
        {
            // Array.Empty returns a shared cached empty array, so no allocation is made.
            // InvokeWebService receives zero pairs rather than null.
            string result = InvokeWebService(instance, webServiceUrl, "ValidateQlmDll", Array.Empty<(string, object)>());

            return result;
        }

        /// <summary>
        /// recentOrdersPeriod and upcomingRenewalsPeriod are forwarded as given. Zero or negative
        /// periods are not rejected here.
        /// </summary>
        public static string GetDashboardInfoEx(this QlmLicense instance, string webServiceUrl, string eCustomSearch, int recentOrdersPeriod, int upcomingRenewalsPeriod, string affiliateID)
        {
            string result = InvokeWebService(instance, webServiceUrl, "GetDashboardInfoEx", new (string, object)[] {
                ("eCustomSearch", eCustomSearch),
                ("recentOrdersPeriod", recentOrdersPeriod),
                ("upcomingRenewalsPeriod", upcomingRenewalsPeriod),
                ("affiliateID", affiliateID) });

            return result;
        }

        public static string GetDashboardLicenseInfo(this QlmLicense instance, string webServiceUrl, string eActivationKey, string computerKey, string computerID)
        {
            string result = InvokeWebService(instance, webServiceUrl, "GetDashboardLicenseInfo", new (string, object)[] {
                ("eActivationKey", eActivationKey),
                ("computerKey", computerKey),
                ("computerID", computerID) });

            return result;
        }

        /// <summary>
        /// eventID and type are plain ints passed straight through. Nothing here limits them to a
        /// known set of values.
        /// </summary>
        public static string RemoteLogEvent(this QlmLicense instance, string webServiceUrl, string eSource, int eventID, int type, string category, string details)
        {
            string result = InvokeWebService(instance, webServiceUrl, "RemoteLogEvent", new (string, object)[] {
                ("eSource", eSource),
                ("eventID", eventID),
                ("type", type),
                ("category", category),
                ("details", details) });

            return result;
        }

        /// <summary>
        /// Sends the activation key and fills location from the reply's
        /// DorveTorary/FloatingLicenseLocation element. If the reply has no parsable root or
        /// lacks that element, location keeps the value the caller passed in, so callers should
        /// seed it with a value they can tell apart from a real location.
        /// </summary>
        public static string GetFloatingLicenseLocation(this QlmLicense instance, string webServiceUrl, string eActivationKey, ref string location)
        {
            string result = InvokeWebService(instance, webServiceUrl, "GetFloatingLicenseLocation", new (string, object)[] {
                ("eActivationKey", eActivationKey) });

            // The raw reply in result is returned untouched whatever this parse finds. Callers get
            // the server text even when location was not updated.
            XElement xRoot = ExtractResultElement(result);
            if (xRoot != null)
            {
                // The two names are looked up as a path beneath the root. XElement.Value yields
                // the element's concatenated text content, so nested child text would be merged
                // into location.
                XElement xLocationInfo = FindResultElement(xRoot, new string[] { "DorveTorary", "FloatingLicenseLocation" });

                if (xLocationInfo != null)
                    location = xLocationInfo.Value;
            }

            return result;
        }

        /// <summary>
        /// location is sent exactly as passed, with no trimming or null check.
        /// </summary>
        public static string SetFloatingLicenseLocation(this QlmLicense instance, string webServiceUrl, string eActivationKey, string location)
        {
            string result = InvokeWebService(instance, webServiceUrl, "SetFloatingLicenseLocation", new (string, object)[] {
                ("eActivationKey", eActivationKey),
                ("location", location) });

            return result;
        }

        public static string GetServerPropertyEx(this QlmLicense instance, string webServiceUrl, string eProperty, string category, ref string value)
        {
            string result = InvokeWebService(instance, webServiceUrl, "GetServerPropertyEx", new (string, object)[] {
                ("eProperty", eProperty),
                ("category", category) });

            // result is both the input and the out target. The method therefore returns whatever
            // ParseStringResponse writes, not the raw reply. value is passed as out, so the helper
            // must assign it and any value the caller seeded through ref is discarded.
            ParseStringResponse(result, "GetServerPropertyEx", out value, out result);

            return result;
        }

        public static string DownloadServerProperties(this QlmLicense instance, string webServiceUrl, string eFilter, ref string dataSet)
        {
            string result = InvokeWebService(instance, webServiceUrl, "DownloadServerProperties", new (string, object)[] {
                ("eFilter", eFilter) });

            // Unlike value above, dataSet is passed by ref. The helper may leave the caller's
            // value in place, while result is still replaced through out.
            ParseDataSetResponse(result, ref dataSet, out result);

            return result;
        }

        public static string GetSubscriptionExpiryDate(this QlmLicense instance, string webServiceUrl, string eActivationKey, string eComputerKey, ref DateTime subscriptionExpiryDate)
        {
            string result = InvokeWebService(instance, webServiceUrl, "GetSubscriptionExpiryDate", new (string, object)[] {
                ("eActivationKey", eActivationKey),
                ("eComputerKey", eComputerKey) });

            // The helper receives the literal text "Committed:" as its second argument. The expiry
            // date is passed by ref, so it may keep the caller's value, and result is again
            // overwritten through out before being returned.
            ParseDateTimeResponse(result, "Committed:", ref subscriptionExpiryDate, out result);

            return result;
        }
    }
}
