// Stand-in for the bootstrapper UI framework (namespaces Xeam.*) that hosts this plug-in inside WiX Burn.
// It is not rebuilt: only the members the project calls, with the least behaviour that lets its code run.
using System.Windows;
using System.Windows.Media;

namespace Xeam.Base.UI
{
    public enum MessageBoxButtons
    {
        OK,
        YesNo,
    }

    public enum DialogResult
    {
        None,
        OK,
        Yes,
        No,
    }

    /// <summary>
    /// Hands on to System.Windows.MessageBox, which draws its own theme and the system's button
    /// captions; the framework's theme, style and localized captions are taken and left unused.
    /// </summary>
    public static class MessageBox
    {
        public static void Show(string text, string caption, Theme theme, ThemeBase themeBase, Color? accentColor, Color? accentContrastColor, LocalizationStrings strings, Style style, ResourceDictionary resources)
        {
            Show(text, caption, MessageBoxButtons.OK, theme, themeBase, accentColor, accentContrastColor, strings, style, resources);
        }

        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, Theme theme, ThemeBase themeBase, Color? accentColor, Color? accentContrastColor, LocalizationStrings strings, Style style, ResourceDictionary resources)
        {
            var result = System.Windows.MessageBox.Show(text, caption, buttons == MessageBoxButtons.YesNo ? MessageBoxButton.YesNo : MessageBoxButton.OK);
            return result == MessageBoxResult.Yes ? DialogResult.Yes : result == MessageBoxResult.No ? DialogResult.No : DialogResult.OK;
        }

        public class LocalizationStrings
        {
            public LocalizationStrings()
            {
            }

            public LocalizationStrings(string ok, string cancel, string abort, string retry, string ignore, string yes, string no)
            {
                Ok = ok;
            }

            public string Ok { get; set; }
        }
    }
}
