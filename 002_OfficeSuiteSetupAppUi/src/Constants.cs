/*
 * Holds the string constants the setup UI shares: the product key handed to registry, language and
 * termination helpers, analytics account identifiers and app names in production and test pairs,
 * executable file names, and a command-line switch.
 */
namespace OfficeSuiteSetupApp.Ui
{
    class Constants
    {
        public const string OfficeSuite = "OfficeSuite";
        
        /// <summary>
        /// MainWindow picks each production or test value by calling BuildChecker.IsProduction on
        /// the BUILDTYPE bundle variable.
        /// </summary>
        public const string OfficeSuiteWebAnalyticsProductionAccountId = "YOUR_WEB_ANALYTICS_PROD_ACCOUNT_ID";
        public const string OfficeSuiteWebAnalyticsProductionAppName = "[PROD] OfficeSuite";
        
        public const string OfficeSuiteWebAnalyticsTestAccountId = "YOUR_WEB_ANALYTICS_TEST_ACCOUNT_ID";
        public const string OfficeSuiteWebAnalyticsTestAppName = "[TEST] OfficeSuite";

        public const string OfficeSuiteMsAnalyticsProductionAccountId = "YOUR_MS_ANALYTICS_PROD_ACCOUNT_ID";
        public const string OfficeSuiteMsAnalyticsProductionAppName = "OfficeSuiteWin";

        public const string OfficeSuiteMsAnalyticsTestAccountId = "YOUR_MS_ANALYTICS_TEST_ACCOUNT_ID";
        public const string OfficeSuiteMsAnalyticsTestAppName = "OfficeSuiteApp_Test_Property";

        /// <summary>
        /// MainWindow passes the production id and secret to GoogleAnalyticsConfiguration.
        /// </summary>
        public const string GA4AnalyticsProdId = "YOUR_GA4_MEASUREMENT_ID";
        public const string GA4AnalyticsTestId = "YOUR_GA4_MEASUREMENT_ID";
        public const string GA4AnalyticsProdApiSecret = "YOUR_GA4_API_SECRET";
        public const string GA4AnalyticsTestApiSecret = "YOUR_GA4_API_SECRET";

        public const string MobiDrive = "MobiDrive";
        public const string MobiDriveExe = "MobiDrive.exe";
        public const string MobiDriveUpdateExe = "MobiDriveUpdate.exe";

        /// <summary>
        /// Passed as the argument when StartMobiDriveOnUpdateFromOldOS starts the executable named
        /// by MobiDriveExe.
        /// </summary>
        public const string SilentArgument = "/silent";
        
    }
}
