// Stand-in for the bootstrapper UI framework (namespaces Xeam.*) that hosts this plug-in inside WiX Burn.
// It is not rebuilt: only the members the project calls, with the least behaviour that lets its code run.
using System;
using System.IO;
using System.Linq;

namespace Xeam.VisualInstaller
{
    /// <summary>
    /// Checks the folders the setup writes to. The stand-in checks only that each is a well-formed
    /// absolute path; the free space is the project's own check (InstallPathHelper).
    /// </summary>
    public class DiskSpaceCalculator
    {
        public DiskSpaceCalculator(MainWindowViewModel mainWindowViewModel)
        {
        }

        public bool Validate(string installDir, string programFilesDir, string commonFilesDir, string systemDir, string tempDir)
        {
            return new[] { installDir, programFilesDir, commonFilesDir, systemDir, tempDir }.All(IsValidPath);
        }

        internal static bool IsValidPath(string path)
        {
            try
            {
                return Path.IsPathRooted(path) && Path.GetFullPath(path) != null;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public class DiskSpace
        {
            public ulong TotalSize { get; set; }
        }
    }
}
