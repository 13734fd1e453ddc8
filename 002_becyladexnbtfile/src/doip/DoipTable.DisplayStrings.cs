using System.Linq;
using System.Resources;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtbase.constants;
using be.cyladex.nbtfile.exceptions;
using be.cyladex.resources.Resources;

namespace be.cyladex.nbtfile.doip
{
    /// <summary>
    /// Finding interfaces, and the texts that name devices, rooms and icons in the lists and
    /// printouts.
    /// </summary>
    public partial class DoipTable
    {
        // Function numbers of the interfaces and the rooms in function sets and lists.
        private const int FNC_INTERFACE = 100;
        private const int FNC_ROOM = 101;

        /// <summary>
        /// Resources with the names of the icons (ICON_...).
        /// </summary>
        private static readonly ResourceManager IconNames = new ResourceManager("be.cyladex.resources.Resources.ProsoftNames", typeof(ProsoftNames).Assembly);

        #region interfaces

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
        /// the top four bits; interface loads are the bus address hash code, with or without
        /// the central unit.
        /// </summary>
        public string MakeString(int fnc, int ld, int cen)
        {
            string name = null;
            string number;
            switch (fnc)
            {
                case FNC_INTERFACE:
                    // A function set gives the address without its central unit (GetHashCodeNC),
                    // the lists the whole hash code.
                    int key = (ld & ~0xFFFF) == 0 && cen > 0 ? cen << 16 | ld : ld;
                    InputInterface inputInterface = GetInputInterface(key);
                    if (inputInterface != null)
                        name = inputInterface.Name;
                    number = new BusAdres(key).ToString();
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
            string name = GetIconName(icon);
            if (name == "")
                return "";
            return name + " ";
        }

        /// <summary>
        /// The name of the room; "" for a room the table does not have.
        /// </summary>
        public string GetRoomName(int room)
        {
            if (!rooms.ContainsKey(room))
                return "";
            return rooms[room].Name;
        }

        /// <summary>
        /// The name of the icon: device, light, heating, the motor icons, mood; "" for no icon
        /// (0) or an icon without a name.
        /// </summary>
        public string GetIconName(int icon)
        {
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
            return IconNames.GetString(key) ?? "";
        }

        /// <summary>
        /// The name of the device with function kind (KindMapping: relays, dimmers), number nr on
        /// central unit cen; "" when the table has none.
        /// </summary>
        public string GetName(int kind, int nr, int cen)
        {
            return GetName(new TTAdres((byte)cen, (byte)kind, (short)nr));
        }

        /// <summary>
        /// The name of what the function set addresses; "" for nothing.
        /// </summary>
        public string GetName(TTFncSet fs)
        {
            return GetName(fs.GetTTAdres());
        }

        /// <summary>
        /// The name of the device, interface (function 100) or room (101) at the address; "" when
        /// the table has none.
        /// </summary>
        public string GetName(TTAdres adres)
        {
            switch (adres.mFnc)
            {
                case FNC_INTERFACE:
                    InputInterface inputInterface = GetInputInterface((int)(ushort)adres.mNr | adres.Centrale << 16);
                    return inputInterface == null ? "" : inputInterface.Name;
                case FNC_ROOM:
                    return GetRoomName(adres.mNr);
            }
            TTDevice device = GetDevice(adres);
            return device == null ? "" : device.Name;
        }

        private static void CheckIconRoomNeeded(bool always)
        {
            if (!always && ClsGlb.sortorder != 1 && ClsGlb.sortorder != 2)
                throw new IconRoomNotNeededException();
        }

        #endregion
    }
}
