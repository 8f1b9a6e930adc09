using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml;

namespace DorveTo
{
    public partial class QlmFloatingLicenseMgr : QlmFloatingBase
    {
        /// <summary>
        /// Checks to see if your application is offline. Offline is defined as "cannot reach the license server(s)".
        /// </summary>
        /// <param name="wasOffline">[OUT] 
        /// True if the application was in "offline" mode. False, otherwise when the call completed.</param>
        /// <param name="errorMessage">[OUT] Text corresponding the error or exception if the function fails</param>
        public override bool IsOffline(out bool wasOffline, out String errorMessage)
        {
            // Every out value gets a default first, so each return path and the catch return false
            // with wasOffline false and errorMessage empty, unless a later call has overwritten
            // them.
            NodeInfo savedNodeInfo = null;
            int savedNumLicenses = 0;
            bool isOnline = false;
            bool isOfflineMode = false;
            bool retVal = false;
            var serverReachable = false;
            var statusRead = false;
            int numSecondsRemaining = 0;
            String offlineErrorMessage;
            wasOffline = false;
            errorMessage = String.Empty;

            try
            {
                Logger.Write((int)QlmLogger.QlmLogSeverity.DEBUG, 100, _qlmFLOAT_SRC, string.Format(Localization.FLT_CHK_IF_OFFLINE, _nodeName));
                // This reads the node's saved license record. A true result means a record was
                // found, not that the server is reachable. On false the status is taken from the
                // local backup file.
                isOnline = FloatLicenseUtils.GetActiveLicense(this, _nodeName, false,
                    out savedNodeInfo, out savedNumLicenses);

                if (isOnline == true)
                {
                    Logger.Write((int)QlmLogger.QlmLogSeverity.DEBUG, 120, _qlmFLOAT_SRC,
                        string.Format(Localization.FLT_OFFLINE_LIC_INFO_NOT_AVAIL, _nodeName, savedNumLicenses));
                    // savedNodeInfo is read only after GetActiveLicense returned true, so the null
                    // initializer is never dereferenced on this path.
                    isOfflineMode = savedNodeInfo.IsOfflineMode;

                    if (isOfflineMode == true)
                    {
                        // The result is inverted: retVal is true when the host server is not
                        // online. In offline mode the method's return value therefore means "still
                        // offline", and errorMessage comes from this probe.
                        retVal = !FloatLicenseUtils.IsEPViewerHostServerOnline(this, savedNodeInfo.LicenseServer, savedNodeInfo.NodeServer,
                            out numSecondsRemaining, out errorMessage);
                        Logger.Write((int)QlmLogger.QlmLogSeverity.DEBUG, 125, _qlmFLOAT_SRC,
                            string.Format(Localization.FLT_OFFLINE_SECONDS_REMAINING, _nodeName, numSecondsRemaining));
                        // If the server answers again, offline mode is cleared at once so the node
                        // goes back to normal refreshes. Any error from that call is kept in
                        // offlineErrorMessage and never returned to the caller.
                        serverReachable = !retVal;
                        if (serverReachable == true)
                        {
                            // With offline set to false, the duration -1 is never capped, because
                            // it cannot exceed the maximum. It is stored as the retry interval.
                            this.SetOfflineModeEx(false, -1, out offlineErrorMessage);
                        }
                    }
                    else
                    {
                        // When the saved record is not in offline mode, the server is not probed.
                        // retVal stays false and wasOffline stays false.
                        Logger.Write((int)QlmLogger.QlmLogSeverity.DEBUG, 130, _qlmFLOAT_SRC,
                            string.Format(Localization.FLT_CHK_IF_OFFLINE_NOT_REDETERMINED, _nodeName));
                    }
                }
                else
                {
                    Logger.Write((int)QlmLogger.QlmLogSeverity.DEBUG, 135, _qlmFLOAT_SRC,
                        string.Format(Localization.FLT_CHK_IF_OFFLINE_REDETERMINED, _nodeName));
                    // wasOffline is set only on this branch, from the local backup file. It is
                    // never set from the saved node record.
                    statusRead = FloatLicenseUtils.GetLicenseStatusFromLocalBackupFile(this, out wasOffline, out errorMessage);
                    if (statusRead == true)
                    {
                        Logger.Write((int)QlmLogger.QlmLogSeverity.DEBUG, 140, _qlmFLOAT_SRC,
                            string.Format(Localization.FLT_IS_OFFLINE_INV_LIC, _nodeName));
                        // When the backup status is read, true is returned whatever wasOffline
                        // holds. Callers must check wasOffline to know the actual state.
                        retVal = true;
                    }
                    else
                    {
                        Logger.Write((int)QlmLogger.QlmLogSeverity.ERROR, 145, _qlmFLOAT_SRC,
                            string.Format(Localization.FLT_CHK_IF_OFFLINE_NOT_REDETERMINED, _nodeName));
                    }
                }
            }
            catch (Exception e)
            {
                // Exceptions are logged and swallowed. The caller only sees false, and
                // errorMessage is not filled with the exception text.
                Logger.Write((int)QlmLogger.QlmLogSeverity.ERROR, 150, _qlmFLOAT_SRC,
                    string.Format(Localization.FLT_IF_OFFLINE_ERR, _nodeName, e.ToString()));
            }
            return retVal;
        }

        /// <summary>
        /// Sets your application into "offline mode" for the maximum allowed offline duration.
        /// </summary>
        /// <param name="offline">[IN] True if you would like the
        /// Node to function in "offline mode", which means
        /// the license will not be refreshed by the license
        /// server. False if you would like the 
        /// Node to work normally.</param>
        /// <param name="errorMessage">[OUT] Text corresponding the error or exception if the function fails</param>
        /// <returns>True if the call succeeded. False otherwise</returns>
        public override bool SetOfflineMode(bool offline,
            out String errorMessage)
        {
            bool retVal = false;

            // The maximum duration is passed, so SetOfflineModeEx's cap leaves it unchanged.
            retVal = this.SetOfflineModeEx(offline,
                QlmLicenseOptionsHelper.GetOfflineMaximumDuration(LicenseSettings.LicenseSettingsList), out errorMessage);

            return retVal;
        }

        /// <summary>
        /// Sets your application into "offline mode" for a given duration.
        /// The duration is capped at the maximum allowed offline duration.
        /// </summary>
        /// <param name="offline">[IN] True if you would like the
        /// Node to function in "offline mode", which means
        /// the license will not be refreshed by the license
        /// server. False if you would like the 
        /// Node to work normally.</param>
        /// <param name="offlineDuration">[IN] The offline duration.</param>
        /// <param name="errorMessage">[OUT] Text corresponding the error or exception if the function fails</param>
        /// <returns>True if the call succeeded. False otherwise</returns>
        public override bool SetOfflineModeEx(bool offline, int offlineDuration,
            out String errorMessage)
        {
            bool retVal = false;
            List<AttributeEntry> floatLicAttribs = null;
            errorMessage = String.Empty;

            try
            {
                // Only the upper bound is enforced. Zero or negative durations pass through
                // unchanged. For example, with a maximum of 3600 a request for 7200 is stored as
                // 3600, while -1 is stored as -1.
                if (offlineDuration > QlmLicenseOptionsHelper.GetOfflineMaximumDuration(LicenseSettings.LicenseSettingsList))
                {
                    offlineDuration = QlmLicenseOptionsHelper.GetOfflineMaximumDuration(LicenseSettings.LicenseSettingsList);
                }

                // The node attributes are written only after the offline status update succeeds.
                // If it fails, nothing is stored and false is returned.
                var updateTask = this.UpdateOfflineStatus(offline, offlineDuration, out errorMessage);

                if (updateTask)
                {
                    floatLicAttribs = new List<AttributeEntry>(3);
                    floatLicAttribs.Add(
                        new AttributeEntry(Constants.LICENSESTR_LICENSESERVER_OFFLINE,
                        this.EncodeAttributeValue(offline.ToString())));
                    // The local wall-clock time is recorded with the invariant culture, so the
                    // stored text has the same format on any locale. The offline interval is
                    // measured from this timestamp.
                    var systemTime = DateTime.Now;
                    floatLicAttribs.Add(
                        new AttributeEntry(Constants.LICENSESTR_LICENSESERVER_OFFLINE_SYSTEM_TIME,
                        this.EncodeAttributeValue(systemTime.ToString(Constants.OFFLINE_SYSTEM_TIME_FORMAT, CultureInfo.InvariantCulture))));
                    floatLicAttribs.Add(
                        new AttributeEntry(Constants.LICENSESTR_LICENSESERVER_OFFLINE_RETRY_INTERVAL,
                        this.EncodeAttributeValue(offlineDuration.ToString())));

                    // The three entries are written together: the offline flag, the time offline
                    // mode was set, and the duration in use as the retry interval.
                    retVal = this.UpdateNodeAttributes(_nodeName, floatLicAttribs);
                }
            }
            catch (Exception e)
            {
                // errorMessage may already hold text from UpdateOfflineStatus. The exception text
                // is appended after it rather than replacing it.
                errorMessage = String.Concat(errorMessage, e.ToString());
            }

            return retVal;
        }

        /// <summary>
        /// Retrieves the user defined data stored in the license file for your current node.
        /// </summary>
        /// <param name="userData1">[OUT] the user defined data stored in UserData1</param>
        /// <param name="errorMessage">[OUT] Text corresponding the error or exception if the function fails</param>
        /// <returns>True if the call succeeded. False otherwise</returns>
        public override Boolean GetUserData1(out String userData1, out String errorMessage)
        {
            bool retVal = false;

            userData1 = String.Empty;
            errorMessage = String.Empty;

            try
            {
                // This reads the local license file, not the server. Use GetUserData1PerNode for
                // the server-side value.
                System.Xml.XmlDocument xmlLicInfo = this.GetLicenseFileContents();

                if (xmlLicInfo == null)
                {
                    errorMessage = String.Format(Localization.FLT_CANNOT_ACCESS_FILE_CONTENTS, dbPath);
                }
                else
                {
                    string options;
                    // If the file has no license-server root node, the method returns false with
                    // an empty errorMessage and an empty userData1.
                    var isLicSrvRoot = xmlLicInfo.SelectSingleNode(Constants.LICENSESTR_ROOT_LICSRV);
                    if (isLicSrvRoot != null)
                    {
                        try
                        {
                            options = this.ExtractOptionsValue(isLicSrvRoot, Constants.LICENSESTR_LICENSESERVER_OPTIONS);
                            userData1 = this.GetUserData1Ex(options);
                            retVal = true;
                        }
                        catch (Exception e)
                        {
                            errorMessage = String.Format(Localization.FLT_GET_USERDATA1_ERR, dbPath, e.ToString());
                            // Errors while extracting the options are logged and reported through
                            // errorMessage without throwing. Only failures reading the file itself
                            // reach the outer catch.
                            Logger.Write((int)QlmLogger.QlmLogSeverity.ERROR, 60, _qlmLIC_SRC, errorMessage);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                errorMessage = String.Format(Localization.FLT_READ_LICENSE_FILE_ERR, dbPath, e.ToString());
                Logger.Write((int)QlmLogger.QlmLogSeverity.ERROR, 5, _qlmLIC_SRC, errorMessage);
                // Unlike the other accessors, this method rethrows after logging, so callers must
                // handle exceptions as well as the false return.
                throw;
            }

            return retVal;
        }

        /// <summary>
        /// Sets the user defined data on the license server for your current node.
        /// </summary>
        /// <param name="userData1">[IN] the user defined data which will be stored to UserData1 on the remote license server.</param>
        /// <param name="errorMsg">[OUT] Text corresponding the error or exception if the function fails</param>
        /// <returns>True if the call succeeded. False otherwise</returns>
        public override bool SetUserData1(String userData1, out String errorMsg)
        {
            var retVal = false;
            List<AttributeEntry> sendData = null;
            errorMsg = String.Empty;

            try
            {
                // The value is converted before sending, so the server receives the converted
                // form, not the caller's raw string.
                userData1 = ConvertUserData1Helper(userData1);
                sendData = new List<AttributeEntry>(1);

                sendData.Add(new AttributeEntry(Constants.LICENSESTR_LICENSESERVER_USERDATA,
                   userData1));

                // This goes through a license request carrying the USER_DATA attribute, not a
                // direct attribute update as SetUserData1PerNode does. The entry key also differs:
                // USERDATA here, USERDATA1 there.
                retVal = this.RequestLicense(_nodeName, Constants.QlmFloatingLicenseAttributes.USER_DATA, sendData);
            }
            catch (Exception e)
            {
                errorMsg = e.ToString();
                retVal = false;
            }

            return retVal;
        }

        /// <summary>
        /// Retrieves the user defined data from the license server for a specific Node Name. 
        /// </summary>
        /// <param name="nodeName">[IN] The Node Name from which to retrieve the user defined data from the license server.</param>
        /// <param name="userData1">[OUT] the user defined data stored in UserData1 on the remote license server.</param>
        /// <param name="errorMessage">[OUT] Text corresponding the error or exception if the function fails</param>
        /// <returns>True if the call succeeded. False otherwise</returns>
        public override bool GetUserData1PerNode(String nodeName, out String userData1, out String errorMessage)
        {
            NodeInfo savedNodeInfo = null;
            int savedNumLicenses = 0;
            bool retVal = false;
            errorMessage = String.Empty;
            userData1 = String.Empty;

            // No try/catch is used here. Any exception from the lookup reaches the caller. When no
            // active license is found for the node, false is returned with an empty errorMessage.
            retVal = FloatLicenseUtils.GetActiveLicense(this, nodeName, false,
                out savedNodeInfo, out savedNumLicenses);
            if (retVal == true)
            {
                userData1 = savedNodeInfo.OptionalLicUserData1;
            }

            return retVal;
        }

        /// <summary>
        /// Saves the user defined data on the license server for a specific Node Name. 
        /// </summary>
        /// <param name="nodeName">[IN] The Node Name to which to record the user defined data on the license server.</param>
        /// <param name="userData1">[IN] the user defined data which will be stored to UserData1 on the remote license server.</param>
        /// <param name="errorMessage">[OUT] Text corresponding the error or exception if the function fails</param>
        /// <returns>True if the call succeeded. False otherwise</returns>
        public override bool SetUserData1PerNode(String nodeName, String userData1, out String errorMessage)
        {
            bool retVal = false;
            List<AttributeEntry> sendData = null;
            errorMessage = String.Empty;

            try
            {
                // The same conversion as SetUserData1 is applied, so values stored per node match
                // the format used for the current node.
                userData1 = ConvertUserData1Helper(userData1);
                sendData = new List<AttributeEntry>(3);

                sendData.Add(new AttributeEntry(Constants.LICENSESTR_LICENSESERVER_USERDATA1,
                    userData1));

                retVal = this.UpdateNodeAttributes(nodeName, sendData);
            }
            catch (Exception e)
            {
                errorMessage = String.Concat(errorMessage, e.ToString());
            }

            return retVal;
        }

        /// <summary>
        /// Reads the computer name and loads the license settings when they are available.
        /// </summary>
        private void InitializeComputerInfo()
        {
            bool hasSettings;
            // The machine name is read every time this runs. The settings list is loaded only when
            // it exists; otherwise it is left null.
            computerName = Environment.MachineName;

            hasSettings = (LicenseSettings.LicenseSettingsList != null);
            if (hasSettings == true)
            {
                LicenseSettings.LicenseSettingsList.Load(string.Empty);
            }
        }

        /// <summary>
        /// Reads the license properties from the registry and determines the activation status.
        /// </summary>
        /// <returns></returns>
        private QlmActivationStatus GetActivationStatus(out string message)
        {
            QlmActivationStatus retVal = QlmActivationStatus.Undefined;
            String registryPath = null, registryProgFilesPath = null;
            bool registryPathExists;
            bool keysMissing;
            message = string.Empty;

            // This also fills the activationKey, computerKey and computerID fields that
            // ValidateLicense reads later, so it must run first.
            registryPathExists = this.ReadRegistrySettings(out registryPath, out registryProgFilesPath,
                out activationKey, out computerKey, out computerID, out message);

            if (registryPathExists)
            {
                // The comparison ignores case, so paths that differ only in letter case count as a
                // match.
                if (String.Compare(registryPath, dbPath, true) == 0)
                {
                    if (File.Exists(dbPath))
                    {
                        retVal = QlmActivationStatus.DbValid;
                    }
                    else
                    {
                        message = string.Format(Localization.QLMLIC_ACT_DLL_CANT_FIND_DB, dbPath);
                        retVal = QlmActivationStatus.DbNotFound;
                    }
                }
                else if (String.IsNullOrWhiteSpace(activationKey))
                {
                    retVal = QlmActivationStatus.DbNoLicense;
                    message = string.Format(Localization.QLMLIC_SRV_NO_ACT_COMP_KEY);
                }
                else
                {
                    retVal = QlmActivationStatus.DbPathMismatch;
                    message = string.Format(Localization.QLMLIC_ACT_DLL_REG_PATH_MISMATCH, registryProgFilesPath, dbPath);
                }
            }
            else
            {
                // The registry-lookup message is appended after any text ReadRegistrySettings
                // already put in message.
                message = String.Concat(message, string.Format(Localization.QLMLIC_ACT_DLL_CANT_FIND_DB_REG_CONTENT, dbPath));
                if (string.IsNullOrWhiteSpace(registryPath))
                {
                    retVal = QlmActivationStatus.DbNotFound;
                }
                else
                {
                    keysMissing = (String.IsNullOrWhiteSpace(activationKey)) ||
                        (String.IsNullOrWhiteSpace(computerID)) ||
                        (String.IsNullOrWhiteSpace(computerKey));
                    if (keysMissing)
                    {
                        retVal = QlmActivationStatus.DbNoLicense;
                    }
                    else
                    {
                        // All keys are present but the registry read did not succeed, so the state
                        // cannot be decided and stays Undefined.
                        retVal = QlmActivationStatus.Undefined;
                    }
                }
            }

            return retVal;
        }

        /// <summary>
        /// Validates the floating license.
        /// </summary>
        /// <param name="totalNumLicenses">[OUT] The total number licenses.</param>
        /// <param name="numActiveLicenses">[OUT] The number active licenses.</param>
        /// <param name="errorMsg">[OUT] Text corresponding the error or exception if the function fails</param>
        /// <returns>
        /// True if the call succeeded. False otherwise
        /// </returns>
        public override bool ValidateLicense(out int totalNumLicenses, out int numActiveLicenses, out String errorMsg)
        {
            bool retVal = false;
            bool licenseValid = false;
            bool ret;

            errorMsg = string.Empty;
            // -1 marks counts that were not obtained. They stay -1 on every false return.
            totalNumLicenses = -1;
            numActiveLicenses = -1;
            // Both keys must be blank to stop here. If only one is blank, the server check still
            // runs with it.
            ret = (String.IsNullOrWhiteSpace(activationKey) && String.IsNullOrWhiteSpace(computerKey));
            if (ret == true)
            {
                errorMsg = string.Format(Localization.QLMLIC_SRV_NO_ACT_COMP_KEY);
            }
            else
            {
                // The return value means the server check ran, not that the license is valid.
                // licenseValid is never examined, so true can be returned for an invalid license.
                ret = LicenseSettings.CheckLicenseWLicSvr(this.activationKey, this.computerKey, this.computerID, out licenseValid, out errorMsg);
                if (ret == true)
                {
                    totalNumLicenses = LicenseSettings.LicenseSettingsList.NumLicenses;
                    numActiveLicenses = this.NumFloatActiveLicenses;
                    retVal = true;
                }
            }

            return retVal;
        }
    }
}
