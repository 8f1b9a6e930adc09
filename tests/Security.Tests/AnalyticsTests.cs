using System;
using DorveTo;
using Microsoft.Win32;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// Analytics, trial statistics and dashboard replies; the server calls go to the stand-in
    /// licence server, which refuses each one.
    /// </summary>
    public class AnalyticsTests : IClassFixture<ServerDataTests.StandIn>
    {
        readonly QlmLicense license = new QlmLicense(false);

        public AnalyticsTests(ServerDataTests.StandIn server)
        {
            // A new GUID on every fixture instance means no two test runs define the same product.
            license.DefineProduct(7, "Demo", 1, 0, "encryption key", "{" + Guid.NewGuid() + "}");
            license.DefaultWebServiceUrl = server.Url;
        }

        [Fact]
        public void InstallsAreAddedUpdatedRemovedAndQueriedUntilTheServerRefuses()
        {
            var analytics = new QlmAnalytics(license);
            // The install ID starts non-empty so the test can see that a refused AddInstall clears
            // it to an empty string.
            string installID = "old";

            Assert.False(analytics.AddInstall("1.0", analytics.GetOperatingSystem(), "PC", "ID", "AK", "CK", false, "Demo", 1, 0, ref installID));
            Assert.Equal(string.Empty, installID);
            Assert.False(analytics.UpdateInstall("install", "1.0", "", "PC", "ID", "AK", "CK", false, "Demo", 1, 0));
            Assert.False(analytics.RemoveInstall("install", out string error));
            Assert.Contains("refuses", error);
            // A refused query returns null rather than an empty result, and the refusal text comes
            // back in error.
            Assert.Null(analytics.GetInstallsByDay(" ", "InstallDate", out error));
            Assert.Contains("refuses", error);
        }

        [Fact]
        public void TheInstallIDIsKeptInTheUsersRegistry()
        {
            var analytics = new QlmAnalytics(license);
            // The current value is read first and written back in finally, so the user's registry
            // is left as it was found.
            string before = analytics.ReadInstallID(out string error);
            try
            {
                Assert.True(analytics.WriteInstallID("install-1", out error));
                // A second analytics object over another licence reads the same value, so the
                // install ID does not belong to one licence object.
                Assert.Equal("install-1", new QlmAnalytics(new QlmLicense(false)).ReadInstallID(out error));
                Assert.Equal("install-1", Registry.CurrentUser.OpenSubKey(@"Software\Bratelor\QlmAnalytics").GetValue("InstallID"));
            }
            finally
            {
                analytics.WriteInstallID(before, out error);
            }
        }

        [Fact]
        public void TrialStatisticsOfARefusedFetchAreThoseOfNoLicences()
        {
            // The counters are set beforehand to show that a refused Load resets them instead of
            // keeping the old values.
            var trials = new QlmTrialAnalytics { NumTrials = 4, NumConvertedTrials = 1, NumErrors = 2 };

            Assert.Null(trials.Load(license, "ProductID=7"));
            Assert.Equal(0, trials.NumTrials);
            Assert.Equal(0, trials.NumErrors);
            // With no trials there is nothing to divide by, so the rate is -1 while the average
            // period stays 0.
            Assert.Equal(-1, trials.ConversionRate);
            Assert.Equal(0, trials.AverageConversionPeriod);
            Assert.Equal(0, trials.ConvertedTrials.Rows.Count);
        }

        [Fact]
        public void DashboardRepliesAreParsedIntoTheirFigures()
        {
            var dashboard = new DashboardInfo();
            string message = null;
            Assert.True(dashboard.ParseResults("<DashboardCounters><TotalOrders>12</TotalOrders><RecentActivations>3</RecentActivations></DashboardCounters>", ref message));
            Assert.Equal(12, dashboard.TotalOrders);
            Assert.Equal(3, dashboard.RecentActivations);
            // A counter that is missing from the reply keeps -1.
            Assert.Equal(-1, dashboard.TotalCustomers);
            // One non-numeric counter makes the whole parse fail.
            Assert.False(dashboard.ParseResults("<DashboardCounters><TotalOrders>many</TotalOrders></DashboardCounters>", ref message));

            var licenses = new DashboardLicenseInfo();
            Assert.True(licenses.ParseLicenseInfo("<QuickLicenseManager><fraudDetection fraudDetectionMessage='none' licenseValid='true' numberOfLicenses='5' installedLicenses='2'>" +
                "<registeredComputers><computer name='PC1' id='1'/><computer name='' id='ID2'/></registeredComputers></fraudDetection>" +
                "<latestVersion><latestVersion>2.1</latestVersion></latestVersion><news><article Title='T' Url='U' ImageUrl='I' Body='B'/></news></QuickLicenseManager>", ref message));
            Assert.True(licenses.ValidLicense);
            Assert.Equal(5, licenses.TotalLicenses);
            Assert.Equal(2, licenses.UsedLicenses);
            // Each computer adds its name, or its id when the name is empty, followed by ';'. For
            // example PC1 and ('', ID2) give "PC1;ID2;".
            Assert.Equal("PC1;ID2;", licenses.RegisteredComputers);
            Assert.Equal("2.1", licenses.LatestVersion);
            Assert.Single(licenses.News);

            IDashboardLicenseInfo refused = license.GetDashboardLicenseInfo(license.DefaultWebServiceUrl, "AK", "", "ID");
            // A refusal is reported through ServerErrorCode, and the counts keep their -1.
            Assert.Equal(EServerErrorCode.RequestBlocked_Error, refused.ServerErrorCode);
            Assert.Equal(-1, refused.TotalLicenses);
        }
    }
}
