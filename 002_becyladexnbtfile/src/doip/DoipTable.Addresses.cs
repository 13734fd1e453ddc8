using System;
using System.Collections.Generic;
using System.Linq;
using be.cyladex.nbtbase.constants;

namespace be.cyladex.nbtfile.doip
{
    /// <summary>
    /// The interfaces of the table: free bus addresses, the first numbers a new interface takes,
    /// creating, moving and deleting interfaces.
    /// </summary>
    public partial class DoipTable
    {
        // Bus addresses of the input interfaces (1 to 99) and of the output interfaces (101 to
        // 254).
        private const int FIRST_INPUT_ADDRESS = 1;
        private const int LAST_INPUT_ADDRESS = 99;
        private const int FIRST_OUTPUT_ADDRESS = 101;
        private const int LAST_OUTPUT_ADDRESS = 254;

        /// <summary>
        /// Kind of the dimmer output of the MICROS central unit itself (MICROS_D).
        /// </summary>
        private const int KIND_DIRECT_DIMMER = 252;

        #region free addresses

        /// <summary>
        /// True when no interface has the address with this key (bus address hash code), nor the
        /// extra addresses a module below it takes.
        /// </summary>
        public bool InterfaceFree(int key)
        {
            return InterfaceFree(key, true);
        }

        /// <summary>
        /// True when no interface has the address with this key. With countThis the extra
        /// addresses a module at a lower address takes (GetMaxExtraCount) count as taken as well,
        /// also before its extra interfaces are in the table.
        /// </summary>
        public bool InterfaceFree(int key, bool countThis)
        {
            if (InputInterfaces.ContainsKey(key) || ointerfaces.ContainsKey(key))
                return false;
            if (countThis)
            {
                BusAdres address = new BusAdres(key);
                foreach (InputInterface input in InputInterfaces.Values)
                {
                    BusAdres other = input.Address;
                    if (other.CentralUnit == address.CentralUnit && other.Autobus == address.Autobus
                        && other.AutobusAddress < address.AutobusAddress
                        && other.AutobusAddress + input.GetMaxExtraCount() >= address.AutobusAddress)
                        return false;
                }
            }
            return true;
        }

        /// <summary>
        /// True when the address after the one with this key is free (InterfaceFree), for the
        /// kinds that take two addresses.
        /// </summary>
        public bool NextInterfaceFree(int key, bool countThis)
        {
            return InterfaceFree(key + 1, countThis);
        }

        /// <summary>
        /// The first free input (or output) interface address on the central unit, on its
        /// autobuses in turn; when the central unit has none, on the other central units in turn.
        /// Null when no central unit has one.
        /// </summary>
        public BusAdres GetNextIOAdress(CentralUnit centralUnit, bool output)
        {
            List<CentralUnit> units = new List<CentralUnit>();
            units.Add(centralUnit);
            units.AddRange(Centrales.Values.Where(c => c.Nr != centralUnit.Nr));
            int first = output ? FIRST_OUTPUT_ADDRESS : FIRST_INPUT_ADDRESS;
            int last = output ? LAST_OUTPUT_ADDRESS : LAST_INPUT_ADDRESS;
            foreach (CentralUnit unit in units)
            {
                foreach (int autobus in unit.GetAvailableAutobusNumbers())
                {
                    for (int address = first; address <= last; address++)
                    {
                        BusAdres busAdres = new BusAdres(unit.Nr, autobus, address);
                        if (InterfaceFree(busAdres.GetHashCode()))
                            return busAdres;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// The n-th free input interface address (n from 1) on the autobus of the central unit,
        /// free as InterfaceFree(key, countThis) tells; null when the autobus has fewer free
        /// addresses.
        /// </summary>
        public BusAdres GetNextIOAdress(int cen, bool countThis, int autobus, int n)
        {
            int found = 0;
            for (int address = FIRST_INPUT_ADDRESS; address <= LAST_INPUT_ADDRESS; address++)
            {
                BusAdres busAdres = new BusAdres(cen, autobus, address);
                if (InterfaceFree(busAdres.GetHashCode(), countThis))
                {
                    found++;
                    if (found == n)
                        return busAdres;
                }
            }
            return null;
        }

        /// <summary>
        /// True when the central unit can take the dimmer output of its own (MICROS_D): it has the
        /// direct IO of the MICROS and PICOS types and no such output yet.
        /// </summary>
        public bool AddDirectDimmerInterfacePossible(CentralUnit centralUnit)
        {
            if (centralUnit.Type != TYPE_MICROS && centralUnit.Type != TYPE_PICOS)
                return false;
            return !ointerfaces.Values.Any(o => o.Address.CentralUnit == centralUnit.Nr && o.GetKind() == KIND_DIRECT_DIMMER);
        }

        #endregion

        #region start numbers

        /// <summary>
        /// The first numbers a new input interface of the kind takes on the central unit, in the
        /// order of InputStartOffsets: input, sensor zone, audio zone, audio source, other device.
        /// A new interface takes a free block of inputs and one of sensor zones, as many as its
        /// kind has (-1 for a kind without); its audio zones, sources and other devices get their
        /// numbers one by one (-1: no range). The extra part of a module (addMInterface) numbers
        /// on after the interface's own part of the module's block.
        /// </summary>
        public int[] GetNextILatch(int kind, bool addMInterface, InputInterface inputInterface, int cen)
        {
            if (addMInterface && inputInterface != null)
            {
                return new int[]
                {
                    NextAfter(inputInterface.mInpStart, inputInterface.mInpCount),
                    NextAfter(inputInterface.SensStart, inputInterface.mSensCount),
                    NextAfter(inputInterface.AudZoneStart, inputInterface.mAudZoneCount),
                    NextAfter(inputInterface.AudSourceStart, inputInterface.mAudSourceCount),
                    NextAfter(inputInterface.OtherDeviceStart, inputInterface.mOtherCount)
                };
            }
            InputInterface sample = InputInterface.CreateInputInterface(kind, false);
            return new int[]
            {
                FreeBlock((int)Functions.BUTTON, cen, sample.TotalInputCount),
                FreeBlock((int)Functions.SENSOR_MOMX, cen, sample.TotalSensorZoneCount),
                -1,
                -1,
                -1
            };
        }

        /// <summary>
        /// The number after a range; -1 for no range (start below 1).
        /// </summary>
        private static int NextAfter(int start, int count)
        {
            return start < 1 ? -1 : start + count;
        }

        /// <summary>
        /// The first number of a free block of count numbers of the function; -1 for no numbers.
        /// </summary>
        private int FreeBlock(int fnc, int cen, int count)
        {
            if (count < 1)
                return -1;
            return GetNextFunctionAdresses(fnc, (byte)cen, count)[0];
        }

        /// <summary>
        /// The first relay, dimmer, motor and fan number a new output interface takes on the
        /// central unit: the number after the highest one the output interfaces there have, 1
        /// when they have none. The numbers are the same for every kind.
        /// </summary>
        public int[] GetNextOLatch(int kind, int cen)
        {
            int relay = 1;
            int dimmer = 1;
            int motor = 1;
            int fan = 1;
            foreach (OutputInterface output in ointerfaces.Values)
            {
                if (output.Address.CentralUnit != cen)
                    continue;
                foreach (int key in output.mRelays.Keys)
                    relay = Math.Max(relay, output.mRelStart + key + 1);
                foreach (int key in output.mDimmers.Keys)
                    dimmer = Math.Max(dimmer, output.mDimStart + key + 1);
                foreach (int key in output.mMotors.Keys)
                    motor = Math.Max(motor, output.mMotStart + key + 1);
                if (output.mFans.Count > 0)
                    fan = Math.Max(fan, output.mFanStart + output.mFans.Count);
            }
            return new int[] { relay, dimmer, motor, fan };
        }

        #endregion

        #region creating, moving and deleting

        /// <summary>
        /// A new input interface of the kind for the central unit, with the default function sets
        /// and name of its kind and its first numbers (GetNextILatch); it has no bus address yet,
        /// only the provisional one of no central unit its defaults were filled on.
        /// </summary>
        public InputInterface CreateInterfaceWithoutAddress(int type, CentralUnit centrale)
        {
            InputInterface inputInterface = InputInterface.CreateInputInterface(type, true);
            inputInterface.Name = inputInterface.GetInterfaceDefaultName();
            inputInterface.SetStartOffsets(new InputStartOffsets(GetNextILatch(type, false, null, centrale.Nr)));
            return inputInterface;
        }

        /// <summary>
        /// A new input interface of the kind at the first free address it can take on the central
        /// unit (no address when there is none); it is not added to the table.
        /// </summary>
        public InputInterface CreateInterface(int type, CentralUnit centrale)
        {
            InputInterface inputInterface = CreateInterfaceWithoutAddress(type, centrale);
            inputInterface.Address = inputInterface.CreateAddress(centrale, this);
            return inputInterface;
        }

        /// <summary>
        /// Moves the input interface with key oldKey to the address with key newKey: the interface
        /// moves what refers to its address (SetAddress) and is keyed by its new address. Its IP
        /// address, port and UUID stay.
        /// </summary>
        [Obsolete]
        public void ChangeAddresForInputInterface(int oldKey, int newKey)
        {
            InputInterface inputInterface = InputInterfaces[oldKey];
            BusAdres address = (BusAdres)inputInterface.Address.Clone();
            BusAdres target = new BusAdres(newKey);
            address.CentralUnit = target.CentralUnit;
            address.Autobus = target.Autobus;
            address.AutobusAddress = target.AutobusAddress;
            inputInterface.SetAddress(address, this);
            InputInterfaces.Remove(oldKey);
            InputInterfaces.Add(newKey, inputInterface);
        }

        /// <summary>
        /// Deletes the input interface with this key: what belongs to it alone (PrepareForDelete),
        /// its Servus pages, and the extra parts of its module at the addresses after it (the
        /// interfaces there that are no bus load of their own).
        /// </summary>
        public void DeleteIInterface(int key)
        {
            InputInterface inputInterface = InputInterfaces[key];
            for (int i = 1; i <= inputInterface.GetMaxExtraCount(); i++)
            {
                InputInterface extra;
                if (!InputInterfaces.TryGetValue(key + i, out extra) || extra.IsPhysicalBusLoad())
                    break;
                extra.PrepareForDelete(this);
                InputInterfaces.Remove(key + i);
            }
            inputInterface.PrepareForDelete(this);
            servussen.Remove(key);
            InputInterfaces.Remove(key);
        }

        /// <summary>
        /// Deletes the output interface with this key; the dimmer part of a TDS13610 takes its
        /// relay part at the next address with it.
        /// </summary>
        public void DeleteOInterface(int key)
        {
            OutputInterface output = ointerfaces[key];
            if (output.Kind == Interfaces.TWIN_DIMMER)
            {
                OutputInterface relayPart;
                if (ointerfaces.TryGetValue(key + 1, out relayPart) && relayPart.Kind == Interfaces.I31_DI4_DIG_OUT)
                    ointerfaces.Remove(key + 1);
            }
            ointerfaces.Remove(key);
        }

        #endregion
    }
}
