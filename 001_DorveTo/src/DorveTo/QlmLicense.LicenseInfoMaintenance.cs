using System;
using System.Data;
using System.Diagnostics;
using System.Net;
using System.Runtime.InteropServices;

using DorveTo.QlmAspService;
using DorveTo.QlmWebService;

#nullable enable
namespace DorveTo
{
    /// <summary>
    /// Provides access to the QLM license server.
    /// </summary>
    public partial class QlmLicense : IQlmLicense, IDisposable
    {
        #region Methods

        /// <summary>
        /// This method performs a license upgrade operation on the server.
        ///
        /// <para> Server URL entry:
        /// <code>[PROTOCOL://]domain[:port][/PATH/QlmLicenseService.asmx]</code>
        /// PROTOCOL (optional) is http or https or netsys. If no protocol is provided http is assumed.
        /// PATH (optional) is required only if the web service is in a virtual directory.
        /// Another convenient way to enter a server name is "localhost"; in this case, a HTTP connection is made to the local machine.
        /// </para>
        /// </summary>
        /// <param name="webServiceUrl">The URL of the web service.</param>
        /// <param name="activationKey">The activation key.</param>
        /// <param name="productID">Product ID default to 0</param>
        /// <param name="majorVersion">The major version.</param>
        /// <param name="minorVersion">The minor version.</param>
        /// <param name="qlmVersion">The qlm version.</param>
        /// <param name="features">The features.</param>
        /// <param name="dtExpiry">The licence expiry.</param>
        /// <param name="expiryDuration">Duration for which to extend license from today.</param>
        /// <param name="comment">A comment.</param>
        /// <param name="newActivationKey">The new activation key.</param>
        /// <param name="response">Response string e.g. Ok.</param>
        /// <returns>
        ///   <c>true</c> if the upgrade was successful; otherwise, <c>false</c>.
        /// </returns>
        public bool UpgradeLicenseEx(string webServiceUrl, string activationKey,
            int productID, int majorVersion, int minorVersion, string qlmVersion, string features,
            DateTime dtExpiry, int expiryDuration, string comment, out string newActivationKey, out string response)
        {
            response = string.Empty;
            bool blnResult = false;
            newActivationKey = string.Empty;
            try
            {
                DisplayNagDialog();
                ActivateWithWebService(webServiceUrl);

                try
                {
                    string encryptedActivationKey = wsUtils.EncryptArguments(activationKey, wsUtils.AdminEncryptionKey, encryptionEncoding);
                    // Features are converted to an int array once, and the same array is sent to
                    // both server types.
                    int[] featureValues = ConvertFeaturesToArray(features);
                    if (UseNetCoreServer(webServiceUrl))
                    {
                        response = QlmLicenseWebServiceExtensions.UpgradeLicenseEx(this, GetWebServiceUrl(webServiceUrl), encryptedActivationKey,
                            productID, majorVersion, minorVersion, qlmVersion, featureValues, dtExpiry, expiryDuration, comment);
                    }
                    else
                    {
                        QlmService service = CreateServiceWithEndpoint(webServiceUrl, GUID, enableSoapExtension);

                        var request = new UpgradeLicenseExRequest(QlmWebServiceUtils.soapExtension,
                            encryptedActivationKey,
                            productID, majorVersion, minorVersion, qlmVersion, featureValues,
                            dtExpiry, expiryDuration, comment);
                        // .Result blocks on the async WCF call. A fault arrives wrapped in an
                        // AggregateException, which is not a WebException, so it falls through to
                        // the outer catch and becomes a Resources.taq message.
                        response = service.UpgradeLicenseExAsync(request).Result.response;
                    }
                }
                catch (WebException ex)
                {
                    // A transport failure is turned into an error response and still passed to
                    // ParseResults below. The result therefore stays false and response holds the
                    // parsed error text.
                    response = ConstructErrorResponse(Resources.tad, ex, webServiceUrl);
                }

                // ParseResults overwrites response with its own output. On success the caller sees
                // the parsed result text, not the raw server reply.
                ILicenseInfo licenseInfo = new LicenseInfo();
                if (ParseResults(response, ref licenseInfo, ref response))
                {
                    newActivationKey = licenseInfo.ActivationKey;
                    blnResult = true;
                }
            }
            catch (Exception ex)
            {
                // Any other failure, including one from the nag dialog or activation, reports the
                // original activation key and the exception text.
                response = string.Format(Resources.taq, activationKey, ex);
            }

            return blnResult;
        }

        /// <summary>
        /// Cancels the current maintenance plan based on the specified filter.
        ///
        /// <para>Server URL entry:
        /// <code>[PROTOCOL://]domain[:port][/PATH/QlmLicenseService.asmx]</code>
        /// PROTOCOL (optional) is http or https or netsys. If no protocol is provided http is assumed.
        /// PATH (optional) is required only if the web service is in a virtual directory.
        /// Another convenient way to enter a server name is "localhost"; in this case, a HTTP connection is made to the local machine.
        /// </para>
        /// </summary>
        /// <param name="webServiceUrl">The URL of the web service.</param>
        /// <param name="filter">The maintenance plan filter.</param>
        /// <param name="response">Response string e.g. OK</param>
        /// <returns><c>true</c> if successful, otherwise <c>false</c>.</returns>
        public bool CancelMaintenancePlanByFilter(string webServiceUrl, string filter, out string response)
        {
            response = String.Empty;
            // OK is only assigned from ParseResults below, so a WebException still leads to a
            // parse of the error response and gives false.
            bool OK;
            try
            {
                DisplayNagDialog();
                ActivateWithWebService(webServiceUrl);

                // The filter is encrypted whole before it is sent, on both server types.
                string encryptedFilter = wsUtils.EncryptArguments(filter, wsUtils.AdminEncryptionKey, encryptionEncoding);
                if (UseNetCoreServer(webServiceUrl))
                {
                    response = QlmLicenseWebServiceExtensions.CancelMaintenancePlanByFilter(this, GetWebServiceUrl(webServiceUrl), encryptedFilter);
                }
                else
                {
                    QlmService service = CreateServiceWithEndpoint(webServiceUrl, GUID, enableSoapExtension);

                    var request = new CancelMaintenancePlanByFilterRequest(QlmWebServiceUtils.soapExtension,
                        encryptedFilter);
                    response = service.CancelMaintenancePlanByFilterAsync(request).Result.result;
                }
            }
            catch (WebException ex)
            {
                response = ConstructErrorResponse(Resources.tad, ex, webServiceUrl);
            }

            // Only WebException is caught in this method. Other exceptions, including an
            // AggregateException from .Result, reach the caller.
            ILicenseInfo licenseInfo = new LicenseInfo();
            string returnedResult = string.Empty;
            if (ParseResults(response, ref licenseInfo, ref returnedResult))
            {
                OK = true;
            }
            else
            {
                OK = false;
            }

            return OK;
        }

        /// <summary>
        /// Obtains license infomation about the active license from the license server.
        /// <para> Server URL entry:
        /// <code>[PROTOCOL://]domain[:port][/PATH/QlmLicenseService.asmx]</code>
        /// PROTOCOL (optional) is http or https or netsys. If no protocol is provided http is assumed.
        /// PATH (optional) is required only if the web service is in a virtual directory.
        /// Another convenient way to enter a server name is "localhost"; in this case, a HTTP connection is made to the local machine.
        /// </para>
        /// </summary>
        /// <param name="webServiceUrl">The URL of the web service.</param>
        /// <param name="activationKey">The activation key.</param>
        /// <param name="historyTable">if set to <c>true</c> history tables are loaded from the license server database.</param>
        /// <param name="dataSet">The dataset of the license info in XML format.</param>
        /// <param name="response">The license information.</param>
        /// <returns>License information for activation key</returns>
        public ILicenseInfo GetLicenseInfo(string webServiceUrl, string activationKey, bool historyTable, out string dataSet,
            out string response)
        {
            // Passes an empty computer ID and Basic flags, so no extra columns are requested and
            // RemainingDeactivations is not merged.
            ILicenseInfo licenseInfo = GetLicenseInfoEx(webServiceUrl, activationKey, string.Empty,
                historyTable, ExtendedLicenseInformation.Basic, out dataSet, out response);

            return licenseInfo;
        }

        /// <summary>
        /// Obtains license infomation about the active license from the license server.
        /// "-" characters are stripped from the activation key.
        /// <para> Server URL entry:
        /// <code>[PROTOCOL://]domain[:port][/PATH/QlmLicenseService.asmx]</code>
        /// PROTOCOL (optional) is http or https or netsys. If no protocol is provided http is assumed.
        /// PATH (optional) is required only if the web service is in a virtual directory.
        /// Another convenient way to enter a server name is "localhost"; in this case, a HTTP connection is made to the local machine.
        /// </para>
        /// </summary>
        /// <param name="webServiceUrl">The URL of the web service.</param>
        /// <param name="activationKey">The activation key.</param>
        /// <param name="computerID">The computer ID associated with the license.</param>
        /// <param name="historyTable">if set to <c>true</c> history tables are loaded from the license server database.</param>
        /// <param name="exLicenseInfo">Flags to determine extended license information and type.</param>
        /// <param name="dataSet">The dataset of the license info in XML format.</param>
        /// <param name="response">The license information.</param>
        /// <returns>License information for activation key</returns>
        public ILicenseInfo GetLicenseInfoEx(string webServiceUrl, string activationKey, string computerID,
            bool historyTable, ExtendedLicenseInformation exLicenseInfo, out string dataSet,
            out string response)
        {
            response = String.Empty;
            dataSet = string.Empty;
            // Null only until ConvertDataSetToLicenseInfo assigns it below. The caller gets null
            // when the dataset is empty, has no tables or rows, or fails to load, even though the
            // return type is not nullable.
            ILicenseInfo? licenseInfo = null;
            DisplayNagDialog();
            ActivateWithWebService(webServiceUrl);

            try
            {
                const string columnName = "ActivationKey";
                string filter = "=";
                // A null or empty key returns null with an error response, and no request is sent.
                // This check comes after the nag dialog and ActivateWithWebService have already
                // run.
                if (string.IsNullOrEmpty(activationKey))
                {
                    response = ConstructErrorResponse(Resources.ted, null!, webServiceUrl);
                    return null!;
                }
                // Dashes are removed before encryption and before quoting. A key like ABCD-EFGH is
                // sent as ABCDEFGH on every path, and that stripped form is also what goes to
                // ConvertDataSetToLicenseInfo.
                activationKey = activationKey.Replace("-", "");
                // Builds the quoted value for the old GetLicenseInfo filter, which gives
                // ActivationKey = 'value'. Single quotes are doubled so a key such as ab'c is sent
                // as 'ab''c'. The string is only used on the SOAP path.
                string tempActKey = string.Format(" '{0}' ", activationKey.Replace("'", "''"));
                if (UseNetCoreServer(webServiceUrl))
                {
                    // On the newer server a history request sends nothing. response and dataSet
                    // stay empty, so the method returns null.
                    if (!historyTable)
                    {
                        // This call encrypts with CommunicationEncryptionKey. The upgrade, cancel
                        // and maintenance calls use AdminEncryptionKey instead, so the two key
                        // sources must not be swapped.
                        string encActivationKey = wsUtils.EncryptArguments(activationKey, wsUtils.CommunicationEncryptionKey, encryptionEncoding);
                        response = QlmLicenseWebServiceExtensions.GetLicenseKeyInformationEx(this, GetWebServiceUrl(webServiceUrl), encActivationKey, computerID, exLicenseInfo, ref dataSet);
                    }
                }
                else
                {
                    QlmService service = CreateServiceWithEndpoint(webServiceUrl, GUID, enableSoapExtension);
                    if (historyTable)
                    {
                        GetLicenseInfoRequest request = new GetLicenseInfoRequest(QlmWebServiceUtils.soapExtension,
                            columnName,
                            filter,
                            tempActKey,
                            historyTable,
                            dataSet);

                        GetLicenseInfoResponse retV = service.GetLicenseInfoAsync(request).Result;
                        response = retV.result;
                        dataSet = retV.dataSet;
                    }
                    else
                    {
                        try
                        {
                            string encActivationKey = wsUtils.EncryptArguments(activationKey, wsUtils.CommunicationEncryptionKey, encryptionEncoding);
                            GetLicenseKeyInformationExRequest request = new GetLicenseKeyInformationExRequest(QlmWebServiceUtils.soapExtension,
                                                                                    encActivationKey,
                                                                                     computerID,
                                                                                     (int)exLicenseInfo,
                                                                                     dataSet);
                            GetLicenseKeyInformationExResponse retValue = service.GetLicenseKeyInformationExAsync(request).Result;
                            response = retValue.result;
                            dataSet = retValue.dataSet;
                        }
                        catch (AggregateException ex)
                        {
                            int ieHResult = Marshal.GetHRForException(ex);
                            // 0x80131500 is the HRESULT the runtime gives a general
                            // System.Exception. An older SOAP server answers this way when it
                            // lacks GetLicenseKeyInformationEx, so this branch falls back to
                            // GetLicenseInfo with the column/filter/value triple. Any other
                            // AggregateException is swallowed here and leaves response and dataSet
                            // as they were before the call.
                            if (ieHResult == unchecked((int)0x80131500)) //Most likely server does not support extended license info call. So Call old API (Backwards compatibility)
                            {
                                LogEvent_Old(EventLogEntryType.Warning, 745, THIS_MODULE, "GetLicenseKeyInformation method not found on server. Trying GetLicenseInfo...");
                                GetLicenseInfoRequest request = new GetLicenseInfoRequest(QlmWebServiceUtils.soapExtension,
                                    columnName,
                                    filter,
                                    tempActKey,
                                    historyTable,
                                    dataSet);

                                GetLicenseInfoResponse retV = service.GetLicenseInfoAsync(request).Result;
                                response = retV.result;
                                dataSet = retV.dataSet;
                            }
                        }
                        catch (Exception ex)
                        {
                            LogEvent_Old(EventLogEntryType.Error, 760, THIS_MODULE, string.Format("Exception in GetLicenseKeyInformation: {0},", ex.Message));
                        }
                    }
                }
            }
            catch (WebException ex)
            {
                response = ConstructErrorResponse(Resources.tcc, ex, webServiceUrl);
                LogEvent_Old(EventLogEntryType.Error, 750, THIS_MODULE, string.Format("Exception in GetLicenseKeyInformation: {0},", ex.Message));
            }
            catch (Exception ex)
            {
                LogEvent_Old(EventLogEntryType.Error, 755, THIS_MODULE, string.Format("Exception in GetLicenseKeyInformation: {0},", ex.Message));
                response = ConstructConnectionErrorResponse(Resources.tcc, ex, webServiceUrl);
            }

            // Runs after every catch, including the early error responses from the server. A
            // failed call still goes through conversion, and an empty dataSet gives null.
            licenseInfo = ConvertDataSetToLicenseInfo(activationKey, response, dataSet, exLicenseInfo);
            return licenseInfo!;
        }
        private ILicenseInfo? ConvertDataSetToLicenseInfo(string activationKey, string response, string dataSet, ExtendedLicenseInformation exLicenseInfo)
        {
            ILicenseInfo? licenseInfo = null;
            // An empty dataset skips loading entirely. Load errors are logged and give null, and
            // no exception reaches the caller.
            if (!string.IsNullOrEmpty(dataSet))
            {
                try
                {
                    DataSet ds = QlmXmlUtils.LoadDataSetFromXml(dataSet);
                    if (ds != null && ds.Tables.Count > 0)
                    {
                        int iRowCount = ds.Tables[0].Rows.Count;
                        if (iRowCount > 0)
                        {
                            // Only the first row is used. Any further rows returned for the key
                            // are ignored.
                            DataRow dataRow = ds.Tables[0].Rows[0];
                            licenseInfo = new LicenseInfo();
                            licenseInfo.Initialize(dataRow);
                            // Bit 1 of the flags means the payload carries extra columns. In that
                            // case the response string is parsed as well, but only
                            // RemainingDeactivations is copied over. Every other field keeps the
                            // value read from the dataset row.
                            if (HasFlags(1, (int)exLicenseInfo)) //non standard payload contains additional dataset columns
                            {
                                ILicenseInfo tempLicenseInfo = new LicenseInfo();
                                string tempResult = String.Empty;
                                bool OK = ParseResults(response, ref tempLicenseInfo, ref tempResult); //add only remaining deactivations
                                if (OK)
                                {
                                    licenseInfo.RemainingDeactivations = tempLicenseInfo.RemainingDeactivations;
                                }
                            }
                        }
                        else
                        {
                            LogEvent_Old(EventLogEntryType.Information, 775, THIS_MODULE, "No license found for activation key. Dataset: " + dataSet);
                        }
                    }
                    else
                    {
                        LogEvent_Old(EventLogEntryType.Information, 770, THIS_MODULE, "No license found for activation key. Dataset: " + dataSet);
                    }
                }
                catch (Exception ex) { LogEvent_Old(EventLogEntryType.Error, 765, THIS_MODULE, string.Format("Exception in ConvertDataSetToLicenseInfo: {0},", ex.Message)); }
            }
            return licenseInfo;
        }

        /// <summary>
        /// Obtains license information for a specific activation log entry from the license server.
        /// "-" characters are stripped from the activation key.
        /// <para> Server URL entry:
        /// <code>[PROTOCOL://]domain[:port][/PATH/QlmLicenseService.asmx]</code>
        /// PROTOCOL (optional) is http or https or netsys. If no protocol is provided http is assumed.
        /// PATH (optional) is required only if the web service is in a virtual directory.
        /// Another convenient way to enter a server name is "localhost"; in this case, a HTTP connection is made to the local machine.
        /// </para>
        /// </summary>
        /// <param name="webServiceUrl">The URL of the web service.</param>
        /// <param name="activationKey">The activation key.</param>
        /// <param name="computerID">The computer ID associated with the license.</param>
        /// <param name="dataSet">The dataset of the license info in XML format.</param>
        /// <param name="response">The license information.</param>
        /// <returns>License information for activation key</returns>
        public ILicenseInfo GetActivationLogLicenseInfo(string webServiceUrl, string activationKey, string computerID, out string dataSet,
            out string response)
        {
            response = String.Empty;
            dataSet = String.Empty;
            ILicenseInfo? licenseInfo = null;
            DisplayNagDialog();
            ActivateWithWebService(webServiceUrl);

            try
            {
                // Both the key and the computer ID are required. Either missing value returns null
                // with an error response, and no request is sent.
                if (string.IsNullOrEmpty(activationKey))
                {
                    response = ConstructErrorResponse(Resources.tdw, null!, webServiceUrl);
                    return null!;
                }
                if (string.IsNullOrEmpty(computerID))
                {
                    response = ConstructErrorResponse(Resources.tdx, null!, webServiceUrl);
                    return null!;
                }
                activationKey = activationKey.Replace("-", "");
                string encActivationKey = wsUtils.EncryptArguments(activationKey, wsUtils.CommunicationEncryptionKey, encryptionEncoding);

                if (UseNetCoreServer(webServiceUrl))
                {
                    response = QlmLicenseWebServiceExtensions.GetActivationLogLicenseInfo(this, GetWebServiceUrl(webServiceUrl), encActivationKey, computerID, ref dataSet);
                }
                else
                {
                    QlmService service = CreateServiceWithEndpoint(webServiceUrl, GUID, enableSoapExtension);
                    GetActivationLogLicenseInfoRequest request = new GetActivationLogLicenseInfoRequest(QlmWebServiceUtils.soapExtension,
                        encActivationKey,
                        computerID,
                        dataSet);

                    GetActivationLogLicenseInfoResponse retV = service.GetActivationLogLicenseInfoAsync(request).Result;
                    response = retV.result;
                    dataSet = retV.dataSet;
                }
            }
            catch (WebException ex)
            {
                response = ConstructErrorResponse(Resources.tcc, ex, webServiceUrl);
            }

            // Unlike the GetLicenseInfoEx path, this load is not inside a try. A dataSet that is
            // not valid XML, including the empty string left by a WebException, raises an
            // exception here that the caller sees.
            DataSet ds = QlmXmlUtils.LoadDataSetFromXml(dataSet);
            if (ds != null && ds.Tables.Count > 0)
            {
                int iRowCount = ds.Tables[0].Rows.Count;
                if (iRowCount > 0)
                {
                    DataRow dataRow = ds.Tables[0].Rows[0];
                    licenseInfo = new LicenseInfo();
                    // Fields are read from an activation-log row, which is why this uses
                    // InitializeFromActivationLog instead of Initialize.
                    licenseInfo.InitializeFromActivationLog(dataRow);
                }
            }

            return licenseInfo!;
        }

        /// <summary>
        /// Gets the maintenance plan renewal date for the specified activation key.
        ///
        /// <para>Server URL entry:
        /// <code>[PROTOCOL://]domain[:port][/PATH/QlmLicenseService.asmx]</code>
        /// PROTOCOL (optional) is http or https or netsys. If no protocol is provided http is assumed.
        /// PATH (optional) is required only if the web service is in a virtual directory.
        /// Another convenient way to enter a server name is "localhost"; in this case, a HTTP connection is made to the local machine.
        /// </para>
        /// </summary>
        /// <param name="webServiceUrl">The URL of the web service.</param>
        /// <param name="activationKey">The activation key to get maintenance plan renewal date for.</param>
        /// <returns>A <see cref="DateTime" /> object containing the maintenance renewal date for activation key.
        /// The DateTime stays DateTime.MinValue if no date was obtained.</returns>
        public DateTime GetMaintenancePlanRenewalDate(string webServiceUrl, string activationKey)
        {
            // MinValue is the "no date obtained" marker. It is returned unchanged when the call
            // fails with a WebException.
            DateTime maintenanceRenewalDate = DateTime.MinValue;
            DisplayNagDialog();
            ActivateWithWebService(webServiceUrl);

            string response = string.Empty;
            try
            {
                string encKey = wsUtils.EncryptArguments(activationKey, wsUtils.AdminEncryptionKey, encryptionEncoding);

                // The newer server fills the date through the ref parameter. On this path response
                // is never set.
                if (UseNetCoreServer(webServiceUrl))
                    QlmLicenseWebServiceExtensions.GetMaintenancePlanRenewalDate(this, GetWebServiceUrl(webServiceUrl), encKey, ref maintenanceRenewalDate);
                else
                {
                    QlmService service = CreateServiceWithEndpoint(webServiceUrl, GUID, enableSoapExtension);
                    GetMaintenancePlanRenewalDateRequest request = new GetMaintenancePlanRenewalDateRequest(QlmWebServiceUtils.soapExtension,
                        encKey);

                    GetMaintenancePlanRenewalDateResponse retV = service.GetMaintenancePlanRenewalDateAsync(request).Result;
                    // The server response text is kept only locally. The caller receives only the
                    // date, so any server error message is not returned.
                    response = retV.response;

                    maintenanceRenewalDate = retV.maintenanceRenewalDate;
                }
            }
            catch (WebException ex)
            {
                // Only WebException is handled here. Other exceptions, including a wrapped fault
                // from .Result, reach the caller.
                response = ConstructErrorResponse(Resources.tad, ex, webServiceUrl);
            }

            return maintenanceRenewalDate;
        }
        /// <summary>
        /// Gets the maintenance plan renewal date for the specified computer key.
        ///
        /// <para>Server URL entry:
        /// <code>[PROTOCOL://]domain[:port][/PATH/QlmLicenseService.asmx]</code>
        /// PROTOCOL (optional) is http or https or netsys. If no protocol is provided http is assumed.
        /// PATH (optional) is required only if the web service is in a virtual directory.
        /// Another convenient way to enter a server name is "localhost"; in this case, a HTTP connection is made to the local machine.
        /// </para>
        /// </summary>
        /// <param name="webServiceUrl">The URL of the web service.</param>
        /// <param name="computerKey">The computer key to get maintenance plan renewal date for.</param>
        /// <returns>A <see cref="DateTime" /> object containing the maintenance renewal date for computer key.
        /// The DateTime stays DateTime.MinValue if no date was obtained.</returns>
        public DateTime GetMaintenancePlanRenewalDateByComputerKey(string webServiceUrl, string computerKey)
        {
            // MinValue is returned when no date is obtained, matching
            // GetMaintenancePlanRenewalDate.
            DateTime maintenanceRenewalDate = DateTime.MinValue;
            DisplayNagDialog();
            ActivateWithWebService(webServiceUrl);

            string response = string.Empty;
            try
            {
                // The computer key is encrypted the same way as an activation key, using the
                // service key.
                string encKey = wsUtils.EncryptArguments(computerKey, wsUtils.AdminEncryptionKey, encryptionEncoding);

                if (UseNetCoreServer(webServiceUrl))
                {
                    QlmLicenseWebServiceExtensions.GetMaintenancePlanRenewalDateByComputerKey(this, GetWebServiceUrl(webServiceUrl), encKey, ref maintenanceRenewalDate);
                }
                else
                {
                    QlmService service = CreateServiceWithEndpoint(webServiceUrl, GUID, enableSoapExtension);
                    GetMaintenancePlanRenewalDateByComputerKeyRequest request = new GetMaintenancePlanRenewalDateByComputerKeyRequest(QlmWebServiceUtils.soapExtension,
                        encKey);

                    GetMaintenancePlanRenewalDateByComputerKeyResponse retV = service.GetMaintenancePlanRenewalDateByComputerKeyAsync(request).Result;
                    response = retV.response;

                    maintenanceRenewalDate = retV.maintenanceRenewalDate;
                }
            }
            catch (WebException ex)
            {
                response = ConstructErrorResponse(Resources.tad, ex, webServiceUrl);
            }

            return maintenanceRenewalDate;
        }


        /// <summary>
        /// Sets the maintenance plan renewal date. <b>Note that all activation keys associated
        /// with the license will be updated to maintenancePlanRenewalDate.</b>
        ///
        /// <para>Server URL entry:
        /// <code>[PROTOCOL://]domain[:port][/PATH/QlmLicenseService.asmx]</code>
        /// PROTOCOL (optional) is http or https or netsys. If no protocol is provided http is assumed.
        /// PATH (optional) is required only if the web service is in a virtual directory.
        /// Another convenient way to enter a server name is "localhost"; in this case, a HTTP connection is made to the local machine.
        /// </para>
        /// </summary>
        /// <param name="webServiceUrl">The URL of the web service.</param>
        /// <param name="activationKey">The activation key.</param>
        /// <param name="maintenancePlanRenewalDate">The new maintenance plan renewal date for all activation keys associated with this license.</param>
        /// <param name="errorMessage">The error message if call failed.</param>
        /// <returns>
        ///   <c>true</c> if setting the maintenance plan was successful; otherwise, false if unsuccessful, with errorMessage set to the reason.
        /// </returns>
        public bool SetMaintenancePlanRenewalDate(string webServiceUrl, string activationKey, DateTime maintenancePlanRenewalDate, out string errorMessage)
        {
            // Every path below assigns OK, so the method always returns an explicit result.
            bool OK;
            errorMessage = string.Empty;
            try
            {
                DisplayNagDialog();
                ActivateWithWebService(webServiceUrl);
                string response = string.Empty;

                string encActivationKey = wsUtils.EncryptArguments(activationKey, wsUtils.AdminEncryptionKey, encryptionEncoding);
                if (UseNetCoreServer(webServiceUrl))
                {
                    response = QlmLicenseWebServiceExtensions.SetMaintenancePlanRenewalDate(this, GetWebServiceUrl(webServiceUrl), encActivationKey, maintenancePlanRenewalDate);
                }
                else
                {
                    QlmService service = CreateServiceWithEndpoint(webServiceUrl, GUID, enableSoapExtension);
                    SetMaintenancePlanRenewalDateRequest request = new SetMaintenancePlanRenewalDateRequest(QlmWebServiceUtils.soapExtension,
                     encActivationKey, maintenancePlanRenewalDate);

                    SetMaintenancePlanRenewalDateResponse retV = service.SetMaintenancePlanRenewalDateAsync(request).Result;
                    response = retV.response;
                }

                ILicenseInfo licenseInfo = new LicenseInfo();
                // Success depends only on ParseResults. errorMessage receives its result text,
                // which is empty or informational when the call succeeds.
                if (ParseResults(response, ref licenseInfo, ref errorMessage))
                {
                    OK = true;
                }
                else
                {
                    OK = false;
                }
            }
            catch (WebException ex)
            {
                errorMessage = ConstructErrorResponse(Resources.tad, ex, webServiceUrl);
                OK = false;
            }
            catch (Exception ex)
            {
                // Any other exception, including an AggregateException from .Result, becomes a
                // message naming the activation key, and the method returns false.
                errorMessage = string.Format(Resources.taq, activationKey, ex);
                OK = false;
            }
            return OK;
        }
        /// <summary>
        /// Renews a subscription.
        /// All activation keys associated with the license will be updated.
        ///
        /// <para>Server URL entry:
        /// <code>[PROTOCOL://]domain[:port][/PATH/QlmLicenseService.asmx]</code>
        /// PROTOCOL (optional) is http or https or netsys. If no protocol is provided http is assumed.
        /// PATH (optional) is required only if the web service is in a virtual directory.
        /// Another convenient way to enter a server name is "localhost"; in this case, a HTTP connection is made to the local machine.
        /// </para>
        /// </summary>
        /// <param name="webServiceUrl">The URL of the web service.</param>
        /// <param name="activationKey">The activation key for the subscription.</param>
        /// <param name="expiryDate">The new expiry date for all keys associated with this license.</param>
        /// <param name="errorMessage">The error message if result is false.</param>
        /// <returns>
        ///   <c>true</c> if the subscription was successfully renewed; otherwise <c>false</c>.
        /// </returns>
        public bool RenewSubscription(string webServiceUrl, string activationKey, DateTime expiryDate, out string errorMessage)
        {
            // Forwards -1, false and an empty string for the extra parameters, so only the expiry
            // date is changed.
            return this.RenewSubscriptionEx(webServiceUrl, activationKey, expiryDate, -1, false, string.Empty, out errorMessage);
        }
        #endregion
    }
}
