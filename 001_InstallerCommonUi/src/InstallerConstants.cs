namespace InstallerCommon.Ui
{
	public static class InstallerConstants
	{
		// Url System platform
		public const string X86Platform = "x86";
		public const string X64Platform = "x64";

		// Products
		public const string PdfExtra = "PDF Extra";
		public const string OfficeSuite = "OfficeSuite";

		// Pdf Editor
		public const string PdfExtraProductName = "PDFExtra";
		public static string PdfEditorExeName = "PDFExtra.exe";

		// Web Data
		/// <summary>
		/// The web data URLs take the installation id as format argument {0}.
		/// </summary>
		public static string OfficeSuiteWebDataProdUrl = "https://webdata.example/api/installator-data?iid={0}";
        public static string OfficeSuiteWebDataTestUrl = "https://webdata-test.example/api/installator-data?iid={0}";

		/// <summary>
		/// Products differ in endpoints: only OfficeSuite has separate production and test URLs.
		/// </summary>
		public static string PdfExtraWebDataUrl = "https://quarefen.com/api/installator-data?iid={0}";

		// Tracking
		public static string WebAnalyticsProductionAccountId = "YOUR_WEB_ANALYTICS_PRODUCTION_ACCOUNT_ID";
		public static string WebAnalyticsTestAccountId = "YOUR_WEB_ANALYTICS_TEST_ACCOUNT_ID";
        public static string MsAnalyticsProductionAccountId = "YOUR_MS_ANALYTICS_PRODUCTION_ACCOUNT_ID";
    }
}
