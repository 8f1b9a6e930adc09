using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;

namespace DorveTo;

public static partial class QlmLicenseWebServiceExtensions
{
	private static string InvokeWebService(this QlmLicense license, string webServiceUrl, string methodName, params (string, object)[] parameters)
	{
		Dictionary<string, object> arguments = InstanceHolder118.CreateParameters(SingletonHolder165.kmw());
		// Parameters are added in the order given, after the base set from CreateParameters.
		foreach ((string name, object value) in parameters)
		{
			InstanceHolder119.mcq(arguments, name, value);
		}
		// Blocks the calling thread until the asynchronous call completes and returns its text;
		// exceptions from that call surface here.
		return InstanceHolder121.mcu(license, webServiceUrl, methodName, arguments, InstanceHolder120.mcs()).GetAwaiter().GetResult();
	}

	private static XElement? ExtractResultElement(string response)
	{
		if (string.IsNullOrWhiteSpace(response))
		{
			return null;
		}
		// Any parse failure is swallowed and reported as null, so callers see malformed XML the
		// same way as an empty response.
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
	/// Tries each name in the order given and returns the first hit, so earlier names win over
	/// later ones even when a later one is a direct child. Null root or no match gives null.
	/// </summary>
	private static XElement? FindResultElement(XElement? root, params string[] names)
	{
		if (root == null)
		{
			return null;
		}
		// For every name, a direct child is preferred to a deeper descendant; Descendants returns
		// the first match in document order.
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
			// A third lookup per name: the same name with its first character passed through
			// CharReader.qza, direct child first, then any descendant. Throws if a name is empty,
			// since name[0] is read.
			string alternateName = CharReader.qza(name[0]) + name.Substring(1);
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

	/// <summary>
	/// Returns false only when the response is blank or not XML; otherwise true, even if no element
	/// was found. dataSet is left untouched when nothing matches, so callers keep their prior
	/// value.
	/// </summary>
	public static bool ParseDataSetResponse(string response, ref string dataSet, out string result)
	{
		result = string.Empty;
		XElement? resultRoot = ExtractResultElement(response);
		if (resultRoot == null)
		{
			return false;
		}
		XElement? dataSetElement = FindResultElement(resultRoot, StringTable.GetErrorMessage(11410));
		if (dataSetElement != null)
		{
			dataSet = SlotHolder245.pys(dataSetElement);
		}
		else
		{
			dataSetElement = FindResultElement(resultRoot, StringTable.GetErrorMessage(11429), StringTable.GetErrorMessage(11323), StringTable.GetErrorMessage(9180));
			if (dataSetElement != null)
			{
				dataSet = CommandTextBuilder.icm(dataSetElement);
			}
			else
			{
				// Last resort: the first descendant anywhere that the primary field filter
				// accepts.
				XElement? match = resultRoot.Descendants().FirstOrDefault(ElementFilters.Instance.MatchesPrimaryFields);
				if (match != null)
				{
					if (ElementEmptyChecker.qzm(match) || SlotHolder245.pys(match).Contains(StringTable.GetErrorMessage(9206)))
					{
						dataSet = CommandTextBuilder.icm(match);
					}
					else
					{
						dataSet = SlotHolder245.pys(match);
					}
				}
			}
		}
		// Runs after the lookups above, so when this element is present its value overwrites
		// whatever dataSet was set to there.
		XElement? encodedElement = FindResultElement(resultRoot, StringTable.GetErrorMessage(7131));
		if (encodedElement != null)
		{
			dataSet = CommandTextBuilder.icm(SlotHolder245.pys(encodedElement));
		}
		// Once this result element is found, the alternate names are never consulted.
		XElement? resultElement = FindResultElement(resultRoot, StringTable.GetErrorMessage(7124));
		if (resultElement != null)
		{
			result = CommandTextBuilder.icm(resultElement);
			return true;
		}
		XElement? alternateResult = FindResultElement(resultRoot, StringTable.GetErrorMessage(7104), StringTable.GetErrorMessage(7163));
		if (alternateResult != null)
		{
			result = CommandTextBuilder.icm(alternateResult);
		}
		// A missing result still counts as success; result then stays empty.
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
			// Read through ElementValueReader, then decoded by ValueDecoder; the order of these
			// two calls is kept as written.
			dataSet = CommandTextBuilder.icm(ElementValueReader.qzo(dataSetElement));
			dataSet = ValueDecoder.qzq(dataSet);
		}
		else
		{
			XElement? match = resultRoot.Descendants().FirstOrDefault(ElementFilters.Instance.MatchesSecondaryFields);
			if (match != null)
			{
				if (ElementEmptyChecker.qzm(match) || SlotHolder245.pys(match).Contains(StringTable.GetErrorMessage(6263)))
				{
					dataSet = CommandTextBuilder.icm(match);
				}
				else
				{
					dataSet = SlotHolder245.pys(match);
				}
			}
		}
		XElement? resultElement = FindResultElement(resultRoot, StringTable.GetErrorMessage(4523));
		if (resultElement != null)
		{
			result = CommandTextBuilder.icm(resultElement);
			return true;
		}
		XElement? alternateResult = FindResultElement(resultRoot, StringTable.GetErrorMessage(4416), StringTable.GetErrorMessage(4475));
		if (alternateResult != null)
		{
			result = CommandTextBuilder.icm(alternateResult);
		}
		return true;
	}

	/// <summary>
	/// dateValue only changes when the element exists and its text parses under the invariant
	/// culture; a bad or missing date leaves the caller's value as it was. dateElementName must be
	/// non-empty.
	/// </summary>
	public static bool ParseDateTimeDataSetResponse(string response, string dateElementName, ref DateTime dateValue, ref string dataSet, out string result)
	{
		result = string.Empty;
		XElement? resultRoot = ExtractResultElement(response);
		if (resultRoot == null)
		{
			return false;
		}
		XElement? dateElement = FindResultElement(resultRoot, dateElementName, CharReader.qza(dateElementName[0]) + dateElementName.Substring(1));
		// RoundtripKind keeps the Kind implied by the text, e.g. a trailing Z gives a UTC value.
		if (dateElement != null && DateTime.TryParse(SlotHolder245.pys(dateElement), CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out DateTime parsedDate))
		{
			dateValue = parsedDate;
		}
		XElement? dataSetElement = FindResultElement(resultRoot, StringTable.GetErrorMessage(4159), StringTable.GetErrorMessage(4130), StringTable.GetErrorMessage(2157));
		if (dataSetElement != null)
		{
			dataSet = SlotHolder245.pys(dataSetElement);
		}
		XElement? resultElement = FindResultElement(resultRoot, StringTable.GetErrorMessage(513));
		if (resultElement != null)
		{
			result = CommandTextBuilder.icm(resultElement);
			return true;
		}
		XElement? alternateResult = FindResultElement(resultRoot, StringTable.GetErrorMessage(1948), StringTable.GetErrorMessage(1935));
		if (alternateResult != null)
		{
			result = CommandTextBuilder.icm(alternateResult);
		}
		return true;
	}

	public static bool ParseDateTimeDataSetResponse_Old(string response, string dateElementName, ref DateTime dateValue, ref string dataSet, out string result)
	{
		result = string.Empty;
		XElement? resultRoot = ExtractResultElement(response);
		if (resultRoot == null)
		{
			return false;
		}
		XElement? dateElement = FindResultElement(resultRoot, dateElementName, CharReader.qza(dateElementName[0]) + dateElementName.Substring(1));
		if (dateElement != null && DateTime.TryParse(SlotHolder245.pys(dateElement), CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out DateTime parsedDate))
		{
			dateValue = parsedDate;
		}
		XElement? dataSetElement = FindResultElement(resultRoot, StringTable.GetErrorMessage(1728), StringTable.GetErrorMessage(1778), StringTable.GetErrorMessage(1770));
		if (dataSetElement != null)
		{
			dataSet = SlotHolder245.pys(dataSetElement);
		}
		// Unlike the newer overload, the result here is read with SlotHolder245.pys rather than
		// CommandTextBuilder.icm, and both names share one lookup.
		XElement? resultElement = FindResultElement(resultRoot, StringTable.GetErrorMessage(1762), StringTable.GetErrorMessage(1442));
		if (resultElement != null)
		{
			result = SlotHolder245.pys(resultElement);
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
		// The caller's name and its qza-altered form are tried before the two fixed fallback
		// names.
		XElement? dateElement = FindResultElement(resultRoot, elementName, CharReader.qza(elementName[0]) + elementName.Substring(1), StringTable.GetErrorMessage(1160), StringTable.GetErrorMessage(1108));
		if (dateElement != null && DateTime.TryParse(SlotHolder245.pys(dateElement), CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out DateTime parsedDate))
		{
			dateValue = parsedDate;
		}
		XElement? resultElement = FindResultElement(resultRoot, StringTable.GetErrorMessage(1051), StringTable.GetErrorMessage(1075));
		if (resultElement != null)
		{
			result = SlotHolder245.pys(resultElement);
		}
		return true;
	}
}
