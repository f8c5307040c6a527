/*
 * View model for the older-PdfExtra page, built on the install welcome base model. It reports true
 * for both passive and silent modes, and its size-overflow handling does nothing.
 */
using Xeam.VisualInstaller;

namespace OfficeSuiteSetupApp.Ui.CustomPages
{
    public class OlderPdfExtraInstalledPageViewModel : InstallWelcomePageBaseViewModel
    {
        public OlderPdfExtraInstalledPageViewModel(MainWindowViewModel mainViewModel) : base(mainViewModel)
        {
            
        }

        /// <summary>
        /// Passes null, so MainWindowViewModel is unset and the page's OnBeforeShowPage could not
        /// reach the main window through this model.
        /// </summary>
        public OlderPdfExtraInstalledPageViewModel() : this(null) { }

        /// <summary>
        /// An empty override, so this page runs no size-overflow logic.
        /// </summary>
        protected override void HandleSizeOverflow()
        {
            
        }
        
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
