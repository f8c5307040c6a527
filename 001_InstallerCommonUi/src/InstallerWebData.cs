/*
 * Downloads the web data for one installer as JSON and caches it in the instance. The URL is a
 * format template whose {0} receives the installer id, and the constructor rejects a blank id.
 */
using Newtonsoft.Json;
using System;
using System.Net.Http;
using System.Threading.Tasks;
using Xeam.VisualInstaller.Utilities;

namespace InstallerCommon.Ui
{
    public class InstallerWebData
    {
        private readonly string installerId;
        private readonly string webDataUrl;

        private WebData webData;

        public InstallerWebData(string installerId, string webDataUrl)
        {
            if (string.IsNullOrWhiteSpace(installerId))
            {
                throw new ArgumentException("Installer Id is empty", nameof(installerId));
            }

            this.installerId = installerId;
            this.webDataUrl = webDataUrl;
        }

        public async Task<WebData> LoadWebData()
        {
            // Only a successful load is cached; a failed request or a null result leaves webData
            // null, so the next call tries again.
            if (webData == null)
            {
                using (var httpClient = new HttpClient())
                {
                    webData = JsonConvert.DeserializeObject<WebData>(await httpClient.GetStringAsync(string.Format(webDataUrl, installerId)));
                }
            }

            return webData;
        }
    }
}
