using System.Collections.Generic;
using System.Linq;
using System.Resources;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtbase.constants;
using be.cyladex.nbtfile.exceptions;
using be.cyladex.resources.Resources;

namespace be.cyladex.nbtfile.doip
{
    /// <summary>
    /// The installation being edited: its central units, their interfaces and the devices and
    /// functions on them, the rooms and the global settings. It resolves a function address
    /// (central unit, function, load) to its device and to the text that names it.
    /// </summary>
    public class DoipTable
    {
        // Types of a central unit (CentralUnit.Type); the system of a table (mSystem) is the type
        // of its central units: 3 MICROS, 5 NANOS, 6 PICOS.
        public const int TYPE_MICROS = 3;
        public const int TYPE_MICROS_4MB = 4;
        public const int TYPE_MICROS_PLUS = 5;
        public const int TYPE_PICOS = 6;

        // Function numbers of the interfaces and the rooms in function sets and lists.
        private const int FNC_INTERFACE = 100;
        private const int FNC_ROOM = 101;

        /// <summary>
        /// Resources with the names of the icons (ICON_...).
        /// </summary>
        private static readonly ResourceManager IconNames = new ResourceManager("be.cyladex.resources.Resources.ProsoftNames", typeof(ProsoftNames).Assembly);

        public int mSystem;

        /// <summary>
        /// Central units by their number.
        /// </summary>
        public SortedList<int, CentralUnit> Centrales = new SortedList<int, CentralUnit>();

        /// <summary>
        /// Interfaces by the hash code of their bus address.
        /// </summary>
        public TTSortedList<int, InputInterface> InputInterfaces = new TTSortedList<int, InputInterface>();
        public TTSortedList<int, OutputInterface> ointerfaces = new TTSortedList<int, OutputInterface>();

        /// <summary>
        /// Sensor zones by TTSensor.GetHashCode (central &lt;&lt; 12 | number).
        /// </summary>
        public TTDeviceList<int, TTSensor> Sensors = new TTDeviceList<int, TTSensor>();

        /// <summary>
        /// Audio zones by TTAudioZone.GenerateLookUpKey (central &lt;&lt; 24 | 31 &lt;&lt; 16 | number).
        /// </summary>
        public TTDeviceList<int, TTAudioZone> audiozones = new TTDeviceList<int, TTAudioZone>();

        /// <summary>
        /// Fan coil functions by their load.
        /// </summary>
        public TTDeviceList<int, TTFanCoil> fanCoilFunctions = new TTDeviceList<int, TTFanCoil>();

        /// <summary>
        /// Rooms by their number; room 0 is the placeholder room.
        /// </summary>
        public TTSortedList<int, NBTTABLE.Room> rooms = new TTSortedList<int, NBTTABLE.Room>();

        public TTGlobalVar GlbVar = new TTGlobalVar();

        public DoipTable(int system)
        {
            mSystem = system;
        }

        #region devices

        /// <summary>
        /// Every device of the table: sensor zones, audio zones, fan coils and the motors and fans
        /// of the output interfaces.
        /// </summary>
        private IEnumerable<TTDevice> GetAllDevices()
        {
            foreach (TTSensor sensor in Sensors.Values)
                yield return sensor;
            foreach (TTAudioZone zone in audiozones.Values)
                yield return zone;
            foreach (TTFanCoil fanCoil in fanCoilFunctions.Values)
                yield return fanCoil;
            foreach (OutputInterface output in ointerfaces.Values)
            {
                foreach (TTDevice motor in output.mMotors.Values)
                    yield return motor;
                foreach (TTDevice fan in output.mFans.Values)
                    yield return fan;
            }
        }

        /// <summary>
        /// The device at the address; null when the table has none. Addresses compare as
        /// TTAdres.Equals does: a sensor load may carry its central unit, the motor functions are
        /// one address.
        /// </summary>
        public TTDevice GetDevice(TTAdres adres)
        {
            return GetAllDevices().FirstOrDefault(device => device.mAdres.Equals(adres));
        }

        public TTDevice GetDevice(byte cen, byte fnc, short nr)
        {
            return GetDevice(new TTAdres(cen, fnc, nr));
        }

        /// <summary>
        /// The device at the address, or null.
        /// </summary>
        public TTDevice TryGetDevice(byte cen, byte fnc, short nr)
        {
            return GetDevice(cen, fnc, nr);
        }

        /// <summary>
        /// The interface that has the sensor zone; null when none has it.
        /// </summary>
        public InputInterface GetInputInterface(TTSensor sensor)
        {
            int key = sensor.GetHashCode();
            return InputInterfaces.Values.FirstOrDefault(ii => ii.Sensors.ContainsKey(key));
        }

        public InputInterface GetInputInterface(BusAdres address)
        {
            return GetInputInterface(address.GetHashCode());
        }

        /// <summary>
        /// The interface with this key (bus address hash code); null when there is none.
        /// </summary>
        public InputInterface GetInputInterface(int key)
        {
            InputInterface inputInterface;
            InputInterfaces.TryGetValue(key, out inputInterface);
            return inputInterface;
        }

        #endregion

        #region display strings

        /// <summary>
        /// Function, number and name of the device, as lists and printouts show it.
        /// </summary>
        public string GetDisplayString(TTDevice device)
        {
            return GetDisplayString(device, true, true);
        }

        public string GetDisplayString(TTDevice device, bool addFunction, bool addNumber)
        {
            return device.GetDisplayString(addFunction, addNumber, this);
        }

        /// <summary>
        /// What the function set addresses; the short name of "no function" for an empty set.
        /// </summary>
        public string GetDisplayString(TTFncSet functionSet)
        {
            if (functionSet.mFnc == 0)
                return new ShortNames().FncShort[0];
            return GetDisplayString(functionSet.mCentrale, functionSet.mFnc, functionSet.Load);
        }

        /// <summary>
        /// The display string of the device at the address; without a device the function short
        /// name and MakeString.
        /// </summary>
        public string GetDisplayString(int cen, int fnc, int load)
        {
            TTDevice device = GetDevice((byte)cen, (byte)fnc, (short)load);
            if (device != null)
                return GetDisplayString(device);
            return MakeString(fnc, load, true, cen);
        }

        public string MakeString(int fnc, int ld)
        {
            return MakeString(fnc, ld, -1);
        }

        /// <summary>
        /// Number and name of what function fnc with load ld addresses: the central unit letter
        /// when the table has more than one central unit and cen is one (-1 for the functions
        /// that belong to no central unit, which the table keeps on central unit 0), the number
        /// and, when the table knows it, the name. Sensor loads may carry their central unit in
        /// the top four bits; interface loads are the bus address hash code.
        /// </summary>
        public string MakeString(int fnc, int ld, int cen)
        {
            string name = null;
            string number;
            switch (fnc)
            {
                case FNC_INTERFACE:
                    InputInterface inputInterface = GetInputInterface(ld);
                    if (inputInterface != null)
                        name = inputInterface.Name;
                    number = new BusAdres(ld).ToString();
                    break;
                case FNC_ROOM:
                    if (rooms.ContainsKey(ld))
                        name = rooms[ld].Name;
                    number = ld.ToString();
                    break;
                default:
                    if (fnc == (int)Functions.SENSOR_MOMX && (ld & 0xF000) != 0)
                    {
                        cen = (ld & 0xF000) >> 12;
                        ld &= 0xFFF;
                    }
                    TTDevice device = GetDevice((byte)(cen >= 0 ? cen : 0), (byte)fnc, (short)ld);
                    if (device != null)
                        name = device.Name;
                    number = ld.ToString();
                    break;
            }
            string str = "";
            if (cen >= 0 && Centrales.Count > 1)
            {
                string centralUnitName = CentralUnit.GetCentralUnitName(cen);
                if (centralUnitName != "")
                    str += centralUnitName + " ";
            }
            str += number;
            if (!string.IsNullOrEmpty(name))
                str += " " + name;
            return str;
        }

        /// <summary>
        /// MakeString with the function short name in front when addFunction.
        /// </summary>
        public string MakeString(int fnc, int ld, bool addFunction, int cen)
        {
            if (addFunction)
                return MakeString(fnc, ld, new ShortNames().FncShort[fnc], cen);
            return MakeString(fnc, ld, cen);
        }

        public string MakeString(int fnc, int ld, string functionName, int cen)
        {
            return functionName + " " + MakeString(fnc, ld, cen);
        }

        /// <summary>
        /// The room name followed by a space, to put in front of a device name when the lists are
        /// sorted by room or icon (ClsGlb.sortorder 1 or 2); "" for a room the table does not
        /// have. In another sort order the name is not needed, unless always: then it throws
        /// IconRoomNotNeededException.
        /// </summary>
        public string GetRoomDisplayName(int room, bool always)
        {
            CheckIconRoomNeeded(always);
            if (!rooms.ContainsKey(room))
                return "";
            return rooms[room].Name + " ";
        }

        /// <summary>
        /// The icon name followed by a space, under the same rule as GetRoomDisplayName; "" for no
        /// icon (0) or an icon without a name.
        /// </summary>
        public string GetIconDisplayName(int icon, bool always)
        {
            CheckIconRoomNeeded(always);
            string key;
            switch (icon)
            {
                case 1: key = "ICON_Device"; break;
                case 2: key = "ICON_Light"; break;
                case 3:
                case 11: key = "ICON_Heat"; break;
                case 4: key = "ICON_MotorP"; break;
                case 5: key = "ICON_MotorD"; break;
                case 6: key = "ICON_Motor"; break;
                case 7: key = "ICON_Mood"; break;
                default: return "";
            }
            string name = IconNames.GetString(key);
            if (string.IsNullOrEmpty(name))
                return "";
            return name + " ";
        }

        private static void CheckIconRoomNeeded(bool always)
        {
            if (!always && ClsGlb.sortorder != 1 && ClsGlb.sortorder != 2)
                throw new IconRoomNotNeededException();
        }

        #endregion
    }
}
