/*
 * Runs the setup step as a child process against a local HTTP server that gives one fixed response
 * per case. It then asserts on the log and the queued analytics hits left behind. RunSetup copies
 * the installer process under a name carrying id 42 and passes it a log path, its own folder and
 * the two URL patterns. It waits for exit code 0 and returns the log text with each hit's event
 * action.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Xunit;

namespace OfficeSuiteSetup.Tests
{
    /// <summary>
    /// Before the install starts, the web data of the setup's installer id is written to the bundle.
    /// The id is read from the setup's file name, so each case runs a copy of the setup step named
    /// OfficeSuiteSetup_IID_42.exe.
    /// </summary>
    public class WebDataTests
    {
        /// <summary>
        /// activationKey is a single space, and the first case expects no PENDINGACTIVATIONKEY
        /// line, so a blank key sets no variable.
        /// </summary>
        private const string FullWebData = "{\"referrer\":\"mail\",\"xchange\":\"CODE\",\"aid\":\"7\",\"activationKey\":\" \",\"_ga\":\"GA1\",\"permile\":\"250\",\"countryCode\":\"BG\",\"campaign\":\"spring\"}";

        [Fact]
        public void WebDataFieldsLandInTheirBundleVariablesAndTheReceivedPermileIsTracked()
        {
            using (var server = new LocalServer(path => (200, FullWebData)))
            {
                var (log, actions) = RunSetup(server.Url + "prod/{0}", server.Url + "test/{0}");

                // The id from the file name fills {0}, so prod/{0} becomes /prod/42, and the test
                // URL is never asked.
                Assert.Equal(new[] { "/prod/42" }, server.Requests);
                foreach (var variable in new[] { "REFERRER to 'mail'", "EXCHANGECODE to 'CODE'", "ACCOUNTID to '7'", "INSTALLERANALYTICSID to 'GA1'", "PERMILE to '250'", "COUNTRYCODE to 'BG'", "CAMPAIGN to 'spring'", "INSTALLERID to '42'" })
                {
                    Assert.Contains("Setting bundle variable " + variable, log);
                }

                Assert.DoesNotContain("PENDINGACTIVATIONKEY", log);
                Assert.Contains("PermileReceivedFromWeb", actions);
            }
        }

        [Fact]
        public void TestBuildAsksTheTestUrlAndWritesTheExchangeCodeOnlyWithTheAccount()
        {
            using (var server = new LocalServer(path => (200, "{\"xchange\":\"CODE\"}")))
            {
                var (log, actions) = RunSetup(server.Url + "prod/{0}", server.Url + "test/{0}", "BUILDTYPE=Test");

                Assert.Equal(new[] { "/test/42" }, server.Requests);
                // The response has xchange but no aid, and no EXCHANGECODE line may appear.
                Assert.DoesNotContain("EXCHANGECODE", log);
                // No permile comes back, so the run must report a generated one instead.
                Assert.Contains("PermileGenerated", actions);
            }
        }

        [Fact]
        public void FailedRequestWritesNoWebVariable()
        {
            using (var server = new LocalServer(path => (500, string.Empty)))
            {
                var (log, actions) = RunSetup(server.Url + "prod/{0}", server.Url + "test/{0}");

                Assert.Contains("Failed to get WebData", log);
                // Three words come ahead of "Setting bundle variable" in each log line, so word 6
                // is the variable name. Only INSTALLERID, taken from the file name, may be set.
                Assert.Equal(new[] { "INSTALLERID" }, log.Split('\n').Where(line => line.Contains("Setting bundle variable")).Select(line => line.Split(' ')[6]).OrderBy(name => name));
                Assert.DoesNotContain("PermileReceivedFromWeb", actions);
                Assert.DoesNotContain("PermileGenerated", actions);
            }
        }

        private static (string log, string[] actions) RunSetup(string productionUrl, string testUrl, params string[] setupParameters)
        {
            // A fresh folder per run keeps each case's log and analytics queue apart.
            var folder = Path.Combine(TestHost.Folder, Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            var log = Path.Combine(folder, "setup.log");
            var setup = Path.Combine(TestHost.OutputFolder, "OfficeSuiteSetup_IID_42.exe");
            // Overwrite is on because every case copies to the same name.
            File.Copy(Path.Combine(TestHost.OutputFolder, "InstallerProcess.exe"), setup, true);

            // Each argument is quoted so paths with spaces stay whole. Extra parameters such as
            // BUILDTYPE=Test follow the four fixed ones.
            var arguments = string.Join(" ", new[] { log, folder, productionUrl, testUrl }.Concat(setupParameters).Select(argument => "\"" + argument + "\""));
            var onMono = Type.GetType("Mono.Runtime") != null;
            // On Mono the exe runs through the mono command with its path first. Elsewhere it
            // starts directly.
            using (var process = Process.Start(new ProcessStartInfo(onMono ? "mono" : setup, onMono ? "\"" + setup + "\" " + arguments : arguments) { UseShellExecute = false }))
            {
                process.WaitForExit();
                Assert.Equal(0, process.ExitCode);
            }

            // Hits are read from the run's own folder, which is where the child's queue is
            // written.
            return (File.ReadAllText(log), TestHost.Hits(folder).Select(hit => hit["ea"]).ToArray());
        }
    }
}
