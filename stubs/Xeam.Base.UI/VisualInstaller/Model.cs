// Stand-in for the bootstrapper UI framework (namespaces Xeam.*) that hosts this plug-in inside WiX Burn.
// It is not rebuilt: only the members the project calls, with the least behaviour that lets its code run.
using System.Windows.Media;
using Xeam.Base.UI;
using Xeam.VisualInstaller.Utilities;

namespace Xeam.VisualInstaller
{
    /// <summary>
    /// The framework's settings for this setup. The stand-in's theme has no accent colours, and it
    /// holds no WPF type in a field, so it loads without WPF.
    /// </summary>
    public class Model
    {
        public Model(Logger logger)
        {
            Logger = logger;
        }

        public Logger Logger { get; }

        public global::Xeam.VisualInstaller.Configuration.BootstrapperConfiguration Configuration { get; } = new global::Xeam.VisualInstaller.Configuration.BootstrapperConfiguration();

        public ThemeBase ThemeBase { get; set; }

        public Color? AccentColor => null;

        public Color? AccentContrastColor => null;
    }
}

namespace Xeam.VisualInstaller.Configuration
{
    public class BootstrapperConfiguration
    {
        public UiConfiguration UI { get; } = new UiConfiguration();
    }

    public class UiConfiguration
    {
        public string DefaultSystemCulture { get; set; } = string.Empty;

        public PagesConfiguration Pages { get; } = new PagesConfiguration();
    }

    public class PagesConfiguration
    {
        public InstallWelcomePageConfiguration InstallWelcome { get; } = new InstallWelcomePageConfiguration();
    }

    public class InstallWelcomePageConfiguration
    {
        public bool ShowInstallDirSelection { get; set; } = true;
    }
}
