using System;
using System.Data.SqlClient;

using System.Data.OleDb;
using System.Net.NetworkInformation;
using System.Xml.Serialization;
using Microsoft.Win32;
using System.Security.Cryptography;

using System.Security.Principal;


namespace DorveTo
{
    public partial class QlmLicense : IQlmLicense, IDisposable
    {
        #region Product license model

        /// <summary>
        /// Check if licenseModel parameter is a subscription license.
        /// A subscription license is a <see cref="ELicenseModel.subscription"/>, <see cref="ELicenseModel.subscription_floating"/> or
        /// <see cref="ELicenseModel.subscription_cloud"/> license.
        /// </summary>
        /// <param name="licenseModel"></param>
        /// <returns></returns>
        public static bool IsLicenseModelSubscriptionLicense(ELicenseModel licenseModel)
        {
            // Only the subscription models pass; trial and permanent models, including their
            // floating and cloud forms, return false. Any enum value not listed, including an
            // undefined cast integer, also yields false.
            return licenseModel == ELicenseModel.subscription ||
                   licenseModel == ELicenseModel.subscription_floating ||
                   licenseModel == ELicenseModel.subscription_cloud;
        }

        /// <summary>
        /// Check if licenseModel parameter is a permanent license
        /// </summary>
        /// <param name="licenseModel'></param>
        /// <returns></returns>
        public bool IsLicenseModelAPermanentLicense(ELicenseModel licenseModel)
        {
            // The instance method only forwards to the static rule, so both entry points always
            // agree. Change the rule in the static method, not here.
            return QlmLicense.IsLicenseModelPermanentLicense(licenseModel);
        }

        /// <summary>
        /// Check if licenseModel parameter is a permanent license.
        /// A permanent license is a <see cref="ELicenseModel.permanent"/>, <see cref="ELicenseModel.permanent_floating"/> or
        /// <see cref="ELicenseModel.permanent_cloud"/>
        /// </summary>
        /// <param name="licenseModel"></param>
        /// <returns></returns>
        public static bool IsLicenseModelPermanentLicense(ELicenseModel licenseModel)
        {
            // Mirrors the subscription check for the permanent family. The two sets do not
            // overlap, so a model is never both permanent and subscription.
            return licenseModel == ELicenseModel.permanent ||
                   licenseModel == ELicenseModel.permanent_floating ||
                   licenseModel == ELicenseModel.permanent_cloud;
        }

        /// <summary>
        /// Check if licenseModel parameter is a cloud license.
        /// A cloud license is a <see cref="ELicenseModel.trial_cloud"/>, <see cref="ELicenseModel.subscription_cloud"/> or
        /// <see cref="ELicenseModel.permanent_cloud"/> license.
        /// </summary>
        /// <param name="licenseModel'></param>
        /// <returns></returns>
        public bool IsLicenseModelACloudLicense(ELicenseModel licenseModel)
        {
            // Forwards to the static check, so the rule lives in one place.
            return QlmLicense.IsLicenseModelCloudLicense(licenseModel);
        }

        /// <summary>
        /// Check if licenseModel parameter is a cloud license.
        /// A cloud license is a <see cref="ELicenseModel.trial_cloud"/>, <see cref="ELicenseModel.subscription_cloud"/> or
        /// <see cref="ELicenseModel.permanent_cloud"/> license.
        /// </summary>
        /// <param name="licenseModel"></param>
        /// <returns></returns>
        public static bool IsLicenseModelCloudLicense(ELicenseModel licenseModel)
        {
            // Each cloud model also has a trial, subscription or permanent flavour, so a value
            // that passes this check also passes one of those checks, except trial_cloud, which
            // has no model-level trial check here.
            return licenseModel == ELicenseModel.trial_cloud ||
                   licenseModel == ELicenseModel.subscription_cloud ||
                   licenseModel == ELicenseModel.permanent_cloud;
        }

        /// <summary>
        /// Check if licenseModel parameter is a floating license 
        /// </summary>
        /// <param name="licenseModel"></param>
        /// <returns></returns>
        public bool IsLicenseModelAFloatingLicense(ELicenseModel licenseModel)
        {
            // Forwards to the static check, so instance and static callers get the same answer.
            return QlmLicense.IsLicenseModelFloatingLicense(licenseModel);
        }

        /// <summary>
        /// Check if licenseModel parameter is a floating license.
        /// A floating license is a <see cref="ELicenseModel.trial_floating"/>, <see cref="ELicenseModel.subscription_floating"/> or
        /// <see cref="ELicenseModel.permanent_floating"/>
        /// </summary>
        /// <param name="licenseModel"></param>
        /// <returns></returns>
        public static bool IsLicenseModelFloatingLicense(ELicenseModel licenseModel)
        {
            // Floating and cloud are separate axes. No model is both floating and cloud, because
            // each model name carries only one of the two suffixes.
            return licenseModel == ELicenseModel.trial_floating ||
                   licenseModel == ELicenseModel.subscription_floating ||
                   licenseModel == ELicenseModel.permanent_floating;
        }

        #endregion

        #region Product licensetype

        /// <summary>
        /// Check if licenseType parameter is a cloud license.
        /// A cloud license is a <see cref="ELicenseType.TrialCloudActivation"/>, <see cref="ELicenseType.SubscriptionCloudActivation"/>, <see cref="ELicenseType.SubscriptionCloudComputerKey"/>, <see cref="ELicenseType.PermanentCloudActivation"/> or
        /// <see cref="ELicenseType.PermanentCloudComputerKey"/> license.
        /// </summary>
        /// <param name="licenseType"></param>
        /// <returns></returns>
        public bool IsLicenseTypeACloudLicense(ELicenseType licenseType)
        {
            // Forwards to the static check; the full set, including TrialCloudComputerKey, is
            // defined there.
            return QlmLicense.IsLicenseTypeCloudLicense(licenseType);
        }

        /// <summary>
        /// Check if licenseType parameter is a cloud license.
        /// A cloud license is a <see cref="ELicenseType.TrialCloudActivation"/>, <see cref="ELicenseType.SubscriptionCloudActivation"/>, <see cref="ELicenseType.SubscriptionCloudComputerKey"/>,
        /// <see cref="ELicenseType.PermanentCloudActivation"/> or <see cref="ELicenseType.PermanentCloudComputerKey"/> license.
        /// </summary>
        /// <param name="licenseType"></param>
        /// <returns></returns>
        public static bool IsLicenseTypeCloudLicense(ELicenseType licenseType)
        {
            // The set has six members and also counts TrialCloudComputerKey as cloud, so every
            // trial, subscription and permanent cloud type, whether activation or computer key,
            // returns true. A type added to ELicenseType that should count as cloud must be listed
            // here by hand, or it falls through to false.
            bool isCloudLicense = licenseType == ELicenseType.PermanentCloudActivation ||
                                  licenseType == ELicenseType.PermanentCloudComputerKey ||
                                  licenseType == ELicenseType.SubscriptionCloudActivation ||
                                  licenseType == ELicenseType.SubscriptionCloudComputerKey ||
                                  licenseType == ELicenseType.TrialCloudActivation ||
                                  licenseType == ELicenseType.TrialCloudComputerKey;
            return isCloudLicense;
        }

        /// <summary>
        /// Check if licenseType parameter is a trial license
        /// </summary>
        /// <param name="licenseType"></param>
        /// <returns></returns>
        public bool IsLicenseTypeATrialLicense(ELicenseType licenseType)
        {
            // Forwards to the static check, which holds the list of trial types.
            return QlmLicense.IsLicenseTypeTrialLicense(licenseType);
        }

        /// <summary>
        /// Check if licenseType parameter is a trial license.
        /// </summary>
        /// <param name="licenseType"></param>
        /// <returns></returns>
        public static bool IsLicenseTypeTrialLicense(ELicenseType licenseType)
        {
            // Trial covers eight types: plain Trial, TrialComputerName, and the activation and
            // computer key forms of the plain, cloud and floating trials. A type can be trial and
            // cloud at once, for example TrialCloudComputerKey, so callers must not treat these
            // checks as exclusive.
            bool p = licenseType == ELicenseType.Trial ||
                     licenseType == ELicenseType.TrialActivation ||
                     licenseType == ELicenseType.TrialCloudActivation ||
                     licenseType == ELicenseType.TrialCloudComputerKey ||
                     licenseType == ELicenseType.TrialComputerKey ||
                     licenseType == ELicenseType.TrialComputerName ||
                     licenseType == ELicenseType.TrialFloatingActivation ||
                     licenseType == ELicenseType.TrialFloatingComputerKey;

            return p;
        }

        /// <summary>
        /// Check if licenseType parameter is a subscription license.
        /// A subscription license is a <see cref="ELicenseType.SubscriptionCloudActivation"/>, <see cref="ELicenseType.SubscriptionCloudComputerKey"/>, 
        /// <see cref="ELicenseType.SubscriptionActivation"/>, <see cref="ELicenseType.SubscriptionComputerKey"/>, <see cref="ELicenseType.SubscriptionFloatingActivation"/> or
        /// <see cref="ELicenseType.SubscriptionFloatingComputerKey"/> license.
        /// </summary>
        /// <param name="licenseType"></param>
        /// <returns></returns>
        public bool IsLicenseTypeASubscriptionLicense(ELicenseType licenseType)
        {
            // Forwards to the static check, which holds the list of subscription types.
            return QlmLicense.IsLicenseTypeSubscriptionLicense(licenseType);
        }

        /// <summary>
        /// Check if licenseType parameter is a subscription license.
        /// A subscription license is a <see cref="ELicenseType.SubscriptionActivation"/>, <see cref="ELicenseType.SubscriptionCloudActivation"/>,
        /// <see cref="ELicenseType.SubscriptionCloudComputerKey"/>, <see cref="ELicenseType.SubscriptionComputerKey"/>, <see cref="ELicenseType.SubscriptionFloatingActivation"/> or
        /// <see cref="ELicenseType.SubscriptionFloatingComputerKey"/> license.
        /// </summary>
        /// <param name="licenseType"></param>
        /// <returns></returns>
        public static bool IsLicenseTypeSubscriptionLicense(ELicenseType licenseType)
        {
            // Six subscription types: activation and computer key, each in plain, cloud and
            // floating form. No trial or permanent type is listed, so a value passing this check
            // never passes the trial check.
            bool u = licenseType == ELicenseType.SubscriptionActivation ||
                     licenseType == ELicenseType.SubscriptionCloudActivation ||
                     licenseType == ELicenseType.SubscriptionCloudComputerKey ||
                     licenseType == ELicenseType.SubscriptionComputerKey ||
                     licenseType == ELicenseType.SubscriptionFloatingActivation ||
                     licenseType == ELicenseType.SubscriptionFloatingComputerKey;

            return u;
        }

        #endregion

        /// <summary>
        /// Determines whether a license key is a cloud license 
        /// </summary>
        /// <param name="licenseKey"></param>
        /// <returns></returns>
        public bool IsLicenseKeyACloudLicense(string licenseKey)
        {
            // Forwards to the static key check, so instance and static callers classify a key the
            // same way.
            return QlmLicense.IsLicenseKeyCloudLicense(licenseKey);
        }
    }
}
