/*
 * Custom dimension keys that MSAnalytics.TrackWebEvent sends to the web analytics account.
 */
namespace InstallerCommon.Ui.Analytics
{
    public enum WebDimension
    {
        REFERRER = 1,
        AB_TEST_GROUP = 2,
        ERROR_CODE = 11,
    }
}
