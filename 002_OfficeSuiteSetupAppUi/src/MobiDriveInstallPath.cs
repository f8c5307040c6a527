namespace OfficeSuiteSetupApp.Ui
{
    using InstallerCommon.Ui.Utils;
    using Microsoft.Win32;

    /// <summary>
    /// Office Suite registry settings.
    /// </summary>
    public class MobiDriveInstallPath
    {
        /// <summary>
        /// Registry path.
        /// </summary>
        private static readonly string RegistryPath = @"Software\Quarefen\MobiDrive";

        /// <summary>
        /// Gets the key name.
        /// </summary>
        private const string RegistryName = "InstallLocation";

        /// <summary>
        /// Gets the install path.
        /// </summary>
        /// <returns>Return the install path.</returns>
        public static string Get(Xeam.VisualInstaller.Utilities.Logger logger)
        {
            // The 64-bit registry view is tried first, and the 32-bit view only if that read
            // fails. If both fail, the result is whatever the second read wrote.
            if (!RegistryReader.TryReadRegistry(RegistryHive.LocalMachine, RegistryPath, RegistryName, out string result, RegistryView.Registry64, logger))
            {
                RegistryReader.TryReadRegistry(RegistryHive.LocalMachine, RegistryPath, RegistryName, out result, RegistryView.Registry32, logger);
            }

            return result;
        }
    }
}
