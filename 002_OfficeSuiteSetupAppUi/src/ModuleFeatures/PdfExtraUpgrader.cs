/*
 * Answers whether a feature id belongs to the fixed set installed during a PdfExtra upgrade. The
 * set holds all five ids from ModuleFeaturesIds.
 */
using System.Collections.Generic;

namespace OfficeSuiteSetupApp.Ui.ModuleFeatures
{
    public class PdfExtraUpgrader
    {
        /// <summary>
        /// Keys and values are the same strings, and only the keys are ever read.
        /// </summary>
        private readonly Dictionary<string, string> featuresToInstall;

        public PdfExtraUpgrader()
        {
            featuresToInstall = new Dictionary<string, string>()
            {
                {ModuleFeaturesIds.DocumentsFeature, ModuleFeaturesIds.DocumentsFeature},
                {ModuleFeaturesIds.SheetsFeature, ModuleFeaturesIds.SheetsFeature},
                {ModuleFeaturesIds.SlidesFeature, ModuleFeaturesIds.SlidesFeature},
                {ModuleFeaturesIds.MailFeature, ModuleFeaturesIds.MailFeature},
                {ModuleFeaturesIds.PdfFeature, ModuleFeaturesIds.PdfFeature}
            };
        }

        public bool ShouldInstall(string featureId)
        {
            // The default comparer is case-sensitive: "PdfFeature" gives true, "pdffeature" gives
            // false, and null throws ArgumentNullException.
            return featuresToInstall.ContainsKey(featureId); 
        }
    }
}
