namespace OfficeSuiteSetupApp.Ui
{
    using InstallerCommon.Ui.Utils;
    using Microsoft.Win32;

    /// <summary>
    /// Office Suite registry settings.
    /// </summary>
    public class OfficeSuiteInstallPath
    {
        /// <summary>
        /// Registry path.
        /// </summary>
        private static readonly string RegistryPath = @"Software\Quarefen\OfficeSuite";

        /// <summary>
        /// Gets the key name.
        /// </summary>
        private const string RegistryName = "InstallLocation";

        /// <summary>
        /// Gets the install path.
        /// </summary>
        /// <returns>Return the install path.</returns>
        public static string Get()
        {
            // This reads HKLM using the 64-bit view first, then the 32-bit view, and passes no
            // logger. If both reads fail, the result comes from the failed 32-bit read.
            if (!RegistryReader.TryReadRegistry(RegistryHive.LocalMachine, RegistryPath, RegistryName, out string result, RegistryView.Registry64, null))
            {
                RegistryReader.TryReadRegistry(RegistryHive.LocalMachine, RegistryPath, RegistryName, out result, RegistryView.Registry32, null);
            }

            return result;
        }
    }
}
