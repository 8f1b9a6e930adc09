namespace DorveTo
{
    /// <summary>Interface of OfflinePeriodExceeded_EventArgs: the offline-period-exceeded event data.</summary>
    public interface IOfflinePeriodExceeded_EventArgs
    {
        EServerErrorCode ServerErrorCode { get; set; }
        string ErrorMsg { get; set; }
        string ActivationKey { get; set; }
    }
}
