// Stand-in for the bootstrapper UI framework (namespaces Xeam.*) that hosts this plug-in inside WiX Burn.
// It is not rebuilt: only the members the project calls, with the least behaviour that lets its code run.
namespace Xeam.VisualInstaller.Status
{
    /// <summary>
    /// Three modes under two naming schemes: Installation and Normal are Install, Remove is
    /// Uninstall, Maintenance is Repair, so every check agrees whichever name it uses.
    /// </summary>
    public enum InstallationMode
    {
        Install = 0,
        Uninstall = 1,
        Repair = 2,
        Installation = Install,
        Normal = Install,
        Remove = Uninstall,
        Maintenance = Repair,
    }
}
