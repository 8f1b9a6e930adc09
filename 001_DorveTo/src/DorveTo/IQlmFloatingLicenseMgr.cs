namespace DorveTo
{
    /// <summary>
    /// Interface of the floating licence managers (QlmFloatingLicenseMgr, QlmFloatingLicenseMgrDb):
    /// the members that QlmFloatingLicenseMgrDb groups under it, and those the licence viewer
    /// calls on it.
    /// </summary>
    public interface IQlmFloatingLicenseMgr
    {
        bool RegisterLicense(string activationKey, string computerKey, string computerID);
        bool UnregisterLicense();
        QlmActivationStatus ActivateFloatingLicense(string nodeName, out string message);
        bool ReleaseFloatingLicense(string nodeName, out string message);
        QlmActivationStatus IsFloatingLicenseActivated(string nodeName, out string message);
        string GetActivatedLicenses(out string message);
        QlmLicenseServerInfos QlmLicenseServerInfos { get; }
        void EnableGlobalLicenseLogging(bool enable);
    }
}
