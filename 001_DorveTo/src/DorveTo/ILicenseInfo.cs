using System;
using System.Data;

namespace DorveTo
{
    /// <summary>Interface of LicenseInfo: licence information returned by the server.</summary>
    public interface ILicenseInfo
    {
        /// <summary>
        /// Status and ServerErrorCode are separate members. A caller checks each one on its own.
        /// </summary>
        ReturnStatus Status { get; set; }
        EServerErrorCode ServerErrorCode { get; set; }
        string ErrorMessage { get; set; }
        string InfoMessage { get; set; }
        string WarningMessage { get; set; }
        string ActivationKey { get; set; }
        string ComputerKey { get; set; }
        /// <summary>
        /// A plain int, not an enum, so any value passes through.
        /// </summary>
        int LicenseStatus { get; set; }
        string Features { get; set; }
        string NewFeatures { get; set; }
        /// <summary>
        /// The DateTime members are value types. An unset date is DateTime.MinValue, never null.
        /// </summary>
        DateTime ExpiryDate { get; set; }
        DateTime NewExpiryDate { get; set; }
        DateTime ActivationDate { get; set; }
        DateTime MaintenanceRenewalDate { get; set; }
        DateTime ServerDate { get; set; }
        int Duration { get; set; }
        int NumLicenses { get; set; }
        int AvailableLicenses { get; set; }
        int ActivationCount { get; set; }
        /// <summary>
        /// FloatingSeats and NewFloatingSeats are separate members. LicenseInfo starts
        /// NewFloatingSeats at -1, not 0.
        /// </summary>
        int FloatingSeats { get; set; }
        int NewFloatingSeats { get; set; }
        int ProductID { get; set; }
        int MajorVersion { get; set; }
        int MinorVersion { get; set; }
        ELicenseModel LicenseModel { get; set; }
        string LatestVersion { get; set; }
        string LatestVersionUrl { get; set; }
        string LatestVersionNotes { get; set; }
        string EligibleVersion { get; set; }
        /// <summary>
        /// Stored as text with no format enforced here.
        /// </summary>
        string FloatingLicenseLocation { get; set; }
        string RegisteredComputerName { get; set; }
        string RegisteredComputerKey { get; set; }
        string RegisteredComputerID { get; set; }
        string AuthorizationCode { get; set; }
        string VendorID { get; set; }
        /// <summary>
        /// A bool, so it is false until set.
        /// </summary>
        bool UsesAdminEncryption { get; set; }
        string FullName { get; set; }
        string Company { get; set; }
        string Email { get; set; }
        string OrganizationName { get; set; }
        int OrganizationID { get; set; }
        string OrderID { get; set; }
        string ReceiptID { get; set; }
        string UserData { get; set; }
        string UserAccountPwd { get; set; }
        int NonInstalledOrdersCount { get; set; }
        int RemainingDeactivations { get; set; }

        /// <summary>
        /// The three loaders fill this object in place rather than returning a new one. LicenseInfo
        /// keeps computerID in its ComputerID, which this interface does not expose.
        /// </summary>
        void LoadLicenseXml(string licenseXml, string computerID);
        /// <summary>
        /// Fills fields from a row. In LicenseInfo, columns the row lacks leave their fields
        /// unchanged.
        /// </summary>
        void Initialize(DataRow dataRow);
        /// <summary>
        /// Fills the activation-log fields from a row and overwrites each one it names.
        /// </summary>
        void InitializeFromActivationLog(DataRow dataRow);
    }
}
