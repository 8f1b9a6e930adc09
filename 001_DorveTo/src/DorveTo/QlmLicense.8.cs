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
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DorveTo.QlmAspService;
using DorveTo.QlmWebService;
namespace DorveTo
{
	public partial class QlmLicense : IQlmLicense, IDisposable
	{
		/// <summary>
		/// Asks the server to create activation keys that carry an expiry date. On a WebException,
		/// response holds a readable error message instead of the server reply; any other exception
		/// propagates to the caller. The vendor argument is not sent in either branch.
		/// </summary>
		public void CreateActivationKeyWithExpiryDateEx6(string webServiceUrl, string email, int[] features, int numKeysToCreate, int numSeats, int numFloatingSeats, bool useMultipleActivationsKey, string qlmVersion, string vendor, string userData1, string affiliateID, DateTime expiryDate, int expiryDuration, bool maintenance, bool genericLicense, ELicenseModel licenseModel, string comment, EOrderStatus orderStatus, out string response)
		{
			QlmWebService.QlmService myService = default;
			response = string.Empty;
			// Both of these steps run before the try block, so any failure in them is never turned
			// into a response message and reaches the caller.
			SingletonHolder532.BeginLicenseCall(this);
			SingletonHolder533.EnsureConnected(this, webServiceUrl);
			try
			{
				var emailEnc = SingletonHolder065.EncodeActivationKey(wsUtils, email, SingletonHolder568.GetServiceKey(wsUtils), encryptionEncoding);
				var isValid = SingletonHolder534.IsValidServiceUrl(this, webServiceUrl);
				// A valid URL takes the direct request path, which is given the resolved URL.
				// Otherwise a SOAP client is built from the raw URL together with the proxy
				// settings.
				if (isValid)
				{
					response = Ex5KeyRequester.RequestKey(this, SingletonHolder535.ResolveServiceUrl(this, webServiceUrl), emailEnc, ClientInfoFieldOne.GetValue(this), ClientInfoFieldTwo.GetValue(this), ClientInfoFieldThree.GetValue(this), numKeysToCreate, numSeats, numFloatingSeats, maintenance, genericLicense, useMultipleActivationsKey, qlmVersion, features, userData1, affiliateID, expiryDate, expiryDuration, string.Empty, (int)orderStatus, comment, (int)licenseModel);
				}
				else
				{
					myService = SingletonHolder538.CreateServiceClient(this, webServiceUrl, SingletonHolder537.GetProxyConfig(this), enableSoapExtension);
					// This branch always sends -1 as the order status, whatever orderStatus the
					// caller passed; only the other branch forwards (int)orderStatus. The order ID
					// is sent empty in both branches.
					response = Ex5KeyResponder.GetBody(Ex5RequestBuilder.Send(myService, QlmWebServiceUtils.soapExtension, emailEnc, ClientInfoFieldOne.GetValue(this), ClientInfoFieldTwo.GetValue(this), ClientInfoFieldThree.GetValue(this), numKeysToCreate, numSeats, numFloatingSeats, maintenance, genericLicense, useMultipleActivationsKey, qlmVersion, features, userData1, affiliateID, expiryDate, expiryDuration, string.Empty, -1, comment, (int)licenseModel)).results;
				}
			}
			catch (WebException webEx)
			{
				response = SingletonHolder566.BuildWebErrorMessage(this, SingletonHolder565.GetErrorContext(), webEx, webServiceUrl);
			}
		}

		/// <summary>
		/// Forwards to Ex8 with an empty order ID. All the behaviour, including error handling,
		/// lives in Ex8.
		/// </summary>
		public void CreateActivationKeyWithExpiryDateEx7(string webServiceUrl, string email, int[] features, int numKeysToCreate, int numSeats, int numFloatingSeats, bool useMultipleActivationsKey, string qlmVersion, string vendor, string userData1, string affiliateID, DateTime expiryDate, int expiryDuration, bool maintenance, bool genericLicense, ELicenseModel licenseModel, string comment, EOrderStatus orderStatus, string productProperties, out string response)
		{
			CreateActivationKeyWithExpiryDateEx8(webServiceUrl, email, features, numKeysToCreate, numSeats, numFloatingSeats, useMultipleActivationsKey, qlmVersion, vendor, userData1, affiliateID, expiryDate, expiryDuration, maintenance, genericLicense, licenseModel, comment, orderStatus, productProperties, string.Empty, out response);
		}

		public bool UseNetCoreServer(string webServiceUrl)
		{
			var url = SingletonHolder535.ResolveServiceUrl(this, webServiceUrl);
			// Only the resolved URL is checked, so a caller-given URL that is rewritten on
			// resolution is judged by its rewritten form. The test is a substring match on
			// "QLM/SERVICE".
			return SelfHolder123.Contains2(url, "QLM/SERVICE");
		}

		/// <summary>
		/// Unlike Ex6, both branches forward orderStatus and orderID unchanged, and
		/// productProperties is sent too.
		/// </summary>
		public void CreateActivationKeyWithExpiryDateEx8(string webServiceUrl, string email, int[] features, int numKeysToCreate, int numSeats, int numFloatingSeats, bool useMultipleActivationsKey, string qlmVersion, string vendor, string userData1, string affiliateID, DateTime expiryDate, int expiryDuration, bool maintenance, bool genericLicense, ELicenseModel licenseModel, string comment, EOrderStatus orderStatus, string productProperties, string orderID, out string response)
		{
			QlmWebService.QlmService myService = default;
			response = string.Empty;
			SingletonHolder532.BeginLicenseCall(this);
			SingletonHolder533.EnsureConnected(this, webServiceUrl);
			try
			{
				var emailEnc = SingletonHolder065.EncodeActivationKey(wsUtils, email, SingletonHolder568.GetServiceKey(wsUtils), encryptionEncoding);
				var isValid = SingletonHolder534.IsValidServiceUrl(this, webServiceUrl);
				if (isValid)
				{
					response = Ex8KeyRequester.RequestKey(this, SingletonHolder535.ResolveServiceUrl(this, webServiceUrl), emailEnc, ClientInfoFieldOne.GetValue(this), ClientInfoFieldTwo.GetValue(this), ClientInfoFieldThree.GetValue(this), numKeysToCreate, numSeats, numFloatingSeats, maintenance, genericLicense, useMultipleActivationsKey, qlmVersion, features, userData1, affiliateID, expiryDate, expiryDuration, orderID, (int)orderStatus, comment, (int)licenseModel, productProperties);
				}
				else
				{
					myService = SingletonHolder538.CreateServiceClient(this, webServiceUrl, SingletonHolder537.GetProxyConfig(this), enableSoapExtension);
					response = Ex8KeyResponder.GetBody(Ex8RequestBuilder.Send(myService, QlmWebServiceUtils.soapExtension, emailEnc, ClientInfoFieldOne.GetValue(this), ClientInfoFieldTwo.GetValue(this), ClientInfoFieldThree.GetValue(this), numKeysToCreate, numSeats, numFloatingSeats, maintenance, genericLicense, useMultipleActivationsKey, qlmVersion, features, userData1, affiliateID, expiryDate, expiryDuration, orderID, (int)orderStatus, comment, (int)licenseModel, productProperties)).results;
				}
			}
			catch (WebException webEx)
			{
				response = SingletonHolder566.BuildWebErrorMessage(this, SingletonHolder565.GetErrorContext(), webEx, webServiceUrl);
			}
		}

		/// <summary>
		/// The same as Ex8, except that a maintenance plan expiry date is sent where Ex8 sends the
		/// maintenance flag.
		/// </summary>
		public void CreateActivationKeyWithExpiryDateEx9(string webServiceUrl, string email, int[] features, int numKeysToCreate, int numSeats, int numFloatingSeats, bool useMultipleActivationsKey, string qlmVersion, string vendor, string userData1, string affiliateID, DateTime expiryDate, int expiryDuration, DateTime maintenancePlanExpiryDate, bool genericLicense, ELicenseModel licenseModel, string comment, EOrderStatus orderStatus, string productProperties, string orderID, out string response)
		{
			QlmWebService.QlmService myService = default;
			response = string.Empty;
			SingletonHolder532.BeginLicenseCall(this);
			SingletonHolder533.EnsureConnected(this, webServiceUrl);
			try
			{
				var emailEnc = SingletonHolder065.EncodeActivationKey(wsUtils, email, SingletonHolder568.GetServiceKey(wsUtils), encryptionEncoding);
				var isValid = SingletonHolder534.IsValidServiceUrl(this, webServiceUrl);
				if (isValid)
				{
					response = Ex9KeyRequester.RequestKey(this, SingletonHolder535.ResolveServiceUrl(this, webServiceUrl), emailEnc, ClientInfoFieldOne.GetValue(this), ClientInfoFieldTwo.GetValue(this), ClientInfoFieldThree.GetValue(this), numKeysToCreate, numSeats, numFloatingSeats, maintenancePlanExpiryDate, genericLicense, useMultipleActivationsKey, qlmVersion, features, userData1, affiliateID, expiryDate, expiryDuration, orderID, (int)orderStatus, comment, (int)licenseModel, productProperties);
				}
				else
				{
					myService = SingletonHolder538.CreateServiceClient(this, webServiceUrl, SingletonHolder537.GetProxyConfig(this), enableSoapExtension);
					response = Ex9KeyResponder.GetBody(Ex9RequestBuilder.Send(myService, QlmWebServiceUtils.soapExtension, emailEnc, ClientInfoFieldOne.GetValue(this), ClientInfoFieldTwo.GetValue(this), ClientInfoFieldThree.GetValue(this), numKeysToCreate, numSeats, numFloatingSeats, maintenancePlanExpiryDate, genericLicense, useMultipleActivationsKey, qlmVersion, features, userData1, affiliateID, expiryDate, expiryDuration, orderID, (int)orderStatus, comment, (int)licenseModel, productProperties)).results;
				}
			}
			catch (WebException webEx)
			{
				response = SingletonHolder566.BuildWebErrorMessage(this, SingletonHolder565.GetErrorContext(), webEx, webServiceUrl);
			}
		}

		/// <summary>
		/// Sends one argument bundle instead of separate parameters. Only the SOAP branch converts
		/// it to the service's argument type; the direct branch passes it through unchanged.
		/// </summary>
		public void CreateActivationKeyFromArgs(string webServiceUrl, string email, QlmArguments arguments, out string response)
		{
			QlmAspService.QlmArguments args = default;
			QlmWebService.QlmService myService = default;
			response = string.Empty;
			SingletonHolder532.BeginLicenseCall(this);
			SingletonHolder533.EnsureConnected(this, webServiceUrl);
			try
			{
				var emailEnc = SingletonHolder065.EncodeActivationKey(wsUtils, email, SingletonHolder568.GetServiceKey(wsUtils), encryptionEncoding);
				var isValid = SingletonHolder534.IsValidServiceUrl(this, webServiceUrl);
				if (isValid)
				{
					response = ArgsKeyRequester.RequestKey(this, SingletonHolder535.ResolveServiceUrl(this, webServiceUrl), emailEnc, arguments);
				}
				else
				{
					args = ArgumentsConverter.ToServiceArguments(arguments);
					myService = SingletonHolder538.CreateServiceClient(this, webServiceUrl, SingletonHolder537.GetProxyConfig(this), enableSoapExtension);
					response = ArgsKeyResponder.GetBody(ArgsRequestBuilder.Send(myService, QlmWebServiceUtils.soapExtension, emailEnc, args)).response;
				}
			}
			catch (WebException webEx)
			{
				response = SingletonHolder566.BuildWebErrorMessage(this, SingletonHolder565.GetErrorContext(), webEx, webServiceUrl);
			}
		}

		/// <summary>
		/// Places an order instead of creating keys directly. Unlike the key methods, vendor is
		/// sent in both branches, and orderStatus arrives as an int, not as the enum.
		/// </summary>
		public void CreateOrderEx(string webServiceUrl, string email, int[] features, int numSeats, bool useMultipleActivationsKey, string qlmVersion, string vendor, string userData1, string affiliateID, DateTime expiryDate, int expiryDuration, string orderID, int orderStatus, out string response)
		{
			QlmWebService.QlmService myService = default;
			response = string.Empty;
			SingletonHolder532.BeginLicenseCall(this);
			SingletonHolder533.EnsureConnected(this, webServiceUrl);
			try
			{
				var emailEnc = SingletonHolder065.EncodeActivationKey(wsUtils, email, SingletonHolder568.GetServiceKey(wsUtils), encryptionEncoding);
				var isValid = SingletonHolder534.IsValidServiceUrl(this, webServiceUrl);
				if (isValid)
				{
					response = OrderRequester.CreateOrder(this, SingletonHolder535.ResolveServiceUrl(this, webServiceUrl), emailEnc, ClientInfoFieldOne.GetValue(this), ClientInfoFieldTwo.GetValue(this), ClientInfoFieldThree.GetValue(this), features, numSeats, useMultipleActivationsKey, qlmVersion, vendor, userData1, affiliateID, expiryDate, expiryDuration, orderID, orderStatus);
				}
				else
				{
					myService = SingletonHolder538.CreateServiceClient(this, webServiceUrl, SingletonHolder537.GetProxyConfig(this), enableSoapExtension);
					response = OrderResponder.GetBody(OrderRequestBuilder.Send(myService, QlmWebServiceUtils.soapExtension, emailEnc, ClientInfoFieldOne.GetValue(this), ClientInfoFieldTwo.GetValue(this), ClientInfoFieldThree.GetValue(this), features, numSeats, useMultipleActivationsKey, qlmVersion, vendor, userData1, affiliateID, expiryDate, expiryDuration, orderID, orderStatus)).response;
				}
			}
			catch (WebException webEx)
			{
				response = SingletonHolder566.BuildWebErrorMessage(this, SingletonHolder565.GetErrorContext(), webEx, webServiceUrl);
			}
		}

		/// <summary>
		/// Returns the data extracted from the server's licence reply, or an empty string when that
		/// reply fails to parse. response keeps the raw reply text, or the error message if the
		/// request failed.
		/// </summary>
		public string CreateComputerBoundTrialKey(string webServiceUrl, string computerID, string computerName, string email, string features, string affiliateID, string userData1, out string response)
		{
			var result = string.Empty;
			response = string.Empty;
			QlmWebService.QlmService myService = default;
			SingletonHolder532.BeginLicenseCall(this);
			SingletonHolder533.EnsureConnected(this, webServiceUrl);
			try
			{
				// The computer ID is encoded with the computer key rather than the service key.
				// The email further down is sent as given.
				var computerIDEnc = SingletonHolder065.EncodeActivationKey(wsUtils, computerID, SingletonHolder064.GetComputerKey(wsUtils), encryptionEncoding);
				var isValid = SingletonHolder534.IsValidServiceUrl(this, webServiceUrl);
				if (isValid)
				{
					response = TrialKeyRequester.RequestKey(this, SingletonHolder535.ResolveServiceUrl(this, webServiceUrl), computerIDEnc, computerName, ClientInfoFieldOne.GetValue(this), ClientInfoFieldTwo.GetValue(this), ClientInfoFieldThree.GetValue(this), email, features, affiliateID, userData1, ClientInfoProvider.GetClientInfo(this));
				}
				else
				{
					myService = SingletonHolder538.CreateServiceClient(this, webServiceUrl, SingletonHolder537.GetProxyConfig(this), enableSoapExtension);
					response = TrialKeyResponder.GetBody(TrialKeyRequestBuilder.Send(myService, QlmWebServiceUtils.soapExtension, computerIDEnc, computerName, ClientInfoFieldOne.GetValue(this), ClientInfoFieldTwo.GetValue(this), ClientInfoFieldThree.GetValue(this), email, features, affiliateID, userData1, ClientInfoProvider.GetClientInfo(this))).response;
				}

			}
			catch (WebException webEx)
			{
				response = SingletonHolder566.BuildWebErrorMessage(this, SingletonHolder565.GetErrorContext(), webEx, webServiceUrl);
			}


			// The parse runs even when the request above failed. In that case response holds the
			// web error message built in the catch, and the parse is expected to reject it, so
			// result stays empty.
			try
			{
				ILicenseInfo resp = SelfHolder568.CreateEmptyLicenseInfo();
				var message = string.Empty;
				// The parse message is thrown away here, so a caller of this method can only tell
				// a failure by an empty return value plus the text left in response.
				if (SingletonHolder564.ParseLicenseInfo(this, response, ref resp, ref message))
				{
					result = SingletonHolder085.GetData(resp);
				}
			}
			catch (WebException webEx)
			{
				response = SingletonHolder566.BuildWebErrorMessage(this, SingletonHolder565.GetErrorContext(), webEx, webServiceUrl);
			}
			return result;
		}

		/// <summary>
		/// Returns the product features parsed from the server reply, or an empty string. The raw
		/// reply is kept local and is not handed back to the caller.
		/// </summary>
		public string GetProductFeatures(string webServiceUrl, string productName, int productID, int majorVersion, int minorVersion, out string errorMessage)
		{
			string result = string.Empty, response = string.Empty;
			errorMessage = string.Empty;
			QlmWebService.QlmService myService = default;
			SingletonHolder532.BeginLicenseCall(this);
			SingletonHolder533.EnsureConnected(this, webServiceUrl);
			try
			{
				// The product name is encoded with the computer key, the same key the trial-key
				// call uses, not the service key used by the activation-key methods.
				var productNameEnc = SingletonHolder065.EncodeActivationKey(wsUtils, productName, SingletonHolder064.GetComputerKey(wsUtils), encryptionEncoding);
				var isValid = SingletonHolder534.IsValidServiceUrl(this, webServiceUrl);
				if (isValid)
				{
					response = FeaturesRequester.GetFeatures(this, SingletonHolder535.ResolveServiceUrl(this, webServiceUrl), productNameEnc, productID, majorVersion, minorVersion);
				}
				else
				{
					myService = SingletonHolder538.CreateServiceClient(this, webServiceUrl, SingletonHolder537.GetProxyConfig(this), enableSoapExtension);
					response = FeaturesResponder.GetBody(FeaturesRequestBuilder.Send(myService, QlmWebServiceUtils.soapExtension, productNameEnc, productID, majorVersion, minorVersion)).result;
				}

			}
			catch (WebException webEx)
			{
				response = SingletonHolder566.BuildWebErrorMessage(this, SingletonHolder565.GetErrorContext(), webEx, webServiceUrl);
			}

			try
			{
				ILicenseInfo productFeatures = SelfHolder568.CreateEmptyLicenseInfo();
				// A parse failure writes its text to errorMessage. A network failure, by contrast,
				// is not written to errorMessage at this point; it arrives as response and
				// surfaces only through whatever the parse reports about it.
				if (SingletonHolder564.ParseLicenseInfo(this, response, ref productFeatures, ref errorMessage))
				{
					result = ProductFeaturesReader.GetFeatures(productFeatures);
				}
			}
			catch (WebException webEx)
			{
				errorMessage = SingletonHolder566.BuildWebErrorMessage(this, SingletonHolder565.GetErrorContext(), webEx, webServiceUrl);
			}
			return result;
		}

		/// <summary>
		/// Older single-feature overload. Nothing is sent here beyond building the array; the
		/// network call and all error handling belong to ActivationKeyCreator.
		/// </summary>
		public void CreateActivationKey(string webServiceUrl, string email, int features, int numSeats, bool useMultipleActivationsKey, string qlmVersion, string vendor, string userData1, string affiliateID, out string response)
		{
			response = string.Empty;
			// Callers of this overload pass a single feature value; it goes into slot 0 of a
			// four-slot feature array and the other three slots are sent as zero.
			var featureList = new int[4];
			featureList[0] = features;
			featureList[1] = 0;
			featureList[2] = 0;
			featureList[3] = 0;
			ActivationKeyCreator.CreateActivationKey(this, webServiceUrl, email, featureList, numSeats, useMultipleActivationsKey, qlmVersion, vendor, userData1, affiliateID, ref response);
		}
	}
}
