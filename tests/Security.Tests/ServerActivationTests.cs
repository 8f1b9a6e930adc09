using System;
using System.Net;
using System.Net.Sockets;
using DorveTo;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// Activation, release and key creation against the stand-in licence server (started by the
    /// fixture of ServerDataTests), which refuses every request.
    /// </summary>
    public class ServerActivationTests : IClassFixture<ServerDataTests.StandIn>
    {
        readonly string url;
        readonly QlmLicense license = new QlmLicense(false);

        /// <summary>
        /// IClassFixture gives this class its own StandIn, so this server process runs beside the
        /// one for ServerDataTests.
        /// </summary>
        public ServerActivationTests(ServerDataTests.StandIn server)
        {
            url = server.Url;
            license.DefineProduct(7, "Demo", 1, 0, "encryption key", "{" + Guid.NewGuid() + "}");
        }

        /// <summary>
        /// Every reply must parse as a failure that carries the server's refusal text and
        /// RequestBlocked_Error.
        /// </summary>
        void AssertRefused(string response)
        {
            ILicenseInfo info = new LicenseInfo();
            string message = string.Empty;
            Assert.False(license.ParseResults(response, ref info, ref message));
            Assert.Contains("The licence server refuses this request.", message);
            Assert.Equal(EServerErrorCode.RequestBlocked_Error, info.ServerErrorCode);
        }

        [Fact]
        public void ActivateLicenseOnTheSoapPathGivesTheRefusalAndStoresNoKey()
        {
            license.ActivateLicense(url, "ABCD-EFGH", "PC-1", "PC-1", "5.0", string.Empty, out string response);

            AssertRefused(response);
            Assert.True(string.IsNullOrEmpty(license.ActivationKey));
        }

        [Fact]
        public void ActivateLicenseOnTheRestPathGivesTheRefusal()
        {
            // The REST path swaps the SOAP endpoint name for QLM/SERVICE. UseNetCoreServer must
            // accept that URL before the call.
            Assert.True(license.UseNetCoreServer(url.Replace("QlmLicenseService.asmx", "QLM/SERVICE")));

            license.ActivateLicense(url.Replace("QlmLicenseService.asmx", "QLM/SERVICE"), "ABCD-EFGH", "PC-1", "PC-1", "5.0", string.Empty, out string response);

            AssertRefused(response);
        }

        [Fact]
        public void ActivateLicenseWithNoServerListeningReportsTheConnectionError()
        {
            // Binding port 0 gets a free port from the system. Stopping the listener leaves
            // nothing listening on it.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();

            license.ActivateLicense("http://127.0.0.1:" + port + "/QlmLicenseService.asmx", "ABCD-EFGH", "PC-1", "PC-1", "5.0", string.Empty, out string response);

            // A connection failure is not thrown. It comes back in the response as ErrorResponse
            // XML with the ConnectFailure status.
            Assert.StartsWith("<ErrorResponse>", response);
            Assert.Contains("<Status>ConnectFailure</Status>", response);
        }

        [Fact]
        public void ReleaseLicenseGivesTheRefusal()
        {
            license.ReleaseLicense(url, "ABCD-EFGH", "PC-1", out string response);

            AssertRefused(response);
        }

        [Fact]
        public void CreateActivationKeyGivesTheRefusal()
        {
            license.CreateActivationKeyEx(url, "user@example.com", new[] { 1 }, 1, false, "5.0", string.Empty, string.Empty, string.Empty, out string response);

            AssertRefused(response);
        }
    }
}
