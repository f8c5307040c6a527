using System.Globalization;
using Xeam.VisualInstaller;

namespace InstallerCommon.Ui.Localization
{
    public class LanguageManager
    {
        private readonly Model model;
        private readonly MainWindowViewModel mainViewModel;
        private readonly string productName;

        public LanguageManager(Model model, MainWindowViewModel mainViewModel, string productName)
        {
            this.model = model;
            this.mainViewModel = mainViewModel;
            this.productName = productName;
        }

        /// <summary>
        /// Chooses the language (the stored choice, else the system's, else English), passes it to
        /// the bundle and shows the installer's strings in it.
        /// </summary>
        public LanguageInfo SetLanguage()
        {
            var language = new LanguageProvider(productName).GetLanguageOrDefault();
            new LanguageRegistryStore(productName).WriteLanguageToBundle(language.CultureName, mainViewModel);
            mainViewModel.LocalizationReader.Culture = new CultureInfo(language.CultureName);
            model.Logger.Log("Installer language: " + language.CultureName);
            return language;
        }
    }
}
