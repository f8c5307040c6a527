using System;
using Xeam.VisualInstaller;

namespace InstallerCommon.Ui
{
    public class CommandLineParser
    {
        /// <summary>
        /// Each "NAME=value" parameter the setup was started with becomes the bundle variable NAME;
        /// other parameters are switches and are left out.
        /// </summary>
        public void WriteToBundle(MainWindowViewModel mainViewModel)
        {
            var args = Environment.GetCommandLineArgs();
            for (int i = 1; i < args.Length; i++)
            {
                int separator = args[i].IndexOf('=');
                if (separator > 0)
                {
                    mainViewModel.WriteVariableToBundle(args[i].Substring(0, separator), args[i].Substring(separator + 1));
                }
            }
        }
    }
}
