// Stand-in for the CSharpAnalytics package, which no registry serves. It builds each hit as the
// analytics client does and appends it to the queue named by the caller; the analytics server
// cannot be had, so nothing is sent.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace CSharpAnalytics
{
    public class MeasurementConfiguration
    {
        public MeasurementConfiguration(string accountId, string applicationName, string applicationVersion)
        {
            AccountId = accountId;
            ApplicationName = applicationName;
            ApplicationVersion = applicationVersion;
        }

        public string AccountId { get; }

        public string ApplicationName { get; }

        public string ApplicationVersion { get; }
    }

    /// <summary>
    /// Keeps the session (the client id) and the queue of hits as files named by the caller, in
    /// StorageFolder.
    /// </summary>
    public class WpfAutoMeasurement
    {
        private readonly string sessionStorageName;
        private readonly string queueStorageName;

        public WpfAutoMeasurement(string sessionStorageName, string queueStorageName)
        {
            this.sessionStorageName = sessionStorageName;
            this.queueStorageName = queueStorageName;
        }

        public static string StorageFolder { get; set; } = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "CSharpAnalytics");

        public MeasurementAnalyticsClient Client { get; private set; }

        /// <summary>
        /// Without a client id the one kept in the session is used, or a new one is kept there.
        /// </summary>
        public void Start(MeasurementConfiguration configuration, string clientId = null)
        {
            Directory.CreateDirectory(StorageFolder);
            var sessionPath = Path.Combine(StorageFolder, sessionStorageName);
            if (clientId == null)
            {
                clientId = File.Exists(sessionPath) ? File.ReadAllText(sessionPath) : Guid.NewGuid().ToString();
                File.WriteAllText(sessionPath, clientId);
            }

            Client = new MeasurementAnalyticsClient(configuration, clientId, Path.Combine(StorageFolder, queueStorageName));
        }
    }

    public class MeasurementAnalyticsClient
    {
        private readonly MeasurementConfiguration configuration;
        private readonly string clientId;
        private readonly string queuePath;
        private readonly Dictionary<int, string> customDimensions = new Dictionary<int, string>();

        public MeasurementAnalyticsClient(MeasurementConfiguration configuration, string clientId, string queuePath)
        {
            this.configuration = configuration;
            this.clientId = clientId;
            this.queuePath = queuePath;
        }

        /// <summary>
        /// The dimension's value is its index; it is sent with every later hit.
        /// </summary>
        public void SetCustomDimension(Enum dimension, string value)
        {
            customDimensions[Convert.ToInt32(dimension)] = value;
        }

        /// <summary>
        /// Appends the event hit, one line of URL-encoded parameters, to the queue.
        /// </summary>
        public void TrackEvent(string action, string category, string label, int? value, bool nonInteraction)
        {
            var hit = new List<KeyValuePair<string, string>>
            {
                Parameter("v", "1"),
                Parameter("tid", configuration.AccountId),
                Parameter("an", configuration.ApplicationName),
                Parameter("av", configuration.ApplicationVersion),
                Parameter("cid", clientId),
                Parameter("t", "event"),
                Parameter("ec", category),
                Parameter("ea", action),
            };
            if (label != null)
            {
                hit.Add(Parameter("el", label));
            }

            if (value.HasValue)
            {
                hit.Add(Parameter("ev", value.Value.ToString()));
            }

            if (nonInteraction)
            {
                hit.Add(Parameter("ni", "1"));
            }

            hit.AddRange(customDimensions.Select(dimension => Parameter("cd" + dimension.Key, dimension.Value)));
            lock (customDimensions)
            {
                File.AppendAllText(queuePath, string.Join("&", hit.Select(p => p.Key + "=" + Uri.EscapeDataString(p.Value ?? string.Empty))) + Environment.NewLine);
            }
        }

        private static KeyValuePair<string, string> Parameter(string name, string value)
        {
            return new KeyValuePair<string, string>(name, value);
        }
    }
}
