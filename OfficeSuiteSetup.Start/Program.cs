// The start: the shortest example of the host's part. A real host, the bootstrapper UI framework
// inside WiX Burn, does the same when Burn runs it: it composes the plug-in's MEF exports, hands the
// window a MainWindowViewModel and navigates the pages.
using System;
using System.ComponentModel.Composition.Hosting;
using System.IO;
using System.Linq;
using System.Windows;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using Xeam.VisualInstaller;
using Xeam.VisualInstaller.Localization;
using Xeam.VisualInstaller.Status;
using Xeam.VisualInstaller.Utilities;

namespace OfficeSuiteSetup.Start
{
    public static class Program
    {
        private static readonly string[] InstallPages =
        {
            "SplashPage", "PdfExtraUpdateRequiredPage", "OlderPdfExtraInstalled", "PdfExtraNewerVersion",
            "InstallWelcome", "OptionsPage", "RunningDocumentsPage", "Progress", "Finish",
        };

        private static readonly string[] MaintenancePages =
        {
            "SplashPage", "MaintenanceWelcome", "RunningDocumentsPage", "Progress", "Finish",
        };

        /// <summary>
        /// "/maintenance" starts the setup as for an installed suite; "NAME=value" arguments become
        /// bundle variables when the main window sets itself up.
        /// </summary>
        [STAThread]
        public static void Main(string[] args)
        {
            var maintenance = args.Contains("/maintenance");
            var application = new Application();
            var container = new CompositionContainer(new AssemblyCatalog(typeof(OfficeSuiteSetupApp.Ui.OptionsPage).Assembly));
            var mainWindow = container.GetExportedValue<IBootstrapperMainWindow>();
            var mainViewModel = new MainWindowViewModel(
                mainWindow,
                new HostBootstrapper(),
                new Model(new Logger(Path.Combine(Path.GetTempPath(), "OfficeSuiteSetup.log"))),
                new LocalizationReader(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Strings")),
                container.GetExportedValues<IBootstrapperPage>(),
                maintenance ? MaintenancePages : InstallPages);
            mainViewModel.InstallationMode = maintenance ? InstallationMode.Repair : InstallationMode.Install;
            mainViewModel.WriteVariableToBundle("InstallFolder", Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles), "OfficeSuite"));

            // What Burn reads from the bundle: how it was launched and the suite's package.
            mainViewModel.StatusInfo.BurnAction = maintenance ? LaunchAction.Modify : LaunchAction.Install;
            var package = new Package
            {
                PackageId = "OfficeSuitePackage",
                DisplayName = "OfficeSuite",
                InitialState = maintenance ? PackageState.Present : PackageState.Absent,
                PackageSize = 350UL * 1024 * 1024,
            };
            package.RequiredInstallSize.TotalMaxSize = 900UL * 1024 * 1024;
            mainViewModel.StatusInfo.Packages.Add(package);

            mainWindow.Window.DataContext = mainViewModel;
            mainViewModel.Detect();
            mainViewModel.PageStateMachine.SetPage("SplashPage", "Normal");
            application.Run(mainWindow.Window);
        }
    }
}
