using System.Collections.Generic;

namespace DorveTo
{
    /// <summary>Interface of DashboardLicenseInfo: dashboard licence figures.</summary>
    public interface IDashboardLicenseInfo
    {
        int TotalLicenses { get; set; }
        int UsedLicenses { get; set; }
        string FraudDetectionMessage { get; set; }
        string LatestVersion { get; set; }
        bool ValidLicense { get; set; }
        EServerErrorCode ServerErrorCode { get; set; }
        string RegisteredComputers { get; set; }
        /// <summary>
        /// A mutable List the holder can change in place. The setter also accepts null.
        /// </summary>
        List<QlmNewsArticle> News { get; set; }
        bool InternetConnection { get; set; }
    }
}
