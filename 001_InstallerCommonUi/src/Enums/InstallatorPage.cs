namespace InstallerCommon.Ui.Enums
{
    /// <summary>
    /// The page navigation came from (MainWindow.NavigatedFrom), one value a page, so that what a
    /// page records is what the next page reads to pick its transition.
    /// </summary>
    public enum InstallatorPage
    {
        Check,
        SplashScreen,
        PdfExtraUpdateRequiredPage,
        OlderExtraIsInstalled,
        PdfExtraNewerVersion,
        InstallWelcomePage,
        OptionsPage,
        RunningDocuments,
        Progress,
        Uninstall,
        Finish,
        FinishError,
        Maintenance,
        NewerVersionInstalled,
    }
}
