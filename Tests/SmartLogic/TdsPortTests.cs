using System.Collections.Concurrent;
using System.Threading;
using Cyladex.SmartCommunication;
using Xunit;

namespace Tests.SmartLogic
{
    /// <summary>
    /// Tds_Port against a stand-in central unit, up to the licence activation: the stand-in never
    /// sends the activation frames, so the port stays not activated and its XOR key stays 0.
    /// </summary>
    public class TdsPortTests
    {
        private static Tds_Port Connect(CentralUnitStandIn central)
        {
            var port = new Tds_Port("127.0.0.1", central.Port, "normal/000000000", false, 0);
            var connected = new ManualResetEventSlim();
            port.connectDone += () => connected.Set();
            Assert.True(port.Connect());
            central.Accept();
            Assert.True(connected.Wait(3000), "no connectDone");
            return port;
        }

        [Fact]
        public void InterfaceGetSendsAFrameAndReturnsZeroOnTheAck()
        {
            using (var central = new CentralUnitStandIn())
            {
                Tds_Port port = Connect(central);

                // Not activated: set and get are held back, so the first frame that arrives is
                // InterfaceGet's.
                Assert.Equal(0, port.FunctionSet(1, 2, 5, 100));
                Assert.Equal(0, port.FunctionGet(1, 2, 5));

                var result = new Background<int>(() => port.InterfaceGet(1, 2, 3));
                // STX, LEN = 4 + 2, type 5, cen, bus, address, checksum 02+06+05+01+02+03.
                Assert.Equal(new byte[] { 0x02, 0x06, 0x05, 1, 2, 3, 0x13 }, central.ReadFrame());
                central.Ack();
                Assert.Equal(0, result.Result());
                port.Close();
            }
        }

        [Fact]
        public void ReportFramesRaiseTheirEvents()
        {
            using (var central = new CentralUnitStandIn())
            {
                Tds_Port port = Connect(central);
                var reports = new BlockingCollection<(byte cen, byte fnc, short ld, int err, byte[] data)>();
                var unknown = new BlockingCollection<(byte cen, byte fnc, short ld)>();
                port.ExtReport += (cen, fnc, ld, err, data) => reports.Add((cen, fnc, ld, err, data));
                port.UnknownDeviceReport += (cen, fnc, ld) => unknown.Add((cen, fnc, ld));

                // Type 16: cen, fnc, load high and low byte, error, data.
                central.Send(CentralUnitStandIn.Frame(16, 1, 20, 0x01, 0x05, 3, 0x0B, 0x9A));
                Assert.True(reports.TryTake(out var report, 3000));
                Assert.Equal((byte)1, report.cen);
                Assert.Equal((byte)20, report.fnc);
                Assert.Equal((short)261, report.ld);
                Assert.Equal(3, report.err);
                Assert.Equal(new byte[] { 0x0B, 0x9A }, report.data);

                // Type 6: the central unit does not know cen 2, fnc 6, load 9.
                central.Send(CentralUnitStandIn.Frame(6, 2, 6, 0, 9));
                Assert.True(unknown.TryTake(out var device, 3000));
                Assert.Equal(((byte)2, (byte)6, (short)9), device);
                port.Close();
            }
        }

        [Fact]
        public void AFrameWithABadChecksumIsDropped()
        {
            using (var central = new CentralUnitStandIn())
            {
                Tds_Port port = Connect(central);
                var reports = new BlockingCollection<byte[]>();
                var unknown = new BlockingCollection<short>();
                port.ExtReport += (cen, fnc, ld, err, data) => reports.Add(data);
                port.UnknownDeviceReport += (cen, fnc, ld) => unknown.Add(ld);

                byte[] bad = CentralUnitStandIn.Frame(16, 1, 2, 0, 5, 0, 100);
                bad[bad.Length - 1]++;
                central.Send(bad);
                central.Send(CentralUnitStandIn.Frame(6, 1, 2, 0, 5));

                // Frames are handled in order, so once the second one is through the first is gone.
                Assert.True(unknown.TryTake(out _, 3000));
                Assert.Empty(reports);
                port.Close();
            }
        }

        [Fact]
        public void WithoutAnAckACommandIsSentThreeTimesThenThePortClosesAndReturnsMinusTwo()
        {
            using (var central = new CentralUnitStandIn())
            {
                Tds_Port port = Connect(central);
                var closed = new ManualResetEventSlim();
                port.socketClosed += () => closed.Set();

                var result = new Background<int>(() => port.InterfaceGet(1, 2, 3));
                byte[] frame = central.ReadFrame();
                Assert.Equal(frame, central.ReadFrame());
                Assert.Equal(frame, central.ReadFrame());

                Assert.Equal(-2, result.Result(4000));
                Assert.True(closed.IsSet);
                Assert.False(port.IsConnected());
            }
        }
    }
}
