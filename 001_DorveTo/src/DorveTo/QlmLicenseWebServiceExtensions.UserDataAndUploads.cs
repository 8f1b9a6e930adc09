/*
 * Thin wrappers over one shared web-service call path: each public extension method builds an
 * array of name/value pairs, passes it to InvokeWebService together with a method name, and
 * returns the reply text. Every method name and parameter name is read from StringTable by number,
 * so the wire names live only in that table. The two version-query methods then decode the reply
 * with ParseGetLatestVersionResponse. The user-data method that returns a data set uses
 * ParseDataSetResponse, and the product-properties read uses ParseStringResponse.
 */
using System;
using System.Xml.Linq;

namespace DorveTo
{
    public static partial class QlmLicenseWebServiceExtensions
    {
        /// <summary>
        /// Sends the activation key and user data as two named parameters and returns the raw reply
        /// without inspecting it.
        /// </summary>
        public static string SetUserData(this QlmLicense instance, string webServiceUrl, string eActivationKey, string userData)
        {
            string response = InvokeWebService(instance, webServiceUrl, StringTable.GetErrorMessage(38264), new (string, object)[] { (StringTable.GetErrorMessage(38252), eActivationKey), (StringTable.GetErrorMessage(38175), userData) });
            return response;
        }

        /// <summary>
        /// Same pattern as SetUserData, with the computer ID as a third parameter between the key
        /// and the data.
        /// </summary>
        public static string SetUserDataInActivationLog(this QlmLicense instance, string webServiceUrl, string eActivationKey, string computerID, string userData)
        {
            string response = InvokeWebService(instance, webServiceUrl, StringTable.GetErrorMessage(38150), new (string, object)[] { (StringTable.GetErrorMessage(38088), eActivationKey), (StringTable.GetErrorMessage(37965), computerID), (StringTable.GetErrorMessage(37952), userData) });
            return response;
        }

        public static string GetUserDataFromActivationLog(this QlmLicense instance, string webServiceUrl, string eFilter, ref string dataSet)
        {
            string response;
            string responseXml = InvokeWebService(instance, webServiceUrl, StringTable.GetErrorMessage(37995), new (string, object)[] { (StringTable.GetErrorMessage(35770), eFilter) });
            // The reply string is both the input and the out target, so after this call
            // responseXml holds the parser's second output, not the original reply.
            ParseDataSetResponse(responseXml, ref dataSet, out responseXml);
            response = responseXml;
            return response;
        }

        /// <summary>
        /// dataSet is written only when parsing succeeds, so a failed call leaves the caller's
        /// value as it was.
        /// </summary>
        public static string GetProductProperties(this QlmLicense instance, string webServiceUrl, string eActivationKey, ref string dataSet)
        {
            string output = default;
            string xml = InvokeWebService(instance, webServiceUrl, StringTable.GetErrorMessage(35744), new (string, object)[] { (StringTable.GetErrorMessage(35661), eActivationKey) });
            // xml is both the input and an out argument, so the string returned below is whatever
            // the parser writes back, not the raw reply.
            bool response = ParseStringResponse(xml, StringTable.GetErrorMessage(35762), out output, out xml);
            if (response)
            {
                dataSet = output;
            }
            return xml;
        }

        public static string SetProductProperties(this QlmLicense instance, string webServiceUrl, string eActivationKey, string productProperties)
        {
            string response = InvokeWebService(instance, webServiceUrl, StringTable.GetErrorMessage(35708), new (string, object)[] { (StringTable.GetErrorMessage(35689), eActivationKey), (StringTable.GetErrorMessage(35608), productProperties) });
            return response;
        }

        /// <summary>
        /// Passes only a filter and hands back the reply unparsed.
        /// </summary>
        public static string UpgradeProductProperties(this QlmLicense instance, string webServiceUrl, string eFilter)
        {
            string xml = InvokeWebService(instance, webServiceUrl, StringTable.GetErrorMessage(35563), new (string, object)[] { (StringTable.GetErrorMessage(35504), eFilter) });
            return xml;
        }

        /// <summary>
        /// The three ref arguments are passed on as out, so they are reset to empty even when the
        /// reply cannot be parsed.
        /// </summary>
        public static string GetLatestVersion(this QlmLicense instance, string webServiceUrl, int productID, int majorVersion, int minorVersion, ref string latestVersion, ref string downloadUrl, ref string notes)
        {
            // Holds the parser's result field, which is then discarded; only the three ref values
            // and the raw reply reach the caller.
            string notes2 = default;
            string responseXml = InvokeWebService(instance, webServiceUrl, StringTable.GetErrorMessage(35398), new (string, object)[] { (StringTable.GetErrorMessage(35349), productID), (StringTable.GetErrorMessage(35339), majorVersion), (StringTable.GetErrorMessage(35388), minorVersion) });
            ParseGetLatestVersionResponse(responseXml, out latestVersion, out downloadUrl, out notes, out notes2);
            return responseXml;
        }

        /// <summary>
        /// Same flow as GetLatestVersion, with the activation and computer keys sent ahead of the
        /// product and version numbers.
        /// </summary>
        public static string GetLatestEligibleVersion(this QlmLicense instance, string webServiceUrl, string activationKey, string computerKey, int productID, int majorVersion, int minorVersion, ref string latestVersion, ref string downloadUrl, ref string notes)
        {
            string notes2 = default;
            string responseXml = InvokeWebService(instance, webServiceUrl, StringTable.GetErrorMessage(35230), new (string, object)[] { (StringTable.GetErrorMessage(35245), activationKey), (StringTable.GetErrorMessage(35167), computerKey), (StringTable.GetErrorMessage(35155), productID), (StringTable.GetErrorMessage(35145), majorVersion), (StringTable.GetErrorMessage(35194), minorVersion) });
            ParseGetLatestVersionResponse(responseXml, out latestVersion, out downloadUrl, out notes, out notes2);
            return responseXml;
        }

        /// <summary>
        /// Clears all four outputs before parsing, so every early return still leaves them as empty
        /// strings rather than unassigned.
        /// </summary>
        public static bool ParseGetLatestVersionResponse(string response, out string latestVersion, out string downloadUrl, out string notes, out string result)
        {
            latestVersion = string.Empty;
            downloadUrl = string.Empty;
            notes = string.Empty;
            result = string.Empty;
            // A null result element, such as from a reply without the expected structure, makes
            // the method return false with all outputs empty.
            XElement xel = ExtractResultElement(response);
            if (xel == null)
            {
                return false;
            }
            // Each field is searched with two candidate tag names. A field whose tags are absent
            // keeps its empty value, and the others are still read.
            var latestVersionTagsEx = new[] { StringTable.GetErrorMessage(35183), StringTable.GetErrorMessage(35169) };
            var xeLatestVersion = FindResultElement(xel, latestVersionTagsEx);
            if (xeLatestVersion != null)
            {
                latestVersion = xeLatestVersion.Value;
            }
            var downloadUrlTagsEx = new[] { StringTable.GetErrorMessage(35091), StringTable.GetErrorMessage(35079) };
            var xeDownloadUrl = FindResultElement(xel, downloadUrlTagsEx);
            if (xeDownloadUrl != null)
            {
                downloadUrl = xeDownloadUrl.Value;
            }
            var notesTagsEx = new[] { StringTable.GetErrorMessage(35117), StringTable.GetErrorMessage(34914) };
            var xeNotes = FindResultElement(xel, notesTagsEx);
            if (xeNotes != null)
            {
                notes = xeNotes.Value;
            }
            var resultTagsEx = new[] { StringTable.GetErrorMessage(34844), StringTable.GetErrorMessage(34820) };
            var xeResult = FindResultElement(xel, resultTagsEx);
            if (xeResult != null)
            {
                result = xeResult.Value;
            }
            // Returns true once the result element exists, even if none of the four fields were
            // found. For example, a reply with only a download URL yields true, that URL, and
            // three empty strings.
            return true;
        }

        /// <summary>
        /// The boolean is sent as an object in the pair array, like the integers in the version
        /// queries, so any string conversion happens inside InvokeWebService.
        /// </summary>
        public static string SubscribeToMailList(this QlmLicense instance, string webServiceUrl, string eCustomerEmail, bool includeInMailList)
        {
            string response = InvokeWebService(instance, webServiceUrl, StringTable.GetErrorMessage(36839), new (string, object)[] { (StringTable.GetErrorMessage(36797), eCustomerEmail), (StringTable.GetErrorMessage(36780), includeInMailList) });
            return response;
        }

        /// <summary>
        /// The DateTime is passed as is. The UTC name is only the parameter's, and nothing here
        /// converts or checks the value's kind.
        /// </summary>
        public static string UploadAffiliates(this QlmLicense instance, string webServiceUrl, string eAffiliatesXml, DateTime updatedUtcDate)
        {
            string response = InvokeWebService(instance, webServiceUrl, StringTable.GetErrorMessage(36711), new (string, object)[] { (StringTable.GetErrorMessage(36663), eAffiliatesXml), (StringTable.GetErrorMessage(33522), updatedUtcDate) });
            return response;
        }

        /// <summary>
        /// Single-parameter upload. The reply is returned to the caller without parsing.
        /// </summary>
        public static string UploadComputerProperties(this QlmLicense instance, string webServiceUrl, string ePropertiesXml)
        {
            string response = InvokeWebService(instance, webServiceUrl, StringTable.GetErrorMessage(33509), new (string, object)[] { (StringTable.GetErrorMessage(33418), ePropertiesXml) });
            return response;
        }

        /// <summary>
        /// Mirrors UploadAffiliates: an XML payload plus an update timestamp.
        /// </summary>
        public static string UploadOrganizations(this QlmLicense instance, string webServiceUrl, string eOrganizationsXml, DateTime updatedUtcDate)
        {
            string response = InvokeWebService(instance, webServiceUrl, StringTable.GetErrorMessage(33469), new (string, object)[] { (StringTable.GetErrorMessage(33449), eOrganizationsXml), (StringTable.GetErrorMessage(33367), updatedUtcDate) });
            return response;
        }

        /// <summary>
        /// Unlike the affiliate and organization uploads, this one sends no timestamp.
        /// </summary>
        public static string UploadUserAccounts(this QlmLicense instance, string webServiceUrl, string eUserAccountsXml)
        {
            string response = InvokeWebService(instance, webServiceUrl, StringTable.GetErrorMessage(33350), new (string, object)[] { (StringTable.GetErrorMessage(33397), eUserAccountsXml) });
            return response;
        }
    }
}
