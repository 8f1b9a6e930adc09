/*
 * Checks, reactivates and releases a license key by delegating to the shared `license` object and
 * recording the outcome in the partial class's fields (`evaluationMode`, `expired`,
 * `isGracePeriod`, `StatusCode`, `computerKey`, `serverLicenseInfo`). The five-argument
 * `ValidateLicense` is the core path: it calls `ProcessLicenseKeys`, which calls
 * `ApplyLicenseBinding` and may retry against each configured product server, and then maps the
 * numeric status bits onto a result. `ReactivateKey` and the editions helpers build on validation,
 * and a key is stored only after validation succeeds.
 */
using System;
using System.Globalization;
using DorveTo;

namespace QLM.Internal
{
    public partial class LicenseCheck
    {
        /// <summary>
        /// Returns false with `returnMsg` empty unless the key is already activated for
        /// `computerID`. Otherwise it asks the default web service to reactivate and validates the
        /// returned computer key with a user-defined binding. Only on success are the keys stored
        /// and `computerKey` replaced, so a failed reactivation leaves the cached key untouched.
        /// </summary>
        public bool ReactivateKey(string computerID, out string returnMsg)
        {
            bool success = false;
            string newComputerKey = String.Empty;
            string key = String.Empty;
            DateTime expires = default(DateTime);
            bool activated;
            returnMsg = String.Empty;

            activated = license.IsLicenseKeyActivated(String.Empty, ActivationKey, computerID, out key);
            if (activated == false)
                return false;

            string response = String.Empty;
            license.ReactivateLicense(license.DefaultWebServiceUrl, ActivationKey, computerID, out response);
            // A new instance is assigned before parsing, so `serverLicenseInfo` never keeps data
            // from an earlier call.
            serverLicenseInfo = new LicenseInfo();
            string message = String.Empty;
            if (license.ParseResults(response, ref serverLicenseInfo, ref message))
            {
                newComputerKey = serverLicenseInfo.ComputerKey;
                lastServerError = serverLicenseInfo.ServerErrorCode;
                lastServerErrorMessage = serverLicenseInfo.ErrorMessage;
                bool needsActivation = false;
                success = this.ValidateLicense(activationKey, newComputerKey, ref computerID, ELicenseBinding.UserDefined, ref needsActivation, ref returnMsg);
                if (success)
                {
                    license.StoreKeys(activationKey, newComputerKey);
                    computerKey = newComputerKey;
                }
            }
            return success;
        }

        /// <summary>
        /// With `UserDefined` binding, the caller's `computerID` is used as given. For any other
        /// binding, validation runs against that binding and `computerID` is overwritten with the
        /// id it yields. The result is whatever `license.LicenseStatus` holds afterwards, cast to
        /// an int bit set.
        /// </summary>
        Int32 ApplyLicenseBinding(string licenseKey, ref string computerID, ELicenseBinding licenseBinding, out string returnMsg)
        {
            Int32 ret;
            returnMsg = String.Empty;
            bool isUserDefined = licenseBinding == ELicenseBinding.UserDefined;
            if (isUserDefined)
            {
                returnMsg = license.ValidateLicenseEx(licenseKey, computerID);
            }
            else
            {
                returnMsg = license.ValidateLicenseEx3(licenseKey, licenseBinding, false, false);
                computerID = license.GetComputerID(licenseBinding);
            }
            ret = (Int32)license.LicenseStatus;
            return ret;
        }

        Int32 ProcessLicenseKeys(string licenseKey, ref string computerID, ELicenseBinding licenseBinding, out string returnMsg)
        {
            Int32 ret = 0;
            returnMsg = String.Empty;
            ret = ApplyLicenseBinding(licenseKey, ref computerID, licenseBinding, out returnMsg);
            // Failover runs only when the first result has bit 8 set and a server list is
            // configured.
            if (HasAllFlags(ret, 8) && String.IsNullOrWhiteSpace(license.ProductServers) == false)
            {
                // Server names are split on ';' with empty entries removed, so "a;;b" yields two
                // servers.
                string[] serverList = license.ProductServers.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                string existingServer = license.LicenseServerAddress;
                try
                {
                    foreach (string svr in serverList)
                    {
                        license.LicenseServerAddress = svr;
                        ApplyLicenseBinding(licenseKey, ref computerID, licenseBinding, out returnMsg);
                        ret = (Int32)license.LicenseStatus;
                        // The first server whose status has none of bits 8, 16, 128 or 256 ends
                        // the loop with 32, which the caller treats as the grace-period case. If
                        // no server passes, the last server's status is returned.
                        if (!HasAllFlags(ret, 8) && !HasAllFlags(ret, 16) && !HasAllFlags(ret, 256) && !HasAllFlags(ret, 128))
                        {
                            ret = 32;
                            break;
                        }
                    }
                }
                catch (Exception)
                {
                }
                // Restores the original server address whether the loop broke, finished or threw.
                license.LicenseServerAddress = existingServer;
            }
            return ret;
        }

        public virtual bool ValidateLicense(string activationKey,
            string computerKey,
            ref string computerID,
            DorveTo.ELicenseBinding licenseBinding,
            ref bool needsActivation,
            ref string returnMsg)
        {
            // All status fields are reset first, so a caller can read them after any return path,
            // including the early ones.
            bool success = false;
            needsActivation = false;
            evaluationMode = false;
            isServerChecked = false;
            expired = false;
            StatusCode = -1;
            isGracePeriod = false;
            string key = computerKey;

            // Falls back to the activation key when the computer key is blank. If both are blank,
            // it returns false without setting `returnMsg`.
            if (String.IsNullOrWhiteSpace(key))
            {
                key = activationKey;
                if (String.IsNullOrWhiteSpace(key))
                    return false;
            }

            if (IsKnownKeyPair(activationKey, computerKey))
            {
                returnMsg = "No license key found.";
                return false;
            }

            Int32 licenseStatus = ProcessLicenseKeys(key, ref computerID, licenseBinding, out returnMsg);

            QlmLicense.LogEvent(4, 40, "CheckLicense", String.Format("LicenseCheckStatus {0} {1} {2} {3}", key, computerID, licenseStatus, returnMsg));

            // The branches are tested in order, so the first match wins. For example, a status of
            // 4|64 reaches the third branch and is reported as expired, while 8|4 fails in the
            // first branch.
            if (HasAllFlags(licenseStatus, 8) || HasAllFlags(licenseStatus, 16) || HasAllFlags(licenseStatus, 256) || HasAllFlags(licenseStatus, 128))
            {
                success = false;
            }
            else if (HasAllFlags(licenseStatus, 32))
            {
                isGracePeriod = true;
                success = false;
            }
            else if (HasAllFlags(licenseStatus, 4))
            {
                // A key that is neither trial nor subscription leaves both flags at their reset
                // value of false.
                if (license.IsLicenseKeyATrialLicense(key))
                {
                    evaluationMode = true;
                    isServerChecked = false;
                }
                else if (license.IsLicenseKeyASubscriptionLicense(key))
                {
                    evaluationMode = false;
                    isServerChecked = true;
                }

                if (HasAllFlags(licenseStatus, 64))
                {
                    success = false;
                    expired = true;
                }
                else
                {
                    success = true;
                    StatusCode = (int)license.GetStatus();
                }
            }
            else if (HasAllFlags(licenseStatus, 2))
            {
                success = true;
            }
            else if (HasAllFlags(licenseStatus, 1024))
            {
                success = false;
                if (String.IsNullOrWhiteSpace(returnMsg))
                    returnMsg = String.Format(CultureInfo.CurrentCulture, "The license expired on {0}.", license.ExpiryDate);
            }

            if (success == true)
            {
                // Even a passing key fails here if the library reports that it still needs
                // activation; the caller learns this through `needsActivation`.
                if ((((int)license.GetStatus()) & (int)ELicenseStatus.EKeyNeedsActivation) != 0)
                {
                    needsActivation = true;
                    success = false;
                }
                else if (requiresSync)
                {
                    license.StoreKeys(activationKey, computerKey);
                }
            }
            return success;
        }


        /// <summary>
        /// Returns true only when the server's release response parses successfully. A failed
        /// analytics removal appends its message to `errorMsg` but does not change the result. Any
        /// exception becomes the error message and yields false.
        /// </summary>
        public bool ReleaseLicense(string url, out string errorMsg)
        {
            bool ret = false;
            errorMsg = String.Empty;
            try
            {
                string response = String.Empty;
                // May set `errorMsg`, which the else branch keeps in place of its default text.
                ReadLicenseRegistryFallback(out errorMsg);
                if (String.IsNullOrWhiteSpace(activationKey) == false)
                {
                    license.ReleaseLicense(url, activationKey, Environment.MachineName, out response);
                    ILicenseInfo liInfo = new LicenseInfo();
                    if (license.ParseResults(response, ref liInfo, ref errorMsg))
                        ret = true;

                    string message = String.Empty;
                    QlmAnalytics analytics = new QlmAnalytics(license);
                    installToken = ReadRegisteredKey(analytics, out message);
                    if (analytics.RemoveInstall(installToken, out message) == false)
                        errorMsg = errorMsg + message;
                }
                else
                {
                    if (String.IsNullOrWhiteSpace(errorMsg))
                        errorMsg = "No activation key found.";
                }
            }
            catch (Exception ex)
            {
                errorMsg = ex.Message;
            }
            return ret;
        }

        /// <summary>
        /// Reports the enterprise feature only for a license that passes the parameterless
        /// validation; errors are discarded.
        /// </summary>
        public bool IsEnterpriseEdition()
        {
            bool ret = false;
            string errorMsg = "";
            if (ValidateLicense(ref errorMsg) == true)
                ret = IsEnterpriseFeatureEnabled();
            return ret;
        }
        public bool IsDocsEdition()
        {
            bool ret = false;
            string errorMsg = "";
            if (ValidateLicense(ref errorMsg) == true)
                ret = IsExtendedFeatureEnabled();
            return ret;
        }

        /// <summary>
        /// Picks the text to validate in this order: the cached computer key, the key read by the
        /// registry fallback, then the activation key. If none is found, it logs the problem and
        /// fails.
        /// </summary>
        public bool ValidateLicense(ref string errorMsg)
        {
            bool success = false;
            if (String.IsNullOrWhiteSpace(computerKey))
            {
                LicenseText = ReadLicenseRegistryFallback(out errorMsg);
                if (String.IsNullOrWhiteSpace(LicenseText))
                {
                    LicenseText = activationKey;
                    if (String.IsNullOrWhiteSpace(LicenseText))
                        LicenseText = computerKey;
                    if (String.IsNullOrWhiteSpace(LicenseText))
                    {
                        QlmLicense.LogEvent(1, 55, "Validate License", "Local License logic required a License Key or a Computer Key.  No ActivationKey or an ComputerKey was detected");
                        return false;
                    }
                }
            }
            else
            {
                LicenseText = computerKey;
            }
            // When `IsKnownKeyPair` reports the text with an empty partner, validation stops with
            // an "Invalid license key" message.
            if (IsKnownKeyPair(LicenseText, String.Empty))
            {
                errorMsg = String.Format("Invalid license key.  {0}", LicenseText);
                QlmLicense.LogEvent(1, 60, "Validate License", errorMsg);
                return false;
            }
            string message = String.Format("Invalid {0}.", LicenseText);
            QlmLicense.LogEvent(4, 65, "Validate License", message);
            bool needsActivation = false;
            success = ValidateLicense(LicenseText, out needsActivation, ref errorMsg);
            if (success == false)
            {
                QlmLicense.LogEvent(1, 70, "Validate License", errorMsg);
            }
            else
            {
                message = String.Format("This software has yet to be activated.  {0}", LicenseText);
                QlmLicense.LogEvent(4, 75, "Validate License", message);
            }
            return success;
        }
    }
}
