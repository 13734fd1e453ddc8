// Part of the stand-in central unit (see Program.cs): its TDS port.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace Centrale
{
    /// <summary>
    /// The TDS port of the unit. A frame is 0x02, LEN (payload length + 2), the payload (type
    /// first) and the byte sum of all before it. Each frame with a right checksum is acknowledged
    /// with 0x0D; a frame with a wrong one is dropped unacknowledged, so the sender tries again.
    /// The unit keeps a state per (central, function, load): FunctionSet (7) stores it and reports
    /// it (type 16) to every connection that logs the function (FunctionLog, 3, state not 0);
    /// FunctionGet (6) and FunctionGroupGet (9) answer with that report, or with type 6 for a load
    /// it has no state for. A load of the configuration transmitted to it (Configured) is off
    /// until it is set. InterfaceGet (5) answers with the interface's status packet; an
    /// interface message (18) to an IR interface is answered by it (IrInterface). Other frames
    /// are acknowledged only.
    /// </summary>
    public class TdsServer
    {
        private const byte STX = 0x02;
        private const byte ACK = 0x0D;
        private const byte MOTOR = 6;
        private const string LOCAL_INI = "/cyladex/jprosoft/local.ini";

        private readonly InterfaceList mInterfaces;
        private readonly IrInterface mIrInterface;
        private readonly StubRoot mRoot;
        private readonly Dictionary<Tuple<byte, byte, int>, byte[]> mStates = new Dictionary<Tuple<byte, byte, int>, byte[]>();
        private readonly List<Client> mClients = new List<Client>();
        private TcpListener mListener;

        public TdsServer(InterfaceList interfaces, StubRoot root)
        {
            mInterfaces = interfaces;
            mRoot = root;
            mIrInterface = new IrInterface(interfaces);
        }

        public void Start(int port)
        {
            mListener = new TcpListener(IPAddress.Loopback, port);
            mListener.Start();
            new Thread(AcceptLoop) { IsBackground = true }.Start();
        }

        private void AcceptLoop()
        {
            while (true)
            {
                TcpClient tcpClient = mListener.AcceptTcpClient();
                // An acknowledge and the report after it go out at once, as on the unit's line.
                tcpClient.NoDelay = true;
                var client = new Client(tcpClient);
                lock (mClients)
                    mClients.Add(client);
                Console.WriteLine("tds: connection from " + tcpClient.Client.RemoteEndPoint);
                new Thread(() => Serve(client)) { IsBackground = true }.Start();
            }
        }

        private void Serve(Client client)
        {
            var frame = new List<byte>();
            byte[] buffer = new byte[1024];
            try
            {
                while (true)
                {
                    int count = client.Stream.Read(buffer, 0, buffer.Length);
                    if (count <= 0)
                        break;
                    for (int i = 0; i < count; i++)
                    {
                        if (frame.Count == 0 && buffer[i] != STX)
                            continue;
                        frame.Add(buffer[i]);
                        if (frame.Count > 2 && frame.Count > frame[1])
                        {
                            byte[] received = frame.ToArray();
                            frame.Clear();
                            if (Checksum(received, received.Length - 1) != received[received.Length - 1])
                            {
                                Console.WriteLine("tds: checksum error, frame dropped");
                                continue;
                            }
                            client.Send(new[] { ACK });
                            Handle(client, received.Skip(2).Take(received.Length - 3).ToArray());
                        }
                    }
                }
            }
            catch (Exception) { }
            lock (mClients)
                mClients.Remove(client);
            client.Close();
            Console.WriteLine("tds: connection closed");
        }

        private void Handle(Client client, byte[] p)
        {
            switch (p[0])
            {
                case 3: // FunctionLog fnc state
                    lock (client.LoggedFunctions)
                    {
                        if (p[2] != 0) client.LoggedFunctions.Add(p[1]);
                        else client.LoggedFunctions.Remove(p[1]);
                    }
                    Console.WriteLine("tds: FunctionLog fnc " + p[1] + " state " + p[2]);
                    break;
                case 5: // InterfaceGet cen bus address
                    client.Send(Frame(new byte[] { 5 }.Concat(mInterfaces.StatusPacket(p[1], p[2], p[3])).ToArray()));
                    break;
                case 6: // FunctionGet cen fnc ldH ldL
                    Console.WriteLine("tds: FunctionGet cen " + p[1] + " fnc " + p[2] + " ld " + ((p[3] << 8) | p[4]));
                    client.Send(StateReport(p[1], p[2], (p[3] << 8) | p[4]));
                    break;
                case 7: // FunctionSet cen fnc ldH ldL data...
                    {
                        int ld = (p[3] << 8) | p[4];
                        byte[] data = p.Skip(5).ToArray();
                        lock (mStates)
                            mStates[Tuple.Create(p[1], p[2], ld)] = data;
                        Console.WriteLine("tds: FunctionSet cen " + p[1] + " fnc " + p[2] + " ld " + ld + " -> " + string.Join(" ", data));
                        byte[] report = StateReport(p[1], p[2], ld);
                        foreach (Client logging in LoggingClients(p[2]))
                        {
                            try
                            {
                                logging.Send(report);
                            }
                            catch (Exception) { }
                        }
                        break;
                    }
                case 9: // FunctionGroupGet cen fnc (ldH ldL)...
                    for (int i = 3; i + 1 < p.Length; i += 2)
                        client.Send(StateReport(p[1], p[2], (p[i] << 8) | p[i + 1]));
                    break;
                case 18: // Interface message cen bus address data...
                    mIrInterface.Handle(p.Skip(1).ToArray(), reply => client.Send(Frame(new byte[] { 18 }.Concat(reply).ToArray())));
                    break;
                default:
                    Console.WriteLine("tds: frame type " + p[0] + " acknowledged");
                    break;
            }
        }

        private List<Client> LoggingClients(byte fnc)
        {
            lock (mClients)
                return mClients.Where(x => { lock (x.LoggedFunctions) return x.LoggedFunctions.Contains(fnc); }).ToList();
        }

        /// <summary>
        /// The extended report (16) of a load: cen, fnc, ldH, ldL, error 0, state; or type 6 (cen,
        /// fnc, ldH, ldL) when the unit has no state for it. A configured load without one is off:
        /// zero, and a motor also not running.
        /// </summary>
        private byte[] StateReport(byte cen, byte fnc, int ld)
        {
            var key = Tuple.Create(cen, fnc, ld);
            byte[] state;
            lock (mStates)
            {
                if (!mStates.TryGetValue(key, out state) && Configured(cen, fnc, ld))
                    mStates[key] = state = new byte[fnc == MOTOR ? 2 : 1];
            }
            byte[] head = { cen, fnc, (byte)(ld >> 8), (byte)ld };
            if (state == null)
                return Frame(new byte[] { 6 }.Concat(head).ToArray());
            return Frame(new byte[] { 16 }.Concat(head).Concat(new byte[] { 0 }).Concat(state).ToArray());
        }

        /// <summary>
        /// Whether the configuration the program transmitted (local.ini, as it sends it by scp)
        /// holds the load: an output or input ("+;index;fnc;ld;…" after the "I;kind;name;cen;…"
        /// line of its interface), or a function ("F;fnc;ld;…", which the program addresses on
        /// central 0).
        /// </summary>
        private bool Configured(byte cen, byte fnc, int ld)
        {
            string[] lines;
            try
            {
                lines = File.ReadAllLines(mRoot.Map(LOCAL_INI));
            }
            catch (IOException) // none transmitted yet, or one on its way
            {
                return false;
            }
            string interfaceCen = null;
            foreach (string[] f in lines.Select(line => line.Split(';')).Where(f => f.Length > 3))
            {
                if (f[0] == "I")
                    interfaceCen = f[3];
                else if (f[0] == "+" && interfaceCen == cen.ToString() && f[2] == fnc.ToString() && f[3] == ld.ToString()
                    || f[0] == "F" && cen == 0 && f[1] == fnc.ToString() && f[2] == ld.ToString())
                    return true;
            }
            return false;
        }

        private static byte[] Frame(byte[] payload)
        {
            byte[] frame = new byte[payload.Length + 3];
            frame[0] = STX;
            frame[1] = (byte)(payload.Length + 2);
            Array.Copy(payload, 0, frame, 2, payload.Length);
            frame[frame.Length - 1] = Checksum(frame, frame.Length - 1);
            return frame;
        }

        private static byte Checksum(byte[] bytes, int count)
        {
            byte sum = 0;
            for (int i = 0; i < count; i++)
                sum += bytes[i];
            return sum;
        }

        private class Client
        {
            private readonly TcpClient mTcpClient;

            public Client(TcpClient tcpClient)
            {
                mTcpClient = tcpClient;
                Stream = tcpClient.GetStream();
            }

            public NetworkStream Stream { get; private set; }
            public HashSet<byte> LoggedFunctions { get; } = new HashSet<byte>();

            public void Send(byte[] bytes)
            {
                lock (this)
                    Stream.Write(bytes, 0, bytes.Length);
            }

            public void Close()
            {
                mTcpClient.Close();
            }
        }
    }
}
