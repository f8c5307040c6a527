using System;
using Microsoft.Win32;

namespace InstallerCommon.Ui.Utils
{
    public class InstallDateTimeReader
    {
        /// <summary>
        /// When Windows was installed (UTC), which Windows keeps as seconds since 1970; DateTime.MinValue
        /// when it is not recorded.
        /// </summary>
        public DateTime GetInstallDateTime()
        {
            if (!RegistryReader.TryReadRegistry(RegistryHive.LocalMachine, @"SOFTWARE\Microsoft\Windows NT\CurrentVersion", "InstallDate", out int seconds, RegistryView.Registry64))
            {
                return DateTime.MinValue;
            }

            return DateTimeOffset.FromUnixTimeSeconds((uint)seconds).UtcDateTime;
        }
    }
}
