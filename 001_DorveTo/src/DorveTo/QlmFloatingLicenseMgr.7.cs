using System;
using System.Globalization;
using System.Xml;
using System.Xml.XPath;

namespace DorveTo
{
    public partial class QlmFloatingLicenseMgr : QlmFloatingBase
    {
        /// <summary>
        /// Returns an empty string when the attribute is missing or the node has no attribute
        /// collection; every error is swallowed so callers never see an exception.
        /// </summary>
        private string GetXmlAttributeValue(XmlNode node, string attribute)
        {
            var FailSafeResult = string.Empty;
            try
            {
                var attr = node.Attributes[attribute];
                if (attr != null)
                {
                    FailSafeResult = attr.Value;
                }
            }
            catch { }

            return FailSafeResult;
        }

        /// <summary>
        /// A missing attribute or text that does not convert to an int, such as "abc" or a value
        /// past Int32 range, gives defaultValue instead of throwing.
        /// </summary>
        private int GetXmlAttributeInt(XmlNode node, string attribute, int defaultValue)
        {
            var FailSafeResult = defaultValue;
            try
            {
                var attr = node.Attributes[attribute];
                if (attr != null)
                {
                    FailSafeResult = Convert.ToInt32(attr.Value);
                }
            }
            catch { }

            return FailSafeResult;
        }

        /// <summary>
        /// Blank or whitespace attributes keep defaultValue; decryption runs only when the
        /// attribute is marked encrypted and the manager uses AES, otherwise the raw text is
        /// parsed.
        /// </summary>
        private bool GetNavBool(XPathNavigator sub, string att_name, bool defaultValue, bool encrypted)
        {
            var FailSafeResult = defaultValue;
            var s = sub.GetAttribute(att_name, string.Empty);
            var valid = !string.IsNullOrWhiteSpace(s);
            if (valid)
            {
                try
                {
                    if (encrypted && LicenseMgr.CryptMethod == QlmEncryptionAlgorigthm.Aes)
                    {
                        s = DecryptString(s);
                    }
                    // Convert.ToBoolean accepts only "True" or "False" in any case; "1" or "yes"
                    // throws and falls back to defaultValue.
                    FailSafeResult = Convert.ToBoolean(s);
                }
                catch { }
            }
            return FailSafeResult;
        }

        private DateTime GetNavDateTime(XPathNavigator sub, string att_name, DateTime defaultValue, bool encrypted)
        {
            var FailSafeResult = defaultValue;
            var s = sub.GetAttribute(att_name, string.Empty);
            var valid = !string.IsNullOrWhiteSpace(s);
            if (valid)
            {
                try
                {
                    if (encrypted && LicenseMgr.CryptMethod == QlmEncryptionAlgorigthm.Aes)
                    {
                        s = DecryptString(s);
                    }
                    // The text must match QlmDateTimeFormat exactly under the invariant culture;
                    // any other layout, or a failed decryption, keeps defaultValue.
                    FailSafeResult = DateTime.ParseExact(s, DateTimeFormat.QlmDateTimeFormat, CultureInfo.InvariantCulture);
                }
                catch { }
            }
            return FailSafeResult;
        }

        private int GetNavInt(XPathNavigator sub, string att_name, int defaultValue, bool encrypted)
        {
            var FailSafeResult = defaultValue;
            var s = sub.GetAttribute(att_name, string.Empty);
            var valid = !string.IsNullOrWhiteSpace(s);
            if (valid)
            {
                try
                {
                    if (encrypted && LicenseMgr.CryptMethod == QlmEncryptionAlgorigthm.Aes)
                    {
                        s = DecryptString(s);
                    }
                    FailSafeResult = Convert.ToInt32(s);
                }
                catch { }
            }
            return FailSafeResult;
        }

        /// <summary>
        /// Unlike the other readers, defaultValue is never returned: a blank attribute comes back
        /// as read, and a failed decryption returns the still-encrypted text.
        /// </summary>
        private string GetNavString(XPathNavigator sub, string att_name, string defaultValue, bool encrypted)
        {
            var s = sub.GetAttribute(att_name, string.Empty);
            var valid = !string.IsNullOrWhiteSpace(s);
            if (valid)
            {
                try
                {
                    if (encrypted && LicenseMgr.CryptMethod == QlmEncryptionAlgorigthm.Aes)
                    {
                        s = DecryptString(s);
                    }
                }
                catch { }
            }
            return s;
        }


        internal class AttributeEntry
        {
            public string AttributeName;
            public string AttributeValue;

            public AttributeEntry(string att, string val)
            {
                AttributeName = att;
                AttributeValue = val;
            }
        }

    }
}
