using System;

namespace InstallerCommon.Ui.Utils
{
    public class X64InstallerOnX86OSDetector
    {
        /// <summary>
        /// True when the installer's platform is x64 and Windows is 32-bit.
        /// </summary>
        public bool Detect(string platform)
        {
            return platform == CommonConstants.X64Platform && !Environment.Is64BitOperatingSystem;
        }
    }
}
