using System;
using System.Globalization;

namespace DorveTo
{
    /// <summary>
    /// Small helpers shared by the library's classes.
    /// </summary>
    internal static partial class QlmUtils
    {
        /// <summary>
        /// A date as the library writes dates in its messages: QlmLicense.DATE_FORMAT, invariant
        /// culture.
        /// </summary>
        internal static string GetDateTimeString(ref DateTime date)
        {
            return date.ToString(QlmLicense.DATE_FORMAT, CultureInfo.InvariantCulture);
        }
    }
}
