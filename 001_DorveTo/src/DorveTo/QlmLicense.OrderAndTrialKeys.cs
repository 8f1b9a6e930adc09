/*
 * Issues activation keys, orders, computer-bound trial keys and product feature lists by calling a
 * licensing web service, choosing a transport for each call. Each method first calls
 * DisplayNagDialog and ActivateWithWebService and encrypts one identifying argument. It then asks
 * UseNetCoreServer whether the URL targets the newer server: if so it calls the static
 * QlmLicenseWebServiceExtensions helper, otherwise it builds a SOAP proxy with
 * CreateServiceWithEndpoint and blocks on that proxy's async method. Most methods take the product
 * ID and version from this instance's ProductID, MajorVersion and MinorVersion. A WebException
 * becomes an error string from ConstructErrorResponse, and the trial-key and feature methods then
 * pass the reply to ParseResults to pull out one field.
 */
using System;
using System.Data;
using System.DirectoryServices;
using System.IO.IsolatedStorage;
using System.Management;
using System.Net;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Security.Cryptography.Xml;
using System.Security.Principal;
using System.Security.Claims;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Web;
using System.Windows.Forms;
using System.Xml.Serialization;
using DorveTo.QlmAspService;
using DorveTo.QlmWebService;
namespace DorveTo
{
	public partial class QlmLicense : IQlmLicense, IDisposable
	{
		/// <summary>
		/// Asks the server to issue activation keys with an expiry date and a maintenance flag, and
		/// returns the server's raw reply, or an error string, through response. The email is the
		/// only argument encrypted, and it uses the admin key rather than the communication key
		/// that the trial and feature methods use.
		/// </summary>
		public void CreateActivationKeyWithExpiryDateEx6(string webServiceUrl, string email, int[] features, int numKeysToCreate, int numSeats, int numFloatingSeats, bool useMultipleActivationsKey, string qlmVersion, string vendor, string userData1, string affiliateID, DateTime expiryDate, int expiryDuration, bool maintenance, bool genericLicense, ELicenseModel licenseModel, string comment, EOrderStatus orderStatus, out string response)
		{
			QlmWebService.QlmService myService = default;
			response = string.Empty;
			DisplayNagDialog();
			ActivateWithWebService(webServiceUrl);
			try
			{
				var emailEnc = wsUtils.EncryptArguments(email, wsUtils.AdminEncryptionKey, encryptionEncoding);
				// The branch depends only on the resolved URL text; see UseNetCoreServer.
				var isValid = UseNetCoreServer(webServiceUrl);
				if (isValid)
				{
					// On this path the order ID is sent as an empty string and orderStatus is cast
					// to its integer value.
					response = QlmLicenseWebServiceExtensions.IssueActivationKeyEx3(this, GetWebServiceUrl(webServiceUrl), emailEnc, ProductID, MajorVersion, MinorVersion, numKeysToCreate, numSeats, numFloatingSeats, maintenance, genericLicense, useMultipleActivationsKey, qlmVersion, features, userData1, affiliateID, expiryDate, expiryDuration, string.Empty, (int)orderStatus, comment, (int)licenseModel);
				}
				else
				{
					myService = CreateServiceWithEndpoint(webServiceUrl, GUID, enableSoapExtension);
					// The SOAP call sends -1 in the order-status position instead of orderStatus,
					// along with an empty order ID. Result blocks the caller until the reply
					// arrives; a task failure surfaces as an AggregateException, which the
					// WebException handler below does not catch.
					response = myService.IssueActivationKeyEx3Async(QlmWebServiceUtils.soapExtension, emailEnc, ProductID, MajorVersion, MinorVersion, numKeysToCreate, numSeats, numFloatingSeats, maintenance, genericLicense, useMultipleActivationsKey, qlmVersion, features, userData1, affiliateID, expiryDate, expiryDuration, string.Empty, -1, comment, (int)licenseModel).Result.results;
				}
			}
			catch (WebException webEx)
			{
				// The error string is built from a resource message, the exception and the URL as
				// the caller gave it, not the resolved one.
				response = ConstructErrorResponse(Resources.tcc, webEx, webServiceUrl);
			}
		}

		/// <summary>
		/// Adds product properties to Ex6's parameters and forwards everything to Ex8 with an empty
		/// order ID, so all behaviour, including the network call, happens there.
		/// </summary>
		public void CreateActivationKeyWithExpiryDateEx7(string webServiceUrl, string email, int[] features, int numKeysToCreate, int numSeats, int numFloatingSeats, bool useMultipleActivationsKey, string qlmVersion, string vendor, string userData1, string affiliateID, DateTime expiryDate, int expiryDuration, bool maintenance, bool genericLicense, ELicenseModel licenseModel, string comment, EOrderStatus orderStatus, string productProperties, out string response)
		{
			CreateActivationKeyWithExpiryDateEx8(webServiceUrl, email, features, numKeysToCreate, numSeats, numFloatingSeats, useMultipleActivationsKey, qlmVersion, vendor, userData1, affiliateID, expiryDate, expiryDuration, maintenance, genericLicense, licenseModel, comment, orderStatus, productProperties, string.Empty, out response);
		}

		/// <summary>
		/// Returns true when the resolved URL contains "QLM/SERVICE". String.Contains is an
		/// ordinal, case-sensitive match, so a URL containing only lowercase "qlm/service" yields
		/// false and the SOAP proxy is used, unless GetWebServiceUrl has already changed the case.
		/// </summary>
		public bool UseNetCoreServer(string webServiceUrl)
		{
			var url = GetWebServiceUrl(webServiceUrl);
			return url.Contains("QLM/SERVICE");
		}

		/// <summary>
		/// Follows the same flow as Ex6, but orderID and productProperties reach the server, and
		/// the SOAP branch sends the caller's orderStatus rather than a fixed value.
		/// </summary>
		public void CreateActivationKeyWithExpiryDateEx8(string webServiceUrl, string email, int[] features, int numKeysToCreate, int numSeats, int numFloatingSeats, bool useMultipleActivationsKey, string qlmVersion, string vendor, string userData1, string affiliateID, DateTime expiryDate, int expiryDuration, bool maintenance, bool genericLicense, ELicenseModel licenseModel, string comment, EOrderStatus orderStatus, string productProperties, string orderID, out string response)
		{
			QlmWebService.QlmService myService = default;
			response = string.Empty;
			DisplayNagDialog();
			ActivateWithWebService(webServiceUrl);
			try
			{
				var emailEnc = wsUtils.EncryptArguments(email, wsUtils.AdminEncryptionKey, encryptionEncoding);
				var isValid = UseNetCoreServer(webServiceUrl);
				if (isValid)
				{
					// Both branches pass the same argument list, in the same order, to the Ex4
					// operation.
					response = QlmLicenseWebServiceExtensions.IssueActivationKeyEx4(this, GetWebServiceUrl(webServiceUrl), emailEnc, ProductID, MajorVersion, MinorVersion, numKeysToCreate, numSeats, numFloatingSeats, maintenance, genericLicense, useMultipleActivationsKey, qlmVersion, features, userData1, affiliateID, expiryDate, expiryDuration, orderID, (int)orderStatus, comment, (int)licenseModel, productProperties);
				}
				else
				{
					myService = CreateServiceWithEndpoint(webServiceUrl, GUID, enableSoapExtension);
					response = myService.IssueActivationKeyEx4Async(QlmWebServiceUtils.soapExtension, emailEnc, ProductID, MajorVersion, MinorVersion, numKeysToCreate, numSeats, numFloatingSeats, maintenance, genericLicense, useMultipleActivationsKey, qlmVersion, features, userData1, affiliateID, expiryDate, expiryDuration, orderID, (int)orderStatus, comment, (int)licenseModel, productProperties).Result.results;
				}
			}
			catch (WebException webEx)
			{
				response = ConstructErrorResponse(Resources.tcc, webEx, webServiceUrl);
			}
		}

		/// <summary>
		/// Replaces Ex8's maintenance flag with maintenancePlanExpiryDate and calls the Ex5
		/// operations; everything else matches Ex8.
		/// </summary>
		public void CreateActivationKeyWithExpiryDateEx9(string webServiceUrl, string email, int[] features, int numKeysToCreate, int numSeats, int numFloatingSeats, bool useMultipleActivationsKey, string qlmVersion, string vendor, string userData1, string affiliateID, DateTime expiryDate, int expiryDuration, DateTime maintenancePlanExpiryDate, bool genericLicense, ELicenseModel licenseModel, string comment, EOrderStatus orderStatus, string productProperties, string orderID, out string response)
		{
			QlmWebService.QlmService myService = default;
			response = string.Empty;
			DisplayNagDialog();
			ActivateWithWebService(webServiceUrl);
			try
			{
				var emailEnc = wsUtils.EncryptArguments(email, wsUtils.AdminEncryptionKey, encryptionEncoding);
				var isValid = UseNetCoreServer(webServiceUrl);
				if (isValid)
				{
					response = QlmLicenseWebServiceExtensions.IssueActivationKeyEx5(this, GetWebServiceUrl(webServiceUrl), emailEnc, ProductID, MajorVersion, MinorVersion, numKeysToCreate, numSeats, numFloatingSeats, maintenancePlanExpiryDate, genericLicense, useMultipleActivationsKey, qlmVersion, features, userData1, affiliateID, expiryDate, expiryDuration, orderID, (int)orderStatus, comment, (int)licenseModel, productProperties);
				}
				else
				{
					myService = CreateServiceWithEndpoint(webServiceUrl, GUID, enableSoapExtension);
					response = myService.IssueActivationKeyEx5Async(QlmWebServiceUtils.soapExtension, emailEnc, ProductID, MajorVersion, MinorVersion, numKeysToCreate, numSeats, numFloatingSeats, maintenancePlanExpiryDate, genericLicense, useMultipleActivationsKey, qlmVersion, features, userData1, affiliateID, expiryDate, expiryDuration, orderID, (int)orderStatus, comment, (int)licenseModel, productProperties).Result.results;
				}
			}
			catch (WebException webEx)
			{
				response = ConstructErrorResponse(Resources.tcc, webEx, webServiceUrl);
			}
		}

		/// <summary>
		/// Issues a key from a single arguments object instead of a long parameter list, with the
		/// email encrypted as in the other key methods.
		/// </summary>
		public void CreateActivationKeyFromArgs(string webServiceUrl, string email, QlmArguments arguments, out string response)
		{
			QlmAspService.QlmArguments args = default;
			QlmWebService.QlmService myService = default;
			response = string.Empty;
			DisplayNagDialog();
			ActivateWithWebService(webServiceUrl);
			try
			{
				var emailEnc = wsUtils.EncryptArguments(email, wsUtils.AdminEncryptionKey, encryptionEncoding);
				var isValid = UseNetCoreServer(webServiceUrl);
				if (isValid)
				{
					response = QlmLicenseWebServiceExtensions.CreateActivationKeyFromArgs(this, GetWebServiceUrl(webServiceUrl), emailEnc, arguments);
				}
				else
				{
					// The proxy takes a QlmAspService.QlmArguments, so the caller's object is
					// converted here, whereas the helper in the other branch takes it as passed.
					args = ConvertQlmArguments(arguments);
					myService = CreateServiceWithEndpoint(webServiceUrl, GUID, enableSoapExtension);
					// This operation's reply is read from the response member, not from results as
					// in the Ex operations.
					response = myService.CreateActivationKeyFromArgsAsync(QlmWebServiceUtils.soapExtension, emailEnc, args).Result.response;
				}
			}
			catch (WebException webEx)
			{
				response = ConstructErrorResponse(Resources.tcc, webEx, webServiceUrl);
			}
		}

		/// <summary>
		/// Records an order rather than issuing a key directly. Unlike the expiry-date methods it
		/// sends vendor, and it takes orderStatus as a plain int that both branches pass through
		/// unchanged.
		/// </summary>
		public void CreateOrderEx(string webServiceUrl, string email, int[] features, int numSeats, bool useMultipleActivationsKey, string qlmVersion, string vendor, string userData1, string affiliateID, DateTime expiryDate, int expiryDuration, string orderID, int orderStatus, out string response)
		{
			QlmWebService.QlmService myService = default;
			response = string.Empty;
			DisplayNagDialog();
			ActivateWithWebService(webServiceUrl);
			try
			{
				var emailEnc = wsUtils.EncryptArguments(email, wsUtils.AdminEncryptionKey, encryptionEncoding);
				var isValid = UseNetCoreServer(webServiceUrl);
				if (isValid)
				{
					response = QlmLicenseWebServiceExtensions.CreateOrder(this, GetWebServiceUrl(webServiceUrl), emailEnc, ProductID, MajorVersion, MinorVersion, features, numSeats, useMultipleActivationsKey, qlmVersion, vendor, userData1, affiliateID, expiryDate, expiryDuration, orderID, orderStatus);
				}
				else
				{
					myService = CreateServiceWithEndpoint(webServiceUrl, GUID, enableSoapExtension);
					response = myService.CreateOrderAsync(QlmWebServiceUtils.soapExtension, emailEnc, ProductID, MajorVersion, MinorVersion, features, numSeats, useMultipleActivationsKey, qlmVersion, vendor, userData1, affiliateID, expiryDate, expiryDuration, orderID, orderStatus).Result.response;
				}
			}
			catch (WebException webEx)
			{
				response = ConstructErrorResponse(Resources.tcc, webEx, webServiceUrl);
			}
		}

		/// <summary>
		/// Runs in two phases: the web call fills response with the server's raw reply or an error
		/// string, then ParseResults extracts the activation key from it. Returns that key, or an
		/// empty string when parsing fails, in which case the caller reads response to learn why.
		/// </summary>
		public string CreateComputerBoundTrialKey(string webServiceUrl, string computerID, string computerName, string email, string features, string affiliateID, string userData1, out string response)
		{
			var result = string.Empty;
			response = string.Empty;
			QlmWebService.QlmService myService = default;
			DisplayNagDialog();
			ActivateWithWebService(webServiceUrl);
			try
			{
				// The computer ID is encrypted with the communication key, not the admin key used
				// by the order methods; the computer name, email and other fields are sent as
				// given.
				var computerIDEnc = wsUtils.EncryptArguments(computerID, wsUtils.CommunicationEncryptionKey, encryptionEncoding);
				var isValid = UseNetCoreServer(webServiceUrl);
				if (isValid)
				{
					// QlmProductInfo.Version is sent alongside the product's own major and minor
					// version.
					response = QlmLicenseWebServiceExtensions.CreateComputerBoundTrialKeyEx(this, GetWebServiceUrl(webServiceUrl), computerIDEnc, computerName, ProductID, MajorVersion, MinorVersion, email, features, affiliateID, userData1, QlmProductInfo.Version);
				}
				else
				{
					myService = CreateServiceWithEndpoint(webServiceUrl, GUID, enableSoapExtension);
					response = myService.CreateComputerBoundTrialKeyExAsync(QlmWebServiceUtils.soapExtension, computerIDEnc, computerName, ProductID, MajorVersion, MinorVersion, email, features, affiliateID, userData1, QlmProductInfo.Version).Result.response;
				}

			}
			catch (WebException webEx)
			{
				response = ConstructErrorResponse(Resources.tcc, webEx, webServiceUrl);
			}


			// This phase runs even after a WebException, so ParseResults may receive the error
			// text built above; result then keeps its empty value unless that text parses.
			try
			{
				// ParseResults fills this object and message by reference; message is discarded
				// here.
				ILicenseInfo resp = new LicenseInfo();
				var message = string.Empty;
				if (ParseResults(response, ref resp, ref message))
				{
					result = resp.ActivationKey;
				}
			}
			catch (WebException webEx)
			{
				response = ConstructErrorResponse(Resources.tcc, webEx, webServiceUrl);
			}
			return result;
		}

		/// <summary>
		/// Fetches a product's feature list, returning the Features field of the parsed reply or an
		/// empty string. Unlike the other methods, it takes product ID and version as arguments
		/// instead of using this instance's properties, and it keeps the raw reply in a local.
		/// </summary>
		public string GetProductFeatures(string webServiceUrl, string productName, int productID, int majorVersion, int minorVersion, out string errorMessage)
		{
			string result = string.Empty, response = string.Empty;
			errorMessage = string.Empty;
			QlmWebService.QlmService myService = default;
			DisplayNagDialog();
			ActivateWithWebService(webServiceUrl);
			try
			{
				// The product name is the argument that gets encrypted, with the communication
				// key.
				var productNameEnc = wsUtils.EncryptArguments(productName, wsUtils.CommunicationEncryptionKey, encryptionEncoding);
				var isValid = UseNetCoreServer(webServiceUrl);
				if (isValid)
				{
					response = QlmLicenseWebServiceExtensions.GetProductFeatures(this, GetWebServiceUrl(webServiceUrl), productNameEnc, productID, majorVersion, minorVersion);
				}
				else
				{
					myService = CreateServiceWithEndpoint(webServiceUrl, GUID, enableSoapExtension);
					response = myService.GetProductFeaturesAsync(QlmWebServiceUtils.soapExtension, productNameEnc, productID, majorVersion, minorVersion).Result.result;
				}

			}
			catch (WebException webEx)
			{
				response = ConstructErrorResponse(Resources.tcc, webEx, webServiceUrl);
			}

			// After a WebException the error text sits only in response and reaches the caller
			// solely through whatever ParseResults writes to errorMessage.
			try
			{
				ILicenseInfo productFeatures = new LicenseInfo();
				if (ParseResults(response, ref productFeatures, ref errorMessage))
				{
					result = productFeatures.Features;
				}
			}
			catch (WebException webEx)
			{
				errorMessage = ConstructErrorResponse(Resources.tcc, webEx, webServiceUrl);
			}
			return result;
		}

		/// <summary>
		/// Older single-feature overload. Nothing is sent here beyond building the array; the
		/// network call and all error handling belong to CreateActivationKeyEx.
		/// </summary>
		public void CreateActivationKey(string webServiceUrl, string email, int features, int numSeats, bool useMultipleActivationsKey, string qlmVersion, string vendor, string userData1, string affiliateID, out string response)
		{
			response = string.Empty;
			// The array has four slots, with the given value in the first and zero in the rest;
			// for example, features = 5 becomes {5, 0, 0, 0}.
			var featureList = new int[4];
			featureList[0] = features;
			featureList[1] = 0;
			featureList[2] = 0;
			featureList[3] = 0;
			CreateActivationKeyEx(webServiceUrl, email, featureList, numSeats, useMultipleActivationsKey, qlmVersion, vendor, userData1, affiliateID, out response);
		}
	}
}
