namespace DorveTo
{
    /// <summary>
    /// Error codes of the cloud floating licence event; nothing raises the event, so only the
    /// default its arguments start with is named.
    /// </summary>
    public enum QlmCloudFloatingLicenseErrorCode
    {
        Undefined = 0
    }

    /// <summary>Interface of QlmCloudFloatingLicenseEventArgs.</summary>
    public interface IQlmCloudFloatingLicenseEventArgs
    {
        string ErrorMessage { get; set; }
        QlmCloudFloatingLicenseErrorCode ErrorCode { get; set; }
    }
}
