/*
 * Round-trips projects of today's format through the program's writer and reader. One test saves
 * an installation, opens it, saves it again and requires every archive member to match byte for
 * byte. The .gui members are compared by their decoded XML, because their three trailer bytes are
 * random. Another test keeps an audio zone input that points at a missing source, and a third
 * opens a password-protected project only through a prompt callback that gives the right hash.
 * Every program call runs through Dialogs.Quiet, so any message box fails the test.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using be.cyladex.nbtbase.constants;
using be.cyladex.nbtfile.doip;
using be.cyladex.nbtfile.users;
using Xunit;

namespace Tests.ProjectFiles
{
    [Collection(Tests.Nbtbase.WinFormsCollection.Name)]
    public class ProjectFileTests : System.IDisposable
    {
        private readonly ProjectFolder mFolder = new ProjectFolder();

        public void Dispose() => mFolder.Dispose();

        [Fact]
        public void ASavedProjectOpensAgainAndSavesTheSameFiles()
        {
            DoipTableManager manager = Installation.Make();
            string file = mFolder["home.nbt"];
            Assert.True(Dialogs.Quiet(() => ProjectFile.Save(manager, mFolder["work"], file)));
            // Members reads the archive between the header and the trailer. This project has no
            // password, so every member reads with the archive password.
            SortedDictionary<string, byte[]> first = ProjectFile.Members(file);

            // Open deletes the work folder first, so files left there by the save cannot leak into
            // what is read.
            DoipTable opened = Dialogs.Quiet(() => ProjectFile.Open(file, mFolder["work"]));
            Assert.NotNull(opened);
            DoipTableManager reopened = new DoipTableManager { DoipTable = opened };
            // Saving to the same path overwrites the first file, which is why its members were
            // read into memory beforehand.
            Assert.True(Dialogs.Quiet(() => ProjectFile.Save(reopened, mFolder["work"], file)));
            SortedDictionary<string, byte[]> second = ProjectFile.Members(file);

            Assert.Equal(first.Keys, second.Keys);
            string[] differ = first.Keys.Where(name => !Content(name, first[name]).SequenceEqual(Content(name, second[name]))).ToArray();
            // On failure the message lists each differing member with both versions decoded by
            // Show, separated by a dashed line.
            Assert.True(differ.Length == 0, string.Join("\n", differ.Select(name => name + " differs:\n" + Show(Content(name, first[name])) + "\n----\n" + Show(Content(name, second[name])))));
            Assert.Equal(40, opened.generalmoods.Values[0].GetDlvl(1, 1));
            // Empty fields are written as a space; they read back empty.
            Assert.Equal("", opened.users.Groups[0].Password);
            // An access rule saved without a schedule must come back as null, not as an empty
            // schedule.
            Assert.Null(opened.users.Users[1].AccessRules[0].Schedule);
            // Output interfaces are keyed by the hash of their bus address, so the interface at
            // (1, 1, 106) is looked up that way.
            Assert.Equal("", opened.ointerfaces[new BusAdres(1, 1, 106).GetHashCode()].mMotors[3].Name);
        }

        /// <summary>
        /// Each input of an AV interface's audio zone keeps its three fields in the option line,
        /// also when its source is no longer in the table, so the inputs after it stay in place.
        /// </summary>
        [Fact]
        public void AnAudioZoneInputWhoseSourceIsGoneKeepsTheOthersInPlace()
        {
            DoipTableManager manager = Installation.Make();
            DoipTable table = manager.DoipTable;
            InputInterface av = table.CreateInterface((int)Interfaces.Interface15260, table.Centrales[1]);
            table.InputInterfaces.Add(av.Address.GetHashCode(), av);
            TTAudioZone zone = new TTAudioZone("Kitchen", 1, 2);
            // Input 0 refers to source 7 and input 1 to source 0. The comparison below requires
            // both, in order, with all three fields.
            zone.mInputs[0] = new TTAudZoneInput(7, true, 1);
            zone.mInputs[1] = new TTAudZoneInput(0, true, 1);
            table.audiozones.Add(zone.GetHashCode(), zone);
            av.mAudZones.Add(zone.GetHashCode(), 0);
            av.mIRtable = new be.cyladex.irtable.irtable.SerialTable(av.GetKind());
            // The serial device on output 0 lists the zone by its hash, the same key under which
            // the zone is stored in audiozones.
            av.mIRtable.mOutputs[0].mDevices.Add(new be.cyladex.irtable.irtable.TTSerialDevice { mBrand = "Amp", mType = "A1", mZones = { zone.GetHashCode() } });
            string file = mFolder["home.nbt"];
            Assert.True(Dialogs.Quiet(() => ProjectFile.Save(manager, mFolder["work"], file)));

            DoipTable opened = Dialogs.Quiet(() => ProjectFile.Open(file, mFolder["work"]));
            // Each input becomes "Nr/Available/CentralNr". If one input's fields were dropped, the
            // inputs after it would shift and the sequences would differ.
            Assert.Equal(zone.mInputs.Select(i => i.Nr + "/" + i.Available + "/" + i.CentralNr),
                opened.audiozones[zone.GetHashCode()].mInputs.Select(i => i.Nr + "/" + i.Available + "/" + i.CentralNr));
        }

        [Fact]
        public void AProtectedProjectOpensOnlyWithItsPassword()
        {
            DoipTableManager manager = Installation.Make();
            manager.DoipTable.GlbVar.mPwdProtect = true;
            // The hash is the project password. root.ini stores it encrypted a second time for the
            // root user.
            string hash = UserTable.GetEncrypted("secret");
            string file = mFolder["home.nbt"];
            Assert.True(Dialogs.Quiet(() => ProjectFile.Save(manager, mFolder["work"], file, hash)));
            // Members switches to the project password after reading root.ini, so the other
            // members would not read without the hash.
            Assert.Equal(new[] { "TTHIF", "u;root;" + UserTable.GetEncrypted(hash), "TTHIF" },
                Encoding.ASCII.GetString(ProjectFile.Members(file, hash)["root.ini"]).Split(new[] { '\r', '\n' }, System.StringSplitOptions.RemoveEmptyEntries));

            // A wrong password is refused: the prompt is asked again (attempt 1), and there the
            // user gives up.
            List<int> attempts = new List<int>();
            // The reader calls the prompt with the requesting object and an attempt count that
            // starts at 0.
            DoipTable refused = Dialogs.Quiet(() => ProjectFile.Open(file, mFolder["work"], (requester, attempt) =>
            {
                attempts.Add(attempt);
                // A wrong hash on attempt 0 makes the reader ask again. Cancelling on attempt 1
                // ends the open with a null table.
                if (attempt == 0)
                    requester.SetPwd(UserTable.GetEncrypted("guess"));
                else
                    requester.CancelProtectedAction();
                requester.Resume(false);
            }));
            Assert.Null(refused);
            Assert.Equal(new[] { 0, 1 }, attempts);

            // The right hash on the first attempt opens the project, and the password flag is
            // kept.
            DoipTable opened = Dialogs.Quiet(() => ProjectFile.Open(file, mFolder["work"], (requester, attempt) =>
            {
                requester.SetPwd(hash);
                requester.Resume(false);
            }));
            Assert.NotNull(opened);
            Assert.True(opened.GlbVar.mPwdProtect);
            Assert.Equal(manager.DoipTable.ointerfaces.Values.Select(i => i.Name), opened.ointerfaces.Values.Select(i => i.Name));
        }

        /// <summary>A .gui file compared by its XML: the three trailer bytes are random.</summary>
        private static byte[] Content(string name, byte[] data)
        {
            // Other members are compared as they are. For a .gui member the last three bytes are
            // dropped and each remaining byte is XORed with 0xFF; for example, 0xC3 becomes 0x3C.
            if (!name.EndsWith(".gui")) return data;
            return data.Take(data.Length - 3).Select(b => (byte)(b ^ 0xFF)).ToArray();
        }

        private static string Show(byte[] data)
        {
            // A leading FF FE is the UTF-16 little-endian byte order mark, so such data is shown
            // as Unicode and anything else as UTF-8.
            if (data.Length > 1 && data[0] == 0xFF && data[1] == 0xFE) return Encoding.Unicode.GetString(data);
            return Encoding.UTF8.GetString(data);
        }
    }
}
