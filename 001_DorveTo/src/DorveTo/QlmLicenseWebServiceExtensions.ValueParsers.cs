/*
 * Static helpers that turn XML text returned by a license web service into typed out values: a
 * string, an int, base64-decoded bytes, a list of strings, or server version and date fields. Each
 * parser follows the same sequence. It parses the text with XElement.Parse, then asks
 * FindResultElement for the first element that matches a list of candidate names, and then copies
 * or converts that element's value. Every out value starts at a default, so a missing or
 * unreadable element leaves that default in place. A status or error message goes into result.
 */
using System;
using System.Collections.Specialized;
using System.Xml.Linq;

namespace DorveTo
{
    public static partial class QlmLicenseWebServiceExtensions
    {
        /// <summary>
        /// Returns true once the XML parses. Malformed XML throws from XElement.Parse rather than
        /// returning false, so callers must check result and value to detect a service-side
        /// failure.
        /// </summary>
        public static bool ParseStringResponse(string response, string elementName, out string value, out string result)
        {
            result = string.Empty;
            value = string.Empty;
            XElement doc = XElement.Parse(response);
            if (doc == null)
            {
                return false;
            }

            // The value is looked up both as given and with its first letter lowered, so "Status"
            // also matches "status". An empty elementName throws at elementName[0] before any
            // lookup.
            var valueElement = FindResultElement(doc, new string[] { elementName, char.ToLower(elementName[0]) + elementName.Substring(1) });
            if (valueElement != null)
            {
                value = valueElement.Value;
            }

            // Error text takes precedence over the result text, because the later error lookup
            // overwrites result whenever an error element is found.
            var resultElement = FindResultElement(doc, new string[] { "Result" });
            if (resultElement != null)
            {
                result = resultElement.Value;
            }

            var errorElement = FindResultElement(doc, new string[] { "Error", "Description" });
            if (errorElement != null)
            {
                result = errorElement.Value;
            }

            return true;
        }

        /// <summary>
        /// Same value lookup as ParseStringResponse, but result comes from a single lookup with two
        /// resolved candidate names, and no separate error lookup overrides it.
        /// </summary>
        public static bool ParseStringResponse_Old(string response, string elementName, out string value, out string result)
        {
            result = string.Empty;
            value = string.Empty;
            XElement doc = XElement.Parse(response);
            if (doc == null)
            {
                return false;
            }

            var valueElement = FindResultElement(doc, new string[] { elementName, char.ToLower(elementName[0]) + elementName.Substring(1) });
            if (valueElement != null)
            {
                value = valueElement.Value;
            }

            var resultElement = FindResultElement(doc, new string[] { StringResolver.GetString(63874), StringResolver.GetString(63933) });
            if (resultElement != null)
            {
                result = resultElement.Value;
            }

            return true;
        }

        /// <summary>
        /// Value stays 0 when the element is absent or its text is not a valid Int32. "42" gives
        /// 42, while "abc" or "99999999999" (overflow) both leave 0, so a real 0 can't be told
        /// apart from a failure.
        /// </summary>
        public static bool ParseIntResponse(string response, string elementName, out int value, out string result)
        {
            result = string.Empty;
            value = 0;
            XElement doc = XElement.Parse(response);
            if (doc == null)
            {
                return false;
            }

            var valueElement = FindResultElement(doc, new string[] { elementName, char.ToLower(elementName[0]) + elementName.Substring(1) });
            if (valueElement != null)
            {
                if (int.TryParse(valueElement.Value, out int temp))
                {
                    value = temp;
                }
            }

            var resultElement = FindResultElement(doc, new string[] { "Result" });
            if (resultElement != null)
            {
                result = resultElement.Value;
            }

            // Reads the error text after result, so a found error element replaces the result
            // text. Its candidate names are resolved rather than written as literals.
            var errorElement = FindResultElement(doc, new string[] { StringResolver.GetString(63858), StringResolver.GetString(60381) });
            if (errorElement != null)
            {
                result = errorElement.Value;
            }

            return true;
        }

        /// <summary>
        /// Bytes stays null unless a matching element holds valid base64. An empty element also
        /// leaves null rather than an empty array.
        /// </summary>
        public static bool ParseBytesResponse(string response, string elementName, out byte[] bytes, out string result)
        {
            result = string.Empty;
            bytes = null;
            XElement doc = XElement.Parse(response);
            if (doc == null)
            {
                return false;
            }

            // Beyond the two spellings of elementName, two resolved fallback names are also tried,
            // in list order.
            var valueElement = FindResultElement(doc, new string[] { elementName, char.ToLower(elementName[0]) + elementName.Substring(1), StringResolver.GetString(60260), StringResolver.GetString(60223) });
            if (valueElement != null)
            {
                if (!string.IsNullOrEmpty(valueElement.Value))
                {
                    // Invalid base64 is swallowed, and bytes stays null. For example, "AQID"
                    // decodes to {1, 2, 3}, while "AQI" (bad length) throws inside the try and is
                    // ignored.
                    try
                    {
                        bytes = Convert.FromBase64String(valueElement.Value);
                    }
                    catch
                    { }
                }
            }

            var resultElement = FindResultElement(doc, new string[] { "Result" });
            if (resultElement != null)
            {
                result = resultElement.Value;
            }

            var errorElement = FindResultElement(doc, new string[] { "Error", "Description" });
            if (errorElement != null)
            {
                result = errorElement.Value;
            }

            return true;
        }

        /// <summary>
        /// Same byte decoding as ParseBytesResponse, with different resolved fallback names, and
        /// result comes from one lookup with no error override.
        /// </summary>
        public static bool ParseBytesResponse_Old(string response, string elementName, out byte[] bytes, out string result)
        {
            result = string.Empty;
            bytes = null;
            XElement doc = XElement.Parse(response);
            if (doc == null)
            {
                return false;
            }

            var valueElement = FindResultElement(doc, new string[] { elementName, char.ToLower(elementName[0]) + elementName.Substring(1), StringResolver.GetString(59944), StringResolver.GetString(59806) });
            if (valueElement != null)
            {
                if (!string.IsNullOrEmpty(valueElement.Value))
                {
                    try
                    {
                        bytes = Convert.FromBase64String(valueElement.Value);
                    }
                    catch
                    { }
                }
            }

            var resultElement = FindResultElement(doc, new string[] { StringResolver.GetString(61306), StringResolver.GetString(61157) });
            if (resultElement != null)
            {
                result = resultElement.Value;
            }

            return true;
        }

        /// <summary>
        /// Collection is always a new non-null StringCollection, so a missing element yields an
        /// empty list rather than null.
        /// </summary>
        public static bool ParseStringCollectionResponse(string response, string elementName, out StringCollection collection, out string result)
        {
            result = string.Empty;
            collection = new StringCollection();
            XElement doc = XElement.Parse(response);
            if (doc == null)
            {
                return false;
            }

            var collectionElement = FindResultElement(doc, new string[] { elementName, char.ToLower(elementName[0]) + elementName.Substring(1) });
            if (collectionElement != null)
            {
                // Only direct children named exactly "Value" are collected, in document order.
                // Other child names and deeper descendants are skipped.
                foreach (var valueElement in collectionElement.Elements("Value"))
                {
                    collection.Add(valueElement.Value);
                }
            }

            var resultElement = FindResultElement(doc, new string[] { StringResolver.GetString(61018), StringResolver.GetString(60804) });
            if (resultElement != null)
            {
                result = resultElement.Value;
            }

            return true;
        }

        /// <summary>
        /// Returns three server fields; each keeps its default (empty string or DateTime.MinValue)
        /// when its element is missing or unparsable.
        /// </summary>
        public static bool ParseServerInfoResponse(string response, out string dbVersion, out DateTime dateLastProductUpdate, out DateTime dateLastAffiliatesUpdate)
        {
            dbVersion = string.Empty;
            dateLastProductUpdate = DateTime.MinValue;
            dateLastAffiliatesUpdate = DateTime.MinValue;

            XElement doc = XElement.Parse(response);
            if (doc == null)
            {
                return false;
            }

            var dbVersionElement = FindResultElement(doc, new string[] { StringResolver.GetString(60626), StringResolver.GetString(60526) });
            if (dbVersionElement != null)
            {
                dbVersion = dbVersionElement.Value;
            }

            var dateLastProductUpdateElement = FindResultElement(doc, new string[] { StringResolver.GetString(58286), StringResolver.GetString(57560) });
            if (dateLastProductUpdateElement != null)
            {
                // DateTime.TryParse uses the current culture, so the same date text can parse
                // differently on machines with different regional settings. A failed parse leaves
                // MinValue, which looks the same as a missing element.
                if (DateTime.TryParse(dateLastProductUpdateElement.Value, out DateTime temp))
                {
                    dateLastProductUpdate = temp;
                }
            }

            var dateLastAffiliatesUpdateElement = FindResultElement(doc, new string[] { StringResolver.GetString(59259), StringResolver.GetString(59187) });
            if (dateLastAffiliatesUpdateElement != null)
            {
                if (DateTime.TryParse(dateLastAffiliatesUpdateElement.Value, out DateTime temp))
                {
                    dateLastAffiliatesUpdate = temp;
                }
            }

            return true;
        }

        /// <summary>
        /// Extends ParseServerInfoResponse with a product version string, using the same defaults
        /// and the same TryParse fallback for both dates.
        /// </summary>
        public static bool ParseServerInfoExResponse(string response, out string dbVersion, out string productVersion, out DateTime dateLastProductUpdate, out DateTime dateLastAffiliatesUpdate)
        {
            dbVersion = string.Empty;
            productVersion = string.Empty;
            dateLastProductUpdate = DateTime.MinValue;
            dateLastAffiliatesUpdate = DateTime.MinValue;

            XElement doc = XElement.Parse(response);
            if (doc == null)
            {
                return false;
            }

            var dbVersionElement = FindResultElement(doc, new string[] { StringResolver.GetString(59056), StringResolver.GetString(58975) });
            if (dbVersionElement != null)
            {
                dbVersion = dbVersionElement.Value;
            }

            // ProductVersion is copied as raw text with no format check. An empty string means no
            // matching element was found or the element was empty.
            var productVersionElement = FindResultElement(doc, new string[] { StringResolver.GetString(58965), StringResolver.GetString(58948) });
            if (productVersionElement != null)
            {
                productVersion = productVersionElement.Value;
            }

            var dateLastProductUpdateElement = FindResultElement(doc, new string[] { StringResolver.GetString(58999), StringResolver.GetString(58892) });
            if (dateLastProductUpdateElement != null)
            {
                if (DateTime.TryParse(dateLastProductUpdateElement.Value, out DateTime temp))
                {
                    dateLastProductUpdate = temp;
                }
            }

            // Both date fields are filled independently, so one can parse while the other stays at
            // DateTime.MinValue.
            var dateLastAffiliatesUpdateElement = FindResultElement(doc, new string[] { StringResolver.GetString(58833), StringResolver.GetString(55735) });
            if (dateLastAffiliatesUpdateElement != null)
            {
                if (DateTime.TryParse(dateLastAffiliatesUpdateElement.Value, out DateTime temp))
                {
                    dateLastAffiliatesUpdate = temp;
                }
            }

            return true;
        }
    }
}
