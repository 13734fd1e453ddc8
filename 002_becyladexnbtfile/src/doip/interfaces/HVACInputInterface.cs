/*
 * Models sensor-only HVAC and related input interfaces: Kind selects how many sensor slots exist,
 * and for the Modbus kind Option holds a brand value. Options round-trip through a text line
 * starting with "o;", which GetOptionLine writes and ProcesOptionLineFromNbt reads back, with the
 * IP kinds also carrying an address and port. For the Modbus kind, GetGroupZoneBounds gives
 * per-brand group and zone ranges, GetFirstGroupNr follows its lower group bound, and
 * GetModbusTableBytes packs the assigned sensor slots into the binary table that
 * GetInterfaceDataBinary returns.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Resources;
using be.cyladex.nbtbase.constants;
using be.cyladex.nbtbase.exceptions;
using be.cyladex.nbtfile.classes;
using be.cyladex.nbtfile.doip.buttons;
using be.cyladex.print.print;
using be.cyladex.resources.Resources;

namespace be.cyladex.nbtfile.doip.interfaces
{
    public class HVACInputInterface : InputInterface
    {
        internal HVACInputInterface(int kind, bool fillDefaults)
            : base(kind, fillDefaults)
        {
        }

        protected override void InitializeCounts()
        {
            // Only sensor counts are set: 128, 50 or 64 slots for the three HVAC kinds. Other
            // kinds get no count here and the base is not called. The Modbus count of 64 matches
            // the 64-bit flag mask built in GetModbusTableBytes.
            switch (Kind)
            {
                case Interfaces.HVAC_INTERFACE:
                    mSensCount = 128;
                    break;
                case Interfaces.HVAC_INTERFACE_2: //MitsubishiInterface
                    mSensCount = 50;
                    break;
                case Interfaces.HVAC_INTERFACE_MODBUS:
                    mSensCount = 64;
                    break;
            }
        }

        protected override void SetStartOffsets_Internal(InputStartOffsets offsets)
        {
            // Only the sensor start is taken from the offsets, for every kind; no input start is
            // set.
            SensStart = offsets.SensorStart;
        }

        public override void setOptions(int temp)
        {
            // Two kinds store the option exactly as given; others defer to the base.
            switch (Kind)
            {
                case Interfaces.OUTPUT_INTERFACE_4CH:
                case Interfaces.HVAC_INTERFACE_MODBUS:
                    Option = temp;
                    break;
                default:
                    base.setOptions(temp);
                    break;
            }
        }

        public override byte getOptions()
        {
            switch (Kind)
            {
                case Interfaces.OUTPUT_INTERFACE_4CH:
                case Interfaces.HVAC_INTERFACE_MODBUS:
                    // The option is cast to a byte, so values above 255 wrap, e.g. 300 becomes 44.
                    return (byte)Option;
            }

            return base.getOptions();
        }

        protected override void ProcesOptionLineFromNbt(DoipTable table, string[] sets,
            int version, bool fixAudioZoneLoad = false)
        {
            // Reads a line in the format GetOptionLine writes, split so that sets[0] is the "o"
            // tag: "o;<option>" for two kinds, "o;<option>;<ip>;<port>" for the shade kind and
            // "o;<ip>;<port>" for the two IP HVAC kinds. int.Parse throws on a non-numeric field,
            // and a line with too few fields throws on indexing.
            switch (Kind)
            {
                case Interfaces.OUTPUT_INTERFACE_4CH:
                case Interfaces.HVAC_INTERFACE_MODBUS:
                    // Goes through setOptions, unlike the shade branch, which assigns Option
                    // directly.
                    setOptions(int.Parse(sets[1]));
                    break;
                case Interfaces.SHADE_INTERFACE:
                    Option = int.Parse(sets[1]);
                    Address.IpAddress = sets[2];
                    Address.IpPort = int.Parse(sets[3]);
                    break;
                case Interfaces.HVAC_INTERFACE:
                case Interfaces.HVAC_INTERFACE_2:
                    Address.IpAddress = sets[1];
                    Address.IpPort = int.Parse(sets[2]);
                    break;
                default:
                    base.ProcesOptionLineFromNbt(table, sets, version, fixAudioZoneLoad);
                    break;
            }
        }

        public override bool IsExternalHvacInterface()
        {
            // Includes the shade kind alongside the three HVAC kinds.
            switch (Kind)
            {
                case Interfaces.HVAC_INTERFACE:
                case Interfaces.HVAC_INTERFACE_2:
                case Interfaces.HVAC_INTERFACE_MODBUS:
                case Interfaces.SHADE_INTERFACE:
                    return true;
            }

            return false;
        }

        protected override string GetOptionLine()
        {
            switch (Kind)
            {
                case Interfaces.OUTPUT_INTERFACE_4CH:
                case Interfaces.HVAC_INTERFACE_MODBUS:
                    return "o;" + getOptions();
                case Interfaces.SHADE_INTERFACE:
                    return "o;" + Option + ";" + Address.IpAddress + ";" + Address.IpPort;
            }
            // Every kind not listed writes the address-and-port form, which
            // ProcesOptionLineFromNbt reads back as such only for the two IP HVAC kinds; other
            // kinds are read through the base.
            return "o;" + Address.IpAddress + ";" + Address.IpPort;
        }

        public override int GetFirstGroupNr()
        {
            // Group numbering starts at 1 for the Modbus kind, except for the one brand value
            // whose lower group bound in GetGroupZoneBounds is 0; non-Modbus kinds return 0.
            if (Kind != Interfaces.HVAC_INTERFACE_MODBUS) return 0;
            if (Option == (int)HVACBrand.SamsungDVM) return 0;
            return 1;
        }

        public static string GetModbusSlaveName(int type)
        {
            string prefix = "";
            switch (type)
            {
                case (int)HVACBrand.Daikin:
                    prefix = @"TDS20061DA:";
                    break;

                case (int)HVACBrand.HitachiYutaki:
                    prefix = @"TDS20061HI:";
                    break;

                case (int)HVACBrand.MitsubishiElectric:
                    prefix = @"TDS20061ME:";
                    break;

                case (int)HVACBrand.Panasonic:
                    prefix = @"TDS20061PA:";
                    break;

                case (int)HVACBrand.Sanyo:
                    prefix = @"TDS20061SY:";
                    break;

                case (int)HVACBrand.Toshiba:
                    prefix = @"TDS20061TO:";
                    break;

                case (int)HVACBrand.Gree:
                    prefix = @"TDS20062GR:";
                    break;

                case (int)HVACBrand.LG:
                    prefix = @"TDS20062LG:";
                    break;

                case (int)HVACBrand.MitsubishiHeavy:
                    prefix = @"TDS20062MH:";
                    break;

                case (int)HVACBrand.SamsungDVM:
                    prefix = @"TDS20062SS:";
                    break;

                case (int)HVACBrand.FujitsuHiarlas:
                    prefix = @"TDS20063FU:";
                    break;
            }
            // An unknown brand value leaves the prefix empty and also gets an empty brand name, so
            // the result is a single space; a known one gives its prefix with its colon, a space
            // and the brand name.
            return prefix+" "+GetHVACBrandName(type);
        }

        public string GetHVACBrandName()
        {
            // The two IP kinds have fixed names, the Modbus kind reads the brand from Option, and
            // any other kind gets an empty string.
            if (Kind == Interfaces.HVAC_INTERFACE) return "Daikin";
            if (Kind == Interfaces.HVAC_INTERFACE_2) return "Mitsubishi electric";
            if (Kind == Interfaces.HVAC_INTERFACE_MODBUS) return GetHVACBrandName(Option);
            return "";
        }

        private static string GetHVACBrandName(int brand)
        {
            // Maps a brand enum value to a display name; values not listed give an empty string.
            switch (brand)
            {
                case (int)HVACBrand.Daikin:
                    return "Daikin";
                case (int)HVACBrand.Sanyo:
                    return "Sanyo";
                case (int)HVACBrand.Toshiba:
                    return "Toshiba";
                case (int)HVACBrand.FujitsuHiarlas:
                    return "Fujitsu";
                case (int)HVACBrand.MitsubishiElectric:
                    return "Mitsubishi Electric";
                case (int)HVACBrand.MitsubishiHeavy:
                    return "Mitsubishi Heavy";
                case (int)HVACBrand.LG:
                    return "LG";
                case (int)HVACBrand.HitachiYutaki:
                    return "Hitachi";
                case (int)HVACBrand.Panasonic:
                    return "Panasonic";
                case (int)HVACBrand.Gree:
                    return "Gree";
                case (int)HVACBrand.SamsungDVM:
                    return "Samsung";
            }
            return "";
        }

        internal override bool IsPhysicalBusLoad()
        {
            // The two IP HVAC kinds never count as bus load, and the 4-channel output kind does
            // not when Option is 0; everything else defers to the base.
            switch (Kind)
            {
                case Interfaces.HVAC_INTERFACE:
                case Interfaces.HVAC_INTERFACE_2:
                    return false;
                case Interfaces.OUTPUT_INTERFACE_4CH:
                    if (Option == 0) return false;
                    break;
            }
            return base.IsPhysicalBusLoad();
        }

        public override Image GetImage(ResourceManager RsmPic)
        {
            Image pic = null;
            // Only two kinds have a picture; others get null.
            switch (Kind)
            {
                case Interfaces.OUTPUT_INTERFACE_4CH:
                    pic = (Image)RsmPic.GetObject("TDS14060");
                    break;
                case Interfaces.HVAC_INTERFACE_MODBUS:
                    pic = (Image)RsmPic.GetObject("TDS14061");
                    break;
            }
            return pic;
        }

        protected override void PrintButtons(PrintElement element, DoipTable tabel, int page)
        {
            switch (Kind)
            {
                // The 4-channel output kind prints eight sensor slots whether or not they hold a
                // sensor, so empty slots still take their blank lines.
                case Interfaces.OUTPUT_INTERFACE_4CH:
                    for (int i = 0; i < 8; i++)
                        PrintSensButton(element, i, tabel);
                    break;
                case Interfaces.HVAC_INTERFACE:
                case Interfaces.HVAC_INTERFACE_2: //MitsubishiInterface:
                case Interfaces.HVAC_INTERFACE_MODBUS:
                    // Iterates over the fixed count of sensor slots for the kind, not over the
                    // configured count of sensors, and prints the slots that hold a sensor zone.
                    for (int sens = 0; sens < mSensCount; sens++)
                    {
                        if (Sensors.ContainsValue(sens))
                            PrintSensButton(element, sens, tabel);
                    }
                    break;
            }
        }

        private void PrintSensButton(PrintElement element, int index, DoipTable tabel)
        {
            ResourceManager RsmProg = new ResourceManager(@"be.cyladex.resources.NBTRes.ProSoftRes", typeof(ProsoftNames).Assembly);
            element.AddBlankLine(6);
            if (Sensors.ContainsValue(index))
            {
                // Finds the sensor key assigned to this slot by matching the value; the first
                // matching entry wins. An unassigned slot prints only the blank lines.
                int key = Sensors.Keys[Sensors.IndexOfValue(index)];
                string zoneadres = TTSensor.getZoneAdres(key, tabel);
                element.AddData(RsmProg.GetString("IDS_Sensorzone") + " " + zoneadres + @":", tabel.Sensors[key].Name, 3, 10);

            }
            element.AddBlankLine();
        }

        protected override List<byte> GetInterfaceDataBinary(DoipTable tabel)
        {
            try
            {
                List<byte> data = null;
                // Only the Modbus kind produces binary data; every other kind returns null.
                switch (Kind)
                {
                    case Interfaces.HVAC_INTERFACE_MODBUS:
                        data = GetModbusTableBytes(tabel);
                        break;
                }
                return data;
            }
            catch (TTException e)
            {
                throw e;
            }
        }

        private List<byte> GetModbusTableBytes(DoipTable tabel)
        {
            byte[] groupZoneBounds = GetGroupZoneBounds();
            // zoneOffset takes element 0, the lower group bound, which is 0 only for the one
            // Modbus brand value that also starts group numbering at 0.
            int zoneOffset = groupZoneBounds[0];
            try
            {
                List<byte> data = new List<byte>();
                // The header is three bytes: a constant 1, the brand option byte and a byte from
                // the global settings. Then come 8 flag bytes and 128 sensor bytes, 139 bytes in
                // all.
                data.Add((byte)1);
                data.Add((byte) Option);
                data.Add(tabel.GlbVar.getVriesTempTDS());
                // Bit n set means slot n holds a sensor; the 64-bit mask covers the 64 Modbus
                // slots.
                ulong sensorFlags = 0;

                // Two bytes per slot, the system number then the external zone number, so 64 slots
                // fill 128 bytes.
                byte[] sensors = new byte[128];

                foreach (KeyValuePair<int, int> i in Sensors)
                {
                    sensorFlags = sensorFlags | ((ulong)1 << i.Value);
                    // When groups start at 0, the system number is written plus one. For example,
                    // slot 3 with system number 2 sets bit 3, sensors[6] = 3 and sensors[7] = the
                    // external zone number; with groups starting at 1, sensors[6] would be 2.
                    if (zoneOffset == 0)
                        sensors[i.Value * 2] = (byte)(tabel.Sensors[i.Key].mSystemNr + 1);
                    else
                        sensors[i.Value * 2] = (byte)(tabel.Sensors[i.Key].mSystemNr);
                    sensors[i.Value * 2 + 1] = (byte)(tabel.Sensors[i.Key].mExternalZoneNr);
                }

                byte[] flags = System.BitConverter.GetBytes(sensorFlags);
                // BitConverter follows machine byte order; on a little-endian machine the reversal
                // puts the most significant byte first, so slot 63's bit lands in the first flag
                // byte.
                Array.Reverse(flags);
                data.AddRange(flags);
                data.AddRange(sensors);
                return data;
            }
            catch (TTException)
            {
                throw new Exception("Failed to create Modbus binary");
            }
        }

        public byte[] GetGroupZoneBounds()
        {
            // Defaults are groups 1 to 247 and zones 1 to 32, kept for any kind or brand value not
            // listed below.
            byte groupA = 1;
            byte groupB = 247;

            byte zoneA = 1;
            byte zoneB = 32;

            switch (Kind)
            {
                case Interfaces.HVAC_INTERFACE_MODBUS:
                    switch (Option)
                    {
                        case (int)HVACBrand.Daikin: 
                            groupB = 4;
                            zoneA = 0;
                            zoneB = 15;
                            break;
                        case (int)HVACBrand.Gree:
                            groupB = 1;
                            zoneA = 1;
                            zoneB = 16;
                            break;

                        case (int)HVACBrand.Sanyo: 
                        case (int)HVACBrand.Toshiba: 
                        case (int)HVACBrand.FujitsuHiarlas: 
                        case (int)HVACBrand.HitachiYutaki: 
                        case (int)HVACBrand.Panasonic: 
                            groupB = 14;
                            zoneB = 99;
                            break;
                        case (int)HVACBrand.LG:
                            groupB = 1;
                            zoneB = 255;
                            zoneA = 0;
                            break;
                        case (int)HVACBrand.MitsubishiElectric:
                        case (int)HVACBrand.MitsubishiHeavy: 
                            groupB = 1;
                            zoneB = 50;
                            break;
                        case (int)HVACBrand.SamsungDVM:
                            groupA = 0;
                            groupB = 1;
                            zoneA = 0;
                            zoneB = 15;
                            break;
                    }
                    break;
                case Interfaces.HVAC_INTERFACE: //DaikinInterface:
                    groupA = 0;
                    groupB = 0;
                    zoneA = 0;
                    zoneB = 127;
                    break;
                case Interfaces.HVAC_INTERFACE_2: //MitsubishiInterface:
                    groupA = 0;
                    groupB = 0;
                    zoneA = 1;
                    zoneB = 50;
                    break;
            }
            // The order returned is group low, group high, zone low, zone high;
            // GetModbusTableBytes reads element 0.
            return new byte[] { groupA, groupB, zoneA, zoneB };
        }

        public override bool IsIPInterface()
        {
            // These three kinds are also the ones whose option line carries an IP address and
            // port.
            switch (Kind)
            {
                case Interfaces.HVAC_INTERFACE:
                case Interfaces.HVAC_INTERFACE_2:
                case Interfaces.SHADE_INTERFACE:
                    return true;
            }
            return false;
        }

        public override List<ConfigurableInputFunctions> ConfigurableFunctionsForInput(int inputNr, DefForm inputType)
        {
            // Every input offers only the sensor function group.
            return new List<ConfigurableInputFunctions>()
            {
                ConfigurableInputFunctions.SENSOR_GRP,
            };
        }

        public override int GetTDS()
        {
            // The two IP HVAC kinds and the shade kind share one code; other kinds give 0.
            switch (Kind)
            {
                case Interfaces.HVAC_INTERFACE_MODBUS:
                    return 14061;
                case Interfaces.HVAC_INTERFACE:
                case Interfaces.HVAC_INTERFACE_2:
                case Interfaces.SHADE_INTERFACE:
                    return 15200;
            }

            return 0;
        }

        protected override string GetInterfaceDefaultName(ResourceManager RsmInt)
        {
            // Only this one kind overrides the default name; the rest use the base.
            if (Kind == Interfaces.HVAC_INTERFACE_2)
                return RsmInt.GetString("TDS15200Mitsubishi");
            return base.GetInterfaceDefaultName(RsmInt);
        }
    }
}
