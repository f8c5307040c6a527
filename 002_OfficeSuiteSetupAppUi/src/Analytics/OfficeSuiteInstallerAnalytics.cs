using System;
using System.Collections.Generic;
using InstallerCommon.Ui.Analytics;
using Xeam.VisualInstaller.Status;

namespace OfficeSuiteSetupApp.Ui.Analytics
{
    public class OfficeSuiteInstallerAnalytics : CommonInstallerAnalytics
    {
        public static void TrackClickOnModuleIcons()
        {
            MSAnalytics.TrackEvent("ClickOnModuleIcons");
        }

        public override void TrackPermileReceivedFromWeb()
        {
            MSAnalytics.TrackEvent("PermileReceivedFromWeb");
        }

        public override void TrackPermileGenerated()
        {
            MSAnalytics.TrackEvent("PermileGenerated");
        }

        /// <summary>
        /// On a 64-bit system only "x64" and "x86" are reported; any other platform string sends
        /// nothing. On a 32-bit system the 32-bit event is sent whatever platform says.
        /// </summary>
        public void TrackPlatform(string platform)
        {
            if (Environment.Is64BitOperatingSystem)
            {
                if (platform == "x64")
                {
                    MSAnalytics.TrackEvent("Install 64bit OfficeSuite", "64bit Operating System");
                }
                else if (platform == "x86")
                {
                    MSAnalytics.TrackEvent("Install 32bit OfficeSuite", "64bit Operating System");
                }
            }
            else
            {
                MSAnalytics.TrackEvent("Install 32bit OfficeSuite", "32bit Operating System");
            }
        }

        public static void TrackModuleStartFromShortcut(string moduleName)
        {
            MSAnalytics.TrackEvent(
                "ModuleStartedFromShortcut",
                "AppInstaller",
                new Dictionary<Dimension, string>
                {
                    { Dimension.MODULE, moduleName }
                }
            );
        }

        /// <summary>
        /// The language argument is not attached to the event, so only the fact of a change is
        /// recorded.
        /// </summary>
        public static void TrackInstallerLanguageChange(string language)
        {
            MSAnalytics.TrackEvent("ChangeLanguage");
        }

        public static void TrackClickOnSettingsIcon()
        {
            MSAnalytics.TrackEvent("ClickOnSettings");
        }

        public static void TrackInstallOfficeSuiteOverPdf()
        {
            MSAnalytics.TrackEvent("InstallOfficeSuiteOverPdfExtra");
        }

        public static void TrackNewerVersionAvailable()
        {
            MSAnalytics.TrackEvent("PdfExtraNewerVersionAvailable");
        }

        public static void TrackDownloadButtonClicked()
        {
            MSAnalytics.TrackEvent("DownloadButtonClicked");
        }

        public static void TrackInstallationFinish()
        {
            MSAnalytics.TrackEvent("InstallationFinishedSuccessfully");
        }

        public static void TrackInstallationStart()
        {
            MSAnalytics.TrackEvent("StartInstallation");
        }

        public static void TrackInstallationCancel(InstallationMode installationMode)
        {
            MSAnalytics.TrackEvent(GetEventName(installationMode));
        }

        /// <summary>
        /// The error code goes into the InstallationError dimension unchanged; null or empty codes
        /// are passed on as given.
        /// </summary>
        public static void TrackInstallationFailed(string errorCode)
        {
            MSAnalytics.TrackEvent(
                "InstallationFailed",
                "AppInstaller",
                new Dictionary<Dimension, string>
                {
                    { Dimension.ERROR_CODE, errorCode }
                }
            );
        }

        public static void TrackRepairFinish()
        {
            MSAnalytics.TrackEvent("RepairFinished");
        }

        /// <summary>
        /// The lifetime is sent as a culture-formatted string under the LifetimeInDays dimension.
        /// </summary>
        public static void TrackUninstallationFinish(int lifetimeInDays)
        {
            MSAnalytics.TrackEvent(
                "UninstallFinished",
                "AppInstaller",
                new Dictionary<Dimension, string>
                {
                    {Dimension.NUM_DAYS, lifetimeInDays.ToString()}
                }
            );
        }

        public static void TrackDesktopShortcutsUnchecked()
        {
            // The event name ends with a trailing space, and it is sent exactly as written.
            MSAnalytics.TrackEvent("CreateDesktopShortcutsUnchecked ");
        }

        /// <summary>
        /// Appends " - No" to the cancel event name, so declining in the confirmation dialog during
        /// repair reports as "RepairCanceled - No", separate from the plain cancel event.
        /// </summary>
        public static void TrackInstallationCancelInConfirmationDialog(InstallationMode installationMode)
        {
            MSAnalytics.TrackEvent(GetEventName(installationMode) + " - No");
        }

        /// <summary>
        /// Web events share the "app.install" category and the same Windows info label; only the
        /// action differs between start, canceled and successful.
        /// </summary>
        public static void TrackWebInstallationStart()
        {
            MSAnalytics.TrackWebEvent("start", "app.install", GetWindowsInfoLabel());
        }

        public static void TrackWebInstallationCancel()
        {
            MSAnalytics.TrackWebEvent("canceled", "app.install", GetWindowsInfoLabel());
        }

        public static void TrackWebInstallationFinish()
        {
            MSAnalytics.TrackWebEvent("successful", "app.install", GetWindowsInfoLabel());
        }

        /// <summary>
        /// Maps the mode to the base cancel event name; any mode other than Uninstall or Repair,
        /// including future ones, reports as InstallationCanceled.
        /// </summary>
        private static string GetEventName(InstallationMode installationMode)
        {
            switch (installationMode)
            {
                case InstallationMode.Uninstall:
                    return "UninstallCanceled";
                case InstallationMode.Repair:
                    return "RepairCanceled";
                default:
                    return "InstallationCanceled";
            }
        }
    }
}
