/*
 * Tests the ColorTemperatureSelector's typed and clicked values. The test finds child controls by
 * name and drives them by calling their protected event methods through reflection.
 */
using System.Reflection;
using System.Windows.Forms;
using be.cyladex.nbtbase.Extensions;
using be.cyladex.nbtbase.usercontrols;
using Xunit;

namespace Tests.Nbtbase
{
    [Collection(WinFormsCollection.Name)]
    public class ColorTemperatureSelectorTests
    {
        /// <summary>
        /// OnKeyDown and OnMouseDown are protected on Control, so they are looked up non-public by
        /// name and invoked on the control.
        /// </summary>
        private static void Raise(Control control, string handler, object args)
        {
            typeof(Control).GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new[] { args });
        }

        /// <summary>
        /// After a typed value is clamped to 2700–6500 K it is rounded to a multiple of 100, with
        /// 50 rounding up: 9000 becomes 6500, 1000 becomes 2700, 3345 becomes 3300 and 3350 becomes
        /// 3400.
        /// </summary>
        [Theory]
        [InlineData("9000", 6500)]
        [InlineData("1000", 2700)]
        [InlineData("3345", 3300)]
        [InlineData("3350", 3400)]
        public void ATypedValueIsClampedToTheRangeAndRounded(string typed, int kelvin)
        {
            using (var selector = new ColorTemperatureSelector())
            {
                selector.SetMinimumMaxumKelvinRange(2700, 6500);
                var text = (TextBox)selector.Controls.Find("txtColorTemperature", true)[0];

                text.Text = typed;
                // Return makes the selector take the typed text; the text box and the preview
                // colour are then expected to show the result.
                Raise(text, "OnKeyDown", new KeyEventArgs(Keys.Return));

                Assert.Equal(kelvin, selector.ColorTemperatureInKelvin);
                Assert.Equal(kelvin.ToString(), text.Text);
                Assert.Equal(kelvin.ToRGBColorfromTemperature(), selector.Controls.Find("pnlPreview", true)[0].BackColor);
            }
        }

        [Fact]
        public void PressingOnTheGradientSetsTheValue()
        {
            using (var selector = new ColorTemperatureSelector())
            {
                selector.SetMinimumMaxumKelvinRange(2700, 6500);
                var gradient = (ColorTemperatureGradient)selector.Controls.Find("colorTemperatureGradient", true)[0];

                // A press at x = gradient.Width, the right edge, gives the top of the range, 6500.
                Raise(gradient, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, gradient.Width, 5, 0));

                Assert.Equal(6500, selector.ColorTemperatureInKelvin);
            }
        }
    }
}
