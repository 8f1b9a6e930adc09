using System;
using System.Security.Cryptography.X509Certificates;
using System.Security.Principal;


namespace DorveTo
{
    // implementation of IQlmLicense
    public partial class QlmLicense : IQlmLicense, IDisposable
    {
        public bool LimitTerminalServerInstances
        {
            get
            {
                return limitTerminalServerInstances;
            }
            set
            {
                limitTerminalServerInstances = value;
            }
        }

        public bool FavorMachineLevelLicenseKey
        {
            get
            {
                return favorMachineLevelLicenseKey;
            }
            set
            {
                favorMachineLevelLicenseKey = value;
            }
        }

        public bool ReadPreviousVersionKeys
        {
            get
            {
                return readPreviousVersionKeys;
            }
            set
            {
                readPreviousVersionKeys = value;
            }
        }

        public bool ReadIsLicensePathFromRegistry
        {
            get
            {
                return readIsLicensePathFromRegistry;
            }
            set
            {
                readIsLicensePathFromRegistry = value;
            }
        }

        /// <summary>
        /// Plain field accessors: changing the location does not move keys that are already stored.
        /// </summary>
        public EStoreKeysTo StoreKeysLocation
        {
            get
            {
                return storeKeysTo;
            }
            set
            {
                storeKeysTo = value;
            }
        }

        public EStoreKeysOptions StoreKeysOptions
        {
            get
            {
                return storeKeysOption;
            }
            set
            {
                storeKeysOption = value;
            }
        }

        public bool DebugMode
        {
            get
            {
                return debugMode;
            }
            set
            {
                debugMode = value;
            }
        }


        /// <summary>
        /// Internal, so only this assembly can swap the web service helper; the setter accepts null
        /// without a check.
        /// </summary>
        internal QlmWebServiceUtils WebServiceUtils
        {
            get
            {
                return wsUtils;
            }
            set
            {
                wsUtils = value;
            }
        }

        public bool Write32bitRegistryEntries
        {
            get
            {
                return write32bitRegistryEntries;
            }
            set
            {
                write32bitRegistryEntries = value;
            }
        }

        /// <summary>
        /// The format string is stored without validation; an invalid pattern surfaces only where
        /// the ping date is formatted or parsed.
        /// </summary>
        public string PingDateFormat
        {
            get
            {
                return pingDateFormat;
            }
            set
            {
                pingDateFormat = value;
            }
        }

        /// <summary>
        /// Stored as given; null or empty are not rejected here.
        /// </summary>
        public string OverrideKeyStoreRegistry
        {
            get
            {
                return overrideKeyStoreRegistry;
            }
            set
            {
                overrideKeyStoreRegistry = value;
            }
        }
        /// <summary>
        /// Changing the algorithm does not re-encrypt anything already written; it is a plain field
        /// assignment.
        /// </summary>
        public QlmEncryptionAlgorigthm EncryptionAlgorithm
        {
            get
            {
                return encryptionAlgorithm;
            }
            set
            {
                encryptionAlgorithm = value;
            }
        }

        /// <summary>
        /// Stored as given with no range check, so zero or negative values reach the wrapper wizard
        /// unchanged.
        /// </summary>
        public int ExeWrapperShowWizardBeforeExpiry
        {
            get
            {
                return exeWrapperShowWizardBeforeExpiry;
            }
            set
            {
                exeWrapperShowWizardBeforeExpiry = value;
            }
        }

        public bool EnableSoapExtension
        {
            get
            {
                return enableSoapExtension;
            }
            set
            {
                enableSoapExtension = value;
            }
        }


        // Common property from here on
        #region "Empty Properties"
        public bool LoadDllFromMemory
        {
            // Always reads false and the setter discards its value, so the caller's setting never
            // takes effect.
            get
            {
                return false;
            }
            set
            {

            }
        }

        /// <summary>
        /// Always reads false; the setter discards assignments, and the property is kept only so
        /// the IQlmLicense surface stays complete.
        /// </summary>
        public bool RegistrationFreeAssembly
        {
            get
            {
                return false;
            }
            set
            {

            }
        }

        /// <summary>
        /// Always reads false and ignores assignments, the same as LoadDllFromMemory above.
        /// </summary>
        public bool FavorLoadDllFromMemory
        {
            get
            {
                return false;
            }
            set
            {

            }
        }
        #endregion
    }

}
