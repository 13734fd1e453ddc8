using System;
using System.Globalization;

namespace be.cyladex.communication.Extensions
{
    /// <summary>
    /// Reads the local copy of a central unit's history logs, laid out as
    /// &lt;doip dir&gt;\YYYY\MM\doip-DD.log. Paths may use '\' or '/'.
    /// </summary>
    public static class StringEx
    {
        private const string DAY_FILE_PREFIX = "doip-";

        /// <summary>
        /// The last part of the path is a year: four digits.
        /// </summary>
        public static bool IsLogYearDirectory(this string path)
        {
            string name = LastPart(path, 0);
            int year;
            return name.Length == 4 && int.TryParse(name, NumberStyles.None, CultureInfo.InvariantCulture, out year);
        }

        /// <summary>
        /// The last part of the path is a month: two digits, 01 to 12.
        /// </summary>
        public static bool IsMonthDirectory(this string path)
        {
            string name = LastPart(path, 0);
            int month;
            return name.Length == 2 && int.TryParse(name, NumberStyles.None, CultureInfo.InvariantCulture, out month) && month >= 1 && month <= 12;
        }

        /// <summary>
        /// The date of a day log: year and month from its two folders, the day from doip-DD.log.
        /// </summary>
        public static DateTime ToDateTimeFromDayPath(this string path)
        {
            string file = LastPart(path, 0);
            string day = file.Substring(DAY_FILE_PREFIX.Length, file.IndexOf('.') - DAY_FILE_PREFIX.Length);
            return new DateTime(int.Parse(LastPart(path, 2), CultureInfo.InvariantCulture),
                int.Parse(LastPart(path, 1), CultureInfo.InvariantCulture),
                int.Parse(day, CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// The part of the path that stands skip parts before the last one.
        /// </summary>
        private static string LastPart(string path, int skip)
        {
            string[] parts = path.Split(new char[] { '\\', '/' }, StringSplitOptions.RemoveEmptyEntries);
            return parts[parts.Length - 1 - skip];
        }
    }
}
