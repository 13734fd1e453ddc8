using be.cyladex.nbtbase.classes;
using be.cyladex.oledtable.oledtable;
using Xunit;

namespace Tests.OledTable
{
    public class OLEDButtonTests
    {
        // FormInputDef fills an OLED button from the input's function sets: a dimmer on the short
        // press with "dim up" on the long press, on a coupled button, shows the light icon, the
        // device name cut to 8 characters and the up arrow.
        [Fact]
        public void FillsIconLabelAndArrowFromTheFunctionSets()
        {
            var button = new OLEDButton { mCoupled = OLEDButton.COUPLE_RIGHT };
            var kort = new TTFncSet(8, 3, 0, 16, 255, 0);
            var lang = new TTFncSet(8, 3, 0, 18, 255, 0);

            button.FillDefaults(kort, lang, "Kitchen lights", "Kitchen lights", 2, 2, true, null);

            Assert.Equal("light03", button.mImageName);
            Assert.Equal(new[] { "Kitchen " }, button.mText);
            Assert.Equal("UpDown-up", button.mArrowName);
        }

        // Which set decides: the short press when the change came from it, else the long press
        // (whose name stands in when the function has no default name); with neither set the
        // button is emptied; a change of the long press leaves a short-press button alone.
        [Theory]
        [InlineData(19, 0, true, "Fan_03", "Fan")]
        [InlineData(0, 19, false, "Fan_03", "Pump")]
        [InlineData(0, 0, true, "", null)]
        [InlineData(19, 19, false, "old", "Old")]
        public void TheSetThatAppliesGivesTheDefaults(byte shortFnc, byte longFnc, bool fromKort, string image, string text)
        {
            var button = new OLEDButton { mImageName = "old" };
            button.mText.Add("Old");

            button.FillDefaults(new TTFncSet(shortFnc, 1, 0, 7, 255, 0), new TTFncSet(longFnc, 2, 0, 7, 255, 0), "Fan", "Pump", 0, 0, fromKort, null);

            Assert.Equal(image, button.mImageName);
            if (text == null)
                Assert.Empty(button.mText);
            else
                Assert.Equal(new[] { text }, button.mText);
        }
    }
}
