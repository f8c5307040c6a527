/*
 * Loads the installer's links as JSON from a remote service and falls back to locally built
 * defaults if anything fails. The request URL fills the configured template with the language, the
 * app id and the full version of the executing assembly.
 */
using InstallerCommon.Ui.Utils;
using Newtonsoft.Json;
using System;
using System.Net.Http;
using System.Threading.Tasks;
using Xeam.VisualInstaller.Utilities;

namespace InstallerCommon.Ui
{
    public class InstallerLinksService
    {
        private readonly Logger logger;
        private readonly string appId;
        private readonly string version;

        public InstallerLinksService(Logger logger, string appId)
        {
            this.logger = logger;
            this.appId = appId;
            this.version = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();
        }

        public async Task<InstallerUrls> LoadOrDefaultUrls(string language)
        {
            using (var httpClient = new HttpClient())
            {
                try
                {
                    var serviceUrl = string.Format(InstallerConfiguration.AppLinksServiceUrl, language, appId, version);
                    // account_dashboard is marked Required.Always, so a response without it throws
                    // and takes the same fallback path as a network error.
                    return JsonConvert.DeserializeObject<InstallerUrls>(await httpClient.GetStringAsync(serviceUrl));
                }
                catch (Exception e)
                {
                    logger.Log("Failed to get installer urls with exception: " + e.ToString());
                    // The fallback sets only AccountDashboard, which it builds from the language
                    // code.
                    return GetDefaultUrls(language);
                }
            }
        }

        private InstallerUrls GetDefaultUrls(string language)
        {
            var result = new InstallerUrls();
            result.AccountDashboard = $"https://accounts.example/{language}";
            return result;
        }
    }
}
