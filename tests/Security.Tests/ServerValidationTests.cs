using System;
using DorveTo;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// Validation on the server against the stand-in licence server (started by the fixture of
    /// ServerDataTests), which refuses every request.
    /// </summary>
    public class ServerValidationTests : IClassFixture<ServerDataTests.StandIn>
    {
        readonly string url;

        public ServerValidationTests(ServerDataTests.StandIn server)
        {
            url = server.Url;
        }

        [Fact]
        public void IsIllegalComputerTakesTheRefusalForAnIllegalComputer()
        {
            var license = new QlmLicense(false, true);
            license.DefineProduct(7, "Demo", 1, 0, "encryption key", "{" + Guid.NewGuid() + "}");

            // The call ValidateLicenseOnServer makes: true means the computer may not use the key.
            Assert.True(license.IsIllegalComputerEx3(url, "ABCD-EFGH", string.Empty, "PC-1", "PC-1", "5.0", false,
                EComputerType.None, string.Empty, out string response));

            ILicenseInfo info = new LicenseInfo();
            string message = string.Empty;
            Assert.False(license.ParseResults(response, ref info, ref message));
            Assert.Contains("The licence server refuses this request.", message);
            Assert.Equal(EServerErrorCode.RequestBlocked_Error, info.ServerErrorCode);
        }
    }
}
