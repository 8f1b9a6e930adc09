/*
 * Sends license activation and authorization-code requests to a licensing web service and hands
 * back the raw server reply through an out string. The public overloads fill in defaults such as
 * an empty email, the locally detected computer type, no privacy consent and an incremented
 * activation count, then funnel into a few working methods. Each working method shows the nag
 * dialog, calls ActivateWithWebService, encrypts one argument with the shared communication key,
 * and then uses either a .NET Core extension call or a SOAP client, chosen per URL. A WebException
 * becomes an error response string instead of propagating.
 */
using System;
using System.Net;
using System.Runtime.InteropServices;
using DorveTo.QlmWebService;


namespace DorveTo
{
	public partial class QlmLicense : IQlmLicense, IDisposable
	{
		#region class members

		/// <summary>
		/// Forwards an empty email, so this request carries no user address; ActivateLicenseForUser
		/// then supplies the computer type.
		/// </summary>
		public void ActivateLicenseEx(string webServiceUrl, string activationKey, string computerID, string computerName, string qlmVersion, string userData1, string affiliateID, out string response)
		{
			ActivateLicenseForUser(webServiceUrl, activationKey, string.Empty, computerID, computerName, qlmVersion, userData1, affiliateID, out response);
		}

		/// <summary>
		/// Detects the computer type with GetComputerType and sends privacy consent as false;
		/// ActivateLicenseForUserEx2 then turns the activation-count increment on.
		/// </summary>
		public void ActivateLicenseForUser(string webServiceUrl, string activationKey, string email, string computerID, string computerName, string qlmVersion, string userData1, string affiliateID, out string response)
		{
			EComputerType computerType = GetComputerType();
			ActivateLicenseForUserEx2(webServiceUrl, activationKey, email, computerID, computerName, qlmVersion, userData1, affiliateID, computerType, false, out response);
		}

		/// <summary>
		/// Same chain as ActivateLicenseForUser, except that the caller chooses the computer type
		/// instead of having it detected.
		/// </summary>
		public void ActivateLicenseForUserEx(string webServiceUrl, string activationKey, string email, string computerID, string computerName, string qlmVersion, string userData1, string affiliateID, EComputerType computerType, out string response)
		{
			response = string.Empty;
			ActivateLicenseForUserEx2(webServiceUrl, activationKey, email, computerID, computerName, qlmVersion, userData1, affiliateID, computerType, false, out response);
		}

		/// <summary>
		/// Lets the caller set privacy consent, but always requests an incremented activation
		/// count.
		/// </summary>
		public void ActivateLicenseForUserEx2(string webServiceUrl, string activationKey, string email, string computerID, string computerName, string qlmVersion, string userData1, string affiliateID, EComputerType computerType, bool privacyConsent, out string response)
		{
			response = string.Empty;
			ActivateLicenseForUserEx3(webServiceUrl, activationKey, email, computerID, computerName, qlmVersion, userData1, affiliateID, computerType, privacyConsent, true, out response);
		}

		/// <summary>
		/// Passes an empty enforceProductProperties string, so only ActivateLicenseForUserEx4 can
		/// set that value.
		/// </summary>
		public void ActivateLicenseForUserEx3(string webServiceUrl, string activationKey, string email, string computerID, string computerName, string qlmVersion, string userData1, string affiliateID, EComputerType computerType, bool privacyConsent, bool incrementActivationCount, out string response)
		{
			response = string.Empty;
			ActivateLicenseInternal(webServiceUrl, activationKey, email, computerID, computerName, qlmVersion, userData1, affiliateID, computerType, privacyConsent, incrementActivationCount, string.Empty, out response);
		}

		/// <summary>
		/// Entry point that exposes every option; all arguments reach ActivateLicenseInternal
		/// unchanged.
		/// </summary>
		public void ActivateLicenseForUserEx4(string webServiceUrl, string activationKey, string email, string computerID, string computerName, string qlmVersion, string userData1, string affiliateID, EComputerType computerType, bool privacyConsent, bool incrementActivationCount, string enforceProductProperties, out string response)
		{
			ActivateLicenseInternal(webServiceUrl, activationKey, email, computerID, computerName, qlmVersion, userData1, affiliateID, computerType, privacyConsent, incrementActivationCount, enforceProductProperties, out response);
		}

		/// <summary>
		/// Shared body of the key-based activation overloads. It validates the key, sends it to the
		/// server, and on a reply that ParseResults accepts, runs the follow-up step in
		/// ActivateLicenseIfNeeded.
		/// </summary>
		private void ActivateLicenseInternal(string webServiceUrl, string activationKey, string email, string computerID, string computerName, string qlmVersion, string userData1, string affiliateID, EComputerType computerType, bool privacyConsent, bool incrementActivationCount, string enforceProductProperties, out string response)
		{
			response = string.Empty;
			// A null, empty or whitespace-only key returns an error response before the nag dialog
			// or any network call.
			if (string.IsNullOrWhiteSpace(activationKey))
			{
				response = ConstructErrorResponse(Resources.QlmMsg_ConfigActivationKeyEmpty, null, webServiceUrl);
				return;
			}
			DisplayNagDialog();
			ActivateWithWebService(webServiceUrl);
			try
			{
				// Only the activation key is encrypted; email, computer ID and the other fields
				// are sent as given.
				string encryptedKey = this.wsUtils.EncryptArguments(activationKey, this.wsUtils.CommunicationEncryptionKey, this.encryptionEncoding);
				if (UseNetCoreServer(webServiceUrl))
				{
					// A null application version becomes an empty string here, but the
					// SOAP requests below pass it through unchanged.
					response = QlmLicenseWebServiceExtensions.ActivateKeyForUserEx5(this, GetWebServiceUrl(webServiceUrl), encryptedKey, email, computerID, computerName, ProductID, MajorVersion, MinorVersion, qlmVersion, userData1, affiliateID, (int)computerType, privacyConsent, ApplicationVersion ?? string.Empty, incrementActivationCount, enforceProductProperties);
				}
				else
				{
					// The SOAP path creates a new service client for each call, using this
					// instance's GUID and soap extension setting.
					QlmService qlmService = CreateServiceWithEndpoint(webServiceUrl, GUID, enableSoapExtension);
					try
					{
						// Result blocks the calling thread until the call finishes, and any
						// failure arrives wrapped in an AggregateException.
						response = qlmService.ActivateKeyForUserEx5Async(QlmWebServiceUtils.soapExtension, encryptedKey, email, computerID, computerName, ProductID, MajorVersion, MinorVersion, qlmVersion, userData1, affiliateID, (int)computerType, privacyConsent, ApplicationVersion, incrementActivationCount, enforceProductProperties).Result.response;
					}
					catch (AggregateException ex)
					{
						int hRForException = Marshal.GetHRForException(ex);
						// Only this HRESULT triggers a retry with the older operation. For any
						// other value the exception is not rethrown, and response stays empty.
						if (hRForException == -2146233088)
						{
							try
							{
								// This first fallback drops enforceProductProperties but keeps
								// computer type, consent, application version and the increment
								// flag.
								response = qlmService.ActivateKeyForUserEx4Async(QlmWebServiceUtils.soapExtension, encryptedKey, email, computerID, computerName, ProductID, MajorVersion, MinorVersion, qlmVersion, userData1, affiliateID, (int)computerType, privacyConsent, ApplicationVersion, incrementActivationCount).Result.response;
							}
							catch (AggregateException ex2)
							{
								hRForException = Marshal.GetHRForException(ex2);
								if (hRForException == -2146233088)
								{
									// The last fallback sends only the basic fields, without
									// computer type, consent, application version or the increment
									// flag. An exception here is not caught in this method and
									// reaches the caller.
									response = qlmService.ActivateKeyForUserAsync(QlmWebServiceUtils.soapExtension, encryptedKey, email, computerID, computerName, ProductID, MajorVersion, MinorVersion, qlmVersion, userData1, affiliateID).Result.response;
								}
							}
						}
					}
				}
				ILicenseInfo license = new LicenseInfo();
				string errorMessage = string.Empty;
				// The follow-up step runs only when the reply parses as a success. The parsed
				// license object is not used afterwards in this method.
				if (ParseResults(response, ref license, ref errorMessage))
				{
					// The error text of the follow-up downloads is not read afterwards in this method.
					string offlineData = null;
					ActivateLicenseIfNeeded(webServiceUrl, activationKey, computerID, out offlineData);
				}
			}
			catch (WebException response2)
			{
				// Builds the error reply from the resource message, the exception and the URL, so
				// callers always receive a response string.
				response = ConstructErrorResponse(Resources.tcc, response2, webServiceUrl);
			}
		}

		/// <summary>
		/// Activates by a named field value instead of a key. Only the field name is encrypted.
		/// Unlike key activation, there is no blank-input check, no fallback operation and no
		/// follow-up step after the reply.
		/// </summary>
		public void ActivateLicenseByField(string webServiceUrl, string fieldName, string fieldValue, string email, string computerID, string computerName, string qlmVersion, string userData1, string affiliateID, EComputerType computerType, out string response)
		{
			response = string.Empty;
			DisplayNagDialog();
			ActivateWithWebService(webServiceUrl);
			try
			{
				string encryptedFieldName = this.wsUtils.EncryptArguments(fieldName, this.wsUtils.CommunicationEncryptionKey, this.encryptionEncoding);
				if (UseNetCoreServer(webServiceUrl))
				{
					response = QlmLicenseWebServiceExtensions.ActivateKeyByField(this, GetWebServiceUrl(webServiceUrl), encryptedFieldName, fieldValue, email, computerID, computerName, ProductID, MajorVersion, MinorVersion, qlmVersion, userData1, affiliateID, (int)computerType);
				}
				else
				{
					QlmService qlmService = CreateServiceWithEndpoint(webServiceUrl, GUID, enableSoapExtension);
					response = qlmService.ActivateKeyByFieldAsync(QlmWebServiceUtils.soapExtension, encryptedFieldName, fieldValue, email, computerID, computerName, ProductID, MajorVersion, MinorVersion, qlmVersion, userData1, affiliateID, (int)computerType).Result.response;
				}
			}
			catch (WebException response2)
			{
				response = ConstructErrorResponse(Resources.tcc, response2, webServiceUrl);
			}
		}

		/// <summary>
		/// Asks the server to issue an authorization code for this email and computer. The mobile
		/// number is sent only on the .NET Core path, because the SOAP call omits it.
		/// </summary>
		public void RequestAuthorizationCodeForActivation(string webServiceUrl, string email, string mobile, string computerID, out string response)
		{
			response = string.Empty;
			DisplayNagDialog();
			ActivateWithWebService(webServiceUrl);
			try
			{
				string encryptedEmail = this.wsUtils.EncryptArguments(email, this.wsUtils.CommunicationEncryptionKey, this.encryptionEncoding);
				if (UseNetCoreServer(webServiceUrl))
				{
					response = QlmLicenseWebServiceExtensions.RequestAuthorizationCodeForActivation(this, GetWebServiceUrl(webServiceUrl), encryptedEmail, mobile, computerID, ProductID, MajorVersion, MinorVersion);
				}
				else
				{
					QlmService qlmService = CreateServiceWithEndpoint(webServiceUrl, GUID, enableSoapExtension);
					response = qlmService.RequestAuthorizationCodeForActivationAsync(QlmWebServiceUtils.soapExtension, encryptedEmail, computerID, ProductID, MajorVersion, MinorVersion).Result.response;
				}
			}
			catch (WebException response2)
			{
				response = ConstructErrorResponse(Resources.tcc, response2, webServiceUrl);
			}
		}

		/// <summary>
		/// Adds an identity provider, passed as its integer value, and an access token. Here both
		/// server paths send the mobile number.
		/// </summary>
		public void RequestAuthorizationCodeForActivationEx(string webServiceUrl, string email, string mobile, string computerID, QlmLicense.EAuthProvider authProvider, string accessToken, out string response)
		{
			response = string.Empty;
			DisplayNagDialog();
			ActivateWithWebService(webServiceUrl);
			try
			{
				string encryptedEmail = this.wsUtils.EncryptArguments(email, this.wsUtils.CommunicationEncryptionKey, this.encryptionEncoding);
				if (UseNetCoreServer(webServiceUrl))
				{
					response = QlmLicenseWebServiceExtensions.RequestAuthorizationCodeForActivationEx(this, GetWebServiceUrl(webServiceUrl), encryptedEmail, mobile, computerID, ProductID, MajorVersion, MinorVersion, (int)authProvider, accessToken);
				}
				else
				{
					QlmService qlmService = CreateServiceWithEndpoint(webServiceUrl, GUID, enableSoapExtension);
					response = qlmService.RequestAuthorizationCodeForActivationExAsync(QlmWebServiceUtils.soapExtension, encryptedEmail, mobile, computerID, ProductID, MajorVersion, MinorVersion, (int)authProvider, accessToken).Result.response;
				}
			}
			catch (WebException response2)
			{
				response = ConstructErrorResponse(Resources.tcc, response2, webServiceUrl);
			}
		}

		/// <summary>
		/// Passes an empty email, and ActivateLicenseByAuthorizationCodeEx then adds a fixed true
		/// flag before calling ActivateLicenseByAuthorizationCodeEx2.
		/// </summary>
		public void ActivateLicenseByAuthorizationCode(string webServiceUrl, string authorizationCode, string computerID, string computerName, string qlmVersion, string userData1, string affiliateID, out string response)
		{
			response = string.Empty;
			ActivateLicenseByAuthorizationCodeEx(webServiceUrl, authorizationCode, computerID, computerName, qlmVersion, userData1, affiliateID, string.Empty, out response);
		}

		/// <summary>
		/// Lets the caller supply the email. The trailing flag is always true on this path, so
		/// callers cannot change it here.
		/// </summary>
		public void ActivateLicenseByAuthorizationCodeEx(string webServiceUrl, string authorizationCode, string computerID, string computerName, string qlmVersion, string userData1, string affiliateID, string email, out string response)
		{
			response = string.Empty;
			ActivateLicenseByAuthorizationCodeEx2(webServiceUrl, authorizationCode, computerID, computerName, qlmVersion, userData1, affiliateID, email, true, out response);
		}
#endregion
		/// <summary>The identity provider that issued an access token.</summary>
		public enum EAuthProvider
		{
		}
	}
}
