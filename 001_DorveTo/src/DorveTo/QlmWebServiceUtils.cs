using System;
using System.Globalization;
using System.Net;
using System.ServiceModel;
using System.Text;
using DorveTo.QlmWebService;

namespace DorveTo
{
    /// <summary>
    /// Helpers for calling the licence server's web service: the settings a QlmLicense keeps for
    /// its calls (keys, proxy, credentials, timeout, redirector), the encryption of the arguments
    /// it sends and the SOAP header every operation carries.
    /// </summary>
    public class QlmWebServiceUtils
    {
        /// <summary>The header sent as the first argument of every SOAP operation.</summary>
        public static QlmAspService.QlmSoapHeader soapExtension = new QlmAspService.QlmSoapHeader();

        /// <summary>The fixed request of DownloadQueries: no filter, so every query is returned.</summary>
        internal static readonly string allQueriesFeatures = string.Empty;

        public string AdminEncryptionKey { get; set; }
        public string CommunicationEncryptionKey { get; set; }
        /// <summary>Key of the locally stored keys.</summary>
        public string CompanyGuid { get; set; }

        /// <summary>Milliseconds; -1 when none is set.</summary>
        public int WebServiceTimeout { get; set; } = -1;
        public string WebServiceUrl { get; set; }
        public bool enableRedirectUrl;
        public string RedirectorUrl { get; set; }
        public bool EnableDRSite { get; set; }

        public bool UseProxyServer { get; set; }
        public string ProxyUser { get; set; }
        public string ProxyPassword { get; set; }
        public string ProxyDomain { get; set; }
        public bool UseProxyHost { get; set; }
        public string ProxyHost { get; set; }
        public int ProxyPort { get; set; }

        public string FloatingDbPassword { get; set; }
        public WebServiceCredentials Credentials { get; set; }
        public int CommunicationProtocolType { get; set; }
        public bool EnableClientLanguageDetection { get; set; }
        public string CultureName { get; set; }
        public string ClientIpAddress { get; set; }
        public LicenseServerHelper LsHelper { get; } = new LicenseServerHelper();

        public class LicenseServerHelper
        {
            public bool IsLicenseServerHelperEnabled { get; set; }
        }

        /// <summary>
        /// Encrypts an argument for the server with the key (the encryption of QlmCrypto). A null
        /// value stays null.
        /// </summary>
        public string EncryptArguments(string value, string key, Encoding encoding)
        {
            return value == null ? null : QlmCrypto.EncryptString(value, key ?? string.Empty, encoding ?? Encoding.UTF8);
        }

        /// <summary>The inverse of EncryptArguments; false when the text does not decrypt with the key.</summary>
        public bool DecryptArguments(string value, string key, Encoding encoding, out string result, out string errorMessage)
        {
            errorMessage = string.Empty;
            result = string.IsNullOrEmpty(value) ? string.Empty : QlmCrypto.DecryptString(value, key ?? string.Empty, encoding ?? Encoding.UTF8);
            if (result.Length == 0 && !string.IsNullOrEmpty(value))
            {
                errorMessage = "The data could not be decrypted with the given key.";
                return false;
            }
            return true;
        }

        /// <summary>
        /// Decrypts an encrypted data set sent by the server into dataSet. An empty value leaves
        /// dataSet alone; a failure is written to errorMessage.
        /// </summary>
        public void DecryptDataSet(string value, string key, Encoding encoding, ref string dataSet, ref string errorMessage)
        {
            if (string.IsNullOrEmpty(value))
            {
                return;
            }
            string result, error;
            if (DecryptArguments(value, key, encoding, out result, out error))
            {
                dataSet = result;
            }
            else
            {
                errorMessage = error;
            }
        }

        /// <summary>
        /// Prepares a new client: the header's culture (when the SOAP extension is enabled), the
        /// caller's web-service credentials and the proxy settings.
        /// </summary>
        public void AttachSoapExtension(QlmService client, string guid, bool enableSoapExtension)
        {
            if (enableSoapExtension)
            {
                soapExtension.CultureName = !string.IsNullOrEmpty(CultureName) ? CultureName
                    : (EnableClientLanguageDetection ? CultureInfo.CurrentCulture.Name : string.Empty);
                soapExtension.UtcOffset = (int)TimeZoneInfo.Local.GetUtcOffset(DateTime.Now).TotalHours;
            }

            if (Credentials != null && !string.IsNullOrEmpty(Credentials.User))
            {
                client.Credentials = new NetworkCredential(Credentials.User, Credentials.Password, Credentials.Domain);
            }

            BasicHttpBinding binding = client.Endpoint.Binding as BasicHttpBinding;
            if (binding != null && UseProxyHost && !string.IsNullOrWhiteSpace(ProxyHost))
            {
                binding.UseDefaultWebProxy = false;
                binding.ProxyAddress = new Uri(ProxyPort > 0 ? string.Format("http://{0}:{1}", ProxyHost, ProxyPort) : "http://" + ProxyHost);
                if (UseProxyServer && !string.IsNullOrWhiteSpace(ProxyUser))
                {
                    binding.Security.Transport.ProxyCredentialType = HttpProxyCredentialType.Basic;
                    client.ClientCredentials.UserName.UserName = string.IsNullOrEmpty(ProxyDomain) ? ProxyUser : ProxyDomain + "\\" + ProxyUser;
                    client.ClientCredentials.UserName.Password = ProxyPassword;
                }
            }
        }
    }
}
