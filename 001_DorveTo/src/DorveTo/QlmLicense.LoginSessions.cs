/*
 * Client-side login, mobile session and server licence checks against a licensing web service.
 * Each public call encrypts the password with the shared communication key, then sends the request
 * either through the QlmLicenseWebServiceExtensions helpers or through a service endpoint, chosen
 * by UseNetCoreServer. A WebException is turned into an error response rather than thrown, so
 * ParseResults always receives something to interpret. ExtractXmlValue pulls a session token out
 * of a successful reply, and the Parse*Result helpers read single typed values from a Results
 * document.
 */
namespace DorveTo;

using System;
using System.Xml;
using System.Net;

public partial class QlmLicense : IQlmLicense, IDisposable
{
	/// <summary>
	/// Verifies once per instance that the server holds a valid licence key, caching success in
	/// serverLicenseValid. Any failure throws QLMException rather than returning a flag.
	/// </summary>
	internal void CheckServerLicense(string webServiceUrl, ref string response)
	{
		if (serverLicenseValid)
			return;

		var serverLicenseKey = string.Empty;

		// A WebException only fills response. serverLicenseKey then stays empty, so the check
		// below still throws. Other exceptions propagate unchanged.
		try
		{
			response = string.Empty;
			var dbVersion = string.Empty;
			var productVersion = string.Empty;
			var dateLastProductUpdate = DateTime.MinValue;
			var dateLastAffiliatesUpdate = DateTime.MinValue;
			var licensePortalKey = string.Empty;
			var webServiceVersion = string.Empty;

			if (UseNetCoreServer(webServiceUrl))
			{
				QlmLicenseWebServiceExtensions.GetServerInfoEx2(this, GetWebServiceUrl(webServiceUrl), string.Empty,
					ref dbVersion,
					ref productVersion,
					ref dateLastProductUpdate,
					ref dateLastAffiliatesUpdate,
					ref serverLicenseKey,
					ref licensePortalKey,
					ref webServiceVersion);
			}
			else
			{
				var licensingService = CreateServiceWithEndpoint(webServiceUrl, GUID, enableSoapExtension);

				// Only serverLicenseKey is read back from this reply. The other values are sent
				// empty and their returned values are ignored.
				var getLicenseInfo_in = new QlmAspService.GetServerInfoEx2Request(QlmWebServiceUtils.soapExtension, string.Empty,
					dbVersion, productVersion, dateLastProductUpdate, dateLastAffiliatesUpdate,
					serverLicenseKey, licensePortalKey, webServiceVersion);

				QlmAspService.GetServerInfoEx2Response getLicenseInfo_out = licensingService.GetServerInfoEx2Async(getLicenseInfo_in).Result;

				serverLicenseKey = getLicenseInfo_out.serverLicenseKey;
			}
		}
		catch (WebException webEx)
		{
			response = ConstructErrorResponse(Resources.tcc, webEx, webServiceUrl);
		}

		// Covers both an unreachable server and a server that returned no key.
		if (string.IsNullOrWhiteSpace(serverLicenseKey))
			throw new QLMException("Invalid server for use of product. The server is not registered with Bratelor.");

		var license = new QLM.Internal.LicenseCheck();
		var computerKey = string.Empty;
		var needsActivation = false;
		// The key is bound as user-defined with no computer key, so only the key itself is
		// validated.
		var verifyResult =
			license.ValidateLicense(serverLicenseKey, string.Empty, ref computerKey, ELicenseBinding.UserDefined, ref needsActivation, ref response);

		// A key that fails validation but only needs activation is still accepted as a registered
		// server.
		if (!verifyResult && !needsActivation)
		{
			throw new QLMException(string.Concat("Invalid server for use of product. Server is not registered with Bratelor. Error: ", response));
		}

		serverLicenseValid = true;
	}

	/// <summary>
	/// Returns whatever ParseResults decides about the reply. The parsed licence info is not kept,
	/// and only errorMessage carries details back to the caller.
	/// </summary>
	public bool Login(string webServiceUrl, string user, string pwd, out string errorMessage)
	{
		ILicenseInfo licInfo;
		errorMessage = string.Empty;
		var response = string.Empty;
		try
		{
			var webServicePwdEncrypted = wsUtils.EncryptArguments(pwd, wsUtils.CommunicationEncryptionKey, encryptionEncoding);

			if (UseNetCoreServer(webServiceUrl))
			{
				response = QlmLicenseWebServiceExtensions.LogIn(this, GetWebServiceUrl(webServiceUrl), user, webServicePwdEncrypted);
			}
			else
			{
				var service = CreateServiceWithEndpoint(webServiceUrl, GUID, enableSoapExtension);
				response = service.LoginAsync(user, webServicePwdEncrypted).Result;
			}
		}
		catch (WebException webEx)
		{
			response = ConstructErrorResponse(Resources.tcc, webEx, webServiceUrl);
		}

		licInfo = new LicenseInfo();
		if (!ParseResults(response, ref licInfo, ref errorMessage))
			return false;

		var ret = true;
		return ret;
	}

	/// <summary>
	/// On success, sessionToken holds the token read from the reply. On failure, errorCode carries
	/// the server's code, or UnknownError when nothing came back.
	/// </summary>
	public bool MobileAppLogin(string webServiceUrl, string user, string pwd, string deviceId, string deviceName, bool forceLogin, out string sessionToken, out string errorMessage, out EServerErrorCode errorCode)
	{
		var response = string.Empty;
		sessionToken = string.Empty;
		errorMessage = string.Empty;
		errorCode = EServerErrorCode.NoError;

		try
		{
			var webServicePwdEncrypted = wsUtils.EncryptArguments(pwd, wsUtils.CommunicationEncryptionKey, encryptionEncoding);

			if (UseNetCoreServer(webServiceUrl))
			{
				response = QlmLicenseWebServiceExtensions.MobileAppLogin(this, GetWebServiceUrl(webServiceUrl), user, webServicePwdEncrypted, deviceId, deviceName, forceLogin, ref sessionToken);
			}
			else
			{
				var service = CreateServiceWithEndpoint(webServiceUrl, GUID, enableSoapExtension);
				response = service.MobileAppLoginAsync(user, webServicePwdEncrypted,
					deviceId, deviceName, forceLogin).Result;
			}

		}
		catch (WebException webEx)
		{
			response = ConstructErrorResponse(Resources.tcc, webEx, webServiceUrl);
		}

		// An empty reply is reported without parsing, and errorMessage stays empty.
		if (string.IsNullOrEmpty(response))
			errorCode = EServerErrorCode.UnknownError;
		else
		{
			ILicenseInfo licInfo = new LicenseInfo();
			if (ParseResults(response, ref licInfo, ref errorMessage))
			{
				sessionToken = ExtractXmlValue(response);
				return true;
			}
			errorCode = licInfo.ServerErrorCode;
		}

		return false;
	}

	/// <summary>
	/// Verifies an existing device session. On success, sessionToken is replaced by the value
	/// extracted from the reply, which is null if the reply has no token.
	/// </summary>
	public bool MobileAppVerifySession(string webServiceUrl, string user, string pwd, string deviceId, string deviceName, out string sessionToken, out string errorMessage, out EServerErrorCode errorCode)
	{
		var response = string.Empty;
		errorMessage = string.Empty;
		errorCode = EServerErrorCode.NoError;
		sessionToken = string.Empty;

		try
		{
			var webServicePwdEncrypted = wsUtils.EncryptArguments(pwd, wsUtils.CommunicationEncryptionKey, encryptionEncoding);
			if (UseNetCoreServer(webServiceUrl))
			{
				response = QlmLicenseWebServiceExtensions.MobileAppVerifySessionEx(this, GetWebServiceUrl(webServiceUrl), user, webServicePwdEncrypted, deviceId, deviceName, ref sessionToken);
			}
			else
			{
				var service = CreateServiceWithEndpoint(webServiceUrl, GUID, enableSoapExtension);
				response = service.MobileAppVerifySessionAsync(user,
					webServicePwdEncrypted, deviceId, deviceName).Result;
			}
		}
		catch (WebException webEx)
		{
			response = ConstructErrorResponse(Resources.tcc, webEx, webServiceUrl);
		}

		ILicenseInfo licInfo = new LicenseInfo();
		if (ParseResults(response, ref licInfo, ref errorMessage))
		{
			sessionToken = ExtractXmlValue(response);
			return true;
		}
		errorCode = licInfo.ServerErrorCode;

		return false;
	}

	/// <summary>
	/// Returns null for empty input, unparseable XML or a reply without a token.
	/// </summary>
	private static string ExtractXmlValue(string xml)
	{
		if (string.IsNullOrEmpty(xml))
		{
			return default;
		}

		// Drops any text before the first '<' so that a prefixed reply still parses. For example,
		// "OK<Results/>" becomes "<Results/>". An index of 0 or -1 leaves the string as it is.
		var startIndex = xml.IndexOf('<');
		if (startIndex > 0)
			xml = xml.Substring(startIndex);
		try
		{
			var xmlDoc = System.Xml.Linq.XDocument.Parse(xml);
			var identification = xmlDoc.Root.Element("Result");
			// The first choice is the resultDetails attribute of a Result child. If that is blank,
			// the code falls back to a sessionId attribute on the root element.
			string sessionId = identification?.Attribute("resultDetails")?.Value;
			if (string.IsNullOrWhiteSpace(sessionId))
			{
				sessionId = xmlDoc.Root?.Attribute("sessionId")?.Value.Trim();
			}
			return string.IsNullOrEmpty(sessionId) ? default : sessionId;
		}
		catch (System.Xml.XmlException)
		{
			return default(string);
		}
	}

	/// <summary>
	/// Logs out the device session. The encrypted value of user is sent in the second argument
	/// position. On failure, errorCode takes the server's code from the parsed reply.
	/// </summary>
	public bool MobileAppLogout(string webServiceUrl, string user, string deviceId, string sessionToken, out string errorMessage, out EServerErrorCode errorCode)
	{
		var response = string.Empty;
		errorMessage = string.Empty;
		errorCode = EServerErrorCode.NoError;

		ILicenseInfo licInfo;
		try
		{
			var pwd = wsUtils.EncryptArguments(user, wsUtils.CommunicationEncryptionKey, encryptionEncoding);
			if (UseNetCoreServer(webServiceUrl))
			{
				response = QlmLicenseWebServiceExtensions.MobileAppLogout(this, GetWebServiceUrl(webServiceUrl), pwd, deviceId, sessionToken);
			}
			else
			{
				var service = CreateServiceWithEndpoint(webServiceUrl, GUID, enableSoapExtension);
				response = service.MobileAppLogoutAsync(pwd, deviceId, sessionToken).Result;
			}
		}
		catch (WebException webEx)
		{
			response = ConstructErrorResponse(Resources.tcc, webEx, webServiceUrl);
		}

		var ret = false;
		licInfo = new LicenseInfo();
		if (ParseResults(response, ref licInfo, ref errorMessage))
		{
			ret = true;
		}
		else
		{
			errorCode = licInfo.ServerErrorCode;
		}

		return ret;
	}

	/// <summary>
	/// Reads one boolean child of the /Results root and returns defaultValue when the input is
	/// blank, is not XML, has no Results root, lacks the tag or holds text that bool.Parse rejects.
	/// For example, "&lt;Results&gt;&lt;Ok&gt;True&lt;/Ok&gt;&lt;/Results&gt;" with tag "Ok" gives
	/// true, while "yes" gives defaultValue.
	/// </summary>
	protected bool ParseBooleanResult(string results, string tag, bool defaultValue, out string errorMsg)
	{
		var ret = defaultValue;
		errorMsg = string.Empty;
		if (!string.IsNullOrWhiteSpace(results))
		{
			try
			{
				var doc = new XmlDocument();
				// Clearing the resolver stops LoadXml from fetching external DTDs or entities.
				doc.XmlResolver = null;
				doc.LoadXml(results);

				XmlNode? resultsElement = doc.SelectSingleNode("/Results");

				var ok = resultsElement is not null;
				if (ok)
				{
					// errorMsg is filled whenever a Results root exists, even when the requested
					// tag is missing.
					var errEl = resultsElement.SelectSingleNode("ErrorMessage");
					errorMsg = errEl?.InnerText ?? string.Empty;
				}

				var err = resultsElement?.SelectSingleNode(tag);

				if (err != null)
				{
					try
					{
						ret = bool.Parse(err.InnerText);
					}
					catch
					{
					}
				}
			}
			catch
			{
			}
		}
		return ret;
	}

	/// <summary>
	/// Same lookup as ParseBooleanResult but parsed with int.Parse. For example,
	/// "&lt;Results&gt;&lt;Count&gt;42&lt;/Count&gt;&lt;/Results&gt;" with tag "Count" gives 42,
	/// while "4x" or a value beyond Int32 range falls back to defaultValue.
	/// </summary>
	protected int ParseIntResult(string results, string tag, int defaultValue, out string errorMsg)
	{
		var ret = defaultValue;
		errorMsg = string.Empty;
		if (!string.IsNullOrWhiteSpace(results))
		{
			try
			{
				var doc = new XmlDocument();
				doc.XmlResolver = null;
				doc.LoadXml(results);

				XmlNode? resultsElement = doc.SelectSingleNode("/Results");

				var ok = resultsElement is not null;
				if (ok)
				{
					var errEl = resultsElement.SelectSingleNode("ErrorMessage");
					errorMsg = errEl?.InnerText ?? string.Empty;
				}

				var err = resultsElement?.SelectSingleNode(tag);

				if (err != null)
				{
					try
					{
						ret = int.Parse(err.InnerText);
					}
					catch
					{
					}
				}
			}
			catch
			{
			}
		}
		return ret;
	}
}
