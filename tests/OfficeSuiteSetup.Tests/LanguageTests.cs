/*
 * Tests where the installer language comes from and where it goes. A code stored in the current
 * user's Software\Quarefen\<product> key is mapped onto the offered languages. The result is
 * applied to LocalizationReader and passed to the bundle as INSTALLERLANGUAGE, with
 * SHOULDUSEINSTALLERLANGUAGE set to "1". A language picked on the welcome page is applied the same
 * way but leaves the stored value unchanged.
 */
using System.Linq;
using InstallerCommon.Ui.Localization;
using Microsoft.Win32;
using OfficeSuiteSetupApp.Ui;
using Xunit;

namespace OfficeSuiteSetup.Tests
{
    public class LanguageTests
    {
        private const string Product = "OfficeSuiteSetupTests";
        /// <summary>
        /// This is the current-user key that LanguageProvider, LanguageManager and
        /// LanguageRegistryStore read for Product, as the tests' Set calls and assertions show.
        /// </summary>
        private const string ProductKey = @"Software\Quarefen\" + Product;

        [Fact]
        public void SetLanguageChoosesTheStoredLanguagePassesItToTheBundleAndShowsTheStringsInIt()
        {
            using (new RegistryValues().Set(RegistryHive.CurrentUser, ProductKey, "INSTALLERLANGUAGE", "de"))
            {
                var mainViewModel = TestHost.CreateMainViewModel();

                var language = new LanguageManager(mainViewModel.Model, mainViewModel, Product).SetLanguage();

                // The stored neutral code "de" is widened to the offered culture de-DE.
                Assert.Equal("de-DE", language.CultureName);
                Assert.Equal("de-DE", mainViewModel.ReadVariableFromBundle("INSTALLERLANGUAGE"));
                Assert.Equal("1", mainViewModel.ReadVariableFromBundle("SHOULDUSEINSTALLERLANGUAGE"));
                Assert.Equal("de-DE", mainViewModel.LocalizationReader.Culture.Name);
            }
        }

        [Fact]
        public void PickedLanguageIsShownAndPassedToTheBundleButNotStored()
        {
            using (new RegistryValues().Set(RegistryHive.CurrentUser, @"Software\Quarefen\OfficeSuite", "INSTALLERLANGUAGE", "fr-FR"))
            {
                TestHost.StartAnalytics();
                var mainViewModel = TestHost.CreateMainViewModel();
                var welcome = new WelcomePageViewModel(mainViewModel);

                // The setter alone switches the UI culture and writes both bundle variables;
                // nothing else is called.
                welcome.SelectedLanguage = welcome.Languages.First(language => language.CultureName == "sv-SE");

                Assert.Equal("sv-SE", mainViewModel.LocalizationReader.Culture.Name);
                Assert.Equal("sv-SE", mainViewModel.ReadVariableFromBundle("INSTALLERLANGUAGE"));
                Assert.Equal("1", mainViewModel.ReadVariableFromBundle("SHOULDUSEINSTALLERLANGUAGE"));
                Assert.True(new LanguageRegistryStore("OfficeSuite").TryReadLanguage(out var stored));
                // The stored language is still fr-FR, so picking sv-SE did not write to the
                // registry.
                Assert.Equal("fr-FR", stored);
            }
        }

        /// <summary>
        /// pt-PT is offered as it is, ko is not offered and falls back to en-US, and the bare zh
        /// maps to zh-CN.
        /// </summary>
        [Theory]
        [InlineData("pt-PT", "pt-PT")]
        [InlineData("ko", "en-US")]
        [InlineData("zh", "zh-CN")]
        public void StoredCodeMapsToOneOfTheOfferedLanguages(string stored, string expected)
        {
            using (new RegistryValues().Set(RegistryHive.CurrentUser, ProductKey, "INSTALLERLANGUAGE", stored))
            {
                Assert.Equal(expected, new LanguageProvider(Product).GetLanguageOrDefault().CultureName);
            }
        }

        [Fact]
        public void LanguageWrittenToTheRegistryIsReadBack()
        {
            // A value of a single space reads as no stored language. Writing fr-FR afterwards
            // makes it readable.
            using (new RegistryValues().Set(RegistryHive.CurrentUser, ProductKey, "INSTALLERLANGUAGE", " "))
            {
                var store = new LanguageRegistryStore(Product);
                Assert.False(store.TryReadLanguage(out _));

                store.WriteLanguageToRegistry("fr-FR");

                Assert.True(store.TryReadLanguage(out var language));
                Assert.Equal("fr-FR", language);
            }
        }
    }
}
