/*
 * Reports installer user actions and lifecycle events to MSAnalytics, mostly through static
 * methods that callers invoke without an instance, plus instance overrides of the
 * CommonInstallerAnalytics hooks and an instance platform report. Most methods send a single
 * action name. Some also attach a category and a Dimension dictionary holding one value.
 * Cancellation events, both direct and from the confirmation dialog, share the mode-to-name
 * mapping in GetEventName. Web installation events go through TrackWebEvent instead, each labelled
 * with GetWindowsInfoLabel.
 */
using System;
using System.Collections.Generic;
using InstallerCommon.Ui;
using InstallerCommon.Ui.Analytics;
using Xeam.VisualInstaller.Status;

namespace OfficeSuiteSetupApp.Ui.Analytics
{
    public class OfficeSuiteInstallerAnalytics : CommonInstallerAnalytics
    {
        public static void TrackClickOnModuleIcons()
        {
            MSAnalytics.TrackEvent(MSAnalytics.ACTION_CLICK_ON_MODULE_ICONS);
        }

        /// <summary>
        /// Overrides of base-class hooks, so these two are reached through an instance rather than
        /// statically.
        /// </summary>
        public override void TrackPermileReceivedFromWeb()
        {
            MSAnalytics.TrackEvent(MSAnalytics.ACTION_PERMILE_RECEIVED);
        }

        public override void TrackPermileGenerated()
        {
            MSAnalytics.TrackEvent(MSAnalytics.ACTION_PERMILE_GENERATED);
        }

        /// <summary>
        /// On a 64-bit OS the event depends on the platform string matched against CommonConstants,
        /// and any other value sends nothing. On a 32-bit OS the argument is ignored and a 32-bit
        /// install is always reported. Example: a 64-bit OS with X86Platform sends the 32-bit
        /// install action under the 64-bit OS category.
        /// </summary>
        public void TrackPlatform(string platform)
        {
            if (Environment.Is64BitOperatingSystem)
            {
                if (platform == CommonConstants.X64Platform)
                {
                    MSAnalytics.TrackEvent(MSAnalytics.ACTION_OFFICESUITE_INSTALL_64_BIT, MSAnalytics.CATEGORY_64_BIT_OPERATING_SYSTEM);
                }
                else if (platform == CommonConstants.X86Platform)
                {
                    MSAnalytics.TrackEvent(MSAnalytics.ACTION_OFFICESUITE_INSTALL_32_BIT, MSAnalytics.CATEGORY_64_BIT_OPERATING_SYSTEM);
                }
            }
            else
            {
                MSAnalytics.TrackEvent(MSAnalytics.ACTION_OFFICESUITE_INSTALL_32_BIT, MSAnalytics.CATEGORY_32_BIT_OPERATING_SYSTEM);
            }
        }

        /// <summary>
        /// The module name is sent unchanged as the MODULE dimension under the app installer
        /// category.
        /// </summary>
        public static void TrackModuleStartFromShortcut(string moduleName)
        {
            MSAnalytics.TrackEvent(
                MSAnalytics.ACTION_MODULE_STARTED_FROM_SHORTCUT,
                MSAnalytics.CATEGORY_APP_INSTALLER,
                new Dictionary<Dimension, string>
                {
                    { Dimension.MODULE, moduleName }
                }
            );
        }

        public static void TrackInstallerLanguageChange(string language)
        {
            MSAnalytics.TrackEvent(MSAnalytics.ACTION_CHANGE_LANGUAGE);
        }

        public static void TrackClickOnSettingsIcon()
        {
            MSAnalytics.TrackEvent(MSAnalytics.ACTION_CLICK_ON_SETTINGS_ICON);
        }

        /// <summary>
        /// These two send literal event names instead of MSAnalytics constants.
        /// </summary>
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
            MSAnalytics.TrackEvent(MSAnalytics.ACTION_DOWNLOAD_BUTTON_CLICKED);
        }

        public static void TrackInstallationFinish()
        {
            MSAnalytics.TrackEvent(MSAnalytics.ACTION_INSTALLATION_FINISHED);
        }

        public static void TrackInstallationStart()
        {
            MSAnalytics.TrackEvent(MSAnalytics.ACTION_INSTALLATION_START);
        }

        /// <summary>
        /// The action name depends on the mode being cancelled; see GetEventName.
        /// </summary>
        public static void TrackInstallationCancel(InstallationMode installationMode)
        {
            MSAnalytics.TrackEvent(GetEventName(installationMode));
        }

        /// <summary>
        /// The error code string is passed through unchanged as the ERROR_CODE dimension.
        /// </summary>
        public static void TrackInstallationFailed(string errorCode)
        {
            MSAnalytics.TrackEvent(
                MSAnalytics.ACTION_INSTALLATION_FAILED,
                MSAnalytics.CATEGORY_APP_INSTALLER,
                new Dictionary<Dimension, string>
                {
                    { Dimension.ERROR_CODE, errorCode }
                }
            );
        }

        public static void TrackRepairFinish()
        {
            MSAnalytics.TrackEvent(MSAnalytics.ACTION_REPAIR_FINISHED);
        }

        /// <summary>
        /// The day count is sent as text through int.ToString, so 42 becomes "42" under NUM_DAYS.
        /// </summary>
        public static void TrackUninstallationFinish(int lifetimeInDays)
        {
            MSAnalytics.TrackEvent(
                MSAnalytics.ACTION_UNINSTALL_FINISHED,
                MSAnalytics.CATEGORY_APP_INSTALLER,
                new Dictionary<Dimension, string>
                {
                    {Dimension.NUM_DAYS, lifetimeInDays.ToString()}
                }
            );
        }

        public static void TrackDesktopShortcutsUnchecked()
        {
            MSAnalytics.TrackEvent(MSAnalytics.ACTION_DESKTOP_SHORTCUTS_UNCHECKED);
        }

        /// <summary>
        /// Appends " - No" to the name TrackInstallationCancel would send for the same mode, so
        /// declining in the confirmation dialog is counted as a separate event. For example, Repair
        /// sends the repair-cancelled name followed by " - No".
        /// </summary>
        public static void TrackInstallationCancelInConfirmationDialog(InstallationMode installationMode)
        {
            MSAnalytics.TrackEvent(GetEventName(installationMode) + " - No");
        }

        /// <summary>
        /// The three web events differ only in their action, and all use the APP_INSTALL category
        /// with the Windows info label.
        /// </summary>
        public static void TrackWebInstallationStart()
        {
            MSAnalytics.TrackWebEvent(MSAnalytics.ACTION_START, MSAnalytics.CATEGORY_APP_INSTALL, GetWindowsInfoLabel());
        }

        public static void TrackWebInstallationCancel()
        {
            MSAnalytics.TrackWebEvent(MSAnalytics.ACTION_CANCELED, MSAnalytics.CATEGORY_APP_INSTALL, GetWindowsInfoLabel());
        }

        public static void TrackWebInstallationFinish()
        {
            MSAnalytics.TrackWebEvent(MSAnalytics.ACTION_SUCCESSFUL, MSAnalytics.CATEGORY_APP_INSTALL, GetWindowsInfoLabel());
        }

        /// <summary>
        /// Only Uninstall and Repair have their own names. Every other mode falls through to the
        /// installation-cancel name.
        /// </summary>
        private static string GetEventName(InstallationMode installationMode)
        {
            switch (installationMode)
            {
                case InstallationMode.Uninstall:
                    return MSAnalytics.ACTION_UNINSTALL_CANCELED;
                case InstallationMode.Repair:
                    return MSAnalytics.ACTION_REPAIR_CANCELED;
                default:
                    return MSAnalytics.ACTION_INSTALLATION_CANCEL;
            }
        }
    }
}
