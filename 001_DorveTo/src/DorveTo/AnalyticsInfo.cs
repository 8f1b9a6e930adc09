/*
 * A COM-visible data holder that implements IAnalyticsInfo and carries install, machine, version,
 * license and usage details between callers. Each property reads and writes its backing field
 * directly, with no validation or side effects. The fields' starting values act as "unset"
 * markers: empty or null strings, DateTime.MinValue for dates, and -1 for day counts. The one
 * object it creates itself is a LicenseInfo, so that property returns an instance without any
 * setup.
 */
using System;
using System.Runtime.InteropServices;

namespace DorveTo
{
    /// <summary>
    /// ProgId and Guid give COM clients a fixed name and class identifier to create this object by,
    /// and ToolboxItem(false) keeps it out of the designer toolbox.
    /// </summary>
    [ProgId("Bratelor.AnalyticsInfo")]
    [Guid("452CDB4A-B8AF-4C78-AA5C-B637BA76F637")]
    [ComVisible(true), System.ComponentModel.ToolboxItem(false)]
    public class AnalyticsInfo : IAnalyticsInfo
    {
        /// <summary>
        /// Starts as an empty string rather than null, as do activationKey and computerKey, so
        /// string members can be called on it before anything is assigned. The version, name, ID
        /// and custom data fields start as null instead.
        /// </summary>
        private string installID = "";
        private string swVersion = null;
        private string osVersion = null;
        private string computerName = null;
        private string computerID = null;
        private string activationKey = "";
        private string computerKey = "";
        private bool trial = false;
        private string productName = null;
        private int majorVersion = 0;
        private int minorVersion = 0;
        /// <summary>
        /// DateTime cannot be null, so DateTime.MinValue serves as the "no date set" value here and
        /// for the install, uninstall and last-accessed dates. Callers should compare against
        /// MinValue, not null.
        /// </summary>
        private DateTime expiryDate = DateTime.MinValue;
        private string customData1 = null;
        private string customData2 = null;
        private string customData3 = null;
        private DateTime installDate = DateTime.MinValue;
        private DateTime uninstallDate = DateTime.MinValue;
        private DateTime lastAccessedDate = DateTime.MinValue;

        /// <summary>
        /// The message fields start empty, so a caller can read them without a null check until
        /// something assigns null.
        /// </summary>
        private string warningMessage = "";
        private string errorMessage = "";
        private string infoMessage = "";

        /// <summary>
        /// The day counts start at -1 rather than 0, so an unassigned count can be told apart from
        /// a genuine zero.
        /// </summary>
        private int idleDays = -1;
        private int daysInstalled = -1;
        private int daysUsed = -1;

        /// <summary>
        /// Built when the object is constructed, so LicenseInfo returns an instance straight away.
        /// The setter can replace it with another instance or with null.
        /// </summary>
        private LicenseInfo licenseInfo = new LicenseInfo();

        /// <summary>
        /// A public parameterless constructor is what COM activation through the ProgId needs; all
        /// state comes from the field initializers.
        /// </summary>
        public AnalyticsInfo()
        {
        }

        /// <summary>
        /// This and every property below is a plain pass-through to its field, so a value set here
        /// is returned unchanged, null included.
        /// </summary>
        public string WarningMessage
        {
            get { return warningMessage; }
            set { warningMessage = value; }
        }
        public string ErrorMessage
        {
            get { return errorMessage; }
            set { errorMessage = value; }
        }
        public string InfoMessage
        {
            get { return infoMessage; }
            set { infoMessage = value; }
        }
        public string ActivationKey
        {
            get { return activationKey; }
            set { activationKey = value; }
        }
        public string ComputerKey
        {
            get { return computerKey; }
            set { computerKey = value; }
        }
        public DateTime ExpiryDate
        {
            get { return expiryDate; }
            set { expiryDate = value; }
        }
        public DateTime InstallDate
        {
            get { return installDate; }
            set { installDate = value; }
        }
        public DateTime UninstallDate
        {
            get { return uninstallDate; }
            set { uninstallDate = value; }
        }
        public DateTime LastAccessedDate
        {
            get { return lastAccessedDate; }
            set { lastAccessedDate = value; }
        }
        public string SwVersion
        {
            get { return swVersion; }
            set { swVersion = value; }
        }
        public string OsVersion
        {
            get { return osVersion; }
            set { osVersion = value; }
        }
        public string ComputerName
        {
            get { return computerName; }
            set { computerName = value; }
        }
        public string ComputerID
        {
            get { return computerID; }
            set { computerID = value; }
        }
        public bool Trial
        {
            get { return trial; }
            set { trial = value; }
        }
        public string ProductName
        {
            get { return productName; }
            set { productName = value; }
        }
        public int MajorVersion
        {
            get { return majorVersion; }
            set { majorVersion = value; }
        }
        public int MinorVersion
        {
            get { return minorVersion; }
            set { minorVersion = value; }
        }
        public string CustomData1
        {
            get { return customData1; }
            set { customData1 = value; }
        }
        public string CustomData2
        {
            get { return customData2; }
            set { customData2 = value; }
        }
        public string CustomData3
        {
            get { return customData3; }
            set { customData3 = value; }
        }
        public string InstallID
        {
            get { return installID; }
            set { installID = value; }
        }
        public int IdleDays
        {
            get { return idleDays; }
            set { idleDays = value; }
        }
        public int DaysInstalled
        {
            get { return daysInstalled; }
            set { daysInstalled = value; }
        }
        public int DaysUsed
        {
            get { return daysUsed; }
            set { daysUsed = value; }
        }
        /// <summary>
        /// Replacing this swaps the whole LicenseInfo object the caller sees, and any reference to
        /// the previous instance stays separate.
        /// </summary>
        public LicenseInfo LicenseInfo
        {
            get { return licenseInfo; }
            set { licenseInfo = value; }
        }
    }
}
