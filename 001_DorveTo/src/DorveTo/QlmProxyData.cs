using System.Web;
using System.Windows.Forms;
using Microsoft.Win32;

namespace DorveTo
{
    public partial class QlmProxyData
    {
        private string m_ProxyUser;
        private string m_ProxyDomain;
        /// <summary>
        /// The password is held in memory as plain string.
        /// </summary>
        private string m_ProxyPwd;

        /// <summary>
        /// Host and port are strings, so the port is not checked to be numeric or in range here.
        /// </summary>
        private string m_ProxyHost;
        private string m_ProxyPort;

        /// <summary>
        /// Both flags start false, so an instance built with the parameterless constructor uses no
        /// proxy until they are set.
        /// </summary>
        private bool m_UseProxy = false;
        private bool m_UseProxyHost = false;

        /// <summary>
        /// Initialized once, when QlmProxyData is first used, from ReadRegistry; callers share this
        /// one instance, so a change made through it is seen everywhere the static is read.
        /// </summary>
        public static QlmProxyData proxyData = ReadRegistry();

        public QlmProxyData()
        {
        }


        /// <summary>
        /// Assigns through the properties, which store each value as given; null or empty strings
        /// are kept, with no checks.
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
