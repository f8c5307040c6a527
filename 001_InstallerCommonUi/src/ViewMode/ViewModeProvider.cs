/*
 * Fetches the view-mode A/B test configuration from the tag manager service. When the fetch fails,
 * it returns a default with view mode disabled and an empty test group.
 */
using InstallerCommon.Ui.Utils;
using OfficeSuite.TagManager;
using OfficeSuite.TagManager.ViewMode;
using System;
using System.Net.Http;
using System.Threading.Tasks;
using Xeam.VisualInstaller.Utilities;

namespace InstallerCommon.Ui.ViewMode
{
    public class ViewModeProvider
    {
        public async Task<ViewModeJsonConfig> GetViewModeGroupConfigurationOrDefault(Logger logger, int permile, string countryCode, string referrer, string startDate)
        {
            try
            {
                var tagManagerApi = new TagManagerApi(InstallerConfiguration.TagManagerUrl);

                // A null response also yields the default, so callers always get a non-null
                // configuration.
                return await tagManagerApi.GetWpfViewModeGroupConfiguration(permile, countryCode, referrer, startDate) ?? GetDefault();
            }
            catch (Exception e)
            {
                // Any failure, including building the API client, is logged and replaced by the
                // default instead of being thrown.
                logger.Log("Failed to download View Mode Group configuration: " + e.ToString());
                return GetDefault();
            }
        }

        private ViewModeJsonConfig GetDefault()
        {
            return new ViewModeJsonConfig()
            {
                AbTestGroup = string.Empty,
                EnableViewMode = false,
            };
        }
    }
}
