/*
 * Tests the registry readers. They cover the OfficeSuite and MobiDrive install locations and the
 * MigrateFromOldOS and IsPdfExtra flags under Software\Quarefen, show that missing values or
 * values of the wrong type read as unset, and check that the platform test lets setup go on when
 * the stored platform matches the installer's.
 */
using InstallerCommon.Ui;
using InstallerCommon.Ui.Utils;
using Microsoft.Win32;
using OfficeSuiteSetupApp.Ui;
using Xunit;

namespace OfficeSuiteSetup.Tests
{
    public class RegistryReaderTests
    {
        private const string OfficeSuiteKey = @"Software\Quarefen\OfficeSuite";

        [Fact]
        public void SetupReadsTheSuitesInstallPathsAndFlags()
        {
            // Install paths and IsPdfExtra are read from the machine hive and MigrateFromOldOS
            // from the current user's hive.
            using (new RegistryValues()
                .Set(RegistryHive.LocalMachine, OfficeSuiteKey, "InstallLocation", @"C:\Program Files\OfficeSuite")
                .Set(RegistryHive.LocalMachine, OfficeSuiteKey, "IsPdfExtra", 1)
                .Set(RegistryHive.LocalMachine, @"Software\Quarefen\MobiDrive", "InstallLocation", @"C:\Program Files\MobiDrive")
                .Set(RegistryHive.CurrentUser, OfficeSuiteKey, "MigrateFromOldOS", 1))
            {
                Assert.Equal(@"C:\Program Files\OfficeSuite", OfficeSuiteInstallPath.Get());
                Assert.Equal(@"C:\Program Files\MobiDrive", MobiDriveInstallPath.Get(TestHost.CreateMainViewModel().Model.Logger));
                Assert.Equal(1, OfficeSuiteMigrateFromOldOS.Get());
                Assert.True(new OldPdfExtraDetector().Detect());
            }
        }

        [Fact]
        public void MissingValuesOrValuesOfAnotherTypeReadAsNotSet()
        {
            // IsPdfExtra stored as the string "1" instead of the number 1 counts as not set. The
            // missing InstallLocation reads as null and the missing MigrateFromOldOS as 0.
            using (new RegistryValues().Set(RegistryHive.LocalMachine, OfficeSuiteKey, "IsPdfExtra", "1"))
            {
                Assert.Null(OfficeSuiteInstallPath.Get());
                Assert.Equal(0, OfficeSuiteMigrateFromOldOS.Get());
                Assert.False(new OldPdfExtraDetector().Detect());
            }
        }

        [Fact]
        public void SetupGoesOnWhenTheInstalledPlatformIsTheInstallers()
        {
            using (new RegistryValues().Set(RegistryHive.LocalMachine, @"Software\Quarefen\OfficeSuiteSetupTests", "Platform", "x64"))
            {
                // The stored platform x64 equals the installer's, so the call returns and the test
                // can read the value back.
                new InstallerMixedPlatforms().TerminateIfMixedPlatforms("x64", "OfficeSuite", "OfficeSuiteSetupMessage", "OfficeSuiteSetupTests", null);

                Assert.Equal("x64", new PlatformTypeRegistryReader("OfficeSuiteSetupTests").GetPlatformType());
            }
        }
    }
}
