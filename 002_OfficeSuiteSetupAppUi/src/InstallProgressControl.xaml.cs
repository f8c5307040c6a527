using System.Windows;
using System.Windows.Controls;

namespace OfficeSuiteSetupApp.Ui
{
  /// <summary>
  /// Interaction logic for InstallProgressControl.xaml
  /// </summary>
  public partial class InstallProgressControl : UserControl
  {
    /// <summary>
    /// This is a content-only control with no page logic.
    /// </summary>
    public InstallProgressControl()
    {
      InitializeComponent();
    }
  }
}
