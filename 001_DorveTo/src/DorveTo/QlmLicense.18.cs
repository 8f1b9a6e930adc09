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
			ServiceSessionGuard.BeginLicenseCall(this);
			MakeWebServicesReady(webServiceUrl);


			// This runs outside the try, so an exception from encryption reaches the caller with
			// response still empty.
			encryptedMethodName = wsUtils.EncryptStringBase64(methodName, encryptionEncoding);


			try
			{

				if (UsesAdminEncryption(webServiceUrl))
				{
					// The admin path returns only a response string, so dataSet keeps the value
					// the caller passed in.
					response = QlmWebService.AdminDownloadUserAccounts(AdminWebServiceUrl(webServiceUrl), encryptedMethodName);
				}
				else
				{
					webservice = WebServiceNoSoap(webServiceUrl, DefaultTimeout(), enableSoapExtension);
					downloadAccountsRequest = QlmService.CreateDownloadUserAccountsRequest(QlmWebServiceUtils.soapExtension, encryptedMethodName);
					downloadAccountsResponse = QlmService.DownloadUserAccounts(webservice, downloadAccountsRequest);

					response = downloadAccountsResponse.result;
					// dataSet is assigned only on the SOAP path and only when the call returns
					// without throwing.
					dataSet = downloadAccountsResponse.eDataSet;
				}
			}
			catch (WebException webEx)
			{
				response = WebExceptionStr(new System.Diagnostics.StackTrace(), webEx, webServiceUrl);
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

			ServiceSessionGuard.BeginLicenseCall(this);
			MakeWebServicesReady(webServiceUrl);

			try
			{
				if (UsesAdminEncryption(webServiceUrl))
				{
					// The user value is sent unencrypted on both paths, unlike the other lookups
					// in this class.
					response = QlmWebService.AdminGetVendorID(AdminWebServiceUrl(webServiceUrl), user);
				}
				else
				{
					webservice = WebServiceNoSoap(webServiceUrl, DefaultTimeout(), enableSoapExtension);

					response = QlmService.GetVendorID(webservice, QlmWebServiceUtils.soapExtension, user).result;
				}
			}
			catch (WebException webEx)
			{
				response = WebExceptionStr(new System.Diagnostics.StackTrace(), webEx, webServiceUrl);
			}
			finally
			{
				// The finally block always parses the response, so an error text from
				// WebExceptionStr goes through SetSuccessful and yields an empty vendor ID rather
				// than an exception.
				licenseInfo = new QlmLicenseInfo();
				success = licenseInfo.SetSuccessful(response, ref vendorKey);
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

			ServiceSessionGuard.BeginLicenseCall(this);
			MakeWebServicesReady(webServiceUrl);

			try
			{
				// Order IDs use OrderIDEncryptionKey, while user data and legacy keys use
				// UserKeyEncryptionKey; the server must decrypt each with the matching key.
				encryptedOrderID = wsUtils.EncryptStringBase64(orderID, wsUtils.OrderIDEncryptionKey, encryptionEncoding);

				if (UsesAdminEncryption(webServiceUrl))
				{
					response = QlmWebService.AdminGetActivationKeyFromOrderID(AdminWebServiceUrl(webServiceUrl), encryptedOrderID);
				}
				else
				{
					webservice = WebServiceNoSoap(webServiceUrl, DefaultTimeout(), enableSoapExtension);

					response = QlmService.GetActivationKeyFromOrderID(webservice, QlmWebServiceUtils.soapExtension, encryptedOrderID).response;
				}

			}
			catch (WebException webEx)
			{
				response = WebExceptionStr(new System.Diagnostics.StackTrace(), webEx, webServiceUrl);
			}
			finally
			{
				licenseInfo = new QlmLicenseInfo();
				success = licenseInfo.SetSuccessful(response, ref responseData);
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

			ServiceSessionGuard.BeginLicenseCall(this);
			MakeWebServicesReady(webServiceUrl);

			try
			{
				// The same key as for legacy keys is used here, so both lookups share one
				// server-side decryption path.
				encryptedUserData = wsUtils.EncryptStringBase64(userData, wsUtils.UserKeyEncryptionKey, encryptionEncoding);

				if (UsesAdminEncryption(webServiceUrl))
				{
					response = QlmWebService.AdminGetActivationKeyFromUserData(AdminWebServiceUrl(webServiceUrl), encryptedUserData);
				}
				else
				{
					webservice = WebServiceNoSoap(webServiceUrl, DefaultTimeout(), enableSoapExtension);

					response = QlmService.GetActivationKeyFromUserData(webservice, QlmWebServiceUtils.soapExtension, encryptedUserData).response;
				}

			}
			catch (WebException webEx)
			{
				response = WebExceptionStr(new System.Diagnostics.StackTrace(), webEx, webServiceUrl);
			}
			finally
			{
				licenseInfo = new QlmLicenseInfo();
				success = licenseInfo.SetSuccessful(response, ref responseData);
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

			ServiceSessionGuard.BeginLicenseCall(this);
			MakeWebServicesReady(webServiceUrl);

			try
			{
				encryptedLegacyKey = wsUtils.EncryptStringBase64(legacyKey, wsUtils.UserKeyEncryptionKey, encryptionEncoding);

				if (UsesAdminEncryption(webServiceUrl))
				{
					response = QlmWebService.AdminGetActivationKeyFromLegacyKey(AdminWebServiceUrl(webServiceUrl), encryptedLegacyKey);
				}
				else
				{
					webservice = WebServiceNoSoap(webServiceUrl, DefaultTimeout(), enableSoapExtension);

					response = QlmService.GetActivationKeyFromLegacyKey(webservice, QlmWebServiceUtils.soapExtension, encryptedLegacyKey).response;
				}

			}
			catch (WebException webEx)
			{
				response = WebExceptionStr(new System.Diagnostics.StackTrace(), webEx, webServiceUrl);
			}
			finally
			{
				licenseInfo = new QlmLicenseInfo();
				success = licenseInfo.SetSuccessful(response, ref responseData);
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

			ServiceSessionGuard.BeginLicenseCall(this);
			MakeWebServicesReady(webServiceUrl);

			string encryptedMethodName;

			try
			{
				// Unlike DownloadUserAccounts, the encryption here sits inside the try, but only a
				// WebException is caught, so other failures still propagate after the finally
				// block.
				encryptedMethodName = wsUtils.EncryptStringBase64(methodName, encryptionEncoding);

				if (UsesAdminEncryption(webServiceUrl))
				{
					response = QlmWebService.AdminUsesAdminEncryption(AdminWebServiceUrl(webServiceUrl), encryptedMethodName);
				}
				else
				{
					webservice = WebServiceNoSoap(webServiceUrl, DefaultTimeout(), enableSoapExtension);

					// The reply field is named results here, not result or response as in the
					// other calls.
					response = QlmService.UsesAdminEncryption(webservice, QlmWebServiceUtils.soapExtension, encryptedMethodName).results;
				}

			}
			catch (WebException webEx)
			{
				response = WebExceptionStr(new System.Diagnostics.StackTrace(), webEx, webServiceUrl);
			}
			finally
			{
				licenseInfo = new QlmLicenseInfo();
				// resultsStr is only meaningful when success is true; otherwise it is ignored by
				// the fallback below.
				success = licenseInfo.SetSuccessful(response, ref resultsStr);
			}

			// If the reply cannot be parsed as a success, including a transport failure, the
			// server is assumed to use admin encryption, so this returns true rather than false.
			result = success ? DecodeUsesAdminEncryption(resultsStr) : true;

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

			ServiceSessionGuard.BeginLicenseCall(this);
			MakeWebServicesReady(webServiceUrl);

			string eProvidersXmlStr = string.Empty;

			try
			{
				encryptedMethodName = wsUtils.EncryptStringBase64(methodName, encryptionEncoding);

				if (UsesAdminEncryption(webServiceUrl))
				{
					// The admin call fills eProvidersXmlStr by reference, so both branches leave
					// encrypted XML in the same variable for the decryption below.
					response = QlmWebService.AdminDownloadECommerceProviders(AdminWebServiceUrl(webServiceUrl), encryptedMethodName, ref eProvidersXmlStr);
				}
				else
				{
					webservice = WebServiceNoSoap(webServiceUrl, DefaultTimeout(), enableSoapExtension);

					// An empty string is passed as the initial provider XML; the server supplies
					// the content in the response.
					downloadRequest = QlmService.CreateDownloadECommerceProvidersRequest(QlmWebServiceUtils.soapExtension, encryptedMethodName, string.Empty);

					downloadResponse = QlmService.DownloadECommerceProviders(webservice, downloadRequest);

					response = downloadResponse.result;
					eProvidersXmlStr = downloadResponse.eProvidersXml;
				}
			}
			catch (WebException webEx)
			{
				response = WebExceptionStr(new System.Diagnostics.StackTrace(), webEx, webServiceUrl);
				// Returning here skips decryption, so dataSet keeps its incoming value after a
				// transport error.
				return;
			}

			string errorMsg = string.Empty;

			// Decryption uses EncryptionKey, the same key UploadComputerProperties uses for its
			// payload. errorMsg is collected but not surfaced, so a decryption failure shows only
			// through the content of dataSet.
			wsUtils.DecryptStringBase64(eProvidersXmlStr, wsUtils.EncryptionKey, encryptionEncoding, ref dataSet, ref errorMsg);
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

			ServiceSessionGuard.BeginLicenseCall(this);
			MakeWebServicesReady(webServiceUrl);

			try
			{
				// Affiliate XML is encrypted without an explicit key, the same way method names
				// are, not with EncryptionKey.
				string encryptedAffiliatesXml = wsUtils.EncryptStringBase64(affiliatesXml, encryptionEncoding);

				if (UsesAdminEncryption(webServiceUrl))
				{
					// lastAffiliateUpdate is passed as a DateTime, not encrypted, on both paths.
					logResponse = QlmWebService.AdminUploadAffiliates(AdminWebServiceUrl(webServiceUrl), encryptedAffiliatesXml, lastAffiliateUpdate);
				}
				else
				{
					webservice = WebServiceNoSoap(webServiceUrl, DefaultTimeout(), enableSoapExtension);

					logResponse = QlmService.UploadAffiliates(webservice, QlmWebServiceUtils.soapExtension, encryptedAffiliatesXml, lastAffiliateUpdate).result;
				}
			}
			catch (WebException webEx)
			{
				logResponse = WebExceptionStr(new System.Diagnostics.StackTrace(), webEx, webServiceUrl);
			}
			finally
			{
				licenseInfo = new QlmLicenseInfo();
				success = licenseInfo.SetSuccessful(logResponse, ref output);
			}


			// The result mirrors SetSuccessful; output holds the parsed server text, or the error
			// text on failure.
			return success ? true : false;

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

			ServiceSessionGuard.BeginLicenseCall(this);
			MakeWebServicesReady(webServiceUrl);

			try
			{
				string encryptedPropertiesXml = wsUtils.EncryptStringBase64(propertiesXml, wsUtils.EncryptionKey, encryptionEncoding);

				if (UsesAdminEncryption(webServiceUrl))
				{
					logResponse = QlmWebService.AdminUploadComputerProperties(AdminWebServiceUrl(webServiceUrl), encryptedPropertiesXml);
				}
				else
				{
					var webservice = WebServiceNoSoap(webServiceUrl, DefaultTimeout(), enableSoapExtension);
					try
					{
						logResponse = QlmService.UploadComputerProperties(webservice, QlmWebServiceUtils.soapExtension, encryptedPropertiesXml).result;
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
				logResponse = WebExceptionStr(new System.Diagnostics.StackTrace(), webEx, webServiceUrl);
			}
			finally
			{
				// This runs on every path, including the rethrow above, so message is filled
				// before any exception propagates.
				licenseInfo = new QlmLicenseInfo();
				success = licenseInfo.SetSuccessful(logResponse, ref message);
			}


			return success ? true : false;
		}

		#endregion
	}
}
