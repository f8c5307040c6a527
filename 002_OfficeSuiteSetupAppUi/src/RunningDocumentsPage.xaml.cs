using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls;
using InstallerCommon.Ui.Enums;
using Xeam.VisualInstaller;

namespace OfficeSuiteSetupApp.Ui
{
    [Export(typeof(IBootstrapperPage))]
    public partial class RunningDocumentsPage : UserControl, IBootstrapperPage
    {
        private RunningDocumentsPageViewModel _model;

        public RunningDocumentsPage()
        {
            InitializeComponent();
        }

        public string PageName => "RunningDocumentsPage";
        public string LocalizedPageNameId => "RunningDocumentsPageName";
        public string LocalizedPageName { get; set; }
        public bool AddToProcessStepBar { get; set; }

        public FrameworkElement Page => this;

        public void Initialize(MainWindowViewModel mainViewModel)
        {
            if (_model == null)
            {
                _model = new RunningDocumentsPageViewModel(mainViewModel);
            }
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

        /// <summary>
        /// Records this page for the progress page's transition before the apps are listed, since an
        /// empty list carries on at once.
        /// </summary>
        public bool OnBeforeShowPage()
        {
            MainWindow.NavigatedFrom = InstallatorPage.RunningDocuments;
            _model.Refresh();
            return true;
        }
    }
}
