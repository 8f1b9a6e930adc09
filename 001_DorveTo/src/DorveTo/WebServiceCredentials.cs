/*
 * Holds web-service login details, that is user, password, domain and authentication type, in a
 * COM-visible class with a fixed ProgId and Guid, so COM clients can create and fill it as well as
 * .NET code.
 */
using System;
using System.Runtime.InteropServices;

namespace DorveTo
{
    [ComVisible(true)]
    [ProgId("Bratelor.WebServiceCredentials")]
    [Guid("C3A48E00-A743-44A3-A78B-B972EA40CC2D")]
    public class WebServiceCredentials : IWebServiceCredentials
    {
        public WebServiceCredentials()
        { }

        /// <summary>
        /// Copies all four values through the source's properties; a null source leaves user,
        /// password and domain null and authentication at EForms.
        /// </summary>
        public WebServiceCredentials(WebServiceCredentials src)
        {
            if (src != null)
            {
                user = src.User;
                password = src.Password;
                domain = src.Domain;
                authenticationType = src.Authentication;
            }
        }

        public string User
        {
            get { return user; }
            set { user = value; }
        }

        public string Password
        {
            get { return password; }
            set { password = value; }
        }

        public string Domain
        {
            get { return domain; }
            set { domain = value; }
        }

        public EWebAuthentication Authentication
        {
            get { return authenticationType; }
            set { authenticationType = value; }
        }

        private string user;
        private string password;
        private string domain;
        /// <summary>
        /// New instances use forms authentication unless it is set or copied otherwise.
        /// </summary>
        private EWebAuthentication authenticationType = EWebAuthentication.EForms;
    }
}
