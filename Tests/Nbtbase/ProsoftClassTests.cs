/*
 * Checks ProsoftClass's lookups and conversions between raw bus bytes and readable values:
 * interface groups, system names, dim levels, temperature, humidity and lux.
 */
using be.cyladex.nbtbase.classes;
using Xunit;

namespace Tests.Nbtbase
{
    public class ProsoftClassTests
    {
        [Theory]
        [InlineData(9, new[] { 8 })]
        [InlineData(24, new[] { 1, 8 })]
        [InlineData(30, new[] { 8, 2 })]
        [InlineData(65, new[] { -1 })]
        [InlineData(999, new[] { -1 })]
        public void GetListGroupGivesTheGroupsOfAnInterfaceType(int type, int[] groups)
        {
            Assert.Equal(groups, ProsoftClass.GetListGroup(type));
        }

        [Theory]
        [InlineData(0, "PROJECT")]
        [InlineData(1, "COMPACT")]
        [InlineData(3, "MICROS")]
        [InlineData(2, "")]
        public void GetSystemNameNamesTheSystemCode(int system, string name)
        {
            Assert.Equal(name, ProsoftClass.GetSystemName(system));
        }

        [Fact]
        public void TheDimTablesInvertEachOther()
        {
            // Every percent from 0 to 100 survives a round trip through the dim value, and 100
            // percent is dim value 255.
            for (int perc = 0; perc <= 100; perc++)
                Assert.Equal(perc, ProsoftClass.ConvertDimValToPerc(ProsoftClass.ConvertPercToDimVal(perc)));
            Assert.Equal(255, ProsoftClass.ConvertDimValToPerc(ProsoftClass.ConvertPercToDimVal(255)));
            Assert.Equal(255, ProsoftClass.ConvertPercToDimVal(100));
        }

        [Fact]
        public void DimValuesOutsideTheTablesAreScaledOrZero()
        {
            // The raw dim value 100 reads as 39 percent, and 101 percent is out of range and gives
            // 0.
            Assert.Equal(39, ProsoftClass.ConvertDimValToPerc(100));
            Assert.Equal(0, ProsoftClass.ConvertPercToDimVal(101));
        }

        // raw sensor value <-> degrees, both ways
        [Theory]
        [InlineData(0, -40.0)]
        [InlineData(123, 21.5)]
        [InlineData(239, 79.5)]
        public void TemperatureConvertsBothWays(int raw, double temp)
        {
            Assert.Equal(temp, ProsoftClass.ConvertSensValToTemp(raw));
            Assert.Equal(raw, ProsoftClass.ConvertTempToSensVal(temp));
        }

        [Fact]
        public void TemperatureOutOfRangeGivesTheBottom()
        {
            // Raw 240 is past the top and reads as −40, and 80.5 degrees is stored as 0.
            Assert.Equal(-40.0, ProsoftClass.ConvertSensValToTemp(240));
            Assert.Equal(0, ProsoftClass.ConvertTempToSensVal(80.5));
        }

        [Theory]
        [InlineData(45, 45)]
        [InlineData(101, 0)]
        public void HumidityReadsAsPercent(int raw, int hum)
        {
            Assert.Equal(hum, ProsoftClass.ConvertSensValToHum(raw));
        }

        [Theory]
        [InlineData(45.6, 46)]
        [InlineData(100.5, 0)]
        [InlineData(-0.5, 0)]
        public void HumidityIsStoredAsARoundedPercent(double hum, int raw)
        {
            Assert.Equal(raw, ProsoftClass.ConvertHumToSensVal(hum));
        }

        [Theory]
        [InlineData(2, 0.12)]
        [InlineData(13, 1.1)]
        [InlineData(54, 21)]
        [InlineData(240, 999999)]
        [InlineData(241, 0)]
        public void LuxIsLogarithmicWithFewerDecimalsAsItGrows(int raw, double lux)
        {
            Assert.Equal(lux, ProsoftClass.ConvertSensValToLux(raw));
        }

        [Theory]
        [InlineData(99, 80)]
        [InlineData(-1, 0)]
        [InlineData(10000000, 240)]
        public void LuxIsStoredOnTheLogScale(double lux, int raw)
        {
            Assert.Equal(raw, ProsoftClass.ConvertLuxToSensVal(lux));
        }

        [Theory]
        [InlineData(122, false, 1, 21.0f)]
        [InlineData(10, true, 1, 5.0f)]
        [InlineData(80, false, 3, 99.0f)]
        [InlineData(45, false, 2, 45.0f)]
        public void GetFloatValueDecodesTheByteByType(byte b, bool delta, int type, float value)
        {
            Assert.Equal(value, ProsoftClass.GetFloatValue(b, delta, type));
        }

        [Theory]
        [InlineData(0.126f, 0.13f)]
        [InlineData(12.34f, 12.3f)]
        [InlineData(123.6f, 124f)]
        public void RoundLuxFloatKeepsFewerDecimalsAsTheValueGrows(float value, float rounded)
        {
            Assert.Equal(rounded, ProsoftClass.RoundLuxFloat(value));
        }
    }
}
