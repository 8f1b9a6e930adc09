using System;
using System.Xml.XPath;
using System.Xml.Linq;

namespace DorveTo
{
    public static partial class QlmLicenseWebServiceExtensions
    {
        public static string GetServerInfo(this QlmLicense instance, string webServiceUrl)
        {
            return
                WebServiceCaller.Call(instance, webServiceUrl, "GetServerInfo");
        }

        public static bool ParseGetServerInfoResponse(string response, out string qlmVersion, 
            out string productVersion, out DateTime productLastUpdate, out DateTime affiliatesLastUpdate, out string result)
        {
            // The return value is the ServerInfoParser outcome alone; a missing product version or
            // result node leaves those outputs empty and does not change it.
            bool bResult = false;

            // Initialize output parameters...
            productVersion = result = string.Empty;

            // Get LicenseServer version info...
            bResult = ServerInfoParser.ParseServerInfo(response, out qlmVersion, out productLastUpdate, out affiliatesLastUpdate);

            // productVersion and result come from a second parse of the same response, so they are
            // filled even when ParseServerInfo fails; the returned flag reflects only the version
            // and date fields.
            XElement root = ResponseParser3.ParseSoapDocument(response);
            XElement node;

            if (root != null)
            {
                node = XmlElementFinder.SelectFirstByPathIncludeFull(root, QlmMessages.XPathProductVersion);
                if (node != null)
                    productVersion = node.Value;

                // Get result...
                node = XmlElementFinder.SelectFirstByPathIncludeFull(root, QlmMessages.XPathGetResult);
                if (node != null)
                    result = node.Value;
            }

            return bResult;
        }

        public static string GetServerInfoEx(this QlmLicense instance, string webServiceUrl, ref string dbVersion, ref string productVersion,
            ref DateTime dateLastProductUpdate, ref DateTime dateLastAffiliatesUpdate)
        {
            string response = WebServiceCaller.Call(instance, webServiceUrl, "GetServerInfoEx");

            // Parse response...
            if (ServerExInfoParser.ParseServerInfoEx(response, out string serverDbVersion, out string serverProductVersion,
                out DateTime lastProductUpdate, out DateTime lastAffiliatesUpdate))
            {
                dbVersion = serverDbVersion;
                productVersion = serverProductVersion;
                dateLastProductUpdate = lastProductUpdate;
                dateLastAffiliatesUpdate = lastAffiliatesUpdate;
            }

            // The raw response is returned whether or not parsing succeeded, so callers can
            // inspect a failure themselves.
            return response;
        }

        public static string GetServerInfoEx2(this QlmLicense instance, string webServiceUrl, string eClientLicenseKey, ref string dbVersion, ref string productVersion,
            ref DateTime dateLastProductUpdate, ref DateTime dateLastAffiliatesUpdate,
            ref string serverLicenseKey, ref string portalLicenseKey, ref string webServiceVersion)
        {
            string response = WebServiceCaller.Call(instance, webServiceUrl,
                "GetServerInfoEx2",
                ("eClientLicenseKey", eClientLicenseKey));

            // Parse response...
            XElement root = ResponseParser3.ParseSoapDocument(response);
            XElement node;

            // Each ref argument changes only if its own node is present, so a partial response
            // updates some fields and leaves the rest at the caller's values.
            if (root != null)
            {
                // Get results...
                node = XmlElementFinder.SelectFirstByPathIncludeFull(root, QlmMessages.XPathDBVersion);
                if (node != null)
                    dbVersion = node.Value;

                node = XmlElementFinder.SelectFirstByPathIncludeFull(root, QlmMessages.XPathProductVersion);
                if (node != null)
                    productVersion = node.Value;

                node = XmlElementFinder.SelectFirstByPathIncludeFull(root, QlmMessages.XPathDateLastProductUpdate);
                // A date node with text that DateTextParser rejects is skipped rather than
                // reported, leaving the caller's date unchanged.
                if (node != null && DateTextParser.TryParse(node.Value, out var dt))
                    dateLastProductUpdate = dt;

                node = XmlElementFinder.SelectFirstByPathIncludeFull(root, QlmMessages.XPathDateLastAffiliatesUpdate);
                if (node != null && DateTextParser.TryParse(node.Value, out var dat))
                    dateLastAffiliatesUpdate = dat;

                node = XmlElementFinder.SelectFirstByPathIncludeFull(root, QlmMessages.XPathServerLicenseKey);
                if (node != null)
                    serverLicenseKey = node.Value;

                node = XmlElementFinder.SelectFirstByPathIncludeFull(root, QlmMessages.XPathPortalLicenseKey);
                if (node != null)
                    portalLicenseKey = node.Value;

                node = XmlElementFinder.SelectFirstByPathIncludeFull(root, QlmMessages.XPathWebServiceVersion);
                if (node != null)
                    webServiceVersion = node.Value;
            }

            // Nothing here signals whether any field was found; the raw response is the only
            // indication of success or failure.
            return response;
        }


        /// <summary>
        /// The whole raw response is stored in serverInfoXml without parsing, so the caller must
        /// read every field from it.
        /// </summary>
        public static void GetServerInfoEx5(this QlmLicense instance, string webServiceUrl, string eClientLicenseKey, ref string serverInfoXml)
        {
            serverInfoXml = WebServiceCaller.Call(instance, webServiceUrl, "GetServerInfoEx5",
                        ("eClientLicenseKey", eClientLicenseKey));
        }

        public static string UpdateDataSet(this QlmLicense instance, string webServiceUrl, string eTable, byte[] compressedDataSet)
        {
            return
                WebServiceCaller.Call(instance, webServiceUrl, "UpdateDataSet",
                        ("eTable", eTable),
                        ("compressedDataSet", compressedDataSet));
        }

        /// <summary>
        /// UpdateDataSetEx sends the extra append flag that UpdateDataSet lacks; the compressed
        /// bytes are passed through unchanged.
        /// </summary>
        public static string UpdateDataSetEx(this QlmLicense instance, string webServiceUrl, string eTable, byte[] compressedDataSet, bool append)
        {
            return
                WebServiceCaller.Call(instance, webServiceUrl, "UpdateDataSetEx",
                        ("eTable", eTable),
                        ("compressedDataSet", compressedDataSet),
                        ("append", append));
        }

        public static string GetCustomerEmails(this QlmLicense instance, string webServiceUrl, string eTable, string filter, ref string dataSet)
        {
            string response = WebServiceCaller.Call(instance, webServiceUrl, "GetCustomerEmails",
                        ("eTable", eTable),
                        ("filter", filter));

            // The same response variable is passed as both the input and a ref output, so after
            // this call the returned string is whatever ParseDataSetResponse leaves in it rather
            // than the original reply.
            InstanceHolder117.ParseDataSetResponse(response, ref dataSet, ref response);

            return response;

        }

        public static string GetCustomersInfo(this QlmLicense instance, string webServiceUrl, string eFieldName, string fieldOperator, string fieldValue, ref string dataSet)
        {
            string response = WebServiceCaller.Call(instance, webServiceUrl, "GetCustomersInfo",
                        ("eFieldName", eFieldName),
                        ("fieldOperator", fieldOperator),
                        ("fieldValue", fieldValue));

            // As in GetCustomerEmails, the parser may replace the response that is returned.
            InstanceHolder117.ParseDataSetResponse(response, ref dataSet, ref response);

            return response;

        }

        public static string GetCustomerInfo(this QlmLicense instance, string webServiceUrl, string eFieldName, string fieldOperator, string fieldValue, ref string dataSet)
        {
            string response = WebServiceCaller.Call(instance, webServiceUrl, "GetCustomerInfo",
                        ("eFieldName", eFieldName),
                        ("fieldOperator", fieldOperator),
                        ("fieldValue", fieldValue));

            InstanceHolder117.ParseDataSetResponse(response, ref dataSet, ref response);

            return response;
        }

        public static string GetOrderStatus(this QlmLicense instance, string webServiceUrl, string eActivationKey, out string orderStatus)
        {
            // orderStatus is always left empty; the status exists only inside the returned raw
            // response.
            orderStatus = string.Empty;

            string response = WebServiceCaller.Call(instance, webServiceUrl, "GetOrderStatus",
                        ("eActivationKey", eActivationKey));

            return response;
        }

        public static string GetOrder(this QlmLicense instance, string webServiceUrl, string eFilter, ref string dataSet)
        {
            string response = WebServiceCaller.Call(instance, webServiceUrl, "GetOrder",
                        ("eFilter", eFilter));

            InstanceHolder117.ParseDataSetResponse(response, ref dataSet, ref response);

            return response;
        }

        public static string GetUserData(this QlmLicense instance, string webServiceUrl, string eFilter, ref string dataSet)
        {
            string response = WebServiceCaller.Call(instance, webServiceUrl, "GetUserData",
                        ("eFilter", eFilter));

            InstanceHolder117.ParseDataSetResponse(response, ref dataSet, ref response);

            return response;
        }
    }
}
