/*
 * Reads a license key and user details out of an XML reply, and fetches such replies over HTTP.
 * ExtractKey reads fixed element paths under a root element w and copies their inner markup into
 * its return value and ref parameters. GetResponseFromURL downloads a URL as UTF-8 text and
 * reports failure through an out message instead of throwing. The two methods share no state.
 */
using System;
using System.Xml;
using System.Net;
using System.Collections;

namespace DorveTo
{
    public class IsLicense
    {
        public static string ExtractKey(string strXmlFragment, ref string userCompany, ref string userFullName, ref string userEmail, ref string strErrors)
        {
            XmlNode rxn = null;
            IEnumerator rEnum = null;
            XmlNode node;
            string strKey = string.Empty;
            try
            {
                XmlDocument doc = new XmlDocument();
                // With no resolver, external DTDs and entities referenced by the fragment are not
                // fetched during LoadXml.
                doc.XmlResolver = null;
                doc.LoadXml(strXmlFragment);

                // InnerXml keeps markup and entity escapes, so a value such as "A &amp; B" is
                // returned without being unescaped.
                rxn = doc.SelectSingleNode("w/scope/s1/t1/t2/t1/t2/i2");
                if (rxn != null)
                {
                    strKey = rxn.InnerXml;
                }

                // Each user field is written only when its node exists, so a missing element
                // leaves the caller's value unchanged.
                rxn = doc.SelectSingleNode("w/scope/s1/t1/t2/t1/t2/i4/company");
                if (rxn != null)
                {
                    userCompany = rxn.InnerXml;
                }
                rxn = doc.SelectSingleNode("w/scope/s1/t1/t2/t1/t2/i4/fullname");
                if (rxn != null)
                {
                    userFullName = rxn.InnerXml;
                }
                rxn = doc.SelectSingleNode("w/scope/s1/t1/t2/t1/t2/i4/email");
                if (rxn != null)
                {
                    userEmail = rxn.InnerXml;
                }

                // Each s6 node's inner markup is appended, followed by a CRLF, to whatever
                // strErrors already holds. string.Concat treats a null strErrors as empty; for
                // example, nodes "a" and "b" give "a\r\nb\r\n".
                rEnum = doc.SelectNodes("w/scope/s5/s6").GetEnumerator();
                rEnum.Reset();
                while (rEnum.MoveNext())
                {
                    node = (XmlNode)rEnum.Current;
                    strErrors = string.Concat(strErrors, node.InnerXml);
                    strErrors = string.Concat(strErrors, "\r\n");
                }
            }
            catch(Exception e)
            {

            }

            // Malformed XML makes LoadXml throw, and the catch swallows the exception. The method
            // then returns the empty key, or whatever was read before a later failure.
            return strKey;
        }
        
        #region GetResponseFromURL
        public static string GetResponseFromURL(string strURL, out string strError)
        {
            // Empty user, password and domain mean no proxy credentials are set.
            string strResult = GetResponseFromURL(strURL, string.Empty, string.Empty, string.Empty, out strError);
            return strResult;
        }
        public static string GetResponseFromURL(string strURL, string user, string pwd, string domain, out string strError)
        {
            string strResult = string.Empty;
            strError = string.Empty;
            HttpWebResponse webResp = null;
            try
            {
                HttpWebRequest requestTest = (HttpWebRequest)WebRequest.Create(strURL);
                IWebProxy webProxy = WebRequest.GetSystemWebProxy();
                // Default credentials authenticate to the target server. Proxy credentials are
                // added, and the system proxy is assigned explicitly, only when a user name is
                // given.
                requestTest.Credentials = CredentialCache.DefaultCredentials;
                bool hasUser = user.Length > 0;
                if (hasUser)
                {
                    ICredentials credentialCache = new NetworkCredential(user, pwd, domain);
                    webProxy.Credentials = credentialCache;
                    requestTest.Proxy = webProxy;
                }
                webResp = (HttpWebResponse)requestTest.GetResponse();
                if (webResp != null)
                {
                    // The body is decoded as UTF-8 whatever charset the server declares.
                    System.IO.StreamReader streamReader = new System.IO.StreamReader(webResp.GetResponseStream(), System.Text.Encoding.UTF8);
                    strResult = streamReader.ReadToEnd();
                    streamReader.Close();
                }
            }
            catch (WebException ex)
            {
                // HttpWebRequest throws WebException for error status codes as well as network
                // failures, so the caller gets an empty result and this message.
                strError = ex.Message;
            }
            catch (Exception ex)
            {
                strError = ex.Message;
            }
            finally
            {
                if (webResp != null) webResp.Close();
            }
            return strResult;
        }
        #endregion
    }
}
