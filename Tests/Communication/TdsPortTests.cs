/*
 * Checks TdsPort against two counterparts. The first is a CentraleStandIn, for round trips,
 * logging across connections and IR interface discovery. The second is the in-process FakeCentral,
 * for retry counting and checksum handling. ExtReport events are pushed into a BlockingCollection
 * so the test thread can wait for them with a timeout.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using be.cyladex.communication;
using be.cyladex.communication.socket;
using be.cyladex.nbtfile.classes;
using be.cyladex.prosoft.avsoft.avsoft.communication;
using Xunit;

namespace Tests.Communication
{
    public class TdsPortTests
    {
        /// <summary>
        /// Function number sent in every frame and expected back in every report.
        /// </summary>
        private const byte DIMMER = 209;

        private static TdsPort Connect(int port)
        {
            var tdsPort = new TdsPort("127.0.0.1", port);
            // Connect must return true before any send, or the test fails here.
            Assert.True(tdsPort.Connect());
            return tdsPort;
        }

        private static BlockingCollection<Tuple<int, int, int, byte, byte[]>> CollectExtReports(TdsPort tdsPort)
        {
            var reports = new BlockingCollection<Tuple<int, int, int, byte, byte[]>>();
            // The tuple keeps the event arguments in order (cen, fnc, ld, err, data), so Item3 is
            // the load and Item5 is the data.
            tdsPort.ExtReport += (cen, fnc, ld, err, data) => reports.Add(Tuple.Create(cen, fnc, ld, err, data));
            return reports;
        }

        private static Tuple<int, int, int, byte, byte[]> Next(BlockingCollection<Tuple<int, int, int, byte, byte[]>> reports)
        {
            Tuple<int, int, int, byte, byte[]> report;
            // Waits at most 5 seconds for the next report before failing.
            Assert.True(reports.TryTake(out report, 5000), "no report");
            return report;
        }

        [Fact]
        public void FunctionGetReadsTheStateAFunctionSetMade()
        {
            using (var centrale = new CentraleStandIn())
            {
                TdsPort tdsPort = Connect(centrale.TdsPort);
                var reports = CollectExtReports(tdsPort);

                // Both sends return 0. The report then repeats central 1, the function and load
                // 300 with err 0, and carries the 64 that was set.
                Assert.Equal(0, tdsPort.SendFunctionSet(1, DIMMER, 300, new byte[] { 64 }));
                Assert.Equal(0, tdsPort.SendFunctionGet(1, DIMMER, 300));

                var report = Next(reports);
                Assert.Equal(Tuple.Create(1, (int)DIMMER, 300, (byte)0), Tuple.Create(report.Item1, report.Item2, report.Item3, report.Item4));
                Assert.Equal(new byte[] { 64 }, report.Item5);
                tdsPort.Close();
            }
        }

        [Fact]
        public void AFunctionUnderFunctionLogReportsTheStatesOthersSet()
        {
            using (var centrale = new CentraleStandIn())
            {
                TdsPort listener = Connect(centrale.TdsPort);
                TdsPort other = Connect(centrale.TdsPort);
                var reports = CollectExtReports(listener);

                // Only listener registers for the function. The report then comes from other's set
                // of load 7 on central 0.
                Assert.Equal(0, listener.SendFunctionLog(DIMMER, 255));
                Assert.Equal(0, other.SendFunctionSet(0, DIMMER, 7, new byte[] { 100 }));

                var report = Next(reports);
                Assert.Equal(7, report.Item3);
                Assert.Equal(new byte[] { 100 }, report.Item5);
                listener.Close();
                other.Close();
            }
        }

        [Fact]
        public void TheIrTesterFindsTheIrInterfacesOfTheCentralUnit()
        {
            // Three interface lines. Only the two with tds 14065 (1.105 and 4.150) are expected to
            // be reported.
            using (var centrale = new CentraleStandIn("1 105 14065 3", "2 7 13610", "4 150 14065"))
            {
                TdsPort tdsPort = Connect(centrale.TdsPort);
                var found = new BlockingCollection<InterfaceStatus>();
                var ir = new IrCommunicator();
                ir.IrCookieStatusReceived += (sender, status) => found.Add(status);

                // Handing over the connections starts the search. The first status may take up to
                // 30 seconds, the second 5, and a third must not come within 1 second.
                ir.SetConnectionsInfo(new SortedList<int, TdsPortWrapper> { { 1, new TdsPortWrapper(tdsPort) } });

                InterfaceStatus first, second, third;
                Assert.True(found.TryTake(out first, 30000), "no IR interface listed");
                Assert.True(found.TryTake(out second, 5000), "one IR interface listed");
                Assert.False(found.TryTake(out third, 1000));
                // Sorted, because the order in which the interfaces are reported is not fixed.
                Assert.Equal(new[] { "1.105 14065", "4.150 14065" },
                    new[] { first, second }.Select(x => x.mAdres.Autobus + "." + x.mAdres.AutobusAddress + " " + x.mTDS).OrderBy(x => x));
                tdsPort.Close();
            }
        }

        /// <summary>
        /// A central unit that acknowledges a frame only from the given try on (0 = never) and
        /// counts the frames it gets.
        /// </summary>
        private sealed class FakeCentral : IDisposable
        {
            private readonly TcpListener mListener = new TcpListener(IPAddress.Loopback, 0);
            private TcpClient mClient;

            public FakeCentral(int ackFromTry)
            {
                mListener.Start();
                Port = ((IPEndPoint)mListener.LocalEndpoint).Port;
                // Accepts a single client. Every successful Read counts as one frame, and each
                // frame from try ackFromTry onward is answered with 0x0D.
                new Thread(() =>
                {
                    mClient = mListener.AcceptTcpClient();
                    NetworkStream stream = mClient.GetStream();
                    // Exposed so a test can push raw bytes to the TdsPort.
                    Stream = stream;
                    var buffer = new byte[256];
                    int count;
                    while ((count = Read(stream, buffer)) > 0)
                    {
                        Frames++;
                        if (ackFromTry != 0 && Frames >= ackFromTry)
                            stream.WriteByte(0x0D);
                    }
                }) { IsBackground = true }.Start();
            }

            private static int Read(NetworkStream stream, byte[] buffer)
            {
                // A read error, such as the one raised after Close, counts as the end of the
                // stream and ends the thread.
                try { return stream.Read(buffer, 0, buffer.Length); }
                catch (Exception) { return 0; }
            }

            public int Port { get; private set; }
            /// <summary>
            /// Volatile because the background thread writes it and the test thread reads it.
            /// </summary>
            public volatile int Frames;
            public NetworkStream Stream;

            public void Dispose()
            {
                if (mClient != null) mClient.Close();
                mListener.Stop();
            }
        }

        /// <summary>
        /// Ack on try 1 gives result 0 after 1 frame, and ack on try 3 gives 0 after 3 frames. With
        /// no ack the port stops after 3 frames, returns -2 and reports Error.
        /// </summary>
        [Theory]
        [InlineData(1, 0, ConnectionStatus.Connected)]
        [InlineData(3, 0, ConnectionStatus.Connected)]
        [InlineData(0, -2, ConnectionStatus.Error)]
        public void AFrameIsTriedThreeTimesUntilAcknowledged(int ackFromTry, int result, ConnectionStatus status)
        {
            using (var central = new FakeCentral(ackFromTry))
            {
                TdsPort tdsPort = Connect(central.Port);

                Assert.Equal(result, tdsPort.SendFunctionGet(1, DIMMER, 5));

                Assert.Equal(status, tdsPort.ConnectionStatus);
                // The frame count is the acknowledged try, or 3 when no try is ever acknowledged.
                Assert.Equal(ackFromTry == 0 ? 3 : ackFromTry, central.Frames);
                tdsPort.Close();
            }
        }

        [Fact]
        public void AReportWithAWrongChecksumIsDropped()
        {
            using (var central = new FakeCentral(1))
            {
                TdsPort tdsPort = Connect(central.Port);
                var reports = CollectExtReports(tdsPort);
                Assert.Equal(0, tdsPort.SendFunctionLog(DIMMER, 255));

                // Extended reports of load 5 (checksum one too high) and load 6.
                byte[] bad = { 0x02, 0x09, 16, 1, DIMMER, 0, 5, 0, 40, 0 };
                byte[] good = { 0x02, 0x09, 16, 1, DIMMER, 0, 6, 0, 50, 0 };
                // The last byte is the low byte of the sum of the first nine. For bad that sum is
                // 282, plus one gives 283, which is stored as 27.
                bad[9] = (byte)(bad.Take(9).Sum(x => x) + 1);
                // For good the sum is 293, stored as 37.
                good[9] = (byte)good.Take(9).Sum(x => x);
                central.Stream.Write(bad, 0, bad.Length);
                central.Stream.Write(good, 0, good.Length);

                var report = Next(reports);
                Assert.Equal(6, report.Item3);
                Assert.Equal(new byte[] { 50 }, report.Item5);
                // Nothing more arrives within 500 ms, so the bad frame produced no report at all.
                Assert.False(reports.TryTake(out report, 500));
                tdsPort.Close();
            }
        }
    }
}
