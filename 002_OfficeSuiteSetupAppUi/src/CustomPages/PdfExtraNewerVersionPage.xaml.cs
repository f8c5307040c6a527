/*
 * A page that is shown only when PdfExtra is installed and the main window does not flag an old
 * version. In that case, OnBeforeShowPage switches the window to the "Common" state, records this
 * page as NavigatedFrom and tracks that a newer version is available. Initialize must run before
 * any other member, because every member reads _model.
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
    public partial class PdfExtraNewerVersionPage : UserControl, IBootstrapperPage
    {
        private PdfExtraNewerVersionPageViewModel _model;

        public PdfExtraNewerVersionPage()
        {
            InitializeComponent();
        }

        public string PageName => "PdfExtraNewerVersion";
        public string LocalizedPageNameId => "PdfExtraNewerVersionName";
        public string LocalizedPageName { get; set; }
        public bool AddToProcessStepBar { get; set; }

        public FrameworkElement Page => this;

        public void Initialize(MainWindowViewModel mainViewModel)
        {
            _model = new PdfExtraNewerVersionPageViewModel(mainViewModel);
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
            var window = _model.MainWindowViewModel.MainWindow as MainWindow;
            // Example: installed and not old gives true, so the page shows. Installed and old
            // gives false, so the page is skipped.
            bool isUpdateAvailable = window.IsPdfExtraInstalled && !window.IsOldVersionInstalled;
            
            // isUpdateAvailable already requires IsPdfExtraInstalled, so this test equals
            // !isUpdateAvailable alone.
            if (!window.IsPdfExtraInstalled || !isUpdateAvailable)
            {
                return false;
            }

            // Uses "Common", whereas the older-version page uses "Maintenance".
            window.GoToState("Common", false);
            
            MainWindow.NavigatedFrom = InstallatorPage.PdfExtraNewerVersion;

            OfficeSuiteInstallerAnalytics.TrackNewerVersionAvailable();

            return true;
        }
    }
}
