#undef TRACE

using System;
using System.IO.IsolatedStorage;
using System.Xml.Serialization;
using Microsoft.Win32;

namespace DorveTo
{
    public partial class QlmLicense : IQlmLicense, IDisposable
    {
        /// <summary>
        /// ProductName, as registered with QLM Manager.
        /// </summary>
        /// 
        public string ProductName
        {
            get { return productName; }
            set { productName = value; }
        }

        /// <summary>
        /// Set LicenseKey on client side
        /// </summary>
        /// 
        public string SdkLicense
        {
            set
            {
                // Only non-blank input goes through the conversion below; null, empty or
                // whitespace values are stored unchanged so they can clear the setting.
                if (!string.IsNullOrWhiteSpace(value))
                {
                    // The stored field holds the converted form, not the text passed in, and this
                    // property has no getter, so the assigned value cannot be read back here.
                    sdkLicense = value.Replace(StringTable.GetErrorMessage(91202), "");
                    return;
                }
                sdkLicense = value;
            }
        }

        /// <summary>
        /// Computer Identifier.
        /// </summary>
        /// 
        public string ComputerIdentifier
        {
            get { return computerID; }
            set { computerID = value; }
        }

        /// <summary>
        /// How many days you allow your user to use your software offline.
        /// Set to 0 to disable.
        /// </summary>
        /// 
        public int MaxDaysOffline
        {
            get { return maxDaysOffline; }
            // No range check is made; negative values are stored as given.
            set { maxDaysOffline = value; }
        }
        /// <summary>
        /// How many days you allow your user to use your software offline during the trial.
        /// Set to 0 to disable.
        /// </summary>
        /// 
        public int MaxDaysOfflineDuringTrial
        {
            get { return maxDaysOfflineDuringTrial; }
            // Kept separately from MaxDaysOffline, so changing one never changes the other.
            set { maxDaysOfflineDuringTrial = value; }
        }

        /// <summary>
        /// Controls whether the offline usage timer is enabled or suspended. Used in conjuction with MaxDaysOffline.
        /// </summary>
        /// 
        public bool MaxDaysOfflineTimerEnabled
        {
            get { return maxDaysOfflineTimerEnabled; }
            // Stores the flag only; setting it does not start or stop anything by itself.
            set { maxDaysOfflineTimerEnabled = value; }
        }

        /// <summary>
        /// Action to perform when maximum offline usage period is exceeded.
        /// </summary>
        /// 
        public EOfflinePeriodExceededAction OfflinePeriodExceededAction
        {
            get { return offlinePeriodExceededAction; }
            set { offlinePeriodExceededAction = value; }
        }

        /// <summary>
        /// Indicates whether the License is validated against the server.
        /// </summary>
        /// 
        public bool ValidateOnServer
        {
            get { return validateOnServer; }
            set
            {
                if (validateOnServer != value)
                {
                    // Runs only when the value actually changes, and before the field is updated,
                    // so the call sees this instance with the old setting still in place;
                    // assigning the same value again skips it entirely.
                    ValidateNotSealed();

                    validateOnServer = value;
                }
            }
        }

        /// <summary>
        /// Indicates whether analytics data is collected for different events.
        /// </summary>
        /// 
        public bool PublishAnalytics
        {
            get { return publishAnalytics; }
            set { publishAnalytics = value; }
        }

        /// <summary>
        /// Indicates whether or not QLM should download a copy of the License in XML format.
        /// </summary>
        /// 
        public bool DownloadLicenseFile
        {
            get { return downloadLicenseFile; }
            set { downloadLicenseFile = value; }
        }

        /// <summary>
        /// Indicates whether or not QLM should download a copy of the Product in XML format.
        /// </summary>
        /// 
        public bool DownloadProductProperties
        {
            get { return downloadProductProperties; }
            set { downloadProductProperties = value; }
        }

        /// <summary>
        /// RSA public key.
        /// </summary>
        /// 
        public string RsaPublicKey
        {
            get { return rsaPublicKey; }
            set { rsaPublicKey = value; }
        }

        /// <summary>
        /// Previous RSA public keys.
        /// </summary>
        /// 
        public string PreviousRsaPublicKeys
        {
            // Held as a single string exactly as assigned; it is neither split nor checked here.
            get { return previousRsaPublicKeys; }
            set { previousRsaPublicKeys = value; }
        }

        /// <summary>
        /// Previous public keys.
        /// </summary>
        /// 
        public string PreviousPublicKeys
        {
            // Separate from PreviousRsaPublicKeys; each setter touches only its own field.
            get { return previousPublicKeys; }
            set { previousPublicKeys = value; }
        }

        /// <summary>
        /// Indicates whether the DLL Integrity is validated.
        /// </summary>
        /// 
        public bool ValidateDllIntegrity
        {
            // The property name differs from the backing field validateIntegrity, which matters
            // when searching for uses.
            get { return validateIntegrity; }
            set { validateIntegrity = value; }
        }
    }
}
