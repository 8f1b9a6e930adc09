/*
 * Extension methods on QlmLicense that each call one named operation through InvokeWebService,
 * passing (name, value) pairs as arguments, and return or parse the response string. Server-info
 * responses are read by getting the result element with ExtractResultElement and looking up child
 * values with FindResultElement. Customer, order and user queries pass the response to
 * ParseDataSetResponse, which fills the caller's dataSet and replaces the returned string. The
 * methods keep no shared state, so they can be called in any order.
 */
using System;
using System.Xml.XPath;
using System.Xml.Linq;

namespace DorveTo
{
    public static partial class QlmLicenseWebServiceExtensions
    {
        /// <summary>
        /// Returns the raw response unparsed; ParseGetServerInfoResponse can decode it later.
        /// </summary>
        public static string GetServerInfo(this QlmLicense instance, string webServiceUrl)
        {
            return
                InvokeWebService(instance, webServiceUrl, "GetServerInfo");
        }

        /// <summary>
        /// The return value comes only from ParseServerInfoResponse, which also fills qlmVersion
        /// and both dates. A missing ProductVersion or Result element leaves that output empty but
        /// does not change the result.
        /// </summary>
        public static bool ParseGetServerInfoResponse(string response, out string qlmVersion, 
            out string productVersion, out DateTime productLastUpdate, out DateTime affiliatesLastUpdate, out string result)
        {
            // Assigned by the version parse below; the initial false is never what gets returned.
            bool bResult = false;

            // Initialize output parameters...
            productVersion = result = string.Empty;

            // Get LicenseServer version info...
            bResult = ParseServerInfoResponse(response, out qlmVersion, out productLastUpdate, out affiliatesLastUpdate);

            // A null root, such as from an unparsable response, skips both lookups and leaves
            // productVersion and result as empty strings.
            XElement root = ExtractResultElement(response);
            XElement node;

            if (root != null)
            {
                node = FindResultElement(root, "ProductVersion");
                if (node != null)
                    productVersion = node.Value;

                // Get result...
                node = FindResultElement(root, "Result");
                if (node != null)
                    result = node.Value;
            }

            return bResult;
        }

        /// <summary>
        /// The ref values act as defaults. All four are replaced together only when
        /// ParseServerInfoExResponse succeeds; if it fails, none change. The raw response is
        /// returned either way.
        /// </summary>
        public static string GetServerInfoEx(this QlmLicense instance, string webServiceUrl, ref string dbVersion, ref string productVersion,
            ref DateTime dateLastProductUpdate, ref DateTime dateLastAffiliatesUpdate)
        {
            // The operation takes no arguments beyond its name.
            string response = InvokeWebService(instance, webServiceUrl, "GetServerInfoEx");

            // Parse response...
            if (ParseServerInfoExResponse(response, out string serverDbVersion, out string serverProductVersion, out DateTime lastProductUpdate, out DateTime lastAffiliatesUpdate))
            {
                dbVersion = serverDbVersion;
                productVersion = serverProductVersion;
                dateLastProductUpdate = lastProductUpdate;
                dateLastAffiliatesUpdate = lastAffiliatesUpdate;
            }

            return response;
        }

        public static string GetServerInfoEx2(this QlmLicense instance, string webServiceUrl, string eClientLicenseKey, ref string dbVersion, ref string productVersion,
            ref DateTime dateLastProductUpdate, ref DateTime dateLastAffiliatesUpdate,
            ref string serverLicenseKey, ref string portalLicenseKey, ref string webServiceVersion)
        {
            // The client key is sent under the argument name "eClientLicenseKey".
            string response = InvokeWebService(instance, webServiceUrl,
                "GetServerInfoEx2",
                ("eClientLicenseKey", eClientLicenseKey));

            // Parse response...
            XElement root = ExtractResultElement(response);
            XElement node;

            // Unlike GetServerInfoEx, each ref value is updated on its own, only when its element
            // exists. A response with just DBVersion changes dbVersion and leaves the other five
            // as passed in.
            if (root != null)
            {
                // Get results...
                node = FindResultElement(root, "DBVersion");
                if (node != null)
                    dbVersion = node.Value;

                node = FindResultElement(root, "ProductVersion");
                if (node != null)
                    productVersion = node.Value;

                node = FindResultElement(root, "DateLastProductUpdate");
                // DateTime.TryParse uses the current culture. A value it cannot read leaves
                // dateLastProductUpdate unchanged and does not throw.
                if (node != null && DateTime.TryParse(node.Value, out var dt))
                    dateLastProductUpdate = dt;

                node = FindResultElement(root, "DateLastAffiliatesUpdate");
                // Separate out variable from dt; an unreadable date again keeps the caller's
                // value.
                if (node != null && DateTime.TryParse(node.Value, out var dat))
                    dateLastAffiliatesUpdate = dat;

                node = FindResultElement(root, "ServerLicenseKey");
                if (node != null)
                    serverLicenseKey = node.Value;

                node = FindResultElement(root, "PortalLicenseKey");
                if (node != null)
                    portalLicenseKey = node.Value;

                node = FindResultElement(root, "WebServiceVersion");
                if (node != null)
                    webServiceVersion = node.Value;
            }

            // Returned whether or not any element was found.
            return response;
        }


        /// <summary>
        /// Passes back the full response XML through the ref parameter, with no parsing and no
        /// return value.
        /// </summary>
        public static void GetServerInfoEx5(this QlmLicense instance, string webServiceUrl, string eClientLicenseKey, ref string serverInfoXml)
        {
            serverInfoXml = InvokeWebService(instance, webServiceUrl, "GetServerInfoEx5",
                        ("eClientLicenseKey", eClientLicenseKey));
        }

        /// <summary>
        /// Sends the table name and compressed bytes as they are; nothing here compresses or checks
        /// them.
        /// </summary>
        public static string UpdateDataSet(this QlmLicense instance, string webServiceUrl, string eTable, byte[] compressedDataSet)
        {
            return
                InvokeWebService(instance, webServiceUrl, "UpdateDataSet",
                        ("eTable", eTable),
                        ("compressedDataSet", compressedDataSet));
        }

        /// <summary>
        /// Same call as UpdateDataSet plus the append flag, sent as a bool argument.
        /// </summary>
        public static string UpdateDataSetEx(this QlmLicense instance, string webServiceUrl, string eTable, byte[] compressedDataSet, bool append)
        {
            return
                InvokeWebService(instance, webServiceUrl, "UpdateDataSetEx",
                        ("eTable", eTable),
                        ("compressedDataSet", compressedDataSet),
                        ("append", append));
        }

        public static string GetCustomerEmails(this QlmLicense instance, string webServiceUrl, string eTable, string filter, ref string dataSet)
        {
            string response = InvokeWebService(instance, webServiceUrl, "GetCustomerEmails",
                        ("eTable", eTable),
                        ("filter", filter));

            // The out argument overwrites response, so the method returns what
            // ParseDataSetResponse produces, not the raw XML.
            ParseDataSetResponse(response, ref dataSet, out response);

            return response;

        }

        public static string GetCustomersInfo(this QlmLicense instance, string webServiceUrl, string eFieldName, string fieldOperator, string fieldValue, ref string dataSet)
        {
            string response = InvokeWebService(instance, webServiceUrl, "GetCustomersInfo",
                        ("eFieldName", eFieldName),
                        ("fieldOperator", fieldOperator),
                        ("fieldValue", fieldValue));

            // The field name, operator and value go to the server as three separate arguments;
            // nothing here combines or checks them.
            ParseDataSetResponse(response, ref dataSet, out response);

            return response;

        }

        public static string GetCustomerInfo(this QlmLicense instance, string webServiceUrl, string eFieldName, string fieldOperator, string fieldValue, ref string dataSet)
        {
            string response = InvokeWebService(instance, webServiceUrl, "GetCustomerInfo",
                        ("eFieldName", eFieldName),
                        ("fieldOperator", fieldOperator),
                        ("fieldValue", fieldValue));

            // Takes the same three arguments as GetCustomersInfo but calls the GetCustomerInfo
            // operation.
            ParseDataSetResponse(response, ref dataSet, out response);

            return response;
        }

        public static string GetOrderStatus(this QlmLicense instance, string webServiceUrl, string eActivationKey, out string orderStatus)
        {
            // Set before the call so the out parameter is assigned on every path.
            orderStatus = string.Empty;

            string response = InvokeWebService(instance, webServiceUrl, "GetOrderStatus",
                        ("eActivationKey", eActivationKey));

            return response;
        }

        public static string GetOrder(this QlmLicense instance, string webServiceUrl, string eFilter, ref string dataSet)
        {
            string response = InvokeWebService(instance, webServiceUrl, "GetOrder",
                        ("eFilter", eFilter));

            // The filter is sent as the one "eFilter" argument; dataSet and the returned string
            // come from ParseDataSetResponse.
            ParseDataSetResponse(response, ref dataSet, out response);

            return response;
        }

        public static string GetUserData(this QlmLicense instance, string webServiceUrl, string eFilter, ref string dataSet)
        {
            string response = InvokeWebService(instance, webServiceUrl, "GetUserData",
                        ("eFilter", eFilter));

            // Follows the same pattern as GetOrder, calling the GetUserData operation instead.
            ParseDataSetResponse(response, ref dataSet, out response);

            return response;
        }
    }
}
