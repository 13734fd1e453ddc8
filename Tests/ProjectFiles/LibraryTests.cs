/*
 * Round-trips the user's libraries through the real shared data folder. The test first copies
 * Settings.xml and custom.irdb aside, and Dispose puts them back. Dispose also removes the test's
 * own icons, and the GUI Icons folder if it did not exist before. A random name keeps the test's
 * items apart from real ones. The test fills the libraries, exports the zip, deletes everything as
 * if on another computer, imports the zip into a fresh table and checks that each item came back.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using be.cyladex.irtable.irtable;
using be.cyladex.irtable.irtable.serialtype;
using be.cyladex.nbtfile.doip;
using be.cyladex.oledtable.oledtable;
using Xunit;

namespace Tests.ProjectFiles
{
    /// <summary>
    /// The user's libraries (IR database, OLED and GUI icons, settings) in the program's data
    /// folder go into a library zip (IniWriter.ExportSettings) and come back from it
    /// (IniReader.ImportSettings), as the Export and Import Libraries menu items join them. The
    /// test puts its own items in the data folder and takes them out again.
    /// </summary>
    [Collection(Tests.Nbtbase.WinFormsCollection.Name)]
    public class LibraryTests : IDisposable
    {
        /// <summary>
        /// The shared application data folder, built with backslashes and ending in one, so file
        /// names are appended directly.
        /// </summary>
        private static readonly string DataFolder = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\CYLADEX\\PROSOFT\\";

        private readonly ProjectFolder mFolder = new ProjectFolder();
        /// <summary>
        /// Eight hex digits of a new GUID make the brand, icon and folder names unique to this run.
        /// </summary>
        private readonly string mName = "libtest" + Guid.NewGuid().ToString("N").Substring(0, 8);
        private readonly string mKeptSettings;
        private readonly string mKeptIrdb;
        /// <summary>
        /// Read when the field is set up, before anything is created, so Dispose removes GUI Icons
        /// only when this test made it.
        /// </summary>
        private readonly bool mHadGuiIcons = Directory.Exists(DataFolder + "GUI Icons");

        public LibraryTests()
        {
            mKeptSettings = Keep("Settings.xml");
            mKeptIrdb = Keep("custom.irdb");
            // The serial brand table is static and shared, so it is emptied before the test adds
            // its own brand.
            SerialLibrary.mSerialBrands.Clear();
        }

        private string Keep(string name)
        {
            string path = DataFolder + name;
            // Returns null when there is no file, which Restore reads as nothing to put back.
            if (!File.Exists(path)) return null;
            string kept = mFolder["kept-" + name];
            File.Copy(path, kept);
            return kept;
        }

        private static void Restore(string kept, string name)
        {
            // The file is deleted first because File.Copy without overwrite fails on an existing
            // target; with no kept copy the file simply stays deleted.
            File.Delete(DataFolder + name);
            if (kept != null) File.Copy(kept, DataFolder + name);
        }

        public void Dispose()
        {
            Restore(mKeptSettings, "Settings.xml");
            Restore(mKeptIrdb, "custom.irdb");
            File.Delete(DataFolder + "OLED Icons\\" + mName + "-on.png");
            File.Delete(DataFolder + "OLED Icons\\" + mName + "-off.png");
            if (Directory.Exists(DataFolder + "GUI Icons\\" + mName)) Directory.Delete(DataFolder + "GUI Icons\\" + mName, true);
            // Non-recursive delete of the folder this test created, once its own subfolder is
            // gone.
            if (!mHadGuiIcons && Directory.Exists(DataFolder + "GUI Icons")) Directory.Delete(DataFolder + "GUI Icons");
            // The icon table is static, so the test's icon is taken out before the next test runs.
            OLEDLibrary.mOledIcons.Remove(mName);
            SerialLibrary.mSerialBrands.Clear();
            mFolder.Dispose();
        }

        private static void SavePng(string path, Color color)
        {
            using (Bitmap image = new Bitmap(16, 16))
            using (Stream file = File.Create(path))
            {
                // Fills the whole 16 by 16 image with one colour: white for the on image, black
                // for the off image.
                using (Graphics g = Graphics.FromImage(image)) g.Clear(color);
                image.Save(file, ImageFormat.Png);
            }
        }

        [Fact]
        public void ExportedLibrariesComeBackOnImport()
        {
            // The user's libraries: an IR type, an OLED icon, a GUI icon and the settings.
            Directory.CreateDirectory(DataFolder + "OLED Icons");
            Directory.CreateDirectory(DataFolder + "GUI Icons\\" + mName);
            SerialLibrary.mSerialBrands.Add(mName, new SerialBrand(mName));
            // One amplifier type named AVR; the test only checks that this type comes back under
            // the brand.
            SerialLibrary.mSerialBrands[mName].mTypes.Add("AVR", new SerialTypeAmplifier("AVR", "ASCII", 4, 5, 1, 1, 3, 2, 3, 0, 1, 0, false, 2, 13));
            // Saves the serial library, so the export has an IR database holding the test brand.
            new SerialLibrary().SaveIRDB("", false);
            SavePng(DataFolder + "OLED Icons\\" + mName + "-on.png", Color.White);
            SavePng(DataFolder + "OLED Icons\\" + mName + "-off.png", Color.Black);
            File.WriteAllText(DataFolder + "GUI Icons\\" + mName + "\\lamp-on.gif", "lamp");
            File.WriteAllText(DataFolder + "Settings.xml", "<settings>" + mName + "</settings>");
            string zip = mFolder["PROSOFT LIBRARY.zip"];
            // ExportSettings returns nothing, so the lambda returns true to fit Quiet.
            Dialogs.Quiet(() => { new IniWriter(mFolder["work"]).ExportSettings(zip); return true; });

            // On another computer: none of it.
            SerialLibrary.mSerialBrands.Clear();
            // Deletes the icon files and the GUI icon folder and blanks the settings, so only the
            // import can bring them back.
            File.Delete(DataFolder + "OLED Icons\\" + mName + "-on.png");
            File.Delete(DataFolder + "OLED Icons\\" + mName + "-off.png");
            Directory.Delete(DataFolder + "GUI Icons\\" + mName, true);
            File.WriteAllText(DataFolder + "Settings.xml", "<settings />");

            DoipTable table = new DoipTable(DoipTable.TYPE_MICROS);
            Directory.CreateDirectory(mFolder["work"]);
            // The work folder is created beforehand, and the import loads into a new empty table.
            Dialogs.Quiet(() => { new IniReader(mFolder["work"]).ImportSettings(zip, table); return true; });

            Assert.Equal("<settings>" + mName + "</settings>", File.ReadAllText(DataFolder + "Settings.xml"));
            Assert.Equal("lamp", File.ReadAllText(DataFolder + "GUI Icons\\" + mName + "\\lamp-on.gif"));
            Assert.True(SerialLibrary.mSerialBrands[mName].mTypes.ContainsKey("AVR"), "IR type");
            Assert.True(OLEDLibrary.mOledIcons.ContainsKey(mName), "OLED icon");
            // The icon must also be in the OLED icon table with its off image, not only on disk.
            Assert.NotNull(OLEDLibrary.mOledIcons[mName].mOffImage);
            Assert.True(File.Exists(DataFolder + "OLED Icons\\" + mName + "-on.png"));
        }
    }
}
