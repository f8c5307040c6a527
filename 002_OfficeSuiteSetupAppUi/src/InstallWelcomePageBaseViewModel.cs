/*
 * Serves as an abstract base for welcome pages whose InstallCommand runs TryInstall. TryInstall
 * checks free space first and lets the subclass react through HandleSizeOverflow. Next it accepts
 * the EULA, sets Install mode and stops the suite's services. If no listed apps are still running,
 * it writes installer data into the bundle and launches; otherwise it routes to
 * RunningDocumentsPage.
 */
namespace OfficeSuiteSetupApp.Ui
{
    using System.Windows.Input;

    using InstallerCommon.Ui;
    using InstallerCommon.Ui.Utils;

    using Xeam.Base.MVVM;
    using Xeam.VisualInstaller;
    using Xeam.VisualInstaller.Localization;
    using Xeam.VisualInstaller.Status;

    public abstract class InstallWelcomePageBaseViewModel : InstallWelcomePageViewModel
    {
        public InstallWelcomePageBaseViewModel(MainWindowViewModel mainViewModel)
            : base(mainViewModel)
        {
            this.InstallCommand = new RelayCommand(param => this.TryInstall());
        }

        public ICommand InstallCommand { get; }

        protected abstract void HandleSizeOverflow();

        private async void TryInstall()
        {
            // If the size check throws, it counts as no overflow, so installation goes ahead.
            if (this.IsRequiredSizeOverflowed())
            {
                this.HandleSizeOverflow();
                return;
            }

            // EULA acceptance and Install mode are set before the running-apps check, so they stay
            // set even when the user is sent to RunningDocumentsPage.
            EulaAccepter.AcceptEula(this);
            this.MainWindowViewModel.InstallationMode = InstallationMode.Install;

            this.Model.Logger.Log("WelcomePage: Trying to stop office suite service.");
            RunningDocumentsPageViewModel.StopOfficeSuiteServices(this.Model.Logger);

            if (RunningDocumentsPageViewModel.GetRunningApps(this.Model.Logger).Count == 0)
            {
                // The write is awaited, so the bundle variables are in place before
                // LaunchInstallation runs.
                await new InstallerDataToBundle(this.Model.Logger, new Analytics.OfficeSuiteInstallerAnalytics(), InstallerConstants.OfficeSuiteWebDataProdUrl, InstallerConstants.OfficeSuiteWebDataTestUrl)
                          .Write(this.ReadVariableFromBundle, (name, value) => this.WriteVariableToBundle(name, value, false));
                this.LaunchInstallation();

                return;
            }

            // Reached only when apps are still running after the stop attempt.
            this.MainWindowViewModel.PageStateMachine.SetPage("RunningDocumentsPage", "Normal");
        }

        private bool IsRequiredSizeOverflowed()
        {
            try
            {
                return InstallPathHelper.IsRequiredSizeOverflowed(
                    OptionsPageViewModel.InstallPath,
                    OptionsPageViewModel.PackageSize);
            }
            catch (System.Exception e)
            {
                this.Model.Logger.Log(e.Message);
            }

            return false;
        }
    }
}
