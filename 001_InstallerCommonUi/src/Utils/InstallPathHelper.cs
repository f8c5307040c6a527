using System.IO;

namespace InstallerCommon.Ui.Utils
{
    public static class InstallPathHelper
    {
        /// <summary>
        /// True when the drive of the path has less free space than size bytes. Throws when the path
        /// names no drive.
        /// </summary>
        public static bool IsRequiredSizeOverflowed(string path, ulong size)
        {
            var drive = new DriveInfo(Path.GetPathRoot(path));
            return (ulong)drive.AvailableFreeSpace < size;
        }
    }
}
