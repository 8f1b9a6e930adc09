using DorveTo;
using Xunit;

namespace Security.Tests
{
    public class QlmLicenseRulesTests
    {
        [Fact]
        public void KeyIsClassifiedByItsFirstLetter()
        {
            // Only the first letter counts: the examples share "0A1B2" and differ only in that
            // letter. A blank key is Undefined.
            Assert.Equal(ELicenseType.TrialComputerKey, QlmLicense.GetLicenseTypeFromKey("U0A1B2"));
            Assert.Equal(ELicenseType.Undefined, QlmLicense.GetLicenseTypeFromKey(" "));

            Assert.True(QlmLicense.IsLicenseKeyTrialLicense("U0A1B2"));
            Assert.False(QlmLicense.IsLicenseKeyPermanentLicense("U0A1B2"));
            Assert.True(QlmLicense.IsLicenseKeyPermanentLicense("V0A1B2"));
            Assert.True(QlmLicense.IsLicenseKeySubscriptionLicense("F0A1B2"));
            Assert.True(QlmLicense.IsLicenseKeyFloatingLicense("N0A1B2"));
            Assert.False(QlmLicense.IsLicenseKeyCloudLicense("N0A1B2"));
            Assert.True(QlmLicense.IsLicenseKeyCloudLicense("W0A1B2"));
        }
    }
}
