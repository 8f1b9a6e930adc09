namespace DorveTo
{
    /// <summary>
    /// The texts, names and formats that the key engine's LicenceManager looks up by name: its
    /// messages (with the arguments its callers pass), the registry names of the trial dates and
    /// the date formats they are written in.
    /// </summary>
    internal static class QlmStringLanguage
    {
        internal const string Value_GenericLicenseKeyNotAllowed = "Generic license keys are not allowed: {0} ({1}).";
        internal const string Value_UnexpectedLicenseFormat = "The license key {0} has an unexpected format.";
        internal const string Value_InvalidProductKeyOrActivationKeyNotFound = "The license key {0} is not valid for this product, or no activation key was found.";
        internal const string Value_NotValidForCurrentVersion = "The license key {0} is not valid for the current version.";
        internal const string Value_ProductKeyIsNotValidForComputerID = "The license key {0} is not valid for this computer.";
        internal const string Value_NeedToActivate = "The license key {0} needs to be activated.";
        internal const string Value_LicenseExpiredOn = "The license expired on {0}.";
        internal const string Value_InstalledDateIsCorrupt = "The recorded installation date is corrupt: {0}.";
        internal const string Value_HaveDetectedThatTheSystemClockHasBeenAdvanced = "{0} has detected that the system clock has been changed. Correct the clock to continue using {1}.";
        internal const string Value_EvaluationPeriod = "The {0}-day evaluation period of {1} has ended ({2} days used).";
        internal const string Value_SoftwareExpires = "{0} expires on {1}.";
        internal const string Value_EvaluateControl = "You are evaluating {0}.";

        internal const string Value_InstalledDate = "InstalledDate";
        internal const string Value_InstalledDate1 = "InstalledDate1";
        internal const string Value_LastDateRan = "LastDateRan";
        internal const string Value_InprocServer32 = "InprocServer32";

        internal const string Value_DateFMT = "yyyy-MM-dd";
        internal const string Value_DateTimeFMT = QlmLicense.DATE_FORMAT;
        internal const string Value_FilenameDateFMT = "yyyyMMddHHmmss";

        /// <summary>
        /// The latest engine is the one in this library, so its version is the library's.
        /// </summary>
        internal static string Value_LATESTENGINEVERSION => QlmProductInfo.Version;
    }
}
