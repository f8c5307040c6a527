// Stand-in for the bootstrapper UI framework (namespaces Xeam.*) that hosts this plug-in inside WiX Burn.
// It is not rebuilt: only the members the project calls, with the least behaviour that lets its code run.
using System.Windows;

namespace Xeam.VisualInstaller
{
    /// <summary>
    /// The plug-in's main window, exported through MEF.
    /// </summary>
    public interface IBootstrapperMainWindow
    {
        Window Window { get; }
    }

    /// <summary>
    /// A page of the plug-in, exported through MEF. The framework initializes a page each time it
    /// navigates to it, then shows it when OnBeforeShowPage returns true.
    /// </summary>
    public interface IBootstrapperPage
    {
        string PageName { get; }

        string LocalizedPageNameId { get; }

        string LocalizedPageName { get; set; }

        bool AddToProcessStepBar { get; set; }

        FrameworkElement Page { get; }

        void Initialize(MainWindowViewModel mainViewModel);

        bool OnSilentInstall();

        bool OnPassiveInstall();

        bool OnBeforeShowPage();
    }
}
