/*
 * Queries a license server for activation records and server metadata. For each URL,
 * UseNetCoreServer picks between calls through QlmLicenseWebServiceExtensions and a SOAP client
 * built by CreateServiceWithEndpoint. Every method here first calls DisplayNagDialog and then
 * ActivateWithWebService with the same URL before making any request. GetServerInfo and
 * GetServerInfoEx hand their work to GetServerInfoEx2, and GetServerInfoEx5 falls back to
 * GetServerInfoEx2 when its SOAP call fails with a matching HRESULT. The server-info methods
 * swallow failures and report them through default outputs, a false return or a null result.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.ComponentModel;
using System.Net;
using System.Security.Cryptography;
using System.Runtime.InteropServices;
using System.Security.Cryptography.X509Certificates;
using System.Resources;
using System.ServiceModel;
using System.Windows.Forms;

using QLM.Internal;

namespace DorveTo
{
    /// <summary>
    /// Class QlmLicense
    /// This class is used in several utilities to perform all operations with the license database over network.
    /// </summary>
    public partial class QlmLicense : IQlmLicense, IDisposable
    {
        /// <summary>
        /// Gets an array of LicenseInfo objects with activation details for a given Master Key.
        /// </summary>
        /// <param name="webServiceUrl">The URL of the QlmWebService..</param>
        /// <param name="activationKey">The activation key.</param>
        /// <param name="message">If not empty, message will return a non-fatal message.</param>
        /// <returns>An array of LicenseInfo items</returns>
        public ILicenseInfo[] GetActivatedSystems(string webServiceUrl, string activationKey, out string message)
        {
            // Holds the raw status string the server returns, which ParseResults reads to decide
            // whether the dataset is used.
            string result = string.Empty;
            string dataSet = string.Empty;
            message = string.Empty;
            // Stays null unless ParseResults accepts the status and the server sends a non-empty
            // dataset. Callers therefore get null, not an empty array, for a network failure, a
            // rejected status or an empty dataset.
            List<ILicenseInfo> licInfoList = null;
            DisplayNagDialog();

            ActivateWithWebService(webServiceUrl);

            try
            {
                // The activation key is encrypted with the communication key and this instance's
                // encoding before either transport sees it, so both paths send only the encrypted
                // form.
                string masterKey = wsUtils.EncryptArguments(activationKey, wsUtils.CommunicationEncryptionKey, this.encryptionEncoding);
                // The same URL check appears in every method here, so a given URL always takes the
                // same transport across these calls.
                bool isNetCoreServer = UseNetCoreServer(webServiceUrl);
                if (isNetCoreServer)
                {
                    // dataSet is passed by ref so the extension can fill it alongside the status
                    // string it returns.
                    result = QlmLicenseWebServiceExtensions.GetActivatedSystems(this, GetWebServiceUrl(webServiceUrl), masterKey, ref dataSet);
                }
                else
                {
                    QlmWebService.QlmService wsClient = CreateServiceWithEndpoint(webServiceUrl, this.GUID, this.enableSoapExtension);
                    QlmAspService.GetActivatedSystemsRequest request = new QlmAspService.GetActivatedSystemsRequest(QlmWebServiceUtils.soapExtension, masterKey, dataSet);
                    // .Result blocks until the SOAP call completes. A failure inside the task
                    // arrives wrapped in an AggregateException, which the WebException handler
                    // below does not catch, so it reaches the caller.
                    var response = wsClient.GetActivatedSystemsAsync(request).Result;
                    result = response.result;
                    dataSet = response.dataSet;
                }

                // li is only a scratch target for ParseResults. The returned activations come from
                // the dataset, not from it.
                ILicenseInfo li = new LicenseInfo();
                // message receives any non-fatal text from ParseResults, whether or not the
                // dataset is then loaded.
                bool parse = ParseResults(result, ref li, ref message);
                if (parse == true)
                {
                    bool hasdataSet = !string.IsNullOrEmpty(dataSet);
                    if (hasdataSet == true)
                    {
                        // The second output of LoadLicenseInfoListFromDataset is discarded.
                        licInfoList = LicenseInfo.LoadLicenseInfoListFromDataset(dataSet, out _);
                    }
                }
            }
            catch (System.Net.WebException ex)
            {
                // After a WebException the method returns normally with licInfoList still null,
                // and message keeps whatever it held when the exception occurred.
                result = ConstructErrorResponse(Resources.tcc, ex, webServiceUrl);
            }

            return licInfoList != null ? licInfoList.ToArray() : null;
        }

        /// <summary>
        /// Gets basic information from the License Server with a given Web Service URL
        /// </summary>
        /// <param name="webServiceUrl">The URL of the QlmWebService..</param>
        /// <param name="qlmVersion">Returns the database version</param>
        /// <param name="productVersion">The product verion number</param>
        /// <param name="productLastUpdate">Time and date of the last product update</param>
        /// <param name="affiliatesLastUpdate">Time and date of the last affiliates update.</param>
        /// <returns>True of successful, False if not.</returns>
        public bool GetServerInfo(string webServiceUrl, out string qlmVersion, out string productVersion, out DateTime productLastUpdate, out DateTime affiliatesLastUpdate)
        {
            // These locals exist only to receive GetServerInfoEx2's extra out parameters. Their
            // values are dropped, so only the first four fields reach the caller.
            string serverLicenseKey = string.Empty;
            string portalLicenseKey = string.Empty;
            string webServiceVersion = string.Empty;
            string portalLicenseKeys = string.Empty;
            var dateLastCustomersUpdate = DateTime.MinValue;
            var dateLastOrganizationsUpdate = DateTime.MinValue;
            var dateLastEmailTemplatesUpdate = DateTime.MinValue;

            bool result = this.GetServerInfoEx2(webServiceUrl, out qlmVersion, out productVersion, out productLastUpdate, out affiliatesLastUpdate, out serverLicenseKey, out portalLicenseKey, out webServiceVersion, out portalLicenseKeys,
                out dateLastCustomersUpdate, out dateLastOrganizationsUpdate, out dateLastEmailTemplatesUpdate);
            return result;
        }

        /// <summary>
        /// Reads only the four basic fields, using the GetServerInfoEx request. Unlike
        /// GetServerInfoEx2, that request carries no encrypted product key.
        /// </summary>
        private bool FetchServerInfo(string webServiceUrl, out string qlmVersion, out string productVersion, out DateTime productLastUpdate, out DateTime affiliatesLastUpdate)
        {
            bool result = false;

            // Outputs are set before the try because C# requires every out parameter to be
            // assigned on all paths, including the empty catch blocks.
            qlmVersion = string.Empty;
            productVersion = string.Empty;
            productLastUpdate = DateTime.MinValue;
            affiliatesLastUpdate = DateTime.MinValue;

            try
            {
                DisplayNagDialog();
                ActivateWithWebService(webServiceUrl);

                try
                {
                    bool isValidUrl = UseNetCoreServer(webServiceUrl);
                    if (isValidUrl)
                    {
                        // result becomes true as soon as the extension returns, without checking
                        // the values it wrote.
                        QlmLicenseWebServiceExtensions.GetServerInfoEx(this, GetWebServiceUrl(webServiceUrl), ref qlmVersion, ref productVersion, ref productLastUpdate, ref affiliatesLastUpdate);
                        result = true;
                    }
                    else
                    {
                        QlmWebService.QlmService wsClient = CreateServiceWithEndpoint(webServiceUrl, GUID, this.enableSoapExtension);
                        // The request carries the outputs' current default values as inputs, and
                        // the reply's fields then replace them.
                        QlmAspService.GetServerInfoExRequest request = new QlmAspService.GetServerInfoExRequest(QlmWebServiceUtils.soapExtension, qlmVersion, productVersion, productLastUpdate, affiliatesLastUpdate);
                        var response = wsClient.GetServerInfoExAsync(request).Result;

                        qlmVersion = response.dbVersion;
                        productVersion = response.productVersion;
                        productLastUpdate = response.dateLastProductUpdate;
                        affiliatesLastUpdate = response.dateLastAffiliatesUpdate;
                        result = true;
                    }
                }
                catch (System.Net.WebException)
                {
                }
            }
            catch
            {
            }

            // true only if a server call completed. A WebException, an AggregateException from
            // .Result, or a failure in DisplayNagDialog or ActivateWithWebService leaves it false
            // with the outputs at their defaults.
            return result;
        }

        public bool GetServerInfoEx(string webServiceUrl, out string qlmVersion, out string productVersion, out DateTime productLastUpdate, out DateTime affiliatesLastUpdate,
            out string serverLicenseKey, out string portalLicenseKey, out string webServiceVersion, out string portalLicenseKeys)
        {
            // GetServerInfoEx2 assigns every out parameter again before any request, so these
            // values are replaced in all cases.
            qlmVersion = string.Empty;
            productVersion = string.Empty;
            productLastUpdate = DateTime.MinValue;
            affiliatesLastUpdate = DateTime.MinValue;
            serverLicenseKey = string.Empty;
            portalLicenseKey = string.Empty;
            webServiceVersion = string.Empty;
            portalLicenseKeys = string.Empty;
            // These receive the customer, organization and email-template dates, which this
            // overload does not pass back to its caller.
            DateTime dateLastCustomersUpdate = DateTime.MinValue;
            DateTime dateLastOrganizationsUpdate = DateTime.MinValue;
            DateTime dateLastEmailTemplatesUpdate = DateTime.MinValue;

            bool temp = GetServerInfoEx2(webServiceUrl, out qlmVersion, out productVersion, out productLastUpdate, out affiliatesLastUpdate,
                out serverLicenseKey, out portalLicenseKey, out webServiceVersion, out portalLicenseKeys,
                out dateLastCustomersUpdate, out dateLastOrganizationsUpdate, out dateLastEmailTemplatesUpdate);

            return temp;
        }

        public bool GetServerInfoEx2(string webServiceUrl, out string qlmVersion, out string productVersion, out DateTime productLastUpdate, out DateTime affiliatesLastUpdate,
            out string serverLicenseKey, out string portalLicenseKey, out string webServiceVersion, out string portalLicenseKeys,
            out DateTime dateLastCustomersUpdate, out DateTime dateLastOrganizationsUpdate, out DateTime dateLastEmailTemplatesUpdate)
        {
            // temp is the return value. It is set only on the success paths below.
            bool temp = false;

            qlmVersion = string.Empty;
            productVersion = string.Empty;
            productLastUpdate = DateTime.MinValue;
            affiliatesLastUpdate = DateTime.MinValue;
            serverLicenseKey = string.Empty;
            portalLicenseKey = string.Empty;
            webServiceVersion = string.Empty;
            portalLicenseKeys = string.Empty;
            dateLastCustomersUpdate = DateTime.MinValue;
            dateLastOrganizationsUpdate = DateTime.MinValue;
            dateLastEmailTemplatesUpdate = DateTime.MinValue;

            try
            {
                DisplayNagDialog();
                ActivateWithWebService(webServiceUrl);

                try
                {
                    LicenseCheck licenseCheck = new LicenseCheck();
                    // Encrypts the product key of a new LicenseCheck with the admin key. The
                    // result goes into both SOAP requests below, while the UseNetCoreServer path
                    // does not pass it.
                    string communicationEncryptionKey = wsUtils.EncryptArguments(licenseCheck.ProductKey, wsUtils.AdminEncryptionKey, encryptionEncoding);

                    bool isValidUrl = UseNetCoreServer(webServiceUrl);
                    if (isValidUrl)
                    {
                        // A null DbInfo leaves temp false and every output at its default.
                        DbInfo response = QlmLicenseWebServiceExtensions.GetServerInfo4(this, GetWebServiceUrl(webServiceUrl));
                        if (response != null)
                        {
                            qlmVersion = response.DbVersion;
                            productVersion = response.ProductVersion;
                            productLastUpdate = response.LastProductUpdate;
                            affiliatesLastUpdate = response.LastAffiliatesUpdate;
                            serverLicenseKey = response.LicenseKey;
                            portalLicenseKey = response.PortalLicenseKey;
                            webServiceVersion = response.WebServiceVersion;
                            portalLicenseKeys = response.PortalLicenseKeys;
                            dateLastCustomersUpdate = response.LastCustomersUpdate;
                            dateLastOrganizationsUpdate = response.LastOrganizationsUpdate;
                            dateLastEmailTemplatesUpdate = response.LastEmailTemplatesUpdate;

                            temp = true;
                        }
                    }
                    else
                    {
                        QlmWebService.QlmService wsClient = CreateServiceWithEndpoint(webServiceUrl, GUID, this.enableSoapExtension);
                        try
                        {
                            // The Ex3 request returns portalLicenseKeys as well. On this SOAP path
                            // the customer, organization and email-template dates are never
                            // filled, so they stay DateTime.MinValue.
                            QlmAspService.GetServerInfoEx3Request request = new QlmAspService.GetServerInfoEx3Request(QlmWebServiceUtils.soapExtension, communicationEncryptionKey, qlmVersion, productVersion,
                                productLastUpdate, affiliatesLastUpdate, serverLicenseKey, portalLicenseKey, webServiceVersion, portalLicenseKeys);
                            QlmAspService.GetServerInfoEx3Response response = wsClient.GetServerInfoEx3Async(request).Result;

                            qlmVersion = response.dbVersion;
                            productVersion = response.productVersion;
                            productLastUpdate = response.dateLastProductUpdate;
                            affiliatesLastUpdate = response.dateLastAffiliatesUpdate;
                            serverLicenseKey = response.serverLicenseKey;
                            portalLicenseKey = response.portalLicenseKey;
                            webServiceVersion = response.webServiceVersion;
                            portalLicenseKeys = response.portalLicenseKeys;
                        }
                        catch (AggregateException ae)
                        {
                            // The HRESULT is read from the AggregateException wrapper itself, not
                            // from its inner exception, and compared with the fixed value below.
                            int aeHR = Marshal.GetHRForException(ae);
                            bool isNotImplemented = (aeHR == unchecked((int)0x80131500));
                            if (isNotImplemented == true)
                            {
                                // On a match, the older Ex2 request is sent on the same client. It
                                // has no portalLicenseKeys field, so that output stays empty.
                                QlmAspService.GetServerInfoEx2Request request = new QlmAspService.GetServerInfoEx2Request(QlmWebServiceUtils.soapExtension, communicationEncryptionKey, qlmVersion, productVersion,
                                    productLastUpdate, affiliatesLastUpdate, serverLicenseKey, portalLicenseKey, webServiceVersion);
                                QlmAspService.GetServerInfoEx2Response response = wsClient.GetServerInfoEx2Async(request).Result;

                                qlmVersion = response.dbVersion;
                                productVersion = response.productVersion;
                                productLastUpdate = response.dateLastProductUpdate;
                                affiliatesLastUpdate = response.dateLastAffiliatesUpdate;
                                serverLicenseKey = response.serverLicenseKey;
                                portalLicenseKey = response.portalLicenseKey;
                                webServiceVersion = response.webServiceVersion;
                            }
                        }

                        // Set once the Ex3 call succeeds or its handler finishes. This includes
                        // the case where the HRESULT does not match and no values were read.
                        temp = true;
                    }
                }
                catch (System.Net.WebException)
                {
                }
            }
            catch
            {
            }

            // false if the .NET Core path got a null DbInfo, or if any exception escaped to the
            // two handlers above.
            return temp;
        }

        public DbInfo GetServerInfoEx5(string webServiceUrl)
        {
            // Stays null unless the server returns XML or the Ex2 fallback below runs.
            DbInfo result = null;
            string encryptedServerInfoXmlStr = string.Empty;

            try
            {
                DisplayNagDialog();
                ActivateWithWebService(webServiceUrl);

                try
                {
                    LicenseCheck licenseCheck = new LicenseCheck();
                    // Same encrypted product key as in GetServerInfoEx2. Here both transports send
                    // it.
                    string communicationEncryptionKey = wsUtils.EncryptArguments(licenseCheck.ProductKey, wsUtils.AdminEncryptionKey, encryptionEncoding);

                    bool isValidUrl = UseNetCoreServer(webServiceUrl);
                    if (isValidUrl)
                    {
                        // encryptedServerInfoXmlStr is filled by ref and parsed after the
                        // transport branch.
                        QlmLicenseWebServiceExtensions.GetServerInfoEx5(this, GetWebServiceUrl(webServiceUrl), communicationEncryptionKey, ref encryptedServerInfoXmlStr);
                    }
                    else
                    {
                        QlmWebService.QlmService wsClient = CreateServiceWithEndpoint(webServiceUrl, GUID, this.enableSoapExtension);
                        try
                        {
                            QlmAspService.GetServerInfoEx5Request request = new QlmAspService.GetServerInfoEx5Request(QlmWebServiceUtils.soapExtension, communicationEncryptionKey, encryptedServerInfoXmlStr);
                            var response = wsClient.GetServerInfoEx5Async(request).Result;
                            // Only the XML string is taken here. Parsing happens once, below, for
                            // both transports.
                            encryptedServerInfoXmlStr = response.serverInfoXml;
                        }
                        catch (AggregateException ae)
                        {
                            int aeHR = Marshal.GetHRForException(ae);
                            bool isNotImplemented = (aeHR == unchecked((int)0x80131500));
                            if (isNotImplemented == true)
                            {
                                // The fallback fills a new DbInfo through GetServerInfoEx2, which
                                // calls DisplayNagDialog and ActivateWithWebService again. Because
                                // it goes through SOAP, its three newer dates stay
                                // DateTime.MinValue. Passing DbInfo members as out arguments
                                // requires them to be fields.
                                result = new DbInfo();
                                GetServerInfoEx2(webServiceUrl, out result.DbVersion, out result.ProductVersion, out result.LastProductUpdate, out result.LastAffiliatesUpdate,
                                    out result.LicenseKey, out result.PortalLicenseKey, out result.WebServiceVersion, out result.PortalLicenseKeys,
                                    out result.LastCustomersUpdate, out result.LastOrganizationsUpdate, out result.LastEmailTemplatesUpdate);
                            }
                        }
                    }
                }
                catch (System.Net.WebException)
                {
                }

                // After the fallback the XML string is still empty, so this block is skipped and
                // the fallback DbInfo is kept. Any XML that did arrive replaces result with a
                // fresh DbInfo.
                if (string.IsNullOrWhiteSpace(encryptedServerInfoXmlStr) == false)
                {
                    result = new DbInfo();
                    // result is assigned before InitFromXml runs. If parsing throws, the outer
                    // handler swallows the exception and the caller receives that DbInfo as
                    // InitFromXml left it.
                    result.InitFromXml(encryptedServerInfoXmlStr);
                }
            }
            catch
            {
            }

            // null means no XML arrived and no fallback ran, for example after a WebException or
            // an AggregateException whose HRESULT did not match.
            return result;
        }
    }
}
