/*
 * Builds the uninstall subscription dialog on a host-made main view model with fresh analytics,
 * then checks its texts and its view hit. It then runs the uninstall command and checks that the
 * dialog asks to close and calls the continuation it was given.
 */
using System.ComponentModel;
using InstallerCommon.Ui.ViewModels;
using Xunit;

namespace OfficeSuiteSetup.Tests
{
    public class SubscriptionDialogTests
    {
        [Fact]
        public void UninstallClosesTheDialogAndContinuesTheUninstall()
        {
            // Analytics starts first, on an empty queue, so the hit raised while building the
            // dialog is read at index 0.
            TestHost.StartAnalytics();
            var mainViewModel = TestHost.CreateMainViewModel();
            var continued = false;
            var dialog = new SubscriptionInfoDialogViewModel("OfficeSuite", "com.quarefen.windows", () => continued = true, mainViewModel.LocalizationReader, mainViewModel.Model.Logger);
            string closed = null;
            ((INotifyPropertyChanged)dialog).PropertyChanged += (sender, e) => closed = e.PropertyName;

            Assert.Equal("Uninstall OfficeSuite", dialog.Title);
            Assert.Contains("OfficeSuite", dialog.UninstallConfirmationMessage);
            Assert.Contains("OfficeSuite", dialog.SubscriptionMessage);
            Assert.Equal("ConfirmUninstall.View", TestHost.Hits()[0]["ea"]);

            dialog.UninstallCommand.Execute(null);

            // The handler keeps only the last changed property name, so this checks that
            // PerformClose was the last change raised by the command.
            Assert.Equal("PerformClose", closed);
            Assert.True(dialog.PerformClose);
            Assert.True(continued);
        }
    }
}
