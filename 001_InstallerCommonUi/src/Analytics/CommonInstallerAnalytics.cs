/*
 * Turns installer timings and cancellations into analytics events sent through
 * MSAnalytics.TrackEvent. Duration events round the seconds to a whole number and send it both as
 * the event value and inside a label, under the time-measurement category. Cancel events sort the
 * elapsed seconds into fixed ranges and put the stage name in front to form the label. Subclasses
 * supply the permile tracking and can use the Windows label helper.
 */
using Microsoft.Win32;
using System;
using System.Linq;
using InstallerCommon.Ui.Utils;

namespace InstallerCommon.Ui.Analytics
{
    public abstract class CommonInstallerAnalytics
    {
        /// <summary>
        /// Closed ranges in seconds, searched in order, so a boundary value such as 10 falls in the
        /// earlier range 0-10; the last range has no practical upper limit.
        /// </summary>
        private static readonly Interval[] InstallProgressCancelledIntervals = {
            new Interval(0, 10),
            new Interval(10, 30),
            new Interval(30, 60),
            new Interval(60, 90),
            new Interval(90, 120),
            new Interval(120, Double.MaxValue)};

        /// <summary>
        /// Left to subclasses; the static helpers below need no instance.
        /// </summary>
        public abstract void TrackPermileReceivedFromWeb();
        public abstract void TrackPermileGenerated();

        protected static string GetWindowsInfoLabel()
        {
            string productName;
            RegistryReader.TryReadRegistry(RegistryHive.LocalMachine, "SOFTWARE\\Microsoft\\Windows NT\\CurrentVersion", "ProductName", out productName);
            // Appends the OS bitness to the registry product name, giving the product name
            // followed by ".64 bit" on a 64-bit system.
            return Environment.Is64BitOperatingSystem ? productName + ".64 bit" : productName + ".32 bit";
        }

        public static void TrackMSIDownloaded(double seconds)
        {
            TrackTimeForAction(MSAnalytics.ACTION_MSI_DOWNLOADED, seconds);
        }

        public static void TrackMSICached(double seconds)
        {
            TrackTimeForAction(MSAnalytics.ACTION_MSI_CACHED, seconds);
        }

        public static void TrackMSIExecutedOnInstall(double seconds)
        {
            TrackTimeForAction(MSAnalytics.ACTION_MSI_EXECUTED_ON_INSTALL, seconds);
        }

        public static void TrackPackagesExecutedOnInstall(double seconds)
        {
            TrackTimeForAction(MSAnalytics.ACTION_INSTALL_PACKAGES_COMPLETED_ON_INSTALL, seconds);
        }

        public static void TrackMSIExecutedOnUpdate(double seconds)
        {
            TrackTimeForAction(MSAnalytics.ACTION_MSI_EXECUTED_ON_UPDATE, seconds);
        }
        
        public static void TrackPackagesExecutedOnUpdate(double seconds)
        {
            TrackTimeForAction(MSAnalytics.ACTION_INSTALL_PACKAGES_COMPLETED_ON_UPDATE, seconds);
        }

        /// <summary>
        /// The event sent is the confirm-uninstall view action under the app-installer category.
        /// </summary>
        public static void TrackSubscriptionInfoDialogView()
        {
            MSAnalytics.TrackEvent(MSAnalytics.ACTION_CONFIRM_UNINSTALL_VIEW, MSAnalytics.CATEGORY_APP_INSTALLER);
        }

        public static void TrackSubscriptionInfoDialogLink()
        {
            MSAnalytics.TrackEvent(MSAnalytics.ACTION_CONFIRM_UNINSTALL_LINK, MSAnalytics.CATEGORY_APP_INSTALLER);
        }

        public static void TrackInstallProgressCancel(string stage, double seconds)
        {
            var timeLabel = GetProgressCancelLabel(stage, seconds);
            MSAnalytics.TrackEvent(MSAnalytics.ACTION_INSTALL_PROGRESS_CANCELLED, MSAnalytics.CATEGORY_APP_INSTALLER, label: timeLabel);
        }

        public static void TrackUpdateProgressCancel(string stage, double seconds)
        {
            var timeLabel = GetProgressCancelLabel(stage, seconds);
            MSAnalytics.TrackEvent(MSAnalytics.ACTION_UPDATE_PROGRESS_CANCELLED, MSAnalytics.CATEGORY_APP_INSTALLER, label: timeLabel);
        }

        /// <summary>
        /// Example: stage "Download" and 45.2 seconds give "Download_30-60sec".
        /// </summary>
        private static string GetProgressCancelLabel(string stage, double seconds)
        {
            var timeLabel = GetTimeLabel(seconds);
            return stage + "_" + timeLabel;
        }

        private static string GetTimeLabel(double seconds)
        {
            // FirstOrDefault on a struct array yields default(Interval), with Min and Max both 0,
            // when no range holds the value, for example for negative seconds.
            var interval = InstallProgressCancelledIntervals.FirstOrDefault(
                candidate => candidate.Min <= seconds && seconds <= candidate.Max);

            if (interval.Equals(default(Interval)))
            {
                // An unmatched value becomes a single-point range, so -5 seconds yields
                // "-5--5sec".
                interval = new Interval(seconds, seconds);
            }

            string timeLabel;
            // Only the open-ended last range gets the "Over" form: 150 seconds gives "Over
            // 120sec", while 45 gives "30-60sec".
            if (interval.Max == Double.MaxValue)
            {
                timeLabel = string.Format("Over {0}sec", interval.Min);
            }
            else
            {
                timeLabel = string.Format("{0}-{1}sec", interval.Min, interval.Max);
            }

            return timeLabel;
        }

        private static void TrackTimeForAction(string action, double seconds)
        {
            // Midpoints round away from zero, so 2.5 seconds becomes 3, and the label reads "~ 3
            // second(s)" with 3 as the event value.
            var wholeSeconds = (int)Math.Round(seconds, MidpointRounding.AwayFromZero);
            var label = string.Format("~ {0} second(s)", wholeSeconds);
            MSAnalytics.TrackEvent(action, MSAnalytics.CATEGORY_TIME_MEASUREMENT, null, label, wholeSeconds);
        }
    }

    /// <summary>
    /// Pair of inclusive bounds for the cancel-time buckets; its default value is what marks a
    /// failed lookup.
    /// </summary>
    internal struct Interval
    {
        public Interval(double min, double max)
        {
            Min = min;
            Max = max;
        }

        public double Min { get; }
        public double Max { get; }
    }
}
