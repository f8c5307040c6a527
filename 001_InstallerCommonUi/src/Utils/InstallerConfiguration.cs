namespace InstallerCommon.Ui.Utils
{
    /// <summary>
    /// Addresses of the services the installer calls. They are settings, so that a test can point
    /// them at this machine.
    /// </summary>
    public static class InstallerConfiguration
    {
        /// <summary>
        /// Format arguments: {0} language, {1} app id, {2} version.
        /// </summary>
        public static string AppLinksServiceUrl = "https://quarefen.com/api/app-links?lang={0}&app={1}&version={2}";

        public static string MSConnectApiUrl = "https://connect.example/api";

        /// <summary>
        /// GA4 measurement protocol: {0} measurement id, {1} API secret.
        /// </summary>
        public static string GA4CollectUrl = "https://www.google-analytics.com/mp/collect?measurement_id={0}&api_secret={1}";
    }
}
