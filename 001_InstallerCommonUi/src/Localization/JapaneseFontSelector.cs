using System.Linq;
using System.Windows;
using System.Windows.Media;

namespace InstallerCommon.Ui.Localization
{
    public class JapaneseFontSelector
    {
        private static readonly string[] JapaneseFonts = { "Yu Gothic UI", "Meiryo UI", "Meiryo", "MS UI Gothic" };

        /// <summary>
        /// For Japanese, the installer's windows use the first of the Japanese UI fonts that is
        /// installed; for other languages, or when none is installed, nothing changes.
        /// </summary>
        public void Initialize(LanguageInfo language)
        {
            if (language.CultureName != "ja-JP")
            {
                return;
            }

            var font = JapaneseFonts
                .Select(name => Fonts.SystemFontFamilies.FirstOrDefault(family => family.Source == name))
                .FirstOrDefault(family => family != null);
            if (font != null)
            {
                foreach (Window window in Application.Current.Windows)
                {
                    window.FontFamily = font;
                }
            }
        }
    }
}
