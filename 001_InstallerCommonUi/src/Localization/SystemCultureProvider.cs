using System;
using System.Globalization;
using Xeam.VisualInstaller;
namespace InstallerCommon.Ui.Localization {
    public class SystemCultureProvider {
        private Model _model;
        public SystemCultureProvider(Model model) {
            _model = model;
        }
        /// <summary>
        /// Picks the culture from the configured DefaultSystemCulture: empty gives
        /// InstalledUICulture, "CurrentCulture" and "CurrentUICulture" pick those, and any other
        /// value or any exception ends at InstalledUICulture.
        /// </summary>
        public CultureInfo GetSystemCulture() {
            try {
                // ToString is called on the configured value, so a null anywhere along this chain
                // throws and is caught below, giving InstalledUICulture with a warning.
                if (string.IsNullOrEmpty(_model.Configuration.UI.DefaultSystemCulture.ToString())) {
                    _model.Logger.Log(string.Format("Default culture is null or empty. Culture used InstalledUICulture: {0}.", CultureInfo.InstalledUICulture.ToString()), Xeam.VisualInstaller.Utilities.LogType.Warning);
                    return CultureInfo.InstalledUICulture;
                } else if (string.Compare(_model.Configuration.UI.DefaultSystemCulture.ToString(), "CurrentCulture") == 0) {
                    _model.Logger.Log(string.Format("Culture used CurrentCulture: {0}.", CultureInfo.CurrentCulture.ToString()), Xeam.VisualInstaller.Utilities.LogType.Info);
                    return CultureInfo.CurrentCulture;
                } else if (string.Compare(_model.Configuration.UI.DefaultSystemCulture.ToString(), "CurrentUICulture") == 0) {
                    _model.Logger.Log(string.Format("Culture used CurrentUICulture: {0}.", CultureInfo.CurrentUICulture.ToString()), Xeam.VisualInstaller.Utilities.LogType.Info);
                    return CultureInfo.CurrentUICulture;
                }
            } catch (Exception ex) {
                _model.Logger.Log(string.Format("Error getting system culture: {0}.", ex.Message), Xeam.VisualInstaller.Utilities.LogType.Warning);
            }
            _model.Logger.Log(string.Format("Culture used InstalledUICulture: {0}.", CultureInfo.InstalledUICulture.ToString()), Xeam.VisualInstaller.Utilities.LogType.Info);
            return CultureInfo.InstalledUICulture;
        }
    }
}
