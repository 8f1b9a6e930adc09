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
using DorveTo.Properties;
#if !NETSTANDARD
using Microsoft.Win32;
using System.Management;
using System.IO.IsolatedStorage;
#endif
using DorveTo.Extensions;
using DorveTo.DAL;
using X3.DAL;
using System.Windows.Forms;
using System.ServiceModel.Channels;
using System.DirectoryServices;
using IsUtils;
using QlmIO;
using QlmCommon;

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
                ServiceSessionGuard.BeginLicenseCall(this);
                ServiceUrlConfigurer.ConfigureServiceUrl(this, webServiceUrl);

                string encryptedKey = XmlEncryptor.EncodeActivationKey(wsUtils, activationKey, EncryptionKeyProvider.GetComputerKey(wsUtils), encryptionEncoding);

                if (ServiceReachabilityChecker.IsValidServiceUrl(this, webServiceUrl))
                {
                    response = SlotHolder428.CheckOutForOfflineUsage(this, ServiceUrlResolver.ResolveServiceUrl(this, webServiceUrl), encryptedKey, computerID, offlineExpiryDate);
                }
                else
                {
                    QlmService service = ServiceClientFactory.CreateServiceClient(this, webServiceUrl, SoapExtensionProvider.GetProxyConfig(this), enableSoapExtension);
                    response = SlotHolder430.ParseResult(SlotHolder429.CheckOutForOfflineUsage(service, QlmWebServiceUtils.soapExtension, encryptedKey, computerID, offlineExpiryDate)).response;
                }
            }
            catch (WebException ex)
            {
                response = ErrorResponseBuilder.BuildWebErrorMessage(this, ErrorContextProvider.GetErrorContext(), ex, webServiceUrl);
            }

            ILicenseInfo license = LicenseInfoFactory.CreateEmptyLicenseInfo();
            if (ResponseResultParser.ParseLicenseInfo(this, response, ref license, ref errorMessage)) result = true;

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
            return SlotHolder431.IsAnActivationLicense(licenseType);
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
            SlotHolder432.ClearValidationResults(netLicenseMgr);
        }

        /// <summary>
        /// Deletes all the customers information and license keys.
        /// Use this method if you want the client to re-enter all keys.
        /// </summary> 
        public void DeleteAllKeys()
        {
            EStoreKeysTo currentStoreKeysTo = StoreKeyScopeProvider.GetStoreKeysTo(this);

            try
            {
                KeyStoreManager.SetStoreKeysTo(this, EStoreKeysTo.EFile);
                SelfHolder199.DeleteStoredKeys(this);

                KeyStoreManager.SetStoreKeysTo(this, EStoreKeysTo.ERegistry);
                SelfHolder199.DeleteStoredKeys(this);

                KeyStoreManager.SetStoreKeysTo(this, EStoreKeysTo.EFileCommonData);
                SelfHolder199.DeleteStoredKeys(this);
            }
            catch { }
            finally
            {
                // Restore back to what it was
                KeyStoreManager.SetStoreKeysTo(this, currentStoreKeysTo);
            }
        }

        /// <summary>
        /// Deletes computer key.
        /// From here on, the license will look like it was never activated and need to be activated again.
        /// </summary> 
        public void DeleteComputerKeys()
        {
            string errorMessage = null;

            EStoreKeysTo currentStoreKeysTo = StoreKeyScopeProvider.GetStoreKeysTo(this);

            try
            {
                KeyStoreManager.SetStoreKeysTo(this, EStoreKeysTo.EFile);
                SingletonHolder013.Unregister(this, false, true, false, false, ref errorMessage);

                KeyStoreManager.SetStoreKeysTo(this, EStoreKeysTo.ERegistry);
                SingletonHolder013.Unregister(this, false, true, false, false, ref errorMessage);

                KeyStoreManager.SetStoreKeysTo(this, EStoreKeysTo.EFileCommonData);
                SingletonHolder013.Unregister(this, false, true, false, false, ref errorMessage);
            }
            catch { }
            finally
            {
                // Restore back to what it was
                KeyStoreManager.SetStoreKeysTo(this, currentStoreKeysTo);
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
                SelfHolder573.LogLicenseActivity(4, 225, StringResolver.GetErrorMessage(94228),
                    SelfHolder474.Format(StringResolver.GetErrorMessage(94214), MaskForLog(activationKey), MaskForLog(computerKey), computerID));

                string errorMessage = null;
                QlmAnalytics qlmAnalytics = SingletonHolder032.LoadAnalytics(this);
                string response = SingletonHolder141.GetStoredResponse(qlmAnalytics, ref errorMessage);

                string key;
                if (StringChecks.IsNullOrWhiteSpace(computerKey))
                    key = activationKey;
                else
                    key = computerKey;

                bool keyCheck = SlotHolder433.CheckKey(key);
                SelfHolder573.LogLicenseActivity(4, 230, StringResolver.GetErrorMessage(94228), QueryStringBuilder.Format(StringResolver.GetErrorMessage(96223), response));

                if (StringChecks.IsNullOrWhiteSpace(response))
                {
                    SelfHolder573.LogLicenseActivity(4, 475, StringResolver.GetErrorMessage(94228), SelfHolder352.Format(StringResolver.GetErrorMessage(96245)));

                    bool result = SingletonHolder136.PublishAnalytic(qlmAnalytics, ClientInfoProvider2.GetClientInfo(this), SingletonHolder133.GetCmdSpec(qlmAnalytics), DefaultComputerIdProvider.GetComputerName(), computerID,
                        activationKey, computerKey, keyCheck, SlotHolder333.GetClientInfo(this), ClientInfoFieldTwo.GetClientInfo(this), ClientInfoFieldThree.GetClientInfo(this), customData1, customData2, customData3, ref response);
                    if (result)
                    {
                        SelfHolder573.LogLicenseActivity(4, 485, StringResolver.GetErrorMessage(94228), QueryStringBuilder.Format(StringResolver.GetErrorMessage(96168), response));
                        SingletonHolder140.StoreAnalytic(qlmAnalytics, response, ref errorMessage);
                    }
                    else
                    {
                        SelfHolder573.LogLicenseActivity(1, 490, StringResolver.GetErrorMessage(94228), QueryStringBuilder.Format(StringResolver.GetErrorMessage(96028), errorMessage));
                    }
                }
                else
                {
                    SelfHolder573.LogLicenseActivity(4, 480, StringResolver.GetErrorMessage(94228), QueryStringBuilder.Format(StringResolver.GetErrorMessage(95964), response));

                    bool result = SingletonHolder138.UpdateAnalytic(qlmAnalytics, response, ClientInfoProvider2.GetClientInfo(this), SingletonHolder133.GetCmdSpec(qlmAnalytics), DefaultComputerIdProvider.GetComputerName(), computerID,
                        activationKey, computerKey, keyCheck, SlotHolder333.GetClientInfo(this), ClientInfoFieldTwo.GetClientInfo(this), ClientInfoFieldThree.GetClientInfo(this), customData1, customData2, customData3);
                    if (result)
                    {
                        SelfHolder573.LogLicenseActivity(4, 500, StringResolver.GetErrorMessage(94228), QueryStringBuilder.Format(StringResolver.GetErrorMessage(95974), response));
                    }
                    else
                    {
                        SelfHolder573.LogLicenseActivity(1, 505, StringResolver.GetErrorMessage(94228), SelfHolder352.Format(StringResolver.GetErrorMessage(95842)));
                    }
                }
            }
            catch (Exception ex)
            {
                SelfHolder573.LogLicenseActivity(1, 240, StringResolver.GetErrorMessage(94228), QueryStringBuilder.Format(StringResolver.GetErrorMessage(95789), ExceptionResponseBuilder.GetMessage(ex)));
                SelfHolder508.LogException(ExceptionResponseBuilder.GetMessage(ex));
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
                QlmAnalytics qlmAnalytics = SingletonHolder032.LoadAnalytics(this);

                string response = SingletonHolder141.GetStoredResponse(qlmAnalytics, ref errorMessage);
                if (!StringChecks.IsNullOrWhiteSpace(response))
                {
                    SingletonHolder034.UnpublishAnalytic(qlmAnalytics, response, ref errorMessage);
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
                value = SlotHolder344.QueryLicenseSettingsByKey(this, webServiceUrl, category, property, ref errorMessage);
                if (!StringChecks.IsNullOrWhiteSpace(value))
                {
                    if (SelfHolder201.ParseBool(value))
                    {
                        result = ServiceCredentialProvider.GetServiceKey(wsUtils);
                    }
                    else
                    {
                        result = EncryptionKeyProvider.GetComputerKey(wsUtils);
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
