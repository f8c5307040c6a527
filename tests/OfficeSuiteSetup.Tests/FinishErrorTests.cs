/*
 * Tests the message on the custom finish-error page. With no failed package it shows the default
 * text. When .NET Framework 4.8 fails, the Windows ReleaseId in the registry decides between an
 * explanation that Windows is too old and the package's own error code.
 */
using InstallerCommon.Ui.ViewModels;
using Microsoft.Win32;
using Xeam.VisualInstaller;
using Xunit;

namespace OfficeSuiteSetup.Tests
{
    public class FinishErrorTests
    {
        [Fact]
        public void RunWithoutAFailedPackageShowsTheDefaultMessage()
        {
            // The TestHost main view model has no failed package in StatusInfo, so the page falls
            // back to its fixed message.
            var model = new FinishErrorPageCustomViewModel(TestHost.CreateMainViewModel(), "OfficeSuite");

            Assert.Equal("Setup could not finish. Please try again.", model.ErrorMessage);
        }

        /// <summary>
        /// 1511 is below 1607, so the explanation is prefixed. At 1607 the message instead ends
        /// with the package's error code.
        /// </summary>
        [Theory]
        [InlineData("1511", true)]
        [InlineData("1607", false)]
        public void DotNet48FailureBelowWindows1607ExplainsThatWindowsIsTooOld(string releaseId, bool explained)
        {
            using (new RegistryValues().Set(RegistryHive.LocalMachine, @"SOFTWARE\Microsoft\Windows NT\CurrentVersion", "ReleaseId", releaseId))
            {
                var mainViewModel = TestHost.CreateMainViewModel();
                mainViewModel.StatusInfo.Packages.Add(new Package { PackageId = "NetFx48", DisplayName = "Microsoft .NET Framework 4.8", InstallResult = new InstallResult { ErrorMessage = "0x80070643" } });
                // FinalResult.PackageId must equal the added package's PackageId, or the page
                // cannot find the failed package.
                mainViewModel.StatusInfo.FinalResult.PackageId = "NetFx48";

                var model = new FinishErrorPageCustomViewModel(mainViewModel, "OfficeSuite");

                Assert.Equal(explained, model.ErrorMessage.StartsWith("OfficeSuite needs .NET Framework 4.8"));
                Assert.Equal(!explained, model.ErrorMessage.EndsWith("0x80070643"));
            }
        }
    }
}
