using System;
using DorveTo;
using EvmeVia;
using QLM.Internal;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// The library's own licence check, with its built-in products and keys: no valid key exists
    /// for it here, so it reports no valid licence, and its activation is refused by the stand-in.
    /// </summary>
    public class LicenseCheckTests : IClassFixture<ServerDataTests.StandIn>
    {
        readonly string url;

        public LicenseCheckTests(ServerDataTests.StandIn server)
        {
            url = server.Url;
        }

        [Fact]
        public void StartUpWithoutAKeyOrWithAnotherProductsKeyReportsNoValidLicence()
        {
            var check = new LicenseCheck();
            bool needsActivation = true;
            string message = null;
            // Without a stored key the check fails, sets NoLicenseKeyFound and does not ask for
            // activation.
            Assert.False(check.ValidateQlmLicense(ref needsActivation, ref message));
            Assert.True(check.NoLicenseKeyFound);
            Assert.False(needsActivation);
            Assert.False(check.ValidateLicense(ref message));

            new IsCrypto().GenerateKeyPair(out string privateKey, out string publicKey);
            var other = new QlmLicense(false);
            other.DefineProduct(7, "Demo", 1, 0, "encryption key", "{" + Guid.NewGuid() + "}");
            other.PrivateKey = privateKey;
            other.PublicKey = publicKey;
            // This key is signed for another product and key pair, so it is found but invalid.
            check.ActivationKey = other.CreateLicenseKeyEx5(DateTime.MinValue, -1, 1, ELicenseType.PermanentActivation, null, "0:5");

            Assert.False(check.ValidateQlmLicense(ref needsActivation, ref message));
            Assert.False(check.NoLicenseKeyFound);
            Assert.False(check.ValidateLicense(ref message));
            // The status is exactly EKeyInvalid, not just some failure.
            Assert.Equal(ELicenseStatus.EKeyInvalid, check.LicenseStatus);
        }

        [Fact]
        public void ActivationThroughTheCheckIsRefusedByTheServer()
        {
            var check = new LicenseCheck { DefaultWebServiceUrl = url, ActivationKey = "AK", ComputerKey = "CK" };

            // A refused reactivation leaves the computer key unchanged.
            Assert.False(check.ReactivateKey("ID", out string message));
            Assert.Equal("CK", check.ComputerKey);
            // The release goes to the given URL, and its refusal text comes back in message.
            Assert.False(check.ReleaseLicense(url, out message));
            Assert.Contains("refuses", message);
        }
    }
}
