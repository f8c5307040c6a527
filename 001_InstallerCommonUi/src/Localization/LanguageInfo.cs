namespace InstallerCommon.Ui.Localization
{
    /// <summary>
    /// A language the installer offers: the name shown in the language list and its culture name,
    /// e.g. "de-DE".
    /// </summary>
    public class LanguageInfo
    {
        public LanguageInfo(string displayName, string cultureName)
        {
            DisplayName = displayName;
            CultureName = cultureName;
        }

        public string DisplayName { get; }

        public string CultureName { get; }
    }
}
