using System.Collections.ObjectModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Input;
using InstallerCommon.Ui;
using InstallerCommon.Ui.Utils;
using InstallerCommon.Ui.ViewModels;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using Xeam.Base.MVVM;
using Xeam.VisualInstaller;
using Xeam.VisualInstaller.Utilities;

namespace OfficeSuiteSetupApp.Ui
{
    /// <summary>
    /// Lists the suite's apps that still run, lets the user close them, and carries on with the
    /// pending action once none is left.
    /// </summary>
    public class RunningDocumentsPageViewModel : PageViewModelBase
    {
        public RunningDocumentsPageViewModel(MainWindowViewModel mainViewModel)
            : base(mainViewModel)
        {
            CloseAppsCommand = new RelayCommand(param => CloseApps());
        }

        public enum NextStepType
        {
            Uninstall,
            Repair,
        }

        /// <summary>
        /// The action to carry on with; the install path leaves it unset.
        /// </summary>
        public static NextStepType? NextStep { get; set; }

        public ICommand CloseAppsCommand { get; }

        public ObservableCollection<RunningAppInfoViewModel> RunningApps
        {
            get { return GetValue(() => RunningApps); }
            private set { SetValue(() => RunningApps, value); }
        }

        /// <summary>
        /// The suite's background app, the sync app, is asked to close before setup.
        /// </summary>
        public static void StopOfficeSuiteServices(Logger logger)
        {
            if (new DriveProcess(logger).IsRunning())
            {
                logger.Log("Stopping " + DriveProcess.Name + ".");
                AppStopper.StopDrive();
            }
        }

        /// <summary>
        /// The suite's apps are the programs in its install folder; each one running is listed, and
        /// leaves the list when it exits.
        /// </summary>
        public static ObservableCollection<RunningAppInfoViewModel> GetRunningApps(Logger logger)
        {
            var runningApps = new ObservableCollection<RunningAppInfoViewModel>();
            var installPath = OfficeSuiteInstallPath.Get();
            if (Directory.Exists(installPath))
            {
                foreach (var appPath in Directory.GetFiles(installPath, "*.exe"))
                {
                    foreach (var process in Process.GetProcessesByName(Path.GetFileNameWithoutExtension(appPath)))
                    {
                        runningApps.Add(new RunningAppInfoViewModel(process, runningApps, logger, installPath));
                    }
                }
            }

            return runningApps;
        }

        /// <summary>
        /// Lists the running apps anew; once the list is empty the pending action goes on.
        /// </summary>
        internal void Refresh()
        {
            var runningApps = GetRunningApps(Model.Logger);
            RunningApps = runningApps;
            runningApps.CollectionChanged += (sender, e) => ContinueWhenNoneRunning(runningApps);
            ContinueWhenNoneRunning(runningApps);
        }

        private void ContinueWhenNoneRunning(ObservableCollection<RunningAppInfoViewModel> runningApps)
        {
            if (runningApps != RunningApps || runningApps.Count > 0)
            {
                return;
            }

            Model.Logger.Log("RunningDocumentsPage: No app is running, continuing with " + (NextStep?.ToString() ?? "Install") + ".");
            switch (NextStep)
            {
                case NextStepType.Uninstall:
                    MainWindowViewModel.PlanAction(LaunchAction.Uninstall);
                    break;
                case NextStepType.Repair:
                    MainWindowViewModel.PlanAction(LaunchAction.Repair);
                    break;
                default:
                    MainWindowViewModel.PlanAction(LaunchAction.Install);
                    break;
            }
        }

        private void CloseApps()
        {
            foreach (var app in RunningApps.ToList())
            {
                app.TryClose(Model.Logger);
            }
        }
    }
}
