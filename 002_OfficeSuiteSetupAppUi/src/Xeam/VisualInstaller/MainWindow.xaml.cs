namespace Xeam.VisualInstaller
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.ComponentModel.Composition;
    using System.Reflection;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media;

    using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
    using Xeam.Base.UI;
    using Xeam.Base.UI.Controls;

    using Application = System.Windows.Application;
    using Brushes = System.Windows.Media.Brushes;
    using CommandLineParser = InstallerCommon.Ui.CommandLineParser;
    using VisualStateChangedEventArgs = System.Windows.VisualStateChangedEventArgs;

    using InstallerCommon.Ui.Analytics;
    using InstallerCommon.Ui.Dialogs;
    using InstallerCommon.Ui.Localization;
    using InstallerCommon.Ui.Utils;
    using Analytic = InstallerCommon.Ui.Analytics;

    using OfficeSuite.TagManager.GoogleAnalytics;
    using OfficeSuiteSetupApp.Ui;
    using OfficeSuiteSetupApp.Ui.Utils;
    using InstallerCommon.Ui;

    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    [Export(typeof(IBootstrapperMainWindow))]
    public partial class MainWindow : ThemedDialog, IBootstrapperMainWindow
    {
        /// <summary>
        /// Pack URI of the message box style, added to the application resources once the
        /// DataContext is set, so message boxes shown after that can use it.
        /// </summary>
        private const string MessageBoxStylePath = "pack://application:,,,/InstallerCommon.Ui;component/Themes/MessageBoxDialogStyle.xaml";
        /// <summary>
        /// Package id handed to PhasesMeasure so the analytics time the actions of this package.
        /// </summary>
        private const string OfficeSuitePackageId = "OfficeSuitePackage";

        /// <summary>
        /// Runs once, before the first MainWindow exists, so the AppContext switch is set before
        /// any HTTP request is made. With the switch false, the operating system chooses the TLS
        /// versions. AppContext switches are read once and then cached, so setting this later may
        /// have no effect.
        /// </summary>
        static MainWindow()
        {
            AppContext.SetSwitch("Switch.System.Net.DontEnableSystemDefaultTlsVersions", false);
        }

        public Window Window => this;

        /// <summary>
        /// Null until the DataContext is a MainWindowViewModel.
        /// </summary>
        public MainWindowViewModel MainViewModel => DataContext as MainWindowViewModel;

        public InstallerCommon.Ui.Localization.ILocalizationReader LocalizationReader { get; private set; }
        public bool IsDotNetVersionLessThan48 { get; private set; }
        /// <summary>
        /// Set by the detect handlers and read in OnClosing to label the cancel analytics event.
        /// </summary>
        public bool IsOldVersionInstalled { get; private set; }
        public bool IsMajorUpgrade { get; private set; }
        /// <summary>
        /// Set when the window sets itself up; the PDF Extra pages read it to decide whether they show.
        /// </summary>
        public bool IsPdfExtraInstalled { get; private set; }

        public DateTime InstallDateTime { get; private set; }
        /// <summary>
        /// Static so a page can record where navigation came from without holding the window;
        /// each page sets it as it is shown.
        /// </summary>
        public static InstallerCommon.Ui.Enums.InstallatorPage NavigatedFrom { get; internal set; }
        /// <summary>
        /// Identifies the <see cref="P:CurrentVisualState"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty CurrentVisualStateProperty = DependencyProperty.Register("CurrentVisualState", typeof(string), typeof(MainWindow), new PropertyMetadata("DefaultState"));

        /// <summary>
        /// MEF creates the exported window through this constructor, since no constructor is marked
        /// for importing.
        /// </summary>
        public MainWindow()
        {
            this.InitializeComponent();
        }

        public MainWindow(Theme theme)
            : base(theme)
        {
            InitializeComponent();
        }

        public Theme Theme
        {
            set => this.SetTheme(value, this.ThemeBase, this.AccentColor, this.AccentContrastColor);
        }

        public ThemeBase ThemeBase { get; set; }

        public Color? AccentColor { get; set; }

        public Color? AccentContrastColor { get; set; }

        /// <summary>
        /// Gets or sets the CurrentVisualState of the control - this exposes the custom visual state common to all pages
        /// </summary>
        /// <value>The state of the current visual.</value>
        public string CurrentVisualState
        {
            get => (string)this.GetValue(CurrentVisualStateProperty);

            set => this.SetValue(CurrentVisualStateProperty, value);
        }

        private ContentPresenter contentPresenter;
        private Button closeButton;
        private Button minimizeButton;
        private Grid rootGrid;

        /// <summary>
        /// Every template part may be missing, so each use is null-checked. The visual state
        /// listener is attached before the first GoToState so that the Splash transition also
        /// updates CurrentVisualState.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // These are the named parts from the control's template that the logic requires
            this.contentPresenter = this.GetTemplateChild("PART_ContentPresenter") as ContentPresenter;
            this.closeButton = this.GetTemplateChild("PART_CloseButton") as Button;
            this.minimizeButton = this.GetTemplateChild("PART_MinimizeButton") as Button;
            this.rootGrid = this.GetTemplateChild("PART_RootGrid") as Grid;

            // How to load the client content
            if (this.contentPresenter != null)
            {
                // Content may have been set before the template existed, when OnContentChanged had
                // no presenter to update.
                this.contentPresenter.Content = this.Content;
            }

            if (this.closeButton != null)
            {
                this.closeButton.Click += this.CloseButton_Click;
            }

            if (this.minimizeButton != null)
            {
                this.minimizeButton.Click += this.MinimizeButton_Click;
            }

            // Must come before GoToState below, otherwise the switch to Splash goes unseen and
            // CurrentVisualState stays "DefaultState".
            this.AttachToVisualStateChanges();

            // Go to the startup state by default
            this.GoToState("Splash", false);
        }

        private void MinimizeButton_Click(object sender, RoutedEventArgs e)
        {
            this.WindowState = WindowState.Minimized;
        }

        /// <summary>
        /// Prefers the current page's own CloseCommand, found by reflection on its view model. The
        /// window closes directly only when no such command exists or anything here throws,
        /// including a missing view model or page.
        /// </summary>
        private void CloseButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                ShowSurveyIfFinishPage();

                var viewModel = this.DataContext as MainWindowViewModel;
                viewModel.Model.Logger.Log("Handle close button");
                var currentPageDataContext = viewModel.CurrentPage.DataContext;
                var closeCommandProperty = currentPageDataContext.GetType().GetProperty("CloseCommand");
                if (closeCommandProperty != null)
                {
                    viewModel.Model.Logger.Log("Close Command property found");
                    var cmdObj = closeCommandProperty.GetValue(currentPageDataContext, null) as ICommand;
                    if (cmdObj != null)
                    {
                        viewModel.Model.Logger.Log("Executing close command");
                        cmdObj.Execute(null);
                        // Returning keeps the window open and leaves closing to the page command.
                        return;
                    }
                }
            }
            catch (Exception)
            {
                // ignore
            }

            this.Close();
        }

        /// <summary>
        /// Keeps the template presenter in step when Content changes after the template was
        /// applied.
        /// </summary>
        protected override void OnContentChanged(object oldContent, object newContent)
        {
            base.OnContentChanged(oldContent, newContent);

            if (this.contentPresenter != null)
            {
                this.contentPresenter.Content = newContent;
            }
        }

        /// <summary>
        /// Does nothing before the template is applied or for a null or empty state name.
        /// </summary>
        internal void GoToState(string state, bool useTransitions = false)
        {
            if (this.rootGrid != null)
            {
                if (!string.IsNullOrEmpty(state))
                {
                    VisualStateManager.GoToElementState(this.rootGrid, state, useTransitions);
                }
            }
        }

        /// <summary>
        /// These pages come before installation starts, so closing from them counts as a cancel on
        /// the initial screen.
        /// </summary>
        private bool ShouldTrackInstallationCanceling(MainWindowViewModel vm)
        {
            return (vm.CurrentPage is InstallWelcomePage) || (vm.CurrentPage is OptionsPage) || (vm.CurrentPage is RunningDocumentsPage);
        }

        /// <summary>
        /// Only the first visual state group of the root grid is tracked. A missing current state
        /// falls back to "DefaultState".
        /// </summary>
        private void AttachToVisualStateChanges()
        {
            VisualStateGroup visualStateGroup;
            // Keep track of the current visualstate
            // Careful: Since you have to apply your style only after the template was applied - it's possible to miss the VisualState loaded event.
            // To capture and initialise those values do not forget to check the template after it has been applied - see OnApplyTemplate
            if (this.rootGrid != null)
            {
                var list = VisualStateManager.GetVisualStateGroups(this.rootGrid);
                if (list != null && list.Count > 0)
                {
                    visualStateGroup = list[0] as VisualStateGroup;
                    if (visualStateGroup != null)
                    {
                        visualStateGroup.CurrentStateChanged +=
                            (se, ev) =>
                            {
                                this.CurrentVisualState = visualStateGroup?.CurrentState?.Name ?? "DefaultState";
                            };
                    }
                }
            }
        }

        private void ShowSurveyIfFinishPage()
        {
            MainWindowViewModel vm = DataContext as MainWindowViewModel;
            if (vm != null)
            {
                (vm.CurrentPage as FinishPage)?.ViewModel.ShowSurvey();
            }
        }

        /// <summary>
        /// Checked in order: the finish page closes without confirmation; the progress page asks
        /// for confirmation after a cancel; pages before install request a cancel and log it; every
        /// other case goes to base.OnClosing.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            var vm = this.DataContext as Xeam.VisualInstaller.MainWindowViewModel;
            if (vm != null)
            {
                if (vm.CurrentPage is FinishPage finishPage)
                {
                    // when user clicks X to close bootstrapper we should show the survey page by default.
                    // requested by OS-10383
                    finishPage.ViewModel.ShowSurvey();
                    vm.RequestCancel(false);
                    // Returning skips base.OnClosing on this path.
                    return;
                }
                
                // Only after a cancel was already requested while the progress page is shown.
                if (vm.Canceled && vm.CurrentPage.DataContext is ProgressPageViewModel)
                {
                    var result = CancelConfirmationDlgPresenter.Show(vm);

                    // MessageBoxResult.No means the user doesn't want to cancel the installation.
                    // We should hide the dialog and resume installation.
                    // If the No button is pressed, e.Cancel should set to true in order to hide the dialog.
                    e.Cancel = result != Xeam.Base.UI.DialogResult.Yes;
                    return;
                }

                // Track custom install canceling.
                if (ShouldTrackInstallationCanceling(vm))
                {
                    // The window closes only if the cancel request is accepted. A refused request
                    // keeps it open and sends no event.
                    e.Cancel = !vm.RequestCancel(true);

                    if (!e.Cancel)
                    {
                        // Stays "new" unless an older version was detected; otherwise the MSI
                        // relation type picks major_upgrade or minor_update.
                        string installationType = "new";

                        if (this.IsOldVersionInstalled)
                            installationType = this.IsMajorUpgrade
                                ? "major_upgrade"
                                : "minor_update";

                        // cancel_screen is always "initial" because only pages before install
                        // reach this branch.
                        MSGA4Analytics.TrackEvent("Installation_status",
                            new Dictionary<string, object>()
                            {
                                {"installation_type", installationType},
                                {"status", "Cancel"},
                                {"cancel_screen", "initial" }
                            });
                    }

                    return;
                }
            }

            base.OnClosing(e);
        }

        /// <summary>
        /// Runs each time DataContext becomes a MainWindowViewModel. Resources.Add throws when the
        /// key already exists, so this setup must happen only once per application.
        /// </summary>
        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            // To guarantee the main window's datacontext is initialised, we add a check here.
            if (e.Property.Name == "DataContext")
            {
                var mainVm = e.NewValue as MainWindowViewModel;

                if (mainVm != null)
                {
                    // Production builds report to the production accounts, the others to the test accounts.
                    var isProduction = BuildChecker.IsProduction(mainVm.ReadVariableFromBundle("BUILDTYPE"));
                    MSAnalytics.Setup(
                        mainVm.Model.Logger,
                        isProduction ? Constants.OfficeSuiteMsAnalyticsProductionAccountId : Constants.OfficeSuiteMsAnalyticsTestAccountId,
                        isProduction ? Constants.OfficeSuiteMsAnalyticsProductionAppName : Constants.OfficeSuiteMsAnalyticsTestAppName,
                        isProduction ? Constants.OfficeSuiteWebAnalyticsProductionAccountId : Constants.OfficeSuiteWebAnalyticsTestAccountId,
                        isProduction ? Constants.OfficeSuiteWebAnalyticsProductionAppName : Constants.OfficeSuiteWebAnalyticsTestAppName);
                    MSAnalytics.Init(new ReferrerProvider().GetReferrer(), null, null);

                    // Notifies about new DetectRelatedMsiPackage. This event is only fired when related packages are detected;
                    // it will not be fired if there are no related packages.
                    // Get relation type from given package event args.
                    mainVm.Bootstrapper.DetectRelatedMsiPackage += Bootstrapper_DetectRelatedMsiPackage;

                    // Notifies about new DetectRelatedBundle
                    mainVm.Bootstrapper.DetectRelatedBundle += BootstrapperDetectRelatedBundle;

                    // Notify about Detect complete, either successful or unsuccessful.
                    mainVm.Bootstrapper.DetectComplete += Bootstrapper_DetectComplete;

                    // Track package action duration
                    var phasesMeasure = new PhasesMeasure(mainVm, OfficeSuitePackageId);

                    // Track the tool's installation analytics.
                    phasesMeasure.Track();

                    // Load localization from official programms
                    LocalizationReader = new InstallerCommon.Ui.Localization.LocalizationReader(mainVm);

                    // Add localization to resources
                    Application.Current.Resources.Add("LocalizationReader", LocalizationReader);
                    

                    // Setting language
                    var language = new LanguageManager(mainVm.Model, mainVm, Constants.OfficeSuite).SetLanguage();

                    // Load Japanese fonts if exists.
                    var fontSelector = new JapaneseFontSelector();
                    // Depends on the language chosen just above, so it must follow SetLanguage.
                    fontSelector.Initialize(language);

                    // Add messagebox style to resources
                    var resourceManager = new ResourceManager();
                    resourceManager.Add(MessageBoxStylePath);

                    // Write Command Line Parameters to installer bundle
                    var commandLineWriter = new CommandLineParser();
                    commandLineWriter.WriteToBundle(mainVm);

                    // Logger
                    Utilities.Logger log = mainVm.Model.Logger;
                    (string productVersion, string fileVersion) productInfo = AppVersion.Get(log);

                    // The callback lets the initializer store its values as bundle variables.
                    var ga4Initializer = new GA4Initializer(
                        Constants.OfficeSuite,
                        "OS-Windows-Wpf",
                        "com.quarefen.windows",
                        productInfo,
                        (name, value) => mainVm.WriteVariableToBundle(name, value, false),
                        new GoogleAnalyticsConfiguration(Constants.GA4AnalyticsProdId, Constants.GA4AnalyticsProdApiSecret),
                        log);

                    // Not awaited, so the rest of the setup does not wait for analytics.
                    ga4Initializer.InitAsync();

                    // Computed once here; FinishPageCustomViewModel reads it to choose the finish
                    // title.
                    IsDotNetVersionLessThan48 = new DotNetVersion48Detector().IsDotNetVersionLessThan48();

                    InstallDateTime = new InstallDateTimeReader().GetInstallDateTime();

                    IsPdfExtraInstalled = new OldPdfExtraDetector().Detect();
                }
            }

            base.OnPropertyChanged(e);
        }
        private void Bootstrapper_DetectRelatedMsiPackage(object sender, DetectRelatedMsiPackageEventArgs e)
        {
            // Each related package overwrites the value, so the last one detected wins. It stays
            // false when no related package is found.
            IsMajorUpgrade = (e.Operation == RelatedOperation.MajorUpgrade);
        }

        private void Bootstrapper_DetectComplete(object sender, DetectCompleteEventArgs e)
        {
            // Invoke runs the check on the UI thread and holds the detect callback until the check
            // finishes.
            Dispatcher.Invoke(() =>
            {
                if (MainViewModel.StatusInfo.BurnAction == LaunchAction.Install)
                {
                    // Only check detection complete on install mode
                    DetectX64InstallerRunningOnX86OperatingSystem();
                }
            });
        }

        /// <summary>
        /// Only upgrades or updates of an installed bundle are handled; other relations are
        /// ignored.
        /// </summary>
        private void BootstrapperDetectRelatedBundle(object sender, DetectRelatedBundleEventArgs e)
        {
            // If the operation is upgrade or minor upgrade, then it's top level installation.
            // Otherwise it's detection what has been already installed
            if (e.Operation == RelatedOperation.MajorUpgrade || e.Operation == RelatedOperation.MinorUpdate)
            {
                OldPdfExtraDetector detector = new OldPdfExtraDetector();
                IsOldVersionInstalled = !detector.Detect();

                // BeginInvoke queues the mixed-platform check on the UI thread without holding the
                // detect callback.
                Dispatcher.BeginInvoke(new Action(() =>
                {
                    var platform = MainViewModel.ReadVariableFromBundle("PLATFORM");
                    var installerMixedPlatforms = new InstallerMixedPlatforms();
                    installerMixedPlatforms.TerminateIfMixedPlatforms(platform, Constants.OfficeSuite, "OfficeSuiteSetupMessage", Constants.OfficeSuite, MainViewModel);
                                
                }));
            }
        }
        /// <summary>
        /// Called only in install mode. If the detector reports a mismatch for the bundle PLATFORM
        /// value, a message is shown and setup terminates.
        /// </summary>
        private void DetectX64InstallerRunningOnX86OperatingSystem()
        {
            X64InstallerOnX86OSDetector x64OnX86OSDetector = new X64InstallerOnX86OSDetector();
            string platform = MainViewModel.ReadVariableFromBundle("PLATFORM");
            if (x64OnX86OSDetector.Detect(platform))
            {
                InstallerTerminator.ShowMessageAndTerminate(MainViewModel, Constants.OfficeSuite,
                                                            "X64InstallNotAllowedOnX86OS", "OfficeSuiteSetupMessage");
            }
        }
    }
}
