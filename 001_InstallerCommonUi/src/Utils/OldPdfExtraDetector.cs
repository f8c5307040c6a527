/*
 * Reports whether an HKLM registry value marks the install as present, trying the 64-bit registry
 * view first and then the 32-bit view.
 */
using InstallerCommon.Ui.Utils;
using Microsoft.Win32;

namespace InstallerCommon.Ui.Utils
{
	public class OldPdfExtraDetector
	{
		private const string RegistryPath = @"Software\Quarefen\OfficeSuite";
		private const string RegistryName = "IsPdfExtra";
		private const int PdfExtraInstalled = 1; 
		
		public bool Detect()
		{
			return ReadLocalMachineRegistry() == PdfExtraInstalled;
		}

		private int ReadLocalMachineRegistry()
		{
			int result;

			// A value found in neither view counts as 0, so Detect is true only when it equals 1.
			if (!RegistryReader.TryReadRegistry(RegistryHive.LocalMachine, RegistryPath, RegistryName, out result, RegistryView.Registry64)
				&& !RegistryReader.TryReadRegistry(RegistryHive.LocalMachine, RegistryPath, RegistryName, out result, RegistryView.Registry32))
				result = 0;

			return result;
		}
	}
}
