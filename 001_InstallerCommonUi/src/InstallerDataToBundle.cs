/*
 * Downloads installer web data and copies it into bundle variables through the read and write
 * delegates the caller supplies. Write reads BUILDTYPE to choose the production or the test
 * web-data URL. InstallerWebDataProvider then downloads the data and WebDataToBundle maps it to
 * variables. Last, INSTALLERID is written when the installer id can be read from the installer
 * name.
 */
using InstallerCommon.Ui.Analytics;
using InstallerCommon.Ui.Utils;
using System;
using System.Threading.Tasks;
using Xeam.VisualInstaller.Utilities;

namespace InstallerCommon.Ui
{
    /// <summary>
    /// This class is responsible to handle Installer Data (sent by web) and pass through stub to be available for MSI.
    /// </summary>
    public class InstallerDataToBundle
    {
        private readonly Logger logger;
        private readonly CommonInstallerAnalytics analytics;
        private readonly string webDataProductionUrl;
        private readonly string webDataTestUrl;

        public InstallerDataToBundle(Logger logger, CommonInstallerAnalytics analytics, string webDataProductionUrl, string webDataTestUrl)
        {
            this.logger = logger;
            this.analytics = analytics;
            this.webDataProductionUrl = webDataProductionUrl;
            this.webDataTestUrl = webDataTestUrl;
        }

        public async Task Write(Func<string, string> readVariableAction, Action<string, string> writeToBundleAction)
        {
            var buildType = readVariableAction("BUILDTYPE");
            // A missing or unrecognised BUILDTYPE counts as production, so only Night, Test and
            // Experimental builds use the test URL.
            var webDataUrl = BuildChecker.IsProduction(buildType) ? webDataProductionUrl : webDataTestUrl;

            var webData = await InstallerWebDataProvider.Get(logger, webDataUrl);
            var webDataToBundle = new WebDataToBundle();
            // webData is null when no installer id exists or the download failed, and
            // WebDataToBundle then writes nothing.
            webDataToBundle.Write(webData, writeToBundleAction, analytics);
            
            var installerNameParamsHelper = new InstallerNameParameters();
            if (installerNameParamsHelper.TryGetInstallerId(out string installerId))
            {
                writeToBundleAction("INSTALLERID", installerId);
            }
        }
    }
}
