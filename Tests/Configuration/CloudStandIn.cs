using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using be.cyladex.prosoft;

namespace Tests.Configuration
{
    /// <summary>
    /// Points the configuration program at the stand-in cloud (stubs/cloud, run with dotnet) on a
    /// free port of 127.0.0.1, or, not running, at a port where nothing answers. The program's
    /// settings folder (application data, which Mono takes from XDG_CONFIG_HOME) becomes a fresh
    /// one whose Globals.ini names that address, so no stored sign-in is left over, and the
    /// workspace is a new one. Dispose stops the stand-in it started and gives the settings
    /// folder back.
    /// </summary>
    public sealed class CloudStandIn : IDisposable
    {
        public const string User = "anna@example.com";
        public const string Password = "secret";
        public const string OtherUser = "bert@example.com";
        public const string OtherPassword = "secret2";

        private readonly string mOldConfigHome = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
        private Process mCloud;

        public CloudStandIn(bool running = true)
        {
            WorkDir = Path.Combine(Path.GetTempPath(), "cloud-" + Guid.NewGuid().ToString("N"));
            string settingsDir = Path.Combine(WorkDir, "config", "CYLADEX", "PROSOFT");
            Directory.CreateDirectory(settingsDir);
            Port = FreePort();
            File.WriteAllText(Path.Combine(settingsDir, "Globals.ini"), "CloudServiceUrl=http://127.0.0.1:" + Port + "/\r\n");
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(WorkDir, "config"));
            be.cyladex.nbtbase.classes.ClsGlb.CloudServiceUrl = "http://127.0.0.1:" + Port + "/";
            string arguments = "--port " + Port + " --user " + User + " --password " + Password + " --user " + OtherUser + " --password " + OtherPassword;
            if (running)
                mCloud = StartStub("cloud", arguments, "cloud ready");
            WorkspaceContext.Current = new WorkspaceContext();
        }

        public string WorkDir { get; private set; }
        public int Port { get; private set; }

        public void Dispose()
        {
            try
            {
                if (mCloud != null && !mCloud.HasExited)
                    mCloud.Kill();
                if (mCloud != null)
                    mCloud.WaitForExit(5000);
            }
            catch (Exception) { }
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", mOldConfigHome);
            try
            {
                Directory.Delete(WorkDir, true);
            }
            catch (Exception) { }
        }

        private static Process StartStub(string name, string arguments, string readyLine)
        {
            var startInfo = new ProcessStartInfo(DotnetHost(), "\"" + StubPath(name) + "\" " + arguments)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
            };
            Process process = Process.Start(startInfo);
            process.ErrorDataReceived += (s, e) => { };
            process.BeginErrorReadLine();
            Task<bool> ready = Task.Run(() =>
            {
                string line;
                while ((line = process.StandardOutput.ReadLine()) != null)
                {
                    if (line == readyLine)
                        return true;
                }
                return false;
            });
            if (!ready.Wait(TimeSpan.FromSeconds(60)) || !ready.Result)
            {
                process.Kill();
                throw new InvalidOperationException("the stand-in " + name + " did not start");
            }
            // Keeps reading its output so that it never blocks on a full pipe.
            Task.Run(() => { while (process.StandardOutput.ReadLine() != null) { } });
            return process;
        }

        private static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        private static string DotnetHost()
        {
            string host = Environment.GetEnvironmentVariable("DOTNET_HOST_PATH");
            return !string.IsNullOrEmpty(host) && File.Exists(host) ? host : "dotnet";
        }

        /// <summary>
        /// stubs/NAME/bin/&lt;configuration&gt;/net10.0/NAME.dll of this checkout, the
        /// configuration being the tests' own.
        /// </summary>
        private static string StubPath(string name)
        {
            // CodeBase, not Location: the test runner runs a shadow copy of the test assembly.
            string testDir = Path.GetDirectoryName(new Uri(typeof(CloudStandIn).Assembly.CodeBase).LocalPath);
            string configuration = new DirectoryInfo(testDir).Parent.Name;
            DirectoryInfo dir = new DirectoryInfo(testDir);
            while (dir != null && !File.Exists(Path.Combine(dir.FullName, "Prosoft.sln")))
                dir = dir.Parent;
            if (dir == null)
                throw new InvalidOperationException("no Prosoft.sln above " + testDir);
            return Path.Combine(dir.FullName, "stubs", name, "bin", configuration, "net10.0", name + ".dll");
        }
    }
}
