using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using be.cyladex.nbtfile.doip;
using Xunit;

namespace Tests.ProjectFiles
{
    /// <summary>
    /// The files written for the central units: the transmit set (FormCom writes it with
    /// IniWriter.WriteToMicros before it uploads it) and each central unit's config and
    /// diagnostics page.
    /// </summary>
    [Collection(Tests.Nbtbase.WinFormsCollection.Name)]
    public class TransmitTests : System.IDisposable
    {
        private readonly ProjectFolder mFolder = new ProjectFolder();

        public void Dispose() => mFolder.Dispose();

        [Fact]
        public void TheTransmitSetHoldsTheTablesAndAPasswordlessBackup()
        {
            DoipTableManager manager = Installation.Make();
            string work = mFolder["work"];
            Assert.True(Dialogs.Quiet(() => new IniWriter(work).WriteToMicros(manager, mFolder["home.nbt"], false)));

            foreach (string name in new[] { "description.ini", "local.ini", "clocks.ini", "sensors.ini", "users.ini", "lics.ini" })
                Assert.True(File.Exists(Path.Combine(work, name)), name);
            byte[] backup = File.ReadAllBytes(Path.Combine(work, "backup.nbt"));
            // "K&N", the program version in four bytes, the system.
            System.Version version = typeof(IniWriter).Assembly.GetName().Version;
            Assert.Equal(new byte[] { 0x4B, 0x26, 0x4E, (byte)version.Major, (byte)version.Minor, (byte)version.Build, (byte)version.Revision, DoipTable.TYPE_MICROS }, backup.Take(8));
            Assert.Equal(new byte[] { 0x4B, 0x26, 0x4E }, backup.Skip(backup.Length - 3));
            // No password: the members read without one.
            SortedDictionary<string, byte[]> members = ProjectFile.Archive(new MemoryStream(backup, 8, backup.Length - 11), null);
            Assert.Contains("settings.ini", members.Keys);
            Assert.Contains("GUI_0\\output.gui", members.Keys);
            Assert.DoesNotContain("local.ini", members.Keys);

            // The OLED panel's texts beyond its pages (the blinds' end texts, 30 of them) go in
            // blocks of 28, one file each, with each block's sum on the "t" line of aurus.cfg.
            string panel = Path.Combine(work, "aurus", "aurus" + manager.DoipTable.InputInterfaces.Values.Single(i => i.Name == "Kitchen panel").Address.GetHashCode());
            string[] first = Texts(Path.Combine(panel, "strings0.cfg"));
            Assert.Equal(28, first.Length);
            Assert.Equal(new[] { "Up 1", "Down 1" }, first.Take(2));
            Assert.Equal(new[] { "Up 15", "Down 15" }, Texts(Path.Combine(panel, "strings1.cfg")));
            Assert.Equal(3, File.ReadAllLines(Path.Combine(panel, "aurus.cfg")).Single(l => l.StartsWith("t;")).Split(';').Length);
        }

        /// <summary>The texts of an OLED text block: a 4-byte sum, then UTF-16 texts each ended by a 0 character.</summary>
        private static string[] Texts(string file)
        {
            byte[] block = File.ReadAllBytes(file);
            return Encoding.Unicode.GetString(block, 4, block.Length - 4).TrimEnd('\0').Split('\0');
        }

        [Fact]
        public void EachCentralUnitGetsItsConfigAndDiagnosticsPage()
        {
            DoipTableManager manager = Installation.Make();
            string work = mFolder["work"];
            IniWriter writer = new IniWriter(work);
            Assert.True(Dialogs.Quiet(() => writer.WriteToMicros(manager.DoipTable, 1)));
            Assert.True(Dialogs.Quiet(() => writer.WriteToMicros(manager.DoipTable, 2)));

            Assert.Equal(new[]
            {
                "TTCIF",
                "C 1 00:11:22:33:44:55 123456789",
                "M 2 00:11:22:33:44:66 987654321 TDS10012 127.0.0.2 55955",
                "+ 0 DIRECTIO /dev/micros",
                "+ 1 AUTOBUS /dev/autobus/1 101",
                "TTHIF"
            }, File.ReadAllLines(Path.Combine(work, "config1.ini"), Encoding.ASCII));

            // The diagnostics page as the program reads it back from the central unit
            // (FormMain.ReadXML): every byte but the last three XOR 0xFF.
            byte[] page = File.ReadAllBytes(Path.Combine(work, "relais1.gui"));
            XmlDocument doc = new XmlDocument();
            doc.Load(new MemoryStream(page.Take(page.Length - 3).Select(b => (byte)(b ^ 0xFF)).ToArray()));
            XmlElement huis = doc.DocumentElement;
            Assert.Equal(new[] { "True", "False", "False", "False" }, Enumerable.Range(1, 4).Select(i => huis.GetAttribute("bus" + i)));
            XmlElement relais = (XmlElement)doc.SelectSingleNode("/HUIS/PAGES/PAGE[@naam='relais']");
            Assert.Equal(new[] { "1", "2" }, relais.SelectNodes("ITEMS/ITEM").Cast<XmlElement>().Select(e => e.GetAttribute("ld")));
            Assert.Equal(new[] { "relais", "inputs", "dimmers", "motors", "audio zones", "sensors", "functions", "interfaces" },
                doc.SelectNodes("/HUIS/PAGES/PAGE").Cast<XmlElement>().Select(e => e.GetAttribute("naam")));
        }
    }
}
