using System;
using System.Threading;
using be.cyladex.nbtbase.classes;
using Cyladex.SmartLogic;
using Xunit;

namespace Tests.SmartLogic
{
    /// <summary>
    /// Installation against a stand-in central unit that never activates the licence: the
    /// connection, the report handling and the switch requests up to the licence gate.
    /// </summary>
    public class InstallationTests
    {
        [Fact]
        public void OpenConnectionConnectsAndQueuesTheReportThatAnswersASetItem()
        {
            using (var central = new CentralUnitStandIn())
            {
                var inst = new Installation("installation", "/000000000") { mServerName = "127.0.0.1", mPortNr = central.Port };
                var connected = new ManualResetEventSlim();
                inst.TDS_Port_StatusChanged += (i, up) => { if (up) connected.Set(); };
                var queue = new TDSQueue();
                inst.OpenConnection(queue);
                central.Accept();
                Assert.True(connected.Wait(3000), "no connected status");

                // Switching marks the address unknown until the central unit reports it; without a
                // licence the set itself is held back.
                var lamp = new TTAdres(1, 2, 5);
                var missing = new TTAdres(1, 1, 7);
                inst.SetItem(lamp, 100);
                inst.SetItem(missing, 255);
                Assert.Equal(new[] { lamp, missing }, inst.mInvalid);

                central.Send(CentralUnitStandIn.Frame(6, 1, 1, 0, 7));          // unknown device
                central.Send(CentralUnitStandIn.Frame(16, 1, 2, 0, 5, 0, 100)); // dimmer at 100
                var report = Assert.IsType<ReportMessage>(new Background<object>(() => queue.pop()).Result());
                Assert.Equal(16, report.mCommand);
                Assert.Equal(lamp, report.mAdres);
                Assert.Equal(new byte[] { 100 }, report.mData);
                Assert.Same(inst, report.mInstallation);
                Assert.Empty(inst.mInvalid);
                // Nothing was sent: no set, and no polling before a licence.
                Assert.Equal(0, central.Available);

                inst.StopCommunication();
                Assert.True(central.ClosedByPeer());
            }
        }

        // The trial ("test" licence option) runs four days from the export date in output.gui.
        [Theory]
        [InlineData(1, 3)]
        [InlineData(30, 2)]
        [InlineData(50, 1)]
        [InlineData(80, 0)]
        [InlineData(100, -1)]
        [InlineData(-5, -1)] // export date in the future: clock set back
        public void TheTrialCountsDownFourDaysFromTheExportDate(int hoursAgo, int evaluation)
        {
            var inst = new Installation("installation", "/000000000") { mCreationDate = DateTime.Now.AddHours(-hoursAgo) };
            Assert.Equal(evaluation, inst.GetEvaluation());
        }
    }
}
