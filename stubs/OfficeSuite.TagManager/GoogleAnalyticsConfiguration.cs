// Stand-in for the maker's tag-manager client, which no registry serves: only the GA4 configuration
// that MainWindow builds and the project's GA4 code reads.
namespace OfficeSuite.TagManager.GoogleAnalytics
{
    public class GoogleAnalyticsConfiguration
    {
        public GoogleAnalyticsConfiguration(string measurementId, string apiSecret)
        {
            MeasurementId = measurementId;
            ApiSecret = apiSecret;
        }

        public string MeasurementId { get; }

        public string ApiSecret { get; }
    }
}
