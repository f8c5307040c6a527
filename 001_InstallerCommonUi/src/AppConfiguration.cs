/*
 * Loads an optional local XML settings file once, when the class is first used, and exposes its
 * QAAnalytics flag, which stays false unless the file exists and holds a parsable value.
 */
using System.IO;
using System.Xml;

namespace InstallerCommon.Ui
{
	public static class AppConfiguration
	{
		private const string GlobalSettingsFilePath = @"c:\_MS_\MSOS_test_config.xml";

		public static readonly bool QAAnalytics;

		static AppConfiguration()
		{
			if (File.Exists(GlobalSettingsFilePath))
			{
				var doc = new XmlDocument();
				doc.Load(GlobalSettingsFilePath);
				var val = GetBoolFromXml(doc, "QAAnalytics");
				if (val != null)
					QAAnalytics = (bool)val;
			}
		}

		private static bool? GetBoolFromXml(XmlDocument doc, string nodePath)
		{
			try
			{
				var node = doc.DocumentElement.SelectSingleNode(nodePath);
				bool result;
				// Text such as "1" or "yes" fails TryParse and yields null.
				if (node != null && bool.TryParse(node.InnerText, out result))
					return result;
			}
			catch (System.Exception)
			{
				// do nothing
			}
			return null;
		}
	}
}
