using System;
using System.IO;
using System.Xml;
using System.Collections.Generic;
using System.Globalization;

namespace DorveTo
{
	/// <summary>
	/// The top level class providing functionalities for managing floating licensing.
	/// </summary>
	public partial class QlmFloatingLicenseMgr : QlmFloatingBase
	{
		public override bool RegisterLicense(string activationKey, string computerKey, string computerID)
		{
			var success = false;

			var columnValues = new List<AttributeEntry>(3);
			columnValues.Add(new AttributeEntry(StringTable.GetErrorMessage(12805), activationKey));
			columnValues.Add(new AttributeEntry(StringTable.GetErrorMessage(13035), computerKey));
			columnValues.Add(new AttributeEntry(StringTable.GetErrorMessage(12974), computerID));
			columnValues.Add(new AttributeEntry(StringTable.GetErrorMessage(12840), ProductVersion.Major.ToString()));
			columnValues.Add(new AttributeEntry(StringTable.GetErrorMessage(12855), ProductVersion.Minor.ToString()));

			if (UpdateNodeAttributes(_nodeName, StringTable.GetErrorMessage(12898), columnValues))
				success = true;

			// The database file is written back even when the attribute update failed.
			base.UpdateDbFile ();

			return success;
		}

		public override bool UnregisterLicense()
		{
			var success = false;

			var columnValues = new List<AttributeEntry>(3);
			columnValues.Add(new AttributeEntry(StringTable.GetErrorMessage(12624), String.Empty));
			columnValues.Add(new AttributeEntry(StringTable.GetErrorMessage(12391), String.Empty));
			columnValues.Add(new AttributeEntry(StringTable.GetErrorMessage(12567), String.Empty));
			columnValues.Add(new AttributeEntry(StringTable.GetErrorMessage(12643), String.Empty));
			columnValues.Add(new AttributeEntry(StringTable.GetErrorMessage(12667), String.Empty));
			columnValues.Add(new AttributeEntry(StringTable.GetErrorMessage(12401), String.Empty));
			columnValues.Add(new AttributeEntry(StringTable.GetErrorMessage(12359), String.Empty));
			columnValues.Add(new AttributeEntry(StringTable.GetErrorMessage(12654), String.Empty));

			if (UpdateNodeAttributes(_nodeName, StringTable.GetErrorMessage(12379), columnValues))
				success = true;

			// The database file is written back whether or not the node was cleared.
			base.UpdateDbFile ();

			return success;
		}

		void PrepareDatabaseFile()
		{
			var dbFile = dbPath + StringTable.GetErrorMessage(14296);
			// File.Move throws if the destination already exists, so an old copy is deleted first.
			// A failed delete is only logged, and the later Move then fails into the outer catch.
			if (File.Exists(dbFile)) {
				try {
					File.Delete(dbFile);
				} catch (Exception ex) {
					QlmLogging.QlmLogEvent.LogEvent((System.Diagnostics.EventLogEntryType)1, 15, StringTable.GetErrorMessage(13439), ex.ToString());
				}
			}

			// Failures here are logged and not rethrown, so callers get no signal that preparation
			// failed.
			try {
				File.Move (dbPath, dbFile);
				var xDoc = LoadDocumentFromFile(dbFile);

				var node = xDoc.SelectSingleNode(StringTable.GetErrorMessage(13417));
				if (node != null) {
					node.RemoveAll();
					xDoc.Save (dbFile);
				}
			} catch (Exception ex) {
				QlmLogging.QlmLogEvent.LogEvent((System.Diagnostics.EventLogEntryType)1, 20, StringTable.GetErrorMessage(13439), ex.ToString());
			}
		}

		public override QlmActivationStatus ActivateFloatingLicense(string nodeName, out string message)
		{
			message = String.Empty;
			var status = QlmActivationStatus.NoMoreLicenses;

			// Nothing is counted or changed unless the cached database is valid. Its status is
			// returned as is.
			status = GetActivationStatus(out message);
			if (status != QlmActivationStatus.DbValid)
				return status;

			int licenseQuantity;
			int licenseUsage;
			if (!ValidateLicense(out licenseQuantity, out licenseUsage, out message))
				return QlmActivationStatus.InvalidLicense;

			NodeInfo nodeInfo;
			int activeNodes;
			if (FindNode(nodeName, true, out nodeInfo, out activeNodes))
			{
				status = QlmActivationStatus.AlreadyActivated;
				message = string.Format(AlreadyActivatedMessage, nodeName);

				int updateResult = 0;
				string updateMessage = null;
				// An already-activated node that is offline is taken back online only once its
				// offline period is over.
				if (nodeInfo.Offline && UpdateNodeLicense(nodeInfo.OfflineStartDate, nodeInfo.OfflineDuration, out updateResult, out updateMessage))
				{
					string saveMessage = null;
					SetOfflineModeEx(false, -1, out saveMessage);
				}
			}
			else
			{
				int releasedNodes = 0;
				// Expired nodes are released only when the pool is full, so activating while seats
				// are free never drops stale entries. For example, quantity 5, active 5 and 1
				// released gives 4, which is below 5, so the node is activated.
				if (activeNodes >= licenseQuantity)
					releasedNodes = ReleaseExpiredNodes();

				// Free seats are counted as active minus released, because activeNodes was counted
				// before the release and is not refreshed.
				if (activeNodes - releasedNodes < licenseQuantity)
				{
					if (ActivateNode(nodeName))
					{
						message = string.Format(ActivatedMessage, nodeName);
						status = QlmActivationStatus.Activated;
					}
					else
						status = QlmActivationStatus.FailedToActivate;
				}
				else
				{
					//can't activate a new node without exceeding max license
					message = string.Format(NoMoreLicensesMessage, activeNodes);
					status = QlmActivationStatus.NoMoreLicenses;
				}
			}

			return status;
		}

		public override bool ReleaseFloatingLicense(string nodeName, out string message)
		{
			bool result = false;
			bool connected = false;
			string dateTimeUtc = null;

			message = String.Empty;
			try
			{
				// Release is refused while the network is unavailable, so the seat stays taken
				// until connectivity returns.
				if (IsNetworkUnavailable(ref connected, ref dateTimeUtc))
				{
					message = NoInternetMessage;
					result = false;
				}
				else if (DeactivateNode(nodeName))
				{
					message = string.Format(ReleasedMessage, nodeName);
					result = true;
				}
				else
				{
					message = string.Format(NodeNotFoundMessage, nodeName);
				}
			}
			catch (Exception ex)
			{
				message = string.Format(NodeNotFoundMessage, nodeName) + ex.ToString();
			}
			return result;
		}

		public override QlmActivationStatus IsFloatingLicenseActivated(string nodeName, out string message)
		{
			var status = QlmActivationStatus.NotActivated;
			message = String.Empty;

			status = GetActivationStatus(out message);

			if(status== QlmActivationStatus.DbValid) {
				int updateActivation;

				if (FindNode (nodeName, false, out updateActivation))
				{
					status = QlmActivationStatus.AlreadyActivated;
					message = string.Format(AlreadyActivatedMessage, nodeName);
				}
				else {
					status = QlmActivationStatus.NotActivated;
					message = string.Format(NotActivatedMessage, nodeName);
				}
			}

			return status;
		}

		public override int GetNumberOfRegisteredNodes()
		{
			var nodeList = GetNodeListCacheFormatted();
			char[] separator = {';'};
			// Empty entries are dropped, so stray or trailing separators are not counted. For
			// example, "a;;b;" gives 2.
			var nodes = nodeList.Split(separator, StringSplitOptions.RemoveEmptyEntries);
			return nodes != null ? nodes.Length : -1;
		}

		public override string GetActivatedLicenses(out string message)
		{
			message = String.Empty;

			try
			{
				XmlDocument xDoc = LoadLicenseDocument();
				if (xDoc != null)
				{
					var node = xDoc.SelectSingleNode(StringTable.GetErrorMessage(11111));
					// A missing node and a load failure both return an empty string. Only the
					// message tells them apart.
					return node != null ? node.InnerXml : string.Empty;
				} else
				{
					message = string.Format(DbLoadFailedMessage, dbPath);
				}
			}
			catch (Exception ex)
			{
				message = ex.ToString();
				QlmLogging.QlmLogEvent.LogEvent((System.Diagnostics.EventLogEntryType)1, 210, StringTable.GetErrorMessage(10250), string.Format(StringTable.GetErrorMessage(10279), ex.ToString()));
			}
			return string.Empty;
		}

		public override bool IsDbFileValid(string dbFile)
		{
			// Only the file name is compared, ignoring case. The directory part of dbFile is not
			// checked.
			var success = string.Compare(Path.GetFileName(dbFile), StringTable.GetErrorMessage(12203), true) == 0;
			return success;
		}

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
                QlmLicense.LogEvent(4, 100, ManagerLabel, string.Format(FLT_CHK_IF_OFFLINE, _nodeName));
                // This reads the node's saved license record. A true result means a record was
                // found, not that the server is reachable. On false the status is taken from the
                // local backup file.
                isOnline = FindNode(_nodeName, false,
                    out savedNodeInfo, out savedNumLicenses);

                if (isOnline == true)
                {
                    QlmLicense.LogEvent(4, 120, ManagerLabel,
                        string.Format(FLT_OFFLINE_LIC_INFO_NOT_AVAIL, _nodeName, savedNumLicenses));
                    // savedNodeInfo is read only after FindNode returned true, so the null
                    // initializer is never dereferenced on this path.
                    isOfflineMode = savedNodeInfo.Offline;

                    if (isOfflineMode == true)
                    {
                        // The result is inverted: retVal is true while the offline period is not
                        // over. In offline mode the method's return value therefore means "still
                        // offline", and errorMessage comes from this check.
                        retVal = !UpdateNodeLicense(savedNodeInfo.OfflineStartDate, savedNodeInfo.OfflineDuration,
                            out numSecondsRemaining, out errorMessage);
                        QlmLicense.LogEvent(4, 125, ManagerLabel,
                            string.Format(FLT_OFFLINE_SECONDS_REMAINING, _nodeName, numSecondsRemaining));
                        // Once the period is over, offline mode is cleared at once so the node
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
                        QlmLicense.LogEvent(4, 130, ManagerLabel,
                            string.Format(FLT_CHK_IF_OFFLINE_NOT_REDETERMINED, _nodeName));
                    }
                }
                else
                {
                    QlmLicense.LogEvent(4, 135, ManagerLabel,
                        string.Format(FLT_CHK_IF_OFFLINE_REDETERMINED, _nodeName));
                    // wasOffline is set only on this branch, from the local backup file. It is
                    // never set from the saved node record.
                    statusRead = GetLicenseStatusFromLocalBackupFile(out wasOffline, out errorMessage);
                    if (statusRead == true)
                    {
                        QlmLicense.LogEvent(4, 140, ManagerLabel,
                            string.Format(FLT_IS_OFFLINE_INV_LIC, _nodeName));
                        // When the backup status is read, true is returned whatever wasOffline
                        // holds. Callers must check wasOffline to know the actual state.
                        retVal = true;
                    }
                    else
                    {
                        QlmLicense.LogEvent(1, 145, ManagerLabel,
                            string.Format(FLT_CHK_IF_OFFLINE_NOT_REDETERMINED, _nodeName));
                    }
                }
            }
            catch (Exception e)
            {
                // Exceptions are logged and swallowed. The caller only sees false, and
                // errorMessage is not filled with the exception text.
                QlmLicense.LogEvent(1, 150, ManagerLabel,
                    string.Format(FLT_IF_OFFLINE_ERR, _nodeName, e.ToString()));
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
                lv.QlmLicense.FloatingLicenseMaxOfflineDuration, out errorMessage);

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
                if (offlineDuration > lv.QlmLicense.FloatingLicenseMaxOfflineDuration)
                {
                    offlineDuration = lv.QlmLicense.FloatingLicenseMaxOfflineDuration;
                }

                // The node attributes are written only after the offline status update succeeds.
                // If it fails, nothing is stored and false is returned.
                var updateTask = this.UpdateOfflineStatus(offline, offlineDuration, out errorMessage);

                if (updateTask)
                {
                    floatLicAttribs = new List<AttributeEntry>(3);
                    floatLicAttribs.Add(
                        new AttributeEntry(Constants.LICENSESTR_LICENSESERVER_OFFLINE,
                        this.EncryptValue(offline.ToString())));
                    // The local wall-clock time is recorded with the invariant culture, so the
                    // stored text has the same format on any locale. The offline interval is
                    // measured from this timestamp.
                    var systemTime = DateTime.Now;
                    floatLicAttribs.Add(
                        new AttributeEntry(Constants.LICENSESTR_LICENSESERVER_OFFLINE_SYSTEM_TIME,
                        this.EncryptValue(systemTime.ToString(QlmLicense.DATE_FORMAT, CultureInfo.InvariantCulture))));
                    floatLicAttribs.Add(
                        new AttributeEntry(Constants.LICENSESTR_LICENSESERVER_OFFLINE_RETRY_INTERVAL,
                        this.EncryptValue(offlineDuration.ToString())));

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
                System.Xml.XmlDocument xmlLicInfo = this.LoadLicenseDocument();

                if (xmlLicInfo == null)
                {
                    errorMessage = String.Format(FLT_CANNOT_ACCESS_FILE_CONTENTS, dbPath);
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
                            options = this.GetXmlAttributeValue(isLicSrvRoot, Constants.LICENSESTR_LICENSESERVER_OPTIONS);
                            userData1 = this.DecryptValue(options);
                            retVal = true;
                        }
                        catch (Exception e)
                        {
                            errorMessage = String.Format(FLT_GET_USERDATA1_ERR, dbPath, e.ToString());
                            // Errors while extracting the options are logged and reported through
                            // errorMessage without throwing. Only failures reading the file itself
                            // reach the outer catch.
                            QlmLicense.LogEvent(1, 60, ManagerLabel, errorMessage);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                errorMessage = String.Format(FLT_READ_LICENSE_FILE_ERR, dbPath, e.ToString());
                QlmLicense.LogEvent(1, 5, ManagerLabel, errorMessage);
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
                // The value is converted (encrypted when the licence uses AES) before it is
                // stored, so the file holds the converted form, not the caller's raw string.
                userData1 = EncryptValue(userData1);
                sendData = new List<AttributeEntry>(1);

                sendData.Add(new AttributeEntry(Constants.LICENSESTR_LICENSESERVER_USERDATA,
                   userData1));

                // This updates the USER_DATA element, not the node's own element as
                // SetUserData1PerNode does. The entry key also differs: USERDATA here, USERDATA1
                // there.
                retVal = this.UpdateNodeAttributes(_nodeName, Constants.QlmFloatingLicenseAttributes.USER_DATA, sendData);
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
            retVal = FindNode(nodeName, false,
                out savedNodeInfo, out savedNumLicenses);
            if (retVal == true)
            {
                userData1 = savedNodeInfo.UserData1;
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
                userData1 = EncryptValue(userData1);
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
        /// Reads the license properties from the database and determines the activation status.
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
            registryPathExists = this.GetDbData(out registryPath, out registryProgFilesPath,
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
                        message = string.Format(QLMLIC_ACT_DLL_CANT_FIND_DB, dbPath);
                        retVal = QlmActivationStatus.DbNotFound;
                    }
                }
                else if (String.IsNullOrWhiteSpace(activationKey))
                {
                    retVal = QlmActivationStatus.DbNoLicense;
                    message = string.Format(QLMLIC_SRV_NO_ACT_COMP_KEY);
                }
                else
                {
                    retVal = QlmActivationStatus.DbPathMismatch;
                    message = string.Format(QLMLIC_ACT_DLL_REG_PATH_MISMATCH, registryProgFilesPath, dbPath);
                }
            }
            else
            {
                // The lookup message is appended after any text GetDbData already put in
                // message.
                message = String.Concat(message, string.Format(QLMLIC_ACT_DLL_CANT_FIND_DB_REG_CONTENT, dbPath));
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
                        // All keys are present but the read did not succeed, so the state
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
            // Both keys must be blank to stop here. If only one is blank, the licence check still
            // runs with it.
            ret = (String.IsNullOrWhiteSpace(activationKey) && String.IsNullOrWhiteSpace(computerKey));
            if (ret == true)
            {
                errorMsg = string.Format(QLMLIC_SRV_NO_ACT_COMP_KEY);
            }
            else
            {
                // True only for a valid licence. licenseValid receives whether it still needs
                // activation and is not examined.
                ret = lv.ValidateLicense(this.activationKey, this.computerKey, this.computerID, ref licenseValid, ref errorMsg);
                if (ret == true)
                {
                    totalNumLicenses = lv.QlmLicense.NumberOfLicenses;
                    numActiveLicenses = this.GetNodeCount();
                    retVal = true;
                }
            }

            return retVal;
        }
	}
}
