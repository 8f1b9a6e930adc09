using System;
using System.Net;
using System.Net.Sockets;
using DorveTo;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// The REST path (a URL containing QLM/SERVICE) sends its requests itself, not through the
    /// SOAP client, so its transport failure has its own way to the caller.
    /// </summary>
    public class RestPathTests
    {
        [Fact]
        public void ActivateLicenseOnTheRestPathWithNoServerListeningReportsTheConnectionError()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            var license = new QlmLicense(false);
            license.DefineProduct(7, "Demo", 1, 0, "encryption key", "{" + Guid.NewGuid() + "}");

            license.ActivateLicense("http://127.0.0.1:" + port + "/QLM/SERVICE/", "ABCD-EFGH", "PC-1", "PC-1", "5.0", string.Empty, out string response);

            Assert.StartsWith("<ErrorResponse>", response);
            Assert.Contains("<Status>ConnectFailure</Status>", response);
        }
    }
}
