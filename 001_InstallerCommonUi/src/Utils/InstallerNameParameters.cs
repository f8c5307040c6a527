using System.Diagnostics;
using System.Linq;

namespace InstallerCommon.Ui.Utils
{
    public class InstallerNameParameters
    {
        private const string InstallerIdMarker = "_IID_";
        private const string ReferrerMarker = "_RFR_";

        /// <summary>
        /// The installer id follows the last "_IID_" in the setup's file name and ends where a
        /// referrer marker starts: "OfficeSuiteSetup_IID_42_RFR_mail" gives "42".
        /// </summary>
        public bool TryGetInstallerId(out string installerId)
        {
            installerId = null;
            var strings = Process.GetCurrentProcess().ProcessName.Split(new[] { InstallerIdMarker }, System.StringSplitOptions.None);
            if (strings.Length <= 1)
                return false;

            installerId = strings.Last().Split(new[] { ReferrerMarker }, System.StringSplitOptions.None).First();
            return !string.IsNullOrWhiteSpace(installerId);
        }
    }
}
