#region Using

using System;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls;
using Xeam.VisualInstaller;

#endregion

namespace OfficeSuiteSetupApp.Ui
{
  /// <summary>
  ///   Schritt 1: Aktzeptieren der Lizenzbedingungen / Willkommensseite
  /// </summary>
  [Export(typeof (IBootstrapperPage))]
  public partial class InstallWelcomePage : UserControl, IBootstrapperPage
  {
    /// <summary>
    ///   Das ViewModel für diese Seite
    /// </summary>
    private WelcomePageViewModel _model;

    /// <summary>
    ///   Eindeutiger Name der Seite
    /// </summary>
    public string PageName
    {
      get { return "InstallWelcome"; }
    }

    /// <summary>
    ///   Identifizierer des lokalisierten Namens der Seite zur Anzeige in der Ablaufleiste
    /// </summary>
    public string LocalizedPageNameId
    {
      get { return "WelcomePageName"; }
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
    /// This field is static, so one options view model is shared by every InstallWelcomePage
    /// instance and every reader of OptionsPageInit.
    /// </summary>
    private static OptionsPageViewModel _optionsPageInit;
    
    public static OptionsPageViewModel OptionsPageInit
    {
      get { return InstallWelcomePage._optionsPageInit; }
      set { InstallWelcomePage._optionsPageInit = value; }
    }
    

    /// <summary>
    ///   Konstruktor
    /// </summary>
    public InstallWelcomePage()
    {
      InitializeComponent();
    }

    /// <summary>
    ///   Initialisierung der Seite
    /// </summary>
    /// <param name="mainViewModel"></param>
    public void Initialize(MainWindowViewModel mainViewModel)
    {
      // The guard keeps Initialize repeatable. A second call reuses the view model and does not
      // subscribe the handlers twice or replace OptionsPageInit.
      if (_model == null)
      {
        _model = new WelcomePageViewModel(mainViewModel);
        _model.PropertyChanged += _model_PropertyChanged;
        _model.LanguageChanged += _model_LanguageChanged;
        // The options view model is created here so that licence and language changes on this page
        // can be forwarded to it. Both handlers assume it is not null.
        OptionsPageInit = new OptionsPageViewModel(mainViewModel);
      }
      DataContext = _model;
    }

    /// <summary>
    /// Handles language changed in title bar.
    /// </summary>
    void _model_LanguageChanged(object sender, EventArgs e)
    {
      // The options page strings are rebuilt after a title bar language change so they match the
      // new culture.
      OptionsPageInit.InitStrings();
    }

    /// <summary>
    ///   Übernimmt die Annahme der Lizenzbedingungen in die Optionsseite
    /// </summary>
    void _model_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      // Only licence acceptance is forwarded; all other property changes are ignored.
      if (e.PropertyName == "AcceptLicenseChecked")
      {
        // Installing is allowed only while the licence box is ticked. Unticking it blocks
        // installation again.
        OptionsPageInit.IsAbleToInstall = _model.AcceptLicenseChecked;
      }
    }

    public bool OnSilentInstall()
    {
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
      var window = _model.MainWindowViewModel.MainWindow as MainWindow;
      if (window != null)
      {
        // This is read before NavigatedFrom is overwritten below.
        switch (MainWindow.NavigatedFrom)
        {
          case InstallerCommon.Ui.Enums.InstallatorPage.OptionsPage:
            window.GoToState("OptionsToWelcome", false);
            break;
          case InstallerCommon.Ui.Enums.InstallatorPage.SplashScreen:
            window.GoToState("SplashToWelcome", false);
            break;
          // Any other origin, including the initial value, uses the splash transition.
          default:
          window.GoToState("SplashToWelcome", false);
          break;
        }
      }

      // This is set after the switch so the next page sees Welcome as its origin.
      MainWindow.NavigatedFrom = InstallerCommon.Ui.Enums.InstallatorPage.InstallWelcomePage;
      return true;
    }
  }
}
