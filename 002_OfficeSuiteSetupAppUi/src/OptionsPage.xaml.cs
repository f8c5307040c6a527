/*
 * A WPF page, exported as an IBootstrapperPage, that shows the install options and binds to the
 * OptionsPageViewModel taken from InstallWelcomePage.OptionsPageInit instead of building its own.
 * It passes silent and passive queries to that shared view model. It also records itself in
 * MainWindow.NavigatedFrom so the next page can tell where navigation came from. Its click handler
 * stops the services and then moves the page state machine either to Progress or to
 * RunningDocumentsPage.
 */
using System.Windows;
using System.Windows.Controls;
using Xeam.VisualInstaller;
using InstallerCommon.Ui;
using InstallerCommon.Ui.Enums;

namespace OfficeSuiteSetupApp.Ui
{
    [System.ComponentModel.Composition.Export(typeof(IBootstrapperPage))]
    public partial class OptionsPage : UserControl, IBootstrapperPage
    {
        /// <summary>
        /// Set only on the first Initialize call; every later call binds the same instance again.
        /// </summary>
        private OptionsPageViewModel _model;

        public OptionsPage()
        {
            InitializeComponent();
        }

        public string PageName
        {
            get
            {
                return "OptionsPage";
            }
        }

        public string LocalizedPageNameId
        {
            get
            {
                return "OptionsPageName";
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
            if (_model == null)
            {
                _model = InstallWelcomePage.OptionsPageInit;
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
        public bool OnBeforeShowPage()
        {
            // The cast yields null when the window is not a MainWindow; the transition is then
            // skipped, but NavigatedFrom is still updated below.
            var win = _model.MainWindowViewModel.MainWindow as MainWindow;
            if (win != null)
            {
                // NavigatedFrom must be read here, before it is overwritten with this page, or the
                // welcome-to-options transition could never be detected.
                if (MainWindow.NavigatedFrom == InstallatorPage.InstallWelcomePage)
                {
                    win.GoToState("WelcomeToOptions", false);
                }
            }
            MainWindow.NavigatedFrom = InstallatorPage.OptionsPage;
            return true;
        }

        private void InstallButton_Click(object sender, RoutedEventArgs e)
        {
            _model.Model.Logger.Log("WelcomePage: Trying to stop office suite service.");
            RunningDocumentsPageViewModel.StopOfficeSuiteServices(_model.Model.Logger);

            // Services are stopped first so that only applications still running afterwards are
            // counted; if any remain, the user goes to RunningDocumentsPage instead of starting
            // the install.
            if (RunningDocumentsPageViewModel.GetRunningApps(_model.Model.Logger).Count == 0)
            {
                // The page is switched to Progress before LaunchInstallation runs.
                _model.MainWindowViewModel.PageStateMachine.SetPage("Progress", "Normal");
                _model.LaunchInstallation();
            }
            else
            {
                _model.MainWindowViewModel.PageStateMachine.SetPage("RunningDocumentsPage", "Normal");
            }
        }
    }
}
