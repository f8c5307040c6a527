/*
 * Backs the license page: it exposes localized license text, sends the user back to the welcome
 * page, and returns true from both the passive and silent mode hooks.
 */
using Xeam.VisualInstaller;
using Xeam.VisualInstaller.Localization;

namespace OfficeSuiteSetupApp.Ui
{
    public class EULAPageViewModel : InstallWelcomePageViewModel
    {
        internal void GoBack()
        {
            Model.Logger.Log("EULAPage: Returning to welcome page");
            this.MainWindowViewModel.PageStateMachine.SetPage("InstallWelcome", "Normal");
        }

        public EULAPageViewModel(MainWindowViewModel mainViewModel)
            : base(mainViewModel)
        {
            // The title is fixed text and is not looked up through LocalizationReader the way
            // LicenseText is.
            Title = "Options";
        }

        public string LicenseText => LocalizationReader.GetString("EULAPage_LicenseText");

        public EULAPageViewModel()
            : this(null)
        {
        }

        public override bool OnPassiveMode()
        {
            return true;
        }

        public override bool OnSilentMode()
        {
            return true;
        }
    }
}
