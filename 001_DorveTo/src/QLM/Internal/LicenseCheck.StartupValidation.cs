/*
 * Validates the licence at program start by delegating to the wrapped `this.license` object. Keys
 * come from the command line or from the `activationKey` and `computerKey` fields. They are
 * validated locally and, when enabled, confirmed with the server, and they are reactivated when
 * the licence is in a grace period, is a subscription, or the server reply asks for it. When the
 * key is invalid, `ValidateQlmLicense` temporarily clears the storage and encryption settings to
 * read keys left by an older layout, stores them, reactivates, and copies the old data files into
 * the product's folder. The flags and server-error fields set here are shared state that
 * `ValidateLicenseAtStartup` resets on each call.
 */
using DorveTo;
using System;

namespace QLM.Internal
{
    public partial class LicenseCheck
    {
        /// <summary>
        /// Passes through to the wrapped licence; reading gives an empty string when there is no
        /// licence, and a write is dropped in that case.
        /// </summary>
        public string DefaultWebServiceUrl
        {
            get
            {
                string result;
                if (this.license == null)
                {
                    result = string.Empty;
                }
                else
                {
                    result = this.license.DefaultWebServiceUrl;
                }
                return result;
            }
            set
            {
                if (this.license != null)
                {
                    this.license.DefaultWebServiceUrl = value;
                }
            }
        }

        /// <summary>
        /// Returns null when no licence object exists; otherwise the licence's own answer is
        /// returned unchanged.
        /// </summary>
        public IDashboardLicenseInfo GetDashboardLicenseInfo(string webServiceUrl, string activationKey, string computerKey, string computerID)
        {
            IDashboardLicenseInfo result = null;
            if (this.license != null)
            {
                result = this.license.GetDashboardLicenseInfo(webServiceUrl, activationKey, computerKey, computerID);
            }
            return result;
        }

        /// <summary>
        /// Without a licence every out value still gets a defined value (empty string or
        /// `DateTime.MinValue`) and the result is false, so callers can read them without extra
        /// checks.
        /// </summary>
        public bool GetServerInfoEx(string webServiceUrl, out string qlmVersion, out string productVersion, out DateTime productLastUpdate, out DateTime affiliatesLastUpdate, out string serverLicenseKey, out string portalLicenseKey, out string webServiceVersion, out string portalLicenseKeys)
        {
            bool result;
            if (this.license == null)
            {
                qlmVersion = string.Empty;
                productVersion = string.Empty;
                productLastUpdate = DateTime.MinValue;
                affiliatesLastUpdate = DateTime.MinValue;
                serverLicenseKey = string.Empty;
                portalLicenseKey = string.Empty;
                webServiceVersion = string.Empty;
                portalLicenseKeys = string.Empty;
                result = false;
            }
            else
            {
                result = this.license.GetServerInfoEx(webServiceUrl, out qlmVersion, out productVersion, out productLastUpdate, out affiliatesLastUpdate, out serverLicenseKey, out portalLicenseKey, out webServiceVersion, out portalLicenseKeys);
            }
            return result;
        }

        /// <summary>
        /// First tries the normal startup path with `UserDefined` binding; only if that fails does
        /// the legacy-key recovery below run.
        /// </summary>
        public bool ValidateQlmLicense(ref bool needsActivation, ref string strMsg)
        {
            needsActivation = false;
            strMsg = string.Empty;
            bool result = this.ValidateLicenseAtStartup(GetComputerID(), DorveTo.ELicenseBinding.UserDefined, ref needsActivation, ref strMsg);
            if (!result)
            {
                // Only the key-invalid status leads to recovery; any other failure is returned as
                // it is, with the message from the first attempt.
                bool keyInvalid = this.license.LicenseStatus == DorveTo.ELicenseStatus.EKeyInvalid;
                if (keyInvalid)
                {
                    // These four settings are saved so that every branch below can put them back
                    // after the keys have been read under cleared settings.
                    bool validateOnServer = this.license.ValidateOnServer;
                    string licenseFile = this.license.StoreKeysCommonDataFilename;
                    string licenseFolder = this.license.StoreKeysCommonDataFolder;
                    QlmEncryptionAlgorigthm encryptionAlgorithm = this.license.EncryptionAlgorithm;
                    // With server checking off, the file and folder names empty and no encryption,
                    // `ReadKeys` looks for keys stored without those settings.
                    this.license.ValidateOnServer = false;
                    this.license.StoreKeysCommonDataFilename = string.Empty;
                    this.license.StoreKeysCommonDataFolder = string.Empty;
                    this.license.EncryptionAlgorithm = DorveTo.QlmEncryptionAlgorigthm.None;
                    string legacyActivationKey = string.Empty;
                    string legacyComputerKey = string.Empty;
                    this.license.ReadKeys(ref legacyActivationKey, ref legacyComputerKey);
                    // An empty activation key means nothing was found there; the else branch then
                    // only restores the settings and the result stays false.
                    bool hasLegacyKey = !string.IsNullOrEmpty(legacyActivationKey);
                    if (hasLegacyKey)
                    {
                        this.ActivationKey = legacyActivationKey;
                        string message = null;
                        // The store runs while the cleared settings are still in effect; on
                        // success the stored pair is read back into the fields. The out values
                        // other than the message are discarded.
                        bool stored = this.license.StoreKeysEx(this.activationKey, this.computerKey, out _, out _, out message);
                        if (stored)
                        {
                            this.license.ReadKeys(ref this.activationKey, ref this.computerKey);
                        }
                        // Settings are restored before reactivating, so reactivation runs with the
                        // configured server, file, folder and encryption values.
                        this.license.ValidateOnServer = validateOnServer;
                        this.license.StoreKeysCommonDataFilename = licenseFile;
                        this.license.StoreKeysCommonDataFolder = licenseFolder;
                        this.license.EncryptionAlgorithm = encryptionAlgorithm;
                        // The reactivation outcome becomes the method's result, and its message
                        // replaces the one from the first attempt.
                        result = this.ReactivateKey(GetComputerID(), out strMsg);
                        if (result)
                        {
                            // Files move from CommonApplicationData\<StoreKeysCommonDataFolder> to
                            // CommonApplicationData\<ProductName>\<COMMON_DATA_FOLDER>. For a
                            // product named P, the target is under CommonApplicationData\P.
                            string commonDataFolder = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
                            string legacyFolder = System.IO.Path.Combine(commonDataFolder, this.license.StoreKeysCommonDataFolder);
                            string newFolder = System.IO.Path.Combine(commonDataFolder, this.license.ProductName);
                            newFolder = System.IO.Path.Combine(newFolder, QlmFilePaths.COMMON_DATA_FOLDER);
                            // Each target name is the product name followed by a suffix. The first
                            // two files are encrypted after copying, and the remaining four are
                            // copied as they are.
                            this.UpdateLicenseFile(legacyFolder, newFolder, StringTable.GetErrorMessage(19044), string.Concat(this.license.ProductName, StringTable.GetErrorMessage(18946)), true);
                            this.UpdateLicenseFile(legacyFolder, newFolder, StringTable.GetErrorMessage(21632), string.Concat(this.license.ProductName, StringTable.GetErrorMessage(21600)), true);
                            this.UpdateLicenseFile(legacyFolder, newFolder, StringTable.GetErrorMessage(18679), string.Concat(this.license.ProductName, StringTable.GetErrorMessage(18591)), false);
                            this.UpdateLicenseFile(legacyFolder, newFolder, StringTable.GetErrorMessage(18745), string.Concat(this.license.ProductName, StringTable.GetErrorMessage(18722)), false);
                            this.UpdateLicenseFile(legacyFolder, newFolder, StringTable.GetErrorMessage(18643), string.Concat(this.license.ProductName, StringTable.GetErrorMessage(18683)), false);
                            this.UpdateLicenseFile(legacyFolder, newFolder, StringTable.GetErrorMessage(21704), string.Concat(this.license.ProductName, StringTable.GetErrorMessage(21636)), false);
                        }
                    }
                    else
                    {
                        this.license.ValidateOnServer = validateOnServer;
                        this.license.StoreKeysCommonDataFilename = licenseFile;
                        this.license.StoreKeysCommonDataFolder = licenseFolder;
                        this.license.EncryptionAlgorithm = encryptionAlgorithm;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Copies one file from the legacy folder into the new folder, and when asked, replaces its
        /// content with a version encrypted with this product's communication key.
        /// </summary>
        private void UpdateLicenseFile(string legacyFolder, string newFolder, string legacyFileName, string newFileName, bool encrypt)
        {
            // `File.Copy` without overwrite throws when the target already exists or the new
            // folder is missing. The empty catch then skips that file silently. A failure during
            // encryption leaves the plain copy in place.
            string newFilePath = System.IO.Path.Combine(newFolder, newFileName);
            string legacyFilePath = System.IO.Path.Combine(legacyFolder, legacyFileName);
            try
            {
                bool exists = System.IO.File.Exists(legacyFilePath);
                if (exists)
                {
                    System.IO.File.Copy(legacyFilePath, newFilePath);
                    if (encrypt)
                    {
                        string content = System.IO.File.ReadAllText(newFilePath);
                        string encoded = this.license.WebServiceUtils.EncryptArguments(content, this.license.WebServiceUtils.CommunicationEncryptionKey, System.Text.Encoding.UTF8);
                        System.IO.File.WriteAllText(newFilePath, encoded);
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Keys given on the command line as /activationKey "key" and /computerKey "key", the form
        /// in which the licence wizard is started; a key not given is left as it is.
        /// </summary>
        private void GetQueryLicenseKeyAndComputerKeyFromCommandLine(ref string activationKey, ref string computerKey)
        {
            string[] args = Environment.GetCommandLineArgs();
            // Starting at 1 skips the program path, and stopping one short of the end guarantees
            // `args[i + 1]` exists. For example, ["app.exe", "/activationKey", "K1"] gives
            // activationKey = "K1". A switch in last position is ignored, matching ignores case,
            // and a later repeat wins.
            for (int i = 1; i < args.Length - 1; i++)
            {
                if (string.Compare(args[i], "/activationKey", true) == 0)
                    activationKey = args[i + 1];
                else if (string.Compare(args[i], "/computerKey", true) == 0)
                    computerKey = args[i + 1];
            }
        }

        /// <summary>
        /// Runs the whole startup check: keys, then local validation, then the optional server
        /// check, then optional reactivation, and for evaluation licences a licence-file check. The
        /// result and `returnMsg` reflect the last step that ran.
        /// </summary>
        public bool ValidateLicenseAtStartup(string computerID, DorveTo.ELicenseBinding licenseBinding, ref bool needsActivation, ref string returnMsg)
        {
            bool serverCheckRequired;
            bool validated = false;
            returnMsg = string.Empty;
            needsActivation = false;
            // Resetting these fields keeps results of an earlier call from affecting this one;
            // `StatusCode` starts at -1.
            this.evaluationMode = false;
            this.isServerChecked = false;
            this.expired = false;
            this.isGracePeriod = false;
            this.isUpdating = false;
            this.StatusCode = -1;
            string queryActivationKey = string.Empty;
            string queryComputerKey = string.Empty;
            serverCheckRequired = false;
            this.GetQueryLicenseKeyAndComputerKeyFromCommandLine(ref queryActivationKey, ref queryComputerKey);
            QlmLicense.LogEvent(4, 30, StringTable.GetErrorMessage(19871), string.Format(StringTable.GetErrorMessage(19792), queryActivationKey, queryComputerKey));
            // Command-line keys replace the stored ones only when they are not blank, so a blank
            // switch value keeps the stored key.
            bool flag = !string.IsNullOrWhiteSpace(queryActivationKey);
            if (flag)
            {
                this.activationKey = queryActivationKey;
            }
            bool flag2 = !string.IsNullOrWhiteSpace(queryComputerKey);
            if (flag2)
            {
                this.computerKey = queryComputerKey;
            }
            // A computer key alone is not enough: whenever the activation key is blank, the method
            // returns false and sets `NoLicenseKeyFound`.
            bool noKeys = string.IsNullOrWhiteSpace(this.activationKey) && string.IsNullOrWhiteSpace(this.computerKey);
            if (noKeys)
            {
                this.activationKey = "";
            }
            bool flag3 = string.IsNullOrWhiteSpace(this.activationKey);
            if (flag3)
            {
                returnMsg = Resources.QlmMsg_ConfigActivationKeyEmpty;
                this.NoLicenseKeyFound = true;
                return false;
            }
            QlmLicense.LogEvent(4, 35, StringTable.GetErrorMessage(19871), string.Format(StringTable.GetErrorMessage(19830), this.activationKey, this.computerKey));
            // `computerID` is passed by ref, so any value `ValidateLicense` leaves in it is the
            // one sent to the server and used for reactivation.
            validated = this.ValidateLicense(this.activationKey, this.computerKey, ref computerID, licenseBinding, ref needsActivation, ref returnMsg);
            bool checkServer = validated && this.license.ValidateOnServer;
            if (checkServer)
            {
                this.serverLicenseInfo = new LicenseInfo();
                // A fresh `LicenseInfo` is filled on every call. The server error code and message
                // are kept in fields for callers to inspect afterwards.
                bool serverFailed = !this.license.ValidateLicenseOnServerEx2(string.Empty, this.activationKey, this.computerKey, computerID, Environment.MachineName, false, ref this.serverLicenseInfo, out this.lastServerError, out this.lastServerErrorMessage);
                if (serverFailed)
                {
                    // A computer-key mismatch is answered by reactivating. On success the method
                    // returns true at once, skipping the grace-period, subscription and evaluation
                    // checks. On failure the server message replaces the reactivation message.
                    bool flag7 = this.lastServerError == DorveTo.EServerErrorCode.License_ComputerKeyMismatch;
                    if (flag7)
                    {
                        bool flag8 = this.ReactivateKey(computerID, out returnMsg);
                        if (flag8)
                        {
                            return true;
                        }
                    }
                    returnMsg = this.lastServerErrorMessage;
                    return false;
                }
                // Only an error-free reply can require a re-check; any other code with a
                // successful call leaves `serverCheckRequired` false.
                bool flag10 = this.lastServerError == DorveTo.EServerErrorCode.NoError;
                if (flag10)
                {
                    bool flag11 = true;
                    // When a new expiry date came back without new features, a re-check is
                    // required only if new floating seats were given (not -1). Otherwise any
                    // error-free server reply requires a re-check.
                    if (this.serverLicenseInfo.NewExpiryDate != DateTime.MinValue && string.IsNullOrWhiteSpace(this.serverLicenseInfo.NewFeatures))
                    {
                        flag11 = this.serverLicenseInfo.NewFloatingSeats != -1;
                    }
                    serverCheckRequired = flag11;
                }
            }
            // `isGracePeriod` was cleared at the start, so only code run during this call can make
            // it true here.
            bool revalidate = (this.isGracePeriod || this.IsSubscription) | serverCheckRequired;
            if (revalidate)
            {
                // The status is a bit set: a blank computer key together with the needs-activation
                // bit reports that activation is needed instead of validating. Otherwise,
                // reactivation happens only when server validation is on; if not, `validated`
                // keeps its earlier value.
                bool activationRequired = string.IsNullOrWhiteSpace(this.computerKey) && (((int)this.license.GetStatus()) & (int)DorveTo.ELicenseStatus.EKeyNeedsActivation) != 0;
                if (activationRequired)
                {
                    validated = false;
                    needsActivation = true;
                }
                else if (this.license.ValidateOnServer)
                {
                    validated = this.ReactivateKey(computerID, out returnMsg);
                }
            }
            // Evaluation licences must also pass the licence-file check, whose message replaces
            // any earlier one.
            bool isTrial = validated && this.license.IsEvaluation();
            if (isTrial)
            {
                validated = this.VerifyLicenseFile(computerID, out returnMsg);
            }
            return validated;
        }

        /// <summary>
        /// Reads `ConfigFile` for this computer. A null result fails with the reader's message, and
        /// an `Error` status fails with the info's own message. Any other status succeeds. Being
        /// virtual, subclasses can replace this check.
        /// </summary>
        protected virtual bool VerifyLicenseFile(string computerID, out string errorMessage)
        {
            errorMessage = string.Empty;
            bool result = false;
            DorveTo.ILicenseInfo licenseInfo = this.license.ReadLicenseFile(this.ConfigFile, computerID, out errorMessage);
            bool flag = licenseInfo != null;
            if (flag)
            {
                bool flag2 = licenseInfo.Status == DorveTo.ReturnStatus.Error;
                if (flag2)
                {
                    errorMessage = licenseInfo.ErrorMessage;
                }
                else
                {
                    result = true;
                }
            }
            return result;
        }

        /// <summary>
        /// Response and date are preset and then overwritten by the licence's ping. The timeout is
        /// set on the shared licence object, so it stays in effect for later calls.
        /// </summary>
        public bool Ping(int timeout, out string response, out DateTime serverDate)
        {
            bool result;
            serverDate = DateTime.MinValue;
            response = string.Empty;
            this.license.Timeout = timeout;
            result = (this.license.Ping(string.Empty, out response, out serverDate) ? true : false);
            return result;
        }
    }
}
