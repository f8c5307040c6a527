/*
 * Backs a dialog about an active subscription that offers to uninstall or to open the account
 * dashboard in a browser. The uninstall command sets PerformClose, which raises PropertyChanged,
 * and then runs the caller's uninstall action. The manage command reads an encrypted single
 * sign-on file from local application data. If that file yields an account id, the command
 * requests an exchange code and sends it with the account id; otherwise it sends the device id
 * joined with the app id. The dashboard base URL comes from InstallerLinksService, and the final
 * URL is opened with Process.Start.
 */
using InstallerCommon.Ui.Analytics;
using InstallerCommon.Ui.Utils;
using MiraLor.Utils;
using Newtonsoft.Json;
using OfficeSuite.MSConnect.Contracts;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using Xeam.Base.MVVM;
using Xeam.VisualInstaller.Localization;
using Xeam.VisualInstaller.Utilities;

namespace InstallerCommon.Ui.ViewModels
{
    public class SubscriptionInfoDialogViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Passphrase given to StringCipher.Decrypt for the token in the single sign-on file; it
        /// must match the passphrase that encrypted that file.
        /// </summary>
        private const string Password = "<SINGLE_SIGN_ON_PASSPHRASE>";

        private readonly string appId;
        private readonly Action uninstallAction;
        private readonly Logger logger;

        private bool performClose;
        private string language;

        public SubscriptionInfoDialogViewModel(string productName, string appId, Action uninstallAction, LocalizationReader localizationReader, Logger logger)
        {
            this.appId = appId;
            this.uninstallAction = uninstallAction;
            this.logger = logger;

            this.UninstallCommand = new RelayCommand(this.Uninstall);
            this.ManageSubscriptionCommand = new RelayCommand(this.ManageSubscription);

            // The culture name, such as en-US, is used as the language for both the links service
            // and the exchange-code API.
            this.language = localizationReader.Culture.Name;

            this.UninstallConfirmationMessage = string.Format(localizationReader.GetString("SubscriptionInfoDialogUninstallConfirmation"), productName);
            this.Title = string.Format(localizationReader.GetString("SubscriptionInfoDialogTitle"), productName);
            this.SubscriptionMessage = string.Format(localizationReader.GetString("SubscriptionInfoDialogMessage"), productName);

            // The dialog view is tracked once for each instance, when it is constructed.
            CommonInstallerAnalytics.TrackSubscriptionInfoDialogView();
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public ICommand UninstallCommand { get; }

        public ICommand ManageSubscriptionCommand { get; }

        public string UninstallConfirmationMessage { get; }

        public string Title { get; }

        public string SubscriptionMessage { get; }

        public bool PerformClose
        {
            get
            {
                return this.performClose;
            }

            // Only the uninstall command sets this value, and no code sets it back to false.
            private set
            {
                this.performClose = value;
                this.NotifyPropertyChanged(nameof(this.PerformClose));
            }
        }

        protected void NotifyPropertyChanged([CallerMemberName] string name = null)
        {
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }

        private void Uninstall(object obj)
        {
            // PerformClose is raised before the uninstall action runs, and a null action only
            // closes the dialog.
            this.PerformClose = true;
            uninstallAction?.Invoke();
        }

        private async void ManageSubscription(object obj)
        {
            CommonInstallerAnalytics.TrackSubscriptionInfoDialogLink();

            string urlParameters = null;

            var singleSignPath = GetSingleSignPath();
            if (TryGetSingleSignInfo(singleSignPath, out SingleSignInfo singleSignInfo) && IsUserLogged(singleSignInfo))
            {
                try
                {
                    // Example: exchange code abc with account id 42 gives "xchange=abc&aid=42". If
                    // the request fails, urlParameters stays null and the dashboard opens without
                    // parameters.
                    urlParameters = "xchange=" + await GetExchangeCode(singleSignInfo) + "&aid=" + singleSignInfo.AccountId;
                }
                catch (Exception ex)
                {
                    logger.Log($"Failed to get exchangeCode with Exception: {ex}");
                }
            }
            else
            {
                var deviceIdReader = new DeviceIdReader();
                // The result of TryReadDeviceId is ignored, and whatever deviceId holds afterwards
                // is still used. string.Concat treats null as empty, so a null id gives ":"
                // followed by the app id.
                deviceIdReader.TryReadDeviceId(out string deviceId);

                deviceId = string.Concat(deviceId, ":", appId);

                // Example: device D1 and app id app1 give "deviceId=D1:app1&uninstallDialog=1".
                urlParameters = "deviceId=" + deviceId + "&uninstallDialog=1";
            }

            var urlsService = new InstallerLinksService(logger, appId);
            var urls = await urlsService.LoadOrDefaultUrls(language);

            var url = BuildAccountDashboardUrl(urls.AccountDashboard, urlParameters);
            try
            {
                // Opening a URL this way relies on shell execution to start the default browser,
                // and a failure is only logged.
                Process.Start(url);
            }
            catch (Exception ex)
            {
                logger.Log($"Failed to open manage subscription URL with ex: {ex}");
            }
        }

        private async Task<string> GetExchangeCode(SingleSignInfo singleSignInfo)
        {
            var version = Assembly.GetExecutingAssembly().GetName().Version.Build.ToString();

            var api = new MSConnectAPI(this.appId, string.Empty, InstallerConfiguration.MSConnectApiUrl, this.language, version);
            return await api.GetExchangeCode(singleSignInfo.AccountId, singleSignInfo.Token, "com.quarefen.web", CancellationToken.None);
        }

        private string BuildAccountDashboardUrl(string domain, string urlParameters)
        {
            // Example: domain d with parameters a=1 gives "d/?a=1". Null or empty parameters
            // return the domain unchanged.
            string url = domain;
            if (!string.IsNullOrEmpty(urlParameters))
            {
                url = domain + "/?" + urlParameters;
            }

            return url;
        }

        private bool IsUserLogged(SingleSignInfo singleSignInfo)
        {
            // The user counts as logged in when the account id is non-empty; the token is not
            // checked.
            return !string.IsNullOrEmpty(singleSignInfo.AccountId);
        }

        private bool TryGetSingleSignInfo(string singleSignPath, out SingleSignInfo singleSignInfo)
        {
            if (File.Exists(singleSignPath))
            {
                try
                {
                    // Any read, parse or decrypt failure falls into the catch and is treated as no
                    // sign-in. This includes a file whose JSON is null, which makes the Token
                    // access throw.
                    var singleSignInfoFromFile = JsonConvert.DeserializeObject<SingleSignInfo>(File.ReadAllText(singleSignPath));
                    // Only the token is stored encrypted; the account id is read as plain text.
                    string decryptedToken = StringCipher.Decrypt(singleSignInfoFromFile.Token, Password);

                    singleSignInfo = new SingleSignInfo(singleSignInfoFromFile.AccountId, decryptedToken);
                    return true;
                }
                catch
                {
                    // Ignore singleSignInfo if decoding fails.
                }
            }

            singleSignInfo = null;
            return false;
        }

        private string GetSingleSignPath()
        {
            // The file is at a fixed path under the user's local application data folder.
            return Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData)
                                 + @"\Quarefen\SingleSignOn.json";
        }
    }
}
