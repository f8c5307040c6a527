/*
 * Ends the installer when the platform recorded for an installed product differs from the
 * installer's own platform. The installed platform is read from the registry through
 * PlatformTypeRegistryReader. A blank or missing value counts as x86.
 */
using InstallerCommon.Ui.Utils;
using Xeam.VisualInstaller;

namespace InstallerCommon.Ui
{
    public class InstallerMixedPlatforms
    {
        public void TerminateIfMixedPlatforms(string installerPlatform, string installedAppName, string installerName, string productName, MainWindowViewModel mainVm)
        {
            string installedAppPlatform = GetInstalledPlatform(productName);
            if (installedAppPlatform != installerPlatform)
            {
                // The message key follows the installed platform: X32WarningMessage when it is x86
                // and X64WarningMessage for any other value. installerName is passed on as the
                // localization key for the title.
                if (installedAppPlatform == CommonConstants.X86Platform)
                {
                    InstallerTerminator.ShowMessageAndTerminate(mainVm, installedAppName, "X32WarningMessage", installerName);
                }
                else
                {
                    InstallerTerminator.ShowMessageAndTerminate(mainVm, installedAppName, "X64WarningMessage", installerName);
                }
            }
        }

        private string GetInstalledPlatform(string productName)
        {
            var platformTypeReader = new PlatformTypeRegistryReader(productName);
            var installedAppPlatform = platformTypeReader.GetPlatformType();
            installedAppPlatform = string.IsNullOrWhiteSpace(installedAppPlatform) ? CommonConstants.X86Platform : installedAppPlatform;
            return installedAppPlatform;
        }
    }
}
