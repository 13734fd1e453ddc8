// Stands in for a central unit of the home-automation bus, which the configuration program
// reaches over TCP: its TDS port (TdsServer.cs: load states, function logs, interface status)
// and its SSH server (SshStub.cs: shell commands and scp on the unit's file system). It listens
// on 127.0.0.1 only and keeps the unit's files in a root folder of its own.
using System;
using System.Threading;

namespace Centrale
{
    /// <summary>
    /// centrale [--ssh PORT] [--tds PORT] [--root DIR] [--serial SN] [--interfaces FILE]
    /// The ports default to the program's defaults: 55955 for SSH and the SSH port + 1 for TDS.
    /// Prints "centrale ready" once both ports listen, then serves until it is stopped.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            int sshPort = 55955;
            int tdsPort = -1;
            string rootDir = "centrale-root";
            string serialNumber = "CENTRALE0001";
            string interfacesFile = null;
            for (int i = 0; i < args.Length; i++)
            {
                string value = i + 1 < args.Length ? args[i + 1] : null;
                switch (args[i])
                {
                    case "--ssh": sshPort = int.Parse(value); i++; break;
                    case "--tds": tdsPort = int.Parse(value); i++; break;
                    case "--root": rootDir = value; i++; break;
                    case "--serial": serialNumber = value; i++; break;
                    case "--interfaces": interfacesFile = value; i++; break;
                    default:
                        Console.Error.WriteLine("usage: centrale [--ssh PORT] [--tds PORT] [--root DIR] [--serial SN] [--interfaces FILE]");
                        return 2;
                }
            }
            if (tdsPort < 0)
                tdsPort = sshPort + 1;

            SshStub.Start(sshPort, rootDir, serialNumber);
            var tds = new TdsServer(InterfaceList.Load(interfacesFile), new StubRoot(rootDir));
            tds.Start(tdsPort);
            Console.WriteLine("centrale: SSH on 127.0.0.1:" + sshPort + ", TDS on 127.0.0.1:" + tdsPort + ", root " + System.IO.Path.GetFullPath(rootDir) + ", serial " + serialNumber);
            Console.WriteLine("centrale ready");
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }
}
