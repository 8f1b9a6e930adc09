/*
 * Releases this machine's license activation and reports the state of the wrapped license object.
 * The parameterless DeactivateLicense uses the local computer ID and also removes the install
 * record; the longer overload releases the activation key, parses the reply, deletes stored keys
 * and clears ComputerKey. The status properties and feature check read from the license object.
 * Most return a sentinel or false when that object is null.
 */
namespace QLM.Internal
{
    using DorveTo;
    using System;

    public partial class LicenseCheck
    {
        public bool DeactivateLicense(out string errorMessage)
        {
            string computerID = GetComputerID();
            return this.DeactivateLicense(computerID, true, out errorMessage);
        }

        /// <summary>
        /// Errors from each step are joined in order into errorMessage. The result is the parse
        /// result ANDed with the key-deletion result. An exception is not rethrown: its message is
        /// appended, and whatever flag held at that point is returned.
        /// </summary>
        public bool DeactivateLicense(string computerID, bool removeInstallID, out string errorMessage)
        {
            errorMessage = string.Empty;
            bool flag = true;
            string manualResponse = string.Empty;
            try
            {
                // The server's reply comes back through manualResponse. It is parsed on the next
                // lines, which turns it into this method's success value.
                this.license.ReleaseLicense(string.Empty, this.ActivationKey, computerID, out manualResponse);
                ILicenseInfo info = new LicenseInfo();
                string str2 = string.Empty;
                bool parsed = this.license.ParseResults(manualResponse, ref info, ref str2);
                errorMessage = string.Concat(errorMessage, str2);
                flag = parsed;

                // &= keeps a failed parse as failure even if the keys are deleted. For example,
                // parsed false and deleted true gives false.
                flag &= this.license.DeleteKeysEx(false, true, false, false, out str2);
                errorMessage = string.Concat(errorMessage, str2);
                // The activation is released, so the cached computer key is cleared whether or not
                // the steps above succeeded.
                this.ComputerKey = string.Empty;

                if (removeInstallID)
                {
                    string message = string.Empty;
                    QlmAnalytics analytics = new QlmAnalytics(this.license);
                    // The registered install token is read into the installToken field before it
                    // is passed to RemoveInstall.
                    this.installToken = this.ReadRegisteredKey(analytics, out message);
                    // The analytics message is appended only when removal fails, so a successful
                    // removal adds nothing to errorMessage.
                    if (!analytics.RemoveInstall(this.installToken, out message))
                    {
                        errorMessage = string.Concat(errorMessage, message);
                    }
                }
            }
            catch (Exception exception)
            {
                errorMessage = string.Concat(errorMessage, exception.Message);
            }
            return flag;
        }

        /// <summary>
        /// Returns false for a blank key or when no customer info is found, so false can also mean
        /// that nothing was found.
        /// </summary>
        public bool GetPrivacyPolicyConsent(string activationKey)
        {
            if (!string.IsNullOrWhiteSpace(activationKey))
            {
                IQlmCustomerInfo customerInfo = this.license.GetCustomerInfo(string.Empty, activationKey);
                if (customerInfo != null)
                {
                    return customerInfo.PrivacyConsent;
                }
            }
            return false;
        }

        public string ConfigFile
        {
            get
            {
                return this.configFilePath;
            }
        }

        public string ActivationKey
        {
            get
            {
                return this.activationKey;
            }
            set
            {
                this.activationKey = value;
            }
        }

        public string ComputerKey
        {
            get
            {
                return this.computerKey;
            }
            set
            {
                this.computerKey = value;
            }
        }

        public bool IsEvaluation
        {
            get
            {
                return this.evaluationMode;
            }
        }

        public bool IsSubscription
        {
            get
            {
                return this.isServerChecked;
            }
        }

        public bool LicenseExpired
        {
            get
            {
                return this.expired;
            }
        }

        /// <summary>
        /// -1 marks that no license object exists and is never a real duration.
        /// </summary>
        public int Duration
        {
            get
            {
                if (this.license != null)
                {
                    return this.license.Duration;
                }
                return -1;
            }
        }

        public DateTime ExpiryDate
        {
            get
            {
                if (this.license != null)
                {
                    return this.license.ExpiryDate;
                }
                // DateTime.MinValue stands for the missing license object, as -1 does in Duration.
                return DateTime.MinValue;
            }
        }

        public int LicenseRemainingDays
        {
            get
            {
                return this.StatusCode;
            }
        }

        public bool LimitTerminalServerInstances
        {
            // Write-only: the value is forwarded to the license object and is ignored when that
            // object is null.
            set
            {
                if (this.license != null)
                {
                    this.license.LimitTerminalServerInstances = value;
                }
            }
        }

        public bool EvaluationPerUser
        {
            set
            {
                if (this.license != null)
                {
                    this.license.EvaluationPerUser = value;
                }
            }
        }

        /// <summary>
        /// Returns false when there is no license object, the same as a disabled feature.
        /// </summary>
        public bool IsFeatureEnabled(int featureID)
        {
            bool flag = false;
            if (this.license != null)
            {
                flag = this.license.IsFeatureEnabled(featureID);
            }
            return flag;
        }
    }
}
