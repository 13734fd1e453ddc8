using System.Linq;
using be.cyladex.nbtbase.constants;
using be.cyladex.nbtfile.doip;
using be.cyladex.nbtfile.interfaces;
using Xunit;

namespace Tests.Model
{
    public class HvacSensorIdConverterTests
    {
        // The converter of a type of the HVAC gateway, found by the driver name of the type as
        // the input form finds it (101 CoolMasterNet, 102 Daikin, 103 Mitsubishi Electric).
        private static IExternalHvacSensorIdConverter GetConverter(int typeId)
        {
            using (DoipTableManager manager = new DoipTableManager())
            {
                string driver = manager.TdsInterfaceService.GetTdsInterfaceDefinition((int)Interfaces.HVAC_SENS)
                    .PossibleTdsInterfaceTypes.Single(t => t.Id == typeId).HVACConfiguration.DriverName;
                return manager.ExternalHvacSensorIdConverterService.GetExternalHvacSensorIdConverter(driver);
            }
        }

        // A new zone gets the id after the last zone's (the first id without one); the id is
        // valid, and setting it on the zone gives the zone that id.
        [Theory]
        [InlineData(101, null, "L1.100")]
        [InlineData(101, "L2.109", "L2.110")]
        [InlineData(102, null, "1:1-00")]
        [InlineData(102, "1:4-15", "2:1-00")]
        [InlineData(103, null, "1")]
        [InlineData(103, "12", "13")]
        public void ANewZoneGetsTheIdAfterTheLastZone(int typeId, string lastId, string expected)
        {
            IExternalHvacSensorIdConverter converter = GetConverter(typeId);
            TTSensor last = null;
            if (lastId != null)
            {
                last = new TTSensor("Last", 1, 1);
                converter.SetExternalSensorId(lastId, last);
            }
            TTSensor zone = new TTSensor("New", 1, 2);

            string id = converter.GetNextSensorId(last);
            Assert.True(converter.IsSensorIdValid(id));
            converter.SetExternalSensorId(id, zone);

            Assert.Equal(expected, id);
            Assert.Equal(expected, converter.GetExternalSensorId(zone));
        }

        // Ids the gateway does not have are refused: a CoolMasterNet line 1-8 with a three-digit
        // unit, a Daikin unit 1-2, group 1-4 and number 00-15, a Mitsubishi number.
        [Theory]
        [InlineData(101, "L9.100")]
        [InlineData(101, "L1.10")]
        [InlineData(101, "X1.100")]
        [InlineData(101, "L1-100")]
        [InlineData(102, "3:1-00")]
        [InlineData(102, "1:5-00")]
        [InlineData(102, "1:1-16")]
        [InlineData(102, "1-1:00")]
        [InlineData(103, "1a")]
        public void AnIdTheGatewayDoesNotHaveIsRefused(int typeId, string id)
        {
            Assert.False(GetConverter(typeId).IsSensorIdValid(id));
        }
    }
}
