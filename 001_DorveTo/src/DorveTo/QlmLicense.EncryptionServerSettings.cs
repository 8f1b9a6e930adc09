#pragma warning disable 1591

namespace DorveTo
{
    using Microsoft.Win32;
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Security.AccessControl;
    using System.Security.Cryptography;
    using System.Security.Principal;

    public partial class QlmLicense : IQlmLicense, IDisposable
    {
        /// <summary>
        /// The admin key is kept in the shared settings object rather than in this instance, so
        /// every reader of that object sees the same key.
        /// </summary>
        public string AdminEncryptionKey
        {
            get
            {
                return this.wsUtils.AdminEncryptionKey;
            }
            set
            {
                this.wsUtils.AdminEncryptionKey = value;
            }
        }

        public string CommunicationEncryptionKey
        {
            get
            {
                return this.wsUtils.CommunicationEncryptionKey;
            }
            set
            {
                this.wsUtils.CommunicationEncryptionKey = value;
                // If no admin key is set yet, the admin key is seeded from the communication key.
                // This check must come after the write above so that the read below returns the
                // new value.
                if (string.IsNullOrWhiteSpace(this.wsUtils.AdminEncryptionKey))
                {
                    // The key is read back through the getter rather than taken from value, so the
                    // admin key matches whatever the communication key getter returns.
                    this.wsUtils.AdminEncryptionKey = this.wsUtils.CommunicationEncryptionKey;
                }
            }
        }

        /// <summary>
        /// This value is held only in this instance and is not written to the shared settings
        /// object.
        /// </summary>
        public string DefaultWebServiceUrl
        {
            get
            {
                return this.defaultWebServiceUrl;
            }
            set
            {
                this.defaultWebServiceUrl = value;
            }
        }

        /// <summary>
        /// This reads and writes the settings flag directly, with no writer helper in between.
        /// </summary>
        public bool EnableRedirectUrl
        {
            get
            {
                return this.wsUtils.enableRedirectUrl;
            }
            set
            {
                this.wsUtils.enableRedirectUrl = value;
            }
        }

        public bool EnableDRSite
        {
            get
            {
                return this.wsUtils.EnableDRSite;
            }
            set
            {
                this.wsUtils.EnableDRSite = value;
            }
        }

        public string EncryptionKey
        {
            get
            {
                return this.encryptionKey;
            }
            set
            {
                this.encryptionKey = value;
            }
        }

        public string FloatingDbPassword
        {
            get
            {
                return this.wsUtils.FloatingDbPassword;
            }
            set
            {
                this.wsUtils.FloatingDbPassword = value;
            }
        }

        public string GUID
        {
            get
            {
                return this.guid;
            }
            set
            {
                this.guid = value;
            }
        }

        public string RedirectorUrl
        {
            get
            {
                return this.wsUtils.RedirectorUrl;
            }
            set
            {
                this.wsUtils.RedirectorUrl = value;
            }
        }

        public bool UseProxyHost
        {
            get
            {
                return this.wsUtils.UseProxyHost;
            }
            set
            {
                this.wsUtils.UseProxyHost = value;
            }
        }

        /// <summary>
        /// The getter always returns false, and the setter discards the value it is given.
        /// </summary>
        public bool VerifyTrust
        {
            get
            {
                return false;
            }
            set
            {
            }
        }
    }
}

#pragma warning restore 1591
