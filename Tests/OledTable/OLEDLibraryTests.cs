/*
 * Builds a throwaway program folder with small PNG icons and arrows, runs OLEDLibrary.OLEDInit on
 * its own thread with that folder, and then checks the static icon and arrow tables it fills. The
 * -on and -off file suffixes make one icon with an off image. Arrows are read per orientation
 * folder and paired by their -up and -down names. The tables are static, so the results are still
 * visible after the thread has ended.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Threading;
using be.cyladex.oledtable.oledtable;
using Xunit;

namespace Tests.OledTable
{
    public class OLEDLibraryTests
    {
        private static void Png(string dir, string name, int width)
        {
            Directory.CreateDirectory(dir);
            // Every image is 8 pixels high; only the width varies, so the test can tell which file
            // was loaded.
            using (var bmp = new Bitmap(width, 8))
                bmp.Save(Path.Combine(dir, name), ImageFormat.Png);
        }

        // The program starts the load on a thread with its own folder (FormMain.Start): built-in icons
        // by category folder, arrows as pairs per orientation.
        [Fact]
        public void LoadsIconsAndArrowsFromTheProgramFolder()
        {
            // A unique folder under the temp path keeps runs apart, and the finally block removes
            // it.
            string app = Path.Combine(Path.GetTempPath(), "oled-" + Guid.NewGuid().ToString("N"));
            string cyladex = Path.Combine(app, "OLED Icons", "Cyladex");
            try
            {
                Png(Path.Combine(cyladex, "Lights"), "lampX-on.png", 16);
                Png(Path.Combine(cyladex, "Lights"), "lampX-off.png", 16);
                Png(Path.Combine(cyladex, "Audio"), "radioX-on.png", 16);
                Png(Path.Combine(cyladex, "Arrows", "Vertical"), "UpDownX-down.png", 12);
                Png(Path.Combine(cyladex, "Arrows", "Vertical"), "UpDownX-up.png", 12);
                Png(Path.Combine(cyladex, "Arrows", "Horizontal"), "UpDownX-down.png", 20);
                Png(Path.Combine(cyladex, "Arrows", "Horizontal"), "UpDownX-up.png", 20);

                var thread = new Thread(new OLEDLibrary().OLEDInit);
                thread.Start(app);
                // Join has a timeout, so a load that hangs fails the test instead of blocking it.
                Assert.True(thread.Join(TimeSpan.FromSeconds(30)));

                OLEDIcon lamp = OLEDLibrary.mOledIcons["lampX"];
                // The category folder decides mIcon, giving 2 for Lights and 9 for Audio here, and
                // an icon without an -off file has no off image.
                Assert.Equal(2, lamp.mIcon);
                Assert.True(lamp.mCyladex);
                Assert.NotNull(lamp.mOffImage);
                Assert.Equal(9, OLEDLibrary.mOledIcons["radioX"].mIcon);
                Assert.Null(OLEDLibrary.mOledIcons["radioX"].mOffImage);

                // mVertical false picks the 20-pixel Horizontal arrow rather than the 12-pixel
                // Vertical one.
                var button = new OLEDButton { mImageName = "lampX", mArrowName = "UpDownX-down", mVertical = false };
                Assert.Equal(16, button.getImage().Width);
                Image[] arrows = button.getArrows();
                Assert.Equal(20, arrows[0].Width);
                Assert.Equal("UpDownX-up", OLEDLibrary.getArrow("UpDownX-down", true).mCounterPart);
                Assert.Contains(OLEDLibrary.GetPairedArrows(true), a => a.mName == "UpDownX-up");
            }
            finally
            {
                // Errors while deleting are swallowed, so cleanup cannot replace the test's own
                // result.
                try { Directory.Delete(app, true); } catch (IOException) { }
            }
        }
    }
}
