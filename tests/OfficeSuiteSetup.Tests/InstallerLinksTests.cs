/*
 * Tests InstallerLinksService.LoadOrDefaultUrls against a local HTTP server. A served
 * account_dashboard field becomes AccountDashboard, and a 500 answer falls back to a default
 * dashboard URL built from the requested culture.
 */
using InstallerCommon.Ui;
using InstallerCommon.Ui.Utils;
using Xeam.VisualInstaller.Utilities;
using Xunit;

namespace OfficeSuiteSetup.Tests
{
    public class InstallerLinksTests
    {
        [Fact]
        public void ServedAccountDashboardIsReturned()
        {
            using (var server = new LocalServer(path => (200, "{\"account_dashboard\":\"https://dashboard.example/de\"}")))
            {
                InstallerConfiguration.AppLinksServiceUrl = server.Url + "links?lang={0}&app={1}&version={2}";

                var urls = new InstallerLinksService(Logger(), "com.quarefen.windows").LoadOrDefaultUrls("de-DE").Result;

                Assert.Equal("https://dashboard.example/de", urls.AccountDashboard);
                Assert.StartsWith("/links?lang=de-DE&app=com.quarefen.windows&version=", server.Requests[0]);
            }
        }

        [Fact]
        public void FailedAnswerGivesTheDefaultDashboardOfTheLanguage()
        {
            using (var server = new LocalServer(path => (500, string.Empty)))
            {
                InstallerConfiguration.AppLinksServiceUrl = server.Url + "links?lang={0}&app={1}&version={2}";

                var urls = new InstallerLinksService(Logger(), "com.quarefen.windows").LoadOrDefaultUrls("fr-FR").Result;

                // The fallback URL keeps the full culture name passed in, fr-FR.
                Assert.Equal("https://accounts.example/fr-FR", urls.AccountDashboard);
            }
        }

        private static Logger Logger()
        {
            return TestHost.CreateMainViewModel().Model.Logger;
        }
    }
}
