/*
 * View model for the update-required page, exposing two commands. The install command checks for
 * the older installation again. If it is still there, the command shows a localized, themed
 * message box and stays on the page; otherwise it moves on with NextPage. The update command asks
 * a web service for a download link and opens it with Process.Start. If that lookup fails, it
 * opens a link built from the UI culture and the app version instead.
 */
using InstallerCommon.Ui.Utils;
using Newtonsoft.Json;
using System;
using System.Diagnostics;
using System.Net.Http;
using System.Windows.Input;
using Xeam.Base.MVVM;
using Xeam.Base.UI;
using Xeam.VisualInstaller;
using OfficeSuiteSetupApp.Ui.Utils;

namespace OfficeSuiteSetupApp.Ui
{
    public class PdfExtraUpdateRequiredPageViewModel : PageViewModelBase
    {
        private RelayCommand installOfficeSuiteCommand;
        private RelayCommand updatePdfExtraCommand;

        public PdfExtraUpdateRequiredPageViewModel(MainWindowViewModel mainViewModel) :
           base(mainViewModel)
        {
            installOfficeSuiteCommand = new RelayCommand((param) => { InstallOfficeSuite(); });
            updatePdfExtraCommand = new RelayCommand((param) => { UpdatePdfExtra(); });
        }

        public ICommand InstallOfficeSuiteCommand
        {
            get
            {
                return installOfficeSuiteCommand;
            }
        }
        public ICommand UpdatePdfExtraCommand
        {
            get
            {
                return updatePdfExtraCommand;
            }
        }

        public override bool OnPassiveMode()
        {
            return true;
        }

        public override bool OnSilentMode()
        {
            return true;
        }

        private void InstallOfficeSuite()
        {
            // Detection is repeated at click time, so the user can continue only once the older
            // installation is no longer found.
            if (new OldPdfExtraDetector().Detect())
            {
                // All button captions are passed in localized, only OK is shown, and the method
                // returns afterwards without advancing.
                MessageBox.Show(LocalizationReader.GetString("PdfExtraUpdateRequiredMessage"),
                            LocalizationReader.GetString("PdfExtraUpdateRequiredTitle"),
                            MessageBoxButtons.OK,
                            MainWindowViewModel.Theme,
                            Model.ThemeBase,
                            Model.AccentColor,
                            Model.AccentContrastColor,
                            new MessageBox.LocalizationStrings(
                                LocalizationReader.GetString("MsgBox_Ok"),
                                LocalizationReader.GetString("MsgBox_Cancel"),
                                LocalizationReader.GetString("MsgBox_Abort"),
                                LocalizationReader.GetString("MsgBox_Retry"),
                                LocalizationReader.GetString("MsgBox_Ignore"),
                                LocalizationReader.GetString("MsgBox_Yes"),
                                LocalizationReader.GetString("MsgBox_No")),
                                MainWindowViewModel.MainWindow.Style,
                                MainWindowViewModel.MainWindow.Resources
                            );
                return;
            }
            NextPage();

        }

        /// <summary>
        /// Because the method is async void, exceptions would not reach the command's caller; both
        /// the lookup and the launch are therefore wrapped in try blocks.
        /// </summary>
        private async void UpdatePdfExtra()
        {
            var language = MainWindowViewModel.LocalizationReader.Culture.Name;
            // The culture name and the first value returned by AppVersion.Get go into the query
            // strings of both the fallback address and the lookup address.
            var (version, _) = AppVersion.Get(Model.Logger);
            var pdfExtraDownloadUrl = "https://quarefen.com/api/app-links/navigate?id=pdf_extra_download&lang=" + language +
                                             "&app=com.quarefen.windows&version=" + version;
            // The client is disposed once the lookup finishes, before Process.Start runs.
            using (var httpClient = new HttpClient())
            {
                try
                {
                    var webUrl = "https://quarefen.com/api/app-links?lang=" + language + "&app=com.quarefen.windows&version=" + version;
                    // Any failure in the request or the JSON parse, and a null result, is
                    // swallowed by the empty catch, leaving the fallback link in place.
                    var weburls = JsonConvert.DeserializeObject<WebUrls>(await httpClient.GetStringAsync(webUrl));
                    var directDownloadUrl = weburls.PdfExtraDirectDownloadUrl;
                    // The service's link replaces the fallback only when it is an absolute http or
                    // https address.
                    if (IsWebUrl(directDownloadUrl))
                    {
                        pdfExtraDownloadUrl = directDownloadUrl;
                    }
                }
                catch
                {
                }
            }
            try
            {
                // If starting the address throws, the error is only logged.
                Process.Start(pdfExtraDownloadUrl);
            }
            catch
            {
                Model.Logger.Log("Failed to download PDF Extra from site.");
            }
        }

        private static bool IsWebUrl(string url)
        {
            Uri uri;
            // Example: null or a relative path fails TryCreate, and an absolute ftp address fails
            // the scheme test, so both return false.
            return Uri.TryCreate(url, UriKind.Absolute, out uri) &&
                   (uri.Scheme == Uri.UriSchemeHttps || uri.Scheme == Uri.UriSchemeHttp);
        }
    }
}
