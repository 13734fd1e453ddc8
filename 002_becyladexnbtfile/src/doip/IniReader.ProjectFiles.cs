using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;
using System.Xml;
using be.cyladex.guitable.guitable;
using be.cyladex.irtable.irtable;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtbase.interfaces;
using be.cyladex.nbtbase.MetaData;
using be.cyladex.nbtfile.doip.interfaces;
using be.cyladex.nbtfile.interfaces;
using be.cyladex.oledtable.oledtable;
using NBTTABLE;

namespace be.cyladex.nbtfile.doip
{
    /// <summary>
    /// The readers of the project files other than local.ini (ReadFileV3) and settings.ini
    /// (ReadSettingsV1): each reads back what IniWriter writes for its file, by the version that
    /// description.ini gives for it. A reader that returns a table returns null when the file
    /// cannot be read; ReadFiles then tells the user and stops.
    /// </summary>
    public partial class IniReader : IPassWordRequester, ILogProvider, IDisposable
    {
        private const string FRAME = "TTHIF";
        private const string SERVUS_FRAME = "SERVUS";

        /// <summary>
        /// Folder of the GUI icon library, the one ImportSettings fills.
        /// </summary>
        private static readonly string GUI_ICON_FOLDER = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\CYLADEX\\PROSOFT\\GUI Icons";

        /// <summary>
        /// Signalled by Resume(false), reset by Resume(true): whether the protected read may go
        /// on. A prompt raised on the reader's own thread has resumed it before it returns; one
        /// that answers later (FormMain.GetRoot when called off the UI thread) resumes it then.
        /// </summary>
        private readonly ManualResetEvent mResumed = new ManualResetEvent(true);

        #region IPassWordRequester

        /// <summary>
        /// The password hash of the user, tried as the archive password.
        /// </summary>
        public void SetPwd(string pwd)
        {
            Hash = pwd;
        }

        public void Resume(bool wait)
        {
            if (wait)
                mResumed.Reset();
            else
                mResumed.Set();
        }

        /// <summary>
        /// The user gave up: ReadFromDisk stops and returns null.
        /// </summary>
        public void CancelProtectedAction()
        {
            mCancelSecureAction = true;
        }

        #endregion

        #region Function sets

        /// <summary>
        /// The function set of a "-" line (TTFncSet's layout: tag, function, central, load,
        /// action, level, options, auto-filled, data bytes), brought to its working layout;
        /// hackLoadOfSensor puts the central in the top bits of a sensor load.
        /// </summary>
        public TTFncSet ReadTTFncSet(string[] parts, bool hackLoadOfSensor = true)
        {
            return new TTFncSet(parts, hackLoadOfSensor);
        }

        /// <summary>
        /// The function set of a "-" line as an older FncSet (function, load, level, options,
        /// central), for the objects that still take one (sensors).
        /// </summary>
        public FncSet ReadFncSet(string[] parts, bool hackLoadOfSensor, DoipTable table)
        {
            return GConvertor.ConvertToFncSet(ReadTTFncSet(parts, hackLoadOfSensor), false, false, table);
        }

        #endregion

        #region local.ini

        /// <summary>
        /// A reader of local.ini (Unicode) that has read the opening TTHIF line and the NbtMetaData
        /// lines after it into table.NbtMetaData; line counts the lines read. The closing TTHIF
        /// line is left for the caller.
        /// </summary>
        private StreamReader GetLocalStreamReader(DoipTable table, ref int line)
        {
            StreamReader sr = new StreamReader(mDirName + "\\local.ini", Encoding.Unicode);
            while (sr.Peek() == FRAME[0] || sr.Peek() == NbtMetaData.NBT_TAG[0])
            {
                string header = sr.ReadLine();
                line++;
                if (!header.Equals(FRAME))
                    table.NbtMetaData.ReadFromNbt(header);
            }
            return sr;
        }

        /// <summary>
        /// local.ini of table version 1: read line by line with the version 3 reader, which takes
        /// each line by its tag and logs every line it cannot place.
        /// </summary>
        public DoipTable ReadFileV1(DoipTable table, ICoolingSystemTypeService coolingSystemTypes, IHeatingSystemTypeService heatingSystemTypes)
        {
            return ReadOlderLocalFile(1, table, coolingSystemTypes, heatingSystemTypes);
        }

        /// <summary>
        /// local.ini of table version 2, read as ReadFileV1 reads version 1.
        /// </summary>
        public DoipTable ReadFileV2(DoipTable table, ICoolingSystemTypeService coolingSystemTypes, IHeatingSystemTypeService heatingSystemTypes)
        {
            return ReadOlderLocalFile(2, table, coolingSystemTypes, heatingSystemTypes);
        }

        private DoipTable ReadOlderLocalFile(int version, DoipTable table, ICoolingSystemTypeService coolingSystemTypes, IHeatingSystemTypeService heatingSystemTypes)
        {
            _relayLogStream.OnNext(new LogEntry(Origin.TTTOOLS, "ReadFile", GetType().Name,
                String.Format("local.ini has table version {0}; it is read with the version 3 reader.", version), "", System.Diagnostics.EventLogEntryType.Information));
            return ReadFileV3(table, coolingSystemTypes, heatingSystemTypes);
        }

        #endregion

        #region clocks.ini

        /// <summary>
        /// clocks.ini of clock version 1: the clock lines without the file version line.
        /// </summary>
        public DoipTable ReadClockV1(DoipTable table)
        {
            return ReadClocks(table, false);
        }

        /// <summary>
        /// clocks.ini as WriteClockFile writes it (UTF-8): TTHIF, the clock file version, one
        /// "K;central;index;d/m/y h:m:00;list;repeat count;repeat interval;fnc;cen;load;act;lvl;
        /// opt;days;allow user changes;name" line per clock, TTHIF. The clocks replace those of
        /// the table.
        /// </summary>
        public DoipTable ReadClockV2(DoipTable table)
        {
            return ReadClocks(table, true);
        }

        private DoipTable ReadClocks(DoipTable table, bool withVersion)
        {
            StreamReader reader = null;
            try
            {
                reader = new StreamReader(mDirName + "\\clocks.ini", new UTF8Encoding(false));
                if (!FRAME.Equals(reader.ReadLine()))
                {
                    reader.Close();
                    return null;
                }
                if (withVersion)
                    table.NbtMetaData.SetFileVersion(FileVersionTypes.NbtClock, int.Parse(reader.ReadLine()));
                SortedList<int, TTClockLine> clocks = new SortedList<int, TTClockLine>();
                bool closed = false;
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    if (line.Equals(FRAME))
                    {
                        closed = true;
                        break;
                    }
                    // The name is the last field and may hold ';'.
                    string[] p = line.Split(new char[] { ';' }, 16);
                    if (p[0] != "K")
                        continue;
                    TTClockLine clock = ReadClockLine(p);
                    clocks.Add(clock.mAdres.GetHashCode(), clock);
                }
                reader.Close();
                if (!closed)
                    return null;
                table.clocks = clocks;
                return table;
            }
            catch (Exception ex)
            {
                _relayLogStream.OnNext(new LogEntry(Origin.TTTOOLS, "ReadFile", GetType().Name, String.Format("Failed to read clocks.ini. {0}", ex.Message), ex.StackTrace, System.Diagnostics.EventLogEntryType.Error));
                if (reader != null) reader.Close();
                return null;
            }
        }

        private TTClockLine ReadClockLine(string[] p)
        {
            byte cen = byte.Parse(p[1]);
            short nr = short.Parse(p[2]);
            // "d/m/y h:m:00", written without zero padding.
            string[] dateTime = p[3].Split(' ');
            string[] date = dateTime[0].Split('/');
            string[] time = dateTime[1].Split(':');
            DateTime moment = new DateTime(int.Parse(date[2]), int.Parse(date[1]), int.Parse(date[0]), int.Parse(time[0]), int.Parse(time[1]), 0);
            int list = int.Parse(p[4]);
            int repCount = int.Parse(p[5]);
            int repInterval = int.Parse(p[6]);
            // The output was written in its stored layout (CheckTTFncSetForWrite).
            TTFncSet output = new TTFncSet(byte.Parse(p[7]), short.Parse(p[9]), byte.Parse(p[8]), byte.Parse(p[10]), byte.Parse(p[11]), byte.Parse(p[12]));
            output.CheckTTFncSet();
            bool allowUserChanges = p.Length > 14 && bool.Parse(p[14]);
            string name = p.Length > 15 ? p[15] : "";
            return new TTClockLine(moment, output, list, repCount, repInterval, int.Parse(p[13]), cen, nr, allowUserChanges, name);
        }

        #endregion

        #region cards.ini

        /// <summary>
        /// cards.ini of cards version 1: TTHIF, one "k;name;id;reader;input" line per card, TTHIF.
        /// A card of this version is on a reader of bus 1 of central 1 (TTCard's defaults).
        /// </summary>
        public DoipTable ReadCardV1(DoipTable table)
        {
            return ReadCards(table, 1);
        }

        /// <summary>
        /// cards.ini of cards version 2: as version 1 with the bus before the reader
        /// ("k;name;id;bus;reader;input").
        /// </summary>
        public DoipTable ReadCardV2(DoipTable table)
        {
            return ReadCards(table, 2);
        }

        /// <summary>
        /// cards.ini of cards version 3: as version 2 with the central before the bus
        /// ("k;name;id;central;bus;reader;input").
        /// </summary>
        public DoipTable ReadCardV3(DoipTable table)
        {
            return ReadCards(table, 3);
        }

        private DoipTable ReadCards(DoipTable table, int version)
        {
            StreamReader reader = null;
            try
            {
                reader = new StreamReader(mDirName + "\\cards.ini", true);
                if (!FRAME.Equals(reader.ReadLine()))
                {
                    reader.Close();
                    return null;
                }
                List<TTCard> cards = new List<TTCard>();
                bool closed = false;
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    if (line.Equals(FRAME))
                    {
                        closed = true;
                        break;
                    }
                    string[] p = line.Split(';');
                    if (p[0] != "k")
                        continue;
                    TTCard card = new TTCard(p[1], UInt32.Parse(p[2]));
                    int field = 3;
                    if (version >= 3) card.mCentrale = byte.Parse(p[field++]);
                    if (version >= 2) card.mBus = byte.Parse(p[field++]);
                    card.Reader = byte.Parse(p[field++]);
                    card.Input = byte.Parse(p[field]);
                    cards.Add(card);
                }
                reader.Close();
                if (!closed)
                    return null;
                table.cards = cards;
                return table;
            }
            catch (Exception ex)
            {
                _relayLogStream.OnNext(new LogEntry(Origin.TTTOOLS, "ReadFile", GetType().Name, String.Format("Failed to read cards.ini. {0}", ex.Message), ex.StackTrace, System.Diagnostics.EventLogEntryType.Error));
                if (reader != null) reader.Close();
                return null;
            }
        }

        #endregion

        #region sensors.ini

        /// <summary>
        /// sensors.ini of sensor version 1: the setpoint lines without the file version line.
        /// </summary>
        public DoipTable ReadSensV1(DoipTable table)
        {
            return ReadSensors(table, false);
        }

        /// <summary>
        /// sensors.ini as WriteSensFile writes it (ASCII): TTHIF, the sensor file version, one
        /// "S;key;…" line per sensor of the table, TTHIF. A temperature sensor has day, standby,
        /// night and cooling night as 16-bit values, types 7, 102, 8 and 9 day and night as
        /// 16-bit values, the others day and night as bytes.
        /// </summary>
        public DoipTable ReadSensV2(DoipTable table)
        {
            return ReadSensors(table, true);
        }

        private DoipTable ReadSensors(DoipTable table, bool withVersion)
        {
            StreamReader reader = null;
            try
            {
                reader = new StreamReader(mDirName + "\\sensors.ini", Encoding.ASCII);
                if (!FRAME.Equals(reader.ReadLine()))
                {
                    reader.Close();
                    return null;
                }
                if (withVersion)
                    table.NbtMetaData.SetFileVersion(FileVersionTypes.NbtSensor, int.Parse(reader.ReadLine()));
                bool closed = false;
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    if (line.Equals(FRAME))
                    {
                        closed = true;
                        break;
                    }
                    string[] p = line.Split(';');
                    if (p[0] != "S")
                        continue;
                    int key = int.Parse(p[1]);
                    if (!table.Sensors.ContainsKey(key))
                    {
                        _relayLogStream.OnNext(new LogEntry(Origin.TTTOOLS, "ReadFile", GetType().Name, String.Format("sensors.ini names sensor {0}, which the table does not have.", key), "", System.Diagnostics.EventLogEntryType.Warning));
                        continue;
                    }
                    TTSensor sensor = table.Sensors[key];
                    int type = sensor.GetSensType();
                    if (sensor.IsTemperatureSensor())
                    {
                        sensor.SetDayShort(short.Parse(p[2]));
                        sensor.SetStandbyShort(short.Parse(p[3]));
                        sensor.SetNightShort(short.Parse(p[4]));
                        sensor.SetCoolingNightShort(short.Parse(p[5]));
                    }
                    else if (type == 7 || type == 102 || type == 8 || type == 9)
                    {
                        sensor.SetDayShort(short.Parse(p[2]));
                        sensor.SetNightShort(short.Parse(p[3]));
                    }
                    else
                    {
                        sensor.SetDayByte(byte.Parse(p[2]));
                        sensor.SetNightByte(byte.Parse(p[3]));
                    }
                }
                reader.Close();
                if (!closed)
                    return null;
                return table;
            }
            catch (Exception ex)
            {
                _relayLogStream.OnNext(new LogEntry(Origin.TTTOOLS, "ReadFile", GetType().Name, String.Format("Failed to read sensors.ini. {0}", ex.Message), ex.StackTrace, System.Diagnostics.EventLogEntryType.Error));
                if (reader != null) reader.Close();
                return null;
            }
        }

        #endregion

        #region lics.ini, users.ini, mitsubishi

        /// <summary>
        /// lics.ini (ASCII, between TTHIF lines): one line per licence as TTLicense.WriteToNbt
        /// writes it. The licences replace those of the table.
        /// </summary>
        public void ReadLicV(DoipTable table)
        {
            StreamReader reader = null;
            try
            {
                reader = new StreamReader(mDirName + "\\lics.ini", Encoding.ASCII);
                List<TTLicense> licenses = new List<TTLicense>();
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    if (line.Equals(FRAME) || line.Equals(""))
                        continue;
                    TTLicense license = new TTLicense();
                    license.InitFromNbt(line, 1);
                    licenses.Add(license);
                }
                reader.Close();
                table.licenties = licenses;
            }
            catch (Exception ex)
            {
                _relayLogStream.OnNext(new LogEntry(Origin.TTTOOLS, "ReadFile", GetType().Name, String.Format("Failed to read lics.ini. {0}", ex.Message), ex.StackTrace, System.Diagnostics.EventLogEntryType.Error));
                if (reader != null) reader.Close();
            }
        }

        /// <summary>
        /// users.ini (UTF-8) into table.users, as UserTable.WriteToNbt wrote it.
        /// </summary>
        public void ReadUserFile(DoipTable table, int version)
        {
            StreamReader reader = null;
            try
            {
                reader = new StreamReader(mDirName + "\\users.ini", new UTF8Encoding(false));
                table.users.ReadFromNbt(reader, version);
                reader.Close();
            }
            catch (Exception ex)
            {
                _relayLogStream.OnNext(new LogEntry(Origin.TTTOOLS, "ReadFile", GetType().Name, String.Format("Failed to read users.ini. {0}", ex.Message), ex.StackTrace, System.Diagnostics.EventLogEntryType.Error));
                if (reader != null) reader.Close();
            }
        }

        /// <summary>
        /// The Mitsubishi speed map, read from the work folder as WriteToFile writes it there;
        /// a project without a WAY interface has none and keeps the default map.
        /// </summary>
        public DoipTable ReadMitsubishiSpeed(DoipTable table)
        {
            try
            {
                table.mitsubishiSpeeds.ReadFromFile(mDirName);
            }
            catch (Exception ex)
            {
                _relayLogStream.OnNext(new LogEntry(Origin.TTTOOLS, "ReadFile", GetType().Name, String.Format("Failed to read the Mitsubishi speed map. {0}", ex.Message), ex.StackTrace, System.Diagnostics.EventLogEntryType.Error));
            }
            return table;
        }

        #endregion

        #region IR database, OLED icons

        /// <summary>
        /// The IR/serial types of an IR database file go into the library; types that differ
        /// from a library type of the same brand and name are handed to IRDB_Duplicates_Read.
        /// A missing file (a project without IR devices) adds nothing.
        /// </summary>
        public void ReadIrdb(string filename, DoipTable table)
        {
            if (!File.Exists(filename))
                return;
            try
            {
                SortedList<string, SerialBrand> duplicates = new SerialLibrary().ReadIRDB(filename, false);
                if (duplicates.Count > 0 && IRDB_Duplicates_Read != null)
                    IRDB_Duplicates_Read(duplicates, table);
            }
            catch (Exception ex)
            {
                _relayLogStream.OnNext(new LogEntry(Origin.TTTOOLS, "ReadFile", GetType().Name, String.Format("Failed to read IR database {0}. {1}", filename, ex.Message), ex.StackTrace, System.Diagnostics.EventLogEntryType.Error));
            }
        }

        /// <summary>
        /// The user OLED icons of a folder ("&lt;name&gt;-on.png", "&lt;name&gt;-off.png", as
        /// WriteOLEDS exports them): an icon the library lacks is added to it and saved in the
        /// user icon folder; icons whose name the library has with other content are handed to
        /// OLED_Duplicates_Read. A missing folder adds nothing.
        /// </summary>
        public void ReadOledIcons(string folder, DoipTable table)
        {
            if (!Directory.Exists(folder))
                return;
            SortedList<string, OLEDIcon> read = new OLEDLibrary().readOLEDIcons(folder, false);
            SortedList<string, OLEDIcon> duplicates = new SortedList<string, OLEDIcon>();
            foreach (KeyValuePair<string, OLEDIcon> entry in read)
            {
                if (!OLEDLibrary.mOledIcons.ContainsKey(entry.Key))
                {
                    OLEDLibrary.mOledIcons.Add(entry.Key, entry.Value);
                    try
                    {
                        entry.Value.Save();
                    }
                    catch (Exception ex)
                    {
                        _relayLogStream.OnNext(new LogEntry(Origin.TTTOOLS, "ReadFile", GetType().Name, String.Format("Failed to save OLED icon {0}. {1}", entry.Key, ex.Message), ex.StackTrace, System.Diagnostics.EventLogEntryType.Warning));
                    }
                }
                else if (!OLEDLibrary.mOledIcons[entry.Key].Equals(entry.Value))
                {
                    duplicates.Add(entry.Key, entry.Value);
                }
            }
            if (duplicates.Count > 0 && OLED_Duplicates_Read != null)
                OLED_Duplicates_Read(duplicates, table);
        }

        #endregion

        #region servus*.ini

        /// <summary>
        /// servus&lt;key&gt;.ini (Unicode) as WriteServussen writes it: SERVUS, "r;slot;fnc;load;opt"
        /// per room, "i;category;room;slot;fnc;load;cen;opt" per item, "s;setting;value" per
        /// setting, SERVUS. The panel replaces the one of the table under that key.
        /// </summary>
        public DoipTable ReadServusV1(DoipTable table, string filename)
        {
            StreamReader reader = null;
            try
            {
                string name = Path.GetFileNameWithoutExtension(filename);
                int key = int.Parse(name.Substring(name.IndexOf("servus") + "servus".Length));
                reader = new StreamReader(filename, Encoding.Unicode);
                if (!SERVUS_FRAME.Equals(reader.ReadLine()))
                {
                    reader.Close();
                    return null;
                }
                Servus servus = new Servus();
                bool closed = false;
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    if (line.Equals(SERVUS_FRAME))
                    {
                        closed = true;
                        break;
                    }
                    string[] p = line.Split(';');
                    switch (p[0])
                    {
                        case "r":
                            SetServusItem(servus.rooms, int.Parse(p[1]), int.Parse(p[2]), int.Parse(p[3]), 0, int.Parse(p[4]));
                            break;
                        case "i":
                            SetServusItem(servus.icons[int.Parse(p[1]), int.Parse(p[2])], int.Parse(p[3]), int.Parse(p[4]), int.Parse(p[5]), int.Parse(p[6]), int.Parse(p[7]));
                            break;
                        case "s":
                            servus.mSettings[int.Parse(p[1])] = int.Parse(p[2]);
                            break;
                    }
                }
                reader.Close();
                if (!closed)
                    return null;
                table.servussen[key] = servus;
                return table;
            }
            catch (Exception ex)
            {
                _relayLogStream.OnNext(new LogEntry(Origin.TTTOOLS, "ReadFile", GetType().Name, String.Format("Failed to read {0}. {1}", filename, ex.Message), ex.StackTrace, System.Diagnostics.EventLogEntryType.Error));
                if (reader != null) reader.Close();
                return null;
            }
        }

        /// <summary>
        /// Fills a slot of the list; the slots up to it count as used (unused slots keep
        /// function 0, which the writer leaves out).
        /// </summary>
        private static void SetServusItem(ItemList list, int slot, int fnc, int load, int cen, int options)
        {
            list.fnc[slot] = fnc;
            list.load[slot] = load;
            list.mCen[slot] = cen;
            list.options[slot] = options;
            if (list.count < slot + 1)
                list.count = slot + 1;
        }

        #endregion

        #region aurus*.ini

        /// <summary>
        /// aurus&lt;address hash&gt;.ini (Unicode) as WriteOLED writes it: between its TTHIF lines
        /// "v;1", "o;vertical", then per page "p;index;name" and per button
        /// "b;slot;coupling;image;text 1;text 2;arrow" (a single space for an empty field). The
        /// layout goes to the OLED panel at that address. True when the layout could not be
        /// given to a panel (no OLED panel there, or the file is damaged); ReadFiles then warns
        /// the user once.
        /// </summary>
        public bool ReadOLEDV1(DoipTable table, string filename)
        {
            StreamReader reader = null;
            try
            {
                string name = Path.GetFileNameWithoutExtension(filename);
                int key = int.Parse(name.Substring("aurus".Length));
                AURUS_OLED_Interface panel = null;
                if (table.InputInterfaces.ContainsKey(key))
                    panel = table.InputInterfaces[key] as AURUS_OLED_Interface;
                if (panel == null)
                {
                    _relayLogStream.OnNext(new LogEntry(Origin.TTTOOLS, "ReadFile", GetType().Name, String.Format("{0} belongs to no OLED panel of the table.", filename), "", System.Diagnostics.EventLogEntryType.Warning));
                    return true;
                }
                reader = new StreamReader(filename, Encoding.Unicode);
                OLEDTable oled = new OLEDTable();
                OLEDPage page = null;
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    string[] p = line.Split(';');
                    switch (p[0])
                    {
                        case "o":
                            oled.setVertical(bool.Parse(p[1]));
                            break;
                        case "p":
                            page = oled.mPages[int.Parse(p[1])];
                            page.mName = line.Substring(line.IndexOf(';', 2) + 1);
                            break;
                        case "b":
                            OLEDButton button = page.mButtons[int.Parse(p[1])];
                            button.mCoupled = int.Parse(p[2]);
                            button.mImageName = FromOledField(p[3]);
                            button.mText.Clear();
                            string text1 = FromOledField(p[4]) ?? "";
                            string text2 = FromOledField(p[5]) ?? "";
                            if (text1 != "" || text2 != "") button.mText.Add(text1);
                            if (text2 != "") button.mText.Add(text2);
                            button.mArrowName = FromOledField(p[6]);
                            break;
                    }
                }
                reader.Close();
                panel.mOledTable = oled;
                return false;
            }
            catch (Exception ex)
            {
                _relayLogStream.OnNext(new LogEntry(Origin.TTTOOLS, "ReadFile", GetType().Name, String.Format("Failed to read {0}. {1}", filename, ex.Message), ex.StackTrace, System.Diagnostics.EventLogEntryType.Error));
                if (reader != null) reader.Close();
                return true;
            }
        }

        /// <summary>
        /// A field of aurus*.ini: the single space WriteOLED writes for an empty field is null.
        /// </summary>
        private static string FromOledField(string field)
        {
            if (field == " ")
                return null;
            return field;
        }

        #endregion

        #region GUI folders

        /// <summary>
        /// A GUI folder of gui version 1: as version 2, but the file has no pop-up layout for the
        /// buttons; each button is handed to GUI_Button_V1_Read to get one for the GUI's skin.
        /// </summary>
        public DoipTable ReadGuiV1(DoipTable table, DirectoryInfo guiFolder)
        {
            return ReadGui(table, guiFolder, 1);
        }

        /// <summary>
        /// A GUI folder (GUI_&lt;n&gt;) as WriteGui writes it for the project: output.xml (the
        /// GUI: HUIS with its LICENSES and its PAGES, read by DoipGuiTable.ReadFromXml) and the
        /// page and button images beside it. The GUI is added to the table, its licences to the
        /// table's GUI licences.
        /// </summary>
        public DoipTable ReadGuiV2(DoipTable table, DirectoryInfo guiFolder)
        {
            return ReadGui(table, guiFolder, 2);
        }

        private DoipTable ReadGui(DoipTable table, DirectoryInfo guiFolder, int version)
        {
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(guiFolder.FullName + "\\output.xml");
                DoipGuiTable gui = new DoipGuiTable("", 0);
                gui.ReadFromXml(doc);
                gui.mSavePath = guiFolder.Name;

                // Every GUI file lists all GUI licences of the project; each is taken once.
                foreach (XmlElement license in doc.DocumentElement.SelectNodes("LICENSES/LICENSE"))
                {
                    string code = license.GetAttribute("lic");
                    if (!table.guilics.Exists(l => l.mLicCode == code))
                        table.guilics.Add(new GuiLicense(code, license.GetAttribute("pc"), license.GetAttribute("act"), license.GetAttribute("licname")));
                }

                foreach (GuiPage page in gui.mPages)
                {
                    foreach (GuiButton button in page.mItems)
                    {
                        CheckGuiLibraryImage(guiFolder, button);
                        if (version < 2 && GUI_Button_V1_Read != null)
                            GUI_Button_V1_Read(gui.mSkin, button, table);
                    }
                }

                table.AddGUI(gui);
                return table;
            }
            catch (Exception ex)
            {
                _relayLogStream.OnNext(new LogEntry(Origin.TTTOOLS, "ReadFile", GetType().Name, String.Format("Failed to read GUI folder {0}. {1}", guiFolder.Name, ex.Message), ex.StackTrace, System.Diagnostics.EventLogEntryType.Error));
                return null;
            }
        }

        /// <summary>
        /// A button whose image came with the project (a file of the GUI folder) shows the GUI
        /// icon library's file of the same name instead when that file has the same content; when
        /// its content differs, the button is handed to GUI_Duplicate_Image_Read.
        /// </summary>
        private void CheckGuiLibraryImage(DirectoryInfo guiFolder, GuiButton button)
        {
            FileInfo image;
            try
            {
                image = button.GetImageFileInfo();
            }
            catch (Exception)
            {
                // The button has no image.
                return;
            }
            if (!image.Exists || !string.Equals(image.DirectoryName, guiFolder.FullName, StringComparison.OrdinalIgnoreCase))
                return;
            string libraryImage = FindGuiLibraryImage(image.Name);
            if (libraryImage == null)
                return;
            if (SameFileContent(libraryImage, image.FullName))
                button.SetImageFromFilePath(libraryImage);
            else if (GUI_Duplicate_Image_Read != null)
                GUI_Duplicate_Image_Read(button, guiFolder.FullName, image.Name, button.mMotor, button.mName);
        }

        /// <summary>
        /// The path of the GUI icon library's file of a GUI folder's image, or null. The GUI
        /// folder's name starts with the two letters of the library name (panel and kind, see
        /// GuiButton.GetImageFileInfo); the library file, in the folder of its panel, has the
        /// rest of the name.
        /// </summary>
        private static string FindGuiLibraryImage(string fileName)
        {
            if (fileName.Length <= 2)
                return null;
            string panel = Path.Combine(GUI_ICON_FOLDER, fileName[0] == 'U' ? "User" : "Cyladex");
            if (!Directory.Exists(panel))
                return null;
            string[] found = Directory.GetFiles(panel, fileName.Substring(2), SearchOption.AllDirectories);
            return found.Length > 0 ? found[0] : null;
        }

        private static bool SameFileContent(string path1, string path2)
        {
            byte[] bytes1 = File.ReadAllBytes(path1);
            byte[] bytes2 = File.ReadAllBytes(path2);
            if (bytes1.Length != bytes2.Length)
                return false;
            for (int i = 0; i < bytes1.Length; i++)
            {
                if (bytes1[i] != bytes2[i])
                    return false;
            }
            return true;
        }

        #endregion

        #region IDisposable

        /// <summary>
        /// Completing the log subject ends every log subscription.
        /// </summary>
        public void Dispose()
        {
            _relayLogStream.OnCompleted();
            mResumed.Close();
        }

        #endregion
    }
}
