using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Net;
using System.Net.NetworkInformation;
using System.Security;
using System.Windows.Forms;
using Microsoft.Win32;

namespace DorveTo
{
	public partial class QlmLicense : IQlmLicense, IDisposable
	{
		#region IQlmLicense Members

		/// <summary>
		/// Downloads the user accounts.
		/// </summary>
		/// <param name="webServiceUrl">The web service URL.</param>
		/// <param name="dataSet">The data set.</param>
		/// <param name="response">The response.</param>
		public void DownloadUserAccounts(string webServiceUrl, ref string dataSet, out string response)
		{
			// The method name is sent encrypted, presumably as a token the server checks, before
			// the download is authorised.
			string methodName = QlmBase.constDownloadAccountsMethod;

			DorveTo.QlmWebService.QlmService webservice = null;

			DorveTo.QlmAspService.DownloadUserAccountsRequest downloadAccountsRequest = null;
			DorveTo.QlmAspService.DownloadUserAccountsResponse downloadAccountsResponse = null;

			string encryptedMethodName;

			response = string.Empty;

			// Every method in this region opens with these two calls before any encryption or
			// network access.
			DisplayNagDialog();
			ActivateWithWebService(webServiceUrl);


			// This runs outside the try, so an exception from encryption reaches the caller with
			// response still empty.
			encryptedMethodName = wsUtils.EncryptArguments(methodName, wsUtils.AdminEncryptionKey, encryptionEncoding);


			try
			{

				if (UseNetCoreServer(webServiceUrl))
				{
					// The REST path fills dataSet by reference, as the SOAP path does below.
					response = QlmLicenseWebServiceExtensions.DownloadUserAccounts(this, GetWebServiceUrl(webServiceUrl), encryptedMethodName, ref dataSet);
				}
				else
				{
					webservice = CreateServiceWithEndpoint(webServiceUrl, GUID, enableSoapExtension);
					downloadAccountsRequest = new DorveTo.QlmAspService.DownloadUserAccountsRequest(QlmWebServiceUtils.soapExtension, encryptedMethodName);
					downloadAccountsResponse = webservice.DownloadUserAccountsAsync(downloadAccountsRequest).Result;

					response = downloadAccountsResponse.result;
					// dataSet is assigned only when the call returns without throwing.
					dataSet = downloadAccountsResponse.eDataSet;
				}
			}
			catch (WebException webEx)
			{
				response = ConstructErrorResponse(Resources.tcc, webEx, webServiceUrl);
				// The early return leaves dataSet untouched; this method has no finally block and
				// never parses the response as a success or failure.
				return;
			}
		}

		/// <summary>
		/// Gets the vendor ID.
		/// </summary>
		/// <param name="webServiceUrl">The web service URL.</param>
		/// <param name="user">The user.</param>
		/// <param name="response">The response.</param>
		/// <returns></returns>
		public string GetVendorID(string webServiceUrl, string user, out string response)
		{
			string vendorKey = string.Empty;

			DorveTo.QlmWebService.QlmService webservice = null;

			ILicenseInfo licenseInfo;
			bool success;

			response = string.Empty;

			DisplayNagDialog();
			ActivateWithWebService(webServiceUrl);

			try
			{
				if (UseNetCoreServer(webServiceUrl))
				{
					// The user value is sent unencrypted on both paths, unlike the other lookups
					// in this class.
					response = QlmLicenseWebServiceExtensions.GetVendorID(this, GetWebServiceUrl(webServiceUrl), user);
				}
				else
				{
					webservice = CreateServiceWithEndpoint(webServiceUrl, GUID, enableSoapExtension);

					response = webservice.GetVendorIDAsync(QlmWebServiceUtils.soapExtension, user).Result.result;
				}
			}
			catch (WebException webEx)
			{
				response = ConstructErrorResponse(Resources.tcc, webEx, webServiceUrl);
			}
			finally
			{
				// The finally block always parses the response, so an error text from
				// ConstructErrorResponse goes through ParseResults and yields an empty vendor ID
				// rather than an exception.
				licenseInfo = new LicenseInfo();
				success = ParseResults(response, ref licenseInfo, ref vendorKey);
			}

			// Callers get an empty string on any failure, so an empty result cannot be told apart
			// from a server that returned no vendor key; inspect response for the reason.
			return success ? vendorKey : string.Empty;
		}


		/// <summary>
		/// Gets the activation key from order ID.
		/// </summary>
		/// <param name="webServiceUrl">The web service URL.</param>
		/// <param name="orderID">The order ID.</param>
		/// <param name="response">The response.</param>
		/// <returns></returns>
		public string GetActivationKeyFromOrderID(string webServiceUrl, string orderID, out string response)
		{
			string responseData = string.Empty;

			string encryptedOrderID = string.Empty;

			DorveTo.QlmWebService.QlmService webservice = null;

			ILicenseInfo licenseInfo;
			bool success;

			response = string.Empty;

			DisplayNagDialog();
			ActivateWithWebService(webServiceUrl);

			try
			{
				// Order IDs use AdminEncryptionKey, while user data and legacy keys use
				// CommunicationEncryptionKey; the server must decrypt each with the matching key.
				encryptedOrderID = wsUtils.EncryptArguments(orderID, wsUtils.AdminEncryptionKey, encryptionEncoding);

				if (UseNetCoreServer(webServiceUrl))
				{
					response = QlmLicenseWebServiceExtensions.GetActivationKeyFromOrder(this, GetWebServiceUrl(webServiceUrl), encryptedOrderID);
				}
				else
				{
					webservice = CreateServiceWithEndpoint(webServiceUrl, GUID, enableSoapExtension);

					response = webservice.GetActivationKeyFromOrderAsync(QlmWebServiceUtils.soapExtension, encryptedOrderID).Result.response;
				}

			}
			catch (WebException webEx)
			{
				response = ConstructErrorResponse(Resources.tcc, webEx, webServiceUrl);
			}
			finally
			{
				licenseInfo = new LicenseInfo();
				success = ParseResults(response, ref licenseInfo, ref responseData);
			}

			return success ? responseData : string.Empty;
		}


		/// <summary>
		/// Gets the activation key from user data.
		/// </summary>
		/// <param name="webServiceUrl">The web service URL.</param>
		/// <param name="userData">The user data.</param>
		/// <param name="response">The response.</param>
		/// <returns></returns>
		public string GetActivationKeyFromUserData(string webServiceUrl, string userData, out string response)
		{
			string responseData = string.Empty;

			string encryptedUserData = string.Empty;


			DorveTo.QlmWebService.QlmService webservice = null;

			ILicenseInfo licenseInfo;
			bool success;

			response = string.Empty;

			DisplayNagDialog();
			ActivateWithWebService(webServiceUrl);

			try
			{
				// The same key as for legacy keys is used here, so both lookups share one
				// server-side decryption path.
				encryptedUserData = wsUtils.EncryptArguments(userData, wsUtils.CommunicationEncryptionKey, encryptionEncoding);

				if (UseNetCoreServer(webServiceUrl))
				{
					response = QlmLicenseWebServiceExtensions.GetActivationKeyFromUserData(this, GetWebServiceUrl(webServiceUrl), encryptedUserData);
				}
				else
				{
					webservice = CreateServiceWithEndpoint(webServiceUrl, GUID, enableSoapExtension);

					response = webservice.GetActivationKeyFromUserDataAsync(QlmWebServiceUtils.soapExtension, encryptedUserData).Result.response;
				}

			}
			catch (WebException webEx)
			{
				response = ConstructErrorResponse(Resources.tcc, webEx, webServiceUrl);
			}
			finally
			{
				licenseInfo = new LicenseInfo();
				success = ParseResults(response, ref licenseInfo, ref responseData);
			}

			return success ? responseData : string.Empty;
		}


		/// <summary>
		/// Gets the activation key from legacy key.
		/// </summary>
		/// <param name="webServiceUrl">The web service URL.</param>
		/// <param name="legacyKey">The legacy key.</param>
		/// <param name="response">The response.</param>
		/// <returns></returns>
		public string GetActivationKeyFromLegacyKey(string webServiceUrl, string legacyKey, out string response)
		{
			string responseData = string.Empty;

			string encryptedLegacyKey = string.Empty;

			DorveTo.QlmWebService.QlmService webservice = null;

			ILicenseInfo licenseInfo;
			bool success;

			response = string.Empty;

			DisplayNagDialog();
			ActivateWithWebService(webServiceUrl);

			try
			{
				encryptedLegacyKey = wsUtils.EncryptArguments(legacyKey, wsUtils.CommunicationEncryptionKey, encryptionEncoding);

				if (UseNetCoreServer(webServiceUrl))
				{
					response = QlmLicenseWebServiceExtensions.GetActivationKeyFromLegacyKey(this, GetWebServiceUrl(webServiceUrl), encryptedLegacyKey);
				}
				else
				{
					webservice = CreateServiceWithEndpoint(webServiceUrl, GUID, enableSoapExtension);

					response = webservice.GetActivationKeyFromLegacyKeyAsync(QlmWebServiceUtils.soapExtension, encryptedLegacyKey).Result.response;
				}

			}
			catch (WebException webEx)
			{
				response = ConstructErrorResponse(Resources.tcc, webEx, webServiceUrl);
			}
			finally
			{
				licenseInfo = new LicenseInfo();
				success = ParseResults(response, ref licenseInfo, ref responseData);
			}

			return success ? responseData : string.Empty;
		}


		/// <summary>
		/// Checks whether the server uses the admin encryption.
		/// </summary>
		/// <param name="webServiceUrl">The web service URL.</param>
		/// <param name="methodName">Name of the method.</param>
		/// <param name="response">The response.</param>
		/// <returns></returns>
		public bool UsesAdminEncryption(string webServiceUrl, string methodName, out string response)
		{
			DorveTo.QlmWebService.QlmService webservice = null;
			string resultsStr = string.Empty;

			ILicenseInfo licenseInfo;
			bool success;
			bool result;

			response = string.Empty;

			DisplayNagDialog();
			ActivateWithWebService(webServiceUrl);

			string encryptedMethodName;

			try
			{
				// Unlike DownloadUserAccounts, the encryption here sits inside the try, but only a
				// WebException is caught, so other failures still propagate after the finally
				// block.
				encryptedMethodName = wsUtils.EncryptArguments(methodName, wsUtils.AdminEncryptionKey, encryptionEncoding);

				if (UseNetCoreServer(webServiceUrl))
				{
					response = QlmLicenseWebServiceExtensions.UsesAdminEncryption(this, GetWebServiceUrl(webServiceUrl), encryptedMethodName);
				}
				else
				{
					webservice = CreateServiceWithEndpoint(webServiceUrl, GUID, enableSoapExtension);

					// The reply field is named results here, not result or response as in the
					// other calls.
					response = webservice.UsesAdminEncryptionAsync(QlmWebServiceUtils.soapExtension, encryptedMethodName).Result.results;
				}

			}
			catch (WebException webEx)
			{
				response = ConstructErrorResponse(Resources.tcc, webEx, webServiceUrl);
			}
			finally
			{
				licenseInfo = new LicenseInfo();
				// resultsStr is only meaningful when success is true; otherwise it is ignored by
				// the fallback below.
				success = ParseResults(response, ref licenseInfo, ref resultsStr);
			}

			// If the reply cannot be parsed as a success, including a transport failure, the
			// server is assumed to use admin encryption, so this returns true rather than false.
			result = success ? licenseInfo.UsesAdminEncryption : true;

			return result;
		}

		/// <summary>
		/// Downloads the e-commerce providers.
		/// </summary>
		/// <param name="webServiceUrl">The web service URL.</param>
		/// <param name="dataSet">The data set.</param>
		/// <param name="response">The response.</param>
		public void DownloadECommerceProviders(string webServiceUrl, ref string dataSet, out string response)
		{
			string methodName = QlmBase.constDownloadECommerceProvidersMethod;

			DorveTo.QlmWebService.QlmService webservice = null;

			DorveTo.QlmAspService.DownloadECommerceProvidersRequest downloadRequest = null;
			DorveTo.QlmAspService.DownloadECommerceProvidersResponse downloadResponse = null;

			string encryptedMethodName;

			response = string.Empty;

			DisplayNagDialog();
			ActivateWithWebService(webServiceUrl);

			string eProvidersXmlStr = string.Empty;

			try
			{
				encryptedMethodName = wsUtils.EncryptArguments(methodName, wsUtils.AdminEncryptionKey, encryptionEncoding);

				if (UseNetCoreServer(webServiceUrl))
				{
					// The admin call fills eProvidersXmlStr by reference, so both branches leave
					// encrypted XML in the same variable for the decryption below.
					response = QlmLicenseWebServiceExtensions.DownloadECommerceProviders(this, GetWebServiceUrl(webServiceUrl), encryptedMethodName, ref eProvidersXmlStr);
				}
				else
				{
					webservice = CreateServiceWithEndpoint(webServiceUrl, GUID, enableSoapExtension);

					// An empty string is passed as the initial provider XML; the server supplies
					// the content in the response.
					downloadRequest = new DorveTo.QlmAspService.DownloadECommerceProvidersRequest(QlmWebServiceUtils.soapExtension, encryptedMethodName, string.Empty);

					downloadResponse = webservice.DownloadECommerceProvidersAsync(downloadRequest).Result;

					response = downloadResponse.result;
					eProvidersXmlStr = downloadResponse.eProvidersXml;
				}
			}
			catch (WebException webEx)
			{
				response = ConstructErrorResponse(Resources.tcc, webEx, webServiceUrl);
				// Returning here skips decryption, so dataSet keeps its incoming value after a
				// transport error.
				return;
			}

			string errorMsg = string.Empty;

			// Decryption uses AdminEncryptionKey, the same key UploadComputerProperties uses for its
			// payload. errorMsg is collected but not surfaced, so a decryption failure shows only
			// through the content of dataSet.
			wsUtils.DecryptDataSet(eProvidersXmlStr, wsUtils.AdminEncryptionKey, encryptionEncoding, ref dataSet, ref errorMsg);
		}

		/// <summary>
		/// Uploads QLM_AFFILIATES Xml.
		/// </summary>
		/// <param name="webServiceUrl">The web service URL.</param>
		/// <param name="affiliatesXml">The affiliates XML.</param>
		/// <param name="lastAffiliateUpdate">The last affiliate update.</param>
		/// <param name="output">The output.</param>
		/// <returns></returns>
		public bool UploadAffiliates(string webServiceUrl, string affiliatesXml, DateTime lastAffiliateUpdate, out string output)
		{
			string logResponse = string.Empty;

			DorveTo.QlmWebService.QlmService webservice = null;

			ILicenseInfo licenseInfo;
			bool success;

			output = string.Empty;

			DisplayNagDialog();
			ActivateWithWebService(webServiceUrl);

			try
			{
				// Affiliate XML is encrypted with the service key, the same way method names are.
				string encryptedAffiliatesXml = wsUtils.EncryptArguments(affiliatesXml, wsUtils.AdminEncryptionKey, encryptionEncoding);

				if (UseNetCoreServer(webServiceUrl))
				{
					// lastAffiliateUpdate is passed as a DateTime, not encrypted, on both paths.
					logResponse = QlmLicenseWebServiceExtensions.UploadAffiliates(this, GetWebServiceUrl(webServiceUrl), encryptedAffiliatesXml, lastAffiliateUpdate);
				}
				else
				{
					webservice = CreateServiceWithEndpoint(webServiceUrl, GUID, enableSoapExtension);

					logResponse = webservice.UploadAffiliatesAsync(QlmWebServiceUtils.soapExtension, encryptedAffiliatesXml, lastAffiliateUpdate).Result.result;
				}
			}
			catch (WebException webEx)
			{
				logResponse = ConstructErrorResponse(Resources.tcc, webEx, webServiceUrl);
			}
			finally
			{
				licenseInfo = new LicenseInfo();
				success = ParseResults(logResponse, ref licenseInfo, ref output);
			}


			// The result mirrors ParseResults; output holds the parsed server text, or the error
			// text on failure.
			return success;

		}


		/// <summary>
		/// Uploads the computer properties.
		/// </summary>
		/// <param name="webServiceUrl">The web service URL.</param>
		/// <param name="propertiesXml">The properties XML.</param>
		/// <param name="message">The message.</param>
		/// <returns></returns>
		public bool UploadComputerProperties(string webServiceUrl, string propertiesXml, out string message)
		{
			string logResponse = string.Empty;

			ILicenseInfo licenseInfo;
			bool success;

			message = string.Empty;

			DisplayNagDialog();
			ActivateWithWebService(webServiceUrl);

			try
			{
				string encryptedPropertiesXml = wsUtils.EncryptArguments(propertiesXml, wsUtils.AdminEncryptionKey, encryptionEncoding);

				if (UseNetCoreServer(webServiceUrl))
				{
					logResponse = QlmLicenseWebServiceExtensions.UploadComputerProperties(this, GetWebServiceUrl(webServiceUrl), encryptedPropertiesXml);
				}
				else
				{
					var webservice = CreateServiceWithEndpoint(webServiceUrl, GUID, enableSoapExtension);
					try
					{
						logResponse = webservice.UploadComputerPropertiesAsync(QlmWebServiceUtils.soapExtension, encryptedPropertiesXml).Result.result;
					}
					catch (AggregateException ae)
					{
						// Only an AggregateException with this HResult is turned into a response
						// message; any other one is rethrown and leaves this method once the
						// finally block has run.
						int hr = ae.HResult;
						if (hr ==
							-2146233088)
							logResponse = ae.Message;
						else
							throw ae;
					}
				}
			}
			catch (WebException webEx)
			{
				logResponse = ConstructErrorResponse(Resources.tcc, webEx, webServiceUrl);
			}
			finally
			{
				// This runs on every path, including the rethrow above, so message is filled
				// before any exception propagates.
				licenseInfo = new LicenseInfo();
				success = ParseResults(logResponse, ref licenseInfo, ref message);
			}


			return success;
		}

		#endregion
	}
}
