/*
 * Markup extension that puts localized text into XAML. ProvideValue asks the reader for its key
 * when the markup is evaluated and returns a plain string, so the text stays fixed if the culture
 * changes later.
 */
using System;
using System.Windows.Markup;
namespace InstallerCommon.Ui.Localization {
    public class LStrResource : MarkupExtension {
        private string _resourceKey;
        private ILocalizationReader _localizationReader;
        public LStrResource(string resourceKey, ILocalizationReader localizationReader) {
            // Both arguments are required, and a null one throws at construction rather than when
            // the text is needed.
            _resourceKey = resourceKey ?? throw new ArgumentNullException("Resource key cannot be null.");
            _localizationReader = localizationReader ?? throw new ArgumentNullException("Localization reader cannot be null.");
        }
        public override object ProvideValue(IServiceProvider serviceProvider) {
            return _localizationReader.Localize(_resourceKey);
        }
    }
}
