/*
 * Joins two A/B test group names with an underscore and drops any that are null, empty or
 * whitespace.
 */
using System.Linq;

namespace InstallerCommon.Ui
{
    public class ABTestGroupProvider
    {
        private string[] abTestGroups;

        public ABTestGroupProvider(string viewModeGroup, string multiplePlansGroup)
        {
            this.abTestGroups = new[] { viewModeGroup, multiplePlansGroup };
        }

        public string Provide()
        {
            string joinedAbTestGroups = string.Empty;
            // Example: ("A", "") gives "A", ("A", "B") gives "A_B", and two blank groups give an
            // empty string rather than null.
            var nonEmptyAbTestGroups = abTestGroups.Where(group => !string.IsNullOrWhiteSpace(group));

            if (nonEmptyAbTestGroups.Any())
            {
                joinedAbTestGroups = string.Join("_", nonEmptyAbTestGroups);
            }

            return joinedAbTestGroups;
        }
    }
}
