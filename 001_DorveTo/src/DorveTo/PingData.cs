using System;

namespace DorveTo
{
    /// <summary>Result of pinging the licence server.</summary>
    public class PingData
    {
        public string webServiceUrl;
        public int timeout;
        public QlmLicense qlmLicense;
        public string response;
        public DateTime serverDate;
    }
}
