#region Using

using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls;
using Xeam.VisualInstaller;

#endregion

namespace OfficeSuiteSetupApp.Ui
{
  using System.CodeDom.Compiler;

  /// <summary>
  /// Schritt 1: Aktzeptieren der Lizenzbedingungen / Willkommensseite
  /// </summary>
  [Export(typeof(IBootstrapperPage))]
  public partial class LayoutWelcomePage : UserControl, IBootstrapperPage
  {
    /// <summary>
    /// Das ViewModel für diese Seite
    /// </summary>
    private LayoutWelcomePageViewModel _model;

    /// <summary>
    /// Eindeutiger Name der Seite
    /// </summary>
    public string PageName
    {
      get { return "LayoutWelcome"; }
    }

    /// <summary>
    /// Identifizierer des lokalisierten Namens der Seite zur Anzeige in der Ablaufleiste
    /// </summary>
    public string LocalizedPageNameId
    {
      // This shares the "WelcomePageName" resource id with the install and maintenance welcome
      // pages, so all of them show the same step bar label.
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
    /// Konstruktor
    /// </summary>
    public LayoutWelcomePage()
    {
      InitializeComponent();
    }

    /// <summary>
    /// Initialisierung der Seite
    /// </summary>
    /// <param name="mainViewModel"></param>
    public void Initialize(MainWindowViewModel mainViewModel)
    {
      // A new view model replaces any earlier one on each call. Initialize must run before the
      // mode callbacks, which dereference _model.
      _model = new LayoutWelcomePageViewModel(mainViewModel);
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
      // Unlike InstallWelcomePage, this page plays no transition and leaves NavigatedFrom
      // unchanged, so the next page still sees the earlier origin.
      return true;
    }
  }
}
