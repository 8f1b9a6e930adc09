namespace IsLicenseNet
{
    /// <summary>
    /// Creates the key engines that LicenceManager works through and hands each one the manager
    /// whose product definition, keys and features it reads. Every call gives a new engine, so
    /// no decoded state is shared between validations.
    /// </summary>
    internal static class InstanceManager
    {
        internal static LicenseEngine GetLatestLMInstance()
        {
            return new LicenseEngine();
        }

        internal static LicenseEngineV5 ValidateLMV5Instance()
        {
            return new LicenseEngineV5();
        }

        internal static void PopulateInstanceWithProduct(LicenseEngine engine, LicenceManager manager)
        {
            engine.LicenseManager = manager;
        }

        internal static void PopulateInstanceWithProduct(LicenseEngineV5 engine, LicenceManager manager)
        {
            engine.LicenseManager = manager;
        }
    }
}
