/*
 * Fetches administrative data and license content from a licensing web service and stores license
 * and product-property XML locally. The dataset downloads for affiliates, a user group, computer
 * properties and organizations share one sequence: show the nag dialog, activate against the
 * service, encrypt the request argument with the admin key, and call either the .NET Core
 * extension methods or the SOAP service. Each then decrypts the returned dataset into the caller's
 * ref string. The license-file and product-property downloads write the XML to the key store when
 * no path is set, and otherwise to a file whose folder PrepareFolderPath resolves and creates.
 */
using System;
using System.IO;
using System.Text;
using System.Reflection;
using System.Web;

using QlmIO;
using DorveTo.QlmWebService;

namespace DorveTo
{
    public partial class QlmLicense : IQlmLicense, IDisposable
    {
        /// <summary>
        /// The request argument is a resolved, encrypted resource string, not caller input;
        /// lastAffiliateUpdate is sent to the server and replaced by the returned value on the SOAP
        /// path.
        /// </summary>
        public void DownloadAffiliates(String webServiceUrl, ref DateTime lastAffiliateUpdate, ref String dataSet, out String response)
        {
            // Holds the encrypted dataset from the server; if a WebException is caught it stays
            // empty, yet the decryption at the end still runs on it.
            String dataSetOut = String.Empty;
            response = String.Empty;

            // The nag dialog and activation run before any request, on every call.
            DisplayNagDialog();
            ActivateWithWebService(webServiceUrl);

            try
            {
                QlmAspService.DownloadAffiliatesRequest request;
                QlmAspService.DownloadAffiliatesResponse retval;

                String inValue = wsUtils.EncryptArguments(StringResolver.GetErrorMessage(48223), wsUtils.AdminEncryptionKey, encryptionEncoding);

                // UseNetCoreServer decides which transport is used; both paths fill the same
                // response and dataSetOut.
                if (UseNetCoreServer(webServiceUrl))
                {
                    response = QlmLicenseWebServiceExtensions.DownloadAffiliates(this, GetWebServiceUrl(webServiceUrl), inValue, ref lastAffiliateUpdate, ref dataSetOut);
                }
                else
                {
                    QlmService service = CreateServiceWithEndpoint(webServiceUrl, GUID, enableSoapExtension);
                    request = new QlmAspService.DownloadAffiliatesRequest(QlmWebServiceUtils.soapExtension, inValue, lastAffiliateUpdate, dataSetOut);
                    // Result blocks the calling thread until the SOAP call completes.
                    retval = service.DownloadAffiliatesAsync(request).Result;
                    dataSetOut = retval.eDataSet;
                    lastAffiliateUpdate = retval.lastAffiliateUpdate;
                    response = retval.result;
                }
            }
            catch (System.Net.WebException exception)
            {
                // A WebException becomes response text instead of propagating, so callers must
                // inspect response for failure.
                response = ConstructErrorResponse(Resources.tcc, exception, webServiceUrl);
            }

            String errorMessage = String.Empty;
            // The decrypted dataset lands in the caller's dataSet; the decryption error message is
            // kept in a local and discarded.
            wsUtils.DecryptDataSet(dataSetOut, wsUtils.AdminEncryptionKey, encryptionEncoding, ref dataSet, ref errorMessage);
        }


        public void GetUserGroup(String webServiceUrl, String userGroup, ref String dataSet, out String response)
        {
            String dataSetOut = String.Empty;
            response = String.Empty;

            DisplayNagDialog();
            ActivateWithWebService(webServiceUrl);

            try
            {
                QlmAspService.GetUserGroupRequest request;
                QlmAspService.GetUserGroupResponse retval;

                // The caller's user group name is encrypted with the admin key before it is sent.
                String inValue = wsUtils.EncryptArguments(userGroup, wsUtils.AdminEncryptionKey, encryptionEncoding);

                if (UseNetCoreServer(webServiceUrl))
                {
                    response = QlmLicenseWebServiceExtensions.GetUserGroup(this, GetWebServiceUrl(webServiceUrl), inValue, ref dataSetOut);
                }
                else
                {
                    QlmService service = CreateServiceWithEndpoint(webServiceUrl, GUID, enableSoapExtension);
                    request = new QlmAspService.GetUserGroupRequest(QlmWebServiceUtils.soapExtension, inValue, dataSetOut);
                    retval = service.GetUserGroupAsync(request).Result;
                    dataSetOut = retval.eDataSet;
                    response = retval.result;
                }
            }
            catch (System.Net.WebException exception)
            {
                response = ConstructErrorResponse(Resources.tcc, exception, webServiceUrl);
            }

            String errorMessage = String.Empty;
            // Same decryption step as the other downloads, with the error text again discarded.
            wsUtils.DecryptDataSet(dataSetOut, wsUtils.AdminEncryptionKey, encryptionEncoding, ref dataSet, ref errorMessage);
        }


        public void DownloadComputerProperties(string webServiceUrl, string activationKey, ref String dataSet, out String response)
        {
            String dataSetOut = String.Empty;
            response = String.Empty;

            DisplayNagDialog();
            ActivateWithWebService(webServiceUrl);

            try
            {
                QlmAspService.DownloadComputerPropertiesRequest request;
                QlmAspService.DownloadComputerPropertiesResponse retval;

                // The activation key identifies which computers' properties to fetch and is sent
                // encrypted.
                String inValue = wsUtils.EncryptArguments(activationKey, wsUtils.AdminEncryptionKey, encryptionEncoding);

                if (UseNetCoreServer(webServiceUrl))
                {
                    response = QlmLicenseWebServiceExtensions.DownloadComputerProperties(this, GetWebServiceUrl(webServiceUrl), inValue, ref dataSetOut);
                }
                else
                {
                    QlmService service = CreateServiceWithEndpoint(webServiceUrl, GUID, enableSoapExtension);
                    request = new QlmAspService.DownloadComputerPropertiesRequest(QlmWebServiceUtils.soapExtension, inValue, dataSetOut);

                    // Only the SOAP path has this inner handler, because Result wraps failures in
                    // AggregateException.
                    try
                    {
                        retval = service.DownloadComputerPropertiesAsync(request).Result;
                        dataSetOut = retval.eDataSet;
                        response = retval.result;
                    }
                    catch (AggregateException exception)
                    {
                        // Only an AggregateException whose HResult equals 0x80131500 becomes an
                        // error response; any other kind is rethrown.
                        var isGeneralException = exception.HResult == unchecked((int)0x80131500);

                        if (isGeneralException)
                        {
                            response = ConstructErrorMessage("", exception);
                        }
                        else
                        {
                            // A rethrown exception leaves the method and skips the final
                            // decryption; the outer handler does not catch it because it is not a
                            // WebException.
                            throw exception;
                        }
                    }
                }
            }
            catch (System.Net.WebException exception)
            {
                response = ConstructErrorResponse(Resources.tcc, exception, webServiceUrl);
            }

            String errorMessage = String.Empty;
            wsUtils.DecryptDataSet(dataSetOut, wsUtils.AdminEncryptionKey, encryptionEncoding, ref dataSet, ref errorMessage);
        }



        /// <summary>
        /// Resolves a configured path. Environment variables are expanded first, and a bare file
        /// name with no folder is placed beside the executing assembly. For example, "lic.xml"
        /// gives an empty directory name, so it becomes the assembly folder joined with "lic.xml".
        /// </summary>
        private String PrepareFolderPath(String path, Boolean createFolder)
        {
            path = Environment.ExpandEnvironmentVariables(path);
            String location = System.IO.Path.GetDirectoryName(path);

            if (String.IsNullOrWhiteSpace(location))
            {
                Assembly assembly = Assembly.GetExecutingAssembly();
                location = System.IO.Path.GetDirectoryName(assembly.Location);
                path = System.IO.Path.Combine(location, path);
            }

            // When createFolder is false, the path is returned without touching the disk.
            if (!createFolder)
            {
                return path;
            }

            if (!Directory.Exists(location))
            {
                // A failure to create the folder is logged as event 730 and the path is still
                // returned, so the caller's later write is where the failure shows.
                try
                {
                    Directory.CreateDirectory(location);
                }
                catch (Exception exception)
                {
                    String message = String.Format(StringResolver.GetErrorMessage(48246), location, exception.ToString());
                    LogEvent((int)System.Diagnostics.EventLogEntryType.Error,
                        730, StringResolver.GetErrorMessage(48140), message);
                }
            }

            return path;
        }



        /// <summary>
        /// Returns false with an empty errorMessage when GetLicenseFile fails. Otherwise it returns
        /// the key-store result or, for a file, true only when the write succeeds.
        /// </summary>
        public bool DownloadLicenseFileFromServer(String webServiceUrl, String ak, String computerID, out String errorMessage)
        {
            bool result = false;
            String licenseFileXmlText = String.Empty;
            bool storeExists = false, storeUpdated = false;

            errorMessage = String.Empty;

            bool status = GetLicenseFile(webServiceUrl, ak, String.Empty, computerID, out licenseFileXmlText);

            if (status == false)
            {
                return false;
            }

            // These values are captured, but nothing below reads them.
            EStoreKeysTo location = StoreKeysLocation;

            QlmEncryptionAlgorigthm encryptionAlgorigthm = EncryptionAlgorithm;

            try
            {
                // With no LicenseFilePath set, the license goes to the key store instead of a file.
                // The store result is returned directly and the file branch is skipped.
                if (String.IsNullOrWhiteSpace(LicenseFilePath))
                {
                    // The fixed final argument of 0 and the out flags from StoreCookie are not
                    // inspected here; only its boolean result and errorMessage reach the caller.
                    return StoreCookie(licenseFileXmlText, StringResolver.GetErrorMessage(48174), 0, out storeExists, out storeUpdated, out errorMessage);
                }

                String fileName = PrepareFolderPath(LicenseFilePath, createFolder: true);

                try
                {
                    // UTF8Encoding(false) writes the XML without a byte order mark.
                    File.WriteAllText(fileName, licenseFileXmlText, new UTF8Encoding(false));
                    result = true;
                }
                catch (Exception exception)
                {
                    // The error message combines the target file name with the full exception
                    // text.
                    errorMessage = String.Format(StringResolver.GetErrorMessage(48171), fileName, exception.ToString());
                }
            }
            catch
            {
            }

            return result;
        }



        /// <summary>
        /// The XML is stored only if ParseResults accepts the server's result string; otherwise it
        /// returns false with errorMessage still empty.
        /// </summary>
        public Boolean DownloadProductPropertiesFromServer(String webServiceUrl, String ak, out String errorMessage)
        {
            Boolean result = false;
            String retVal = null;
            bool storeExists = false, storeUpdated = false;


            errorMessage = String.Empty;


            // GetProductProperties returns the XML to store and, through retVal, the status text
            // that is parsed next.
            String licenseFileXmlText = GetProductProperties(webServiceUrl, ak, out retVal);
            // licenseInfo and version are filled by ParseResults but are not used afterwards; only
            // its status matters here.
            ILicenseInfo licenseInfo = new LicenseInfo();
            String version = String.Empty;

            Boolean status = ParseResults(retVal, ref licenseInfo, ref version);
            if (status == false)
            {
                return false;
            }


            try
            {
                // Same storage rule as license files: the key store when ProductPropertiesFilePath is blank,
                // otherwise a file at that path.
                if (String.IsNullOrWhiteSpace(ProductPropertiesFilePath))
                {
                    return StoreCookie(licenseFileXmlText, StringResolver.GetErrorMessage(46071), 0, out storeExists, out storeUpdated, out errorMessage);
                }

                // PrepareFolderPath resolves the path and creates the folder, so a relative
                // ProductPropertiesFilePath resolves beside the assembly.
                String fileName = PrepareFolderPath(ProductPropertiesFilePath, createFolder: true);

                try
                {
                    File.WriteAllText(fileName, licenseFileXmlText, new UTF8Encoding(false));
                    result = true;
                }
                catch (Exception exception)
                {
                    errorMessage = String.Format(StringResolver.GetErrorMessage(46066), fileName, exception.ToString());
                }
            }
            catch
            {
            }

            return result;
        }



        /// <summary>
        /// Removes every '&amp;' and any character outside the allowed XML character ranges,
        /// returning an empty string for null or empty input. For example, "a&amp;b" followed by
        /// U+0001 and "c" becomes "abc": the ampersand is skipped and U+0001 is below 0x20.
        /// </summary>
        internal static string StripInvalidXmlChars(string textIn)
        {
            StringBuilder textOut = new StringBuilder();
            Char current;

            try
            {
                if ((textIn == null) || (textIn == String.Empty)) return "";

                for (int i = 0; i < textIn.Length; i++)
                {
                    current = textIn[i];

                    if (current == '&')
                    {
                        continue;
                    }


                    if ((current == 0x9) || (current == 0xA) || (current == 0xD) || ((current >= 0x20) && (current <= 0xD7FF)) || ((current >= 0xE000) && (current <= 0xFFFD)) || ((current >= 0x10000) && (current <= 0x10FFFF)))
                        textOut.Append(current);
                }
            }
            catch
            {
            }

            return textOut.ToString();
        }


        /// <summary>
        /// HTML-decodes the text, turning "&amp;lt;a&amp;gt;" into "&lt;a&gt;".
        /// </summary>
        private string ExtractResultFromXml(string xmlText)
        {
            string result;

            result = HttpUtility.HtmlDecode(xmlText);
            return result;
        }


        /// <summary>
        /// Same flow as DownloadAffiliates, but the request argument comes from a different
        /// resource string, and lastUpdate is round-tripped through the request and response.
        /// </summary>
        public void DownloadOrganizations(String webServiceUrl, ref DateTime lastUpdate, ref String dataSet, out String response)
        {
            string dataSetOut = String.Empty;
            response = String.Empty;

            DisplayNagDialog();
            ActivateWithWebService(webServiceUrl);

            try
            {
                string inValue = wsUtils.EncryptArguments(StringResolver.GetErrorMessage(46005), wsUtils.AdminEncryptionKey, encryptionEncoding);

                QlmAspService.DownloadOrganizationsRequest request;
                QlmAspService.DownloadOrganizationsResponse retval;

                if (UseNetCoreServer(webServiceUrl))
                {
                    response = QlmLicenseWebServiceExtensions.DownloadOrganizations(this, GetWebServiceUrl(webServiceUrl), inValue, ref lastUpdate, ref dataSetOut);
                }
                else
                {
                    QlmService service = CreateServiceWithEndpoint(webServiceUrl, GUID, enableSoapExtension);
                    request = new QlmAspService.DownloadOrganizationsRequest(QlmWebServiceUtils.soapExtension, inValue, lastUpdate, dataSetOut);
                    retval = service.DownloadOrganizationsAsync(request).Result;
                    dataSetOut = retval.eDataSet;
                    lastUpdate = retval.lastUpdate;
                    response = retval.result;
                }
            }
            catch (System.Net.WebException exception)
            {
                // Network failures get the standard error response.
                response = ConstructErrorResponse(Resources.tcc, exception, webServiceUrl);
            }
            catch (Exception exception)
            {
                // Unlike the other downloads, any other exception is also turned into response
                // text, through a separate connection-error formatter.
                response = ConstructConnectionErrorResponse(Resources.tcc, exception, webServiceUrl);
            }

            String errorMessage = String.Empty;
            // The decryption also runs after a caught failure, when dataSetOut may still be empty.
            wsUtils.DecryptDataSet(dataSetOut, wsUtils.AdminEncryptionKey, encryptionEncoding, ref dataSet, ref errorMessage);
        }

    }
}
