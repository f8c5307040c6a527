using Xeam.VisualInstaller;
namespace InstallerCommon.Ui.Localization {
    public class LocalizationReader : ILocalizationReader {
        private MainWindowViewModel mainViewModel;
        public LocalizationReader(MainWindowViewModel mainViewModel) {
            this.mainViewModel = mainViewModel;
        }
        public string Localize(string resourceKey) {
            return mainViewModel.LocalizationReader.GetString(resourceKey);
        }
    }
}
