/*
 * Code-behind whose only work is loading this control's XAML-defined layout.
 */
using System.Windows;
using System.Windows.Controls;

namespace OfficeSuiteSetupApp.Ui
{
  public partial class InstallCanceledControl : UserControl
  {
    public InstallCanceledControl()
    {
      InitializeComponent();
    }
  }
}
