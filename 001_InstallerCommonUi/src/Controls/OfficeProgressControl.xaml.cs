/*
 * Code-behind that only loads the control's XAML layout.
 */
using System.Windows.Controls;
namespace InstallerCommon.Ui.Controls {
    public partial class OfficeProgressControl : UserControl {
        public OfficeProgressControl() {
            this.InitializeComponent();
        }
    }
}
