using System;
using System.Collections.Generic;
using System.Linq;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtbase.constants;
using be.cyladex.nbtbase.exceptions;
using be.cyladex.nbtfile.doip.motors;

namespace be.cyladex.nbtfile.doip
{
    /// <summary>
    /// The devices of the table: finding them by address, button or function list, the lists of
    /// the functions, deleting functions and handing out free function numbers.
    /// </summary>
    public partial class DoipTable
    {
        /// <summary>
        /// Highest number of a function: the screen and panel tables carry the number in 12 bits
        /// beside the central unit.
        /// </summary>
        public const int MAX_FUNCTION_NUMBER = 0xFFF;

        // Function numbers of the devices the function lists do not name.
        private const int FNC_MOTOR_FUNCTION = 6;
        private const int FNC_CALCULATION = 23;
        private const int FNC_VIDEO_DOOR_PHONE = 218;

        #region devices

        /// <summary>
        /// The relays, dimmers and motors of the output interfaces.
        /// </summary>
        private IEnumerable<TTOutput> GetAllOutputs()
        {
            foreach (OutputInterface output in ointerfaces.Values)
            {
                foreach (TTRelay relay in output.mRelays.Values)
                    yield return relay;
                foreach (TTDimmer dimmer in output.mDimmers.Values)
                    yield return dimmer;
                foreach (TTMotor motor in output.mMotors.Values)
                    yield return motor;
            }
        }

        /// <summary>
        /// The devices of function fnc: the outputs, zones and sources of the interfaces and the
        /// functions of the table; nothing for a function the table keeps no devices of.
        /// </summary>
        private IEnumerable<TTDevice> GetDevicesOfFunction(int fnc)
        {
            switch (fnc)
            {
                case (int)Functions.RELAY:
                case (int)Functions.DIMMER:
                    return GetAllOutputs().Where(output => output.Fnc == fnc).Cast<TTDevice>();
                case FNC_MOTOR_FUNCTION:
                case (int)Functions.MOTOR:
                    // The motors of the interfaces and the motor functions share the motor
                    // address (TTAdres.IsMotorFunction).
                    return GetAllOutputs().OfType<TTMotor>().Cast<TTDevice>().Concat(motorfncs.Values.Cast<TTDevice>());
                case (int)Functions.SENSOR_MOMX:
                    return Sensors.Values.Cast<TTDevice>();
                case (int)Functions.AV_ZONE:
                    return audiozones.Values.Cast<TTDevice>();
                case (int)Functions.AV_SOURCE:
                    return Audsources.Values.Cast<TTDevice>();
                case (int)Functions.AV_OTHER:
                    return otherdevices.Values.Cast<TTDevice>();
                case (int)Functions.FUNC_CLOCK:
                    return clocks.Values.Cast<TTDevice>();
                case FNC_VIDEO_DOOR_PHONE:
                    return videoDoorPhones.Values.Cast<TTDevice>();
            }
            IEnumerable<TTDevice> functions = GetFunctionValues(fnc);
            if (functions != null)
                return functions;
            return new TTDevice[0];
        }

        /// <summary>
        /// Every device of the table.
        /// </summary>
        private IEnumerable<TTDevice> GetAllDevices()
        {
            foreach (TTOutput output in GetAllOutputs())
                yield return output;
            foreach (int fnc in new int[] { (int)Functions.SENSOR_MOMX, (int)Functions.AV_ZONE, (int)Functions.AV_SOURCE, (int)Functions.AV_OTHER, (int)Functions.FUNC_CLOCK, FNC_VIDEO_DOOR_PHONE })
            {
                foreach (TTDevice device in GetDevicesOfFunction(fnc))
                    yield return device;
            }
            foreach (int fnc in FUNCTION_LISTS)
            {
                foreach (TTDevice device in GetFunctionValues(fnc))
                    yield return device;
            }
        }

        /// <summary>
        /// The device at the address; null when the table has none. Addresses compare as
        /// TTAdres.Equals does: a sensor number may carry its central unit, the motor functions
        /// are one address.
        /// </summary>
        public TTDevice GetDevice(TTAdres adres)
        {
            TTDevice device = GetDevicesOfFunction(adres.mFnc).FirstOrDefault(d => d.mAdres.Equals(adres));
            if (device != null)
                return device;
            return GetAllDevices().FirstOrDefault(d => d.mAdres.Equals(adres));
        }

        public TTDevice GetDevice(byte cen, byte fnc, short nr)
        {
            return GetDevice(new TTAdres(cen, fnc, nr));
        }

        /// <summary>
        /// The device of central unit cen, function fnc and number nr, or null.
        /// </summary>
        public TTDevice TryGetDevice(int cen, int fnc, int nr)
        {
            return GetDevice((byte)cen, (byte)fnc, (short)nr);
        }

        /// <summary>
        /// The device at the address when it is one the screens show; null otherwise.
        /// </summary>
        public TTScreenDevice GetScreenDevice(TTAdres adres)
        {
            return GetDevice(adres) as TTScreenDevice;
        }

        /// <summary>
        /// The relay (function 1), dimmer (2) or motor (6) with this number on the central unit;
        /// null when there is none.
        /// </summary>
        public TTOutput getBusOutput(int fnc, short load, byte cen)
        {
            return GetAllOutputs().FirstOrDefault(o => o.Fnc == fnc && o.Load == load && o.Centrale == cen);
        }

        /// <summary>
        /// The relays, dimmers and motors that are in use (they have a name), for the screens:
        /// the relays that belong to a dimmer channel (option) or to a fan interface are left out,
        /// as in the lists.
        /// </summary>
        public List<TTScreenDevice> getBusOutputs()
        {
            List<TTScreenDevice> outputs = new List<TTScreenDevice>();
            foreach (OutputInterface output in ointerfaces.Values)
            {
                foreach (TTRelay relay in output.mRelays.Values)
                {
                    if (relay.Name != "" && !relay.Option && !output.IsSpecialRelayInterface())
                        outputs.Add(relay);
                }
                foreach (TTDimmer dimmer in output.mDimmers.Values)
                {
                    if (dimmer.Name != "")
                        outputs.Add(dimmer);
                }
                foreach (TTMotor motor in output.mMotors.Values)
                {
                    if (motor.Name != "")
                        outputs.Add(motor);
                }
            }
            return outputs;
        }

        /// <summary>
        /// The function set a button runs: its short function, or its long one when the short one
        /// is empty; null for no button.
        /// </summary>
        private static TTFncSet GetFunctionSetForButton(TTButton button)
        {
            if (button == null)
                return null;
            if (button.getSFncSet() != null && button.getSFncSet().mFnc != 0)
                return button.getSFncSet();
            return button.getLFncSet();
        }

        /// <summary>
        /// The device the button switches; null when it switches none.
        /// </summary>
        public TTDevice GetDeviceForButton(TTButton button)
        {
            TTFncSet fs = GetFunctionSetForButton(button);
            if (fs == null || fs.mFnc == 0)
                return null;
            return GetDevice(fs.GetTTAdres());
        }

        /// <summary>
        /// The action the button gives its device; 0 when it switches none.
        /// </summary>
        public byte GetActionForButton(TTButton button)
        {
            TTFncSet fs = GetFunctionSetForButton(button);
            return fs == null ? (byte)0 : fs.Act;
        }

        /// <summary>
        /// The level the button gives its device; 0 when it switches none.
        /// </summary>
        public byte GetLevelForButton(TTButton button)
        {
            TTFncSet fs = GetFunctionSetForButton(button);
            return fs == null ? (byte)0 : fs.Lvl;
        }

        /// <summary>
        /// The OLED icon category of the device the function set addresses, from its icon:
        /// devices 1, lights 2, temperature 3, motors 6, moods 7, audio 9; 0 when the device shows
        /// no icon, which lets the function choose the image.
        /// </summary>
        public int GetOledIcon(TTFncSet fs)
        {
            TTScreenDevice device = GetDevice(fs.GetTTAdres()) as TTScreenDevice;
            if (device == null)
                return 0;
            switch (device.Icon)
            {
                case 1: return 1;
                case 2: return 2;
                case 3:
                case 11: return 3;
                case 4:
                case 5:
                case 6:
                case 8: return 6;
                case 7: return 7;
                case 9: return 9;
                default: return 0;
            }
        }

        /// <summary>
        /// The interface with the relay of this number on the central unit; null when there is
        /// none.
        /// </summary>
        public OutputInterface GetInterfaceFromRelay(short load, byte cen)
        {
            return ointerfaces.Values.FirstOrDefault(o => o.Address.CentralUnit == cen && o.mRelays.Values.Any(r => r.Load == load));
        }

        public BusAdres GetBusaddrFromRelais(int nr, int cen)
        {
            OutputInterface output = ointerfaces.Values.FirstOrDefault(o => o.Address.CentralUnit == cen && o.mRelays.Keys.Any(k => o.mRelStart + k == nr));
            return output == null ? null : output.Address;
        }

        public BusAdres GetBusaddrFromDimmer(int nr, int cen)
        {
            OutputInterface output = ointerfaces.Values.FirstOrDefault(o => o.Address.CentralUnit == cen && o.mDimmers.Keys.Any(k => o.mDimStart + k == nr));
            return output == null ? null : output.Address;
        }

        public BusAdres GetBusaddrFromMotor(int nr, int cen)
        {
            OutputInterface output = ointerfaces.Values.FirstOrDefault(o => o.Address.CentralUnit == cen && o.mMotors.Keys.Any(k => o.mMotStart + k == nr));
            return output == null ? null : output.Address;
        }

        /// <summary>
        /// The fan interface that carries the fan function (ceiling fan or fan coil) with this
        /// key; null when no interface carries it.
        /// </summary>
        public OutputInterface GetInterfaceFromMultiSpeedFan(int key, Functions fnc)
        {
            return ointerfaces.Values.FirstOrDefault(o => o.mFans.ContainsKey(key) && o.mFans[key].Fnc == (byte)fnc);
        }

        public BusAdres GetBusAddressFromMultiSpeedFan(int key, Functions fnc)
        {
            OutputInterface output = GetInterfaceFromMultiSpeedFan(key, fnc);
            return output == null ? null : output.Address;
        }

        /// <summary>
        /// Highest relay number in use.
        /// </summary>
        public int GetMaxRelais()
        {
            int max = 0;
            foreach (OutputInterface output in ointerfaces.Values)
                foreach (int key in output.mRelays.Keys)
                    max = Math.Max(max, output.mRelStart + key);
            return max;
        }

        /// <summary>
        /// Highest dimmer number in use.
        /// </summary>
        public int GetMaxDimmer()
        {
            int max = 0;
            foreach (OutputInterface output in ointerfaces.Values)
                foreach (int key in output.mDimmers.Keys)
                    max = Math.Max(max, output.mDimStart + key);
            return max;
        }

        #endregion

        #region function lists

        /// <summary>
        /// The functions the table keeps in lists of their own, by function number.
        /// </summary>
        private static readonly int[] FUNCTION_LISTS = new int[] { 3, 4, 5, FNC_MOTOR_FUNCTION, 7, 8, 9, 10, 11, 12, 13, 15, 19, 22, FNC_CALCULATION, 25, 26, 54, 60, 118, 217, 220 };

        /// <summary>
        /// The functions of the list of function fnc; null when the table keeps no list for it.
        /// </summary>
        private IEnumerable<TTDevice> GetFunctionValues(int fnc)
        {
            switch (fnc)
            {
                case 3: return procesfncs.Values.Cast<TTDevice>();
                case 4: return ifelsefncs.Values.Cast<TTDevice>();
                case 5: return timedfncs.Values.Cast<TTDevice>();
                case FNC_MOTOR_FUNCTION: return motorfncs.Values.Cast<TTDevice>();
                case 7: return fanfncs.Values.Cast<TTDevice>();
                case 8: return localmoods.Values.Cast<TTDevice>();
                case 9: return timedlmoods.Values.Cast<TTDevice>();
                case 10: return generalmoods.Values.Cast<TTDevice>();
                case 11: return transfncs.Values.Cast<TTDevice>();
                case 12: return motionDetectors.Values.Cast<TTDevice>();
                case 13: return dimmerGroups.Values.Cast<TTDevice>();
                case 15: return flags.Values.Cast<TTDevice>();
                case 19: return ventfncs.Values.Cast<TTDevice>();
                case 22: return fanCoilFunctions.Values.Cast<TTDevice>();
                case FNC_CALCULATION: return calculations.Values.Cast<TTDevice>();
                case 25: return clcFunctions.Values.Cast<TTDevice>();
                case 26: return daylightCurves.Values.Cast<TTDevice>();
                case 54: return messages.Values.Cast<TTDevice>();
                case 60: return conditions.Values.Cast<TTDevice>();
                case 118: return stepfuncties.Values.Cast<TTDevice>();
                case 217: return rgbDimmers.Values.Cast<TTDevice>();
                case 220: return tcDimmers.Values.Cast<TTDevice>();
            }
            return null;
        }

        /// <summary>
        /// The list of function fnc with its keys; null when the table keeps no list for it.
        /// </summary>
        private System.Collections.IDictionary GetFunctionDictionary(int fnc)
        {
            switch (fnc)
            {
                case 3: return procesfncs;
                case 4: return ifelsefncs;
                case 5: return timedfncs;
                case FNC_MOTOR_FUNCTION: return motorfncs;
                case 7: return fanfncs;
                case 8: return localmoods;
                case 9: return timedlmoods;
                case 10: return generalmoods;
                case 11: return transfncs;
                case 12: return motionDetectors;
                case 13: return dimmerGroups;
                case 15: return flags;
                case 19: return ventfncs;
                case 20: return Sensors;
                case 22: return fanCoilFunctions;
                case FNC_CALCULATION: return calculations;
                case 25: return clcFunctions;
                case 26: return daylightCurves;
                case 31: return audiozones;
                case 54: return messages;
                case 60: return conditions;
                case (int)Functions.FUNC_CLOCK: return clocks;
                case 118: return stepfuncties;
                case 119: return Audsources;
                case 129: return otherdevices;
                case 217: return rgbDimmers;
                case 220: return tcDimmers;
                case FNC_VIDEO_DOOR_PHONE: return videoDoorPhones;
            }
            return null;
        }

        /// <summary>
        /// The functions of function number fnc with the keys of their list, in a list of their
        /// own. Throws NotSupportedException for a function the table keeps no list for.
        /// </summary>
        public TTDeviceList<int, TTDevice> GetFunctionList(byte fnc)
        {
            System.Collections.IDictionary list = GetFunctionDictionary(fnc);
            if (list == null)
                throw new NotSupportedException("The table keeps no list of function " + fnc);
            TTDeviceList<int, TTDevice> devices = new TTDeviceList<int, TTDevice>(list.Count);
            foreach (System.Collections.DictionaryEntry entry in list)
                devices.Add((int)entry.Key, (TTDevice)entry.Value);
            return devices;
        }

        /// <summary>
        /// The function of function number fnc under key in its list; null when there is none.
        /// </summary>
        public TTDevice GetFunctionWithNumber(Functions fnc, int key)
        {
            System.Collections.IDictionary list = GetFunctionDictionary((int)fnc);
            if (list == null || !list.Contains(key))
                return null;
            return (TTDevice)list[key];
        }

        /// <summary>
        /// Takes the function with key out of the list of function number fnc; a local mood takes
        /// its dimmer group with it. False when the table has no such function.
        /// </summary>
        public bool DeleteFunction(int fnc, int key)
        {
            switch (fnc)
            {
                case 3: return procesfncs.Remove(key);
                case 4: return ifelsefncs.Remove(key);
                case 5: return timedfncs.Remove(key);
                case FNC_MOTOR_FUNCTION: return motorfncs.Remove(key);
                case 7: return fanfncs.Remove(key);
                case 8:
                    if (!localmoods.Remove(key))
                        return false;
                    DeleteDimmableGroup(key);
                    return true;
                case 9: return timedlmoods.Remove(key);
                case 10: return generalmoods.Remove(key);
                case 11: return transfncs.Remove(key);
                case 12: return motionDetectors.Remove(key);
                case 13: return dimmerGroups.Remove(key);
                case 15: return flags.Remove(key);
                case 19: return ventfncs.Remove(key);
                case 22: return fanCoilFunctions.Remove(key);
                case FNC_CALCULATION: return calculations.Remove(key);
                case 25: return clcFunctions.Remove(key);
                case 26: return daylightCurves.Remove(key);
                case 54: return messages.Remove(key);
                case 60: return conditions.Remove(key);
                case 118: return stepfuncties.Remove(key);
                case 217: return rgbDimmers.Remove(key);
                case 220: return tcDimmers.Remove(key);
            }
            return false;
        }

        /// <summary>
        /// Makes the dimmer group of the dimmable local mood with this number again: the mood's
        /// name, room and icon, its dimmer outputs, and the groups of the dimmable local moods it
        /// runs as sub-groups.
        /// </summary>
        public void UpdateDimmableGroup(int nr)
        {
            TTLocalMood mood = localmoods[nr];
            TTDimGroup group = new TTDimGroup(mood.Name, (short)nr, mood.Room, mood.Icon);
            foreach (TTFncSet fs in mood.mOutput)
            {
                if (fs == null)
                    continue;
                if (fs.mFnc == (byte)Functions.DIMMER)
                    group.Dimmers.Add(fs);
                else if (fs.mFnc == 8 && fs.Load != nr && localmoods.ContainsKey(fs.Load) && localmoods[fs.Load].Dimmable && dimmerGroups.ContainsKey(fs.Load))
                    group.SubDimGroups[fs.Load] = dimmerGroups[fs.Load];
            }
            dimmerGroups[nr] = group;
        }

        /// <summary>
        /// Takes the dimmer group of the local mood with this number out of the table and out of
        /// the groups that hold it.
        /// </summary>
        public void DeleteDimmableGroup(int key)
        {
            dimmerGroups.Remove(key);
            foreach (TTDimGroup group in dimmerGroups.Values)
                group.SubDimGroups.Remove(key);
        }

        /// <summary>
        /// A new IP camera / video door phone under the next free number; the caller adds it.
        /// </summary>
        public TTVideoDoorPhone CreateIPCamera()
        {
            short nr = GetNextFunctionAdress(FNC_VIDEO_DOOR_PHONE, 0, false);
            return new TTVideoDoorPhone("Camera " + nr, nr);
        }

        #endregion

        #region free numbers

        /// <summary>
        /// The numbers function fnc uses on the central unit: those of its devices there (and of
        /// the functions that belong to no central unit), and for the inputs, sensor zones, audio
        /// zones, sources and other AV devices also the ranges the input interfaces on the central
        /// unit keep for theirs.
        /// </summary>
        private HashSet<int> GetUsedNumbers(int fnc, int cen)
        {
            HashSet<int> used = new HashSet<int>();
            foreach (TTDevice device in GetDevicesOfFunction(fnc))
            {
                if (device.Centrale == cen || device.Centrale == 0)
                    used.Add(device.Load & MAX_FUNCTION_NUMBER);
            }
            foreach (InputInterface input in InputInterfaces.Values)
            {
                if (input.Address == null || input.Address.CentralUnit != cen)
                    continue;
                switch (fnc)
                {
                    case (int)Functions.BUTTON:
                        AddRange(used, input.mInpStart, input.TotalInputCount);
                        break;
                    case (int)Functions.SENSOR_MOMX:
                        AddRange(used, input.SensStart, input.TotalSensorZoneCount);
                        break;
                    case (int)Functions.AV_ZONE:
                        AddRange(used, input.AudZoneStart, input.TotalAudioZoneCount);
                        break;
                    case (int)Functions.AV_SOURCE:
                        AddRange(used, input.AudSourceStart, input.mAudSourceCount);
                        break;
                    case (int)Functions.AV_OTHER:
                        AddRange(used, input.OtherDeviceStart, input.mOtherCount);
                        break;
                }
            }
            return used;
        }

        /// <summary>
        /// A range starting below 1 is no range: none is kept.
        /// </summary>
        private static void AddRange(HashSet<int> used, int start, int count)
        {
            if (start < 1)
                return;
            for (int i = 0; i < count; i++)
                used.Add(start + i);
        }

        /// <summary>
        /// The first free block of count consecutive numbers in 1..MAX_FUNCTION_NUMBER; -1 when
        /// there is none.
        /// </summary>
        private static int GetFirstFreeBlock(HashSet<int> used, int count)
        {
            for (int start = 1; start + count - 1 <= MAX_FUNCTION_NUMBER; start++)
            {
                bool free = true;
                for (int i = 0; i < count && free; i++)
                {
                    if (used.Contains(start + i))
                    {
                        free = false;
                        start += i;
                    }
                }
                if (free)
                    return start;
            }
            return -1;
        }

        /// <summary>
        /// The numbers of the first block of count consecutive free numbers of function fnc on the
        /// central unit (one number when count is below 1). When there is no such block the
        /// numbers are -1 when failWithMinus1, else a TTException is thrown.
        /// </summary>
        public short[] GetNextFunctionAdresses(int fnc, byte cen, int count, bool failWithMinus1 = false)
        {
            int size = Math.Max(count, 1);
            int start = GetFirstFreeBlock(GetUsedNumbers(fnc, cen), size);
            if (start == -1 && !failWithMinus1)
                throw new TTException("No " + size + " free numbers of function " + fnc + " on central unit " + cen);
            short[] numbers = new short[size];
            for (int i = 0; i < size; i++)
                numbers[i] = (short)(start == -1 ? -1 : start + i);
            return numbers;
        }

        /// <summary>
        /// The first free number of function fnc on the central unit; -1 when there is none.
        /// </summary>
        public short GetNextFunctionAdress(int fnc, int cen)
        {
            return GetNextFunctionAdress(fnc, cen, true);
        }

        /// <summary>
        /// The first free number of function fnc on the central unit; when there is none -1 when
        /// failWithMinus1, else a TTException is thrown.
        /// </summary>
        public short GetNextFunctionAdress(int fnc, int cen, bool failWithMinus1)
        {
            return GetNextFunctionAdresses(fnc, (byte)cen, 1, failWithMinus1)[0];
        }

        /// <summary>
        /// The first free room number; -1 when every number is taken.
        /// </summary>
        public int RoomFree()
        {
            for (int room = 1; room <= MAX_FUNCTION_NUMBER; room++)
            {
                if (!rooms.ContainsKey(room))
                    return room;
            }
            return -1;
        }

        /// <summary>
        /// True when the audio zones of the list leave a number free on the central unit.
        /// </summary>
        public bool AudioFree(CentralUnit cen, TTDeviceList<int, TTAudioZone> zones)
        {
            return zones.Values.Count(zone => zone.Centrale == cen.Nr) < MAX_FUNCTION_NUMBER;
        }

        /// <summary>
        /// True when the sensor zones of the list leave a number free on the central unit.
        /// </summary>
        public bool SensorFree(CentralUnit cen, TTDeviceList<int, TTSensor> sensors)
        {
            return sensors.Values.Count(sensor => sensor.Centrale == cen.Nr) < MAX_FUNCTION_NUMBER;
        }

        #endregion
    }
}
