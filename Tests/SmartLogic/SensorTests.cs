using System.Globalization;
using System.Threading;
using Cyladex.SmartLogic;
using Xunit;

namespace Tests.SmartLogic
{
    public class SensorTests
    {
        private static Sensor OfType(int type) => new Sensor("s", type, new int[2], new int[2], new int[2], new int[2], 0);

        /// <summary>The display text of a raw reading, in the invariant culture.</summary>
        private static string Display(Sensor sensor, int raw)
        {
            CultureInfo before = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            try { return sensor.GetDisplayVal(raw); }
            finally { Thread.CurrentThread.CurrentCulture = before; }
        }

        [Theory]
        [InlineData(1, 2980, "25.0°C")]   // tenths of kelvin
        [InlineData(2, 45, "45%")]
        [InlineData(2, 120, "0%")]        // above 100 % is no reading
        [InlineData(3, 80, "99Lux")]      // 10^(raw/40) - 1
        [InlineData(3, 20, "2.2Lux")]
        [InlineData(3, 200, "99999L")]    // from 10000 lux the unit shortens
        [InlineData(3, 241, "0Lux")]      // beyond the scale
        public void ReadingsShowInTheUnitOfTheSensorType(int type, int raw, string text)
        {
            Assert.Equal(text, Display(OfType(type), raw));
        }

        [Theory]
        [InlineData(0x7FFF, "Data?")]
        [InlineData(0x7FFA, "Loop?")]
        [InlineData(0x7FFB, "Wait.")]
        [InlineData(0x7FFC, "Power?")]
        [InlineData(0x7FFE, "Sens?")]
        [InlineData(0x7FF0, "Version?")]
        [InlineData(32512, "Error")]
        [InlineData(0x3EFE, "")]
        public void StatusCodesShowTheirTextWhateverTheSensor(int raw, string text)
        {
            Assert.Equal(text, Display(OfType(1), raw));
        }

        // A 0-100 % range: 0-5/0-10 V span 10 bits, 4-20 mA starts at 176 and spans 704.
        [Theory]
        [InlineData(0, 1, 1023, "100.0%")]
        [InlineData(3, 1, 176, "0.0%")]
        [InlineData(3, 1, 528, "50.0%")]
        [InlineData(0, 2, 1023, "OVERFL")] // "100.00%" is wider than the display
        public void AnalogReadingsScaleByTheirSignalKind(int signal, int decimals, int raw, string text)
        {
            var sensor = new Sensor("a", 7, new int[2], new int[2], new int[2], new int[2], 0f, 100f, "%", decimals, signal);
            Assert.Equal(text, Display(sensor, raw));
        }

        // 2 pulses per kWh; the real-time rate is per hour (time base 3).
        [Theory]
        [InlineData(false, 5, "2.5kWh")]
        [InlineData(true, 2, "1.0kW")]
        [InlineData(false, 2469, "1234.5")] // too wide with its unit: the unit goes
        [InlineData(false, 24691, "HIGH")]  // still too wide
        public void PulseCountsShowAsTotalsOrRates(bool realTime, int raw, string text)
        {
            var sensor = new Sensor("p", 9, new int[2], new int[2], new int[2], new int[2], 2, "kWh", "kW", 1, realTime, 1, 3);
            Assert.Equal(text, Display(sensor, raw));
        }

        [Fact]
        public void ValuesForTheCentralUnitAreEncoded()
        {
            Assert.Equal(123, Sensor.ConvertTempToSensVal(21.5));  // set point: (°C + 40) * 2
            Assert.Equal(0, Sensor.ConvertTempToSensVal(90));
            Assert.Equal(46, Sensor.ConvertHumToSensVal(45.6));
            Assert.Equal(80, Sensor.ConvertLuxToSensVal(99));
            Assert.Equal(127, Sensor.ConvertPercToDimVal(50));    // dim level 0..255
            Assert.Equal(3, Sensor.ConvertPercToDimVal(255));     // the special level
            Assert.Equal(50, Sensor.ConvertDimValToPerc(127));
            Assert.Equal(255, Sensor.ConvertDimValToPerc(3));
        }
    }
}
