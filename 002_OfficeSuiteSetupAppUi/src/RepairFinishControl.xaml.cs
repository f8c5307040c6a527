namespace OfficeSuiteSetupApp.Ui
{
    using System.ComponentModel.Composition;
    using System.Windows;
    using System.Windows.Controls;
    using Xeam.VisualInstaller;

    /// <summary>
    /// Interaction logic for RepairFinishControl.xaml.
    /// </summary>
    public partial class RepairFinishControl : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RepairFinishControl"/> class.
        /// </summary>
        public RepairFinishControl()
        {
            // This view only loads its XAML. Any data it binds to comes from the DataContext
            // inherited from its host.
            this.InitializeComponent();
        }
    }
}
