/*
 * Sends license-analytics requests to a web service and turns the replies into strings or an
 * AnalyticsInfo object. Each public method packs its arguments into name/value pairs under fixed
 * key names. It passes them, with the remote method name, to PerformAnalyticsWebServiceCall, which
 * builds a dictionary and blocks until JsonFormatting.InvokeServiceMethodAsync returns the reply
 * text. The three query methods hand that text to
 * QlmLicenseWebServiceExtensions.ParseDataSetResponse, while GetAnalyticsInfo reads it as XML
 * through ParseAnalyticsInfoFromResponse and GetNodeValue. The class holds no fields, so calls
 * share no state and need no particular order.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Xml;
using DorveTo.QlmAspService;

namespace DorveTo
{
	public static class QlmAnalyticsWebServiceExtensions
	{
		public static string AnalyticsAddInstallEx(QlmLicense license, string webServiceUrl,
			string eSoftwareVersion, string osVersion, string computerName, string computerID, string activationKey, string computerKey,
			bool trial, string productName, int majorVersion, int minorVersion, string customData1, string customData2, string customData3)
		{
			// The tuple names become the parameter names sent to the service, so they must match
			// what the remote method expects; the bool and int values travel boxed as object.
			var extra = new (string, object)[]
			{
			("eSoftwareVersion", eSoftwareVersion),
			("osVersion", osVersion),
			("computerName", computerName),
			("computerID", computerID),
			("activationKey", activationKey),
			("computerKey", computerKey),
			("trial", trial),
			("productName", productName),
			("majorVersion", majorVersion),
			("minorVersion", minorVersion),
			("customData1", customData1),
			("customData2", customData2),
			("customData3", customData3),
			};
			string strResult = license.PerformAnalyticsWebServiceCall(webServiceUrl, "AnalyticsAddInstallEx", extra);
			return strResult;
		}

		public static string AnalyticsUpdateInstallEx(QlmLicense license, string webServiceUrl,
			string eInstallID, string softwareVersion, string osVersion, string computerName, string computerID, string activationKey, string computerKey,
			bool trial, string productName, int majorVersion, int minorVersion, string customData1, string customData2, string customData3)
		{
			// eInstallID picks the install record; the other keys mirror AnalyticsAddInstallEx,
			// except that the version key here is softwareVersion rather than eSoftwareVersion.
			var extra = new (string, object)[]
			{
			("eInstallID", eInstallID),
			("softwareVersion", softwareVersion),
			("osVersion", osVersion),
			("computerName", computerName),
			("computerID", computerID),
			("activationKey", activationKey),
			("computerKey", computerKey),
			("trial", trial),
			("productName", productName),
			("majorVersion", majorVersion),
			("minorVersion", minorVersion),
			("customData1", customData1),
			("customData2", customData2),
			("customData3", customData3),
			};
			string strResult = license.PerformAnalyticsWebServiceCall(webServiceUrl, "AnalyticsUpdateInstallEx", extra);
			return strResult;
		}

		public static string AnalyticsUpdateLastAccessedDate(QlmLicense license, string webServiceUrl,
			string eInstallID)
		{
			var extra = new (string, object)[]
			{
			("eInstallID", eInstallID),
			};
			// The reply string is returned as-is, with no parsing or error check here.
			string strResult = license.PerformAnalyticsWebServiceCall(webServiceUrl, "AnalyticsUpdateLastAccessedDate", extra);
			return strResult;
		}
		public static string AnalyticsRemoveInstall(QlmLicense license, string webServiceUrl,
			string eInstallID)
		{
			var extra = new (string, object)[]
			{
			("eInstallID", eInstallID),
			};
			string strResult = license.PerformAnalyticsWebServiceCall(webServiceUrl, "AnalyticsRemoveInstall", extra);
			return strResult;
		}
		public static string AnalyticsGetAllInstalls(QlmLicense license, string webServiceUrl, string eFilter,
			out string dataSet)
		{
			var extra = new (string, object)[]
			{
			("eFilter", eFilter),
			};
			string result = license.PerformAnalyticsWebServiceCall(webServiceUrl, "AnalyticsGetAllInstalls", extra);
			// dataSet must be assigned before it is passed by ref, so it starts empty. result is
			// both the input to ParseDataSetResponse and its out target, so the value returned is
			// whatever that call writes, not the raw reply.
			dataSet = string.Empty;
			QlmLicenseWebServiceExtensions.ParseDataSetResponse(result, ref dataSet, out result);
			return result;
		}
		public static string AnalyticsGetInstallsByDay(QlmLicense license, string webServiceUrl, string eFilter, string dateField,
			out string dataSet)
		{
			var extra = new (string, object)[]
			{
			("eFilter", eFilter),
			("dateField", dateField),
			};
			// Same flow as AnalyticsGetAllInstalls, with dateField sent alongside the filter.
			string result = license.PerformAnalyticsWebServiceCall(webServiceUrl, "AnalyticsGetInstallsByDay", extra);
			dataSet = string.Empty;
			QlmLicenseWebServiceExtensions.ParseDataSetResponse(result, ref dataSet, out result);
			return result;
		}
		public static string AnalyticsGetUsersPerDay(QlmLicense license, string webServiceUrl, string eFilter, string dateField,
			out string dataSet)
		{
			var extra = new (string, object)[]
			{
			("eFilter", eFilter),
			("dateField", dateField),
			};
			string result = license.PerformAnalyticsWebServiceCall(webServiceUrl, "AnalyticsGetUsersPerDay", extra);
			dataSet = string.Empty;
			QlmLicenseWebServiceExtensions.ParseDataSetResponse(result, ref dataSet, out result);
			return result;
		}
		public static string AnalyticsDeleteInstall(QlmLicense license, string webServiceUrl,
			string eInstallID)
		{
			var extra = new (string, object)[]
			{
			("eInstallID", eInstallID),
			};
			string strResult = license.PerformAnalyticsWebServiceCall(webServiceUrl, "AnalyticsDeleteInstall", extra);
			return strResult;
		}
		public static string AnalyticsDeleteInstalls(QlmLicense license, string webServiceUrl, string eFilter)
		{
			var extra = new (string, object)[]
			{
			("eFilter", eFilter),
			};
			// Takes a filter string where AnalyticsDeleteInstall takes a single install ID; the
			// reply is returned unparsed.
			string strResult = license.PerformAnalyticsWebServiceCall(webServiceUrl, "AnalyticsDeleteInstalls", extra);
			return strResult;
		}

		// Helper method to call analytics web service
		public static QlmAspService.AnalyticsInfo GetAnalyticsInfo(QlmLicense license, string webServiceUrl, string eActivationKey, string computerID)
		{
			var extra = new (string, object)[]
			{
					("eActivationKey", eActivationKey),
					("computerID", computerID)
			};

			// The reply comes back as raw text, so its fields are recovered by
			// ParseAnalyticsInfoFromResponse below, which reports parse failures in ErrorMessage
			// instead of throwing.
			string response = license.PerformAnalyticsWebServiceCall(webServiceUrl, "GetAnalyticsInfo", extra);

			// Now parse the response manually since the web method returns XML directly
			QlmAspService.AnalyticsInfo info = ParseAnalyticsInfoFromResponse(response);
			return info;
		}

		// Generic helper method to call analytics web service with a variable number of parameters
		private static string PerformAnalyticsWebServiceCall(this QlmLicense license, string webServiceUrl, string methodName, params (string name, object value)[] parameters)
		{
			// Build parameters dictionary
			var dictionary = new Dictionary<string, object>();
			// Later pairs overwrite earlier ones with the same name: ("eFilter","a") then
			// ("eFilter","b") leaves one entry holding "b". An empty array yields an empty
			// dictionary.
			for (int i = 0; i < parameters.Length; i++)
			{
				var p = parameters[i];
				dictionary[p.name] = p.value;
			}

			// Send request
			var task = JsonFormatting.InvokeServiceMethodAsync(license, webServiceUrl, methodName, dictionary, CancellationToken.None);

			// Get response
			string response = task.GetAwaiter().GetResult();

			// CancellationToken.None means the request cannot be cancelled from here, and
			// GetResult blocks the caller until the task finishes. A faulted task rethrows its
			// original exception rather than an AggregateException.
			return response;
		}

		/// <summary>
		/// Parses the XML response from GetAnalyticsInfo and populates an AnalyticsInfo object.
		/// </summary>
		/// <param name="response">The XML response string from the web service.</param>
		/// <returns>A populated AnalyticsInfo object.</returns>
		private static QlmAspService.AnalyticsInfo ParseAnalyticsInfoFromResponse(string response)
		{
			var info = new QlmAspService.AnalyticsInfo();

			// A null or empty reply returns at once with a fixed message and every other field at
			// its default.
			if (string.IsNullOrEmpty(response))
			{
				info.ErrorMessage = "Empty response from server";
				return info;
			}

			try
			{
				// The response is XML, parse it
				if (response.TrimStart().StartsWith("<"))
				{
					// Parse XML
					XmlDocument doc = new XmlDocument();
					// A null resolver stops LoadXml from fetching external DTDs or entities that
					// the reply refers to.
					doc.XmlResolver = null;
					doc.LoadXml(response);

					// Find AnalyticsInfo node
					var node = doc.SelectSingleNode("//AnalyticsInfo") ?? doc.SelectSingleNode("//ai");
					// The XPath searches the whole document for an AnalyticsInfo element, falling
					// back to one named ai. If neither exists, the fields stay at their defaults,
					// but an error element can still set ErrorMessage below.
					if (node != null)
					{
						info.InstallID = GetNodeValue(node, "InstallID");
						info.ActivationKey = GetNodeValue(node, "ActivationKey");
						info.ComputerID = GetNodeValue(node, "ComputerID");
						info.ComputerKey = GetNodeValue(node, "ComputerKey");
						info.ComputerName = GetNodeValue(node, "ComputerName");
						info.CustomData1 = GetNodeValue(node, "CustomData1");
						info.CustomData2 = GetNodeValue(node, "CustomData2");
						info.CustomData3 = GetNodeValue(node, "CustomData3");
						info.SwVersion = GetNodeValue(node, "SwVersion");
						info.OsVersion = GetNodeValue(node, "OsVersion");
						info.ErrorMessage = GetNodeValue(node, "ErrorMessage");
						info.InfoMessage = GetNodeValue(node, "InfoMessage");
						info.WarningMessage = GetNodeValue(node, "WarningMessage");

						// Parse numeric and date values
						int majorVersion;
						// A failed TryParse leaves 0, so a missing child, which GetNodeValue turns
						// into an empty string, or a non-numeric one reads as version 0.
						int.TryParse(GetNodeValue(node, "MajorVersion"), out majorVersion);
						info.MajorVersion = majorVersion;

						int minorVersion;
						int.TryParse(GetNodeValue(node, "MinorVersion"), out minorVersion);
						info.MinorVersion = minorVersion;

						bool trial;
						// bool.TryParse accepts "true" or "false" in any letter case, with
						// surrounding whitespace; values like "1" or "yes" fail and leave Trial
						// false.
						bool.TryParse(GetNodeValue(node, "Trial"), out trial);
						info.Trial = trial;

						info.ProductName = GetNodeValue(node, "ProductName");

						int idleDays, daysInstalled, daysUsed;
						int.TryParse(GetNodeValue(node, "IdleDays"), out idleDays);
						info.IdleDays = idleDays;
						int.TryParse(GetNodeValue(node, "DaysInstalled"), out daysInstalled);
						info.DaysInstalled = daysInstalled;
						int.TryParse(GetNodeValue(node, "DaysUsed"), out daysUsed);
						info.DaysUsed = daysUsed;

						DateTime installDate;
						// The text must match exactly a four-digit year, two-digit month and day,
						// a space, then 24-hour time with seconds. Anything else, such as a "T"
						// separator or missing seconds, leaves DateTime.MinValue.
						DateTime.TryParseExact(GetNodeValue(node, "InstallDate"), "yyyy-MM-dd HH:mm:ss",
							System.Globalization.CultureInfo.InvariantCulture,
							System.Globalization.DateTimeStyles.None, out installDate);
						info.InstallDate = installDate;

						DateTime lastAccessedDate;
						DateTime.TryParseExact(GetNodeValue(node, "LastAccessedDate"), "yyyy-MM-dd HH:mm:ss",
							System.Globalization.CultureInfo.InvariantCulture,
							System.Globalization.DateTimeStyles.None, out lastAccessedDate);
						info.LastAccessedDate = lastAccessedDate;

						DateTime uninstallDate;
						DateTime.TryParseExact(GetNodeValue(node, "UninstallDate"), "yyyy-MM-dd HH:mm:ss",
							System.Globalization.CultureInfo.InvariantCulture,
							System.Globalization.DateTimeStyles.None, out uninstallDate);
						info.UninstallDate = uninstallDate;

						DateTime expiryDate;
						DateTime.TryParseExact(GetNodeValue(node, "ExpiryDate"), "yyyy-MM-dd HH:mm:ss",
							System.Globalization.CultureInfo.InvariantCulture,
							System.Globalization.DateTimeStyles.None, out expiryDate);
						info.ExpiryDate = expiryDate;
					}

					// Check for error node
					var errorNode = doc.SelectSingleNode("//error");
					// This check runs after the node fields, so an error element anywhere in the
					// document overrides any ErrorMessage read from the AnalyticsInfo node.
					if (errorNode != null)
					{
						info.ErrorMessage = errorNode.InnerText;
					}
				}
			}
			catch (Exception ex)
			{
				// Malformed XML throws from LoadXml and lands here; fields assigned before the
				// exception keep their values.
				info.ErrorMessage = "Error parsing response: " + ex.Message;
			}

			return info;
		}

		/// <summary>
		/// Helper method to get a value from an XML node.
		/// </summary>
		/// <param name="parent">The parent node to search in.</param>
		/// <param name="nodeName">The name of the node to find.</param>
		/// <returns>The string value of the node, or string.Empty if not found.</returns>
		private static string GetNodeValue(XmlNode parent, string nodeName)
		{
			// A bare name is a relative XPath, so only direct child elements of parent match, and
			// the first such child is used.
			var node = parent.SelectSingleNode(nodeName);
			// InnerText joins the text of all descendants, flattening any nested markup; a missing
			// child becomes an empty string, never null.
			string strInnerText = (node != null) ? node.InnerText : null;
			if (strInnerText == null)
			{
				strInnerText = string.Empty;
			}
			return strInnerText;
		}

	}
}
