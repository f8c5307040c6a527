/*
 * A WPF page, exported as an IBootstrapperPage, that is shown only when OldPdfExtraDetector finds
 * an older installation. Initialize builds and binds a new view model on each call. The page
 * passes silent and passive queries to that view model, so those calls need Initialize to have run
 * first. Before it is shown, the page switches the main window to its Maintenance visual state and
 * records itself in NavigatedFrom.
 */
using InstallerCommon.Ui.Utils;
using System.Windows;
using System.Windows.Controls;
using Xeam.VisualInstaller;
using InstallerCommon.Ui.Enums;

namespace OfficeSuiteSetupApp.Ui
{
    [System.ComponentModel.Composition.Export(typeof(IBootstrapperPage))]
    public partial class PdfExtraUpdateRequiredPage : UserControl, IBootstrapperPage
    {
        private PdfExtraUpdateRequiredPageViewModel viewModel;

        public PdfExtraUpdateRequiredPage()
        {
            InitializeComponent();
        }

        public string PageName
        {
            get
            {
                return "PdfExtraUpdateRequiredPage";
            }
        }

        public string LocalizedPageNameId
        {
            get
            {
                return "PdfExtraUpdateRequiredPageName";
            }
        }

        public string LocalizedPageName
        {
            get;
            set;
        }

        public bool AddToProcessStepBar
        {
            get;
            set;
        }

        public FrameworkElement Page
        {
            get
            {
                return this;
            }
        }
        public void Initialize(MainWindowViewModel mainViewModel)
        {
            viewModel = new PdfExtraUpdateRequiredPageViewModel(mainViewModel);
            DataContext = viewModel;
        }

        public bool OnPassiveInstall()
        {
            return viewModel.OnPassiveMode();
        }

        public bool OnSilentInstall()
        {
            return viewModel.OnSilentMode();
        }

        public bool OnBeforeShowPage()
        {
            // Detection runs again on each show; when nothing is found, the method returns false
            // and changes no state.
            if (new OldPdfExtraDetector().Detect())
            {
                var mainWindow = viewModel.MainWindowViewModel.MainWindow as MainWindow;
                mainWindow.GoToState("Maintenance", false);
                MainWindow.NavigatedFrom = InstallatorPage.PdfExtraUpdateRequiredPage;
                return true;
            }
            return false;
        }
    }
}
