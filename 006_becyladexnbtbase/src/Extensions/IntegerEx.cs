using System;
using System.Drawing;

namespace be.cyladex.nbtbase.Extensions
{
    public static class IntegerEx
    {
        /// <summary>
        /// Approximates the colour of a black body at the given temperature in kelvin. Each channel
        /// comes from a curve fitted on temperature / 100 and is clamped to 0..255. Meant for about
        /// 1000 K to 40000 K.
        /// </summary>
        public static Color ToRGBColorfromTemperature(this int kelvin)
        {
            double temperature = kelvin / 100.0;
            double red, green, blue;

            if (temperature <= 66)
            {
                red = 255;
                green = 99.4708025861 * Math.Log(temperature) - 161.1195681661;
            }
            else
            {
                red = 329.698727446 * Math.Pow(temperature - 60, -0.1332047592);
                green = 288.1221695283 * Math.Pow(temperature - 60, -0.0755148492);
            }

            if (temperature >= 66)
                blue = 255;
            else if (temperature <= 19)
                blue = 0;
            else
                blue = 138.5177312231 * Math.Log(temperature - 10) - 305.0447927307;

            return Color.FromArgb(ClampToByte(red), ClampToByte(green), ClampToByte(blue));
        }

        private static int ClampToByte(double value)
        {
            if (double.IsNaN(value) || value < 0) return 0;
            if (value > 255) return 255;
            return (int)Math.Round(value);
        }
    }
}
