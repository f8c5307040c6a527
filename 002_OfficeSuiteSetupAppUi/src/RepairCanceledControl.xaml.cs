namespace OfficeSuiteSetupApp.Ui
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for RepairCanceledControl.xaml.
    /// </summary>
    public partial class RepairCanceledControl : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RepairCanceledControl"/> class.
        /// </summary>
        public RepairCanceledControl()
        {
            // This view has no code-behind logic. Its content comes from the XAML and its
            // DataContext is inherited.
            this.InitializeComponent();
        }
    }
}
