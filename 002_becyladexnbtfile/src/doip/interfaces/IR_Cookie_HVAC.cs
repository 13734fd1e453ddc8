using System.Collections.Generic;
using be.cyladex.irtable.irtable;
using be.cyladex.nbtbase.constants;
using be.cyladex.nbtfile.classes;

namespace be.cyladex.nbtfile.doip.interfaces
{
    /// <summary>
    /// IR cookie TDS14065 that drives an air conditioner or HVAC unit with the IR codes of a
    /// device of the IR database (kinds Cookie_HVAC_2 and IR_Cookie_HVAC). It has no inputs and
    /// one sensor zone, the IR sensor of the unit, which takes the unit's modes, speed count,
    /// swing and automatic speed from this interface. The device sits on output 0 of the serial
    /// table, so it goes into the IR database of the project and of the central unit. The option
    /// line carries, after the standard options, the device's brand and type and the unit's
    /// capabilities.
    /// </summary>
    public class IR_Cookie_HVAC : InputInterface
    {
        // Without other knowledge the unit heats, cools and ventilates with three speeds, but
        // does not dry and has no swing and no automatic speed (the sensor's defaults).
        public bool AllowHeating = true;
        public bool AllowCooling = true;
        public bool AllowVentilation = true;
        public bool AllowDry = false;
        public int SupportedFanSpeeds = 3;
        public bool HasSwing = false;
        public bool HasAutoSpeed = false;

        internal IR_Cookie_HVAC(int kind, bool fillDefaults)
            : base(kind, fillDefaults)
        {
        }

        protected override void InitializeCounts()
        {
            mInpCount = 0;
            mSensCount = 1;
        }

        protected override void SetStartOffsets_Internal(InputStartOffsets offsets)
        {
            SensStart = offsets.SensorStart;
        }

        public override int GetTDS()
        {
            return 14065;
        }

        /// <summary>
        /// Makes device the one device the cookie drives.
        /// </summary>
        public void SetHVAC(TTSerialDevice device)
        {
            mIRtable = new SerialTable(GetKind());
            mIRtable.mOutputs[0].mDevices.Add(device);
        }

        /// <summary>
        /// The device the cookie drives, null while there is none.
        /// </summary>
        public TTSerialDevice GetHVACDevice()
        {
            if (mIRtable == null || mIRtable.mOutputs[0].mDevices.Count == 0)
                return null;
            return mIRtable.mOutputs[0].mDevices[0];
        }

        /// <summary>
        /// "brand type" of the device, empty while there is none.
        /// </summary>
        public string GetBrandTypeString()
        {
            TTSerialDevice device = GetHVACDevice();
            if (device == null)
                return "";
            return device.mBrand + " " + device.mType;
        }

        /// <summary>
        /// The central unit sends the device's codes, so the device goes into its IR database as
        /// well.
        /// </summary>
        internal override void AddSerialDevicesToList(SortedList<string, List<string>> backupList, SortedList<string, List<string>> centralUnitList)
        {
            TTSerialDevice device = GetHVACDevice();
            if (device == null)
                return;
            AddSerialDeviceToList(device, backupList);
            AddSerialDeviceToList(device, centralUnitList);
        }

        /// <summary>
        /// The standard options, then brand;type;heating;cooling;ventilation;dry;speeds;swing;auto
        /// speed (fields 5 to 13).
        /// </summary>
        protected override string GetOptionLine()
        {
            TTSerialDevice device = GetHVACDevice();
            return base.GetOptionLine() + ";" + (device == null ? "" : device.mBrand) + ";" + (device == null ? "" : device.mType)
                + ";" + AllowHeating + ";" + AllowCooling + ";" + AllowVentilation + ";" + AllowDry
                + ";" + SupportedFanSpeeds + ";" + HasSwing + ";" + HasAutoSpeed;
        }

        /// <summary>
        /// Reads the line GetOptionLine wrote; an empty brand means no device. A line with only the
        /// standard options keeps the defaults.
        /// </summary>
        protected override void ProcessStandardOptions(string[] sets, bool fixAudioZoneLoad = false)
        {
            base.ProcessStandardOptions(sets, fixAudioZoneLoad);
            if (sets.Length > 13)
            {
                if (sets[5].Length > 0)
                    SetHVAC(new TTSerialDevice { mBrand = sets[5], mType = sets[6] });
                AllowHeating = bool.Parse(sets[7]);
                AllowCooling = bool.Parse(sets[8]);
                AllowVentilation = bool.Parse(sets[9]);
                AllowDry = bool.Parse(sets[10]);
                SupportedFanSpeeds = int.Parse(sets[11]);
                HasSwing = bool.Parse(sets[12]);
                HasAutoSpeed = bool.Parse(sets[13]);
            }
        }
    }
}
