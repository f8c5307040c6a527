// Stand-in for the bootstrapper UI framework (namespaces Xeam.*) that hosts this plug-in inside WiX Burn.
// It is not rebuilt: only the members the project calls, with the least behaviour that lets its code run.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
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
    /// start does that part, so Run has nothing left to do.
    /// </summary>
    public class HostBootstrapper : BootstrapperApplication
    {
        protected override void Run()
        {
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
            PageStateMachine = new PageStateMachine(this, pageOrder.Select(name => pages.First(page => page.PageName == name)).ToList());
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
        /// Without a Burn engine nothing is applied: the planned action is recorded in the log.
        /// </summary>
        public void PlanAction(LaunchAction action)
        {
            Model.Logger.Log("Planned action: " + action);
        }

        internal void OnCurrentPageChanged()
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(CurrentPage)));
        }
    }

    /// <summary>
    /// Navigates the pages by name and in the order the host was given.
    /// </summary>
    public class PageStateMachine
    {
        private readonly MainWindowViewModel mainViewModel;
        private readonly List<IBootstrapperPage> pages;
        private int current = -1;

        internal PageStateMachine(MainWindowViewModel mainViewModel, List<IBootstrapperPage> pages)
        {
            this.mainViewModel = mainViewModel;
            this.pages = pages;
        }

        internal IBootstrapperPage CurrentPage => current < 0 ? null : pages[current];

        public void SetPage(string pageName, string state)
        {
            mainViewModel.Transition = state;
            ShowFrom(pages.FindIndex(page => page.PageName == pageName));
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
                var page = pages[index];
                page.Initialize(mainViewModel);
                page.LocalizedPageName = mainViewModel.LocalizationReader.GetString(page.LocalizedPageNameId);
                if (page.OnBeforeShowPage())
                {
                    current = index;
                    mainViewModel.OnCurrentPageChanged();
                    return;
                }
            }
        }
    }
}
