/*
 * Connectivity checks and product-catalogue sync are run against a licensing web service, through
 * either a native HTTP path or a WCF SOAP client. UseNetCoreServer picks the path for each call,
 * and CreateServiceWithEndpoint builds the SOAP client from the instance's GUID,
 * enableSoapExtension and simulateNoConnectivity settings. Apart from the two connectivity checks,
 * each operation first calls DisplayNagDialog and ActivateWithWebService. It then encrypts its key
 * argument with a wsUtils key and encryptionEncoding, and makes the call. A WebException is turned
 * into an error reply by ConstructErrorResponse and then parsed by ParseResults like any server
 * reply, so callers get a bool plus text instead of an exception.
 */
using System;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.Net;
using System.Security.Cryptography;
using Microsoft.Win32;
using System.Reflection;
using System.Data;
using System.Management;
using System.Security.Permissions;
using System.Net.NetworkInformation;
using System.Xml; // for XmlDocument()
using System.Web; // for HttpUtility
using System.Xml.Serialization; // For XmlInclude
using System.Security.Principal;
using System.Runtime.InteropServices;

using DorveTo.QlmWebService;
using DorveTo.QlmAspService;
using QlmAspService = DorveTo.QlmWebService;


namespace DorveTo
{
    public partial class QlmLicense : IQlmLicense, IDisposable
    {
        #region The WebService's SOAP operations

        /// <summary>
        /// This contract description is provided as a convenience so one can modify the endpoint's SOAP 
        /// through the use of a WebServiceReference and its proxy.
        /// This allows one to control the webservice endpoint address and behavior configuration at 
        /// runtime.
        /// </summary>
        public static ContractDescription ConfigContractDescription()
        {
            ContractDescription cd;

            // The contract is read from the generated SOAP interface type, so it reflects the
            // proxy's operations rather than any live endpoint.
            cd = ContractDescription.GetContract(typeof(QlmAspService.QlmServiceSoap));

            return cd;
        }

        /// <summary>
        /// Returns a proxy to the webservice SOAP operations.
        /// </summary>
        /// <returns></returns>
        internal QlmService GetService(string webServiceUrl, string guid)
        {
            QlmService wsProxy;

            // Uses the instance's enableSoapExtension field, so this gives the same client
            // configuration as the internal operations in this class.
            wsProxy = CreateServiceWithEndpoint(webServiceUrl, guid, enableSoapExtension);

            return wsProxy;
        }


        internal QlmService CreateServiceWithEndpoint(string webServiceUrl, string guid, bool enableSoapExtension)
        {
            // The URL passed in goes through GetWebServiceUrl first, and that transformed string,
            // not the raw argument, is what both the endpoint and the security check below use.
            string serviceUrl = GetWebServiceUrl(webServiceUrl);
            var endpointAddress = new EndpointAddress(serviceUrl);
            // The lowercased URL is compared against a resolved prefix string, and the result
            // chooses the binding that ConfigBinding returns.
            bool isSecure = serviceUrl.ToLowerInvariant().StartsWith(StringResolver.GetErrorMessage(48442));

            var client = new QlmService(ConfigBinding(isSecure), endpointAddress);

            //
            // add the custom behavior to the endpoint
            //
            client.Endpoint.EndpointBehaviors.Add(new WSEndPointMessageBehavior());

            // The SOAP extension is attached with the caller's guid; the flag passed in decides
            // whether it is enabled.
            wsUtils.AttachSoapExtension(client, guid, enableSoapExtension);

            // The throw comes after the client is fully built, so callers take their WebException
            // path as if the network had failed, and the built client is discarded.
            if (simulateNoConnectivity == true)
            {
                throw new WebException(StringResolver.GetErrorMessage(48417));
            }

            return client;
        }

        #endregion Internal operations

        #region Public and Internal operations

        public bool Ping(string webServiceUrl, out string response, out DateTime serverDate)
        {
            bool isConnected;
            ILicenseInfo serverInfo;
            string results;
            QlmService wsProxy;

            // These defaults are what callers see on every early return: false, MinValue and an
            // empty or error string.
            isConnected = false;
            serverDate = DateTime.MinValue;
            response = string.Empty;

            DisplayNagDialog();

            // With fast ping on, a failed PingServer check ends the call before any web service
            // request, leaving PingServer's output in response.
            if (EnableFastPing)
            {
                if (!PingServer(out response))
                {
                    return false;
                }
            }

            try
            {
                // The native HTTP path is used for URLs that UseNetCoreServer accepts; every
                // other URL goes through the WCF SOAP client.
                if (UseNetCoreServer(webServiceUrl))
                {
                    response = QlmLicenseWebServiceExtensions.Ping(this, GetWebServiceUrl(webServiceUrl));
                }
                else
                {
                    wsProxy = CreateServiceWithEndpoint(webServiceUrl, GUID, enableSoapExtension);
                    // Result blocks on the async SOAP call, so Ping is synchronous on both paths.
                    response = wsProxy.PingAsync(QlmWebServiceUtils.soapExtension).Result.results;
                }
            }
            catch (WebException webex)
            {
                // Only Ping passes true as the last argument here; execution then falls through so
                // the error text is parsed below like a server reply.
                response = ConstructErrorResponse(Resources.tcc,
                    webex, webServiceUrl, true);
            }
            catch (Exception ex)
            {
                // Any other exception returns false at once with the full exception text, skipping
                // ParseResults and leaving serverDate at MinValue.
                response = ex.ToString();
                return false;
            }

            serverInfo = new LicenseInfo();
            results = string.Empty;
            // ParseResults fills serverInfo and the results text; its return value is the
            // connection status.
            isConnected = ParseResults(response, ref serverInfo, ref results);

            serverDate = serverInfo.ServerDate;
            // The caller gets the parsed results text, not the raw reply.
            response = results;

            return isConnected;
        }

        public bool TestUrl(string webServiceUrl, out string response)
        {
            bool isConnected;
            QlmService wsProxy;

            response = string.Empty;
            isConnected = false;

            // Unlike the other operations, TestUrl shows no nag dialog and does not activate
            // first; success means only that a non-blank version string came back.
            try
            {
                if (UseNetCoreServer(webServiceUrl))
                {
                    response = QlmLicenseWebServiceExtensions.TestUrl(this, GetWebServiceUrl(webServiceUrl));

                    // Both paths set isConnected when a non-empty version reply comes back.
                    isConnected = !String.IsNullOrWhiteSpace(response);
                }
                else
                {
                    wsProxy = CreateServiceWithEndpoint(webServiceUrl, GUID, enableSoapExtension);
                    response = wsProxy.GetWebServiceVersionAsync().Result;
                    isConnected = !String.IsNullOrWhiteSpace(response);
                }
            }
            catch (WebException webex)
            {
                // After a WebException, isConnected stays false and response holds the constructed
                // error text.
                response = ConstructErrorResponse(Resources.tcc,
                    webex, webServiceUrl);
            }
            catch (Exception ex)
            {
                response = ex.ToString();
                isConnected = false;
            }

            return isConnected;
        }
        public bool IsOperationEnabled(string webServiceUrl, string operation)
        {
            string encryptedMsg;
            string returnResults;
            string results;
            ILicenseInfo serverInfo;
            QlmService wsProxy;
            bool noExceptions;

            returnResults = string.Empty;

            DisplayNagDialog();
            // Activation runs before the request is built, outside the try, so any exception it
            // raises reaches the caller.
            ActivateWithWebService(webServiceUrl);

            try
            {
                // The operation name is encrypted with the communication key, whereas the product
                // operations below use the admin key.
                encryptedMsg = wsUtils.EncryptArguments(operation, wsUtils.CommunicationEncryptionKey, encryptionEncoding);

                if (UseNetCoreServer(webServiceUrl))
                {
                    returnResults = QlmLicenseWebServiceExtensions.IsOperationEnabled(this, GetWebServiceUrl(webServiceUrl), encryptedMsg);
                }
                else
                {
                    wsProxy = CreateServiceWithEndpoint(webServiceUrl, GUID, enableSoapExtension);
                    returnResults = wsProxy.IsOperationEnabledAsync(QlmWebServiceUtils.soapExtension, encryptedMsg).Result.response;
                }
            }

            catch (WebException webex)
            {
                returnResults = ConstructErrorResponse(Resources.tcc,
                    webex, webServiceUrl);
            }

            // Only the bool is returned, and the parsed text is dropped; exceptions other than
            // WebException propagate to the caller.
            results = String.Empty;
            serverInfo = new LicenseInfo();
            noExceptions = ParseResults(returnResults, ref serverInfo, ref results);

            return noExceptions;
        }

        /// <summary>
        /// Get all product definitions from the Product table.
        /// An ADO.NET DataSet object will be populated - passed in an argument as a string.
        /// </summary>
        /// <param name="webServiceUrl"></param>
        /// <param name="serverDate"></param>
        /// <param name="dataSet"></param>
        /// <param name="response"></param>
        public void DownloadProducts(string webServiceUrl, ref DateTime serverDate, ref string dataSet, out string response)
        {
            DownloadProductsResponse result;
            string responseEncrypted;
            string lastProductUpdate;
            string methodName;
            QlmService wsProxy;

            response = string.Empty;

            DisplayNagDialog();
            ActivateWithWebService(webServiceUrl);

            responseEncrypted = string.Empty;
            // The incoming serverDate is overwritten here, so the request always carries
            // DateTime.MinValue and the parameter works only as an output.
            serverDate = DateTime.MinValue;

            try
            {
                // The encrypted method name is the only argument that identifies the request; the
                // admin key is used because product data is administrative.
                methodName = wsUtils.EncryptArguments(QlmProductInfo.DownloadProductsMethod, wsUtils.AdminEncryptionKey, encryptionEncoding);

                if (UseNetCoreServer(webServiceUrl))
                {
                    // The native path fills serverDate and the encrypted payload by ref, matching
                    // the fields the SOAP path copies out below.
                    response = QlmLicenseWebServiceExtensions.DownloadProducts(this, GetWebServiceUrl(webServiceUrl), methodName, ref serverDate, ref responseEncrypted);
                }
                else
                {
                    wsProxy = CreateServiceWithEndpoint(webServiceUrl, GUID, enableSoapExtension);
                    // The request carries MinValue and an empty string as placeholders; the reply
                    // fields overwrite both.
                    var request = new DownloadProductsRequest(QlmWebServiceUtils.soapExtension, methodName, serverDate, responseEncrypted);
                    result = wsProxy.DownloadProductsAsync(request).Result;
                    response = result.result;
                    serverDate = result.lastProductUpdate;
                    responseEncrypted = result.eDataSet;
                }
            }
            catch (WebException webex)
            {
                response = ConstructErrorResponse(Resources.tcc,
                    webex, webServiceUrl);
            }
            // Decryption runs even after a WebException, in which case responseEncrypted is still
            // empty.
            try
            {
                lastProductUpdate = string.Empty;

                // DecryptDataSet uses the same admin key and encoding as the request, and writes
                // the dataset XML into the caller's ref argument.
                wsUtils.DecryptDataSet(responseEncrypted, wsUtils.AdminEncryptionKey, encryptionEncoding, ref dataSet, ref lastProductUpdate);

                // If decryption yields nothing usable, the caller receives the raw reply string
                // unchanged as the dataset.
                if (string.IsNullOrWhiteSpace(dataSet))
                {
                    dataSet = responseEncrypted;
                }
            }
            catch (WebException webex)
            {
                response = ConstructErrorResponse(Resources.tcc,
                    webex, webServiceUrl);
            }
        }


        /// <summary>
        /// Uploads the given products dataset to the server's Product table.
        /// 
        /// Returns true on success, otherwise returns false and the errorMessage is provided together on failure.
        /// </summary>
        /// <param name="webServiceUrl"></param>
        /// <param name="productsXml"></param>
        /// <param name="updatedUtcDate">The original server date prior to make any modifications on the product information.</param>
        /// <param name="response"></param>
        /// <returns></returns>
        public bool UploadProducts(string webServiceUrl, string productsXml, DateTime updatedUtcDate, out string response)
        {
            // This overload always overwrites the server's current product contents.
            return UploadProducts(webServiceUrl, productsXml, updatedUtcDate, true, out response);
        }

        /// <summary>
        /// Uploads the given products dataset to the server's Product table, optionally overwriting the current contents.
        /// </summary>
        /// <param name="webServiceUrl"></param>
        /// <param name="productsXml"></param>
        /// <param name="updatedUtcDate"></param>
        /// <param name="overwrite"></param>
        /// <param name="response"></param>
        /// <returns></returns>
        public bool UploadProducts(string webServiceUrl, string productsXml, DateTime updatedUtcDate, bool overwrite, out string response)
        {
            bool success;
            string responseEncrypted;
            string results;
            ILicenseInfo serverInfo;
            int errCode;

            response = String.Empty;

            DisplayNagDialog();
            ActivateWithWebService(webServiceUrl);

            try
            {
                // GetExecutingAssembly returns the assembly holding this code, so the name sent is
                // this library's file name, not the host program's.
                var callerExecutable = System.IO.Path.GetFileName(Assembly.GetExecutingAssembly().Location);

                // That file name, encrypted with the admin key, is the value sent as the first
                // argument; the products XML goes in clear.
                responseEncrypted = wsUtils.EncryptArguments(callerExecutable, wsUtils.AdminEncryptionKey, encryptionEncoding);

                if (UseNetCoreServer(webServiceUrl))
                {
                    response = QlmLicenseWebServiceExtensions.UploadProductsEx2(this, GetWebServiceUrl(webServiceUrl), responseEncrypted, productsXml, updatedUtcDate, overwrite);
                }
                else
                {
                    QlmService proxy = CreateServiceWithEndpoint(webServiceUrl, GUID, enableSoapExtension);
                    try
                    {
                        // Result wraps any fault in an AggregateException, which is why the
                        // handler below catches that type and not a WebException.
                        response = proxy.UploadProductsAsync(QlmWebServiceUtils.soapExtension, responseEncrypted, productsXml, updatedUtcDate, overwrite).Result.result;
                    }
                    catch (AggregateException aggex)
                    {
                        // The HRESULT of the aggregate exception decides whether to retry. For any
                        // other code the fault is swallowed, response stays empty, and
                        // ParseResults below decides the outcome.
                        errCode = Marshal.GetHRForException(aggex);
                        //
                        // hack for SOAP rc3_. This SOAP package does not understand the new [ignoreOverwrite] parameter.
                        // It will throw the following error code : '-2146233088'.
                        bool isSoapOutOfDate = errCode == -2146233088;
                        //
                        //
                        if (isSoapOutOfDate == true)
                        {
                            // The retry uses the v2 operation, which has no overwrite parameter,
                            // so the caller's overwrite choice is not sent on this path.
                            response = proxy.UploadProducts_v2Async(QlmWebServiceUtils.soapExtension, responseEncrypted, productsXml, updatedUtcDate).Result.result;
                        }
                    }
                }
            }
            catch (WebException webex)
            {
                response = ConstructErrorResponse(Resources.tcc,
                    webex, webServiceUrl);
            }

            serverInfo = new LicenseInfo();
            results = String.Empty;
            // Success comes only from parsing the reply; the results text is discarded and
            // response keeps the raw or error text.
            success = ParseResults(response, ref serverInfo, ref results);

            return success;
        }

        /// <summary>
        /// Updates the latest version information of a product on the server.
        /// </summary>
        /// <param name="webServiceUrl"></param>
        /// <param name="xmlVersionInformation"></param>
        /// <param name="productID"></param>
        /// <param name="majorVersion"></param>
        /// <param name="minorVersion"></param>
        /// <param name="errorMessage"></param>
        /// <returns></returns>
        public bool UpdateProductLatestVersionInformation(string webServiceUrl, string xmlVersionInformation, int productID, int majorVersion, int minorVersion, out string errorMessage)
        {
            string result;
            string responseEncrypted;
            ILicenseInfo serverInfo;
            bool success;

            result = String.Empty;
            errorMessage = String.Empty;

            DisplayNagDialog();
            ActivateWithWebService(webServiceUrl);

            try
            {
                // Only the version XML is encrypted; the product ID and version numbers are sent
                // as plain arguments.
                responseEncrypted = wsUtils.EncryptArguments(xmlVersionInformation, wsUtils.AdminEncryptionKey, encryptionEncoding);

                if (UseNetCoreServer(webServiceUrl))
                {
                    result = QlmLicenseWebServiceExtensions.UpdateProductLatestVersionInformation(this, GetWebServiceUrl(webServiceUrl), responseEncrypted, productID, majorVersion, minorVersion);
                }
                else
                {
                    var wsProxy = CreateServiceWithEndpoint(webServiceUrl, GUID, enableSoapExtension);
                    var response = wsProxy.UpdateProductLatestVersionInformationAsync(QlmWebServiceUtils.soapExtension, responseEncrypted, productID, majorVersion, minorVersion).Result;

                    result = response.result;
                }
            }
            catch (WebException webex)
            {
                result = ConstructErrorResponse(Resources.tcc,
                    webex, webServiceUrl);
            }

            serverInfo = new LicenseInfo();
            // The parsed results text goes straight into errorMessage, so it holds the server's
            // message whether the call succeeded or not.
            success = ParseResults(result, ref serverInfo, ref errorMessage);

            return success;
        }
        #endregion
    }

    /// <summary>
    /// The endpoint behaviour CreateServiceWithEndpoint attaches to every client. Its callers give
    /// it no work beyond being attached: the header travels as an argument of each operation.
    /// </summary>
    internal class WSEndPointMessageBehavior : IEndpointBehavior
    {
        /// <summary>
        /// All four members are empty, so attaching this behavior adds no binding parameters and
        /// changes neither the client nor the dispatch runtime.
        /// </summary>
        public void AddBindingParameters(ServiceEndpoint endpoint, System.ServiceModel.Channels.BindingParameterCollection bindingParameters) { }
        public void ApplyClientBehavior(ServiceEndpoint endpoint, System.ServiceModel.Dispatcher.ClientRuntime clientRuntime) { }
        public void ApplyDispatchBehavior(ServiceEndpoint endpoint, System.ServiceModel.Dispatcher.EndpointDispatcher endpointDispatcher) { }
        public void Validate(ServiceEndpoint endpoint) { }
    }
}
