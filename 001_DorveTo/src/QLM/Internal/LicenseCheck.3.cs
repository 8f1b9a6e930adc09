using DorveTo;
using System;

namespace QLM.Internal
{
    public partial class LicenseCheck
    {
        /// <summary>
        /// Exposes the default service address of the wrapped license object; while no license
        /// object exists, reads yield an empty string and writes are dropped.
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
                    result = SingletonHolder047.GetDefaultWebServiceUrl(this.license);
                }
                return result;
            }
            set
            {
                if (this.license != null)
                {
                    SingletonHolder010.SetDefaultWebServiceUrl(this.license, value);
                }
            }
        }

        public IDashboardLicenseInfo GetDashboardLicenseInfo(string webServiceUrl, string activationKey, string computerKey, string computerID)
        {
            IDashboardLicenseInfo result = null;
            if (this.license != null)
            {
                result = this.license.GetDashboardLicenseInfo(webServiceUrl, activationKey, computerKey, computerID);
            }
            return result;
        }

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
        /// Runs the startup validation and, when it fails only because the key is invalid, retries
        /// with keys read from the legacy storage before giving up.
        /// </summary>
        public bool ValidateQlmLicense(ref bool needsActivation, ref string strMsg)
        {
            // Both ref values are reset first, so callers never see output left from an earlier
            // call.
            needsActivation = false;
            strMsg = string.Empty;
            bool result = SingletonHolder049.ValidateLicenseAtStartup(this, SelfHolder582.GetComputerId(), DorveTo.ELicenseBinding.UserDefined, ref needsActivation, ref strMsg);
            if (!result)
            {
                // The legacy path is tried only for an invalid key; any other failure status is
                // returned as is.
                bool keyInvalid = SelfHolder193.GetLicenseStatus(this.license) == DorveTo.ELicenseStatus.EKeyInvalid;
                if (keyInvalid)
                {
                    // The server flag, license file, folder and encryption algorithm are saved
                    // here because they are cleared below and have to be put back on both
                    // branches.
                    bool validateOnServer = SingletonHolder050.GetValidateOnServer(this.license);
                    string licenseFile = SingletonHolder051.GetLicenseFile(this.license);
                    string licenseFolder = SingletonHolder052.GetLicenseFolder(this.license);
                    QlmEncryptionAlgorigthm encryptionAlgorithm = SingletonHolder053.GetEncryptionAlgorithm(this.license);
                    // Server validation is turned off and the file, folder and encryption settings
                    // are cleared before the legacy keys are read, so the read does not use the
                    // current settings.
                    SelfHolder601.SetValidateOnServer(this.license, false);
                    SelfHolder588.SetLicenseFile(this.license, string.Empty);
                    SelfHolder589.SetLicenseFolder(this.license, string.Empty);
                    SelfHolder590.SetEncryptionAlgorithm(this.license, DorveTo.QlmEncryptionAlgorigthm.None);
                    string legacyActivationKey = string.Empty;
                    string legacyComputerKey = string.Empty;
                    SelfHolder190.ReadLegacyKeys(this.license, ref legacyActivationKey, ref legacyComputerKey);
                    bool hasLegacyKey = !SingletonHolder054.IsNullOrEmpty(legacyActivationKey);
                    if (hasLegacyKey)
                    {
                        // The legacy activation key is adopted and stored under this computer's
                        // name; the license is reloaded only when storing succeeds.
                        SingletonHolder055.SetActivationKey(this, legacyActivationKey);
                        string message = null;
                        bool stored = SingletonHolder027.StoreKeys(this, ComputerNameReader.GetComputerName(), false, ref message);
                        if (stored)
                        {
                            SelfHolder199.ReloadLicense(this.license);
                        }
                        // The saved settings are restored before the second validation, so the
                        // retry runs against the current file, folder and algorithm.
                        SelfHolder601.SetValidateOnServer(this.license, validateOnServer);
                        SelfHolder588.SetLicenseFile(this.license, licenseFile);
                        SelfHolder589.SetLicenseFolder(this.license, licenseFolder);
                        SelfHolder590.SetEncryptionAlgorithm(this.license, encryptionAlgorithm);
                        result = SingletonHolder056.ValidateLicense(this, SelfHolder582.GetComputerId(), ref strMsg);
                        // Legacy files are copied into the new folder only after the legacy key
                        // validates under the current settings.
                        if (result)
                        {
                            string commonDataFolder = SelfHolder536.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
                            // The old location is the common application data folder plus the
                            // legacy folder name; the new one is that folder plus the product name
                            // plus the data folder name.
                            string legacyFolder = SelfHolder477.CombinePaths(commonDataFolder, SingletonHolder057.GetLegacyFolderName(this.license));
                            string newFolder = SelfHolder477.CombinePaths(commonDataFolder, SingletonHolder058.GetProductName(this.license));
                            newFolder = SelfHolder477.CombinePaths(newFolder, SingletonHolder059.GetDataFolderName());
                            // Each call pairs a legacy file name with a new name that starts with
                            // the product name. The first two copies are re-encoded and the other
                            // four are copied unchanged.
                            SingletonHolder060.UpdateLicenseFile(this, legacyFolder, newFolder, StringTable.GetErrorMessage(19044), MessageAppender.Append(SingletonHolder058.GetProductName(this.license), StringTable.GetErrorMessage(18946)), true);
                            SingletonHolder060.UpdateLicenseFile(this, legacyFolder, newFolder, StringTable.GetErrorMessage(21632), MessageAppender.Append(SingletonHolder058.GetProductName(this.license), StringTable.GetErrorMessage(21600)), true);
                            SingletonHolder060.UpdateLicenseFile(this, legacyFolder, newFolder, StringTable.GetErrorMessage(18679), MessageAppender.Append(SingletonHolder058.GetProductName(this.license), StringTable.GetErrorMessage(18591)), false);
                            SingletonHolder060.UpdateLicenseFile(this, legacyFolder, newFolder, StringTable.GetErrorMessage(18745), MessageAppender.Append(SingletonHolder058.GetProductName(this.license), StringTable.GetErrorMessage(18722)), false);
                            SingletonHolder060.UpdateLicenseFile(this, legacyFolder, newFolder, StringTable.GetErrorMessage(18643), MessageAppender.Append(SingletonHolder058.GetProductName(this.license), StringTable.GetErrorMessage(18683)), false);
                            SingletonHolder060.UpdateLicenseFile(this, legacyFolder, newFolder, StringTable.GetErrorMessage(21704), MessageAppender.Append(SingletonHolder058.GetProductName(this.license), StringTable.GetErrorMessage(21636)), false);
                        }
                    }
                    else
                    {
                        SelfHolder601.SetValidateOnServer(this.license, validateOnServer);
                        SelfHolder588.SetLicenseFile(this.license, licenseFile);
                        SelfHolder589.SetLicenseFolder(this.license, licenseFolder);
                        SelfHolder590.SetEncryptionAlgorithm(this.license, encryptionAlgorithm);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Copies one file from the legacy folder into the new folder, and when asked, replaces its
        /// content with a version encoded for this product's computer key and the current time.
        /// </summary>
        private void UpdateLicenseFile(string legacyFolder, string newFolder, string legacyFileName, string newFileName, bool encrypt)
        {
            string newFilePath = SelfHolder477.CombinePaths(newFolder, newFileName);
            string legacyFilePath = SelfHolder477.CombinePaths(legacyFolder, legacyFileName);
            // Every exception is swallowed, so a missing folder, locked file or failed encoding
            // only skips this file and never stops startup validation.
            try
            {
                bool exists = SelfHolder518.FileExists(legacyFilePath);
                if (exists)
                {
                    SingletonHolder061.CopyFile(legacyFilePath, newFilePath);
                    if (encrypt)
                    {
                        string content = SingletonHolder062.ReadAllText(newFilePath);
                        string encoded = SingletonHolder065.EncodeActivationKey(SingletonHolder063.GetProductInfo(this.license), content, SingletonHolder064.GetComputerKey(SingletonHolder063.GetProductInfo(this.license)), ClockProvider.GetNow());
                        SingletonHolder066.WriteAllText(newFilePath, encoded);
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Validates the stored or command-line keys. It then checks them on the server when
        /// enabled, re-validates during a grace period or when the server result requires it, and
        /// finally applies trial checks.
        /// </summary>
        public bool ValidateLicenseAtStartup(string computerID, DorveTo.ELicenseBinding licenseBinding, ref bool needsActivation, ref string returnMsg)
        {
            bool serverCheckRequired;
            bool validated = false;
            returnMsg = string.Empty;
            needsActivation = false;
            // Per-run state is reset, so nothing from a previous validation carries over into this
            // one.
            this.evaluationMode = false;
            this.isServerChecked = false;
            this.expired = false;
            this.isGracePeriod = false;
            this.isUpdating = false;
            // A status code of -1 means no status has been set yet in this run.
            this.StatusCode = -1;
            string queryActivationKey = string.Empty;
            string queryComputerKey = string.Empty;
            serverCheckRequired = false;
            SingletonHolder011.GetQueryLicenseKeyAndComputerKeyFromCommandLine(this, ref queryActivationKey, ref queryComputerKey);
            SelfHolder573.Log(4, 30, StringTable.GetErrorMessage(19871), MessageFormatter2.Format(StringTable.GetErrorMessage(19792), queryActivationKey, queryComputerKey));
            // Keys given on the command line replace the stored ones, but only when they are not
            // blank; a blank value leaves the stored key in place.
            bool flag = !StringEmptyChecker.IsNullOrWhiteSpace(queryActivationKey);
            if (flag)
            {
                this.activationKey = queryActivationKey;
            }
            bool flag2 = !StringEmptyChecker.IsNullOrWhiteSpace(queryComputerKey);
            if (flag2)
            {
                this.computerKey = queryComputerKey;
            }
            // When both keys are blank, the activation key is normalized to an empty string, so
            // the check below always reports that activation is required instead of validating.
            bool noKeys = StringEmptyChecker.IsNullOrWhiteSpace(this.activationKey) && StringEmptyChecker.IsNullOrWhiteSpace(this.computerKey);
            if (noKeys)
            {
                this.activationKey = "";
            }
            bool flag3 = StringEmptyChecker.IsNullOrWhiteSpace(this.activationKey);
            if (flag3)
            {
                returnMsg = SingletonHolder067.GetActivationRequiredMessage();
                SingletonHolder068.SetActivationRequired(this, true);
                return false;
            }
            SelfHolder573.Log(4, 35, StringTable.GetErrorMessage(19871), MessageFormatter2.Format(StringTable.GetErrorMessage(19830), this.activationKey, this.computerKey));
            validated = SingletonHolder069.ValidateWithActivationKey(this, this.activationKey, this.computerKey, ref computerID, licenseBinding, ref needsActivation, ref returnMsg);
            // The server is contacted only after local validation passes and server validation is
            // enabled.
            bool checkServer = validated && SingletonHolder050.GetValidateOnServer(this.license);
            if (checkServer)
            {
                this.serverLicenseInfo = SelfHolder568.CreateEmptyLicenseInfo();
                bool serverFailed = !SingletonHolder070.ValidateOnServer(this.license, string.Empty, this.activationKey, this.computerKey, computerID, ComputerNameReader.GetComputerName(), false, ref this.serverLicenseInfo, ref this.lastServerError, ref this.lastServerErrorMessage);
                if (serverFailed)
                {
                    // A computer key mismatch on the server is forgiven when a full license
                    // validation succeeds; every other server error fails with the server's
                    // message.
                    bool flag7 = this.lastServerError == DorveTo.EServerErrorCode.License_ComputerKeyMismatch;
                    if (flag7)
                    {
                        bool flag8 = SingletonHolder056.ValidateLicense(this, computerID, ref returnMsg);
                        if (flag8)
                        {
                            return true;
                        }
                    }
                    returnMsg = this.lastServerErrorMessage;
                    return false;
                }
                bool flag10 = this.lastServerError == DorveTo.EServerErrorCode.NoError;
                if (flag10)
                {
                    bool flag11 = true;
                    // When the portal was modified but no portal key was returned, a re-check is
                    // required only if the status value is not -1. Otherwise any error-free server
                    // reply requires a re-check.
                    if (!SelfHolder383.AreEqual(SingletonHolder071.GetPortalLastModified(this.serverLicenseInfo), DateTime.MinValue) && StringEmptyChecker.IsNullOrWhiteSpace(SingletonHolder072.GetPortalKey(this.serverLicenseInfo)))
                    {
                        flag11 = SingletonHolder073.GetStatusValue(this.serverLicenseInfo) != -1;
                    }
                    serverCheckRequired = flag11;
                }
            }
            // The bitwise OR evaluates both sides. Re-validation happens during a grace period,
            // when the license object requests it, or when the server reply above requires it.
            bool revalidate = (this.isGracePeriod || SingletonHolder074.RequiresRevalidation(this)) | serverCheckRequired;
            if (revalidate)
            {
                // A missing computer key for a key that needs activation overrides any earlier
                // success and flags activation.
                bool activationRequired = StringEmptyChecker.IsNullOrWhiteSpace(this.computerKey) && SingletonHolder075.IsActivationRequired(this.license, this.activationKey);
                if (activationRequired)
                {
                    validated = false;
                    needsActivation = true;
                }
                else if (SingletonHolder050.GetValidateOnServer(this.license))
                {
                    validated = SingletonHolder056.ValidateLicense(this, computerID, ref returnMsg);
                }
            }
            // Trial rules are applied only to a license that already passed validation, and they
            // can turn that success into a failure.
            bool isTrial = validated && SingletonHolder076.IsTrialLicense(this.license);
            if (isTrial)
            {
                validated = SingletonHolder077.VerifyTrial(this, computerID, ref returnMsg);
            }
            return validated;
        }

        /// <summary>
        /// Succeeds only when license info can be read from the configured file and its return
        /// status is not an error; a null result keeps the error message filled in by the read.
        /// </summary>
        protected virtual bool VerifyLicenseFile(string computerID, out string errorMessage)
        {
            errorMessage = string.Empty;
            bool result = false;
            DorveTo.ILicenseInfo licenseInfo = SingletonHolder079.GetLicenseInfo(this.license, SingletonHolder028.GetLicenseFileFolder(this), SingletonHolder078.GetLicenseFileName(this), computerID, ref errorMessage);
            bool flag = licenseInfo != null;
            if (flag)
            {
                bool flag2 = SingletonHolder080.GetReturnStatus(licenseInfo) == DorveTo.ReturnStatus.Error;
                if (flag2)
                {
                    errorMessage = SingletonHolder081.GetLicenseStatusMessage(licenseInfo);
                }
                else
                {
                    result = true;
                }
            }
            return result;
        }

        /// <summary>
        /// Sets the web request timeout on the license before pinging the default service address.
        /// </summary>
        public bool Ping(int timeout, out string response, out DateTime serverDate)
        {
            bool result;
            serverDate = DateTime.MinValue;
            response = string.Empty;
            this.license.SetWebRequestTimeout(timeout);
            result = (this.license.PingWebService(string.Empty, out response, out serverDate) ? true : false);
            return result;
        }
    }
}
