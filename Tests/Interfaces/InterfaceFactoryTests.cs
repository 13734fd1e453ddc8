/*
 * Checks the interface factory for each catalogue kind in turn: every case builds a fresh MICROS
 * table, asks it for an interface of that kind on central unit 1 and compares the created object's
 * class name, kind, input, button, sensor-zone and audio-zone counts, product number and bus
 * address with the expected row. Because the table is new for each case, no earlier interface
 * takes an address, so every kind should land on the same first free one.
 */
using be.cyladex.nbtfile.doip;
using Xunit;
using Kind = be.cyladex.nbtbase.constants.Interfaces;

namespace Tests.InterfacesTests
{
    /// <summary>
    /// Several kinds share a class but differ in counts, such as DIGITALINPUT with 8 inputs and no
    /// sensor zones against PULSE_COUNTER with 16 of each, so the counts follow the kind and not
    /// the class alone.
    /// </summary>
    public class InterfaceFactoryTests
    {
        // The input definition form makes a new interface of the kind the user picks in the
        // catalogue (DoipTable.CreateInterface): each kind gets its class, its inputs, buttons,
        // sensor zones and audio zones, the TDS product number that names and pictures it, and the
        // first free address of the central unit.
        [Theory]
        [InlineData(Kind.AURUS_TP1, "AURUSInterface", 8, 8, 1, 0, 12019)]
        [InlineData(Kind.AURUS_TP2, "AURUSInterface", 8, 8, 1, 0, 12020)]
        [InlineData(Kind.AURUS_TP4, "AURUSInterface", 8, 8, 1, 0, 12021)]
        [InlineData(Kind.AURUS_TP4r, "AURUSInterface", 8, 8, 1, 0, 12024)]
        [InlineData(Kind.AURUS_TFT, "AURUS_TFT_Interface", 8, 8, 0, 0, 12064)]
        [InlineData(Kind.WIFI_APP, "AURUS_TFT_Interface", 8, 8, 0, 0, 12064)]
        [InlineData(Kind.AURUS_4_S, "AURUS_SENSE_Interface", 9, 9, 2, 0, 12025)]
        [InlineData(Kind.AURUS_OLED_4_S, "AURUS_OLED_Interface", 64, 32, 1, 0, 12022)]
        [InlineData(Kind.AURUS_OLED_1, "AURUS_OLED_PLUS_Interface", 64, 32, 1, 0, 12032)]
        [InlineData(Kind.AURUS_4_TEMP, "AURUS_4_TEMP_Interface", 9, 9, 1, 0, 12026)]
        [InlineData(Kind.OLED_REV10_AI, "AnalogPicosInputInterface", 0, 0, 2, 0, 0)]
        [InlineData(Kind.OLED_10_AI, "AnalogInputInterface", 0, 0, 2, 0, 0)]
        [InlineData(Kind.TS_8_AI, "AnalogInputInterface", 0, 0, 8, 0, 12308)]
        [InlineData(Kind.OLED_4_SENSOR, "AnalogInputInterface", 0, 0, 8, 0, 12309)]
        [InlineData(Kind.OLED_2_SENSOR, "AnalogInputInterface", 0, 0, 8, 0, 12310)]
        [InlineData(Kind.OLED_4_MIX, "AnalogInputInterface", 0, 0, 8, 0, 12311)]
        [InlineData(Kind.TS_10_MIX, "AnalogInputInterface", 0, 0, 4, 0, 12304)]
        [InlineData(Kind.CARD_6, "CardInputInterface", 8, 8, 0, 0, 12140)]
        [InlineData(Kind.CARD_IO, "CardInputInterface", 8, 8, 0, 0, 12142)]
        [InlineData(Kind.DIGITAL_INTERFACE, "CookieInputInterface", 4, 4, 0, 0, 12124)]
        [InlineData(Kind.AUDIO_INTERFACE, "CookieInputInterface", 8, 8, 0, 0, 12125)]
        [InlineData(Kind.DIGITALINPUT, "DigitalInputInterface", 8, 8, 0, 0, 12118)]
        [InlineData(Kind.PULSE_COUNTER, "DigitalInputInterface", 16, 16, 16, 0, 12117)]
        [InlineData(Kind.DIGITAL_INPUT_8I_EXTRA20016, "DigitalInputInterface", 16, 8, 16, 0, 12116)]
        [InlineData(Kind.DIGITAL_INPUT_8I2E_EXTRA20016, "DigitalInputInterface", 8, 8, 8, 0, 12116)]
        [InlineData(Kind.DIGITAL_AUDIO_INPUT_OLD, "DigitalInputInterface", 8, 8, 0, 0, 12128)]
        [InlineData(Kind.AUDIO_INPUT_OLD, "DigitalInputInterface", 8, 8, 0, 0, 12127)]
        [InlineData(Kind.SHUTTER_REMOTE, "DigitalInputInterface", 8, 8, 0, 0, 0)]
        [InlineData(Kind.OUTPUT_INTERFACE_8CH, "DigitalInputInterface", 8, 8, 0, 0, 0)]
        [InlineData(Kind.SHUTTER_8I8O_20019, "DigitalInputInterface", 4, 4, 0, 0, 0)]
        [InlineData(Kind.SHUTTER_OUTPUT_O4, "DigitalInputInterface", 8, 8, 0, 0, 0)]
        [InlineData(Kind.SHUTTER_8I4O_20020, "DigitalInputInterface", 8, 8, 0, 0, 0)]
        [InlineData(Kind.SHUTTER_8IA2O_21026, "DigitalInputInterface", 8, 8, 0, 0, 0)]
        [InlineData(Kind.DIGITAL_AUDIO_INPUT, "DigitalInputInterface", 8, 8, 0, 0, 0)]
        [InlineData(Kind.AUDIO_INPUT, "DigitalInputInterface", 8, 8, 0, 0, 0)]
        [InlineData(Kind.DIGITAL_INPUT_IA, "DigitalInputInterface", 8, 8, 0, 0, 0)]
        [InlineData(Kind.GALAXY_INTERFACE_RJ45, "GalaxyInputInterface", 8, 8, 0, 0, 14020)]
        [InlineData(Kind.HVAC_INTERFACE, "HVACInputInterface", 0, 0, 128, 0, 15200)]
        [InlineData(Kind.HVAC_INTERFACE_2, "HVACInputInterface", 0, 0, 50, 0, 15200)]
        [InlineData(Kind.HVAC_INTERFACE_MODBUS, "HVACInputInterface", 0, 0, 64, 0, 14061)]
        [InlineData(Kind.SHADE_INTERFACE, "HVACInputInterface", 0, 0, 0, 0, 15200)]
        [InlineData(Kind.OUTPUT_INTERFACE_4CH, "HVACInputInterface", 0, 0, 0, 0, 0)]
        [InlineData(Kind.Cookie_HVAC_2, "IR_Cookie_HVAC", 0, 0, 1, 0, 14065)]
        [InlineData(Kind.IR_Cookie_HVAC, "IR_Cookie_HVAC", 0, 0, 1, 0, 14065)]
        [InlineData(Kind.SERVUS_AUDIO, "ServusIllusInterface", 8, 8, 0, 0, 12110)]
        [InlineData(Kind.ILLU_TOUCH, "ServusIllusInterface", 8, 8, 0, 0, 12061)]
        [InlineData(Kind.SERVUS_TOUCH, "ServusIllusInterface", 8, 8, 0, 0, 14050)]
        [InlineData(Kind.Ip_Interface, "AVSoftInterface", 0, 0, 0, 24, 15240)]
        [InlineData(Kind.Interface15260, "AVSoftInterface", 0, 0, 0, 24, 14042)]
        [InlineData(Kind.Audio_IR_Soft_2_Interface, "IRSoftInterface", 8, 8, 0, 4, 14030)]
        [InlineData(Kind.Audio_IR_Soft_3_Interface, "IRSoftInterface", 8, 8, 0, 0, 14030)]
        [InlineData(Kind.Audio_IR_Soft_5_Interface, "IRSoftInterface", 0, 0, 0, 4, 14035)]
        [InlineData(Kind.Audio_IR_Soft_4_Interface, "IRSoftInterface", 8, 8, 0, 0, 14035)]
        [InlineData(Kind.Audio_IR_Soft_1E_Interface, "IRSoftInterface", 0, 0, 0, 8, 14041)]
        [InlineData(Kind.NBT_Room_Interface, "IRSoftInterface", 0, 0, 0, 15, 14036)]
        [InlineData(Kind.Audio_RS232_1E_MBED, "IRSoftInterface", 0, 0, 0, 0, 14036)]
        [InlineData(Kind.TSU_Audio_Interface, "IRSoftInterface", 0, 0, 0, 6, 14010)]
        [InlineData(Kind.IR_Soft_1A_Interface, "IRSoftInterface", 0, 0, 0, 1, 14040)]
        [InlineData(Kind.Audio_RS232_2E_MBED, "IRSoftInterface", 0, 0, 0, 8, 14045)]
        [InlineData((Kind)13, "TeletouchInterface", 8, 8, 0, 0, 14000)]
        public void EachKindGetsItsClassCountsAndProductNumber(Kind kind, string className, int inputs, int buttons, int sensorZones, int audioZones, int tds)
        {
            // A new table per case keeps each kind's address and counts independent of the other
            // rows.
            var table = new DoipTable(DoipTable.TYPE_MICROS);

            // The central unit is taken from the table's Centrales at key or index 1, which a new
            // MICROS table provides.
            InputInterface created = table.CreateInterface((int)kind, table.Centrales[1]);

            // Only the simple class name is compared, so a class with the same name in another
            // namespace would also pass.
            Assert.Equal(className, created.GetType().Name);
            Assert.Equal(kind, created.Kind);
            // Inputs and buttons are counted apart; the 8I_EXTRA20016 kind has 16 inputs but 8
            // buttons.
            Assert.Equal(inputs, created.TotalInputCount);
            Assert.Equal(buttons, created.GetButtonCount());
            // Sensor and audio zones come from the kind, for example 128 for HVAC_INTERFACE and 24
            // for Ip_Interface.
            Assert.Equal(sensorZones, created.TotalSensorZoneCount);
            Assert.Equal(audioZones, created.TotalAudioZoneCount);
            // A product number of 0 is expected for kinds that have none in the catalogue.
            Assert.Equal(tds, created.GetTDS());
            // On an empty central unit the first free address is 1, 1, 1 for every kind.
            Assert.Equal(new BusAdres(1, 1, 1), created.Address);
        }
    }
}
