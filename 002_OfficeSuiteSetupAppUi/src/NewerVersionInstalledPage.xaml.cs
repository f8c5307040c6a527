#region Usings

using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls;
using Xeam.VisualInstaller;

#endregion

namespace OfficeSuiteSetupApp.Ui
{
  /// <summary>
  ///   Interaction logic for NewerVersionInstalledPage.xaml
  /// </summary>
  [Export(typeof (IBootstrapperPage))]
  public partial class NewerVersionInstalledPage : UserControl, IBootstrapperPage
  {
    /// <summary>
    ///   Model for this page
    /// </summary>
    private NewerVersionInstalledPageViewModel _model;

    /// <summary>
    /// Konstruktor
    /// </summary>
    public NewerVersionInstalledPage()
    {
      InitializeComponent();
    }

    /// <summary>
    /// Eindeutiger Name der Seite
    /// </summary>
    public string PageName
    {
      get { return "NewerVersionInstalled"; }
    }

    /// <summary>
    /// Identifizierer des lokalisierten Namens der Seite zur Anzeige in der Ablaufleiste
    /// </summary>
    public string LocalizedPageNameId
    {
      get { return "NewerVersionInstalledPageName"; }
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
      get{ return this;}
    }

    /// <summary>
    /// Initialisierung der Seite
    /// </summary>
    /// <param name="mainViewModel"></param>
    public void Initialize(MainWindowViewModel mainViewModel)
    {
      // A new view model replaces any earlier one on each call. The mode callbacks dereference
      // _model, so Initialize must come first.
      _model = new NewerVersionInstalledPageViewModel(mainViewModel);

      DataContext = _model;
    }

    /// <summary>
    /// Seite wird vor dem Anzeigen aufgerufen
    /// </summary>
    /// <returns></returns>
    public bool OnSilentInstall()
    {
      // Whether silent mode proceeds is decided entirely by the view model.
      return _model.OnSilentMode();
    }

    /// <summary>
    /// Seite wird vor dem Anzeigen aufgerufen
    /// </summary>
    /// <returns></returns>
    public bool OnPassiveInstall()
    {
      // Whether passive mode proceeds is decided entirely by the view model.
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
        // The generic "Common" state is used whatever the origin page.
        window.GoToState("Common", false);
      }

      // This page is recorded as the origin so the following page can choose its transition.
      MainWindow.NavigatedFrom = InstallerCommon.Ui.Enums.InstallatorPage.NewerVersionInstalled;
      // This page is always shown once reached.
      return true;
    }
  }
}
