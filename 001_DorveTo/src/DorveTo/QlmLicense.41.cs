using System;
using System.Reflection;

namespace DorveTo
{
    public partial class QlmLicense
    {
        internal bool ValidateOnline(string webServiceUrl, bool throwException, out string errorMessage)
        {
            var retVal = true;
            errorMessage = string.Empty;
            // When no validation is required, the method returns true and errorMessage stays
            // empty.
            if (SlotHolder482.IsValidationRequired(this))
            {
                var licenseCheck = LicenseCheckFactory.Create();
                // An empty sdkLicense leads to a signature check and an activation check;
                // otherwise the key is validated, and retVal stays true whatever that reports
                // through errorMessage.
                var licenseIsEmpty = StringEmptyChecker.IsEmpty(sdkLicense);
                if (licenseIsEmpty)
                {
                    var status = SlotHolder483.VerifySignature(licenseCheck, ref errorMessage);
                    if (status)
                    {
                        retVal = SlotHolder492.IsActivated(licenseCheck);
                        if (!retVal)
                        {
                            // Appends to whatever VerifySignature left in errorMessage instead of
                            // replacing it.
                            errorMessage = MessageAppender.Append(errorMessage, MessageFormatter2.Format(StringTable.GetString(90165), SlotHolder487.GetCompanyName(licenseCheck), SelfHolder582.GetNewLine()));
                            LogEvent((int)QlmLogging.EventLogEntryType.Error, 505, StringTable.GetString(90115), errorMessage);
                            // With throwException set, the error is logged first and then thrown,
                            // so ReportError is reached only in the non-throwing path.
                            if (throwException)
                                throw SlotHolder484.CreateException(errorMessage);
                            SingletonHolder566.ReportError(this, errorMessage, null, webServiceUrl);
                        }
                        else
                        {
                            LogEvent((int)QlmLogging.EventLogEntryType.Information, 510, StringTable.GetString(90115), StringTable.GetString(92045));
                        }
                    }
                    else
                    {
                        // The message text depends on whether a company name is known; the second
                        // form wraps the signature error message.
                        if (StringEmptyChecker.IsEmpty(SlotHolder487.GetCompanyName(licenseCheck)))
                            errorMessage = SelfHolder352.Format(StringTable.GetString(92070), Array.Empty<object>());
                        else
                            errorMessage = SelfHolder474.Format(StringTable.GetString(91857), SlotHolder487.GetCompanyName(licenseCheck), SelfHolder582.GetNewLine(), errorMessage);

                        LogEvent((int)QlmLogging.EventLogEntryType.Error, 515, StringTable.GetString(90115), errorMessage);

                        retVal = false;
                        if (throwException)
                            throw SlotHolder484.CreateException(errorMessage);
                        SingletonHolder566.ReportError(this, errorMessage, null, webServiceUrl);
                    }
                }
                else
                {
                    SlotHolder488.ValidateLicenseKey(this, licenseCheck, ref errorMessage);
                }
            }
            return retVal;
        }

        public bool ValidateIntegrity(ref string errorMsg)
        {
            var val = false;

            val = SlotHolder493.Verify(this, ref errorMsg);

            return val;
        }

        public bool ValidateFile(ref string errorMsg)
        {
            var retVal = false;

            // Bitwise AND on bools evaluates both sides, so the settings are always read even when
            // verifyTrust is false.
            var useSign = verifyTrust & SelfHolder337.IsSignVerifyEnabled(SelfHolder336.GetSettings());
            if (useSign)
            {
                var execAsm = Assembly.GetExecutingAssembly();

                // Verification needs both a signature and a non-empty on-disk location; an
                // unsigned assembly or one with no location passes with only an information event.
                var doFileSignVerify = SelfHolder347.IsSigned(execAsm, null) && !StringEmptyChecker.IsEmpty(SelfHolder351.GetLocation(execAsm));

                if (doFileSignVerify)
                {
                    LogEvent((int)QlmLogging.EventLogEntryType.Information,
                        655,
                        StringTable.GetString(91741),
                        MessageFormatter.Format(StringTable.GetString(91727), SelfHolder351.GetLocation(execAsm)));
                    retVal = SlotHolder494.ValidateFile(SelfHolder351.GetLocation(execAsm), verifyTrust, ref errorMsg);
                }
                else
                {
                    LogEvent((int)QlmLogging.EventLogEntryType.Information,
                        650,
                        StringTable.GetString(91741),
                        SelfHolder352.Format(StringTable.GetString(91752), Array.Empty<object>()));
                    retVal = true;
                }
            }
            else
            {
                LogEvent((int)QlmLogging.EventLogEntryType.Information, 645, StringTable.GetString(91741), SelfHolder352.Format(StringTable.GetString(91685), Array.Empty<object>()));
                retVal = true;
            }

            return retVal;
        }

        public uint ValidateFile(string file, string password)
        {
            uint retVal = 0;

            SelfHolder451.Check();

            return retVal;
        }

        internal static bool HasFlags(int nVal1, int nVal2)
        {
            var retVal = false;

            // True when either value's bits are a subset of the other's, not only when nVal2 is
            // contained in nVal1. For example, HasFlags(4, 6) and HasFlags(6, 4) are both true,
            // while HasFlags(3, 4) is false. Zero on either side always yields true.
            if (((nVal1 & nVal2) == nVal1) || ((nVal1 & nVal2) == nVal2))
                retVal = true;
            else retVal = false;

            return retVal;
        }

        private bool IsDateValid(DateTime dt)
        {
            var retVal = true;

            // DateTime.MinValue and dtMin both mark a date as unset or invalid.
            if (SelfHolder455.AreEqual(dt, DateTime.MinValue) || SlotHolder464.Matches(dt, dtMin))
                retVal = false;

            return retVal;
        }

        protected string GetWebServiceUrl(string webServiceUrl)
        {
            // A non-empty webServiceUrl overrides the default; the connectivity simulation then
            // throws whichever URL was chosen.
            var url = SlotHolder276.GetDefaultUrl(this);

            if (!StringEmptyChecker.IsEmpty(webServiceUrl))
                url = webServiceUrl;

            if (simulateNoConnectivity)
                throw ExceptionFactory.Create(StringTable.GetString(91641));

            return url;
        }

        public static string BuildFeatureString(string featureSet, string featureID)
        {
            string retVal;

            // The feature set and feature ID are joined with two fixed separators from the string
            // table.
            retVal = SingletonHolder241.Concat(featureSet, StringTable.GetString(91555), featureID, StringTable.GetString(91553));

            return retVal;
        }

        public static void LogEvent(int eType, int eventID, string module, string msg)
        {
            LogEvent_Old((QlmLogging.EventLogEntryType)eType, eventID, module, msg);
        }

        public static void LogEvent_Old(QlmLogging.EventLogEntryType eType, int eventID, string module, string msg)
        {
            var strequired = "";
            var strequired2 = "";
            var strequired3 = "";
            var val = 0;
            try
            {
                if (!StringEmptyChecker.IsEmpty(qlmLogFile))
                {
                    if (qlmLogWriter == null)
                    {
                        strequired = SelfHolder333.GetDirectoryName(qlmLogFile);
                        strequired2 = SelfHolder342.GetFileNameWithoutExtension(qlmLogFile);
                        strequired3 = SelfHolder343.GetExtension(qlmLogFile);
                        val = 0;

                        // Retries up to 100 times; each failed open swaps qlmLogFile for a name
                        // built from the original directory, base name, attempt counter and
                        // extension, so the next pass tries that name. If all 100 fail,
                        // qlmLogWriter stays null.
                        while (val < 100)
                        {
                            try
                            {
                                // Opened in append mode with auto-flush, so each event reaches the
                                // file as soon as it is written and earlier entries are kept.
                                qlmLogWriter = SelfHolder344.CreateWriter(SelfHolder127.ExpandPath(qlmLogFile), true);
                                SelfHolder345.SetAutoFlush(qlmLogWriter, true);
                                break;
                            }
                            catch
                            {
                                qlmLogFile = SelfHolder352.Format(StringTable.GetString(91487), new object[] { strequired, strequired2, val, strequired3 });
                            }
                            val++;
                        }
                    }

                    var now = Clock.Now();
                    var tempStr = SelfHolder352.Format(StringTable.GetString(91470), new object[]
                    {
                        DateTimeFormatter.ToText(ref now, StringTable.GetString(91506)),
                        eType.ToString(),
                        IntRefBoxer.ToText(ref eventID),
                        module,
                        msg
                    });

                    // Runs even when no writer could be opened; any exception from here is
                    // swallowed below, so logging never throws to the caller.
                    SelfHolder353.WriteLine(qlmLogWriter, tempStr);
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
