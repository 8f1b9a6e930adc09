namespace DorveTo
{
    /// <summary>
    /// What a floating licence manager tells of the store it serves
    /// (IQlmFloatingLicenseMgr.QlmLicenseServerInfos). The encryption algorithm is the manager's
    /// licence's: setting it changes how the store's values are read.
    /// </summary>
    public class QlmLicenseServerInfos
    {
        private readonly QlmLicense license;

        internal QlmLicenseServerInfos(QlmLicense license, string serverConnectionString, int licenseTimeout)
        {
            this.license = license;
            ServerConnectionString = serverConnectionString;
            LicenseTimeout = licenseTimeout;
        }

        public string ServerConnectionString { get; }

        /// <summary>
        /// Seconds a seat is held after its last access; -1 when seats are kept.
        /// </summary>
        public int LicenseTimeout { get; }

        public QlmEncryptionAlgorigthm EncryptionAlgorithm
        {
            get { return license.EncryptionAlgorithm; }
            set { license.EncryptionAlgorithm = value; }
        }
    }
}
