/*
 * Adapts the installer's progress page to the current installation mode by changing its title,
 * subtitle and status texts, and raises extra display flags as installation proceeds. The
 * constructor reads the major-upgrade flag from the main window. It subscribes to the
 * bootstrapper's MSI messages, to the main view model's cancel event and to this object's own
 * PropertyChanged, then sets the starting texts. Later changes to PackageProgress, PhaseName,
 * PackageName and Progress update derived flags. During install, the title and subtitle switch
 * once when package progress reaches 50. MSI action-start messages that arrive at exactly 100
 * percent decide whether the WVRT state and its indeterminate message are shown.
 */
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using Xeam.VisualInstaller;
using Xeam.VisualInstaller.Localization;

namespace OfficeSuiteSetupApp.Ui
{
	public class ProgressPageCustomViewModel : ProgressPageViewModel
	{
		#region private members

		/// <summary>
		/// Kept so the MSI message handler can check whether the user has canceled.
		/// </summary>
		private readonly MainWindowViewModel mainViewModel;

        /// <summary>
        /// Read once in the constructor and false when the main window is not a MainWindow.
        /// </summary>
        private readonly bool isMajorUpgrade;

        #endregion private members

        public ProgressPageCustomViewModel(MainWindowViewModel mainViewModel) : base(mainViewModel)
		{

			this.mainViewModel = mainViewModel;

            var mainWindow = this.mainViewModel.MainWindow as MainWindow;

            this.isMajorUpgrade = mainWindow != null ? mainWindow.IsMajorUpgrade : false;

			this.Bootstrapper.ExecuteMsiMessage += ExecuteMsiMessage;

			mainViewModel.InstallationCanceled += new OnInstallationCanceled(InstallationCanceled);
            
            this.PropertyChanged += new PropertyChangedEventHandler(ProgressPageCustomViewModel_PropertyChanged);

			// Holds the title the base constructor set, so install and repair keep it and only
			// remove replaces it.
			string title = this.Title;

			this.Title = this.InstallationMode == Xeam.VisualInstaller.Status.InstallationMode.Remove ? LocalizationReader.GetString("ProgressPage_UninstallTitle") : title;
			this.Subtitle = this.InstallationMode == Xeam.VisualInstaller.Status.InstallationMode.Remove ? LocalizationReader.GetString("ProgressPage_SubtitleUninstalling") : LocalizationReader.GetString("ProgressPage_FourModules");

			// Only install clears IndeterminateMessage here; remove and repair do not assign it.
			if (this.InstallationMode == Xeam.VisualInstaller.Status.InstallationMode.Install)
			{
				this.InstallProgressText = LocalizationReader.GetString("InstallProgressText");
				this.IndeterminateMessage = string.Empty;
			}
			else if (this.InstallationMode == Xeam.VisualInstaller.Status.InstallationMode.Remove)
			{
				this.InstallProgressText = LocalizationReader.GetString("UninstallProgressText");
			}
			else if (this.InstallationMode == Xeam.VisualInstaller.Status.InstallationMode.Repair)
			{
                this.InstallProgressText = LocalizationReader.GetString("RepairProgressText");
            }
            // The progress text is visible only during install, and the cancel handler can hide it
            // again.
            this.IsInstallProgressTextVisible = this.InstallationMode == Xeam.VisualInstaller.Status.InstallationMode.Install;
		}

        #region PropertyChanged handler
        
        private void ProgressPageCustomViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // HalfProgressReached makes this a one-time switch: the first PackageProgress
            // notification at 50 or more sets the flag, so later notifications skip this branch.
            if (e.PropertyName == "PackageProgress" && this.InstallationMode == Xeam.VisualInstaller.Status.InstallationMode.Install && !this.HalfProgressReached)
            {
                if (this.PackageProgress >= 50)
                {
                    this.HalfProgressReached = true;
                    var mainWindow = this.MainWindowViewModel.MainWindow  as MainWindow;
                    // BeginInvoke queues the visual state change and the new texts on the
                    // application's dispatcher, so they run asynchronously on the UI thread.
                    System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() => 
                    { 
                        mainWindow?.GoToState("UnderHalfProgressToAbove", false);
                        this.Title = LocalizationReader.GetString("ProgressPage_TitleAbove50Percent");
                        this.Subtitle = LocalizationReader.GetString("ProgressPage_SubtitleAbove50Percent");
                    }));
                }
            }
            else if(e.PropertyName == "PhaseName" || e.PropertyName == "PackageName")
            {
                // CustomPackageMessage is computed and has no setter, so its change notice must be
                // raised by hand whenever either part changes.
                this.OnPropertyChanged("CustomPackageMessage");
                // Only the exact literal hides the message, so any other package name, including a
                // null one, shows it.
                if (this.PackageName != "Package: OfficeSuite")
                {
                    this.ShouldShowCustomPackageMessage = true;
                }
                else
                {
                    this.ShouldShowCustomPackageMessage = false;
                }
            }

            // Checked for every notification, whichever branch above ran.
            if (this.isMajorUpgrade)
            {
                if (e.PropertyName == "Progress")
                {
                    // For example, Progress 75 sets the flag and 76 clears it, while values below
                    // 75 leave it unchanged.
                    if (this.Progress == 75)
                    {
                        this.IsMajorUpgradeAt75Percent = true;
                    }
                    else if (this.Progress >  75)
                    {
                        this.IsMajorUpgradeAt75Percent = false;
                    }
                }
                    
            }

		}
        
        #endregion

        #region public properties 

        /// <summary>
        /// Joins the phase and package with one space, so phase "A" and package "B" give "A B".
        /// </summary>
        public string CustomPackageMessage
        {
            get { return this.PhaseName + " " + this.PackageName; }
        }

        public string IndeterminateMessage
        {
            get { return this.GetValue(() => this.IndeterminateMessage); }
            private set { this.SetValue(() => this.IndeterminateMessage, value); }
        }

        public bool HalfProgressReached
        {
            get { return this.GetValue(() => this.HalfProgressReached); }
            private set { this.SetValue(() => this.HalfProgressReached, value); }
        }

        public string InstallProgressText
        {
            get { return this.GetValue(() => this.InstallProgressText); }
            set { this.SetValue(() => this.InstallProgressText, value); }
        }

        public bool IsInstallProgressTextVisible
        {
            get { return this.GetValue(() => this.IsInstallProgressTextVisible); }
            set { this.SetValue(() => this.IsInstallProgressTextVisible, value); }
        }

        public bool ShouldShowCustomPackageMessage
        {
            get { return this.GetValue(() => this.ShouldShowCustomPackageMessage); }
            set { this.SetValue(() => this.ShouldShowCustomPackageMessage, value); }
        }

        /// <summary>
        /// Set only by the MSI message handler when progress is at 100.
        /// </summary>
        public bool IsWVRTInstalationStarted
        {
            get { return this.GetValue(() => this.IsWVRTInstalationStarted); }
            private set { this.SetValue(() => this.IsWVRTInstalationStarted, value); }
        }

        public bool IsMajorUpgradeAt75Percent
        {
            get { return this.GetValue(() => this.IsMajorUpgradeAt75Percent); }
            private set { this.SetValue(() => this.IsMajorUpgradeAt75Percent, value); }
        }

        private string WVRTInstallingMessage
		{
			get { return LocalizationReader.GetString("InstallingWVRT"); }
		}

        #endregion public properties

        #region event handlers

        /// <summary>
        /// Install hides the progress text, while remove and repair replace it with a canceled
        /// message; other modes change nothing.
        /// </summary>
        private void InstallationCanceled(object sender, InstallationCanceledEventArgs e)
		{
			if (this.InstallationMode == Xeam.VisualInstaller.Status.InstallationMode.Install)
			{
				this.IsInstallProgressTextVisible = false;
			}
			else if (this.InstallationMode == Xeam.VisualInstaller.Status.InstallationMode.Remove)
			{
				this.InstallProgressText = LocalizationReader.GetString("UninstallCanceledText");
			}
			else if (this.InstallationMode == Xeam.VisualInstaller.Status.InstallationMode.Repair)
			{
				this.InstallProgressText = LocalizationReader.GetString("RepairCanceledText");
			}
		}

		private void ExecuteMsiMessage(object sender, ExecuteMsiMessageEventArgs e)
		{
			// The lock keeps overlapping MSI message callbacks from changing the WVRT flag and
			// message at the same time.
			lock(this)
			{ 
				if (e.MessageType == InstallMessage.ActionStart)
				{
                if (this.InstallationMode == Xeam.VisualInstaller.Status.InstallationMode.Install || this.InstallationMode == Xeam.VisualInstaller.Status.InstallationMode.Repair)
					{
						if (!this.mainViewModel.Canceled)
						{
							// Nothing changes below exactly 100 percent. At 100, an action text
							// containing "WVRT" sets the flag and message, and any other action
							// start clears only the flag, leaving IndeterminateMessage as it was.
							if (this.Progress == 100 && e.Message.Contains("WVRT"))
							{
								this.IsWVRTInstalationStarted = true;
								this.IndeterminateMessage = this.WVRTInstallingMessage;
							}
							else if (this.Progress == 100)
							{
								IsWVRTInstalationStarted = false;
							}
						}
					}
				}
			}
		}
        #endregion event handlers
    }
}
