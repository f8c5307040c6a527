using Microsoft.Win32;

namespace InstallerCommon.Ui.Utils
{
    public class SubscriptionInfoRegistryReader
    {
        private const string RegistryName = "DisplaySubscriptionInfoOnUninstall";
        private readonly string registryPath;

        public SubscriptionInfoRegistryReader(string productName)
        {
            registryPath = @"Software\Quarefen\" + productName;
        }

        /// <summary>
        /// The user's per-product setting; only a stored 1 asks for the subscription dialog.
        /// </summary>
        public bool GetDisplaySubscriptionInfoOnUninstall()
        {
            return RegistryReader.TryReadRegistry(RegistryHive.CurrentUser, registryPath, RegistryName, out int display, RegistryView.Default) && display == 1;
        }
    }
}
