using System.Net;

namespace DorveTo
{
    /// <summary>
    /// Builds the post data that QlmLicense sends with a server call.
    /// </summary>
    internal static class Qlm
    {
        /// <summary>
        /// One "&amp;name=value" pair, with the value URL-encoded, so that pairs can be appended
        /// one after another.
        /// </summary>
        internal static string Parameter(string name, string value)
        {
            return "&" + name + "=" + WebUtility.UrlEncode(value);
        }
    }
}
