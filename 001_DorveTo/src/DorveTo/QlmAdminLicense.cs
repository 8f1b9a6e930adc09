/*
 * Runs administrative requests against a license web service. Each public method follows the same
 * path: DisplayNagDialog, then ActivateWithWebService, then exactly one server request, then
 * ParseResults on the result text the server returns. UseNetCoreServer(webServiceUrl) chooses the
 * transport for each call. When it is true, a static helper on
 * QlmSupportLicenseWebServiceExtensions or QlmLicenseWebServiceExtensions gets this instance and
 * the URL from GetWebServiceUrl. Otherwise a SOAP client from CreateServiceWithEndpoint is created
 * and its async method is waited on through Result. Inherited members such as GUID,
 * enableSoapExtension, encryptionEncoding, wsUtils and qlmLTUtils are read on every call and never
 * changed here. Exceptions are caught in two layers (WebException inside, any Exception outside)
 * and reported through the return value, an error text and a LogEvent entry.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Net;


using DorveTo.QlmAspService;
using System.Xml;

namespace DorveTo
{
    /// <summary>
    /// Every public method blocks the calling thread for the whole round trip, even on the SOAP
    /// path, because it reads Task.Result instead of awaiting. A caller that needs the UI to stay
    /// responsive must run these methods on a worker thread.
    /// </summary>
    class QlmAdminLicense : QlmLicense
    {
        /// <summary>
        /// Source name passed to LogEvent in every handler, next to a numeric code. Several methods
        /// reuse the same pair of codes (35 and 40, 25 and 30, 55 and 60, 65 and 70), so only the
        /// logged message tells those methods apart.
        /// </summary>
        private const string CLASSNAME = "QlmAdminLicense";

        /// <summary>
        /// Has no body; all state the calls use is inherited from QlmLicense.
        /// </summary>
        public QlmAdminLicense()
        {
        }

        /// <summary>
        /// Calls QueryTable with the name qryLicenseInfo. The schema comes back as a string in
        /// dataSet. The return value is ParseResults' verdict on the server's result text, not a
        /// check on the schema itself.
        /// </summary>
        public bool GetLicenseInfoSchema(string webServiceUrl, out string dataSet, out string errorMessage)
        {
            bool ret = QueryTable(webServiceUrl, "qryLicenseInfo", out dataSet, out errorMessage);
            return ret;
        }

        /// <summary>
        /// Fetches the schema of one named table or query as a string. dataSet receives whatever
        /// the server sent before ParseResults runs, so it can hold data even when the method
        /// returns false. The table name selects the request type only on the SOAP path; on the
        /// other path it is forwarded unchanged to the extension helper.
        /// </summary>
        public bool QueryTable(string webServiceUrl, string table, out string dataSet, out string errorMessage)
        {
            // The outputs start empty so that every early exit through a handler leaves defined
            // values: dataSet empty, ret false, and errorMessage filled by that handler.
            dataSet = string.Empty;
            errorMessage = string.Empty;
            bool ret = false;
            // Stays empty when no SOAP branch matches the table name, and ParseResults then
            // receives this empty string.
            string searchResult = string.Empty;

            try
            {
                // Runs before any network access and inside the outer try. An exception here or in
                // ActivateWithWebService skips the request entirely and reaches the outer
                // Exception handler, which logs code 10.
                DisplayNagDialog();

                // Called with the same URL the request will use. Every public method keeps this
                // order, nag dialog first and activation second, before choosing a transport.
                ActivateWithWebService(webServiceUrl);

                try
                {
                    // Decided on each call from the URL, so one instance can reach different kinds
                    // of server from one call to the next.
                    bool useNetServer = UseNetCoreServer(webServiceUrl);
                    if (useNetServer)
                    {
                        // The helper gets this instance and the adjusted URL, returns the result
                        // text, and fills dataSet by ref. The table name goes through as given, so
                        // none of the StringTable matching below applies on this path.
                        searchResult = QlmSupportLicenseWebServiceExtensions.GetLicenseInfoSchema(this, GetWebServiceUrl(webServiceUrl), table, ref dataSet);
                    }
                    else
                    {
                        // A new client is built on each call from the URL, the inherited GUID and
                        // the enableSoapExtension flag. No client is kept between calls.
                        var qlmService = CreateServiceWithEndpoint(webServiceUrl, GUID, enableSoapExtension);

                        // Each branch compares table with one StringTable entry and sends the
                        // typed schema request that belongs to it; the first branch accepts either
                        // of two entries. The == comparison is exact and case-sensitive, so a name
                        // that differs only in case matches no branch. In that case no request
                        // goes out.
                        if (table == StringTable.GetErrorMessage(23585) || table == StringTable.GetErrorMessage(21399))
                        {
                            // The request type carries the dataSet parameter, so the current
                            // value, still empty at this point, is sent. The reply's dataSet then
                            // replaces it.
                            var qlmReq = new GetLicenseInfoSchemaRequest(QlmWebServiceUtils.soapExtension, dataSet);
                            // Result waits for the SOAP call to finish. A fault inside the task
                            // comes back wrapped in AggregateException, which is not a
                            // WebException, so it reaches the outer handler with the wrapper's
                            // message.
                            var qlmResp = qlmService.GetLicenseInfoSchemaAsync(qlmReq).Result;

                            dataSet = qlmResp.dataSet;
                            searchResult = qlmResp.result;
                        }
                        else if (table == StringTable.GetErrorMessage(21389))
                        {
                            var qlmReq = new GetCustomersSchemaRequest(QlmWebServiceUtils.soapExtension, dataSet);
                            var qlmResp = qlmService.GetCustomersSchemaAsync(qlmReq).Result;

                            dataSet = qlmResp.dataSet;
                            searchResult = qlmResp.result;
                        }
                        else if (table == StringTable.GetErrorMessage(21437))
                        {
                            var qlmReq = new GetActivationAttemptsSchemaRequest(QlmWebServiceUtils.soapExtension, dataSet);
                            var qlmResp = qlmService.GetActivationAttemptsSchemaAsync(qlmReq).Result;

                            dataSet = qlmResp.dataSet;
                            searchResult = qlmResp.result;
                        }
                        else if (table == StringTable.GetErrorMessage(21358))
                        {
                            var qlmReq = new GetAnalyticsInstallsSchemaRequest(QlmWebServiceUtils.soapExtension, dataSet);
                            var qlmResp = qlmService.GetAnalyticsInstallsSchemaAsync(qlmReq).Result;

                            dataSet = qlmResp.dataSet;
                            searchResult = qlmResp.result;
                        }
                        else if (table == StringTable.GetErrorMessage(21270))
                        {
                            var qlmReq = new GetAuditTrailSchemaRequest(QlmWebServiceUtils.soapExtension, dataSet);
                            var qlmResp = qlmService.GetAuditTrailSchemaAsync(qlmReq).Result;

                            dataSet = qlmResp.dataSet;
                            searchResult = qlmResp.result;
                        }
                        else if (table == StringTable.GetErrorMessage(19265))
                        {
                            var qlmReq = new GetLicenseHistoryInfoSchemaRequest(QlmWebServiceUtils.soapExtension, dataSet);
                            var qlmResp = qlmService.GetLicenseHistoryInfoSchemaAsync(qlmReq).Result;

                            dataSet = qlmResp.dataSet;
                            searchResult = qlmResp.result;
                        }
                        else if (table == StringTable.GetErrorMessage(18290))
                        {
                            var qlmReq = new GetIllegalComputersSchemaRequest(QlmWebServiceUtils.soapExtension, dataSet);
                            var qlmResp = qlmService.GetIllegalComputersSchemaAsync(qlmReq).Result;

                            dataSet = qlmResp.dataSet;
                            searchResult = qlmResp.result;
                        }
                        else if (table == StringTable.GetErrorMessage(18239))
                        {
                            var qlmReq = new GetActivationLogSchemaRequest(QlmWebServiceUtils.soapExtension, dataSet);
                            var qlmResp = qlmService.GetActivationLogSchemaAsync(qlmReq).Result;

                            dataSet = qlmResp.dataSet;
                            searchResult = qlmResp.result;
                        }
                    }

                    // This LicenseInfo only exists as a target for ParseResults and is dropped
                    // afterwards. The method's outputs are ret, dataSet and errorMessage.
                    ILicenseInfo licinfo = new LicenseInfo();
                    // ret depends only on how ParseResults reads the server's result text. A
                    // delivered schema with an error result still gives false, and ParseResults
                    // writes its message into errorMessage through ref.
                    ret = ParseResults(searchResult, ref licinfo, ref errorMessage);
                }
                catch (WebException e)
                {
                    // Builds the caller's message from the Resources.tcc text, the exception and
                    // the URL, then logs it under code 5. ret stays false.
                    errorMessage = ConstructErrorResponse(Resources.tcc, e, webServiceUrl);
                    LogEvent(LogType.Error, 5, CLASSNAME, errorMessage);
                }
            }
            catch (Exception e)
            {
                // Catches everything the inner handler does not: the nag dialog, activation,
                // AggregateException from a blocked Result, and errors from ParseResults. The
                // caller gets only the raw exception message.
                errorMessage = e.Message;
                LogEvent(LogType.Error, 10, CLASSNAME, errorMessage);
            }

            return ret;
        }

        /// <summary>
        /// Calls QueryTable with the name tblCustomers. On the SOAP path the result therefore
        /// depends on which StringTable entry, if any, equals that name.
        /// </summary>
        public bool GetCustomersSchema(string webServiceUrl, out string dataSet, out string errorMessage)
        {
            return QueryTable(webServiceUrl, "tblCustomers", out dataSet, out errorMessage);
        }

        /// <summary>
        /// Gets the customers schema through the SOAP client only. It never calls UseNetCoreServer,
        /// unlike GetCustomersSchema, so the URL must point at an endpoint that answers
        /// GetCustomersSchema over SOAP.
        /// </summary>
        public bool FetchCustomers(string webServiceUrl, out string dataSet, out string errorMessage)
        {
            dataSet = string.Empty;
            errorMessage = string.Empty;
            bool ret = false;

            try
            {
                string searchResult = string.Empty;
                DisplayNagDialog();
                ActivateWithWebService(webServiceUrl);

                try
                {
                    var qlmService = CreateServiceWithEndpoint(webServiceUrl, GUID, enableSoapExtension);
                    // dataSet is still empty here; the request sends it as the initial value, and
                    // the response replaces it.
                    var qlmReq = new GetCustomersSchemaRequest(QlmWebServiceUtils.soapExtension, dataSet);
                    var qlmResp = qlmService.GetCustomersSchemaAsync(qlmReq).Result;

                    dataSet = qlmResp.dataSet;
                    searchResult = qlmResp.result;

                    ILicenseInfo licinfo = new LicenseInfo();
                    // As in QueryTable, the success flag comes only from the parsed result text,
                    // not from whether dataSet holds anything.
                    ret = ParseResults(searchResult, ref licinfo, ref errorMessage);
                }
                catch (WebException e)
                {
                    errorMessage = ConstructErrorResponse(Resources.tcc, e, webServiceUrl);
                    // Codes 15 and 20 tell apart, in the log, a transport error from any other
                    // exception in this method.
                    LogEvent(LogType.Error, 15, CLASSNAME, errorMessage);
                }
            }
            catch (Exception e)
            {
                errorMessage = e.Message;
                LogEvent(LogType.Error, 20, CLASSNAME, errorMessage);
            }

            return ret;
        }

        /// <summary>
        /// Sends SQL text to the server and returns the resulting data as a string in dataSet. The
        /// return value says only whether the server's result text parsed as success; dataSet is
        /// set before that check and is kept either way.
        /// </summary>
        public bool ExecuteSqlQuery(string webServiceUrl, string sql, out string dataSet, out string errorMessage)
        {
            bool ret = false;
            dataSet = string.Empty;
            errorMessage = string.Empty;

            try
            {
                string searchResult = string.Empty;
                DisplayNagDialog();
                ActivateWithWebService(webServiceUrl);

                try
                {
                    // The SQL is encrypted, with wsUtils.QueryResultFormat as the second argument
                    // and the instance's encoding, before either transport sees it. Both paths
                    // send only the encrypted form.
                    var amendSql = wsUtils.EncryptArguments(sql, wsUtils.QueryResultFormat, this.encryptionEncoding);
                    bool useNetServer = UseNetCoreServer(webServiceUrl);
                    if (useNetServer)
                    {
                        // Both paths reach the same server operation, GetDataSetSchema. Here
                        // dataSet is filled by ref; on the SOAP path it is copied from the
                        // response.
                        searchResult = QlmSupportLicenseWebServiceExtensions.GetDataSetSchema(this, GetWebServiceUrl(webServiceUrl), amendSql, ref dataSet);
                    }
                    else
                    {
                        var qlmService = CreateServiceWithEndpoint(webServiceUrl, GUID, enableSoapExtension);
                        var qlmReq = new GetDataSetSchemaRequest(QlmWebServiceUtils.soapExtension, amendSql, dataSet);
                        var qlmResp = qlmService.GetDataSetSchemaAsync(qlmReq).Result;

                        dataSet = qlmResp.dataSet;
                        searchResult = qlmResp.result;
                    }

                    ILicenseInfo licinfo = new LicenseInfo();
                    ret = ParseResults(searchResult, ref licinfo, ref errorMessage);
                }
                catch (WebException e)
                {
                    errorMessage = ConstructErrorResponse(Resources.tcc, e, webServiceUrl);
                    // Codes 182 and 183 mark this method's two kinds of failure in the log.
                    LogEvent(LogType.Error, 182, CLASSNAME, errorMessage);
                }
            }
            catch (Exception e)
            {
                errorMessage = e.Message;
                LogEvent(LogType.Error, 183, CLASSNAME, errorMessage);
            }

            return ret;
        }

        /// <summary>
        /// Finds licenses whose IP_Address equals ipAddress by building a filter and reading
        /// qryLicenseInfo through the inherited GetDataSetEx2. liList stays null unless the server
        /// result parses as success. In that case it is rebuilt from the returned dataset string.
        /// </summary>
        public bool FindLicensesByIpAddress(string webServiceUrl, string ipAddress, out List<ILicenseInfo> liList, out string errorMessage)
        {
            bool ret = false;
            errorMessage = string.Empty;
            string searchResult = string.Empty;
            // null, not an empty list, is what the caller sees after any failure, so callers must
            // check for null before using the list.
            liList = null;

            try
            {
                DisplayNagDialog();
                ActivateWithWebService(webServiceUrl);
                try
                {
                    string dataset = string.Empty;
                    string filter = " IP_Address='" + (ipAddress ?? string.Empty).Replace("'", "''") + "' ";
                    // The filter is not encrypted here. The literal 1 and the two empty strings
                    // are passed as they stand. dataset receives the rows by ref and searchResult
                    // the server's result text.
                    GetDataSetEx2(webServiceUrl, "qryLicenseInfo", filter, 1, String.Empty, String.Empty, ref dataset, out searchResult);

                    ILicenseInfo li = new LicenseInfo();
                    ret = ParseResults(searchResult, ref li, ref errorMessage);
                    if (ret)
                    {
                        // Runs only after a parsed success, and errorMessage is overwritten with
                        // whatever the list loader reports. The final message therefore comes from
                        // the loader, not from ParseResults.
                        liList = LicenseInfo.LoadLicenseInfoListFromDataset(dataset, out errorMessage);
                    }
                }
                catch (WebException e)
                {
                    errorMessage = ConstructErrorResponse(Resources.tcc, e, webServiceUrl);
                    // Codes 175 and 180 label the transport and general failures of this method.
                    LogEvent(LogType.Error, 175, CLASSNAME, errorMessage);
                }
            }
            catch (Exception e)
            {
                errorMessage = e.Message;
                LogEvent(LogType.Error, 180, CLASSNAME, errorMessage);
            }

            return ret;
        }

        /// <summary>
        /// Sends a byte array of email templates to the server. The encrypted argument is the fixed
        /// string UpdateEmailTemplates, not caller data; the template bytes are passed beside it as
        /// given. Only the parsed success flag and errorMessage come back.
        /// </summary>
        public bool UploadEmailTemplates(string webServiceUrl, byte[] emailTemplates, out string errorMessage)
        {
            // Declared before the try but assigned only in the SOAP branch; the other branch never
            // touches it.
            QlmWebService.QlmService qlmService;
            bool ret = false;
            errorMessage = string.Empty;
            string searchResult = string.Empty;

            try
            {
                DisplayNagDialog();
                ActivateWithWebService(webServiceUrl);
                try
                {
                    // Encrypts the operation name with QueryResultFormat and the instance
                    // encoding. The encrypted text is the second parameter on both transports,
                    // ahead of the raw bytes.
                    var amendEmailTemplates = wsUtils.EncryptArguments("UpdateEmailTemplates", wsUtils.QueryResultFormat, this.encryptionEncoding);
                    bool useNetServer = UseNetCoreServer(webServiceUrl);
                    if (useNetServer)
                    {
                        searchResult = QlmSupportLicenseWebServiceExtensions.UpdateEmailTemplates(this, GetWebServiceUrl(webServiceUrl), amendEmailTemplates, emailTemplates);
                    }
                    else
                    {
                        qlmService = CreateServiceWithEndpoint(webServiceUrl, GUID, enableSoapExtension);
                        // The positional SOAP method returns a response object, and its result
                        // field holds the text that ParseResults reads.
                        searchResult = qlmService.UpdateEmailTemplatesAsync(QlmWebServiceUtils.soapExtension, amendEmailTemplates, emailTemplates).Result.result;
                    }

                    ILicenseInfo licinfo = new LicenseInfo();
                    ret = ParseResults(searchResult, ref licinfo, ref errorMessage);
                }
                catch (WebException e)
                {
                    errorMessage = ConstructErrorResponse(Resources.tcc, e, webServiceUrl);
                    // Codes 25 and 30 are also used by GetLicensesForUser, so log entries from the
                    // two methods share codes.
                    LogEvent(LogType.Error, 25, CLASSNAME, errorMessage);
                }
            }
            catch (Exception e)
            {
                errorMessage = e.Message;
                LogEvent(LogType.Error, 30, CLASSNAME, errorMessage);
            }

            return ret;
        }

        /// <summary>
        /// Fetches the stored email templates into emailTemplates by ref. On the SOAP path the
        /// caller's array is sent in the request first. It is then replaced by the response array
        /// before ParseResults runs, so the caller gets the returned array even when ret is false.
        /// </summary>
        public bool DownloadEmailTemplates(string webServiceUrl, ref byte[] emailTemplates, out string errorMessage)
        {
            QlmWebService.QlmService qlmService;
            bool ret = false;
            errorMessage = string.Empty;
            string searchResult = string.Empty;

            try
            {
                DisplayNagDialog();
                ActivateWithWebService(webServiceUrl);
                try
                {
                    // As with the upload, only the fixed operation name is encrypted; the ref
                    // array itself is not.
                    var amendEmailTemplates = wsUtils.EncryptArguments("DownloadEmailTemplates", wsUtils.QueryResultFormat, this.encryptionEncoding);
                    bool useNetServer = UseNetCoreServer(webServiceUrl);
                    if (useNetServer)
                    {
                        searchResult = QlmSupportLicenseWebServiceExtensions.DownloadEmailTemplates(this, GetWebServiceUrl(webServiceUrl), amendEmailTemplates, ref emailTemplates);
                    }
                    else
                    {
                        qlmService = CreateServiceWithEndpoint(webServiceUrl, GUID, enableSoapExtension);
                        var qlmReq = new DownloadEmailTemplatesRequest(QlmWebServiceUtils.soapExtension, amendEmailTemplates, emailTemplates);
                        var qlmResp = qlmService.DownloadEmailTemplatesAsync(qlmReq).Result;

                        searchResult = qlmResp.result;
                        // Assigned before ParseResults, so this array reaches the caller whatever
                        // the parse decides.
                        emailTemplates = qlmResp.emailTemplates;
                    }

                    ILicenseInfo licinfo = new LicenseInfo();
                    ret = ParseResults(searchResult, ref licinfo, ref errorMessage);
                }
                catch (WebException e)
                {
                    errorMessage = ConstructErrorResponse(Resources.tcc, e, webServiceUrl);
                    LogEvent(LogType.Error, 35, CLASSNAME, errorMessage);
                }
            }
            catch (Exception e)
            {
                errorMessage = e.Message;
                LogEvent(LogType.Error, 40, CLASSNAME, errorMessage);
            }

            return ret;
        }

        /// <summary>
        /// Same flow as DownloadEmailTemplates, with a string of template names in place of the
        /// byte array. It also logs under codes 35 and 40.
        /// </summary>
        public bool DownloadEmailTemplatesNames(string webServiceUrl, ref string emailTemplatesNames, out string errorMessage)
        {
            QlmWebService.QlmService qlmService;
            bool ret = false;
            errorMessage = string.Empty;
            string searchResult = string.Empty;

            try
            {
                DisplayNagDialog();
                ActivateWithWebService(webServiceUrl);
                try
                {
                    // Only the fixed operation name is encrypted; the current emailTemplatesNames
                    // value goes into the SOAP request unchanged.
                    var amendEmailTemplatesNames = wsUtils.EncryptArguments("DownloadEmailTemplatesNames", wsUtils.QueryResultFormat, this.encryptionEncoding);
                    bool useNetServer = UseNetCoreServer(webServiceUrl);
                    if (useNetServer)
                    {
                        searchResult = QlmSupportLicenseWebServiceExtensions.DownloadEmailTemplatesNames(this, GetWebServiceUrl(webServiceUrl), amendEmailTemplatesNames, ref emailTemplatesNames);
                    }
                    else
                    {
                        qlmService = CreateServiceWithEndpoint(webServiceUrl, GUID, enableSoapExtension);
                        var qlmReq = new DownloadEmailTemplatesNamesRequest(QlmWebServiceUtils.soapExtension, amendEmailTemplatesNames, emailTemplatesNames);
                        var qlmResp = qlmService.DownloadEmailTemplatesNamesAsync(qlmReq).Result;

                        searchResult = qlmResp.result;
                        // Overwrites the caller's string before parsing, so a false result can
                        // still come with a new value.
                        emailTemplatesNames = qlmResp.emailTemplatesNames;
                    }

                    ILicenseInfo licinfo = new LicenseInfo();
                    ret = ParseResults(searchResult, ref licinfo, ref errorMessage);
                }
                catch (WebException e)
                {
                    errorMessage = ConstructErrorResponse(Resources.tcc, e, webServiceUrl);
                    LogEvent(LogType.Error, 35, CLASSNAME, errorMessage);
                }
            }
            catch (Exception e)
            {
                errorMessage = e.Message;
                LogEvent(LogType.Error, 40, CLASSNAME, errorMessage);
            }

            return ret;
        }

        /// <summary>
        /// Asks the server to send an email using a named template and an activation key. Only the
        /// recipient address is encrypted; emailTemplateName and activationKey are passed as given.
        /// The two transports name the server operation differently: SendEmail in the helper,
        /// SendMailAsync on the SOAP client.
        /// </summary>
        public bool SendActivationEmail(string webServiceUrl, string email, string emailTemplateName, string activationKey, out string errorMessage)
        {
            QlmWebService.QlmService qlmService;
            bool ret = false;
            errorMessage = string.Empty;
            string searchResult = string.Empty;

            try
            {
                DisplayNagDialog();
                ActivateWithWebService(webServiceUrl);
                try
                {
                    var amendEmail = wsUtils.EncryptArguments(email, wsUtils.QueryResultFormat, this.encryptionEncoding);
                    bool useNetServer = UseNetCoreServer(webServiceUrl);
                    if (useNetServer)
                    {
                        searchResult = QlmSupportLicenseWebServiceExtensions.SendEmail(this, GetWebServiceUrl(webServiceUrl), amendEmail, emailTemplateName, activationKey);
                    }
                    else
                    {
                        qlmService = CreateServiceWithEndpoint(webServiceUrl, GUID, enableSoapExtension);
                        // The response object's result field holds the text for ParseResults;
                        // nothing else in the response is read.
                        var qlmResp = qlmService.SendMailAsync(QlmWebServiceUtils.soapExtension, amendEmail, emailTemplateName, activationKey).Result;

                        searchResult = qlmResp.result;
                    }

                    ILicenseInfo licinfo = new LicenseInfo();
                    ret = ParseResults(searchResult, ref licinfo, ref errorMessage);
                }
                catch (WebException e)
                {
                    errorMessage = ConstructErrorResponse(Resources.tcc, e, webServiceUrl);
                    LogEvent(LogType.Error, 35, CLASSNAME, errorMessage);
                }
            }
            catch (Exception e)
            {
                errorMessage = e.Message;
                LogEvent(LogType.Error, 40, CLASSNAME, errorMessage);
            }

            return ret;
        }

        /// <summary>
        /// Queries license activations by username. searchResult stays local and the LicenseInfo is
        /// dropped, so only the success flag and errorMessage reach the caller.
        /// </summary>
        public bool GetLicensesForUser(string webServiceUrl, string username, out string errorMessage)
        {
            QlmWebService.QlmService qlmService;
            bool ret = false;
            errorMessage = string.Empty;
            string searchResult = string.Empty;

            try
            {
                DisplayNagDialog();
                ActivateWithWebService(webServiceUrl);
                try
                {
                    // The username is encrypted with QueryResultFormat before either transport
                    // uses it.
                    var amendUsername = wsUtils.EncryptArguments(username, wsUtils.QueryResultFormat, this.encryptionEncoding);
                    bool useNetServer = UseNetCoreServer(webServiceUrl);
                    if (useNetServer)
                    {
                        searchResult = QlmSupportLicenseWebServiceExtensions.GetLicenseActivationsByUsername(this, GetWebServiceUrl(webServiceUrl), amendUsername);
                    }
                    else
                    {
                        qlmService = CreateServiceWithEndpoint(webServiceUrl, GUID, enableSoapExtension);
                        // The only SOAP call here that takes no soapExtension argument. Its Result
                        // is already the result string, with no response object around it.
                        searchResult = qlmService.GetLicenseActivationsByUsernameAsync(amendUsername).Result;
                    }

                    ILicenseInfo licinfo = new LicenseInfo();
                    ret = ParseResults(searchResult, ref licinfo, ref errorMessage);
                }
                catch (WebException e)
                {
                    errorMessage = ConstructErrorResponse(Resources.tcc, e, webServiceUrl);
                    LogEvent(LogType.Error, 25, CLASSNAME, errorMessage);
                }
            }
            catch (Exception e)
            {
                errorMessage = e.Message;
                LogEvent(LogType.Error, 30, CLASSNAME, errorMessage);
            }

            return ret;
        }

        /// <summary>
        /// Returns an error text instead of a flag: an empty string means the server's response
        /// parsed as success. The raw response also goes out through response and stays empty if no
        /// call returned. version is sent as given, and repairOption is sent as its integer value.
        /// </summary>
        public string RepairInstallation(string webServiceUrl, string version, ERepairOptions repairOption, out string response)
        {
            response = string.Empty;
            // A local, not an out parameter, because it becomes the return value. Every path below
            // either leaves it empty or fills it.
            string errorMessage = string.Empty;

            try
            {
                DisplayNagDialog();
                ActivateWithWebService(webServiceUrl);
                try
                {
                    bool useNetServer = UseNetCoreServer(webServiceUrl);
                    if (useNetServer)
                    {
                        response = QlmSupportLicenseWebServiceExtensions.GetTransactionData(this, GetWebServiceUrl(webServiceUrl), version, (int)repairOption);
                    }
                    else
                    {
                        var qlmService = CreateServiceWithEndpoint(webServiceUrl, GUID, enableSoapExtension);
                        // Retries once through GetTransactionDataPOSTAsync when the first SOAP
                        // call fails with one particular HResult on the wrapping
                        // AggregateException.
                        try
                        {
                            response = qlmService.GetTransactionDataAsync(QlmWebServiceUtils.soapExtension, version, (int)repairOption).Result.response;
                        }
                        catch (AggregateException e)
                        {
                            // Only this exact HResult triggers the retry. Any other
                            // AggregateException is absorbed here with no message, leaving
                            // response empty for ParseResults to judge.
                            bool errMatch = e.HResult == -2146233088;
                            if (errMatch)
                            {
                                // The retry sends only version, not repairOption. If it fails, its
                                // own AggregateException leaves this catch block and reaches the
                                // outer Exception handler.
                                response = qlmService.GetTransactionDataPOSTAsync(QlmWebServiceUtils.soapExtension, version).Result.response;
                            }
                        }
                    }

                    ILicenseInfo licinfo = new LicenseInfo();
                    bool ret = ParseResults(response, ref licinfo, ref errorMessage);
                    // Clears the text ParseResults may have written, so success always returns an
                    // empty string. On failure the text is returned as ParseResults left it.
                    if (ret)
                    {
                        errorMessage = string.Empty;
                    }
                }
                catch (WebException e)
                {
                    // This handler uses the raw exception message rather than
                    // ConstructErrorResponse, so its text has a different form from the transport
                    // errors of the other methods.
                    errorMessage = e.Message;
                    LogEvent(LogType.Error, 45, CLASSNAME, errorMessage);
                }
            }
            catch (Exception e)
            {
                errorMessage = e.Message;
                LogEvent(LogType.Error, 50, CLASSNAME, errorMessage);
            }

            return errorMessage;
        }

        /// <summary>
        /// Sends an encrypted filter to the server's GetAuditTrailInfo operation. Only the success
        /// flag and errorMessage come back; the response text is not returned.
        /// </summary>
        public bool FilterLicenses(string webServiceUrl, string filter, out string errorMessage)
        {
            QlmWebService.QlmService qlmService;
            bool ret = false;
            errorMessage = string.Empty;
            string searchResult = string.Empty;

            try
            {
                DisplayNagDialog();
                ActivateWithWebService(webServiceUrl);
                try
                {
                    // The filter is encrypted as a whole, so it needs no quoting here, unlike the
                    // unencrypted filter built in FindLicensesByIpAddress.
                    var amendFilter = wsUtils.EncryptArguments(filter, wsUtils.QueryResultFormat, this.encryptionEncoding);
                    bool useNetServer = UseNetCoreServer(webServiceUrl);
                    if (useNetServer)
                    {
                        searchResult = QlmSupportLicenseWebServiceExtensions.GetAuditTrailInfo(this, GetWebServiceUrl(webServiceUrl), amendFilter);
                    }
                    else
                    {
                        qlmService = CreateServiceWithEndpoint(webServiceUrl, GUID, enableSoapExtension);
                        searchResult = qlmService.GetAuditTrailInfoAsync(QlmWebServiceUtils.soapExtension, amendFilter).Result.response;
                    }

                    ILicenseInfo licinfo = new LicenseInfo();
                    ret = ParseResults(searchResult, ref licinfo, ref errorMessage);
                }
                catch (WebException e)
                {
                    errorMessage = ConstructErrorResponse(Resources.tcc, e, webServiceUrl);
                    // Codes 55 and 60 are shared with GetLicenseById.
                    LogEvent(LogType.Error, 55, CLASSNAME, errorMessage);
                }
            }
            catch (Exception e)
            {
                errorMessage = e.Message;
                LogEvent(LogType.Error, 60, CLASSNAME, errorMessage);
            }

            return ret;
        }

        /// <summary>
        /// Converts ID to its decimal string, encrypts it and sends it to GetLicenseHistoryInfo;
        /// for example, 42 is sent as the encrypted form of "42". As with the other query methods,
        /// the returned text is used only to decide the flag.
        /// </summary>
        public bool GetLicenseById(string webServiceUrl, int ID, out string errorMessage)
        {
            QlmWebService.QlmService qlmService;
            bool ret = false;
            errorMessage = string.Empty;
            string searchResult = string.Empty;

            try
            {
                DisplayNagDialog();
                ActivateWithWebService(webServiceUrl);
                try
                {
                    var amendID = wsUtils.EncryptArguments(ID.ToString(), wsUtils.QueryResultFormat, this.encryptionEncoding);
                    bool useNetServer = UseNetCoreServer(webServiceUrl);
                    if (useNetServer)
                    {
                        searchResult = QlmSupportLicenseWebServiceExtensions.GetLicenseHistoryInfo(this, GetWebServiceUrl(webServiceUrl), amendID);
                    }
                    else
                    {
                        qlmService = CreateServiceWithEndpoint(webServiceUrl, GUID, enableSoapExtension);
                        // The SOAP response exposes the text as response, which feeds ParseResults
                        // as on the other path.
                        searchResult = qlmService.GetLicenseHistoryInfoAsync(QlmWebServiceUtils.soapExtension, amendID).Result.response;
                    }

                    ILicenseInfo licinfo = new LicenseInfo();
                    ret = ParseResults(searchResult, ref licinfo, ref errorMessage);
                }
                catch (WebException e)
                {
                    errorMessage = ConstructErrorResponse(Resources.tcc, e, webServiceUrl);
                    LogEvent(LogType.Error, 55, CLASSNAME, errorMessage);
                }
            }
            catch (Exception e)
            {
                errorMessage = e.Message;
                LogEvent(LogType.Error, 60, CLASSNAME, errorMessage);
            }

            return ret;
        }

        /// <summary>
        /// Sends the encrypted filter to GetIllegalComputersInfo and keeps only the success flag
        /// and errorMessage.
        /// </summary>
        public bool QueryLicenseHistory(string webServiceUrl, string filter, out string errorMessage)
        {
            QlmWebService.QlmService qlmService;
            bool ret = false;
            errorMessage = string.Empty;
            string searchResult = string.Empty;

            try
            {
                DisplayNagDialog();
                ActivateWithWebService(webServiceUrl);
                try
                {
                    var amendFilter = wsUtils.EncryptArguments(filter, wsUtils.QueryResultFormat, this.encryptionEncoding);
                    bool useNetServer = UseNetCoreServer(webServiceUrl);
                    if (useNetServer)
                    {
                        searchResult = QlmSupportLicenseWebServiceExtensions.GetIllegalComputersInfo(this, GetWebServiceUrl(webServiceUrl), amendFilter);
                    }
                    else
                    {
                        qlmService = CreateServiceWithEndpoint(webServiceUrl, GUID, enableSoapExtension);
                        searchResult = qlmService.GetIllegalComputersInfoAsync(QlmWebServiceUtils.soapExtension, amendFilter).Result.response;
                    }

                    ILicenseInfo licinfo = new LicenseInfo();
                    ret = ParseResults(searchResult, ref licinfo, ref errorMessage);
                }
                catch (WebException e)
                {
                    errorMessage = ConstructErrorResponse(Resources.tcc, e, webServiceUrl);
                    // Codes 65 and 70 are also logged by QueryActivationLog.
                    LogEvent(LogType.Error, 65, CLASSNAME, errorMessage);
                }
            }
            catch (Exception e)
            {
                errorMessage = e.Message;
                LogEvent(LogType.Error, 70, CLASSNAME, errorMessage);
            }

            return ret;
        }

        /// <summary>
        /// Sends the encrypted filter to GetActivationLogInfo and keeps only the success flag and
        /// errorMessage. It follows the same steps as QueryLicenseHistory and differs only in the
        /// server operation.
        /// </summary>
        public bool QueryActivationLog(string webServiceUrl, string filter, out string errorMessage)
        {
            QlmWebService.QlmService qlmService;
            bool ret = false;
            errorMessage = string.Empty;
            string searchResult = string.Empty;

            try
            {
                DisplayNagDialog();
                ActivateWithWebService(webServiceUrl);
                try
                {
                    var amendFilter = wsUtils.EncryptArguments(filter, wsUtils.QueryResultFormat, this.encryptionEncoding);
                    bool useNetServer = UseNetCoreServer(webServiceUrl);
                    if (useNetServer)
                    {
                        searchResult = QlmSupportLicenseWebServiceExtensions.GetActivationLogInfo(this, GetWebServiceUrl(webServiceUrl), amendFilter);
                    }
                    else
                    {
                        qlmService = CreateServiceWithEndpoint(webServiceUrl, GUID, enableSoapExtension);
                        searchResult = qlmService.GetActivationLogInfoAsync(QlmWebServiceUtils.soapExtension, amendFilter).Result.response;
                    }

                    ILicenseInfo licinfo = new LicenseInfo();
                    ret = ParseResults(searchResult, ref licinfo, ref errorMessage);
                }
                catch (WebException e)
                {
                    errorMessage = ConstructErrorResponse(Resources.tcc, e, webServiceUrl);
                    LogEvent(LogType.Error, 65, CLASSNAME, errorMessage);
                }
            }
            catch (Exception e)
            {
                errorMessage = e.Message;
                LogEvent(LogType.Error, 70, CLASSNAME, errorMessage);
            }

            return ret;
        }

        /// <summary>
        /// Records an event on the server. Only eventCategory is encrypted; eventDescription,
        /// eventOwner and eventID are sent as given on both transports.
        /// </summary>
        public bool LogLicenseEvent(string webServiceUrl, string eventCategory, string eventDescription, string eventOwner, int eventID, out string errorMessage)
        {
            QlmWebService.QlmService qlmService;
            bool ret = false;
            errorMessage = string.Empty;
            string searchResult = string.Empty;

            try
            {
                DisplayNagDialog();
                ActivateWithWebService(webServiceUrl);
                try
                {
                    var amendEventCategory = wsUtils.EncryptArguments(eventCategory, wsUtils.QueryResultFormat, this.encryptionEncoding);
                    bool useNetServer = UseNetCoreServer(webServiceUrl);
                    if (useNetServer)
                    {
                        searchResult = QlmSupportLicenseWebServiceExtensions.LogLicenseEvent(this, GetWebServiceUrl(webServiceUrl), amendEventCategory, eventDescription, eventOwner, eventID);
                    }
                    else
                    {
                        qlmService = CreateServiceWithEndpoint(webServiceUrl, GUID, enableSoapExtension);
                        searchResult = qlmService.LogLicenseEventAsync(QlmWebServiceUtils.soapExtension, amendEventCategory, eventDescription, eventOwner, eventID).Result.response;
                    }

                    ILicenseInfo licinfo = new LicenseInfo();
                    ret = ParseResults(searchResult, ref licinfo, ref errorMessage);
                }
                catch (WebException e)
                {
                    errorMessage = ConstructErrorResponse(Resources.tcc, e, webServiceUrl);
                    // Codes 165 and 170 are the log codes for this method's two handlers.
                    LogEvent(LogType.Error, 165, CLASSNAME, errorMessage);
                }
            }
            catch (Exception e)
            {
                errorMessage = e.Message;
                LogEvent(LogType.Error, 170, CLASSNAME, errorMessage);
            }

            return ret;
        }

        /// <summary>
        /// Calls the server's GetVersionInfo and reports whether its text parsed as success; the
        /// text itself is not returned. On the SOAP side the text is in a field named results, as
        /// in the next three methods.
        /// </summary>
        public bool GetLicenseSummary(string webServiceUrl, out string errorMessage)
        {
            QlmWebService.QlmService qlmService;
            bool ret = false;
            errorMessage = string.Empty;
            string searchResult = string.Empty;

            try
            {
                DisplayNagDialog();
                ActivateWithWebService(webServiceUrl);
                try
                {
                    bool useNetServer = UseNetCoreServer(webServiceUrl);
                    if (useNetServer)
                    {
                        searchResult = QlmSupportLicenseWebServiceExtensions.GetVersionInfo(this, GetWebServiceUrl(webServiceUrl));
                    }
                    else
                    {
                        qlmService = CreateServiceWithEndpoint(webServiceUrl, GUID, enableSoapExtension);
                        searchResult = qlmService.GetVersionInfoAsync(QlmWebServiceUtils.soapExtension).Result.results;
                    }

                    ILicenseInfo licinfo = new LicenseInfo();
                    ret = ParseResults(searchResult, ref licinfo, ref errorMessage);
                }
                catch (WebException e)
                {
                    errorMessage = ConstructErrorResponse(Resources.tcc, e, webServiceUrl);
                    LogEvent(LogType.Error, 75, CLASSNAME, errorMessage);
                }
            }
            catch (Exception e)
            {
                errorMessage = e.Message;
                LogEvent(LogType.Error, 80, CLASSNAME, errorMessage);
            }

            return ret;
        }

        /// <summary>
        /// Calls GetIdentityColumnMaxValue, sending nothing but the soap extension value on the
        /// SOAP path. The returned text is used only to decide the flag.
        /// </summary>
        public bool GetServerStatus(string webServiceUrl, out string errorMessage)
        {
            QlmWebService.QlmService qlmService;
            bool ret = false;
            errorMessage = string.Empty;
            string searchResult = string.Empty;

            try
            {
                DisplayNagDialog();
                ActivateWithWebService(webServiceUrl);
                try
                {
                    bool useNetServer = UseNetCoreServer(webServiceUrl);
                    if (useNetServer)
                    {
                        searchResult = QlmSupportLicenseWebServiceExtensions.GetIdentityColumnMaxValue(this, GetWebServiceUrl(webServiceUrl));
                    }
                    else
                    {
                        qlmService = CreateServiceWithEndpoint(webServiceUrl, GUID, enableSoapExtension);
                        searchResult = qlmService.GetIdentityColumnMaxValueAsync(QlmWebServiceUtils.soapExtension).Result.results;
                    }

                    ILicenseInfo licinfo = new LicenseInfo();
                    ret = ParseResults(searchResult, ref licinfo, ref errorMessage);
                }
                catch (WebException e)
                {
                    errorMessage = ConstructErrorResponse(Resources.tcc, e, webServiceUrl);
                    LogEvent(LogType.Error, 85, CLASSNAME, errorMessage);
                }
            }
            catch (Exception e)
            {
                errorMessage = e.Message;
                LogEvent(LogType.Error, 90, CLASSNAME, errorMessage);
            }

            return ret;
        }

        /// <summary>
        /// Calls GetProductLicenseKeyCalculatorValue and keeps only the success flag and
        /// errorMessage.
        /// </summary>
        public bool GetServerVersion(string webServiceUrl, out string errorMessage)
        {
            QlmWebService.QlmService qlmService;
            bool ret = false;
            errorMessage = string.Empty;
            string searchResult = string.Empty;

            try
            {
                DisplayNagDialog();
                ActivateWithWebService(webServiceUrl);
                try
                {
                    bool useNetServer = UseNetCoreServer(webServiceUrl);
                    if (useNetServer)
                    {
                        searchResult = QlmSupportLicenseWebServiceExtensions.GetProductLicenseKeyCalculatorValue(this, GetWebServiceUrl(webServiceUrl));
                    }
                    else
                    {
                        qlmService = CreateServiceWithEndpoint(webServiceUrl, GUID, enableSoapExtension);
                        searchResult = qlmService.GetProductLicenseKeyCalculatorValueAsync(QlmWebServiceUtils.soapExtension).Result.results;
                    }

                    ILicenseInfo licinfo = new LicenseInfo();
                    ret = ParseResults(searchResult, ref licinfo, ref errorMessage);
                }
                catch (WebException e)
                {
                    errorMessage = ConstructErrorResponse(Resources.tcc, e, webServiceUrl);
                    LogEvent(LogType.Error, 95, CLASSNAME, errorMessage);
                }
            }
            catch (Exception e)
            {
                errorMessage = e.Message;
                LogEvent(LogType.Error, 100, CLASSNAME, errorMessage);
            }

            return ret;
        }

        /// <summary>
        /// Sends cek and aek, each encrypted, to GetProductLicenseKeyQueryResult. The outcome is
        /// the parsed flag plus errorMessage.
        /// </summary>
        public bool UpdateEncryptionKeys(string webServiceUrl, string cek, string aek, out string errorMessage)
        {
            QlmWebService.QlmService qlmService;
            bool ret = false;
            errorMessage = string.Empty;
            string searchResult = string.Empty;

            try
            {
                DisplayNagDialog();
                ActivateWithWebService(webServiceUrl);
                try
                {
                    // Each value is passed to EncryptArguments both as the text and as the second
                    // argument, where other methods pass QueryResultFormat. Both values use the
                    // instance encryptionEncoding.
                    string amendCek = wsUtils.EncryptArguments(cek, cek, this.encryptionEncoding);
                    string amendAek = wsUtils.EncryptArguments(aek, aek, this.encryptionEncoding);
                    bool useNetServer = UseNetCoreServer(webServiceUrl);
                    if (useNetServer)
                    {
                        searchResult = QlmSupportLicenseWebServiceExtensions.GetProductLicenseKeyQueryResult(this, GetWebServiceUrl(webServiceUrl), amendCek, amendAek);
                    }
                    else
                    {
                        qlmService = CreateServiceWithEndpoint(webServiceUrl, GUID, enableSoapExtension);
                        searchResult = qlmService.GetProductLicenseKeyQueryResultAsync(QlmWebServiceUtils.soapExtension, amendCek, amendAek).Result.results;
                    }

                    ILicenseInfo licinfo = new LicenseInfo();
                    ret = ParseResults(searchResult, ref licinfo, ref errorMessage);
                }
                catch (WebException e)
                {
                    errorMessage = ConstructErrorResponse(Resources.tcc, e, webServiceUrl);
                    LogEvent(LogType.Error, 105, CLASSNAME, errorMessage);
                }
            }
            catch (Exception e)
            {
                errorMessage = e.Message;
                LogEvent(LogType.Error, 110, CLASSNAME, errorMessage);
            }

            return ret;
        }

        /// <summary>
        /// Returns the portal CAL count from the server, or -1 if the call fails before a reply is
        /// read. ParseResults only fills errorMessage and its flag is ignored, so a caller must
        /// check errorMessage to tell a server error from a real count.
        /// </summary>
        public int GetPortalCalCount(string webServiceUrl, out string errorMessage)
        {
            errorMessage = string.Empty;
            string searchResult = string.Empty;
            // -1 marks "no count" and is also sent as the initial value of the SOAP request's ref
            // field.
            int numberOfPortalCALs = -1;

            try
            {
                DisplayNagDialog();
                ActivateWithWebService(webServiceUrl);
                try
                {
                    // Holds the encrypted local machine name, with wsUtils.QueryResultFormat as
                    // the second argument. This is the only value the server receives besides the
                    // soap extension.
                    string queryResultFormat = wsUtils.EncryptArguments(Environment.MachineName, wsUtils.QueryResultFormat, this.encryptionEncoding);
                    bool useNetServer = UseNetCoreServer(webServiceUrl);
                    if (useNetServer)
                    {
                        // The helper fills numberOfPortalCALs by ref and returns the result text.
                        searchResult = QlmSupportLicenseWebServiceExtensions.GetNumberOfPortalCALs(this, GetWebServiceUrl(webServiceUrl), queryResultFormat, ref numberOfPortalCALs);
                    }
                    else
                    {
                        var qlmService = CreateServiceWithEndpoint(webServiceUrl, GUID, enableSoapExtension);
                        var qlmReq = new GetNumberOfPortalCALsRequest(QlmWebServiceUtils.soapExtension, queryResultFormat, numberOfPortalCALs);
                        var qlmResp = qlmService.GetNumberOfPortalCALsAsync(qlmReq).Result;

                        searchResult = qlmResp.result;
                        // Replaces -1 with the server's count before any parse, so a reply marked
                        // as an error can still carry a number.
                        numberOfPortalCALs = qlmResp.numberOfPortalCALs;
                    }

                    ILicenseInfo licinfo = new LicenseInfo();
                    // The return value is discarded; only errorMessage is affected.
                    ParseResults(searchResult, ref licinfo, ref errorMessage);
                }
                catch (WebException e)
                {
                    errorMessage = ConstructErrorResponse(Resources.tcc, e, webServiceUrl);
                    LogEvent(LogType.Error, 115, CLASSNAME, errorMessage);
                }
            }
            catch (Exception e)
            {
                errorMessage = e.Message;
                LogEvent(LogType.Error, 120, CLASSNAME, errorMessage);
            }

            return numberOfPortalCALs;
        }

        /// <summary>
        /// Encrypts the portal license key and sends it to GetPortalLicenseKeyCalculatorValue. The
        /// caller gets the parsed flag and errorMessage.
        /// </summary>
        public bool ValidatePortalLicenseKey(string webServiceUrl, string portalLicenseKey, out string errorMessage)
        {
            QlmWebService.QlmService qlmService;
            bool ret = false;
            errorMessage = string.Empty;
            string searchResult = string.Empty;

            try
            {
                DisplayNagDialog();
                ActivateWithWebService(webServiceUrl);
                try
                {
                    var amendPortalLicenseKey = wsUtils.EncryptArguments(portalLicenseKey, wsUtils.QueryResultFormat, this.encryptionEncoding);
                    bool useNetServer = UseNetCoreServer(webServiceUrl);
                    if (useNetServer)
                    {
                        searchResult = QlmSupportLicenseWebServiceExtensions.GetPortalLicenseKeyCalculatorValue(this, GetWebServiceUrl(webServiceUrl), amendPortalLicenseKey);
                    }
                    else
                    {
                        qlmService = CreateServiceWithEndpoint(webServiceUrl, GUID, enableSoapExtension);
                        searchResult = qlmService.GetPortalLicenseKeyCalculatorValueAsync(QlmWebServiceUtils.soapExtension, amendPortalLicenseKey).Result.result;
                    }

                    ILicenseInfo licinfo = new LicenseInfo();
                    ret = ParseResults(searchResult, ref licinfo, ref errorMessage);
                }
                catch (WebException e)
                {
                    errorMessage = ConstructErrorResponse(Resources.tcc, e, webServiceUrl);
                    LogEvent(LogType.Error, 125, CLASSNAME, errorMessage);
                }
            }
            catch (Exception e)
            {
                errorMessage = e.Message;
                LogEvent(LogType.Error, 130, CLASSNAME, errorMessage);
            }

            return ret;
        }

        /// <summary>
        /// Encrypts the portal CAL value and sends it to GetPortalCALKeyCalculatorValue. It follows
        /// the same steps as ValidatePortalLicenseKey, with log codes 135 and 140.
        /// </summary>
        public bool ValidatePortalCALs(string webServiceUrl, string portalCAL, out string errorMessage)
        {
            QlmWebService.QlmService qlmService;
            bool ret = false;
            errorMessage = string.Empty;
            string searchResult = string.Empty;

            try
            {
                DisplayNagDialog();
                ActivateWithWebService(webServiceUrl);
                try
                {
                    var amendPortalCAL = wsUtils.EncryptArguments(portalCAL, wsUtils.QueryResultFormat, this.encryptionEncoding);
                    bool useNetServer = UseNetCoreServer(webServiceUrl);
                    if (useNetServer)
                    {
                        searchResult = QlmSupportLicenseWebServiceExtensions.GetPortalCALKeyCalculatorValue(this, GetWebServiceUrl(webServiceUrl), amendPortalCAL);
                    }
                    else
                    {
                        qlmService = CreateServiceWithEndpoint(webServiceUrl, GUID, enableSoapExtension);
                        searchResult = qlmService.GetPortalCALKeyCalculatorValueAsync(QlmWebServiceUtils.soapExtension, amendPortalCAL).Result.result;
                    }

                    ILicenseInfo licinfo = new LicenseInfo();
                    ret = ParseResults(searchResult, ref licinfo, ref errorMessage);
                }
                catch (WebException e)
                {
                    errorMessage = ConstructErrorResponse(Resources.tcc, e, webServiceUrl);
                    LogEvent(LogType.Error, 135, CLASSNAME, errorMessage);
                }
            }
            catch (Exception e)
            {
                errorMessage = e.Message;
                LogEvent(LogType.Error, 140, CLASSNAME, errorMessage);
            }

            return ret;
        }

        /// <summary>
        /// Activates a portal license key and fills the caller's licenseInfo through ParseResults.
        /// No error text leaves this method: the parse message goes to a local, and exceptions are
        /// only logged. After a failure the caller sees false and whatever licenseInfo already
        /// held.
        /// </summary>
        public bool ActivatePortalLicenseKey(string webServiceUrl, string portalLicenseKey, ref ILicenseInfo licenseInfo)
        {
            bool ret = false;
            string response = string.Empty;

            try
            {
                DisplayNagDialog();
                ActivateWithWebService(webServiceUrl);

                try
                {
                    // Encrypted with wsUtils.AdminEncryptionKey instead of QueryResultFormat. The
                    // helper for this path is on QlmLicenseWebServiceExtensions rather than the
                    // support extensions used above.
                    var amendPortalLicenseKey = wsUtils.EncryptArguments(portalLicenseKey, wsUtils.AdminEncryptionKey, this.encryptionEncoding);
                    bool useNetServer = UseNetCoreServer(webServiceUrl);
                    if (useNetServer)
                    {
                        response = QlmLicenseWebServiceExtensions.ActivatePortalLicenseKey(this, GetWebServiceUrl(webServiceUrl), amendPortalLicenseKey);
                    }
                    else
                    {
                        var qlmService = CreateServiceWithEndpoint(webServiceUrl, GUID, enableSoapExtension);
                        response = qlmService.ActivatePortalLicenseKeyAsync(QlmWebServiceUtils.soapExtension, amendPortalLicenseKey).Result.result;
                    }

                    string emsg = string.Empty;
                    // licenseInfo is passed by ref, so ParseResults works on the caller's object.
                    // emsg is thrown away.
                    ret = ParseResults(response, ref licenseInfo, ref emsg);
                }
                catch (WebException e)
                {
                    // The constructed message is used only for logging under code 145 and is not
                    // returned.
                    var arg = ConstructErrorResponse(Resources.tcc, e, webServiceUrl);
                    LogEvent(LogType.Error, 145, CLASSNAME, arg);
                }
            }
            catch (Exception e)
            {
                LogEvent(LogType.Error, 150, CLASSNAME, e.Message);
            }

            return ret;
        }

        /// <summary>
        /// Same flow as ActivatePortalLicenseKey, for a portal CAL. Both handlers write the failure
        /// into licenseInfo.ErrorMessage. licenseInfo must therefore not be null on entry, or the
        /// handler itself throws NullReferenceException, which leaves the method.
        /// </summary>
        public bool ActivatePortalCALs(string webServiceUrl, string portalCAL, ref ILicenseInfo licenseInfo)
        {
            bool ret = false;
            string response = string.Empty;

            try
            {
                DisplayNagDialog();
                ActivateWithWebService(webServiceUrl);

                try
                {
                    // Uses AdminEncryptionKey, matching ActivatePortalLicenseKey.
                    var amendPortalCAL = wsUtils.EncryptArguments(portalCAL, wsUtils.AdminEncryptionKey, this.encryptionEncoding);
                    bool useNetServer = UseNetCoreServer(webServiceUrl);
                    if (useNetServer)
                    {
                        response = QlmLicenseWebServiceExtensions.ActivatePortalCALs(this, GetWebServiceUrl(webServiceUrl), amendPortalCAL);
                    }
                    else
                    {
                        var qlmService = CreateServiceWithEndpoint(webServiceUrl, GUID, enableSoapExtension);
                        response = qlmService.ActivatePortalCALsAsync(QlmWebServiceUtils.soapExtension, amendPortalCAL).Result.result;
                    }

                    string emsg = string.Empty;
                    ret = ParseResults(response, ref licenseInfo, ref emsg);
                }
                catch (WebException e)
                {
                    licenseInfo.ErrorMessage = ConstructErrorResponse(Resources.tcc, e, webServiceUrl);
                    LogEvent(LogType.Error, 155, CLASSNAME, licenseInfo.ErrorMessage);
                }
            }
            catch (Exception e)
            {
                licenseInfo.ErrorMessage = e.Message;
                LogEvent(LogType.Error, 160, CLASSNAME, licenseInfo.ErrorMessage);
            }
            return ret;
        }

        /// <summary>
        /// Activates an extension license. licenseInfo is null until a response arrives, and then
        /// becomes a new LicenseInfo filled by ParseResults. Error text stays in a local, so after
        /// a failure the caller gets false and possibly a null licenseInfo.
        /// </summary>
        public bool ActivateExtensionLicenseKey(string webServiceUrl, string licenseKey, string extensionName, int productID, int majorVersion, int minorVersion, string publicKey, out ILicenseInfo licenseInfo)
        {
            bool ret = false;
            string errorMessage = string.Empty;
            string response = string.Empty;
            licenseInfo = null;

            try
            {
                DisplayNagDialog();
                ActivateWithWebService(webServiceUrl);

                try
                {
                    // Only licenseKey is encrypted, with AdminEncryptionKey. extensionName,
                    // productID, the two version numbers and publicKey are sent as given.
                    var amendLicenseKey = wsUtils.EncryptArguments(licenseKey, wsUtils.AdminEncryptionKey, this.encryptionEncoding);
                    bool useNetServer = UseNetCoreServer(webServiceUrl);
                    if (useNetServer)
                    {
                        response = QlmLicenseWebServiceExtensions.ActivateExtensionLicense(this, GetWebServiceUrl(webServiceUrl), amendLicenseKey, extensionName, productID, majorVersion, minorVersion, publicKey);
                    }
                    else
                    {
                        var qlmService = CreateServiceWithEndpoint(webServiceUrl, GUID, enableSoapExtension);
                        response = qlmService.ActivateExtensionLicenseAsync(QlmWebServiceUtils.soapExtension, amendLicenseKey, extensionName, productID, majorVersion, minorVersion, publicKey).Result.result;
                    }

                    // Created only once the response is in hand, so an exception before this line
                    // leaves the out value null.
                    licenseInfo = new LicenseInfo();
                    ret = ParseResults(response, ref licenseInfo, ref errorMessage);
                }
                catch (WebException e)
                {
                    errorMessage = ConstructErrorResponse(Resources.tcc, e, webServiceUrl);
                    // Reuses codes 145 and 150 from ActivatePortalLicenseKey; the message is
                    // logged only.
                    LogEvent(LogType.Error, 145, CLASSNAME, errorMessage);
                }
            }
            catch (Exception e)
            {
                errorMessage = e.Message;
                LogEvent(LogType.Error, 150, CLASSNAME, errorMessage);
            }

            return ret;
        }

        /// <summary>
        /// Validates an extension license. Callers read the outcome from licenseInfo, whose
        /// ErrorMessage and ServerErrorCode are set on failure; the return value is only the parsed
        /// flag.
        /// </summary>
        public bool ValidateExtensionLicenseKey(string webServiceUrl, string licenseKey, string extensionName, int productID, int majorVersion, int minorVersion, string publicKey, out ILicenseInfo licenseInfo)
        {
            bool ret = false;
            string errorMessage = string.Empty;
            string response = string.Empty;
            // Created before the try so the handlers below can always write into it. The out value
            // is therefore non-null whenever the method returns.
            licenseInfo = new LicenseInfo();

            try
            {
                DisplayNagDialog();
                ActivateWithWebService(webServiceUrl);

                try
                {
                    // Encrypted with CommunicationEncryptionKey, unlike the AdminEncryptionKey
                    // used when activating the same kind of license.
                    var amendLicenseKey = wsUtils.EncryptArguments(licenseKey, wsUtils.CommunicationEncryptionKey, this.encryptionEncoding);
                    bool useNetServer = UseNetCoreServer(webServiceUrl);
                    if (useNetServer)
                    {
                        response = QlmLicenseWebServiceExtensions.ValidateExtensionLicense(this, GetWebServiceUrl(webServiceUrl), amendLicenseKey, extensionName, productID, majorVersion, minorVersion, publicKey);
                    }
                    else
                    {
                        var qlmService = CreateServiceWithEndpoint(webServiceUrl, GUID, enableSoapExtension);
                        response = qlmService.ValidateExtensionLicenseAsync(QlmWebServiceUtils.soapExtension, amendLicenseKey, extensionName, productID, majorVersion, minorVersion, publicKey).Result.result;
                    }

                    // The parse message goes to a local errorMessage. Any details from a
                    // server-side failure reach the caller only through whatever ParseResults
                    // writes into licenseInfo.
                    ret = ParseResults(response, ref licenseInfo, ref errorMessage);
                }
                catch (WebException e)
                {
                    // Logs the raw message under code 146. Both this handler and the next set
                    // ServerErrorCode to ConnectionToServer_Error, whatever the kind of exception.
                    LogEvent(LogType.Error, 146, CLASSNAME, e.Message);
                    licenseInfo.ErrorMessage = e.Message;
                    licenseInfo.ServerErrorCode = EServerErrorCode.ConnectionToServer_Error;
                }
            }
            catch (Exception e)
            {
                licenseInfo.ErrorMessage = e.Message;
                licenseInfo.ServerErrorCode = EServerErrorCode.ConnectionToServer_Error;
                LogEvent(LogType.Error, 150, CLASSNAME, e.Message);
            }

            return ret;
        }

        /// <summary>
        /// Reads every row of qryLicenseSettingsTemplates into a list. The list is returned in
        /// every case: empty if the call or the parse fails, and holding the rows read so far if a
        /// later row throws.
        /// </summary>
        public List<QlmLicenseSettingsTemplate> GetLicenseSettingsTemplates(string webServiceUrl, out string errorMessage)
        {
            ILicenseInfo licinfo = null;
            errorMessage = string.Empty;
            string searchResult = string.Empty;
            var licenseSettingsTemplates = new List<QlmLicenseSettingsTemplate>();
            try
            {
                DisplayNagDialog();
                ActivateWithWebService(webServiceUrl);

                try
                {
                    string ds = string.Empty;
                    // The inherited GetDataSet fills ds with the XML by ref and searchResult with
                    // the server's result text; the third argument is an empty string.
                    GetDataSet(webServiceUrl, "qryLicenseSettingsTemplates", string.Empty, ref ds, out searchResult);

                    licinfo = new LicenseInfo();
                    bool ret = ParseResults(searchResult, ref licinfo, ref errorMessage);
                    if (ret)
                    {
                        // A success with no data leaves the list empty rather than producing an
                        // error.
                        if (!string.IsNullOrWhiteSpace(ds))
                        {
                            DataSet dataSet = new DataSet();
                            // DTD processing is prohibited and no resolver is set. The reader
                            // throws XmlException on a document that has a DTD and does not load
                            // outside resources; that exception reaches the outer handler.
                            XmlReaderSettings settings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null };
                            using (XmlReader reader = XmlReader.Create(new StringReader(ds), settings))
                            {
                                // ReadXml takes column types from an inline schema if the text has
                                // one. Without one, every column is read as text.
                                dataSet.ReadXml(reader);
                            }

                            // Only the first table is read; any further tables in the XML are
                            // ignored.
                            if (dataSet != null && dataSet.Tables.Count > 0 && dataSet.Tables[0].Rows.Count > 0)
                            {
                                System.Data.DataRowCollection rowColl = dataSet.Tables[0].Rows;
                                if (rowColl != null)
                                {
                                    foreach (DataRow r in rowColl)
                                    {
                                        QlmLicenseSettingsTemplate lst = new QlmLicenseSettingsTemplate();
                                        // The ID column must hold a boxed Int32 for this direct
                                        // cast. The other three go through Convert.ToInt32, which
                                        // also accepts text such as "3". A DBNull in any of the
                                        // four columns throws, which ends the loop with the rows
                                        // added so far.
                                        lst.SetInternalID((int)r["ID"]);
                                        lst.SetSettingsTemplateVersion(Convert.ToInt32(r["SettingsTemplateVersion"]));
                                        lst.SetVersion(Convert.ToInt32(r["Version"]));
                                        lst.SetProductVersionInternalId(Convert.ToInt32(r["ProductVersionID"]));
                                        licenseSettingsTemplates.Add(lst);
                                    }
                                }
                            }
                        }
                    }
                }
                catch (WebException e)
                {
                    errorMessage = ConstructErrorResponse(Resources.tcc, e, webServiceUrl);
                    // Reuses codes 35 and 40, which also appear in the email template methods and
                    // in the three template methods below.
                    LogEvent(LogType.Error, 35, CLASSNAME, errorMessage);
                }
            }
            catch (Exception e)
            {
                errorMessage = e.Message;
                LogEvent(LogType.Error, 40, CLASSNAME, errorMessage);
            }

            return licenseSettingsTemplates;
        }

        /// <summary>
        /// Turns the template into XML, encrypts it, and sends it with its product version internal
        /// ID and version. The flag is the parsed server result; lst itself is not changed here.
        /// </summary>
        public bool AddLicenseSettingsTemplate(string webServiceUrl, QlmLicenseSettingsTemplate lst, out string errorMessage)
        {
            bool ret = false;
            errorMessage = string.Empty;
            string searchResult = string.Empty;
            try
            {
                DisplayNagDialog();
                ActivateWithWebService(webServiceUrl);

                try
                {
                    // qlmLTUtils produces the XML string that is then encrypted. The two IDs below
                    // are sent in plain form next to it.
                    string lstxml = qlmLTUtils.GetQlmLLicenseSettingsTemplateToXmlString(lst);
                    var amendlstxml = wsUtils.EncryptArguments(lstxml, wsUtils.QueryResultFormat, this.encryptionEncoding);
                    bool useNetServer = UseNetCoreServer(webServiceUrl);

                    if (useNetServer)
                    {
                        searchResult = QlmSupportLicenseWebServiceExtensions.AddLicenseSettingsTemplate(this, GetWebServiceUrl(webServiceUrl), amendlstxml, lst.GetProductVersionInternalId(), lst.GetVersion());
                    }
                    else
                    {
                        var qlmService = CreateServiceWithEndpoint(webServiceUrl, GUID, enableSoapExtension);
                        searchResult = qlmService.AddLicenseSettingsTemplateAsync(QlmWebServiceUtils.soapExtension, amendlstxml, lst.GetProductVersionInternalId(), lst.GetVersion()).Result.response;
                    }

                    ILicenseInfo licinfo = new LicenseInfo();
                    ret = ParseResults(searchResult, ref licinfo, ref errorMessage);
                }
                catch (WebException e)
                {
                    errorMessage = ConstructErrorResponse(Resources.tcc, e, webServiceUrl);
                    LogEvent(LogType.Error, 35, CLASSNAME, errorMessage);
                }
            }
            catch (Exception e)
            {
                errorMessage = e.Message;
                LogEvent(LogType.Error, 40, CLASSNAME, errorMessage);
            }

            return ret;
        }

        /// <summary>
        /// Sends the same encrypted XML as the add operation, plus lst.GetInternalID(), so the
        /// template needs its internal ID set, for example from GetLicenseSettingsTemplates.
        /// </summary>
        public bool UpdateLicenseSettingsTemplate(string webServiceUrl, QlmLicenseSettingsTemplate lst, out string errorMessage)
        {
            bool ret = false;
            errorMessage = string.Empty;
            string searchResult = string.Empty;
            try
            {
                DisplayNagDialog();
                ActivateWithWebService(webServiceUrl);

                try
                {
                    // The template is serialized again on each call, so changes made to lst before
                    // the call are included in what is sent.
                    string lstxml = qlmLTUtils.GetQlmLLicenseSettingsTemplateToXmlString(lst);
                    var amendlstxml = wsUtils.EncryptArguments(lstxml, wsUtils.QueryResultFormat, this.encryptionEncoding);

                    bool useNetServer = UseNetCoreServer(webServiceUrl);

                    if (useNetServer)
                    {
                        searchResult = QlmSupportLicenseWebServiceExtensions.UpdateLicenseSettingsTemplate(this, GetWebServiceUrl(webServiceUrl), amendlstxml, lst.GetInternalID(), lst.GetProductVersionInternalId(), lst.GetVersion());
                    }
                    else
                    {
                        var qlmService = CreateServiceWithEndpoint(webServiceUrl, GUID, enableSoapExtension);
                        searchResult = qlmService.UpdateLicenseSettingsTemplateAsync(QlmWebServiceUtils.soapExtension, amendlstxml, lst.GetInternalID(), lst.GetProductVersionInternalId(), lst.GetVersion()).Result.response;
                    }

                    ILicenseInfo licinfo = new LicenseInfo();
                    ret = ParseResults(searchResult, ref licinfo, ref errorMessage);
                }
                catch (WebException e)
                {
                    errorMessage = ConstructErrorResponse(Resources.tcc, e, webServiceUrl);
                    LogEvent(LogType.Error, 35, CLASSNAME, errorMessage);
                }
            }
            catch (Exception e)
            {
                errorMessage = e.Message;
                LogEvent(LogType.Error, 40, CLASSNAME, errorMessage);
            }

            return ret;
        }

        /// <summary>
        /// Sends the encrypted XML together with lst.GetInternalID() only; the product version ID
        /// and version are not part of this request.
        /// </summary>
        public bool DeleteLicenseSettingsTemplate(string webServiceUrl, QlmLicenseSettingsTemplate lst, out string errorMessage)
        {
            bool ret = false;
            errorMessage = string.Empty;
            string searchResult = string.Empty;
            try
            {
                DisplayNagDialog();
                ActivateWithWebService(webServiceUrl);

                try
                {
                    string lstxml = qlmLTUtils.GetQlmLLicenseSettingsTemplateToXmlString(lst);
                    var amendlstxml = wsUtils.EncryptArguments(lstxml, wsUtils.QueryResultFormat, this.encryptionEncoding);
                    bool useNetServer = UseNetCoreServer(webServiceUrl);
                    if (useNetServer)
                    {
                        // The helper and the SOAP call both take the internal ID as their last
                        // argument, and each returns the text that ParseResults reads.
                        searchResult = QlmSupportLicenseWebServiceExtensions.DeleteLicenseSettingsTemplate(this, GetWebServiceUrl(webServiceUrl), amendlstxml, lst.GetInternalID());
                    }
                    else
                    {
                        var qlmService = CreateServiceWithEndpoint(webServiceUrl, GUID, enableSoapExtension);
                        searchResult = qlmService.DeleteLicenseSettingsTemplateAsync(QlmWebServiceUtils.soapExtension, amendlstxml, lst.GetInternalID()).Result.response;
                    }

                    ILicenseInfo licinfo = new LicenseInfo();
                    ret = ParseResults(searchResult, ref licinfo, ref errorMessage);
                }
                catch (WebException e)
                {
                    errorMessage = ConstructErrorResponse(Resources.tcc, e, webServiceUrl);
                    LogEvent(LogType.Error, 35, CLASSNAME, errorMessage);
                }
            }
            catch (Exception e)
            {
                errorMessage = e.Message;
                LogEvent(LogType.Error, 40, CLASSNAME, errorMessage);
            }

            return ret;
        }
   }
}
