/*
 * Tests OptionsPageViewModel. The required disk space counts only packages not yet installed,
 * missing free space or an empty folder gives an error text, and the desktop-shortcut and
 * file-association checkboxes are mirrored in bundle variables. CreateOptions builds each view
 * model with the temp folder as InstallFolder, one absent package of the given sizes and one
 * present 5 MB package.
 */
using System.IO;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using OfficeSuiteSetupApp.Ui;
using Xeam.VisualInstaller;
using Xunit;

namespace OfficeSuiteSetup.Tests
{
    public class OptionsPageTests
    {
        /// <summary>
        /// 1,048,576 bytes.
        /// </summary>
        private const ulong MB = 1024 * 1024;

        /// <summary>
        /// 300 MB plus 100 MB gives 400 MB. 2048 MB plus 1024 MB gives 3072 MB, which is shown as 3
        /// GB. The present package's 5 MB is not added.
        /// </summary>
        [Theory]
        [InlineData(300 * MB, 100 * MB, "Required disk space: 400 MB")]
        [InlineData(2048 * MB, 1024 * MB, "Required disk space: 3 GB")]
        public void RequiredSizeCountsWhatIsNotInstalledYet(ulong installSize, ulong payloadSize, string requiredSize)
        {
            var options = CreateOptions(installSize, payloadSize);

            Assert.Equal(requiredSize, options.RequiredSize);
            Assert.True(options.IsInstallPathValid);
        }

        [Fact]
        public void NotEnoughSpaceAndEmptyFolderAreReported()
        {
            // Half of ulong.MaxValue bytes exceeds the free space of any drive, so the path is
            // reported invalid although the temp folder exists.
            var options = CreateOptions(ulong.MaxValue / 2, 0);

            Assert.False(options.IsInstallPathValid);
            Assert.Equal("There is not enough free space on this drive.", options.InstallPathError);

            // An empty folder replaces the free-space message with the choose-a-folder message.
            options.InstallDir = string.Empty;

            Assert.Equal("Choose a folder to install in.", options.InstallPathError);
        }

        [Fact]
        public void ShortcutAndFileAssociationChoicesAreBundleVariables()
        {
            var options = CreateOptions(MB, 0);
            var mainViewModel = options.MainWindowViewModel;
            // Desktop shortcuts start on as "1". When unchecked they become an empty string, while
            // an unchecked file association becomes "0", so the two variables use different off
            // values.
            Assert.Equal("1", mainViewModel.ReadVariableFromBundle("INSTALLDESKTOPSHORTCUTS"));

            options.OnDesktopChecked = false;
            options.OpenMSFilesChecked = false;
            Assert.Equal(string.Empty, mainViewModel.ReadVariableFromBundle("INSTALLDESKTOPSHORTCUTS"));
            Assert.Equal("0", mainViewModel.ReadVariableFromBundle("ASSOCIATEMSFILES"));
            // The getter reads its state back from ASSOCIATEMSFILES.
            Assert.False(options.OpenMSFilesChecked);

            options.OpenMSFilesChecked = true;
            Assert.Equal("1", mainViewModel.ReadVariableFromBundle("ASSOCIATEMSFILES"));
        }

        private static OptionsPageViewModel CreateOptions(ulong installSize, ulong payloadSize)
        {
            var mainViewModel = TestHost.CreateMainViewModel();
            mainViewModel.Model.Configuration.UI.Pages.InstallWelcome.ShowInstallDirSelection = false;
            mainViewModel.WriteVariableToBundle("InstallFolder", Path.GetTempPath());
            var package = new Package { PackageId = "OfficeSuitePackage", InitialState = PackageState.Absent, PackageSize = payloadSize };
            package.RequiredInstallSize.TotalMaxSize = installSize;
            mainViewModel.StatusInfo.Packages.Add(package);
            mainViewModel.StatusInfo.Packages.Add(new Package { PackageId = "Present", InitialState = PackageState.Present, PackageSize = 5 * MB });
            return new OptionsPageViewModel(mainViewModel);
        }
    }
}
