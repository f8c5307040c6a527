#region Using

using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using Xeam.VisualInstaller;
using Xeam.VisualInstaller.Status;

#endregion

namespace OfficeSuiteSetupApp.Ui
{
  /// <summary>
  /// Interaction logic for MaintenanceWelcomePage.xaml
  /// </summary>
  [Export(typeof(IBootstrapperPage))]
  public partial class MaintenanceWelcomePage : UserControl, IBootstrapperPage
  {
    /// <summary>
    /// Das ViewModel für diese Seite
    /// </summary>
    private MaintenanceWelcomePageViewModel _model;

    /// <summary>
    /// Konstruktor
    /// </summary>
    public MaintenanceWelcomePage()
    {
      InitializeComponent();
    }

    /// <summary>
    /// Eindeutiger Name der Seite
    /// </summary>
    public string PageName
    {
      get { return "MaintenanceWelcome"; }
    }

    /// <summary>
    /// Identifizierer des lokalisierten Namens der Seite zur Anzeige in der Ablaufleiste
    /// </summary>
    public string LocalizedPageNameId
    {
      get { return "WelcomePageName"; }
    }

    /// <summary>
    /// Lokalisierter Name der Seite (einfach intern auf die Resource der jeweiligen Seite eintragen)
    /// </summary>
    public string LocalizedPageName { get; set; }

    /// <summary>
    /// Legt fest, ob die Seite in der Prozessleise angezeigt werden soll (wird von MainWindow.xaml.cs gesetzt)
    /// </summary>
    public bool AddToProcessStepBar { get; set; }

    /// <summary>
    /// Gibt das Element zurück, was die Seite darstellt
    /// </summary>
    public FrameworkElement Page
    {
      get { return this; }
    }

    /// <summary>
    /// Initialisierung der Seite
    /// </summary>
    /// <param name="mainViewModel"></param>
    public void Initialize(MainWindowViewModel mainViewModel)
    {
      // A new view model replaces any earlier one on each call. The callbacks below read _model,
      // so Initialize must run first.
      _model = new MaintenancePageViewModel(mainViewModel);
      DataContext = _model;
    }

    /// <summary>
    /// Seite wird vor dem Anzeigen aufgerufen
    /// </summary>
    /// <returns></returns>
    public bool OnSilentInstall()
    {
      return _model.OnSilentMode();
    }

    /// <summary>
    /// Seite wird vor dem Anzeigen aufgerufen
    /// </summary>
    /// <returns></returns>
    public bool OnPassiveInstall()
    {
      return _model.OnPassiveMode();
    }

    /// <summary>
    /// Seite wird vor dem Anzeigen aufgerufen
    /// </summary>
    /// <returns></returns>
    public bool OnBeforeShowPage()
    {
      var window = _model.MainWindowViewModel.MainWindow as MainWindow;
      if (window != null)
      {
        // The same transition is used whatever the origin page.
        window.GoToState("Maintenance", false);
      }

      // This is recorded before the visibility check, so it is set even when the page ends up
      // hidden.
      MainWindow.NavigatedFrom = InstallerCommon.Ui.Enums.InstallatorPage.Maintenance;

      // When the page is hidden in maintenance mode, services are stopped and only then is
      // uninstall planned. Both steps repeat on every call while the page stays hidden.
      if (!_model.IsPageVisible && _model.MainWindowViewModel.InstallationMode == InstallationMode.Maintenance)
      {
        // Stop Office Suite services
        _model.Model.Logger.Log("MaintenanceWelcomePage: Trying to stop office suite service.");
        RunningDocumentsPageViewModel.StopOfficeSuiteServices(_model.Model.Logger);

        // Plan uninstallation, because of switched off page
        _model.MainWindowViewModel.PlanAction(LaunchAction.Uninstall);
      }

      // False means the page is not shown. In maintenance mode, that is exactly the case in which
      // uninstall was planned above.
      return _model.IsPageVisible;
    }
  }
}
