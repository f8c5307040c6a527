/*
 * Represents one running process in an observable list. Each entry shows the window title or
 * process name and an icon taken from the matching executable in the install folder. The
 * constructor subscribes to the process exit event, and when the process exits the entry removes
 * itself from the shared collection through the WPF dispatcher. Callers can bring the process
 * window to the front, ask the process to close, or block until it exits.
 */
using InstallerCommon.Ui.Utils;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Xeam.VisualInstaller;
using Xeam.VisualInstaller.Utilities;

namespace InstallerCommon.Ui.ViewModels
{
    public class RunningAppInfoViewModel : INotifyPropertyChanged
    {
        private readonly Process process;
        /// <summary>
        /// Shared with the other entries, and this class removes items from it only through the
        /// dispatcher, because Process.Exited is raised on a thread-pool thread.
        /// </summary>
        private readonly ObservableCollection<RunningAppInfoViewModel> collection;
        private readonly Logger logger;
        private readonly ImageSource appIcon;

        /// <summary>
        /// Each instance removes itself from the shared collection when its process exits.
        /// </summary>
        public RunningAppInfoViewModel(Process process, ObservableCollection<RunningAppInfoViewModel> collection, Logger logger, string installPath)
        {
            this.process = process;
            this.collection = collection;
            this.logger = logger;

            logger.Log("Process " + process.Id + " is running");
            // A process without a visible main window has an empty MainWindowTitle, so the process
            // name is shown instead.
            this.AppName = !string.IsNullOrWhiteSpace(process.MainWindowTitle) ? process.MainWindowTitle : process.ProcessName;

            // If the icon cannot be read, the failure is logged and AppIcon stays null, but the
            // entry is still created.
            this.TryGetProcessIcon(process, out this.appIcon, installPath);

            // Exited is raised only after EnableRaisingEvents is true, and subscribing first
            // ensures a handler is in place before events can be delivered.
            process.Exited += this.Process_Exited;
            process.EnableRaisingEvents = true;
        }

        public string AppName { get; }

        public ImageSource AppIcon => this.appIcon;

        public void WaitForExit()
        {
            this.logger.Log($"Waiting for {this.AppName} with id '{this.process.Id}' to exit... HasExited: {this.process.HasExited}");
            // Waits in 200 ms steps so each step is logged. HasExited is checked first so an
            // already exited process is not waited on. The calling thread is blocked until the
            // loop ends.
            while (!this.process.HasExited && !this.process.WaitForExit(200))
            {
                this.logger.Log($"Waiting for process {this.process.ProcessName} with id '{this.process.Id}'. HasExited: {this.process.HasExited}");
            }

            this.logger.Log(this.AppName + " has exited.");
        }

        private void Process_Exited(object sender, EventArgs e)
        {
            this.logger.Log($"Received exit event for {this.AppName} with pid {this.process.Id}.");

            // Unsubscribing stops the handler from running again and drops the process's reference
            // to this entry.
            this.process.Exited -= this.Process_Exited;

            // BeginInvoke queues the removal without blocking the exit thread, so the log line
            // below may appear before the entry is removed.
            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                this.collection.Remove(this);
            }));

            this.logger.Log("Process " + this.AppName + " dispatched for being removed from collection.");
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public void ShowApplicationWindow()
        {
            try
            {
                WindowActivator.BringWindowToFront(this.process.Id);
            }
            catch (Exception)
            {
                this.logger.Log("Failed to show the application.");
            }
        }

        public void TryClose(Logger logger)
        { 
            try
            {
                // For the process named by DriveProcess.Name, the close request goes only through
                // its named event. A process named Mail gets a main-window close request and also
                // a named close event.
                if (this.process.ProcessName == DriveProcess.Name)
                {
                    AppStopper.StopDrive();
                }
                else
                {
                    this.process.CloseMainWindow();

                    if (this.process.ProcessName == "Mail")
                    {
                        using (EventWaitHandle statusEvent = new EventWaitHandle(false, EventResetMode.AutoReset, @"OfficeSuite.Mail.Close"))
                        {
                            statusEvent.Set();
                        }
                    }
                }
            }
            catch(Exception ex)
            {
                // Logs through the logger passed in as a parameter, not through the instance
                // field.
                logger.Log("Failed to close window for pid: " + this.process.Id + " error " + ex.ToString());
            }
        }

        private Boolean TryGetProcessIcon(Process process, out ImageSource appIcon, string installPath)
        {
            try
            {
                // The icon path assumes the executable is named after the process and sits
                // directly in installPath; any other location ends in the catch with no icon.
                string processFileName = Path.ChangeExtension(process.ProcessName, ".exe");
                using (var icon = System.Drawing.Icon.ExtractAssociatedIcon(Path.Combine(installPath, processFileName)))
                {
                    // The bitmap is created while the Icon is still undisposed, because it is read
                    // from the icon's handle.
                    appIcon = Imaging.CreateBitmapSourceFromHIcon(icon.Handle, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
                    return true;
                }
            }
            catch (Exception ex)
            {
                appIcon = null;
                logger.Log($"Failed get app icon for process: {process}. Error: {ex.ToString()}");
                return false;
           }
        }
    }
}
