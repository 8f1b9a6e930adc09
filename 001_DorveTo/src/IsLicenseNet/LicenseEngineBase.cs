/*
 * Defines a license-engine base type whose decoding, validation and lookup methods are virtual and
 * return fixed failure or empty values. The license attributes are exposed as read-only virtual
 * properties over private fields. Only MachineID has a setter, so it is the one value a caller can
 * change after construction. A derived type can override both the methods and the properties to
 * supply its own results.
 */
using System;

namespace IsLicenseNet
{
    public class LicenseEngineBase
    {
        private readonly int productId;
        private readonly int majorVersion;
        private readonly int minorVersion;
        private readonly int expirationMonth;
        private readonly int expirationYear;
        private readonly int expirationDay;
        private readonly DateTime expirationDate;
        private readonly int expirationDuration;
        private readonly int numberOfLicenses;
        private readonly string encryptionKey;
        /// <summary>
        /// Not readonly, unlike the other fields, because the MachineID setter writes to it.
        /// </summary>
        private string machineId;
        private readonly ELicenseType licenseType;
        private readonly bool isEvaluation;
        private readonly ELicenseType licenseTypePrefix;

        public LicenseEngineBase()
        {
        }

        /// <summary>
        /// The base result is false whatever the inputs, so a caller sees the key as not decoded
        /// unless a derived type overrides this.
        /// </summary>
        public virtual bool Decode(string encKey, string strEncryptionKey)
        {
            return false;
        }

        /// <summary>
        /// Returns false, so an instance of the base type never reports a valid license.
        /// </summary>
        public virtual bool IsValid()
        {
            return false;
        }

        public virtual string Prefix()
        {
            return string.Empty;
        }

        public virtual uint LicenseID()
        {
            return 0u;
        }

        /// <summary>
        /// Returns -1 for every featureSet here, which a caller can tell apart from zero or
        /// positive results.
        /// </summary>
        public virtual int Features(int featureSet)
        {
            return -1;
        }

        public virtual int ProductID
        {
            get { return productId; }
        }

        public virtual int MajorVersion
        {
            get { return majorVersion; }
        }

        public virtual int MinorVersion
        {
            get { return minorVersion; }
        }

        public virtual int ExpirationMonth
        {
            get { return expirationMonth; }
        }

        public virtual int ExpirationYear
        {
            get { return expirationYear; }
        }

        public virtual int ExpirationDay
        {
            get { return expirationDay; }
        }

        /// <summary>
        /// Held in its own field, apart from the day, month and year fields; nothing in this type
        /// keeps them in agreement.
        /// </summary>
        public virtual DateTime ExpirationDate
        {
            get { return expirationDate; }
        }

        public virtual int ExpirationDuration
        {
            get { return expirationDuration; }
        }

        public virtual int NumberOfLicenses
        {
            get { return numberOfLicenses; }
        }

        public virtual string EncryptionKey
        {
            get { return encryptionKey; }
        }

        public virtual string MachineID
        {
            get { return machineId; }
            set { machineId = value; }
        }

        public virtual ELicenseType LicenseType
        {
            get { return licenseType; }
        }

        public virtual bool IsEvaluation
        {
            get { return isEvaluation; }
        }

        public virtual ELicenseType LicenseTypePrefix
        {
            get { return licenseTypePrefix; }
        }
    }
}
