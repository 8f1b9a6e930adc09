using System;
using System.Globalization;
using System.IO;
using System.Net.NetworkInformation;
using System.Text;

namespace DorveTo
{
    /// <summary>
    /// Where the floating seats are kept.
    /// </summary>
    public enum FloatingDbType
    {
        DbXml = 0,
        DbMsAccess,
        DbSql
    }

    /// <summary>
    /// Outcome of the floating managers' activation calls and of their database check.
    /// </summary>
    public enum QlmActivationStatus
    {
        Undefined = 0,
        Activated,
        AlreadyActivated,
        NotActivated,
        NoMoreLicenses,
        FailedToActivate,
        InvalidLicense,
        DbValid,
        DbNotFound,
        DbNoLicense,
        DbPathMismatch
    }

    /// <summary>
    /// The state and the helpers that the XML seat file manager (QlmFloatingLicenseMgr) and the
    /// database manager (QlmFloatingLicenseMgrDb) share; each store overrides the public members.
    /// </summary>
    public abstract class QlmFloatingBase : IQlmFloatingLicenseMgr
    {
        protected string _nodeName;
        protected string computerName;
        protected QlmFloatingLicenseValidator lv;
        protected string dbPath;
        protected string activationKey;
        protected string computerKey;
        protected string computerID;
        protected int majorVersion;
        protected int minorVersion;

        /// <summary>
        /// Tries of a read that another process may be writing, and the wait between them in
        /// milliseconds (the FileLock's own step).
        /// </summary>
        protected const int MaxRetry = 10;
        protected const int RetryInterval = 50;

        /// <summary>
        /// Hours a seat is kept without being validated again; -1 keeps it (InitializeSettings).
        /// </summary>
        protected int ActiveNodeMaxTimeWithOutPing { get; set; } = -1;

        protected bool EnableNotifications { get; set; } = true;

        #region Members each store overrides

        public abstract IQlmLicense QlmLicenseObject { set; }
        public abstract string SettingsFile { set; }
        public abstract string NodeName { get; set; }
        public abstract string GetFloatingNodeName();
        public abstract void SetFloatingNodeName(string nn);
        public abstract FloatingDbType DbType { get; }
        public abstract string GetActivationKey();
        public abstract bool InitializeDb(string dbPath, string dbPassword, bool registerDb, out bool licenseRegistered, out string errrorMessage);
        public abstract bool RegisterLicense(string activationKey, string computerKey, string computerID);
        public abstract bool UnregisterLicense();
        public abstract QlmActivationStatus ActivateFloatingLicense(string nodeName, out string message);
        public abstract bool ReleaseFloatingLicense(string nodeName, out string message);
        public abstract QlmActivationStatus IsFloatingLicenseActivated(string nodeName, out string message);
        public abstract string GetActivatedLicenses(out string message);
        public abstract bool IsDbFileValid(string dbFile);
        public abstract bool IsOffline(out bool wasOffline, out string errorMessage);
        public abstract bool SetOfflineMode(bool offline, out string errorMessage);
        public abstract bool SetOfflineModeEx(bool offline, int offlineDuration, out string errorMessage);
        public abstract bool GetUserData1(out string userData1, out string errorMessage);
        public abstract bool SetUserData1(string userData1, out string errorMsg);
        public abstract bool GetUserData1PerNode(string nodeName, out string userData1, out string errorMessage);
        public abstract bool SetUserData1PerNode(string nodeName, string userData1, out string errorMessage);
        public abstract bool ValidateLicense(out int totalNumLicenses, out int numActiveLicenses, out string errorMsg);
        public abstract bool GetDbData(out string dbPathInDb, out string dbDecryptedPathInDb, out string activationKey, out string computerKey, out string computerID, out string errorMessage);
        public abstract bool GetDbDataEx1(out string dbPathInDb, out string dbDecryptedPathInDb, out string activationKey, out string computerKey, out string computerID, out int majorVersion, out int minorVersion, out string errorMessage);

        /// <summary>
        /// Only the XML store counts its registered nodes; the others report -1, as that count does
        /// for a node list it cannot read.
        /// </summary>
        public virtual int GetNumberOfRegisteredNodes()
        {
            return -1;
        }

        #endregion

        /// <summary>
        /// The store this manager serves, as the licence viewer reads it: its path (InitializeDb),
        /// the seconds a seat is held after its last access (ActiveNodeMaxTimeWithOutPing hours;
        /// -1 when seats are kept) and the encryption algorithm of the licence.
        /// </summary>
        public QlmLicenseServerInfos QlmLicenseServerInfos => new QlmLicenseServerInfos(lv.QlmLicense, dbPath,
            ActiveNodeMaxTimeWithOutPing == -1 ? -1 : ActiveNodeMaxTimeWithOutPing * 3600);

        /// <summary>
        /// Turns off the library's log (QlmLicense.QlmLogFile, one for the whole process); turning it
        /// on again takes the log file that is configured.
        /// </summary>
        public void EnableGlobalLicenseLogging(bool enable)
        {
            if (enable)
                QlmLicense.InitializeLogFile();
            else
                QlmLicense.QlmLogFile = string.Empty;
        }

        /// <summary>
        /// The product version the seats are registered for: the version the validator's licence
        /// defines.
        /// </summary>
        protected Version ProductVersion => new Version(lv.QlmLicense.MajorVersion, lv.QlmLicense.MinorVersion);

        /// <summary>
        /// Values in the store are encrypted when the licence uses AES.
        /// </summary>
        protected QlmEncryptionAlgorigthm FloatingCryptAlogirithm => lv.QlmLicense.EncryptionAlgorithm;

        protected string DecryptValue(string value)
        {
            string name;
            if (FloatingCryptAlogirithm == QlmEncryptionAlgorigthm.Aes)
            {
                // Values use only the database key, unlike paths, so they do not depend on where
                // the file is located.
                name = QlmCrypto.DecryptString(value, lv.QlmLicense.EncryptionKey, Encoding.UTF8);
            }
            else
            {
                name = value;
            }
            return name;

        }

        protected string EncryptValue(string value)
        {
            string name;
            if (FloatingCryptAlogirithm == QlmEncryptionAlgorigthm.Aes)
            {
                name = QlmCrypto.EncryptString(value, lv.QlmLicense.EncryptionKey, Encoding.UTF8);
            }
            else
            {
                name = value;
            }
            return name;

        }

        /// <summary>
        /// Reads the floating settings of the validator's licence (LoadSettings keeps
        /// FloatingLicenseCacheTimeout for the caller): the hours a seat stays without being
        /// validated again; blank or not a number keeps -1.
        /// </summary>
        protected void InitializeSettings()
        {
            int hours;
            if (lv.QlmLicense != null && int.TryParse(lv.QlmLicense.FloatingLicenseCacheTimeout, out hours))
                ActiveNodeMaxTimeWithOutPing = hours;
        }

        /// <summary>
        /// Keeps the backup copy of the database file (dbPath + DatabaseBackupExtension) that a
        /// lost file is restored from. A failure is logged only.
        /// </summary>
        protected void UpdateDbFile()
        {
            try
            {
                if (File.Exists(dbPath))
                    File.Copy(dbPath, dbPath + Resources.DatabaseBackupExtension, true);
            }
            catch (Exception ex)
            {
                QlmLicense.LogEvent(1, 5, nameof(QlmFloatingBase), ex.ToString());
            }
        }

        /// <summary>
        /// True when a file can be created in the folder of the given file.
        /// </summary>
        protected bool FolderHasWritePrivilege(string file)
        {
            try
            {
                string probe = Path.Combine(Path.GetDirectoryName(Path.GetFullPath(file)), Path.GetRandomFileName());
                File.Create(probe).Dispose();
                File.Delete(probe);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// True when no network connection is up; dateTimeUtc is the time of the check.
        /// </summary>
        protected bool IsNetworkUnavailable(ref bool connected, ref string dateTimeUtc)
        {
            connected = NetworkInterface.GetIsNetworkAvailable();
            dateTimeUtc = DateTime.UtcNow.ToString(QlmLicense.DATE_FORMAT, CultureInfo.InvariantCulture);
            return !connected;
        }

        /// <summary>
        /// True when an offline period (minutes from its start) is over; secondsRemaining is what is
        /// left of it, 0 once it is over.
        /// </summary>
        protected bool UpdateNodeLicense(DateTime offlineStartDate, int offlineDuration, out int secondsRemaining, out string errorMessage)
        {
            errorMessage = string.Empty;
            double left = (offlineStartDate.AddMinutes(offlineDuration) - DateTime.Now).TotalSeconds;
            secondsRemaining = left > 0 ? (int)Math.Min(left, int.MaxValue) : 0;
            if (secondsRemaining == 0)
                errorMessage = string.Format(Resources.LicenseHasBeenOfflineForTooLong, _nodeName);
            return secondsRemaining == 0;
        }

        /// <summary>
        /// The node's offline state kept on this computer, for when the store cannot be reached:
        /// "offline;start;duration" in a file of the temporary folder named after the store and
        /// the node.
        /// </summary>
        private string LocalBackupFile => Path.Combine(Path.GetTempPath(), Path.GetFileName(dbPath) + "." + _nodeName + Resources.DatabaseBackupExtension);

        protected bool UpdateOfflineStatus(bool offline, int offlineDuration, out string errorMessage)
        {
            errorMessage = string.Empty;
            try
            {
                File.WriteAllText(LocalBackupFile, string.Join(";", offline.ToString(),
                    DateTime.Now.ToString(QlmLicense.DATE_FORMAT, CultureInfo.InvariantCulture), offlineDuration.ToString()), Encoding.UTF8);
                return true;
            }
            catch (Exception ex)
            {
                errorMessage = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// False when no offline state is kept here; otherwise wasOffline tells whether the node
        /// is offline and its period is not over.
        /// </summary>
        protected bool GetLicenseStatusFromLocalBackupFile(out bool wasOffline, out string errorMessage)
        {
            wasOffline = false;
            errorMessage = string.Empty;
            try
            {
                if (!File.Exists(LocalBackupFile))
                    return false;
                string[] state = File.ReadAllText(LocalBackupFile, Encoding.UTF8).Split(';');
                int secondsRemaining;
                wasOffline = bool.Parse(state[0]) && !UpdateNodeLicense(DateTime.ParseExact(state[1], QlmLicense.DATE_FORMAT, CultureInfo.InvariantCulture),
                    int.Parse(state[2]), out secondsRemaining, out errorMessage);
                return true;
            }
            catch (Exception ex)
            {
                errorMessage = ex.Message;
                return false;
            }
        }

        #region Messages

        protected static string ActivatedMessage => "The node {0} is activated.";
        protected static string AlreadyActivatedMessage => "The node {0} is already activated.";
        protected static string NotActivatedMessage => "The node {0} is not activated.";
        protected static string NoMoreLicensesMessage => "All {0} licenses are in use.";
        protected static string ReleasedMessage => "The license of the node {0} is released.";
        protected static string NodeNotFoundMessage => "The node {0} was not found.";
        protected static string ReleaseFailedMessage => "The license of the node {0} could not be released: {1}";
        protected static string NoInternetMessage => "The network is not available; the license is not released.";
        protected static string DbLoadFailedMessage => "The license database {0} could not be loaded.";
        protected static string FLIC_DB_NOT_FOUND => "The license database {0} was not found.";
        protected static string FLIC_DB_READ_ONLY => "The license database {0} is read-only.";
        protected static string FLIC_DB_FOLDER_READ_ONLY => "The folder of the license database {0} is read-only.";
        protected static string FLIC_DB_CORRUPTION => "The license database {0} could not be read: {1}";
        protected static string QLMLIC_SRV_NO_ACT_COMP_KEY => "No activation key or computer key is registered.";
        protected static string QLMLIC_ACT_DLL_CANT_FIND_DB => "The license database {0} was not found.";
        protected static string QLMLIC_ACT_DLL_CANT_FIND_DB_REG_CONTENT => "The registration of the license database {0} could not be read.";
        protected static string QLMLIC_ACT_DLL_REG_PATH_MISMATCH => "The license is registered for the database {0}, not {1}.";
        protected static string FLT_CHK_IF_OFFLINE => "Checking whether {0} is offline.";
        protected static string FLT_OFFLINE_LIC_INFO_NOT_AVAIL => "The license of {0} is found ({1} licenses).";
        protected static string FLT_OFFLINE_SECONDS_REMAINING => "{0} stays offline for {1} seconds.";
        protected static string FLT_CHK_IF_OFFLINE_REDETERMINED => "The offline state of {0} is read from this computer.";
        protected static string FLT_CHK_IF_OFFLINE_NOT_REDETERMINED => "The offline state of {0} is not determined again.";
        protected static string FLT_IS_OFFLINE_INV_LIC => "The offline state of {0} was read from this computer.";
        protected static string FLT_IF_OFFLINE_ERR => "The offline state of {0} could not be read: {1}";
        protected static string FLT_CANNOT_ACCESS_FILE_CONTENTS => "The license database {0} could not be read.";
        protected static string FLT_GET_USERDATA1_ERR => "The user data could not be read from {0}: {1}";
        protected static string FLT_READ_LICENSE_FILE_ERR => "The license database {0} could not be read: {1}";

        #endregion

        /// <summary>
        /// Names of the seat file's elements and attributes that the offline and user-data members
        /// use. Their text is not in the sources: each gives its own name, as Resources does for the
        /// resources named by hidden ids.
        /// </summary>
        protected static class Constants
        {
            internal const string LICENSESTR_ROOT_LICSRV = nameof(LICENSESTR_ROOT_LICSRV);
            internal const string LICENSESTR_LICENSESERVER_OPTIONS = nameof(LICENSESTR_LICENSESERVER_OPTIONS);
            internal const string LICENSESTR_LICENSESERVER_USERDATA = nameof(LICENSESTR_LICENSESERVER_USERDATA);
            internal const string LICENSESTR_LICENSESERVER_USERDATA1 = nameof(LICENSESTR_LICENSESERVER_USERDATA1);
            internal const string LICENSESTR_LICENSESERVER_OFFLINE = nameof(LICENSESTR_LICENSESERVER_OFFLINE);
            internal const string LICENSESTR_LICENSESERVER_OFFLINE_SYSTEM_TIME = nameof(LICENSESTR_LICENSESERVER_OFFLINE_SYSTEM_TIME);
            internal const string LICENSESTR_LICENSESERVER_OFFLINE_RETRY_INTERVAL = nameof(LICENSESTR_LICENSESERVER_OFFLINE_RETRY_INTERVAL);

            internal static class QlmFloatingLicenseAttributes
            {
                internal const string USER_DATA = nameof(USER_DATA);
            }
        }
    }
}
