// Stands in for the cloud service of the configuration program (CloudService and
// CloudAvailabilityService in 009_becyladexprosoft/src/Classes/cloud): sign-in of a user, which
// registers the program as a device, and the installations of that user with their central
// units, kept in memory. It listens on 127.0.0.1 only; the program reaches it through its
// setting CloudServiceUrl (Globals.ini).
using System;
using System.Collections.Generic;
using System.Threading;

namespace Cloud
{
    /// <summary>
    /// cloud [--port PORT] --user NAME --password PASSWORD [--user NAME --password PASSWORD ...]
    ///       [--relay SERIAL=HOST:PORT ...]
    /// Each --password belongs to the --user before it. A --relay gives the SSH relay server
    /// through which the central unit with that serial number is reached (the cloud tells it with
    /// the unit). The port defaults to 8480. Prints "cloud ready" once it listens, then serves
    /// until it is stopped.
    /// </summary>
    public static class Program
    {
        private const string USAGE = "usage: cloud [--port PORT] --user NAME --password PASSWORD ... [--relay SERIAL=HOST:PORT ...]";

        public static int Main(string[] args)
        {
            int port = 8480;
            var users = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            var relays = new Dictionary<int, KeyValuePair<string, int>>();
            string user = null;
            for (int i = 0; i < args.Length; i++)
            {
                string value = i + 1 < args.Length ? args[i + 1] : null;
                if (value == null)
                    return Usage();
                switch (args[i])
                {
                    case "--port": port = int.Parse(value); break;
                    case "--user": user = value; break;
                    case "--password":
                        if (user == null)
                            return Usage();
                        users[user] = value;
                        user = null;
                        break;
                    case "--relay":
                        int eq = value.IndexOf('=');
                        int colon = value.LastIndexOf(':');
                        if (eq <= 0 || colon <= eq)
                            return Usage();
                        relays[int.Parse(value.Substring(0, eq))] =
                            new KeyValuePair<string, int>(value.Substring(eq + 1, colon - eq - 1), int.Parse(value.Substring(colon + 1)));
                        break;
                    default:
                        return Usage();
                }
                i++;
            }
            if (users.Count == 0 || user != null)
                return Usage();

            var server = new CloudServer(new CloudStore(users, relays));
            server.Start(port);
            Console.WriteLine("cloud: http://127.0.0.1:" + port + "/, users " + string.Join(", ", users.Keys) + ", relays " + relays.Count);
            Console.WriteLine("cloud ready");
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }

        private static int Usage()
        {
            Console.Error.WriteLine(USAGE);
            return 2;
        }
    }
}
