/*
 * Exercises saving and reading the IR database through SaveIRDB and ReadIRDB, which both work on
 * the static SerialLibrary.mSerialBrands. xUnit builds a new instance for each test, so the
 * constructor and Dispose clear that shared dictionary around every test. Tests fill the database
 * through Add, save it to a file in their own temporary folder, and then either clear it or change
 * it. They then read the file back and compare brands, types and codes with what was built.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using be.cyladex.irtable.irtable;
using be.cyladex.irtable.irtable.serialtype;
using Xunit;

namespace Tests.IrTable
{
    // The IR database lives in the static SerialLibrary.mSerialBrands; each test starts from an
    // empty one and writes its files to a folder of its own.
    public class SerialLibraryTests : IDisposable
    {
        /// <summary>
        /// A new GUID for each instance keeps the files of different tests apart.
        /// </summary>
        private readonly string mFolder = Path.Combine(Path.GetTempPath(), "irdb-" + Guid.NewGuid().ToString("N"));

        public SerialLibraryTests()
        {
            Directory.CreateDirectory(mFolder);
            // Starts from an empty database so nothing left by another test can be saved or cause
            // a clash.
            SerialLibrary.mSerialBrands.Clear();
        }

        public void Dispose()
        {
            // Clears the static database again so later tests don't see these brands, then removes
            // the folder and everything in it.
            SerialLibrary.mSerialBrands.Clear();
            Directory.Delete(mFolder, true);
        }

        /// <summary>
        /// Codes are built from ASCII text; characters outside ASCII would not survive the
        /// encoding.
        /// </summary>
        private static byte[] Ascii(string text)
        {
            return Encoding.ASCII.GetBytes(text);
        }

        /// <summary>
        /// Creates the brand on first use; types are keyed by their mName, so one brand can hold
        /// several types (DENON gets both the amplifier and the HEOS source).
        /// </summary>
        private static void Add(string brand, SerialType type)
        {
            if (!SerialLibrary.mSerialBrands.ContainsKey(brand))
                SerialLibrary.mSerialBrands.Add(brand, new SerialBrand(brand));
            SerialLibrary.mSerialBrands[brand].mTypes.Add(type.mName, type);
        }

        // An RS232 amplifier (a chained code with a wait, a receive code, two comment lines), an
        // IR source for a 36 kHz flasher and an IP source of the HEOS driver, as FrmRecord leaves
        // them, are saved to the user's file and read back into an empty database.
        [Fact]
        public void SavedDatabaseIsReadBackWithItsBrandsTypesAndCodes()
        {
            var amp = new SerialTypeAmplifier("AVR-X", "ASCII", 4, 5, 1, 1, 3, 2, 3, 0, 1, 0, false, 2, 13);
            // A comment with a CRLF inside checks that multi-line comments come back whole.
            amp.mComments = "Main amplifier\r\nzone 2 is the kitchen";
            SerialCode up = amp.AddSerialCode("VOLUME UP", "AMP", "2");
            up.AddSerialCodePart(amp.SerialOutputType, "SND", 1, Ascii("Z2UP\r"), true);
            up.AddSerialCodePart(amp.SerialOutputType, "WAIT", 2, new byte[] { 0xB4, 0x04 }, true);
            up.AddSerialCodePart(amp.SerialOutputType, "SND", 3, Ascii("Z2UP\r"), true);
            amp.SetDisplayNameForCode(up, "Louder");
            SerialCode select = amp.AddSerialCode("SELECT SRC2", "AMP", "1");
            select.AddSerialCodePart(amp.SerialOutputType, "SND", 1, Ascii("SITUNER\r"), true);
            amp.SetDisplayNameForCode(select, "Tuner");
            var power = new SerialCode("SYSTEM ON", "AMP", 1);
            power.AddSerialCodePart(amp.SerialOutputType, "RCV", 1, Ascii("PWON\r"), true);
            amp.mRcvCodes.Add(power);
            Add("DENON", amp);

            var tuner = new SerialTypeSource("Tuner T1", CarrierType.KHZ_36);
            tuner.SetCounts(0, 1, 0);
            SerialCode play = tuner.AddSerialCode("PLAY", "SRC", "1");
            play.AddSerialCodePart(tuner.SerialOutputType, "SND", 1, new byte[] { 90, 45, 6, 17, 6, 6, 6, 17, 6, 250 }, true);
            Add("SONY", tuner);

            SerialTypeAV heos = SerialTypeAV.CreateSerialTypeAV("HEOS 1", "DEDICATED", "SRC", "1255", 2, 7, 0, 2, 0, 0, 0, false,
                new byte[] { 0 }, new byte[] { 10 });
            SerialCode stop = heos.AddSerialCode("STOP", "SRC", "2");
            stop.AddSerialCodePart(heos.SerialOutputType, "SND", 1, Ascii("player/set_play_state?state=stop"), true);
            Add("DENON", heos);

            string file = Path.Combine(mFolder, "custom.irdb");
            // Writes the whole database; it is then cleared so the read starts from empty.
            new SerialLibrary().SaveIRDB(file, false);
            SerialLibrary.mSerialBrands.Clear();

            // ReadIRDB returns the brands whose types clash with ones already in the database.
            SortedList<string, SerialBrand> duplicates = new SerialLibrary().ReadIRDB(file, false);

            // With an empty database there is nothing to clash with.
            Assert.Empty(duplicates);
            // The expected key order is alphabetical.
            Assert.Equal(new[] { "DENON", "SONY" }, SerialLibrary.mSerialBrands.Keys);
            var ampRead = (SerialTypeAmplifier)SerialLibrary.mSerialBrands["DENON"].mTypes["AVR-X"];
            // These asserts use the types' own equality, so the type read back must equal the type
            // that was built.
            Assert.Equal(amp, ampRead);
            Assert.Equal(CarrierType.RS232, ampRead.CarrierType);
            Assert.Equal(new[] { 1, 2 }, ampRead.mAmplifiers);
            Assert.Equal("Tuner", ampRead.GetInputs()[2]);
            Assert.Equal(1, ampRead.GetSerialRcvCodesCount());
            Assert.Equal("Main amplifier\r\nzone 2 is the kitchen", ampRead.mComments);
            Assert.Equal(3, ampRead.GetSerialCode("VOLUME UP", 1, true).GetCodePartCount());
            Assert.Equal(200, ampRead.GetSerialCode("VOLUME UP", 2, false).GetTimeForSerialCodePart(2));

            SerialType tunerRead = SerialLibrary.mSerialBrands["SONY"].mTypes["Tuner T1"];
            Assert.Equal(tuner, tunerRead);
            Assert.Equal(CarrierType.KHZ_36, tunerRead.CarrierType);
            Assert.Equal(SerialOutputType.TDS14042, tunerRead.SerialOutputType);

            SerialType heosRead = SerialLibrary.mSerialBrands["DENON"].mTypes["HEOS 1"];
            Assert.Equal(heos, heosRead);
            Assert.True(heosRead.IsDenonHeos);
            Assert.Equal(1255, heosRead.IPPortNr);
            Assert.Equal(CarrierType.IP, heosRead.CarrierType);
        }

        // A file read into a database that has the same type changed (FormMain settles it) returns
        // that type as a duplicate and leaves the database's own one in place; an equal type is no
        // duplicate.
        [Fact]
        public void ChangedTypeComesBackAsDuplicate()
        {
            // Builds a database of one changed type and one unchanged type, then reads the saved
            // file back over it.
            var tv = new SerialTypeOther("TV 40", CarrierType.IR);
            tv.SetCounts(0, 0, 1);
            tv.AddSerialCode("PLAY", "OTH", "1").AddSerialCodePart(tv.SerialOutputType, "SND", 1, new byte[] { 38, 20, 20, 40, 20, 20, 40, 20, 20 }, true);
            var radio = new SerialTypeSource("Radio", CarrierType.IR_455_TDS14042);
            Add("SAMSUNG", tv);
            Add("SAMSUNG", radio);
            string file = Path.Combine(mFolder, "import.irdb");
            new SerialLibrary().SaveIRDB(file, false);

            // After saving, the live code's second byte changes from 20 to 21, so the file's TV 40
            // no longer equals the one in the database.
            tv.GetSerialCode("PLAY", 1, false).SetCodeBytesForSerialCodePart(1, new byte[] { 38, 21, 20, 40, 20, 20, 40, 20, 20 });
            SortedList<string, SerialBrand> duplicates = new SerialLibrary().ReadIRDB(file, false);

            // The nested Assert.Single calls require exactly one brand with exactly one type.
            // Radio is equal to its saved copy, so it is not returned.
            SerialType imported = Assert.Single(Assert.Single(duplicates.Values).mTypes.Values);
            Assert.Equal("TV 40", imported.mName);
            Assert.NotEqual(tv, imported);
            // Assert.Same proves the live objects were kept rather than replaced by the ones read
            // from the file.
            Assert.Same(tv, SerialLibrary.mSerialBrands["SAMSUNG"].mTypes["TV 40"]);
            Assert.Same(radio, SerialLibrary.mSerialBrands["SAMSUNG"].mTypes["Radio"]);
            Assert.Equal(2, SerialLibrary.mSerialBrands["SAMSUNG"].mTypes.Count);
        }

        // IniWriter writes a project's types: only the user's (not Cyladex) types the project's
        // devices list, and of those no codes for zones the amplifier no longer has.
        [Fact]
        public void SaveWritesOnlyListedUserTypesAndTheirZones()
        {
            var amp = new SerialTypeAmplifier("AVR", "HEX", 4, 5, 0, 0, 1, 3, 0, 0, 0, 0, false, 0, 0);
            amp.AddSerialCode("MUTE", "AMP", "1").AddSerialCodePart(amp.SerialOutputType, "SND", 1, new byte[] { 1, 2 }, true);
            amp.AddSerialCode("MUTE", "AMP", "3").AddSerialCodePart(amp.SerialOutputType, "SND", 1, new byte[] { 3, 4 }, true);
            amp.SetCounts(2, 0, 0);
            Add("NAD", amp);
            Add("NAD", new SerialTypeSource("CD", CarrierType.IR));
            var builtIn = new SerialTypeSource("DVD", CarrierType.IR);
            // Marked as a built-in type, so it is left out of the file even though the devices
            // list names it.
            builtIn.mCyladex = true;
            Add("NAD", builtIn);
            var devices = new SortedList<string, List<string>>();
            // CD is a user type but is not listed, so it is left out too; AVR is the only type
            // that reaches the file.
            devices.Add("NAD", new List<string> { "AVR", "DVD" });

            string file = Path.Combine(mFolder, "irdb.ini");
            // This overload takes the devices list; after the save the database is cleared so only
            // what was written is read back.
            new SerialLibrary().SaveIRDB(file, false, devices, false);
            SerialLibrary.mSerialBrands.Clear();
            new SerialLibrary().ReadIRDB(file, false);

            SerialType read = Assert.Single(SerialLibrary.mSerialBrands["NAD"].mTypes.Values);
            Assert.Equal("AVR", read.mName);
            SerialCode mute = Assert.Single(read.mSerialCodes);
            Assert.Equal(1, mute.mZoneSourceNr);
        }
    }
}
