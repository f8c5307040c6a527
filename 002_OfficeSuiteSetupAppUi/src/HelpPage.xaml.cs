#region Using

using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls;
using Xeam.VisualInstaller;

#endregion

namespace OfficeSuiteSetupApp.Ui
{
  /// <summary>
  ///   Diese Seite wird in keinem Installationsschritt in die Ablaufleiste aufgenommen.
  /// </summary>
  [Export(typeof (IBootstrapperPage))]
  public partial class HelpPage : UserControl, IBootstrapperPage
  {
    /// <summary>
    ///   Das ViewModel für diese Seite
    /// </summary>
    private HelpPageViewModel _model;

    /// <summary>
    ///   Konstruktor
    /// </summary>
    public HelpPage()
    {
      InitializeComponent();
    }

    /// <summary>
    ///   Eindeutiger Name der Seite
    /// </summary>
    public string PageName
    {
      get { return "Help"; }
    }

    /// <summary>
    ///   Identifizierer des lokalisierten Namens der Seite zur Anzeige in der Ablaufleiste
    /// </summary>
    public string LocalizedPageNameId
    {
      get { return "HelpPageName"; }
    }

    /// <summary>
    ///   Lokalisierter Name der Seite (einfach intern auf die Resource der jeweiligen Seite eintragen)
    /// </summary>
    public string LocalizedPageName { get; set; }

    /// <summary>
    ///   Legt fest, ob die Seite in der Prozessleise angezeigt werden soll (wird von MainWindow.xaml.cs gesetzt)
    /// </summary>
    public bool AddToProcessStepBar { get; set; }

    /// <summary>
    ///   Gibt das Element zurück, was die Seite darstellt
    /// </summary>
    public FrameworkElement Page
    {
      get { return this; }
    }

    /// <summary>
    ///   Initialisierung der Seite
    /// </summary>
    /// <param name="mainViewModel"></param>
    public void Initialize(MainWindowViewModel mainViewModel)
    {
      // A new view model replaces any earlier one on each call. The mode callbacks below
      // dereference _model, so Initialize must run first.
      _model = new HelpPageViewModel(mainViewModel);
      DataContext = _model;
    }

    /// <summary>
    ///   Seite wird vor dem Anzeigen aufgerufen
    /// </summary>
    /// <returns></returns>
    public bool OnSilentInstall()
    {
      // Silent and passive handling depends entirely on the view model's result.
      return _model.OnSilentMode();
    }

    /// <summary>
    ///   Seite wird vor dem Anzeigen aufgerufen
    /// </summary>
    /// <returns></returns>
    public bool OnPassiveInstall()
    {
      return _model.OnPassiveMode();
    }

    /// <summary>
    ///   Seite wird vor dem Anzeigen aufgerufen
    /// </summary>
    /// <returns></returns>
    public bool OnBeforeShowPage()
    {
      // There is no transition and no NavigatedFrom update here. The recorded origin stays
      // unchanged, so the next page transitions as if it came from the page before Help.
      return true;
    }
  }
}
