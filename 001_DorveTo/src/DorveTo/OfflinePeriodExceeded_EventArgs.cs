using System;

namespace DorveTo
{
    /// <summary>Data of the event raised when the allowed offline period is exceeded.</summary>
    public class OfflinePeriodExceeded_EventArgs : EventArgs, IOfflinePeriodExceeded_EventArgs
    {
        public EServerErrorCode ServerErrorCode { get; set; }
        public string ErrorMsg { get; set; }
        public string ActivationKey { get; set; }
    }
}
