/*
 * A splash page that always agrees to be shown. When its Loaded handler runs, it starts a
 * one-second DispatcherTimer. The first tick stops and detaches the timer, sets NavigatedFrom to
 * SplashScreen and asks the view model for the next page. Because DispatcherTimer ticks on the UI
 * dispatcher, the navigation runs on the UI thread.
 */
using System;
using InstallerCommon.Ui.Enums;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using System.ComponentModel.Composition;
using Xeam.VisualInstaller;

namespace OfficeSuiteSetupApp.Ui.Splash
{
    [Export(typeof(IBootstrapperPage))]
    public partial class SplashPage : UserControl, IBootstrapperPage
    {
        private SplashPageViewModel _model;
        private DispatcherTimer _splashScreenTimer;
        /// <summary>
        /// The delay in whole seconds. It becomes the timer interval through TimeSpan.FromSeconds.
        /// </summary>
        private readonly int SplashPageTimeInSeconds = 1;

        public SplashPage()
        {
            InitializeComponent();
        }

        public string PageName => "SplashPage";
        public string LocalizedPageNameId => "SplashPageName";
        public string LocalizedPageName { get; set; }
        public bool AddToProcessStepBar { get; set; }

        public FrameworkElement Page => this;

        public void Initialize(MainWindowViewModel mainViewModel)
        {
            _model = new SplashPageViewModel(mainViewModel);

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
            return true;
        }

        private void SplashPageLoaded(object sender, RoutedEventArgs e)
        {
            StartTimer();
        }

        private void StartTimer()
        {
            // Loaded can fire again when the control re-enters the visual tree. Stopping and
            // detaching the old timer keeps a second tick from calling NextPage twice.
            if (_splashScreenTimer != null)
            {
                _splashScreenTimer.Stop();
                _splashScreenTimer.Tick -= SplashScreenTimerElapsed;
            }

            // A new timer per load means a reload restarts the full one-second wait.
            _splashScreenTimer = new DispatcherTimer();
            _splashScreenTimer.Interval = TimeSpan.FromSeconds(SplashPageTimeInSeconds);
            _splashScreenTimer.Tick += SplashScreenTimerElapsed;
            _splashScreenTimer.Start();
        }

        private void SplashScreenTimerElapsed(object sender, EventArgs e)
        {
            // Stops after the first tick, so each load advances exactly one page.
            _splashScreenTimer.Stop();
            _splashScreenTimer.Tick -= SplashScreenTimerElapsed;
            // Set before NextPage so that the next page's code sees the splash screen as its
            // origin.
            MainWindow.NavigatedFrom = InstallatorPage.SplashScreen;
            _model.NextPage();
        }
    }
}
