/*
 * Static front for two analytics accounts: a main one, fed by TrackEvent with Dimension keys, and
 * a web one, fed by TrackWebEvent with WebDimension keys. Setup must run first to create both
 * clients. Init then stores the referrer and A/B test group and starts both clients with the
 * library's assembly version, and the web client also gets the caller's client id. Each tracked
 * event gets the stored referrer and test group added as custom dimensions when they are not
 * blank.
 */
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Reflection;
using Xeam.VisualInstaller.Utilities;

namespace InstallerCommon.Ui.Analytics
{
    public static class MSAnalytics
    {
        public const string CATEGORY_APP_INSTALLER = "AppInstaller";
        public const string CATEGORY_PDF_INSTALLER = "PdfInstaller";
        public const string CATEGORY_INSTALLER = "Installer";
        public const string CATEGORY_32_BIT_OPERATING_SYSTEM = "32bit Operating System";
        public const string CATEGORY_64_BIT_OPERATING_SYSTEM = "64bit Operating System";
        public const string CATEGORY_APP_INSTALL = "app.install";
        public const string CATEGORY_APP_UNINSTALL = "app.uninstall";
        public const string CATEGORY_TIME_MEASUREMENT = "Installer Time Measurement";

        public const string ACTION_CLICK_ON_SETTINGS_ICON = "ClickOnSettings";
        public const string ACTION_MODULE_STARTED_FROM_SHORTCUT = "ModuleStartedFromShortcut";
        public const string ACTION_CHANGE_LANGUAGE = "ChangeLanguage";
        public const string ACTION_CLICK_ON_MODULE_ICONS = "ClickOnModuleIcons";
        public const string ACTION_INSTALLATION_FINISHED = "InstallationFinishedSuccessfully";
        public const string ACTION_INSTALLATION_START = "StartInstallation";
        public const string ACTION_INSTALLATION_CANCEL = "InstallationCanceled";
        public const string ACTION_INSTALLATION_FAILED = "InstallationFailed";
        public const string ACTION_INSTALL_PROGRESS_CANCELLED = "InstallProgressCanceled";
        public const string ACTION_UPDATE_PROGRESS_CANCELLED = "UpdateProgressCanceled";
        public const string ACTION_DESKTOP_SHORTCUTS_UNCHECKED = "CreateDesktopShortcutsUnchecked ";
        public const string ACTION_REPAIR_FINISHED = "RepairFinished";
        public const string ACTION_UNINSTALL_FINISHED = "UninstallFinished";
        public const string ACTION_UNINSTALL_CANCELED = "UninstallCanceled";
        public const string ACTION_REPAIR_CANCELED = "RepairCanceled";
        public const string ACTION_DOWNLOAD_BUTTON_CLICKED = "DownloadButtonClicked";
        public const string ACTION_OFFICESUITE_INSTALL_32_BIT = "Install 32bit OfficeSuite";
        public const string ACTION_OFFICESUITE_INSTALL_64_BIT = "Install 64bit OfficeSuite";
        public const string ACTION_START = "start";
        public const string ACTION_CANCELED = "canceled";
        public const string ACTION_SUCCESSFUL = "successful";
        public const string ACTION_UNINSTALL = "uninstall";
        public const string ACTION_REPAIR = "repair";
        public const string ACTION_UPDATE = "update";
        public const string ACTION_LAUNCH_PDF_EXTRA = "launch pdf extra";
        public const string ACTION_LAUNCH = "launch";
        public const string ACTION_PERMILE_RECEIVED = "PermileReceivedFromWeb";
        public const string ACTION_PERMILE_GENERATED = "PermileGenerated";
        public const string ACTION_INSTALL_MD_OVER_OLD_OS = "InstallMDOverOldOfficeSuite";
        public const string ACTION_CONFIRM_UNINSTALL_VIEW = "ConfirmUninstall.View";
        public const string ACTION_CONFIRM_UNINSTALL_LINK = "ConfirmUninstall.Link";
        public const string ACTION_MSI_DOWNLOADED = "MSI Downloaded";
        public const string ACTION_MSI_CACHED = "MSI Cached";
        public const string ACTION_MSI_EXECUTED_ON_INSTALL = "MSI Executed (Install)";
        public const string ACTION_INSTALL_PACKAGES_COMPLETED_ON_INSTALL = "Install Packages Completed (Install)";
        public const string ACTION_MSI_EXECUTED_ON_UPDATE = "MSI Executed (Update)";
        public const string ACTION_INSTALL_PACKAGES_COMPLETED_ON_UPDATE = "Install Packages Completed (Update)";

        public const string LABEL_LAUNCH = "launch";
        public const string LABEL_CANCELLED = "cancelled";
        public const string LABEL_PRIVACY_POLICY = "privacy policy";
        public const string LABEL_TERMS_OF_USE = "terms of use";
        public const string LABEL_SUCCESS = "success";
        public const string LABEL_SETTING = "setting";
        public const string LABEL_NO_SHORTCUT = "no-shortcut";
        public const string LABEL_LANGUAGE_CHANGE = "language-change.{0}.{1}";
        public const string LABEL_FAILED_WITH_CODE = "failed with code";
        public const string LABEL_CHANGE_INSTALL_FOLDER = "change-installation-folder";
        public const string LABEL_INSTALL_MD_OVER_OLD_OS_VIEW = "InstallMDOverOldOfficeSuite.view";
        public const string LABEL_INSTALL_MD_OVER_OLD_OS_UPDATE_CLICKED = "InstallMDOverOldOfficeSuite.UpdateOSButtonClicked";
        public const string LABEL_INSTALL_MD_OVER_OLD_OS_CLOSE_CLICKED = "InstallMDOverOldOfficeSuite.CloseButtonClicked";

        /// <summary>
        /// Used only to report Init failures; it may be null, which the null-conditional call
        /// tolerates.
        /// </summary>
        private static Logger _logger;
        /// <summary>
        /// Set by Init; a null or whitespace value means the dimension is not added to events.
        /// </summary>
        private static string referrer = null;
        private static string abTestGroup = null;
        /// <summary>
        /// Null until Setup runs; TrackEvent and TrackWebEvent use these directly, so Setup is a
        /// precondition for tracking.
        /// </summary>
        private static GoogleAnalytics msAnalytics;
        private static GoogleAnalytics webAnalytics;
        /// <summary>
        /// Checked only by Init; set once Setup has created both clients.
        /// </summary>
        private static bool isSetupFinished = false;

        public static void Setup(Logger logger, string msAnalyticsAccountId, string msAnalyticsAppName, string webAnalyticsAccountId, string webAnalyticsAppName)
        {
            _logger = logger;
            // Each client gets its own session and queue storage names, so the two accounts keep
            // separate state.
            msAnalytics = new GoogleAnalytics(msAnalyticsAccountId, msAnalyticsAppName, "CSharpAnalytics-MeasurementSession", "CSharpAnalytics-MeasurementQueue");
            webAnalytics = new GoogleAnalytics(webAnalyticsAccountId, webAnalyticsAppName, "CSharpAnalytics-MeasurementSession-Web", "CSharpAnalytics-MeasurementQueue-Web");
            isSetupFinished = true;
        }

        /// <summary>
        /// Throws when Setup has not run; any later failure, such as a version lookup or client
        /// start error, is logged with its stack trace and swallowed.
        /// </summary>
        public static void Init(string referrerValue, string clientId, string abTestGroupValue)
        {
            if (!isSetupFinished)
            {
                throw new Exception("Setup should be called before Init method.");
            }

            try
            {
                // Referrer and test group are stored before anything that can throw, so they are
                // kept even if starting the clients fails.
                referrer = referrerValue;
                abTestGroup = abTestGroupValue;
                var applicationVersion = GetApplicationVersion();
                msAnalytics.Init(applicationVersion);
                // Only the web client is tied to the caller's client id; the main one starts
                // without it.
                webAnalytics.Init(applicationVersion, clientId);
            }
            catch (Exception e)
            {
                var message = string.Format("Could not initialize MS Analytics. Error: {0}", e.StackTrace);
                _logger?.Log(message);
            }
        }

        /// <summary>
        /// When the caller passes a dictionary, that same instance gets the referrer and test-group
        /// entries, so this call changes it.
        /// </summary>
        public static void TrackEvent(string action, string category = CATEGORY_APP_INSTALLER, Dictionary<Dimension, string> custom = null, string label = null, int? value = null, bool nonInteraction = false)
        {
            // Dictionary.Add throws if the caller's dictionary already holds REFERRER or
            // AB_TEST_GROUP and the stored value is not blank; that exception reaches the caller,
            // because it happens before the exception-swallowing send.
            AddReferrer(ref custom);
            AddAbTestGroup(ref custom);
            msAnalytics.TrackEvent(action, category, label, custom, value, nonInteraction);
        }

        public static void TrackWebEvent(string action, string category, string label = null, Dictionary<WebDimension, string> custom = null, int? value = null, bool nonInteraction = false)
        {
            AddWebReferrer(ref custom);
            AddWebAbTestGroup(ref custom);
            webAnalytics.TrackEvent(action, category, label, custom, value, nonInteraction);
        }

        /// <summary>
        /// ref lets EnsureCustomDimension replace a null dictionary with a new one, which
        /// TrackEvent then passes on.
        /// </summary>
        private static void AddReferrer(ref Dictionary<Dimension, string> custom)
        {
            if (!string.IsNullOrWhiteSpace(referrer))
            {
                EnsureCustomDimension(ref custom);
                custom.Add(Dimension.REFERRER, referrer);
            }
        }

        private static void AddWebReferrer(ref Dictionary<WebDimension, string> custom)
        {
            if (!string.IsNullOrWhiteSpace(referrer))
            {
                EnsureCustomDimension(ref custom);
                custom.Add(WebDimension.REFERRER, referrer);
            }
        }

        /// <summary>
        /// Creates an empty dictionary only when none was given, so the caller's existing entries
        /// are kept.
        /// </summary>
        private static void EnsureCustomDimension<T>(ref Dictionary<T, string> custom) where T : Enum
        {
            if (custom == null)
            {
                custom = new Dictionary<T, string>();
            }
        }

        private static void AddAbTestGroup(ref Dictionary<Dimension, string> custom)
        {
            if (!string.IsNullOrWhiteSpace(abTestGroup))
            {
                EnsureCustomDimension(ref custom);
                custom.Add(Dimension.AB_TEST_GROUP, abTestGroup);
            }
        }

        private static void AddWebAbTestGroup(ref Dictionary<WebDimension, string> custom)
        {
            if (!string.IsNullOrWhiteSpace(abTestGroup))
            {
                EnsureCustomDimension(ref custom);
                custom.Add(WebDimension.AB_TEST_GROUP, abTestGroup);
            }
        }

        /// <summary>
        /// GetExecutingAssembly is the assembly holding this class, so the version reported is this
        /// library's and not necessarily the running program's.
        /// </summary>
        private static string GetApplicationVersion()
        {
            return Assembly.GetExecutingAssembly().GetName().Version.ToString();
        }
    }
}
