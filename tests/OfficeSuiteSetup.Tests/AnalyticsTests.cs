using System;
using System.Reflection;
using InstallerCommon.Ui.Analytics;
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
            typeof(MSAnalytics).GetField("isSetupFinished", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);

            Assert.Throws<Exception>(() => MSAnalytics.Init(null, null, null));
        }

        [Fact]
        public void InstallerEventsCarryTheirCategoryTheReferrerAndTheAbTestGroup()
        {
            TestHost.StartAnalytics("mail", "A_B");

            OfficeSuiteInstallerAnalytics.TrackInstallationCancel(InstallationMode.Remove);
            OfficeSuiteInstallerAnalytics.TrackInstallationFailed("1603");

            var hits = TestHost.Hits();
            Assert.Equal("UninstallCanceled", hits[0]["ea"]);
            Assert.Equal("AppInstaller", hits[0]["ec"]);
            Assert.Equal("mail", hits[0]["cd20"]);
            Assert.Equal("A_B", hits[0]["cd4"]);
            Assert.Equal("InstallationFailed", hits[1]["ea"]);
            Assert.Equal("1603", hits[1]["cd11"]);
        }

        [Theory]
        [InlineData(10, "welcome_0-10sec")]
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

            CommonInstallerAnalytics.TrackMSIDownloaded(2.5);

            var hit = TestHost.Hits()[0];
            Assert.Equal("Installer Time Measurement", hit["ec"]);
            Assert.Equal("~ 3 second(s)", hit["el"]);
            Assert.Equal("3", hit["ev"]);
        }
    }
}
