#region Using

using System;
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls;
using InstallerCommon.Ui.Enums;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using Xeam.Base.MVVM;
using Xeam.VisualInstaller;
using Xeam.VisualInstaller.Status;

#endregion

namespace OfficeSuiteSetupApp.Ui
{
  /// <summary>
  ///   Schritt 6: Installationsabschluss
  /// </summary>
  [Export(typeof (IBootstrapperPage))]
  public partial class FinishPage : UserControl, IBootstrapperPage
  {
    /// <summary>
    ///   Das ViewModel für diese Seite
    /// </summary>
    private FinishPageCustomViewModel _model;

    /// <summary>
    ///   Konstruktor
    /// </summary>
    public FinishPage()
    {
      InitializeComponent();
    }

    /// <summary>
    ///   Eindeutiger Name der Seite
    /// </summary>
    public string PageName
    {
      get { return "Finish"; }
    }

    /// <summary>
    ///   Identifizierer des lokalisierten Namens der Seite zur Anzeige in der Ablaufleiste
    /// </summary>
    public string LocalizedPageNameId
    {
      get { return "FinishPageName"; }
    }

    public FinishPageCustomViewModel ViewModel
    {
      get { return _model; }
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
      
      // Initialize replaces the view model on every call. All the mode callbacks below dereference
      // _model, so Initialize must run before any of them.
      _model = new FinishPageCustomViewModel(mainViewModel);
      
      DataContext = _model;
        
    }

    /// <summary>
    ///   Seite wird vor dem Anzeigen aufgerufen
    /// </summary>
    /// <returns></returns>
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
      // The transition and the follow-up launches happen only when the run was not canceled.
      if (!_model.MainWindowViewModel.Canceled)
      {
        var window = _model.MainWindowViewModel.MainWindow as MainWindow;
        if (window != null)
        {
          // NavigatedFrom is static and still names the previous page here. It must be read before
          // it is overwritten at the end of this method.
          switch (MainWindow.NavigatedFrom)
          {
            // Arriving from the check page needs no transition and starts nothing.
            case InstallatorPage.Check:
            {
              break;
            }
            case InstallatorPage.Progress:
            {
              // Only a fresh installation animates to the finish state and starts follow-up
              // programs. Other modes arriving from progress do nothing here.
              if (_model.InstallationMode == InstallationMode.Installation)
              {
                window.GoToState("ProgressToFinish", false);

                // The updater is started only when no old version was detected.
                if (!window.IsOldVersionInstalled)
                {
                  _model.StartAutoUpdater();
                }

                // start MobiDrive on update from an old OS
                _model.StartMobiDriveOnUpdateFromOldOS();
              }
              break;
            }
          }
        }
      }
      else if (_model.InstallationMode == InstallationMode.Maintenance)
      {
        // This is reached only when the run was canceled in maintenance mode. The current UI
        // language is then stored.
        OverwriteLanguageInRegistry();
      }
      
      // This is set last, after the switch has read the previous value, so the next page sees
      // Finish as its origin.
      MainWindow.NavigatedFrom = InstallatorPage.Finish;
      // The finish page is always shown.
      return true;
    }

    /// <summary>
    ///   Shows the survey after the installation and closes the installer.
    /// </summary>
    private void ShowSurveyAfterInstallAndClose()
    {
      // show the survey
      _model.ShowSurveyAfterInstallation();

      // close again
      _model.CloseCommand.Execute(null);
    }

    /// <summary>
    ///   Overwrites the installer language in registry.
    /// </summary>
    private void OverwriteLanguageInRegistry()
    {
      // This is the two-letter ISO code of the current UI culture, for example "de" for German.
      string language = _model.MainWindowViewModel.LocalizationReader.Culture.TwoLetterISOLanguageName;

      // The value is stored under the "OfficeSuite" key. A reader using a different key would not
      // find it.
      InstallerCommon.Ui.Localization.LanguageRegistryStore storage = new InstallerCommon.Ui.Localization.LanguageRegistryStore(Constants.OfficeSuite);
      storage.WriteLanguageToRegistry(language);
    }
  }
}
