namespace OfficeSuiteSetupApp.Ui
{
    using System.Windows;
    using System.Windows.Controls;
    using InstallerCommon.Ui;
    using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
    using Xeam.VisualInstaller;

    /// <summary>
    /// Interaction logic for RepairProgressControl.xaml
    /// </summary>
    public partial class RepairProgressControl : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RepairProgressControl"/> class.
        /// </summary>
        public RepairProgressControl()
        {
            // Only the XAML is loaded here. No DataContext is set, so bindings use whatever the
            // hosting element provides.
            this.InitializeComponent();
        }
    }
}
