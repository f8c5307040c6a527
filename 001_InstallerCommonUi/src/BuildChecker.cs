/*
 * Every build type counts as production except the exact, case-sensitive values Night, Test and
 * Experimental, so null counts as production too.
 */
namespace InstallerCommon.Ui
{
    public static class BuildChecker
    {
        public static bool IsProduction(string buildType)
        {
            if (buildType == "Night" || buildType == "Test" || buildType == "Experimental")
            {
                return false;
            }

            return true;
        }
    }
}
