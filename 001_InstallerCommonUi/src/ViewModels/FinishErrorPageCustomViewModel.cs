/*
 * Adjusts the error message on the finish-error page after the base page sets it. A blank message
 * becomes a localized default. A .NET Framework 4.8 failure, on a Windows version below 1607 as
 * reported by WindowsVersionReader, becomes a localized not-supported message that names the app.
 */
using InstallerCommon.Ui.Utils;
using System;
using System.Text;
using Xeam.VisualInstaller;

namespace InstallerCommon.Ui.ViewModels
{
    public class FinishErrorPageCustomViewModel : FinishErrorPageViewModel
    {
        private readonly string appName;

        public FinishErrorPageCustomViewModel(MainWindowViewModel mainViewModel, string appName) : base(mainViewModel)
        {
            this.appName = appName;
            // Checks ErrorMessage as the base constructor left it.
            if (string.IsNullOrWhiteSpace(this.ErrorMessage))
            {
                this.ErrorMessage = LocalizationReader.GetString("FinishError_DefaultMessage");
            }
            else
            {
                if (this.ErrorMessage.StartsWith("Microsoft .NET Framework 4.8"))
                {
                    var windowsVersionReader = new WindowsVersionReader();
                    var windowsVersion = windowsVersionReader.GetWindowsVersion();
                    // On Windows versions 1607 and above, the original framework error message is
                    // kept unchanged.
                    if (windowsVersion < 1607)
                    {
                        this.ErrorMessage = string.Format(this.LocalizationReader.GetString("NotSupportedDotNetVersionMessage"), appName);
                    }
                }
            }
        }
    }
}
