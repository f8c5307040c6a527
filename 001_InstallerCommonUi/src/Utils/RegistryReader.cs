using System;
using Microsoft.Win32;
using Xeam.VisualInstaller.Utilities;

namespace InstallerCommon.Ui.Utils
{
    public static class RegistryReader
    {
        public static bool TryReadRegistry(RegistryHive hive, string subKey, string name, out string value)
        {
            return TryReadRegistry(hive, subKey, name, out value, RegistryView.Default);
        }

        public static bool TryReadRegistry(RegistryHive hive, string subKey, string name, out string value, RegistryView view, Logger logger = null)
        {
            return TryRead(hive, subKey, name, out value, view, logger);
        }

        public static bool TryReadRegistry(RegistryHive hive, string subKey, string name, out int value, RegistryView view, Logger logger = null)
        {
            return TryRead(hive, subKey, name, out value, view, logger);
        }

        /// <summary>
        /// False when the key or the value is missing, when the value is of another type, or when the
        /// read throws; the logger, where given, records why.
        /// </summary>
        private static bool TryRead<T>(RegistryHive hive, string subKey, string name, out T value, RegistryView view, Logger logger)
        {
            value = default(T);
            var reason = "missing or of another type";
            try
            {
                using (var baseKey = RegistryKey.OpenBaseKey(hive, view))
                using (var key = baseKey.OpenSubKey(subKey))
                {
                    if (key?.GetValue(name) is T result)
                    {
                        value = result;
                        return true;
                    }
                }
            }
            catch (Exception e)
            {
                reason = e.Message;
            }

            logger?.Log($"Could not read registry value {hive}\\{subKey}\\{name} ({view}): {reason}");
            return false;
        }
    }
}
