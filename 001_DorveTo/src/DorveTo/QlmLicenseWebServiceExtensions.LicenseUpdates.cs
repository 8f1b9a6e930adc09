/*
 * Wraps license-server web service operations as extension methods on QlmLicense. Each method
 * packs its arguments into name/value tuples, keyed by the parameter names the service expects,
 * and hands them with an operation name to InvokeWebService. Most methods return the reply string
 * unchanged. The lookups and the UpdateLicenseInfoEx variants pass the reply through
 * ParseDataSetResponse, which fills a data-set string and replaces the reply with the text it
 * produces. Several methods fill in values for the caller, such as a table name chosen from a
 * flag, an ActivationLog filter built from a computer ID, and a fixed qlmVersion.
 */
using System;
using System.Collections.Generic;

namespace DorveTo
{
	public static partial class QlmLicenseWebServiceExtensions
	{
		/// <summary>
		/// Sends the account under the key "userAccount", unlike the other account calls, which use
		/// "eUserAccount". The reply is returned unparsed.
		/// </summary>
		public static string UnlockUserAccount(this QlmLicense instance, string webServiceUrl, string userAccount)
		{
			List<ValueTuple<string, object>> list = new List<ValueTuple<string, object>>();
			list.Add(new ValueTuple<string, object>("userAccount", userAccount));
			string result = InvokeWebService(instance, webServiceUrl, "UnlockUserAccount", list.ToArray());
			return result;
		}

		/// <summary>
		/// Create and Update send the same two pairs and differ only in operation name. ua is
		/// passed as a plain object, so its shape is left to InvokeWebService and the service.
		/// </summary>
		public static string CreateUserAccount(this QlmLicense instance, string webServiceUrl, string eUserAccount, object ua)
		{
			List<ValueTuple<string, object>> list = new List<ValueTuple<string, object>>();
			list.Add(new ValueTuple<string, object>("eUserAccount", eUserAccount));
			list.Add(new ValueTuple<string, object>("ua", ua));
			string result = InvokeWebService(instance, webServiceUrl, "CreateUserAccount", list.ToArray());
			return result;
		}

		public static string UpdateUserAccount(this QlmLicense instance, string webServiceUrl, string eUserAccount, object ua)
		{
			List<ValueTuple<string, object>> list = new List<ValueTuple<string, object>>();
			list.Add(new ValueTuple<string, object>("eUserAccount", eUserAccount));
			list.Add(new ValueTuple<string, object>("ua", ua));
			string result = InvokeWebService(instance, webServiceUrl, "UpdateUserAccount", list.ToArray());
			return result;
		}

		public static string DeleteUserAccount(this QlmLicense instance, string webServiceUrl, string eUserAccount)
		{
			List<ValueTuple<string, object>> list = new List<ValueTuple<string, object>>();
			list.Add(new ValueTuple<string, object>("eUserAccount", eUserAccount));
			string result = InvokeWebService(instance, webServiceUrl, "DeleteUserAccount", list.ToArray());
			return result;
		}

		/// <summary>
		/// updatedUtcDate is sent as a boxed DateTime with whatever Kind the caller gave it,
		/// because nothing here converts it to UTC.
		/// </summary>
		public static string UploadVendors(this QlmLicense instance, string webServiceUrl, string eVendorsXml, DateTime updatedUtcDate)
		{
			List<ValueTuple<string, object>> list = new List<ValueTuple<string, object>>
			{
				new ValueTuple<string, object>("eVendorsXml", eVendorsXml),
				new ValueTuple<string, object>("updatedUtcDate", updatedUtcDate)
			};
			string result = InvokeWebService(instance, webServiceUrl, "UploadVendors", list.ToArray());
			return result;
		}

		public static string GetServerProperties(this QlmLicense instance, string webServiceUrl, string eFilter, ref string dataSet)
		{
			string text = InvokeWebService(instance, webServiceUrl, "GetServerProperties", new ValueTuple<string, object>[]
			{
				new ValueTuple<string, object>("eFilter", eFilter)
			});
			// ParseDataSetResponse fills dataSet and overwrites text through its out argument. The
			// caller therefore gets the parsed text, not the raw reply.
			ParseDataSetResponse(text, ref dataSet, out text);
			return text;
		}

		public static string UpdateLicenseInfoEx(this QlmLicense instance, string webServiceUrl, string eActivationKey, string xmlData, bool historyTable, string filter)
		{
			// The flag picks the server table: true targets "ActivationLog" and false targets
			// "LicenseKeys".
			string arg;
			if (historyTable)
			{
				arg = "ActivationLog";
			}
			else
			{
				arg = "LicenseKeys";
			}
			// qlmVersion is fixed at "6.0.00" here rather than taken from the caller, unlike
			// UpgradeLicense, which forwards its own qlmVersion argument.
			string rawResponse = InvokeWebService(instance, webServiceUrl, "UpdateLicenseInfoEx", new ValueTuple<string, object>[]
			{
				new ValueTuple<string, object>("eActivationKey", eActivationKey),
				new ValueTuple<string, object>("xmlData", xmlData),
				new ValueTuple<string, object>("tableName", arg),
				new ValueTuple<string, object>("filter", filter),
				new ValueTuple<string, object>("qlmVersion", "6.0.00")
			});
			// The data set is parsed into this local and then dropped, so only the parsed text
			// reaches the caller. UpdateLicenseInfoEx2 returns both.
			string text = string.Empty;
			ParseDataSetResponse(rawResponse, ref text, out rawResponse);
			return rawResponse;
		}

		/// <summary>
		/// Builds the same request as UpdateLicenseInfoEx but calls the operation
		/// "UpdateLicenseInfoEx2", and hands the parsed data set back through dataSet.
		/// </summary>
		public static string UpdateLicenseInfoEx2(this QlmLicense instance, string webServiceUrl, string eActivationKey, string xmlData, bool historyTable, string filter, out string dataSet)
		{
			// An out parameter must be assigned before use. Starting it at empty also means
			// ParseDataSetResponse receives an empty string as its ref input.
			dataSet = string.Empty;
			string arg;
			if (historyTable)
			{
				arg = "ActivationLog";
			}
			else
			{
				arg = "LicenseKeys";
			}
			string rawResponse = InvokeWebService(instance, webServiceUrl, "UpdateLicenseInfoEx2", new ValueTuple<string, object>[]
			{
				new ValueTuple<string, object>("eActivationKey", eActivationKey),
				new ValueTuple<string, object>("xmlData", xmlData),
				new ValueTuple<string, object>("tableName", arg),
				new ValueTuple<string, object>("filter", filter),
				new ValueTuple<string, object>("qlmVersion", "6.0.00")
			});
			ParseDataSetResponse(rawResponse, ref dataSet, out rawResponse);
			return rawResponse;
		}

		/// <summary>
		/// Calls the "UpdateLicenseInfoEx" operation with the table pinned to ActivationLog. Unlike
		/// UpdateLicenseInfoEx, it returns the raw reply without running ParseDataSetResponse.
		/// </summary>
		public static string UpdateActivationLogInfo(this QlmLicense instance, string webServiceUrl, string eActivationKey, string computerID, string computerKey, string computerName, string xmlData)
		{
			// The filter is a WHERE clause built from computerID with each single quote doubled,
			// so "ab'c" becomes Where ComputerID='ab''c'. A null computerID gives Where
			// ComputerID='', because the null-conditional yields null and string concatenation
			// treats null as empty.
			List<ValueTuple<string, object>> list = new List<ValueTuple<string, object>>
			{
				new ValueTuple<string, object>("eActivationKey", eActivationKey),
				new ValueTuple<string, object>("xmlData", xmlData),
				new ValueTuple<string, object>("tableName", "ActivationLog"),
				new ValueTuple<string, object>("filter", "Where ComputerID='" + computerID?.Replace("'", "''") + "'"),
				new ValueTuple<string, object>("qlmVersion", "6.0.00")
			};
			string result = InvokeWebService(instance, webServiceUrl, "UpdateLicenseInfoEx", list.ToArray());
			return result;
		}

		/// <summary>
		/// The operation invoked is "UpdateLicenseKey2", not the method's own name. The current and
		/// new keys go as two named pairs.
		/// </summary>
		public static string UpdateLicenseKey(this QlmLicense instance, string webServiceUrl, string eCurrentKey, string eNewKey)
		{
			List<ValueTuple<string, object>> list = new List<ValueTuple<string, object>>();
			list.Add(new ValueTuple<string, object>("eCurrentKey", eCurrentKey));
			list.Add(new ValueTuple<string, object>("eNewKey", eNewKey));
			string result = InvokeWebService(instance, webServiceUrl, "UpdateLicenseKey2", list.ToArray());
			return result;
		}

		/// <summary>
		/// loggingLevel is sent as a boxed int, and no range check happens here.
		/// </summary>
		public static string UpdateLoggingLevel(this QlmLicense instance, string webServiceUrl, int loggingLevel)
		{
			List<ValueTuple<string, object>> list = new List<ValueTuple<string, object>>();
			list.Add(new ValueTuple<string, object>("loggingLevel", loggingLevel));
			string result = InvokeWebService(instance, webServiceUrl, "UpdateLoggingLevel", list.ToArray());
			return result;
		}

		/// <summary>
		/// orderStatus goes as a raw int beside the order ID, so its meaning is set by the service.
		/// </summary>
		public static string UpdateOrderStatus(this QlmLicense instance, string webServiceUrl, string eOrderID, int orderStatus)
		{
			List<ValueTuple<string, object>> list = new List<ValueTuple<string, object>>
			{
				new ValueTuple<string, object>("eOrderID", eOrderID),
				new ValueTuple<string, object>("orderStatus", orderStatus)
			};
			string result = InvokeWebService(instance, webServiceUrl, "UpdateOrderStatus", list.ToArray());
			return result;
		}

		/// <summary>
		/// A null features array is replaced with an empty int array, so the service always
		/// receives an array. The expiry is sent under the key "expiryDate", not "dtExpiry".
		/// </summary>
		public static string UpgradeLicense(this QlmLicense instance, string webServiceUrl, string eActivationKey, int productID, int majorVersion, int minorVersion, string qlmVersion, int[] features, DateTime dtExpiry, int expiryDuration, string comment)
		{
			return InvokeWebService(instance, webServiceUrl, "UpgradeLicense", new ValueTuple<string, object>[]
			{
				new ValueTuple<string, object>("eActivationKey", eActivationKey),
				new ValueTuple<string, object>("productID", productID),
				new ValueTuple<string, object>("majorVersion", majorVersion),
				new ValueTuple<string, object>("minorVersion", minorVersion),
				new ValueTuple<string, object>("qlmVersion", qlmVersion),
				new ValueTuple<string, object>("features", (features != null) ? features : new int[0]),
				new ValueTuple<string, object>("expiryDate", dtExpiry),
				new ValueTuple<string, object>("expiryDuration", expiryDuration),
				new ValueTuple<string, object>("comment", comment)
			});
		}

		/// <summary>
		/// Sends the same nine pairs as UpgradeLicense to "UpgradeLicenseEx", but features is
		/// passed as given, so a null array reaches InvokeWebService as null.
		/// </summary>
		public static string UpgradeLicenseEx(this QlmLicense instance, string webServiceUrl, string eActivationKey, int productID, int majorVersion, int minorVersion, string qlmVersion, int[] features, DateTime dtExpiry, int expiryDuration, string comment)
		{
			List<ValueTuple<string, object>> list = new List<ValueTuple<string, object>>
			{
				new ValueTuple<string, object>("eActivationKey", eActivationKey),
				new ValueTuple<string, object>("productID", productID),
				new ValueTuple<string, object>("majorVersion", majorVersion),
				new ValueTuple<string, object>("minorVersion", minorVersion),
				new ValueTuple<string, object>("qlmVersion", qlmVersion),
				new ValueTuple<string, object>("features", features),
				new ValueTuple<string, object>("expiryDate", dtExpiry),
				new ValueTuple<string, object>("expiryDuration", expiryDuration),
				new ValueTuple<string, object>("comment", comment)
			};
			string result = InvokeWebService(instance, webServiceUrl, "UpgradeLicenseEx", list.ToArray());
			return result;
		}

		/// <summary>
		/// This is not an extension method. It hands the reply to ParseStringResponse with
		/// "ParseUpgradeLicenseResponse" as the tag, and returns that call's bool and both out
		/// values.
		/// </summary>
		public static bool ParseUpgradeLicenseResponse(string response, out string newActivationKey, out string result)
		{
			return ParseStringResponse(response, "ParseUpgradeLicenseResponse", out newActivationKey, out result);
		}

		/// <summary>
		/// Invokes the "CancelMaintenancePlan" operation with eFilter as its only argument, and
		/// returns the reply raw.
		/// </summary>
		public static string CancelMaintenancePlanByFilter(this QlmLicense instance, string webServiceUrl, string eFilter)
		{
			string result = InvokeWebService(instance, webServiceUrl, "CancelMaintenancePlan", new ValueTuple<string, object>[]
			{
				new ValueTuple<string, object>("eFilter", eFilter)
			});
			return result;
		}

		/// <summary>
		/// extendedInformation is passed as an object alongside the key and computer ID. As in
		/// GetServerProperties, both dataSet and the returned text come from ParseDataSetResponse.
		/// </summary>
		public static string GetLicenseKeyInformationEx(this QlmLicense instance, string webServiceUrl, string eActivationKey, string computerID, ExtendedLicenseInformation extendedInformation, ref string dataSet)
		{
			string text = InvokeWebService(instance, webServiceUrl, "GetLicenseKeyInformationEx", new ValueTuple<string, object>[]
			{
				new ValueTuple<string, object>("eActivationKey", eActivationKey),
				new ValueTuple<string, object>("computerID", computerID),
				new ValueTuple<string, object>("extendedInformation", extendedInformation)
			});
			ParseDataSetResponse(text, ref dataSet, out text);
			string result = text;
			return result;
		}

		/// <summary>
		/// Follows the same pattern as GetLicenseKeyInformationEx without the extended-information
		/// pair. The parsed text is returned, and the data set goes back through dataSet.
		/// </summary>
		public static string GetActivationLogLicenseInfo(this QlmLicense instance, string webServiceUrl, string eActivationKey, string computerID, ref string dataSet)
		{
			string text = InvokeWebService(instance, webServiceUrl, "GetActivationLogLicenseInfo", new ValueTuple<string, object>[]
			{
				new ValueTuple<string, object>("eActivationKey", eActivationKey),
				new ValueTuple<string, object>("computerID", computerID)
			});
			ParseDataSetResponse(text, ref dataSet, out text);
			string result = text;
			return result;
		}
	}
}
