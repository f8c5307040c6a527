// Stand-in for the bootstrapper UI framework (namespaces Xeam.*) that hosts this plug-in inside WiX Burn.
// It is not rebuilt: only the members the project calls, with the least behaviour that lets its code run.
using System.Windows.Controls;

namespace Xeam.Base.UI.Controls
{
    /// <summary>
    /// Shows the page the framework navigated to: its content follows CurrentPage of the window's
    /// MainWindowViewModel.
    /// </summary>
    public class PageTransitionControl : ContentControl
    {
        public PageTransitionControl()
        {
            SetBinding(ContentProperty, "CurrentPage");
        }
    }
}
