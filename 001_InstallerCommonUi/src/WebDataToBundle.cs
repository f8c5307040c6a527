/*
 * Copies each non-blank web data value into its bundle variable through the given write delegate.
 * It also reports to analytics whether the permile value came from the web. Null web data writes
 * nothing and tracks nothing. Values are written exactly as received, without trimming or
 * validation.
 */
using InstallerCommon.Ui.Analytics;
using System;

namespace InstallerCommon.Ui
{
    /// <summary>
    /// This class populate variables to be used by bundle.
    /// </summary>
    public class WebDataToBundle
    {
        private const string ReferrerVariableName = "REFERRER";
        private const string ExchangeCodeVariableName = "EXCHANGECODE";
        private const string AccountIdVariableName = "ACCOUNTID";
        private const string PendingActivationKeyVariableName = "PENDINGACTIVATIONKEY";
        private const string AnalyticsIdVariableName = "INSTALLERANALYTICSID";
        private const string PermileVariableName = "PERMILE";
        private const string CountryCodeVariableName = "COUNTRYCODE";
        private const string MediaSourceVariableName = "MEDIASOURCE";
        private const string MediumVariableName = "MEDIUM";
        private const string CampaignVariableName = "CAMPAIGN";

        public void Write(WebData webData, Action<string, string> writeToBundleAction, CommonInstallerAnalytics analytics)
        {
            // InstallerWebDataProvider returns null when no installer id is found or the download
            // fails, and in those cases nothing reaches the bundle.
            if (webData != null)
            {
                if (!string.IsNullOrWhiteSpace(webData.Referrer))
                {
                    writeToBundleAction(ReferrerVariableName, webData.Referrer);
                }

                // The exchange code and the account id are written together or not at all, so the
                // bundle never receives one without the other.
                if (!string.IsNullOrWhiteSpace(webData.ExchangeCode) && !string.IsNullOrWhiteSpace(webData.AccountId))
                {
                    writeToBundleAction(ExchangeCodeVariableName, webData.ExchangeCode);
                    writeToBundleAction(AccountIdVariableName, webData.AccountId);
                }

                if (!string.IsNullOrWhiteSpace(webData.ActivationKey))
                {
                    writeToBundleAction(PendingActivationKeyVariableName, webData.ActivationKey);
                }

                if (!string.IsNullOrWhiteSpace(webData.AnalyticsId))
                {
                    writeToBundleAction(AnalyticsIdVariableName, webData.AnalyticsId);
                }

                // For non-null data, exactly one permile event is tracked.
                // TrackPermileReceivedFromWeb is tracked when the web supplied a non-blank value.
                // Otherwise TrackPermileGenerated is tracked, and this method writes no PERMILE.
                if (!string.IsNullOrWhiteSpace(webData.Permile))
                {
                    writeToBundleAction(PermileVariableName, webData.Permile);
                    analytics.TrackPermileReceivedFromWeb();

                }
                else
                {
                    analytics.TrackPermileGenerated();
                }

                if (!string.IsNullOrWhiteSpace(webData.CountryCode))
                {
                    writeToBundleAction(CountryCodeVariableName, webData.CountryCode);
                }

                // The media source, medium and campaign values are written independently, and a
                // blank one is skipped without affecting the others.
                if (!string.IsNullOrWhiteSpace(webData.MediaSource))
                {
                    writeToBundleAction(MediaSourceVariableName, webData.MediaSource);
                }

                if (!string.IsNullOrWhiteSpace(webData.Medium))
                {
                    writeToBundleAction(MediumVariableName, webData.Medium);
                }

                if (!string.IsNullOrWhiteSpace(webData.Campaign))
                {
                    writeToBundleAction(CampaignVariableName, webData.Campaign);
                }
            }
        }
    }
}
