/*
 * Exposes licensing engine state and web proxy settings on the license class. The version setter
 * checks a value against qlmVersions before passing it to netLicenseMgr, while license type,
 * license count and every proxy property read or write netLicenseMgr or wsUtils directly.
 */
using System;
using System.Management;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Security;
using System.Security.Principal;
using IsLicenseNet;
using QlmIO;

namespace DorveTo
{
    public partial class QlmLicense : IQlmLicense, IDisposable
    {
	    public string Version { 
            [SecuritySafeCritical]
		    get {  return netLicenseMgr.EngineVersion; }
            // An unsupported value is not rejected; the engine version becomes the error message
            // text for code 50755 instead.
            [SecuritySafeCritical]
		    set {  if (MatchesSupportedVersion(value)) {  engineVersion = value; netLicenseMgr.EngineVersion = engineVersion; } else {  engineVersion = StringResolver.GetErrorMessage(50755); netLicenseMgr.EngineVersion = engineVersion; } } }
        /// <summary>
        /// Returns true for null or empty input; otherwise parses with System.Version, which throws
        /// on a malformed string, and matches by ==, so "5.0" does not match "5.0.0".
        /// </summary>
        private bool MatchesSupportedVersion(string ev)
        {
            if (!string.IsNullOrEmpty(ev)) 
            {
            Version v1 = new Version(ev);
            bool found = false;
            int i = 0;
            while (i < qlmVersions.Length)
            {
                String dy = qlmVersions[i];
                Version v2 = new Version(dy);
                if (v1 == v2) 
                {
                    found = true;
                    break;
                }
                i = i + 1;
            }
            return found;
            }
            return true;
                
            
        }
        /// <summary>
        /// The numeric engine value is cast unchecked, so an undefined number yields an unnamed
        /// enum value.
        /// </summary>
        public ELicenseType LicenseType { [SecuritySafeCritical] get { return (ELicenseType)netLicenseMgr.LicenseType; } }
		public int NumberOfLicenses {
			[SecuritySafeCritical]
			get {
			return netLicenseMgr.NumberOfLicenses; }
		}
		public string ProxyUser { get { return wsUtils.ProxyUser; } set { wsUtils.ProxyUser = value; } }
		public string ProxyPassword { get { return wsUtils.ProxyPassword; } set { wsUtils.ProxyPassword = value; } }
		public string ProxyDomain { get { return wsUtils.ProxyDomain; } set { wsUtils.ProxyDomain = value; } }
		public string ProxyHost { get { return wsUtils.ProxyHost; } set { wsUtils.ProxyHost = value; } }
		public int ProxyPort { get { return wsUtils.ProxyPort; } set { wsUtils.ProxyPort = value; } }
		public bool UseProxyServer { get { return wsUtils.UseProxyServer; } set { wsUtils.UseProxyServer = value; } }
	}
}
