using Microsoft.Win32;
using Xeam.VisualInstaller.Utilities;

namespace InstallerCommon.Ui.Utils
{
    /// <summary>
    /// The device's manufacturer and model as the BIOS reports them to Windows; empty when they
    /// cannot be read, which is logged.
    /// </summary>
    public static class DeviceInfo
    {
        private const string BiosRegistryPath = @"HARDWARE\DESCRIPTION\System\BIOS";

        public static string GetManufacturer(Logger logger)
        {
            return ReadBiosValue("SystemManufacturer", logger);
        }

        public static string GetModel(Logger logger)
        {
            return ReadBiosValue("SystemProductName", logger);
        }

        private static string ReadBiosValue(string name, Logger logger)
        {
            RegistryReader.TryReadRegistry(RegistryHive.LocalMachine, BiosRegistryPath, name, out string value, RegistryView.Registry64, logger);
            return value ?? string.Empty;
        }
    }
}
