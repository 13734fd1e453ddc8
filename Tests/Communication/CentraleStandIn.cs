/*
 * Runs the centrale stub as a child process for one test, and removes all of its traces when
 * disposed. The constructor makes a unique temporary tree and writes the interfaces file. It then
 * picks an SSH port whose successor is also free, starts the process, and blocks until the process
 * prints "centrale ready". Output is drained for the life of the process. Dispose kills the
 * process and deletes the tree, and it is also called when startup fails.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;

namespace Tests.Communication
{
    /// <summary>
    /// Starts the stand-in central unit (stubs/centrale, run with dotnet) on free ports of
    /// 127.0.0.1 with a fresh root folder, and stops it on Dispose. The interface lines go to the
    /// file it answers InterfaceGet from ("bus address tds [version]").
    /// </summary>
    public sealed class CentraleStandIn : IDisposable
    {
        private readonly Process mProcess;

        /// <summary>
        /// Default serial number. The interface lines go unchanged to the interfaces file.
        /// </summary>
        public CentraleStandIn(params string[] interfaceLines) : this("TDS15105-0042", interfaceLines)
        {
        }

        public CentraleStandIn(string serialNumber, string[] interfaceLines)
        {
            // A GUID per instance, so tests running in parallel never share folders or files.
            WorkDir = Path.Combine(Path.GetTempPath(), "centrale-" + Guid.NewGuid().ToString("N"));
            RootDir = Path.Combine(WorkDir, "root");
            Directory.CreateDirectory(RootDir);
            string interfacesFile = Path.Combine(WorkDir, "interfaces.txt");
            File.WriteAllLines(interfacesFile, interfaceLines);
            SerialNumber = serialNumber;
            // The program reaches the TDS port at the SSH port + 1.
            do
            {
                // FreePort only guarantees the SSH port, so the loop draws again until SshPort + 1
                // can be bound too.
                SshPort = FreePort();
            }
            while (!IsFree(SshPort + 1));
            TdsPort = SshPort + 1;

            var startInfo = new ProcessStartInfo(DotnetHost(), "\"" + StubPath() + "\" --ssh " + SshPort + " --tds " + TdsPort
                + " --root \"" + RootDir + "\" --serial " + SerialNumber + " --interfaces \"" + interfacesFile + "\"")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
            };
            mProcess = Process.Start(startInfo);
            // Standard error is read asynchronously and thrown away, so the child cannot stall
            // writing to it.
            mProcess.ErrorDataReceived += (s, e) => { };
            mProcess.BeginErrorReadLine();
            // Scans standard output for the ready line, and yields false if the output ends first,
            // for example when the process exits.
            Task<bool> ready = Task.Run(() =>
            {
                string line;
                while ((line = mProcess.StandardOutput.ReadLine()) != null)
                {
                    if (line == "centrale ready")
                        return true;
                }
                return false;
            });
            // Fails after 60 seconds or when the output ends without the ready line. Dispose runs
            // first because the caller's using block never receives the object.
            if (!ready.Wait(TimeSpan.FromSeconds(60)) || !ready.Result)
            {
                Dispose();
                throw new InvalidOperationException("the stand-in central unit did not start");
            }
            // Keeps reading its output so that it never blocks on a full pipe.
            Task.Run(() => { while (mProcess.StandardOutput.ReadLine() != null) { } });
        }

        public string WorkDir { get; private set; }
        public string RootDir { get; private set; }
        public string SerialNumber { get; private set; }
        public int SshPort { get; private set; }
        public int TdsPort { get; private set; }

        public void Dispose()
        {
            try
            {
                // Kill is skipped for a process that already exited. Waiting is capped at 5
                // seconds, and errors are swallowed so that folder deletion is still tried.
                if (!mProcess.HasExited)
                    mProcess.Kill();
                mProcess.WaitForExit(5000);
            }
            catch (Exception) { }
            try
            {
                // Deletes the root folder, the interfaces file and everything the tests wrote, and
                // ignores failures such as files still held open.
                Directory.Delete(WorkDir, true);
            }
            catch (Exception) { }
        }

        private static int FreePort()
        {
            // Port 0 lets the operating system pick a free port. The listener is stopped again so
            // the child process can bind that port.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        private static bool IsFree(int port)
        {
            try
            {
                // A successful bind means the port is free, and a SocketException means something
                // already holds it.
                var listener = new TcpListener(IPAddress.Loopback, port);
                listener.Start();
                listener.Stop();
                return true;
            }
            catch (SocketException)
            {
                return false;
            }
        }

        private static string DotnetHost()
        {
            // Uses DOTNET_HOST_PATH when it is set and names an existing file, otherwise "dotnet"
            // as found on the PATH.
            string host = Environment.GetEnvironmentVariable("DOTNET_HOST_PATH");
            return !string.IsNullOrEmpty(host) && File.Exists(host) ? host : "dotnet";
        }

        /// <summary>
        /// stubs/centrale/bin/&lt;configuration&gt;/net10.0/centrale.dll of this checkout, the
        /// configuration being the tests' own.
        /// </summary>
        private static string StubPath()
        {
            // CodeBase, not Location: the test runner runs a shadow copy of the test assembly.
            string testDir = Path.GetDirectoryName(new Uri(typeof(CentraleStandIn).Assembly.CodeBase).LocalPath);
            // The configuration is the name of the test folder's parent, so a test folder of
            // .../bin/Debug/net48 gives "Debug".
            string configuration = new DirectoryInfo(testDir).Parent.Name;
            DirectoryInfo dir = new DirectoryInfo(testDir);
            // Walks up from the test folder until a folder holding Prosoft.sln is found, or fails
            // at the file system root.
            while (dir != null && !File.Exists(Path.Combine(dir.FullName, "Prosoft.sln")))
                dir = dir.Parent;
            if (dir == null)
                throw new InvalidOperationException("no Prosoft.sln above " + testDir);
            return Path.Combine(dir.FullName, "stubs", "centrale", "bin", configuration, "net10.0", "centrale.dll");
        }
    }
}
