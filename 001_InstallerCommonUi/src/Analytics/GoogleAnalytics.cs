/*
 * Wraps a CSharpAnalytics WPF measurement client for one account and application. The constructor
 * only names the session and queue storage, and Init starts measurement with the app version and,
 * optionally, a client id. Each event first sets its custom dimensions on the shared client and
 * then sends the event. Any exception from either step is swallowed, so tracking never breaks the
 * caller.
 */
using CSharpAnalytics;
using System;
using System.Collections.Generic;
using System.Text;

namespace InstallerCommon.Ui.Analytics
{
    public class GoogleAnalytics
    {
        private WpfAutoMeasurement wpfAutoMeasurement;
        private readonly string accountId;
        private readonly string applicationName;
        
        public GoogleAnalytics(string accountId, string applicationName, string sessionStorageName, string queueStorageName)
        {
            wpfAutoMeasurement = new WpfAutoMeasurement(sessionStorageName, queueStorageName);
            this.accountId = accountId;
            this.applicationName = applicationName;
        }
        
        public void Init(string applicationVersion)
        {
            wpfAutoMeasurement.Start(new MeasurementConfiguration(accountId, applicationName, applicationVersion));
        }

        public void Init(string applicationVersion, string clientId)
        {
            // This overload reports under the caller-supplied client id.
            wpfAutoMeasurement.Start(new MeasurementConfiguration(accountId, applicationName, applicationVersion), clientId: clientId);
        }

        public void TrackEvent<T>(string action, string category, string label = null, Dictionary<T, string> custom = null, int? value = null, bool nonInteraction = false) where T : Enum
        {
            TrackEventCore(action, category, label, custom, value, nonInteraction);
        }
        
        private void TrackEventCore<T>(string action, string category, string label = null, Dictionary<T, string> custom = null, int? value = null, bool nonInteraction = false) where T : Enum
        {
            // Every exception is swallowed, so a tracking failure is invisible to the caller and
            // leaves no log.
            try
            {
                // Dimensions are set on the shared client rather than passed to TrackEvent, so
                // they have to be in place before the event is sent.
                SetCustomDimensions(custom);
                wpfAutoMeasurement.Client.TrackEvent(action, category, label, value, nonInteraction);
            }
            catch
            {
            }
        }

        /// <summary>
        /// A null dictionary sets nothing; otherwise each key, an enum member, is set with its
        /// value on the client.
        /// </summary>
        private void SetCustomDimensions<T>(Dictionary<T, string> custom) where T : Enum
        {
            if (custom != null)
            {
                var customParamsStringBuilder = new StringBuilder();
                foreach (var keyValuePair in custom)
                {
                    wpfAutoMeasurement.Client.SetCustomDimension(keyValuePair.Key, keyValuePair.Value);
                    customParamsStringBuilder.Append(keyValuePair.Key.ToString());
                    customParamsStringBuilder.Append(": ");
                    customParamsStringBuilder.Append(keyValuePair.Value);
                    customParamsStringBuilder.Append(", ");
                }
            }
        }
    }
}
