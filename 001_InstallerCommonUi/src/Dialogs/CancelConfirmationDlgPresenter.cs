/*
 * Asks the user through a themed Yes/No message box whether to cancel, and returns the answer for
 * the caller to act on. The captions come from the main view model's localization reader, and the
 * theme, accent colours, style and resources come from the main window.
 */
using Xeam.VisualInstaller;
namespace InstallerCommon.Ui.Dialogs {
    public static class CancelConfirmationDlgPresenter {
        public static Xeam.Base.UI.DialogResult Show(MainWindowViewModel mainVm) {
            var loc = mainVm.LocalizationReader;
            // The seven captions are passed by position, so their order decides which text lands
            // on which button.
            var localizationStrings = new Xeam.Base.UI.MessageBox.LocalizationStrings(
                loc.GetString("MsgBox_Ok"),
                loc.GetString("MsgBox_Cancel"),
                loc.GetString("MsgBox_Abort"),
                loc.GetString("MsgBox_Retry"),
                loc.GetString("MsgBox_Ignore"),
                loc.GetString("MsgBox_Yes"),
                loc.GetString("MsgBox_No"));
            var result = Xeam.Base.UI.MessageBox.Show(
                loc.GetString("General_CancelQuestion"),
                loc.GetString("General_Close"),
                Xeam.Base.UI.MessageBoxButtons.YesNo,
                mainVm.Theme, mainVm.Model.ThemeBase,
                mainVm.Model.AccentColor,
                mainVm.Model.AccentContrastColor,
                localizationStrings,
                mainVm.MainWindow.Style, mainVm.MainWindow.Resources);
            return result;
        }
    }
}
