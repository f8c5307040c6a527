/*
 * Platform name strings for the 32-bit x86 and 64-bit x64 targets.
 */
namespace InstallerCommon.Ui
{
    public static class CommonConstants
    {
        public const string X86Platform = "x86";
        public const string X64Platform = "x64";
    }
}
