/*
 * Provides the page shown after a failed run, exported as an IBootstrapperPage. Initialize builds
 * a new FinishErrorPageCustomViewModel on every call. When that model has no error message,
 * Initialize takes one from the package that produced the final result. OnBeforeShowPage switches
 * MainWindow to the Common visual state and records FinishError in the static NavigatedFrom. The
 * silent and passive queries are forwarded to the model.
 */
namespace OfficeSuiteSetupApp.Ui
{
    using System;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media.Animation;

    using Xeam.VisualInstaller;

    using Application = System.Windows.Application;
    using Button = System.Windows.Controls.Button;
    using CheckBox = System.Windows.Controls.CheckBox;
    using MessageBox = System.Windows.MessageBox;
    using Path = System.IO.Path;
    using Window = System.Windows.Window;
    using InstallerCommon.Ui.ViewModels;

    /// <summary>
    /// Interaction logic for FinishErrorPage
    /// </summary>
    [Export(typeof(IBootstrapperPage))]
    [SuppressMessage("ReSharper", "InconsistentNaming")]
    public partial class FinishErrorPage : UserControl, IBootstrapperPage
    {
        private FinishErrorPageCustomViewModel _model;
        public string PageName => "FinishError";
        public string LocalizedPageNameId => "FinishPageName";
        public string LocalizedPageName { get; set; }
        public bool AddToProcessStepBar { get; set; }
        public FrameworkElement Page => this;

        public FinishErrorPage()
        {
            this.InitializeComponent();
        }

        public void Initialize(MainWindowViewModel mainViewModel)
        {
            // Each call replaces the earlier model, unlike EULAPage, which reuses its view model.
            _model = new FinishErrorPageCustomViewModel(mainViewModel, Constants.OfficeSuite);

            // This fallback runs only when the model has no message and a final-result package id
            // exists; for example, display name "Core" and error "Disk full" become "Core" and
            // "Disk full" on two lines.
            if (string.IsNullOrEmpty(_model.ErrorMessage) && !string.IsNullOrEmpty(mainViewModel.StatusInfo.FinalResult.PackageId))
            {
                var package = mainViewModel.StatusInfo.GetPackageById(mainViewModel.StatusInfo.FinalResult.PackageId);

                // If the package or its install result is missing, or the error is empty,
                // ErrorMessage stays empty.
                if (package != null && package.InstallResult != null && !string.IsNullOrEmpty(package.InstallResult.ErrorMessage))
                {
                    _model.ErrorMessage = $"{package.DisplayName}{Environment.NewLine}{package.InstallResult.ErrorMessage}";
                }
            }

            this.DataContext = this._model;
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
            // The visual state changes only when the host window is this installer's MainWindow.
            if (this._model.MainWindowViewModel.MainWindow is MainWindow mainWindow)
            {
                mainWindow.GoToState("Common");
            }

            // This is static, so it is set even when the visual state change was skipped.
            MainWindow.NavigatedFrom = InstallerCommon.Ui.Enums.InstallatorPage.FinishError;
            return true;
        }
    }
}
