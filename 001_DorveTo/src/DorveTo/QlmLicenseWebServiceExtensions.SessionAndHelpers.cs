/*
 * Wraps license-server web service calls as extension and internal helpers on QlmLicense. Mobile
 * session verification and logout send named parameter tuples through InvokeWebService and return
 * the raw response. Table loads, SQL execution, activation-key generation and license field
 * updates instead build a parameter dictionary and call JsonFormatting.InvokeServiceMethodAsync,
 * blocking until it finishes. Responses that carry a data set go through ParseDataSetResponse,
 * which fills the caller's ref string and replaces the returned text. The methods here keep no
 * state of their own; each call passes the instance and URL straight through.
 */
using DorveTo;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Xml;
using System.Xml.Linq;

namespace DorveTo
{
    /// <summary>
    /// Web extensions for QlmLicense class
    /// </summary>
    public static partial class QlmLicenseWebServiceExtensions
    {
        /// <summary>
        /// Verify login session (extended version returning session token).
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="webServiceUrl"></param>
        /// <param name="userName"></param>
        /// <param name="ePassword"></param>
        /// <param name="deviceId"></param>
        /// <param name="deviceName"></param>
        /// <param name="sessionToken"></param>
        /// <returns></returns>
        public static string MobileAppVerifySessionEx(this QlmLicense instance, string webServiceUrl, string userName, string ePassword, string deviceId, string deviceName, ref string sessionToken)
        {
            // The four values travel as named parameters, and this raw response is what the method
            // returns, whether or not a token is found in it.
            string response = InvokeWebService(instance, webServiceUrl, "MobileAppVerifySessionEx", new (string paramName, object paramValue)[] { ("UserName", userName), ("Password", ePassword), ("DeviceId", deviceId), ("DeviceName", deviceName) });
            //<MobileAppVerifySessionExResult> < DataTable

            XElement root = ExtractResultElement(response);
            // When no result element can be extracted, sessionToken keeps whatever value the
            // caller passed in, so callers can preset it to detect that nothing was found.
            if (root != null)
            {
                // The search is given both the result element name and DataTable, matching the
                // response shapes noted above; a null result again leaves sessionToken unchanged.
                XElement result = FindResultElement(root, new string[] { "MobileAppVerifySessionExResult", "DataTable" });
                if (result is not null) sessionToken = result.Value;
            }
            return response;
        }

        /// <summary>
        /// Logout mobile application
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="webServiceUrl"></param>
        /// <param name="eUserName"></param>
        /// <param name="deviceId"></param>
        /// <param name="sessionToken"></param>
        /// <returns></returns>
        public static string MobileAppLogout(this QlmLicense instance, string webServiceUrl, string eUserName, string deviceId, string sessionToken)
        {
            // The session token is sent alongside the user name and device id, and the response
            // text is handed back without parsing.
            string response = InvokeWebService(instance, webServiceUrl, "MobileAppLogout", new (string paramName, object paramValue)[] { ("UserName", eUserName), ("DeviceId", deviceId), ("SessionToken", sessionToken) });
            if (response == null) return null;
            return response;
        }

        /// <summary>
        /// ExecSql
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="webServiceUrl"></param>
        /// <param name="eSql">SQL statement to be executed.</param>
        /// <param name="dataSet">A DataSet to be returned.</param>
        /// <returns></returns>
        internal static string QueryDataSet(QlmLicense instance, string webServiceUrl, string eSql, ref string dataSet)
        {
            var dic = new Dictionary<string, object>();
            // The statement is sent under the key "Sql" to the ExecSql service method.
            dic["Sql"] = eSql;

            // The async call is waited on synchronously, and with CancellationToken.None it cannot
            // be cancelled; GetAwaiter().GetResult() rethrows the task's own exception rather than
            // an AggregateException.
            string response = JsonFormatting.InvokeServiceMethodAsync(instance, webServiceUrl, "ExecSql", dic, CancellationToken.None).GetAwaiter().GetResult();

            // Only a non-blank response is parsed; a null or blank one is returned as is and
            // dataSet is left untouched, otherwise the out parameter replaces response with the
            // parsed result.
            if (!string.IsNullOrWhiteSpace(response))
                ParseDataSetResponse(response, ref dataSet, out response);

            return response;
        }

        /// <summary>
        /// GetTableData
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="webServiceUrl"></param>
        /// <param name="table"></param>
        /// <param name="dataSet">A DataSet to be returned.</param>
        /// <returns></returns>
        internal static string LoadTableDataSet(QlmLicense instance, string webServiceUrl, string table, ref string dataSet)
        {
            string response = string.Empty;
            string procName = string.Empty;

            // Maps a table name to a service method, accepting singular and plural forms, e.g.
            // "Products" or "Product" gives GetProducts; "Log" has no plural form, and any
            // unmatched name leaves procName empty, which is still passed on.
            switch (table)
            {
                case "Feature":
                case "Features":
                case "FeatureIds":
                    procName = "GetFeatures";
                    break;
                case "Product":
                case "Products":
                    procName = "GetProducts";
                    break;
                case "License":
                case "Licenses":
                    procName = "GetLicenses";
                    break;
                case "Token":
                case "Tokens":
                    procName = "GetTokens";
                    break;
                case "Log":
                    procName = "GetLogs";
                    break;
                case "Customer":
                case "Customers":
                    procName = "GetCustomers";
                    break;
                case "Version":
                case "Versions":
                    procName = "GetProductVersions";
                    break;
                case "WebKey":
                case "WebKeys":
                    procName = "GetWebKeys";
                    break;
            }

            // No parameters are sent with the table request.
            var dic = new Dictionary<string, object>();

            response = JsonFormatting.InvokeServiceMethodAsync(instance, webServiceUrl, procName, dic, CancellationToken.None).GetAwaiter().GetResult();

            if (!string.IsNullOrWhiteSpace(response))
                ParseDataSetResponse(response, ref dataSet, out response);

            return response;
        }

        /// <summary>
        /// Returns the text of the first ExecSqlResult element found anywhere in an XML response,
        /// or an empty string for blank input, a missing element or any parse failure, since every
        /// exception is swallowed.
        /// </summary>
        private static string ParseResponse(string response)
        {
            string result = string.Empty;
            try
            {
                if (string.IsNullOrWhiteSpace(response)) return result;

                var dom = new XmlDocument();
                // With no resolver, external DTDs and entities referenced by the response are not
                // fetched while loading.
                dom.XmlResolver = null;
                dom.LoadXml(response);
                XmlNode root = dom.SelectSingleNode("//ExecSqlResult");

                if (root != null)
                {
                    // For an element node Value is null, so the fallback to InnerText is what
                    // normally supplies the result.
                    result = root.Value;
                    if (string.IsNullOrWhiteSpace(result))
                        result = root.InnerText;
                }
            }
            catch { }
            return result;
        }

        /// <summary>
        /// GenerateActivationKey
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="webServiceUrl"></param>
        /// <param name="eActivationKey">Activation key</param>
        /// <returns></returns>
        internal static string RequestActivation(QlmLicense instance, string webServiceUrl, string eActivationKey)
        {
            Dictionary<string, object> dic = new Dictionary<string, object>();
            // The key is sent under "ActivationKey" to the GenerateActivationKey method, and the
            // reply is returned unparsed.
            dic["ActivationKey"] = eActivationKey;

            string response = JsonFormatting.InvokeServiceMethodAsync(instance, webServiceUrl, "GenerateActivationKey", dic, CancellationToken.None).GetAwaiter().GetResult();
            return response;
        }

        /// <summary>
        /// ActivateLicense
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="webServiceUrl"></param>
        /// <param name="fieldName"></param>
        /// <param name="eFieldValue"></param>
        /// <param name="enable"></param>
        /// <returns></returns>
        internal static string UpdateLicenseField(QlmLicense instance, string webServiceUrl, string fieldName, string eFieldValue, bool enable)
        {
            Dictionary<string, object> dic = new Dictionary<string, object>();
            dic["FieldName"] = fieldName;
            dic["FieldValue"] = eFieldValue;
            // The flag is passed as a boolean value, not as text, together with the field name and
            // value for the ActivateLicense method.
            dic["Enable"] = enable;

            string response = JsonFormatting.InvokeServiceMethodAsync(instance, webServiceUrl, "ActivateLicense", dic, CancellationToken.None).GetAwaiter().GetResult();
            return response;
        }
    }
}
