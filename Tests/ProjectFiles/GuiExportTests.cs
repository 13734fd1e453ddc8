/*
 * Writes the GUI of the sample installation into a temporary folder with IniWriter.WriteGui and
 * reads output.gui back with XMLReader. It then checks the installation, its centrales, the page
 * and its items, and a sensor as the runtime sees them. Dialogs.Quiet wraps the write, and
 * ProjectFolder supplies the folders and removes them on Dispose.
 */
using System.IO;
using System.Linq;
using System.Text;
using be.cyladex.guitable.guitable;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtbase.constants;
using be.cyladex.nbtfile.doip;
using Cyladex.SmartLogic;
using Xunit;

namespace Tests.ProjectFiles
{
    /// <summary>
    /// The GUI layout the configuration program writes (IniWriter.WriteGui) is the file the GUI
    /// runtime starts from (XMLReader).
    /// </summary>
    [Collection(Tests.Nbtbase.WinFormsCollection.Name)]
    public class GuiExportTests : System.IDisposable
    {
        private readonly ProjectFolder mFolder = new ProjectFolder();

        public void Dispose() => mFolder.Dispose();

        [Fact]
        public void TheRuntimeReadsTheExportedGuiWithItsPagesAndItems()
        {
            DoipTableManager manager = Installation.Make();
            // Takes the table's first GUI and points it at the export folder, so the files land
            // there.
            DoipGuiTable gui = manager.DoipTable.guis.Values[0];
            gui.mPath = mFolder["export"];
            // Quiet passes on the result of WriteGui, which must be true.
            Assert.True(Dialogs.Quiet(() => new IniWriter(mFolder["work"]).WriteGui(gui, (int)GuiWriteLocation.Computer, manager)));

            string folder = Path.Combine(gui.mPath, Installation.GuiName, "GUI Data");
            // output.gui is output.xml with every byte XORed with 0xFF plus three trailing bytes,
            // so dropping those three and inverting again must give output.xml exactly.
            byte[] layout = File.ReadAllBytes(Path.Combine(folder, "output.gui"));
            // output.xml beside it holds the same UTF-16 text, not inverted.
            Assert.Equal(File.ReadAllBytes(Path.Combine(folder, "output.xml")), layout.Take(layout.Length - 3).Select(b => (byte)(b ^ 0xFF)));

            Cyladex.SmartLogic.GuiTable table = new XMLReader(Path.Combine(folder, "output.gui")).Read(null);
            Assert.NotNull(table);
            Assert.Equal(Installation.GuiName, table.mGuiName);
            Cyladex.SmartLogic.Installation site = Assert.Single(table.mInstallations);
            Assert.Equal(7, site.mKey);
            Assert.Equal("127.0.0.1", site.mServerName);
            Assert.Equal(new[] { "127.0.0.1", "127.0.0.2" }, site.mCentrales.Values.Select(c => c.mIpAddress));

            TTPage page = Assert.Single(table.mPages);
            Assert.Equal("Living", page.mName);
            Assert.Equal(new[] { "Ceiling", "Temperature" }, page.mItems.Select(i => i.mName));
            Assert.Equal(new TTAdres(1, 1, 1), page.mItems[0].GetTTAdres());
            // The sensor is looked up by the item's address in the site's sensor table, so the
            // item and sensor addresses must agree.
            Sensor temperature = site.mSensors[page.mItems[1].GetTTAdres()];
            Assert.Equal("Living temperature", temperature.mName);
            Assert.True(temperature.IsTempSensor());
        }
    }
}
