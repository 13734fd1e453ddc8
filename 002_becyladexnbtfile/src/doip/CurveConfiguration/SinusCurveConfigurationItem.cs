using System;
using System.Globalization;

namespace be.cyladex.nbtfile.doip.CurveConfiguration
{
    /// <summary>
    /// One point of a daylight curve: from this time of day on, the tunable white functions of
    /// the curve go to this colour temperature. A daylight curve function writes each point as
    /// one option line part "seconds;kelvin", the seconds counted from midnight.
    /// </summary>
    public class SinusCurveConfigurationItem : ICloneable
    {
        public SinusCurveConfigurationItem()
        {
        }

        public SinusCurveConfigurationItem(TimeSpan time, short colorTemperature)
        {
            Time = time;
            ColorTemperature = colorTemperature;
        }

        /// <summary>
        /// Time of day of the point.
        /// </summary>
        public TimeSpan Time { get; set; }

        /// <summary>
        /// Colour temperature in kelvin.
        /// </summary>
        public short ColorTemperature { get; set; }

        public object Clone()
        {
            return new SinusCurveConfigurationItem(Time, ColorTemperature);
        }

        public string[] GetSerializedNbtOptions()
        {
            return new string[]
            {
                string.Format(CultureInfo.InvariantCulture, "{0};{1}", (int)Time.TotalSeconds, ColorTemperature)
            };
        }

        /// <summary>
        /// Reads a part written by GetSerializedNbtOptions.
        /// </summary>
        public void DeserializeNbtOptions(string options)
        {
            string[] split = options.Split(';');
            Time = TimeSpan.FromSeconds(int.Parse(split[0], CultureInfo.InvariantCulture));
            ColorTemperature = short.Parse(split[1], CultureInfo.InvariantCulture);
        }
    }
}
