/*
 * Turns one DataRow of activation history into an ActivationLog object. Each column is looked up
 * by the names in ProductKeysTableDef through GetRowValue. A missing or null column falls back to
 * the type's default, and strings fall back to empty. A failure partway through is logged, not
 * rethrown, so the object is still built and keeps whatever was set before the failing step.
 */
using System;
using System.Data;

namespace DorveTo;

public class ActivationLog
{
    /// <summary>
    /// Passed as the source name in the constructor's error log entry.
    /// </summary>
    private const string _debug_class = "ActivationLog";

    private int ID { get; set; }
    public string ActivationKey { get; set; }
    public string ComputerKey { get; set; }
    public string ComputerName { get; set; }
    public string ComputerID { get; set; }
    public DateTime ActivationDate { get; set; }
    public DateTime LastAccessedDate { get; set; }
    public int ActivationCount { get; set; }
    public string UserData1 { get; set; }
    public EComputerType ComputerType { get; set; }
    public string IP_Address { get; set; }
    public bool PrivacyConsent { get; set; }
    public DateTime PrivacyConsentLastUpdate { get; set; }
    public string ClientVersion { get; set; }
    public string ActivationEmail { get; set; }
    public string ActivationFullName { get; set; }
    public int UserID { get; set; }
    public DateTime OfflineExpiryDate { get; set; }

    /// <summary>
    /// Each assignment runs in order, so an exception stops at that column. Every later property
    /// keeps its CLR default, which means null for the later strings.
    /// </summary>
    public ActivationLog(System.Data.DataRow row)
    {
        try
        {
            this.ID = this.GetRowValue<int>(row, ProductKeysTableDef.mID);
            this.ActivationKey = this.GetRowValue<string>(row, ProductKeysTableDef.mActivationKey) ?? string.Empty;
            this.ComputerKey = this.GetRowValue<string>(row, ProductKeysTableDef.mComputerKey) ?? string.Empty;
            this.ComputerName = this.GetRowValue<string>(row, ProductKeysTableDef.mComputerName) ?? string.Empty;
            this.ComputerID = this.GetRowValue<string>(row, ProductKeysTableDef.mComputerID) ?? string.Empty;
            this.ActivationDate = this.GetRowValue<DateTime>(row, ProductKeysTableDef.mActivationDate);
            this.LastAccessedDate = this.GetRowValue<DateTime>(row, ProductKeysTableDef.mLastAccessedDate);
            this.ActivationCount = this.GetRowValue<int>(row, ProductKeysTableDef.mActivationCount);
            this.UserData1 = this.GetRowValue<string>(row, ProductKeysTableDef.mUserData1) ?? string.Empty;
            this.IP_Address = this.GetRowValue<string>(row, ProductKeysTableDef.mIPAddress) ?? string.Empty;
            this.PrivacyConsent = this.GetRowValue<bool>(row, ProductKeysTableDef.mPrivacyConsent);
            this.PrivacyConsentLastUpdate = this.GetRowValue<DateTime>(row, ProductKeysTableDef.mPrivacyConsentLastUpdate);
            this.ClientVersion = this.GetRowValue<string>(row, ProductKeysTableDef.mClientVersion) ?? string.Empty;
            this.UserID = this.GetRowValue<int>(row, ProductKeysTableDef.mUserID);
            this.OfflineExpiryDate = this.GetRowValue<DateTime>(row, ProductKeysTableDef.mOfflineLeaseExpiryDate);
            // AType holds the computer type as text rather than as an enum column.
            string activateStr = this.GetRowValue<string>(row, ProductKeysTableDef.mAType) ?? string.Empty;
            // An empty or absent AType leaves ComputerType at the enum's zero value. A non-empty
            // value that is neither a member name nor a number makes Enum.Parse throw. Then
            // ActivationEmail and ActivationFullName, which are set after this step, stay null.
            if (!string.IsNullOrEmpty(activateStr))
                this.ComputerType = (EComputerType)Enum.Parse(typeof(EComputerType), activateStr);
            this.ActivationEmail = this.GetRowValue<string>(row, ProductKeysTableDef.mActivationEmail) ?? string.Empty;
            this.ActivationFullName = this.GetRowValue<string>(row, ProductKeysTableDef.mActivationFullName) ?? string.Empty;
        }
        catch (Exception ex)
        {
            // ActivationKey may still be null or empty here if the failure came before or at its
            // own column.
            QlmLogging.QlmLogEvent.LogEvent(System.Diagnostics.EventLogEntryType.Error, 0, _debug_class, $"Error in ActivationLog Constructor.\n{ActivationKey}\nError Message: {ex.Message}");
        }
    }

    /// <summary>
    /// Returns default(T0) when the row's table has no such column or the cell holds DBNull. For
    /// example, a row without UserID gives 0, and a null ComputerName gives null, which the caller
    /// turns into an empty string.
    /// </summary>
    private T0 GetRowValue<T0>(DataRow row, string columnName)
    {
        T0 result = default(T0);
        if ((row.Table.Columns.Contains(columnName) && row[columnName] != DBNull.Value))
            result = (T0)row[columnName];
        return result;
    }
}

/// <summary>
/// Column names of the activation log rows that the server sends.
/// </summary>
internal static class ProductKeysTableDef
{
    /// <summary>
    /// A name with no matching column makes GetRowValue silently return the default, so a
    /// misspelled constant shows up as an empty value rather than an error.
    /// </summary>
    internal const string mID = "ID";
    internal const string mActivationKey = "ActivationKey";
    internal const string mComputerKey = "ComputerKey";
    internal const string mComputerName = "ComputerName";
    internal const string mComputerID = "ComputerID";
    internal const string mActivationDate = "ActivationDate";
    internal const string mLastAccessedDate = "LastAccessedDate";
    internal const string mActivationCount = "ActivationCount";
    internal const string mUserData1 = "UserData1";
    internal const string mIPAddress = "IPAddress";
    internal const string mPrivacyConsent = "PrivacyConsent";
    internal const string mPrivacyConsentLastUpdate = "PrivacyConsentLastUpdate";
    internal const string mClientVersion = "ClientVersion";
    internal const string mUserID = "UserID";
    internal const string mOfflineLeaseExpiryDate = "OfflineLeaseExpiryDate";
    internal const string mAType = "AType";
    internal const string mActivationEmail = "ActivationEmail";
    internal const string mActivationFullName = "ActivationFullName";
}
