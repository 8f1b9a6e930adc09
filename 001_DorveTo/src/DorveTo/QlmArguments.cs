using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Web;
using System.Xml.Serialization;

namespace DorveTo
{
    /// <summary>
    /// Class representing arguments passed to a licensed product, see QlmLicense.AccessToken or QlmCloudFloatingLicense.AccessToken
    /// </summary>
    [Serializable]
    public class QlmArguments : IQlmArguments
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public QlmArguments()
        {
            // Starts empty so that DeserializeQueryString can add to it without a null check; a
            // setter or XML input can still replace it.
            ArgumentList = new List<QlmArgument>();
        }

        /// <summary>
        /// List of arguments
        /// </summary>
        public List<QlmArgument> ArgumentList { get; set; }

        /// <summary>
        /// Serialize the arguments in an XML format
        /// </summary>
        /// <returns>XML string containing serialized arguments</returns>
        public string SerializeArguments()
        {
            // Serializes the whole object, so the output is the XML form that DeserializeArguments
            // reads back.
            var xmlSerializer = new XmlSerializer(typeof(QlmArguments));
            using (var outString = new StringWriter())
            {
                xmlSerializer.Serialize(outString, this);
                return outString.ToString();
            }
        }

        /// <summary>
        /// Deserialize arguments from their XML representation
        /// </summary>
        /// <param name="xmlString">XML string containing serialized arguments</param>
        /// <returns>QlmArguments object</returns>
        public static QlmArguments DeserializeArguments(string xmlString)
        {
            var xmlSerializer = new XmlSerializer(typeof(QlmArguments));
            using (var txtReader = new StringReader(xmlString))
            {
                return (QlmArguments)xmlSerializer.Deserialize(txtReader);
            }
        }

        /// <summary>
        /// Retrieve the argument value for the specified argument name.  If the argument has not been defined, returns the provided default.
        /// </summary>
        /// <typeparam name="T">Type of the argument</typeparam>
        /// <param name="argumentName">Argument name as defined when you accessed the licensed software on the client system</param>
        /// <param name="defaultValue">Default to use when this specific argument has not been specified</param>
        /// <returns>Argument instance if found or, otherwise, default value is returned</returns>
        public T GetArgumentValue<T>(string argumentName, T defaultValue)
        {
            // Names match ignoring case, and the first match wins, so a duplicate name later in
            // the list is never returned.
            var item = ArgumentList?.Find(a =>
                    string.Equals(a.Name, argumentName, StringComparison.OrdinalIgnoreCase));

            if (item == null) return defaultValue;

            // Enums are parsed by member name, also ignoring case, because Convert.ChangeType
            // cannot produce an enum type.
            if (typeof(T).IsEnum)
                return (T)Enum.Parse(typeof(T), item.Value, true);

            // A value that cannot be converted to T throws instead of falling back to
            // defaultValue; a found argument with a null value gives null for reference types and
            // throws for value types.
            return (T)Convert.ChangeType(item.Value, typeof(T));
        }

        /// <summary>
        /// Deserialize QueryString to QlmArguments (name=argument0&amp;...)
        /// </summary>
        /// <param name="urlArgs">QueryString in form of name=VALUE1&amp;...</param>
        public void DeserializeQueryString(string urlArgs)
        {
            if (string.IsNullOrWhiteSpace(urlArgs)) return;
            // A leading "?" is dropped so that the first key does not come out as "?name".
            if (urlArgs.StartsWith(@"?", StringComparison.Ordinal))
                urlArgs = urlArgs.Substring(1);

            // ParseQueryString URL-decodes names and values and merges repeated keys, so "a=1&a=2"
            // gives one argument "a" with the value "1,2".
            var arguments = HttpUtility.ParseQueryString(urlArgs);
            var urlArray = arguments.AllKeys;

            for (var index = 0; index < urlArray.Length; index++)
            {
                var item = urlArray[index];
                // A pair with no "=" gets a null key and is skipped here along with blank names;
                // the new arguments are added after any that are already in the list.
                if (!string.IsNullOrWhiteSpace(item))
                    ArgumentList.Add(new QlmArgument(item, arguments[item]));
            }
        }

        /// <summary>
        /// Get a well-formatted QueryString from the list of arguments
        /// </summary>
        /// <returns></returns>
        public string ToQueryString()
        {
            var value = string.Empty;

            // A null or empty list gives an empty string.
            if (ArgumentList?.Count > 0)
            {
                var sb = new System.Text.StringBuilder();
                var first = true;

                foreach (var arg in ArgumentList)
                {
                    // Arguments with a blank name are left out, and "first" keeps a leading "&"
                    // from being written when such arguments come first.
                    if (!string.IsNullOrWhiteSpace(arg.Name))
                    {
                        if (!first) sb.Append("&");
                        sb.Append(WebUtility.UrlEncode(arg.Name));
                        sb.Append("=");
                        // A null value becomes "name=", so it reads back as an empty string and
                        // not as null.
                        sb.Append(WebUtility.UrlEncode(arg.Value ?? string.Empty));

                        first = false;
                    }
                }

                value = sb.ToString();
            }

            return value;
        }
    }
}
