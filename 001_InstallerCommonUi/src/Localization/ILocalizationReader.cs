/*
 * Contract for turning a resource key into localized text.
 */
namespace InstallerCommon.Ui.Localization
{
    public interface ILocalizationReader
    {
        string Localize(string resourceKey);
    }
}
