/*
 * Exposes remote web-service calls as extension methods on QlmLicense, plus a standalone parser
 * for organization XML. Each call passes the URL, a string fetched from StringTable by numeric id,
 * and zero or more tuples that pair another StringTable string with an argument value to
 * InvokeWebService. Most calls return that string unchanged. The download and lookup methods
 * instead route it through ParseDataSetResponse or ParseDateTimeDataSetResponse, which fill the
 * caller's ref dataSet (and timestamp, where one is passed) and replace the value returned.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using System.Xml.XPath;
using System.Security.Cryptography;
using QlmIO;

namespace DorveTo
{
    public static partial class QlmLicenseWebServiceExtensions
    {
        #region Web Service API

        public static IQlmOrganizationInfo ParseOrganizationResponse(string response)
        {
             // Null or empty input returns null before any XML parsing is attempted, so callers
             // must handle null rather than an empty object.
             if (string.IsNullOrEmpty(response))
                return null;

            // Any exception thrown inside this block, including malformed XML from
            // XDocument.Parse, falls through to the catch and yields null.
            try
            {
                // Descendants searches the whole tree, so the organization element may be nested
                // at any depth. The three names are tried in order, and only the first element of
                // the first name found is used.
                XDocument doc = XDocument.Parse(response);

                // Look for any element named "OrganizationInfo"
                var orgElement = doc.Descendants("OrganizationInfo").FirstOrDefault() 
                               ?? doc.Descendants("organizationInfo").FirstOrDefault()
                               ?? doc.Descendants("QlmOrganizationInfo").FirstOrDefault();

                // A well-formed document with none of the three element names also yields null.
                if (orgElement == null) return null;

                // Element reads direct children only. Each field tries the PascalCase child first,
                // falling back to camelCase only when that child is absent. If
                // <OrganizationID>abc</OrganizationID> exists, TryParse fails and the ID becomes 0
                // without consulting organizationID. Missing strings become empty. The flag is
                // true only when the text parses as a boolean true, such as "True" or "true".
                return new QlmOrganizationInfo
                {
                    OrganizationID = int.TryParse(orgElement.Element("OrganizationID")?.Value ?? orgElement.Element("organizationID")?.Value, out int oid) ? oid : 0,
                    OrganizationName = orgElement.Element("OrganizationName")?.Value ?? orgElement.Element("organizationName")?.Value ?? string.Empty,
                    OrganizationNotes = orgElement.Element("OrganizationNotes")?.Value ?? orgElement.Element("organizationNotes")?.Value ?? string.Empty,
                    PrimaryContactID = int.TryParse(orgElement.Element("PrimaryContactID")?.Value ?? orgElement.Element("primaryContactID")?.Value, out int pcid) ? pcid : 0,
                    SecondaryContactID = int.TryParse(orgElement.Element("SecondaryContactID")?.Value ?? orgElement.Element("secondaryContactID")?.Value, out int scid) ? scid : 0,
                    UserGroupID = orgElement.Element("UserGroupID")?.Value ?? orgElement.Element("userGroupID")?.Value ?? string.Empty,
                    Domains = orgElement.Element("Domains")?.Value ?? orgElement.Element("domains")?.Value ?? string.Empty,
                    AllowOrganizationUsersToAcquireLicenses = bool.TryParse(orgElement.Element("AllowOrganizationUsersToAcquireLicenses")?.Value ?? orgElement.Element("allowOrganizationUsersToAcquireLicenses")?.Value, out bool allow) && allow
                };
            }
            catch
            {
                // Exceptions are swallowed without logging, so a parse failure and a missing
                // element look the same to the caller.
                return null;
            }
        }

        /// <summary>
        /// Sends no parameter tuples and returns the raw InvokeWebService string.
        /// </summary>
        public static string Ping(this QlmLicense instance, string webServiceUrl)
        {
            return InvokeWebService(instance, webServiceUrl, StringTable.GetErrorMessage(39881));
        }

        /// <summary>
        /// Same shape as Ping, differing only in the StringTable entry passed.
        /// </summary>
        public static string TestUrl(this QlmLicense instance, string webServiceUrl)
        {
            return InvokeWebService(instance, webServiceUrl, StringTable.GetErrorMessage(39874));
        }


        /// <summary>
        /// Sends a single tuple carrying eFeature and returns the raw response.
        /// </summary>
        public static string IsOperationEnabled(this QlmLicense instance, string webServiceUrl, string eFeature)
        {
            return InvokeWebService(instance, webServiceUrl, StringTable.GetErrorMessage(39930), (StringTable.GetErrorMessage(39913), eFeature));
        }

        /// <summary>
        /// The ref timestamp is sent to the service as a parameter. Afterwards the parser may
        /// update it and dataSet, so the caller's values change in place.
        /// </summary>
        public static string DownloadProducts(this QlmLicense instance, string webServiceUrl, string eRequest, ref DateTime lastProductUpdate, ref string dataSet)
        {
            string response = InvokeWebService(instance, webServiceUrl, StringTable.GetErrorMessage(39820),
                (StringTable.GetErrorMessage(39869), eRequest),
                (StringTable.GetErrorMessage(39858), lastProductUpdate)
            );

            // The raw response is evaluated as an input argument before the out parameter
            // reassigns the same variable. The method therefore returns the parser's output, not
            // what the service sent.
            ParseDateTimeDataSetResponse(response, StringTable.GetErrorMessage(39838), ref lastProductUpdate, ref dataSet, out response);
            return response;
        }

        /// <summary>
        /// The DateTime and bool are passed as values; turning them into request text is left to
        /// InvokeWebService.
        /// </summary>
        public static string UploadProductsEx2(this QlmLicense instance, string webServiceUrl,
            string eVersion, string productsXml, DateTime updatedUtcDate, bool overwrite)
        {
           return InvokeWebService(instance, webServiceUrl, StringTable.GetErrorMessage(39793),
                (StringTable.GetErrorMessage(39711), eVersion),
                (StringTable.GetErrorMessage(39700), productsXml),
                (StringTable.GetErrorMessage(39688), updatedUtcDate),
                (StringTable.GetErrorMessage(39739), overwrite)
            );
        }

        /// <summary>
        /// Three integer tuples follow the version XML; the response is returned unparsed.
        /// </summary>
        public static string UpdateProductLatestVersionInformation(this QlmLicense instance, string webServiceUrl,
            string eXmlVersionInformation, int productID, int majorVersion, int minorVersion)
        {
           return InvokeWebService(instance, webServiceUrl, StringTable.GetErrorMessage(39729),
                (StringTable.GetErrorMessage(39627), eXmlVersionInformation),
                (StringTable.GetErrorMessage(39666), productID),
                (StringTable.GetErrorMessage(39607), majorVersion),
                (StringTable.GetErrorMessage(39592), minorVersion)
            );
        }

        /// <summary>
        /// Follows the DownloadProducts pattern: the ref timestamp is sent out, and then it and
        /// dataSet may be updated by the parser.
        /// </summary>
        public static string DownloadAffiliates(this QlmLicense instance, string webServiceUrl, 
            string eRequest, ref DateTime lastAffiliateUpdate, ref string dataSet)
        {
            string response = InvokeWebService(instance, webServiceUrl, StringTable.GetErrorMessage(39517), 
                (StringTable.GetErrorMessage(39496), eRequest), 
                (StringTable.GetErrorMessage(39489), lastAffiliateUpdate)
             );

            ParseDateTimeDataSetResponse(response, StringTable.GetErrorMessage(39533), ref lastAffiliateUpdate, ref dataSet, out response);
            return response;
        }

        /// <summary>
        /// Uses ParseDataSetResponse, which takes no timestamp, so only dataSet and the returned
        /// string can change.
        /// </summary>
        public static string GetUserGroup(this QlmLicense instance, string webServiceUrl,
            string eUsername, ref string dataSet)
        {
            string response = InvokeWebService(instance, webServiceUrl, StringTable.GetErrorMessage(39460), 
                (StringTable.GetErrorMessage(39385), eUsername)
            );

            ParseDataSetResponse(response, ref dataSet, out response);
            return response;
        }

        /// <summary>
        /// Same single-tuple-then-ParseDataSetResponse flow as GetUserGroup, keyed by
        /// eActivationKey.
        /// </summary>
        public static string DownloadComputerProperties(this QlmLicense instance, string webServiceUrl, 
            string eActivationKey, ref string dataSet)
        {
            string response = InvokeWebService(instance, webServiceUrl, StringTable.GetErrorMessage(39375),
                (StringTable.GetErrorMessage(39410), eActivationKey)
            );
            ParseDataSetResponse(response, ref dataSet, out response);
            return response;
        }

        /// <summary>
        /// Mirrors DownloadProducts: lastUpdate is both sent and possibly rewritten by the parser.
        /// </summary>
        public static string DownloadOrganizations(this QlmLicense instance, string webServiceUrl,
            string eRequest, ref DateTime lastUpdate, ref string dataSet)
        {
            string response = InvokeWebService(instance, webServiceUrl, StringTable.GetErrorMessage(39320),
                (StringTable.GetErrorMessage(39298), eRequest),
                (StringTable.GetErrorMessage(39355), lastUpdate)
            );

            ParseDateTimeDataSetResponse(response, StringTable.GetErrorMessage(39397), ref lastUpdate, ref dataSet, out response);
            return response;
        }

        /// <summary>
        /// Sends eFilter, then fills dataSet via ParseDataSetResponse.
        /// </summary>
        public static string GetOrganizations(this QlmLicense instance, string webServiceUrl,
            string eFilter, ref string dataSet)
        {
            string response = InvokeWebService(instance, webServiceUrl, StringTable.GetErrorMessage(39257),
                (StringTable.GetErrorMessage(39238), eFilter)
            );

            ParseDataSetResponse(response, ref dataSet, out response);
            return response;
        }

        /// <summary>
        /// One tuple, raw response returned.
        /// </summary>
        public static string UpdateCustomersOrganizationByDomain(this QlmLicense instance, 
            string webServiceUrl, string eOrganization)
        {
           return InvokeWebService(instance, webServiceUrl, StringTable.GetErrorMessage(39294), 
               (StringTable.GetErrorMessage(39194), eOrganization)
           );
        }

        /// <summary>
        /// Two tuples, the organization and the customer email, raw response returned.
        /// </summary>
        public static string UpdateCustomerOrganization(this QlmLicense instance, string webServiceUrl, 
            string eOrganization, string customerEmail)
        {
            return InvokeWebService(instance, webServiceUrl, StringTable.GetErrorMessage(39223), 
                (StringTable.GetErrorMessage(39130), eOrganization), 
                (StringTable.GetErrorMessage(39116), customerEmail)
            );
        }

        #endregion
    }
}
