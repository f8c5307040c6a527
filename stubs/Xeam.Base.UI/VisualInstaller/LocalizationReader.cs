// Stand-in for the bootstrapper UI framework (namespaces Xeam.*) that hosts this plug-in inside WiX Burn.
// It is not rebuilt: only the members the project calls, with the least behaviour that lets its code run.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Newtonsoft.Json;

namespace Xeam.VisualInstaller.Localization
{
    /// <summary>
    /// Looks strings up by key in the project's string files, one a culture ("en-US.json", a flat
    /// object of key and text). A key missing for the culture falls back to English, then to the key.
    /// </summary>
    public class LocalizationReader
    {
        private const string FallbackCulture = "en-US";
        private readonly string stringsFolder;
        private readonly Dictionary<string, Dictionary<string, string>> strings = new Dictionary<string, Dictionary<string, string>>();

        public LocalizationReader(string stringsFolder)
        {
            this.stringsFolder = stringsFolder;
            Culture = CultureInfo.GetCultureInfo(FallbackCulture);
        }

        public CultureInfo Culture { get; set; }

        public string GetString(string key)
        {
            if (Load(Culture.Name).TryGetValue(key, out var text) || Load(FallbackCulture).TryGetValue(key, out text))
            {
                return text;
            }

            return key;
        }

        private Dictionary<string, string> Load(string cultureName)
        {
            if (!strings.TryGetValue(cultureName, out var cultureStrings))
            {
                var path = Path.Combine(stringsFolder, cultureName + ".json");
                cultureStrings = File.Exists(path)
                    ? JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(path))
                    : new Dictionary<string, string>();
                strings[cultureName] = cultureStrings;
            }

            return cultureStrings;
        }
    }
}
