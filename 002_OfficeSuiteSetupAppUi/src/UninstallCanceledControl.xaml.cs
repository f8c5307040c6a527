namespace OfficeSuiteSetupApp.Ui
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for UninstallCanceledControl.xaml
    /// </summary>
    public partial class UninstallCanceledControl : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="UninstallCanceledControl"/> class.
        /// </summary>
        public UninstallCanceledControl()
        {
            // This view has no logic of its own. Its layout comes from XAML and its DataContext
            // from its parent.
            this.InitializeComponent();
        }
    }
}
