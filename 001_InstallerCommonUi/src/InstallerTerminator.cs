/*
 * Hides the main window, shows a themed message box with localized text, and then ends the process
 * with exit code 0.
 */
using System;
using System.Windows;
using Xeam.Base.UI;
using Xeam.VisualInstaller;

namespace InstallerCommon.Ui
{
    public static class InstallerTerminator
    {
        public static void ShowMessageAndTerminate(MainWindowViewModel vm, string appName, string message, string title)
        {
            vm.MainWindow.Hide();
            // message and title are localization keys, and the localized message is a format
            // string whose {0} receives appName.
            var text = string.Format(vm.LocalizationReader.GetString(message), appName);
            var caption = vm.LocalizationReader.GetString(title);
            var ok = vm.LocalizationReader.GetString("MsgBox_Ok");
            var style = (Style)Application.Current.TryFindResource("MessageBoxStyle");
            Xeam.Base.UI.MessageBox.Show(text, caption, Theme.Entering, ThemeBase.Light, null, null, new Xeam.Base.UI.MessageBox.LocalizationStrings() { Ok = ok }, style, null);
            Environment.Exit(0);
        }
    }
}
