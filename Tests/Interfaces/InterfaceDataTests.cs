using be.cyladex.nbtbase.classes;
using be.cyladex.nbtbase.constants;
using be.cyladex.nbtfile.doip;
using be.cyladex.nbtfile.doip.interfaces;
using Xunit;
using Kind = be.cyladex.nbtbase.constants.Interfaces;

namespace Tests.InterfacesTests
{
    public class InterfaceDataTests
    {
        // The bytes an interface adds to the transmit set for the central unit.
        private static byte[] Transmitted(Installation project, InputInterface inputInterface)
        {
            project.Save(inputInterface, GuiWriteLocation.Micros);
            return project.Sent(inputInterface);
        }

        // The Modbus HVAC gateway gets its table: version 1, the brand, the frost protection
        // temperature, the 64-slot mask (most significant byte first) and per slot the group and
        // zone of the sensor zone on it. Samsung numbers its groups from 0 in the program and
        // from 1 on the gateway.
        [Theory]
        [InlineData(HVACBrand.Daikin, 2, 3)]
        [InlineData(HVACBrand.SamsungDVM, 3, 4)]
        public void ModbusGatewayGetsItsZoneTable(HVACBrand brand, byte firstGroup, byte secondGroup)
        {
            using (var project = new Installation())
            {
                project.Table.GlbVar.SetVriesTemp(8);
                InputInterface gateway = project.Add((int)Kind.HVAC_INTERFACE_MODBUS);
                gateway.Option = (int)brand;
                var first = new TTSensor("Office", 1, 10) { mSystemNr = 2, mExternalZoneNr = 7 };
                var second = new TTSensor("Hall", 1, 11) { mSystemNr = 3, mExternalZoneNr = 12 };
                project.Table.Sensors.Add(first.GetHashCode(), first);
                project.Table.Sensors.Add(second.GetHashCode(), second);
                gateway.Sensors.Add(first.GetHashCode(), 0);
                gateway.Sensors.Add(second.GetHashCode(), 9);

                var expected = new byte[139];
                expected[0] = 1;
                expected[1] = (byte)brand;
                expected[2] = 96;
                expected[9] = 0x02;
                expected[10] = 0x01;
                expected[11] = firstGroup;
                expected[12] = 7;
                expected[11 + 2 * 9] = secondGroup;
                expected[12 + 2 * 9] = 12;
                Assert.Equal(expected, Transmitted(project, gateway));
            }
        }

        // The AURUS 4-TEMP panel shows its display sensor when that is a temperature zone: the
        // temperature scale, the zone's screen address, the display timeout, the mode flags (bit
        // 0 several modes, bit 1 several speeds, bit 2 always) and the display action (function
        // 30) of the short and long press of its four touch keys. Without such a zone it gets two
        // zero bytes.
        [Theory]
        [InlineData(0, "00 00")]
        [InlineData(3, "00 00")]
        [InlineData(1, "00 01 03 10 14 1E 05 00 1E 00 40 16 1F 15 68")]
        public void FourTempPanelGetsItsDisplayTable(int sensorType, string expected)
        {
            using (var project = new Installation())
            {
                var panel = (AURUS_4_TEMP_Interface)project.Add((int)Kind.AURUS_4_TEMP);
                panel.SetDisplayTimeOut(30);
                panel.GetButtonAtIndex(1).SetSFncSet(new TTFncSet(1, 5, 1, 2, 100));
                var zone = new TTSensor("Living", 1, 3);
                zone.SetType(sensorType);
                zone.SetFnc(0, 1);
                zone.SetFnc(1, 1);
                project.Table.Sensors.Add(zone.GetHashCode(), zone);
                if (sensorType != 0)
                    panel.SetDisplaySensor(zone.GetHashCode());

                Assert.Equal(expected, System.BitConverter.ToString(Transmitted(project, panel)).Replace('-', ' '));
            }
        }
    }
}
