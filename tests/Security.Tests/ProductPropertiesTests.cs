using System;
using System.Security.Cryptography;
using System.Xml;
using DorveTo;
using Xunit;

namespace Security.Tests
{
    public class ProductPropertiesTests
    {
        // Attribute names of the value are hidden strings: the reader looks for the token of its id.
        const string Properties =
            "<DorveTo_ProductProperties>" +
            "<DorveTo_ProductProperty guid='g1' category='limits' name='seats' type='text' s52036='5' />" +
            "<DorveTo_ProductProperty guid='g2' category='limits' name='edition' type='text' s52036='basic' />" +
            "</DorveTo_ProductProperties>";

        /// <summary>Signs with the library's own XML signer, as the licence server does.</summary>
        static string Sign(string xml, RSA key)
        {
            // The signer type is looked up by name, so renaming it breaks this helper at run time.
            Type signerType = typeof(QlmProductProperties).Assembly.GetType("RsaXmlSigner");
            // 1024 matches the key size used below.
            using (var signer = (IDisposable)Activator.CreateInstance(signerType, 1024))
            {
                // Modulus is given the full private-key XML from ToXmlString(true).
                signerType.GetProperty("Modulus").SetValue(signer, key.ToXmlString(true));
                return (string)signerType.GetMethod("SignXml").Invoke(signer, new object[] { xml, false });
            }
        }

        [Fact]
        public void SignedPropertiesAreReadChangedAndSerializedAndAChangedDocumentIsRefused()
        {
            using (RSA key = RSA.Create())
            {
                // Setting the size before the key is first used gives a 1024-bit key.
                key.KeySize = 1024;
                string publicKey = key.ToXmlString(false);
                string signed = Sign(Properties, key);

                var properties = new QlmProductProperties(signed, publicKey);
                Assert.Equal(2, properties.Count);
                Assert.Equal("basic", properties.GetProperty("limits", "edition").Value);

                // Looking up by name alone finds the property in any category.
                properties.GetProperty("seats").Value = "7";
                var written = new XmlDocument();
                written.LoadXml(properties.Serialize());
                // Only the changed property gets a new value; the other keeps "basic".
                Assert.Equal("7", written.SelectSingleNode("//DorveTo_ProductProperty[@guid='g1']/@s52036").Value);
                Assert.Equal("basic", written.SelectSingleNode("//DorveTo_ProductProperty[@guid='g2']/@s52036").Value);

                // Changing one value after signing breaks the signature.
                string changed = signed.Replace("basic", "gold");
                Assert.False(properties.ValidateSignature(changed, publicKey, out string error));
                Assert.NotEmpty(error);
                // The constructor throws on a bad signature instead of returning an empty set.
                Assert.Throws<ArgumentException>(() => new QlmProductProperties(changed, publicKey));
            }
        }
    }
}
