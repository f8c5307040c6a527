// Stand-in for the bootstrapper UI framework (namespaces Xeam.*) that hosts this plug-in inside WiX Burn.
// It is not rebuilt: only the members the project calls, with the least behaviour that lets its code run.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Windows;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using Xeam.Base.UI;
using Xeam.VisualInstaller.Localization;
using Xeam.VisualInstaller.Status;

namespace Xeam.VisualInstaller
{
    public delegate void OnInstallationCanceled(object sender, InstallationCanceledEventArgs e);

    public class InstallationCanceledEventArgs : EventArgs
    {
    }

    /// <summary>
    /// Burn hands the framework its BootstrapperApplication and calls Run to start the UI. Here the
    /// start does that part, so Run has nothing left to do. There is no engine: detect and apply
    /// raise Burn's events in Burn's order, and nothing is looked up or installed.
    /// </summary>
    public class HostBootstrapper : BootstrapperApplication
    {
        /// <summary>
        /// ERROR_INSTALL_USEREXIT, the status of a run the user canceled.
        /// </summary>
        private const int UserCancelStatus = 1602;

        protected override void Run()
        {
        }

        internal void Detect(bool installed, int packageCount)
        {
            OnDetectBegin(new DetectBeginEventArgs(installed, packageCount));
            OnDetectComplete(new DetectCompleteEventArgs(0));
        }

        /// <summary>
        /// Executes each package with its progress rising to 100 in paced steps, and ends with the
        /// user-cancel status at the first step after a cancel was requested.
        /// </summary>
        internal int Apply(IList<Package> packages, Func<bool> canceled)
        {
            var status = 0;
            OnApplyBegin(new ApplyBeginEventArgs());
            OnExecuteBegin(new ExecuteBeginEventArgs(packages.Count));
            for (var index = 0; index < packages.Count && status == 0; index++)
            {
                var packageId = packages[index].PackageId;
                OnExecutePackageBegin(new ExecutePackageBeginEventArgs(packageId, true));
                for (var percentage = 5; percentage <= 100; percentage += 5)
                {
                    Thread.Sleep(150);
                    if (canceled())
                    {
                        status = UserCancelStatus;
                        break;
                    }

                    var overallPercentage = ((index * 100) + percentage) / packages.Count;
                    OnProgress(new ProgressEventArgs(percentage, overallPercentage));
                    OnExecuteProgress(new ExecuteProgressEventArgs(packageId, percentage, overallPercentage));
                }

                OnExecutePackageComplete(new ExecutePackageCompleteEventArgs(packageId, status, ApplyRestart.None, 0));
            }

            OnExecuteComplete(new ExecuteCompleteEventArgs(status));
            OnApplyComplete(new ApplyCompleteEventArgs(status, ApplyRestart.None));
            return status;
        }
    }

    /// <summary>
    /// What the framework hands every page: bundle variables (kept in a dictionary), the Burn
    /// application, strings, the log and page navigation. Window types are reached only through the
    /// IBootstrapperMainWindow, so the class loads without WPF.
    /// </summary>
    public class MainWindowViewModel : INotifyPropertyChanged
    {
        private readonly IBootstrapperMainWindow mainWindow;
        private readonly Dictionary<string, string> variables = new Dictionary<string, string>();

        public MainWindowViewModel(IBootstrapperMainWindow mainWindow, BootstrapperApplication bootstrapper, Model model, LocalizationReader localizationReader, IEnumerable<IBootstrapperPage> pages, params string[] pageOrder)
        {
            this.mainWindow = mainWindow;
            Bootstrapper = bootstrapper;
            Model = model;
            LocalizationReader = localizationReader;
            PageStateMachine = new PageStateMachine(this, pages.ToList(), pageOrder);
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public event OnInstallationCanceled InstallationCanceled;

        public Window MainWindow => mainWindow?.Window;

        public BootstrapperApplication Bootstrapper { get; }

        public Model Model { get; }

        public LocalizationReader LocalizationReader { get; }

        public StatusInfo StatusInfo { get; } = new StatusInfo();

        public PageStateMachine PageStateMachine { get; }

        public InstallationMode InstallationMode { get; set; }

        public Theme Theme { get; set; }

        public string Transition { get; set; }

        public bool Canceled { get; private set; }

        public FrameworkElement CurrentPage => PageStateMachine.CurrentPage?.Page;

        /// <summary>
        /// Every write takes effect and is logged; the framework's overwrite flag has no meaning for
        /// a dictionary.
        /// </summary>
        public void WriteVariableToBundle(string name, string value, bool overwrite = true)
        {
            variables[name] = value;
            Model.Logger.Log($"Setting bundle variable {name} to '{value}'");
        }

        public string ReadVariableFromBundle(string name)
        {
            return variables.TryGetValue(name, out var value) ? value : null;
        }

        /// <summary>
        /// The stand-in asks nothing: every cancel request is granted.
        /// </summary>
        public bool RequestCancel(bool askUser)
        {
            Canceled = true;
            InstallationCanceled?.Invoke(this, new InstallationCanceledEventArgs());
            return true;
        }

        /// <summary>
        /// Burn's detect at start, once the window has this view model: the launch action is
        /// StatusInfo.BurnAction, the bundle's packages are StatusInfo.Packages, and the bundle
        /// counts as installed unless the mode is Install.
        /// </summary>
        public void Detect()
        {
            ((HostBootstrapper)Bootstrapper).Detect(InstallationMode != InstallationMode.Install, StatusInfo.Packages.Count);
        }

        /// <summary>
        /// Shows the progress page, applies off the UI thread as Burn does, then shows the finish
        /// page on the window's thread.
        /// </summary>
        public void PlanAction(LaunchAction action)
        {
            Model.Logger.Log("Planned action: " + action);
            PageStateMachine.SetPage("Progress", Transition);
            new Thread(() =>
            {
                var status = ((HostBootstrapper)Bootstrapper).Apply(StatusInfo.Packages, () => Canceled);
                Model.Logger.Log($"Applied {action} with status {status}");
                if (mainWindow == null)
                {
                    ShowFinish();
                }
                else
                {
                    ShowFinishOnWindow();
                }
            }) { IsBackground = true }.Start();
        }

        private void ShowFinish()
        {
            PageStateMachine.SetPage("Finish", Transition);
        }

        private void ShowFinishOnWindow()
        {
            mainWindow.Window.Dispatcher.BeginInvoke(new Action(ShowFinish));
        }

        internal void OnCurrentPageChanged()
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(CurrentPage)));
        }
    }

    /// <summary>
    /// Navigates every composed page by name, and the pages of the order the host was given one
    /// after the other.
    /// </summary>
    public class PageStateMachine
    {
        private readonly MainWindowViewModel mainViewModel;
        private readonly List<IBootstrapperPage> allPages;
        private readonly List<IBootstrapperPage> pages;
        private int current = -1;

        internal PageStateMachine(MainWindowViewModel mainViewModel, List<IBootstrapperPage> allPages, string[] pageOrder)
        {
            this.mainViewModel = mainViewModel;
            this.allPages = allPages;
            pages = pageOrder.Select(name => allPages.First(page => page.PageName == name)).ToList();
        }

        internal IBootstrapperPage CurrentPage { get; private set; }

        /// <summary>
        /// A page outside the order is shown as it is; the order goes on from its last page shown.
        /// </summary>
        public void SetPage(string pageName, string state)
        {
            mainViewModel.Transition = state;
            var index = pages.FindIndex(page => page.PageName == pageName);
            if (index >= 0)
            {
                ShowFrom(index);
            }
            else
            {
                Show(allPages.First(page => page.PageName == pageName));
            }
        }

        internal void NextPage()
        {
            ShowFrom(current + 1);
        }

        /// <summary>
        /// Shows the first page from the index on whose OnBeforeShowPage agrees, each initialized with
        /// the main view model just before it is asked.
        /// </summary>
        private void ShowFrom(int index)
        {
            for (; index < pages.Count; index++)
            {
                if (Show(pages[index]))
                {
                    current = index;
                    return;
                }
            }
        }

        private bool Show(IBootstrapperPage page)
        {
            page.Initialize(mainViewModel);
            page.LocalizedPageName = mainViewModel.LocalizationReader.GetString(page.LocalizedPageNameId);
            if (!page.OnBeforeShowPage())
            {
                return false;
            }

            CurrentPage = page;
            mainViewModel.OnCurrentPageChanged();
            return true;
        }
    }
}
