/*
 * Holds proxy settings (credentials, host, port and two on/off flags) and exposes one shared
 * instance filled from the current user's Windows Internet Settings when the type is first used.
 * ReadRegistry sets only the host, the port and UseProxyHost, so the credential fields stay null
 * and UseProxy stays false until a caller sets them. The alias properties and the original names
 * share the same backing fields, so a write through either name is seen through both.
 */
using System;
using System.Web;
using System.Windows.Forms;
using Microsoft.Win32;

namespace DorveTo
{
    public partial class QlmProxyData
    {
        /// <summary>
        /// Strings start as null, and nothing here replaces null with an empty string.
        /// </summary>
        private string m_ProxyUser;
        private string m_ProxyDomain;
        private string m_ProxyPwd;

        private string m_ProxyHost;
        private string m_ProxyPort;

        private bool m_UseProxy = false;
        private bool m_UseProxyHost = false;

        /// <summary>
        /// Runs once, on first use of the type. Because ReadRegistry swallows every exception,
        /// loading the type never fails; the worst case is an instance with no proxy. The instance
        /// is mutable and public, so any change made to it is seen by all code that reads it
        /// afterwards.
        /// </summary>
        public static QlmProxyData proxyData = ReadRegistry();

        public QlmProxyData()
        {
        }

        /// <summary>
        /// The system proxy of the current user (Internet Settings: ProxyEnable, ProxyServer as
        /// host[:port]); no proxy when the key is absent or unreadable.
        /// </summary>
        private static QlmProxyData ReadRegistry()
        {
            QlmProxyData data = new QlmProxyData();
            try
            {
                using (RegistryKey key = Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\Internet Settings"))
                {
                    if (key != null)
                    {
                        // A value of "h:8080" gives host "h" and port "8080". A missing value
                        // becomes the empty string, which splits into one empty element, so
                        // server[0] always exists.
                        string[] server = (key.GetValue("ProxyServer") as string ?? string.Empty).Split(':');
                        // The flag needs both ProxyEnable equal to 1, defaulting to 0 when absent,
                        // and a non-empty host.
                        data.UseProxyHost = Convert.ToInt32(key.GetValue("ProxyEnable", 0)) == 1 && server[0].Length > 0;
                        data.ProxyHost = server[0];
                        data.ProxyPort = server.Length > 1 ? server[1] : string.Empty;
                    }
                }
            }
            catch (Exception)
            {
            }
            // If a read throws partway, the fields already assigned keep their values.
            return data;
        }

        // The names the licence check (QLM/Internal/LicenseCheck.cs) uses for the same values.
        public bool AuthRequired { get { return UseProxy; } set { UseProxy = value; } }
        public string Name { get { return ProxyUser; } set { ProxyUser = value; } }
        public string Password { get { return ProxyPwd; } set { ProxyPwd = value; } }
        public string Domain { get { return ProxyDomain; } set { ProxyDomain = value; } }
        public string Server { get { return ProxyHost; } set { ProxyHost = value; } }
        public string Port { get { return ProxyPort; } set { ProxyPort = value; } }


        /// <summary>
        /// Every argument is stored as given, with no checks, so nulls pass through.
        /// </summary>
        public QlmProxyData(bool useProxy, string proxyUser, string proxyDomain, string proxyPwd, bool useProxyHost, string proxyHost, string proxyPort)
        {
            UseProxy = useProxy;
            ProxyUser = proxyUser;
            ProxyDomain = proxyDomain;
            ProxyPwd = proxyPwd;
            UseProxyHost = useProxyHost;
            ProxyHost = proxyHost;
            ProxyPort = proxyPort;
        }

        public bool UseProxy
        {
            get
            {
                {
                    return(m_UseProxy);
                }
            }
            set
            {
                m_UseProxy = value;
            }
        }

        public string ProxyPwd
        {
            get
            {
                {
                    return(m_ProxyPwd);
                }
            }

            set
            {
                m_ProxyPwd = value;
            }
        }

        public bool UseProxyHost
        {
            get
            {
                {
                    return(m_UseProxyHost);
                }
            }
            set
            {
                m_UseProxyHost = value;
            }
        }

        public string ProxyHost
        {
            get
            {
                {
                    return(m_ProxyHost);
                }
            }
            set
            {
                m_ProxyHost = value;
            }
        }

        public string ProxyPort
        {
            get
            {
                {
                    return(m_ProxyPort);
                }
            }
            set
            {
                m_ProxyPort = value;
            }
        }

        public string ProxyUser
        {
            get
            {
                {
                    return(m_ProxyUser);
                }
            }
            set
            {
                m_ProxyUser = value;
            }
        }

        public string ProxyDomain
        {
            get
            {
                {
                    return(m_ProxyDomain);
                }
            }

            set
            {
                m_ProxyDomain = value;
            }
        }
    }
}
