using Microsoft.Win32;

namespace InstallerCommon.Ui.Utils
{
    public class DeviceIdReader
    {
        /// <summary>
        /// The device id is the machine GUID Windows keeps for the device.
        /// </summary>
        public bool TryReadDeviceId(out string deviceId)
        {
            return RegistryReader.TryReadRegistry(RegistryHive.LocalMachine, @"SOFTWARE\Microsoft\Cryptography", "MachineGuid", out deviceId, RegistryView.Registry64);
        }
    }
}
