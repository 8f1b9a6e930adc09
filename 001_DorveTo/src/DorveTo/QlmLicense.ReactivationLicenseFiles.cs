/*
 * Starts external processes and reactivates, downloads, reads and checks signed license data for
 * the QlmLicense class. Reactivation encrypts the activation key and sends it either over REST or
 * through a SOAP client, with a fallback to an older operation. It then parses the reply and runs
 * the optional license-file and product-property downloads. Stored license data comes from
 * ReadCookie when LicenseFilePath is blank, or otherwise from an encrypted file that is decrypted,
 * signature-checked against RsaPublicKey and loaded into an ILicenseInfo.
 * VerifyActivatedLicenseFile combines these: when the stored license fails or has a rejected
 * status, it downloads again and compares keys. Most errors come back as out strings or Status
 * values rather than exceptions.
 */
using System;
using System.ServiceModel;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Runtime.InteropServices;
using System.Text;
using System.Management;
using System.Security.Cryptography.X509Certificates;
using System.Runtime.CompilerServices;
using System.ComponentModel;
using DorveTo.QlmWebService;

namespace DorveTo
{
    #region Documentation Comments

    /// <include file='CodeDoc\License.xml' path='LicenseComments/Class[@name="License"]/*' />
    #endregion Documentation Comments

    #region License Class Definition

    public partial class QlmLicense : IQlmLicense, IDisposable
    {
        #region Public Methods

        #region Actions

        /// <summary>
        /// Starts a process with no working directory and returns StartProcessInternal's result,
        /// which is -1 when bWait is false. Unlike LaunchProcessEx it catches nothing, so a failed
        /// start throws to the caller.
        /// </summary>
        public int LaunchProcess(
            string exeFilename,
            string args,
            bool bWait,
            bool elevatedPrivileges)
        {
            // The initial 0 is always overwritten by the call below, so it is never returned.
            int processExitCode = 0;
            processExitCode = StartProcessInternal(exeFilename, args, bWait, elevatedPrivileges, string.Empty);
            return processExitCode;
        }

        /// <summary>
        /// Like LaunchProcess but with a working directory and error handling. It returns the exit
        /// code, -1 when not waiting, or -2 when the start fails, and it retries once without
        /// elevation when an elevated start is cancelled.
        /// </summary>
        public int LaunchProcessEx(
            string exeFilename,
            string args,
            bool bWait,
            bool elevatedPrivileges,
            string workingDirectory)
        {
            int processExitCode = -1;
            try
            {
                processExitCode = StartProcessInternal(exeFilename, args, bWait, elevatedPrivileges, workingDirectory);
            }
            catch (Win32Exception ex)
            {
                // Only native error 1223 on an elevated request triggers the retry; the same code
                // on a plain start falls through to -2. Example: elevatedPrivileges is true and
                // the start fails with 1223, so the process is started again with
                // elevatedPrivileges false.
                bool operationCanceled = ((ex.NativeErrorCode == 1223) && elevatedPrivileges);
                if (operationCanceled)
                {
                    // This retry runs inside the catch block, so an exception it throws is not
                    // caught by the handler below and reaches the caller.
                    processExitCode = StartProcessInternal(exeFilename, args, bWait, false, workingDirectory);
                }
                else
                {
                    // Any other Win32Exception is reported as -2 without being traced.
                    processExitCode = -2;
                }
            }
            catch (Exception ex)
            {
                // Failures other than Win32Exception are only written to the trace output before
                // -2 is returned.
                Trace.WriteLine(ex.ToString());
                processExitCode = -2;
            }
            return processExitCode;
        }

        /// <summary>
        /// Builds the start info and launches the process. Only when bWait is true does it block
        /// until exit and read ExitCode; otherwise it returns -1 at once while the process keeps
        /// running.
        /// </summary>
        private int StartProcessInternal(
            string exeFilename,
            string args,
            bool bWait,
            bool elevatedPrivileges,
            string workingDirectory)
        {
            int processExitCode = -1;

            ProcessStartInfo startInfo = new ProcessStartInfo();
            Process executorProcess;
            bool isWorkingDirectoryEmpty = string.IsNullOrWhiteSpace(workingDirectory);

            // Environment variables in the file name and arguments are expanded first, so
            // "%TEMP%\tool.exe" becomes the full temp path; unknown variables stay as written.
            startInfo.FileName = Environment.ExpandEnvironmentVariables(exeFilename);
            startInfo.Arguments = Environment.ExpandEnvironmentVariables(args);
            startInfo.WindowStyle = ProcessWindowStyle.Normal;
            // A blank or whitespace-only directory leaves WorkingDirectory at its default.
            if (!isWorkingDirectoryEmpty)
            {
                startInfo.WorkingDirectory = workingDirectory;
            }
            bool isRunningAsAdministrator = elevatedPrivileges;
            if (isRunningAsAdministrator)
            {
                // The "runas" verb only takes effect through the shell, which is why
                // UseShellExecute is set to true alongside it.
                startInfo.Verb = "runas";
                startInfo.UseShellExecute = true;
            }
            else
            {
                startInfo.Verb = StringResolver.GetErrorMessage(50445);
            }

            executorProcess = new Process();
            executorProcess.StartInfo = startInfo;
            executorProcess.Start();
            if (bWait)
            {
                // WaitForExit has no timeout, so the caller blocks for as long as the started
                // process runs.
                executorProcess.WaitForExit();
                processExitCode = executorProcess.ExitCode;
            }
            return processExitCode;
        }

        /// <summary>
        /// Runs up to two independent follow-up downloads, each switched on by its own property. A
        /// failure in the first does not stop the second, and each failure is logged and appended
        /// to errorMessage.
        /// </summary>
        private void ActivateLicenseIfNeeded(
            string webServiceUrl,
            string activationKey,
            string computerID,
            out string errorMessage)
        {
            errorMessage = string.Empty;
            bool requiresLicenseFileActivation = DownloadLicenseFile;

            if (requiresLicenseFileActivation)
            {
                string fileError;
                bool fileActivationFailed = !DownloadLicenseFileFromServer(
                    webServiceUrl,
                    activationKey,
                    computerID,
                    out fileError);
                if (fileActivationFailed)
                {
                    // Messages are joined with no separator, so if both steps fail errorMessage
                    // holds fileError immediately followed by serverError.
                    errorMessage = string.Concat(errorMessage, fileError);
                    LogEvent(
                        1, 710,
                        StringResolver.GetErrorMessage(50370),
                        string.Concat(StringResolver.GetErrorMessage(50413), fileError));
                }
            }

            // This step runs whether or not the license-file step above ran or succeeded.
            bool requiresServerActivation = DownloadProductProperties;
            if (requiresServerActivation)
            {
                string serverError;
                bool serverActivationFailed = !DownloadProductPropertiesFromServer(
                    webServiceUrl,
                    activationKey,
                    out serverError);
                if (serverActivationFailed)
                {
                    errorMessage = string.Concat(errorMessage, serverError);
                    LogEvent(
                        1, 715,
                        StringResolver.GetErrorMessage(50370),
                        string.Concat(StringResolver.GetErrorMessage(50361), serverError));
                }
            }
        }

        /// <summary>
        /// Reactivates a license through the web service and returns the raw server reply in
        /// response, or an error reply built from a WebException. The parsed license object is
        /// discarded and only decides whether the follow-up downloads run.
        /// </summary>
        public void ReactivateLicense(
            string webServiceUrl,
            string activationKey,
            string computerID,
            out string response)
        {
            response = string.Empty;
            // These two calls sit before the try block, so their exceptions are not turned into an
            // error response.
            DisplayNagDialog();
            ActivateWithWebService(webServiceUrl);

            try
            {
                 // The activation key is encrypted with the communication key before it is sent;
                 // the log entries use the key as given.
                 string activationKeyHash = wsUtils.EncryptArguments(activationKey, wsUtils.CommunicationEncryptionKey, encryptionEncoding);

                 LogEvent(
                     4, 795,
                     StringResolver.GetErrorMessage(50189),
                     $"{StringResolver.GetErrorMessage(50239)}{activationKey}{StringResolver.GetErrorMessage(50213)}{computerID}{StringResolver.GetErrorMessage(48019)}{Environment.MachineName}");

                 // A URL of the newer server goes through its REST call. Any other URL goes
                 // through the generated SOAP client.
                 bool useQLMServer = UseNetCoreServer(webServiceUrl);
                 if (useQLMServer) {
                     // The REST path uses the Ex2 call and passes the machine name and
                     // QlmProductInfo.Version, the same arguments as the SOAP call below.
                     response = QlmLicenseWebServiceExtensions.ReactivateLicenseEx2(this,
                                GetWebServiceUrl(webServiceUrl),
                                activationKeyHash,
                                computerID,
                                Environment.MachineName,
                                ProductID,
                                MajorVersion,
                                MinorVersion,
                                ApplicationVersion,
                                QlmProductInfo.Version);
                 } else {
                     QlmService reactivateService = CreateServiceWithEndpoint(webServiceUrl, GUID, enableSoapExtension);
                     try {
                             // .Result blocks until the service answers. A SOAP fault arrives
                             // wrapped in an AggregateException, not as a WebException, so the
                             // outer WebException handler does not see it.
                             response = reactivateService.ReactivateLicenseExAsync(
                                QlmWebServiceUtils.soapExtension,
                                activationKeyHash,
                                computerID,
                                Environment.MachineName,
                                ProductID,
                                MajorVersion,
                                MinorVersion,
                                ApplicationVersion,
                                QlmProductInfo.Version).Result.response;
                         } catch (AggregateException ex) {
                            // The HRESULT of the AggregateException itself decides the fallback.
                            // Only when it equals -2146233088 is the older ReactivateLicense
                            // operation tried, which takes no machine name or product version. Any
                            // other code ends the catch with response still empty.
                            int innerExceptionCode = Marshal.GetHRForException(ex);
                            bool requiresFallback = (innerExceptionCode == -2146233088);
                            if (requiresFallback)
                            {
                                // This call also blocks on .Result, so a fault here arrives as a
                                // new AggregateException that nothing in this method catches.
                                response = reactivateService.ReactivateLicenseAsync(
                                    QlmWebServiceUtils.soapExtension,
                                    activationKeyHash,
                                    computerID,
                                     ProductID,
                                     MajorVersion,
                                     MinorVersion,
                                     ApplicationVersion).Result.response;
                            }
                         }
                     }

                ILicenseInfo license = new LicenseInfo();

                string newLicenseFileName = string.Empty;
                // ParseResults fills license and newLicenseFileName from the reply. The follow-up
                // downloads run only when it returns true, and their message is not passed back.
                bool hasResponse = ParseResults(response, ref license, ref newLicenseFileName);
                if (hasResponse) {
                    string updateMessage;
                    ActivateLicenseIfNeeded(
                        webServiceUrl,
                        activationKey,
                        computerID,
                        out updateMessage);
                }

                // This completion entry is written even when ParseResults returned false, with
                // whatever newLicenseFileName then holds.
                LogEvent(
                    4, 796,
                    StringResolver.GetErrorMessage(50189),
                    $"{StringResolver.GetErrorMessage(50239)}{activationKey}{StringResolver.GetErrorMessage(50213)}{computerID}{StringResolver.GetErrorMessage(48063)}{newLicenseFileName}");
            }
            catch (WebException webEx)
            {
                // Only a WebException becomes an error response; other exceptions leave the
                // method.
                response = ConstructErrorResponse(Resources.tcc, webEx,
                    webServiceUrl);
            }
        }

        /// <summary>
        /// Follows the same flow as ReactivateLicense but takes the computer name from the caller,
        /// writes no log entries, and uses the non-Ex2 REST call.
        /// </summary>
        public void ReactivateLicenseEx(
            string webServiceUrl,
            string activationKey,
            string computerID,
            string computerName,
            out string response)
        {
            response = string.Empty;
            DisplayNagDialog();
            ActivateWithWebService(webServiceUrl);

            try
            {
                string activationKeyHash = 
                    wsUtils.EncryptArguments(activationKey, 
                        wsUtils.CommunicationEncryptionKey, 
                        encryptionEncoding);

                bool useQLMServer = UseNetCoreServer(webServiceUrl);
                if (useQLMServer) {
                    // A null ApplicationVersion is sent as an empty string on the REST path only;
                    // the SOAP call below passes it unchanged.
                    string clientInfo = ApplicationVersion;
                    if (clientInfo == null)
                    {
                        clientInfo = string.Empty;
                    }
                    response = QlmLicenseWebServiceExtensions.ReactivateLicenseEx(this,
                               GetWebServiceUrl(webServiceUrl),
                               activationKeyHash,
                               computerID,
                               computerName,
                               ProductID,
                               MajorVersion,
                               MinorVersion,
                               clientInfo);
                } else {
                    QlmWebService.QlmService activateService =
                        CreateServiceWithEndpoint(webServiceUrl, GUID, enableSoapExtension);
                    try {
                        // As in ReactivateLicense, a SOAP fault surfaces as an AggregateException
                        // and is tested by HRESULT below.
                        response = activateService.ReactivateLicenseExAsync(
                            QlmWebServiceUtils.soapExtension,
                            activationKeyHash,
                            computerID,
                            computerName,
                            ProductID,
                            MajorVersion,
                            MinorVersion,
                            ApplicationVersion,
                            QlmProductInfo.Version).Result.response;
                    } catch (AggregateException ex) {
                        int innerExceptionCode = Marshal.GetHRForException(ex);
                        bool requiresFallback = (innerExceptionCode == -2146233088);
                        if (requiresFallback)
                        {
                            // The fallback operation has no computer name parameter, so the
                            // caller's computerName is not sent on this path.
                            response = activateService.ReactivateLicenseAsync(
                                QlmWebServiceUtils.soapExtension,
                                activationKeyHash,
                                computerID,
                                ProductID,
                                MajorVersion,
                                MinorVersion,
                                ApplicationVersion).Result.response;
                        }
                    }
                }

                ILicenseInfo license = new LicenseInfo();

                string newLicenseFileName = string.Empty;
                // As above, a false result from ParseResults skips the downloads, and the parsed
                // license is not used further.
                bool hasResponse = ParseResults(response, ref license, ref newLicenseFileName);
                if (hasResponse) {
                    string updateMessage;
                    ActivateLicenseIfNeeded(
                         webServiceUrl,
                         activationKey,
                         computerID,
                         out updateMessage);
                }
            }
            catch (WebException webEx)
            {
                response = ConstructErrorResponse(Resources.tcc, webEx,
                    webServiceUrl);
            }
        }

        #endregion Actions

        #region NewLib UtilityMethods

        /// <include file='CodeDoc\License.xml' path='LicenseComments/Function[@name="ReadActivatedLicenseFile"]/*' />
        public string ReadActivatedLicenseFile()
        {
            // Returns the decrypted license XML, or an empty string when the file is empty or
            // decryption fails. With a blank LicenseFilePath the value comes from ReadCookie
            // instead and is returned without decryption.
            string licenseXml = string.Empty;
            bool useRegistryLicense = string.IsNullOrWhiteSpace(LicenseFilePath);
            if (useRegistryLicense)
            {
                ReadCookie(
                    StringResolver.GetErrorMessage(47930),
                    StringResolver.GetErrorMessage(47929),
                    0,
                    out licenseXml);
                return licenseXml;
            }

            // The file read sits outside the try, so a missing or unreadable file throws to the
            // caller rather than being logged.
            var xmlString = File.ReadAllText(
                PrepareFolderPath(LicenseFilePath, false),
                Encoding.UTF8);
            try
            {
                bool hasLicenseData = !string.IsNullOrEmpty(xmlString);
                if (hasLicenseData)
                {
                    // Decryption uses QlmProductInfo.Key(); a failure is logged with the stored
                    // text and the exception, and the empty result is returned.
                    licenseXml =
                        QlmCrypto.DecryptString(
                            xmlString,
                            QlmProductInfo.Key(),
                            encryptionEncoding);
                }
            }
            catch (Exception ex)
            {
                LogEvent(
                    1, 735,
                    StringResolver.GetErrorMessage(47917),
                    string.Format(
                        StringResolver.GetErrorMessage(47839),
                        xmlString,
                        ex.ToString()));
            }
            return licenseXml;
        }
       
        #endregion NewLib Utility Methods

        #region LicenseKey Methods

        /// <include file='CodeDoc\License.xml' path='LicenseComments/Function[@name="VerifyActivatedLicense"]/*' />
        public ILicenseInfo VerifyActivatedLicenseFile(
            string activationKey,
            string computerKey,
            string computerID,
            out string errorMessage)
        {
            // Returns the stored license if it verifies and has an accepted status. Otherwise it
            // downloads again and rereads, returning the new license only if its activation and
            // computer keys match the given ones, and null with a message if they don't.
            errorMessage = string.Empty;
            ILicenseInfo license = null;
            string licenseXml = ReadActivatedLicenseFile();

            if (!string.IsNullOrEmpty(licenseXml))
            {
                license = ReadLicenseXml(licenseXml, computerID, out errorMessage);
                // A failed signature check or load gives Error status, which is treated like
                // having no stored license.
                bool hasErrors = license.Status == ReturnStatus.Error;
                if (hasErrors)
                {
                    license = null;
                }
                else
                {
                    // These LicenseStatus values mark a stored license as unusable and force a new
                    // download below.
                    bool hasUnusableLicenseStatus =
                        license.LicenseStatus == 16 ||
                        license.LicenseStatus == 0 ||
                        license.LicenseStatus == 8 ||
                        license.LicenseStatus == 64 ||
                        license.LicenseStatus == 256 ||
                        license.LicenseStatus == 2048;
                    if (hasUnusableLicenseStatus)
                    {
                        license = null;
                    }
                }
            }

            // if we need to read the license make the request
            if (license == null)
            {
                // make the request
                ActivateLicenseIfNeeded(
                    string.Empty,
                    activationKey,
                    computerID,
                    out errorMessage);

                // The download step above is given an empty URL. Its errorMessage is replaced by
                // the one from the ReadLicenseXml call below, so download errors are not returned.
                licenseXml = ReadActivatedLicenseFile();
                license = ReadLicenseXml(licenseXml, computerID, out errorMessage);

                // Dashes are stripped from all four keys, so "ABCD-1234" matches "ABCD1234", but
                // the comparison stays case-sensitive. These checks run only on this re-download
                // path, never for a stored license accepted above.
                string licenseKey = license.ActivationKey.Replace("-", "");
                string licenseComputerKey = license.ComputerKey.Replace("-", "");
                string userActivationKey = activationKey.Replace("-", "");
                string userComputerKey = computerKey.Replace("-", "");

                bool keyMismatch = (licenseKey != userActivationKey);
                if (keyMismatch)
                {
                    // The message shows the caller's key first and the license's key second, both
                    // without dashes.
                    errorMessage = 
                        string.Format(
                            Resources.tdl,
                            userActivationKey,
                            licenseKey);
                    return null;
                }

                bool computerKeyMismatch = (licenseComputerKey != userComputerKey);
                if (computerKeyMismatch)
                {
                    errorMessage =
                        string.Format(
                            Resources.tdm,
                            userComputerKey,
                            licenseComputerKey);
                    return null;
                }
            }
            return license;
        }

        /// <summary>
        /// Reads a license XML file as UTF-8, letting a byte-order mark switch the encoding, and
        /// verifies it through ReadLicenseXml. A read failure returns a license with Error status
        /// and the exception message.
        /// </summary>
        public ILicenseInfo ReadLicenseFile(
            string licenseFile, string computerID, out string errorMessage)
        {
            errorMessage = string.Empty;
            ILicenseInfo license = new LicenseInfo();
            license.Status = ReturnStatus.NotSet;  // mark as not set

            try
            {
                using (StreamReader sr = new StreamReader(licenseFile, Encoding.UTF8, true))
                {
                    string xmlString = sr.ReadToEnd();
                    license = ReadLicenseXml(xmlString, computerID, out errorMessage);
                }
            }
            catch (Exception ex)
            {
                errorMessage = ex.Message;
                license.Status = ReturnStatus.Error;
                license.ErrorMessage = errorMessage;
            }
            return license;
        }

        /// <summary>
        /// Loads the license only after its signature validates against RsaPublicKey. If the
        /// signature fails or loading throws, it returns a license with Error status, with the same
        /// message in errorMessage.
        /// </summary>
        public ILicenseInfo ReadLicenseXml(string licenseXml, string computerID, out string errorMessage)
        {
            errorMessage = string.Empty;
            ILicenseInfo license = new LicenseInfo();
            license.Status = ReturnStatus.NotSet; // mark as not set

            try
            {
                // verify the license signature
                bool signatureValidates = ValidateSignature(licenseXml, RsaPublicKey, out errorMessage);
                if (signatureValidates)
                {
                    // load the license
                    license.LoadLicenseXml(licenseXml, computerID);
                }
                else
                {
                    license.Status = ReturnStatus.Error;
                    license.ErrorMessage = errorMessage;
                }
            }
            catch (Exception ex)
            {
                errorMessage = ex.Message;
                license.Status = ReturnStatus.Error;
                license.ErrorMessage = errorMessage;
            }

            return license;
        }

        /// <summary>
        /// Checks only that the license file content is valid Base64, not that it decrypts or that
        /// its signature holds. A failure is logged and returned in errorMessage.
        /// </summary>
        private bool IsActivatedFileValid(out string errorMessage)
        {
            errorMessage = string.Empty;
            bool validActivation = false;

            bool useRegistryLicense = string.IsNullOrWhiteSpace(LicenseFilePath);
            if (useRegistryLicense)
            {
                // With no file path, the stored license is read and the result is always
                // reported as valid.
                ReadCookie(StringResolver.GetErrorMessage(47801), 0, out _);
                validActivation = true;
                return validActivation;
            }

            // As in ReadActivatedLicenseFile, errors reading the file here are not caught.
            string encryptedXml = File.ReadAllText(
                PrepareFolderPath(LicenseFilePath, false),
                Encoding.UTF8);
            try
            {
                Convert.FromBase64String(encryptedXml);
                validActivation = true;
            }
            catch (Exception ex)
            {
                errorMessage = 
                    string.Format(
                        StringResolver.GetErrorMessage(47693),
                        encryptedXml,
                        ex.ToString());
                LogEvent(1, 740,
                    StringResolver.GetErrorMessage(47643), errorMessage);
            }

            return validActivation;
        }

      /// <include file='CodeDoc\License.xml' path='LicenseComments/Function[@name="ActivateLicense"]/*' />
        public void ActivateLicense(
            string webServiceUrl,
            string activationKey,
            string computerID,
            string computerName,
            string qlmVersion,
            string userData1,
            out string response)
        {
            // Forwards to ActivateLicenseEx, passing an empty string for the argument after
            // userData1.
            ActivateLicenseEx(
                      webServiceUrl,
                      activationKey,
                      computerID,
                      computerName,
                      qlmVersion,
                      userData1,
                      string.Empty,
                      out response);
        }

        #endregion LicenseKey Methods

        #endregion Public Methods
    }
    #endregion License Class Definition
}
