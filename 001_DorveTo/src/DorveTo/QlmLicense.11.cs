using System;
using System.Net;
using DorveTo.QlmWebService;


namespace DorveTo
{
	public partial class QlmLicense : IQlmLicense, IDisposable
	{
		#region class members

		public void ActivateLicenseEx(string webServiceUrl, string activationKey, string computerID, string computerName, string qlmVersion, string userData1, string affiliateID, out string response)
		{
			// An empty email is passed, so this overload activates without a user address.
			LicenseActivationRunner.ActivateForUser(this, webServiceUrl, activationKey, string.Empty, computerID, computerName, qlmVersion, userData1, affiliateID, out response);
		}

		public void ActivateLicenseForUser(string webServiceUrl, string activationKey, string email, string computerID, string computerName, string qlmVersion, string userData1, string affiliateID, out string response)
		{
			// The computer type is detected locally; the Ex overloads take it from the caller
			// instead.
			QlmLicense.EComputerType computerType = ComputerTypeProvider.GetComputerType(this);
			UserLicenseActivator.Activate(this, webServiceUrl, activationKey, email, computerID, computerName, qlmVersion, userData1, affiliateID, computerType, false, out response);
		}

		public void ActivateLicenseForUserEx(string webServiceUrl, string activationKey, string email, string computerID, string computerName, string qlmVersion, string userData1, string affiliateID, QlmLicense.EComputerType computerType, out string response)
		{
			// Clearing response here is redundant because the callee assigns it as an out
			// parameter. It only documents that a failed call yields empty.
			response = string.Empty;
			UserLicenseActivator.Activate(this, webServiceUrl, activationKey, email, computerID, computerName, qlmVersion, userData1, affiliateID, computerType, false, out response);
		}

		public void ActivateLicenseForUserEx2(string webServiceUrl, string activationKey, string email, string computerID, string computerName, string qlmVersion, string userData1, string affiliateID, QlmLicense.EComputerType computerType, bool privacyConsent, out string response)
		{
			response = string.Empty;
			// Consent is passed through and the trailing true is fixed; Ex3 lets the caller choose
			// the increment flag instead.
			ExtendedActivationRunner.Run(this, webServiceUrl, activationKey, email, computerID, computerName, qlmVersion, userData1, affiliateID, computerType, privacyConsent, true, out response);
		}

		public void ActivateLicenseForUserEx3(string webServiceUrl, string activationKey, string email, string computerID, string computerName, string qlmVersion, string userData1, string affiliateID, QlmLicense.EComputerType computerType, bool privacyConsent, bool incrementActivationCount, out string response)
		{
			response = string.Empty;
			// An empty enforceProductProperties means no product properties are enforced; Ex4 lets
			// the caller supply them.
			ActivationRequestRunner.Run(this, webServiceUrl, activationKey, email, computerID, computerName, qlmVersion, userData1, affiliateID, computerType, privacyConsent, incrementActivationCount, string.Empty, out response);
		}

		public void ActivateLicenseForUserEx4(string webServiceUrl, string activationKey, string email, string computerID, string computerName, string qlmVersion, string userData1, string affiliateID, QlmLicense.EComputerType computerType, bool privacyConsent, bool incrementActivationCount, string enforceProductProperties, out string response)
		{
			ActivationRequestRunner.Run(this, webServiceUrl, activationKey, email, computerID, computerName, qlmVersion, userData1, affiliateID, computerType, privacyConsent, incrementActivationCount, enforceProductProperties, out response);
		}

		/// <summary>
		/// Activation core with up to three SOAP attempts. A blank key returns an error response
		/// before any session or connection setup is done.
		/// </summary>
		private void ActivateLicenseInternal(string webServiceUrl, string activationKey, string email, string computerID, string computerName, string qlmVersion, string userData1, string affiliateID, QlmLicense.EComputerType computerType, bool privacyConsent, bool incrementActivationCount, string enforceProductProperties, out string response)
		{
			response = string.Empty;
			bool flag = StringChecks.IsNullOrWhiteSpace(activationKey);
			if (flag)
			{
				response = ErrorResponseBuilder.BuildWebErrorMessage(this, SingletonHolder067.GetInvalidKeyContext(), null, webServiceUrl);
				return;
			}
			// The session is begun and the connection set up before the try block, so exceptions
			// they throw are not converted into an error response.
			ServiceSessionGuard.BeginLicenseCall(this);
			ServiceUrlConfigurer.EnsureConnected(this, webServiceUrl);
			try
			{
				// The activation key is encoded with the computer key before it is sent, so both
				// the direct call and the SOAP path receive the encoded value, never the raw key.
				string profileName = XmlEncryptor.EncodeActivationKey(this.wsUtils, activationKey, EncryptionKeyProvider.GetComputerKey(this.wsUtils), this.encryptionEncoding);
				// When the URL passes this check, the resolved-URL call is used and the SOAP
				// client is never created; otherwise the SOAP client is created.
				bool flag3 = ServiceReachabilityChecker.IsValidServiceUrl(this, webServiceUrl);
				if (flag3)
				{
					// A null value from ClientInfoProvider2 becomes an empty string here, but the
					// SOAP requests below pass it through unchanged.
					response = ActivationCallBuilder.Activate(this, ServiceUrlResolver.ResolveServiceUrl(this, webServiceUrl), profileName, email, computerID, computerName, ClientInfoFieldOne.GetValue(this), ClientInfoFieldTwo.GetValue(this), ClientInfoFieldThree.GetValue(this), qlmVersion, userData1, affiliateID, (int)computerType, privacyConsent, ClientInfoProvider2.GetValue(this) ?? string.Empty, incrementActivationCount, enforceProductProperties);
				}
				else
				{
					QlmService qlmService = ServiceClientFactory.CreateServiceClient(this, webServiceUrl, SoapExtensionProvider.GetProxyConfig(this), this.enableSoapExtension);
					try
					{
						response = SoapActivationResponseReader.Read(SoapActivationRequestBuilder.Send(qlmService, QlmWebServiceUtils.soapExtension, profileName, email, computerID, computerName, ClientInfoFieldOne.GetValue(this), ClientInfoFieldTwo.GetValue(this), ClientInfoFieldThree.GetValue(this), qlmVersion, userData1, affiliateID, (int)computerType, privacyConsent, ClientInfoProvider2.GetValue(this), incrementActivationCount, enforceProductProperties)).response;
					}
					catch (AggregateException ex)
					{
						int hRForException = SelfHolder507.GetExceptionErrorCode(ex);
						// -2146233088 is the HRESULT of System.Exception (COR_E_EXCEPTION). Only
						// that code triggers the retry with the older request; any other
						// AggregateException is swallowed and leaves response empty.
						bool flag5 = hRForException == -2146233088;
						if (flag5)
						{
							try
							{
								// The first retry sends the same data minus
								// enforceProductProperties, so that value is dropped when this
								// path succeeds.
								response = SoapFallbackResponseReader.Read(SoapFallbackRequestBuilder.Send(qlmService, QlmWebServiceUtils.soapExtension, profileName, email, computerID, computerName, ClientInfoFieldOne.GetValue(this), ClientInfoFieldTwo.GetValue(this), ClientInfoFieldThree.GetValue(this), qlmVersion, userData1, affiliateID, (int)computerType, privacyConsent, ClientInfoProvider2.GetValue(this), incrementActivationCount)).response;
							}
							catch (AggregateException ex2)
							{
								hRForException = SelfHolder507.GetExceptionErrorCode(ex2);
								bool flag6 = hRForException == -2146233088;
								if (flag6)
								{
									// The last retry drops computer type, privacy consent, client
									// info two and the increment flag. A failure here that is not
									// the same HRESULT leaves response empty, and an exception
									// from this call is not caught by the catch blocks above.
									response = SoapAuthCodeResponseReader.Read(SoapAuthCodeRequestBuilder.Send(qlmService, QlmWebServiceUtils.soapExtension, profileName, email, computerID, computerName, ClientInfoFieldOne.GetValue(this), ClientInfoFieldTwo.GetValue(this), ClientInfoFieldThree.GetValue(this), qlmVersion, userData1, affiliateID)).response;
								}
							}
						}
					}
				}
				// Parsing runs on whatever response came back, including an empty one. Local state
				// is only updated when ParseLicenseInfo reports success.
				ILicenseInfo license = LicenseInfoFactory.CreateEmptyLicenseInfo();
				string errorMessage = string.Empty;
				bool flag7 = ResponseResultParser.ParseLicenseInfo(this, response, ref license, ref errorMessage);
				if (flag7)
				{
					// The offline data is passed by ref but is not read afterwards in this method.
					string offlineData = null;
					ActivationStateUpdater.Update(this, webServiceUrl, activationKey, computerID, ref offlineData);
				}
			}
			catch (WebException response2)
			{
				response = ErrorResponseBuilder.BuildWebErrorMessage(this, ErrorContextProvider.GetErrorContext(), response2, webServiceUrl);
			}
		}

		public void ActivateLicenseByField(string webServiceUrl, string fieldName, string fieldValue, string email, string computerID, string computerName, string qlmVersion, string userData1, string affiliateID, QlmLicense.EComputerType computerType, out string response)
		{
			response = string.Empty;
			ServiceSessionGuard.BeginLicenseCall(this);
			ServiceUrlConfigurer.EnsureConnected(this, webServiceUrl);
			try
			{
				// The field name, not the field value, is the encoded value here; fieldValue goes
				// to the server as given. Unlike the key path, there is no blank-input check and
				// no retry.
				string profileName = XmlEncryptor.EncodeActivationKey(this.wsUtils, fieldName, EncryptionKeyProvider.GetComputerKey(this.wsUtils), this.encryptionEncoding);
				bool flag = ServiceReachabilityChecker.IsValidServiceUrl(this, webServiceUrl);
				if (flag)
				{
					response = FieldActivationRunner.Run(this, ServiceUrlResolver.ResolveServiceUrl(this, webServiceUrl), profileName, fieldValue, email, computerID, computerName, ClientInfoFieldOne.GetValue(this), ClientInfoFieldTwo.GetValue(this), ClientInfoFieldThree.GetValue(this), qlmVersion, userData1, affiliateID, (int)computerType);
				}
				else
				{
					QlmService qlmService = ServiceClientFactory.CreateServiceClient(this, webServiceUrl, SoapExtensionProvider.GetProxyConfig(this), this.enableSoapExtension);
					response = SoapComputerResponseReader.Read(SoapComputerRequestBuilder.Send(qlmService, QlmWebServiceUtils.soapExtension, profileName, fieldValue, email, computerID, computerName, ClientInfoFieldOne.GetValue(this), ClientInfoFieldTwo.GetValue(this), ClientInfoFieldThree.GetValue(this), qlmVersion, userData1, affiliateID, (int)computerType)).response;
				}
			}
			catch (WebException response2)
			{
				response = ErrorResponseBuilder.BuildWebErrorMessage(this, ErrorContextProvider.GetErrorContext(), response2, webServiceUrl);
			}
		}

		public void RequestAuthorizationCodeForActivation(string webServiceUrl, string email, string mobile, string computerID, out string response)
		{
			response = string.Empty;
			ServiceSessionGuard.BeginLicenseCall(this);
			ServiceUrlConfigurer.EnsureConnected(this, webServiceUrl);
			try
			{
				// The email is encoded as the profile value. mobile is sent only by the direct
				// call; the SOAP request does not include it.
				string profileName = XmlEncryptor.EncodeActivationKey(this.wsUtils, email, EncryptionKeyProvider.GetComputerKey(this.wsUtils), this.encryptionEncoding);
				bool flag2 = ServiceReachabilityChecker.IsValidServiceUrl(this, webServiceUrl);
				if (flag2)
				{
					response = MobileAuthorizationRequester.Request(this, ServiceUrlResolver.ResolveServiceUrl(this, webServiceUrl), profileName, mobile, computerID, ClientInfoFieldOne.GetValue(this), ClientInfoFieldTwo.GetValue(this), ClientInfoFieldThree.GetValue(this));
				}
				else
				{
					QlmService qlmService = ServiceClientFactory.CreateServiceClient(this, webServiceUrl, SoapExtensionProvider.GetProxyConfig(this), this.enableSoapExtension);
					response = SoapAuthorizationResponseReader.Read(SoapAuthorizationRequestBuilder.Send(qlmService, QlmWebServiceUtils.soapExtension, profileName, computerID, ClientInfoFieldOne.GetValue(this), ClientInfoFieldTwo.GetValue(this), ClientInfoFieldThree.GetValue(this))).response;
				}
			}
			catch (WebException response2)
			{
				response = ErrorResponseBuilder.BuildWebErrorMessage(this, ErrorContextProvider.GetErrorContext(), response2, webServiceUrl);
			}
		}

		public void RequestAuthorizationCodeForActivationEx(string webServiceUrl, string email, string mobile, string computerID, QlmLicense.EAuthProvider authProvider, string accessToken, out string response)
		{
			response = string.Empty;
			ServiceSessionGuard.BeginLicenseCall(this);
			ServiceUrlConfigurer.EnsureConnected(this, webServiceUrl);
			try
			{
				// The email is encoded the same way as in the non-provider request. On both paths
				// the provider is sent as an int, so the enum's numeric values must match what the
				// server expects.
				string profileName = XmlEncryptor.EncodeActivationKey(this.wsUtils, email, EncryptionKeyProvider.GetComputerKey(this.wsUtils), this.encryptionEncoding);
				bool flag2 = ServiceReachabilityChecker.IsValidServiceUrl(this, webServiceUrl);
				if (flag2)
				{
					response = ProviderAuthorizationRequester.Request(this, ServiceUrlResolver.ResolveServiceUrl(this, webServiceUrl), profileName, mobile, computerID, ClientInfoFieldOne.GetValue(this), ClientInfoFieldTwo.GetValue(this), ClientInfoFieldThree.GetValue(this), (int)authProvider, accessToken);
				}
				else
				{
					QlmService qlmService = ServiceClientFactory.CreateServiceClient(this, webServiceUrl, SoapExtensionProvider.GetProxyConfig(this), this.enableSoapExtension);
					response = SoapProviderResponseReader.Read(SoapProviderRequestBuilder.Send(qlmService, QlmWebServiceUtils.soapExtension, profileName, mobile, computerID, ClientInfoFieldOne.GetValue(this), ClientInfoFieldTwo.GetValue(this), ClientInfoFieldThree.GetValue(this), (int)authProvider, accessToken)).response;
				}
			}
			catch (WebException response2)
			{
				response = ErrorResponseBuilder.BuildWebErrorMessage(this, ErrorContextProvider.GetErrorContext(), response2, webServiceUrl);
			}
		}

		public void ActivateLicenseByAuthorizationCode(string webServiceUrl, string authorizationCode, string computerID, string computerName, string qlmVersion, string userData1, string affiliateID, out string response)
		{
			response = string.Empty;
			// The empty trailing argument stands in for the email that the Ex overload supplies.
			AuthorizationCodeActivator.Activate(this, webServiceUrl, authorizationCode, computerID, computerName, qlmVersion, userData1, affiliateID, string.Empty, out response);
		}

		public void ActivateLicenseByAuthorizationCodeEx(string webServiceUrl, string authorizationCode, string computerID, string computerName, string qlmVersion, string userData1, string affiliateID, string email, out string response)
		{
			response = string.Empty;
			// The trailing true is fixed here and cannot be changed by callers of this overload.
			EmailAuthorizationActivator.Activate(this, webServiceUrl, authorizationCode, computerID, computerName, qlmVersion, userData1, affiliateID, email, true, out response);
		}
#endregion
	}
}
