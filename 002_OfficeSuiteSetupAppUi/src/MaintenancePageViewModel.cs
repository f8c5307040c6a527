/*
 * View model for the maintenance page that turns the user's repair or uninstall choice into a
 * bootstrapper action. Both paths log an analytics event, stop the suite's services and set the
 * main window's installation mode. If no suite apps are running, they plan the launch action at
 * once. Otherwise they store the chosen step in RunningDocumentsPageViewModel.NextStep and move to
 * the next page. Uninstall first passes through SubscriptionInfoDialogPresenter, which is given
 * UninstallCore as the way to go on.
 */
using InstallerCommon.Ui.Analytics;
using InstallerCommon.Ui.Dialogs;
using InstallerCommon.Ui.Enums;

namespace OfficeSuiteSetupApp.Ui
{
    using System.Windows.Input;
    using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
    using Xeam.Base.MVVM;
    using Xeam.VisualInstaller;
    using Status = Xeam.VisualInstaller.Status;

    /// <inheritdoc />
    internal class MaintenancePageViewModel : MaintenanceWelcomePageViewModel
    {
        public MaintenancePageViewModel(MainWindowViewModel mainViewModel)
            : base(mainViewModel)
        {
            // The title comes from the localization resources under the key
            // "MaintenancePageTitle".
            this.Title = this.LocalizationReader.GetString("MaintenancePageTitle");
        }

        /// <summary>
        /// For desing time only.
        /// </summary>
        public MaintenancePageViewModel()
            : this(null)
        {
        }

        /// <summary>
        /// Gets repair command binder.
        /// </summary>
        public ICommand RepairCommand => new RelayCommand(param => this.Repair());

        /// <summary>
        /// Gets uninstall command binder.
        /// </summary>
        public ICommand UninstallCommand => new RelayCommand(param => this.Uninstall());

        private void Uninstall()
        {
            // The subscription dialog, when the user's setting asks for it, continues the uninstall.
            new SubscriptionInfoDialogPresenter(Constants.OfficeSuite, "com.quarefen.windows", this.UninstallCore, this.LocalizationReader, this.Model.Logger).PresentOrContinue();
        }

        private void UninstallCore()
        {
            MSGA4Analytics.TrackEvent("installer_started", new System.Collections.Generic.Dictionary<string, object>() { { "installation_type", "uninstall" } });
            this.Model.Logger.Log("WelcomePage: Trying to stop office suite service.");
            RunningDocumentsPageViewModel.StopOfficeSuiteServices(this.Model.Logger);
            // The mode is set before either branch, so it holds whether the action is planned here
            // or the next page is shown.
            this.MainWindowViewModel.InstallationMode = Status.InstallationMode.Uninstall;
            // With no running apps, nothing has to be closed, so the action is planned directly
            // and the method returns before NextStep and the transition are set.
            if (RunningDocumentsPageViewModel.GetRunningApps(this.Model.Logger).Count == 0)
            {
                this.MainWindowViewModel.PlanAction(LaunchAction.Uninstall);
                return;
            }

            // NextStep is static and records that the pending step is an uninstall.
            RunningDocumentsPageViewModel.NextStep = RunningDocumentsPageViewModel.NextStepType.Uninstall;
            this.MainWindowViewModel.Transition = "Normal";
            this.NextPage();
        }

        /// <summary>
        /// Repair.
        /// </summary>
        private void Repair()
        {
            MSGA4Analytics.TrackEvent("installer_started", new System.Collections.Generic.Dictionary<string, object>() { { "installation_type", "repair" } });
            this.Model.Logger.Log("WelcomePage: Trying to stop office suite service.");
            RunningDocumentsPageViewModel.StopOfficeSuiteServices(this.Model.Logger);
            // Repair runs under the Maintenance installation mode; there is no separate repair
            // mode.
            this.MainWindowViewModel.InstallationMode = Status.InstallationMode.Maintenance;
            if (RunningDocumentsPageViewModel.GetRunningApps(this.Model.Logger).Count == 0)
            {
                this.MainWindowViewModel.PlanAction(LaunchAction.Repair);
                return;
            }

            RunningDocumentsPageViewModel.NextStep = RunningDocumentsPageViewModel.NextStepType.Repair;
            this.MainWindowViewModel.Transition = "Normal";
            this.NextPage();
        }
    }
}
