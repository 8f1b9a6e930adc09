/*
 * Checks a license against a license web service, falls back to offline rules when the server
 * can't be reached, and wraps admin calls for archiving licenses and fetching generic email
 * providers. ValidateLicenseOnServerEx2 is the main path: it applies skip and throttle rules, then
 * checks the key locally on a separate license object. It then consults IsOfflineValidationAllowed
 * and asks the server whether the computer is illegal, reacting to the server error code by
 * deleting keys or falling back to offline rules. IsOfflineValidationAllowed and StoreDaysOffline
 * share an offline counter kept with a date in the CUR_DAY_FIRST_RUN cookie. The remaining methods
 * choose between the hosted Portal route, when IsBratelorHostedServer says so, and a SOAP
 * endpoint.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Data.Common;
using System.Data.Odbc;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.DirectoryServices;
using System.Globalization;
using System.IO.IsolatedStorage;
using System.IO.Compression;
using System.IO.MemoryMappedFiles;
using System.Management;
using System.Net;
using System.Net.NetworkInformation;
using System.Runtime.CompilerServices;
using System.Security;
using System.Security.Cryptography;
using System.Security.Cryptography.Xml;
using System.Security.Principal;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.ServiceModel.Channels;
using System.Text;
using System.Text.Json;
using System.Web;
using System.Windows.Forms;
using System.Xml.Serialization;
using Microsoft.Win32;
using System.Drawing.Printing;
using System.Linq;
using DorveTo.QlmWebService;
using System.Text.Json.Serialization;

namespace DorveTo
{
    public partial class QlmLicense : IQlmLicense, IDisposable
    {
        /// <summary>
        /// Used to store the number of days to the global expiration storage
        /// This value along with the global expiration date is used if the
        /// machine is offline to calculate the license expiration.
        /// </summary>
        /// <param name="daysOffline"></param>
        public void StoreDaysOffline(int daysOffline)
        {
            // Values at index 0 and 1 of the CUR_DAY_FIRST_RUN cookie form one pair. Offline expiry is
            // worked out from the stored days counted from the stored sync date.
            bool isSet;
            bool isApplicableSet;
            string value;

            try
            {
                // The paired date is the license ExpiryDate when one is set and the current time
                // otherwise, so a license without an expiry records the moment of this call.
                DateTime lastSyncDateTime = (this.ExpiryDate != DateTime.MinValue) ? this.ExpiryDate : DateTime.Now;
                LogEvent(4, 560, THIS_MODULE, String.Format("StoreDaysOffline. lastSyncDateTime = {0}", lastSyncDateTime.ToString(DATE_FORMAT, CultureInfo.InvariantCulture)));

                // The out results are overwritten by the next call and never checked, so a cookie
                // that wasn't written goes unnoticed.
                StoreCookie(daysOffline.ToString(), QlmValueNames.CUR_DAY_FIRST_RUN, 0, out isSet, out isApplicableSet, out value);
                StoreCookie(lastSyncDateTime.ToString(DATE_FORMAT), QlmValueNames.CUR_DAY_FIRST_RUN, 1, out isSet, out isApplicableSet, out value);
                LogEvent(4, 565, THIS_MODULE, String.Format("StoreDaysOffline. daysOffline = {0}, lastSyncDateTime = {1}", daysOffline, lastSyncDateTime.ToString(DATE_FORMAT, CultureInfo.InvariantCulture)));
            }
            catch (Exception ex)
            {
                // Failures are only logged. The caller gets no signal, and a failure after the
                // first StoreCookie can leave index 0 updated without index 1.
                LogEvent(1, 535, THIS_MODULE, String.Format("StoreDaysOffLine() Error: {0}", ex.Message));
            }
        }

        /// <summary>
        /// Returns true when the license passed on the server, when validation was skipped, or when
        /// offline use is allowed; on a true result errorCode can still be
        /// ConnectionToServer_Failed, which tells the caller the check ran offline.
        /// </summary>
        public bool ValidateLicenseOnServerEx2(string webServiceUrl, string activationKey,
            string computerKey, string computerID, string computerName, bool autoReactivate, ref ILicenseInfo li, out EServerErrorCode errorCode, out string returnMsg)
        {
            bool success = true;
            returnMsg = String.Empty;
            errorCode = EServerErrorCode.NoError;
            // li is created when null so ParseResults and the error-code checks below always have
            // an object to read and fill.
            if (li == null)
            {
                li = new LicenseInfo();
            }
            var defaultUrl = String.Empty;

            try
            {
                LogEvent(4, 170, THIS_MODULE, string.Format("ValidateLicenseOnServer ({0}, {1}, {2}, {3})", webServiceUrl, activationKey, computerKey, computerID));

                // Returns true while returnMsg still holds an error-formatted text, so callers
                // should go by the return value rather than the message.
                if (!ValidateOnServer)
                {
                    returnMsg = ConstructErrorResponse("ValidateOnServer is not enabled [Client Error].", null, webServiceUrl);

                    LogEvent(4, 175, THIS_MODULE, string.Format("ValidateLicenseOnServer - skipping validation." +
                        "", string.Empty));
                    return true;
                }

                if (String.IsNullOrEmpty(webServiceUrl))
                {
                    webServiceUrl = this.defaultWebServiceUrl;
                }

                // Hosted servers get a floor on the throttle: a configured frequency below the
                // hosted value is raised through the property, and the raised value stays after
                // this call.
                if (IsBratelorHostedServer(webServiceUrl) && maxServerSideValidationFrequency < maxServerSideValidationFrequencyHostedServers)
                {
                    // required for the hosted Portal Server. set the maximum server validation frequency
                    MaxServerSideValidationFrequency = maxServerSideValidationFrequencyHostedServers;
                }

                // A frequency of -1 turns the throttle off. Example: frequency 60 and 20 minutes
                // since the last validation gives 20 < 60, so the call is skipped and returns
                // true.
                if (enforceServerSideValidationFrequency && maxServerSideValidationFrequency != -1)
                {
                    DateTime now;
                    var timeSpantSinceLastValidation = GetTimeSinceLastValidation(out now);

                    if (timeSpantSinceLastValidation.TotalMinutes < maxServerSideValidationFrequency)
                    {
                        returnMsg = ConstructErrorResponse("ValidateOnServer call was skipped because of the maxServerSideValidationFrequency condition. [Client Error].", null, webServiceUrl);
                        LogEvent(4, 177, THIS_MODULE, string.Format("ValidateLicenseOnServer - skipping validation because of the maxServerSideValidationFrequency condition." +
                                "", string.Empty));
                        return true;
                    }
                }

                // When a URL was passed, the current DefaultWebServiceUrl is saved and the
                // property points at this URL for the rest of the call; the finally block puts it
                // back, but only when the saved value wasn't empty.
                if (string.IsNullOrEmpty(webServiceUrl))
                {
                    webServiceUrl = defaultWebServiceUrl;
                }
                else
                {
                    defaultUrl = DefaultWebServiceUrl;
                    DefaultWebServiceUrl = webServiceUrl;
                }

                // Starts from this instance's type and is replaced below by the type found in
                // activationKey when a key is given.
                var licenseType = this.LicenseType;

                // first validate the activation key if not empty
                if (!string.IsNullOrEmpty(activationKey))
                {
                    // first validate locally before performing remote call
                    QlmLicense qLicense = new QlmLicense(this, false)
                    {
                        validateOnServer = false,
                        LicenseEngineLibrary = ELicenseEngineLibrary.DotNet
                    };

                    // The key is checked on a separate QlmLicense built from this one with
                    // validateOnServer off and the DotNet engine, before any remote call.
                    LogEvent(4, 180, THIS_MODULE, string.Format("ValidateLicenseOnServer - Validating activation key {0}", activationKey));
                    returnMsg = qLicense.ValidateLicenseEx4(activationKey, String.Empty,
                        ELicenseBinding.None, true, true, true);

                    // GetStatus is a bit set, so any one of the four failure flags rejects the
                    // key. Example: a status holding Expired plus other valid bits still returns
                    // false with License_NotValid.
                    var status = (int)qLicense.GetStatus();
                    if ((0 != (status & (int)ELicenseStatus.Expired)) || (0 != (status & (int)ELicenseStatus.InvalidMachine))
                        || (0 != (status & (int)ELicenseStatus.InvalidAssemblyHash)) || (0 != (status & (int)ELicenseStatus.Illegal)))
                    {
                        returnMsg = string.Format(Resources.License_NotValid, activationKey);
                        errorCode = EServerErrorCode.License_NotValid;
                        LogEvent(1, 184, THIS_MODULE, string.Format("ValidateLicenseOnServer - Validate activation key {0} failed. Status: {1}, Error: {2}. [Client Error]", activationKey, status, returnMsg));
                        return false;
                    }

                    // Later checks use the type decoded from the key, not the type of this
                    // instance.
                    licenseType = qLicense.LicenseType;
                    LogEvent(4, 185, THIS_MODULE, string.Format("ValidateLicenseOnServer - Validated activation key: {0}. Type: {1}. Result: {2}", activationKey, licenseType.ToString(), returnMsg));
                }
                // An empty URL here means neither the argument nor the default field supplied one.
                if (string.IsNullOrEmpty(webServiceUrl))
                {
                    returnMsg =
                       Resources.QlmMsg_ConfigWebServiceUrlEmpty;
                    errorCode = EServerErrorCode.ConnectionToServer_Error;
                    LogEvent(1, 190, THIS_MODULE, string.Format("ValidateLicenseOnServer - Validated web service url. Result: {0}. [Client Error]", returnMsg));
                    return false;
                }

                // An empty key returns false with errorCode still NoError; the local check above
                // was skipped for it.
                if (String.IsNullOrEmpty(activationKey))
                {
                    returnMsg =
                        Resources.QlmMsg_ConfigActivationKeyEmpty;
                    LogEvent(4, 195, THIS_MODULE, string.Format("ValidateLicenseOnServer - Validated activation key. Result: {0}. [Client Error]", returnMsg));
                    return false;
                }

                // Generic licenses return true without contacting the server.
                if (IsGenericLicense(licenseType))
                {
                    returnMsg = "ValidateOnServer skipped because the license type is generic.";
                    LogEvent(4, 176, THIS_MODULE, string.Format("ValidateLicenseOnServer - {0}. [Client Error]", returnMsg));
                    return true;
                }

                // Only activation-type licenses continue to the server check.
                if (!IsActivationLicense(licenseType))
                {
                    returnMsg = string.Format("Invalid activation type for license key {0}, License Type: {1}. [Client Error]", activationKey, licenseType.ToString());
                    LogEvent(4, 195, THIS_MODULE, string.Format("ValidateLicenseOnServer - Validated activation key. Result: {0}", returnMsg));
                    return false;
                }

                // Runs before the server call: false means the offline limit was exceeded or the
                // local clock differs from the server by over 24 hours, and the method returns
                // with that errorCode and message.
                if (!IsOfflineValidationAllowed(webServiceUrl, activationKey, computerKey, out returnMsg, out errorCode))
                {
                    return false;
                }

                // A true result with a non-NoError code comes only from an unreachable server with
                // offline use still allowed (ConnectionToServer_Failed), so the server call is
                // skipped and true is returned.
                if (errorCode != EServerErrorCode.NoError)
                {
                    return true;
                }

                if (PublishAnalytics)
                {
                    PublishAnalyticsToServer(activationKey, computerKey, computerID, null, null, null);
                }

                if (string.IsNullOrEmpty(computerName))
                {
                    computerName = System.Environment.MachineName;
                }

                string response;
                LogEvent(4, 780, THIS_MODULE, "ValidateLicenseOnServer: Calling server method: IsIllegalComputerEx");
                // IsIllegalComputerEx3 returns true for an illegal computer, so success is its
                // negation; response holds the raw server reply parsed next.
                success = !IsIllegalComputerEx3(webServiceUrl, activationKey, computerKey, computerID, computerName,
                    Version, autoReactivate, EComputerType.None, ApplicationVersion, out response);
                LogEvent(4, 785, THIS_MODULE, "ValidateLicenseOnServer: Response from IsIllegalComputerEx: " + response);

                // ParseResults fills li, including ServerErrorCode, and may set returnMsg; the
                // success branch below replaces returnMsg.
                ParseResults(response, ref li, ref returnMsg);

                if (!success)
                {
                    // On failure the error code reported to the caller comes from the parsed
                    // server reply.
                    errorCode = (EServerErrorCode)li.ServerErrorCode;

                    if ((errorCode == EServerErrorCode.Exception) || (errorCode == EServerErrorCode.ConnectionToServer_Error)
                        || (errorCode == EServerErrorCode.ConnectionToServer_Failed))
                    {
                        // the server could not be reached, check whether the license may be used offline
                        DateTime serverTime;
                        string reason;
                        // Connection-type errors get a second ping; if the server answers now,
                        // success stays false with the server's code, and only a server that is
                        // still unreachable lets the offline rule decide success and errorCode.
                        if (!PingEx(webServiceUrl, out reason, out serverTime))
                        {
                            success = IsOfflineValidationAllowed(webServiceUrl, activationKey, computerKey, 
                                out returnMsg, out errorCode);
                        }
                    }
                    else if (li.ServerErrorCode == EServerErrorCode.License_Illegal
                        || li.ServerErrorCode == EServerErrorCode.License_Revoked
                        || li.ServerErrorCode == EServerErrorCode.RequestBlocked_ComputerIDRestriction
                        || li.ServerErrorCode == EServerErrorCode.RequestBlocked_IpRestriction
                        || li.ServerErrorCode == EServerErrorCode.RequestBlocked_OperationDisabled
                        || li.ServerErrorCode == EServerErrorCode.RequestBlocked_CountryRestriction
                        || li.ServerErrorCode == EServerErrorCode.License_NotFound
                        || li.ServerErrorCode == EServerErrorCode.License_NoProduct)
                    {
                        // delete the keys if the license is illegal, blocked or was not found
                        LogEvent(1, 210, THIS_MODULE, string.Format("ValidateLicenseOnServer - Deleting keys because license status is illegal. Error: {0}. ServerErrorCode: {1}", returnMsg, li.ServerErrorCode));
                        // Illegal, revoked, blocked, not-found and no-product replies remove all
                        // stored keys, so the next run starts without a license.
                        this.DeleteAllKeys();
                    }
                    else if (li.ServerErrorCode == (EServerErrorCode.License_Expired))
                    {
                        // Expired replies go through DeleteComputerKeys rather than DeleteAllKeys.
                        DeleteComputerKeys();
                    }

                    // Any other error code keeps the stored keys and is only logged.
                    LogEvent(1, 215, THIS_MODULE, string.Format("ValidateLicenseOnServer - Error: {0}.", returnMsg));
                }
                else
                {
                    // The generic success message replaces whatever text ParseResults put in
                    // returnMsg.
                    returnMsg = Resources.QlmMsg_LicenseValSuccess;
                    LogEvent(4, 220, THIS_MODULE, string.Format("ValidateLicenseOnServer - Success. Error Code: {0}", li.ServerErrorCode));

                    if (li.ServerErrorCode == EServerErrorCode.NoError)
                    {
                        try
                        {
                            var messageBuilder = new StringBuilder();
                            // DateTime.MinValue, an empty string and -1 each mean the server
                            // reported no change for that item.
                            if (li.NewExpiryDate != DateTime.MinValue)
                            {
                                messageBuilder.AppendFormat("Server has new expiry date for {0} : {1}", activationKey, li.NewExpiryDate.ToString("G"));
                            }

                            if (!String.IsNullOrEmpty(li.NewFeatures))
                            {
                                messageBuilder.AppendFormat("Server has new features for {0}: {1}", activationKey, li.NewFeatures);
                            }

                            if (li.NewFloatingSeats != -1)
                            {
                                messageBuilder.AppendFormat("Server has new floating seats for {0}: {1}", activationKey, li.NewFloatingSeats);
                            }

                            // The validation time is recorded only when the server reports no new
                            // expiry, features or seats; a reply carrying changes is logged and
                            // leaves lastSuccessfulServerSideValidation as it was.
                            if (messageBuilder.Length > 0)
                            {
                                LogEvent(4, 221, THIS_MODULE, messageBuilder.ToString());
                            }
                            else
                            {
                                // this call was successful so store the time
                                lastSuccessfulServerSideValidation = DateTime.Now;
                            }
                        }
                        catch (Exception exception)
                        {
                            // A failure while building the change message is logged and leaves
                            // success true.
                            LogEvent(1, 790, THIS_MODULE, "ValidateLicenseOnServer - Error: " + exception.Message + ". [Client Error]");
                        }
                    }
                }

            }
            catch (QLMException exceptionDebug)
            {
                // Library errors map to Qlm_License_Error and anything else to Exception, and both
                // turn the result false.
                errorCode = EServerErrorCode.Qlm_License_Error;
                returnMsg = exceptionDebug.Message;
                success = false;
                LogEvent(1, 460, THIS_MODULE, "ValidateLicenseOnServer - Error: " + exceptionDebug.Message + ".");
            }
            catch (Exception exception)
            {
                errorCode = EServerErrorCode.Exception;
                returnMsg = exception.Message;
                success = false;
                LogEvent(1, 461, THIS_MODULE, "ValidateLicenseOnServer - Error: " + exception.Message + ". Stack Trace: " + exception.StackTrace);
            }
            finally
            {
                // finally runs on every exit, including the early returns inside try, so the
                // temporary URL never outlives the call.
                if (!string.IsNullOrEmpty(defaultUrl))
                {
                    DefaultWebServiceUrl = defaultUrl;
                }
            }

            return success;
        }

        /// <summary>
        /// Determines if the web service can be reached or, if not, whether the license may still be used offline.
        /// </summary>
        /// <param name="webServiceUrl"></param>
        /// <param name="activationKey"></param>
        /// <param name="computerKey"></param>
        /// <param name="returnMsg"></param>
        /// <param name="errorCode"></param>
        /// <returns></returns>
        private bool IsOfflineValidationAllowed(string webServiceUrl, string activationKey, string computerKey, out string returnMsg, out EServerErrorCode errorCode)
        {
            // Rules for maxDays from GetActivationDaysRemaining: -1 means offline use is unlimited,
            // 0 means never allowed offline, and any positive value limits the count of offline
            // validation attempts.
            DateTime serverTime;
            string reason;
            returnMsg = string.Empty;
            errorCode = EServerErrorCode.NoError;
            // Read before the ping because both the offline and the connected branches depend on
            // it.
            int maxDaysForOffLineLicenseServerConnectionPeriod = GetActivationDaysRemaining(activationKey, computerKey);
            // PingEx also returns the server time used for the clock check below.
            bool connected = PingEx(webServiceUrl, out reason, out serverTime);

            if (!connected)
            {
                returnMsg = Resources.QlmMsg_ConnectionToServer_GetLicData_Failed + reason;
                LogEvent(1, 200, THIS_MODULE, string.Format("ValidateLicenseOnServer - Connection to server failed: {0}", reason));

                // Unlimited offline use succeeds but reports ConnectionToServer_Failed so the
                // caller knows the check ran offline.
                if (maxDaysForOffLineLicenseServerConnectionPeriod == -1)
                {
                    errorCode = EServerErrorCode.ConnectionToServer_Failed;
                    return true;
                }

                bool isUpdated;
                // The counter is saved back only when GetDaysOffline reports that it
                // changed.
                int offlineValidationAttempts = GetDaysOffline(out isUpdated);
                if (isUpdated)
                {
                    StoreDaysOffline(offlineValidationAttempts);
                }

                // Example: maximum 5 with 5 attempts is still allowed, 6 attempts fails; a maximum
                // of 0 fails on the first offline attempt.
                if (maxDaysForOffLineLicenseServerConnectionPeriod == 0 || offlineValidationAttempts > maxDaysForOffLineLicenseServerConnectionPeriod)
                {
                    errorCode = EServerErrorCode.ConnectionToServer_MaxDaysOfflineExceeded;
                    // The product-specific message is put in front of the connection failure text
                    // so both reach the caller.
                    returnMsg = String.Format(Resources.QlmMsg_ConnectionToServerErrViewLog, productName) + Environment.NewLine + returnMsg;
                    return false;
                }

                errorCode = EServerErrorCode.ConnectionToServer_Failed;
                return true;
            }

            // Duration makes the gap absolute, so a clock ahead or behind counts the same.
            // Example: server time 26 hours from local gives 26 > 24 and fails, while 23 hours in
            // either direction passes.
            TimeSpan timeDifference = (serverTime - DateTime.Now).Duration();
            if (timeDifference.TotalHours > 24)
            {
                returnMsg = String.Format(Resources.QlmMsg_ConnectionToServer_IncorrectTime, timeDifference.TotalHours);
                LogEvent(1, 205, THIS_MODULE, string.Format("ValidateLicenseOnServer - Error: {0}", returnMsg));
                errorCode = EServerErrorCode.ConnectionToServer_TimeDifferenceExceedsThreshold;
                return false;
            }

            // A good connection resets the offline counter to 0, so the limit counts consecutive
            // offline attempts; with -1 the counter is left untouched.
            if (maxDaysForOffLineLicenseServerConnectionPeriod != -1)
            {
                StoreDaysOffline(0);
            }
            LogEvent(4, 455, THIS_MODULE, "IsOfflineValidationAllowed - Success");
            // With a maximum of 0 this connected path still returns true, since 0 only blocks
            // offline use.
            return true;
        }


        /// <summary> 
        /// Archives the given licenses on the license server
        /// </summary> 
        /// <param name="webServiceUrl">Url of the web service</param>
        /// <param name="activationKeys">A comma delimeted string of activation keys to archive</param>
        /// <param name="revoked">Archive all revoked licenses (true/false)</param>
        /// <param name="expiredTrials">Archive all expired trial licenses (true/false)</param>
        /// <param name="expiredDays">Archive all expired  licenses by number of days (0 = All)</param>
        /// <param name="from">Set beginning of date range</param>
        /// <param name="to">Set the end of the date range</param>
        /// <param name="simulate">Just run this function but does not actually archive records</param>
        /// <param name="response"></param>
        /// <returns></returns>
        public void ArchiveLicenses(string webServiceUrl, string activationKeys, bool revoked, bool expiredTrials,
            int expiredDays, DateTime from, DateTime to, bool simulate, out string response)
        {
            QlmService service = null;
            response = String.Empty;
            // DisplayNagDialog and ActivateWithWebService run outside the try block, so their exceptions
            // reach the caller. Inside, only WebException is turned into an error response.
            DisplayNagDialog();
            ActivateWithWebService(webServiceUrl);
            try
            {
                // The comma-separated keys are encrypted with the admin key before either route
                // sends them.
                string outData = wsUtils.EncryptArguments(activationKeys, wsUtils.AdminEncryptionKey, encryptionEncoding);
                // Hosted servers go through the web service extension with the URL from
                // GetWebServiceUrl; other servers use a SOAP client built for this URL.
                bool useQlmPortal = IsBratelorHostedServer(webServiceUrl);
                if (useQlmPortal)
                {
                    response = QlmLicenseWebServiceExtensions.ArchiveLicenses(this, GetWebServiceUrl(webServiceUrl), outData, revoked, expiredTrials, expiredDays, from, to, simulate);
                }
                else
                {
                    service = CreateServiceWithEndpoint(webServiceUrl, GUID, enableSoapExtension);
                    // Result blocks the calling thread until the server replies.
                    response = service.ArchiveLicensesAsync(QlmWebServiceUtils.soapExtension, outData, revoked, 
                        expiredTrials, expiredDays, from, to, simulate).Result.result;
                }
            }
            catch (WebException webEx)
            {
                // Only a WebException is turned into an error response; any other exception
                // propagates to the caller.
                response = ConstructErrorResponse(Resources.tcc, webEx, webServiceUrl);
            }
        }

        /// <summary> 
        /// Unarchives the given licenses on the license server
        /// </summary> 
        /// <param name="webServiceUrl">Url of the web service</param>
        /// <param name="activationKeys">A comma delimeted string of activation keys to unarchive</param>
        /// <param name="response"></param>
        /// <returns></returns>
        public void UnarchiveLicenses(string webServiceUrl, string activationKeys, out string response)
        {
            QlmService service = null;
            response = String.Empty;
            DisplayNagDialog();
            ActivateWithWebService(webServiceUrl);
            try
            {
                // Encrypted with the admin key as in ArchiveLicenses before either route sends it.
                string outData = wsUtils.EncryptArguments(activationKeys, wsUtils.AdminEncryptionKey, encryptionEncoding);
                bool useQlmPortal = IsBratelorHostedServer(webServiceUrl);
                if (useQlmPortal)
                {
                    response = QlmLicenseWebServiceExtensions.UnarchiveLicenses(this, GetWebServiceUrl(webServiceUrl), outData);
                }
                else
                {
                    service = CreateServiceWithEndpoint(webServiceUrl, GUID, enableSoapExtension);
                    // Result blocks until the SOAP reply arrives and its result text becomes the
                    // response.
                    response = service.UnarchiveLicensesAsync(QlmWebServiceUtils.soapExtension, outData).Result.result;
                }
            }
            catch (WebException webEx)
            {
                // As in ArchiveLicenses, only a WebException becomes an error response.
                response = ConstructErrorResponse(Resources.tcc, webEx, webServiceUrl);
            }
        }


        /// <summary>
        /// Returns a list of all generic email providers. This is used as part of the validation of generic email support on the server.
        /// </summary>
        /// <param name="webServiceUrl"></param>
        /// <returns></returns>
        public StringCollection GetGenericEmailProviders(string webServiceUrl)
        {
            QlmService service = null;
            QlmAspService.GetGenericEmailProvidersRequest parms = null;
            QlmAspService.GetGenericEmailProvidersResponse response = null;
            string returnMsg = string.Empty;
            // The returned collection starts empty, so a null provider list or a caught
            // WebException yields an empty collection rather than null.
            StringCollection genericEmailProviders = new StringCollection();
            string[] downloadGenericEmailProviders;
            try
            {
                downloadGenericEmailProviders = null;
                bool useQlmPortal = IsBratelorHostedServer(webServiceUrl);
                if (useQlmPortal)
                {
                    // The hosted route fills downloadGenericEmailProviders through the ref
                    // argument.
                    returnMsg = QlmLicenseWebServiceExtensions.GetGenericEmailProviders(this, GetWebServiceUrl(webServiceUrl), ref downloadGenericEmailProviders);
                }
                else
                {
                    service = CreateServiceWithEndpoint(webServiceUrl, GUID, enableSoapExtension);

                    // The request carries the still-null provider array; the list comes back in
                    // the response.
                    parms = new QlmAspService.GetGenericEmailProvidersRequest(QlmWebServiceUtils.soapExtension, downloadGenericEmailProviders);
                    response = service.GetGenericEmailProvidersAsync(parms).Result;


                    downloadGenericEmailProviders = response.genericEmailProviders;
                    returnMsg = response.result;
                }

                // A null list from either route leaves the collection empty.
                if (downloadGenericEmailProviders != null)
                {
                    foreach (var item in downloadGenericEmailProviders)
                    {
                        genericEmailProviders.Add(item);
                    }
                }
            }
            catch (WebException webEx)
            {
                // After a WebException the empty collection is returned; other exceptions
                // propagate to the caller.
                returnMsg = ConstructErrorResponse(Resources.tcc, webEx, webServiceUrl);
            }

            return genericEmailProviders;
        }
    }
}
