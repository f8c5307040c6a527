/*
 * Custom dimension keys that MSAnalytics.TrackEvent sends to the main analytics account.
 */
namespace InstallerCommon.Ui.Analytics
{
    public enum Dimension
    {
        CLICKED_BY = 1,
        MODULE = 2,
        AB_TEST_GROUP = 4,
        NUM_DAYS = 5,
        ERROR_CODE = 11,
        REFERRER = 20,
    }
}
