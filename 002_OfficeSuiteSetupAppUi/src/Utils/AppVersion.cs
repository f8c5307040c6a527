/*
 * Reads the executing assembly's version and returns it with its build number as strings, logging
 * a failure and returning two empty strings on any exception.
 */
using System;
using Xeam.VisualInstaller.Utilities;

namespace OfficeSuiteSetupApp.Ui.Utils
{
	internal static class AppVersion
	{
		internal static (string version, string build) Get(Logger logger)
		{
			try
			{
				System.Version? v = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;
				return (version: v.ToString(), build: v.Build.ToString());
			}
			catch (Exception ex)
			{
				logger.Log($"Could not read app version: {ex.Message}", LogType.FAILURE);
				return (version: string.Empty, build: string.Empty);
			}
		}
	}
}
