using System;

namespace DorveTo
{
    /// <summary>Interface of AnalyticsInfo: one analytics record.</summary>
    public interface IAnalyticsInfo
    {
        /// <summary>
        /// Plain get/set strings. Implementers decide whether empty or null stands for no value.
        /// </summary>
        string InstallID { get; set; }
        string InfoMessage { get; set; }
        string WarningMessage { get; set; }
        string ErrorMessage { get; set; }
        string ComputerKey { get; set; }
        /// <summary>
        /// A value type, so an unset expiry cannot be marked by null.
        /// </summary>
        DateTime ExpiryDate { get; set; }
    }
}
