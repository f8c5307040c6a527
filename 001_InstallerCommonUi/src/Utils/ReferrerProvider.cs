/*
 * Returns the text after the last "_RFR_" in the process name, e.g. "setup_RFR_abc" gives "abc".
 */
using System.Diagnostics;
using System.Linq;

namespace InstallerCommon.Ui.Utils
{
	public class ReferrerProvider
	{
		public string GetReferrer()
		{
			var strings = Process.GetCurrentProcess().ProcessName.Split(new[] { "_RFR_" }, System.StringSplitOptions.RemoveEmptyEntries);
			// Fewer than two non-empty pieces, as in "_RFR_abc" or "setup", gives an empty string.
			if (strings.Length <= 1)
				return string.Empty;

			return strings.Last();
		}
	}
}
