using GuiSettings;
using Xunit;

namespace Tests.SmartLogic
{
    public class GuiSettingsBuilderTests
    {
        [Fact]
        public void ReadsTheFlagsOfASettingsText()
        {
            var settings = new GuiSettingsBuilder().BuildGuidSettings("1.0.0.0;false;true");
            Assert.False(settings.EnableLogHarvesting);
            Assert.True(settings.EnableGraphics);
        }

        // The assembly is 1.0.0.0: a missing text or value, or a text from a newer version, gives
        // the defaults (true).
        [Theory]
        [InlineData(null, true, true)]
        [InlineData("1.0.0.0;false", false, true)]
        [InlineData("2.0.0.0;false;false", true, true)]
        public void MissingValuesAndNewerTextsTakeTheDefaults(string text, bool harvesting, bool graphics)
        {
            var settings = new GuiSettingsBuilder().BuildGuidSettings(text);
            Assert.Equal(harvesting, settings.EnableLogHarvesting);
            Assert.Equal(graphics, settings.EnableGraphics);
        }
    }
}
