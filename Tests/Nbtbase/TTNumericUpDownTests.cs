/*
 * Checks TTNumericUpDown, a numeric box that shows a unit after its value. Its text is the
 * formatted value, a space and the unit, and typed text with the unit is parsed and snapped to the
 * increment.
 */
using be.cyladex.nbtbase.usercontrols;
using Xunit;

namespace Tests.Nbtbase
{
    [Collection(WinFormsCollection.Name)]
    public class TTNumericUpDownTests
    {
        private static TTNumericUpDown NewVoltBox()
        {
            return new TTNumericUpDown("V") { DecimalPlaces = 1, Increment = 0.5m, Maximum = 10m };
        }

        [Fact]
        public void TheUnitFollowsTheNumber()
        {
            using (var nud = NewVoltBox())
            {
                nud.Value = 2.5m;
                // The expected text uses the current culture's format, so the decimal separator
                // matches the box.
                Assert.Equal(2.5m.ToString("F1") + " V", nud.Text);
            }
        }

        [Theory]
        [InlineData("2.3", "2.5")]
        [InlineData("2.2", "2.0")]
        [InlineData("2.25", "2.0")]
        public void TypedTextSnapsToTheIncrement(string typed, string snapped)
        {
            using (var nud = NewVoltBox())
            {
                // The typed number is formatted in the current culture and followed by " V"; with
                // increment 0.5, 2.3 goes up to 2.5, 2.2 down to 2.0, and 2.25, halfway, also to
                // 2.0.
                nud.Text = decimal.Parse(typed, System.Globalization.CultureInfo.InvariantCulture).ToString() + " V";

                Assert.Equal(decimal.Parse(snapped, System.Globalization.CultureInfo.InvariantCulture), nud.Value);
            }
        }
    }
}
