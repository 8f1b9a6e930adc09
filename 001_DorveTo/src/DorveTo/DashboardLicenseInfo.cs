/*
 * Holds a license status reply from a server and exposes it to COM callers under a fixed GUID and
 * ProgId. ParseLicenseInfo reads an XML string and fills the fields behind the properties. A
 * fraudDetection element supplies validity, license counts, registered computers, the latest
 * version and news. Without one, it supplies error text and an error code. The other members are
 * plain accessors, apart from RegisteredComputers, which joins and splits a semicolon list.
 * Nothing in this class clears the computer or news lists, so each parse or RegisteredComputers
 * assignment appends to what is already there.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Xml;

namespace DorveTo
{
    [Guid("270C6F11-3C6B-476E-A794-1C264CFCE0CD")]
    [ProgId("Bratelor.DashboardLicenseInfo")]
    [ComVisible(true)]
    public class DashboardLicenseInfo : IDashboardLicenseInfo
    {
        /// <summary>
        /// Total number of Licenses.
        /// </summary>
        public int TotalLicenses
        {
            get { return totalLicenses; }
            set { totalLicenses = value; }
        }

        /// <summary>
        /// Total number of Licenses in use. 
        /// </summary>
        public int UsedLicenses
        {
            get { return usedLicenses; }
            set { usedLicenses = value; }
        }

        /// <summary>
        /// Fraud detection message returned by the server, or the server's error message.
        /// </summary>
        public string FraudDetectionMessage
        {
            get { return this.fraudDetectionMessage; }
            set { this.fraudDetectionMessage = value; }
        }

        /// <summary>
        /// Latest version of the application, as reported by the server.
        /// </summary>
        public string LatestVersion
        {
            get { return this.latestVersion; }
            set { this.latestVersion = value; }
        }
        /// <summary>
        /// Returns True if license is valid, otherwise returns false.
        /// </summary>
        public bool ValidLicense
        {
            get { return this.validLicense; }
            set { this.validLicense = value; }
        }

        /// <summary>
        /// When an error occurs on the server, this term will be set to be the server's error code. 
        /// </summary>
        public EServerErrorCode ServerErrorCode
        {
            get { return this.errorCode; }
            set { this.errorCode = value; }
        }

        /// <summary>
        /// Reading joins the computer list with a trailing semicolon each, so ["PC1","PC2"] gives
        /// "PC1;PC2;" and an empty list gives an empty string.
        /// </summary>
        public string RegisteredComputers
        {
            get
            {
                string registeredComputersList = string.Empty;
                foreach (string s in registeredComputers)
                {
                    registeredComputersList += s + ";";
                }
                return registeredComputersList;
            }
            // Assigning appends rather than replaces: "A;;B" adds A and B, empty pieces are
            // dropped, and null is ignored. Writing back a value just read therefore duplicates
            // every entry.
            set
            {
                if (value != null)
                {
                    char[] delimiters = new char[] { ';' };
                    string[] computerList = value.Split(delimiters, StringSplitOptions.RemoveEmptyEntries);
                    foreach (string computerName in computerList)
                    {
                        registeredComputers.Add(computerName);
                    }
                }
            }
        }

        /// <summary>
        /// Latest News articles. 
        /// </summary>
        [ComVisible(false)]
        public List<QlmNewsArticle> News
        {
            get { return news; }
            set { news = value; }
        }

        /// <summary>
        /// Indicates whether an internet connection is available.
        /// </summary>
        public bool InternetConnection
        {
            get { return internetConnection; }
            set { internetConnection = value; }
        }

        /// <summary>
        /// Returns true only when parsing completes without an error element, error code or
        /// exception. An input whose root is not QuickLicenseManager sets nothing yet still returns
        /// true.
        /// </summary>
        public bool ParseLicenseInfo(string results, ref string errorMessage)
        {
            bool returnValue = true;
            // Cleared first so a caller's leftover text never survives a successful parse.
            errorMessage = string.Empty;

            try
            {
                if (string.IsNullOrEmpty(results))
                {
                    // Null or empty input fails with errorMessage left empty, unlike the exception
                    // path, which fills it.
                    returnValue = false;
                }
                else
                {
                    XmlDocument doc = new XmlDocument();
                    // With no resolver, the parser fetches no external DTDs or entities named in
                    // the reply.
                    doc.XmlResolver = null;
                    doc.LoadXml(results);
                    XmlNode rootNode = doc.SelectSingleNode("QuickLicenseManager");
                    if (rootNode != null)
                    {
                        XmlNode fd = rootNode.SelectSingleNode("fraudDetection");
                        if (fd != null)
                        {
                            // Each attribute read here must exist; a missing one throws, which the
                            // outer catch turns into false with the exception message.
                            FraudDetectionMessage = fd.Attributes["fraudDetectionMessage"].Value;

                            string strLicenseValid = fd.Attributes["licenseValid"].Value;
                            try
                            {
                                if (!string.IsNullOrEmpty(strLicenseValid))
                                {
                                    // Convert.ToBoolean accepts only "true" or "false" in any
                                    // letter case; other text throws, is swallowed, and leaves
                                    // ValidLicense at its previous value.
                                    ValidLicense = Convert.ToBoolean(strLicenseValid);
                                }
                            }
                            catch
                            {
                            }
                            
                            string licenses = fd.Attributes["numberOfLicenses"].Value;
                            string installedLicenses = fd.Attributes["installedLicenses"].Value;
                            try
                            {
                                // A non-numeric or overflowing count is swallowed, so
                                // numberOfLicenses="abc" leaves TotalLicenses at its default of
                                // -1.
                                TotalLicenses = Convert.ToInt32(licenses);
                            }
                            catch
                            {
                            }
                            try
                            {
                                UsedLicenses = Convert.ToInt32(installedLicenses);
                            }
                            catch
                            {
                            }

                            XmlNodeList computers = fd.SelectNodes("registeredComputers/computer");
                            foreach (XmlNode computer in computers)
                            {
                                string computerDetails = computer.Attributes["name"].Value;
                                // An empty name falls back to the id attribute, so a computer is
                                // listed by id only when it has a blank name.
                                if (string.IsNullOrEmpty(computerDetails))
                                {
                                    computerDetails = computer.Attributes["id"].Value;
                                }
                                
                                registeredComputers.Add(computerDetails);
                            }

                            // Looked up under the root, not under fraudDetection, yet only reached
                            // when fraudDetection exists.
                            XmlNode latestVersion = rootNode.SelectSingleNode("latestVersion/latestVersion");
                            if (latestVersion != null)
                            {
                                LatestVersion = latestVersion.InnerText;
                            }

                            XmlNodeList latestNews = rootNode.SelectNodes("news/article");
                            if (latestNews != null)
                            {
                                foreach (XmlNode articleNode in latestNews)
                                {
                                    // The reply supplies only four string attributes, read through
                                    // QlmXmlUtils; dates are set to DateTime.MinValue and view
                                    // order to 0.
                                    QlmNewsArticle newsArticle = new QlmNewsArticle(
                                        QlmXmlUtils.GetStringAttribute(articleNode, "Title", ""),
                                        QlmXmlUtils.GetStringAttribute(articleNode, "Url", ""),
                                        QlmXmlUtils.GetStringAttribute(articleNode, "ImageUrl", ""),
                                        QlmXmlUtils.GetStringAttribute(articleNode, "Body", ""),
                                        DateTime.MinValue,
                                        DateTime.MinValue,
                                        0
                                    );
                                    News.Add(newsArticle);
                                }
                            }
                        }
                        else
                        {
                            // Error text goes both to the out parameter and to
                            // FraudDetectionMessage, so COM callers reading only properties still
                            // see it.
                            XmlNode error = rootNode.SelectSingleNode("error");
                            if (error != null)
                            {
                                errorMessage = error.InnerText;
                                FraudDetectionMessage = errorMessage;
                                returnValue = false;
                            }

                            XmlNode errorCode = rootNode.SelectSingleNode("errorCode");
                            if (errorCode != null)
                            {
                                try
                                {
                                    // An unparsable code is swallowed and ServerErrorCode keeps
                                    // its prior value, but the call still returns false below.
                                    ServerErrorCode = (EServerErrorCode)Convert.ToInt32(errorCode.InnerText);
                                }
                                catch
                                {
                                }
                                returnValue = false;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Catches malformed XML and missing attributes alike, reporting the exception
                // message.
                returnValue = false;
                errorMessage = (ex.Message);
            }
            return returnValue;
        }

        /// <summary>
        /// -1 marks a count that no reply has set or that failed to parse.
        /// </summary>
        private int totalLicenses = -1;
        private int usedLicenses = -1;
        private bool validLicense = false;
        /// <summary>
        /// Defaults to true; ParseLicenseInfo never changes it.
        /// </summary>
        private bool internetConnection = true;
        private string latestVersion = string.Empty;
        private EServerErrorCode errorCode = EServerErrorCode.NoError;
        private string fraudDetectionMessage = string.Empty;
        List<string> registeredComputers = new List<string>();
        List<QlmNewsArticle> news = new List<QlmNewsArticle>();
    }
}
