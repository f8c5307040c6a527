/*
 * Offers the installer's languages and resolves the one to use. GetLanguageOrDefault takes the
 * language stored for the product in the registry, or else the two-letter code of the system UI
 * language, and matches it against the language list. Two-letter and other old codes are first
 * mapped to full culture names, and anything that cannot be matched ends as English.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
namespace InstallerCommon.Ui.Localization {
    public class LanguageProvider {
        /// <summary>
        /// Store keyed by product name, read on every call to GetLanguageOrDefault.
        /// </summary>
        private LanguageRegistryStore registryStore;
        /// <summary>
        /// Auto-property initializers run before the constructor body, so these are already set
        /// when InitializeLanguages builds the list.
        /// </summary>
        private LanguageInfo EnglishInfo {
            get;
        } = new LanguageInfo("English", "en-US");
        private LanguageInfo BulgarianInfo {
            get;
        } = new LanguageInfo("Bulgarian [Български]", "bg-BG");
        private LanguageInfo CzechInfo {
            get;
        } = new LanguageInfo("Czech [Čeština]", "cs-CZ");
        private LanguageInfo GermanInfo {
            get;
        } = new LanguageInfo("German [Deutsch]", "de-DE");
        private LanguageInfo SpanishInfo {
            get;
        } = new LanguageInfo("Spanish [Español]", "es-ES");
        private LanguageInfo FrenchInfo {
            get;
        } = new LanguageInfo("French [Français]", "fr-FR");
        private LanguageInfo ItalianInfo {
            get;
        } = new LanguageInfo("Italian [Italiano]", "it-IT");
        private LanguageInfo PolishInfo {
            get;
        } = new LanguageInfo("Polish [Polski]", "pl-PL");
        private LanguageInfo RussianInfo {
            get;
        } = new LanguageInfo("Russian [Русский]", "ru-RU");
        private LanguageInfo SwedishInfo {
            get;
        } = new LanguageInfo("Swedish [Svenska]", "sv-SE");
        private LanguageInfo ThaiInfo {
            get;
        } = new LanguageInfo("Thai [ไทย]", "th-TH");
        private LanguageInfo JapaneseInfo {
            get;
        } = new LanguageInfo("Japanese [日本語]", "ja-JP");
        private LanguageInfo HindiInfo {
            get;
        } = new LanguageInfo("Hindi [हिंदी]", "hi-IN");
        private LanguageInfo ChineseInfo {
            get;
        } = new LanguageInfo("Chinese, Simplified [简体中文]", "zh-CN");
        private LanguageInfo HebrewInfo {
            get;
        } = new LanguageInfo("Hebrew [עִברִית]", "he-IL");
        private LanguageInfo ArabicInfo {
            get;
        } = new LanguageInfo("Arabic [عربى]", "ar-EG");
        public LanguageProvider(string productName) {
            // The list is built once, so the two Portuguese entries keep the instances created
            // here.
            Languages = InitializeLanguages();
            registryStore = new LanguageRegistryStore(productName);
        }
        public IEnumerable<LanguageInfo> Languages {
            get;
            private set;
        }
        /// <summary>
        /// Returns a new instance on every read; only the one captured in Languages is ever handed
        /// out.
        /// </summary>
        private LanguageInfo PortugueseBrazilianInfo {
            get {
                return new LanguageInfo("Portuguese [Português Brasileiro]", "pt-BR");
            }
        }
        private LanguageInfo PortugueseInfo {
            get {
                return new LanguageInfo("Portuguese [Português Europeu]", "pt-PT");
            }
        }
        public LanguageInfo GetLanguageOrDefault() {
            if (!registryStore.TryReadLanguage(out string language)) {
                // The system fallback is a two-letter code such as "de", which the old-code table
                // turns into a culture name.
                language = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
            }
            return GetLocalizedLanguageOrDefault(language);
        }
        private LanguageInfo GetLocalizedLanguageOrDefault(string language) {
            // Upper-casing lets lower-case codes hit the upper-case keys of the old-code table,
            // and the later name comparison ignores case. Example: "pt" becomes "PT", maps to
            // "pt-BR" and matches Portuguese Brazilian.
            string langCode = language.ToUpper();
            LanguageInfo result;
            // Empty or whitespace input skips matching and gives English.
            if (!string.IsNullOrWhiteSpace(langCode)) {
                try {
                    Dictionary<string, string> oldcodes = GetOldToNewLanguageCodesMappings();
                    if (oldcodes.ContainsKey(langCode)) {
                        langCode = oldcodes[langCode];
                    }
                    // First throws when no culture name matches, e.g. for a code "KO", and the
                    // catch turns that into English. A full name such as "DE-DE" skips the table
                    // and still matches "de-DE".
                    result = Languages.First(l => string.Equals(l.CultureName, langCode, StringComparison.OrdinalIgnoreCase));
                } catch {
                    result = EnglishInfo;
                }
            } else {
                result = EnglishInfo;
            }
            return result;
        }
        /// <summary>
        /// The order here is the order of the Languages list offered to callers.
        /// </summary>
        private IEnumerable<LanguageInfo> InitializeLanguages() {
            return new[]
            {
                EnglishInfo,
                BulgarianInfo,
                CzechInfo,
                GermanInfo,
                SpanishInfo,
                FrenchInfo,
                ItalianInfo,
                PolishInfo,
                PortugueseBrazilianInfo,
                PortugueseInfo,
                RussianInfo,
                SwedishInfo,
                ThaiInfo,
                JapaneseInfo,
                HindiInfo,
                ChineseInfo,
                HebrewInfo,
                ArabicInfo
            };
        }
        /// <summary>
        /// Maps two-letter codes and "ZH_CN" to culture names. "PT" goes to Brazilian Portuguese,
        /// so pt-PT is reached only through a full "pt-PT" value.
        /// </summary>
        private Dictionary<string, string> GetOldToNewLanguageCodesMappings() {
            return new Dictionary<string, string>() {
                { "EN", "en-US" },
                { "BG", "bg-BG" },
                { "CS", "cs-CZ" },
                { "DE", "de-DE" },
                { "ES", "es-ES" },
                { "FR", "fr-FR" },
                { "IT", "it-IT" },
                { "PL", "pl-PL" },
                { "PT", "pt-BR" },
                { "RU", "ru-RU" },
                { "SV", "sv-SE" },
                { "TH", "th-TH" },
                { "JA", "ja-JP" },
                { "HI", "hi-IN" },
                { "ZH", "zh-CN" },
                { "ZH_CN", "zh-CN" },
                { "HE", "he-IL" },
                { "AR", "ar-EG" }
            };
        }
    }
}
