using System;
using System.Text;

namespace DorveTo
{
    /// <summary>
    /// Names of the cookies that hold the offline day count and the date of the last check. Each
    /// name is its own identifier, as a token.
    /// </summary>
    internal static class QlmValueNames
    {
        internal const string CUR_DAY_FIRST_RUN = nameof(CUR_DAY_FIRST_RUN);
        internal const string LEGACY_CUR_DAY_FIRST_RUN = nameof(LEGACY_CUR_DAY_FIRST_RUN);
        internal const string DATE_OF_LAST_CHECK = nameof(DATE_OF_LAST_CHECK);
        internal const string LEGACY_DATE_OF_LAST_CHECK = nameof(LEGACY_DATE_OF_LAST_CHECK);
    }

    /// <summary>
    /// Dates the offline checks read from the registry.
    /// </summary>
    internal static class QlmReadRegistry
    {
        /// <summary>
        /// The date of the first run without the licence server. Nothing in this library records
        /// it, so none is stored: DateTime.MinValue.
        /// </summary>
        internal static DateTime DateOfFirstOfflineRun
        {
            get { return DateTime.MinValue; }
        }
    }

    /// <summary>
    /// Offline deactivation.
    /// </summary>
    internal static class QlmOfflineActivation
    {
        /// <summary>
        /// The code a user hands over to show that a key was removed from a computer: the
        /// activation key, the computer ID and the time, joined with '|' and encrypted with the
        /// product's encryption key.
        /// </summary>
        internal static string CreateDeactivationCode(string activationKey, string computerID, string encryptionKey, DateTime date)
        {
            string data = string.Join("|", activationKey, computerID, date.ToString(QlmLicense.DATE_FORMAT));
            return QlmCrypto.EncryptString(data, encryptionKey, Encoding.UTF8);
        }
    }
}
