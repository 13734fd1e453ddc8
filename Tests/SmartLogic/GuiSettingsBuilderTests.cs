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
    }
}
