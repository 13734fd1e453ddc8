/*
 * Models one configured sensor input, such as a temperature, humidity, light, analog,
 * pulse-counter or external climate-zone sensor, chosen by the numeric type code in mType. It
 * converts the sensor's presets between user units and the byte or short values stored in the file
 * and shown on screens. The type code drives most members: it decides which stored flags count,
 * how presets are encoded and how raw readings are formatted. Heating and cooling control live in
 * parallel two-element arrays, index 0 for heating and 1 for cooling, each holding a function
 * number and up to three loads. WriteToNbt writes these as "o;", "c;" and function-set lines, and
 * ReadFncSetFromNbt reads them back, so the type must be set before either runs. Print,
 * GetScreenOptionShort and InitPresetUpDownControl present the same data on paper, in screen
 * options and in an up-down picker.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;
using System.Drawing;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtbase.constants;
using be.cyladex.resources.Resources;
using be.cyladex.print.print;
using be.cyladex.nbtfile.exceptions;
using be.cyladex.nbtfile.doip.interfaces;
using be.cyladex.nbtfile.classes;
using be.cyladex.nbtfile;

namespace be.cyladex.nbtfile.doip
{
    /*
     * De pulsecountfactor wordt niet gebruikt.  In de plaats werd PulsesPerTotalUnit gebruikt. Doordat
     * de user zelf de hoeveelheid pulsen kon opgeven, aan dewelke een totaleenheid overeenkomt.
     */
    public class TTSensor : TTMultiRoomScreenDevice, ICloneable, IPrintable
    {
        /// <summary>
        /// Upper limit for temperature presets of types 1 and 105, since GetSensPresetMax returns
        /// it; the SensMaxTemp setter keeps it within 20..40.
        /// </summary>
        private float mSensMaxTemp = 30.0f;  //"Max sensor limit"
        /// <summary>
        /// Cooling night preset in degrees; GetCoolingNightShort always encodes it on the
        /// temperature scale, whatever the type.
        /// </summary>
        private float mCoolNight = 30;  // night cooling
        /// <summary>
        /// Numeric sensor type code. Set it through SetType so the icon follows it; almost every
        /// member below reads it to pick a behavior.
        /// </summary>
        private int mType = 0;
        /// <summary>
        /// For analog types 7 and 102 this also picks the step count: 1023 for 0 and 1, 880 for 2,
        /// and 704 for 3, where raw values are offset by 176.
        /// </summary>
        public int mSignalType = 1;    // 0 is 1024, 1 is 0-5V, 2 is 0-4.4V, 3 is 0-3.5V
        public string mUnit = "";
        public string mRTUnit = "";
        /// <summary>
        /// Lower end of the analog scale for types 7 and 102; for pulse counters the same field
        /// holds PulseCountPerTotalUnit.
        /// </summary>
        public float mMinimum = 0.0f;
        /// <summary>
        /// Upper end of the analog scale; for pulse counters the same field holds
        /// RTUnitsPerTotalUnit.
        /// </summary>
        public float mMaximum = 100.0f;
        /// <summary>
        /// Decimal places used when formatting analog and pulse readings and when rounding picker
        /// labels.
        /// </summary>
        public int mDecimals = 0;         //pulsedecimals
        /// <summary>
        /// External zone number for climate sensors; for pulse counters the same field holds
        /// TimeBase.
        /// </summary>
        public int mExternalZoneNr = 0;
        /// <summary>
        /// System or group number for external sensors; for pulse counters, a value above zero
        /// means ShowRealTime.
        /// </summary>
        public int mSystemNr = 0;
        private float mDay = 0;
        public float mNight = 0;
        private float mStandby = 0;
        private float mCompensation = 0;
        /// <summary>
        /// Function number per side, index 0 for heating and 1 for cooling. The code treats 22 as
        /// fan coil, 2 as analog control, 56 and 57 as three-speed, and 0 as none.
        /// </summary>
        private int[] mFnc = null;
        /// <summary>
        /// First load per side: the on/off relay, the low speed, or the fan coil line number when
        /// the function is 22.
        /// </summary>
        private int[] mLd1 = null;
        /// <summary>
        /// Second load per side: the analog output for function 2, or the medium speed for
        /// functions 56 and 57.
        /// </summary>
        private int[] mLd2 = null;
        /// <summary>
        /// Third load per side: the high speed for functions 56 and 57.
        /// </summary>
        private int[] mLd3 = null;
        private int mChartIndex = 0;
        /// <summary>
        /// WriteTempSensorFunctionSet reads both system types through Value, so they must be
        /// non-null before a type 1 or 105 sensor is saved.
        /// </summary>
        private CoolingSystemType mCoolingSystemType = null;
        private HeatingSystemType mHeatingSystemType = null;

        /// <summary>
        /// Written together with HeatingSystemType on the "c;h;" line for types 1 and 105.
        /// </summary>
        private bool mUseDefaultHeatingType = true;
        public bool UseDefaultHeatingType
        {
            get { return mUseDefaultHeatingType; }
            set
            {
                if (mUseDefaultHeatingType == value)
                    return;
                mUseDefaultHeatingType = value;
                OnPropertyChanged("UseDefaultHeatingType");
            }
        }


        /// <summary>
        /// Written together with CoolingSystemType on the "c;k;" line; change notification uses the
        /// property name exactly as spelled.
        /// </summary>
        private bool mUseDefaultCoolingType = true;
        public bool UseDeafultCoolingType
        {
            get { return mUseDefaultCoolingType; }
            set
            {
                if (mUseDefaultCoolingType == value)
                    return;
                mUseDefaultCoolingType = value;
                OnPropertyChanged("UseDeafultCoolingType");
            }
        }

        /// <summary>
        /// The printed overview gives each sensor one page.
        /// </summary>
        public int RequiredPages { get { return 1; } }

        public float SensMaxTemp
        {
            get { return mSensMaxTemp; }
            set
            {
                if (mSensMaxTemp == value)
                    return;

                // Clamps rather than rejects: 45 is stored as 40 and 15 as 20. SetSensMaxTemp and
                // Clone also go through this setter.
                if (value < 20)
                    mSensMaxTemp = 20;
                else if (value > 40)
                    mSensMaxTemp = 40;
                else
                    mSensMaxTemp = value;
                OnPropertyChanged("SensMaxTemp");
            }
        }

        public CoolingSystemType CoolingSystemType
        {
            get { return mCoolingSystemType; }
            set
            {
                if (mCoolingSystemType == value)
                    return;
                mCoolingSystemType = value;
                OnPropertyChanged("CoolingSystemType");
            }
        }
        public HeatingSystemType HeatingSystemType
        {
            get { return mHeatingSystemType; }
            set
            {
                if (mHeatingSystemType == value)
                    return;
                mHeatingSystemType = value;
                OnPropertyChanged("HeatingSystemType");
            }
        }

        /// <summary>
        /// Values outside 0..100 reset to 0 instead of clamping, and no change notification is
        /// raised. Any nonzero index makes ShowChart return true.
        /// </summary>
        public int ChartIndex
        {
            get { return mChartIndex; }
            set
            {
                if (value < 0 || value > 100)
                    mChartIndex = 0;
                else
                    mChartIndex = value;
            }
        }

        private int mStepSize = 5;
        public int StepSize
        {
            get
            {
                // The stored step counts only for types 104 and 101. Type 106 is fixed at 10,
                // other temperature types at 5, and all others at 1. InitPresetUpDownControl reads
                // the step in tenths of a degree, so 5 means 0.5 degrees.
                if (mType == 104 || mType == 101)
                    return mStepSize;
                else if (mType == 106)
                    return 10;
                else if (IsTemperatureSensor())
                    return 5;
                else
                    return 1;
            }
            set { mStepSize = value; }
        }

        private int mSpeedCount = 0;
        public int SpeedCount
        {
            get
            {
                // A sensor that is not a temperature type, or has no control, reports zero speeds.
                if (!IsTemperatureSensor() || !IsControlled())
                    return 0;
                else if (IsCyladexTemperatureSensor())
                {
                    // For types 1 and 105 the count comes from the outputs. A fan coil on either
                    // side uses the stored count copied from the fan coil, a three-speed function
                    // gives 3, and any other function gives 1.
                    if (mFnc[0] == 22 || mFnc[1] == 22)   //  fan coil function
                        return mSpeedCount;
                    else if (mFnc[0] == 56 || mFnc[0] == 57 || mFnc[1] == 56 || mFnc[1] == 57)  //  speed function
                        return 3;
                    return 1;
                }
                else
                {
                    // For the other temperature types, type 6 always has one speed. The rest use
                    // the stored count set by SetIrCookieLd, SetFanCoilLd, UpdateOutput or the
                    // setter.
                    switch (mType)
                    {
                        case 6: return 1;
                        default: return mSpeedCount;
                    }
                }
            }
            set { mSpeedCount = value; }
        }

        public bool HasMeasuredValue
        {
            get
            {
                // Only type 106 reports no measured value.
                if (mType == 106)
                    return false;
                else
                    return true;
            }
        }

        public bool HasAutoSpeed
        {
            get
            {
                // Auto speed needs at least two speeds. After that, IR_SENSOR types depend on
                // mExternalAutoSpeed and every other type supports it.
                if (SpeedCount == 0 || SpeedCount == 1)
                    return false;
                else
                {
                    Sensors sensType = (Sensors)mType;
                    switch (sensType)
                    {
                        case Sensors.IR_SENSOR: return mExternalAutoSpeed;
                    }
                    return true;
                }
            }
        }

        private bool mHasSwing = false;
        public bool HasSwing
        {
            get
            {
                // IP_SENSOR types always swing, IR_SENSOR types use the stored flag, and the rest
                // never do. The setter stores the flag whatever the type.
                switch ((Sensors)mType)
                {
                    case Sensors.IP_SENSOR: return true;
                    case Sensors.IR_SENSOR: return mHasSwing;
                    default: return false;
                }
            }
            set { mHasSwing = value; }
        }

        /// <summary>
        /// Auto speed reported by the external unit. It is written to the file for types 101, 104
        /// and 106 and read by HasAutoSpeed.
        /// </summary>
        public bool mExternalAutoSpeed = false;
        public bool mExternalAutoMode = false;
        private bool mAllowHeating = true;
        private bool mAllowCooling = true;
        private bool mAllowVentilation = true;
        private bool mAllowDry = true;
        public bool AllowDry
        {
            get
            {
                // The stored flag counts only for types 101, 104 and 106; every other type never
                // offers dry mode.
                switch (mType)
                {
                    case 101: //IP
                    case 104: //HVAC
                        return mAllowDry;
                    case 106: // IR_COOKIE
                        return mAllowDry;
                    default: return false;
                }
            }
            set { mAllowDry = value; }
        }
        public bool AllowVentilation
        {
            get
            {
                // Type 6 always allows ventilation. Types 1 and 105 allow it only when a fan coil
                // drives either side, and then the stored flag decides.
                switch (mType)
                {
                    case 101: //IP
                    case 104:
                        return mAllowVentilation;
                    case 106:
                        return mAllowVentilation;
                    case 6:  //Airzone external sensor
                        return true;
                    case 1:
                    case 105:
                        if (mFnc[1] == 22 || mFnc[0] == 22)   //  fan coil function
                            return mAllowVentilation;
                        break;
                    default: break;
                }
                return false;
            }
            set { mAllowVentilation = value; }
        }
        public bool AllowCooling
        {
            get
            {
                // For types 1 and 105 cooling follows the cooling-side function: a fan coil defers
                // to the stored flag, and any other nonzero function allows cooling. Example: mFnc
                // = {1, 0} gives AllowHeating true and AllowCooling false.
                switch (mType)
                {
                    case 101:
                    case 104:
                    case 106:
                        return mAllowCooling;
                    case 6:  //Airzone external sensor
                        return true;
                    case 1:
                    case 105:
                        if (mFnc[1] == 22)   //  fan coil function
                            return mAllowCooling;
                        return mFnc[1] != 0;  // heating/cooling function
                    default: break;
                }
                return false;
            }
            set { mAllowCooling = value; }
        }
        public bool AllowHeating
        {
            get
            {
                // Mirrors AllowCooling but uses the heating-side function at index 0.
                switch (mType)
                {
                    case 101:
                    case 104:
                    case 106:
                        return mAllowHeating;
                    case 6:  //Airzone external sensor
                        return true;
                    case 1:
                    case 105:
                        if (mFnc[0] == 22)   //  fan coil function
                            return mAllowHeating;
                        return mFnc[0] != 0;  // heating/cooling function
                    default: break;
                }
                return false;
            }
            set { mAllowHeating = value; }
        }
        public bool AllowAutoHeatCool
        {
            get
            {
                // Needs both directions allowed. With a fan coil on either side, the answer then
                // also depends on the stored dry flag.
                if (AllowCooling && AllowHeating)
                {
                    if(mFnc[1] == 22 || mFnc[0] == 22)   //  fan coil function
                        return mAllowDry;
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Pulse counters reuse the analog scale fields. These two properties read and write the
        /// same storage as mMinimum and mMaximum, so changing one changes the other.
        /// </summary>
        public float PulseCountPerTotalUnit
        {
            get { return mMinimum; }
            set { mMinimum = value; }
        }

        public float RTUnitsPerTotalUnit
        {
            get { return mMaximum; }
            set { mMaximum = value; }
        }

        /// <summary>
        /// Shares storage with mExternalZoneNr. Codes 1 to 4 select factors 1, 60, 3600 and 86400
        /// in the pulse calculations; any other code acts as factor 1.
        /// </summary>
        public int TimeBase
        {
            get { return mExternalZoneNr; }
            set { mExternalZoneNr = value; }
        }

        /// <summary>
        /// Shares storage with mSystemNr: any value above zero reads as true, and setting the
        /// property stores 1 or 0, overwriting any system number.
        /// </summary>
        public bool ShowRealTime
        {
            get
            {
                if (mSystemNr > 0)
                    return true;
                else
                    return false;
            }
            set
            {
                if (value)
                    mSystemNr = 1;
                else
                    mSystemNr = 0;
            }
        }


        /// <summary>
        /// Builds a fully specified sensor, as Clone does. The arrays are stored by reference, not
        /// copied, which is why Clone passes new ones.
        /// </summary>
        public TTSensor(int Type, float Compensation, float Day, float Night, float Standby, float cNight, int[] Fnc,
            int[] Ld1, int[] Ld2, int[] Ld3, string name, int cen, short load, int sigtype, string unit,
            float min, float max, int decimals, string rtUnit)
            : base(name, 3, new List<int>(), (byte)cen, 20, load)
        {
            // SetType runs first so the icon matches the type.
            SetType(Type);
            mCompensation = Compensation;
            mDay = Day;
            mNight = Night;
            mStandby = Standby;
            mFnc = Fnc;
            mLd1 = Ld1;
            mLd2 = Ld2;
            mLd3 = Ld3;
            Centrale = (byte)cen;
            mSignalType = sigtype;
            mUnit = unit;
            mMaximum = max;
            mMinimum = min;
            mDecimals = decimals;
            mCoolNight = cNight;
            mRTUnit = rtUnit;
        }

        /// <summary>
        /// Both sides start with function 0 and load 0 in new two-element arrays. The type stays 0
        /// until SetType is called.
        /// </summary>
        public TTSensor(string name, int cen, short load)
            : base(name, 3, new List<int>(), (byte)cen, 20, load)
        {
            mFnc = new int[2];
            mLd1 = new int[2];
            mLd2 = new int[2];
            mLd3 = new int[2];
            Centrale = (byte)cen;
        }

        public override int GetHashCode()
        {
            // Packs the central unit into bits 12 and up and the address number into the low 12
            // bits; getZoneAdres reverses this.
            return GetHashCode(Centrale, mAdres.mNr);
        }

        public static int GetHashCode(byte cen, short nr)
        {
            // Example: cen 2 and nr 35 give 8192 | 35 = 8227. The pair round-trips only while nr
            // stays in 0..4095 and cen in 0..15.
            return (cen << 12) | nr;
        }

        public int GetSensType()
        {
            return mType;
        }

        internal int GetSensTypeForGUI()
        {
            // Maps types to the codes the screen understands: 104 and 106 show as 101, 105 as 1,
            // and 11 as 5. Other types pass through unchanged.
            if (mType == 104 || mType == 106)  // HVAC/IR_COOKIE
                return 101; //IP
            else if (mType == 105)  //Underfloor
                return 1; //Temperature sensor
            else if (mType == 11)
                return 5;  //sunshine sensor
            return mType;
        }

        private bool IsIntegratedHeatCoolOutput()
        {
            // True when heating and cooling use the same function and the same loads that function
            // drives, so one output serves both directions. WriteTempSensorFunctionSet then writes
            // function 20 for the heating side.
            if (mFnc[0] == mFnc[1])
            {
                switch (mFnc[0])
                {
                    case 2:  //analog
                        if (mLd2[0] == mLd2[1])
                            return true;
                        break;
                    case 56:
                    case 57: //or 3speed
                        if (mLd1[0] == mLd1[1] && mLd2[0] == mLd2[1] && mLd3[0] == mLd3[1])
                            return true;
                        break;
                    default:
                        if (mLd1[0] == mLd1[1])
                            return true;
                        break;
                }
            }
            return false;
        }

        public int GetFnc(int index)
        {
            // Index 0 is heating and 1 is cooling; any other index throws from the array access.
            return mFnc[index];
        }

        public void SetFnc(int index, int fnc)
        {
            mFnc[index] = fnc;
        }

        public float GetCompensation()
        {
            return mCompensation;
        }

        public void SetType(int type)
        {
            // Temperature types get icon 11 and all others icon 3, so changing the type later also
            // refreshes the icon.
            mType = type;
            if (IsTemperatureSensor())
                Icon = 11;
            else
                Icon = 3;
        }

        public void SetCompensation(float comp)
        {
            mCompensation = comp;
        }

        public void SetDay(float day)
        {
            mDay = day;
        }

        public void SetNight(float night)
        {
            mNight = night;
        }

        public void SetStandby(float standby)
        {
            mStandby = standby;
        }

        public void SetCoolingNight(float cnight)
        {
            mCoolNight = cnight;
        }

        public int GetLd1(int ld)
        {
            return mLd1[ld];
        }

        public void SetFanCoilLd(int index, int ld, TTFanCoil fc)
        {
            // Stores the fan coil line for one side and copies the unit's capabilities. The flags
            // are shared by both sides, so the last call wins.
            mLd1[index] = ld;
            // With no fan coil, every mode except dry is allowed and the speed count is left as it
            // was.
            if (fc == null)
            {
                mAllowHeating = true;
                mAllowCooling = true;
                mAllowVentilation = true;
                mAllowDry = false;
            }
            else
            {
                mAllowHeating = fc.mAllowHeating;
                mAllowCooling = fc.mAllowCooling;
                mAllowVentilation = fc.mAllowVentilation;
                // Dry is allowed only when the fan coil uses the advanced dry/low/medium/high
                // control; the speed count becomes the unit's supported speeds.
                mAllowDry = fc.VentilationControlType == FanControlType.DRY_LOW_MEDIUM_HIGH_ADVANCED;
                mSpeedCount = (int)fc.SupportedFanSpeeds;
            }
        }

        public void SetIrCookieLd(int index, int ld, IR_Cookie_HVAC irCookie)
        {
            // Same pattern for IR cookie units, plus swing and auto speed; a null unit clears both
            // of those.
            mLd1[index] = ld;
            if (irCookie == null)
            {
                mAllowHeating = true;
                mAllowCooling = true;
                mAllowVentilation = true;
                mAllowDry = false;
                HasSwing = false;
                mExternalAutoSpeed = false;
            }
            else
            {
                mAllowHeating = irCookie.AllowHeating;
                mAllowCooling = irCookie.AllowCooling;
                mAllowVentilation = irCookie.AllowVentilation;
                mAllowDry = irCookie.AllowDry;
                mSpeedCount = irCookie.SupportedFanSpeeds;
                HasSwing = irCookie.HasSwing;
                mExternalAutoSpeed = irCookie.HasAutoSpeed;
            }
        }

        public void SetLd1(int index, int ld)
        {
            // Fan coil loads must go through SetFanCoilLd, which also copies capabilities, so this
            // method throws for function 22.
            if (mFnc[index] == 22)
                throw new Exception();
            mLd1[index] = ld;
        }

        public int GetLd2(int ld)
        {
            return mLd2[ld];
        }

        public void SetLd2(int index, int ld)
        {
            mLd2[index] = ld;
        }

        public int GetLd3(int ld)
        {
            return mLd3[ld];
        }

        public void SetLd3(int index, int ld)
        {
            mLd3[index] = ld;
        }

        public float GetStandby()
        {
            return mStandby;
        }

        public float GetDay()
        {
            return mDay;
        }

        public float GetNight()
        {
            return mNight;
        }

        public float GetCoolingNight()
        {
            return mCoolNight;
        }

        public override object Clone()
        {
            // The arrays are copied element by element, so the clone never shares them; only the
            // first two elements are taken.
            TTSensor sens = new TTSensor(mType, mCompensation, mDay, mNight, mStandby,
                mCoolNight, new int[] { mFnc[0], mFnc[1] }, new int[] { mLd1[0], mLd1[1] },
                new int[] { mLd2[0], mLd2[1] }, new int[] { mLd3[0], mLd3[1] },
                new string(Name.ToCharArray()), (int)Centrale, mAdres.mNr,
                mSignalType, mUnit, mMinimum, mMaximum, mDecimals, string.Copy(mRTUnit));
            sens.mExternalZoneNr = mExternalZoneNr;
            sens.mSystemNr = mSystemNr;
            // Copies the effective SpeedCount, so the clone's stored count can be a derived value
            // such as 3 or 0 rather than this sensor's raw field.
            sens.SpeedCount = SpeedCount;
            sens.mExternalAutoSpeed = mExternalAutoSpeed;
            sens.mExternalAutoMode = mExternalAutoMode;
            sens.mAllowHeating = mAllowHeating;
            sens.mAllowCooling = mAllowCooling;
            sens.mAllowVentilation = mAllowVentilation;
            sens.mAllowDry = mAllowDry;
            // ChartIndex and SensMaxTemp pass through their setters, but both values are already
            // in range, so nothing changes.
            sens.ChartIndex = ChartIndex;
            sens.mStepSize = mStepSize;
            // Copies the raw swing flag; the type-dependent result is worked out again by the
            // clone's getter.
            sens.HasSwing = mHasSwing;
            sens.UseDeafultCoolingType = mUseDefaultCoolingType;
            sens.UseDefaultHeatingType = mUseDefaultHeatingType;
            sens.CoolingSystemType = mCoolingSystemType;
            sens.HeatingSystemType = mHeatingSystemType;
            sens.SensMaxTemp = SensMaxTemp;
            return sens;
        }

        /// <summary>
        /// Use the function ProsoftClass.GetFloatValue for comparison with the value on linecommand.
        /// </summary>
        /// <returns></returns>
        public byte GetDayByte()
        {
            // For temperature types the byte is twice the degrees plus 80, so 21.5 becomes 123.
            return GetByteValue(mDay, false);
        }

        public short GetDayShort()
        {
            // Analog and pulse types store the preset truncated to a whole number. Every other
            // type uses tenths of a degree plus 2730, so 21.5 becomes 2945.
            switch (mType)
            {
                case 7:
                case 102:
                case 9:
                    return (short)mDay;
                case 8:
                    return (short)mDay;
                default:
                    return (short)(mDay * 10.0f + 2730.0f);
            }
        }

        public short GetSensMaxTemp()
        {
            // Same encoding as GetDayShort, applied to SensMaxTemp: 30 becomes 3000.
            switch (mType)
            {
                case 7:
                case 102:
                case 9:
                    return (short)SensMaxTemp;
                case 8:
                    return (short)SensMaxTemp;
                default:
                    return (short)(SensMaxTemp * 10.0f + 2730.0f);
            }
        }

        /// <summary>
        /// Use the function ProsoftClass.GetFloatValue for comparison with the value on linecommand.
        /// IMPORTANT NOTE: GetFloatValue takes the byte as SBYTE, so for example: DayValue is 120, however in nbt file it  reads: -8
        /// </summary>
        /// <returns></returns>
        public byte GetNightByte()
        {
            // Uses the level encoding, so a night preset of 18 becomes 116.
            return GetByteValue(mNight, false);
        }

        public short GetNightShort()
        {
            switch (mType)
            {
                case 7:
                case 102:
                case 9:
                    return (short)mNight;
                case 8:
                    return (short)mNight;
                default:
                    return (short)(mNight * 10.0f + 2730.0f);
            }
        }

        public short GetCoolingNightShort()
        {
            // Always uses the temperature encoding: 18 becomes 2910.
            return (short)(mCoolNight * 10.0f + 2730.0f);
        }

        /// <summary>
        /// Use the function ProsoftClass.GetFloatValue for comparison with the value on linecommand.
        /// IMPORTANT NOTE: GetFloatValue takes the byte as SBYTE, so for example: StandbyValue is 120, however in nbt file it  reads: -8
        /// </summary>
        /// <returns></returns>
        public byte GetStandbyByte()
        {
            // Standby is a difference, so it gets no offset: 1.5 becomes 3.
            return GetByteValue(mStandby, true);
        }

        public short GetStandbyShort()
        {
            // Tenths with no offset, because standby is a difference: 1.5 becomes 15.
            return (short)(mStandby * 10.0f);
        }

        public byte GetCompensationByte()
        {
            // A negative compensation stores its magnitude with bit 0x10 set, so -1.5 becomes 3 |
            // 0x10 = 19. The magnitude must fit in the low four bits, at most 7.5 degrees for
            // temperature types, because SetCompensationByte masks with 0x0f.
            if (mCompensation < 0)
                return (byte)(GetByteValue(mCompensation * -1, true) | 0x10);
            else
                return GetByteValue(mCompensation, true);
        }

        public byte GetByteValue(float val, bool delta)
        {
            if (IsTemperatureSensor())
            {
                // Levels are encoded as 2 × degrees + 80 and differences as 2 × degrees. The value
                // is truncated to int before the byte cast, so 21.3 gives 122, and levels above
                // 87.5 degrees do not fit in a byte.
                if (!delta)
                    return (byte)((int)(2 * val) + 80);
                else
                    return (byte)(int)(2 * val);
            }
            switch (mType)
            {
                case 3:
                case 4:
                case 5:
                    // Light types store 40 × log10(lux + 1), rounded, so 99 lux becomes 80. All
                    // remaining types are cast straight to a byte.
                    return (byte)Math.Round(Math.Log10((double)val + 1) * 40, 0);
                case 7:
                case 102:
                default:
                    return (byte)val;
            }
        }

        // return byte value of argument
        public void SetDayByte(byte b)
        {
            // Decoding goes through ProsoftClass.GetFloatValue, which is given this sensor's type.
            mDay = GetFloatValue(b, false);
        }

        public void SetDayShort(short s)
        {
            mDay = GetFloatValue(s, false);
        }

        public void SetSensMaxTemp(short s)
        {
            // Goes through the property, so a decoded value outside 20..40 is clamped.
            SensMaxTemp = GetFloatValue(s, false);
        }

        public void SetNightByte(byte b)
        {
            mNight = GetFloatValue(b, false);
        }

        public void SetNightShort(short s)
        {
            mNight = GetFloatValue(s, false);
        }

        public void SetStandbyByte(byte b)
        {
            mStandby = GetFloatValue(b, true);
        }

        public void SetStandbyShort(short s)
        {
            mStandby = GetFloatValue(s, true);
        }

        public void SetCoolingNightShort(short s)
        {
            mCoolNight = GetFloatValue(s, false);
        }

        public void SetCompensationByte(byte b)
        {
            // Bit 0x10 is the sign and the low four bits the magnitude, mirroring
            // GetCompensationByte. For example, 19 has 0x10 set, so its low bits, 3, are decoded
            // as a delta and negated.
            if ((byte)(b & 0x10) == 0x10)
                mCompensation = GetFloatValue((byte)(b & 0x0f), true) * -1;
            else
                mCompensation = GetFloatValue((byte)(b & 0x0f), true);
        }

        public float GetFloatValue(byte b, bool delta)
        {
            return ProsoftClass.GetFloatValue(b, delta, mType);
        }

        internal float GetFloatValue(short b, bool delta)
        {
            // Inverse of the short encodings: levels are (b - 2730) / 10, so 2945 gives 21.5, and
            // differences are b / 10.
            if (IsTemperatureSensor())
            {
                if (!delta)
                    return (float)((b - 2730.0) / 10.0f);
                return (b / 10.0f);
            }
            switch (mType)
            {
                case 3:
                case 4:
                // Inverse of the light byte: 10^(b / 40) - 1, rounded to two decimals, so 80 gives
                // 99. Other types return b unchanged.
                case 5: return (float)Math.Round((float)(Math.Pow(10.0, (double)b / 40.0) - 1.0), 2);
                case 7:
                case 102: return (float)b;
            }
            return (float)b;
        }

        public string GetSensorValueString(int val)
        {
            // Formats with special off: temperatures have 273 removed and pulse counters show
            // rates.
            return GetSensorValueString(val, false);
        }

        public string GetSensorValueString(int val, bool special)
        {
            // Readings above 32512 or below zero carry status codes and map to short labels. Pulse
            // counters (types 8 and 9) in special mode skip this check, so large counts still
            // print.
            if ((val > 32512 || val < 0) && !((mType == 8 || mType == 9) && special))  // pulsemodefunctionset is 16bit how can the values exceed the bitsize 15?? excluded for that reason
            {
                if (val == 32767)
                    return "data?";
                else if (val == 32766)
                    return "sens?";
                else if (val == 32764)
                    return "pow? ";
                else if (val == 32763)
                    return "wait.";
                else if (val == 32762)
                    return "loop?";
                else if (val == 32765)
                    return "prog?";
                else if (val == 32752)
                    return "vers?";
                else
                    return "error";
            }
            // A new NumberFormatInfo does not follow the machine's culture, so the output always
            // uses '.' as the decimal separator.
            NumberFormatInfo nfi = new NumberFormatInfo();
            if (IsTemperatureSensor())
            {
                // Temperature readings are tenths offset by 2730, so 2945 prints "21.5 °C". In
                // special mode the same reading shows 294.5, because 273 is not subtracted.
                if (val > 16127)
                    return "error";
                nfi.NumberDecimalDigits = 1;
                double tempval = val / 10.0;
                if (!special)   // if special is false always minus 273 if special is true remove the -273
                {
                    tempval -= 273;
                }
                return tempval.ToString("N", nfi) + " °C";
            }
            else
            {
                switch (mType)
                {
                    case 3:
                    case 4:
                    case 5:
                        // Light readings above 200 are errors. The rest undo the log scale and use
                        // fewer decimals as the value grows: 80 gives "99Lx" and 20 gives "2.2Lx".
                        if (val > 200)
                            return "error";
                        double lightval = 0;
                        if (val <= 240)
                        {
                            lightval = Math.Pow(10.0, (double)val / 40.0) - 1.0;
                            if (lightval == 255)
                                lightval = 254;
                            if (lightval > 20)
                                lightval = Math.Round(lightval, 0);
                            else if (lightval >= 1)
                                lightval = Math.Round(lightval, 1);
                            else
                                lightval = Math.Round(lightval, 2);
                        }
                        return lightval + "Lx";
                    case 2:
                        // Humidity is a whole percentage from 0 to 100.
                        if (val > 100)
                            return "error";
                        return val + "%";
                    case 7:
                    case 102:
                        // Analog readings scale linearly from mMinimum to mMaximum over the step
                        // count of the signal type. Example: min 0, max 100, signal type 1 and
                        // reading 512 give 100 / 1023 × 512 ≈ 50.05, shown as "50" with no
                        // decimals.
                        if (val > 1023)
                            return "error";
                        double amountsteps = 1023.0;
                        switch (mSignalType)
                        {
                            case 2:
                                amountsteps = 880;
                                break;
                            case 3:
                                amountsteps = 704;
                                break;
                        }
                        double volt = ((mMaximum - mMinimum) / amountsteps) * val + mMinimum;
                        volt = Math.Round(volt, mDecimals);
                        nfi = new NumberFormatInfo();
                        nfi.NumberDecimalDigits = mDecimals;
                        return volt.ToString("N", nfi) + " " + mUnit;
                    case 8:
                    case 9:
                        nfi = new NumberFormatInfo();
                        nfi.NumberDecimalDigits = mDecimals;
                        double timebase = 1;
                        switch (TimeBase)
                        {
                            case 1: timebase = 1; break;
                            case 2: timebase = 60; break;
                            case 3: timebase = 3600; break;
                            case 4: timebase = 86400; break;
                        }
                        // Outside special mode the count becomes a rate: reading × RT units × time
                        // factor / (3600 × pulses per unit). Example: reading 3600,
                        // RTUnitsPerTotalUnit 1, TimeBase 1 and PulseCountPerTotalUnit 10 give 0.1
                        // in mRTUnit. Special mode divides the count by the pulses per unit and
                        // uses mUnit.
                        if (!special)
                        {
                            double pulses = ((double)val * RTUnitsPerTotalUnit * timebase) / (3600f * PulseCountPerTotalUnit);
                            pulses = Math.Round(pulses, mDecimals);
                            return pulses.ToString("N", nfi) + " " + mRTUnit;
                        }
                        else
                        {
                            double pulses = (double)val / PulseCountPerTotalUnit;
                            pulses = Math.Round(pulses, mDecimals);
                            return pulses.ToString("N", nfi) + " " + mUnit;
                        }
                    // Type 6 and unlisted types have no readable value and fall through to
                    // "error".
                    case 6:
                    default:
                        break;
                }
            }
            return "error";
        }

        /// <summary>
        /// Returns the zone number or 1:01 or 1:10, depending on the interface type. This number is mExternalZoneNr.
        /// </summary>
        /// <returns></returns>
        public string GetExternalSensZoneStr(int interfaceType)
        {
            // For IP_SENSOR interfaces the zone number is split into a line prefix, a group of 16
            // and a zone within that group. Example: 70 gives "2:" and 6, so group 1, zone "06"
            // and the text "2:1-06"; 37 gives "1:3-05".
            if (interfaceType == (byte)Interfaces.IP_SENSOR)
            {
                int zg = mExternalZoneNr;
                string str = "";
                if (zg < 64)
                    str += "1:";
                else
                {
                    str += "2:";
                    zg -= 64;
                }
                int zGroup = zg / 16 + 1;
                int zZone = zg % 16;
                string strZone = "" + zZone;
                strZone = strZone.PadLeft(2, '0');
                str += zGroup + "-" + strZone;
                return str;
            }
            else if (interfaceType == (byte)Interfaces.ETHERSENSPRO_IPSENSOR)
            {
                // This interface kind shows the system number and a two-digit zone, so 1 and 7
                // give "1-07". Any other kind shows only the zone number.
                return this.mSystemNr + "-" + ("" + this.mExternalZoneNr).PadLeft(2, '0');
            }

            return "" + mExternalZoneNr;
        }

        public void Print(PrintElement element, DoipTable tabel, int key, bool extended, int page)
        {
            // Writes this sensor's block in the printed overview: a zone header, the type label,
            // then presets and outputs for temperature types, or presets and a single function for
            // other types.
            ShortNames names = new ShortNames();
            System.Resources.ResourceManager res_man = new System.Resources.ResourceManager("be.cyladex.resources.Resources.InputDefForm", typeof(ProsoftNames).Assembly);
            System.Resources.ResourceManager res_manProSoft = new System.Resources.ResourceManager("be.cyladex.resources.NBTRes.ProSoftRes", typeof(ProsoftNames).Assembly);

            // The key is packed as GetHashCode packs it, and getZoneAdres unpacks it for the
            // header.
            element.AddData(res_manProSoft.GetString("IDS_Sensorzone") + " " + getZoneAdres(key, tabel) + ":", Name, 4, 1);
            element.AddBlankLine();
            InputInterface ii = tabel.GetInputInterface(this);
            string tempType = "";
            // The type label comes from the resource files. Types 8, 9 and unlisted types keep an
            // empty label.
            switch (mType)
            {
                case 101:  // IP & HVAC
                    InputInterface inp = tabel.GetInputInterface(this);
                    tempType = "IP sensor";
                    // For type 101 the label depends on the input interface kind; without an
                    // interface it stays "IP sensor".
                    if (ii != null)
                    {
                        if (ii.Kind == Interfaces.IP_SENSOR)
                            tempType = res_man.GetString("DaikinSensor");
                        else if (ii.Kind == Interfaces.MITSUBISHI_SENSOR)
                            tempType = res_man.GetString("MitsubishiSensor");
                    }
                    break;
                case 104:  //HVAC
                    tempType = res_man.GetString("ModbusSensor");
                    break;
                case 6: tempType = res_man.GetString("AirzoneSensor"); break;
                case 2: tempType = res_man.GetString("HumSensor"); break;
                case 1:  // internal sensor
                    if (ii is AURUSInterface)
                        tempType = res_man.GetString("AURUS_TEMPSENS");
                    else
                        tempType = res_man.GetString("TempSensor");
                    break;
                case 3: tempType = res_man.GetString("LightSensDark"); break;
                case 4:  // internal sensor
                    if (ii is AURUSInterface)
                        tempType = res_man.GetString("AURUS_LIGHTSENS");
                    else
                        tempType = res_man.GetString("LightSensNormal");
                    break;
                case 5: tempType = res_man.GetString("LightSensSun"); break;
                case 105: tempType = res_man.GetString("UnderfloorSensor"); break;
                case 106: tempType = res_man.GetString("IR_COOKIE_SENSOR"); break;
                case 8: case 9:
                    break;
                default: break;
            }

            element.AddData(res_manProSoft.GetString("SensType"), tempType, 5, 1);
            if (IsTemperatureSensor())
            {
                // The global delta is added to the day preset to give the cooling day temperature.
                float delta = tabel.GlbVar.getDeltaTempVal();

                if (mType == 6)
                {
                    // Types 6 and 104 print their system or group number and their zone side by
                    // side.
                    string[] aircoZoneArr = { "Airzone System address: " + mSystemNr, "Airzone zone: " + this.mExternalZoneNr };
                    element.AddText(aircoZoneArr, new int[] { 10, 4 }, 5);
                    element.AddBlankLine();
                }
                if (mType == 104)
                {
                    string[] hvacZoneArr = { res_man.GetString("HVAC_GROUP") + " " + mSystemNr, res_man.GetString("HVAC_ZONE") + this.mExternalZoneNr };
                    element.AddText(hvacZoneArr, new int[] { 10, 4 }, 5);
                    element.AddBlankLine();
                }
                if (mType == 101)  // ip sensor and hvac (ignored in old code)
                {
                    string zoneType = "";
                    string zoneName = "";
                    // The zone text depends on the interface kind; kinds other than the two listed
                    // print the plain zone number.
                    if (ii.Kind == Interfaces.IP_SENSOR)
                    {
                        zoneType = res_man.GetString("lblDaikinZoneNr") + " ";
                        zoneName = GetExternalSensZoneStr((int)Interfaces.IP_SENSOR);
                    }
                    else if (ii.Kind == Interfaces.MITSUBISHI_SENSOR)
                    {
                        zoneType = res_man.GetString("MitsubishiZoneNr") + " ";
                        zoneName = GetExternalSensZoneStr((int)Interfaces.MITSUBISHI_SENSOR);
                    }
                    else
                    {
                        zoneType = "IP Zone: ";
                        zoneName = "" + this.mExternalZoneNr;
                    }
                    element.AddData(zoneType, zoneName, 5, 10);
                    element.AddBlankLine();
                }
                // When cooling is allowed, each preset prints both columns, and standby lowers the
                // heating target while raising the cooling target. Example: day 21, delta 2 and
                // standby 1.5 print 19.5 for heating and 24.5 for cooling.
                if (AllowCooling)
                {
                    string[] tempoptions = { res_man.GetString("DayTemp"), res_man.GetString("AtHeating") + " " + mDay + "°C", res_man.GetString("AtCooling") + " " + (mDay + delta) + "°C" };
                    element.AddText(tempoptions, new int[] { 1, 4, 5 }, 5);
                    string[] presetoptions = { res_man.GetString("StandbyPreset"), res_man.GetString("AtHeating") + " " + (mDay - mStandby) + "°C", res_man.GetString("AtCooling") + " " + ((mDay + delta) + mStandby) + "°C" };
                    element.AddText(presetoptions, new int[] { 1, 4, 5 }, 5);
                    string[] temperatureoptions = { res_man.GetString("NightTemp"), res_man.GetString("AtHeating") + " " + mNight + "°C", res_man.GetString("AtCooling") + " " + mCoolNight + "°C" };
                    element.AddText(temperatureoptions, new int[] { 1, 4, 5 }, 5);
                }
                else  // night cooling temperature is skipped that way
                {
                    string[] tempoptions = { res_man.GetString("DayTemp"), res_man.GetString("AtHeating") + " " + mDay + "°C"};    // skips at cooling parameter
                    element.AddText(tempoptions, new int[] { 1, 4}, 5);
                    string[] presetoptions = { res_man.GetString("StandbyPreset"), res_man.GetString("AtHeating") + " " + (mDay - mStandby) + "°C" };  // skips at cooling parameter
                    element.AddText(presetoptions, new int[] { 1, 4}, 5);
                    string[] temperatureoptions = { res_man.GetString("NightTemp"), res_man.GetString("AtHeating") + " " + mNight + "°C" };  // skips at cooling parameter
                    element.AddText(temperatureoptions, new int[] { 1, 4 }, 5);
                }
                string functionString = "";
                if (IsCyladexTemperatureSensor())
                {
                    element.AddBlankLine();
                    // Runs heating first, then cooling, and skips the cooling pass when cooling is
                    // not allowed. Each function prints its control method and the loads it
                    // drives, with MakeString's first argument chosen per function.
                    for (int i = 0; i < 2; i++)
                    {
                        if (i == 0)
                            element.AddText((res_manProSoft.GetString("Heating")), 5, 1);
                        else
                        {
                            if (AllowCooling)
                            {
                                element.AddBlankLine();
                                element.AddText((res_manProSoft.GetString("Cooling")), 5, 1);
                            }
                            else
                            {
                               break;
                            }
                        }

                        switch (mFnc[i])
                        {
                            case 0: functionString = res_man.GetString("None");
                                element.AddData((res_manProSoft.GetString("Control_Method")), functionString, 5, 10);
                                break;
                            case 1:
                                functionString = res_man.GetString("StandardRelay");
                                element.AddData(res_manProSoft.GetString("Control_Method"), functionString, 5, 10);
                                element.AddData(res_manProSoft.GetString("ON_OFF") + ":", tabel.MakeString(1, mLd1[i], (int)Centrale), 5, 10);
                                break;
                            case 2:
                                functionString = res_man.GetString("AnalogControl");
                                element.AddData(res_manProSoft.GetString("Control_Method"), functionString, 5, 10);
                                element.AddData(res_manProSoft.GetString("ON_OFF") + ":", tabel.MakeString(1, mLd1[i], (int)Centrale), 5, 10);
                                element.AddData("Analog output", tabel.MakeString(2, mLd2[i], (int)Centrale), 5, 10);
                                break;
                            case 56:
                            case 57: 
                                if (mFnc[i] == 56)
                                    functionString = res_man.GetString("StepsAND");
                                else
                                    functionString = res_man.GetString("StepsOR");
                                element.AddData(res_manProSoft.GetString("Control_Method"), functionString, 5, 10);
                                element.AddData(res_manProSoft.GetString("SPLOW"), tabel.MakeString(1, mLd1[i], (int)Centrale), 5, 10);
                                element.AddData(res_manProSoft.GetString("SPMED"), tabel.MakeString(1, mLd2[i], (int)Centrale), 5, 10);
                                element.AddData(res_manProSoft.GetString("SPHIGH"), tabel.MakeString(1, mLd3[i], (int)Centrale), 5, 10);
                                break;
                            case 8:
                                functionString = res_man.GetString("LocalMood");
                                element.AddData(res_manProSoft.GetString("Control_Method"), functionString, 5, 10);
                                element.AddData(res_manProSoft.GetString("ON_OFF") + ":", tabel.MakeString(8, mLd1[i], -1), 5, 10);
                                break;
                            case 15:
                                functionString = res_man.GetString("Flag");
                                element.AddData(res_manProSoft.GetString("Control_Method"), functionString, 5, 10);
                                element.AddData(res_manProSoft.GetString("ON_OFF") + ":", tabel.MakeString(15, mLd1[i], -1), 5, 10);
                                break;
                            default:
                                break;
                        }
                    }
                }
                else if (mType == 104 || mType == 101)    // hvac/ip
                {
                    element.AddBlankLine();
                    // The allowed modes are joined with ", ", and the last separator is cut off.
                    string modes = "";
                    if (AllowHeating)
                        modes += res_man.GetString("ModeHeat") + ", ";
                    if (AllowCooling)  // API limits (if unvalid then removed)
                        modes = modes + res_man.GetString("ModeCool") + ", ";
                    if (AllowVentilation)
                        modes = modes + res_man.GetString("ModeVentilation") + ", ";
                    if (AllowDry)
                        modes = modes + res_man.GetString("ModeDry") + ", ";
                    if (modes.Length > 2)
                        modes = modes.Substring(0, modes.Length - 2);
                    element.AddData(res_man.GetString("HVAC_Modes") + " ", modes, 5, 1);
                    // speeds
                    string speeds = "";
                    // Uses the raw stored count rather than SpeedCount. Counts other than 1 to 3
                    // leave the speed text empty apart from the auto-speed suffix.
                    switch(mSpeedCount)
                    {
                        case 1: speeds = res_man.GetString("SPEED_NOCONTROL"); break;
                        case 2: speeds = res_man.GetString("SPEED_LOWHIGH"); break;
                        case 3: speeds = res_man.GetString("SPEED_LOWMEDHIGH"); break;
                    }
                    if (mExternalAutoSpeed)
                        speeds = speeds + ", " + res_man.GetString("HVAC_AutoSpeed");
                    element.AddData(res_man.GetString("HVAC_Speeds") + " ", speeds, 5, 1);
                }
            }
            else
            {
                string func = "";
                // Non-temperature sensors show presets with "%" for humidity and "Lux" for every
                // other type, followed by the heating-side function and its first load.
                if (mType == 2)
                    func = "%";
                else
                    func = "Lux";
                element.AddData(res_man.GetString("PresetDay"), mDay + "" + func, 5, 1);
                element.AddData(res_man.GetString("PresetNight"), mNight + "" + func, 5, 1);
                element.AddData("Function:", names.FncShort[mFnc[0]] + " " + tabel.MakeString(mFnc[0], mLd1[0], (int)Centrale), 5, 1);
            }
            element.AddBlankLine();
            element.AddBlankLine();
        }

        public static string getZoneAdres(int key, DoipTable tabel)
        {
            // Reverses GetHashCode: 8227 gives central 2 and number 35. The central unit's name is
            // printed only when more than one central unit exists.
            int cen = (key & 0xF000) >> 12;
            int nr = key & 0xFFF;
            if (tabel.Centrales.Count > 1)
            {
                return CentralUnit.GetCentralUnitName(cen) + " " + nr;
            }
            return "" + nr;
        }

        public override UInt16 GetScreenOptionShort(bool demo)
        {
            // Packs screen options into 16 bits. The low byte holds the GUI type, or the
            // temperature scale for temperature types; StepSize sits in bits 8 to 11; 0x4000
            // requests a chart and 0x0080 marks a controlled sensor.
            ushort opt = (ushort)GetSensTypeForGUI();
            if (IsTemperatureSensor())
            {
                opt = ClsGlb.GetTempScale();
            }
            // The 0xfff mask keeps only four bits of StepSize: 5 becomes 0x0500, while 20 keeps
            // only 0x0400.
            opt |= (ushort)((StepSize << 8) & 0xfff);
            if (ShowChart(demo))
                opt |= 0x4000;
            if (IsControlled())
                opt |= 0x0080;
            return opt;
        }

        private bool ShowChart(bool demo)
        {
            if (mChartIndex != 0)  // selected showchart manually
                return true;
            if (!demo)  // if not demo, not necessary to set value to 1
                return false;
            if (IsTemperatureSensor() || mType == 9)  // automatically set value to 1 in demo mode, so the value is written to the file
                return true;
            return false;
        }

        public bool IsCyladexTemperatureSensor()
        {
            // Types 1 and 105 are the sensors whose outputs are kept in mFnc and the load arrays;
            // SpeedCount, Print and WriteToNbt handle them on that basis.
            switch (mType)
            {
                case 1:
                case 105:
                    return true;
                default: return false;
            }
        }

        //temperature sensors, irCookie, Airzone, IP, HVAC
        public bool IsTemperatureSensor()
        {
            switch (mType)
            {
                case 1:
                case 6:
                case 101:
                case 104:
                case 105:
                case 106:
                    return true;
                default: return false;
            }
        }

        public bool IsMultiSpeed()
        {
            // Only temperature types qualify, and any count other than exactly one speed counts as
            // multi-speed.
            if(!IsTemperatureSensor())
                return false;

            return SpeedCount != 1;
        }

        //2+ available modes (heating, cooling, dry, ventilation)
        public bool IsMultiMode()
        {
            if (!IsTemperatureSensor())
                return false;

            // Counts modes through the Allow properties, so the type rules apply; type 6 always
            // counts heating, cooling and ventilation.
            int modeCount = 0;
            if (AllowHeating)
                modeCount++;
            if (AllowCooling)
                modeCount++;
            if (AllowDry)
                modeCount++;
            if (AllowVentilation)
                modeCount++;
            return modeCount > 1;
        }

        /// <summary>
        /// Type 11 counts as a light sensor here too, and GetSensTypeForGUI shows it as type 5.
        /// </summary>
        public bool IsLightSensor()
        {
            switch (mType)
            {
                case 3:
                case 4:
                case 5:
                case 11:
                    return true;
                default: return false;
            }
        }

        internal bool IsPulseCounter()
        {
            switch (mType)
            {
                case 8:
                case 9: return true;
                default: return false;
            }
        }

        internal override bool CheckRoom(int roomNr)
        {
            // Sensors accept any room number.
            return true;
        }

        public bool IsControlled()
        {
            // A function on either side makes a sensor controlled; types 6, 101, 104 and 106 count
            // as controlled whatever their functions.
            if (mFnc[0] > 0 || mFnc[1] > 0 || mType == 6 || mType == 101 || mType == 104 || mType == 106)  // Ir_Cookie IP Hvac means it is controlled (not yet part of the prosoft)
                return true;
            return false;
        }

        public bool IsThermostatOnCentralUnit(int nr)
        {
            // Compares Centrale with nr and needs a controlled temperature type.
            return (IsTemperatureSensor() && IsControlled() && Centrale == nr);
        }

        /// <summary>
        /// Returns the tds target corresponding with the given temperature.
        /// WARNING: only available for main temperature sensors
        /// </summary>
        /// <param name="value"></param>
        /// <param name="act">Allows -40 to 80 when act is 28</param>
        /// <returns></returns>
        public int GetTDSValueFromLevel(float value, byte act)
        {
            // Converts a user preset to its raw target and throws InvalidValueException when the
            // preset is outside the type's range. Some branches also round value back, but only
            // val is returned.
            int val = 0;
            if (IsTemperatureSensor())
            {
                float minTemp = -40;
                float maxTemp = 80;
                if (act != 28)
                {
                    minTemp = 5; maxTemp = 30;
                }
                // Steps 1 to 3 round to the nearest half degree and then apply the byte encoding 2
                // × degrees + 80. Example: 21.3 gives 122.6, rounded to 123, read back as 21.5,
                // then 123. Math.Round sends halves to the even neighbor, so 21.25 gives 122.5,
                // rounded to 122, which means 21.0.
                if (value >= minTemp && value <= maxTemp)
                {
                    // 1. x -> (x - 60) * 2 + 200
                    // now it is in float value and now still need rounding
                    value = (float)(2 * (value - 60) + 200);
                    value = (float)Math.Round(value, 0);
                    // 2. the value is read back to float value (x -> (x - 200) / 2 + 60 )
                    value = (float)((value - 200) / 2 + 60);
                    // 3. the float value is transformed to integer value
                    val = (int)(2 * value + 80);
                }
                else
                    throw new InvalidValueException();
                return val;
            }
            switch (mType)
            {
                case 3://light dark
                case 4://light normal
                case 5://light sun
                    // Light presets use the same log scale as GetByteValue, so 99 lux gives 80;
                    // levels above 200 are rejected.
                    int val1 = (int)Math.Round(Math.Log10(value + 1) * 40, 0);
                    if (val1 < 0 || val1 > 200)
                        throw new InvalidValueException();
                    val = val1;
                    // Read back from byte value to actual float value
                    value = (float)(Math.Pow(10.0, (double)val / 40.0) - 1.0);
                    break;
                case 2:  // Humidity
                    // The preset must lie within 0..100 % and is used as the target level.
                    if (value < 0 || value > 100)
                        throw new InvalidValueException();
                    val = (int)value;
                    break;
                case 7:  // 0-10V 1024bit
                case 102:  // HCM 0-3.5-10V 1024bit
                    // Analog presets must lie strictly between mMinimum and mMaximum, so the end
                    // values themselves throw. Example: min 0, max 10 and value 2 give 204.6,
                    // rounded to 205, for signal type 1; for signal type 3 they give 2 × 70.4 +
                    // 176 = 316.8, rounded to 317. Other signal types leave 0.
                    if (value < mMaximum && value > mMinimum)
                    {
                        if (mSignalType == 1 || mSignalType == 0)
                        {
                            val = (int)Math.Round((value - mMinimum) / (((mMaximum - mMinimum) / 1023.0f)), 0);
                        }
                        else if (mSignalType == 2)
                        {
                            val = (int)Math.Round((value - mMinimum) / (((mMaximum - mMinimum) / 880.0f)), 0);
                        }
                        else if (mSignalType == 3)
                        {
                            val = (int)Math.Round((value - mMinimum) / ((mMaximum - mMinimum) / 704.0f) + 176, 0);
                        }
                        value = val;
                    }
                    else
                        throw new InvalidValueException();
                    break;
                case 8:  // flowmeter
                case 9:  // heatmeter
                    // Real-time presets are rates, turned back into counts by inverting the
                    // display formula: value × 3600 × pulses per unit / (RT units × time factor),
                    // truncated. Example: 0.1 with 10 pulses per unit, 1 RT unit and TimeBase 1
                    // gives 3600.
                    if (ShowRealTime)
                    {
                        if (value >= 0 && value < 18000)
                        {
                            // 3600 seconds in 1 hour
                            double divider = PulseCountPerTotalUnit;
                            double multi = RTUnitsPerTotalUnit;

                            double timeFactor = 1;
                            switch (TimeBase)
                            {
                                case 1: timeFactor = 1; break;
                                case 2: timeFactor = 60; break;
                                case 3: timeFactor = 3600; break;
                                case 4: timeFactor = 86400; break;
                            }
                            val = (int)(value * 3600 * divider / (multi * timeFactor));
                        }
                        else
                            throw new InvalidValueException();
                    }
                    else
                    {
                        // Totals become pulse counts below 32000, rounded down to a multiple of
                        // 100 to match the picker's 100-pulse steps. Example: 12.34 with 1000
                        // pulses per unit gives 12340, stored as 12300.
                        if (value >= 0 && value < 32000 / PulseCountPerTotalUnit)
                        {
                            val = (int)(value * PulseCountPerTotalUnit);
                            val -= (val % 100);
                        }
                        else
                            throw new InvalidValueException();
                    }
                    break;
                case 6://airzone should be controlled through the appliance itself
                default:
                    break;
            }
            return val;
        }

        internal bool SupportsShortPreset()
        {
            // Analog, pulse and temperature types report true; light, humidity and other types
            // report false.
            switch (mType)
            {
                case 7:
                case 102:
                case 8:
                case 9:
                    return true;
            }
            if (IsTemperatureSensor())
                return true;
            return false;
        }

        internal void WriteToNbt(NbtStreamWriter stwr, DoipTable table)
        {
            // Writes the type's option line, followed by any function sets. Types 6, 101, 104 and
            // 106 write only an "o;" line, and type 10 and unlisted types write nothing. Booleans
            // go through ToString, so they appear as True or False.
            switch (GetSensType())
            {
                case 1:
                case 105:
                    WriteTempSensorFunctionSet(stwr, table); break;
                case 2:
                case 3:
                case 4:
                case 5:
                    WriteSensorFunctionSet(stwr); break;
                case 6:
                    stwr.WriteLine("o;" + mSystemNr + ";" + mExternalZoneNr);
                    break;
                case 104:
                    stwr.WriteLine("o;" + mSystemNr + ";" + mExternalZoneNr + ";" + SpeedCount + ";" + mExternalAutoSpeed.ToString() + ";" + AllowHeating.ToString() + ";" +
                        AllowCooling.ToString() + ";" + AllowVentilation.ToString() + ";" + AllowDry.ToString() + ";" + mExternalAutoMode.ToString() + ";" + StepSize); break;
                case 101:
                case 106:
                    stwr.WriteLine("o;" + mExternalZoneNr + ";" + SpeedCount + ";" + mExternalAutoSpeed.ToString() + ";" + AllowHeating.ToString() + ";" +
                        AllowCooling.ToString() + ";" + AllowVentilation.ToString() + ";" + AllowDry.ToString() + ";" + mExternalAutoMode.ToString() + ";" + StepSize
                        + ";" + HasSwing.ToString() + ";" + mSystemNr);
                    break;
                case 7:
                case 102:
                case 11:
                    // Scale bounds are written in invariant culture, so the decimal separator does
                    // not depend on the machine.
                    stwr.WriteData("o", mSignalType, mDecimals, mUnit, NumberHelper.FloatToCultureInvariantString(mMinimum), NumberHelper.FloatToCultureInvariantString(mMaximum));
                    WriteSensorFunctionSet(stwr);
                    break;
                case 8:
                case 9:
                    // PulseCountPerTotalUnit and RTUnitsPerTotalUnit are the same fields as
                    // mMinimum and mMaximum.
                    stwr.WriteData("o", NumberHelper.FloatToCultureInvariantString(PulseCountPerTotalUnit), mDecimals, mUnit, mRTUnit, ShowRealTime, NumberHelper.FloatToCultureInvariantString(RTUnitsPerTotalUnit), TimeBase);
                    WriteSensorFunctionSet(stwr);
                    break;
                case 10:
                default: break;
            }
        }

        private void WriteSensorFunctionSet(NbtStreamWriter stwr)
        {
            // Non-temperature sensors keep their single function on index 0. The second load is
            // passed as the option, which ReadFncSetFromNbt restores with SetLd2(0, fs.GetOpt()).
            WriteFncSet(new TTFncSet((byte)GetFnc(0), (short)GetLd1(0), Centrale, 0, 255, (byte)GetLd2(0)), stwr, 'f');
        }

        private void WriteTempSensorFunctionSet(NbtStreamWriter stwr, DoipTable table)
        {
            // Written as "c;h;flag;value" and "c;k;flag;value"; a null system type throws on its
            // Value access.
            stwr.WriteLine(string.Format("c;h;{0};{1}", UseDefaultHeatingType, HeatingSystemType.Value));
            stwr.WriteLine(string.Format("c;k;{0};{1}", UseDeafultCoolingType, CoolingSystemType.Value));

            // When one output serves both directions, the heating function is written as 20 and
            // the cooling side keeps its own function. The line also carries the compensation byte
            // and the encoded maximum temperature.
            if (IsIntegratedHeatCoolOutput())
                stwr.WriteLine("o;" + 20 + ";" + GetFnc(1) + ";" + GetCompensationByte() + ";" + GetSensMaxTemp());
            else
                stwr.WriteLine("o;" + GetFnc(0) + ";" + GetFnc(1) + ";" + GetCompensationByte() + ";" + GetSensMaxTemp());

            // Writes heating before cooling, and each side writes only the loads its function
            // uses.
            WriteTempSensorFunctionSet(stwr, true, table);
            WriteTempSensorFunctionSet(stwr, false, table);
        }

        private void WriteTempSensorFunctionSet(NbtStreamWriter stwr, bool heat, DoipTable table)
        {
            // Defaults to index 1 and 'c' for cooling; heat switches to index 0 and 'h'.
            int nr = 1;
            char type = 'c';
            if (heat)
            {
                nr = 0;
                type = 'h';
            }
            switch (GetFnc(nr))
            {
                case 1:
                case 8:
                case 15:
                case 22:// fancoil functionsetnr can be saved as linenr
                    // An unset load (-1) writes nothing; a fan coil writes its line number as the
                    // load.
                    if (GetLd1(nr) == -1)
                        return;
                    WriteFncSet(new TTFncSet((byte)GetFnc(nr), (short)GetLd1(nr), Centrale), stwr, type);
                    break;
                case 2:
                    // Analog control writes two sets, the relay as function 1 and the analog
                    // output as function 2, each only when its load is positive.
                    // SetTempSensorFunctionSet tells them apart by fs.GetFnc().
                    if(GetLd1(nr) > 0) 
                        WriteFncSet(new TTFncSet((byte)1, (short)GetLd1(nr), Centrale), stwr, type);
                    if(GetLd2(nr) > 0)
                        WriteFncSet(new TTFncSet((byte)2, (short)GetLd2(nr), Centrale), stwr, type);
                    break;
                case 56:
                case 57://or 3speed
                    // Each speed is written as a plain function 1 set tagged with its speed
                    // character, so the reader knows which load slot it fills.
                    if(GetLd1(nr) > 0)
                        WriteFncSet(new TTFncSet((byte)1, (short)GetLd1(nr), Centrale), stwr, GetNbtCharSpeed(1, heat));
                    if(GetLd2(nr) > 0)
                        WriteFncSet(new TTFncSet((byte)1, (short)GetLd2(nr), Centrale), stwr, GetNbtCharSpeed(2, heat));
                    if(GetLd3(nr) >0)
                        WriteFncSet(new TTFncSet((byte)1, (short)GetLd3(nr), Centrale), stwr, GetNbtCharSpeed(3, heat));
                    break;
                default: break;
            }
        }

        private char GetNbtCharSpeed(int speed, bool heat)
        {
            // Speeds 1 to 3 map to '1' to '3' for heating and '4' to '6' for cooling, the same
            // characters SetTempSensorFunctionSet reads back; cooling speed 2 gives '5'.
            if (heat)
                return (char)('0' + speed);
            return (char)('0' + (speed + 3));
        }

        private void WriteFncSet(TTFncSet fs, NbtStreamWriter stwr, char type)
        {
            fs.WriteToNbt(stwr, type);
        }

        internal void ReadFncSetFromNbt(FncSet fs, string type, DoipTable table)
        {
            // Restores one function set into the fields WriteToNbt wrote it from. Types 6, 101,
            // 104 and unlisted types ignore the set.
            switch (GetSensType())
            {
                case 1:
                case 105:
                    SetTempSensorFunctionSet(fs, type, table); break;
                case 2:
                case 3:
                case 4:
                case 5:
                    // The function is set first, so a set carrying function 22 makes SetLd1 throw.
                    SetFnc(0, fs.GetFnc());
                    SetLd1(0, fs.GetLd());
                    SetLd2(0, fs.GetOpt());
                    break;
                case 6:
                case 101:
                case 104:
                    break;
                case 7:
                case 8:
                case 9:
                case 102:
                    SetFnc(0, fs.GetFnc());
                    SetLd1(0, fs.GetLd());
                    SetLd2(0, fs.GetOpt());
                    break;
                case 10:
                default: break;
            }
        }

        private void SetTempSensorFunctionSet(FncSet fs, string type, DoipTable table)
        {
            int nr = 0;
            // Maps the set's type text to a side: "c" and "4" to "6" go to cooling, "h" and "1" to
            // "3" to heating, and any other text is treated as a corrupt file.
            switch (type)
            {
                case "c":  // cooling 
                case "4":
                case "5":
                case "6":
                    nr = 1; break;
                case "h":  // heating
                case "1":
                case "2":
                case "3":
                    nr = 0; break;
                default:
                    throw new IniFileCorruptException();
            }
            // Switches on the side's function, so the function numbers must already be set before
            // function sets are read.
            switch (GetFnc(nr))
            {
                case 1:
                case 8:
                case 15:
                    SetLd1(nr, fs.GetLd());
                    break;
                case 22:// fancoil functionsetnr can be saved as linenr
                    // The load is the fan coil line. It is looked up in the table so SetFanCoilLd
                    // can copy the unit's capabilities; a zero line is skipped.
                    if (fs.GetLd() != 0)
                        SetFanCoilLd(nr, fs.GetLd(), table.fanCoilFunctions[fs.GetLd()]);
                    break;
                case 2:  // analog temp sens
                    if (fs.GetFnc() == 1)
                    {
                        SetLd1(nr, fs.GetLd());
                    }
                    else if (fs.GetFnc() == 2)
                    {
                        SetLd2(nr, fs.GetLd());
                    }
                    break;
                case 56:
                case 57:  // three speeds
                    // Speed characters name the exact slot. A bare "c" or "h" fills the first of
                    // Ld1, Ld2 and Ld3 that still holds -1, and throws when none is free.
                    switch (type)
                    {
                        case "1":
                            SetLd1(0, fs.GetLd());
                            break;
                        case "2":
                            SetLd2(0, fs.GetLd());
                            break;
                        case "3":
                            SetLd3(0, fs.GetLd());
                            break;
                        case "4":
                            SetLd1(1, fs.GetLd());
                            break;
                        case "5":
                            SetLd2(1, fs.GetLd());
                            break;
                        case "6":
                            SetLd3(1, fs.GetLd());
                            break;

                        default:
                            if (GetLd1(nr) == -1)
                            {
                                SetLd1(nr, fs.GetLd());
                                break;
                            }
                            if (GetLd2(nr) == -1)
                                SetLd2(nr, fs.GetLd());
                            else if (GetLd3(nr) == -1)
                                SetLd3(nr, fs.GetLd());
                            else
                                throw new InvalidValueException();
                            break;
                    }
                    break;
                default: break;
            }
        }

        internal void UpdateOutput(DoipTable tabel)
        {
            // Refreshes the stored speed count from the fan coil on the heating side, or else the
            // cooling side; any exception from the lookup leaves the count unchanged.
            if (IsTemperatureSensor())
            {
                try
                {
                    if (mFnc[0] == 22)
                    {
                        TTFanCoil fc = tabel.fanCoilFunctions[mLd1[0]];
                        mSpeedCount = fc.GetSpeedCount();
                    }
                    else if (mFnc[1] == 22)
                    {
                        TTFanCoil fc = tabel.fanCoilFunctions[mLd1[1]];
                        mSpeedCount = fc.GetSpeedCount();
                    }
                }
                catch (Exception)
                {
                }
            }
        }

        public override bool CanUseCoupledOledButtons(Actions act, bool shortFunction)
        {
            // Coupled buttons are allowed only for target actions, and only when shortFunction is
            // true.
            switch (act)
            {
                case Actions.TARGETBASE1:
                case Actions.TARGETBASE2:
                case Actions.TARGET: return shortFunction;
                default: return false;
            }
        }

        internal int GetMinimumTdsTarget()
        {
            // Targets use the short temperature encoding, so 2890 is 16 × 10 + 2730 and 2780 is 5
            // × 10 + 2730.
            switch(mType)
            {
                case 101: // IP
                case 106:// IR_COOKIE
                    return 2890; // 16 °C
                default: return 2780; // 5 °C
            }
        }

        internal int GetMaxTdsTarget()
        {
            return 3030; // 30 °C
        }

        public void CheckAndUpdatePresetValues(InputInterface ii)
        {
        }

        public float GetSensPresetMin(Presets prst, InputInterface ii)
        {
            // Standby (0.5 to 5) and compensation (-5 to 5) have the same range for every type;
            // all other presets depend on the type. For types 101 and 104, ii must be non-null
            // unless the preset is COOLNIGHT.
            if (prst == Presets.STANDY)
                return 0.5f;
            else if (prst == Presets.COMPENSATION)
                return -5;
            switch (GetSensType())
            {
                case 1: // iTemp
                case 6: // AIRZONE
                case 105: // Undfloor
                    if (prst == Presets.COOLNIGHT)
                        return 20f;
                    return 5;
                case 106: // IR_COOKIE
                    if (prst == Presets.COOLNIGHT)
                        return 21f;
                    return 16;
                case 101: // IP, HVAC
                case 104:
                    if (prst == Presets.COOLNIGHT)
                        return 20f;
                    if (ii.Kind == Interfaces.MITSUBISHI_SENSOR)
                        return 17;
                    return 16f;
                case 2:
                    return 0;
                case 7:
                case 102:
                    return mMinimum;
            }
            return 0;
        }

        public float GetSensPresetMax(Presets prst, InputInterface ii)
        {
            // For types 101 and 104, ii.Kind is read for every preset except standby and
            // compensation, so ii must be non-null there. Light types cap at raw level 200, not at
            // a lux value; InitPresetUpDownControl converts it.
            if (prst == Presets.STANDY)
                return 5;
            else if (prst == Presets.COMPENSATION)
                return 5;
            switch (GetSensType())
            {
                case 1: // itemp man/auto mod/out
                case 105: // Undfloor

                    return mSensMaxTemp;
                case 6: // airzone
                    return 32;
                case 106: // IR_COOKIE
                    if (prst == Presets.COOLNIGHT)
                        return 30f;
                    return 25f;
                case 101: // IP, HVAC
                case 104:
                    if (ii.Kind == Interfaces.MITSUBISHI_SENSOR)
                        return 30;
                    return 32f;
                case 2: // humidity
                    return 100;
                case 3:
                case 4:
                case 5:
                case 11:
                    return 200;
                case 7:
                case 102:
                    return mMaximum;
                case 8:
                case 9:
                    return 2e9f;
            }
            return 1;
        }

        public void InitPresetUpDownControl(DomainUpDown dud, Presets prst, InputInterface ii)
        {
            // Mono's DomainUpDown keeps its old selection through Clear and then fails to select.
            dud.SelectedIndex = -1;
            dud.Items.Clear();
            dud.Text = "";
            // Fills the picker from max down to min, so the first item is always the highest
            // value.
            float min = GetSensPresetMin(prst, ii);
            float max = GetSensPresetMax(prst, ii);

            int sensorType = GetSensType();
            switch (sensorType)
            {
                case 1: // iTemp man/auto mod/out
                case 6: // airzone
                case 101: // IP/HVAC
                case 104:
                case 105: // Undfloor
                case 106:
                    // Temperature choices step by StepSize tenths of a degree: StepSize 5, max 30
                    // and min 5 give 51 items, running 30, 29.5, and so on down to 5.
                    float step = (StepSize / 10.0f);
                    for (float i = max; i >= min; i -= step)
                    {
                        dud.Items.Add(new DudObject(i, sensorType, true));
                    }
                    break;
                case 2:
                    for (float i = max; i >= min; i -= 1)
                        dud.Items.Add(new DudObject(i, sensorType, true)); break;
                case 3:  // light
                case 4:  // light
                case 5:  // light
                case 11: // dB KNX
                    // Light choices walk the raw levels from 200 down to 0 and show each as lux;
                    // level 80 shows 99.
                    for (float i = max; i >= min; i -= 1)
                    {
                        float value = (float)(Math.Pow(10, (double)i / 40) - 1);
                        value = (float)Math.Round(value, 2);
                        dud.Items.Add(new DudObject(value, sensorType, true));
                    }
                    break;
                case 7:
                case 102:
                    double step8 = 1023.0;
                    switch (mSignalType)
                    {
                        case 2:
                            step8 = 880.0; break;
                        case 3:
                            step8 = 704.0; break;
                    }
                    string unitTextbox8 = mUnit; //ioport analog
                    double step8MaxMinDiff = (max - min) / step8;
                    // Analog choices cover every step from the top down: j equal to the step count
                    // shows max, and j = 0 shows min. Each item keeps j as its raw value, offset
                    // by 176 for signal type 3, which matches GetTDSValueFromLevel.
                    for (int j = (int)step8; j >= 0; j--)
                    {
                        double val = max - (step8MaxMinDiff * (step8 - j));
                        val = Math.Round(val, (mDecimals + 2));
                        if (mSignalType == 3)
                            dud.Items.Add(new DudObject(j + 176, sensorType, val + " " + unitTextbox8));
                        else
                            dud.Items.Add(new DudObject(j, sensorType, val + " " + unitTextbox8));
                    }
                    break;
                case 8:  // flowmeter
                case 9:  // heatmeter
                    string unitTextbox9 = mRTUnit;
                    double divider = PulseCountPerTotalUnit;
                    double multi = RTUnitsPerTotalUnit;

                    double timeFactor = 1;
                    switch (TimeBase)
                    {
                        case 1: timeFactor = 1; break;
                        case 2: timeFactor = 60; break;
                        case 3: timeFactor = 3600; break;
                        case 4: timeFactor = 86400; break;
                    }
                    if (ShowRealTime)
                    {
                        // Real-time choices list every raw value from 18000 down to 0 with its
                        // rate, using the same formula as GetSensorValueString.
                        for (int i = 18000; i >= 0; i--)
                        {
                            double val = (double)i * multi * timeFactor / (3600.0f * divider);
                            val = Math.Round(val, mDecimals + 2);
                            dud.Items.Add(new DudObject(i, sensorType, val + " " + unitTextbox9));
                        }
                    }
                    else
                    {
                        // Total choices step by 100 pulses from 32000 down to 0, which is 321
                        // items, matching the rounding in GetTDSValueFromLevel; each shows the
                        // total in mUnit.
                        for (int i = 32000; i >= 0; i -= 100)
                        {
                            dud.Items.Add(new DudObject(i, sensorType, (i / (float)PulseCountPerTotalUnit) + " " + mUnit));
                        }
                    }
                    break;
                default: break;
            }
        }  
    }
}
