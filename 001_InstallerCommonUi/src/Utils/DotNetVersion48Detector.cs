using Microsoft.Win32;

namespace InstallerCommon.Ui.Utils
{
    public class DotNetVersion48Detector
    {
        /// <summary>
        /// The lowest release number of .NET Framework 4.8.
        /// </summary>
        private const int DotNet48Release = 528040;

        /// <summary>
        /// True when the installed .NET Framework 4 release is below 4.8's, or none is recorded.
        /// </summary>
        public bool IsDotNetVersionLessThan48()
        {
            if (!RegistryReader.TryReadRegistry(RegistryHive.LocalMachine, @"SOFTWARE\Microsoft\NET Framework Setup\NDP\v4\Full", "Release", out int release, RegistryView.Registry64))
            {
                return true;
            }

            return release < DotNet48Release;
        }
    }
}
