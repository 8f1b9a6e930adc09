/*
 * Turns license status bit flags into error text and decides when the SDK's own license must be
 * checked. HasLicenseProblem acts as the gate. It returns false at design time, in blocked host
 * processes, in non-interactive sessions and in allowed IDE processes. Otherwise it returns true
 * when a debugger is attached, the session is remote or the process is a restricted IDE.
 * EnforceLicenseCheck and ValidateLicenseOnline run a LicenseCheck only when that gate is true;
 * with no sdkLicense they use the parameterless ValidateLicense overload, and with one they hand
 * off to VerifyLicenseCheck, which throws on failure. Failures are logged through LogEvent and
 * then thrown as QLMException or passed to ConstructErrorResponse.
 */
using System;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Security;
using System.ServiceModel;
using System.Diagnostics;
using System.ComponentModel;
using System.Reflection;
using System.Web;
using System.Security.Cryptography;
using System.Xml.Serialization;
using Microsoft.Win32;
using QLM.Internal;
using System.Net.Sockets;
using System.Security;
using System.Runtime.InteropServices;
using IsLicenseNet;

namespace DorveTo
{
    /// <summary>
    /// QlmLicense class.
    /// </summary>
    public partial class QlmLicense: IQlmLicense, IDisposable
    {
        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern bool IsWow64Process(IntPtr hProcess, ref bool wow64Process);

        /// <summary>
        /// Gets the error message associated to a given license status.
        /// </summary>
        /// <param name="licenseKey">License key.</param>
        /// <param name="status">Status result to display a message for</param>
        /// <returns></returns>
        public string GetErrorMessage(string licenseKey, int status)
        {
            // Stays empty when none of the tested bits is set, so a status of 0 returns an empty
            // string.
            string errorMsg = string.Empty;
            int daysAvailable = 0;

            // Bits are tested in a fixed priority order and the first match picks the message;
            // status 17 (NO_LICENSE_RESPONSE plus LICENSE_EXPIRED) gives the no-response text.
            if ((status & (int)ResultStatus.NO_LICENSE_RESPONSE) != 0)
            {
                errorMsg = string.Format(Resources.ErrNoResponseFmt, licenseKey);
            }
            else if ((status & (int)ResultStatus.SERVER_NOT_ACTIVATED) != 0)
            {
                errorMsg = string.Format(Resources.ErrServerNotActivatedFmt, licenseKey);
            }
            else if ((status & (int)ResultStatus.LICENSE_NOT_FOUND_IN_DATABASE) != 0)
            {
                errorMsg = string.Format(Resources.ErrLicenseNotFoundFmt, licenseKey);
            }
            else if ((status & (int)ResultStatus.LICENSE_IS_DISABLED) != 0)
            {
                errorMsg = string.Format(Resources.ErrLicenseDisabledFmt, licenseKey);
            }
            else if ((status & (int)ResultStatus.LICENSE_EXPIRED) != 0)
            {
                // Inside the expired branch, LICENSE_KEY_EXPIRED chooses between trial-days text
                // and a fixed-date text; without that bit the trial-expired text reports days
                // used.
                if ((status & (int)ResultStatus.LICENSE_KEY_EXPIRED) != 0)
                {
                    // The trial-days text is chosen when the manager reports a day count other
                    // than -1 and ExpiryDate either fails IsDateValid or equals the manager's
                    // expiration date; otherwise the message shows ExpiryDate.
                    if (netLicenseMgr.GetDaysAvailable(productName) != -1 &&
                        (!IsDateValid(ExpiryDate) ||
                        netLicenseMgr.GetExpirationDate().Equals(ExpiryDate)))
                    {
                        // Remaining days are available minus used, so 30 available and 12 used
                        // gives 18.
                        daysAvailable = netLicenseMgr.GetDaysAvailable(productName) - netLicenseMgr.GetDaysUsed(productName);

                        errorMsg = string.Format(Resources.ErrTrialDaysExpiredFmt, netLicenseMgr.GetDaysAvailable(productName), productName, daysAvailable);
                    }
                    else
                    {
                        DateTime expDate = ExpiryDate;

                        errorMsg = string.Format(Resources.ErrLicenseExpiredFmt, expDate.ToShortDateString());
                    }
                }
                else
                {
                    errorMsg = string.Format(Resources.ErrTrialExpiredFmt, productName, netLicenseMgr.GetDaysUsed(productName));
                }

                // When both bits are set, PRODUCT_NAME_INVALID replaces whatever expiry text was
                // chosen above; status 80 (16 plus 64) yields the product-name message.
                if ((status & (int)ResultStatus.PRODUCT_NAME_INVALID) != 0)
                {
                    errorMsg = string.Format(Resources.ErrProductNameInvalid, productName, productName);
                }
            }
            else if ((status & (int)ResultStatus.PRODUCT_NAME_INVALID) != 0)
            {
                // Reached only when LICENSE_EXPIRED is clear; otherwise the check inside the
                // expired branch handles this bit.
                errorMsg = string.Format(Resources.ErrProductNameInvalid, productName, productName);
            }
            else if ((status & (int)ResultStatus.LICENSE_SIGNATURE_INVALID) != 0)
            {
                errorMsg = string.Format(Resources.ErrLicenseSigInvalidFmt, licenseKey);
            }
            else if ((status & (int)ResultStatus.LICENSE_NOT_SPECIFIED_FOR_THE_SPECIFIED_PRODUCT) != 0)
            {
                // The product name fills two placeholders, with MajorVersion between them.
                errorMsg = string.Format(Resources.ProductNotCoveredFmt, productName, MajorVersion, productName);
            }

            return errorMsg;
        }

        /// <summary>
        /// Returns true when the entry assembly's path contains one of the framework, native-image,
        /// GAC, Mono or build-folder patterns; a null entry assembly or location gives false.
        /// </summary>
        private bool IsBlockedHostProcess()
        {
            string appPath = string.Empty;

            Assembly thisAssembly = Assembly.GetEntryAssembly();

            if (thisAssembly != null &&
                thisAssembly.Location != null)
            {
                // Backslashes become forward slashes so Windows paths match the forward-slash
                // patterns below.
                appPath = thisAssembly.Location.Replace('\\', '/');

                // The patterns use lower case and forward slashes, so they depend on the path form
                // made by the Replace above and the ToLower call.
                if (appPath.ToLower().Contains("c:/windows/microsoft.net/framework") ||
                    appPath.ToLower().Contains("c:/windows/microsoft.net/frameworkarm") ||
                    appPath.ToLower().Contains("c:/windows/assembly/native_images") ||
                    appPath.ToLower().Contains("c:/$windows.~bt/newos/windows/assembly/native_images") ||
                    appPath.ToLower().Contains("/library/frameworks/mono.framework/versions") ||
                    appPath.ToLower().Contains("c:/windows/microsoft.net/assembly/gac") ||
                    appPath.ToLower().Contains("c:/users/builder/desktop/appbp/mono/installers/build"))
                {
                    return true;
                }
            }

            return false;
        }

        protected void DisplayNagDialog()
        {
        }

        private bool HasLicenseProblem()
        {
            // Any of these conditions skips the license check completely, before any platform
            // queries or logging.
            if (LicenseManager.UsageMode == LicenseUsageMode.Designtime || IsBlockedHostProcess() || !Environment.UserInteractive)
            {
                return false;
            }

            bool debuggerAttached = false;

            // The debugger and WOW64 queries run only on Windows; on other platforms both flags
            // stay false.
            if (QlmProductInfo.IsWindows())
            {
                debuggerAttached = IsDebuggerPresent();
            }

            bool remoteSession = QlmProductInfo.IsOnRdpSession();

            Process currentProcess = Process.GetCurrentProcess();
            bool wow64Process = false;

            if (QlmProductInfo.IsWindows())
            {
                // The WOW64 result is only logged below and plays no part in the returned
                // decision.
                IsWow64Process(currentProcess.Handle, ref wow64Process);
            }

            // Logged before the allowed-IDE test, so the three flags are recorded even when that
            // test ends the method early.
            LogEvent(4, 435, StringResolver.GetErrorMessage(90998),
                                        string.Format(StringResolver.GetErrorMessage(90984), debuggerAttached, remoteSession, wow64Process));

            // A match on the allowed list overrides both the debugger and the remote-session
            // results.
            if (IsOutsideAllowedIde())
            {
                return false;
            }

            // IsInRestrictedIde is called only when neither the debugger nor the remote-session
            // flag is set.
            return (debuggerAttached | remoteSession) || IsInRestrictedIde();
        }

        /// <summary>
        /// Matches the current process name against IDE_ENVIRONMENTS without regard to case; any
        /// exception is swallowed and gives false.
        /// </summary>
        private bool IsInRestrictedIde()
        {
            try
            {
                Process currentProcess = Process.GetCurrentProcess();

                if (currentProcess != null)
                {
                    string processName = currentProcess.ProcessName.ToLower();

                    foreach (string ideProc in IDE_ENVIRONMENTS)
                    {
                        if (string.Compare(ideProc, processName, true) == 0)
                        {
                            return true;
                        }
                    }
                }
            }
            catch { }

            return false;
        }

        /// <summary>
        /// Like IsInRestrictedIde but against ALLLOWED_IDE_ENVIRONMENTS, and it logs the process
        /// name and any matched entry; exceptions also give false.
        /// </summary>
        private bool IsOutsideAllowedIde()
        {
            try
            {
                Process currentProcess = Process.GetCurrentProcess();

                if (currentProcess != null)
                {
                    string processName = currentProcess.ProcessName.ToLower();

                    LogEvent(4, 525, StringResolver.GetErrorMessage(90772),
                                                string.Format(StringResolver.GetErrorMessage(90758), processName));

                    foreach (string ideProc in ALLLOWED_IDE_ENVIRONMENTS)
                    {
                        if (string.Compare(ideProc, processName, true) == 0)
                        {
                            LogEvent(4, 530, StringResolver.GetErrorMessage(90772),
                                                        string.Format(StringResolver.GetErrorMessage(90801), ideProc));

                            return true;
                        }
                    }
                }
            }
            catch { }

            return false;
        }

        /// <summary>
        /// Throws QLMException with the validator's message when a check is required and
        /// ValidateLicense fails; unlike ValidateLicenseOnline it does not test
        /// IsBasicFeatureEnabled.
        /// </summary>
        private void EnforceLicenseCheck()
        {
            if (HasLicenseProblem())
            {
                LicenseCheck licCheck = new LicenseCheck();
                string errorMsg = string.Empty;

                if (!licCheck.ValidateLicense(ref errorMsg))
                {
                    throw new QLMException(errorMsg);
                }
            }
        }

        /// <summary>
        /// Checks for the validity of applications license and also manages trials.
        /// Should be used only once for the lifetime of applications execution.
        /// </summary>
        /// <param name="webServiceUrl">Web Service url of QLM Web Services. Can be null or empty if webservice is not used.</param>
        internal void ActivateWithWebService(string webServiceUrl)
        {
            string retError;
            // With throwException true, failures arrive as QLMException, so the returned text is
            // discarded.
            ValidateLicenseOnline(webServiceUrl, true, out retError);
        }

        /// <summary>
        /// Checks for the validity of applications license and also manages trials.
        /// Should be used only once for the lifetime of applications execution.
        /// </summary>
        /// <param name="webServiceUrl">Web Service url of QLM Web Services. Can be null or empty if webservice is not used.</param>
        /// <param name="throwException">Specifies whether to throw exception in case of failure or not.</param>
        /// <param name="errorMessage">Errormessage returned in case of failure.</param>
        /// <returns>True if the license is valid or no check is required; false otherwise.</returns>
        internal bool ValidateLicenseOnline(string webServiceUrl, bool throwException, out string errorMessage)
        {
            // Starts true so that a call where no check is required reports success.
            bool success = true;

            errorMessage = string.Empty;

            if (HasLicenseProblem())
            {
                LicenseCheck licCheck = new LicenseCheck();

                // An empty or whitespace sdkLicense selects the parameterless validation path; any
                // other value is checked by VerifyLicenseCheck.
                if (string.IsNullOrWhiteSpace(sdkLicense))
                {
                    if (licCheck.ValidateLicense(ref errorMessage))
                    {
                        // Passing validation is not enough; the basic feature must also be
                        // enabled.
                        success = licCheck.IsBasicFeatureEnabled();

                        if (!success)
                        {
                            // Appends product key and version details to whatever text
                            // ValidateLicense left in errorMessage.
                            errorMessage = string.Concat(errorMessage, string.Format(StringResolver.GetErrorMessage(90708), licCheck.ProductKey,
                                                                                     QlmProductInfo.Version));

                            LogEvent(1, 440, StringResolver.GetErrorMessage(90666), errorMessage);

                            if (throwException)
                            {
                                throw new QLMException(errorMessage);
                            }

                            // Reached only when throwException is false.
                            ConstructErrorResponse(errorMessage, null, webServiceUrl);
                        }
                        else
                        {
                            LogEvent(4, 445, StringResolver.GetErrorMessage(90666), StringResolver.GetErrorMessage(90588));
                        }
                    }
                    else
                    {
                        // With no product key known, the message carries no key, version or
                        // validator text.
                        if (string.IsNullOrWhiteSpace(licCheck.ProductKey))
                        {
                            errorMessage = string.Format(StringResolver.GetErrorMessage(90622));
                        }
                        else
                        {
                            errorMessage = string.Format(StringResolver.GetErrorMessage(90469), licCheck.ProductKey,
                                                         QlmProductInfo.Version, errorMessage);
                        }

                        LogEvent(1, 450, StringResolver.GetErrorMessage(90666), errorMessage);

                        success = false;

                        if (throwException)
                        {
                            throw new QLMException(errorMessage);
                        }

                        ConstructErrorResponse(errorMessage, null, webServiceUrl);
                    }
                }
                else
                {
                    // Throws on failure whatever throwException says; when it returns, success
                    // stays true.
                    VerifyLicenseCheck(licCheck, ref errorMessage);
                }
            }

            return success;
        }

        /// <summary>
        /// Validates sdkLicense and throws QLMException unless the license loaded or the key was
        /// accepted and the basic feature is enabled.
        /// </summary>
        private void VerifyLicenseCheck(LicenseCheck licCheck, ref string errorMsg)
        {
            bool licenseValid = false;
            bool keyAccepted = false;

            bool loaded = licCheck.ValidateLicense(sdkLicense, out keyAccepted, ref errorMsg);

            // Either result is enough to go on to the feature test; when both are false the
            // license counts as invalid.
            if (loaded | keyAccepted)
            {
                licenseValid = licCheck.IsBasicFeatureEnabled();
            }

            if (!licenseValid)
            {
                // Keeps only the last four characters visible; "ABCD-1234" (9 characters) becomes
                // "*****1234", and keys of four or fewer characters are kept as they are.
                string maskedKey = string.IsNullOrEmpty(sdkLicense) || sdkLicense.Length <= 4
                    ? sdkLicense
                    : new string('*', sdkLicense.Length - 4) + sdkLicense.Substring(sdkLicense.Length - 4);

                string logMsg = string.Format(StringResolver.GetErrorMessage(90272), maskedKey);
                // The exception text never contains the key; only the log message carries its
                // masked form.
                string exceptionMsg = string.Format(StringResolver.GetErrorMessage(90351));

                if (!string.IsNullOrWhiteSpace(errorMsg))
                {
                    exceptionMsg = string.Concat(exceptionMsg, errorMsg);
                    logMsg = string.Concat(logMsg, errorMsg);
                }

                LogEvent(1, 165, StringResolver.GetErrorMessage(90129), logMsg);

                throw new QLMException(exceptionMsg);
            }
        }

        /// <summary>
        /// Calls ValidateOnline, not ValidateLicenseOnline, with throwException true and discards
        /// the error text.
        /// </summary>
        internal void RefreshWithWebService(string webServiceUrl)
        {
            string retError;
            ValidateOnline(webServiceUrl, true, out retError);
        }
    }

    /// <summary>Status bits of a server result, as GetErrorMessage reads them.</summary>
    [Flags]
    public enum ResultStatus
    {
        /// <summary>
        /// Each value is a distinct power of two, so one status can combine several bits, which
        /// GetErrorMessage tests with a bitwise AND.
        /// </summary>
        NO_LICENSE_RESPONSE = 1,
        SERVER_NOT_ACTIVATED = 2,
        LICENSE_NOT_FOUND_IN_DATABASE = 4,
        LICENSE_IS_DISABLED = 8,
        LICENSE_EXPIRED = 16,
        LICENSE_KEY_EXPIRED = 32,
        PRODUCT_NAME_INVALID = 64,
        LICENSE_SIGNATURE_INVALID = 128,
        LICENSE_NOT_SPECIFIED_FOR_THE_SPECIFIED_PRODUCT = 256,
    }
}
