using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using be.cyladex.irtable.irtable.serialtype;

namespace be.cyladex.irtable.irtable
{
    /// <summary>
    /// The IR database: every brand and its device types, kept in mSerialBrands, read from and
    /// saved to .irdb files (the user's database custom.irdb, a project's irdb.ini, the custom.irdb
    /// sent to the central units).
    /// The file is text, one record a line, fields split by ";". Per device type:
    ///   SETUP;brand;type;protocol;devtype;;;;;;12;communication (6 fields);counts (4);query;
    ///     receive codes;receive start byte;receive stop byte      (SerialTypeAV.WriteSetup)
    ///   COMMENT;brand;type;text                                    one line per comment line
    ///   CODE;brand;type;protocol;devtype;name;display name;direction;part;zone/source nr;
    ///     encoding;p1;p2;p3;p4;p5;length;byte;byte...              one line per code part
    /// The SETUP line comes first; communication 0 (IP) selects the IP form of the type.
    /// </summary>
    public class SerialLibrary
    {
        private const string SETUP = "SETUP";
        private const string COMMENT = "COMMENT";
        private const string CODE = "CODE";
        private const int CODE_FIXED_FIELDS = 17;

        /// <summary>
        /// The brands of the database, keyed by name.
        /// </summary>
        public static SortedList<string, SerialBrand> mSerialBrands = new SortedList<string, SerialBrand>();

        /// <summary>
        /// The user's database: %ProgramData%\CYLADEX\PROSOFT\custom.irdb.
        /// </summary>
        private static string DefaultFileName
        {
            get
            {
                return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "CYLADEX", "PROSOFT", "custom.irdb");
            }
        }

        /// <summary>
        /// The type of the device's brand and type, or null when the database does not have it.
        /// </summary>
        public static SerialType GetSerialTypeForDevice(TTSerialDevice device)
        {
            SerialBrand brand;
            SerialType type;
            if (device.mBrand == null || device.mType == null || !mSerialBrands.TryGetValue(device.mBrand, out brand))
                return null;
            if (!brand.mTypes.TryGetValue(device.mType, out type))
                return null;
            return type;
        }

        /// <summary>
        /// The codes every zone of an amplifier has, in the order they are shown: system on/off,
        /// the eight source selections, volume up and down (plain, start and stop), mute and, when
        /// the amplifier controls its sources, the source codes (play, stop, presets, extras).
        /// Keyed by that order.
        /// </summary>
        public static SortedList<int, string> GetAmplifierActions(bool ampControlsSources)
        {
            List<string> names = new List<string>();
            names.Add("SYSTEM ON");
            names.Add("SYSTEM OFF");
            for (int i = 1; i <= 8; i++)
                names.Add("SELECT SRC" + i);
            names.Add("VOLUME UP");
            names.Add("VOLUME UP START");
            names.Add("VOLUME UP STOP");
            names.Add("VOLUME DOWN");
            names.Add("VOLUME DOWN START");
            names.Add("VOLUME DOWN STOP");
            names.Add("MUTE");
            if (ampControlsSources)
            {
                names.Add("PLAY");
                names.Add("STOP");
                names.Add("PRESET +");
                names.Add("PRESET -");
                for (int i = 0; i < 10; i++)
                    names.Add("PRESET " + i);
                for (int i = 1; i <= 10; i++)
                    names.Add("EXTRA " + i);
            }
            SortedList<int, string> actions = new SortedList<int, string>();
            for (int i = 0; i < names.Count; i++)
                actions.Add(i, names[i]);
            return actions;
        }

        /// <summary>
        /// Saves the types of the Cyladex database (cyladex) or of the user (not cyladex) to
        /// fileName; "" is the user's database.
        /// </summary>
        public void SaveIRDB(string fileName, bool cyladex)
        {
            SaveIRDB(fileName, cyladex, null, false);
        }

        /// <summary>
        /// Saves the types of the Cyladex database (cyladex) or of the user (not cyladex) to
        /// fileName ("" is the user's database), only those that devices lists (brand → type
        /// names) when it is not null. A file for the central units (centralUnit) leaves out the
        /// comments.
        /// </summary>
        public void SaveIRDB(string fileName, bool cyladex, SortedList<string, List<string>> devices, bool centralUnit)
        {
            if (fileName == "")
            {
                fileName = DefaultFileName;
                Directory.CreateDirectory(Path.GetDirectoryName(fileName));
            }
            using (StreamWriter w = new StreamWriter(fileName, false))
            {
                foreach (SerialBrand brand in mSerialBrands.Values)
                {
                    foreach (KeyValuePair<string, SerialType> entry in brand.mTypes)
                    {
                        if (entry.Value.mCyladex != cyladex)
                            continue;
                        if (devices != null && (!devices.ContainsKey(brand.mName) || !devices[brand.mName].Contains(entry.Key)))
                            continue;
                        WriteType(w, brand.mName, entry.Key, entry.Value, centralUnit);
                    }
                }
            }
        }

        private static void WriteType(StreamWriter w, string brandName, string typeName, SerialType type, bool centralUnit)
        {
            type.WriteSetup(w, brandName, typeName);
            if (!centralUnit && !string.IsNullOrEmpty(type.mComments))
            {
                foreach (string line in type.mComments.Split(new string[] { "\r\n" }, StringSplitOptions.None))
                    w.WriteLine(COMMENT + ";" + brandName + ";" + typeName + ";" + line);
            }
            foreach (SerialCode code in type.GetCodesToSave())
                WriteCode(w, brandName, typeName, type, code);
            foreach (SerialCode code in type.mRcvCodes)
                WriteCode(w, brandName, typeName, type, code);
        }

        private static void WriteCode(StreamWriter w, string brandName, string typeName, SerialType type, SerialCode code)
        {
            foreach (SerialCodePart part in code.GetSerialCodePartList())
            {
                List<string> fields = new List<string>();
                fields.Add(CODE);
                fields.Add(brandName);
                fields.Add(typeName);
                fields.Add(type.mProtocolAsString);
                fields.Add(code.mDevType);
                fields.Add(code.mName);
                fields.Add(code.DispName);
                fields.Add(part.mDirection);
                fields.Add(part.mVolgNr.ToString(CultureInfo.InvariantCulture));
                fields.Add(code.mZoneSourceNr == 0 ? "" : code.mZoneSourceNr.ToString(CultureInfo.InvariantCulture));
                fields.Add(part.DataEncoding);
                fields.AddRange(part.Parameters);
                fields.Add(part.GetLength().ToString(CultureInfo.InvariantCulture));
                for (int i = 0; i < part.GetLength(); i++)
                    fields.Add(part.GetCodeBytes()[i].ToString(CultureInfo.InvariantCulture));
                w.WriteLine(string.Join(";", fields));
            }
        }

        /// <summary>
        /// Reads an IR database file ("" is the user's database); its types are marked as Cyladex
        /// types when cyladex. A type the database does not have yet is added to it; a type it has
        /// that differs is not, but returned among the duplicates (brand → its differing types),
        /// for the caller to settle.
        /// </summary>
        public SortedList<string, SerialBrand> ReadIRDB(string fileName, bool cyladex)
        {
            if (fileName == "")
                fileName = DefaultFileName;
            SortedList<string, SerialBrand> read = new SortedList<string, SerialBrand>();
            using (StreamReader reader = new StreamReader(fileName))
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    string[] fields = line.Split(';');
                    if (fields[0] == SETUP)
                    {
                        SerialTypeAV type = CreateType(fields, cyladex);
                        if (type == null)
                            continue;
                        if (!read.ContainsKey(fields[1]))
                            read.Add(fields[1], new SerialBrand(fields[1]));
                        read[fields[1]].mTypes[fields[2]] = type;
                        continue;
                    }
                    SerialBrand brand;
                    SerialType readType;
                    if (!read.TryGetValue(fields[1], out brand) || !brand.mTypes.TryGetValue(fields[2], out readType))
                        continue;
                    if (fields[0] == COMMENT)
                        AddComment(readType, line);
                    else if (fields[0] == CODE)
                        AddCode(readType, fields);
                }
            }

            SortedList<string, SerialBrand> duplicates = new SortedList<string, SerialBrand>();
            foreach (SerialBrand brand in read.Values)
            {
                if (!mSerialBrands.ContainsKey(brand.mName))
                    mSerialBrands.Add(brand.mName, new SerialBrand(brand.mName));
                SerialBrand libraryBrand = mSerialBrands[brand.mName];
                foreach (KeyValuePair<string, SerialType> entry in brand.mTypes)
                {
                    if (!libraryBrand.mTypes.ContainsKey(entry.Key))
                    {
                        libraryBrand.mTypes.Add(entry.Key, entry.Value);
                    }
                    else if (!libraryBrand.mTypes[entry.Key].Equals(entry.Value))
                    {
                        if (!duplicates.ContainsKey(brand.mName))
                            duplicates.Add(brand.mName, new SerialBrand(brand.mName));
                        duplicates[brand.mName].mTypes.Add(entry.Key, entry.Value);
                    }
                }
            }
            return duplicates;
        }

        /// <summary>
        /// The type of a SETUP line, or null for a device type SerialTypeAV does not make.
        /// </summary>
        private static SerialTypeAV CreateType(string[] f, bool cyladex)
        {
            string name = f[2];
            string protocol = f[3];
            string devType = f[4];
            if (f[11] == "0")
            {
                return SerialTypeAV.CreateSerialTypeAV(name, protocol, devType, f[12], ToByte(f[13]), ToByte(f[14]),
                    ToByte(f[17]), ToByte(f[18]), ToByte(f[20]), ToByte(f[21]), ToByte(f[22]), cyladex,
                    new byte[] { ToByte(f[23]) }, new byte[] { ToByte(f[24]) });
            }
            return SerialTypeAV.CreateSerialTypeAV(name, protocol, ToByte(f[11]), ToByte(f[12]), ToByte(f[13]), ToByte(f[14]),
                ToByte(f[15]), ToByte(f[17]), ToByte(f[18]), ToByte(f[19]), ToByte(f[20]), ToByte(f[21]), ToByte(f[22]),
                cyladex, devType, ToByte(f[23]), ToByte(f[24]));
        }

        private static void AddComment(SerialType type, string line)
        {
            string text = line.Split(new char[] { ';' }, 4)[3];
            if (type.mComments == "")
                type.mComments = text;
            else
                type.mComments += "\r\n" + text;
        }

        /// <summary>
        /// IR types take the part as an IR code, RS232 and IP types as an RS232 code.
        /// </summary>
        private static void AddCode(SerialType type, string[] f)
        {
            int length = int.Parse(f[16], CultureInfo.InvariantCulture);
            byte[] codeBytes = new byte[length];
            for (int i = 0; i < length; i++)
                codeBytes[i] = ToByte(f[CODE_FIXED_FIELDS + i]);
            if (type.UsesHumanEditableCodes)
                type.AddRS232Code(f[5], f[6], f[4], f[7], f[8], f[9], f[10], f[11], f[12], f[13], f[14], f[15], f[16], codeBytes);
            else
                type.AddIRCode(type.SerialOutputType, f[5], f[6], f[4], f[7], f[9], codeBytes, f[8]);
        }

        private static byte ToByte(string field)
        {
            return field == "" ? (byte)0 : byte.Parse(field, CultureInfo.InvariantCulture);
        }
    }
}
