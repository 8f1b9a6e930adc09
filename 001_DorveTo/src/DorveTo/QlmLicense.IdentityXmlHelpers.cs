#region "Using directives"
using System;
using System.IO;
using System.Net;
using System.Net.NetworkInformation;
using System.Text.RegularExpressions;
using System.Xml;
using DorveTo.QlmWebService;
#endregion

namespace DorveTo
{
    // Left out of the build: members of QlmLicense.FloatingLicenseLocation.cs that nothing calls
    // and that rest on another product's names (productInfo, Utils, StorageKey); moved here
    // unchanged.
    public partial class QlmLicense : IQlmLicense, IDisposable
    {
        internal string GetFormattedIdentity()
        {
            string licenseInfo = this.productInfo.LicenseInformation;

            // A blank template shows the plain product name without the cleanup that a filled
            // template gets.
            if (string.IsNullOrWhiteSpace(licenseInfo))
            {
                licenseInfo = this.productInfo.ProductName;
            }
            else
            {
                // Utils.ProductName is used as a regex pattern, so any metacharacters in it take
                // effect; the match ignores case.
                licenseInfo = Regex.Replace(licenseInfo, Utils.ProductName,
                    this.productInfo.ProductName ?? string.Empty,
                    RegexOptions.IgnoreCase);

                // The version placeholder is filled with the proxy configuration from
                // SoapExtensionProvider, and with an empty string when that is null.
                licenseInfo = Regex.Replace(licenseInfo, Utils.ProductVersion,
                    GUID ?? string.Empty,
                    RegexOptions.IgnoreCase);

                // Cleanup runs after both replacements, so the substituted values are also subject
                // to it.
                licenseInfo = Utils.CleanStringWithSpecialChars(licenseInfo);
            }

            return licenseInfo;
        }

        internal string GetFormattedDeviceId()
        {
            string deviceId = this.productInfo.DeviceId;

            // A blank DeviceId gets the default id without substitution or cleanup.
            if (string.IsNullOrWhiteSpace(deviceId))
            {
                deviceId = Utils.DefaultDeviceId;
            }
            else
            {
                deviceId = Regex.Replace(deviceId, Utils.ProductName,
                    this.productInfo.ProductName ?? string.Empty, RegexOptions.IgnoreCase);

                deviceId = Regex.Replace(deviceId, Utils.ProductVersion,
                    GUID ?? string.Empty,
                    RegexOptions.IgnoreCase);

                deviceId = Utils.CleanStringWithSpecialChars(deviceId);
            }

            return deviceId;
        }

        /// <summary>
        /// For a StorageKey of "lic.xml" and suffix "a", the result is "lic" + separator + "a" +
        /// ".xml"; any directory part of the key is dropped.
        /// </summary>
        internal string BuildKeyWithSuffix(string suffix)
        {
            string key = this.StorageKey;
            string extension = Path.GetExtension(key);
            string baseName = Path.GetFileNameWithoutExtension(key);

            key = string.Concat(baseName, Utils.KeySuffixSeparator, suffix, extension);

            return key;
        }

        private string ReadXmlString(XmlNamespaceManager nsmgr, XmlNode parentNode, string property, string defaultValue)
        {
            try
            {
                // The XPath is CommonValueName followed directly by property, so property must fit
                // that prefix with no separator added here.
                XmlNode node = parentNode.SelectSingleNode(string.Concat(DorveTo.Utils.CommonValueName, property), nsmgr);
                
                if (node != null)
                {
                    return node.InnerText;
                }
            }
            catch
            {
            }

            return defaultValue;
        }

        private bool ReadXmlBool(XmlNamespaceManager nsmgr, XmlNode parentNode, string property, bool defaultVal)
        {
            try
            {
                XmlNode node = parentNode.SelectSingleNode(string.Concat(DorveTo.Utils.CommonValueName, property), nsmgr);
                
                if (node != null)
                {
                    return bool.Parse(node.InnerText);
                }
            }
            catch
            {
            }

            return defaultVal;
        }

        private int ReadXmlInt(XmlNamespaceManager nsmgr, XmlNode parentNode, string property, int defaultVal)
        {
            try
            {
                XmlNode node = parentNode.SelectSingleNode(string.Concat(DorveTo.Utils.CommonValueName, property), nsmgr);
                
                if (node != null)
                {
                    return int.Parse(node.InnerText);
                }
            }
            catch
            {
            }
            return defaultVal;
        }
    }
}
