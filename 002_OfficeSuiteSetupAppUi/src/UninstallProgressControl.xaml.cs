namespace OfficeSuiteSetupApp.Ui
{
    using System.Windows;
    using System.Windows.Controls;
    using InstallerCommon.Ui;
    using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
    using Xeam.VisualInstaller;

    /// <summary>
    /// Interaction logic for UninstallProgressControl.xaml
    /// </summary>
    public partial class UninstallProgressControl : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="UninstallProgressControl"/> class.
        /// </summary>
        public UninstallProgressControl()
        {
            // Only the markup is loaded. The progress shown comes through bindings on the
            // DataContext inherited from the hosting element.
            this.InitializeComponent();
        }
    }
}
