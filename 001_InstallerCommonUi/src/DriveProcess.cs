/*
 * Finds, starts and brings forward the sync application's process by its name. Run and RunSilently
 * launch the executable from a given install folder and log failures rather than throwing. The
 * logger is optional, so with the parameterless constructor failures pass silently. ActivateWindow
 * first grants the running process foreground rights, then sets a named auto-reset event shared
 * across processes.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.Principal;
using System.Threading;
using Xeam.VisualInstaller.Utilities;

namespace InstallerCommon.Ui
{
	public class DriveProcess
	{
		public const string Name = "MobiDrive";
		private const string ExeName = "MobiDrive.exe";
		private const string ActivateEvent = "OfficeSuite.Synchronizer.Activate";
		private const string SilentArgument = "/silent";
		private readonly Logger logger;

		[DllImport("user32.dll")]
		private static extern bool AllowSetForegroundWindow(int dwProcessId);

		public DriveProcess(Logger logger)
		{
			this.logger = logger;
		}
		public DriveProcess()
        {

        }

		public bool IsRunning()
		{
			// Process names are matched without the ".exe" extension, so this uses Name rather
			// than ExeName.
			return Process.GetProcessesByName(Name).FirstOrDefault() != null;
		}

		public void Run(string installPath)
		{
			try
			{                
                Process.Start(Path.Combine(installPath, ExeName));
            }
			catch
			{
				logger?.Log("Failed to start Synchronizer.");
			}
		}

        public void RunSilently(string installPath)
        {
            try
            {
                Process.Start(Path.Combine(installPath, ExeName), SilentArgument);
            }
            catch (Exception)
            {
                logger?.Log("Failed to start Synchronizer.");
            }
        }       

        public bool AllowSetForegroundWindow()
		{
			var exists = false;
			var process = Process.GetProcessesByName(Name).FirstOrDefault();
			if (process != null)
			{
				// False either when no process is found or when Windows refuses the grant.
				exists = AllowSetForegroundWindow(process.Id);
			}

			return exists;
		}

		public void ActivateWindow()
		{
			this.AllowSetForegroundWindow();

			// If no other process holds this event open, it is destroyed when the handle is
			// disposed, so the signal reaches only a process that already has it open.
			using (var waitHandle = new EventWaitHandle(false, EventResetMode.AutoReset, ActivateEvent))
			{
				waitHandle.Set();
			}
		}
	}
}
