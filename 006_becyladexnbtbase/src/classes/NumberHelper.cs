using System;
using System.Globalization;
using System.Text.RegularExpressions;

namespace be.cyladex.nbtbase.classes
{
    /// <summary>
    /// Number conversions for file contents and typed text.
    /// </summary>
    public static class NumberHelper
    {
        private static readonly Regex NumberInText = new Regex(@"[-+]?\d+([.,]\d+)?");

        /// <summary>
        /// The float with a point as decimal separator whatever the culture, as written in the
        /// project files (e.g. 0.5, -12.25).
        /// </summary>
        public static string FloatToCultureInvariantString(float value)
        {
            return value.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The four bytes of value, least significant first (the order of the sums in front of
        /// the panel files).
        /// </summary>
        public static byte[] IntToByteArray(int value)
        {
            return new byte[]
            {
                (byte)(value & 0xff),
                (byte)((value >> 8) & 0xff),
                (byte)((value >> 16) & 0xff),
                (byte)((value >> 24) & 0xff)
            };
        }

        /// <summary>
        /// The first number in a typed or shown text, with a point or a comma as decimal
        /// separator and any unit around it ignored: "21.5 °C" and "21,5" give 21.5, "57 Lx" gives
        /// 57. Throws a FormatException when the text holds no number.
        /// </summary>
        public static double GetDoubleFromText(string text)
        {
            Match match = NumberInText.Match(text ?? "");
            if (!match.Success)
                throw new FormatException("No number in \"" + text + "\"");
            return double.Parse(match.Value.Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture);
        }
    }
}
