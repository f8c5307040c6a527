using Microsoft.Win32;

namespace InstallerCommon.Ui.Utils
{
    public class WindowsVersionReader
    {
        /// <summary>
        /// The Windows 10 release id, e.g. 1607; 0 where Windows records none.
        /// </summary>
        public int GetWindowsVersion()
        {
            RegistryReader.TryReadRegistry(RegistryHive.LocalMachine, @"SOFTWARE\Microsoft\Windows NT\CurrentVersion", "ReleaseId", out string releaseId, RegistryView.Registry64);
            int.TryParse(releaseId, out int version);
            return version;
        }
    }
}
