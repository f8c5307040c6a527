/*
 * Sets the finish page's title and subtitle from localized strings, depending on whether the run
 * was canceled and on the installation mode, or on the .NET 4.8 flag read from MainWindow. It also
 * offers actions that other code calls: starting an updater, starting a launcher with the saved
 * installer language for a post-install survey, opening an uninstall survey address, and starting
 * a drive executable after a migration from an old OS. FinalizeUninstallationCommand runs the
 * uninstall survey and then the base CloseCommand. Most of the launch failures are logged rather
 * than thrown.
 */
using Xeam.Base.MVVM;
using Xeam.VisualInstaller;
using Xeam.VisualInstaller.Localization;
using Xeam.VisualInstaller.Status;
using System.Diagnostics;
using System.IO;
using System.Windows.Input;
using LanguageRegistryStore = InstallerCommon.Ui.Localization.LanguageRegistryStore;
using Path = System.IO.Path;

namespace OfficeSuiteSetupApp.Ui
{
    public class FinishPageCustomViewModel : FinishPageViewModel
    {
        /// <summary>
        /// Placeholders are {0} for manufacturer, {1} for model and {2} for culture name;
        /// EscapeUrlParam escapes each one before formatting.
        /// </summary>
        private const string SurveyAddressWithParams = "https://www.setup-vendor.example/survey/uninstall?manufacturer={0}&model={1}&lang={2}";
        private const string SilentArgument = "/silent";
        /// <summary>
        /// {0} is the language code saved in the registry, or empty when none is saved; for
        /// example, "de" gives "/survey /language=de".
        /// </summary>
        private const string SurveyAfterInstallArgument = "/survey /language={0}";
        private RelayCommand _finalizeUninstallationCommand;

        public FinishPageCustomViewModel(MainWindowViewModel mainViewModel) : base(mainViewModel)
        {
            // When the run was canceled, only Install sets a title; Uninstall and Repair set only
            // a subtitle, and any other mode leaves both unchanged.
            if (mainViewModel.Canceled)
            {
                if (InstallationMode == InstallationMode.Install)
                {
                    this.Title = this.LocalizationReader.GetString("FinishPage_CancelledText");
                    this.Subtitle = this.LocalizationReader.GetString("InstallationCanceledText");
                }
                else if(InstallationMode == InstallationMode.Uninstall)
                {
                    this.Subtitle = this.LocalizationReader.GetString("UninstallationCanceledText");
                }
                else if (InstallationMode == InstallationMode.Repair)
                {
                    this.Subtitle = this.LocalizationReader.GetString("RepairCanceledFinishText");
                }
            }
            else
            {
                // The host window must be MainWindow, because the cast result is dereferenced on
                // the next line without a null check.
                MainWindow mainWindow = mainViewModel.MainWindow as MainWindow;
                // MainWindow sets this flag when its DataContext is assigned, and it is copied
                // here once.
                WasDotNetVersionLessThan48 = mainWindow.IsDotNetVersionLessThan48;

                if (WasDotNetVersionLessThan48)
                {
                    this.Title = this.LocalizationReader.GetString("AlmostThereMessage");
                }
                else
                {
                    this.Title = this.LocalizationReader.GetString("FinishPage_TitleInstallComplete");
                }

                this.Subtitle = this.LocalizationReader.GetString("FinishPage_SubtitleInstallComplete");
            }

            // This runs on both branches, so FinalizeUninstallationCommand is set for every
            // instance once construction finishes.
            InitCommands();
        }

        public ICommand FinalizeUninstallationCommand
        {
            get
            {
                return _finalizeUninstallationCommand;
            }
        }

        public bool WasDotNetVersionLessThan48 { get; private set; }

        internal void StartAutoUpdater()
        {
            try
            {
                // The path is built by concatenating a backslash; any exception, such as a missing
                // file, is logged and not rethrown.
                Process.Start(OfficeSuiteInstallPath.Get() + "\\QuareFenUpdate.exe");
            }
            catch (System.Exception)
            {
                Model.Logger.Log("Failed to start AutoUpdater.");
            }
        }

        internal void ShowSurveyAfterInstallation()
        {
            try
            {
                var installedDir = OfficeSuiteInstallPath.Get();
                var installerLanguage = GetInstallerLanguage();
                Process.Start($"{installedDir}\\ApplicationLauncher.exe", string.Format(SurveyAfterInstallArgument, installerLanguage));
            }
            catch (System.Exception)
            {
                Model.Logger.Log("Failed to start ApplicationLauncher.");
            }
        }

        private string GetInstallerLanguage()
        {
            // Reads the language stored under the OfficeSuite key; when nothing is stored it
            // returns empty, which gives "/language=" with no value.
            var languageStore = new LanguageRegistryStore(Constants.OfficeSuite);
            if (languageStore.TryReadLanguage(out var savedLanguageCode))
            {
                return savedLanguageCode;
            }

            return string.Empty;
        }

        internal void ShowSurvey()
        {
            // Only an uninstall that was not canceled opens the survey; installs, repairs and
            // canceled uninstalls do nothing.
            if (InstallationMode == InstallationMode.Uninstall && !MainWindowViewModel.Canceled)
            {
                var manufacturer = InstallerCommon.Ui.Utils.DeviceInfo.GetManufacturer(Model.Logger);
                var model = InstallerCommon.Ui.Utils.DeviceInfo.GetModel(Model.Logger);
                var language = GetCurrentLanguage();
                // Unlike the other launches, this call has no try/catch, so a failure to start
                // reaches the caller.
                System.Diagnostics.Process.Start(string.Format(SurveyAddressWithParams,
                                                                                EscapeUrlParam(manufacturer),
                                                                                EscapeUrlParam(model),
                                                                                EscapeUrlParam(language)));
            }

        }        

        internal void StartMobiDriveOnUpdateFromOldOS()
        {
            try
            {
                // Acts only when the migration marker reads exactly 1; any other value skips the
                // launch.
                if(OfficeSuiteMigrateFromOldOS.Get() == 1)
                {
                    var installDir = MobiDriveInstallPath.Get(Model.Logger);
                    var mobiDrivePath = System.IO.Path.Combine(installDir, Constants.MobiDriveExe);
                    Process.Start(mobiDrivePath, Constants.SilentArgument);
                }
            }
            catch (System.Exception ex)
            {
                // Exceptions from reading the install path or starting the process are logged in
                // full and not rethrown.
                Model.Logger.Log($"Error starting MobiDrive: {ex}");
            }
        }

        private string GetCurrentLanguage()
        {
            // Gives a culture name such as "en-US", taken from the main view model's reader rather
            // than the registry store that GetInstallerLanguage reads.
            return MainWindowViewModel.LocalizationReader.Culture.Name;
        }

        private void FinalizeUninstallation()
        {
            // The survey opens first, then the base view model's close command runs.
            ShowSurvey();
            CloseCommand.Execute(null);
        }

        private string EscapeUrlParam(string param)
        {
            try
            {
                // EscapeDataString throws on null; the catch below turns that into an empty
                // parameter, so a missing manufacturer or model still yields a well-formed
                // address.
                return System.Uri.EscapeDataString(param);
            }
            catch
            {
                Model.Logger.Log($"Failed to escape survey parameter '{param}'.");
            }

            return string.Empty;
        }

        private void InitCommands()
        {
            _finalizeUninstallationCommand = new RelayCommand(param => FinalizeUninstallation());
        }
    }
}
