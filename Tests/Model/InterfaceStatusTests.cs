/*
 * Tests InterfaceStatus, which parses an interface's status packet and is then given the interface
 * the project expects at that address through SetInterface. From these it builds a grid row, a
 * list of status lines and an upgrade plan. SetInterface comes before GetDataGridViewRow in every
 * test. The upgrade test writes version and binary files into a folder under the application's
 * startup path, and Dispose removes that folder.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using be.cyladex.nbtfile.classes;
using be.cyladex.nbtfile.doip;
using be.cyladex.prosoft.forms.Controls;
using Xunit;

namespace Tests.Model
{
    /// <summary>
    /// Tests in one xUnit collection don't run in parallel, which keeps these WinForms tests from
    /// running at the same time as each other.
    /// </summary>
    [Collection("WinForms")]
    public class InterfaceStatusTests : IDisposable
    {
        // A product number no real interface has, so its upgrade files are the test's own.
        private const int TDS = 31001;

        private readonly string mUpgradeFolder = Path.Combine(Application.StartupPath, "bin", "tds" + TDS);

        /// <summary>
        /// Only the upgrade test creates the folder, hence the existence check.
        /// </summary>
        public void Dispose()
        {
            if (Directory.Exists(mUpgradeFolder))
                Directory.Delete(mUpgradeFolder, true);
        }

        // The status packet of the interface at A 1.12: error byte, TDS (big-endian, bit 15 for
        // the second part), main version, then the status bytes (flags, AUTOBUS volts·10).
        private static byte[] StatusPacket(byte error, int tds, params byte[] status)
        {
            // Worked example: StatusPacket(0, 13610, 0, 0, 245) gives 1, 1, 12, 0, 0x35, 0x2A, 5,
            // 0, 0, 245, since 13610 = 0x352A and (byte)tds keeps the low eight bits.
            return new byte[] { 1, 1, 12, error, (byte)(tds >> 8), (byte)tds, 5 }.Concat(status).ToArray();
        }

        private static string[] Texts(DataGridViewRow row)
        {
            // Only the first seven cells hold text; cell 7 is the progress cell.
            return row.Cells.Cast<DataGridViewCell>().Take(7).Select(c => (string)c.Value).ToArray();
        }

        [Fact]
        public void TheStatusOfTheExpectedInterfaceMakesItsGridRow()
        {
            InterfaceStatus status = new InterfaceStatus(StatusPacket(0, 13610, 0, 0, 245));
            status.SetInterface(new TTInterface(1, 1, 12, 13610, 1, "Dimmer"));

            DataGridViewRow row = status.GetDataGridViewRow();

            // The 245 in the packet shows as "24.5 V", and the main version byte 5 shows as "V5".
            Assert.Equal(new[] { "A 1.12", "TDS13610 Dimmer", "OK", "", "V5", "24.5 V", "Details" }, Texts(row));
            Assert.Equal(Color.LightGreen, row.Cells[6].Style.BackColor);
            Assert.IsType<DataGridViewProgressCell>(row.Cells[7]);
            Assert.Equal(new[] { "AUTOBUS voltage: 24.5 V" }, status.GetRegisterStatusList().Select(l => l.Description + ": " + l.Value));
        }

        // What the status and info columns say when the answer differs from what the project
        // expects there: retries, another product, the other part of a two-part module, a bus
        // error, a module where none is expected.
        [Theory]
        [InlineData(3, 13610, true, "OK", "Number of tries: 3, ")]
        [InlineData(0, 13524, true, "ERROR", "Other interface found: TDS13524")]
        [InlineData(0, 13610 | 0x8000, true, "ERROR", "Unexpected interface found (TDS13610, second part)")]
        [InlineData(120, 13610, true, "ERROR (120)", "Data corrupt")]
        [InlineData(0, 13610, false, "ERROR", "Unexpected interface found (TDS13610)")]
        [InlineData(112, 0, false, "ERROR", "Bus error 112")]
        public void AnAnswerThatDiffersFromTheProjectIsAnError(byte error, int tds, bool expected, string statusText, string info)
        {
            // With no status bytes in the packet, only the status and info columns are compared.
            InterfaceStatus status = new InterfaceStatus(StatusPacket(error, tds));
            // Passing null means the project expects no interface at A 1.12.
            status.SetInterface(expected ? new TTInterface(1, 1, 12, 13610, 1, "Dimmer") : null);

            string[] texts = Texts(status.GetDataGridViewRow());

            Assert.Equal(statusText, texts[2]);
            Assert.Equal(info, texts[3]);
        }

        [Fact]
        public void NoModuleWhereNoneIsExpectedGivesNoRow()
        {
            // Error 111 with no module and nothing expected gives no row at all, while error 112
            // in the same situation gives a "Bus error" row.
            InterfaceStatus status = new InterfaceStatus(StatusPacket(111, 0));
            status.SetInterface(null);

            Assert.Null(status.GetDataGridViewRow());
        }

        // The flags of the first status byte each give a line; a faulty AD converter hides the
        // voltage and the low-voltage warning.
        [Theory]
        [InlineData(0x01 | 0x04, "Interface Malfunction: T sensor|Interface Message: External override|AUTOBUS voltage: 24.5 V")]
        [InlineData(0x02 | 0x20 | 0x08, "Interface Error: Overheat|Interface Message: Motion detector|Interface Warning: AUTOBUS voltage to low|AUTOBUS voltage: 24.5 V")]
        [InlineData(0x10 | 0x08, "Interface Malfunction: AD convertor")]
        public void EachStatusFlagGivesALine(byte flags, string lines)
        {
            InterfaceStatus status = new InterfaceStatus(StatusPacket(0, 13610, 0, flags, 245));
            status.SetInterface(new TTInterface(1, 1, 12, 13610, 1, "Dimmer"));

            Assert.Equal(lines.Split('|'), status.GetRegisterStatusList().Select(l => l.Description + ": " + l.Value));
            Assert.Equal(Color.Red, status.GetDataGridViewRow().Cells[6].Style.BackColor);
        }

        [Fact]
        public void AnUpgradeRunsPartByPartUntilTheInterfaceReportsItFinished()
        {
            // The upgrade files offer table 1 in version 7; the module has 6 and main version 5.
            Directory.CreateDirectory(mUpgradeFolder);
            File.WriteAllLines(Path.Combine(mUpgradeFolder, "tds" + TDS + ".ver"), new[] { "HW:1", "SW:3", "0:5", "1:7", "2:2" });
            File.WriteAllBytes(Path.Combine(mUpgradeFolder, "tds" + TDS + "-1.bin"), new byte[1000]);
            // The packet is 26 bytes; its first seven come from StatusPacket and byte 7 holds the
            // module's version 6 of table 1.
            byte[] packet = new byte[26];
            Array.Copy(StatusPacket(0, TDS), packet, 7);
            packet[7] = 6;
            packet[8] = 2;
            packet[25] = 1;
            InterfaceStatus status = new InterfaceStatus(packet);
            status.SetInterface(new TTInterface(1, 1, 12, TDS, 1, "Module"));
            DataGridViewRow row = status.GetDataGridViewRow();
            List<short> started = new List<short>();
            List<BusAdres> finished = new List<BusAdres>();
            // The single mask expected at start is 2, which has bit 1 set; part 1 is the only part
            // included.
            status.UpgradeStartEvent += (address, mask) => started.Add(mask);
            status.UpgradeFinishedEvent += address => finished.Add(address);

            Assert.Equal("Upgrade", row.Cells[4].Value);
            Assert.IsType<DataGridViewButtonCell>(row.Cells[4]);
            Assert.Equal("Waiting", row.Cells[7].Value);
            Assert.Equal(new[] { 1 }, status.UpgradeParts.Where(p => p.IncludeInUpgrade).Select(p => p.PartNr));

            status.DoUpgrade();
            Assert.Equal(new short[] { 2 }, started);
            Assert.Equal("Upgrading", row.Cells[4].Value);

            // This report is for A 1.13, not 1.12, so the total progress stays 0.
            status.ProcessUpgradeReport(new byte[] { 4, 1, 1, 13, 1, 0, 0, 1, 0xF4, 0, 0, 3, 0xE8 });
            Assert.Equal(0, status.TotalUpgradeProgress);
            // Bytes 0x01,0xF4 and 0x03,0xE8 read big-endian are 500 and 1000, which gives the
            // label "500 / 1000" and 50 percent. With one part included, the total is 50 too.
            status.ProcessUpgradeReport(new byte[] { 4, 1, 1, 12, 1, 0, 0, 1, 0xF4, 0, 0, 3, 0xE8 });
            Assert.Equal("500 / 1000", status.UpgradeParts[1].Label);
            Assert.Equal(50, status.UpgradeParts[1].Percentage);
            Assert.Equal(50, status.TotalUpgradeProgress);

            // A report of kind 7 from the module's own address raises UpgradeFinishedEvent and
            // puts the button back to "Upgrade".
            status.ProcessUpgradeReport(new byte[] { 7, 1, 1, 12, 1 });
            Assert.Equal(new[] { new BusAdres(1, 1, 12) }, finished);
            Assert.Equal("Upgrade", row.Cells[4].Value);

            // 100 of 400 gives 25 in the progress cell.
            status.DoUpdateMemoryReport(400, 100);
            Assert.Equal(25, row.Cells[7].Value);
        }
    }
}
