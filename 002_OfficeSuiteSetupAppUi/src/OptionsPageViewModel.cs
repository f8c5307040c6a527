/*
 * View model for the install options page. It stores the shortcut and file-association choices as
 * bundle variables, works out the disk space the pending packages need, and validates the chosen
 * install directory against that size. The constructor computes PackageSize before the first
 * validation, and a PropertyChanged handler runs validation again whenever InstallDir or the base
 * class's PathValidationError changes. The result flows into IsInstallPathValid and into the
 * InstallPathError text, which picks one message by priority. InstallPath and PackageSize are
 * static, so other code reads the values of the most recent instance.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Input;
using Xeam.Base.MVVM;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using Xeam.VisualInstaller;
using Xeam.VisualInstaller.Localization;
using Xeam.VisualInstaller.Status;
using Xeam.VisualInstaller.Utilities;
using InstallerCommon.Ui;
using Xeam.VisualInstaller.Utilities.Export;
using InstallerCommon.Ui.Utils;
using Xeam.VisualInstaller.Configuration;

namespace OfficeSuiteSetupApp.Ui
{
    public class OptionsPageViewModel : InstallWelcomePageViewModel
    {
        internal const string OfficeSuitePackageId = "OfficeSuitePackage";
        private RelayCommand _installCommand;
        private RelayCommand _backCommand;
        /// <summary>
        /// Backing field for IsAbleToInstall; it is separate from the static IsInstallEnabled.
        /// </summary>
        public bool isInstallEnabled = false;
        private bool isDriveSpaceOverflow = false;

        /// <summary>
        /// Chains to the main constructor with a null main window view model.
        /// </summary>
        public OptionsPageViewModel()
            : this(null)
        {
            InitCommands();
        }

        /// <summary>
        /// 6.2 is the version number Windows 8 reports; IsWindowsVersionLessThan8 compares against
        /// it.
        /// </summary>
        private readonly Version Windows8Version = new Version(6, 2);

        public OptionsPageViewModel(MainWindowViewModel mainViewModel)
            : base(mainViewModel)
        {
            InitCommands();
            InitStrings();
            NextButtonEnabled = true;
            OnDesktopChecked = true;
            InStartMenuChecked = true;
            InstallPath = InstallDir;
            // PackageSize must be computed before ValidatePathsInternal, which passes it to the
            // size-overflow check.
            PackageSize = CalculatePackageSizes();
            IsInstallPathValid = ValidatePathsInternal();
            // Subscribed after the initial values are set; from here on, changes to InstallDir and
            // PathValidationError trigger revalidation.
            PropertyChanged += OptionsPageViewModel_PropertyChanged;
        }
        public string NextButtonText
        {
            get { return GetValue(() => NextButtonText); }
            set { SetValue(() => NextButtonText, value); }
        }
        public static bool IsInstallEnabled { get; set; }
        public bool IsAbleToInstall
        {
            get { return isInstallEnabled; }
            set
            {
                // Notifies only on an actual change, so setting the same value twice raises the
                // event once.
                if (isInstallEnabled != value)
                {
                    isInstallEnabled = value;
                    OnPropertyChanged("IsAbleToInstall");
                }
            }
        }

        /// <summary>
        /// Static: set from InstallDir in the constructor and on every InstallDir change, and
        /// shared by all instances.
        /// </summary>
        public static string InstallPath { get; private set; }

        /// <summary>
        /// Static byte total from CalculatePackageSizes; it is zero when every package is already
        /// present.
        /// </summary>
        public static ulong PackageSize { get; private set; }

        public string DesktopShortcutsText
        {
            get { return GetValue(() => DesktopShortcutsText); }
            set { SetValue(() => DesktopShortcutsText, value); }
        }

        public bool IsInstallPathValid
        {
            get { return GetValue(() => IsInstallPathValid); }
            // Also raises InstallPathError so the bound error text is read again whenever validity
            // is set.
            private set { SetValue(() => IsInstallPathValid, value); OnPropertyChanged("InstallPathError"); }
        }

        public string InstallPathError
        {
            get
            {
                var error = string.Empty;
                // Messages are chosen in priority order: an empty or whitespace path first, then
                // not enough space, then the base class's PathValidationError. A valid path yields
                // an empty string.
                if (!IsInstallPathValid)
                {
                    if (string.IsNullOrWhiteSpace(InstallDir))
                        error = LocalizationReader.GetString("ErrorMessage_InvalidPath_EmptyPath");
                    else if (isDriveSpaceOverflow)
                        error = LocalizationReader.GetString("ErrorMessage_NotEnoughSpace");
                    else
                        error = PathValidationError;
                }
                return error;
            }
        }

        public string RequiredSize
        {
            get { return GetValue(() => RequiredSize); }
            set { SetValue(() => RequiredSize, value); }
        }

        public string SubTitle
        {
            get { return GetValue(() => SubTitle); }
            set { SetValue(() => SubTitle, value); }
        }

        public bool NextButtonEnabled
        {
            get { return GetValue(() => NextButtonEnabled); }
            set { SetValue(() => NextButtonEnabled, value); }
        }

        public bool OnDesktopChecked
        {
            get
            {
                // Checked means the bundle variable is non-empty; the setter writes "1" or an
                // empty string.
                return !string.IsNullOrEmpty(ReadVariableFromBundle("INSTALLDESKTOPSHORTCUTS"));
            }
            set
            {
                WriteVariableToBundle("INSTALLDESKTOPSHORTCUTS", value ? "1" : "", false);
                OnPropertyChanged("OnDesktopChecked");
            }
        }

        public bool InStartMenuChecked
        {
            get
            {
                return !string.IsNullOrEmpty(ReadVariableFromBundle("INSTALLSTARTMENUSHORTCUTS"));
            }
            set
            {
                WriteVariableToBundle("INSTALLSTARTMENUSHORTCUTS", value ? "1" : "", false);
                OnPropertyChanged("InStartMenuChecked");
            }
        }
        public string OpenFilesByDefaultText
        {
            get { return GetValue(() => OpenFilesByDefaultText); }
            set { SetValue(() => OpenFilesByDefaultText, value); }
        }

        public bool IsWindowsVersionLessThan8
        {
            get
            {
                // Example: 6.1 (Windows 7) is less, but 6.2.9200 is not, because a defined build
                // number ranks above the unset build in Version(6, 2).
                return Environment.OSVersion.Version < Windows8Version;
            }
        }
        public bool OpenMSFilesChecked
        {
            get
            {
                var value = ReadVariableFromBundle("ASSOCIATEMSFILES");
                // Only the exact value "1" reads as checked; "0", empty or any other value reads
                // as unchecked.
                return "1".Equals(value);
            }
            set
            {
                // Unlike the shortcut options, clearing this option writes "0" rather than an
                // empty string.
                if(value)
                    WriteVariableToBundle("ASSOCIATEMSFILES", "1", overwrite: false);
                else
                    WriteVariableToBundle("ASSOCIATEMSFILES", "0", overwrite: false);

                OnPropertyChanged("OpenMSFilesChecked");
            }
        }

        public ICommand BackCommand
        {
            get
            {
                return _backCommand;
            }
        }
        public ICommand InstallCommand
        {
            get
            {
                return _installCommand;
            }
        }

        private string GetRequiredSize()
        {
            ulong packageSize = CalculatePackageSizes();
            // Example: if every package is already present, CalculatePackageSizes returns 0 and
            // the size of the present OfficeSuitePackage is shown instead; if that is also 0, the
            // text is empty.
            if (packageSize == 0)
                packageSize = CalculateOfficeSuitePackageSize();
            return GetTotalRequiredSizeString(packageSize);
        }
        internal void InitStrings()
        {
            Title = LocalizationReader.GetString("InstallOptionsTitle");
            SubTitle = LocalizationReader.GetString("InstallOptionsDescription");
            DesktopShortcutsText = LocalizationReader.GetString("DesktopShortcutsText");

            ButtonPreviousText = LocalizationReader.GetString("Button_Previous");
            NextButtonText = LocalizationReader.GetString("InstallOptionsPage_InstallButtonText");
            OpenFilesByDefaultText = LocalizationReader.GetString("OptionsPage_OpenFilesByDefault");

            // Derived from package sizes, so MainWindowViewModel.StatusInfo must already hold the
            // package list.
            RequiredSize = GetRequiredSize();
        }

        private void InitCommands()
        {
            _installCommand = new RelayCommand((param) => { Install(); });
            _backCommand = new RelayCommand((param) => GoBack());
        }

        private void GoBack()
        {
            Model.Logger.Log("OptionsPage: Returning to welcome page");
            MainWindowViewModel.PageStateMachine.SetPage("InstallWelcome", "Normal");
        }

        private void Install()
        {
            // The EULA is accepted and the mode set to Normal before either the launch or the page
            // change.
            EulaAccepter.AcceptEula(this);
            MainWindowViewModel.InstallationMode = InstallationMode.Normal;

            Model.Logger.Log("WelcomePage: Trying to stop office suite service.");
            RunningDocumentsPageViewModel.StopOfficeSuiteServices(Model.Logger);

            // Same check as in OptionsPage's click handler: with no running applications the
            // installation starts at once; otherwise the Normal transition is set and NextPage is
            // called.
            if (RunningDocumentsPageViewModel.GetRunningApps(Model.Logger).Count == 0)
            {
                LaunchInstallation();
            }
            else
            {
                MainWindowViewModel.Transition = "Normal";
                NextPage();
            }
        }

        private void OptionsPageViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "InstallDir")
            {
                // The new value is copied into the static InstallPath before validation.
                InstallPath = InstallDir;
                if (string.IsNullOrWhiteSpace(InstallDir))
                {
                    // The overflow flag is cleared so no stale space error remains;
                    // InstallPathError then reports the empty-path message.
                    isDriveSpaceOverflow = false;
                    IsInstallPathValid = false;
                }
                else
                {
                    IsInstallPathValid = ValidatePathsInternal();
                }
            }

            // Validation runs again when the base class updates its path error, but empty paths
            // are skipped.
            if (e.PropertyName == "PathValidationError" && !string.IsNullOrWhiteSpace(InstallDir))
                IsInstallPathValid = ValidatePathsInternal();

        }

        private bool ValidatePathsInternal()
        {
            DiskSpaceCalculator diskSpaceCalculator = new DiskSpaceCalculator(MainWindowViewModel);

            var systemDir = Environment.GetFolderPath(Environment.SpecialFolder.System);

            // This directory check runs only when the configuration shows the install directory
            // selection. A failure clears the overflow flag so InstallPathError falls through to
            // PathValidationError.
            if (Model.Configuration.UI.Pages.InstallWelcome.ShowInstallDirSelection &&
                !diskSpaceCalculator.Validate(InstallDir, systemDir, systemDir, systemDir, systemDir))
            {
                isDriveSpaceOverflow = false;
                return false;
            }

            try
            {
                // Passes InstallDir and PackageSize to InstallPathHelper; the flag set here lets
                // InstallPathError choose the not-enough-space message.
                isDriveSpaceOverflow = InstallPathHelper.IsRequiredSizeOverflowed(InstallDir, PackageSize);
                return !isDriveSpaceOverflow;
            }
            catch (System.Exception ex)
            {
                // If the size check throws, the message is logged and the path counts as valid,
                // with isDriveSpaceOverflow keeping its previous value.
                Model.Logger.Log(ex.Message);
            }
            return true;
        }

        private ulong CalculatePackageSizes()
        {
            ulong totalSpaceRequired = 0;

            DiskSpaceCalculator.DiskSpace diskSpace = new DiskSpaceCalculator.DiskSpace();

            // Sums only the packages not already present: each adds its maximum install size, plus
            // its package size unless it is already cached.
            foreach (Package package in MainWindowViewModel.StatusInfo.Packages)
            {
                if (package.InitialState != PackageState.Present)
                {
                    diskSpace.TotalSize += package.RequiredInstallSize.TotalMaxSize;
                    // Example: an absent package needing 500 MB to install, with a 100 MB package,
                    // adds 600 MB; a cached one needing 200 MB adds only 200 MB, for 800 MB in
                    // total.
                    if (package.InitialState != PackageState.Cached)
                    {
                        diskSpace.TotalSize += package.PackageSize;
                    }
                    // The running total is copied each time, so the result is 0 when no package
                    // qualifies or the list is empty.
                    totalSpaceRequired = diskSpace.TotalSize;
                }
            }

            return totalSpaceRequired;
        }

        private ulong CalculateOfficeSuitePackageSize()
        {
            ulong totalSpaceRequired = 0;

            DiskSpaceCalculator.DiskSpace diskSpace = new DiskSpaceCalculator.DiskSpace();

            foreach (Package package in MainWindowViewModel.StatusInfo.Packages)
            {
                // Counts only the OfficeSuitePackage, and only when it is already present.
                if (package.InitialState == PackageState.Present && 
                    package.PackageId == OfficeSuitePackageId)
                {
                    diskSpace.TotalSize += package.RequiredInstallSize.TotalMaxSize;
                    // Present never equals Cached, so this test always passes here and the package
                    // size is always added.
                    if (package.InitialState != PackageState.Cached)
                    {
                        diskSpace.TotalSize += package.PackageSize;
                    }
                    totalSpaceRequired = diskSpace.TotalSize;
                }
            }

            return totalSpaceRequired;
        }

        private string GetTotalRequiredSizeString(ulong size)
        {
            // size is unsigned, so this test only catches zero, which yields an empty string.
            if (size <= 0)
            {
                return string.Empty;
            }
            double sizeMB = size / 1024d / 1024d;
            var output = string.Format(MainWindowViewModel.LocalizationReader.GetString("General_MB"), sizeMB);

            // Example: 1,610,612,736 bytes is 1536 MB, which is above 1024, so it is shown as 1.5
            // with the GB format; exactly 1024 MB stays in MB.
            if (sizeMB > 1024)
            {
                var sizeGB = sizeMB / 1024;
                output = string.Format(MainWindowViewModel.LocalizationReader.GetString("General_GB"),
                                                                                   sizeGB);
            }

            // The MB or GB text is then placed into the install-size sentence.
            return string.Format(MainWindowViewModel.LocalizationReader.GetString("General_InstallSizeInformation"),
                                                                                   output);
        }

        /// <summary>
        /// Returns true for both modes; OptionsPage passes these results on unchanged from
        /// OnPassiveInstall and OnSilentInstall.
        /// </summary>
        public override bool OnPassiveMode()
        {
            return true;
        }

        public override bool OnSilentMode()
        {
            return true;
        }

    }
}
