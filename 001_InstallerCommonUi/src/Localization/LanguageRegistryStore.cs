using InstallerCommon.Ui.Utils;
using Microsoft.Win32;
using Xeam.VisualInstaller;
namespace InstallerCommon.Ui.Localization {
    public class LanguageRegistryStore {
        private const string LanguageRegistryName = "INSTALLERLANGUAGE";
        private const string UseLanguageRegistryName = "SHOULDUSEINSTALLERLANGUAGE";
        /// <summary>
        /// Format template: the product name fills {0}, giving one per-product key under the
        /// current user hive.
        /// </summary>
        private readonly string localUserSubKey = @"Software\Quarefen\{0}";
        public LanguageRegistryStore(string productName) {
            localUserSubKey = string.Format(localUserSubKey, productName);
        }
        /// <summary>
        /// Returns false both when the value cannot be read and when it is stored but blank, so
        /// callers fall back to the system language in both cases.
        /// </summary>
        public bool TryReadLanguage(out string language) {
            if (!RegistryReader.TryReadRegistry(RegistryHive.CurrentUser,
                localUserSubKey, LanguageRegistryName, out language) ||
                string.IsNullOrWhiteSpace(language)) {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Sets the language variable and a "1" flag so the bundle side can tell an explicit
        /// language choice was made; both are written together.
        /// </summary>
        public void WriteLanguageToBundle(string language, MainWindowViewModel viewModel) {
            viewModel.WriteVariableToBundle(LanguageRegistryName, language);
            viewModel.WriteVariableToBundle(UseLanguageRegistryName, "1");
        }
        /// <summary>
        /// The write result is ignored; a failed write only means the next run falls back to the
        /// system language.
        /// </summary>
        public void WriteLanguageToRegistry(string language) {
            RegistryWriter.TryWriteRegistry(RegistryHive.CurrentUser,
                localUserSubKey, LanguageRegistryName, language);
        }
    }
}
