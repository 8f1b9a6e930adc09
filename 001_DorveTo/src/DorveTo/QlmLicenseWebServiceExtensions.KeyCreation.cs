/*
 * Turns raw XML responses from a license web service into typed out-values, and wraps a family of
 * key-creation and key-issue calls as QlmLicense extension methods. The Parse methods share one
 * pattern. ExtractResultElement yields a details element from the response string, and
 * FindResultElement is then asked for each field under an array of candidate names. Each value
 * found overwrites a preset default, and integers are kept only when int.TryParse succeeds. The
 * Create and Issue methods build no request themselves: each forwards the instance, the URL, a
 * string looked up from StringTable and an ordered array of string/object pairs to
 * InvokeWebService, and returns whatever string that call returns.
 */
using System;
using System.Xml.Linq;
using DorveTo;
namespace DorveTo
{
    /// <summary>
    /// Extension methods for QlmLicenseWebService
    /// </summary>
    public static partial class QlmLicenseWebServiceExtensions
    {
        /// <summary>
        /// Parses the result of the "getProductInfo" web service method.
        /// </summary>
        /// <param name="response">SOAP/XML response from QLM License Website.</param>
        /// <returns>TRUE if the operation was successful</returns>
        public static bool ParseProductInfoResponse(string response, out int productID, out int majorVersion, out int minorVersion, out string result)
        {
            // The details element is extracted before the out parameters get their defaults. If it
            // is null, control still passes through the defaults below and the method returns
            // false, so callers see zero and empty values in that case.
            XElement detailsNode = ExtractResultElement(response);

            // These defaults are what a caller gets for any field that is absent or unparsable.
            // For example, a product element holding "abc" leaves productID at 0.
            productID = 0;
            majorVersion = 0;
            minorVersion = 0;
            result = string.Empty;
            if (detailsNode != null)
            {
                // Each field is looked up with an array of candidate keys taken from StringTable
                // by fixed index. A null result simply leaves the default in place.
                XElement productNode = FindResultElement(detailsNode, new[] { StringTable.GetErrorMessage(55492), StringTable.GetErrorMessage(55465) });
                int value;
                // The variable value is reused for all three integer fields and is copied out only
                // when TryParse succeeds. So "42" sets productID to 42, while "" or "4.2" keeps it
                // at 0.
                if (productNode != null && int.TryParse(productNode.Value, out value))
                {
                    productID = value;
                }

                // Three candidate keys are passed for the major version. There is no range check,
                // so a value such as "-1" parses and is kept as -1.
                XElement majorVersionNode = FindResultElement(detailsNode, new[] { StringTable.GetErrorMessage(55410), StringTable.GetErrorMessage(57220), StringTable.GetErrorMessage(56690) });
                if (majorVersionNode != null && int.TryParse(majorVersionNode.Value, out value))
                {
                    majorVersion = value;
                }

                // A failed parse of the major version does not stop this lookup. The outputs can
                // therefore mix parsed values and defaults, for example major 0 with minor 5.
                XElement minorVersionNode = FindResultElement(detailsNode, new[] { StringTable.GetErrorMessage(56633), StringTable.GetErrorMessage(56618), StringTable.GetErrorMessage(56543) });
                if (minorVersionNode != null && int.TryParse(minorVersionNode.Value, out value))
                {
                    minorVersion = value;
                }

                // The result text is copied verbatim without parsing. An empty element therefore
                // yields an empty string, the same as a missing one.
                XElement resultNode = FindResultElement(detailsNode, new[] { StringTable.GetErrorMessage(56537), StringTable.GetErrorMessage(54174) });
                if (resultNode != null)
                {
                    result = resultNode.Value;
                }

                // True means only that a details element was found, not that any field was
                // present. A response with a details element but no matching children returns true
                // with every output at its default.
                return true;
            }

            // False is reached only when ExtractResultElement returned null.
            return false;
        }

        /// <summary>
        /// Parses the result of the "getOrganizationFromID" web service method.
        /// </summary>
        /// <param name="response">SOAP/XML response from QLM License Website.</param>
        /// <param name="orgInfo">Information about the organization</param>
        /// <param name="result">Result from the getOrganizationFromID method</param>
        /// <returns>TRUE if the operation was successful</returns>
        public static bool ParseOrganizationResponse(string response, out IQlmOrganizationInfo orgInfo, out string result)
        {
            // Defaults are set before extraction here, so both out values are assigned before any
            // lookup runs.
            orgInfo = null;
            result = string.Empty;

            XElement detailsNode = ExtractResultElement(response);
            if (detailsNode != null)
            {
                // The organization fields sit under a nested info element. The candidate names
                // here are literals that differ only in the case of the first letter.
                XElement infoNode = FindResultElement(detailsNode, new[] { "OrganizationInfo", "organizationInfo" });
                if (infoNode != null)
                {
                    // A fresh object is filled field by field and assigned to orgInfo only after
                    // all lookups finish. Callers therefore get either null or the filled
                    // instance, never a partly built object. Fields whose element is missing keep
                    // whatever value the new object starts with.
                    QlmOrganizationInfo info = new QlmOrganizationInfo();

                    XElement organizationIDNode = FindResultElement(infoNode, new[] { "OrganizationID", "organizationID" });
                    // Integer fields accept a value only when int.TryParse succeeds. For "12a",
                    // OrganizationID is left at the object's initial value.
                    if (organizationIDNode != null && int.TryParse(organizationIDNode.Value, out int organizationID))
                    {
                        info.OrganizationID = organizationID;
                    }

                    // Text fields such as the name, domains and notes are copied exactly as the
                    // element's Value returns them, without trimming or validation.
                    XElement organizationNameNode = FindResultElement(infoNode, new[] { "OrganizationName", "organizationName" });
                    if (organizationNameNode != null)
                    {
                        info.OrganizationName = organizationNameNode.Value;
                    }

                    XElement domainsNode = FindResultElement(infoNode, new[] { "Domains", "domains" });
                    if (domainsNode != null)
                    {
                        info.Domains = domainsNode.Value;
                    }

                    XElement primaryContactIDNode = FindResultElement(infoNode, new[] { "PrimaryContactID", "primaryContactID" });
                    if (primaryContactIDNode != null && int.TryParse(primaryContactIDNode.Value, out int primaryContactID))
                    {
                        info.PrimaryContactID = primaryContactID;
                    }

                    XElement secondaryContactIDNode = FindResultElement(infoNode, new[] { "SecondaryContactID", "secondaryContactID" });
                    if (secondaryContactIDNode != null && int.TryParse(secondaryContactIDNode.Value, out int secondaryContactID))
                    {
                        info.SecondaryContactID = secondaryContactID;
                    }

                    XElement organizationNotesNode = FindResultElement(infoNode, new[] { "OrganizationNotes", "organizationNotes" });
                    if (organizationNotesNode != null)
                    {
                        info.OrganizationNotes = organizationNotesNode.Value;
                    }

                    // UserGroupID is stored as text without parsing, unlike the other ID fields,
                    // which go through int.TryParse.
                    XElement userGroupIDNode = FindResultElement(infoNode, new[] { "UserGroupID", "userGroupID" });
                    if (userGroupIDNode != null)
                    {
                        info.UserGroupID = userGroupIDNode.Value;
                    }

                    // orgInfo becomes non-null only when the info element exists. The method can
                    // still return true with orgInfo left null.
                    orgInfo = info;
                }

                // The result element is searched under detailsNode, not infoNode, so it is read
                // even when no info element is present.
                XElement resultNode = FindResultElement(detailsNode, new[] { "result", "Result" });
                if (resultNode != null)
                {
                    result = resultNode.Value;
                }

                // As with the product parser, true only reflects that a details element was found.
                return true;
            }

            return false;
        }

        /// <summary>
        /// Parses the result of the "getCompressedDataSet" web service method.
        /// </summary>
        /// <param name="response">SOAP/XML response from QLM License Website.</param>
        /// <param name="compressedDataSet">Compressed data set.</param>
        /// <param name="result">Result from the getCompressedDataSet method</param>
        /// <returns>TRUE if the operation was successful</returns>
        public static bool ParseCompressedDataSetResponse(string response, out byte[] compressedDataSet,
            out string result)
        {
            // Delegates entirely to ParseBytesResponse, passing a StringTable string as its second
            // argument. The out values and the return value come directly from that call.
            return ParseBytesResponse(response, StringTable.GetErrorMessage(54069), out compressedDataSet, out result);
        }

        /// <summary>
        /// Calls the "createActivationKey" method of the QLM license web service.
        /// </summary>
        public static string CreateActivationKey(this QlmLicense instance, string webServiceUrl, string eEmail,
            int productId, int majorVersion, int minorVersion, int[] features, int numSeats,
            bool useMultipleActivationsKey, string qlmVersion, string vendor, string userData1,
            string affiliateID)
        {
            // Each value is cast to object so that mixed types fit in one (string, object) array,
            // and the pairs follow the parameter order. A null features array becomes an empty
            // int[], so InvokeWebService never receives null for it. Null strings such as vendor
            // or affiliateID pass through unchanged.
            return InvokeWebService(instance, webServiceUrl, StringTable.GetErrorMessage(53941), new (string, object)[] {
                (StringTable.GetErrorMessage(53881), (object)eEmail),
                (StringTable.GetErrorMessage(53872), (object)productId),
                (StringTable.GetErrorMessage(53862), (object)majorVersion),
                (StringTable.GetErrorMessage(55198), (object)minorVersion),
                (StringTable.GetErrorMessage(54954), (object)(features ?? new int[0])),
                (StringTable.GetErrorMessage(54752), (object)numSeats),
                (StringTable.GetErrorMessage(54681), (object)useMultipleActivationsKey),
                (StringTable.GetErrorMessage(54719), (object)qlmVersion),
                (StringTable.GetErrorMessage(54706), (object)vendor),
                (StringTable.GetErrorMessage(54701), (object)userData1),
                (StringTable.GetErrorMessage(54691), (object)affiliateID) });
        }

        /// <summary>
        /// Calls the "createActivationKeyWithExpiryDate" method of the QLM license web service.
        /// </summary>
        public static string CreateActivationKeyWithExpiryDate(this QlmLicense instance, string webServiceUrl,
            string eEmail, int productId, int majorVersion, int minorVersion, int[] features,
            int numSeats, bool useMultipleActivationsKey, string qlmVersion, string vendor,
            string userData1, string affiliateID, DateTime expiryDate, int expiryDuration)
        {
            // This is the same pair list as CreateActivationKey, with expiryDate and
            // expiryDuration appended as the last two pairs. The DateTime is boxed as it is, with
            // no formatting applied here.
            return InvokeWebService(instance, webServiceUrl, StringTable.GetErrorMessage(54631), new (string, object)[] {
                (StringTable.GetErrorMessage(54507), (object)eEmail),
                (StringTable.GetErrorMessage(54365), (object)productId),
                (StringTable.GetErrorMessage(54397), (object)majorVersion),
                (StringTable.GetErrorMessage(54382), (object)minorVersion),
                (StringTable.GetErrorMessage(54371), (object)(features ?? new int[0])),
                (StringTable.GetErrorMessage(52065), (object)numSeats),
                (StringTable.GetErrorMessage(51935), (object)useMultipleActivationsKey),
                (StringTable.GetErrorMessage(51889), (object)qlmVersion),
                (StringTable.GetErrorMessage(51839), (object)vendor),
                (StringTable.GetErrorMessage(49852), (object)userData1),
                (StringTable.GetErrorMessage(49707), (object)affiliateID),
                (StringTable.GetErrorMessage(49605), (object)expiryDate),
                (StringTable.GetErrorMessage(49656), (object)expiryDuration) });
        }

        /// <summary>
        /// Calls the "createActivationKeyWithExpiryDateEx2" method of the QLM license web service.
        /// </summary>
        public static string CreateActivationKeyWithExpiryDateEx2(this QlmLicense instance, string webServiceUrl,
            string eEmail, int productId, int majorVersion, int minorVersion, string features,
            int numSeats, bool useMultipleActivationsKey, string qlmVersion, string vendor,
            string userData1, string affiliateID, DateTime expiryDate, int expiryDuration)
        {
            // Here features is a string and is forwarded without null substitution, unlike the
            // int[] overloads. A null features argument therefore reaches InvokeWebService as
            // null.
            return InvokeWebService(instance, webServiceUrl, StringTable.GetErrorMessage(49643), new (string, object)[] {
                (StringTable.GetErrorMessage(49540), (object)eEmail),
                (StringTable.GetErrorMessage(49599), (object)productId),
                (StringTable.GetErrorMessage(49589), (object)majorVersion),
                (StringTable.GetErrorMessage(49574), (object)minorVersion),
                (StringTable.GetErrorMessage(49499), (object)features),
                (StringTable.GetErrorMessage(49488), (object)numSeats),
                (StringTable.GetErrorMessage(49481), (object)useMultipleActivationsKey),
                (StringTable.GetErrorMessage(49519), (object)qlmVersion),
                (StringTable.GetErrorMessage(49428), (object)vendor),
                (StringTable.GetErrorMessage(49423), (object)userData1),
                (StringTable.GetErrorMessage(49413), (object)affiliateID),
                (StringTable.GetErrorMessage(49465), (object)expiryDate),
                (StringTable.GetErrorMessage(49452), (object)expiryDuration) });
        }

        /// <summary>
        /// Calls the "createActivationKeyWithExpiryDateEx3" method of the QLM license web service.
        /// </summary>
        public static string CreateActivationKeyWithExpiryDateEx3(this QlmLicense instance, string webServiceUrl,
            string eEmail, int productId, int majorVersion, int minorVersion, string features, int numKeysToCreate,
            int numSeats, int numFloatingSeats, bool useMultipleActivationsKey, string qlmVersion, string vendor,
            string userData1, string affiliateID, DateTime expiryDate, int expiryDuration, bool maintenance,
            bool generic)
        {
            // numKeysToCreate is inserted after features and numFloatingSeats after numSeats, and
            // maintenance and generic are added at the end. That gives 17 pairs, one for each
            // parameter after webServiceUrl.
            return InvokeWebService(instance, webServiceUrl, StringTable.GetErrorMessage(49391), new (string, object)[] {
                (StringTable.GetErrorMessage(49338), (object)eEmail),
                (StringTable.GetErrorMessage(49333), (object)productId),
                (StringTable.GetErrorMessage(49323), (object)majorVersion),
                (StringTable.GetErrorMessage(49244), (object)minorVersion),
                (StringTable.GetErrorMessage(49233), (object)features),
                (StringTable.GetErrorMessage(49253), (object)numKeysToCreate),
                (StringTable.GetErrorMessage(49187), (object)numSeats),
                (StringTable.GetErrorMessage(51160), (object)numFloatingSeats),
                (StringTable.GetErrorMessage(51145), (object)useMultipleActivationsKey),
                (StringTable.GetErrorMessage(51098), (object)qlmVersion),
                (StringTable.GetErrorMessage(51039), (object)vendor),
                (StringTable.GetErrorMessage(51027), (object)userData1),
                (StringTable.GetErrorMessage(51017), (object)affiliateID),
                (StringTable.GetErrorMessage(51065), (object)expiryDate),
                (StringTable.GetErrorMessage(50303), (object)expiryDuration),
                (StringTable.GetErrorMessage(50273), (object)maintenance),
                (StringTable.GetErrorMessage(50197), (object)generic) });
        }

        /// <summary>
        /// Calls the "createActivationKeyWithExpiryDateEx4" method of the QLM license web service.
        /// </summary>
        public static string CreateActivationKeyWithExpiryDateEx4(this QlmLicense instance, string webServiceUrl,
            string eEmail, int productId, int majorVersion, int minorVersion, string features,
            int numKeysToCreate, int numSeats, int numFloatingSeats, bool useMultipleActivationsKey,
            string qlmVersion, string vendor, string userData1, string affiliateID, DateTime expiryDate,
            int expiryDuration, bool maintenance, bool generic, int licenseModel)
        {
            // This is the Ex3 list plus licenseModel as the final pair, 18 in all. To add a
            // parameter, add its pair at the matching position with its own StringTable index,
            // keeping each key next to its value.
            return InvokeWebService(instance, webServiceUrl, StringTable.GetErrorMessage(48064), new (string, object)[] {
                (StringTable.GetErrorMessage(47339), (object)eEmail),
                (StringTable.GetErrorMessage(47330), (object)productId),
                (StringTable.GetErrorMessage(47256), (object)majorVersion),
                (StringTable.GetErrorMessage(47245), (object)minorVersion),
                (StringTable.GetErrorMessage(47294), (object)features),
                (StringTable.GetErrorMessage(47218), (object)numKeysToCreate),
                (StringTable.GetErrorMessage(47202), (object)numSeats),
                (StringTable.GetErrorMessage(47131), (object)numFloatingSeats),
                (StringTable.GetErrorMessage(47151), (object)useMultipleActivationsKey),
                (StringTable.GetErrorMessage(49089), (object)qlmVersion),
                (StringTable.GetErrorMessage(49040), (object)vendor),
                (StringTable.GetErrorMessage(49035), (object)userData1),
                (StringTable.GetErrorMessage(49025), (object)affiliateID),
                (StringTable.GetErrorMessage(49077), (object)expiryDate),
                (StringTable.GetErrorMessage(48997), (object)expiryDuration),
                (StringTable.GetErrorMessage(48916), (object)maintenance),
                (StringTable.GetErrorMessage(48904), (object)generic),
                (StringTable.GetErrorMessage(48896), (object)licenseModel) });
        }

        /// <summary>
        /// Calls the "createActivationKeyFromArgs" method of the QLM license web service.
        /// </summary>
        public static string CreateActivationKeyFromArgs(this QlmLicense instance, string webServiceUrl,
            string eEmail, QlmArguments args)
        {
            // args is sent as a single boxed object rather than being split into separate pairs,
            // so only two pairs are built.
            return InvokeWebService(instance, webServiceUrl, StringTable.GetErrorMessage(48939), new (string, object)[] {
                (StringTable.GetErrorMessage(48847), (object)eEmail),
                (StringTable.GetErrorMessage(48838), (object)args) });
        }

        /// <summary>
        /// Calls the "issueActivationKeyEx3" method of the QLM license web service.
        /// </summary>
        public static string IssueActivationKeyEx3(this QlmLicense instance, string webServiceUrl, string eEmail,
            int productId, int majorVersion, int minorVersion, int numKeysToIssue, int numSeats,
            int numFloatingSeats, bool maintenance, bool generic, bool multipleActivationsKey,
            string qlmVersion, int[] features, string userData1, string affiliateID, DateTime expiryDate,
            int expiryDuration, string orderID, int orderStatus, string comment, int licenseModel)
        {
            // The pair order follows this method's own parameters: the counts and flags come
            // before qlmVersion and features, which differs from the create methods. features is
            // an int[] again and gets the empty-array substitution. The 20 pairs end with the
            // order fields and licenseModel.
            return InvokeWebService(instance, webServiceUrl, StringTable.GetErrorMessage(48891), new (string, object)[] {
                (StringTable.GetErrorMessage(48869), (object)eEmail),
                (StringTable.GetErrorMessage(48796), (object)productId),
                (StringTable.GetErrorMessage(48830), (object)majorVersion),
                (StringTable.GetErrorMessage(48819), (object)minorVersion),
                (StringTable.GetErrorMessage(48804), (object)numKeysToIssue),
                (StringTable.GetErrorMessage(48727), (object)numSeats),
                (StringTable.GetErrorMessage(48716), (object)numFloatingSeats),
                (StringTable.GetErrorMessage(48765), (object)maintenance),
                (StringTable.GetErrorMessage(48753), (object)generic),
                (StringTable.GetErrorMessage(48745), (object)multipleActivationsKey),
                (StringTable.GetErrorMessage(48656), (object)qlmVersion),
                (StringTable.GetErrorMessage(48647), (object)(features ?? new int[0])),
                (StringTable.GetErrorMessage(48700), (object)userData1),
                (StringTable.GetErrorMessage(48690), (object)affiliateID),
                (StringTable.GetErrorMessage(48678), (object)expiryDate),
                (StringTable.GetErrorMessage(48605), (object)expiryDuration),
                (StringTable.GetErrorMessage(48633), (object)orderID),
                (StringTable.GetErrorMessage(48625), (object)orderStatus),
                (StringTable.GetErrorMessage(48613), (object)comment),
                (StringTable.GetErrorMessage(48541), (object)licenseModel) });
        }

        /// <summary>
        /// Calls the "issueActivationKeyEx4" method of the QLM license web service.
        /// </summary>
        public static string IssueActivationKeyEx4(this QlmLicense instance, string webServiceUrl, string eEmail,
            int productId, int majorVersion, int minorVersion, int numKeysToIssue, int numSeats,
            int numFloatingSeats, bool maintenance, bool generic, bool multipleActivationsKey,
            string qlmVersion, int[] features, string userData1, string affiliateID, DateTime expiryDate,
            int expiryDuration, string orderID, int orderStatus, string comment, int licenseModel,
            string productProperties)
        {
            // This matches IssueActivationKeyEx3 except that it uses a different set of
            // StringTable indexes and appends productProperties as the 21st pair.
            // productProperties is a string and, like the other strings, is not null-substituted.
            return InvokeWebService(instance, webServiceUrl, StringTable.GetErrorMessage(48526), new (string, object)[] {
                (StringTable.GetErrorMessage(48566), (object)eEmail),
                (StringTable.GetErrorMessage(48561), (object)productId),
                (StringTable.GetErrorMessage(48450), (object)majorVersion),
                (StringTable.GetErrorMessage(45919), (object)minorVersion),
                (StringTable.GetErrorMessage(45904), (object)numKeysToIssue),
                (StringTable.GetErrorMessage(45891), (object)numSeats),
                (StringTable.GetErrorMessage(45944), (object)numFloatingSeats),
                (StringTable.GetErrorMessage(45929), (object)maintenance),
                (StringTable.GetErrorMessage(45853), (object)generic),
                (StringTable.GetErrorMessage(45840), (object)multipleActivationsKey),
                (StringTable.GetErrorMessage(45866), (object)qlmVersion),
                (StringTable.GetErrorMessage(45857), (object)(features ?? new int[0])),
                (StringTable.GetErrorMessage(45782), (object)userData1),
                (StringTable.GetErrorMessage(45820), (object)affiliateID),
                (StringTable.GetErrorMessage(45723), (object)expiryDate),
                (StringTable.GetErrorMessage(45706), (object)expiryDuration),
                (StringTable.GetErrorMessage(45757), (object)orderID),
                (StringTable.GetErrorMessage(45741), (object)orderStatus),
                (StringTable.GetErrorMessage(45729), (object)comment),
                (StringTable.GetErrorMessage(45657), (object)licenseModel),
                (StringTable.GetErrorMessage(45642), (object)productProperties) });
        }
    }
}
