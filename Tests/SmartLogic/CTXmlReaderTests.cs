/*
 * Checks that CTXmlReader turns an encrypted configuration.gui and one unit's output.gui, both
 * written into a temporary working directory, into a single GuiTable. That table holds an overview
 * page with a connection item for each unit shown there, one page and installation for each
 * enabled unit that has a folder, and the system alarms. The constructor moves the process's
 * working directory into the temporary folder before the test writes its files. Dispose moves it
 * back and then deletes the folder.
 */
using System;
using System.IO;
using System.Text;
using Cyladex.SmartLogic;
using SmartLogic;
using Xunit;

namespace Tests.SmartLogic
{
    /// <summary>
    /// CTXmlReader reads configuration.gui and each unit's output.gui from the working directory
    /// it found at its first use, so there is one test, which sets that directory first.
    /// </summary>
    [Collection(RunAloneCollection.Name)]
    public class CTXmlReaderTests : IDisposable
    {
        private readonly TempFolder mFolder = new TempFolder();
        /// <summary>
        /// Field initializers run before the constructor body, so this holds the working directory
        /// from before the constructor changes it.
        /// </summary>
        private readonly string mOldDirectory = Environment.CurrentDirectory;

        public CTXmlReaderTests() { Environment.CurrentDirectory = mFolder.Path; }

        public void Dispose()
        {
            // The directory is restored first because on Windows a folder that is the current
            // directory cannot be deleted.
            Environment.CurrentDirectory = mOldDirectory;
            mFolder.Dispose();
        }

        /// <summary>
        /// The three units cover three cases: North has a Url and a folder, South is disabled, and
        /// West is left off the overview page.
        /// </summary>
        private const string Configuration = @"<CTC Width=""1280"" Height=""720"" FullScreen=""False"" OverviewName=""Sites"">
  <CENTRAL_UNITS>
    <CENTRAL_UNIT Name=""North"" Url=""http://10.1.0.9:55959"" XPosition=""10"" YPosition=""20"" Width=""64"" Height=""64"" Text=""North site"" ExtraInfo=""main"" />
    <CENTRAL_UNIT Name=""South"" Text=""South site"" Disabled=""true"" />
    <CENTRAL_UNIT Name=""West"" AddedToOverviewPage=""false"" />
  </CENTRAL_UNITS>
  <ALARMS><SYSTEM_ALARM Line1=""Fire"" Line2=""Hall"" AlarmID=""5"" /></ALARMS>
</CTC>";

        /// <summary>
        /// Its portnr, 55956, differs from the port in North's Url, so the port asserted below
        /// shows which file it comes from. The page's src under "GUI Data/" is expected back under
        /// "North/".
        /// </summary>
        private static readonly string NorthGui = $@"<?xml version=""1.0"" encoding=""utf-16"" standalone=""yes""?>
<HUIS useLocationIP=""True"" ipaddress="" "" portnr=""55956"" dag=""3"" maand=""4"" jaar=""2024"" fullscreen=""True"" width=""800"" height=""600"" prosoftversion=""V1"" centrales=""/000000000"">
  <PAGES>
    <PAGE index=""0"" naam=""Main"" red=""0"" green=""0"" blue=""0"" src=""GUI Data/PAGE_0.png"">
      <ITEMS><ITEM cen=""1"" fnc=""1"" ld=""3"" act=""0"" lvl=""0"" opt=""0"" {GuiFiles.Button("Light", "GUI Data/light.png")} /></ITEMS>
    </PAGE>
  </PAGES>
</HUIS>";

        [Fact]
        public void ReadsTheOverviewWithOneConnectionItemPerUnit()
        {
            // The reader is expected to decrypt this file, so it is written as EncryptData of the
            // UTF-8 text rather than as plain XML.
            File.WriteAllText(Path.Combine(mFolder.Path, "configuration.gui"),
                Encryption.EncryptData(new MemoryStream(Encoding.UTF8.GetBytes(Configuration))));
            // Only North gets a folder with an output.gui; South and West have none.
            Directory.CreateDirectory(Path.Combine(mFolder.Path, "North"));
            GuiFiles.WriteOutputGui(Path.Combine(mFolder.Path, "North", "output.gui"), NorthGui);
            // An empty file is enough here, because only the overview's path is checked.
            File.WriteAllBytes(Path.Combine(mFolder.Path, "overview.png"), new byte[0]);

            GuiTable table = new CTXmlReader().Read();

            Assert.NotNull(table);
            Assert.Equal(1280, table.mBreedte);
            Assert.False(table.mFullscreen);
            // There are two pages, the overview and North's page; South and West give none.
            Assert.Equal(2, table.mPages.Count);
            TTPage overview = table.mPages[0];
            Assert.Equal("Sites", overview.mName);
            Assert.EndsWith("overview.png", overview.mSrc);

            // North gets an item leading to its page and an installation; South, disabled, only an
            // item; West is not on the overview.
            Assert.Equal(2, overview.mItems.Count);
            var north = Assert.IsType<ConnectionItem>(overview.mItems[0]);
            var south = Assert.IsType<ConnectionItem>(overview.mItems[1]);
            Assert.Equal("North site", north.mName);
            Installation inst = Assert.Single(table.mInstallations);
            Assert.Same(inst, north.mInstallation);
            // The overview item leads to North's page through that page's key.
            Assert.Equal(table.mPages[1].mKey, north.mPageTarget);
            Assert.Equal("South site", south.mName);
            Assert.Null(south.mInstallation);

            Assert.Equal("North", inst.mName);
            Assert.True(inst.mControlTower);
            Assert.Equal("main", inst.ExtraInfo);
            // The server name is the host part of North's Url, while the port comes from
            // output.gui (55956, not the Url's 55959).
            Assert.Equal("10.1.0.9", inst.mServerName);
            Assert.Equal(55956, inst.mPortNr);

            // The unit's page, with its pictures taken from the unit's folder.
            TTPage page = table.mPages[1];
            Assert.Equal("North", page.mName);
            Assert.Equal("North/PAGE_0.png", page.mSrc);
            Assert.Equal("North/light.png", Assert.Single(page.mItems).mImageName);

            // Alarms are indexed by their AlarmID, here 5, and keep Line1 and Line2 in that order.
            Assert.Equal(new[] { "Fire", "Hall" }, table.mSystemAlarms[5].mLines);
        }
    }
}
