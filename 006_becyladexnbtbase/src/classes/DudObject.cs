using System.Globalization;

namespace be.cyladex.nbtbase.classes
{
    /// <summary>
    /// DomainUpDown / ComboBox item for a sensor value. It holds either a raw code (the byte the
    /// central unit uses, shown decoded through ProsoftClass.GetFloatValue) or a value that is
    /// already decoded, and shows it with the unit of the sensor type; an item built with a text
    /// shows that text.
    /// </summary>
    public class DudObject
    {
        private float mValue;
        private int mSensType;
        private bool mDecoded;
        private string mText;

        /// <summary>
        /// Item for the raw code index of sensor type sensType; e.g. type 4 code 80 shows "99 Lx",
        /// type 1 code 122 shows "21.0 °C".
        /// </summary>
        public DudObject(int index, int sensType)
        {
            mValue = index;
            mSensType = sensType;
        }

        /// <summary>
        /// Item for a value of sensor type sensType; with decoded set, value is the value itself
        /// (degrees, lux…), otherwise it is a raw code as in the (int, int) constructor.
        /// </summary>
        public DudObject(float value, int sensType, bool decoded)
        {
            mValue = value;
            mSensType = sensType;
            mDecoded = decoded;
        }

        /// <summary>
        /// Item for the raw code index that shows the given text (already scaled with its unit by
        /// the caller).
        /// </summary>
        public DudObject(int index, int sensType, string text)
        {
            mValue = index;
            mSensType = sensType;
            mText = text;
        }

        /// <summary>
        /// The raw code (or the decoded value cut to a whole number).
        /// </summary>
        public int GetIndex()
        {
            return (int)mValue;
        }

        /// <summary>
        /// The number the item holds: the decoded value, or the raw code as a float.
        /// </summary>
        public float GetFloatIndex()
        {
            return mValue;
        }

        /// <summary>
        /// The value with decimals digits after the point (always a point), e.g. 20.0.
        /// </summary>
        public static string StaticToString(float value, int decimals)
        {
            NumberFormatInfo nfi = new NumberFormatInfo();
            nfi.NumberDecimalDigits = decimals;
            return value.ToString("N", nfi);
        }

        public override string ToString()
        {
            if (mText != null)
                return mText;

            float value = mDecoded ? mValue : ProsoftClass.GetFloatValue((byte)GetIndex(), false, mSensType);
            switch (mSensType)
            {
                case 1: case 6: case 101: case 104: case 105: case 106:
                    return StaticToString(value, 1) + " °C";
                case 2:
                    return value + " %";
                case 3: case 4: case 5:
                    return ProsoftClass.RoundLuxFloat(value) + " Lx";
                case 11: // dB KNX, on the same log scale as the lux types
                    return ProsoftClass.RoundLuxFloat(value) + " dB";
                default:
                    return value.ToString();
            }
        }
    }
}
