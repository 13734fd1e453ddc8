/*
 * Writes a project in the older format by hand and opens it through the program's reader, which
 * must convert it without showing any message. The project is a small table model that is
 * binary-serialized between a five-byte header and a three-byte trailer. The test then checks that
 * the room, relay names, button address and mood address survive the conversion, saves the result
 * in today's format and opens it again. A second test checks that the binder for older files
 * refuses to build a type that a project does not hold.
 */
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtfile.classes;
using be.cyladex.nbtfile.doip;
using NBTTABLE;
using Xunit;

namespace Tests.ProjectFiles
{
    /// <summary>
    /// A project of the older K&amp;P format (a MICROS+ file: "K&amp;P", version 75, the system
    /// byte, the serialized tables, "K&amp;P") opens through nbtLezer's conversion of the older
    /// table model into an installation that saves as a project of today.
    /// </summary>
    [Collection(Tests.Nbtbase.WinFormsCollection.Name)]
    public class OldFileTests : System.IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so each test unpacks to and writes into its
        /// own temporary folder, which Dispose deletes.
        /// </summary>
        private readonly ProjectFolder mFolder = new ProjectFolder();

        public void Dispose() => mFolder.Dispose();

        /// <summary>
        /// Builds one room, one relay interface with two named outputs, one button interface with
        /// one switch and one local mood. The assertions after conversion check exactly these
        /// values.
        /// </summary>
        private static Tables OldProject()
        {
            Tables tables = new Tables(DoipTable.TYPE_MICROS);
            tables.mIPaddress = "127.0.0.1";
            tables.glbVar.nameKl = "Client";
            tables.rooms.Add(1, new Room("Living", 0, new int[5]));

            // The array has OInterface.OUTPUTS slots, but only the first two are filled and the
            // rest stay null. The converted interface must still list exactly "Ceiling" and
            // "Socket".
            Output[] outputs = new Output[OInterface.OUTPUTS];
            outputs[0] = new Output("Ceiling", 0, 0, 0, 0, 1);
            outputs[1] = new Output("Socket", 0, 0, 0, 0, 1);
            OInterface relays = new OInterface("Relays", 151, 0, outputs) { mAdres = new BusAdres(1, 1, 101), mRelStart = 1 };
            tables.ointerfaces.Add(0, relays);

            IInterface buttons = new IInterface("Hall buttons", 9) { mAdres = new BusAdres(1, 1, 1) };
            // The switch's first function set is the one asserted to convert to address (1, 1, 1).
            buttons.addSw(0, new FncSet(1, 1, 0, 0, 0, 1), new FncSet(), "Door", "", "", true, true, false, false);
            tables.iinterfaces.Add(0, buttons);

            FncSet[] moodOutputs = new FncSet[LocalMood.OUTPUTS];
            // This function set is asserted to convert to address (1, 2, 1) in the opened mood.
            moodOutputs[0] = new FncSet(1, 2, 0, 0, 0, 1);
            tables.localmoods.Add(1, new LocalMood(moodOutputs, 0, 1, 0, "Evening", 8));
            return tables;
        }

        [Fact]
        public void AMicrosPlusFileOpensAsAnInstallation()
        {
            string file = mFolder["old.nbt"];
            using (FileStream stream = File.Create(file))
            {
                // Header: the marker, then version 75 (which CheckFileVersion must report back)
                // and the system byte. The serialized tables follow with no length field.
                stream.Write(new byte[] { 0x4B, 0x26, 0x50, 75, DoipTable.TYPE_MICROS }, 0, 5);
                new BinaryFormatter().Serialize(stream, OldProject());
                stream.Write(new byte[] { 0x4B, 0x26, 0x50 }, 0, 3);
            }

            // A separate loader is built here only to read the version, because ProjectFile.Open
            // makes its own loader on a cleared work folder.
            nbtLezer loader = new nbtLezer(mFolder["work"]);
            Assert.Equal(new[] { 75 }, loader.CheckFileVersion(file));
            DoipTable table = Dialogs.Quiet(() => ProjectFile.Open(file, mFolder["work"]));

            Assert.NotNull(table);
            // The old model's single IP address ends up on central unit 1 of the converted table.
            Assert.Equal("127.0.0.1", table.Centrales[1].IpAdres);
            Assert.Equal("Client", table.GlbVar.nameKl);
            Assert.Equal("Living", table.rooms[1].Name);
            OutputInterface relays = Assert.Single(table.ointerfaces.Values);
            Assert.Equal(new[] { "Ceiling", "Socket" }, relays.mRelays.Values.Select(r => r.Name));
            InputInterface buttons = Assert.Single(table.InputInterfaces.Values);
            Assert.Equal("Hall buttons", buttons.Name);
            Assert.Equal(new TTAdres(1, 1, 1), buttons.GetButtonAtIndex(0).getSFncSet().GetTTAdres());
            Assert.Equal(new TTAdres(1, 1, 2), table.localmoods[1].mOutput[0].GetTTAdres());

            // Saved as a project of today, it opens again.
            DoipTableManager manager = new DoipTableManager { DoipTable = table };
            // Saving goes through IniWriter, so the converted table must now hold everything the
            // writer of today expects.
            Assert.True(Dialogs.Quiet(() => ProjectFile.Save(manager, mFolder["work"], mFolder["new.nbt"])));
            DoipTable saved = Dialogs.Quiet(() => ProjectFile.Open(mFolder["new.nbt"], mFolder["work"]));
            Assert.Equal(new[] { "Ceiling", "Socket" }, saved.ointerfaces.Values.Single().mRelays.Values.Select(r => r.Name));
        }

        /// <summary>
        /// A card file's binder hands every name but the cards' to the binder of the older project
        /// files, which builds no type that a project does not hold.
        /// </summary>
        [Fact]
        public void ATypeOutsideTheProjectIsNotBuilt()
        {
            MemoryStream stream = new MemoryStream();
            // System.Version is serializable but is not a project type, so the binder has to
            // reject it while the stream is read.
            new BinaryFormatter().Serialize(stream, new System.Version(1, 2));
            stream.Position = 0;
            Assert.Throws<SerializationException>(() => new BinaryFormatter { Binder = new Vers0ToVers1Bind() }.Deserialize(stream));
        }
    }
}
