using DorveTo;
using DorveTo.QlmWebService;
using System;
using System.Runtime.InteropServices;
using DorveTo.QlmAspService;

namespace DorveTo
{
    public partial class QlmLicense : IQlmLicense, IDisposable
    {
        /// <summary>
        /// Retrieve DataSet that matches Filter.
        /// </summary>
        /// <param name="webServiceUrl">
        /// QLM WebService URL.
        /// </param>
        /// <param name="table">
        /// Name of table or view to query.
        /// </param>
        /// <param name="filter">
        /// Filter is an expression to specify which records are being returned and support 
        /// compound clauses using AND, Range searches using greater (or equal) and less
        /// (or equal). Filter can contains multiple clauses separated by semicolons (;).
        /// Semicolon acts like the SQL AND operator. <p>
        /// Examples:
        ///    FeatureName=Evaluation&ProductCode=f44e737d-5b7c-4ca4-b2be-c4703200c5ff
        ///    CreationDate>2015-10-22 08:41:43&table=Products
        /// </p>
        /// </param>
        /// <param name="dataSet">
        /// DataSet returned by method as an XML string. The DataSet is serialized as XML and a
        /// DataTable object will be in the DataSet XML. 
        /// </param>
        /// <param name="response">
        /// If call was successful returns null. Otherwise error message is returned.
        /// </param>
        public void GetDataSetEx(string webServiceUrl, string table, string filter,
                                   ref string dataSet, out string response)
        {
            DorveTo.QlmWebService.QlmService qlmService;
            GetDataSetRequest qlmGetDataSetRequest;
            GetDataSetResponse qlmGetDataSetResponse;
            string encryptedTable;

            // Both outputs are cleared first, so a failure leaves dataSet empty and response
            // holding either the server reply or the logged exception text.
            response = string.Empty;
            // Clearing dataSet here means the value passed in by the caller is not what goes into
            // the request.
            dataSet = string.Empty;
            // The library's own licence check runs before any request (ActivateWithWebService).
            DisplayNagDialog();
            ActivateWithWebService(webServiceUrl);
            try
            {
                // A null, empty or whitespace-only filter is passed to the server unchanged, with
                // no "and;" prefix.
                if (!string.IsNullOrWhiteSpace(filter))
                {
                    filter = filter.Trim();
                    // The comparison uses the trimmed, lowercased filter. A filter equal to the
                    // StringTable entry is sent without the "and;" prefix, and any other filter is
                    // sent as "and;" plus the trimmed text.
                    if (filter.ToLower() != StringTable.GetErrorMessage(46273))
                    {
                        filter = "and;" + filter;
                    }
                }
                // Only the table name is encrypted, and it uses the regular security key. The
                // filter travels as plain text.
                encryptedTable = wsUtils.EncryptArguments(table, wsUtils.AdminEncryptionKey, encryptionEncoding);
                // A URL that UseNetCoreServer accepts goes over the REST path, which writes the
                // result into dataSet. Otherwise a service proxy is created and the response fields are copied
                // out by hand.
                if (UseNetCoreServer(webServiceUrl))
                {
                    response = QlmLicenseWebServiceExtensions.GetDataSet(this, GetWebServiceUrl(webServiceUrl), encryptedTable, filter, ref dataSet);
                }
                else
                {
                    qlmService = CreateServiceWithEndpoint(webServiceUrl, GUID, enableSoapExtension);
                    qlmGetDataSetRequest = new GetDataSetRequest(QlmWebServiceUtils.soapExtension, encryptedTable, filter, dataSet);
                    qlmGetDataSetResponse = qlmService.GetDataSetAsync(qlmGetDataSetRequest).Result;
                    response = qlmGetDataSetResponse.result;
                    dataSet = qlmGetDataSetResponse.dataSet;
                }
            }
            catch (System.Net.WebException ex)
            {
                // Only WebException is converted into response text. Other exception types
                // propagate to the caller.
                response = ConstructErrorResponse(Resources.tcc, ex, webServiceUrl);
            }
        }

        /// <summary>
        /// Retrieve DataSet that matches Filter.
        /// </summary>
        /// <param name="webServiceUrl">
        /// QLM WebService URL.
        /// </param>
        /// <param name="table">
        /// Name of table or view to query.
        /// </param>
        /// <param name="filter">
        /// Filter is an expression to specify which records are being returned and support 
        /// compound clauses using AND, Range searches using greater (or equal) and less
        /// (or equal). Filter can contains multiple clauses separated by semicolons (;).
        /// Semicolon acts like the SQL AND operator. <p>
        /// Examples:
        ///    FeatureName=Evaluation&ProductCode=f44e737d-5b7c-4ca4-b2be-c4703200c5ff
        ///    CreationDate>2015-10-22 08:41:43&table=Products
        /// </p>
        /// </param>
        /// <param name="maxRecords">
        /// Number of records to return. If -1 then call is similar to GetDataSet().
        /// </param>
        /// <param name="distinctFieldValue">
        /// If not null then only one record with matching field value is returned
        /// </param>
        /// <param name="uniqueIDField">
        /// Name of unique record ID field. If null SourceID is assumed.
        /// </param>
        /// <param name="dataSet">
        /// DataSet returned by method as an XML string. The DataSet is serialized as XML and a
        /// DataTable object will be in the DataSet XML. 
        /// </param>
        /// <param name="response">
        /// If call was successful returns null. Otherwise error message is returned.
        /// </param>
        public void GetDataSetEx2(string webServiceUrl, string table, string filter, int maxRecords,
                                    string distinctFieldValue, string uniqueIDField,
                                    ref string dataSet, out string response)
        {
            DorveTo.QlmWebService.QlmService qlmService;
            GetDataSetEx2Request qlmGetDataSetRequest;
            GetDataSetEx2Response qlmGetDataSetResponse;
            string encryptedTable;

            response = string.Empty;
            dataSet = string.Empty;

            DisplayNagDialog();
            ActivateWithWebService(webServiceUrl);
            try
            {
                // A null, empty or whitespace-only filter is sent unchanged.
                if (!string.IsNullOrWhiteSpace(filter))
                {
                    filter = filter.Trim();
                    // Same rule as GetDataSetEx but against a different StringTable entry: only an
                    // exact lowercase match skips the "and;" prefix.
                    if (filter.ToLower() != StringTable.GetErrorMessage(46207))
                    {
                        filter = "and;" + filter;
                    }
                }
                encryptedTable = wsUtils.EncryptArguments(table, wsUtils.AdminEncryptionKey, encryptionEncoding);
                // Two transport paths, as in GetDataSetEx. Both send the same request, and
                // The REST path fills dataSet by reference.
                if (UseNetCoreServer(webServiceUrl))
                {
                    response = QlmLicenseWebServiceExtensions.GetDataSetEx2(this, GetWebServiceUrl(webServiceUrl), encryptedTable, filter, maxRecords, distinctFieldValue, uniqueIDField, ref dataSet);
                }
                else
                {
                    qlmService = CreateServiceWithEndpoint(webServiceUrl, GUID, enableSoapExtension);
                    qlmGetDataSetRequest = new GetDataSetEx2Request(QlmWebServiceUtils.soapExtension,
                                        encryptedTable, filter, maxRecords,
                                        distinctFieldValue, uniqueIDField, dataSet);

                    qlmGetDataSetResponse = qlmService.GetDataSetEx2Async(qlmGetDataSetRequest).Result;

                    response = qlmGetDataSetResponse.result;
                    dataSet = qlmGetDataSetResponse.dataSet;
                }
            }
            catch (System.Net.WebException ex)
            {
                // Network failures become the response message. Other exceptions are not caught.
                response = ConstructErrorResponse(Resources.tcc, ex, webServiceUrl);
            }
        }

        /// <summary>
        /// Return compressed and serialized dataset that matches Filter.
        /// </summary>
        /// <param name="webServiceUrl">
        /// QLM WebService URL.
        /// </param>
        /// <param name="table">
        /// Name of table or view to query. You can join multiple tables, just use INNER JOIN
        /// clause. For example to return all products assigned to a license type. The table argument
        /// should be: "Products INNER JOIN LicenseFeatures ON Products.ProductCode=LicenseFeatures.ProductCode"
        /// To return all licenses with a specific feature included you would use:
        /// "LicenseTypes INNER JOIN LicenseFeatures ON LicenseTypes.LicenseTypeCode=LicenseFeatures.LicenseTypeCode"
        /// using "FeatureName=Evaluation" as filter.
        /// </param>
        /// <param name="filter">
        /// Filter is an expression to specify which records are returned. The filter support 
        /// compound clauses using AND, Range searches using greater (or equal) and less
        /// (or equal) and  supports sorting with ORDER BY. The filter can contains multiple 
        /// clauses separated by semicolons (;).
        /// Semicolon acts like the SQL AND operator. <p>
        /// Examples:
        ///    FeatureName=Evaluation&ProductCode=f44e737d-5b7c-4ca4-b2be-c4703200c5ff
        ///    CreationDate>2015-10-22 08:41:43&table=Products
        /// </p>
        /// </param>
        /// <param name="dataSet">
        /// DataSet returned by method as an GZipped and DES encrypted Base64 string.
        /// The DataSet is serialized as compressed XML and returned as an Base64 compress string.
        /// It has table. To restore the dataset you can use the 
        /// ConvertStringToSQLData() helper function.
        /// </param>
        /// <param name="response">
        /// If call was successful returns null. Otherwise error message is returned.
        /// </param>
        public void GetCompressedDataSet(string webServiceUrl, string table, string filter,
                                    ref string dataSet, out string response)
        {
            response = string.Empty;
            // Passing -1 for maxRecords, which the docs describe as the unlimited form. response
            // is overwritten by the callee.
            GetCompressedDataSetEx(webServiceUrl, table, filter, -1, ref dataSet, out response);
        }

        /// <summary>
        /// Return compressed and serialized dataset that matches Filter.
        /// </summary>
        /// <param name="webServiceUrl">
        /// QLM WebService URL.
        /// </param>
        /// <param name="table">
        /// Name of table or view to query. You can join multiple tables, just use INNER JOIN
        /// clause. For example to return all products assigned to a license type. The table argument
        /// should be: "Products INNER JOIN LicenseFeatures ON Products.ProductCode=LicenseFeatures.ProductCode"
        /// To return all licenses with a specific feature included you would use:
        /// "LicenseTypes INNER JOIN LicenseFeatures ON LicenseTypes.LicenseTypeCode=LicenseFeatures.LicenseTypeCode"
        /// using "FeatureName=Evaluation" as filter.
        /// </param>
        /// <param name="filter">
        /// Filter is an expression to specify which records are returned. The filter support 
        /// compound clauses using AND, Range searches using greater (or equal) and less
        /// (or equal) and  supports sorting with ORDER BY. The filter can contains multiple 
        /// clauses separated by semicolons (;).
        /// Semicolon acts like the SQL AND operator. <p>
        /// Examples:
        ///    FeatureName=Evaluation&ProductCode=f44e737d-5b7c-4ca4-b2be-c4703200c5ff
        ///    CreationDate>2015-10-22 08:41:43&table=Products
        /// </p>
        /// </param>
        /// <param name="maxRecords">
        /// Number of records to return. If -1 then call is similar to GetCompressedDataSet().
        /// Higher numbers will increase transaction time and perhaps time out.
        /// </param>
        /// <param name="dataSet">
        /// DataSet returned by method as an GZipped and DES encrypted Base64 string.
        /// The DataSet is serialized as compressed XML and returned as an Base64 compress string.
        /// It has table. To restore the dataset you can use the 
        /// ConvertStringToSQLData() helper function.
        /// </param>
        /// <param name="response">
        /// If call was successful returns null. Otherwise error message is returned.
        /// </param>
        public void GetCompressedDataSetEx(string webServiceUrl, string table, string filter, int maxRecords,
                                ref string dataSet, out string response)
        {
            byte[] compressedDataSet;
            bool hasCompressedData;

            compressedDataSet = null;
            response = string.Empty;
            dataSet = string.Empty;

            // The byte result is produced by GetCompressedDataSetEx2. This method only converts it
            // to a string.
            GetCompressedDataSetEx2(webServiceUrl, table, filter, maxRecords, out compressedDataSet, out response);

            // When no bytes come back, because of an error or an empty result, dataSet stays the
            // empty string and response carries the reason.
            hasCompressedData = (compressedDataSet != null);
            if (!hasCompressedData)
            {
                return;
            }
            // Conversion happens only for non-null bytes. A zero-length array is still passed to
            // DecompressBytesToString.
            dataSet = DecompressBytesToString(compressedDataSet);
        }

        /// <summary>
        /// Return compressed and serialized dataset that matches Filter.
        /// </summary>
        /// <param name="webServiceUrl">
        /// QLM WebService URL.
        /// </param>
        /// <param name="table">
        /// Name of table or view to query. You can join multiple tables, just use INNER JOIN
        /// clause. For example to return all products assigned to a license type. The table argument
        /// should be: "Products INNER JOIN LicenseFeatures ON Products.ProductCode=LicenseFeatures.ProductCode"
        /// To return all licenses with a specific feature included you would use:
        /// "LicenseTypes INNER JOIN LicenseFeatures ON LicenseTypes.LicenseTypeCode=LicenseFeatures.LicenseTypeCode"
        /// using "FeatureName=Evaluation" as filter.
        /// </param>
        /// <param name="filter">
        /// Filter is an expression to specify which records are returned. The filter support 
        /// compound clauses using AND, Range searches using greater (or equal) and less
        /// (or equal) and  supports sorting with ORDER BY. The filter can contains multiple 
        /// clauses separated by semicolons (;).
        /// Semicolon acts like the SQL AND operator. <p>
        /// Examples:
        ///    FeatureName=Evaluation&ProductCode=f44e737d-5b7c-4ca4-b2be-c4703200c5ff
        ///    CreationDate>2015-10-22 08:41:43&table=Products
        /// </p>
        /// </param>
        /// <param name="maxRecords">
        /// Number of records to return. If -1 then call is similar to GetCompressedDataSet().
        /// Higher numbers will increase transaction time and perhaps time out.
        /// </param>
        /// <param name="compressedDataSet">Compressed dataset</param>
        /// <param name="response">
        /// If call was successful returns null. Otherwise error message is returned.
        /// </param>
        public void GetCompressedDataSetEx2(string webServiceUrl, string table, string filter, int maxRecords,
                                        out byte[] compressedDataSet, out string response)
        {
            DorveTo.QlmWebService.QlmService qlmService;
            GetCompressedDataSetExRequest qlmGetCompressedDataSetExRequest;
            GetCompressedDataSetExResponse qlmGetCompressedDataSetExResponse;
            GetCompressedDataSetRequest qlmGetCompressedDataSetRequest;
            GetCompressedDataSetResponse qlmGetCompressedDataSetResponse;
            string encryptedTable;
            int errorCode;
            bool isGeneralException;

            // A null result marks "no data". Callers such as GetCompressedDataSetEx test for null,
            // not for length.
            compressedDataSet = null;
            response = string.Empty;

            DisplayNagDialog();
            ActivateWithWebService(webServiceUrl);
            try
            {
                // A null or whitespace-only filter skips the prefix logic and is sent as given.
                if (!string.IsNullOrWhiteSpace(filter))
                {
                    // A filter that matches the StringTable entry or the bare word "orderby" is
                    // sent as is. Every other non-blank filter gets the "and;" prefix, so
                    // "FeatureName=Evaluation" goes out as "and;FeatureName=Evaluation".
                    if ((filter.ToLower().Trim() == StringTable.GetErrorMessage(44002)) ||
                           (filter.ToLower().Trim() == "orderby"))
                    {
                    }
                    else
                    {
                        filter = "and;" + filter;
                    }
                }
                encryptedTable = wsUtils.EncryptArguments(table, wsUtils.AdminEncryptionKey, encryptionEncoding);
                // The REST path fills compressedDataSet. Only the other path has the
                // AggregateException fallback.
                if (UseNetCoreServer(webServiceUrl))
                {
                    response = QlmLicenseWebServiceExtensions.GetCompressedDataSetEx(this, GetWebServiceUrl(webServiceUrl), encryptedTable, filter, maxRecords, out compressedDataSet);
                }
                else
                {
                    qlmService = CreateServiceWithEndpoint(webServiceUrl, GUID, enableSoapExtension);
                    qlmGetCompressedDataSetExRequest = new GetCompressedDataSetExRequest(QlmWebServiceUtils.soapExtension,
                                                            encryptedTable, filter, maxRecords,
                                                            compressedDataSet);
                    // The inner try catches only AggregateException. A WebException still reaches
                    // the outer catch and becomes the response text.
                    try
                    {
                        qlmGetCompressedDataSetExResponse = qlmService.GetCompressedDataSetExAsync(qlmGetCompressedDataSetExRequest).Result;
                        compressedDataSet = qlmGetCompressedDataSetExResponse.compressedDataSet;
                        response = qlmGetCompressedDataSetExResponse.result;
                    }
                    catch (System.AggregateException excep)
                    {
                        errorCode = Marshal.GetHRForException(excep);
                        // An error code equal to this value selects the fallback to the older
                        // GetCompressedDataSet call, which takes no maxRecords, so the whole
                        // filtered set is requested. Any other code is rethrown unchanged.
                        isGeneralException = (errorCode == -2146233088);
                        if (isGeneralException)
                        {
                            qlmGetCompressedDataSetRequest =
                                new GetCompressedDataSetRequest(QlmWebServiceUtils.soapExtension,
                                                            encryptedTable, filter,
                                                            compressedDataSet);
                            qlmGetCompressedDataSetResponse = qlmService.GetCompressedDataSetAsync(qlmGetCompressedDataSetRequest).Result;
                            compressedDataSet = qlmGetCompressedDataSetResponse.compressedDataSet;
                            response = qlmGetCompressedDataSetResponse.result;
                        }
                        else
                        {
                            // A rethrow keeps the original stack. An AggregateException is not
                            // caught by the WebException handler, so it propagates to the caller.
                            throw;
                        }
                    }
                }
            }
            catch (System.Net.WebException ex)
            {
                // Network failures from either path, including the fallback call, are turned into
                // the response message.
                response = ConstructErrorResponse(Resources.tcc, ex, webServiceUrl);
            }
        }

        /// <summary>
        /// Get full data for the specified table
        /// </summary>
        /// <param name="webServiceUrl">
        /// QLM WebService URL.
        /// </param>
        /// <param name="table">
        /// Name of table or view to query. You can join multiple tables, just use INNER JOIN
        /// clause. For example to return all products assigned to a license type. The table argument
        /// should be: "Products INNER JOIN LicenseFeatures ON Products.ProductCode=LicenseFeatures.ProductCode"
        /// To return all licenses with a specific feature included you would use:
        /// "LicenseTypes INNER JOIN LicenseFeatures ON LicenseTypes.LicenseTypeCode=LicenseFeatures.LicenseTypeCode"
        /// using "FeatureName=Evaluation" as filter.
        /// </param>
        /// <param name="filter">
        /// Filter is an expression to specify which records are returned. The filter support 
        /// compound clauses using AND, Range searches using greater (or equal) and less
        /// (or equal) and  supports sorting with ORDER BY. The filter can contains multiple 
        /// clauses separated by semicolons (;).
        /// Semicolon acts like the SQL AND operator. <p>
        /// Examples:
        ///    FeatureName=Evaluation&ProductCode=f44e737d-5b7c-4ca4-b2be-c4703200c5ff
        ///    CreationDate>2015-10-22 08:41:43&table=Products
        /// </p>
        /// </param>
        /// <param name="maxRecords">
        /// Number of records to return. If -1 then call is similar to GetCompressedDataSetEx().
        /// </param>
        /// <param name="compressedDataSet">Compressed dataset.</param>
        /// <param name="response">
        /// If call was successful returns null. Otherwise error message is returned.
        /// </param>
        public void GetTableDataForBackup(string webServiceUrl, string table, string filter, int maxRecords,
            out byte[] compressedDataSet, out string response)
        {
            DorveTo.QlmWebService.QlmService qlmService;
            GetTableDataForBackupRequest qlmGetTableDataForBackupRequest;
            GetTableDataForBackupResponse qlmGetTableDataForBackupResponse;
            GetCompressedDataSetRequest qlmGetCompressedDataSetRequest;
            GetCompressedDataSetResponse qlmGetCompressedDataSetResponse;
            string encryptedTable;
            int errorCode;
            bool isGeneralException;

            // Starts as null, and stays null when the call fails before the server replies.
            compressedDataSet = null;
            response = string.Empty;

            DisplayNagDialog();
            ActivateWithWebService(webServiceUrl);
            try
            {
                // A blank filter is sent unchanged.
                if (!string.IsNullOrWhiteSpace(filter))
                {
                    // A filter that matches the StringTable entry or "orderby" after lowering and
                    // trimming is passed through unprefixed. Unlike GetDataSetEx, the filter that
                    // is sent is not trimmed, only the compared copy is.
                    if ((filter.ToLower().Trim() == StringTable.GetErrorMessage(43849)) ||
                           (filter.ToLower().Trim() == "orderby"))
                    {
                    }
                    else
                    {
                        filter = "and;" + filter;
                    }
                }
                encryptedTable = wsUtils.EncryptArguments(table, wsUtils.AdminEncryptionKey, encryptionEncoding);
                // Only the SOAP path below retries on AggregateException. This path
                // leaves exceptions to the outer handler.
                if (UseNetCoreServer(webServiceUrl))
                {
                    response = QlmLicenseWebServiceExtensions.GetTableDataForBackup(this, GetWebServiceUrl(webServiceUrl), encryptedTable, filter, maxRecords, out compressedDataSet);
                }
                else
                {
                    qlmService = CreateServiceWithEndpoint(webServiceUrl, GUID, enableSoapExtension);
                    qlmGetTableDataForBackupRequest = new GetTableDataForBackupRequest(QlmWebServiceUtils.soapExtension,
                                                                encryptedTable, filter, maxRecords, compressedDataSet);
                    // As in GetCompressedDataSetEx2, a rethrown AggregateException is not a
                    // WebException, so it escapes this method.
                    try
                    {
                        qlmGetTableDataForBackupResponse = qlmService.GetTableDataForBackupAsync(qlmGetTableDataForBackupRequest).Result;
                        compressedDataSet = qlmGetTableDataForBackupResponse.compressedDataSet;
                        response = qlmGetTableDataForBackupResponse.result;
                    }
                    catch (System.AggregateException excep)
                    {
                        errorCode = Marshal.GetHRForException(excep);
                        // Same fallback rule as GetCompressedDataSetEx2: only this error code
                        // retries with GetCompressedDataSet, which takes no maxRecords. A backup
                        // in that case returns the plain compressed set for the filter.
                        isGeneralException = (errorCode == -2146233088);
                        if (isGeneralException)
                        {
                            qlmGetCompressedDataSetRequest = new GetCompressedDataSetRequest
                            (QlmWebServiceUtils.soapExtension, encryptedTable, filter, compressedDataSet);
                            qlmGetCompressedDataSetResponse = qlmService.GetCompressedDataSetAsync(qlmGetCompressedDataSetRequest).Result;
                            compressedDataSet = qlmGetCompressedDataSetResponse.compressedDataSet;
                            response = qlmGetCompressedDataSetResponse.result;
                        }
                        else
                        {
                            // Unmatched error codes propagate to the caller.
                            throw;
                        }
                    }
                }
            }
            catch (System.Net.WebException ex)
            {
                // Network failures from either path are logged and returned as the response.
                response = ConstructErrorResponse(Resources.tcc, ex, webServiceUrl);
            }
        }

        /// <summary>
        /// Cancel the maintenance contract for the specified activation.
        /// </summary>
        /// <param name="webServiceUrl">
        /// QLM WebService URL.
        /// </param>
        /// <param name="activationKey">
        /// ActivationKey for the license to cancel.
        /// </param>
        /// <param name="response">
        /// Reply message from server. If call succeeds the action code returned by this 
        /// string. The Member ActionCode => QlmLicenseAction describes the action code 
        /// returned by this function.
        /// </param>
        /// <returns>
        /// True if call succeeds.
        /// </returns>
        public bool CancelMaintenancePlan(string webServiceUrl, string activationKey, out string response)
        {
            DorveTo.QlmWebService.QlmService qlmService;
            bool urlExists;
            string encryptedActivationKey;
            CancelMaintenancePlanResponse qlmCancelMaintenancePlanResponse;
            bool bResult;

            response = string.Empty;
            qlmService = null;
            urlExists = false;
            DisplayNagDialog();
            ActivateWithWebService(webServiceUrl);
            try
            {
                // The activation key is encrypted with the regular security key before either
                // transport path sends it.
                encryptedActivationKey = wsUtils.EncryptArguments(activationKey, wsUtils.AdminEncryptionKey, encryptionEncoding);

                urlExists = UseNetCoreServer(webServiceUrl);
                if (urlExists)
                {
                    response = QlmLicenseWebServiceExtensions.CancelMaintenancePlan(this, GetWebServiceUrl(webServiceUrl), encryptedActivationKey);
                }
                else
                {
                    qlmService = CreateServiceWithEndpoint(webServiceUrl, GUID, enableSoapExtension);
                    qlmCancelMaintenancePlanResponse = qlmService.CancelMaintenancePlanAsync(new CancelMaintenancePlanRequest(QlmWebServiceUtils.soapExtension, encryptedActivationKey)).Result;

                    response = qlmCancelMaintenancePlanResponse.result;
                }
            }
            catch (System.Net.WebException ex)
            {
                // The error text replaces any server reply in response.
                response = ConstructErrorResponse(Resources.tcc, ex, webServiceUrl);
            }
            // The result is set after the try/catch, so a WebException still yields true. Callers
            // must inspect response to learn the outcome.
            bResult = true;
            return bResult;
        }

        /// <summary>
        /// Enable/Disable any product based on Generic  field and value. For example to disable ProductCode
        /// </summary>
        /// <param name="webServiceUrl">
        /// QLM WebService URL.
        /// </param>
        /// <param name="fieldName">
        /// Field name. Like ProductCode or ProductName
        /// </param>
        /// <param name="fieldValue">
        /// Filter value. The value to look for
        /// </param>
        /// <param name="enable">
        /// True to enable, false to disable.
        /// </param>
        /// <param name="response">
        /// If call true returns action or null. If call fails returns error message.
        /// </param>
        /// <returns>
        /// True if call was successful. False otherwise. You need to check response to check 
        /// the call actually returned what you expected. Call LastSoapException() and 
        /// LastSoapExceptionStackTrace() to get the system exception. Response will contain the 
        /// XmlText for SoapExceptions you can feed into NewtonSoft JSon parser and convert in 
        /// QlmException class.
        /// </returns>
        public bool EnableGeneric(string webServiceUrl, string fieldName, string fieldValue, bool enable, out string response)
        {
            DorveTo.QlmWebService.QlmService qlmService;
            bool urlExists;
            string encryptedFieldValue;
            string errorMessage;
            ILicenseInfo licenseInfo;
            bool bResult;

            response = string.Empty;
            errorMessage = string.Empty;
            // licenseInfo is created only to receive the parse result. It is not returned to the
            // caller.
            licenseInfo = Activator.CreateInstance<LicenseInfo>();
            DisplayNagDialog();
            ActivateWithWebService(webServiceUrl);
            try
            {
                // Only the field value is encrypted. The field name is sent as given.
                encryptedFieldValue = wsUtils.EncryptArguments(fieldValue, wsUtils.AdminEncryptionKey, encryptionEncoding);

                urlExists = UseNetCoreServer(webServiceUrl);
                if (urlExists)
                {
                    response = QlmLicenseWebServiceExtensions.EnableGeneric(this, GetWebServiceUrl(webServiceUrl), fieldName, encryptedFieldValue, enable);
                }
                else
                {
                    qlmService = CreateServiceWithEndpoint(webServiceUrl, GUID, enableSoapExtension);
                    response = qlmService.EnableGenericAsync(new EnableGenericRequest(QlmWebServiceUtils.soapExtension,
                                fieldName, encryptedFieldValue, enable)).Result.result;
                }
            }
            catch (System.Net.WebException ex)
            {
                // The logged error text is then passed to ParseResults, which sets the return
                // value.
                response = ConstructErrorResponse(Resources.tcc, ex, webServiceUrl);
            }
            // The success value comes from parsing response as license info, so a logged network
            // error or unparseable reply produces whatever ParseResults returns for it.
            bResult = ParseResults(response, ref licenseInfo, ref errorMessage);
            return bResult;
        }

        /// <summary>
        /// Get activation log based on ActivationKey.
        /// </summary>
        /// <param name="webServiceUrl">
        /// QLM WebService URL.
        /// </param>
        /// <param name="activationKey">
        /// ActivationKey to look for.
        /// </param>
        /// <param name="dataSet">
        /// Serialized DataSet containing entries. Might be an empty DataSet.
        /// </param>
        /// <param name="response">
        /// If method succeeds return null. Otherwise call failed and Response will
        /// provide additional information.
        /// </param>
        public void GetActivationLog(string webServiceUrl, string activationKey, ref string dataSet, out string response)
        {
            DorveTo.QlmWebService.QlmService qlmService;
            bool urlExists;
            string encryptedActivationKey;
            GetActivationLogRequest qlmGetActivationLogRequest;
            GetActivationLogResponse qlmGetActivationLogResponse;

            // dataSet is not cleared here, so its incoming value is sent in the request on both
            // paths.
            response = string.Empty;
            DisplayNagDialog();
            ActivateWithWebService(webServiceUrl);
            try
            {
                // This call encrypts with the communication key, not the service key
                // like the other calls in this class. The server must decrypt the activation key
                // with the matching key.
                encryptedActivationKey = wsUtils.EncryptArguments(activationKey, wsUtils.CommunicationEncryptionKey, encryptionEncoding);
                urlExists = UseNetCoreServer(webServiceUrl);
                if (urlExists)
                {
                    response = QlmLicenseWebServiceExtensions.GetActivationLog(this, GetWebServiceUrl(webServiceUrl), encryptedActivationKey, ref dataSet);
                }
                else
                {
                    qlmService = CreateServiceWithEndpoint(webServiceUrl, GUID, enableSoapExtension);
                    // The caller's dataSet is forwarded in the request, and it is replaced by the
                    // server's dataSet on success.
                    qlmGetActivationLogRequest = new GetActivationLogRequest(QlmWebServiceUtils.soapExtension,
                                                                        encryptedActivationKey, dataSet);
                    qlmGetActivationLogResponse = qlmService.GetActivationLogAsync(qlmGetActivationLogRequest).Result;
                    response = qlmGetActivationLogResponse.result;
                    dataSet = qlmGetActivationLogResponse.dataSet;
                }
            }
            catch (System.Net.WebException ex)
            {
                // dataSet keeps whatever value it held before the failure, because this method
                // does not clear it.
                response = ConstructErrorResponse(Resources.tcc, ex, webServiceUrl);
            }
        }
    }
}
