namespace OfficeSuiteSetupApp.Ui
{
    using InstallerCommon.Ui.Utils;
    using Microsoft.Win32;
    using Assert = System.Diagnostics.Debug;


    /// <summary>
    /// Office Suite registry settings.
    /// </summary>
    public class OfficeSuiteMigrateFromOldOS
    {
        /// <summary>
        /// Gets the key name.
        /// </summary>
        private const string RegistryName = "MigrateFromOldOS";

        /// <summary>
        /// Registry path.
        /// </summary>
        private static readonly string RegistryPath = @"Software\Quarefen\OfficeSuite";

        /// <summary>
        /// Gets the migrate-from-old-version flag.
        /// </summary>
        /// <returns>Return the flag value, or 0 when it is not set.</returns>
        public static int Get()
        {
            // This is a per-user HKCU value, read from the 64-bit view first and then the 32-bit
            // view.
            if (!RegistryReader.TryReadRegistry(RegistryHive.CurrentUser, RegistryPath, RegistryName, out int result, RegistryView.Registry64, null))
            {
                if (!RegistryReader.TryReadRegistry(RegistryHive.CurrentUser, RegistryPath, RegistryName, out result, RegistryView.Registry32, null))
                {
                    // Both reads failed. A missing value therefore returns 0, which callers cannot
                    // tell apart from a stored 0.
                    result = 0;
                }
            }

            return result;
        }
    }
}
