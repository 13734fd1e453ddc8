using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;

namespace Tests.Configuration
{
    /// <summary>
    /// Starts the stand-in IP camera (stubs/camera, run with dotnet) on a free port of 127.0.0.1
    /// with the given login, and stops it on Dispose.
    /// </summary>
    public sealed class CameraStandIn : IDisposable
    {
        private readonly Process mProcess;

        public CameraStandIn(string user, string password)
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();

            string host = Environment.GetEnvironmentVariable("DOTNET_HOST_PATH");
            var startInfo = new ProcessStartInfo(!string.IsNullOrEmpty(host) && File.Exists(host) ? host : "dotnet",
                "\"" + StubPath() + "\" --port " + Port + " --user " + user + " --password " + password)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
            };
            mProcess = Process.Start(startInfo);
            Task<bool> ready = Task.Run(() =>
            {
                string line;
                while ((line = mProcess.StandardOutput.ReadLine()) != null)
                {
                    if (line == "camera ready")
                        return true;
                }
                return false;
            });
            if (!ready.Wait(TimeSpan.FromSeconds(60)) || !ready.Result)
            {
                Dispose();
                throw new InvalidOperationException("the stand-in camera did not start");
            }
            // Keeps reading its output so that it never blocks on a full pipe.
            Task.Run(() => { while (mProcess.StandardOutput.ReadLine() != null) { } });
        }

        public int Port { get; private set; }

        public void Dispose()
        {
            try
            {
                if (!mProcess.HasExited)
                    mProcess.Kill();
                mProcess.WaitForExit(5000);
            }
            catch (Exception) { }
        }

        /// <summary>
        /// stubs/camera/bin/&lt;configuration&gt;/net10.0/camera.dll of this checkout.
        /// </summary>
        private static string StubPath()
        {
            // CodeBase, not Location: the test runner runs a shadow copy of the test assembly.
            string testDir = Path.GetDirectoryName(new Uri(typeof(CameraStandIn).Assembly.CodeBase).LocalPath);
            string configuration = new DirectoryInfo(testDir).Parent.Name;
            DirectoryInfo dir = new DirectoryInfo(testDir);
            while (dir != null && !File.Exists(Path.Combine(dir.FullName, "Prosoft.sln")))
                dir = dir.Parent;
            if (dir == null)
                throw new InvalidOperationException("no Prosoft.sln above " + testDir);
            return Path.Combine(dir.FullName, "stubs", "camera", "bin", configuration, "net10.0", "camera.dll");
        }
    }
}
