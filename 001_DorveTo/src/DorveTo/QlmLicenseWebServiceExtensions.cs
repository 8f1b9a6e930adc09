/*
 * Parses XML replies from a licensing web service into caller-supplied strings and dates, and
 * sends requests to it through a synchronous wrapper. Each Parse method first turns the reply into
 * a root element with ExtractResultElement, then looks for named elements with FindResultElement,
 * trying candidate names in a fixed order. Outputs passed by ref are overwritten only when a
 * matching element is found, so callers' prior values survive partial replies. Every Parse method
 * returns false only when the reply is blank or not well-formed XML.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Xml.Linq;

namespace DorveTo;

public static partial class QlmLicenseWebServiceExtensions
{
	internal static string InvokeWebService(this QlmLicense license, string webServiceUrl, string methodName, params (string, object)[] parameters)
	{
		// The comparer makes parameter names case-insensitive, so "Key" and "key" count as the
		// same repeated name below.
		Dictionary<string, object> arguments = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
		// Parameters are added in the order given; a repeated name keeps the later value.
		foreach ((string name, object value) in parameters)
		{
			arguments[name] = value;
		}
		// Blocks the calling thread until the asynchronous call finishes, with no way to cancel
		// it.
		return JsonFormatting.InvokeServiceMethodAsync(license, webServiceUrl, methodName, arguments, CancellationToken.None).GetAwaiter().GetResult();
	}

	/// <summary>
	/// Returns the document root, or null for blank input or any parse exception, so callers need
	/// only a single null check.
	/// </summary>
	private static XElement? ExtractResultElement(string response)
	{
		if (string.IsNullOrWhiteSpace(response))
		{
			return null;
		}
		try
		{
			XDocument document = XDocument.Parse(response);
			return document.Root;
		}
		catch
		{
			return null;
		}
	}

	/// <summary>
	/// For each name in turn it tries a direct child, then any descendant in document order, then
	/// both again with the first character lower-cased (for example "Result" becomes "result"); a
	/// later name is tried only once the earlier one has no match at all. Each name must be
	/// non-empty, since its first character is read.
	/// </summary>
	private static XElement? FindResultElement(XElement? root, params string[] names)
	{
		if (root == null)
		{
			return null;
		}
		foreach (string name in names)
		{
			XElement? element = root.Element(name);
			if (element != null)
			{
				return element;
			}
			element = root.Descendants(name).FirstOrDefault();
			if (element != null)
			{
				return element;
			}
			// This comparison is ordinal on one character only, so the rest of the name keeps its
			// case.
			string alternateName = char.ToLower(name[0]) + name.Substring(1);
			XElement? alternateElement = root.Element(alternateName);
			if (alternateElement == null)
			{
				alternateElement = root.Descendants(alternateName).FirstOrDefault();
			}
			element = alternateElement;
			if (element != null)
			{
				return element;
			}
		}
		return null;
	}

	public static bool ParseDataSetResponse(string response, ref string dataSet, out string result)
	{
		result = string.Empty;
		XElement? resultRoot = ExtractResultElement(response);
		if (resultRoot == null)
		{
			return false;
		}
		// The primary element is taken as plain text, while the fallbacks below keep full XML
		// markup.
		XElement? dataSetElement = FindResultElement(resultRoot, StringTable.GetErrorMessage(11410));
		if (dataSetElement != null)
		{
			dataSet = dataSetElement.Value;
		}
		else
		{
			dataSetElement = FindResultElement(resultRoot, StringTable.GetErrorMessage(11429), StringTable.GetErrorMessage(11323), StringTable.GetErrorMessage(9180));
			if (dataSetElement != null)
			{
				dataSet = dataSetElement.ToString();
			}
			else
			{
				// As a last resort, the first descendant that has child elements is serialized
				// whole.
				XElement? match = resultRoot.Descendants().FirstOrDefault(e => e.HasElements);
				if (match != null)
				{
					if (match.HasElements || match.Value.Contains(StringTable.GetErrorMessage(9206)))
					{
						dataSet = match.ToString();
					}
					else
					{
						dataSet = match.Value;
					}
				}
			}
		}
		// Runs regardless of the branches above, so when this element is present its text replaces
		// whatever dataSet was set to.
		XElement? encodedElement = FindResultElement(resultRoot, StringTable.GetErrorMessage(7131));
		if (encodedElement != null)
		{
			dataSet = encodedElement.Value.ToString();
		}
		XElement? resultElement = FindResultElement(resultRoot, StringTable.GetErrorMessage(7124));
		if (resultElement != null)
		{
			// Result holds the element's markup, tags included, not just its text.
			result = resultElement.ToString();
			return true;
		}
		XElement? alternateResult = FindResultElement(resultRoot, StringTable.GetErrorMessage(7104), StringTable.GetErrorMessage(7163));
		if (alternateResult != null)
		{
			result = alternateResult.ToString();
		}
		// Still true when nothing matched: dataSet keeps the caller's value and result stays
		// empty.
		return true;
	}

	public static bool ParseDownloadUserAccountsResponse(string response, ref string dataSet, out string result)
	{
		result = string.Empty;
		XElement? resultRoot = ExtractResultElement(response);
		if (resultRoot == null)
		{
			return false;
		}
		XElement? dataSetElement = FindResultElement(resultRoot, StringTable.GetErrorMessage(6272));
		if (dataSetElement != null)
		{
			dataSet = dataSetElement.Value.ToString();
			// Decodes entity escapes in the element text, so "&lt;" becomes "<" before the caller
			// reads it.
			dataSet = System.Net.WebUtility.HtmlDecode(dataSet);
		}
		else
		{
			XElement? match = resultRoot.Descendants().FirstOrDefault(e => e.HasElements);
			if (match != null)
			{
				if (match.HasElements || match.Value.Contains(StringTable.GetErrorMessage(6263)))
				{
					dataSet = match.ToString();
				}
				else
				{
					dataSet = match.Value;
				}
			}
		}
		XElement? resultElement = FindResultElement(resultRoot, StringTable.GetErrorMessage(4523));
		if (resultElement != null)
		{
			result = resultElement.ToString();
			return true;
		}
		XElement? alternateResult = FindResultElement(resultRoot, StringTable.GetErrorMessage(4416), StringTable.GetErrorMessage(4475));
		if (alternateResult != null)
		{
			result = alternateResult.ToString();
		}
		return true;
	}

	/// <summary>
	/// dateElementName must be non-empty. The date and the data set are looked up independently, so
	/// either can be found without the other.
	/// </summary>
	public static bool ParseDateTimeDataSetResponse(string response, string dateElementName, ref DateTime dateValue, ref string dataSet, out string result)
	{
		result = string.Empty;
		XElement? resultRoot = ExtractResultElement(response);
		if (resultRoot == null)
		{
			return false;
		}
		XElement? dateElement = FindResultElement(resultRoot, dateElementName, char.ToLower(dateElementName[0]) + dateElementName.Substring(1));
		// Invariant culture gives the same result on every machine locale; RoundtripKind keeps the
		// time zone kind, so a trailing "Z" yields a UTC value. Text that fails to parse leaves
		// dateValue unchanged.
		if (dateElement != null && DateTime.TryParse(dateElement.Value, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out DateTime parsedDate))
		{
			dateValue = parsedDate;
		}
		XElement? dataSetElement = FindResultElement(resultRoot, StringTable.GetErrorMessage(4159), StringTable.GetErrorMessage(4130), StringTable.GetErrorMessage(2157));
		if (dataSetElement != null)
		{
			dataSet = dataSetElement.Value;
		}
		XElement? resultElement = FindResultElement(resultRoot, StringTable.GetErrorMessage(513));
		if (resultElement != null)
		{
			result = resultElement.ToString();
			return true;
		}
		XElement? alternateResult = FindResultElement(resultRoot, StringTable.GetErrorMessage(1948), StringTable.GetErrorMessage(1935));
		if (alternateResult != null)
		{
			result = alternateResult.ToString();
		}
		return true;
	}

	/// <summary>
	/// Unlike ParseDateTimeDataSetResponse, result receives only the element's text, and two names
	/// are tried in a single lookup rather than in two stages.
	/// </summary>
	public static bool ParseDateTimeDataSetResponse_Old(string response, string dateElementName, ref DateTime dateValue, ref string dataSet, out string result)
	{
		result = string.Empty;
		XElement? resultRoot = ExtractResultElement(response);
		if (resultRoot == null)
		{
			return false;
		}
		XElement? dateElement = FindResultElement(resultRoot, dateElementName, char.ToLower(dateElementName[0]) + dateElementName.Substring(1));
		if (dateElement != null && DateTime.TryParse(dateElement.Value, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out DateTime parsedDate))
		{
			dateValue = parsedDate;
		}
		XElement? dataSetElement = FindResultElement(resultRoot, StringTable.GetErrorMessage(1728), StringTable.GetErrorMessage(1778), StringTable.GetErrorMessage(1770));
		if (dataSetElement != null)
		{
			dataSet = dataSetElement.Value;
		}
		XElement? resultElement = FindResultElement(resultRoot, StringTable.GetErrorMessage(1762), StringTable.GetErrorMessage(1442));
		if (resultElement != null)
		{
			result = resultElement.Value;
		}
		return true;
	}

	public static bool ParseDateTimeResponse(string response, string elementName, ref DateTime dateValue, out string result)
	{
		result = string.Empty;
		XElement? resultRoot = ExtractResultElement(response);
		if (resultRoot == null)
		{
			return false;
		}
		// Tries the caller's name, its lower-cased form, and then two names from the string table,
		// all in one search.
		XElement? dateElement = FindResultElement(resultRoot, elementName, char.ToLower(elementName[0]) + elementName.Substring(1), StringTable.GetErrorMessage(1160), StringTable.GetErrorMessage(1108));
		if (dateElement != null && DateTime.TryParse(dateElement.Value, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out DateTime parsedDate))
		{
			dateValue = parsedDate;
		}
		XElement? resultElement = FindResultElement(resultRoot, StringTable.GetErrorMessage(1051), StringTable.GetErrorMessage(1075));
		if (resultElement != null)
		{
			// Result takes the element's text content, not its markup.
			result = resultElement.Value;
		}
		return true;
	}
}
