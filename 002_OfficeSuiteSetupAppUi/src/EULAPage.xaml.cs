/*
 * Provides the license page, which is exported through MEF as an IBootstrapperPage so the
 * installer host can find it. The host calls Initialize with the main view model, and the page
 * binds itself to an EULAPageViewModel. The passive-install and silent-install queries and the
 * back button are forwarded to that view model.
 */
namespace OfficeSuiteSetupApp.Ui
{
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    using System.Windows;
    using System.Windows.Controls;

    using Xeam.VisualInstaller;

    using Application = System.Windows.Application;
    using MessageBox = System.Windows.MessageBox;

    /// <summary>
    /// Interaction logic for EULAPage
    /// </summary>
    [Export(typeof(IBootstrapperPage))]
    [SuppressMessage("ReSharper", "InconsistentNaming")]
    public partial class EULAPage : UserControl, IBootstrapperPage
    {
        private EULAPageViewModel viewModel;

        public EULAPage()
        {
            InitializeComponent();
        }

        public FrameworkElement Page => this;

        public string LocalizedPageNameId => "EULAPageName";

        public string LocalizedPageName { get; set; }

        public bool AddToProcessStepBar { get; set; }

        public string PageName => "EULAPage";

        public void Initialize(MainWindowViewModel mainViewModel)
        {
            // The view model is created only on the first call, so later Initialize calls keep the
            // same instance and its state.
            if (this.viewModel == null)
            {
                this.viewModel = new EULAPageViewModel(mainViewModel);
            }

            this.DataContext = this.viewModel;
        }

        /// <summary>
        /// Always lets the page show, because it needs no setup first.
        /// </summary>
        public bool OnBeforeShowPage()
        {
            return true;
        }

        /// <summary>
        /// Reads viewModel with no null check, so Initialize must run before either install-mode
        /// query.
        /// </summary>
        public bool OnPassiveInstall()
        {
            return this.viewModel.OnPassiveMode();
        }

        public bool OnSilentInstall()
        {
            return this.viewModel.OnSilentMode();
        }

        private void GoBackClick(object sender, RoutedEventArgs e)
        {
            this.viewModel.GoBack();
        }
    }
}
