/*
 * Asks another process to close by setting a named, system-wide auto-reset event; this has an
 * effect only if some process waits on that name.
 */
using System.Threading;

namespace InstallerCommon.Ui.Utils
{
    public class AppStopper
    {
        public static void StopDrive()
        {
            using (EventWaitHandle statusEvent = new EventWaitHandle(false, EventResetMode.AutoReset, "OfficeSuite.Synchronizer.Close"))
            {
                statusEvent.Set();
            }
        }
    }
}
