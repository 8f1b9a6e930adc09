namespace DorveTo
{
    /// <summary>
    /// Names of the web methods that QlmLicense sends encoded as the request of a download, as
    /// QlmProductInfo.DownloadProductsMethod does for the products.
    /// </summary>
    internal static class QlmBase
    {
        internal const string constDownloadAccountsMethod = "DownloadUserAccounts";
        internal const string constDownloadECommerceProvidersMethod = "DownloadECommerceProviders";
    }
}
