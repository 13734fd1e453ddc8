using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace be.cyladex.nbtbase.classes
{
    /// <summary>
    /// Global settings of the configuration program. They are kept as key=value lines in
    /// Globals.ini in the user's application-data folder (CYLADEX\PROSOFT); the constructor reads
    /// them, WriteSettings stores them. A missing file is created with the defaults, and a missing
    /// or unreadable key keeps its default.
    /// </summary>
    public class ClsGlb
    {
        private const string KEY_SORT_ORDER = "SortOrder";
        private const string KEY_IR_SOFT_PORT = "IrSoftPort";
        private const string KEY_TEMP_SCALE = "TempScale";
        private const string KEY_AT_CYLADEX = "AtCyladex";
        private const string KEY_CLOUD_SERVICE_URL = "CloudServiceUrl";

        /// <summary>
        /// Sort order of the lists: 0 number, 1 room, 2 icon, 3 name.
        /// </summary>
        public static int sortorder = 0;

        /// <summary>
        /// Number of the COM port of the IR flasher ("COM" + number).
        /// </summary>
        public static int mIrSoftPort = 1;

        /// <summary>
        /// Internal (factory) mode: shows the production and test menus and stack traces. Only a
        /// setting in the file turns it on.
        /// </summary>
        public static bool AT_CYLADEX = false;

        /// <summary>
        /// Address of the cloud service (sign-in, installations, relay), by default
        /// "http://127.0.0.1:8480/"; empty when no cloud is set up, which keeps the program
        /// offline.
        /// </summary>
        public static string CloudServiceUrl = "http://127.0.0.1:8480/";

        /// <summary>
        /// Temperature scale sent to the central unit with temperature sensors; the default 1 is
        /// Celsius. It must not be 0, because a 0 in that byte means "no temperature sensor"
        /// (AnalogInputInterface) and 1 is also the GUI type of a temperature sensor (TTSensor).
        /// </summary>
        private static ushort mTempScale = 1;

        /// <summary>
        /// Reads the settings file; creates it with the current values when it does not exist.
        /// Errors (no rights on the folder or the file) are passed to the caller.
        /// </summary>
        public ClsGlb()
        {
            if (File.Exists(SettingsFileName))
                ReadSettings();
            else
                WriteSettings();
        }

        /// <summary>
        /// Full path of the settings file.
        /// </summary>
        private static string SettingsFileName
        {
            get
            {
                string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "CYLADEX", "PROSOFT");
                return Path.Combine(folder, "Globals.ini");
            }
        }

        public static ushort GetTempScale()
        {
            return mTempScale;
        }

        /// <summary>
        /// Gives everyone full control of the file.
        /// </summary>
        public static void SetFilePermission(string filename)
        {
            SystemFunctions.SetFilePermission(filename);
        }

        /// <summary>
        /// Writes every setting to the settings file, creating its folder when needed.
        /// </summary>
        public static void WriteSettings()
        {
            string filename = SettingsFileName;
            Directory.CreateDirectory(Path.GetDirectoryName(filename));
            List<string> lines = new List<string>();
            lines.Add(KEY_SORT_ORDER + "=" + sortorder.ToString(CultureInfo.InvariantCulture));
            lines.Add(KEY_IR_SOFT_PORT + "=" + mIrSoftPort.ToString(CultureInfo.InvariantCulture));
            lines.Add(KEY_TEMP_SCALE + "=" + mTempScale.ToString(CultureInfo.InvariantCulture));
            lines.Add(KEY_AT_CYLADEX + "=" + AT_CYLADEX.ToString(CultureInfo.InvariantCulture));
            lines.Add(KEY_CLOUD_SERVICE_URL + "=" + CloudServiceUrl);
            File.WriteAllLines(filename, lines, Encoding.UTF8);
        }

        private static void ReadSettings()
        {
            foreach (string line in File.ReadAllLines(SettingsFileName, Encoding.UTF8))
            {
                int pos = line.IndexOf('=');
                if (pos <= 0)
                    continue;
                string key = line.Substring(0, pos).Trim();
                string value = line.Substring(pos + 1).Trim();
                int intValue;
                ushort ushortValue;
                bool boolValue;
                switch (key)
                {
                    case KEY_SORT_ORDER:
                        if (int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out intValue))
                            sortorder = intValue;
                        break;
                    case KEY_IR_SOFT_PORT:
                        if (int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out intValue))
                            mIrSoftPort = intValue;
                        break;
                    case KEY_TEMP_SCALE:
                        if (ushort.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out ushortValue))
                            mTempScale = ushortValue;
                        break;
                    case KEY_AT_CYLADEX:
                        if (bool.TryParse(value, out boolValue))
                            AT_CYLADEX = boolValue;
                        break;
                    case KEY_CLOUD_SERVICE_URL:
                        CloudServiceUrl = value;
                        break;
                }
            }
        }
    }
}
