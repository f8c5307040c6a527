using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using CSharpAnalytics;
using InstallerCommon.Ui.Analytics;
using Microsoft.Win32;
using Xeam.VisualInstaller;
using Xeam.VisualInstaller.Localization;
using Xeam.VisualInstaller.Utilities;
using Xunit;

// Tests share the analytics facade, the registry and the strings: one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace OfficeSuiteSetup.Tests
{
    /// <summary>
    /// The host's part as the start does it, with a folder of its own for the log and the analytics
    /// queue.
    /// </summary>
    internal static class TestHost
    {
        public static readonly string Folder = Path.Combine(Path.GetTempPath(), "OfficeSuiteSetup.Tests");
        public static readonly string OutputFolder = AppDomain.CurrentDomain.BaseDirectory;

        public static MainWindowViewModel CreateMainViewModel()
        {
            Directory.CreateDirectory(Folder);
            return new MainWindowViewModel(
                null,
                new HostBootstrapper(),
                new Model(new Logger(Path.Combine(Folder, "setup.log"))),
                new LocalizationReader(Path.Combine(OutputFolder, "Strings")),
                new IBootstrapperPage[0]);
        }

        /// <summary>
        /// Sets the analytics accounts up as MainWindow does, into an empty queue.
        /// </summary>
        public static void StartAnalytics(string referrer = null, string abTestGroup = null)
        {
            WpfAutoMeasurement.StorageFolder = Path.Combine(Folder, "analytics");
            File.Delete(Path.Combine(WpfAutoMeasurement.StorageFolder, "CSharpAnalytics-MeasurementQueue"));
            MSAnalytics.Setup(new Logger(Path.Combine(Folder, "setup.log")), "UA-MS", "Tests", "UA-WEB", "TestsWeb");
            MSAnalytics.Init(referrer, null, abTestGroup);
        }

        /// <summary>
        /// The hits queued for the main account, each as its parameters.
        /// </summary>
        public static List<Dictionary<string, string>> Hits(string folder = null)
        {
            var queue = Path.Combine(folder ?? WpfAutoMeasurement.StorageFolder, "CSharpAnalytics-MeasurementQueue");
            return !File.Exists(queue) ? new List<Dictionary<string, string>>() : File.ReadAllLines(queue)
                .Select(hit => hit.Split('&').Select(p => p.Split('=')).ToDictionary(p => p[0], p => Uri.UnescapeDataString(p[1])))
                .ToList();
        }
    }

    /// <summary>
    /// Registry values set for one test, in Mono's emulated registry; disposing deletes them and
    /// the keys they leave empty.
    /// </summary>
    internal sealed class RegistryValues : IDisposable
    {
        private readonly List<(RegistryHive hive, string subKey, string name)> values = new List<(RegistryHive, string, string)>();

        public RegistryValues Set(RegistryHive hive, string subKey, string name, object value)
        {
            using (var key = RegistryKey.OpenBaseKey(hive, RegistryView.Default).CreateSubKey(subKey))
            {
                key.SetValue(name, value);
            }

            values.Add((hive, subKey, name));
            return this;
        }

        public void Dispose()
        {
            foreach (var (hive, subKey, name) in values)
            {
                var baseKey = RegistryKey.OpenBaseKey(hive, RegistryView.Default);
                using (var key = baseKey.OpenSubKey(subKey, true))
                {
                    key?.DeleteValue(name, false);
                }

                for (var path = subKey; path.Contains("\\"); path = path.Substring(0, path.LastIndexOf('\\')))
                {
                    using (var key = baseKey.OpenSubKey(path))
                    {
                        if (key == null || key.ValueCount > 0 || key.SubKeyCount > 0)
                        {
                            break;
                        }
                    }

                    baseKey.DeleteSubKey(path);
                }
            }
        }
    }

    /// <summary>
    /// An HTTP server on 127.0.0.1 that answers every request with the status and body the test
    /// gives for its path, and records the paths asked for and the bodies sent.
    /// </summary>
    internal sealed class LocalServer : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly Func<string, (int status, string body)> respond;

        public LocalServer(Func<string, (int status, string body)> respond)
        {
            this.respond = respond;
            var port = FreePort();
            Url = $"http://127.0.0.1:{port}/";
            listener.Prefixes.Add(Url);
            listener.Start();
            Task.Run(Serve);
        }

        public string Url { get; }

        public List<string> Requests { get; } = new List<string>();

        public List<string> Bodies { get; } = new List<string>();

        public void Dispose()
        {
            listener.Close();
        }

        private static int FreePort()
        {
            var socket = new TcpListener(IPAddress.Loopback, 0);
            socket.Start();
            var port = ((IPEndPoint)socket.LocalEndpoint).Port;
            socket.Stop();
            return port;
        }

        private async Task Serve()
        {
            while (listener.IsListening)
            {
                var context = await listener.GetContextAsync();
                lock (Requests)
                {
                    Requests.Add(context.Request.Url.PathAndQuery);
                    Bodies.Add(new StreamReader(context.Request.InputStream).ReadToEnd());
                }

                var (status, body) = respond(context.Request.Url.AbsolutePath);
                var bytes = Encoding.UTF8.GetBytes(body);
                context.Response.StatusCode = status;
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
        }
    }
}
