// Stand-in for the bootstrapper UI framework (namespaces Xeam.*) that hosts this plug-in inside WiX Burn.
// It is not rebuilt: only the members the project calls, with the least behaviour that lets its code run.
using System.Collections.Generic;
using System.Linq;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;

namespace Xeam.VisualInstaller
{
    /// <summary>
    /// What Burn reported: the action it was launched with, the bundle's packages and the package the
    /// run ended on.
    /// </summary>
    public class StatusInfo
    {
        public LaunchAction BurnAction { get; set; }

        public List<Package> Packages { get; } = new List<Package>();

        public FinalResult FinalResult { get; } = new FinalResult();

        public Package GetPackageById(string packageId)
        {
            return Packages.FirstOrDefault(package => package.PackageId == packageId);
        }
    }

    public class FinalResult
    {
        public string PackageId { get; set; }
    }

    public class Package
    {
        public string PackageId { get; set; }

        public string DisplayName { get; set; }

        public PackageState InitialState { get; set; }

        public ulong PackageSize { get; set; }

        public RequiredInstallSize RequiredInstallSize { get; } = new RequiredInstallSize();

        public InstallResult InstallResult { get; set; }
    }

    public class RequiredInstallSize
    {
        public ulong TotalMaxSize { get; set; }
    }

    public class InstallResult
    {
        public string ErrorMessage { get; set; }
    }
}
