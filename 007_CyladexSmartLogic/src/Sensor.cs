/*
 * Turns raw sensor readings into short display strings, and converts between raw values and
 * physical units in both directions. A Sensor is built by one of three constructors, one per kind
 * of sensor. GetDisplayVal then dispatches on mType. The int overload first filters out status
 * codes, converts the reading with the static ConvertSensValTo* helpers, and formats it through
 * GetLuxString, GetAnalogDisplayVal or GetPulseDisplayVal. The double overload skips the
 * conversion step. The pulse properties share storage with mMin, mMax and mSignal, so one Sensor
 * can hold an analog range or pulse settings, but not both at once.
 */
using System;
using System.Linq;

namespace Cyladex.SmartLogic
{
    public class Sensor
    {
        /// <summary>
        /// The mType codes the charts tell apart: 1, 6 and 101 are temperatures (tenths of a
        /// kelvin), 3 to 5 light, 7 and 102 analog, 8 and 9 pulse and energy meters, as in
        /// GetDisplayVal.
        /// </summary>
        public enum SensorType
        {
            eNTCTemerature = 1,
            eCurrentLux = 3,
            eMinLux = 4,
            eMaxLux = 5,
            eAnalog0To10V = 6,
            eAnalog0To20mA = 7,
            eS0Pulse = 8,
            eEnergyMeter = 9,
            eHC101V = 101,
            eH8128mA = 102
        }

        public string mName;
        public string mUnit = "";
        /// <summary>
        /// Unit appended instead of mUnit when mShowRealTime is set.
        /// </summary>
        public string mRTUnit = "";


        public bool mShowRealTime;
        public int mType;

        /// <summary>
        /// Selects the analog scaling in ConvertSensValToAnalog (0 or 1, 2, 3). It is also the
        /// storage behind TimeBase for pulse sensors.
        /// </summary>
        public int mSignal;
        /// <summary>
        /// A value of 1 or 2 gives that many decimals in the analog and pulse formatters; any other
        /// value truncates to a whole number.
        /// </summary>
        public int mDecimals;
        /// <summary>
        /// Analog range ends. For pulse sensors these two fields hold PulseCountPerTotalUnit and
        /// RTUnitsPerTotalUnit instead.
        /// </summary>
        private float mMin;
        private float mMax;

        /// <summary>
        /// The arrays are kept as the references passed to the constructor, so later changes by the
        /// caller are visible here.
        /// </summary>
        public int[] mFnc;
        public int[] mLd1;
        public int[] mLd2;
        public int[] mLd3;

        public int mLevel;
        /// <summary>
        /// Mode code that getModeString turns into a label.
        /// </summary>
        public int mMode;
        public int mPreset;
        public int mTarget;
        public int mValue;
        public bool mProtection;
        public int mSpeedcount;
        public int mCurrentSpeed;

        /// <summary>
        /// Reads and writes mMin, so setting it also changes the analog lower bound.
        /// </summary>
        public float PulseCountPerTotalUnit
        {
            get { return mMin; }
            set { mMin = value; }
        }
        /// <summary>
        /// Reads and writes mMax, the analog upper bound.
        /// </summary>
        public float RTUnitsPerTotalUnit
        {
            get { return mMax; }
            set { mMax = value; }
        }
        /// <summary>
        /// Reads and writes mSignal; SecondsPerTimeBase turns this code into seconds.
        /// </summary>
        public int TimeBase
        {
            get { return mSignal; }
            set { mSignal = value; }
        }

        /// <summary>
        /// Sets the speed count only. Units stay empty, and range, decimals and signal stay zero.
        /// </summary>
        public Sensor(string name, int type, int[] fnc, int[] ld1, int[] ld2, int[] ld3, int speedcount)
        {
            this.mName = name;
            this.mType = type;
            this.mFnc = fnc;
            this.mLd1 = ld1;
            this.mLd2 = ld2;
            this.mLd3 = ld3;
            this.mSpeedcount = speedcount;
        }
        /// <summary>
        /// min and max become the scaling range, and sign picks the formula used by
        /// ConvertSensValToAnalog.
        /// </summary>
        public Sensor(string name, int type, int[] fnc, int[] ld1, int[] ld2, int[] ld3, float min, float max, string unit, int dec, int sign)
        {
            this.mName = name;
            this.mType = type;
            this.mFnc = fnc;
            this.mLd1 = ld1;
            this.mLd2 = ld2;
            this.mLd3 = ld3;
            this.mMax = max;
            this.mMin = min;
            this.mUnit = unit;
            this.mDecimals = dec;
            this.mSignal = sign;
        }
        /// <summary>
        /// Writes through the alias properties, so pulseperunit lands in mMin, rtunitsperunit in
        /// mMax and timebase in mSignal; the ints are widened to float.
        /// </summary>
        public Sensor(string name, int type, int[] fnc, int[] ld1, int[] ld2, int[] ld3, int pulseperunit, string unit, string rtunit, int dec, bool showRt, int rtunitsperunit, int timebase)
        {
            this.mName = name;
            this.mType = type;
            this.mFnc = fnc;
            this.mLd1 = ld1;
            this.mLd2 = ld2;
            this.mLd3 = ld3;
            this.PulseCountPerTotalUnit = pulseperunit;
            this.mUnit = unit;
            this.mRTUnit = rtunit;
            this.mDecimals = dec;
            this.mShowRealTime = showRt;
            this.RTUnitsPerTotalUnit = rtunitsperunit;
            this.TimeBase = timebase;
        }

        /// <summary>
        /// Any code not listed, including the default 0, gives "MODE".
        /// </summary>
        public string getModeString()
        {
            switch (mMode)
            {
                case 107: return "HEAT +";
                case 95: return "HEAT";
                case 105: return "VENT";
                case 96: return "COOL";
                case 94: return "AUTO";
                case 106: return "STOP";
                case 108: return "DRY";
                default: return "MODE";
            }
        }
        /// <summary>
        /// Same type set as the temperature branch of both GetDisplayVal overloads.
        /// </summary>
        public bool IsTempSensor()
        {
            if (this.mType == 1 || this.mType == 6 || this.mType == 101)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Returns the string value to be displayed based on the value received from the LM
        /// </summary>
        /// <remarks>
        ///		ConvertSensValToTemp has already been done!
        ///		ConvertSensValToHum has already been done!
        ///		ConvertSensValToLux has already been done!
        /// </remarks>
        public string GetDisplayVal(double value)
        {
            string ret = "";

            switch (mType)
            {
                case 1: //Temperature Sensor
                case 6: //Union Temperature Sensor (Even if 0 to 5V is chosen)
                case 101: //BACnet temp
                    // The "0.0" pattern always shows one decimal, so 21.46 gives "21.5°C"; the
                    // decimal separator follows the current culture.
                    ret = value.ToString("0.0") + "°C";
                    break;
                case 2: //Humidity Sensor
                    // The cast truncates, so 55.9 shows as "55%".
                    ret = (int)value + "%";
                    break;
                case 7: //Union Analog Sensor
                case 102: //BACnet analog
                    ret = GetAnalogDisplayVal(value);
                    break;
                case 8: //Union Pulse Sensor
                case 9: //Union Pulse Sensor
                    ret = GetPulseDisplayVal(value);
                    break;
                // Every type not listed, including 3 to 5 and unknown codes, is formatted as
                // light.
                default: //Light Sensor und UB1v2 sensor
                    ret = GetLuxString(value);
                    break;
            }

            return ret;
        }
        /// <summary>
        /// Returns the string value to be displayed based on the value received from the LM
        /// </summary>
        /// <remarks>
        ///		ConvertSensValToTemp has not yet been done!
        ///		ConvertSensValToHum	has not yet been done!
        ///		ConvertSensValToLux	has not yet been done!
        /// </remarks>
        public string GetDisplayVal(int value)
        {
            string ret = "";
            // Values from 32512 (0x7F00) up are status codes, not readings. 0x3EFE lies below that
            // bound, so it is tested separately and shows as an empty string.
            if (value >= 32512 || value == 0x3EFE)
            {
                switch (value)
                {
                    case 0x3EFE:
                        ret = "";
                        break;
                    case 0x7FFF:
                        ret = "Data?";
                        break;
                    case 0x7FFA:	//32762
                        ret = "Loop?";
                        break;
                    case 0x7FFB:	//32763
                        ret = "Wait.";
                        break;
                    case 0x7FFE:	//32766
                        ret = "Sens?";
                        break;
                    case 0x7FFC:	//32764
                        ret = "Power?";
                        break;
                    case 0x7FF0:
                        ret = "Version?";
                        break;
                    // Any other code at or above 32512 shows "Error".
                    default:
                        ret = "Error";
                        break;
                }
                return ret;
            }

            switch (mType)
            {
                case 1: //Temperature Sensor
                case 6: //Union Temperature Sensor (Even if 0 to 5V is chosen)
                case 101: //BACnet temp
                    // Example: raw 2950 gives 295.0 - 273 = 22.0, shown as "22.0°C".
                    ret = ConvertSensValToTemp(value).ToString("0.0") + "°C";
                    break;
                case 2: //Humidity Sensor
                    ret = ConvertSensValToHum(value) + "%";
                    break;
                case 7: //Union Analog Sensor
                case 102: //BACnet analog
                    // With mDecimals 0 the formatter truncates, so rounding first makes 7.6 show
                    // as 8 rather than 7.
                    double analog = Math.Round(ConvertSensValToAnalog(value), mDecimals);
                    ret = GetAnalogDisplayVal(analog);
                    break;
                case 8: //Union Pulse Sensor
                case 9: //Union Pulse Sensor
                    // Same rounding as the analog branch, applied to the converted pulse value.
                    double pulse = Math.Round(ConvertSensValToPulse(value), mDecimals);
                    ret = GetPulseDisplayVal(pulse);
                    break;
                default: //Light Sensor und UB1v2 sensor
                    double lux = ConvertSensValToLux(value);
                    ret = GetLuxString(lux);
                    break;
            }

            return ret;
        }

        /// <summary>
        /// Fewer decimals as the value grows: whole numbers above 20, one decimal from 1 to 20, two
        /// below 1. From 10000 up the unit shortens to "L", so 12345.6 gives "12346L".
        /// </summary>
        private string GetLuxString(double lux)
        {
			string unit = "Lux";
            // This initial text stays in place for zero, which gives "0Lux".
            string luxStr = lux.ToString();

            if (lux >= 10000)
            {
                unit = "L";
            }

            try
            {
                if (lux > 20)
                {
                    luxStr = Math.Round(lux, 0).ToString();
                }
                else if (lux >= 1)
                {
                    luxStr = Math.Round(lux, 1).ToString();
                }
                else if (lux == 0)
                {
                    lux = 0;
                }
                else
                {
                    luxStr = Math.Round(lux, 2).ToString();
                }
            }
            catch (Exception) { }

            return luxStr + unit;
        }

        /// <summary>
        /// Formats with mDecimals and appends mUnit. Anything longer than six characters becomes
        /// "OVERFL"; for example, 123.45 with "kW" is eight characters.
        /// </summary>
        private string GetAnalogDisplayVal(double value)
        {
            string ret = "";
            if (mDecimals == 2)
            {
                ret = value.ToString("0.00");
            }
            else if (mDecimals == 1)
            {
                ret = value.ToString("0.0");
            }
            else
            {
                // The cast truncates toward zero.
                ret = ((int)value).ToString();
            }
            ret = ret + mUnit;

            if (ret.Length > 6)
            {
                ret = "OVERFL";
            }

            return ret;
        }

        /// <summary>
        /// Appends mRTUnit or mUnit depending on mShowRealTime. When the result is over six
        /// characters it first drops the unit, and only then falls back to "HIGH".
        /// </summary>
        private string GetPulseDisplayVal(double value)
        {
            string ret = "";
            if (mDecimals == 2)
            {
                ret = value.ToString("0.00");
            }
            else if (mDecimals == 1)
            {
                ret = value.ToString("0.0");
            }
            else
            {
                ret = ((int)value).ToString();
            }

            if (mShowRealTime)
            {
                ret = ret + mRTUnit;
            }
            else
            {
                ret = ret + mUnit;
            }

            // Example: "1234.5kWh" has nine characters; without the unit "1234.5" fits, while
            // "12345.6" still does not and becomes "HIGH".
            if (ret.Length > 6)
            {
                if (mShowRealTime)
                {
                    ret = ret.Replace(mRTUnit, "");
                }
                else
                {
                    ret = ret.Replace(mUnit, "");
                }

                //again
                if (ret.Length > 6)
                {
                    ret = "HIGH";
                }
            }

            return ret;
        }

        /// <summary>
        /// Code 1 gives 1 second, 2 gives 60, 3 gives 3600, 4 and 5 give 86400, and any other code
        /// gives 1.
        /// </summary>
        private int SecondsPerTimeBase(int timebase)
        {
            switch (timebase)
            {
                case 1: return 1;
                case 2: return 60;
                case 3: return 3600;
                case 4: case 5: return 3600 * 24;
                default: return 1;
            }
        }

        /// <summary>
        /// Reverse lookup in a 101-entry table whose index is the percentage, so 10 gives 4. Level
        /// 3 is not in the table and maps to 255, mirroring ConvertPercToDimVal(255). Other values
        /// scale linearly: 100 gives round(39.2) = 39.
        /// </summary>
        public static int ConvertDimValToPerc(int val)
        {
            int[] dimTable = { 0, 2, 5, 7, 10, 12, 15, 17, 20, 22, 25, 28, 30, 33, 35, 38, 40, 43, 45, 48, 51, 53, 56, 58, 61, 63, 66, 68, 71, 73, 76, 79,
            81, 84, 86, 89, 91, 94, 96, 99, 102, 104, 107, 109, 112, 114, 117, 119, 122, 124, 127, 130, 132, 135, 137, 140, 142, 145, 147,
            150, 153, 155, 158, 160, 163, 165, 168, 170, 173, 175, 178, 181, 183, 186, 188, 191, 193, 196, 198, 201, 204, 206, 209, 211,
            214, 216, 219, 221, 224, 226, 229, 232, 234, 237, 239, 242, 244, 247, 249, 252, 255 };

            for (int i = 0; i < dimTable.Length; i++)
            {
                if (val == dimTable[i])
                {
                    return i;
                }
            }
            if (val == 3)
            {
                return 255;
            }

            return (int)Math.Round(((double)val / 255) * 100, 0);
        }

        /// <summary>
        /// Percentages 0 to 100 index the table directly, so 4 gives 10. An input of 255 gives 3,
        /// and every other input gives 0.
        /// </summary>
        public static int ConvertPercToDimVal(int val)
        {
            int[] dimTable = { 0, 2, 5, 7, 10, 12, 15, 17, 20, 22, 25, 28, 30, 33, 35, 38, 40, 43, 45, 48, 51, 53, 56, 58, 61, 63, 66, 68, 71, 73, 76, 79,
            81, 84, 86, 89, 91, 94, 96, 99, 102, 104, 107, 109, 112, 114, 117, 119, 122, 124, 127, 130, 132, 135, 137, 140, 142, 145, 147,
            150, 153, 155, 158, 160, 163, 165, 168, 170, 173, 175, 178, 181, 183, 186, 188, 191, 193, 196, 198, 201, 204, 206, 209, 211,
            214, 216, 219, 221, 224, 226, 229, 232, 234, 237, 239, 242, 244, 247, 249, 252, 255, 3 };

            if (val >= 0 && val <= 100)
            {
                return dimTable[val];
            }

            if (val == 255)
            {
                return 3;
            }

            return 0;
        }

        /// <summary>
        /// Raw values are tenths of a kelvin offset by 273, so 2950 gives 22.0. From 32765 up the
        /// raw value is returned unchanged.
        /// </summary>
        public static double ConvertSensValToTemp(int val)
        {
            if (val < 32765)
            {
                return (double)val / 10 - 273;
            }
            else
            {
                return val;
            }
        }

        /// <summary>
        /// Uses half-degree steps offset by 40 and truncates: 21.5 gives (21.5 + 40) * 2 = 123.
        /// Inputs outside -40 to 80 give 0.
        /// </summary>
        public static int ConvertTempToSensVal(double val)
        {
            if (val < -40 || val > 80)
            {
                return 0;
            }
            else
            {
                return (int)((val + 40) * 2);
            }
        }

        /// <summary>
        /// Values up to 100 pass through, negatives included; anything larger becomes 0.
        /// </summary>
        public static int ConvertSensValToHum(int val)
        {
            if (val <= 100)
            {
                return val;
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Math.Round rounds half to even, so 50.5 gives 50. Values outside 0 to 100 give 0.
        /// </summary>
        public static int ConvertHumToSensVal(double val)
        {
            if (val < 0 || val > 100)
            {
                return 0;
            }
            else
            {
                return (int)Math.Round(val, 0);
            }
        }

        /// <summary>
        /// Logarithmic scale with 40 steps per decade: raw 80 gives 10^2 - 1 = 99, and raw 240
        /// gives 999999. Raw values above 240 return 0. The result is rounded with the same
        /// thresholds as GetLuxString.
        /// </summary>
        public static double ConvertSensValToLux(int val)
        {
            double ret = 0;

            if (val <= 240)
            {
                ret = Math.Pow(10, (double)val / 40) - 1;

                if (ret == 255)
                {//weird rounding value
                    ret = 254;
                }
                if (ret > 20)
                {
                    ret = Math.Round(ret, 0);
                }
                else if (ret >= 1)
                {
                    ret = Math.Round(ret, 1);
                }
                else
                {
                    ret = Math.Round(ret, 2);
                }
            }

            return ret;
        }

        /// <summary>
        /// Inverse scale, truncated: 99 lux gives log10(100) * 40 = 80. Inputs above 999999 cap at
        /// 240, the top of ConvertSensValToLux, and negatives give 0.
        /// </summary>
        public static int ConvertLuxToSensVal(double val)
        {
            if (val < 0)
            {
                return 0;
            }
            else if (val > 999999)
            {
                return 240;
            }
            else
            {
                return (int)(Math.Log10(val + 1) * 40);
            }
        }

        /// <summary>
        /// Scales the raw reading linearly into mMin to mMax, with the formula chosen by mSignal;
        /// any other mSignal gives 0.
        /// </summary>
        public double ConvertSensValToAnalog(int value)
        {
            double ret = 0;

            if (mSignal == 1 || mSignal == 0)
            {//0-5V or 0-10V
                // Full scale is 1023 counts: with a range of 0 to 100, raw 512 gives about 50.05.
                ret = ((mMax - mMin) / 1023 * value) + mMin;
            }
            else if (mSignal == 2)
            {//2-10mA
                // 880 counts span the whole range, with mMin at raw 0.
                ret = ((double)(mMax - mMin) / (11 * 80) * value) + mMin;
            }
            else if (mSignal == 3)
            {//4-20mA
                // Offset of 176 counts: raw 176 gives mMin and raw 880 gives mMax, so lower raw
                // values fall below mMin.
                ret = ((mMax - mMin) / (11 * 64) * (value - (11 * 16))) + mMin;
            }

            return ret;
        }

        /// <summary>
        /// In real-time mode: value * RTUnitsPerTotalUnit * seconds per time base / (3600 *
        /// PulseCountPerTotalUnit). For example, 10 pulses, 1000 RT units, time base 3 and 1000
        /// pulses per unit give 10. Otherwise the result is value / PulseCountPerTotalUnit.
        /// </summary>
        public double ConvertSensValToPulse(int value)
        {
            double ret = 0;
            if (mShowRealTime)
            {
                ret = value * ((double)RTUnitsPerTotalUnit * SecondsPerTimeBase(TimeBase)) / (3600d * PulseCountPerTotalUnit);
            }
            else
            {
                ret = (double)value / PulseCountPerTotalUnit;
            }

            return ret;
        }
    }
}
