using Xeam.VisualInstaller;
using InstallerCommon.Ui;

namespace OfficeSuiteSetupApp.Ui
{
    using System.ComponentModel.Composition;
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for PathSelectionPage.xaml
    /// </summary>
    [Export(typeof(IBootstrapperPage))]
    public partial class PathSelectionPage : UserControl, IBootstrapperPage
    {
        /// <summary>
        /// Set only by Initialize. The silent and passive handlers dereference it, so Initialize
        /// must run before them.
        /// </summary>
        private PathSelectionPageViewModel _model;

        /// <summary>
        /// Initializes a new instance of the <see cref="PathSelectionPage"/> class.
        /// </summary>
        public PathSelectionPage()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Gets the page name.
        /// </summary>
        public string PageName
        {
            get
            {
                // Fixed identifier for this page. It does not change with the language;
                // LocalizedPageNameId below is the localization key.
                return "PathSelection";
            }
        }

        /// <summary>
        /// Gets or sets the pages' localized name ID.
        /// </summary>
        public string LocalizedPageNameId
        {
            get
            {
                return "PathSelectionPageName";
            }
        }

        /// <summary>
        /// Gets or sets the pages's localized name.
        /// </summary>
        public string LocalizedPageName { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether or not to include the page in the process step bar.
        /// </summary>
        public bool AddToProcessStepBar { get; set; }

        /// <summary>
        /// Gets the page that should be shown in the data context region when the page is shown.
        /// </summary>
        public FrameworkElement Page
        {
            get
            {
                return this;
            }
        }

        /// <summary>
        /// This method instantiates the page's view model and assigns it to the page's view.
        /// </summary>
        /// <param name="mainViewModel">The main view model of the app.</param>
        public void Initialize(MainWindowViewModel mainViewModel)
        {
            this._model = new PathSelectionPageViewModel(mainViewModel);
            // The XAML bindings resolve against this view model. Calling Initialize again replaces
            // both the model and the context.
            this.DataContext = this._model;
        }

        /// <summary>
        /// This method is called when the page is loaded in silent mode.
        /// </summary>
        /// <returns>True in case the page has handled the event; otherwise, false.</returns>
        public bool OnSilentInstall()
        {
            // Silent-mode handling is left to the view model. This throws if Initialize has not
            // run yet.
            return this._model.OnSilentMode();
        }

        /// <summary>
        /// This method is called when the page is loaded in passive mode.
        /// </summary>
        /// <returns>True in case the page has handled the event; otherwise, false.</returns>
        public bool OnPassiveInstall()
        {
            return this._model.OnPassiveMode();
        }

        /// <summary>
        /// This method is called before the page is shown.
        /// </summary>
        /// <returns>True in case the page is ready to be shown; otherwise, false.</returns>
        public bool OnBeforeShowPage()
        {
            // No precondition is checked, so the page is always shown.
            return true;
        }
    }
}
