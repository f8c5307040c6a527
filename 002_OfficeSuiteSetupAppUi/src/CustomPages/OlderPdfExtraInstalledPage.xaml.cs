/*
 * A page that is shown only when the main window reports that PdfExtra is installed. Initialize
 * must run first, because it creates the view model that the silent, passive and before-show calls
 * all use. When OnBeforeShowPage finds the product installed, it switches the window to the
 * "Maintenance" state, records this page in the static MainWindow.NavigatedFrom and sends an
 * analytics event. Silent and passive installs defer to the view model, which returns true for
 * both.
 */
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls;
using InstallerCommon.Ui.Enums;
using OfficeSuiteSetupApp.Ui.Analytics;
using Xeam.VisualInstaller;

namespace OfficeSuiteSetupApp.Ui.CustomPages
{
    [Export(typeof(IBootstrapperPage))]
    public partial class OlderPdfExtraInstalledPage : UserControl, IBootstrapperPage
    {
        private OlderPdfExtraInstalledPageViewModel _model;
        
        public OlderPdfExtraInstalledPage()
        {
            InitializeComponent();
        }

        public string PageName => "OlderPdfExtraInstalled";
        public string LocalizedPageNameId => "PdfExtraInstalledName";
        public string LocalizedPageName { get; set; }
        public bool AddToProcessStepBar { get; set; }

        public FrameworkElement Page => this;

        public void Initialize(MainWindowViewModel mainViewModel)
        {
            // Creates the view model and sets it as DataContext, so the XAML bindings resolve
            // against it.
            _model = new OlderPdfExtraInstalledPageViewModel(mainViewModel);

            DataContext = _model;
        }

        public bool OnSilentInstall()
        {
            return _model.OnSilentMode();
        }

        public bool OnPassiveInstall()
        {
            return _model.OnPassiveMode();
        }
        
        public bool OnBeforeShowPage()
        {
            // A direct cast, so it throws InvalidCastException if the main window is of another
            // type.
            var mainWindow = (MainWindow)_model.MainWindowViewModel.MainWindow;

            if (!mainWindow.IsPdfExtraInstalled)
            {
                // Returning false keeps the page from being shown.
                return false;
            }

            mainWindow.GoToState("Maintenance", false);
            
            // NavigatedFrom is static and shared by all pages, so the last page that sets it wins.
            MainWindow.NavigatedFrom = InstallatorPage.OlderExtraIsInstalled;
            
            OfficeSuiteInstallerAnalytics.TrackInstallOfficeSuiteOverPdf();

            return true;
        }
    }
}
