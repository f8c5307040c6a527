/*
 * Five string constants that name the installable features. Each value is identical to its field
 * name.
 */
namespace OfficeSuiteSetupApp.Ui.ModuleFeatures
{
    public class ModuleFeaturesIds
    {
        public const string DocumentsFeature = "DocumentsFeature";
        
        public const string SlidesFeature = "SlidesFeature";
        
        public const string SheetsFeature = "SheetsFeature";
        
        public const string PdfFeature = "PdfFeature";
        
        public const string MailFeature = "MailFeature";
    }
}
