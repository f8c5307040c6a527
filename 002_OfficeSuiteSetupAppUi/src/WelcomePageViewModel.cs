using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Input;
using InstallerCommon.Ui.Localization;
using OfficeSuiteSetupApp.Ui.Analytics;
using Xeam.Base.MVVM;
using Xeam.VisualInstaller;

namespace OfficeSuiteSetupApp.Ui
{
    /// <summary>
    /// The install welcome page: the licence to read and accept, the installer's language and the
    /// install command.
    /// </summary>
    public class WelcomePageViewModel : InstallWelcomePageBaseViewModel
    {
        public WelcomePageViewModel(MainWindowViewModel mainViewModel)
            : base(mainViewModel)
        {
            Languages = new LanguageProvider(Constants.OfficeSuite).Languages;
            SetValue(() => SelectedLanguage, Languages.FirstOrDefault(language => language.CultureName == LocalizationReader.Culture.Name));
            InitStrings();
        }

        /// <summary>
        /// Raised when the user picks another language, once this page's strings follow it.
        /// </summary>
        public event EventHandler LanguageChanged;

        public IEnumerable<LanguageInfo> Languages { get; }

        /// <summary>
        /// The language picked in the list: it is passed to the bundle and shown at once.
        /// </summary>
        public LanguageInfo SelectedLanguage
        {
            get
            {
                return GetValue(() => SelectedLanguage);
            }

            set
            {
                var languageStore = new LanguageRegistryStore(Constants.OfficeSuite);
                languageStore.WriteLanguageToBundle(value.CultureName, MainWindowViewModel);
                LocalizationReader.Culture = new CultureInfo(value.CultureName);
                OfficeSuiteInstallerAnalytics.TrackInstallerLanguageChange(value.CultureName);
                SetValue(() => SelectedLanguage, value);
                InitStrings();
                LanguageChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Shows the licence on the EULA page, whose back button returns here.
        /// </summary>
        public ICommand ShowEulaCommand => new RelayCommand(param => MainWindowViewModel.PageStateMachine.SetPage("EULAPage", "Normal"));

        public string LicenseLinkText
        {
            get { return GetValue(() => LicenseLinkText); }
            set { SetValue(() => LicenseLinkText, value); }
        }

        public bool AcceptLicenseChecked
        {
            get { return GetValue(() => AcceptLicenseChecked); }
            set { SetValue(() => AcceptLicenseChecked, value); }
        }

        public string AcceptLicenseText
        {
            get { return GetValue(() => AcceptLicenseText); }
            set { SetValue(() => AcceptLicenseText, value); }
        }

        public string InstallButtonText
        {
            get { return GetValue(() => InstallButtonText); }
            set { SetValue(() => InstallButtonText, value); }
        }

        /// <summary>
        /// The options page shows the not-enough-space error, and there the folder can be changed.
        /// </summary>
        protected override void HandleSizeOverflow()
        {
            MainWindowViewModel.PageStateMachine.SetPage("OptionsPage", "Normal");
        }

        public override bool OnPassiveMode()
        {
            return true;
        }

        public override bool OnSilentMode()
        {
            return true;
        }

        private void InitStrings()
        {
            Title = LocalizationReader.GetString("WelcomePage_Title");
            AcceptLicenseText = LocalizationReader.GetString("WelcomePage_AcceptLicense");
            LicenseLinkText = LocalizationReader.GetString("WelcomePage_LicenseLink");
            InstallButtonText = LocalizationReader.GetString("WelcomePage_InstallButton");
        }
    }
}
