/*
 * Times installer phases for a single package by listening to bootstrapper events. Each successful
 * timing is reported through CommonInstallerAnalytics on the main window's dispatcher and also
 * written to the model's logger. Track must be called to start listening. Acquiring the package is
 * timed as either a download or a cache operation. Running the package and the whole execute phase
 * are timed only in Install mode, and they are reported as an update when the last related-package
 * detection was a minor update; a major-upgrade detection detaches the timing handlers.
 */
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using System.Diagnostics;
using Xeam.VisualInstaller;
using Xeam.VisualInstaller.Status;

namespace InstallerCommon.Ui.Analytics
{
    public class PhasesMeasure
    {
        private readonly MainWindowViewModel mainVm;
        private readonly string packageId;
        private readonly System.Windows.Threading.Dispatcher dispatcher;
        /// <summary>
        /// The cache-acquire begin handler restarts exactly one of these two, and the
        /// cache-complete handler stops whichever is running, checking download first.
        /// </summary>
        private Stopwatch msiDownloadAcquireStopWatch;
        private Stopwatch msiCacheAcquireStopWatch;
        private Stopwatch packagesExecuteStopWatch;
        private Stopwatch msiExecuteStopWatch;
        /// <summary>
        /// Overwritten by every related-package detection, so the last one decides whether execute
        /// timings count as install or update.
        /// </summary>
        private bool isMinorUpdate = false;

        public PhasesMeasure(MainWindowViewModel mainVm, string packageId)
        {
            this.mainVm = mainVm;
            this.dispatcher = mainVm.MainWindow.Dispatcher;
            this.packageId = packageId;
            msiDownloadAcquireStopWatch = new Stopwatch();
            msiCacheAcquireStopWatch = new Stopwatch();
            packagesExecuteStopWatch = new Stopwatch();
            msiExecuteStopWatch = new Stopwatch();
        }

        /// <summary>
        /// Attaches all handlers; calling this twice attaches them twice, and each phase would then
        /// be reported twice.
        /// </summary>
        public void Track()
        {
            this.mainVm.Bootstrapper.DetectRelatedMsiPackage += Bootstrapper_DetectRelatedMsiPackage;
            this.mainVm.Bootstrapper.CacheAcquireBegin += Bootstrapper_CacheAcquireBegin;
            this.mainVm.Bootstrapper.CachePackageComplete += Bootstrapper_CachePackageComplete;
            this.mainVm.Bootstrapper.ExecuteBegin += Bootstrapper_ExecuteBegin;
            this.mainVm.Bootstrapper.ExecuteComplete += Bootstrapper_ExecuteComplete;
            this.mainVm.Bootstrapper.ExecutePackageBegin += Bootstrapper_ExecutePackageBegin;
            this.mainVm.Bootstrapper.ExecutePackageComplete += Bootstrapper_ExecutePackageComplete;
        }
        
        /// <summary>
        /// The detection handler stays attached, so later detections still update isMinorUpdate.
        /// </summary>
        private void UnsubscribeFromEvents()
        {
            this.mainVm.Bootstrapper.CacheAcquireBegin -= Bootstrapper_CacheAcquireBegin;
            this.mainVm.Bootstrapper.CachePackageComplete -= Bootstrapper_CachePackageComplete;
            this.mainVm.Bootstrapper.ExecuteBegin -= Bootstrapper_ExecuteBegin;
            this.mainVm.Bootstrapper.ExecuteComplete -= Bootstrapper_ExecuteComplete;
            this.mainVm.Bootstrapper.ExecutePackageBegin -= Bootstrapper_ExecutePackageBegin;
            this.mainVm.Bootstrapper.ExecutePackageComplete -= Bootstrapper_ExecutePackageComplete;
        }

        private void Bootstrapper_DetectRelatedMsiPackage(object sender, DetectRelatedMsiPackageEventArgs e)
        {
           // After a major upgrade, no phase that completes later is timed or reported.
           if(e.Operation == RelatedOperation.MajorUpgrade)
           {
                UnsubscribeFromEvents();
           }
           isMinorUpdate = e.Operation == RelatedOperation.MinorUpdate;
        }

        private void Bootstrapper_CacheAcquireBegin(object sender, CacheAcquireBeginEventArgs e)
        {
            // Only the tracked package is timed; the payload id is compared with the package id
            // given to the constructor.
            if (e.PayloadId != packageId)
            {
                return;
            }
            if (e.Operation == CacheOperation.Download)
            {
                // Restart resets to zero, so a repeated acquire measures only the latest attempt.
                msiDownloadAcquireStopWatch.Restart();
            }
            else
            {
                msiCacheAcquireStopWatch.Restart();
            }
        }

        private void Bootstrapper_CachePackageComplete(object sender, CachePackageCompleteEventArgs e)
        {
            if (e.PackageId != packageId)
            {
                return;
            }
            // When both watches are running, only the download one is stopped and reported on this
            // call.
            if (msiDownloadAcquireStopWatch.IsRunning)
            {
                msiDownloadAcquireStopWatch.Stop();
                // The watch is stopped even on failure, but the time is reported only when the
                // result lets the chain go on and the status is 0.
                if (IsOperationSuccessful(e.Result) && IsStatusSuccess(e.Status))
                {
                    // Elapsed is copied into a local, so the lambda sent to the dispatcher reports
                    // the stopped value.
                    var downloadAcquired = msiDownloadAcquireStopWatch.Elapsed;
                    // Invoke runs the tracking call on the window's dispatcher thread and blocks
                    // this handler until it finishes.
                    dispatcher.Invoke( () => CommonInstallerAnalytics.TrackMSIDownloaded(downloadAcquired.TotalSeconds));
                    
                    mainVm.Model.Logger.Log(string.Format(
                        " ===== Track MSi downloaded: Downloaded for {0}, id: {1}, result: '{2}', status: '{3}'",
                        downloadAcquired,
                        e.PackageId,
                        e.Result,
                        e.Status));
                }
            }
            else if (msiCacheAcquireStopWatch.IsRunning)
            {
                msiCacheAcquireStopWatch.Stop();
                if (IsOperationSuccessful(e.Result) && IsStatusSuccess(e.Status))
                {
                    var cacheAcquired = msiCacheAcquireStopWatch.Elapsed;
                    dispatcher.Invoke(() => CommonInstallerAnalytics.TrackMSICached(cacheAcquired.TotalSeconds));
                    mainVm.Model.Logger.Log(string.Format(
                        " ====== Track MSI cached: CacheAcquireComplete for {0}, id: {1}, Result: {2}, Status: {3}",
                        cacheAcquired,
                        e.PackageId,
                        e.Result,
                        e.Status));
                }
            }
        }

        private void Bootstrapper_ExecuteBegin(object sender, ExecuteBeginEventArgs e)
        {
            if (mainVm.InstallationMode == InstallationMode.Install)
            {
                // Start, unlike Restart, keeps earlier elapsed time, so a second execute phase in
                // the same run adds to the first.
                packagesExecuteStopWatch.Start();
            }
        }

        private void Bootstrapper_ExecutePackageBegin(object sender, ExecutePackageBeginEventArgs e)
        {
            // Requires Install mode, the tracked package id and a package that will actually
            // execute.
            if (mainVm.InstallationMode == InstallationMode.Install && e.ShouldExecute && e.PackageId == packageId)
            {
                msiExecuteStopWatch.Start();
            }
        }

        private void Bootstrapper_ExecutePackageComplete(object sender, ExecutePackageCompleteEventArgs e)
        {
            // The complete event can carry any package id, so other packages are filtered out
            // here, as at begin.
            if (mainVm.InstallationMode != InstallationMode.Install || e.PackageId != packageId)
            {
                return;
            }
            msiExecuteStopWatch.Stop();
            // Only the result is checked here; the status is logged but does not decide whether
            // the time is reported.
            if (IsOperationSuccessful(e.Result))
            {
                var msiExecuted = msiExecuteStopWatch.Elapsed;
                // The same timing goes under the update action or the install action, depending on
                // the last detection.
                if(isMinorUpdate)
                {
                    dispatcher.Invoke(() => CommonInstallerAnalytics.TrackMSIExecutedOnUpdate(msiExecuted.TotalSeconds));
                }
                else
                {
                    dispatcher.Invoke(() => CommonInstallerAnalytics.TrackMSIExecutedOnInstall(msiExecuted.TotalSeconds));
                }
                mainVm.Model.Logger.Log(string.Format(
                    " ====== Track MSI executed: ExecutePackageCompleted for {0}, id: {1}, Result: {2}, Status: {3}, Update: {4}.",
                    msiExecuted,
                    e.PackageId,
                    e.Result,
                    e.Status,
                    isMinorUpdate));
            }
        }

        private void Bootstrapper_ExecuteComplete(object sender, ExecuteCompleteEventArgs e)
        {
            if (mainVm.InstallationMode != InstallationMode.Install)
            {
                return;
            }
            packagesExecuteStopWatch.Stop();
            // The whole execute phase is reported only for status 0, whatever the individual
            // package results were.
            if (IsStatusSuccess(e.Status))
            {
                var packagesExecuted = packagesExecuteStopWatch.Elapsed;
                if(isMinorUpdate)
                {
                    dispatcher.Invoke(() => CommonInstallerAnalytics.TrackPackagesExecutedOnUpdate(packagesExecuted.TotalSeconds));
                }
                else
                {
                    dispatcher.Invoke(() => CommonInstallerAnalytics.TrackPackagesExecutedOnInstall(packagesExecuted.TotalSeconds));
                }
                mainVm.Model.Logger.Log(string.Format(
                    " ====== Track Packages Executed: ExecuteCompleted for {0}, Status: {1}, Update: {2}.",
                    packagesExecuted,
                    e.Status,
                    isMinorUpdate));
            }
        }

        /// <summary>
        /// Any result that lets the chain go on counts as success, including None.
        /// </summary>
        private bool IsOperationSuccessful(Result result)
        {
            if (result == Result.None || result == Result.Ok ||
                result == Result.Yes || result == Result.Continue)
            {
                return true;
            }
            return false;
        }

        private bool IsStatusSuccess(int status)
        {
            // Statuses are HRESULTs, and 0 is the success code.
            return status == 0;
        }
    }
}
