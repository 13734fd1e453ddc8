using System.Linq;
using System.Windows.Forms;
using be.cyladex.nbtbase.constants;
using be.cyladex.nbtfile.doip;
using be.cyladex.nbtfile.exceptions;
using Xunit;

namespace Tests.Model
{
    [Collection("WinForms")]
    public class TTSensorTests
    {
        // A sensor zone of the type; an analog 0-10 V input (7) is scaled to 0..10 V with one
        // decimal, a flow meter (8) counts 100 pulses per m³ and shows its total with one decimal.
        private static TTSensor CreateSensor(int type)
        {
            TTSensor sensor = new TTSensor("Zone", 1, 5);
            sensor.SetType(type);
            if (type == 7)
            {
                sensor.mMinimum = 0;
                sensor.mMaximum = 10;
                sensor.mDecimals = 1;
                sensor.mUnit = "V";
            }
            else if (type == 8)
            {
                sensor.PulseCountPerTotalUnit = 100;
                sensor.mDecimals = 1;
                sensor.mUnit = "m³";
            }
            return sensor;
        }

        // sensors.ini keeps a temperature setpoint as °C·10+2730, a 0-10 V or pulse setpoint raw
        // and a light setpoint as the byte of its log scale; reading the written value gives the
        // setpoint back.
        [Theory]
        [InlineData(1, 21.5f, 2945)]
        [InlineData(7, 512f, 512)]
        [InlineData(4, 99f, 80)]
        public void ADaySetpointIsWrittenAndReadBackAsSensorsIniKeepsIt(int type, float day, int written)
        {
            TTSensor sensor = CreateSensor(type);
            sensor.SetDay(day);

            TTSensor read = CreateSensor(type);
            if (sensor.IsLightSensor())
            {
                Assert.Equal(written, sensor.GetDayByte());
                read.SetDayByte(sensor.GetDayByte());
            }
            else
            {
                Assert.Equal(written, sensor.GetDayShort());
                read.SetDayShort(sensor.GetDayShort());
            }
            Assert.Equal(day, read.GetDay(), 2);
        }

        [Fact]
        public void TheStandbyOffsetIsWrittenWithoutTheKelvinOffset()
        {
            TTSensor sensor = CreateSensor(1);
            sensor.SetStandby(1.5f);

            TTSensor read = CreateSensor(1);
            read.SetStandbyShort(sensor.GetStandbyShort());

            Assert.Equal(15, sensor.GetStandbyShort());
            Assert.Equal(1.5f, read.GetStandby());
        }

        // A reading is shown in the unit of the sensor type; 32752..32767 are the status codes of
        // the central unit.
        [Theory]
        [InlineData(1, 2945, "21.5 °C")]
        [InlineData(1, 32767, "data?")]
        [InlineData(1, 32766, "sens?")]
        [InlineData(1, 32765, "prog?")]
        [InlineData(1, 32764, "pow? ")]
        [InlineData(1, 32763, "wait.")]
        [InlineData(1, 32762, "loop?")]
        [InlineData(1, 32752, "vers?")]
        [InlineData(1, 32760, "error")]
        [InlineData(4, 80, "99Lx")]
        [InlineData(2, 55, "55%")]
        [InlineData(7, 512, "5.0 V")]
        public void AReadingIsShownInTheUnitOfItsType(int type, int value, string expected)
        {
            TTSensor sensor = CreateSensor(type);

            Assert.Equal(expected, sensor.GetSensorValueString(value));
        }

        [Fact]
        public void APulseCounterShowsItsTotalInTotalUnits()
        {
            Assert.Equal("3.5 m³", CreateSensor(8).GetSensorValueString(350, true));
        }

        // The target a level gives on the central unit: a temperature as 2·°C+80 (5..30 °C, or
        // -40..80 °C with action 28), humidity in %, light on the log scale, 0-10 V as the step
        // of 1023, pulses in whole hundreds.
        [Theory]
        [InlineData(1, 21.5f, 0, 123)]
        [InlineData(1, -10f, 28, 60)]
        [InlineData(2, 55f, 0, 55)]
        [InlineData(4, 99f, 0, 80)]
        [InlineData(7, 2.5f, 0, 256)]
        [InlineData(8, 3.57f, 0, 300)]
        public void ALevelGivesTheTargetOfTheCentralUnit(int type, float level, byte act, int target)
        {
            TTSensor sensor = CreateSensor(type);

            Assert.Equal(target, sensor.GetTDSValueFromLevel(level, act));
        }

        [Theory]
        [InlineData(1, 31f, 0)]
        [InlineData(1, 81f, 28)]
        [InlineData(2, 101f, 0)]
        [InlineData(7, 10f, 0)]
        [InlineData(8, 320f, 0)]
        public void ALevelOutsideTheRangeOfItsTypeIsRefused(int type, float level, byte act)
        {
            TTSensor sensor = CreateSensor(type);

            Assert.Throws<InvalidValueException>(() => sensor.GetTDSValueFromLevel(level, act));
        }

        // The preset list runs from the highest value down to the lowest in the steps of the
        // sensor type, as the input form shows it.
        [Theory]
        [InlineData(1, Presets.DAY, 51, "30.0 °C", "5.0 °C")]
        [InlineData(1, Presets.STANDY, 10, "5.0 °C", "0.5 °C")]
        [InlineData(106, Presets.DAY, 10, "25.0 °C", "16.0 °C")]
        [InlineData(2, Presets.DAY, 101, "100 %", "0 %")]
        [InlineData(4, Presets.DAY, 201, "99999 Lx", "0 Lx")]
        [InlineData(7, Presets.DAY, 1024, "10 V", "0 V")]
        [InlineData(8, Presets.DAY, 321, "320 m³", "0 m³")]
        public void ThePresetListRunsFromTheHighestToTheLowestValue(int type, Presets preset, int count, string first, string last)
        {
            TTSensor sensor = CreateSensor(type);
            using (DomainUpDown dud = new DomainUpDown())
            {
                sensor.InitPresetUpDownControl(dud, preset, null);

                Assert.Equal(count, dud.Items.Count);
                Assert.Equal(first, dud.Items[0].ToString());
                Assert.Equal(last, dud.Items.Cast<object>().Last().ToString());
            }
        }

        // The key a sensor input of an interface gives is the table key of the sensor zone made on
        // it, also on central units 8 to 10, whose number fills the top bit of a 16-bit key.
        [Fact]
        public void TheInterfaceFindsItsSensorZoneUnderTheSameKeyOnCentralUnitI()
        {
            InputInterface counter = InputInterface.CreateInputInterface("Counter", (int)Interfaces.PULSE_COUNTER, new BusAdres(9, 1, 1), 1, 17, -1, -1, -1);
            TTSensor sensor = new TTSensor("Water", 9, (short)(counter.SensStart + 1));
            DoipTable table = new DoipTable(DoipTable.TYPE_MICROS);
            table.Sensors.Add(sensor.GetHashCode(), sensor);

            Assert.Same(sensor, table.Sensors[counter.GetSensNumberForIndex(1)]);
        }
    }
}
