using CSharpAnalytics;
using InstallerCommon.Ui;
using InstallerCommon.Ui.Analytics;
using OfficeSuiteSetupApp.Ui.Analytics;
using Xeam.VisualInstaller;
using Xeam.VisualInstaller.Utilities;

namespace InstallerProcess
{
    /// <summary>
    /// Writes the installer's web data to the bundle as the welcome page's install does. The
    /// installer id comes from the process's file name, so the test starts a copy named like a
    /// downloaded setup; the install command itself lists running apps, which needs WPF.
    /// Arguments: log file, analytics folder, production web-data URL, test web-data URL, then the
    /// setup's own NAME=value parameters.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            InstallerConstants.OfficeSuiteWebDataProdUrl = args[2];
            InstallerConstants.OfficeSuiteWebDataTestUrl = args[3];
            WpfAutoMeasurement.StorageFolder = args[1];
            var logger = new Logger(args[0]);
            var mainViewModel = new MainWindowViewModel(
                null,
                new HostBootstrapper(),
                new Model(logger),
                null,
                new IBootstrapperPage[0]);
            new CommandLineParser().WriteToBundle(mainViewModel);
            MSAnalytics.Setup(logger, "UA-MS", "Setup", "UA-WEB", "SetupWeb");
            MSAnalytics.Init(null, null, null);

            new InstallerDataToBundle(logger, new OfficeSuiteInstallerAnalytics(), InstallerConstants.OfficeSuiteWebDataProdUrl, InstallerConstants.OfficeSuiteWebDataTestUrl)
                .Write(mainViewModel.ReadVariableFromBundle, (name, value) => mainViewModel.WriteVariableToBundle(name, value, false))
                .Wait();
            return 0;
        }
    }
}
