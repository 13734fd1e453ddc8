using be.cyladex.nbtbase.classes;

namespace be.cyladex.nbtfile.doip.Extensions
{
    /// <summary>
    /// The data bytes of a tunable-white function set (function 220), as the input definition form
    /// builds them for coupled buttons and copies bytes 0..2 as the colour: byte 0 says where the
    /// colour temperature comes from (0 a fixed temperature, 1 a day-light curve function), bytes 1
    /// and 2 hold the temperature in kelvin or the curve's number, high byte first (2700 K = 0x0A,
    /// 0x8C), byte 3 the brightness (0..100 %, 254 = on/off at the last level).
    /// </summary>
    public static class TTFncSetEx
    {
        /// <summary>Byte 0 value of a set that takes a fixed colour temperature.</summary>
        public const byte TC_FIXED_TEMPERATURE = 0;
        /// <summary>Byte 0 value of a set that follows a day-light curve function.</summary>
        public const byte TC_DAYLIGHT_CURVE = 1;

        private const int TC_DATA_LENGTH = 4;

        /// <summary>
        /// Marks the set to follow the day-light curve function at the address; bytes 1 and 2 get
        /// the curve's number.
        /// </summary>
        public static void SetMarkDaylightCurveTc(this TTFncSet functionSet, TTAdres curve)
        {
            byte[] data = GetTcData(functionSet);
            data[0] = TC_DAYLIGHT_CURVE;
            data[1] = (byte)((curve.mNr >> 8) & 0xFF);
            data[2] = (byte)(curve.mNr & 0xFF);
        }

        /// <summary>
        /// Gives the set a fixed colour temperature in kelvin.
        /// </summary>
        public static void SetTemperatureColorTc(this TTFncSet functionSet, short kelvin)
        {
            byte[] data = GetTcData(functionSet);
            data[0] = TC_FIXED_TEMPERATURE;
            data[1] = (byte)((kelvin >> 8) & 0xFF);
            data[2] = (byte)(kelvin & 0xFF);
        }

        /// <summary>
        /// The colour temperature of a set marked with a fixed temperature.
        /// </summary>
        public static short GetTemperatureColorTc(this TTFncSet functionSet)
        {
            byte[] data = GetTcData(functionSet);
            return (short)(data[1] << 8 | data[2]);
        }

        /// <summary>
        /// Whether the set follows a day-light curve instead of a fixed temperature.
        /// </summary>
        public static bool IsMarkedDaylightCurveTc(this TTFncSet functionSet)
        {
            return GetTcData(functionSet)[0] == TC_DAYLIGHT_CURVE;
        }

        public static void SetBrightnessForTc(this TTFncSet functionSet, int brightness)
        {
            GetTcData(functionSet)[3] = (byte)brightness;
        }

        public static int GetBrightnessForTc(this TTFncSet functionSet)
        {
            return GetTcData(functionSet)[3];
        }

        /// <summary>
        /// The set's data, lengthened to the four tunable-white bytes (keeping what it held).
        /// </summary>
        private static byte[] GetTcData(TTFncSet functionSet)
        {
            byte[] data = functionSet.Data;
            if (data == null || data.Length < TC_DATA_LENGTH)
            {
                byte[] longer = new byte[TC_DATA_LENGTH];
                if (data != null)
                    System.Array.Copy(data, longer, data.Length);
                functionSet.Data = longer;
                data = longer;
            }
            return data;
        }
    }
}
