using InstallerCommon.Ui;

namespace OfficeSuiteSetupApp.Ui
{
    using System;
    using System.ComponentModel.Composition;
    using System.Windows;
    using System.Windows.Controls;
    using InstallerCommon.Ui.Enums;
    using Xeam.VisualInstaller;
    using Status = Xeam.VisualInstaller.Status;

    /// <summary>
    /// Interaction logic for ProgressPage.xaml
    /// </summary>
    [Export(typeof(IBootstrapperPage))]
    public partial class ProgressPage : UserControl, IBootstrapperPage
    {
        /// <summary>
        /// Set only by Initialize. OnBeforeShowPage and the mode handlers dereference it, so
        /// Initialize must run first.
        /// </summary>
        private ProgressPageCustomViewModel _model;

        /// <summary>
        /// Initializes a new instance of the <see cref="ProgressPage"/> class.
        /// </summary>
        public ProgressPage()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Gets the page name.
        /// </summary>
        public string PageName
        {
            get
            {
                return "Progress";
            }
        }

        /// <summary>
        /// Gets or sets the pages' localized name ID.
        /// </summary>
        public string LocalizedPageNameId
        {
            get
            {
                return "ProgressPageName";
            }
        }

        /// <summary>
        /// Gets or sets the pages's localized name.
        /// </summary>
        public string LocalizedPageName { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether or not to include the page in the process step bar.
        /// </summary>
        public bool AddToProcessStepBar { get; set; }

        /// <summary>
        /// Gets the page that should be shown in the data context region when the page is shown.
        /// </summary>
        public FrameworkElement Page
        {
            get
            {
                return this;
            }
        }

        /// <summary>
        /// This method instantiates the page's view model and assigns it to the page's view.
        /// </summary>
        /// <param name="mainViewModel">The main view model of the app.</param>
        public void Initialize(MainWindowViewModel mainViewModel)
        {
            this._model = new ProgressPageCustomViewModel(mainViewModel);
            this.DataContext = this._model;
        }

        /// <summary>
        /// This method is called when the page is loaded in silent mode.
        /// </summary>
        /// <returns>True in case the page has handled the event; otherwise, false.</returns>
        public bool OnSilentInstall()
        {
            return this._model.OnSilentMode();
        }

        /// <summary>
        /// This method is called when the page is loaded in passive mode.
        /// </summary>
        /// <returns>True in case the page has handled the event; otherwise, false.</returns>
        public bool OnPassiveInstall()
        {
            return this._model.OnPassiveMode();
        }

        /// <summary>
        /// This method is called before the page is shown.
        /// </summary>
        /// <returns>True in case the page is ready to be shown; otherwise, false.</returns>
        public bool OnBeforeShowPage()
        {
            // The animations run only when the host window is the concrete MainWindow.
            // NavigatedFrom is still updated below either way.
            if (this._model.MainWindowViewModel.MainWindow is MainWindow mainWindow)
            {
                // The animation depends on the previous page. Any page not listed here gets no
                // transition state.
                switch (MainWindow.NavigatedFrom)
                {
                    case InstallatorPage.OptionsPage:
                        mainWindow.GoToState("OptionsToProgress", false);
                        break;
                    case InstallatorPage.RunningDocuments:
                        // Coming from RunningDocuments, the animation plays only for Install.
                        // Repair and uninstall show progress without it.
                        if (this._model.InstallationMode == Status.InstallationMode.Install)
                        {
                            mainWindow.GoToState("RunningToProgress", false);
                        }

                        break;
                    case InstallatorPage.InstallWelcomePage:
                        mainWindow.GoToState("WelcomeToProgress", false);
                        break;
                }
            }

            // This must stay after the switch, which reads the previous page. Uninstall mode
            // records Uninstall instead of Progress.
            MainWindow.NavigatedFrom = this._model.InstallationMode == Status.InstallationMode.Uninstall ? InstallatorPage.Uninstall : InstallatorPage.Progress;

            // The page is always reported ready, whatever the window type or previous page.
            return true;
        }
    }
}
