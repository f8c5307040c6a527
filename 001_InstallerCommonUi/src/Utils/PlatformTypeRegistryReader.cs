using Microsoft.Win32;

namespace InstallerCommon.Ui.Utils
{
    public class PlatformTypeRegistryReader
    {
        private const string RegistryName = "Platform";
        private readonly string registryPath;

        public PlatformTypeRegistryReader(string productName)
        {
            registryPath = @"Software\Quarefen\" + productName;
        }

        /// <summary>
        /// "x86" or "x64" as the installed edition recorded it; null when the product is not installed.
        /// </summary>
        public string GetPlatformType()
        {
            if (!RegistryReader.TryReadRegistry(RegistryHive.LocalMachine, registryPath, RegistryName, out string platform, RegistryView.Registry64))
            {
                RegistryReader.TryReadRegistry(RegistryHive.LocalMachine, registryPath, RegistryName, out platform, RegistryView.Registry32);
            }

            return platform;
        }
    }
}
