/*
 * Handles licence validation, checks of the executing assembly's signature and file logging for
 * the partial QlmLicense class. ValidateOnline runs a licence and feature check only when
 * HasLicenseProblem reports a problem. It reports failures through errorMessage, an exception or
 * ConstructErrorResponse. ValidateIntegrity and ValidateFile check the executing assembly's
 * signature on Windows when verifyTrust is set. Each path reports through LogEvent, which appends
 * timestamped lines to a static writer that is opened on first use and shared by all instances.
 */
using System;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;

namespace DorveTo
{
    public partial class QlmLicense
    {
        /// <summary>
        /// Returns true without any check when HasLicenseProblem is false. False comes back only
        /// from the empty-sdkLicense branch, when the licence or its basic feature fails and
        /// throwException is false.
        /// </summary>
        internal bool ValidateOnline(string webServiceUrl, bool throwException, out string errorMessage)
        {
            var retVal = true;
            errorMessage = string.Empty;
            if (HasLicenseProblem())
            {
                var licenseCheck = new QLM.Internal.LicenseCheck();
                // An empty sdkLicense leads to a licence check and a feature check;
                // otherwise the key is validated, and retVal stays true whatever that reports
                // through errorMessage.
                var licenseIsEmpty = string.IsNullOrEmpty(sdkLicense);
                if (licenseIsEmpty)
                {
                    // errorMessage is passed by ref, so whatever text the check leaves in it is
                    // carried into the messages built below.
                    var status = licenseCheck.ValidateLicense(ref errorMessage);
                    if (status)
                    {
                        retVal = licenseCheck.IsBasicFeatureEnabled();
                        if (!retVal)
                        {
                            // Appends to whatever ValidateLicense left in errorMessage instead of
                            // replacing it.
                            errorMessage = string.Concat(errorMessage, string.Format(StringTable.GetString(90165), licenseCheck.ProductKey, Environment.NewLine));
                            LogEvent((int)System.Diagnostics.EventLogEntryType.Error, 505, StringTable.GetString(90115), errorMessage);
                            // With throwException set, the error is logged first and then thrown,
                            // so ConstructErrorResponse is reached only in the non-throwing path.
                            if (throwException)
                                throw new QLMException(errorMessage);
                            ConstructErrorResponse(errorMessage, null, webServiceUrl);
                        }
                        else
                        {
                            // Event 510 marks success, while failures use 505 for a disabled
                            // feature and 515 for a failed licence, so the IDs tell the three
                            // outcomes apart in the log.
                            LogEvent((int)System.Diagnostics.EventLogEntryType.Information, 510, StringTable.GetString(90115), StringTable.GetString(92045));
                        }
                    }
                    else
                    {
                        // The message text depends on whether a key was read; the second form
                        // wraps the licence check's error message.
                        if (string.IsNullOrEmpty(licenseCheck.ProductKey))
                            errorMessage = string.Format(StringTable.GetString(92070), Array.Empty<object>());
                        else
                            errorMessage = string.Format(StringTable.GetString(91857), licenseCheck.ProductKey, Environment.NewLine, errorMessage);

                        LogEvent((int)System.Diagnostics.EventLogEntryType.Error, 515, StringTable.GetString(90115), errorMessage);

                        retVal = false;
                        if (throwException)
                            throw new QLMException(errorMessage);
                        ConstructErrorResponse(errorMessage, null, webServiceUrl);
                    }
                }
                else
                {
                    VerifyLicenseCheck(licenseCheck, ref errorMessage);
                }
            }
            return retVal;
        }

        /// <summary>
        /// Integrity here means only the file signature check below, and errorMsg is passed through
        /// so its message reaches the caller.
        /// </summary>
        public bool ValidateIntegrity(ref string errorMsg)
        {
            var val = false;

            val = ValidateFile(ref errorMsg);

            return val;
        }

        public bool ValidateFile(ref string errorMsg)
        {
            var retVal = false;

            // Bitwise AND on bools evaluates both sides, so the platform is always checked even
            // when verifyTrust is false. Signatures are verified only on Windows.
            var useSign = verifyTrust & RuntimeInformation.IsOSPlatform(OSPlatform.Windows);
            if (useSign)
            {
                var execAsm = Assembly.GetExecutingAssembly();

                // Verification needs an assembly with a non-empty on-disk location; one with no
                // location passes with only an information event.
                var doFileSignVerify = execAsm != null && !string.IsNullOrEmpty(execAsm.Location);

                if (doFileSignVerify)
                {
                    LogEvent((int)System.Diagnostics.EventLogEntryType.Information,
                        655,
                        StringTable.GetString(91741),
                        string.Format(StringTable.GetString(91727), execAsm.Location));
                    // verifyTrust is necessarily true here, since useSign required it; the result
                    // and any text in errorMsg come straight from CheckSignature.
                    retVal = FileIntegrityChecks.CheckSignature(execAsm.Location, verifyTrust, ref errorMsg);
                }
                else
                {
                    LogEvent((int)System.Diagnostics.EventLogEntryType.Information,
                        650,
                        StringTable.GetString(91741),
                        string.Format(StringTable.GetString(91752), Array.Empty<object>()));
                    retVal = true;
                }
            }
            else
            {
                // Event 645 marks the skipped check, beside 650 for an assembly without a location
                // and 655 for an actual verification.
                LogEvent((int)System.Diagnostics.EventLogEntryType.Information, 645, StringTable.GetString(91741), string.Format(StringTable.GetString(91685), Array.Empty<object>()));
                retVal = true;
            }

            return retVal;
        }

        public uint ValidateFile(string file, string password)
        {
            uint retVal = 0;

            QlmProductInfo.IsWindows();

            return retVal;
        }

        /// <summary>
        /// True when the set bits of either value are a subset of the other's. HasFlags(4, 6) gives
        /// 4 &amp; 6 = 4, equal to nVal1, so true; HasFlags(3, 5) gives 1, matching neither value,
        /// so false. A zero in either argument always yields true.
        /// </summary>
        internal static bool HasFlags(int nVal1, int nVal2)
        {
            var retVal = false;

            if (((nVal1 & nVal2) == nVal1) || ((nVal1 & nVal2) == nVal2))
                retVal = true;
            else retVal = false;

            return retVal;
        }

        private bool IsDateValid(DateTime dt)
        {
            var retVal = true;

            // Both DateTime.MinValue and the dtMin field count as unset dates, so either one makes
            // the date invalid.
            if (dt == DateTime.MinValue || dt == dtMin)
                retVal = false;

            return retVal;
        }

        /// <summary>
        /// A null or empty argument falls back to DefaultWebServiceUrl.
        /// </summary>
        protected string GetWebServiceUrl(string webServiceUrl)
        {
            var url = DefaultWebServiceUrl;

            if (!string.IsNullOrEmpty(webServiceUrl))
                url = webServiceUrl;

            // With simulateNoConnectivity set, every call throws a WebException instead of
            // returning the chosen URL.
            if (simulateNoConnectivity)
                throw new System.Net.WebException(StringTable.GetString(91641));

            return url;
        }

        public static string BuildFeatureString(string featureSet, string featureID)
        {
            string retVal;

            // The result is featureSet, a separator string from the string table, featureID and a
            // closing string from the table, in that order.
            retVal = string.Concat(featureSet, StringTable.GetString(91555), featureID, StringTable.GetString(91553));

            return retVal;
        }

        /// <summary>
        /// Lets callers pass the entry type as an int, which is cast to EventLogEntryType
        /// unchanged.
        /// </summary>
        public static void LogEvent(int eType, int eventID, string module, string msg)
        {
            LogEvent_Old((System.Diagnostics.EventLogEntryType)eType, eventID, module, msg);
        }

        /// <summary>
        /// Writes only when qlmLogFile is set. Any exception, including a failure to open the
        /// writer or to write a line, is swallowed, so logging never fails its caller.
        /// </summary>
        public static void LogEvent_Old(System.Diagnostics.EventLogEntryType eType, int eventID, string module, string msg)
        {
            var strequired = "";
            var strequired2 = "";
            var strequired3 = "";
            var val = 0;
            try
            {
                if (!string.IsNullOrEmpty(qlmLogFile))
                {
                    // qlmLogWriter is static and opened once, on first use; later calls reuse it.
                    if (qlmLogWriter == null)
                    {
                        // The name parts are taken from the path before the loop. Each retry name
                        // is therefore built from these parts and the counter, not from the
                        // previous retry's name.
                        strequired = Path.GetDirectoryName(qlmLogFile);
                        strequired2 = Path.GetFileNameWithoutExtension(qlmLogFile);
                        strequired3 = Path.GetExtension(qlmLogFile);
                        val = 0;

                        while (val < 100)
                        {
                            try
                            {
                                // Opens the file in append mode with environment variables
                                // expanded, and AutoFlush pushes each line to disk as it is
                                // written. After a failure, qlmLogFile is rebuilt from the
                                // directory, base name, attempt counter and extension, for at most
                                // 100 attempts.
                                qlmLogWriter = new StreamWriter(Environment.ExpandEnvironmentVariables(qlmLogFile), true);
                                qlmLogWriter.AutoFlush = true;
                                break;
                            }
                            catch
                            {
                                qlmLogFile = string.Format(StringTable.GetString(91487), new object[] { strequired, strequired2, val, strequired3 });
                            }
                            val++;
                        }
                    }

                    var now = DateTime.Now;
                    // Each line is formatted from the local time in a format taken from the string
                    // table, the entry type's name, the event ID, the module and the message.
                    var tempStr = string.Format(StringTable.GetString(91470), new object[]
                    {
                        now.ToString(StringTable.GetString(91506)),
                        eType.ToString(),
                        eventID.ToString(),
                        module,
                        msg
                    });

                    qlmLogWriter.WriteLine(tempStr);
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
