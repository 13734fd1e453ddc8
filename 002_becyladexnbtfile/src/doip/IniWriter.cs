/*
 * Turns an in-memory installation table into the files that a saved project or the central units
 * need, and packs them. WriteToDisk and the first WriteToMicros run a chain of private writers,
 * each putting one ini, xml or binary file into a working folder. They then zip a chosen set of
 * those files and wrap the zip in a container with filler, version and system bytes. The second
 * WriteToMicros writes per-central config and inverted diagnostics files, WriteGui writes one
 * GUI's folder and xml, and the OLED writers build checksummed binary page, text and icon images.
 * Writers share the working folder through DirName and report failures by return value, message
 * box or the LogStream subject.
 */
using System;
using System.Collections.Generic;
using System.Text;
using NBTTABLE;
using System.IO;
using be.cyladex.nbtfile.doip.motors;
using be.cyladex.nbtfile.doip.interfaces;
using be.cyladex.nbtfile.interfaces;
using System.Windows.Forms;
using be.cyladex.oledtable.oledtable;
using System.Diagnostics;
using System.Resources;
using be.cyladex.irtable.irtable;
using be.cyladex.irtable.irtable.serialtype;
using System.Drawing;
using System.Xml;
using System.Reflection;
using be.cyladex.guitable.guitable;
using be.cyladex.nbtfile.users;
using be.cyladex.nbtfile.initable;
using NBTTABLE.constants;
using System.Collections;
using be.cyladex.nbtbase.constants;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtbase.interfaces;
using be.cyladex.nbtfile.classes;
using be.cyladex.serialtable.serialtable.guitools;
using System.Reactive.Subjects;
using LogEntry = be.cyladex.nbtbase.classes.LogEntry;
using System.Linq;
using System.Reactive.Linq;
using System.Drawing.Imaging;
using be.cyladex.nbtfile.doip.serial;
using be.cyladex.nbtbase.enums;
using be.cyladex.nbtbase.MetaData;
using System.Threading;
using be.cyladex.oledtable.oledtable.datalink;
using be.cyladex.serialtable.serialtable.bits.radiostream;
using be.cyladex.nbtfile.huishoudelijk.datalink;
using be.cyladex.nbtfile.screentables;
using be.cyladex.resources.Resources;
using Microsoft.Win32;
using System.Xml.Linq;
using ICSharpCode.SharpZipLib.Checksum;
using ICSharpCode.SharpZipLib.Zip;

namespace be.cyladex.nbtfile.doip
{
    /// <summary>
    /// Holds the working folder, the root password and a log stream. Every writer reuses fixed file
    /// names inside that folder, so the files of one write replace those of the previous write to
    /// the same folder.
    /// </summary>
    public class IniWriter : ILogProvider, IDisposable
    {

        #region LogStream

        /// <summary>
        /// Replays every entry logged in the last 30 seconds to each new subscriber, so a view that
        /// subscribes just after a failed write still sees the error. WriteConfig, WriteDiagnostics
        /// and WriteOLEDS push entries here, and Dispose completes the stream.
        /// </summary>
        private readonly ReplaySubject<LogEntry> _relayLogStream = new ReplaySubject<LogEntry>(new TimeSpan(0, 0, 30));
        /// <summary>
        /// Exposed only as IObservable, so callers can subscribe but cannot push entries of their
        /// own.
        /// </summary>
        public IObservable<LogEntry> LogStream
        {
            get { return _relayLogStream; }
        }

        #endregion

        #region Private fields

        /// <summary>
        /// Version numbers that WriteDescription writes into description.ini, one line per file
        /// kind; local goes out under the name table and InterfaceData under interface. Nothing in
        /// this class changes them, so every write reports the same numbers.
        /// </summary>
        private int local = 4;
        private int settings = 1;
        private int clock = 2;
        private int cards = 0;
        private int sens = 2;
        private int servus = 1;
        private int gui = 2;
        private int lic = 1;
        private int oled = 1;
        private int user = 2;
        private int InterfaceData = 1;

        #endregion

        /// <summary>
        /// Resource table that WriteButtonsToDiagnostics uses to label inputs without text of their
        /// own. It is loaded once in the constructor from the assembly that holds ProsoftNames.
        /// </summary>
        ResourceManager Rsm = null;

        #region IniWriter

        /// <summary>
        /// Working folder given to the constructor. Most writers reach it through DirName, which
        /// creates it on demand; WriteInterfaceData uses this field directly.
        /// </summary>
        private readonly String mDirName;
        /// <summary>
        /// Stores the folder without touching the disk and starts with an empty root password, so
        /// WriteToDisk writes no root.ini until a caller sets mPwd.
        /// </summary>
        public IniWriter(String dir)
        {
            mDirName = dir;
            mPwd = "";
            Rsm = new ResourceManager("be.cyladex.resources.Resources.ListForm", typeof(ProsoftNames).Assembly);
        }

        #endregion
        #region Properties

        /// <summary>
        /// ASCII bytes of the zip password that WriteToDisk sets before the first entry. The field
        /// is static and internal, so every instance and other code in the assembly see the same
        /// bytes.
        /// </summary>
        internal static byte[] b_array = System.Text.Encoding.ASCII.GetBytes("<archive-password>");
        /// <summary>
        /// Creates the folder on each read when it is missing and returns the stored path even when
        /// creation fails. The error then surfaces at the first file operation on that path
        /// instead.
        /// </summary>
        private String DirName 
        {
            get
            { 
                try
	            {	        
		            if(!Directory.Exists(mDirName))
                    {
                        Directory.CreateDirectory(mDirName);
                    }
                }
                catch(System.Exception)
	            {
	            }
                return mDirName;
            }
        }

        /// <summary>
        /// Root password; only code in this class can read it. Null or empty means no root.ini is
        /// written. Otherwise WriteHash stores its encrypted form, and WriteToDisk also uses it as
        /// the zip password for every entry after root.ini.
        /// </summary>
        public String mPwd { private get; set; }

        #endregion
        #region Wegschrijven

        /// <summary>
        /// Writes a full project file to filename. Interface data comes first and its failure
        /// aborts at once; every later writer runs even after another one fails, and allOK only
        /// decides whether the container is built. Files added one by one to the zip are deleted
        /// from the folder by AddToArchive, while the GUI_ and OLED Icons folders stay. Returns
        /// false when any writer failed.
        /// </summary>
        public Boolean WriteToDisk(string filename, IDoipTableManager doipTableManager)
        {
            Boolean allOK = true;
            // WriteDescription runs before the interface check, so description.ini exists even
            // when the write is aborted.
            if (WriteDescription() == false) allOK = false;
            // Action 1 is passed to every interface. On false nothing else is written and no
            // archive is made.
            if (WriteInterfaceData(doipTableManager, 1) == false)
            {
                return false;
            }
            else
            {
                // tofile true keeps the central number written on flag and message records at 1
                // inside WriteFile; filename goes into the metadata block of local.ini.
                if (WriteFile(doipTableManager.DoipTable, filename, true) == false) allOK = false;
                if (WriteSettings(doipTableManager.DoipTable) == false) allOK = false;                
                if (WriteSensFile(doipTableManager.DoipTable) == false) allOK = false;
                if (WriteClockFile(doipTableManager.DoipTable) == false) allOK = false;
                if (WriteServussen(doipTableManager.DoipTable) == false) allOK = false;
                // The GUI_ folders picked up by the folder loop below are the ones WriteGui names
                // in its Ini branch.
                if (WriteGuis(doipTableManager, 1) == false) allOK = false;
                if (WriteOLEDS(doipTableManager.DoipTable, true) == false) allOK = false;
                if (WriteMitsubishiSpeed(doipTableManager.DoipTable) == false) allOK = false;
                if (WriteLicFile(doipTableManager.DoipTable, true) == false) allOK = false;
                if (WriteUserFile(doipTableManager.DoipTable) == false) allOK = false;
                // No result is checked here; irdb.ini is added to the archive below only if the
                // file exists.
                WriteIrdbCodes(doipTableManager.DoipTable,1);
                // Removes a root.ini left by an earlier write, so that only a hash written in this
                // call can reach the archive.
                File.Delete(DirName + "\\root.ini");
                // The hash is written only when a password is set and the table asks for password
                // protection; otherwise the archive has no root.ini and every entry uses the
                // built-in password.
                if (mPwd != null && mPwd != "" && doipTableManager.DoipTable.GlbVar.mPwdProtect) 
                {
                    if (WriteHash() == false) allOK = false;
                }
                if (allOK)
                {
                    // One Crc32 is reused for all entries; AddToArchive resets it before each
                    // file.
                    Crc32 crc = new Crc32();
                    // The zip is built in the working folder first, copied into the container
                    // below and then deleted. File.Create replaces an older nbt.zip.
                    ZipOutputStream s = new ZipOutputStream(File.Create(DirName + "\\nbt.zip"));
                    // The Password of a ZipOutputStream applies to the entries added after it is
                    // set, so this value covers root.ini.
                    s.Password = System.Text.Encoding.ASCII.GetString(b_array);
                    s.SetLevel(5); // 0 - store only to 9 - means best compression	

                    // root.ini must be the first entry: it is stored under the built-in password,
                    // and switching to mPwd right after it makes every later entry need the root
                    // password.
                    if (File.Exists(DirName + "\\root.ini"))
                    {
                        AddToArchive(crc, s, DirName + "\\root.ini");
                        s.Password = mPwd;
                    }

                    // These seven files are always expected. A missing one makes File.OpenRead in
                    // AddToArchive throw, and WriteToDisk has no catch around these calls.
                    AddToArchive(crc, s, DirName + "\\settings.ini");
                    AddToArchive(crc, s, DirName + "\\description.ini");
                    AddToArchive(crc, s, DirName + "\\local.ini");
                    AddToArchive(crc, s, DirName + "\\clocks.ini");
                    AddToArchive(crc, s, DirName + "\\sensors.ini");
                    AddToArchive(crc, s, DirName + "\\lics.ini");
                    AddToArchive(crc, s, DirName + "\\users.ini");
                    // These two files are written only for some tables, so their presence is
                    // checked before adding them.
                    if(File.Exists(DirName + "\\mitsubishi.ini")) AddToArchive(crc, s, DirName + "\\mitsubishi.ini");
                    if(File.Exists(DirName + "\\irdb.ini")) AddToArchive(crc, s, DirName + "\\irdb.ini");
                    // The servus and OLED ini files and the interface xml files are picked up by
                    // name pattern rather than by list, so any matching file in the folder is
                    // packed, whichever writer left it there.
                    DirectoryInfo di = new DirectoryInfo(DirName);
                    FileInfo[] fiar = di.GetFiles();
                    for (int i = 0; i < fiar.Length; i++)
                    {
                        // The servus names come from WriteServussen and the aurus names from
                        // WriteOLED; both end in .ini.
                        if ((fiar[i].Name.StartsWith("servus") || fiar[i].Name.StartsWith("aurus")) && fiar[i].Name.EndsWith(".ini"))
                            AddToArchive(crc, s, fiar[i].FullName);
                        else if (fiar[i].Name.StartsWith("interface") && fiar[i].Name.EndsWith(".xml"))
                            AddToArchive(crc, s, fiar[i].FullName);
                    }
                    // Whole folders are stored recursively under their own name, for example
                    // GUI_0\output.xml, and are not deleted afterwards.
                    DirectoryInfo[] diar = di.GetDirectories();
                    for (int i = 0; i < diar.Length; i++)
                    {
                        if (diar[i].Name.StartsWith("GUI_") || diar[i].Name.StartsWith("OLED Icons"))
                            AddToArchive(crc, s, diar[i]);
                    }

                    // Closing the zip stream writes the central directory and closes the file, so
                    // nbt.zip is complete before it is read back.
                    s.Close();
                    // Container layout: three filler bytes, four version bytes, one system byte,
                    // the zip bytes, then the same three filler bytes again. FileMode.Create
                    // replaces an existing file.
                    Stream fs = File.Open(filename, FileMode.Create);
                    fs.WriteByte(75);//filler
                    fs.WriteByte(38);//filler
                    fs.WriteByte(78);//filler

                    // Each of the first four dot-separated parts of the product version becomes
                    // one byte. A part above 255 keeps only its low byte, so 300 is written as 44;
                    // fewer than four parts makes the index throw.
                    String[] ws = System.Windows.Forms.Application.ProductVersion.Split(new char[] { '.' });
                    fs.WriteByte((byte)int.Parse(ws[0]));
                    fs.WriteByte((byte)int.Parse(ws[1]));
                    fs.WriteByte((byte)int.Parse(ws[2]));
                    fs.WriteByte((byte)int.Parse(ws[3]));

                    // mSystem is cast to one byte, so only its low eight bits reach the file.
                    fs.WriteByte((byte)doipTableManager.DoipTable.mSystem);

                    // The whole zip is loaded into one buffer, so its length must fit in an int.
                    Stream inf = File.OpenRead(DirName + "\\nbt.zip");
                    byte[] buffer = new byte[inf.Length];
                    inf.Read(buffer, 0, (int)inf.Length);
                    fs.Write(buffer, 0, (int)inf.Length);
                    inf.Close();
                    // The intermediate zip is removed; only the container remains.
                    File.Delete(DirName + "\\nbt.zip");

                    fs.WriteByte(75);//filler
                    fs.WriteByte(38);//filler
                    fs.WriteByte(78);//filler

                    fs.Close();
                }
                // False here means some writer failed; the files already written stay in the
                // working folder and no container is written.
                return allOK;
            }
        }
        /// <summary>
        /// Zips the user-wide settings from a fixed folder under the common application data folder
        /// into filename, without a password and without deleting the sources. Each file or icon
        /// folder is added only if it exists, so with none present the archive is empty.
        /// </summary>
        public void ExportSettings(String filename)
        {
            Crc32 crc = new Crc32();
            // File.Create replaces an existing archive of that name.
            ZipOutputStream s = new ZipOutputStream(File.Create(filename));
            s.SetLevel(5); // 0 - store only to 9 - means best compression	
            // The prefix ends in a backslash, so the file and folder names below are appended
            // directly.
            String separate = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\CYLADEX\\PROSOFT\\";
            /* CUSTOM IRDB */
            if(File.Exists(separate + "custom3.6.irdb"))
                AddToArchive(crc, s, separate + "custom3.6.irdb", "custom3.6.irdb", false);
            if (File.Exists(separate + "custom3.3.irdb"))
                AddToArchive(crc, s, separate + "custom3.3.irdb", "custom3.3.irdb", false);
            if (File.Exists(separate + "custom.irdb"))
                AddToArchive(crc, s, separate + "custom.irdb", "custom.irdb", false);
            if (File.Exists(separate + "Settings.xml"))
                AddToArchive(crc, s, separate + "Settings.xml", "Settings.xml", false);
            if (Directory.Exists(separate + "OLED Icons"))
                AddToArchive(crc, s, new DirectoryInfo(separate + "OLED Icons"));
            if (Directory.Exists(separate + "GUI Icons"))
                AddToArchive(crc, s, new DirectoryInfo(separate + "GUI Icons"));
            s.Close();
        }
        /// <summary>
        /// Adds a file under its bare file name and deletes it from disk afterwards; WriteToDisk
        /// and WriteToMicros rely on this to move packed files out of the working folder.
        /// </summary>
        private void AddToArchive(Crc32 crc, ZipOutputStream s, String filename)
        {
            AddToArchive(crc, s, filename, new FileInfo(filename).Name, true);
        }
        /// <summary>
        /// Adds a folder tree with an empty prefix, so its entries start with the folder's own
        /// name.
        /// </summary>
        private void AddToArchive(Crc32 crc, ZipOutputStream s, DirectoryInfo dirinfo)
        {
            AddToArchive(crc, s, dirinfo, "");
        }
        /// <summary>
        /// Adds every file of dirinfo as baseDir + folder name + backslash + file name, keeping the
        /// sources, then descends into each subfolder with the folder name plus a backslash as its
        /// prefix. A folder OLED Icons holding a.png gives the entry OLED Icons\a.png.
        /// </summary>
        private void AddToArchive(Crc32 crc, ZipOutputStream s, DirectoryInfo dirinfo, String baseDir)
        {
            FileInfo[] fis = dirinfo.GetFiles();
            for (int i = 0; i < fis.Length; i++)
            {
                AddToArchive(crc, s, fis[i].FullName, baseDir + dirinfo.Name + '\\' + fis[i].Name, false);
            }
            DirectoryInfo[] diar = dirinfo.GetDirectories();
            for(int i =0; i < diar.Length; i++)
            {
                AddToArchive(crc, s, diar[i], dirinfo.Name + '\\');
            }
        }
        /// <summary>
        /// Reads the whole file into memory, sets size and CRC on the entry before PutNextEntry,
        /// writes the bytes and deletes the source only when asked. The entry time is the moment of
        /// the call, not the file's own time.
        /// </summary>
        private void AddToArchive(Crc32 crc, ZipOutputStream s, String diskfilename, String archivename, Boolean deletefile)
        {
            FileStream fs = File.OpenRead(diskfilename);
            byte[] buffer = new byte[fs.Length];
            fs.Read(buffer, 0, buffer.Length);
            // The entry name is used as given, backslashes included.
            ZipEntry entry = new ZipEntry(archivename);
            entry.DateTime = DateTime.Now;
            entry.Size = fs.Length;
            fs.Close();
            // The same Crc32 serves every entry of an archive; without Reset each CRC would also
            // cover the bytes of the previous files.
            crc.Reset();
            crc.Update(buffer);
            entry.Crc = crc.Value;
            // Names keep their backslashes ("GUI_0\output.xml"), which the readers look for;
            // newer SharpZipLib versions would turn them into '/' by default.
            s.NameTransform = null;
            s.PutNextEntry(entry);
            s.Write(buffer, 0, buffer.Length);
            // Deletion comes only after the bytes are written to the zip stream, so a failed read
            // or write leaves the source in place.
            if (deletefile) File.Delete(diskfilename);
        }

        /// <summary>
        /// Prepares the files sent to the central units. Interface data is written with action 3
        /// and a failure aborts at once; each later writer reports its own failure in a message box
        /// and clears allOK without stopping the others. On success a backup.nbt container with the
        /// WriteToDisk layout is built from an unencrypted zip. Files packed into it are deleted
        /// from the folder by AddToArchive, while local.ini, sensors.ini, clocks.ini and the other
        /// unpacked files stay.
        /// </summary>
        public bool WriteToMicros(IDoipTableManager tabelManager, String filename, bool write_iSGUI_Lics)
        {
            Boolean allOK = true;
            if (WriteInterfaceData(tabelManager, 3) == false)
                return false;
            else
            {
                // tofile false lets WriteFile look up the real central of flags and messages when
                // the table has several central units.
                if (WriteFile(tabelManager.DoipTable, filename, false) == false)
                {
                    MessageBox.Show("error writing to file");
                    allOK = false;
                }
                if (WriteSensFile(tabelManager.DoipTable) == false)
                {
                    MessageBox.Show("error writing sensors to file");
                    allOK = false;
                }
                if (WriteClockFile(tabelManager.DoipTable) == false)
                {
                    MessageBox.Show("error writing clocks to file");
                    allOK = false;
                }
                if (WriteUserFile(tabelManager.DoipTable) == false)
                {
                    MessageBox.Show("error writing users to file");
                    allOK = false;
                }
                if (WriteDescription() == false)
                {
                    MessageBox.Show("error writing description to file");
                    allOK = false;
                }
                if (WriteSettings(tabelManager.DoipTable) == false)
                {
                    MessageBox.Show("error writing settings to file");
                    allOK = false;
                }
                if (WriteServussen(tabelManager.DoipTable) == false)
                {
                    MessageBox.Show("error writing Screens to file");
                    allOK = false;
                }
                if (WriteOLEDS(tabelManager.DoipTable, false) == false)
                {
                    MessageBox.Show("error writing OLED information to file");
                    allOK = false;
                }
                if (WriteMitsubishiSpeed(tabelManager.DoipTable) == false)
                {
                    MessageBox.Show("error writing Mitsubishi information to file");
                    allOK = false;
                }
                // GUIs are written twice, with actions 1 and 3. WriteGuis deletes the iSGUI and
                // GUI+ folders at the start of each call, so those folders hold only the second
                // pass's output.
                if (WriteGuis(tabelManager, 1) == false)
                {
                    MessageBox.Show("error writing GUI's to file");
                    allOK = false;
                }
                if (WriteGuis(tabelManager, 3) == false)
                {
                    MessageBox.Show("error writing GUI's to file");
                    allOK = false;
                }
                // The caller decides whether licenses of type TDS15101 go into lics.ini.
                if (WriteLicFile(tabelManager.DoipTable, write_iSGUI_Lics) == false)
                {
                    MessageBox.Show("error writing licenses to file");
                    allOK = false;
                }
                // Action 3 also makes WriteIrdbCodes save custom.irdb.
                WriteIrdbCodes(tabelManager.DoipTable, 3);

                if (allOK)
                {
                    if(allOK)
                    {
                        Crc32 crc = new Crc32();
                        // No password is set on this zip, unlike the one built by WriteToDisk.
                        ZipOutputStream s = new ZipOutputStream(File.Create(DirName + "\\nbt.zip"));
                        s.SetLevel(5); // 0 - store only to 9 - means best compression	
                        AddToArchive(crc, s, DirName + "\\settings.ini");
                        if (File.Exists(DirName + "\\irdb.ini")) AddToArchive(crc, s, DirName + "\\irdb.ini");
                        DirectoryInfo di = new DirectoryInfo(DirName);
                        FileInfo[] fiar = di.GetFiles();
                        for (int i = 0; i < fiar.Length; i++)
                        {
                            if ((fiar[i].Name.StartsWith("servus") || fiar[i].Name.StartsWith("aurus")) && fiar[i].Name.EndsWith("ini"))
                                AddToArchive(crc, s, fiar[i].FullName);
                            else if (fiar[i].Name.StartsWith("interface") && fiar[i].Name.EndsWith(".xml"))
                                AddToArchive(crc, s, fiar[i].FullName);
                        }
                        DirectoryInfo[] diar = di.GetDirectories();
                        for (int i = 0; i < diar.Length; i++)
                        {
                            if (diar[i].Name.StartsWith("GUI_") || diar[i].Name.StartsWith("OLED Icons"))
                                AddToArchive(crc, s, diar[i]);
                        }
                        s.Close();

                        // The container always goes to backup.nbt in the working folder; the
                        // filename argument only reached the metadata in local.ini.
                        Stream fs = File.Open(DirName + "\\backup.nbt", FileMode.Create);
                        fs.WriteByte(75);//filler
                        fs.WriteByte(38);//filler
                        fs.WriteByte(78);//filler

                        String[] ws = System.Windows.Forms.Application.ProductVersion.Split(new char[] { '.' });
                        fs.WriteByte((byte)int.Parse(ws[0]));
                        fs.WriteByte((byte)int.Parse(ws[1]));
                        fs.WriteByte((byte)int.Parse(ws[2]));
                        fs.WriteByte((byte)int.Parse(ws[3]));

                        fs.WriteByte((byte)tabelManager.DoipTable.mSystem);

                        Stream inf = File.OpenRead(DirName + "\\nbt.zip");
                        byte[] buffer = new byte[inf.Length];
                        inf.Read(buffer, 0, (int)inf.Length);
                        fs.Write(buffer, 0, (int)inf.Length);
                        inf.Close();
                        File.Delete(DirName + "\\nbt.zip");

                        fs.WriteByte(75);//filler
                        fs.WriteByte(38);//filler
                        fs.WriteByte(78);//filler

                        fs.Close();
                    }
                }
                return allOK;
            }
        }
        /// <summary>
        /// Writes the files for one central unit: config&lt;n&gt;.ini, then relais&lt;n&gt;.gui. A
        /// config failure is only logged to LogStream, so the result reflects the diagnostics file
        /// alone.
        /// </summary>
        public Boolean WriteToMicros(DoipTable tabel, byte centrale)
        {
            WriteConfig(tabel, centrale);
            if(WriteDiagnostics(tabel, centrale) == false)
                return false;
            return true;
        }


        #region In .ini files schrijven

        /// <summary>
        /// Writes description.ini in UTF-16 with one name;version line per file kind. Any exception
        /// gives false without a message box.
        /// </summary>
        private Boolean WriteDescription()
        {
            try
            {
                StreamWriter file = new StreamWriter(DirName + "\\description.ini", false, Encoding.Unicode);
                // The same TTDES line opens and closes the list.
                file.WriteLine("TTDES");
                file.WriteLine("table;" + local);
                file.WriteLine("settings;" + settings);
                file.WriteLine("clock;" + clock);
                file.WriteLine("cards;" + cards);
                file.WriteLine("sens;" + sens);
                file.WriteLine("servus;" + servus);
                file.WriteLine("gui;" + gui);
                file.WriteLine("lic;" + lic);
                file.WriteLine("oled;" + oled);
                file.WriteLine("user;" + user);
                file.WriteLine("interface;" + InterfaceData);
                file.WriteLine("TTDES");
                file.Flush();
                file.Close();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
        /// <summary>
        /// Writes settings.ini in record order: system, old central, one line per central unit,
        /// licenses, rooms, TV, radio and camera channel tables, then video door phones. Any
        /// exception shows a message box and returns false.
        /// </summary>
        private Boolean WriteSettings(DoipTable tabel)
        {
            try
            {
                NbtStreamWriter file = new NbtStreamWriter(DirName + "\\settings.ini");
                file.WriteText("s", tabel.mSystem.ToString());
                // The old central number and its bus share one o record.
                file.WriteData("o", tabel.mOldCentral, tabel.mOldCentralBus);
                for (int i = 0; i < tabel.Centrales.Count; i++)
                {
                    CentralUnit cu = tabel.Centrales.Values[i];
                    // Each central's settings line gets the sorted-list key found at the same
                    // index as the unit.
                    file.WriteLine(cu.GetSettingsString(tabel.Centrales.Keys[i]));
                }
                for (int i = 0; i < tabel.licenties.Count; i++)
                {
                    TTLicense li = tabel.licenties[i];
                    // License lines carry the license text and its signature, separated by a
                    // semicolon.
                    file.WriteLine("l;" + li.getLicentie() + ";" + li.getSignature());
                }
                // The room key is found back with IndexOfValue, that is, the key of the first
                // entry holding this room object. Each room line carries its name, audio zone and
                // sensor zones 0 to 4.
                foreach (Room rm in tabel.rooms.Values)
                    file.WriteData("r", tabel.rooms.Keys[tabel.rooms.IndexOfValue(rm)], rm.Name, rm.GetAudioZone(), rm.GetSensorZone(0), rm.GetSensorZone(1), rm.GetSensorZone(2), rm.GetSensorZone(3), rm.GetSensorZone(4));
                // One line per channel index, used or not, so t, p and d lines always run from 0
                // to the array length minus one.
                for (int i = 0; i < tabel.tvs.frequentie.Length; i++)
                    file.WriteLine("t;" + i + ";" + tabel.tvs.GetName(i) + ";" + tabel.tvs.frequentie[i]);
                for (int i = 0; i < tabel.radios.frequentie.Length; i++)
                    file.WriteLine("p;" + i + ";" + tabel.radios.GetName(i) + ";" + tabel.radios.frequentie[i]);
                // Camera lines add central, function, load and the two DTMF values from parallel
                // arrays read at the same index as frequentie.
                for (int i = 0; i < tabel.cameras.frequentie.Length; i++)
                    file.WriteLine("d;" + i + ";" + tabel.cameras.GetName(i) + ";" + tabel.cameras.frequentie[i] + ";" + tabel.cameras.cen[i] + ";" + tabel.cameras.fnc[i] + ";" + tabel.cameras.ld[i] + ";" + tabel.cameras.dtmfdoor[i] + ";" + tabel.cameras.dtmftalk[i]);
                for (int i = 0; i < tabel.videoDoorPhones.Count; i++)
                {
                    tabel.videoDoorPhones.Values[i].WriteToNbt(file, tabel);
                }
                file.Finish();
                return true;
            }
            catch (Exception)
            {
                MessageBox.Show("Could not write to file");
                return false;
            }
        }
        /// <summary>
        /// Builds config&lt;centrale&gt;.ini in ASCII for one central unit. Only buses that carry
        /// an input or output interface of this central get an AUTOBUS line. Failures, including a
        /// central number missing from Centrales, are logged to LogStream and not returned.
        /// </summary>
        private void WriteConfig(DoipTable tabel, int centrale)
        {
            // Distinct bus numbers in first-seen order, outputs before inputs: interfaces on buses
            // 2, 0, 2 and 5 give [2, 0, 5].
            List<int> businodig = new List<int>();
            foreach (OutputInterface oi in tabel.ointerfaces.Values)
            {
                if(oi.Address.CentralUnit == centrale)
                    if (!businodig.Contains(oi.Address.Autobus)) businodig.Add(oi.Address.Autobus);
            }
            foreach (InputInterface oi in tabel.InputInterfaces.Values)
            {
                if(oi.Address.CentralUnit == centrale)
                    if (!businodig.Contains(oi.Address.Autobus)) businodig.Add(oi.Address.Autobus);
            }
            StreamWriter sw;
            try
            {
                // Opened in ASCII and replaced on each call.
                sw = new StreamWriter(DirName + "\\config" + centrale + ".ini", false, Encoding.ASCII);
                sw.WriteLine("TTCIF");
                // The C line names this central with its MAC address and serial number; every
                // other central follows as its own config string.
                sw.WriteLine("C " + centrale + " " + tabel.Centrales[centrale].MacAdres + " " + tabel.Centrales[centrale].SerialNumber);
                foreach (CentralUnit cu in tabel.Centrales.Values)
                {
                    if(cu.Nr != centrale)
                    {
                        sw.WriteLine(cu.GetConfigString());
                    }
                }
                // Central types 3 and 6 also get the direct I/O line on bus 0.
                if (tabel.Centrales[centrale].Type == 3 || tabel.Centrales[centrale].Type == 6) sw.WriteLine("+ 0 DIRECTIO /dev/micros");
                // Bus 0 and numbers 5 and up are skipped; for [2, 0, 5] only bus 2 is written,
                // with its rate from mBaudRates[2].
                foreach (int i in businodig)
                    if (i != 0 && i < 5) sw.WriteLine("+ " + i + " AUTOBUS /dev/autobus/" + i + " " + tabel.Centrales[centrale].mBaudRates[i]);
                sw.WriteLine("TTHIF");
                sw.Flush();
                sw.Close();
            }
            catch (Exception ex)
            {
                _relayLogStream.OnNext(new LogEntry(Origin.Network,
                                                "Write nbt",
                                                GetType().Name,
                                                String.Format("Failed to create config.ini for central unit {0}. {1}", centrale, ex.Message),
                                                ex.StackTrace,
                                                EventLogEntryType.Error));
            }
        }

        /// <summary>
        /// Writes local.ini, the main table file: metadata, global variables, output interfaces
        /// with their channels, input interfaces, then every function list, each as an F record
        /// followed by its o and function-set lines. Only IOException is caught (message box,
        /// false); any other exception leaves the method.
        /// </summary>
        private Boolean WriteFile(DoipTable tabel, string filename, bool tofile)
        {
            try
            {
                // local.ini is rewritten from scratch on every call.
                NbtStreamWriter file = new NbtStreamWriter(DirName + "\\local.ini");
                // The metadata block records filename as the caller passed it.
                tabel.NbtMetaData.WriteToNbt(file, filename);
                TTGlobalVar gv = tabel.GlbVar;
                List<object> glblvars = new List<object>();
                // Seven workday values, indexes 0 to 6, follow the fade values on the G record.
                for (int j = 0; j < 7; j++) glblvars.Add(gv.workdays[j]);

                // Heating (v) comes before cooling (k) on the G record; both are cast to one byte.
                Byte k = (byte)tabel.GlbVar.koeling.Value;
                Byte v = (byte)tabel.GlbVar.verwarming.Value;
                List<object> values = new List<object>();
                values.AddRange(new object[] {
                    "G", v, k, gv.getAnalogDeltaTDS(), gv.getDeltaTempTDS(), gv.getVriesTempTDS(), //ColdAndHot
                                                gv.hysHum,gv.hysLux,gv.outpWait,gv.dlaLong, gv.fadeIn,gv.fadeOut });
                values.AddRange(glblvars);
                // The six phone-number parts are joined with no separator into a single field.
                values.AddRange(new object[] 
                                                { gv.autoZomertijd,gv.nameKl,gv.nameIns,gv.adres1Kl,gv.adres2Kl,gv.adres1Ins,gv.adres2Ins,
                                                    string.Concat(gv.TeltoNummer[0], gv.TeltoNummer[1], gv.TeltoNummer[2], gv.TeltoNummer[3], gv.TeltoNummer[4], gv.TeltoNummer[5]),
                                                    gv.service.mNoactiondla,gv.PcTime,gv.getTimeZone(),gv.BlinkOnError,gv.SmtpServer,gv.SmtpPort,gv.EmailSenderAdres,gv.EmailSenderName,gv.EnableLogging,gv.mPwdProtect,gv.mEnablePwdReset,gv.EnableSunFunctionOverrule,gv.AutoTempZoneON });
                file.WriteData(values);

                // Output start and service alarm sets are written with record types a and s.
                WriteFncSet(gv.outpStart, file, 'a');
                WriteFncSet(gv.service.mAlarm, file, 's');

                for (int i = 0; i < tabel.GlbVar.mColors.Count; i++)
                {
                    Color color = tabel.GlbVar.mColors[i];
                    // One C line per colour index with its red, green and blue bytes; alpha is not
                    // written.
                    file.WriteLine("C;" + i + ";" + color.R + ";" + color.G + ";" + color.B);
                }

                // Start and stop times are written as total seconds, which is a double and can
                // carry a fraction.
                file.WriteLine("D;" + tabel.GlbVar.CtcStartTime.TotalSeconds + ";" + tabel.GlbVar.CtcStopTime.TotalSeconds);
                
                // Energy management writes its own records between the global block and the
                // interfaces.
                tabel.mEnergyManagement.WriteToNbt(file, tabel);
                foreach (OutputInterface oi in tabel.ointerfaces.Values)
                {
                    Boolean doit = true;
                    // An I31_DI4_DIG_OUT interface whose relays 0 and 4 both have Option set is
                    // left out of local.ini entirely, together with its relays, dimmers and
                    // motors.
                    if (oi.Kind == Interfaces.I31_DI4_DIG_OUT)// special special case
                    {
                        if (oi.mRelays[0].Option && oi.mRelays[4].Option)
                            doit = false;
                    }
                    if (doit)
                    {
                        file.WriteData("I", oi.GetKind(), oi.Name, oi.Address.CentralUnit, oi.Address.Autobus, oi.Address.AutobusAddress,
                            oi.mRelStart, oi.mDimStart, oi.mMotStart, oi.mInpStart, oi.SensStart, oi.AudZoneStart, oi.AudSourceStart, oi.OtherDeviceStart, oi.mFanStart);
                        if (oi.Kind == Interfaces.TWIN_DIMMER)
                        {
                            // Packs the Option flag of dimmers 0 to 7 into one bit each: dimmers 0
                            // and 3 set give 1 + 8 = 9, written as o;9.
                            int opt = 0;
                            for (int j = 0; j < 8; j++)
                            {
                                if (oi.mDimmers[j].Option) opt |= 1 << j;
                            }
                            file.WriteLine("o;" + opt);
                        }

                        foreach (KeyValuePair<int, TTRelay> kvp in oi.mRelays)
                        {
                            String rName = file.CheckName(kvp.Value.Name, "<NOT USED>");
                            // Relay line: channel index, kind 1, global number (mRelStart + index,
                            // so start 16 and index 2 give 18), the name with CheckName's fallback
                            // for unused names, icon, room, power and option.
                            file.WriteLine("+;" + kvp.Key + ";" + 1 + ";" + (oi.mRelStart + kvp.Key) + ";" + rName + ";" + kvp.Value.Icon + ";" + kvp.Value.Room + ";" + kvp.Value.mPower + ";" + kvp.Value.Option.ToString());
                        }
                        foreach (KeyValuePair<int, TTDimmer> kvp in oi.mDimmers)
                        {
                            String dName = file.CheckName(kvp.Value.Name, "<NOT USED>");
                            // Dimmer lines share one head (kind 2, global number mDimStart +
                            // index) and differ in their tail. Power-FET dimmers add lamp type,
                            // edge, and curve id and value, or 0;0 without a curve; OLED dimmer
                            // interfaces add the option; DALI 4-universe ones add the RGB and
                            // tunable-white flags.
                            if (kvp.Value is TTPowerFetDimmer)
                            {
                                TTPowerFetDimmer pd = kvp.Value as TTPowerFetDimmer;
                                if (pd.CurveType != null)
                                    file.WriteLine("+;" + kvp.Key + ";" + 2 + ";" + (oi.mDimStart + kvp.Key) + ";" + dName + ";" + kvp.Value.MinimumDimLevel + ";" + kvp.Value.Icon + ";" + kvp.Value.Room + ";" + kvp.Value.mPower + ";" + pd.LampTypeId + ";" + (int)pd.EdgeType + ";" + pd.CurveType.Id + ";" + pd.CurveType.Value);
                                else
                                    file.WriteLine("+;" + kvp.Key + ";" + 2 + ";" + (oi.mDimStart + kvp.Key) + ";" + dName + ";" + kvp.Value.MinimumDimLevel + ";" + kvp.Value.Icon + ";" + kvp.Value.Room + ";" + kvp.Value.mPower + ";" + pd.LampTypeId + ";" + (int)pd.EdgeType + ";" + 0 + ";" + 0);
                            }
                            else if (oi.GetKind() == (int)Interfaces.OLED_DIMMER)
                                file.WriteLine("+;" + kvp.Key + ";" + 2 + ";" + (oi.mDimStart + kvp.Key) + ";" + dName + ";" + kvp.Value.MinimumDimLevel + ";" + kvp.Value.Icon + ";" + kvp.Value.Room + ";" + kvp.Value.mPower + ";" + kvp.Value.Option.ToString());
                            else if (oi.GetKind() == (int)Interfaces.DALI_4UNIVERSES)
                                file.WriteLine("+;" + kvp.Key + ";" + 2 + ";" + (oi.mDimStart + kvp.Key) + ";" + dName + ";" + kvp.Value.MinimumDimLevel + ";" + kvp.Value.Icon + ";" + kvp.Value.Room + ";" + kvp.Value.mPower + ";" + kvp.Value.SupportRgb.ToString() + ";" + kvp.Value.SupportTunableWhite.ToString());
                            else
                                file.WriteLine("+;" + kvp.Key + ";" + 2 + ";" + (oi.mDimStart + kvp.Key) + ";" + dName + ";" + kvp.Value.MinimumDimLevel + ";" + kvp.Value.Icon + ";" + kvp.Value.Room + ";" + kvp.Value.mPower);
                        }
                        foreach (KeyValuePair<int, TTMotor> kvp in oi.mMotors)
                        {
                            // The motor is given its index on the interface before it writes its
                            // own records.
                            kvp.Value.SetMotorIndexOnInterface(kvp.Key);
                            kvp.Value.WriteToNbt(file, tabel);

                        }
                    }
                }
                // Input interfaces write their own records, after all output interfaces.
                foreach (InputInterface ii in tabel.InputInterfaces.Values)
                {
                    ii.WriteToNbt(file, tabel);
                }
                foreach (KeyValuePair<int, TTLocalMood> kvp in tabel.localmoods)
                {
                    TTLocalMood fnc = kvp.Value;
                    // Local moods are F records of type 8 with toggle and dimmable flags; the ten
                    // output sets follow the o line.
                    file.WriteData("F", 8, kvp.Key, fnc.Name, fnc.mToggle, fnc.Dimmable);
                    file.WriteLine("o;" + fnc.Room + ";" + fnc.Icon);
                    for (int i = 0; i < 10; i++)
                    {
                        WriteFncSet(fnc.mOutput[i], file);
                    }
                    // A dimmer group with the same key as the mood gets one extra '-' reference
                    // line naming group type 13 and that key.
                    if (tabel.dimmerGroups.ContainsKey(kvp.Key))
                    {
                        TTDimGroup ttgroup = tabel.dimmerGroups[kvp.Key];
                        file.WriteData("-", "d", 13, fnc.Centrale, kvp.Key, 0, 255, 0, "False");
                    }
                }
                foreach (KeyValuePair<int, TTDimGroup> kvp in tabel.dimmerGroups)
                {
                    TTDimGroup fnc = kvp.Value;
                    // Dimmer groups list every member set, then one '-' reference line per sub
                    // group key.
                    file.WriteData("F", 13, kvp.Key, fnc.Name);
                    foreach(TTFncSet ttfs in fnc.Dimmers)
                    {
                        WriteFncSet(ttfs, file);
                    }
                    foreach (KeyValuePair<int, TTDimGroup> kvp2 in fnc.SubDimGroups)
                    {
                        file.WriteData("-", "d", 13, fnc.Centrale, kvp2.Key, 0, 255, 0, "False");
                    }
                }
                foreach (KeyValuePair<int, TTLocalMood> kvp in tabel.timedlmoods)
                {
                    TTLocalMood fnc = kvp.Value;
                    // Indexes of the outputs actually written, so the delay list lines up with the
                    // written sets: outputs 0 and 3 written with mDelay[0] = 5 and mDelay[3] = 7
                    // give o;room;icon;5;7.
                    List<int> yesdelay = new List<int>();
                    file.WriteData("F", 9, kvp.Key, fnc.Name, fnc.mToggle);
                    for (int i = 0; i < 10; i++)
                    {
                        if (WriteFncSet(fnc.mOutput[i], file)) yesdelay.Add(i);
                    }
                    string delaystr = "";
                    for (int i = 0; i < yesdelay.Count; i++)
                        delaystr += ";" + fnc.mDelay[yesdelay[i]];
                    file.WriteLine("o;" + fnc.Room + ";" + fnc.Icon + delaystr);
                }
                foreach (KeyValuePair<int, TTLocalMood> kvp in tabel.stepfuncties)
                {
                    TTLocalMood fnc = kvp.Value;
                    file.WriteData("F", 118, kvp.Key, fnc.Name, fnc.mToggle);
                    file.WriteLine("o;" + fnc.Room + ";" + fnc.Icon);
                    for (int i = 0; i < 10; i++)
                    {
                        WriteFncSet(fnc.mOutput[i], file);
                    }
                }
                // General moods add their central and the global flag to the F record.
                foreach (KeyValuePair<int, TTGeneralMood> kvp in tabel.generalmoods)
                {
                    TTGeneralMood fnc = kvp.Value;
                    file.WriteData("F", 10, kvp.Key, fnc.Name, fnc.Centrale, fnc.GetGlobal());
                    file.WriteLine("o;" + fnc.Room + ";" + fnc.Icon);
                    // For every address in the relay-level table, relays 1 to GetMaxRelais and
                    // dimmers 1 to GetMaxDimmer are scanned; a level goes out only when it is not
                    // NotUsed and the output has a name.
                    foreach (int adres in fnc.mRlvl.Keys)
                    {
                        for (short i = 1; i <= tabel.GetMaxRelais(); i++)
                        {
                            // Each relay and dimmer level is written only if it is used and the
                            // output has a name.
                            if (fnc.GetRlvl(i, adres) != (int)TTGeneralMood.Levels.NotUsed)
                                if (tabel.GetName((int)KindMapping.Relays, (int)i, adres) != "")
                                    WriteFncSet(new TTFncSet(1, i, (byte)adres, (byte)0, (byte)fnc.GetRlvl(i, adres), 0), file, 'r');
                        }
                        for (short i = 1; i <= tabel.GetMaxDimmer(); i++)
                        {
                            if (fnc.GetDlvl(i, adres) != (int)TTGeneralMood.Levels.NotUsed)
                            {
                                // The dimmer set's last byte packs the fades as fadeIn + fadeOut *
                                // 16: fadeIn 3 and fadeOut 2 give 35.
                                if (tabel.GetName((int)KindMapping.Dimmers, (int)i, adres) != "")
                                    WriteFncSet(new TTFncSet(2, i, (byte)adres, 2, (byte)fnc.GetDlvl(i, adres), (byte)(tabel.GlbVar.fadeIn + tabel.GlbVar.fadeOut * 16)), file, 'd');
                            }
                        }
                    }
                    // Up to five extra function sets; a set with function 0 is skipped.
                    for (int i = 0; i < 5; i++)
                        if (fnc.GetExtFncs(i).mFnc != 0)
                            WriteFncSet(fnc.GetExtFncs(i), file);
                }
                foreach (KeyValuePair<int, TTRGBDimmerBase> kvp in tabel.rgbDimmers)
                {
                    // RGB dimmers are written under their Load rather than the list key; options
                    // follow, then every function set with its own NBT type string.
                    file.WriteData("F", 217, kvp.Value.Load, kvp.Value.Name, kvp.Value.Centrale, kvp.Value.NbtType);
                    foreach (string option in kvp.Value.GetSerializedNbtOptions()) 
                        file.WriteLine("o;" + option);
                    foreach (var functionset in kvp.Value.GetAllFunctionSets()) 
                        WriteFncSet(functionset, file, functionset.NbtType);
                }
                // TC dimmers use the same layout as RGB dimmers with type 220.
                foreach (KeyValuePair<int, TTCDimmerBase> kvp in tabel.tcDimmers) 
                {
                    file.WriteData("F", 220, kvp.Value.Load, kvp.Value.Name, kvp.Value.Centrale, kvp.Value.NbtType);
                    foreach (string option in kvp.Value.GetSerializedNbtOptions()) 
                        file.WriteLine("o;" + option);
                    foreach(var functionset in  kvp.Value.GetAllFunctionSets()) 
                        WriteFncSet(functionset, file, functionset.NbtType);
                }

                foreach (KeyValuePair<int, TTTransFnc> kvp in tabel.transfncs)
                {
                    TTTransFnc fnc = kvp.Value;
                    file.WriteData("F", 11, kvp.Key, fnc.Name);
                    WriteFncSet(fnc.mOutput, file);
                }
                // Timed functions put their delay on the o line after room and icon.
                foreach (KeyValuePair<int, TTTimedFnc> kvp in tabel.timedfncs)
                {
                    TTTimedFnc fnc = kvp.Value;
                    file.WriteData("F", 5, kvp.Key, fnc.Name);
                    WriteFncSet(fnc.mOutput, file);
                    file.WriteLine("o;" + fnc.Room + ";" + fnc.Icon + ";" + fnc.mDelay);
                }
                foreach (KeyValuePair<int, TTMotionDetector> kvp in tabel.motionDetectors)
                {
                    TTMotionDetector fnc = kvp.Value;
                    file.WriteData("F", 12, kvp.Key, fnc.Name);
                    // Light and extra conditions come first and only when present, then the output
                    // set; the o line carries the delay and, if set, the interface address, or an
                    // empty field.
                    if (fnc.HasLightCondition()) WriteFncSet(fnc.LightCondition, file, 'l');
                    if (fnc.HasExtraCondition()) WriteFncSet(fnc.ExtraCondition, file, 'c');
                    WriteFncSet(fnc.Output, file);
                    if(fnc.InterfaceAddress != null)
                        file.WriteLine("o;" + fnc.Delay + ";" + fnc.InterfaceAddress.GetNbtString());
                    else
                        file.WriteLine("o;" + fnc.Delay + ";");
                }
                foreach (var kvp in tabel.clcFunctions)
                {
                    TTCLCFunction fnc = kvp.Value;
                    // CLC functions write their function sets before their options, the reverse of
                    // RGB and TC dimmers.
                    file.WriteData("F", 25, kvp.Key, fnc.Name, fnc.Centrale, fnc.Load, fnc.Room, fnc.Icon, fnc.GetActiveLightAreas(),fnc.GetClcType());
                    foreach (var functionset in fnc.GetAllFunctionSets()) 
                        WriteFncSet(functionset, file, functionset.NbtType);
                    foreach (string option in fnc.GetSerializedNbtOptions()) 
                        file.WriteLine("o;" + option);
                }
                //daylight curve
                foreach (var keyValue in tabel.daylightCurves)
                {
                    TTDaylightSinusCurveFunction daylightFnc = keyValue.Value;
                    // The F record also carries how many function sets follow.
                    file.WriteData("F", 26, keyValue.Key, daylightFnc.Name, daylightFnc.Centrale, daylightFnc.Load, daylightFnc.CurveType, daylightFnc.GetAllFunctionSets().Count());
                    foreach (var functionset in daylightFnc.GetAllFunctionSets()) 
                        WriteFncSet(functionset, file, functionset.NbtType);
                    foreach (string option in daylightFnc.GetSerializedNbtOptions()) 
                        file.WriteLine("o;" + option);
                }
                foreach (KeyValuePair<int, TTIfElseFnc> kvp in tabel.ifelsefncs)
                {
                    TTIfElseFnc fnc = kvp.Value;
                    file.WriteData("F", 4, kvp.Key, fnc.Name);
                    // Then and else sets are written only when the condition set was written.
                    if (WriteFncSet(fnc.mCondition, file, 'i'))
                    {
                        WriteFncSet(fnc.mContrue, file, 't');
                        WriteFncSet(fnc.mConfalse, file, 'e');
                    }
                }
                foreach (KeyValuePair<int, TTCondition> kvp in tabel.conditions)
                {
                    TTCondition fnc = kvp.Value;
                    List<int> yesdelay = new List<int>();
                    file.WriteData("F", 60, kvp.Key, fnc.Name);
                    // Logic values go on the o line only for outputs that were written, in the
                    // same order; with none written the line is just o.
                    for (int i = 0; i < 5; i++)
                    {
                        if (WriteFncSet(fnc.GetOutput(i), file)) yesdelay.Add(i);
                    }
                    string delaystr = "o";
                    for (int i = 0; i < yesdelay.Count; i++)
                        delaystr += ";" + fnc.GetLogic(yesdelay[i]);
                    file.WriteLine(delaystr);
                }

                foreach (KeyValuePair<int, TTProcesFnc> kvp in tabel.procesfncs)
                {
                    TTProcesFnc fnc = kvp.Value;
                    file.WriteData("F", 3, kvp.Key, fnc.Name);
                    WriteFncSet(fnc.mChk, file, 'c');
                    WriteFncSet(fnc.mOutp, file, 'o');
                    file.WriteLine("o;" + fnc.GetSetting(0) + ";" + fnc.GetSetting(1));
                }
                // Calculations and motor functions write their whole records themselves.
                foreach (KeyValuePair<int, TTCalculation> kvp in tabel.calculations)
                {
                    TTCalculation fnc = kvp.Value;
                    fnc.WriteToNbt(file, tabel);
                }

                foreach (KeyValuePair<int, TTMotorFnc> kvp in tabel.motorfncs)
                {
                    TTMotorFnc fnc = kvp.Value;
                    fnc.WriteToNbt(file, tabel);
                }

                foreach (KeyValuePair<int, TTFanFnc> kvp in tabel.fanfncs)
                {
                    TTFanFnc fnc = kvp.Value;
                    file.WriteData("F", 7, kvp.Key, fnc.Name);
                    // The fan set is written only when the light set was written.
                    if (WriteFncSet(fnc.mOutplight, file, 'l'))
                        WriteFncSet(fnc.mOutpfan, file, 'f');
                    file.WriteLine("o;" + fnc.mSetting + ";" + fnc.mDelay);
                }
                foreach (KeyValuePair<int, TTVentilation> keyValuePair in tabel.ventfncs)
                {
                    TTVentilation fnc = keyValuePair.Value;
                    file.WriteData("F", 19, keyValuePair.Key, fnc.Name, fnc.Centrale);
                    file.WriteLine("o;" + fnc.Room + ";" + fnc.Icon + ";" + (int)fnc.VentilationControlType + ";" + (int)fnc.SupportedFanSpeeds);
                    // Each function set's record type is the character '0' plus its key, so key 2
                    // gives '2'.
                    foreach (var functionSetKeyValuePair in fnc.FunctionSetList)
                        WriteFncSet(functionSetKeyValuePair.Value, file, (Char)(48 + functionSetKeyValuePair.Key));
                }

                foreach (var keyValuePair in tabel.fanCoilFunctions)
                {
                    TTFanCoil fnc = keyValuePair.Value;
                    file.WriteData("F", 22, keyValuePair.Key, fnc.Name, fnc.Centrale);
                    // Fan coils put control type, speeds, switch delays, valve protection and the
                    // heating, cooling and ventilation permissions on one o record.
                    file.WriteData("o", (int)fnc.VentilationControlType, (int)fnc.SupportedFanSpeeds, fnc.mSwitchOnDelay, fnc.mSwitchOffDelay, fnc.mValveProtection, fnc.mAllowHeating, fnc.mAllowCooling, fnc.mAllowVentilation);
                    foreach (var functionSetKeyValuePair in fnc.FunctionSetList)
                        WriteFncSet(functionSetKeyValuePair.Value, file, (Char)(48 + functionSetKeyValuePair.Key));
                }
                // xtt is the central number written on flag and message records; it is reset to 1
                // for each record.
                byte xtt = 1;
                foreach(KeyValuePair<int,TTFlag> kvp in tabel.flags)
                {
                    TTFlag fnc = kvp.Value;
                    xtt = 1;
                    // Only when writing for the central units of a table with more than one
                    // central is the real central looked up; a saved project always stores 1.
                    if (!tofile)
                    {
                        if (tabel.Centrales.Count > 1)
                        {
                            // The flag key is found back from the flag object, and ZoekCentrale
                            // searches which central drives it, starting at depth 0.
                            xtt = (byte)ZoekCentrale(15, tabel.flags.Keys[tabel.flags.IndexOfValue(fnc)], tabel, 0);
                        }
                    }
                    file.WriteData("F", 15, kvp.Key, fnc.Name, xtt);
                    file.WriteLine("o;" + fnc.Room + ";" + fnc.Icon);

                }
                foreach (KeyValuePair<int, TTMessage> kvp in tabel.messages)
                {
                    TTMessage fnc = kvp.Value;
                    xtt = 1;
                    // Messages of type DataLinkOutput skip the LCD check and keep central 1.
                    if (fnc.mMessageType != (byte)MessageType.DataLinkOutput)
                    {
                        fnc.CheckLcdInfo(tabel.InputInterfaces, tabel.guis, true);
                        if (!tofile)
                        {
                            if (tabel.Centrales.Count > 1)
                            {
                                if (fnc.mInterfaces != null && fnc.mInterfaces.Count > 0)
                                {
                                    // Takes the central from bits 12 to 15 of the first LCD key:
                                    // key 0x2005 gives 2.
                                    xtt = (byte)((fnc.mInterfaces.Values[0].mKey & 0xf000) >> 12);
                                }
                            }
                        }
                    }
                    file.WriteData("F", 54, kvp.Key, fnc.Name, fnc.mMessageType, xtt);
                    int maxlength1 = 16;
                    int maxlength2 = 16;
                    // Both texts are padded with spaces to 16 characters; longer texts are kept
                    // whole.
                    string text1 = fnc.GetText1().PadRight(maxlength1, ' ');
                    string text2 = fnc.GetText2().PadRight(maxlength2, ' ');
                    String outstr = "o;" + text1 + ";" + text2 + ";";
                    if (fnc.mMessageType != (byte)MessageType.DataLinkOutput)
                    {
                        // Only visible LCD entries are listed, then the beep value.
                        foreach (LcdInfo li in fnc.mInterfaces.Values)
                        {
                            if (li.mVisible)
                            {
                                outstr += li.mKey + ";";
                            }
                        }
                        outstr += fnc.GetBeeps();
                    }
                    else
                    {
                        // For DataLinkOutput messages, line breaks in the second text become '#'
                        // so the text stays on one line, and the mail addresses follow, each ended
                        // by a semicolon.
                        string alarmSmsText = fnc.GetText2().PadRight(maxlength2, ' ').Replace("\r\n", "#");
                        outstr = "o;" + text1 + ";" + alarmSmsText + ";";
                        foreach (var emailAdres in fnc.mEMailAdressen)
                        {
                            outstr += emailAdres + ";";
                        }
                    }
                    file.WriteLine(outstr);
                }
                file.Finish();
            }
            catch (IOException)
            {
                MessageBox.Show("Could not write to file");
                return false;
            }
            return true;
        }
        /// <summary>
        /// Builds clocks.ini in memory and writes it in UTF-8 without a byte-order mark: TTHIF, the
        /// clock file version, one K line per clock, TTHIF. A null clock list gives only header,
        /// version and trailer.
        /// </summary>
        private Boolean WriteClockFile(DoipTable tabel)
        {
            try
            {
                StringBuilder sb = new StringBuilder(200);
                sb.AppendLine("TTHIF");
                sb.AppendLine(tabel.NbtMetaData.GetFileVersion(be.cyladex.nbtbase.MetaData.FileVersionTypes.NbtClock).ToString());
                if (tabel.clocks != null)
                {
                    // Clock numbers in the file count from 1 in list order, not from the list
                    // keys.
                    int index = 1;
                    foreach (TTClockLine cl in tabel.clocks.Values)
                    {
                        // The output set is passed through CheckTTFncSetForWrite, and the returned
                        // set is what is written.
                        TTFncSet ttf = cl.mOutput.CheckTTFncSetForWrite();
                        // Date and time fields carry no zero padding and seconds are always 00, so
                        // minute 5 appears as 5.
                        string date = cl.Date.Day + "/" + cl.Date.Month + "/" + cl.Date.Year + " " + cl.Date.Hour + ":" + cl.Date.Minute + ":00";
                        sb.AppendLine(string.Concat("K;", cl.mAdres.Centrale, ";"
                             , index, ";"
                             , date, ";"
                             , cl.ClockList, ";"
                             , cl.repCount, ";"
                             , cl.repInterval, ";"
                             , ttf.mFnc, ";"
                             , ttf.mCentrale, ";"
                             , ttf.Load, ";"
                             , ttf.Act, ";"
                             , ttf.Lvl, ";"
                             , ttf.mOpt, ";"
                             , cl.GetDays(), ";"
                             , cl.AllowUserChanges.ToString(), ";"
                             , cl.Name));
                        index++;
                    }
                }
                sb.AppendLine("TTHIF");
                UTF8Encoding encoding = new UTF8Encoding(false);
                // WriteAllText replaces clocks.ini in one step.
                System.IO.File.WriteAllText(DirName + "\\clocks.ini", sb.ToString(), encoding);
            }
            catch (IOException)
            {
                MessageBox.Show("Could not write to file");
                return false;
            }
            return true;
        }
        /// <summary>
        /// Writes sensors.ini in ASCII. Temperature sensors store day, standby, night and
        /// cooling-night values as shorts; types 7, 102, 8 and 9 store day and night as shorts; all
        /// others store day and night as bytes. Only IOException is caught.
        /// </summary>
        private Boolean WriteSensFile(DoipTable tabel)
        {
            try
            {
                StreamWriter sw = new StreamWriter(DirName + "\\sensors.ini", false, Encoding.ASCII);
                sw.WriteLine("TTHIF");
                sw.WriteLine(tabel.NbtMetaData.GetFileVersion(be.cyladex.nbtbase.MetaData.FileVersionTypes.NbtSensor));
                for (int j = 0; j < tabel.Sensors.Count; j++)
                {
                    TTSensor ts = tabel.Sensors.Values[j];
                    int type = ts.GetSensType();
                    if(ts.IsTemperatureSensor())
                        sw.WriteLine("S;" + tabel.Sensors.Keys[j] + ";" + ts.GetDayShort() + ";" + ts.GetStandbyShort() + ";" + ts.GetNightShort() + ";" + ts.GetCoolingNightShort());
                    else if (type == 7 || type == 102 || type == 8 || type == 9)
                        sw.WriteLine("S;" + tabel.Sensors.Keys[j] + ";" + ts.GetDayShort() + ";" + ts.GetNightShort());
                    else
                        sw.WriteLine("S;" + tabel.Sensors.Keys[j] + ";" + ts.GetDayByte() + ";" + ts.GetNightByte());
                }
                sw.WriteLine("TTHIF");
                sw.Flush();
                sw.Close();
            }
            catch (IOException)
            {
                MessageBox.Show("Could not write to file");
                return false;
            }
            return true;
        }
        /// <summary>
        /// Writes lics.ini in ASCII; licenses of type TDS15101 are written only when
        /// write_iSGUI_Lics is true, every other license always.
        /// </summary>
        private Boolean WriteLicFile(DoipTable tabel, bool write_iSGUI_Lics)
        {
            try
            {
                NbtStreamWriter writer = new NbtStreamWriter(DirName + "\\lics.ini", Encoding.ASCII);
                foreach (TTLicense lic in tabel.licenties)
                {
                    if (lic.getType().Equals("TDS15101"))
                    {
                        if (write_iSGUI_Lics) lic.WriteToNbt(writer, tabel);
                    }
                    else
                    {
                        lic.WriteToNbt(writer, tabel);
                    }
                }
                writer.Finish();
            }
            catch (IOException)
            {
                MessageBox.Show("Could not write Licenses to file");
                return false;
            }
            return true;
        }
        /// <summary>
        /// Writes users.ini in UTF-8 without a byte-order mark; on IOException the writer is
        /// finished before returning false, so the file is not left open.
        /// </summary>
        private Boolean WriteUserFile(DoipTable tabel)
        {
            NbtStreamWriter writer = null;
            try
            {
                writer = new NbtStreamWriter(DirName + "\\users.ini", new UTF8Encoding(false));
                tabel.users.WriteToNbt(writer, tabel);
                writer.Finish();
            }
            catch (IOException)
            {
                MessageBox.Show("Could not write users to file");
                if (writer != null) writer.Finish();
                return false;
            }
            return true;
        }
        /// <summary>
        /// Writes root.ini in ASCII with a root user line holding UserTable.GetEncrypted(mPwd);
        /// WriteToDisk calls it only when a password is set and protection is on.
        /// </summary>
        private Boolean WriteHash()
        {
            StreamWriter sw = null;
            try
            {
                sw = new StreamWriter(DirName + "\\root.ini", false, Encoding.ASCII);
                sw.WriteLine("TTHIF");
                // The plain password never reaches the file, only the encrypted form.
                sw.WriteLine("u;root;" + UserTable.GetEncrypted(mPwd));
                sw.WriteLine("TTHIF");
                sw.Flush();
                sw.Close();
            }
            catch (IOException)
            {
                MessageBox.Show("Could not write users to file");
                if (sw != null) sw.Close();
                return false;
            }
            return true;
        }

        /// <summary>
        /// These overloads all end in TTFncSet.WriteToNbt. The FncSet overloads convert first
        /// through GConvertor with button false, address 0 and short press true; 'f' is the default
        /// record type.
        /// </summary>
        private Boolean WriteFncSet(be.cyladex.nbtbase.classes.FncSet fncSet, NbtStreamWriter stwr, DoipTable tabel)
        {
            return WriteFncSet(fncSet, stwr, 'f', false, 0, true, tabel);
        }
        private Boolean WriteFncSet(be.cyladex.nbtbase.classes.FncSet fncSet, NbtStreamWriter stwr, Char type, DoipTable tabel)
        {
            return WriteFncSet(fncSet, stwr, type, false, 0, true, tabel);
        }
        private Boolean WriteFncSet(be.cyladex.nbtbase.classes.FncSet fncSet, NbtStreamWriter stwr, Char type, bool button, int adr, bool kort, DoipTable tabel)
        {
            TTFncSet ttfs = null;
            try
            {
                // A conversion error is swallowed and an empty TTFncSet is written in its place.
                ttfs = GConvertor.ConvertFncSet(fncSet, button, adr, kort, tabel, true);
            }
            catch(Exception)
            {
                ttfs = new TTFncSet();
            }
            return WriteFncSet(ttfs, stwr, type);
        }
        private Boolean WriteFncSet(TTFncSet ttfs, NbtStreamWriter stwr)
        {
            return WriteFncSet(ttfs, stwr, 'f');
        }
        /// <summary>
        /// Null gives false without writing. Callers use the result to decide follow-up records
        /// such as delays, logic values and then or else sets.
        /// </summary>
        private Boolean WriteFncSet(TTFncSet ttfs, NbtStreamWriter stwr, char type)
        {
            if (ttfs == null) return false;
            return ttfs.WriteToNbt(stwr, type);
        }
        private Boolean WriteFncSet(TTFncSet ttfs, NbtStreamWriter stwr, string type)
        {
            if (ttfs == null) return false;
            return ttfs.WriteToNbt(stwr, type);
        }

        /// <summary>
        /// Builds the diagnostics XML for one central in memory and writes it to
        /// relais&lt;centrale&gt;.gui with every byte inverted and three random bytes appended.
        /// Pages: relais, inputs, dimmers, motors, audio zones, sensors, functions and interfaces.
        /// Any exception, including a duplicate key in the sorting lists, is logged and gives
        /// false.
        /// </summary>
        public Boolean WriteDiagnostics(DoipTable tabel, byte centrale)
        {
            try
            {
                MemoryStream mst = new MemoryStream();
                // A null encoding makes XmlTextWriter write UTF-8 and leave the encoding out of
                // the declaration; WriteStartDocument(true) marks the document standalone.
                XmlTextWriter writer = new XmlTextWriter(mst, null);

                writer.Formatting = Formatting.Indented;
                writer.WriteStartDocument(true);
                writer.WriteStartElement("HUIS");
                writer.WriteAttributeString("prosoftversion", "PROSOFT SUITE V" + System.Windows.Forms.Application.ProductVersion);
                // bus1 to bus4 are true when any input or output interface of this central uses
                // that bus; inputs are checked first and outputs only when none was found.
                bool[] buses = new bool[4];
                for (int i = 0; i < 4; i++)
                {
                    bool visable = false;
                    foreach (InputInterface ii in tabel.InputInterfaces.Values)
                    {
                        if (ii.Address.Autobus == (i + 1) && ii.Address.CentralUnit == centrale)
                        {
                            visable = true;
                            break;
                        }
                    }
                    if (!visable)
                    {
                        foreach (OutputInterface oi in tabel.ointerfaces.Values)
                        {
                            if (oi.Address.Autobus == (i + 1) && oi.Address.CentralUnit == centrale)
                            {
                                visable = true;
                                break;
                            }
                        }
                    }
                    buses[i] = visable;
                }
                writer.WriteAttributeString("bus1", buses[0].ToString());
                writer.WriteAttributeString("bus2", buses[1].ToString());
                writer.WriteAttributeString("bus3", buses[2].ToString());
                writer.WriteAttributeString("bus4", buses[3].ToString());
                writer.WriteStartElement("PAGES");
                #region relais
                writer.WriteStartElement("PAGE");
                writer.WriteAttributeString("naam", "relais");
                writer.WriteAttributeString("src", "");
                writer.WriteStartElement("ITEMS");
                // Interfaces of groups 2 and 13 from every central, sorted by central << 16 |
                // mRelStart, so central 2 with start 17 gives 131089. Two interfaces with the same
                // key make SortedList.Add throw, which ends the whole file through the catch.
                SortedList<int, OutputInterface> oidic = new SortedList<int, OutputInterface>();
                foreach (OutputInterface oi in tabel.ointerfaces.Values)
                {
                    if (oi.GetGroup() == 2 || oi.GetGroup() == 13) oidic.Add((oi.Address.CentralUnit << 16) | oi.mRelStart, oi);
                }
                foreach (OutputInterface oi in oidic.Values)
                {
                    foreach (KeyValuePair<int, TTRelay> kvp in oi.mRelays)
                    {
                        // Relays with Option set on I31_DI4_DIG_OUT and OLED_DIMMER interfaces are
                        // left off the page.
                        if (((oi.Kind == Interfaces.I31_DI4_DIG_OUT) || (oi.Kind == Interfaces.OLED_DIMMER)) && kvp.Value.Option) continue;
                        // Item names show the interface address and the channel counted from 1,
                        // then the display string, so channel 0 appears as /1.
                        String adr = "(" + oi.Address.ToString() + "/" + (kvp.Key + 1) + "): " + tabel.GetDisplayString(kvp.Value);
                        writer.WriteStartElement("ITEM");
                        writer.WriteAttributeString("cen", oi.Address.CentralUnit.ToString());
                        writer.WriteAttributeString("fnc", (1).ToString());
                        writer.WriteAttributeString("ld", (oi.mRelStart + kvp.Key).ToString());
                        writer.WriteAttributeString("lvl", "0");
                        writer.WriteAttributeString("opt", "0");
                        writer.WriteAttributeString("icon", "0");
                        writer.WriteAttributeString("name", adr);
                        writer.WriteAttributeString("readonly", "false");
                        writer.WriteEndElement();
                    }
                }
                writer.WriteEndElement();
                writer.WriteEndElement();
                #endregion
                #region inputs
                // The inputs, functions and interfaces pages put their elements straight under
                // PAGE, without an ITEMS wrapper.
                writer.WriteStartElement("PAGE");
                writer.WriteAttributeString("naam", "inputs");
                writer.WriteAttributeString("src", "");
                SortedList<int, InputInterface> inputsdic = new SortedList<int, InputInterface>();
                foreach (InputInterface ii in tabel.InputInterfaces.Values)
                {
                    List<int> diaglistgroup = ProsoftClass.GetListGroup(ii.GetKind());
                    // Interfaces of list group 8, or of group 1 other than DATALINK_SINGLE, on
                    // this central only; LCD interfaces and I42 multi-D6 controllers are left out.
                    // The sorting key is mInpStart alone.
                    if ((diaglistgroup.Contains(8) || (diaglistgroup.Contains(1) && ii.Kind != Interfaces.DATALINK_SINGLE)) && ii.Address.CentralUnit == centrale)
                    {
                        if (ii.Kind != Interfaces.LCD_INTERFACE && ii.Kind != Interfaces.Datalink_Controller_I42_multi_D6)
                            inputsdic.Add(ii.mInpStart, ii);
                    }
                }
                foreach (InputInterface ii in inputsdic.Values)
                {
                    List<int> diaglistgroup = ProsoftClass.GetListGroup(ii.GetKind());
                    // Group 8 lists inputs from index 1, STATUS_REGIME_H08 from 6 and SPI_HC200L
                    // from 7; other group-1 interfaces add no items.
                    if (diaglistgroup.Contains(8))
                        WriteButtonsToDiagnostics(ii, 1, writer);
                    else if (ii.Kind == Interfaces.STATUS_REGIME_H08)
                        WriteButtonsToDiagnostics(ii, 6, writer);
                    else if (ii.Kind == Interfaces.SPI_HC200L)
                        WriteButtonsToDiagnostics(ii, 7, writer);
                }
                writer.WriteEndElement();
                #endregion
                #region dimmers
                writer.WriteStartElement("PAGE");
                writer.WriteAttributeString("naam", "dimmers");
                writer.WriteAttributeString("src", "");
                writer.WriteStartElement("ITEMS");
                oidic = new SortedList<int, OutputInterface>();
                foreach(OutputInterface oi in tabel.ointerfaces.Values)
                {
                    // Same sorting as the relay page, keyed by mDimStart; group 13 interfaces
                    // appear on both pages.
                    if (oi.GetGroup() == 3  || oi.GetGroup() == 13) oidic.Add((oi.Address.CentralUnit << 16) | oi.mDimStart, oi);
                }
                foreach (OutputInterface oi in oidic.Values)
                {
                    foreach (KeyValuePair<int, TTDimmer> kvp in oi.mDimmers)
                    {
                        String adr = "(" + oi.Address.ToString() + "/" + (kvp.Key + 1) + "): " + tabel.GetDisplayString(kvp.Value);
                        writer.WriteStartElement("ITEM");
                        writer.WriteAttributeString("cen", oi.Address.CentralUnit.ToString());
                        writer.WriteAttributeString("fnc", (2).ToString());
                        writer.WriteAttributeString("ld", (oi.mDimStart + kvp.Key).ToString());
                        writer.WriteAttributeString("lvl", "0");
                        writer.WriteAttributeString("opt", "0");
                        writer.WriteAttributeString("icon", "0");
                        writer.WriteAttributeString("name", adr);
                        writer.WriteAttributeString("readonly", "false");
                        // DALI gateways and 4-universe interfaces add their own DALI data to each
                        // dimmer item.
                        if (oi.Kind == Interfaces.DALI_GATEWAY || oi.Kind == Interfaces.DALI_4UNIVERSES)
                        {
                            oi.mDaliTable.WriteDaliDimmer(kvp.Key, writer);
                        }
                        writer.WriteEndElement();
                    }
                }
                writer.WriteEndElement();
                writer.WriteEndElement();
                #endregion
                #region motors
                writer.WriteStartElement("PAGE");
                writer.WriteAttributeString("naam", "motors");
                writer.WriteAttributeString("src", "");
                writer.WriteStartElement("ITEMS");
                oidic = new SortedList<int, OutputInterface>();
                foreach (OutputInterface oi in tabel.ointerfaces.Values)
                {
                    if (oi.GetGroup() == 4) oidic.Add((oi.Address.CentralUnit << 16) | oi.mMotStart, oi);
                }
                foreach (OutputInterface oi in oidic.Values)
                {
                    foreach (KeyValuePair<int, TTMotor> kvp in oi.mMotors)
                    {
                        String adr = "(" + oi.Address.ToString() + "/" + (kvp.Key + 1) + "): " + tabel.GetDisplayString(kvp.Value);
                        writer.WriteStartElement("ITEM");
                        writer.WriteAttributeString("cen", oi.Address.CentralUnit.ToString());
                        writer.WriteAttributeString("fnc", (6).ToString());
                        writer.WriteAttributeString("ld", (oi.mMotStart + kvp.Key).ToString());
                        writer.WriteAttributeString("lvl", "0");
                        // opt carries the motor's function type; the sun and wind flags are true
                        // when those sets have a function other than 0.
                        writer.WriteAttributeString("opt", kvp.Value.getMotorFunctionType().ToString());
                        writer.WriteAttributeString("icon", "0");
                        writer.WriteAttributeString("name", adr);
                        writer.WriteAttributeString("hasSunProtection", (kvp.Value.FunctionSetSun.mFnc != 0).ToString());
                        writer.WriteAttributeString("hasWindProtection", (kvp.Value.FunctionSetWind.mFnc != 0).ToString());
                        writer.WriteAttributeString("readonly", "false");
                        writer.WriteEndElement();
                    }
                }
                // Motor functions of this central follow the interface motors, with the low 16
                // bits of their key as load.
                foreach (KeyValuePair<int, TTMotorFnc> mf in tabel.motorfncs)
                {
                    if (mf.Value.Centrale == centrale)
                    {
                        int n = mf.Key;
                        writer.WriteStartElement("ITEM");
                        writer.WriteAttributeString("cen", centrale.ToString());
                        writer.WriteAttributeString("fnc", (6).ToString());
                        writer.WriteAttributeString("ld", ((n & 0xffff)).ToString());
                        writer.WriteAttributeString("lvl", "0");
                        writer.WriteAttributeString("opt", mf.Value.getMotorFunctionType().ToString());
                        writer.WriteAttributeString("icon", "0");
                        writer.WriteAttributeString("name", tabel.MakeString(6, n, true, centrale));
                        writer.WriteAttributeString("readonly", "false");
                        writer.WriteEndElement();
                    }
                }
                writer.WriteEndElement();
                writer.WriteEndElement();
                #endregion
                #region audio zones
                writer.WriteStartElement("PAGE");
                writer.WriteAttributeString("naam", "audio zones");
                writer.WriteAttributeString("src", "");
                writer.WriteStartElement("ITEMS");
                SortedList<int, InputInterface> zonedic = new SortedList<int, InputInterface>();
                foreach (InputInterface oi in tabel.InputInterfaces.Values)
                {
                    // Audio zones from every central, sorted by central << 16 | AudZoneStart. Each
                    // zone is looked up by its mAudZones key, and the stored value plus 1 is the
                    // channel shown in the name.
                    if (oi.mAudZones.Any()) zonedic.Add((oi.Address.CentralUnit << 16) | oi.AudZoneStart, oi);
                }
                foreach (InputInterface oi in zonedic.Values)
                {
                    foreach (KeyValuePair<int, int> kvp in oi.mAudZones)
                    {
                        TTAudioZone tts = tabel.audiozones[kvp.Key];
                        String stradr = "(" + oi.Address.ToString() + "/" + (kvp.Value + 1) + "): " + tabel.GetDisplayString(tts);
                        writer.WriteStartElement("ITEM");
                        writer.WriteAttributeString("cen", oi.Address.CentralUnit.ToString());
                        writer.WriteAttributeString("fnc", (31).ToString());
                        writer.WriteAttributeString("ld", (tts.mAdres.mNr).ToString());
                        writer.WriteAttributeString("lvl", "0");
                        writer.WriteAttributeString("opt", "0");
                        writer.WriteAttributeString("icon", "0");
                        writer.WriteAttributeString("name", stradr);
                        writer.WriteAttributeString("readonly", "true");
                        // One srcN attribute per available source, N counting from 1; an unknown
                        // source or a lookup error falls back to the label src N.
                        for (int q = 1; q <= tts.GetAvailableSources().Length; q++)
                        {
                            try
                            {
                                int srcnr = tts.GetAvailableSources()[q - 1];
                                if (tabel.Audsources.ContainsKey(srcnr)) writer.WriteAttributeString("src" + q, tabel.Audsources[srcnr].Name ?? "");
                                else writer.WriteAttributeString("src" + q, "src " + q);
                            }
                            catch (Exception)
                            {
                                writer.WriteAttributeString("src" + q, "src " + q);
                            }
                        }
                        writer.WriteEndElement();
                    }
                }
                writer.WriteEndElement();
                writer.WriteEndElement();
                #endregion
                #region sensors
                writer.WriteStartElement("PAGE");
                writer.WriteAttributeString("naam", "sensors");
                writer.WriteAttributeString("src", "");
                writer.WriteStartElement("ITEMS");
                // Sensors of every central are listed, not only those of this central.
                foreach (TTSensor ts in tabel.Sensors.Values)
                {
                    writer.WriteStartElement("ITEM");
                    writer.WriteAttributeString("cen", ts.Centrale.ToString());
                    writer.WriteAttributeString("fnc", (20).ToString());
                    writer.WriteAttributeString("ld", (ts.mAdres.mNr).ToString());
                    writer.WriteAttributeString("lvl", "0");
                    writer.WriteAttributeString("opt", ts.GetSensType().ToString());
                    writer.WriteAttributeString("icon", "0");
                    writer.WriteAttributeString("name", tabel.GetDisplayString(ts));
                    writer.WriteAttributeString("readonly", "false");
                    // Types 7 and 102 add range, unit, decimals and signal; types 8 and 9 add the
                    // pulse and real-time fields.
                    if (ts.GetSensType() == 7 || ts.GetSensType() == 102)//XtraSens or Hum
                    {
                        writer.WriteAttributeString("min", ts.mMinimum.ToString());
                        writer.WriteAttributeString("max", ts.mMaximum.ToString());
                        writer.WriteAttributeString("unit", ts.mUnit);
                        writer.WriteAttributeString("dec", ts.mDecimals.ToString());
                        writer.WriteAttributeString("sign", ts.mSignalType.ToString());
                    }
                    else if (ts.GetSensType() == 9 || ts.GetSensType() == 8)
                    {
                        writer.WriteAttributeString("pulsperunit", ts.PulseCountPerTotalUnit.ToString());
                        writer.WriteAttributeString("unit", ts.mUnit);
                        writer.WriteAttributeString("rtunit", ts.mRTUnit);
                        writer.WriteAttributeString("dec", ts.mDecimals.ToString());
                        writer.WriteAttributeString("showRealTime", ts.ShowRealTime.ToString() ?? "");
                        writer.WriteAttributeString("rtunitsperunit", ts.RTUnitsPerTotalUnit.ToString());
                        writer.WriteAttributeString("timebase", ts.TimeBase.ToString());
                    }
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
                writer.WriteEndElement();
                #endregion
                #region functions
                // Function items: local moods, timed local moods, TC dimmers, CLC and daylight
                // functions, general moods, then the local function lists. The WriteFunction
                // overload picked by the list type decides how cen, ld and name are filled.
                writer.WriteStartElement("PAGE");
                writer.WriteAttributeString("naam", "functions");
                writer.WriteAttributeString("src", "");
                //local moods
                WriteFunction(tabel.localmoods, 8, writer, tabel);
                WriteFunction(tabel.timedlmoods, 9, writer, tabel);
                WriteFunction(tabel.tcDimmers, 220, writer, tabel, 1);
                WriteFunction(tabel.clcFunctions, 25, writer, tabel, 1);
                WriteFunction(tabel.daylightCurves, 26, writer, tabel, 1);
                // General moods carry their own central and the list key as load.
                for (int i = 0; i < tabel.generalmoods.Count; i++)
                {
                    writer.WriteStartElement("ITEM");
                    writer.WriteAttributeString("cen", tabel.generalmoods.Values[i].Centrale.ToString());
                    writer.WriteAttributeString("fnc", (10).ToString());
                    writer.WriteAttributeString("ld", tabel.generalmoods.Keys[i].ToString());
                    writer.WriteAttributeString("lvl", "0");
                    writer.WriteAttributeString("opt", "0");
                    writer.WriteAttributeString("icon", "0");
                    writer.WriteAttributeString("name", tabel.MakeString(10, tabel.generalmoods.Keys[i], true, tabel.generalmoods.Values[i].Centrale));
                    writer.WriteAttributeString("readonly", "false");
                    writer.WriteEndElement();
                }
                //local functions
                WriteFunction(tabel.timedfncs, 5, writer, tabel);
                WriteFunction(tabel.motionDetectors, 12, writer, tabel);
                WriteFunction(tabel.flags, 15, writer, tabel);
                WriteFunction(tabel.conditions, 60, writer, tabel);
                WriteFunction(tabel.ifelsefncs, 4, writer, tabel);
                WriteFunction(tabel.procesfncs, 3, writer, tabel);
                WriteFunction(tabel.fanfncs, 7, writer, tabel);
                WriteFunctionWithCentrale(tabel.ventfncs, 19, writer, tabel);
                WriteFunctionWithCentrale(tabel.fanCoilFunctions, 22, writer, tabel);
                WriteFunction(tabel.messages, 54, writer, tabel);
                WriteFunction(tabel.calculations, 23, writer, tabel);
                writer.WriteEndElement();
                #endregion
                #region interfaces
                writer.WriteStartElement("PAGE");
                writer.WriteAttributeString("naam", "interfaces");
                writer.WriteAttributeString("src", "");
                foreach (InputInterface oi in tabel.InputInterfaces.Values)
                {
                    if (oi.Address.CentralUnit == centrale)
                    {
                        // Interfaces whose GetTDS is 0 are not listed.
                        int tts = oi.GetTDS();
                        if (tts != 0)
                        {
                            writer.WriteStartElement("INTERFACE");
                            writer.WriteAttributeString("name", oi.Name);
                            writer.WriteAttributeString("centrale", oi.Address.CentralUnit.ToString());
                            writer.WriteAttributeString("bus", oi.Address.Autobus.ToString());
                            writer.WriteAttributeString("adres", oi.Address.AutobusAddress.ToString());
                            writer.WriteAttributeString("tds", oi.GetTDS().ToString());
                            int index = 1;
                            switch (oi.Kind)
                            {
                                // For I26 DALI and I32 IR interfaces, index counts back through
                                // the keys below this one until the paired I24 or I31 multi
                                // interface: if the key just below is the pair, index is 2; one
                                // key further gives 3.
                                case Interfaces.Datalink_I26_DALI:
                                    index = 2;
                                    while (tabel.InputInterfaces[oi.Address.GetHashCode() - index + 1].Kind != Interfaces.Datalink_I24_MULTI_2B) index++;
                                    break;
                                case Interfaces.Datalink_I32_IR:
                                    index = 2;
                                    while (tabel.InputInterfaces[oi.Address.GetHashCode() - index + 1].Kind != Interfaces.Datalink_I31_multi_27) index++;
                                    break;
                                // Quad, D6, I42 and I45 controller kinds always report index 2;
                                // all others report 1.
                                case Interfaces.DATALINK_QUAD_INTERFACE:
                                case Interfaces.DATALINK_D6_INTERFACE:
                                case Interfaces.Datalink_Controller_I42_multi_D6:
                                case Interfaces.Datalink_Controller_I45:
                                    index = 2;
                                    break;
                            }
                            writer.WriteAttributeString("index", index.ToString());
                            writer.WriteEndElement();
                        }
                    }
                }
                foreach (OutputInterface oi in tabel.ointerfaces.Values)
                {
                    if (oi.Address.CentralUnit == centrale)
                    {
                        int tts = oi.getTDS(tabel);
                        bool dodot = true;
                        // Outputs with TDS 13100 or 10115 are listed only when mSystem is 5.
                        if (tts == 13100 || tts == 10115)
                        {
                            if (tabel.mSystem != 5) dodot = false;
                        }
                        // An I31_DI4_DIG_OUT is listed only when the interface one key below has
                        // at least one dimmer with Option false, and then with index 2.
                        if (oi.Kind == Interfaces.I31_DI4_DIG_OUT) //dimmer special case - coupled interface 
                        {
                            dodot = false;
                            OutputInterface m = tabel.ointerfaces[oi.Address.GetHashCode() - 1];
                            for (int i = 0; i < m.mDimmers.Count; i++)
                            {
                                if (m.mDimmers.Values[i].Option == false)
                                {
                                    dodot = true;
                                    break;
                                }
                            }
                        }
                        if (dodot)
                        {
                            writer.WriteStartElement("INTERFACE");
                            writer.WriteAttributeString("name", oi.Name);
                            writer.WriteAttributeString("centrale", oi.Address.CentralUnit.ToString());
                            writer.WriteAttributeString("bus", oi.Address.Autobus.ToString());
                            writer.WriteAttributeString("adres", oi.Address.AutobusAddress.ToString());
                            writer.WriteAttributeString("tds", tts.ToString());
                            int index = 1;
                            if (oi.Kind == Interfaces.I31_DI4_DIG_OUT)
                                index = 2;
                            writer.WriteAttributeString("index", index.ToString());
                            writer.WriteEndElement();
                        }
                    }
                }
                writer.WriteEndElement();
                #endregion
                // Closes PAGES; the full end element after it closes HUIS.
                writer.WriteEndElement();

                writer.WriteFullEndElement();
                writer.WriteEndDocument();
                writer.Flush();
                // The output is relais<centrale>.gui, for example relais1.gui for central 1,
                // replaced on each call.
                FileStream outfile = new FileStream(DirName + "\\relais" + centrale + ".gui", FileMode.Create);
                mst.Position = 0;
                // Each byte is inverted with XOR 255, so 0x3C is stored as 0xC3; applying XOR 255
                // again restores the XML.
                for (int i = 0; i < mst.Length; i++)
                {
                    byte fileb = (byte)mst.ReadByte();
                    fileb ^= 255;
                    outfile.WriteByte(fileb);
                }
                // Three trailing bytes, each inverted as well. Random.Next(255) gives 0 to 254 for
                // a and b; c is redrawn while it equals (byte)((a * 10 + b * 7) / 2), so a = 10
                // and b = 20 rule out c = 120. For larger values the cast keeps the low byte of
                // the quotient.
                Random ra = new Random();
                byte a = (byte)ra.Next(255);
                outfile.WriteByte((byte)(a ^ 255));
                byte b = (byte)ra.Next(255);
                outfile.WriteByte((byte)(b ^ 255));
                byte c = (byte)ra.Next(255);
                while (c == (byte)(((a * 10) + (b * 7)) / 2))
                {
                    c = (byte)ra.Next(255);
                }
                outfile.WriteByte((byte)(c ^ 255));
                outfile.Close();
                mst.Close();
            }
            catch (Exception ex)
            {
                _relayLogStream.OnNext(new LogEntry(Origin.Network,
                                                    "Write nbt",
                                                    GetType().Name,
                                                    String.Format("Failed to create relais.gui (diagnostics file) for central unit {0}. {1}", centrale, ex.Message),
                                                    ex.StackTrace,
                                                    EventLogEntryType.Error));
                return false;
            }
            return true;
        }
        /// <summary>
        /// Adds one read-only item per button from index p to mInpCount, counted from 1; missing
        /// buttons are skipped. The load is mInpStart + j - 1, so start 40 and p = 6 give 45 for
        /// the first item. Buttons without text get the resource label DIG_INP_NUMBER plus that
        /// number.
        /// </summary>
        private void WriteButtonsToDiagnostics(InputInterface ii, int p, System.Xml.XmlTextWriter writer)
        {
            String name = "";
            for (int j = p; j <= ii.mInpCount; j++)
            {
                TTButton ttb = ii.GetButtonAtIndex(j - 1);
                if (ttb != null)
                {
                    String adr = (ii.mInpStart + j - 1).ToString() + " (" + ii.Address.ToString() + "/" + j + ")";
                    if (ttb.GetInfo().Trim().Equals("")) name = adr + ": " + Rsm.GetString("DIG_INP_NUMBER") + " " + ((ii.mInpStart + j - 1));
                    else name = adr + ": " + ttb.GetInfo().Trim();
                    writer.WriteStartElement("ITEM");
                    writer.WriteAttributeString("cen", ii.Address.CentralUnit.ToString());
                    writer.WriteAttributeString("fnc", (52).ToString());
                    int i = ii.mInpStart + j - 1;
                    writer.WriteAttributeString("ld", i.ToString());
                    writer.WriteAttributeString("lvl", "0");
                    writer.WriteAttributeString("opt", "0");
                    writer.WriteAttributeString("icon", "0");
                    writer.WriteAttributeString("readonly", "true");
                    writer.WriteAttributeString("name", name);
                    writer.WriteEndElement();
                }
            }
        }
        /// <summary>
        /// Writes one item per list entry with central 0 and the list key as load; the name comes
        /// from MakeString with central 0.
        /// </summary>
        private void WriteFunction<T>(ObjectList<int, T> lijst, int fnc, System.Xml.XmlTextWriter writer, DoipTable tabel) where T : TTObject
        {
            for (int i = 0; i < lijst.Count; i++)
            {
                writer.WriteStartElement("ITEM");
                writer.WriteAttributeString("cen", "0");
                writer.WriteAttributeString("fnc", fnc.ToString());
                writer.WriteAttributeString("ld", lijst.Keys[i].ToString());
                writer.WriteAttributeString("lvl", "0");
                writer.WriteAttributeString("opt", "0");
                writer.WriteAttributeString("icon", "0");
                writer.WriteAttributeString("name", tabel.MakeString(fnc, lijst.Keys[i], true, 0));
                writer.WriteAttributeString("readonly", "false");
                writer.WriteEndElement();
            }
        }
        /// <summary>
        /// For device lists cen and ld come from the device itself. nameStyle 1 builds the name as
        /// (address/load): display string; the default uses MakeString with central 0.
        /// </summary>
        private void WriteFunction<T>(TTDeviceList<int, T> lijst, int fnc, System.Xml.XmlTextWriter writer, DoipTable tabel, int nameStyle = 0) where T : TTDevice
        {
            foreach (KeyValuePair<int, T> kvp in lijst)
            {
                writer.WriteStartElement("ITEM");
                writer.WriteAttributeString("cen", kvp.Value.Centrale.ToString());
                writer.WriteAttributeString("fnc", fnc.ToString());
                writer.WriteAttributeString("ld", kvp.Value.Load.ToString());
                writer.WriteAttributeString("lvl", "0");
                writer.WriteAttributeString("opt", "0");
                writer.WriteAttributeString("icon", "0");
                string naam;
                if(nameStyle == 1)
                    naam = "(" + kvp.Value.mAdres + "/" + kvp.Value.Load + "): " + tabel.GetDisplayString(kvp.Value.Centrale, kvp.Value.Fnc, kvp.Value.Load);
                else
                    naam = tabel.MakeString(fnc, kvp.Value.Load, true, 0);
                writer.WriteAttributeString("name", naam);
                writer.WriteAttributeString("readonly", "false");
                writer.WriteEndElement();
            }
        }
        /// <summary>
        /// Takes the central from the device but the load from the list key.
        /// </summary>
        private void WriteFunctionWithCentrale<T>(TTDeviceList<int, T> lijst, int p3, System.Xml.XmlTextWriter writer, DoipTable tabel)where T : TTDevice
        {
            for (int i = 0; i < lijst.Count; i++)
            {
                writer.WriteStartElement("ITEM");
                writer.WriteAttributeString("cen", lijst.Values[i].Centrale.ToString());
                writer.WriteAttributeString("fnc", p3.ToString());
                writer.WriteAttributeString("ld", lijst.Keys[i].ToString());
                writer.WriteAttributeString("lvl", "0");
                writer.WriteAttributeString("opt", "0");
                writer.WriteAttributeString("icon", "0");
                writer.WriteAttributeString("name", tabel.MakeString(p3, lijst.Keys[i], true, 0));
                writer.WriteAttributeString("readonly", "false");
                writer.WriteEndElement();
            }
        }

        #region OLED
        /// <summary>
        /// Writes all OLED panel data, or nothing and true when the table has no
        /// AURUS_OLED_Interface. A saved project (tofile true) gets only the
        /// aurus&lt;address&gt;.ini files and PNG copies of used images; for the central units it
        /// also builds binary page, text and icon images under aurus and puts the combined
        /// checksums into each panel's aurus.cfg. Returns false when a panel step failed.
        /// </summary>
        private bool WriteOLEDS(DoipTable tabel, Boolean tofile)
        {
            try
            {
                Boolean oled_found = false;
                foreach (InputInterface ii in tabel.InputInterfaces.Values)
                {
                    if (ii is AURUS_OLED_Interface)
                    {
                        oled_found = true;
                        break;
                    }
                }
                if (!oled_found) return true;

                // Sending to the central units adds a temporary alarm icon to the shared
                // OLEDLibrary under a free name: Mess_Alarm_icon, or Mess_Alarm_icon0, then 1 and
                // so on while taken. Its images come from the exclimationMark01 and visit03 icons,
                // and it is removed again near the end.
                string alarmIcon = "Mess_Alarm_icon";
                if (!tofile)
                {
                    int count = 0;
                    while (OLEDLibrary.mOledIcons.ContainsKey(alarmIcon))
                    {
                        alarmIcon = "Mess_Alarm_icon" + count;
                        count++;
                    }
                    OLEDIcon icon = new OLEDIcon(alarmIcon, OLEDLibrary.mOledIcons["exclimationMark01"].mOnImage, OLEDLibrary.mOledIcons["visit03"].mOnImage, true, 10);
                    OLEDLibrary.mOledIcons.Add(alarmIcon, icon);
                }

                // The aurus folder is rebuilt from scratch on each call, so no page files of
                // removed panels remain.
                if (Directory.Exists(DirName + "\\aurus")) Directory.Delete(DirName + "\\aurus", true);
                Boolean isoled = false;
                Boolean canediticons = true;

                // writtenImageNames gathers distinct image names over all panels for the PNG
                // export; icons gathers distinct icon variants over all panels for the binary
                // images, so its order fixes the bmp file numbers.
                List<string> writtenImageNames = new List<string>();
                List<OLEDIconFile> icons = new List<OLEDIconFile>();
                foreach (InputInterface ii in tabel.InputInterfaces.Values)
                {
                    if (ii is AURUS_OLED_Interface)
                    {
                        isoled = true;
                        if (!Directory.Exists(DirName + "\\aurus")) Directory.CreateDirectory(DirName + "\\aurus");
                        // A failed ini write clears canediticons, but the loop goes on with the
                        // next panel.
                        if (WriteOLED((AURUS_OLED_Interface)ii, writtenImageNames) == false) canediticons = false;

                        if (tofile == false)
                        {

                            try
                            {
                                // Errors collected while writing the panel arrive here as one
                                // AggregateException. Each error is logged and canediticons is set
                                // to false.
                                bool existwriteable = WriteOLEDToMicros((AURUS_OLED_Interface)ii, icons, alarmIcon, tabel, tofile);
                                if (!existwriteable) canediticons = false;
                            }
                            catch (AggregateException aex)
                            {
                                canediticons = false;
                                foreach (Exception inner in aex.InnerExceptions)
                                    _relayLogStream.OnNext(new LogEntry(Origin.Network,
                                                                    "Write nbt",
                                                                    GetType().Name,
                                                                    String.Format("Failed to write OLED panel {0}. {1}", ii.Name, inner.Message),
                                                                    inner.StackTrace,
                                                                    EventLogEntryType.Error));
                            }
                        }
                    }
                }
                if (isoled)
                {
                    foreach (string name in writtenImageNames)
                    {
                        try
                        {
                            OLEDIcon oi = OLEDLibrary.mOledIcons[name];
                            String str = DirName + "\\OLED Icons";
                            // Only IMAGES icons are exported, as <name>-on.png and <name>-off.png;
                            // arrows and any other kind are skipped, and an error on one icon is
                            // ignored.
                            switch (oi.mIcon)
                            {
                                case (int)OLEDIcon.Dictionaries.ARROWS:
                                    break;
                                case (int)OLEDIcon.Dictionaries.IMAGES:
                                    if (!Directory.Exists(str)) Directory.CreateDirectory(str);
                                    // Saved through file streams, which map the backslash paths under Mono.
                                    if (oi.mOnImage != null) using (Stream file = File.Create(str + "\\" + oi.mName + "-on.png")) oi.mOnImage.Save(file, ImageFormat.Png);
                                    if (oi.mOffImage != null) using (Stream file = File.Create(str + "\\" + oi.mName + "-off.png")) oi.mOffImage.Save(file, ImageFormat.Png);
                                    break;
                            }

                        }
                        catch (Exception)
                        {
                        }
                    }
                    if (!tofile)
                    {

                        if (!Directory.Exists(DirName + "\\aurus\\aurus_bmp")) Directory.CreateDirectory(DirName + "\\aurus\\aurus_bmp");

                        // Labels come from two resource tables for the current UI culture.
                        ResourceManager OledRsm = new ResourceManager("be.cyladex.resources.Resources.Servus", typeof(ProsoftNames).Assembly);
                        ResourceManager SenRsm = new ResourceManager("be.cyladex.resources.Resources.InputDefForm", typeof(ProsoftNames).Assembly);
                        List<byte> strBytes = new List<byte>();

                        // The text image starts with 40 zero bytes (five blocks of eight), then
                        // each label as written by AddText; empty labels keep their slot with just
                        // the two-byte terminator, so later labels keep their positions.
                        for (int i = 0; i < 8; i++) strBytes.Add((byte)0);
                        for (int i = 0; i < 8; i++) strBytes.Add((byte)0);
                        for (int i = 0; i < 8; i++) strBytes.Add((byte)0);
                        for (int i = 0; i < 8; i++) strBytes.Add((byte)0);
                        for (int i = 0; i < 8; i++) strBytes.Add((byte)0);
                        //
                        AddText(strBytes, OledRsm.GetString("AUTO"));
                        AddText(strBytes, OledRsm.GetString("COOL"));
                        AddText(strBytes, OledRsm.GetString("HEAT"));
                        AddText(strBytes, OledRsm.GetString("HEATP"));
                        AddText(strBytes, OledRsm.GetString("VENT"));
                        AddText(strBytes, OledRsm.GetString("STOP"));
                        AddText(strBytes, OledRsm.GetString("DRY"));
                        AddText(strBytes, "");
                        AddText(strBytes, OledRsm.GetString("DAY"));
                        AddText(strBytes, OledRsm.GetString("STANDBY"));
                        AddText(strBytes, OledRsm.GetString("NIGHT"));
                        AddText(strBytes, OledRsm.GetString("FrostProtoction"));
                        AddText(strBytes, OledRsm.GetString("Manual"));
                        AddText(strBytes, OledRsm.GetString("Window"));
                        AddText(strBytes, OledRsm.GetString("FrostProtoction"));
                        AddText(strBytes, OledRsm.GetString("OFF"));
                        AddText(strBytes, OledRsm.GetString("AUTOMATIC_OLED"));
                        AddText(strBytes, OledRsm.GetString("WORKDAY_OLED"));
                        AddText(strBytes, OledRsm.GetString("WEEKEND_OLED"));
                        AddText(strBytes, OledRsm.GetString("PRES_SIMULATION_OLED"));
                        AddText(strBytes, OledRsm.GetString("NONE_OLED"));
                        AddText(strBytes, OledRsm.GetString("CUSTOM_OLED"));
                        AddText(strBytes, "");
                        AddText(strBytes, "");
                        AddText(strBytes, "");
                        AddText(strBytes, SenRsm.GetString("SP1"));
                        AddText(strBytes, SenRsm.GetString("SP2"));
                        AddText(strBytes, SenRsm.GetString("SP2.5"));
                        AddText(strBytes, SenRsm.GetString("SP3"));
                        AddText(strBytes, "");
                        AddText(strBytes, "");
                        AddText(strBytes, SenRsm.GetString("SPA"));
                        // The four checksum bytes go in front, lowest byte first: 0x12345678 is
                        // stored as 78 56 34 12.
                        int strsum = TTHash.CalcFletcher(strBytes);
                        strBytes.Insert(0, (byte)((strsum & 0xff)));
                        strBytes.Insert(1, (byte)((strsum & 0xff00) >> 8));
                        strBytes.Insert(2, (byte)((strsum & 0xff0000) >> 16));
                        strBytes.Insert(3, (byte)((strsum & 0xff000000) >> 24));
                        File.WriteAllBytes(DirName + "\\aurus\\aurus_bmp\\txt.img", strBytes.ToArray());

                        // One checksum per icon variant in icons order; WriteOledIcon names the
                        // files bmp1.img, bmp2.img and so on from this list's count.
                        List<int> sums = new List<int>();
                        for (int i = 0; i < icons.Count; i++)
                        {
                            OLEDIconFile oif = icons[i];
                            Image img = null;
                            // Arrows are fetched by name and orientation, other icons pick their
                            // on or off image; an icon without an image writes no file.
                            if (oif.mArrow)
                            {
                                try
                                {
                                    OLEDArrow arr = OLEDLibrary.getArrow(oif.mName, oif.mVert);
                                    img = arr.mImage;
                                }
                                catch (Exception)
                                {

                                }
                            }
                            else
                            {
                                OLEDIcon icon = OLEDLibrary.mOledIcons[oif.mName];
                                if (oif.mOn) img = icon.mOnImage;
                                else img = icon.mOffImage;
                            }
                            if (img != null)
                            {
                                Bitmap array = new Bitmap(img);
                                // Icons used on vertical pages are turned 270 degrees before
                                // encoding.
                                if (oif.mVert) array.RotateFlip(RotateFlipType.Rotate270FlipNone);
                                WriteOledIcon(array, sums);
                            }
                        }
                        // Rewrites each panel's aurus.cfg to end with a total checksum line. p
                        // lines add their page sums from the third field on, t lines their
                        // string-file sums, i lines the checksums of the icons they name (sums[n -
                        // 1]), and the old s line is dropped. With p;1;100;0, i;1;2 for sums 5 and
                        // 7, t;9 and a text checksum of 50, the last line becomes s;171;50.
                        String[] dirs = Directory.GetDirectories(DirName + "\\aurus");
                        for (int i = 0; i < dirs.Length; i++)
                        {
                            DirectoryInfo di = new DirectoryInfo(dirs[i]);
                            if (!di.Name.Equals("aurus_bmp"))
                            {
                                // Each aurus<address> folder holds the aurus.cfg written by
                                // WriteOLEDToMicros, with lines p, s, i, t; after the rewrite the
                                // order is p, i, t, s.
                                StreamReader sr = new StreamReader(di.FullName + "\\aurus.cfg");
                                List<String> str = new List<string>();
                                string line = null;
                                int cpy = 0;
                                while ((line = sr.ReadLine()) != null)
                                {
                                    // Empty fields are removed, so a bare t line adds nothing. The
                                    // additions use int arithmetic and wrap around on overflow.
                                    String[] stra = line.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                                    switch (stra[0])
                                    {
                                        case "p":
                                            str.Add(line);
                                            for (int j = 2; j < stra.Length; j++)
                                            {
                                                cpy += Int32.Parse(stra[j]);
                                            }
                                            break;
                                        case "s":
                                            break;
                                        case "t":
                                            str.Add(line);
                                            for (int j = 1; j < stra.Length; j++)
                                            {
                                                cpy += Int32.Parse(stra[j]);
                                            }
                                            break;
                                        case "i":
                                            str.Add(line);
                                            for (int j = 1; j < stra.Length; j++)
                                            {
                                                cpy += sums[Int32.Parse(stra[j]) - 1];
                                            }
                                            break;
                                        default: break;
                                    }
                                }
                                Console.WriteLine("strings cheksum = " + strsum);
                                str.Add("s;" + (cpy + strsum) + ";" + strsum);
                                sr.Close();
                                StreamWriter sw = new StreamWriter(di.FullName + "\\aurus.cfg", false, System.Text.Encoding.ASCII);
                                foreach (String sss in str) sw.WriteLine(sss);
                                sw.Flush(); sw.Close();

                            }
                        }

                        // bmp.cfg lists every icon checksum after s, in bmp file order.
                        StreamWriter bmpWriter = new StreamWriter(DirName + "\\aurus\\aurus_bmp\\bmp.cfg", false, System.Text.Encoding.ASCII);
                        string bmptxt = "s";
                        for (int i = 0; i < sums.Count; i++) bmptxt += ";" + sums[i];
                        bmpWriter.WriteLine(bmptxt);
                        bmpWriter.Flush(); bmpWriter.Close();

                    }
                }
                if (!tofile)
                {
                    OLEDLibrary.mOledIcons.Remove(alarmIcon);
                }

                return canediticons;
            }
            catch (Exception ex)
            {
                // For a saved project the error reaches the caller; for the central units it only
                // turns into false.
                if (tofile) throw ex;
                return false;
            }
        }
        /// <summary>
        /// Encodes an image as 4-bit grey from its red channel, two pixels per byte, bottom row
        /// first and right to left within a row. Red 255 gives 15 and red 136 gives 8, so that pair
        /// becomes 0xF8. With an odd width the last pair of a row has 0 in its low half.
        /// </summary>
        private void WriteOledIcon(Bitmap img, List<int> sums)
        {
            List<byte> lib = new List<byte>();
            lib.Add((byte)0x01);
            lib.Add((byte)0x01);
            lib.Add((byte)0);
            lib.Add((byte)0);
            lib.Add((byte)(img.Width & 0xff));
            lib.Add((byte)((img.Width & 0xff00) >> 8));
            lib.Add((byte)(img.Height & 0xff));
            lib.Add((byte)((img.Height & 0xff00) >> 8));
            for (int j = img.Height - 1; j >= 0; j--)
            {
                for (int i = img.Width - 1; i >= 0; i -= 2)
                {
                    int lr = (img.GetPixel(i, j).R / 17);
                    int rr = 0;
                    if (i > 0) rr = (img.GetPixel(i - 1, j).R / 17);
                    lib.Add((byte)(((lr & 0xf) << 4) | (rr & 0xf)));
                }
            }
            // The checksum covers the 8-byte header (two 1 bytes, two 0 bytes, width and height
            // low byte first) and the pixels, and is then put in front lowest byte first.
            int sum = TTHash.CalcFletcher(lib);
            lib.Insert(0, (byte)((sum & 0xff)));
            lib.Insert(1, (byte)((sum & 0xff00) >> 8));
            lib.Insert(2, (byte)((sum & 0xff0000) >> 16));
            lib.Insert(3, (byte)((sum & 0xff000000) >> 24));
            sums.Add(sum);
            // Files are numbered by the count after adding, so the first icon becomes bmp1.img.
            File.WriteAllBytes(DirName + "\\aurus\\aurus_bmp\\bmp" + sums.Count + ".img", lib.ToArray());
        }

        /// <summary>
        /// Writes aurus&lt;address&gt;.ini, the editable form of one panel: TTHIF, version 1,
        /// orientation, then per page a p line and one b line per button. Empty names and texts are
        /// written as a single space. Returns false on any error after finishing the writer.
        /// </summary>
        private bool WriteOLED(AURUS_OLED_Interface ii, List<string> icons)
        {
            NbtStreamWriter file = null;
            try
            {
                OLEDTable tbl = ii.mOledTable;
                // A panel without a table is written as a new, empty OLEDTable; CheckTable runs
                // before any line is written.
                if (tbl == null) tbl = new OLEDTable();
                tbl.CheckTable();
                // The file name uses the interface address hash, one file per panel in the working
                // folder.
                file = new NbtStreamWriter(DirName + "\\aurus" + ii.Address.GetHashCode() + ".ini");
                file.WriteLine("TTHIF");
                file.WriteLine("v;1");//version
                file.WriteLine("o;" + tbl.getVertical());
                for (int i = 0; i < tbl.mPages.Length; i++)
                {
                    OLEDPage pg = tbl.mPages[i];
                    file.WriteLine("p;" + i + ";" + pg.mName);
                    for (int j = 0; j < pg.mButtons.Length; j++)
                    {
                        OLEDButton btn = pg.mButtons[j];
                        String iname = " ";
                        String t1 = " ";
                        String t2 = " ";
                        String arName = " ";
                        if (btn.mImageName != null && btn.mImageName != "")
                        {
                            iname = btn.mImageName;
                            // Each image name is collected once for the PNG export in WriteOLEDS.
                            if (icons.Contains(iname) == false) icons.Add(iname);
                        }
                        if (btn.mText.Count > 0 && btn.mText[0] != "") t1 = btn.mText[0];
                        if (btn.mText.Count > 1 && btn.mText[1] != "") t2 = btn.mText[1];
                        if (btn.mArrowName != null && btn.mArrowName != "") arName = btn.mArrowName;
                        file.WriteData("b", j, btn.mCoupled, iname, t1, t2, arName);
                    }
                }
                file.Finish();
            }
            catch (Exception)
            {
                if (file != null) file.Finish();
                return false;
            }
            return true;
        }
        /// <summary>
        /// Writes one panel's binary files for the central units into aurus\aurus&lt;address&gt;:
        /// page&lt;i&gt;.cfg per page, strings&lt;n&gt;.cfg for motor texts, and aurus.cfg with
        /// start page, page checksums, icon slots and string checksums. Errors are collected and
        /// thrown together as one AggregateException. With breakOnException true a motor lookup
        /// error ends the page loop at once; with false it is collected and writing goes on.
        /// </summary>
        private bool WriteOLEDToMicros(AURUS_OLED_Interface ii, List<OLEDIconFile> icons, String alarmiconname, DoipTable doipt, bool breakOnException = true)
        {
            List<Exception> exceptions = new List<Exception>();
            try
            {
                // The transmit copies of the interface and its table are used, with the alarm icon
                // name chosen by WriteOLEDS.
                ii = ii.getOledForTransmit();
                OLEDTable tbl = ii.mOledTable.getTableForTransmit(alarmiconname);
                List<int> iconindex = new List<int>();
                List<String> extrastrings = new List<string>();
                tbl.CheckTable();
                if (tbl == null) tbl = new OLEDTable();


                // startBut ends as the 1-based number of the last of the first four pages that
                // qualifies: page 1 always qualifies once it has a button, pages 2 to 4 only with
                // a button that has a short or long function.
                int startBut = 0;
                if (!Directory.Exists(DirName + "\\aurus\\aurus" + ii.Address.GetHashCode())) Directory.CreateDirectory(DirName + "\\aurus\\aurus" + ii.Address.GetHashCode());
                int[] sums = new int[tbl.mPages.Length];
                for (int i = 0; i < tbl.mPages.Length; i++)
                {
                    List<byte> lib = new List<byte>();
                    OLEDPage pg = tbl.mPages[i];

                    // Page layout: page number counted from 1, 48 bytes per button, then the
                    // bistable byte, seven zero bytes and the 16-byte page name; the checksum is
                    // inserted right after the page number.
                    lib.Add((byte)(i + 1));
                    //for calculating the startbuttons
                    Boolean mustAdd = false;
                    byte b5 = 0x00;
                    for (int j = 0; j < pg.mButtons.Length; j++)
                    {
                        // Buttons are looked up by key page * 8 + j, so button 3 on page 2 is key
                        // 19.
                        OLEDButton btn = pg.mButtons[j];
                        
                        //for calculating the startbuttons
                        TTButton but = ii.GetButtonForKey((i * 8) + j);
                        int isbistable = 0;
                        if (but.IsBistable) isbistable = 1;
                        // Bit j of b5 is set for a bistable button j: buttons 0 and 2 bistable
                        // give 5.
                        b5 |= (byte)(isbistable << j);

                        // mustAdd decides whether this page's checksum is kept in aurus.cfg. Pages
                        // from index 4 always count once they have a button; earlier pages count
                        // only when they raise startBut.
                        if (startBut < i + 1 && i < 4)
                        {
                            if (i == 0 || (but.getSFnc() != 0 || but.getLFnc() != 0))
                            {
                                startBut = i + 1;
                                mustAdd = true;
                            }
                        }
                        else if (i >= 4)
                            mustAdd = true;
                        // Each of the two button texts takes 16 bytes from FormatOLEDText.
                        byte[] bff = GetOLEDButtonText(0, btn);
                        lib.AddRange(bff);
                        byte[] t2 = GetOLEDButtonText(1, btn);
                        lib.AddRange(t2);

                        // Icon bytes are 1-based slots in this panel's iconindex, whose entries
                        // are 1-based positions in the icons list shared by all panels. If lamp is
                        // the first icon used anywhere, its on image gets position 1 and slot 1
                        // and its off image position 2 and slot 2; a second panel using lamp gets
                        // position 1 in its own slot 1. No image gives two zero bytes, no off
                        // image a zero second byte.
                        if (btn.mImageName != null && btn.mImageName != "")
                        {
                            int iconnr = 0;

                            OLEDIconFile newie = new OLEDIconFile(btn.mImageName, true, pg.getVertical());
                            if (!icons.Contains(newie)) icons.Add(newie);
                            iconnr = icons.IndexOf(newie) + 1;
                            if (iconindex.Contains(iconnr)) lib.Add((byte)(1 + iconindex.IndexOf(iconnr))); else { iconindex.Add(iconnr); lib.Add((byte)(1 + iconindex.IndexOf(iconnr))); }

                            OLEDIcon oi = OLEDLibrary.mOledIcons[btn.mImageName];
                            if (oi.mOffImage != null)
                            {
                                iconnr = 0;

                                newie = new OLEDIconFile(btn.mImageName, false, pg.getVertical());
                                if (!icons.Contains(newie)) icons.Add(newie);
                                iconnr = icons.IndexOf(newie) + 1;
                                if (iconindex.Contains(iconnr)) lib.Add((byte)(1 + iconindex.IndexOf(iconnr))); else { iconindex.Add(iconnr); lib.Add((byte)(1 + iconindex.IndexOf(iconnr))); }
                            }
                            else lib.Add((byte)0);
                        }
                        else
                        {
                            lib.Add((byte)0);//on
                            lib.Add((byte)0);
                        }

                        if (btn.mArrowName != null && btn.mArrowName != "")
                        {
                            int arrownr = 0;

                            // Arrow variants are matched by name and orientation; no arrow gives a
                            // zero byte.
                            OLEDIconFile newie = new OLEDIconFile(btn.mArrowName, pg.getVertical());
                            if (!icons.Contains(newie)) icons.Add(newie);
                            arrownr = icons.IndexOf(newie) + 1;
                            if (iconindex.Contains(arrownr)) lib.Add((byte)(1 + iconindex.IndexOf(arrownr))); else { iconindex.Add(arrownr); lib.Add((byte)(1 + iconindex.IndexOf(arrownr))); }
                        }
                        else lib.Add((byte)0);
                        // Then come slave index, action, device, the low byte of the number, and a
                        // byte merging the number's high byte with the central in the upper four
                        // bits.
                        lib.Add(btn.getSlaveIndex(j));
                        byte cen = 0; byte dev = 0; byte act = 0; 
                        byte ldev = 0; byte lcen = 0; byte lact = 0; short nr = 0; short lnr = 0;
                        getDevNrCenAct(ref dev, ref nr, ref cen, ref act, ref ldev, ref lnr, ref lcen, ref lact, ii, i, j);
                        lib.Add(act);
                        lib.Add(dev);
                        lib.Add((byte)(nr & 0xff));
                        byte p1 = 0; byte p2 = 0; byte p3 = 0; byte p4 = 0;
                        // The low byte was added above, so the number changes from here on only
                        // affect the merged byte and the parameter bytes.
                        if (dev == 31) nr = (short)(nr & 0xff);
                        // Devices 129 and 119 send 0 in the merged byte. Device 103 fills p1 to p4
                        // from its motor: up and down positions, and the 1-based slots of the zero
                        // and hundred texts in extrastrings.
                        if(dev == 129 || dev == 119)
                        {
                            nr = 0;
                        }
                        else if (dev == 103)
                        {
                            TTMotorBase ms = null;
                            try
                            {
                                ms = (TTMotorBase)doipt.GetDevice(cen, dev, nr);
                            }
                            catch (Exception ex)
                            {
                                if (breakOnException) throw ex;
                                else exceptions.Add(ex);
                            }
                            if (ms != null)
                            {
                                p3 = GetIndexFromStringInList(ms.mMotorType.ZeroText, extrastrings);
                                p4 = GetIndexFromStringInList(ms.mMotorType.HundredText, extrastrings);
                                p1 = (byte)ms.mPositionUp;
                                p2 = (byte)ms.mPositionDown;
                            }
                        }
                        else if (dev == 20)
                        {
                            // Sensors give p3 from their screen option, keeping 7 bits, and their
                            // number is cut to 12 bits after the lookup.
                            if (doipt.Sensors.ContainsKey(nr))
                            {
                                TTSensor sens = doipt.Sensors[nr];
                                p3 = (byte)(sens.GetScreenOptionShort(doipt.GetDemo()) & 0x7f);
                            }
                            nr = (short)((nr) & 0xfff);
                        }
                        else if (dev == 14)
                        {
                            nr = (short)(nr & 0xff);
                        }
                        // Number 0x0123 with central 2 gives 0x01 | 0x20 = 0x21; a central above
                        // 15 loses its high bits in the byte cast.
                        lib.Add((byte)(((nr & 0xff00) >> 8) | (cen << 4)));
                        lib.Add(p3);
                        lib.Add(p4);
                        lib.Add(p1);
                        lib.Add(p2);
                        lib.Add((byte)0);
                        lib.Add((byte)0);

                        byte[] pbytes = getParamBytes(cen, dev, nr, act, lcen, ldev, lnr, lact, btn.mCoupled, btn, doipt);
                        lib.Add(pbytes[0]);
                        lib.Add(pbytes[1]);
                       
                    }
                    //button active
                    lib.Add(b5);
                    for (int j = 0; j < 7; j++) lib.Add((byte)0);

                    //name
                    byte[] namesb = FormatOLEDText(pg.mName);
                    for (int k = 0; k < namesb.Length; k++) lib.Add(namesb[k]);

                    // The checksum covers the page number and everything after it, then goes into
                    // bytes 1 to 4, lowest first.
                    int sum = TTHash.CalcFletcher(lib);
                    if (mustAdd) sums[i] = sum; else sums[i] = 0;
                    lib.Insert(1, (byte)((sum & 0x000000ff)));
                    lib.Insert(2, (byte)((sum & 0x0000ff00) >> 8));
                    lib.Insert(3, (byte)((sum & 0x00ff0000) >> 16));
                    lib.Insert(4, (byte)((sum & 0xff000000) >> 24));
                    // Files are named page<i>.cfg with i from 0, while the page byte inside counts
                    // from 1.
                    File.WriteAllBytes(DirName + "\\aurus\\aurus" + ii.Address.GetHashCode() + "\\page" + i + ".cfg", lib.ToArray());

                }

                int[] estringsums = WriteOledExtraStrings(ii, extrastrings);

                StreamWriter sw = new StreamWriter(DirName + "\\aurus\\aurus" + ii.Address.GetHashCode() + "\\aurus.cfg", false, System.Text.Encoding.ASCII);
                String ln = "";
                // The s line is written as 0 here; WriteOLEDS later drops it and appends the real
                // total.
                int strsum = 0;
                for (int i = 0; i < sums.Length; i++) ln = ln + ";" + sums[i];
                // The p line holds the start page, then every page checksum, with 0 for pages that
                // did not count.
                sw.WriteLine("p;" + startBut + ln);
                sw.WriteLine("s;" + strsum);
                string iconsline = "i";
                for (int i = 0; i < iconindex.Count; i++) iconsline += ";" + iconindex[i];
                sw.WriteLine(iconsline);
                string extrastr = "t";
                foreach (int extrastrsum in estringsums) extrastr += ";" + extrastrsum;
                sw.WriteLine(extrastr);
                sw.Flush(); sw.Close();
            }
            catch (Exception ex)
            {
                exceptions.Add(ex);
            }
            // Thrown only after the attempt ends, so files written before an error stay in place.
            if (exceptions.Count > 0) throw new AggregateException(exceptions);
            return true;
        }

        /// <summary>
        /// Splits the extra strings into files of 28, strings0.cfg, strings1.cfg and so on, so 60
        /// strings give 28, 28 and 4. Returns one checksum per file; no strings give no files and
        /// an empty array.
        /// </summary>
        private int[] WriteOledExtraStrings(AURUS_OLED_Interface ii, List<String> extraStrings)
        {
            List<int> funcSums = new List<int>();

            for (int i = 0; i < extraStrings.Count; i += 28)
            {
                int take = 28;
                if (i + take > extraStrings.Count) take = extraStrings.Count - i;
                int newSum = WriteOledExtraStrings(DirName + "\\aurus\\aurus" + ii.Address.GetHashCode() + "\\strings" + (i / 28) + ".cfg", extraStrings.GetRange(i, take));
                funcSums.Add(newSum);
            }

            return funcSums.ToArray();
        }
        /// <summary>
        /// Writes each string through AddText, then puts the checksum bytes from
        /// NumberHelper.IntToByteArray in front.
        /// </summary>
        private int WriteOledExtraStrings(string fileName, List<String> extraStrings)
        {
            List<byte> lib = new List<byte>();

            foreach (var str in extraStrings)
            {
                AddText(lib, str);
            }

            int sum = TTHash.CalcFletcher(lib);
            lib.InsertRange(0, NumberHelper.IntToByteArray(sum));

            File.WriteAllBytes(fileName, lib.ToArray());

            return sum;
        }

        /// <summary>
        /// Returns the 1-based position of text, appending it when absent. For an empty list, Open
        /// gives 1 and is added, Close gives 2, and Open again gives 1.
        /// </summary>
        private byte GetIndexFromStringInList(String text, List<String> list)
        {
            int i = list.IndexOf(text);
            if (i == -1)
            {
                list.Add(text);
                i = list.Count;
            }
            else
                i += 1;
            // Positions above 255 all map to 255.
            if (i > 255) i = 255;
            return (byte)i;
        }
        /// <summary>
        /// Takes the short-press set when its function is not 0 and then also copies the long-press
        /// set; otherwise takes the long-press set and leaves the long fields as passed in. Device
        /// 6 becomes 103 and 12 becomes 5. For 14 the number becomes the action, the number is 1
        /// when that action is 5 and 0 otherwise, and the central 0. For DaliBus the number becomes
        /// the action and GetHashCodeNC of the interface address the number.
        /// </summary>
        private void getDevNrCenAct(ref byte dev,ref  short nr, ref byte cen, ref byte act, ref byte ldev, ref short lnr, ref byte lcen, ref byte lact, InputInterface ii, int page, int btn)
        {
            TTButton but = ii.GetButtonForKey((page * 8) + btn);
            if (but.kort.mFnc != 0)
            {
                dev = but.kort.mFnc;
                nr = (short)but.kort.Load;
                cen = but.kort.mCentrale;
                act = but.kort.Act;
                ldev = but.lang.mFnc;
                lnr = (short)but.lang.Load;
                lcen = but.lang.mCentrale;
                lact = but.lang.Act;
            }
            else
            {
                dev = but.lang.mFnc;
                nr = (short)but.lang.Load;
                cen = but.lang.mCentrale;
                act = but.lang.Act;
            }
            if (dev == 6) dev = 103;
            if (ldev == 6) ldev = 103;
            if (dev == 14)
            {
                act = (byte)nr;
                if (act == 5) nr = 1;
                else nr = 0;
                cen = 0;
            }
            if (ldev == 14)
            {
                lact = (byte)lnr;
                if (lact == 5) lnr = 1;
                else lnr = 0;
                lcen = 0;
            }
            if (dev == 12) dev = 5;
            if (ldev == 12) ldev = 5;

            if (dev == (int)DevType.DaliBus)
            {
                act = (byte)nr;
                nr = (short)ii.Address.GetHashCodeNC();
            }
            if (ldev == (int)DevType.DaliBus)
            {
                lact = (byte)lnr;
                lnr = (short)ii.Address.GetHashCodeNC();
            }
        }
        /// <summary>
        /// Returns two parameter bytes. Non-zero button parameters win as they are. Otherwise the
        /// short action sets the first byte, and when the long action targets the same central,
        /// device and number it adds a second value, placed in the first byte if that is still 0
        /// and in the second otherwise. Several cases return early and skip the long-press part.
        /// </summary>
        private byte[] getParamBytes(byte cen, byte dev, short nr, byte act,byte lcen, byte ldev, short lnr, byte lact,int coupled, OLEDButton btn, DoipTable table)
        {
            byte[] p = new byte[2];
            if (btn.mParam1 != 0 || btn.mParam2 != 0)
            {
                p[0] = btn.mParam1;
                p[1] = btn.mParam2;
                return p;
            }
            switch (dev)
            {
                // For device 8 only actions 18, 19 and 16 get a dim parameter and return; other
                // actions fall through to the long-press part.
                case 8:
                    if (act == 18 || act == 19 || act == 16)
                    {
                        p[0] = GetDimPar(cen, dev, nr, act, lcen, ldev, lnr, lact);
                        return p;
                    }
                    break;
                // Devices 2 and 220 always take GetDimPar and return.
                case 2:
                case 220:
                    p[0] = GetDimPar(cen, dev, nr, act, lcen, ldev, lnr, lact);
                    return p;
                // Motor devices get 6 only when the device exists and reports feedback, and return
                // either way.
                case 6:
                case 103:
                    TTMotorBase mss = (TTMotorBase)table.TryGetDevice(cen, dev, nr);
                    if (mss != null && mss.HashFeedback())
                        p[0] = 6;
                    return p;
                case 19:
                    p[0] = 13;
                    return p;
                case 20:
                case 30:
                case 31:
                    switch (act)
                    {
                        case 51:
                            p[0] = 65;
                            break;
                        case 21:
                        case 22:
                            p[0] = 65;
                            if (dev == 30)
                            {
                                p[1] = 53;
                                return p;
                            }
                            break;
                        case 30:
                        case 52:
                            p[0] = 30;
                            break;
                        case 31:
                        case 55:
                            p[0] = 31;
                            break;
                        case 50:
                        case 64:
                            p[0] = 64;
                            break;
                        case 12:
                        case 13:
                            p[0] = 12;
                            if (dev == 30)
                            {
                                p[1] = 16;
                                return p;
                            }
                            break;
                        case 32:
                        case 33:
                            p[0] = 32;
                            return p;
                        case 88:
                        case 89:
                            // Actions 88, 89, 16, 17, 53 and 54 need a coupled button; for an
                            // uncoupled one the bytes go back as they are.
                            if (coupled == 0) return p;
                            p[0] = 113;
                            p[1] = 112;
                            return p;
                        case 112:
                            p[0] = 113;
                            p[1] = 112;
                            return p;
                        case 111:
                            p[0] = 111;
                            break;
                        case 16:
                        case 17:
                            if (coupled == 0) return p;
                            p[0] = 16;
                            break;
                        case 53:
                        case 54:
                            if (coupled == 0) return p;
                            p[0] = 53;
                            break;
                    }
                    break;
                case 14:
                    if (act == 121 || act == 122) p[0] = 121;
                    break;
            }
            // Device 20 with short action 30 and a long action 12 on the same sensor gives {30,
            // 12}; short action 51 with no matching long press gives {65, 0}.
            if (lnr == nr && ldev == dev && lcen == cen)
            {
                byte p2 = 0;
                switch (ldev)
                {
                    case 8:
                        if (lact == 18 || lact == 19 || lact == 16)
                            p2 = 16;
                        break;
                    case 2:
                    case 220:
                        p2 = 2;
                        break;
                    case 6:
                    case 103:
                        p2 = 6;
                        break;
                    case 19:
                        p2 = 13;
                        break;
                    case 20:
                    case 30:
                    case 31:
                        switch (lact)
                        {
                            case 21:
                            case 22:
                                p2 = 65;
                                break;
                            case 30:
                            case 52:
                                p2 = 30;
                                break;
                            case 31:
                            case 55:
                                p2 = 31;
                                break;
                            case 50:
                            case 64:
                                p2 = 64;
                                break;
                            case 12:
                            case 13:
                                p2 = 12;
                                break;
                            case 32:
                            case 33:
                                p[0] = 32;
                                return p;
                            case 111:
                                p2 = 111;
                                break;
                            case 16:
                            case 17:
                                if (coupled == 0) return p;
                                p2 = 16;
                                break;
                            case 53:
                            case 54:
                                if (coupled == 0) return p;
                                p2 = 53;
                                break;
                        }
                        break;
                    case 14:
                        if (act == 121 || act == 122) p2 = 121;
                        break;
                }

                if (p[0] == 0) p[0] = p2; else p[1] = p2;
            }
            return p;
        }
        /// <summary>
        /// Returns 16 when the long press acts on the same device with action 16, 18 or 19, else 2.
        /// </summary>
        private byte GetDimPar(byte cen, byte dev, short nr, byte act, byte lcen, byte ldev, short lnr, byte lact)
        {
            if (lcen == cen && ldev == dev && lnr == nr)
            {
                switch (lact)
                {
                    case 18:
                    case 19:
                    case 16:
                        return 16;
                    default: break;
                }
            }
            return 2;
        }
        /// <summary>
        /// Appends the UTF-16 little-endian bytes of the text, at most 14 bytes (seven characters),
        /// then two zero bytes. AUTO adds 8 + 2 = 10 bytes; an empty string adds only the
        /// terminator.
        /// </summary>
        private void AddText(List<byte> bytes, String tekst)
        {
            if (tekst.Length > 0)
            {
                byte[] stringsbyte = System.Text.Encoding.Unicode.GetBytes(tekst);
                for (int j = 0; j < stringsbyte.Length; j++)
                {
                    if (j < 14)
                        bytes.Add((byte)stringsbyte[j]);
                }

            }
            bytes.Add((byte)0x00);
            bytes.Add((byte)0x00);
        }
        /// <summary>
        /// A missing or null text line gives 16 zero bytes.
        /// </summary>
        private byte[] GetOLEDButtonText(int nr, OLEDButton btn)
        {
            String Text = null;
            if (btn.mText.Count > nr) Text = btn.mText[nr];
            if (Text == null) Text = "";
            return FormatOLEDText(Text);
        }
        /// <summary>
        /// Keeps the first eight characters and returns their UTF-16 bytes in a zero-filled 16-byte
        /// array; Hi fills 4 bytes and leaves 12 zeros.
        /// </summary>
        private byte[] FormatOLEDText(String text)
        {
            int maxLength = 8; 
            if (text.Length > maxLength) text = text.Substring(0, maxLength);
            byte[] b = Encoding.Unicode.GetBytes(text);
            byte[] textholder = new byte[16];
            b.CopyTo(textholder, 0);
            return textholder;
        }
        #endregion

        /// <summary>
        /// Deletes the download folder, ignoring errors, and asks every input, then every output
        /// interface to write its data. &amp;= does not short-circuit, so all interfaces run even
        /// after one fails, and the result is true only if every call returned true. The stored
        /// path is used directly, so the folder is not created here.
        /// </summary>
        private Boolean WriteInterfaceData(IDoipTableManager doipTabelManager,  int writeAction)
        {
            try
            {
                if (Directory.Exists(mDirName + "\\download"))
                    Directory.Delete(mDirName + "\\download", true);
            }
            catch (Exception)
            {
            }
            Boolean mustContinue = true;

            foreach (InputInterface ii in doipTabelManager.DoipTable.InputInterfaces.Values)
                mustContinue &= ii.WriteInterfaceData(doipTabelManager, writeAction, mDirName);
            foreach (OutputInterface oi in doipTabelManager.DoipTable.ointerfaces.Values)
                mustContinue &= oi.WriteInterfaceData(doipTabelManager, writeAction, mDirName);
            return mustContinue;
        }

        /// <summary>
        /// The speed table is written only when an interface of kind Datalink_I31_WAY_IN exists;
        /// otherwise there is nothing to write and the result is true.
        /// </summary>
        private bool WriteMitsubishiSpeed(DoipTable tabel)
        {
            bool found = false;
            foreach (InputInterface ii in tabel.InputInterfaces.Values)
                if (ii.Kind == Interfaces.Datalink_I31_WAY_IN) { found = true; break; }
            if (found == false) return true;//no mitsubishi way ini found
            return tabel.mitsubishiSpeeds.WriteToFile(DirName);
        }

        /// <summary>
        /// Writes one servus&lt;key&gt;.ini per entry in UTF-16 between two SERVUS lines: r lines
        /// for rooms, i lines for icons, s lines for settings. Entries with function 0 are skipped;
        /// any error returns false.
        /// </summary>
        private Boolean WriteServussen(DoipTable tabel)
        {
            try
            {
                for (int i = 0; i < tabel.servussen.Count; i++)
                {
                    NBTTABLE.Servus servus = tabel.servussen.Values[i];
                    StreamWriter file = new StreamWriter(DirName + "\\servus" + tabel.servussen.Keys[i] + ".ini", false, Encoding.Unicode);

                    file.WriteLine("SERVUS");
                    for (int j = 0; j < servus.rooms.fnc.Length; j++)
                    {
                        if (servus.rooms.fnc[j] != 0)
                            file.WriteLine("r;"
                                    + j + ";"
                                    + servus.rooms.fnc[j] + ";"
                                    + servus.rooms.load[j] + ";"
                                    + servus.rooms.options[j]);
                    }
                    // Icons form a two-dimensional grid; each cell holds parallel function, load,
                    // central and option arrays, and the line gives row, column and slot.
                    for (int j = 0; j < servus.icons.GetLength(0); j++)
                    {
                        for (int k = 0; k < servus.icons.GetLength(1); k++)
                        {
                            for (int l = 0; l < servus.icons[j, k].fnc.Length; l++)
                            {
                                if (servus.icons[j, k].fnc[l] != 0)
                                    file.WriteLine("i;"
                                            + j + ";"
                                            + k + ";"
                                            + l + ";"
                                            + servus.icons[j, k].fnc[l] + ";"
                                            + servus.icons[j, k].load[l] + ";"
                                            + servus.icons[j, k].mCen[l] + ";"
                                            + servus.icons[j, k].options[l]);
                            }
                        }
                    }
                    if (servus.mSettings != null)
                    {
                        for (int j = 0; j < servus.mSettings.Count; j++)
                        {
                            file.WriteLine("s;"
                                        +servus.mSettings.Keys[j]+";"
                                        + servus.mSettings.Values[j]);
                        }
                    }
                    file.WriteLine("SERVUS");
                    file.Flush();
                    file.Close();
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Removes the iSGUI and GUI+ output folders, then writes each GUI and stops at the first
        /// failure.
        /// </summary>
        private Boolean WriteGuis(IDoipTableManager tabelManager, int WriteAction)
        {
            if (Directory.Exists(DirName + "\\iSGUI")) Directory.Delete(DirName + "\\iSGUI", true);
            if (Directory.Exists(DirName + "\\GUI+")) Directory.Delete(DirName + "\\GUI+", true);
            foreach (DoipGuiTable gt in tabelManager.DoipTable.guis.Values)
            {
                if (WriteGui(gt, WriteAction, tabelManager) == false) return false;
            }
            return true;
        }
        /// <summary>
        /// Writes one GUI to a folder picked by WriteAction, copies floor-plan and button images,
        /// adds runtime files for the Computer target, builds output.xml and the inverted
        /// output.gui, and for Micros copies or zips the result by GUI type. Only a folder access
        /// error returns false; later errors show a message box and the method still returns true.
        /// </summary>
        public bool WriteGui(DoipGuiTable gt, int WriteAction, IDoipTableManager doipTableManager)
        {
            #region guis
            List<int> SensZones = new List<int>();
            List<int> AudZones = new List<int>();
            List<int> Motors = new List<int>();
            // Computer writes into <mPath>\<name>\GUI Data after removing it, Ini into the working
            // folder as GUI_<index>, and Micros into <working folder>\<name>\GUI Data after
            // removing it. An Ini folder is not emptied first.
            String fpath = gt.mPath;
            String fname = gt.GetName() + "\\GUI Data";
            try
            {
                switch (WriteAction)
                {
                    case (int)GuiWriteLocation.Computer:
                        if (Directory.Exists(fpath + "\\" + fname)) Directory.Delete(fpath + "\\" + fname, true);
                        break;
                    case (int)GuiWriteLocation.Ini:
                        fpath = DirName;
                        // The index is the GUI's position in the table's gui list, so the first
                        // GUI gets GUI_0.
                        fname = "GUI_" + doipTableManager.DoipTable.guis.IndexOfValue(gt);
                        break;
                    case (int)GuiWriteLocation.Micros:
                        fpath = DirName;
                        if (Directory.Exists(fpath + "\\" + fname)) Directory.Delete(fpath + "\\" + fname, true);
                        break;
                }

                Directory.CreateDirectory(fpath + "\\" + fname);
            }
            catch (UnauthorizedAccessException)
            {
                MessageBox.Show("You do not have the right to save to this directory");
                return false;
            }
            if (gt.TDS == GuiType.iSGUI && gt.AutoGenerated)
            {
                ScreenBuilder sb = new ScreenBuilder(doipTableManager);
                sb.CheckScreenTable(gt);
                ScreenFileCreator sfc = new ScreenFileCreator(doipTableManager.DoipTable);
                gt = sfc.GetGuiTableForXml(gt);
            }
            MemoryStream mst;
            #endregion
            #region imagefiles
            try
            {
                // Images are copied only for floor-plan GUIs, and every error inside the copy
                // loops is swallowed.
                if (gt.IsFloorPlanBased())
                {
                    try
                    {
                        foreach (GuiPage gp in gt.mPages)
                        {
                            if (gp.GetImage() != null)
                            {
                                // Page backgrounds are stored as PAGE_<index><ext>; an extension
                                // other than gif, jpg, png or bmp leaves an empty file.
                                FileStream outfile = new FileStream(fpath + "\\" + fname + "\\" + "PAGE_" + gt.mPages.IndexOf(gp) + gp.GetImageExt(), FileMode.Create);
                                switch (gp.GetImageExt().ToLower())
                                {
                                    case ".gif":
                                        gp.GetImage().Save(outfile, ImageFormat.Gif);
                                        break;
                                    case ".jpg":
                                        gp.GetImage().Save(outfile, ImageFormat.Jpeg);
                                        break;
                                    case ".png":
                                        gp.GetImage().Save(outfile, ImageFormat.Png);
                                        break;
                                    case ".bmp":
                                        gp.GetImage().Save(outfile, ImageFormat.Bmp);
                                        break;
                                }
                                outfile.Close();
                            }
                            foreach (GuiButton gb in gp.mItems)
                            {
                                String outfilename = gb.GetImageNameForNbt();
                                // An image read from this folder stays: a copy onto itself empties it under Mono.
                                if (gb.GetImageFileInfo().DirectoryName == new DirectoryInfo(fpath + "\\" + fname).FullName) continue;
                                if (gb.mMotor)
                                {
                                    String outfilepath = fpath + "\\" + fname + "\\" + outfilename;
                                    // For motor buttons the source path is normalised to the
                                    // opened image even when the button stores the opening one;
                                    // the opening, closed and closing variants are derived from it
                                    // by replacing -opened.
                                    String infilepath = gb.GetImageFileInfo().FullName.Replace("-opening.", "-opened.");
                                    try
                                    {
                                        // Existing files are kept only for buttons with mCyladex
                                        // set. Any other button always copies over them.
                                        if (File.Exists(outfilepath) == false || gb.mCyladex == false)
                                            File.Copy(infilepath, outfilepath, true);
                                    }
                                    catch (IOException)
                                    { }

                                    String outopening = outfilepath.Replace("-opened.", "-opening.");
                                    String outclosed = outfilepath.Replace("-opened.", "-closed.");
                                    String outclosing = outfilepath.Replace("-opened.", "-closing.");

                                    String inopening = infilepath.Replace("-opened.", "-opening.");
                                    String inclosed = infilepath.Replace("-opened.", "-closed.");
                                    String inclosing = infilepath.Replace("-opened.", "-closing.");
                                    try
                                    {
                                        if (File.Exists(outopening) == false || gb.mCyladex == false)
                                            File.Copy(inopening, outopening, true);
                                        if (File.Exists(outclosed) == false || gb.mCyladex == false)
                                            File.Copy(inclosed, outclosed, true);
                                        if (File.Exists(outclosing) == false || gb.mCyladex == false)
                                            File.Copy(inclosing, outclosing, true);
                                    }
                                    catch (IOException)
                                    { }
                                }
                                else
                                {
                                    String outfilepath = fpath + "\\" + fname + "\\" + outfilename;
                                    String infilepath = gb.GetImageFileInfo().FullName;
                                    try
                                    {
                                        if (File.Exists(outfilepath) == false || gb.mCyladex == false)
                                            File.Copy(infilepath, outfilepath, true);
                                    }
                                    catch (IOException)
                                    { }
                                    // The off file name replaces -on. in the target, but only
                                    // -on.gif in the source name.
                                    String outoff = outfilepath.Replace("-on.", "-off.");
                                    String inoff = infilepath.Replace("-on.gif", "-off.gif");
                                    try
                                    {
                                        if (File.Exists(outoff) == false || gb.mCyladex == false)
                                            File.Copy(inoff, outoff, true);
                                    }
                                    catch (IOException)
                                    { }
                                }
                            }
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            catch (Exception)
            {
                MessageBox.Show("Error writing image files");
            }
            #endregion
            #region copy gui runtime
            try
            {
                if (WriteAction == (int)GuiWriteLocation.Computer)
                {
                    try
                    {
                        FileInfo PSdir = new FileInfo(System.Windows.Forms.Application.ExecutablePath);
                        switch (gt.TDS)
                        {
                            case GuiType.CityTouch:
                                if (Directory.Exists(PSdir.DirectoryName + "\\GUI RunTime\\TDS15100"))
                                {
                                    String[] filenames = Directory.GetFiles(PSdir.DirectoryName + "\\GUI RunTime\\TDS15100");
                                    // File.Copy does not overwrite; the Computer folder was
                                    // emptied at the start of this method.
                                    foreach (String fn in filenames) File.Copy(fn, fpath + "\\" + fname + "\\" + Path.GetFileName(fn));
                                }
                                break;
                            case GuiType.Wireless:
                                if (Directory.Exists(PSdir.DirectoryName + "\\GUI RunTime\\TDS15105"))
                                {
                                    String[] filenames = Directory.GetFiles(PSdir.DirectoryName + "\\GUI RunTime\\TDS15105");
                                    foreach (String fn in filenames) File.Copy(fn, fpath + "\\" + fname + "\\" + Path.GetFileName(fn));
                                }
                                break;
                            case GuiType.iSGUI:
                                if (Directory.Exists(PSdir.DirectoryName + "\\GUI RunTime\\TDS15101"))
                                {
                                    String[] filenames = Directory.GetFiles(PSdir.DirectoryName + "\\GUI RunTime\\TDS15101");
                                    foreach (String fn in filenames) File.Copy(fn, fpath + "\\" + fname + "\\" + Path.GetFileName(fn));
                                }
                                break;
                        }


                    }
                    catch (FileNotFoundException)
                    {

                    }
                }
            }
            catch (Exception)
            {
                MessageBox.Show("Error copying gui runtime");
            }
            #endregion


            mst = new MemoryStream();
            try
            {
                // Unlike the diagnostics file, this XML is written in UTF-16.
                XmlTextWriter writer = new XmlTextWriter(mst, Encoding.Unicode);
                writer.Formatting = Formatting.Indented;
                writer.WriteStartDocument(true);
                writer.WriteStartElement("HUIS");
                writer.WriteAttributeString("exportpath", gt.mPath);
                writer.WriteAttributeString("guitype", ((int)gt.TDS).ToString());
                // serialport=false is written for every target except Ini.
                if (WriteAction != (int)GuiWriteLocation.Ini) writer.WriteAttributeString("serialport", "false");
                writer.WriteAttributeString("useLocationIP", gt.mUseLocationIP.ToString());
                // The IP address falls back to the first central's address, and a blank result
                // becomes a single space.
                String b = gt.mIPAddress;
                if (b == null)
                {
                    b = doipTableManager.DoipTable.Centrales.Values[0].IpAdres;
                }
                if (b == null || b.Trim().Equals("")) b = " ";
                writer.WriteAttributeString("ipaddress", b);
                writer.WriteAttributeString("portnr", gt.mPortNr.ToString());
                // dag, maand and jaar hold the day, month and year of this write.
                DateTime now = DateTime.Now;
                writer.WriteAttributeString("dag", now.Day.ToString());
                writer.WriteAttributeString("maand", now.Month.ToString());
                writer.WriteAttributeString("jaar", now.Year.ToString());
                writer.WriteAttributeString("fullscreen", gt.mFullscreen.ToString());
                writer.WriteAttributeString("width", gt.mGuiDescription.mWidth.ToString());
                writer.WriteAttributeString("height", gt.mGuiDescription.mHeight.ToString());
                writer.WriteAttributeString("audiofb", gt.mAudio.ToString());
                writer.WriteAttributeString("prosoftversion", "PROSOFT SUITE V" + System.Windows.Forms.Application.ProductVersion);
                writer.WriteAttributeString("name", gt.GetName());
                writer.WriteAttributeString("skin", gt.mSkin.ToString());
                writer.WriteAttributeString("key", gt.mKey.ToString());
                writer.WriteAttributeString("password", gt.GetProtectionID().ToString());
                writer.WriteAttributeString("regimespwd", gt.mRegimeSettings.GetProtectionID().ToString());
                writer.WriteAttributeString("MAIOR", gt.mGuiDescription.GetMaiorType().ToString());
                writer.WriteAttributeString("AutoGenerated", gt.AutoGenerated.ToString() ?? "");
                String sss = "";
                foreach (CentralUnit cu in doipTableManager.DoipTable.Centrales.Values)
                {
                    if (cu.SerialNumber != null)
                        if (!cu.SerialNumber.Trim().Equals(""))
                        {
                            sss += "/" + cu.SerialNumber;
                        }
                }
                // Serial numbers are joined as /serial per central; none gives /000000000.
                if (sss.Equals("")) sss = "/000000000";
                writer.WriteAttributeString("centrales", sss);
                // The chinese flag follows the English name of the current UI culture.
                if (System.Threading.Thread.CurrentThread.CurrentUICulture.EnglishName.StartsWith("Chinese"))
                {
                    writer.WriteAttributeString("chinese", true.ToString());
                }
                else
                {
                    writer.WriteAttributeString("chinese", false.ToString());
                }
                writer.WriteStartElement("CENTRALES");
                foreach (CentralUnit cu in doipTableManager.DoipTable.Centrales.Values)
                {
                    writer.WriteStartElement("CENTRALE");
                    writer.WriteAttributeString("ipaddress", cu.IpAdres);
                    writer.WriteAttributeString("portnr", cu.PortNr.ToString());
                    writer.WriteAttributeString("key", cu.Nr.ToString());
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
                writer.WriteStartElement("LICENSES");
                foreach (GuiLicense gl in doipTableManager.DoipTable.guilics)
                {
                    writer.WriteStartElement("LICENSE");
                    writer.WriteAttributeString("lic", gl.mLicCode);
                    writer.WriteAttributeString("pc", gl.mPcCode);
                    writer.WriteAttributeString("act", gl.mActCode);
                    writer.WriteAttributeString("licname", gl.mDeviceName);
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
                writer.WriteStartElement("VIDEO_DOOR_PHONES");
                foreach (KeyValuePair<int, TTVideoDoorPhone> kvp in doipTableManager.DoipTable.videoDoorPhones)
                {
                    kvp.Value.WriteToXml(writer);
                }
                writer.WriteEndElement();
                writer.WriteStartElement("PAGES");
                foreach (GuiPage gp in gt.mPages)
                {
                    if (GuiPageMustBeWritten(gp, gt, WriteAction))
                    {
                        writer.WriteStartElement("PAGE");
                        writer.WriteAttributeString("index", gp.GetIndex().ToString());
                        writer.WriteAttributeString("naam", gp.mName);
                        writer.WriteAttributeString("red", gp.mBackColor.R.ToString());
                        writer.WriteAttributeString("green", gp.mBackColor.G.ToString());
                        writer.WriteAttributeString("blue", gp.mBackColor.B.ToString());
                        writer.WriteAttributeString("src", "GUI Data/" + "PAGE_" + gt.mPages.IndexOf(gp) + gp.GetImageExt());
                        writer.WriteAttributeString("visible", gp.mVisible.ToString() ?? "");
                        // Manual iSGUI pages are re-sorted by Top, inserting each button before
                        // the first strictly lower one, so equal Tops keep their order and Tops
                        // 30, 10, 20 become 10, 20, 30. The page keeps the sorted list.
                        if (gt.TDS == GuiType.iSGUI && !gt.AutoGenerated)
                        {
                            List<GuiButton> gbsnew = new List<GuiButton>();
                            foreach (GuiButton gb in gp.mItems)
                            {
                                Boolean added = false;
                                for (int i = 0; i < gbsnew.Count; i++)
                                {
                                    if (gbsnew[i].Top > gb.Top)
                                    {
                                        added = true;
                                        gbsnew.Insert(i, gb);
                                        break;
                                    }
                                }
                                if (!added) gbsnew.Add(gb);
                            }
                            gp.mItems = gbsnew;
                        }
                        List<GuiButton> items = new List<GuiButton>();
                        List<GuiButton> urls = new List<GuiButton>();
                        List<GuiButton> goes = new List<GuiButton>();
                        // Buttons are split into items, urls and gotos: URL action groups by
                        // action (NextPage to gotos, LoadTarget to items, others to urls), floor
                        // plans to urls, everything else to items. WriteItems also collects the
                        // sensor, motor and audio-zone keys listed after PAGES.
                        foreach (GuiButton gb in gp.mItems)
                        {
                            if (gb.mFncSet.mFnc == (int)FunctionType.URLActionGroup)
                            {
                                if (gb.mFncSet.Act == (byte)FunctionAction.NextPage) goes.Add(gb);
                                else if (gb.mFncSet.Act == (byte)FunctionAction.LoadTarget) items.Add(gb);
                                else urls.Add(gb);
                            }
                            else if (gb.mFncSet.mFnc == (int)FunctionType.FloorPlan) urls.Add(gb);
                            else items.Add(gb);
                        }
                        WriteItems(writer, items, WriteAction, gp, gt, doipTableManager.DoipTable, SensZones, AudZones, Motors);
                        WriteUrls(writer, urls, WriteAction, gp, gt, doipTableManager.DoipTable);
                        WriteGoTos(writer, goes);
                        writer.WriteEndElement();
                    }
                }
                writer.WriteEndElement();

                writer.WriteStartElement("SENSORSZONES");
                // Each collected sensor key indexes tabel.Sensors directly; a failed lookup skips
                // that zone.
                for (int i = 0; i < SensZones.Count; i++)
                {
                    try
                    {
                        TTSensor ts = doipTableManager.DoipTable.Sensors[SensZones[i]];
                        writer.WriteStartElement("SENSORZONE");
                        writer.WriteAttributeString("name", ts.Name);
                        writer.WriteAttributeString("cen", ts.Centrale.ToString());
                        writer.WriteAttributeString("ld", ts.mAdres.mNr.ToString());
                        int newType = ts.GetSensTypeForGUI();
                        writer.WriteAttributeString("type", newType.ToString());
                        writer.WriteAttributeString("fnc0", ts.GetFnc(0).ToString());
                        writer.WriteAttributeString("fnc1", ts.GetFnc(1).ToString());
                        writer.WriteAttributeString("ld10", ts.GetLd1(0).ToString());
                        writer.WriteAttributeString("ld11", ts.GetLd1(1).ToString());
                        writer.WriteAttributeString("ld20", ts.GetLd2(0).ToString());
                        writer.WriteAttributeString("ld21", ts.GetLd2(1).ToString());
                        writer.WriteAttributeString("ld30", ts.GetLd3(0).ToString());
                        writer.WriteAttributeString("ld31", ts.GetLd3(1).ToString());
                        writer.WriteAttributeString("speedcount", ts.SpeedCount.ToString());
                        writer.WriteAttributeString("iscontrolled", ts.IsControlled().ToString() ?? "");
                        writer.WriteAttributeString("nomeasurement", (!ts.HasMeasuredValue).ToString() ?? "");                   
                        // Range and pulse values go through
                        // NumberHelper.FloatToCultureInvariantString here, unlike the diagnostics
                        // file.
                        if (ts.GetSensType() == 7 || ts.GetSensType() == 102)
                        {
                            writer.WriteAttributeString("min", NumberHelper.FloatToCultureInvariantString(ts.mMinimum));
                            writer.WriteAttributeString("max", NumberHelper.FloatToCultureInvariantString(ts.mMaximum));
                            writer.WriteAttributeString("unit", ts.mUnit);
                            writer.WriteAttributeString("dec", ts.mDecimals.ToString());
                            writer.WriteAttributeString("sign", ts.mSignalType.ToString());
                        }
                        else if (ts.IsPulseCounter())
                        {
                            writer.WriteAttributeString("pulsperunit", NumberHelper.FloatToCultureInvariantString(ts.PulseCountPerTotalUnit));
                            writer.WriteAttributeString("unit", ts.mUnit);
                            writer.WriteAttributeString("rtunit", ts.mRTUnit);
                            writer.WriteAttributeString("dec", ts.mDecimals.ToString());
                            writer.WriteAttributeString("showRealTime", ts.ShowRealTime.ToString() ?? "");
                            writer.WriteAttributeString("rtunitsperunit", NumberHelper.FloatToCultureInvariantString(ts.RTUnitsPerTotalUnit));
                            writer.WriteAttributeString("timebase", ts.TimeBase.ToString());
                        }
                        writer.WriteEndElement();

                    }
                    catch (Exception)
                    {

                    }
                }
                writer.WriteEndElement();
                List<int> Sources = new List<int>();
                writer.WriteStartElement("AUDIOZONES");
                // written records whether AUDIOZONE was opened, so finally closes it only then.
                // The zone takes its inputs from the first interface that uses it: real source
                // names for Datalink20, Datalink50 and LCD controllers, fixed labels for other
                // kinds.
                for (int i = 0; i < AudZones.Count; i++)
                {
                    Boolean written = false;
                    try
                    {
                        TTAudioZone ta = doipTableManager.DoipTable.audiozones[AudZones[i]];
                        writer.WriteStartElement("AUDIOZONE");
                        written = true;
                        writer.WriteAttributeString("name", ta.Name);
                        writer.WriteAttributeString("cen", ta.Centrale.ToString());
                        writer.WriteAttributeString("ld", ta.mAdres.mNr.ToString());

                        foreach (InputInterface ii in doipTableManager.DoipTable.InputInterfaces.Values)
                        {
                            if (ii.mAudZones.ContainsKey(AudZones[i]))
                            {
                                switch (ii.Kind)
                                {
                                    case Interfaces.Datalink20:
                                    case Interfaces.Datalink50:
                                    case Interfaces.DATALINK_LCD_CONTROLLER:
                                        for (int j = 0; j < 8; j++)
                                        {
                                            // Sources seen here are gathered in Sources for the
                                            // AUDIOSOURCES list; a name that cannot be read
                                            // becomes SRC plus the 1-based slot.
                                            int lk = TTAudioSource.GenerateLookUpKey((byte)ta.mInputs[j].CentralNr, ta.mInputs[j].Nr);
                                            if (ta.mInputs[j].Nr != 0 && ta.mInputs[j].Available)
                                            {
                                                TTAudioSource tsr = doipTableManager.DoipTable.Audsources[lk];
                                                if (tsr != null)
                                                {
                                                    writer.WriteAttributeString("source" + j, lk.ToString());

                                                    int src = TTAudioSource.GenerateLookUpKey((byte)ta.mInputs[j].CentralNr, ta.mInputs[j].Nr);
                                                    if (!Sources.Contains(src)) Sources.Add(src);
                                                    try
                                                    {
                                                        writer.WriteAttributeString("input" + j, tsr.Name);
                                                    }
                                                    catch (Exception)
                                                    {
                                                        writer.WriteAttributeString("input" + j, "SRC " + (j + 1));
                                                    }
                                                }
                                            }
                                            else
                                                writer.WriteAttributeString("input" + j, "");
                                        }
                                        break;
                                    default:
                                        writer.WriteAttributeString("input0", "FM");
                                        writer.WriteAttributeString("input1", "CD");
                                        writer.WriteAttributeString("input2", "HDD");
                                        writer.WriteAttributeString("input3", "MP3");
                                        writer.WriteAttributeString("input4", "DVD");
                                        writer.WriteAttributeString("input5", "VID");
                                        writer.WriteAttributeString("input6", "SAT");
                                        writer.WriteAttributeString("input7", "AUX");
                                        break;
                                }
                                break;
                            }
                        }

                    }
                    catch (Exception)
                    { }
                    finally
                    {
                        if (written) writer.WriteEndElement();
                    }

                }
                writer.WriteEndElement();

                // Each source gets its preset names and, from AV soft interfaces, the display
                // names of extra serial codes; within one output the first matching device type
                // ends the search.
                writer.WriteStartElement("AUDIOSOURCES");
                foreach (int sr in Sources)
                {
                    Boolean written = false;
                    try
                    {
                        if (doipTableManager.DoipTable.Audsources.ContainsKey(sr))
                        {
                            TTAudioSource tas = doipTableManager.DoipTable.Audsources[sr];
                            writer.WriteStartElement("AUDIOSOURCE");
                            written = true;
                            writer.WriteAttributeString("name", tas.Name);
                            writer.WriteAttributeString("nr", sr.ToString());
                            writer.WriteAttributeString("preset" + (int)FunctionAction.Preset1, tas.GetPresetDisplayName(1));
                            writer.WriteAttributeString("preset" + (int)FunctionAction.Preset2, tas.GetPresetDisplayName(2));
                            writer.WriteAttributeString("preset" + (int)FunctionAction.Preset3, tas.GetPresetDisplayName(3));
                            writer.WriteAttributeString("preset" + (int)FunctionAction.Preset4, tas.GetPresetDisplayName(4));
                            writer.WriteAttributeString("preset" + (int)FunctionAction.Preset5, tas.GetPresetDisplayName(5));
                            writer.WriteAttributeString("preset" + (int)FunctionAction.Preset6, tas.GetPresetDisplayName(6));
                            writer.WriteAttributeString("preset" + (int)FunctionAction.Preset7, tas.GetPresetDisplayName(7));
                            writer.WriteAttributeString("preset" + (int)FunctionAction.Preset8, tas.GetPresetDisplayName(8));
                            writer.WriteAttributeString("preset" + (int)FunctionAction.Preset9, tas.GetPresetDisplayName(9));
                            writer.WriteAttributeString("preset" + (int)FunctionAction.PresetCycle, tas.GetPresetDisplayName(0));
                            foreach(InputInterface ii in doipTableManager.DoipTable.InputInterfaces.Values)
                            {
                                if(ii.IsAVSoftInterface())
                                {
                                    try
                                    {
                                        foreach (SerialOutput so in ii.mIRtable.mOutputs)
                                        {
                                            foreach (TTSerialDevice tsd in so.mDevices)
                                            {
                                                if (tsd.mSources.Contains(sr))
                                                {
                                                    if (SerialLibrary.mSerialBrands[tsd.mBrand].mTypes[tsd.mType] is SerialTypeSource)
                                                    {
                                                        SerialTypeSource sts = (SerialTypeSource)SerialLibrary.mSerialBrands[tsd.mBrand].mTypes[tsd.mType];
                                                        SerialCode sc = sts.GetSourceCodeForAction(Actions.VolumeUp, tas.mNrOnDev, false);
                                                        if (sc != null)
                                                            writer.WriteAttributeString("extra" + (int)Actions.VolumeUp, sc.DispName);
                                                        sc = sts.GetSourceCodeForAction(Actions.VolumeDown, tas.mNrOnDev, false);
                                                        if (sc != null)
                                                            writer.WriteAttributeString("extra" + (int)Actions.VolumeDown, sc.DispName);
                                                        sc = sts.GetSourceCodeForAction(Actions.TwinPresetM, tas.mNrOnDev, false);
                                                        if (sc != null)
                                                            writer.WriteAttributeString("extra" + (int)Actions.TwinPresetM, sc.DispName);
                                                        sc = sts.GetSourceCodeForAction(Actions.TwinPresetC, tas.mNrOnDev, false);
                                                        if (sc != null)
                                                            writer.WriteAttributeString("extra" + (int)Actions.TwinPresetC, sc.DispName);
                                                        sc = sts.GetSourceCodeForAction(Actions.Setting1, tas.mNrOnDev, false);
                                                        if (sc != null)
                                                            writer.WriteAttributeString("extra" + (int)Actions.Setting1, sc.DispName);
                                                        sc = sts.GetSourceCodeForAction(Actions.Setting2, tas.mNrOnDev, false);
                                                        if (sc != null)
                                                            writer.WriteAttributeString("extra" + (int)Actions.Setting2, sc.DispName);
                                                        sc = sts.GetSourceCodeForAction(Actions.StepUp, tas.mNrOnDev, false);
                                                        if (sc != null)
                                                            writer.WriteAttributeString("extra" + (int)Actions.StepUp, sc.DispName);
                                                        sc = sts.GetSourceCodeForAction(Actions.StepDown, tas.mNrOnDev, false);
                                                        if (sc != null)
                                                            writer.WriteAttributeString("extra" + (int)Actions.StepDown, sc.DispName);
                                                        sc = sts.GetSourceCodeForAction(Actions.BassUp, tas.mNrOnDev, false);
                                                        if (sc != null)
                                                            writer.WriteAttributeString("extra" + (int)Actions.BassUp, sc.DispName);
                                                        sc = sts.GetSourceCodeForAction(Actions.BassDown, tas.mNrOnDev, false);
                                                        if (sc != null)
                                                            writer.WriteAttributeString("extra" + (int)Actions.BassDown, sc.DispName);
                                                        break;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    catch (Exception) { }
                                }
                            }
                        }
                    }
                    catch (Exception)
                    { }
                    finally
                    {
                        // Only a started AUDIOSOURCE gets its end element.
                        if (written) writer.WriteEndElement();
                    }
                }
                writer.WriteEndElement();
                writer.WriteStartElement("MOTORS");
                // Motors are listed only when a GUI item named them: motor functions by central <<
                // 16 | list key, interface motors by central << 16 | (mMotStart + index), so
                // central 1 and load 3 give 65539.
                foreach (TTMotorFnc mf in doipTableManager.DoipTable.motorfncs.Values)
                {
                    // The motor function's list key is found back through IndexOfValue.
                    if (Motors.Contains(mf.Centrale << 16 | doipTableManager.DoipTable.motorfncs.Keys[doipTableManager.DoipTable.motorfncs.IndexOfValue(mf)]))
                    {
                        writer.WriteStartElement("MOTOR");
                        writer.WriteAttributeString("name", mf.Name);
                        writer.WriteAttributeString("cen", mf.Centrale.ToString());
                        writer.WriteAttributeString("ld", mf.mAdres.mNr.ToString());
                        mf.WriteMotorTypeInfoToGui(writer);
                        writer.WriteEndElement();
                    }
                }
                foreach (OutputInterface oi in doipTableManager.DoipTable.ointerfaces.Values)
                {
                    foreach (KeyValuePair<int, TTMotor> kvp in oi.mMotors)
                    {
                        if (Motors.Contains((oi.mMotStart + kvp.Key) | (oi.Address.CentralUnit << 16)))
                        {
                            writer.WriteStartElement("MOTOR");
                            writer.WriteAttributeString("name", kvp.Value.Name.Trim());
                            writer.WriteAttributeString("cen", oi.Address.CentralUnit.ToString());
                            writer.WriteAttributeString("ld", (oi.mMotStart + kvp.Key).ToString());
                            kvp.Value.WriteMotorTypeInfoToGui(writer);
                            writer.WriteEndElement();
                        }
                    }
                }
                writer.WriteEndElement();

                writer.WriteStartElement("VENTILATIONFUNCTIONS");
                foreach (TTVentilation tttv in doipTableManager.DoipTable.ventfncs.Values)
                {
                    writer.WriteStartElement("VENTILATIONFUNCTION");
                    writer.WriteAttributeString("name", tttv.Name);
                    writer.WriteAttributeString("cen", tttv.Centrale.ToString());
                    writer.WriteAttributeString("ld", tttv.Load.ToString());
                    writer.WriteAttributeString("speedmode", ((int)tttv.SupportedFanSpeeds).ToString());
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
                doipTableManager.DoipTable.users.WriteToXml(writer);
                // Alarms are written only for the central units and for GUIs that support
                // messages; a user-defined alarm is included when visible on this GUI's key.
                if (gt.SupportsMessages() && WriteAction == (int)GuiWriteLocation.Micros)
                {
                    writer.WriteStartElement("ALARMS");
                    for (int i = 0; i < doipTableManager.DoipTable.messages.Count; i++)
                    {
                        TTMessage ttm = doipTableManager.DoipTable.messages.Values[i];
                        if (ttm.mMessageType == (int)MessageType.UserDefinedAlarm && ttm.mInterfaces[gt.mKey].mVisible)
                        {
                            writer.WriteStartElement("ALARM");
                            writer.WriteAttributeString("cen", ttm.Centrale.ToString());
                            writer.WriteAttributeString("ld", doipTableManager.DoipTable.messages.Keys[i].ToString());
                            writer.WriteAttributeString("text1", ttm.GetText1());
                            writer.WriteAttributeString("text2", ttm.GetText2());
                            writer.WriteAttributeString("beeps", ttm.GetBeeps().ToString());
                            writer.WriteEndElement();
                        }
                    }
                    writer.WriteEndElement();
                }
                writer.WriteFullEndElement();
                writer.WriteEndDocument();
                writer.Flush();
            }
            catch (Exception)
            {
                MessageBox.Show("Error writing xml to memory");
            }
            try
            {
                mst.Position = 0;
                // output.xml gets the UTF-16 bytes as written, which its declaration names, so it
                // holds the same text as output.gui.
                File.WriteAllBytes(fpath + "\\" + fname + "\\" + "output.xml", mst.ToArray());
                // output.gui holds the same bytes inverted, followed by the same kind of
                // three-byte tail as relais<n>.gui.
                FileStream outfile = new FileStream(fpath + "\\" + fname + "\\" + "output.gui", FileMode.Create);
                for (int i = 0; i < mst.Length; i++)
                {
                    byte fileb = (byte)mst.ReadByte();
                    fileb ^= 255;
                    outfile.WriteByte(fileb);
                }
                Random ra = new Random();
                byte a = (byte)ra.Next(255);
                outfile.WriteByte((byte)(a ^ 255));
                byte b = (byte)ra.Next(255);
                outfile.WriteByte((byte)(b ^ 255));
                byte c = (byte)ra.Next(255);
                while (c == (byte)(((a * 10) + (b * 7)) / 2))
                {
                    c = (byte)ra.Next(255);
                }
                outfile.WriteByte((byte)(c ^ 255));

                outfile.Close();
                mst.Close();
            }
            catch (Exception)
            {
                MessageBox.Show("Error writing xml to file");
            }
            try
            {
                if (WriteAction == (int)GuiWriteLocation.Micros)
                {
                    if (gt.TDS == GuiType.iSGUI)
                    {
                        if (File.Exists(DirName + "\\iSGUI\\" + gt.GetName() + ".gui"))
                        {
                            File.Delete(DirName + "\\iSGUI\\" + gt.GetName() + ".gui");
                        }
                        if (File.Exists(DirName + "\\iSGUI_V2\\" + gt.GetName() + ".gui"))
                        {
                            File.Delete(DirName + "\\iSGUI_V2\\" + gt.GetName() + ".gui");
                        }
                        // Unprotected iSGUI files go to iSGUI, protected ones to iSGUI_V2; an
                        // older copy in either folder is removed first.
                        if (gt.GetProtectionID() == 0)
                        {
                            if (!Directory.Exists(DirName + "\\iSGUI"))
                            {
                                Directory.CreateDirectory(DirName + "\\iSGUI");
                            }
                            File.Copy(fpath + "\\" + fname + "\\" + "output.gui", DirName + "\\iSGUI\\" + gt.GetName() + ".gui");
                        }
                        else
                        {
                            if (!Directory.Exists(DirName + "\\iSGUI_V2"))
                            {
                                Directory.CreateDirectory(DirName + "\\iSGUI_V2");
                            }
                            File.Copy(fpath + "\\" + fname + "\\" + "output.gui", DirName + "\\iSGUI_V2\\" + gt.GetName() + ".gui");
                        }
                    }
                    else if (gt.TDS == GuiType.Wireless)
                    {
                        if (!Directory.Exists(DirName + "\\GUI+"))
                        {
                            Directory.CreateDirectory(DirName + "\\GUI+");
                        }
                        // Wireless GUIs are zipped as GUI+\<name>.bin and ControlTower GUIs as
                        // ControlTower\ct.bin, both without a password.
                        Crc32 crc = new Crc32();
                        ZipOutputStream s = new ZipOutputStream(File.Create(DirName + "\\GUI+\\" + gt.GetName() + ".bin"));
                        s.SetLevel(5); // 0 - store only to 9 - means best compression	
                        AddToArchive(crc, s, new DirectoryInfo(fpath + "\\" + fname));
                        s.Close();
                    }
                    else if (gt.TDS == GuiType.ControlTower)
                    {
                        if (!Directory.Exists(DirName + "\\ControlTower"))
                        {
                            Directory.CreateDirectory(DirName + "\\ControlTower");
                        }
                        Crc32 crc = new Crc32();
                        ZipOutputStream s = new ZipOutputStream(File.Create(DirName + "\\ControlTower\\ct.bin"));
                        s.SetLevel(5); // 0 - store only to 9 - means best compression	
                        AddToArchive(crc, s, new DirectoryInfo(fpath + "\\" + fname));
                        s.Close();
                    }


                }
            }
            catch (Exception)
            {
                MessageBox.Show("Error writing data to central unit");
            }

            if (WriteAction == (int)GuiWriteLocation.Ini)
            {
                // After an Ini write, an older save folder is removed when its name is not empty,
                // differs from the new GUI_ name and sorts after it: mSavePath GUI_3 is deleted
                // when this GUI is now GUI_1.
                if (!fname.Equals(gt.mSavePath))
                    if (!gt.mSavePath.Equals(""))
                        if (gt.mSavePath.CompareTo(fname) > 0)
                        {
                            try
                            {
                                Directory.Delete(DirName + "\\" + gt.mSavePath, true);
                            }
                            catch (Exception)
                            { }
                        }
            }
            // Reached for every target once the folder exists, even after the errors reported
            // above.
            return true;
        }
        /// <summary>
        /// Writes an ITEM per button that passes GuiButtonMustBeWritten, using the checked function
        /// set, and records sensor, motor and audio-zone keys for the lists written after PAGES.
        /// </summary>
        private void WriteItems(XmlTextWriter writer, List<GuiButton> items, int WriteAction, GuiPage pg, DoipGuiTable gt, DoipTable tabel, List<int> SensZones, List<int> AudZones, List<int> Motors)
        {
            writer.WriteStartElement("ITEMS");
            foreach (GuiButton it in items)
            {
                if (GuiButtonMustBeWritten(it.mFncSet.GetTTAdres(), pg.GetIndex(), gt, WriteAction))
                {
                    TTFncSet ttfs = it.mFncSet.CheckTTFncSetForWrite();
                    writer.WriteStartElement("ITEM");
                    int fnc = ttfs.mFnc;
                    int ld = ttfs.Load;
                    AddDeviceKeyToGuiList(ttfs, SensZones, Motors, AudZones);
                    if(it.ParentDeviceID > 0) writer.WriteAttributeString("parentItemID", it.ParentDeviceID.ToString());
                    switch (fnc)
                    {
                        case (int)FunctionType.Motor:
                        case (int)FunctionType.FlapActionGroup:
                        case (int)FunctionType.MotorActionGroup:
                            fnc = (int)FunctionType.Motor;
                            // Motor, flap and motor action groups are all written as Motor; a load
                            // above 0x10000 keeps its low 16 bits, so 0x10005 becomes 5.
                            if (ld > 0x10000) ld &= 0xffff;
                            break;

                    }
                    // LoadTarget items name their target from the extra set, whose device is
                    // collected too.
                    if (it.mFncSet.Act == (int)FunctionAction.LoadTarget)
                    {
                        TTFncSet ttfs2 = ttfs.GetExtraFncSet();
                        AddDeviceKeyToGuiList(ttfs2, SensZones, Motors, AudZones);
                        writer.WriteAttributeString("target", tabel.GetName(ttfs2.GetTTAdres()));

                    }
                    // A DimmerRelay used with On is written as FullDimmer.
                    if (fnc == (int)FunctionType.DimmerRelay && it.mFncSet.Act == (int)FunctionAction.On) fnc = (int)FunctionType.FullDimmer;
                    writer.WriteAttributeString("cen", ttfs.mCentrale.ToString());
                    writer.WriteAttributeString("fnc", fnc.ToString());
                    writer.WriteAttributeString("ld", ld.ToString());
                    writer.WriteAttributeString("act", ttfs.Act.ToString());
                    writer.WriteAttributeString("lvl", ttfs.Lvl.ToString());
                    writer.WriteAttributeString("opt", ttfs.mOpt.ToString());

                    if (ttfs.Data != null)
                    {
                        for (int j = 0; j < ttfs.Data.Length; j++)
                            writer.WriteAttributeString("data" + j, ttfs.Data[j].ToString());
                    }

                    writer.WriteAttributeString("visible", gt.GetItemVisibleOnRoom(it.mFncSet.GetTTAdres(), pg.GetIndex()).ToString() ?? "");
                    WriteGuiButtonImageProperties(writer, it);
                    WriteGuiButtonPopUpProperties(writer, it);
                    writer.WriteAttributeString("readonly", it.mReadOnly.ToString() ?? "");
                    // Password protection is always written as false for the Computer target.
                    if (WriteAction == (int)GuiWriteLocation.Computer) writer.WriteAttributeString("pwdprotect", false.ToString() ?? ""); else writer.WriteAttributeString("pwdprotect", it.GetProtectionID().ToString());
                    writer.WriteEndElement();
                }
            }
            writer.WriteEndElement();
        }

        /// <summary>
        /// Keys: sensors central &lt;&lt; 12 | load (central 2 and load 5 give 8197), motors
        /// central &lt;&lt; 16 | load, audio zones TTAudioZone.GenerateLookUpKey. Each key is added
        /// once.
        /// </summary>
        private void AddDeviceKeyToGuiList(TTFncSet ttfs, List<int> SensZones, List<int> Motors, List<int> AudZones)
        {
            switch (ttfs.mFnc)
            {
                case (int)FunctionType.Sensor:
                    if (!SensZones.Contains((ushort)ttfs.Load | ttfs.mCentrale << 12))
                        SensZones.Add((ushort)ttfs.Load | ttfs.mCentrale << 12);
                    break;
                case (int)FunctionType.Motor:
                case (int)FunctionType.FlapActionGroup:
                case (int)FunctionType.MotorActionGroup:
                    if (!Motors.Contains((ushort)ttfs.Load | ttfs.mCentrale << 16))
                        Motors.Add((ushort)ttfs.Load | ttfs.mCentrale << 16);
                    break;
                case (int)FunctionType.AudioActionGoup:
                    int lk = TTAudioZone.GenerateLookUpKey(ttfs.mCentrale, ttfs.Load);
                    if (!AudZones.Contains(lk))
                        AudZones.Add(lk);
                    break;
            }
        }
        /// <summary>
        /// Floor-plan buttons with a load become video items with fnc 1003 and the door-phone URL
        /// when one exists; their action 0 is set to VideoLookUpCam on the button itself, so the
        /// change stays in the table. Other buttons use 1003 for VideoLookUpCam, 1005 for
        /// PopupWindow, else their own function.
        /// </summary>
        private void WriteUrls(XmlTextWriter writer, List<GuiButton> urls, int WriteAction, GuiPage pg, DoipGuiTable gt, DoipTable tabel)
        {
            writer.WriteStartElement("URLS");
            foreach (GuiButton it in urls)
            {
                if (GuiButtonMustBeWritten(it.mFncSet.GetTTAdres(), pg.GetIndex(), gt, WriteAction))
                {
                    writer.WriteStartElement("URL");
                    string url = it.mTarget;
                    if (it.mFncSet.mFnc == (int)FunctionType.FloorPlan && it.mFncSet.Load > 0)
                    {
                        writer.WriteAttributeString("fnc", (1003).ToString());
                        if (tabel.videoDoorPhones.ContainsKey(it.mFncSet.Load))
                            url = tabel.videoDoorPhones[it.mFncSet.Load].Url;
                        if (it.mFncSet.Act == 0)
                            it.mFncSet.Act = (byte)FunctionAction.VideoLookUpCam;
                    }
                    else
                    {
                        switch (it.mFncSet.Act)
                        {
                            case (byte)FunctionAction.VideoLookUpCam:
                                writer.WriteAttributeString("fnc", (1003).ToString());
                                break;
                            case (byte)FunctionAction.PopupWindow:
                                writer.WriteAttributeString("fnc", (1005).ToString());
                                break;
                            default:
                                writer.WriteAttributeString("fnc", (it.mFncSet.mFnc).ToString());
                                break;
                        }
                    }
                    writer.WriteAttributeString("act", it.mFncSet.Act.ToString());
                    writer.WriteAttributeString("ld", it.mFncSet.Load.ToString());
                    writer.WriteAttributeString("target", url);
                    writer.WriteAttributeString("visible", gt.GetItemVisibleOnRoom(it.mFncSet.GetTTAdres(), pg.GetIndex()).ToString() ?? "");
                    WriteGuiButtonImageProperties(writer, it);
                    WriteGuiButtonPopUpProperties(writer, it);
                    writer.WriteAttributeString("readonly", it.mReadOnly.ToString() ?? "");
                    if (WriteAction == (int)GuiWriteLocation.Computer) writer.WriteAttributeString("pwdprotect", false.ToString() ?? ""); else writer.WriteAttributeString("pwdprotect", it.GetProtectionID().ToString());
                    writer.WriteEndElement();
                }
            }
            writer.WriteEndElement();

        }
        /// <summary>
        /// Buttons without a target page are skipped.
        /// </summary>
        private void WriteGoTos(XmlTextWriter writer, List<GuiButton> go)
        {
            writer.WriteStartElement("GOTOS");
            foreach (GuiButton gb in go)
            {
                GuiPage target = gb.mPageTarget;
                if (target != null)
                {
                    int index = gb.mPageTarget.GetIndex();
                    writer.WriteStartElement("GOTO");
                    writer.WriteAttributeString("index", index.ToString());
                    WriteGuiButtonImageProperties(writer, gb);
                    writer.WriteEndElement();
                }
            }
            writer.WriteEndElement();
        }

        /// <summary>
        /// A button with no image gets width and height 0 through the caught
        /// NullReferenceException.
        /// </summary>
        private void WriteGuiButtonImageProperties(XmlTextWriter writer, GuiButton it)
        {
            writer.WriteAttributeString("icon", it.mIcon.ToString());
            writer.WriteAttributeString("pic", "GUI Data/" + it.GetImageNameForNbt());
            writer.WriteAttributeString("showpic", it.mShowImage.ToString() ?? "");
            writer.WriteAttributeString("scalepic", it.mScaleImage.ToString() ?? "");
            try
            {
                writer.WriteAttributeString("imgwidth", it.Image.Width.ToString());
                writer.WriteAttributeString("imgheight", it.Image.Height.ToString());
            }
            catch (NullReferenceException)
            {
                writer.WriteAttributeString("imgwidth", "0");
                writer.WriteAttributeString("imgheight", "0");
            }

            writer.WriteAttributeString("xpos", it.Left.ToString());
            writer.WriteAttributeString("ypos", it.Top.ToString());
            writer.WriteAttributeString("width", it.Width.ToString());
            writer.WriteAttributeString("height", it.Height.ToString());
            writer.WriteAttributeString("name", it.ButtonText);
            writer.WriteAttributeString("text", it.mTextLoc.ToString());
            writer.WriteAttributeString("angle", it.mAngle.ToString());
            writer.WriteAttributeString("scale", it.mScale.ToString());
        }
        private void WriteGuiButtonPopUpProperties(XmlTextWriter writer, GuiButton it)
        {
            writer.WriteAttributeString("defopen", it.mDefaultOpen.ToString() ?? "");
            writer.WriteAttributeString("alldefopen", it.mAllDefaultOpen.ToString() ?? "");
            writer.WriteAttributeString("dispx", it.GetDisplayRect().X.ToString());
            writer.WriteAttributeString("dispy", it.GetDisplayRect().Y.ToString());
            writer.WriteAttributeString("dispwidth", it.GetDisplayRect().Width.ToString());
            writer.WriteAttributeString("dispheight", it.GetDisplayRect().Height.ToString());
        }

        /// <summary>
        /// Only iSGUI filters pages: for any other type or an Ini write every page goes out,
        /// otherwise only visible pages.
        /// </summary>
        private Boolean GuiPageMustBeWritten(GuiPage gp, DoipGuiTable gt, int WriteAction)
        {
            if (gt.TDS != GuiType.iSGUI) return true;
            if (WriteAction == (int)GuiWriteLocation.Ini) return true;
            if (gp.mVisible) return true;
            return false;
        }
        /// <summary>
        /// Same rule for buttons, using the item's visibility in the page's room.
        /// </summary>
        private Boolean GuiButtonMustBeWritten(TTAdres adr, int roomNr, DoipGuiTable gt, int WriteAction)
        {
            if (gt.TDS != GuiType.iSGUI) return true;
            if (WriteAction == (int)GuiWriteLocation.Ini) return true;
            if (gt.GetItemVisibleOnRoom(adr, roomNr)) return true;
            return false;
        }
		#endregion
        /// <summary>
        /// Collects serial devices from all input interfaces and saves the schema ones to irdb.ini;
        /// action 3 also saves the custom ones to custom.irdb.
        /// </summary>
        private void WriteIrdbCodes(DoipTable tabel, int writeAction)
        {
            SortedList<String, List<String>> schemasdevicesfound = new SortedList<string, List<string>>();
            SortedList<String, List<String>> customdevicesfound = new SortedList<string, List<string>>();
            foreach (InputInterface ii in tabel.InputInterfaces.Values)
            {
                ii.AddSerialDevicesToList(schemasdevicesfound, customdevicesfound);
            }

            SerialLibrary sl = new SerialLibrary();
            sl.SaveIRDB(DirName + "\\irdb.ini", false, schemasdevicesfound, false);
            if (writeAction == 3)
                new SerialLibrary().SaveIRDB(DirName + "\\custom.irdb", false, customdevicesfound, true);
        }
        /// <summary>
        /// Finds which central unit drives function fnc with load ld by searching sensors, trans
        /// functions, buttons, timed functions, motion detectors, local moods, general moods, timed
        /// local moods, step functions, fan, if-else and process functions, then clocks. A match on
        /// a function that is itself driven by something recurses with that function's type and
        /// key. With nothing found the result is 1.
        /// </summary>
        public Int32 ZoekCentrale(Int32 fnc, Int32 ld, DoipTable tabel, Int32 count)
        {
            // count is the nesting depth; at depth 20 the search gives up with 1.
            if (count >= 20) return 1;
            count++;
            Int32 c = 1;

            TTDeviceList<Int32, TTTransFnc> transfncs;
            TTDeviceList<Int32, TTTimedFnc> timedfncs;
            TTDeviceList<Int32, TTLocalMood> localmoods;
            TTDeviceList<Int32, TTGeneralMood> generalmoods;
            TTDeviceList<Int32, TTLocalMood> timedlmoods;
            TTDeviceList<Int32, TTLocalMood> stepfuncties;
            TTDeviceList<Int32, TTFanFnc> fanfncs;
            TTDeviceList<Int32, TTIfElseFnc> ifelsefncs;
            TTDeviceList<Int32, TTProcesFnc> procesfncs;
            TTDeviceList<Int32, TTMessage> messages;

            //sensors
            for (int i = 0; i < tabel.Sensors.Count; i++)
            {
                TTDeviceList<Int32, TTSensor> sensorsBig = tabel.Sensors;
                for (int j = 0; j < sensorsBig.Count; j++)
                {
                    TTSensor ts = sensorsBig.Values[j];
                    // Sensors that pass this temperature-sensor test check both function slots:
                    // relay targets match ld1, or any of ld1 to ld3 for hot and cool targets; T
                    // functions match ld2; local and climatisation functions match ld1.
                    if (ts.IsCyladexTemperatureSensor())
                    {
                        List<TreeNode> children = new List<TreeNode>();
                        for (Int32 i2 = 0; i2 < 2; i2++)
                        {
                            switch (fnc)
                            {
                                case (Int32)FunctionType.Relay:
                                        int actid = ts.GetFnc(i2);
                                        switch(actid)
                                        {
                                            case (int)FunctionType.Relay:
                                            case (int)FunctionType.TFunctions:
                                                if(ts.GetLd1(i2) == ld)
                                                    return ts.Centrale;
                                                break;
                                            case (int)FunctionType.HotSensor:
                                            case (int)FunctionType.CoolSensor:
                                                if(ts.GetLd1(i2) == ld || ts.GetLd2(i2) == ld || ts.GetLd3(i2) == ld)
                                                    return ts.Centrale;
                                                break;
                                        }
                                       
                                    break;
                                case (Int32)FunctionType.TFunctions:
                                    if (ts.GetFnc(i2) == (int)FunctionType.TFunctions && ts.GetLd2(i2) == ld)
                                        return ts.Centrale;
                                    break;
                                case (Int32)FunctionType.LocalFunction:
                                case (Int32)FunctionType.ClimatisationFunction:
                                    if (ts.GetFnc(i2) == fnc && ts.GetLd1(i2) == ld)
                                        return ts.Centrale;
                                    break;
                            }
                        }
                    }
                    else if (ts.GetSensType() != (int)SensorTypes.Ip && ts.GetSensType() != (int)SensorTypes.FmRds)
                    {
                        // Other sensors, except IP and FM RDS types, match on slot 0 with ld1.
                        if (ts.GetFnc(0) == fnc && ts.GetLd1(0) == ld)
                        {
                            return ts.Centrale;
                        }
                    }
                }
            }

            //transfuncties
            transfncs = tabel.transfncs;
            for (int j = 0; j < transfncs.Count; j++)
            {
                if (transfncs.Values[j].mOutput.mFnc == fnc && transfncs.Values[j].mOutput.Load == ld)
                {
                    // A trans function whose output matches is itself searched for; a nested
                    // result of 0 counts as not found and the scan goes on.
                    c = ZoekCentrale((Int32)FunctionType.TransFunction, transfncs.Keys[j], tabel, count);
                    if (c != 0)
                        return c;
                }
            }

            //drukknoppen
            foreach (InputInterface ii in tabel.InputInterfaces.Values)
            {
                // A button whose short or long set matches gives the central of its interface
                // directly.
                foreach (TTButton tb in ii.GetButtons().Values)
                {
                    if (tb != null)
                        if ((tb.getSFncSet().mFnc == fnc && tb.getSFncSet().Load == ld) || (tb.getLFncSet().mFnc == fnc && tb.getLFncSet().Load == ld))
                        {
                            return ii.Address.CentralUnit;
                        }
                }
            }

            //timedfnc
            timedfncs = tabel.timedfncs;
            for (int j = 0; j < timedfncs.Count; j++)
            {
                if (timedfncs.Values[j].mOutput.mFnc == fnc && timedfncs.Values[j].mOutput.Load == ld)
                {
                    // Flag 7 set by timed function 3, itself started by a button on central 2: the
                    // scan here recurses with TimedFunction and 3, and the button scan in that
                    // call returns 2.
                    c = ZoekCentrale((Int32)FunctionType.TimedFunction, timedfncs.Keys[j], tabel, count);
                    if (c != 0)
                        return c;
                }
            }

            //motion detectors
            foreach(KeyValuePair<int, TTMotionDetector> kvp in tabel.motionDetectors)
            {
                if(kvp.Value.Output.mFnc == fnc && kvp.Value.Output.Load == ld || kvp.Value.LightCondition.mFnc == fnc && kvp.Value.LightCondition.Load == ld || kvp.Value.ExtraCondition.mFnc == fnc && kvp.Value.ExtraCondition.Load == ld)
                {
                    c = ZoekCentrale((Int32)FunctionType.MotionDetector, kvp.Key, tabel, count);
                    if (c != 0)
                        return c;
                }
            }

            //localmoods
            localmoods = tabel.localmoods;
            // Moods match when any of their ten outputs hits fnc and ld.
            for (int j = 0; j < localmoods.Count; j++)
            {
                bool gevonden = false;
                for (Int32 i = 0; i < 10; i++)
                {
                    if (localmoods.Values[j].mOutput[i].mFnc == fnc && localmoods.Values[j].mOutput[i].Load == ld)
                    {
                        gevonden = true;
                        break;
                    }
                }
                if (gevonden)
                {
                    c = ZoekCentrale((Int32)FunctionType.LocalFunction, localmoods.Keys[j], tabel, count); //localmoods
                    if (c != 0)
                        return c;
                }
            }

            //globalmoods
            generalmoods = tabel.generalmoods;
            for (int j = 0; j < generalmoods.Count; j++)
            {
                bool gevonden = false;
                // General moods are checked only on their five extra sets, not on relay or dimmer
                // levels.
                for (int i = 0; i < 5; i++)
                    if (generalmoods.Values[j].GetExtFncs(i).mFnc == fnc && generalmoods.Values[j].GetExtFncs(i).Load == ld)
                    {
                        gevonden = true;
                        break;
                    }
                if (gevonden)
                {
                    c = ZoekCentrale((Int32)FunctionType.GeneralFunction, generalmoods.Keys[j], tabel, count); //generalmoods
                    if (c != 0)
                        return c;
                }
            }

            //timed localmoods
            timedlmoods = tabel.timedlmoods;
            for (int j = 0; j < timedlmoods.Count; j++)
            {
                bool gevonden = false;
                for (Int32 i = 0; i < 10; i++)
                {
                    if (timedlmoods.Values[j].mOutput[i].mFnc == fnc && timedlmoods.Values[j].mOutput[i].Load == ld)
                    {
                        gevonden = true;
                        break;
                    }
                }
                if (gevonden)
                {
                    c = ZoekCentrale((Int32)FunctionType.TimedLocalFunction, timedlmoods.Keys[j], tabel, count); //timedlmoods
                    if (c != 0)
                        return c;
                }
            }

            //localstepfuncties
            stepfuncties = tabel.stepfuncties;
            for (int j = 0; j < stepfuncties.Count; j++)
            {
                bool gevonden = false;
                for (Int32 i = 0; i < 10; i++)
                {
                    if (stepfuncties.Values[j].mOutput[i].mFnc == fnc && stepfuncties.Values[j].mOutput[i].Load == ld)
                    {
                        gevonden = true;
                        break;
                    }
                }
                if (gevonden)
                {
                    c = ZoekCentrale((Int32)FunctionType.LocalStepFunction, stepfuncties.Keys[j], tabel, count); //stepfuncties
                    if (c != 0)
                        return c;
                }
            }

            //fanfunctions
            fanfncs = tabel.fanfncs;
            for (int j = 0; j < fanfncs.Count; j++)
            {
                if (fanfncs.Values[j].mOutplight.mFnc == fnc && fanfncs.Values[j].mOutplight.Load == ld || fanfncs.Values[j].mOutpfan.mFnc == fnc && fanfncs.Values[j].mOutpfan.Load == ld)
                {
                    c = ZoekCentrale((Int32)FunctionType.FanFunction, fanfncs.Keys[j], tabel, count);
                    if (c != 0)
                        return c;
                }
            }

            //if else fncs
            ifelsefncs = tabel.ifelsefncs;
            for (int j = 0; j < ifelsefncs.Count; j++)
            {
                // If-else functions match on their then or else set, not on the condition.
                if (ifelsefncs.Values[j].mConfalse.mFnc == fnc && ifelsefncs.Values[j].mConfalse.Load == ld || ifelsefncs.Values[j].mContrue.mFnc == fnc && ifelsefncs.Values[j].mContrue.Load == ld)
                {
                    c = ZoekCentrale((Int32)FunctionType.IfElseFunction, ifelsefncs.Keys[j], tabel, count);
                    if (c != 0)
                        return c;
                }
            }

            procesfncs = tabel.procesfncs;
            for (int j = 0; j < procesfncs.Count; j++)
            {
                if (procesfncs.Values[j].mOutp.mFnc == fnc && procesfncs.Values[j].mOutp.Load == ld)
                {
                    // Process functions recurse with ConditionFunction as the type.
                    c = ZoekCentrale((Int32)FunctionType.ConditionFunction, procesfncs.Keys[j], tabel, count);
                    if (c != 0)
                        return c;
                }
            }

            //clock
            messages = tabel.messages;

            // Clock lines return their own central.
            foreach(TTClockLine tcl in tabel.clocks.Values)
            {
                if (tcl.mOutput.mFnc == fnc && tcl.mOutput.Load == ld)
                {
                    return tcl.mAdres.Centrale;
                }
            }
            return c;
        }
        #endregion
        #region IDisposable Members
        /// <summary>
        /// Completes the log stream so subscribers see its end; no files are touched.
        /// </summary>
        public void Dispose()
        {
            _relayLogStream.OnCompleted();
        }
        #endregion

        /// <summary>
        /// One icon variant used on a panel: a name with on or off image and orientation, or an
        /// arrow. Lists find entries through Equals, which compares name, on flag and orientation;
        /// mArrow takes no part. CompareTo only tells equal (0) from not equal.
        /// </summary>
        class OLEDIconFile : IComparable
        {
            public String mName;
            public Boolean mOn;
            public Boolean mVert;
            public Boolean mArrow;
            public OLEDIconFile(String name, Boolean on, Boolean vert)
            {
                mName = name;
                mOn = on;
                mVert = vert;
                mArrow = false;
            }
            /// <summary>
            /// Arrow variant; mOn keeps its default false.
            /// </summary>
            public OLEDIconFile(String name, Boolean vert)
            {
                mName = name;
                mVert = vert;
                mArrow = true;

            }
            /// <summary>
            /// Only exact OLEDIconFile instances compare equal; other types and null give false.
            /// </summary>
            public override bool Equals(object obj)
            {
                if (obj == null) return false;
                if (obj.GetType() != typeof(OLEDIconFile)) return false;
                OLEDIconFile oif = (OLEDIconFile)obj;
                if (oif.mName.Equals(this.mName)
                    && oif.mOn == this.mOn
                    && oif.mVert == this.mVert) return true;
                return false;
            }

            public override int GetHashCode()
            {
                return base.GetHashCode();
            }

            public Boolean Equals(OLEDIconFile oif)
            {
                if (oif == null) return false;
                if (oif.mName.Equals(this.mName)
                    && oif.mOn == this.mOn
                    && oif.mVert == this.mVert) return true;
                return false;
            }

            /// <summary>
            /// Not an ordering: 0 for equal variants, 1 for different ones, -1 for other types.
            /// </summary>
            public int CompareTo(object obj)
            {
                if (obj.GetType() != typeof(OLEDIconFile)) return -1;
                OLEDIconFile oif = (OLEDIconFile)obj;
                if (oif.mName.Equals(this.mName)
                    && oif.mOn == this.mOn
                    && oif.mVert == this.mVert) return 0;
                return 1;
            }
        }
    }
}
