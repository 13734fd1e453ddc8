/*
 * Checks DudObject's text: a raw byte is decoded through GetFloatValue and shown with one decimal
 * and a unit, a float passed with true is shown as it is, and a given string replaces the number.
 */
using be.cyladex.nbtbase.classes;
using Xunit;

namespace Tests.Nbtbase
{
    public class DudObjectTests
    {
        [Fact]
        public void ARawLevelShowsItsDecodedValueAndUnit()
        {
            Assert.Equal(ProsoftClass.GetFloatValue(100, false, 1).ToString("0.0", System.Globalization.CultureInfo.InvariantCulture) + " °C", new DudObject(100, 1).ToString());
            Assert.EndsWith(" Lx", new DudObject(80, 4).ToString());
            Assert.Equal("21.5 °C", new DudObject(21.5f, 1, true).ToString());
            Assert.Equal("half", new DudObject(1, 7, "half").ToString());
        }
    }
}
