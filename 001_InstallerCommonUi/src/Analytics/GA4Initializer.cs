/*
 * Gives the installer a GA4 client id and the common event parameters. InitAsync writes the id to
 * the bundle, then hands the id, the parameters, the configuration and the logger to
 * MSGA4Analytics.Setup, which keeps them in static fields for every later TrackEvent. InitAsync
 * therefore has to run before any event is tracked; until then MSGA4Analytics holds no parameters,
 * so each event fails inside its own catch and is dropped.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using OfficeSuite.TagManager.GoogleAnalytics;
using Xeam.VisualInstaller.Utilities;

namespace InstallerCommon.Ui.Analytics
{
    public class GA4Initializer
    {
        /// <summary>
        /// Bundle variable that receives the client id.
        /// </summary>
        private const string ClientIdVariableName = "GA4CLIENTID";

        private readonly string product;
        private readonly string platform;
        private readonly string appId;
        /// <summary>
        /// Sent as the two separate parameters product_version and file_version.
        /// </summary>
        private readonly (string productVersion, string fileVersion) versions;
        private readonly Action<string, string> writeToBundle;
        private readonly GoogleAnalyticsConfiguration configuration;
        private readonly Logger logger;

        public GA4Initializer(string product, string platform, string appId, (string productVersion, string fileVersion) versions, Action<string, string> writeToBundle, GoogleAnalyticsConfiguration configuration, Logger logger)
        {
            this.product = product;
            this.platform = platform;
            this.appId = appId;
            this.versions = versions;
            this.writeToBundle = writeToBundle;
            this.configuration = configuration;
            this.logger = logger;
        }

        /// <summary>
        /// Makes a GA4 client id ("random.seconds since 1970"), passes it to the bundle and sets
        /// MSGA4Analytics up with the product, platform, app id and versions as event parameters.
        /// </summary>
        public Task InitAsync()
        {
            var clientId = $"{new Random().Next()}.{DateTimeOffset.UtcNow.ToUnixTimeSeconds()}";
            // The id goes to the bundle before Setup, so the bundle and the analytics calls hold
            // the same value for this run.
            writeToBundle(ClientIdVariableName, clientId);
            MSGA4Analytics.Setup(
                configuration,
                clientId,
                new Dictionary<string, object>
                {
                    { "product", product },
                    { "platform", platform },
                    { "app_id", appId },
                    { "product_version", versions.productVersion },
                    { "file_version", versions.fileVersion },
                },
                logger);
            // All the work is synchronous, and the completed task only suits callers that await
            // it.
            return Task.CompletedTask;
        }
    }
}
