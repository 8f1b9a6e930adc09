/*
 * Exposes license settings as properties, most of which hold no state here and just read and write
 * the matching setting on wsUtils or netLicenseMgr, so those helpers must be set before any of
 * these accessors run. Only EnableMultibyte is kept solely in this class, and BackwardCompatible
 * keeps a local copy too.
 */
using System;
using System.Security;
using System.Security.Permissions;

#pragma warning disable CA1416

namespace DorveTo
{
    /// <summary>
    /// QLM Licensing
    /// </summary>
    public partial class QlmLicense : IQlmLicense, IDisposable
    {
        /// <summary>
        /// Stored only in the enableMultibyte field; these accessors never pass it to either
        /// helper.
        /// </summary>
        public bool EnableMultibyte
        {
            get { return this.enableMultibyte; }
            set { this.enableMultibyte = value; }
        }

        /// <summary>
        /// Reading this back returns whatever wsUtils currently holds, not a value cached here.
        /// </summary>
        public bool EnableClientLanguageDetection
        {
            get { return wsUtils.EnableClientLanguageDetection; }
            set { wsUtils.EnableClientLanguageDetection = value; }
        }

        public string CultureName
        {
            get { return wsUtils.CultureName; }
            set { wsUtils.CultureName = value; }
        }

        public string ClientIpAddress
        {
            get { return wsUtils.ClientIpAddress; }
            set { wsUtils.ClientIpAddress = value; }
        }

        public string PrivateKey
        {
            [SecuritySafeCritical]
            get { return netLicenseMgr.PrivateKey; }
            [SecuritySafeCritical]
            set { netLicenseMgr.PrivateKey = value; }
        }

        public string PublicKey
        {
            [SecuritySafeCritical]
            get { return netLicenseMgr.PublicKey; }
            [SecuritySafeCritical]
            set { netLicenseMgr.PublicKey = value; }
        }

        /// <summary>
        /// The getter reads netLicenseMgr rather than backwardCompatible, so the two agree only
        /// while changes go through this setter.
        /// </summary>
        public bool BackwardCompatible
        {
            [SecuritySafeCritical]
            get { return netLicenseMgr.BackwardCompatibility; }
            [SecuritySafeCritical]
            set
            {
                backwardCompatible = value;
                netLicenseMgr.BackwardCompatibility = value;
            }
        }

        public bool AllowGenericKeys
        {
            [SecuritySafeCritical]
            get { return netLicenseMgr.AllowGenericKeys; }
            [SecuritySafeCritical]
            set { netLicenseMgr.AllowGenericKeys = value; }
        }

        public bool EvaluationPerUser
        {
            [SecuritySafeCritical]
            get { return netLicenseMgr.EvaluationPerUser; }
            [SecuritySafeCritical]
            set { netLicenseMgr.EvaluationPerUser = value; }
        }
    }
}
