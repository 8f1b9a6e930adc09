using System;
using System.Dynamic;
using System.Security.Cryptography;
using System.ComponentModel;
#if !NETSTANDARD
using System.ServiceModel;
#endif
using System.Net;
using DorveTo.QlmWebService;
using IsLicenseNet;
#if !NETSTANDARD
using Microsoft.Win32;
using System.Management;
using System.IO.IsolatedStorage;
#endif
using System.Windows.Forms;
using System.ServiceModel.Channels;
using System.DirectoryServices;
using QlmIO;

namespace DorveTo
{
    public partial class QlmLicense : IQlmLicense, IDisposable
    {
        #region Public Methods

        public bool CheckOutForOfflineUsage(string webServiceUrl, string activationKey, string computerID, DateTime offlineExpiryDate, out string errorMessage)
        {
            string response = String.Empty;
            errorMessage = String.Empty;
            bool result = false;

            try
            {
                DisplayNagDialog();
                RefreshWithWebService(webServiceUrl);

                string encryptedKey = wsUtils.EncryptArguments(activationKey, wsUtils.CommunicationEncryptionKey, encryptionEncoding);

                if (UseNetCoreServer(webServiceUrl))
                {
                    response = QlmLicenseWebServiceExtensions.CheckOutForOfflineUsage(this, GetWebServiceUrl(webServiceUrl), encryptedKey, computerID, offlineExpiryDate);
                }
                else
                {
                    QlmService service = CreateServiceWithEndpoint(webServiceUrl, GUID, enableSoapExtension);
                    response = service.CheckOutForOfflineUsageAsync(QlmWebServiceUtils.soapExtension, encryptedKey, computerID, offlineExpiryDate).Result.response;
                }
            }
            catch (WebException ex)
            {
                response = ConstructErrorResponse(Resources.tcc, ex, webServiceUrl);
            }

            ILicenseInfo license = new LicenseInfo();
            if (ParseResults(response, ref license, ref errorMessage)) result = true;

            return result;
        }

        /// <summary>
        /// Returns true if the license type is an activation license type.
        /// Returns false if the license type is a subscription type.
        /// Returns false if the license type is a generic license type.
        /// See DorveTo.ELicenseType.
        /// </summary> 
        /// <param name="licenseType">License type from the license properties.</param>
        public bool IsActivationLicense(ELicenseType licenseType)
        {
            return IsAnActivationLicense(licenseType);
        }

        /// <summary>
        /// Returns true if the license type is a generic license type.
        /// Returns false if the license type is a subscription type.
        /// Returns false if the license type is an activation type.
        /// See DorveTo.ELicenseType.
        /// </summary> 
        /// <param name="licenseType">License type from the license properties.</param>
        public bool IsGenericLicense(ELicenseType licenseType)
        {
            bool result = licenseType == ELicenseType.PermanentGeneric || licenseType == ELicenseType.Trial;
            return result;
        }

        /// <summary>
        /// Returns true if an activation license.
        /// Returns false if of subscription type.
        /// Returns false if of generic license type.
        /// See DorveTo.ELicenseType.
        /// </summary> 
        /// <param name="licenseType">License type from the license properties.</param>
        public static bool IsAnActivationLicense(ELicenseType licenseType)
        {
            var result =
                licenseType == ELicenseType.Activation ||
                licenseType == ELicenseType.SubscriptionActivation ||
                licenseType == ELicenseType.TrialActivation ||
                licenseType == ELicenseType.PermanentFloatingActivation ||
                licenseType == ELicenseType.TrialFloatingActivation ||
                licenseType == ELicenseType.SubscriptionFloatingActivation ||
                licenseType == ELicenseType.PermanentCloudActivation ||
                licenseType == ELicenseType.TrialCloudActivation ||
                licenseType == ELicenseType.SubscriptionCloudActivation;
            return result;
        }

        /// <summary>
        /// Clears all previous validate/activate results.
        /// </summary> 
        public void ClearValidationResults()
        {
            netLicenseMgr.ClearValidationResults();
        }

        /// <summary>
        /// Deletes all the customers information and license keys.
        /// Use this method if you want the client to re-enter all keys.
        /// </summary> 
        public void DeleteAllKeys()
        {
            EStoreKeysTo currentStoreKeysTo = StoreKeysLocation;

            try
            {
                StoreKeysLocation = EStoreKeysTo.EFile;
                DeleteKeys();

                StoreKeysLocation = EStoreKeysTo.ERegistry;
                DeleteKeys();

                StoreKeysLocation = EStoreKeysTo.EFileCommonData;
                DeleteKeys();
            }
            catch { }
            finally
            {
                // Restore back to what it was
                StoreKeysLocation = currentStoreKeysTo;
            }
        }

        /// <summary>
        /// Deletes computer key.
        /// From here on, the license will look like it was never activated and need to be activated again.
        /// </summary> 
        public void DeleteComputerKeys()
        {
            string errorMessage = null;

            EStoreKeysTo currentStoreKeysTo = StoreKeysLocation;

            try
            {
                StoreKeysLocation = EStoreKeysTo.EFile;
                DeleteKeysEx(false, true, false, false, out errorMessage);

                StoreKeysLocation = EStoreKeysTo.ERegistry;
                DeleteKeysEx(false, true, false, false, out errorMessage);

                StoreKeysLocation = EStoreKeysTo.EFileCommonData;
                DeleteKeysEx(false, true, false, false, out errorMessage);
            }
            catch { }
            finally
            {
                // Restore back to what it was
                StoreKeysLocation = currentStoreKeysTo;
            }
        }

        #region Analytics

        /// <summary>
        /// Publishes an analytic with the current activation key.
        /// </summary>
        /// <param name="activationKey">The activation key.</param>
        /// <param name="computerKey">The computer key.</param>
        /// <param name="computerID">The computer ID as used by the application.</param>
        /// <param name="customData1">Custom data that will appear in the analytic report.</param>
        /// <param name="customData2">Custom data that will appear in the analytic report.</param>
        /// <param name="customData3">Custom data that will appear in the analytic report.</param>
        public void PublishAnalyticsToServer(string activationKey, string computerKey, string computerID, string customData1, string customData2, string customData3)
        {
            if (!publishAnalytics)
            {
                return;
            }

            try
            {
                LogEvent(4, 225, StringResolver.GetErrorMessage(94228),
                    string.Format(StringResolver.GetErrorMessage(94214), MaskForLog(activationKey), MaskForLog(computerKey), computerID));

                string errorMessage = null;
                QlmAnalytics qlmAnalytics = new QlmAnalytics(this);
                string response = qlmAnalytics.ReadInstallID(out errorMessage);

                string key;
                if (string.IsNullOrWhiteSpace(computerKey))
                    key = activationKey;
                else
                    key = computerKey;

                bool keyCheck = IsLicenseKeyTrialLicense(key);
                LogEvent(4, 230, StringResolver.GetErrorMessage(94228), string.Format(StringResolver.GetErrorMessage(96223), response));

                if (string.IsNullOrWhiteSpace(response))
                {
                    LogEvent(4, 475, StringResolver.GetErrorMessage(94228), string.Format(StringResolver.GetErrorMessage(96245)));

                    bool result = qlmAnalytics.AddInstallEx(ApplicationVersion, qlmAnalytics.GetOperatingSystem(), Environment.MachineName, computerID,
                        activationKey, computerKey, keyCheck, ProductName, MajorVersion, MinorVersion, customData1, customData2, customData3, ref response);
                    if (result)
                    {
                        LogEvent(4, 485, StringResolver.GetErrorMessage(94228), string.Format(StringResolver.GetErrorMessage(96168), response));
                        qlmAnalytics.WriteInstallID(response, out errorMessage);
                    }
                    else
                    {
                        LogEvent(1, 490, StringResolver.GetErrorMessage(94228), string.Format(StringResolver.GetErrorMessage(96028), errorMessage));
                    }
                }
                else
                {
                    LogEvent(4, 480, StringResolver.GetErrorMessage(94228), string.Format(StringResolver.GetErrorMessage(95964), response));

                    bool result = qlmAnalytics.UpdateInstallEx(response, ApplicationVersion, qlmAnalytics.GetOperatingSystem(), Environment.MachineName, computerID,
                        activationKey, computerKey, keyCheck, ProductName, MajorVersion, MinorVersion, customData1, customData2, customData3);
                    if (result)
                    {
                        LogEvent(4, 500, StringResolver.GetErrorMessage(94228), string.Format(StringResolver.GetErrorMessage(95974), response));
                    }
                    else
                    {
                        LogEvent(1, 505, StringResolver.GetErrorMessage(94228), string.Format(StringResolver.GetErrorMessage(95842)));
                    }
                }
            }
            catch (Exception ex)
            {
                LogEvent(1, 240, StringResolver.GetErrorMessage(94228), string.Format(StringResolver.GetErrorMessage(95789), ex.Message));
                System.Diagnostics.Trace.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// Removes analytics from the server.
        /// </summary>
        public void UnpublishAnalyticsFromServer()
        {
            if (!publishAnalytics)
            {
                return;
            }

            try
            {
                string errorMessage = null;
                QlmAnalytics qlmAnalytics = new QlmAnalytics(this);

                string response = qlmAnalytics.ReadInstallID(out errorMessage);
                if (!string.IsNullOrWhiteSpace(response))
                {
                    qlmAnalytics.RemoveInstall(response, out errorMessage);
                }
            }
            catch { }
        }
        #endregion

        internal string GetWebSettingOrDefault(string webServiceUrl, string category, string property, string defaultKey)
        {
            string value;
            string errorMessage = null;

            string result = defaultKey;
            try
            {
                value = GetServerProperty(webServiceUrl, category, property, out errorMessage);
                if (!string.IsNullOrWhiteSpace(value))
                {
                    if (bool.Parse(value))
                    {
                        result = wsUtils.AdminEncryptionKey;
                    }
                    else
                    {
                        result = wsUtils.CommunicationEncryptionKey;
                    }
                }
            }
            catch { }

            return result;
        }

        private static string MaskForLog(string value)
        {
            if (String.IsNullOrEmpty(value))
                return value;

            if (value.Length <= 4)
                return new string('*', value.Length);

            return value.Substring(0, 4) + new string('*', value.Length - 4);
        }
        #endregion
    }
}
