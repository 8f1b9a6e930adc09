using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using DorveTo;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// Licence info, users and data sets against the stand-in licence server, which refuses every
    /// request: each call ends in the refusal through the parser of its own reply.
    /// </summary>
    public class ServerDataTests : IClassFixture<ServerDataTests.StandIn>
    {
        /// <summary>Runs stubs/LicenseServer on a free port of this machine while the tests run.</summary>
        public sealed class StandIn : IDisposable
        {
            readonly Process process;
            public readonly string Url;

            public StandIn()
            {
                // Binding port 0 gets a free port. The listener is stopped so the server process
                // can take that port.
                var probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                int port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
                string exe = Path.Combine(ProgramTests.RepoRoot(), "stubs", "LicenseServer", "bin", "Debug", "net48", "LicenseServer.exe");
                process = Process.Start(new ProcessStartInfo("mono", "\"" + exe + "\" " + port)
                {
                    UseShellExecute = false,
                    RedirectStandardOutput = true,
                });
                // Waiting for the first line means the server listens before any test sends a
                // request.
                process.StandardOutput.ReadLine(); // "listening on ..."
                // This is the SOAP endpoint name. ServerActivationTests replaces it to reach the
                // REST path.
                Url = "http://127.0.0.1:" + port + "/QlmLicenseService.asmx";
            }

            public void Dispose()
            {
                process.Kill();
                process.Dispose();
            }
        }

        readonly string url;
        readonly QlmLicense license = new QlmLicense(false);

        public ServerDataTests(StandIn server)
        {
            url = server.Url;
            license.DefineProduct(7, "Demo", 1, 0, "encryption key", "{" + Guid.NewGuid() + "}");
        }

        [Fact]
        public void GetLicenseInfoGivesNoLicenceAndTheRefusal()
        {
            // On a refusal no licence info is returned, but the raw response still comes back for
            // parsing.
            ILicenseInfo info = license.GetLicenseInfo(url, "ABCD-EFGH", false, out string dataSet, out string response);

            Assert.Null(info);
            ILicenseInfo parsed = new LicenseInfo();
            string message = string.Empty;
            Assert.False(license.ParseResults(response, ref parsed, ref message));
            Assert.Equal(EServerErrorCode.RequestBlocked_Error, parsed.ServerErrorCode);
        }

        [Fact]
        public void DeleteUserAccountReportsTheRefusal()
        {
            Assert.False(license.DeleteUserAccount(url, "user", out string message));
            Assert.Contains("refuses", message);
        }

        [Fact]
        public void GetDataSetBatchedEndsAtTheRefusal()
        {
            Assert.False(license.GetDataSetBatched(url, "QLM_LICENSE", "ID", 10, string.Empty, out string dataSet, out string errorMessage));
            Assert.Contains("refuses", errorMessage);
        }
        [Fact]
        public void PingEndsAtTheRefusal()
        {
            // When the ping is refused, serverDate stays at DateTime.MinValue.
            Assert.False(license.Ping(url, out string response, out DateTime serverDate));
            Assert.Contains("refuses", response);
            Assert.Equal(DateTime.MinValue, serverDate);
        }

        [Fact]
        public void TestUrlReportsTheAnsweringServerAsConnected()
        {
            // TestUrl counts any answer as connected, even a refusal.
            Assert.True(license.TestUrl(url, out string response));
            Assert.Contains("refuses", response);
        }

        [Fact]
        public void TheRedirectorAnswerNamesTheActiveUrlAndItsAbsenceTheDefault()
        {
            string answer = Path.GetTempFileName();
            try
            {
                // A file URI stands in for the redirector's URL. The file's QlmActiveUrl element
                // names the active URL.
                File.WriteAllText(answer, "<QlmActiveUrl>" + url + "</QlmActiveUrl>");
                var redirector = new URLRedirector();
                Assert.Equal(url, redirector.GetActiveUrl(new Uri(answer).AbsoluteUri, "default", true, false));
                File.Delete(answer);
                // With the answer file gone, the given default is returned and nothing is thrown.
                Assert.Equal("default", redirector.GetActiveUrl(new Uri(answer).AbsoluteUri, "default", true, false));
            }
            finally
            {
                File.Delete(answer);
            }
        }
    }
}
