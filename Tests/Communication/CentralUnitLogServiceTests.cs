/*
 * Checks CentralUnitLogService.GetLogs end to end over SSH against a CentraleStandIn. Each test
 * first writes files into the unit's root folder through Put, connects with the password built
 * from a serial number, then runs GetLogs. It then inspects the zip, the local doip folder and the
 * unit's files. Together the tests cover the collected zip, the selection of history logs, and a
 * refused login.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using be.cyladex.communication;
using be.cyladex.communication.socket;
using be.cyladex.nbtfile.doip;
using ICSharpCode.SharpZipLib.Zip;
using Xunit;

namespace Tests.Communication
{
    public class CentralUnitLogServiceTests
    {
        /// <summary>
        /// Remote paths the zip must hold. Entries are compared by file name only, so
        /// "/logs/cyladex.log" appears as "cyladex.log".
        /// </summary>
        private static readonly string[] sEnvironmentFiles =
        {
            "/logs/cyladex.log", "/cyladex/jprosoft/jprosoft.run", "/cyladex/power.log", "/cyladex/jprosoft/local.ini",
            "/cyladex/jprosoft/cards.ini", "/cyladex/jprosoft/config.ini", "/cyladex/jprosoft/sensors.ini",
            "/cyladex/jprosoft/clocks.ini", "/cyladex/jprosoft/lics.ini", "/logs/jprosoft.log", "/temp/buram.bin"
        };

        private static string Put(CentraleStandIn unit, string remotePath, string text)
        {
            // Maps a remote absolute path into the unit's root: "/cyladex/power.log" becomes
            // RootDir/cyladex/power.log, and any missing folders are created first.
            string file = Path.Combine(unit.RootDir, remotePath.TrimStart('/'));
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllText(file, text);
            return file;
        }

        /// <summary>
        /// The unit as the project knows it: its address and port, and the password the program
        /// derives from its serial number.
        /// </summary>
        private static SshCentralConnection Connect(CentraleStandIn unit, string serialNumber)
        {
            // Passing a serial other than unit.SerialNumber gives a password the unit rejects,
            // which the refused-login test relies on.
            var cu = new CentralUnit(1, DoipTable.TYPE_MICROS_PLUS, "CU1", serialNumber, "", "127.0.0.1", unit.SshPort, 0);
            return new SshCentralConnection(cu.IpAdres, cu.PortNr, new NetworkCredential("root", cu.GetPassword()), false, null, cu.Nr);
        }

        [Fact]
        public void GetLogsCollectsTheLogsAndConfigFilesOfTheUnitIntoAZip()
        {
            using (var unit = new CentraleStandIn())
            using (var connection = Connect(unit, unit.SerialNumber))
            {
                foreach (string path in sEnvironmentFiles)
                    Put(unit, path, "content of " + path);
                // Two fragments in the templog folder, which end up in the zip only as the single
                // entry today.log.
                Put(unit, "/cyladex/httpdir/gui_data/templog/a.log", "first\n");
                Put(unit, "/cyladex/httpdir/gui_data/templog/b.log", "second\n");
                Put(unit, "/cyladex/httpdir/gui_data/2024/05/doip-17.log", "day 17\n");
                string work = Path.Combine(unit.WorkDir, "pc");
                string zip = Path.Combine(unit.WorkDir, "logs.zip");

                var status = new LogServiceStatusInfo();
                // int.MaxValue as numberOfLogs means no history log is left out for being too old.
                int result = new CentralUnitLogService(connection, work, Path.Combine(work, "doip"), 30).GetLogs(zip, int.MaxValue, status);

                Assert.Equal(CentralUnitLogService.LOG_SUCCES, result);
                var entries = new Dictionary<string, ZipEntry>();
                string today;
                using (var archive = new ZipFile(zip))
                {
                    foreach (ZipEntry entry in archive)
                        entries[entry.Name] = entry;
                    using (var reader = new StreamReader(archive.GetInputStream(entries["today.log"])))
                        today = reader.ReadToEnd();
                }
                // The zip holds exactly the environment files plus today.log, so fragments and
                // history logs never appear as entries of their own.
                Assert.Equal(sEnvironmentFiles.Select(Path.GetFileName).Concat(new[] { "today.log" }).OrderBy(n => n), entries.Keys.OrderBy(n => n));
                // Only the .ini files are encrypted; today's fragments are joined last first.
                Assert.All(entries.Values, e => Assert.Equal(e.Name.EndsWith(".ini"), e.IsCrypted));
                Assert.Equal("second\nfirst\n", today);
                // The history log goes to the local doip folder, not into the zip.
                Assert.Equal("day 17\n", File.ReadAllText(Path.Combine(work, "doip", "2024", "05", "doip-17.log")));
                // Side effects on the unit: GetLogs leaves "3PL\n" in dev/iocmd and removes
                // temp/buram.bin after putting it in the zip.
                Assert.Equal("3PL\n", File.ReadAllText(Path.Combine(unit.RootDir, "dev", "iocmd")));
                Assert.False(File.Exists(Path.Combine(unit.RootDir, "temp", "buram.bin")));
            }
        }

        // Of the unit's history logs, those already held locally are skipped and only the newest
        // numberOfLogs of the rest are fetched.
        [Fact]
        public void GetLogsFetchesOnlyTheNewestHistoryLogsNotHeldLocally()
        {
            using (var unit = new CentraleStandIn())
            using (var connection = Connect(unit, unit.SerialNumber))
            {
                // Three history logs on the unit, of which day 17 is also written locally below.
                foreach (string day in new[] { "15", "16", "17" })
                    Put(unit, "/cyladex/httpdir/gui_data/2024/05/doip-" + day + ".log", "day " + day + "\n");
                string work = Path.Combine(unit.WorkDir, "pc");
                string doip = Path.Combine(work, "doip");
                Directory.CreateDirectory(Path.Combine(doip, "2024", "05"));
                File.WriteAllText(Path.Combine(doip, "2024", "05", "doip-17.log"), "held\n");

                // With numberOfLogs 1, the held doip-17 is skipped, which leaves 15 and 16. Only
                // the newest of those, 16, is fetched, so 15 never reaches the doip folder.
                int result = new CentralUnitLogService(connection, work, doip, 30).GetLogs(Path.Combine(unit.WorkDir, "logs.zip"), 1, new LogServiceStatusInfo());

                Assert.Equal(CentralUnitLogService.LOG_SUCCES, result);
                Assert.Equal(new[] { "doip-16.log", "doip-17.log" }, Directory.GetFiles(Path.Combine(doip, "2024", "05")).Select(Path.GetFileName).OrderBy(n => n));
                // The local copy of a held log is not overwritten by the unit's version.
                Assert.Equal("held\n", File.ReadAllText(Path.Combine(doip, "2024", "05", "doip-17.log")));
            }
        }

        [Fact]
        public void GetLogsFailsWhenTheUnitRefusesThePassword()
        {
            using (var unit = new CentraleStandIn())
            using (var connection = Connect(unit, "another serial"))
            {
                // The zip path is checked afterwards to prove that a failed login leaves no
                // archive behind.
                string zip = Path.Combine(unit.WorkDir, "logs.zip");

                int result = new CentralUnitLogService(connection, Path.Combine(unit.WorkDir, "pc"), Path.Combine(unit.WorkDir, "doip"), 30).GetLogs(zip, int.MaxValue, new LogServiceStatusInfo());

                Assert.Equal(CentralUnitLogService.LOG_FAILED, result);
                Assert.False(File.Exists(zip));
            }
        }
    }
}
