using System;

namespace DorveTo
{
    public partial class QlmLicense : IQlmLicense, IDisposable
    {
        #region Public Methods

        /// <summary>
        /// Determines if a <paramref name="licenseKey"/> is a cloud license key or not.
        /// </summary>
        /// <param name="licenseKey">The license key.</param>
        public static bool IsLicenseKeyCloudLicense(string licenseKey)
        {
            bool functionReturnValue = false;

            // Every key-based check here decodes the key the same way, so their answers stay
            // consistent with one another.
            var licenseType = GetLicenseTypeFromKey(licenseKey);

            // Only the six cloud types count. A plain key whose type is PermanentComputerKey or
            // Activation is never a cloud key, even though it is permanent.
            if (licenseType == ELicenseType.TrialCloudComputerKey
               || licenseType == ELicenseType.PermanentCloudComputerKey
               || licenseType == ELicenseType.SubscriptionCloudComputerKey
               || licenseType == ELicenseType.TrialCloudActivation
               || licenseType == ELicenseType.PermanentCloudActivation
               || licenseType == ELicenseType.SubscriptionCloudActivation)
            {
                functionReturnValue = true;
            }

            return functionReturnValue;
        }

        /// <summary>
        /// Determines if a <paramref name="licenseType"/> is a floating license type.
        /// </summary>
        /// <param name="licenseType">Type of the license.</param>
        public bool IsLicenseTypeAFloatingLicense(ELicenseType licenseType)
        {
            return IsLicenseTypeFloatingLicense(licenseType);
        }

        /// <summary>
        /// Determines if a <paramref name="licenseType"/> is a floating license type.
        /// </summary>
        /// <param name="licenseType">Type of the license.</param>
        public static bool IsLicenseTypeFloatingLicense(ELicenseType licenseType)
        {
            bool isaFloatingLicense = false;

            // This list matches the one in IsLicenseKeyFloatingLicense. If a floating type is
            // added to ELicenseType, update both lists, or the key check and the type check will
            // give different answers.
            if (licenseType == ELicenseType.TrialFloatingComputerKey ||
                licenseType == ELicenseType.TrialFloatingActivation ||
                licenseType == ELicenseType.PermanentFloatingComputerKey ||
                licenseType == ELicenseType.PermanentFloatingActivation ||
                licenseType == ELicenseType.SubscriptionFloatingComputerKey ||
                licenseType == ELicenseType.SubscriptionFloatingActivation)
            {
                isaFloatingLicense = true;
            }

            return isaFloatingLicense;
        }

        /// <summary>
        /// Determines if a <paramref name="licenseKey"/> is a floating license key or not.
        /// </summary>
        /// <param name="licenseKey">The license key.</param>
        public bool IsLicenseKeyAFloatingLicense(string licenseKey)
        {
            return IsLicenseKeyFloatingLicense(licenseKey);
        }

        /// <summary>
        /// Determines if a <paramref name="licenseKey"/> is a floating license key or not.
        /// </summary>
        /// <param name="licenseKey">The license key.</param>
        public static bool IsLicenseKeyFloatingLicense(string licenseKey)
        {
            bool functionReturnValue = false;

            ELicenseType licenseType;

            licenseType = GetLicenseTypeFromKey(licenseKey);

            // This repeats the list in IsLicenseTypeFloatingLicense instead of calling it. Keep
            // the two lists the same, as IsLicenseKeyPermanentLicense does by delegating.
            if (licenseType == ELicenseType.TrialFloatingComputerKey ||
                licenseType == ELicenseType.TrialFloatingActivation ||
                licenseType == ELicenseType.PermanentFloatingComputerKey ||
                licenseType == ELicenseType.PermanentFloatingActivation ||
                licenseType == ELicenseType.SubscriptionFloatingComputerKey ||
                licenseType == ELicenseType.SubscriptionFloatingActivation)
            {
                functionReturnValue = true;
            }

            return functionReturnValue;
        }

        /// <summary>
        /// Determines if a <paramref name="licenseType"/> is a permanent license type.
        /// </summary>
        /// <param name="licenseType">Type of the license.</param>
        public bool IsLicenseTypeAPermanentLicense(ELicenseType licenseType)
        {
            return IsLicenseTypePermanentLicense(licenseType);
        }

        /// <summary>
        /// Determines if a <paramref name="licenseType"/> is a permanent license type.
        /// </summary>
        /// <param name="licenseType">Type of the license.</param>
        public static bool IsLicenseTypePermanentLicense(ELicenseType licenseType)
        {
            bool functionReturnValue = false;

            // Activation and PermanentGeneric count as permanent here even though neither name
            // contains "Computer" or "Floating". Only the Permanent* and Activation types return
            // true. A trial or subscription type never does.
            if (licenseType == ELicenseType.PermanentComputerKey ||
                licenseType == ELicenseType.Activation ||
                licenseType == ELicenseType.PermanentFloatingComputerKey ||
                licenseType == ELicenseType.PermanentFloatingActivation ||
                licenseType == ELicenseType.PermanentCloudComputerKey ||
                licenseType == ELicenseType.PermanentCloudActivation ||
                licenseType == ELicenseType.PermanentGeneric)
            {
                functionReturnValue = true;
            }

            return functionReturnValue;
        }

        /// <summary>
        /// Determines if a <paramref name="licenseKey"/> is a permanent license key or not.
        /// </summary>
        /// <param name="licenseKey">The license key.</param>
        public bool IsLicenseKeyAPermanentLicense(string licenseKey)
        {
            return IsLicenseKeyPermanentLicense(licenseKey);
        }

        /// <summary>
        /// Determines if a <paramref name="licenseKey"/> is a permanent license key or not.
        /// </summary>
        /// <param name="licenseKey">The license key.</param>
        public static bool IsLicenseKeyPermanentLicense(string licenseKey)
        {
            bool functionReturnValue = false;

            ELicenseType licenseType;

            licenseType = GetLicenseTypeFromKey(licenseKey);

            // This delegates to the type check, so a key's permanence follows the
            // IsLicenseTypePermanentLicense list directly.
            functionReturnValue = IsLicenseTypePermanentLicense(licenseType);

            return functionReturnValue;
        }

        /// <summary>
        /// Determines if a <paramref name="licenseModel"/> is a v6 license model
        /// </summary>
        /// <param name="licenseModel">License model to check</param>
        /// <returns>true if <paramref name="licenseModel"/> is a v6 licensemodel, otherwise false</returns>
        public static bool IsV6LicenseModel(ELicenseModel licenseModel)
        {
            bool functionReturnValue = false;

            // v6LicenseModels is the only source of truth. A model that is not in that array
            // returns false, and an empty array makes every model return false.
            ELicenseModel[] enumValues = v6LicenseModels;
            int counter = 0;
            ELicenseModel currentLicenseModel = default(ELicenseModel);

            while (counter < enumValues.Length)
            {
                currentLicenseModel = enumValues[counter];
                // This stops at the first match, so a model listed more than once in the array
                // does not change the result.
                if (licenseModel == currentLicenseModel)
                {
                    functionReturnValue = true;
                    break;
                }

                counter += 1;
            }

            return functionReturnValue;
        }

        /// <summary>
        /// Determines if a <paramref name="licenseKey"/> is a Trial license key or not.
        /// </summary>
        /// <param name="licenseKey">The license key.</param>
        public bool IsLicenseKeyATrialLicense(string licenseKey)
        {
            return IsLicenseKeyTrialLicense(licenseKey);
        }

        /// <summary>
        /// Determines if a <paramref name="licenseKey"/> is a Trial license key or not.
        /// </summary>
        /// <param name="licenseKey">The license key.</param>
        public static bool IsLicenseKeyTrialLicense(string licenseKey)
        {
            ELicenseType licenseType;
            bool functionReturnValue = false;

            licenseType = GetLicenseTypeFromKey(licenseKey);

            // A key counts as trial exactly when its decoded type passes
            // IsLicenseTypeTrialLicense. Any type the decoder returns for an unrecognized key gets
            // judged by that same list.
            functionReturnValue = IsLicenseTypeTrialLicense(licenseType);

            return functionReturnValue;
        }

        /// <summary>
        /// Determines if a <paramref name="licenseKey"/> is a subscription license key or not.
        /// </summary>
        /// <param name="licenseKey">The license key.</param>
        public bool IsLicenseKeyASubscriptionLicense(string licenseKey)
        {
            return IsLicenseKeySubscriptionLicense(licenseKey);
        }

        /// <summary>
        /// Determines if a <paramref name="licenseKey"/> is a subscription license key or not.
        /// </summary>
        /// <param name="licenseKey">The license key.</param>
        public static bool IsLicenseKeySubscriptionLicense(string licenseKey)
        {
            bool functionReturnValue = false;

            var licenseType = GetLicenseTypeFromKey(licenseKey);

            // This uses the same decoding as the trial and permanent checks, so a single key can
            // be judged against each category on equal terms.
            functionReturnValue = IsLicenseTypeSubscriptionLicense(licenseType);

            return functionReturnValue;
        }

        /// <summary>
        /// Retrieves the license type from a <paramref name="licenseKey"/>.
        /// </summary>
        /// <param name="licenseKey">The license key.</param>
        public ELicenseType GetALicenseTypeFromKey(string licenseKey)
        {
            // The Undefined start value is always replaced by the result of GetLicenseTypeFromKey on
            // the next line.
            ELicenseType functionReturnValue = ELicenseType.Undefined;

            // The instance wrapper decodes the same way as the static checks, so the type it
            // reports agrees with what IsLicenseKey* returns for the same key.
            functionReturnValue = GetLicenseTypeFromKey(licenseKey);

            return functionReturnValue;
        }
        #endregion
    }
}
