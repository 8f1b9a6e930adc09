using System;
using System.Reflection;
using DorveTo;
using Xunit;

namespace Security.Tests
{
    public class SigningTests
    {
        static readonly Type Signer = typeof(QlmHardware).Assembly.GetType("RsaXmlSigner");

        static object Call(object signer, string method, params object[] args)
        {
            return Signer.GetMethod(method).Invoke(signer, args);
        }

        [Fact]
        public void SignedXmlVerifiesOnlyUnchangedAndWithItsKey()
        {
            // The second signer must reject the first one's signature, so each new instance holds
            // its own key.
            using (var signer = (IDisposable)Activator.CreateInstance(Signer))
            using (var otherSigner = (IDisposable)Activator.CreateInstance(Signer))
            {
                string signed = (string)Call(signer, "SignXml", "<license><seats>5</seats></license>", false);

                Assert.True((bool)Call(signer, "VerifyXmlSignature", signed));
                // Changing a single value inside the signed XML must fail verification.
                Assert.False((bool)Call(signer, "VerifyXmlSignature", signed.Replace("<seats>5<", "<seats>6<")));
                Assert.False((bool)Call(otherSigner, "VerifyXmlSignature", signed));
            }
        }
    }
}
