// Stand-in for the bootstrapper UI framework (namespaces Xeam.*) that hosts this plug-in inside WiX Burn.
// It is not rebuilt: only the members the project calls, with the least behaviour that lets its code run.
using System;
using System.IO;

namespace Xeam.VisualInstaller.Utilities
{
    public enum LogType
    {
        Info,
        Warning,
        FAILURE,
    }

    /// <summary>
    /// Appends one line a message to the setup's log file.
    /// </summary>
    public class Logger
    {
        private readonly string path;

        public Logger(string path)
        {
            this.path = path;
        }

        public void Log(string message)
        {
            Log(message, LogType.Info);
        }

        public void Log(string message, LogType type)
        {
            lock (this)
            {
                File.AppendAllText(path, string.Format("{0:yyyy-MM-dd HH:mm:ss.fff} [{1}] {2}{3}", DateTime.Now, type, message, Environment.NewLine));
            }
        }
    }
}

namespace Xeam.VisualInstaller.Utilities.Export
{
    /// <summary>
    /// The framework's export helpers: OptionsPageViewModel.cs imports this namespace and uses none
    /// of them.
    /// </summary>
    internal static class ExportHelpers
    {
    }
}
