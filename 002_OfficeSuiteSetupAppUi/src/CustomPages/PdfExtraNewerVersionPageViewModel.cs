/*
 * View model for the newer-version page. It offers one download command that records an analytics
 * click, opens a download web page with Process.Start and then shuts down the WPF application. The
 * shutdown sits in a finally block, so it runs even when tracking or Process.Start throws.
 */
using System.Diagnostics;
using System.Windows;
using System.Windows.Input;
using Xeam.Base.MVVM;
using Xeam.VisualInstaller;
using OfficeSuiteSetupApp.Ui.Analytics;

namespace OfficeSuiteSetupApp.Ui.CustomPages
{
    public class PdfExtraNewerVersionPageViewModel : PageViewModelBase
    {
        public PdfExtraNewerVersionPageViewModel(MainWindowViewModel mainViewModel) : base(mainViewModel)
        {
            // The command is created once here and exposed through a get-only property, so
            // bindings always see the same instance.
            DownloadCommand = new RelayCommand(_ => { DownloadOfficeSuite(); });
        }

        public PdfExtraNewerVersionPageViewModel() : this(null) {}
        
        public ICommand DownloadCommand { get;}
        
        public override bool OnPassiveMode()
        {
            return true;
        }

        public override bool OnSilentMode()
        {
            return true;
        }
        
        private void DownloadOfficeSuite()
        {
            try
            {
                OfficeSuiteInstallerAnalytics.TrackDownloadButtonClicked();
                // Passing a URL to Process.Start hands it to the shell to open.
                Process.Start(
                    "https://www.product-vendor.example/download/");
            }
            finally
            {
                // Runs on success and on failure. If an exception was thrown, it keeps propagating
                // after shutdown is requested.
                Application.Current.Shutdown();
            }
        }
    }
}
