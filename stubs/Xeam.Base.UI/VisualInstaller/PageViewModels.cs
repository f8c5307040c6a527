// Stand-in for the bootstrapper UI framework (namespaces Xeam.*) that hosts this plug-in inside WiX Burn.
// It is not rebuilt: only the members the project calls, with the least behaviour that lets its code run.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Windows.Input;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using Xeam.Base.MVVM;
using Xeam.VisualInstaller.Localization;
using Xeam.VisualInstaller.Status;

namespace Xeam.VisualInstaller
{
    /// <summary>
    /// Base of the page view models: a property bag behind GetValue and SetValue, and the main view
    /// model's bundle, strings and navigation.
    /// </summary>
    public class PageViewModelBase : INotifyPropertyChanged
    {
        private readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public PageViewModelBase(MainWindowViewModel mainWindowViewModel)
        {
            MainWindowViewModel = mainWindowViewModel;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public MainWindowViewModel MainWindowViewModel { get; }

        public Model Model => MainWindowViewModel.Model;

        public LocalizationReader LocalizationReader => MainWindowViewModel.LocalizationReader;

        public InstallationMode InstallationMode => MainWindowViewModel.InstallationMode;

        public void WriteVariableToBundle(string name, string value, bool overwrite)
        {
            MainWindowViewModel.WriteVariableToBundle(name, value, overwrite);
        }

        public string ReadVariableFromBundle(string name)
        {
            return MainWindowViewModel.ReadVariableFromBundle(name);
        }

        public virtual bool OnPassiveMode()
        {
            return false;
        }

        public virtual bool OnSilentMode()
        {
            return false;
        }

        public void NextPage()
        {
            MainWindowViewModel.PageStateMachine.NextPage();
        }

        protected T GetValue<T>(Expression<Func<T>> property)
        {
            return values.TryGetValue(NameOf(property), out var value) ? (T)value : default(T);
        }

        protected void SetValue<T>(Expression<Func<T>> property, T value)
        {
            values[NameOf(property)] = value;
            OnPropertyChanged(NameOf(property));
        }

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        private static string NameOf<T>(Expression<Func<T>> property)
        {
            return ((MemberExpression)property.Body).Member.Name;
        }
    }

    /// <summary>
    /// The install folder is the bundle variable InstallFolder; a folder that is no well-formed
    /// absolute path sets PathValidationError.
    /// </summary>
    public class InstallWelcomePageViewModel : PageViewModelBase
    {
        private const string InstallFolderVariable = "InstallFolder";

        public InstallWelcomePageViewModel(MainWindowViewModel mainWindowViewModel)
            : base(mainWindowViewModel)
        {
        }

        public string Title
        {
            get { return GetValue(() => Title); }
            set { SetValue(() => Title, value); }
        }

        public string ButtonPreviousText
        {
            get { return GetValue(() => ButtonPreviousText); }
            set { SetValue(() => ButtonPreviousText, value); }
        }

        public string InstallDir
        {
            get
            {
                return ReadVariableFromBundle(InstallFolderVariable);
            }

            set
            {
                WriteVariableToBundle(InstallFolderVariable, value, true);
                OnPropertyChanged(nameof(InstallDir));
                PathValidationError = DiskSpaceCalculator.IsValidPath(value) ? string.Empty : LocalizationReader.GetString("ErrorMessage_InvalidPath");
            }
        }

        public string PathValidationError
        {
            get { return GetValue(() => PathValidationError); }
            set { SetValue(() => PathValidationError, value); }
        }

        public void LaunchInstallation()
        {
            MainWindowViewModel.PlanAction(LaunchAction.Install);
        }
    }

    public class MaintenanceWelcomePageViewModel : PageViewModelBase
    {
        public MaintenanceWelcomePageViewModel(MainWindowViewModel mainWindowViewModel)
            : base(mainWindowViewModel)
        {
            IsPageVisible = true;
        }

        public string Title
        {
            get { return GetValue(() => Title); }
            set { SetValue(() => Title, value); }
        }

        public bool IsPageVisible
        {
            get { return GetValue(() => IsPageVisible); }
            set { SetValue(() => IsPageVisible, value); }
        }
    }

    public class FinishPageViewModel : PageViewModelBase
    {
        public FinishPageViewModel(MainWindowViewModel mainWindowViewModel)
            : base(mainWindowViewModel)
        {
            CloseCommand = new RelayCommand(param => MainWindowViewModel.MainWindow.Close());
        }

        public string Title
        {
            get { return GetValue(() => Title); }
            set { SetValue(() => Title, value); }
        }

        public string Subtitle
        {
            get { return GetValue(() => Subtitle); }
            set { SetValue(() => Subtitle, value); }
        }

        public ICommand CloseCommand { get; }
    }

    /// <summary>
    /// The error message names the package the run failed on, then its error.
    /// </summary>
    public class FinishErrorPageViewModel : PageViewModelBase
    {
        public FinishErrorPageViewModel(MainWindowViewModel mainWindowViewModel)
            : base(mainWindowViewModel)
        {
            var package = mainWindowViewModel.StatusInfo.GetPackageById(mainWindowViewModel.StatusInfo.FinalResult.PackageId);
            if (!string.IsNullOrEmpty(package?.InstallResult?.ErrorMessage))
            {
                ErrorMessage = package.DisplayName + Environment.NewLine + package.InstallResult.ErrorMessage;
            }
        }

        public string ErrorMessage
        {
            get { return GetValue(() => ErrorMessage); }
            set { SetValue(() => ErrorMessage, value); }
        }
    }

    /// <summary>
    /// Follows the apply: the package being executed and the overall percentage. Closing requests
    /// the cancel, then closes the window, which asks the user to confirm.
    /// </summary>
    public class ProgressPageViewModel : PageViewModelBase
    {
        public ProgressPageViewModel(MainWindowViewModel mainWindowViewModel)
            : base(mainWindowViewModel)
        {
            Bootstrapper.ExecutePackageBegin += (sender, e) => PackageName = MainWindowViewModel.StatusInfo.GetPackageById(e.PackageId)?.DisplayName ?? e.PackageId;
            Bootstrapper.ExecuteProgress += (sender, e) =>
            {
                PackageProgress = e.ProgressPercentage;
                Progress = e.OverallPercentage;
            };
            CloseCommand = new RelayCommand(param =>
            {
                MainWindowViewModel.RequestCancel(false);
                MainWindowViewModel.MainWindow.Close();
            });
        }

        public ICommand CloseCommand { get; }

        public BootstrapperApplication Bootstrapper => MainWindowViewModel.Bootstrapper;

        public string Title
        {
            get { return GetValue(() => Title); }
            set { SetValue(() => Title, value); }
        }

        public string Subtitle
        {
            get { return GetValue(() => Subtitle); }
            set { SetValue(() => Subtitle, value); }
        }

        public int PackageProgress
        {
            get { return GetValue(() => PackageProgress); }
            set { SetValue(() => PackageProgress, value); }
        }

        public int Progress
        {
            get { return GetValue(() => Progress); }
            set { SetValue(() => Progress, value); }
        }

        public string PhaseName
        {
            get { return GetValue(() => PhaseName); }
            set { SetValue(() => PhaseName, value); }
        }

        public string PackageName
        {
            get { return GetValue(() => PackageName); }
            set { SetValue(() => PackageName, value); }
        }
    }

    public class HelpPageViewModel : PageViewModelBase
    {
        public HelpPageViewModel(MainWindowViewModel mainWindowViewModel)
            : base(mainWindowViewModel)
        {
        }
    }

    public class LayoutWelcomePageViewModel : PageViewModelBase
    {
        public LayoutWelcomePageViewModel(MainWindowViewModel mainWindowViewModel)
            : base(mainWindowViewModel)
        {
        }
    }

    public class NewerVersionInstalledPageViewModel : PageViewModelBase
    {
        public NewerVersionInstalledPageViewModel(MainWindowViewModel mainWindowViewModel)
            : base(mainWindowViewModel)
        {
        }
    }

    public class PathSelectionPageViewModel : PageViewModelBase
    {
        public PathSelectionPageViewModel(MainWindowViewModel mainWindowViewModel)
            : base(mainWindowViewModel)
        {
        }
    }
}
