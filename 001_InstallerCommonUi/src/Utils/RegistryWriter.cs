using System;
using Microsoft.Win32;

namespace InstallerCommon.Ui.Utils
{
    public static class RegistryWriter
    {
        /// <summary>
        /// Creates the key when it is missing; false when the write fails.
        /// </summary>
        public static bool TryWriteRegistry(RegistryHive hive, string subKey, string name, string value)
        {
            try
            {
                using (var baseKey = RegistryKey.OpenBaseKey(hive, RegistryView.Default))
                using (var key = baseKey.CreateSubKey(subKey))
                {
                    key.SetValue(name, value);
                    return true;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
