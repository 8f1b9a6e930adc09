namespace DorveTo
{
    /// <summary>
    /// Settings of the licence object that the library's own licence check (QLM.Internal.LicenseCheck)
    /// and QlmAnalytics read.
    /// </summary>
    public partial class QlmLicense
    {
        /// <summary>Other licence servers to try, separated by ';' (none by default).</summary>
        public string ProductServers { get; set; }

        /// <summary>The licence server in use while the other servers are tried.</summary>
        public string LicenseServerAddress { get; set; }

        /// <summary>Key of the current user's registry under which the analytics install ID is kept.</summary>
        internal string AnalyticsInstallIdRegistryLocation
        {
            get { return @"Software\Bratelor\QlmAnalytics"; }
        }
    }
}
