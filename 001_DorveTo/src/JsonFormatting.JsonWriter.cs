/*
 * Turns arbitrary .NET values into JSON-style text by recursive dispatch on the runtime type.
 * SerializeObjectToJson and SerializeValueToJson test a value against an ordered chain of cases:
 * null, string, bool, numbers, DateTime, enum, dictionaries, sequences, then public properties or
 * a ToString fallback. Every nested element, entry or property value is passed back through
 * SerializeValueToJson. Generic string-keyed dictionaries go to SerializeDictionary, which
 * recurses the same way. Literal tokens, wrappers and separators come from StringTable lookups,
 * and the methods keep no state between calls.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;
using System.Web;

internal static partial class JsonFormatting
{
    internal sealed partial class JsonSerializer : JsonFormatting.SerializerBase
    {
		/// <summary>
		/// Writes a string-keyed dictionary as braces around comma-joined entries. Each entry is
		/// its JavaScript-escaped key in double quotes, then a StringTable separator, then the
		/// value from SerializeValueToJson; an empty dictionary yields {}.
		/// </summary>
		private static string SerializeDictionary(IDictionary<string, object> parameters)
		{
			// A null dictionary returns a StringTable entry instead of throwing.
			if (parameters == null)
			{
				return StringTable.GetErrorMessage(54187);
			}

			StringBuilder builder = new StringBuilder();
			builder.Append('{');
			// first suppresses the comma before the opening entry, so two entries a and b produce
			// exactly one comma between them.
			bool first = true;
			// The explicit enumerator with try/finally behaves like foreach: the enumerator is
			// disposed even if serializing a value throws partway through.
			IEnumerator<KeyValuePair<string, object>> enumerator = parameters.GetEnumerator();
			try
			{
				while (enumerator.MoveNext())
				{
					KeyValuePair<string, object> pair = enumerator.Current;
					if (!first)
					{
						builder.Append(',');
					}
					first = false;
					builder.Append('"');
					string key = pair.Key;
					// A null key is written as an empty quoted key rather than failing in the
					// encoder.
					if (key == null)
					{
						key = string.Empty;
					}
					builder.Append(HttpUtility.JavaScriptStringEncode(key));
					builder.Append('"');
					builder.Append(StringTable.GetErrorMessage(54103));
					builder.Append(SerializeValueToJson(pair.Value));
				}
			}
			finally
			{
				if (enumerator != null)
				{
					enumerator.Dispose();
				}
			}
			builder.Append('}');
			return builder.ToString();
		}

        /// <summary>
        /// Order of the type tests matters. String is tested before IEnumerable because string is
        /// enumerable, and both dictionary cases precede IEnumerable because dictionaries are
        /// enumerable too.
        /// </summary>
        private static string SerializeValueToJson(object value)
        {
            string text = null;
            if (value == null)
            {
                text = StringTable.GetErrorMessage(51030);
            }
            else
            {
                string a = value as string;
                if (a != null)
                {
                    text = string.Concat(StringTable.GetErrorMessage(50986), HttpUtility.JavaScriptStringEncode(a), StringTable.GetErrorMessage(50986));
                }
                else if (value is bool)
                {
                    bool invalidVar = (bool)value;
                    text = invalidVar ? StringTable.GetErrorMessage(50978) : StringTable.GetErrorMessage(50984);
                }
                else if (value is int || value is long || value is short || value is byte || value is uint || value is ulong || value is decimal || value is double || value is float)
                {
                    // Invariant culture keeps a period as the decimal point, so 1.5 is written as
                    // 1.5 whatever the thread culture is.
                    text = Convert.ToString(value, CultureInfo.InvariantCulture);
                }
                else if (value is DateTime)
                {
                    DateTime dateTime = (DateTime)value;
                    // The format string comes from StringTable, and the invariant culture keeps
                    // the output independent of the current culture.
                    text = string.Concat(StringTable.GetErrorMessage(50986), dateTime.ToString(StringTable.GetErrorMessage(50911), CultureInfo.InvariantCulture), StringTable.GetErrorMessage(50986));
                }
                else if (value.GetType().IsEnum)
                {
                    // Enums are written as their numeric value, not their name. Convert.ToInt64
                    // throws OverflowException for a ulong-based enum value above long.MaxValue.
                    text = Convert.ToString(Convert.ToInt64(value), CultureInfo.InvariantCulture);
                }
                else if (value is byte[])
                {
                    // Byte arrays are handled here, ahead of the IEnumerable branch, so they
                    // become one Base64 string instead of an array of numbers.
                    text = string.Concat(StringTable.GetErrorMessage(50986), Convert.ToBase64String((byte[])value), StringTable.GetErrorMessage(50986));
                }
                else if (value is IDictionary<string, object>)
                {
                    text = SerializeDictionary((IDictionary<string, object>)value);
                }
                else if (value is IDictionary)
                {
                    StringBuilder builder = new StringBuilder();
                    builder.Append('{');
                    bool flag = true;
                    foreach (DictionaryEntry dictionaryEntry in (IDictionary)value)
                    {
                        if (!flag)
                        {
                            builder.Append(',');
                        }
                        flag = false;
                        builder.Append('"').Append(HttpUtility.JavaScriptStringEncode(Convert.ToString(dictionaryEntry.Key))).Append(StringTable.GetErrorMessage(50909));
                        builder.Append(SerializeValueToJson(dictionaryEntry.Value));
                    }
                    builder.Append('}');
                    text = builder.ToString();
                }
                else if (value is IEnumerable && !(value is string))
                {
                    StringBuilder builder = new StringBuilder();
                    builder.Append('[');
                    bool flag = true;
                    foreach (object item in (IEnumerable)value)
                    {
                        if (!flag)
                        {
                            builder.Append(',');
                        }
                        flag = false;
                        builder.Append(SerializeValueToJson(item));
                    }
                    builder.Append(']');
                    text = builder.ToString();
                }
                else
                {
                    Type type = value.GetType();
                    // Only reference types get the property walk. Structs such as Guid or TimeSpan
                    // skip straight to the ToString fallback.
                    bool isPlainObject = type.IsClass && !type.IsPrimitive && type != typeof(string);
                    bool serialized = false;
                    if (isPlainObject)
                    {
                        // Public instance properties, including inherited ones, are written in the
                        // order reflection returns them.
                        PropertyInfo[] properties = type.GetProperties(BindingFlags.Instance | BindingFlags.Public);
                        if (properties.Length != 0)
                        {
                            StringBuilder builder = new StringBuilder();
                            builder.Append('{');
                            bool flag = true;
                            for (int index = 0; index < properties.Length; index++)
                            {
                                PropertyInfo propertyInfo = properties[index];
                                // Write-only properties are skipped without emitting anything.
                                if (!propertyInfo.CanRead)
                                {
                                    continue;
                                }
                                object propertyValue;
                                try
                                {
                                    // A getter that throws is silently omitted. This also drops
                                    // indexers, because GetValue without index arguments throws
                                    // for them.
                                    propertyValue = propertyInfo.GetValue(value);
                                }
                                catch
                                {
                                    continue;
                                }
                                if (!flag)
                                {
                                    builder.Append(',');
                                }
                                flag = false;
                                builder.Append('"').Append(HttpUtility.JavaScriptStringEncode(propertyInfo.Name)).Append(StringTable.GetErrorMessage(50909));
                                builder.Append(SerializeValueToJson(propertyValue));
                            }
                            builder.Append('}');
                            text = builder.ToString();
                            // serialized is set even when every property was skipped, so such an
                            // object becomes {} rather than its ToString text.
                            serialized = true;
                        }
                    }
                    // The fallback covers classes with no public instance properties and value
                    // types not matched earlier; their escaped ToString output is wrapped like a
                    // string.
                    if (!serialized)
                    {
                        text = string.Concat(StringTable.GetErrorMessage(50986), HttpUtility.JavaScriptStringEncode(value.ToString()), StringTable.GetErrorMessage(50986));
                    }
                }
            }
            return text;
        }

        /// <summary>
        /// Uses the same dispatch as SerializeValueToJson but with its own StringTable entries, and
        /// it has no byte[] case. A top-level byte array therefore reaches the IEnumerable branch,
        /// so new byte[]{1,2} yields [1,2], while nested byte arrays still become Base64.
        /// </summary>
        private static string SerializeObjectToJson(object value)
        {
            string text = null;
            if (value == null)
            {
                text = StringTable.GetErrorMessage(48033);
            }
            else
            {
                string a = value as string;
                if (a != null)
                {
                    text = string.Concat(StringTable.GetErrorMessage(47888), HttpUtility.JavaScriptStringEncode(a), StringTable.GetErrorMessage(47888));
                }
                else if (value is bool)
                {
                    bool invalidVar = (bool)value;
                    text = invalidVar ? StringTable.GetErrorMessage(47880) : StringTable.GetErrorMessage(47886);
                }
                else if (value is int || value is long || value is short || value is byte || value is uint || value is ulong || value is decimal || value is double || value is float)
                {
                    text = Convert.ToString(value, CultureInfo.InvariantCulture);
                }
                else if (value is DateTime)
                {
                    DateTime dateTime = (DateTime)value;
                    text = string.Concat(StringTable.GetErrorMessage(47888), dateTime.ToString(StringTable.GetErrorMessage(47877), CultureInfo.InvariantCulture), StringTable.GetErrorMessage(47888));
                }
                else if (value.GetType().IsEnum)
                {
                    text = Convert.ToString(Convert.ToInt64(value), CultureInfo.InvariantCulture);
                }
                else if (value is IDictionary<string, object>)
                {
                    // Delegates to SerializeDictionary, so this top-level dictionary uses that
                    // method's separator entry rather than this method's.
                    text = SerializeDictionary((IDictionary<string, object>)value);
                }
                else if (value is IDictionary)
                {
                    StringBuilder builder = new StringBuilder();
                    builder.Append('{');
                    bool flag = true;
                    foreach (DictionaryEntry dictionaryEntry in (IDictionary)value)
                    {
                        if (!flag)
                        {
                            builder.Append(',');
                        }
                        flag = false;
                        builder.Append('"').Append(HttpUtility.JavaScriptStringEncode(Convert.ToString(dictionaryEntry.Key))).Append(StringTable.GetErrorMessage(47935));
                        // Nested values go through SerializeValueToJson, so this method's own
                        // token entries apply only at the top level.
                        builder.Append(SerializeValueToJson(dictionaryEntry.Value));
                    }
                    builder.Append('}');
                    text = builder.ToString();
                }
                else if (value is IEnumerable && !(value is string))
                {
                    StringBuilder builder = new StringBuilder();
                    builder.Append('[');
                    bool flag = true;
                    foreach (object item in (IEnumerable)value)
                    {
                        if (!flag)
                        {
                            builder.Append(',');
                        }
                        flag = false;
                        // Each item is serialized by SerializeValueToJson, so items follow that
                        // method's rules, including its byte[] case.
                        builder.Append(SerializeValueToJson(item));
                    }
                    builder.Append(']');
                    text = builder.ToString();
                }
                else
                {
                    Type type = value.GetType();
                    // As in SerializeValueToJson, value types such as structs bypass the property
                    // walk and use the ToString fallback.
                    bool isPlainObject = type.IsClass && !type.IsPrimitive && type != typeof(string);
                    bool serialized = false;
                    if (isPlainObject)
                    {
                        PropertyInfo[] properties = type.GetProperties(BindingFlags.Instance | BindingFlags.Public);
                        if (properties.Length != 0)
                        {
                            StringBuilder builder = new StringBuilder();
                            builder.Append('{');
                            bool flag = true;
                            for (int index = 0; index < properties.Length; index++)
                            {
                                PropertyInfo propertyInfo = properties[index];
                                if (!propertyInfo.CanRead)
                                {
                                    continue;
                                }
                                object propertyValue;
                                try
                                {
                                    // A getter that throws, or an indexer, is skipped, and no
                                    // comma is written for it.
                                    propertyValue = propertyInfo.GetValue(value);
                                }
                                catch
                                {
                                    continue;
                                }
                                if (!flag)
                                {
                                    builder.Append(',');
                                }
                                flag = false;
                                builder.Append('"').Append(HttpUtility.JavaScriptStringEncode(propertyInfo.Name)).Append(StringTable.GetErrorMessage(47935));
                                builder.Append(SerializeValueToJson(propertyValue));
                            }
                            builder.Append('}');
                            text = builder.ToString();
                            serialized = true;
                        }
                    }
                    if (!serialized)
                    {
                        // Fallback text is escaped so quotes or control characters in ToString
                        // output cannot break the surrounding wrappers.
                        text = string.Concat(StringTable.GetErrorMessage(47888), HttpUtility.JavaScriptStringEncode(value.ToString()), StringTable.GetErrorMessage(47888));
                    }
                }
            }
            return text;
        }
    }
}
