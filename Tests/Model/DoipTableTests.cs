using System.Linq;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtbase.constants;
using be.cyladex.nbtbase.exceptions;
using be.cyladex.nbtfile.doip;
using be.cyladex.print.print;
using Xunit;

namespace Tests.Model
{
    public class DoipTableTests
    {
        private const int RELAY_MODULE = 151;

        // A MICROS installation with central units A and B: relay "Kitchen" (load 4) on A, sensor
        // zone "Living" (number 5) on B, input interface "Hall" at B 1.3 and room 2 "Bedroom".
        private static DoipTable CreateTable()
        {
            DoipTable table = new DoipTable(DoipTable.TYPE_MICROS);
            table.Centrales.Add(2, new CentralUnit(2, DoipTable.TYPE_MICROS, "Annex"));
            OutputInterface relays = new OutputInterface("Relays", RELAY_MODULE, new BusAdres(1, 1, 101), 1, 1, 1, 1);
            relays.mRelays.Add(3, new TTRelay("Kitchen", 2, 0, 1, 4, 0));
            table.ointerfaces.Add(relays.Address.GetHashCode(), relays);
            TTSensor sensor = new TTSensor("Living", 2, 5);
            table.Sensors.Add(sensor.GetHashCode(), sensor);
            InputInterface hall = InputInterface.CreateInputInterface("Hall", (int)Interfaces.PULSE_COUNTER, new BusAdres(2, 1, 3), 1, 1, -1, -1, -1);
            table.InputInterfaces.Add(hall.Address.GetHashCode(), hall);
            table.CheckTable();
            table.rooms.Add(2, new NBTTABLE.Room("Bedroom", 0, new int[5]));
            return table;
        }

        [Fact]
        public void ADeviceIsShownWithFunctionCentralUnitNumberAndName()
        {
            DoipTable table = CreateTable();

            Assert.Equal("REL A 4 Kitchen", table.GetDisplayString(1, 1, 4));
            Assert.Equal("Kitchen", table.GetName((int)Functions.RELAY, 4, 1));
            table.Centrales.Remove(2);
            Assert.Equal("REL 4 Kitchen", table.GetDisplayString(1, 1, 4));
        }

        // What MakeString names for each kind of address: a sensor number may carry its central
        // unit, an interface is its bus address (with or without central unit), a room its
        // number; an address without a device keeps only its number.
        [Theory]
        [InlineData(20, 5, 2, "B 5 Living")]
        [InlineData(20, 0x2005, -1, "B 5 Living")]
        [InlineData(100, 0x0103, 2, "B 1.3 Hall")]
        [InlineData(100, 0x020103, -1, "1.3 Hall")]
        [InlineData(101, 2, -1, "2 Bedroom")]
        [InlineData(1, 4, 2, "B 4")]
        public void MakeStringNamesEachKindOfAddress(int fnc, int load, int cen, string expected)
        {
            Assert.Equal(expected, CreateTable().MakeString(fnc, load, cen));
        }

        // The printout of a DALI RGB dimmer names the DALI dimmer it drives.
        [Fact]
        public void ADaliRgbDimmerPrintsTheDimmerItDrives()
        {
            DoipTable table = CreateTable();
            OutputInterface dali = new OutputInterface("DALI", (int)Interfaces.DALI_GATEWAY, new BusAdres(1, 1, 102), 1, 1, 1, 1);
            dali.mDimmers.Add(3, new TTDimmer("Spot", 2, 0, 1, 4, 0, false, 0));
            table.ointerfaces.Add(dali.Address.GetHashCode(), dali);
            TTDaliRGBDimmer rgb = new TTDaliRGBDimmer("Colours", 1, 1) { DaliDimmer = new TTFncSet(2, 4, 1) };
            PrintElement element = new PrintElement();

            rgb.Print(element, table, rgb.GetHashCode(), false, 1);

            Assert.Equal("DIM A 4 Spot", element.Lines.Last().Texts[2]);
        }

        // The printout of an audio zone gives its address from its table key.
        [Fact]
        public void AnAudioZonePrintsItsAddress()
        {
            DoipTable table = CreateTable();
            TTAudioZone zone = new TTAudioZone("Kitchen", 2, 5);
            PrintElement element = new PrintElement();

            zone.Print(element, table, TTAudioZone.GenerateLookUpKey(2, 5), false, 1);

            Assert.Equal(new[] { "Audio zone B 5:", "Kitchen" }, element.Lines.Single().Texts);
        }

        [Fact]
        public void FreeNumbersSkipTheDevicesAndTheRangesOfTheInterfacesOnTheCentralUnit()
        {
            DoipTable table = CreateTable();
            TTSensor other = new TTSensor("Garage", 2, 3);
            table.Sensors.Add(other.GetHashCode(), other);

            // On B the pulse counter keeps sensor zones 1-16 and zones 3 and 5 are in use; on A none.
            Assert.Equal(new short[] { 17, 18, 19 }, table.GetNextFunctionAdresses((int)Functions.SENSOR_MOMX, 2, 3));
            Assert.Equal(1, table.GetNextFunctionAdress((int)Functions.SENSOR_MOMX, 1));
        }

        [Fact]
        public void WithoutAFreeBlockTheNumbersAreMinusOneOrTheAllocationFails()
        {
            DoipTable table = new DoipTable(DoipTable.TYPE_MICROS);
            for (short nr = 1; nr <= DoipTable.MAX_FUNCTION_NUMBER; nr += 2)
                table.localmoods.Add(nr, new TTLocalMood("Mood", nr, 8));

            Assert.Equal(new short[] { -1, -1 }, table.GetNextFunctionAdresses(8, 1, 2, true));
            Assert.Throws<TTException>(() => table.GetNextFunctionAdresses(8, 1, 2));
            Assert.Equal(2, table.GetNextFunctionAdress(8, 1));
        }

        [Fact]
        public void ANewInputInterfaceTakesTheNextFreeAddressAndNumbersOnAfterTheOthers()
        {
            DoipTable table = new DoipTable(DoipTable.TYPE_MICROS);
            CentralUnit a = table.Centrales[1];
            // A two-address module at 1.1 also takes 1.2.
            InputInterface module = table.CreateInterface((int)Interfaces.DIGITAL_INPUT_8I_EXTRA20016, a);
            table.InputInterfaces.Add(module.Address.GetHashCode(), module);
            module.AddExtraInterfaces(table);
            InputInterface half = table.InputInterfaces[new BusAdres(1, 1, 2).GetHashCode()];

            InputInterface counter = table.CreateInterface((int)Interfaces.PULSE_COUNTER, a);

            // Both halves of the module have 8 inputs and 8 sensor zones, numbered from 1.
            Assert.Equal(new BusAdres(1, 1, 1), module.Address);
            Assert.Equal(new BusAdres(1, 1, 3), counter.Address);
            Assert.Equal(9, half.mInpStart);
            Assert.Equal(9, half.SensStart);
            Assert.Equal(17, counter.mInpStart);
            Assert.Equal(17, counter.SensStart);

            // FormList copies both halves to the next free addresses, adding each copy before the
            // next is made; the copies number on as new interfaces do.
            BusAdres next = module.CreateAddress(a, table);
            for (int i = 0; i < 2; i++)
            {
                Interface copy = table.InputInterfaces[module.Address.GetHashCode() + i].CreateCopy(new BusAdres(1, 1, next.AutobusAddress + i), table);
                table.InputInterfaces.Add(copy.Address.GetHashCode(), (InputInterface)copy);
            }
            Assert.Equal(new[] { 1, 9, 17, 25 }, table.InputInterfaces.Values.Select(input => input.mInpStart));
            Assert.Equal(25, table.InputInterfaces.Values.Last().SensStart);
        }

        // FormList copies an output interface to the next free output address; the copy numbers
        // its outputs on after the highest number in use on that central unit.
        [Fact]
        public void ACopiedOutputInterfaceGetsTheNextOutputAddressAndNumbersOn()
        {
            DoipTable table = CreateTable();
            OutputInterface relays = table.ointerfaces[new BusAdres(1, 1, 101).GetHashCode()];

            BusAdres address = table.GetNextIOAdress(table.Centrales[1], true);
            OutputInterface copy = (OutputInterface)relays.CreateCopy(address, table);

            Assert.Equal(new BusAdres(1, 1, 102), address);
            Assert.Equal(5, copy.mRelStart);
            Assert.Equal(8, copy.mRelays[3].Load);
        }
    }
}
