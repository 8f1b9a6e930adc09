using System;
using System.Text;

namespace DorveTo
{
    /// <summary>
    /// Constructors of the licence object, and the members of its state that the other pieces read.
    /// </summary>
    public partial class QlmLicense : IQlmLicense, IDisposable
    {
        public QlmLicense() : this(true)
        {
        }

        /// <param name="enableTimer">The periodic offline check that this would start is not part of the build (QlmLicense.Timer.cs).</param>
        public QlmLicense(bool enableTimer) : this(enableTimer, true)
        {
        }

        /// <param name="enableTimer">The periodic offline check that this would start is not part of the build (QlmLicense.Timer.cs).</param>
        /// <param name="validateOnServer">Validate keys with the licence server as well.</param>
        public QlmLicense(bool enableTimer, bool validateOnServer)
        {
            netLicenseMgr = new IsLicenseNet.LicenceManager();
            wsUtils = new QlmWebServiceUtils();
            encryptionEncoding = unicodeEncryptionEncoding ? Encoding.Unicode : Encoding.UTF8;
            this.validateOnServer = validateOnServer;
        }

        /// <summary>
        /// A new licence object with the settings of another one (not its keys, timer or handlers).
        /// </summary>
        public QlmLicense(QlmLicense source, bool copyTimerSettings) : this(false, source.validateOnServer)
        {
            CopySettingsFrom(source, copyTimerSettings);
        }

        public QlmLicense(bool enableTimer, string defaultWebServiceUrl, string encryptionKey, string guid, bool validateOnServer)
            : this(enableTimer, validateOnServer)
        {
            this.defaultWebServiceUrl = defaultWebServiceUrl;
            this.encryptionKey = encryptionKey;
            this.guid = guid;
        }

        /// <summary>
        /// Status of the last validation (the key engine's status bits).
        /// </summary>
        public ELicenseStatus LicenseStatus
        {
            [System.Security.SecuritySafeCritical]
            get { return (ELicenseStatus)netLicenseMgr.GetStatus(); }
        }

        /// <summary>
        /// The computer ID given, or when it is empty the ID of the licence binding.
        /// </summary>
        private string GetComputerID(string computerID)
        {
            return string.IsNullOrEmpty(computerID) ? GetComputerIDEx1(licenseBinding, string.Empty) : computerID;
        }

        /// <summary>
        /// True when the validated key is for the given product and enables the given feature.
        /// </summary>
        [System.Security.SecuritySafeCritical]
        internal bool ValidateProductAndFeatureCode(int productCode, int featureCode)
        {
            return netLicenseMgr.ProductID == productCode && netLicenseMgr.IsFeatureEnabled(0, featureCode);
        }

        /// <summary>
        /// The activation key stored for the product, read from where the keys are stored.
        /// </summary>
        public string ActivationKey
        {
            get
            {
                string activationKey = string.Empty, computerKey = string.Empty;
                ReadKeys(ref activationKey, ref computerKey);
                return activationKey;
            }
        }
    }
}
