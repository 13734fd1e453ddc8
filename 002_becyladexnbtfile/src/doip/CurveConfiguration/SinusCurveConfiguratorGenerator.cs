using System;
using System.Collections.Generic;

namespace be.cyladex.nbtfile.doip.CurveConfiguration
{
    /// <summary>
    /// Makes the points of a sinus-shaped daylight curve between the start and stop time of the
    /// colour temperature control (the table's CtcStartTime and CtcStopTime): warm white at start
    /// and stop, the coldest white half-way, following half a sine period, with a point at the
    /// start, at every full hour in between and at the stop.
    /// </summary>
    public class SinusCurveConfiguratorGenerator
    {
        /// <summary>
        /// Colour temperature at the start and stop of the curve.
        /// </summary>
        private const short WARM_WHITE_KELVIN = 2700;

        /// <summary>
        /// Colour temperature half-way the curve.
        /// </summary>
        private const short COLD_WHITE_KELVIN = 6500;

        /// <summary>
        /// With wholeDay the curve also gets a warm point at midnight, so the night before the
        /// start and after the stop stays warm. A stop time not after the start time gives only
        /// the warm start point.
        /// </summary>
        public List<SinusCurveConfigurationItem> GetConfigurationItems(DoipTable table, bool wholeDay)
        {
            List<SinusCurveConfigurationItem> items = new List<SinusCurveConfigurationItem>();
            TimeSpan start = table.GlbVar.CtcStartTime;
            TimeSpan stop = table.GlbVar.CtcStopTime;

            if (wholeDay && start > TimeSpan.Zero)
                items.Add(new SinusCurveConfigurationItem(TimeSpan.Zero, WARM_WHITE_KELVIN));

            items.Add(new SinusCurveConfigurationItem(start, WARM_WHITE_KELVIN));
            if (stop > start)
            {
                TimeSpan hour = TimeSpan.FromHours(Math.Floor(start.TotalHours) + 1);
                for (; hour < stop; hour += TimeSpan.FromHours(1))
                    items.Add(new SinusCurveConfigurationItem(hour, GetColorTemperature(start, stop, hour)));
                items.Add(new SinusCurveConfigurationItem(stop, WARM_WHITE_KELVIN));
            }
            return items;
        }

        /// <summary>
        /// Colour temperature at a time between start and stop.
        /// </summary>
        private static short GetColorTemperature(TimeSpan start, TimeSpan stop, TimeSpan time)
        {
            double fraction = (time - start).TotalSeconds / (stop - start).TotalSeconds;
            return (short)Math.Round(WARM_WHITE_KELVIN + (COLD_WHITE_KELVIN - WARM_WHITE_KELVIN) * Math.Sin(Math.PI * fraction));
        }
    }
}
