namespace OfficeSuiteSetupApp.Ui
{
    using System.ComponentModel.Composition;
    using System.Windows;
    using System.Windows.Controls;
    using Xeam.VisualInstaller;

    /// <summary>
    /// Interaction logic for UninstallFinishControl.xaml
    /// </summary>
    public partial class UninstallFinishControl : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="UninstallFinishControl"/> class.
        /// </summary>
        public UninstallFinishControl()
        {
            // This view only loads its XAML. Bindings use the DataContext inherited from its host
            // because none is set here.
            this.InitializeComponent();
        }
    }
}
