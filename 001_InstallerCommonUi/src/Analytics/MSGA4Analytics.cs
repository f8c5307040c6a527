using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using InstallerCommon.Ui.Utils;
using Newtonsoft.Json;
using OfficeSuite.TagManager.GoogleAnalytics;
using Xeam.VisualInstaller.Utilities;

namespace InstallerCommon.Ui.Analytics
{
    /// <summary>
    /// GA4 events, beside the MSAnalytics accounts. GA4Initializer sets it up; like MSAnalytics it
    /// never breaks the installer, so a failed event is only logged.
    /// </summary>
    public static class MSGA4Analytics
    {
        private static GoogleAnalyticsConfiguration configuration;
        private static string clientId;
        private static Dictionary<string, object> commonParameters;
        private static Logger logger;

        internal static void Setup(GoogleAnalyticsConfiguration configurationValue, string clientIdValue, Dictionary<string, object> commonParametersValue, Logger loggerValue)
        {
            configuration = configurationValue;
            clientId = clientIdValue;
            commonParameters = commonParametersValue;
            logger = loggerValue;
        }

        /// <summary>
        /// Posts the event, with the common parameters and its own, as a measurement protocol
        /// request; the caller does not wait for it.
        /// </summary>
        public static void TrackEvent(string eventName, Dictionary<string, object> parameters)
        {
            _ = TrackEventAsync(eventName, parameters);
        }

        private static async Task TrackEventAsync(string eventName, Dictionary<string, object> parameters)
        {
            try
            {
                var eventParameters = new Dictionary<string, object>(commonParameters);
                foreach (var parameter in parameters)
                {
                    eventParameters[parameter.Key] = parameter.Value;
                }

                var body = JsonConvert.SerializeObject(new { client_id = clientId, events = new[] { new { name = eventName, @params = eventParameters } } });
                using (var httpClient = new HttpClient())
                {
                    var url = string.Format(InstallerConfiguration.GA4CollectUrl, configuration.MeasurementId, configuration.ApiSecret);
                    var response = await httpClient.PostAsync(url, new StringContent(body, Encoding.UTF8, "application/json"));
                    response.EnsureSuccessStatusCode();
                }
            }
            catch (Exception e)
            {
                logger?.Log($"Could not track GA4 event {eventName}: {e.Message}");
            }
        }
    }
}
