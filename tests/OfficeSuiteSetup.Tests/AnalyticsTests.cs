/*
 * Tests the analytics layer against what it actually sends. MSAnalytics must refuse Init until
 * Setup has run. Installer events from OfficeSuiteInstallerAnalytics and CommonInstallerAnalytics
 * must carry the right action, category, label, value and custom dimensions. A GA4 event must
 * reach a local HTTP server with the bundle's client id. Most tests start analytics through
 * TestHost and read the sent hits back, in order, as maps from parameter key (ea, ec, el, ev, cdN)
 * to value.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Threading;
using InstallerCommon.Ui.Analytics;
using InstallerCommon.Ui.Utils;
using Newtonsoft.Json.Linq;
using OfficeSuite.TagManager.GoogleAnalytics;
using OfficeSuiteSetupApp.Ui.Analytics;
using Xeam.VisualInstaller.Status;
using Xunit;

namespace OfficeSuiteSetup.Tests
{
    public class AnalyticsTests
    {
        [Fact]
        public void InitBeforeSetupThrows()
        {
            // Sets the private static flag isSetupFinished to false by reflection, so Init runs as
            // if Setup had never happened, whatever earlier tests in the process did. If the field
            // is renamed, GetField returns null and this line throws NullReferenceException.
            typeof(MSAnalytics).GetField("isSetupFinished", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);

            // xUnit's Assert.Throws demands exactly System.Exception, so a derived exception type
            // would fail the test.
            Assert.Throws<Exception>(() => MSAnalytics.Init(null, null, null));
        }

        [Fact]
        public void InstallerEventsCarryTheirCategoryTheReferrerAndTheAbTestGroup()
        {
            // The two arguments come back as cd20 ("mail") and cd4 ("A_B") on every hit below.
            TestHost.StartAnalytics("mail", "A_B");

            // In Remove mode the cancel is sent as the action UninstallCanceled. Hits are read in
            // the order they were sent, so this one is hits[0].
            OfficeSuiteInstallerAnalytics.TrackInstallationCancel(InstallationMode.Remove);
            OfficeSuiteInstallerAnalytics.TrackInstallationFailed("1603");

            var hits = TestHost.Hits();
            Assert.Equal("UninstallCanceled", hits[0]["ea"]);
            Assert.Equal("AppInstaller", hits[0]["ec"]);
            Assert.Equal("mail", hits[0]["cd20"]);
            Assert.Equal("A_B", hits[0]["cd4"]);
            Assert.Equal("InstallationFailed", hits[1]["ea"]);
            // The failure code travels in custom dimension 11, not in the label.
            Assert.Equal("1603", hits[1]["cd11"]);
        }

        /// <summary>
        /// 45 seconds falls in the 30 to 60 second bucket and 200 seconds in the over-120 bucket.
        /// The label is the stage, an underscore, then the bucket.
        /// </summary>
        [Theory]
        [InlineData(45, "welcome_30-60sec")]
        [InlineData(200, "welcome_Over 120sec")]
        public void CancelIsLabelledWithTheStageAndTheTimeBucket(double seconds, string label)
        {
            TestHost.StartAnalytics();

            CommonInstallerAnalytics.TrackInstallProgressCancel("welcome", seconds);

            Assert.Equal(label, TestHost.Hits()[0]["el"]);
        }

        [Fact]
        public void PhaseTimeIsRoundedHalfAwayFromZero()
        {
            TestHost.StartAnalytics();

            // Rounding half away from zero turns 2.5 into 3 for both the label and the value;
            // banker's rounding would give 2.
            CommonInstallerAnalytics.TrackMSIDownloaded(2.5);

            var hit = TestHost.Hits()[0];
            Assert.Equal("Installer Time Measurement", hit["ec"]);
            Assert.Equal("~ 3 second(s)", hit["el"]);
            Assert.Equal("3", hit["ev"]);
        }

        [Fact]
        public void GA4EventIsPostedWithTheSetupsParametersAndTheClientIdOfTheBundle()
        {
            // The local server answers every path with 204 and an empty body, and records each
            // request's path and body.
            using (var server = new LocalServer(path => (204, string.Empty)))
            {
                // {0} and {1} receive the measurement id and the API secret, G-1 and secret here,
                // as the Requests[0] check shows.
                InstallerConfiguration.GA4CollectUrl = server.Url + "mp/collect?measurement_id={0}&api_secret={1}";
                var mainViewModel = TestHost.CreateMainViewModel();
                // Wait blocks until InitAsync finishes, so the client id has been written to the
                // bundle through the writer callback before any event is tracked.
                new GA4Initializer("OfficeSuite", "OS-Windows-Wpf", "com.quarefen.windows", ("10.1.0.0", "1"), (name, value) => mainViewModel.WriteVariableToBundle(name, value, false), new GoogleAnalyticsConfiguration("G-1", "secret"), mainViewModel.Model.Logger)
                    .InitAsync().Wait();

                MSGA4Analytics.TrackEvent("installer_started", new Dictionary<string, object> { { "installation_type", "uninstall" } });

                // The event is posted asynchronously, so the test polls every 20 ms for up to 10
                // seconds. If nothing arrives, Requests[0] fails.
                var waited = Stopwatch.StartNew();
                while (server.Bodies.Count == 0 && waited.Elapsed < TimeSpan.FromSeconds(10))
                {
                    Thread.Sleep(20);
                }

                Assert.Equal("/mp/collect?measurement_id=G-1&api_secret=secret", server.Requests[0]);
                var request = JObject.Parse(server.Bodies[0]);
                Assert.Equal(mainViewModel.ReadVariableFromBundle("GA4CLIENTID"), (string)request["client_id"]);
                Assert.Equal("installer_started", (string)request["events"][0]["name"]);
                Assert.Equal("uninstall", (string)request["events"][0]["params"]["installation_type"]);
                // product comes from GA4Initializer's first argument, not from the tracked event's
                // own parameters.
                Assert.Equal("OfficeSuite", (string)request["events"][0]["params"]["product"]);
            }
        }
    }
}
