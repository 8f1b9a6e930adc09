/*
 * Offline-duration tracking and web-service queries for the license object. Three public queries
 * pick, per URL, either a direct call through QlmLicenseWebServiceExtensions or a SOAP QlmService
 * client, and block on the result. The count queries then parse the reply as a license-info
 * message. The offline logic derives a day count from two values read with ReadCookie (a stored
 * count at index 0 and a last-check date at index 1), reads a first-offline-run date from the
 * registry, and reads the last successful server validation time. ExceededOfflineDuration and
 * GetActivationDaysRemaining then measure that result against maxDaysOffline.
 */
namespace DorveTo
{
    using System;
    using System.Collections.Specialized;
    using System.Globalization;

    public partial class QlmLicense : IQlmLicense, IDisposable
    {
        /// <summary>
        /// Returns the banned email provider domains as a collection, and returns an empty
        /// collection when the service returns none or a WebException occurs.
        /// </summary>
        public StringCollection GetBannedEmailProviders(string webServiceUrl)
        {
            StringCollection returnValue = new StringCollection();
            string returnMsg = string.Empty;

            try
            {
                string[] bannedEmailProviders = null;

                // UseNetCoreServer decides which transport serves this URL; both branches leave
                // their array in bannedEmailProviders so the copy below is shared.
                bool validUrl = UseNetCoreServer(webServiceUrl);
                if (validUrl)
                {
                    returnMsg = QlmLicenseWebServiceExtensions.GetBannedEmailProviders(this, GetWebServiceUrl(webServiceUrl), ref bannedEmailProviders);
                }
                else
                {
                    DorveTo.QlmWebService.QlmService svc = CreateServiceWithEndpoint(webServiceUrl,
                                                                                     GUID,
                                                                                     this.enableSoapExtension);
                    // The request carries the still-null array; the filled list comes back on the
                    // response object.
                    QlmAspService.GetBannedEmailProvidersRequest request = new QlmAspService.GetBannedEmailProvidersRequest(QlmWebServiceUtils.soapExtension, bannedEmailProviders);
                    // Accessing Result blocks the calling thread until the asynchronous SOAP call
                    // completes.
                    QlmAspService.GetBannedEmailProvidersResponse response = svc.GetBannedEmailProvidersAsync(request).Result;
                    bannedEmailProviders = response.bannedEmailProviders;
                    returnMsg = response.result;
                }
                // The service may return no array, so the copy is guarded; AddRange runs only
                // after a call succeeded, so on a caught exception the collection stays empty.
                if (null != bannedEmailProviders)
                {
                    returnValue.AddRange(bannedEmailProviders);
                }
            }
            catch (System.Net.WebException x)
            {
                returnMsg = ConstructErrorResponse(Resources.tcc, x, webServiceUrl);
            }

            return returnValue;
        }



        /// <summary>
        /// Returns -1 when the reply cannot be parsed, unlike GetNonInstalledOrdersCount, which
        /// starts at 0.
        /// </summary>
        public int GetNonInstalledOrdersCountEx(string webServiceUrl, string filter)
        {
            int returnValue = -1;
            string returnMsg = string.Empty;
            try
            {
                DisplayNagDialog();
                RefreshWithWebService(webServiceUrl);
                // The filter is encrypted with the admin key before it leaves the process, and the
                // same encoded string goes to both transports.
                string encodedFilter = wsUtils.EncryptArguments(filter, wsUtils.AdminEncryptionKey, this.encryptionEncoding);

                bool validUrl = UseNetCoreServer(webServiceUrl);
                if (validUrl)
                {
                    // This path may also write returnValue through ref, but a successful parse
                    // below overwrites it with ActivationCount.
                    returnMsg = QlmLicenseWebServiceExtensions.GetNonInstalledOrdersCountEx(this, GetWebServiceUrl(webServiceUrl), encodedFilter, ref returnValue);
                }
                else
                {
                    DorveTo.QlmWebService.QlmService svc = CreateServiceWithEndpoint(webServiceUrl,
                                                                                     GUID,
                                                                                     this.enableSoapExtension);
                    returnMsg = svc.GetNonInstalledOrdersCountExAsync(QlmWebServiceUtils.soapExtension, encodedFilter).Result.response;
                }
            }
            catch (System.Net.WebException x)
            {
                returnMsg = ConstructErrorResponse(Resources.tcc, x, webServiceUrl);
            }


            ILicenseInfo info = new LicenseInfo();
            string message = string.Empty;
            // Both paths return the count inside a license-info message, and it is read from
            // ActivationCount. A web error message that fails to parse leaves the
            // earlier value.
            bool parsed = ParseResults(returnMsg, ref info, ref message);
            if (parsed)
            {
                returnValue = info.ActivationCount;
            }

            return returnValue;
        }

        /// <summary>
        /// Same flow as GetNonInstalledOrdersCountEx, but it filters by license model and a date
        /// range instead of a filter string, and it defaults to 0.
        /// </summary>
        public int GetNonInstalledOrdersCount(string webServiceUrl,
            ELicenseModel licenseModel,
            DateTime minDate, DateTime maxDate)
        {
            int returnValue = 0;
            string returnMsg = string.Empty;

            try
            {
                DisplayNagDialog();
                RefreshWithWebService(webServiceUrl);

                bool validUrl = UseNetCoreServer(webServiceUrl);
                if (validUrl)
                {
                    // The extension path takes the license model as its integer value, while the
                    // SOAP path below takes the enum itself.
                    returnMsg = QlmLicenseWebServiceExtensions.GetNonInstalledOrdersCount(this, GetWebServiceUrl(webServiceUrl), (int)licenseModel, minDate, maxDate, ref returnValue);
                }
                else
                {
                    DorveTo.QlmWebService.QlmService svc = CreateServiceWithEndpoint(webServiceUrl,
                                                                                     GUID,
                                                                                     this.enableSoapExtension);
                    returnMsg = svc.GetNonInstalledOrdersCountAsync(QlmWebServiceUtils.soapExtension, licenseModel, minDate, maxDate).Result.response;
                }
            }
            catch (System.Net.WebException x)
            {
                returnMsg = ConstructErrorResponse(Resources.tcc, x, webServiceUrl);
            }


            ILicenseInfo info = new LicenseInfo();
            string message = string.Empty;
            bool parsed = ParseResults(returnMsg, ref info, ref message);
            if (parsed)
            {
                returnValue = info.ActivationCount;
            }

            return returnValue;
        }


        public int GetDaysOffline()
        {
            bool updateCookie = false;
            // The flag that asks for the stored count to be written back is discarded here, so
            // callers of this overload only read.
            int returnValue = GetDaysOffline(out updateCookie);

            return returnValue;
        }

        /// <summary>
        /// Reads one indexed value, trying newName first and then legacyName; data is reset to
        /// empty when neither can be read.
        /// </summary>
        public bool ReadCookie(string newName, string legacyName, int index, out string data)
        {
            bool returnValue = false;

            // try the new name, then fall back on the legacy name
            if (!ReadCookie(newName, index, out data))
            {
                if (!ReadCookie(legacyName, index, out data))
                {
                    returnValue = false;
                    data = string.Empty;
                }
                else
                {
                    returnValue = true;
                }
            }
            else
            {
                returnValue = true;
            }

            return returnValue;
        }


        /// <summary>
        /// Returns the accumulated offline day count and sets updateCookie when the caller should
        /// persist a new count. The method itself writes nothing.
        /// </summary>
        public int GetDaysOffline(out bool updateCookie)
        {
            int returnValue = 0;

            // currentDate is pinned to the registry's first-offline-run date when one exists, so
            // later arithmetic measures up to that date and not to now.
            DateTime currentDate = DateTime.Now;
            DateTime dateOfFirstOfflineRun = QlmReadRegistry.DateOfFirstOfflineRun;
            bool validFirstOfflineRun = (dateOfFirstOfflineRun != DateTime.MinValue);
            if (!validFirstOfflineRun)
            {
                dateOfFirstOfflineRun = currentDate;
            }
            else
            {
                currentDate = dateOfFirstOfflineRun;
            }
            System.Diagnostics.Trace.TraceInformation("{0}='{1}'; {2}='{3}'",
                "validFirstOfflineRun", validFirstOfflineRun, "dateOfFirstOfflineRun", dateOfFirstOfflineRun.ToString(DATE_FORMAT));


            string dateOfLastCheckStr = string.Empty;

            updateCookie = false;

            bool missingDayCount = false;

            // Index 0 holds the running day count; an unparsable value is logged and the count
            // stays 0, while a missing value sets missingDayCount to force an update.
            if (ReadCookie(QlmValueNames.CUR_DAY_FIRST_RUN, QlmValueNames.LEGACY_CUR_DAY_FIRST_RUN, 0, out dateOfLastCheckStr))
            {


                try
                {
                    returnValue = Convert.ToInt32(dateOfLastCheckStr);
                }
                catch (Exception ex)
                {
                    System.Diagnostics.Trace.TraceInformation("Cookie Reading Cookies Error={0}; data='{1}'",
                            ex.ToString(), dateOfLastCheckStr);
                }
            }
            else
            {
                missingDayCount = true;
            }


            string offlineCheckStr = string.Empty;
            // Index 1 holds the date of the last check; if it is missing or unparsable,
            // lastCheckDate stays equal to currentDate and the difference is zero.
            bool result = ReadCookie(QlmValueNames.CUR_DAY_FIRST_RUN, QlmValueNames.LEGACY_CUR_DAY_FIRST_RUN, 1, out offlineCheckStr);

            DateTime lastCheckDate = currentDate;
            if (true == result)
            {
                try
                {
                    // Convert.ToDateTime uses the current culture; the ParseExact fallback accepts
                    // the invariant DATE_FORMAT text.
                    lastCheckDate = Convert.ToDateTime(offlineCheckStr);
                }
                catch
                {
                    try
                    {
                        lastCheckDate = DateTime.ParseExact(offlineCheckStr, DATE_FORMAT, CultureInfo.InvariantCulture);
                    }
                    catch (Exception ex)
                    {
                        System.Diagnostics.Trace.TraceInformation("Cookie Reading Cookies Error={0}; data='{1}'",
                                ex.ToString(), offlineCheckStr);
                    }
                }
            }
            System.Diagnostics.Trace.TraceInformation("{0}='{1}'",
                returnValue, lastCheckDate.ToString(DATE_FORMAT));


            TimeSpan diff = currentDate - lastCheckDate;

            // A negative difference means the stored last-check date is later than currentDate.
            // The count is then rebuilt from the larger of the two elapsed-day sources plus one;
            // for example h1 = 2 and h2 = -1 (never validated) give 3.
            if (diff.Ticks < 0)
            {
                var h1 = GetDaysBasedOnDateLastChecked();
                var h2 = GetDaysBasedOnDateLicenseLastValidatedWithQqmServer();

                int highestValue = h1 > h2 ? h1 : h2;

                returnValue = highestValue + 1;
                System.Diagnostics.Trace.TraceInformation("Offline FloatingValueName: {0}", returnValue);
            }
            else if (missingDayCount || diff.Days >= 1)
            {
                updateCookie = true;
                returnValue += diff.Days;

                System.Diagnostics.Trace.TraceInformation("Offline FloatingValueName: {0}", returnValue);
            }


            return returnValue;
        }


        /// <summary>
        /// When no server-side validation has succeeded, the out date is DateTime.MinValue and the
        /// span is TimeSpan.MaxValue, which callers test through that date.
        /// </summary>
        private TimeSpan GetTimeSinceLastValidation(out DateTime dateOfLastCheck)
        {
            TimeSpan returnValue;
            if (lastSuccessfulServerSideValidation > DateTime.MinValue)
            {
                TimeSpan diff = DateTime.Now - lastSuccessfulServerSideValidation;
                dateOfLastCheck = lastSuccessfulServerSideValidation;
                returnValue = diff;
            }
            else
            {
                dateOfLastCheck = DateTime.MinValue;
                returnValue = TimeSpan.MaxValue;
            }

            return returnValue;
        }

        /// <summary>
        /// Measures from the DATE_OF_LAST_CHECK value (index 1) to either now or the
        /// first-offline-run date. With a registry date but no readable cookie, both ends are that
        /// date and the span is zero.
        /// </summary>
        private TimeSpan GetOfflineElapsed(out DateTime dateOfLastCheck)
        {
            TimeSpan returnValue = TimeSpan.Zero;
            DateTime currentDate = DateTime.Now;
            dateOfLastCheck = DateTime.MinValue;
            DateTime dateOfFirstOfflineRun = QlmReadRegistry.DateOfFirstOfflineRun;
            bool validFirstOfflineRun = (dateOfFirstOfflineRun != DateTime.MinValue);
            if (validFirstOfflineRun)
            {
                currentDate = dateOfFirstOfflineRun;
                dateOfLastCheck = dateOfFirstOfflineRun;
            }


            string dateOfLastCheckStr = string.Empty;

            bool result = ReadCookie(QlmValueNames.DATE_OF_LAST_CHECK,
                            QlmValueNames.LEGACY_DATE_OF_LAST_CHECK,
                            1, out dateOfLastCheckStr);
            if (result)
            {
                try
                {
                    dateOfLastCheck = Convert.ToDateTime(dateOfLastCheckStr);
                }
                catch
                {
                    try
                    {
                        dateOfLastCheck = DateTime.ParseExact(dateOfLastCheckStr, DATE_FORMAT, CultureInfo.InvariantCulture);
                    }
                    catch (Exception ex)
                    {
                        System.Diagnostics.Trace.TraceInformation("Cookie Reading Cookies Error={0}; data='{1}'",
                         ex.ToString(), dateOfLastCheckStr);


                    }
                }
            }

            // If neither a registry date nor a cookie date was found, dateOfLastCheck is still
            // DateTime.MinValue and the span covers everything since year 1.
            returnValue = currentDate - dateOfLastCheck;



            return returnValue;
        }

        /// <summary>
        /// Whole days since the last check, from GetOfflineElapsed.
        /// </summary>
        private int GetDaysBasedOnDateLastChecked()
        {
            DateTime dateOfLastCheck;
            return GetOfflineElapsed(out dateOfLastCheck).Days;
        }

        /// <summary>
        /// Whole days since the last successful server-side validation, or -1 when there was none.
        /// </summary>
        private int GetDaysBasedOnDateLicenseLastValidatedWithQqmServer()
        {
            DateTime dateOfLastCheck;
            TimeSpan elapsed = GetTimeSinceLastValidation(out dateOfLastCheck);
            // The MinValue date, not the MaxValue span, marks the never-validated case, so it maps
            // to -1 instead of a huge day count.
            return dateOfLastCheck == DateTime.MinValue ? -1 : elapsed.Days;
        }

        /// <summary>
        /// True when the key is the activation key or the computer key stored for the product.
        /// </summary>
        private bool CacheKeyValidActivationOrComputerKey(string key)
        {
            string activationKey = string.Empty, computerKey = string.Empty;
            // ReadKeys fills both keys by ref; a key missing from storage stays an empty string
            // for the comparisons.
            ReadKeys(ref activationKey, ref computerKey);
            return AreLicenseKeysEqual(key, activationKey) || AreLicenseKeysEqual(key, computerKey);
        }

        /// <summary>
        /// A maxDaysOffline of -1 never expires and 0 always expires. Any other limit is compared
        /// with GetDaysOffline, which does not update the stored count.
        /// </summary>
        public bool ExceededOfflineDuration(ref string returnMsg)
        {
            bool bReturnValue = false;


            if (maxDaysOffline == -1) // INFINITE Days Offline => no running off
            {
                bReturnValue = false;
            }
            else
            {


                if (maxDaysOffline == 0) // always running off
                {
                    // This branch reports expiry without setting returnMsg, so the caller keeps
                    // whatever message it passed in.
                    bReturnValue = true;
                }
                else
                {

                    int daysOffline = GetDaysOffline();
                    // The test is strict: with a limit of 7, 7 days offline still passes and 8
                    // fails and sets the message.
                    if (daysOffline > maxDaysOffline)
                    {
                        returnMsg = string.Format(Resources.LicenseHasBeenOfflineForTooLong, productName);
                        bReturnValue = true;
                    }
                    else
                    {
                        bReturnValue = false;
                    }



                }
            }
            return bReturnValue;
        }

        /// <summary>
        /// Returns maxDaysOffline unless the license is valid, the given key matches a stored key
        /// and a server validation has been recorded. In that case it returns the whole days
        /// elapsed since that validation.
        /// </summary>
        int

        GetActivationDaysRemaining(string activationKey, string computerKey)
        {
            int returnValue = maxDaysOffline;

            if (IsValid())
            {
                bool bCurrent = false;
                // A non-blank computer key takes precedence, and the activation key is checked
                // only when no computer key is given.
                if (!string.IsNullOrWhiteSpace(computerKey))
                {
                    bCurrent = CacheKeyValidActivationOrComputerKey(computerKey);
                }
                else
                {
                    bCurrent = CacheKeyValidActivationOrComputerKey(activationKey);
                }


                // The helper is called twice, and each call reads DateTime.Now separately.
                if ((true == bCurrent) && GetDaysBasedOnDateLicenseLastValidatedWithQqmServer() != -1)
                {
                    returnValue = GetDaysBasedOnDateLicenseLastValidatedWithQqmServer();
                }
            }

            return returnValue;
        }
    }
}
