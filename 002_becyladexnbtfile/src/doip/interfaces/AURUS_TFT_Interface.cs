/*
 * Extends the AURUS interface with a display, giving eight inputs that all report feedback and no
 * sensor range. For the AURUS_TFT kind it owns a screen table and a screen saver created on first
 * use. For other kinds both stay null, and the display methods do nothing or return null or false.
 * Display timeout and screen-saver settings follow the LED byte in the option line and are parsed
 * back in the same order. For export, PrepareInterfaceForBinaryOrXML rebuilds the screen table,
 * and GetInterfaceDataBinary turns it into bytes and stores their Fletcher checksum in the table.
 */
using be.cyladex.aurustft.table;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtbase.constants;
using be.cyladex.nbtbase.exceptions;
using be.cyladex.nbtbase.interfaces;
using be.cyladex.nbtfile.classes;
using be.cyladex.nbtfile.doip.buttons;
using be.cyladex.nbtfile.exceptions;
using be.cyladex.nbtfile.interfaces;
using be.cyladex.nbtfile.screentables;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Resources;
using System.Xml;

namespace be.cyladex.nbtfile.doip.interfaces
{
    public class AURUS_TFT_Interface : AURUSInterface
    {
        /// <summary>
        /// Built or rebuilt by CheckScreenTable, or read from XML by ReadInterfaceData; null until
        /// one of these runs.
        /// </summary>
        private IScreenTable mScreenTable = null;
        private TTScreenSaver mScreenSaver = null;

        internal AURUS_TFT_Interface(int kind, bool fillDefaults)
            : base(kind, fillDefaults)
        {
            // Default timeout; SetDisplayTimeOut accepts only a fixed set of values.
            mDisplayTimeOut = 15;
        }

        protected override void InitializeCounts()
        {
            // Does not call the base, so the sensor count that AURUSInterface sets is not applied
            // here; SetStartOffsets_Internal claims no sensor range either.
            mInpCount = 8;
        }

        protected override void SetStartOffsets_Internal(InputStartOffsets offsets)
        {
            mInpStart = offsets.InpStart;
        }

        public int GetDisplayTimeOut()
        {
            return mDisplayTimeOut;
        }

        public void SetDisplayTimeOut(int timeout)
        {
            // The accepted values are 0, 1, 5, 15, 60 and 360. Any other value, such as 30, leaves
            // the current timeout unchanged.
            if (timeout == 0)
                mDisplayTimeOut = 0;
            if (timeout == 1 || timeout == 5 || timeout == 15 || timeout == 60 || timeout == 360)
                mDisplayTimeOut = timeout;
        }

        public override bool IsLCDTP()
        {
            return true;
        }
       
        internal override bool ButtonHasFeedBack(int i)
        {
            return true;
        }

        protected override void ProcesOptionLineFromNbt(DoipTable table, string[] sets, int version, bool fixAudioZoneLoad = false)
        {
            // A line whose second field is "c" is skipped entirely, and the current options stay
            // as they are.
            if (sets[1].Equals("c"))
                return;
            base.ProcesOptionLineFromNbt(table, sets, version, fixAudioZoneLoad);
        }

        protected override void ProcessStandardOptions(string[] sets, bool fixAudioZoneLoad = false)
        {
            base.ProcessStandardOptions(sets, fixAudioZoneLoad);
            // Field layout: sets[5] holds the LED byte (read by the base), sets[6] the timeout,
            // sets[7] the screen-saver type, and sets[8] onward the screen-saver options, numbered
            // from 1. A missing or unparsable field silently ends reading and keeps whatever was
            // already set. So does a non-TFT kind, whose screen saver is null.
            try
            {
                SetDisplayTimeOut(int.Parse(sets[6]));
                GetScreenSaver().ScreenSaverType = int.Parse(sets[7]);
                for (int i = 0; i < sets.Length; i++)
                {
                    // With 11 fields, options 1 to 3 come from sets[8] to sets[10]. The length
                    // check stops reading before the index passes the end.
                    if (sets.Length > i + 8)
                        GetScreenSaver().SetOption(i + 1, Byte.Parse(sets[i + 8]));
                }
            }
            catch (Exception) { }
        }

        protected override string GetOptionLine()
        {
            // GetScreenSaver returns null when Kind is not AURUS_TFT, so the line then ends after
            // the timeout.
            if (GetScreenSaver() == null)
                return base.GetOptionLine() + ";" + GetDisplayTimeOut();
            // Written in the order ProcessStandardOptions reads it: timeout, type, then each
            // option byte.
            var scroptions = GetScreenSaver().GetOptions();
            var scroptionsString = "";
            foreach(byte b in scroptions)
                scroptionsString += ";" + b;
            return base.GetOptionLine() + ";" + GetDisplayTimeOut() + ";"
                + GetScreenSaver().ScreenSaverType + scroptionsString;
        }

        internal override void WriteDisplayInfo(NbtStreamWriter stwr, DoipTable table)
        {
            // Only the TFT kind has a screen table, so other kinds write no display lines.
            if (GetScreenTable() == null)
                return;
            stwr.WriteLine("+;" + 1 + ";" + 18
                + ";" + Address.GetHashCodeNC() + ";Display on " + Name);
            stwr.WriteLine(GetScreenTable().GetOptionString());
        }

        public override Image GetImage(ResourceManager RsmPic)
        {
            Image img = null;
            img = (Image)RsmPic.GetObject("TDS12064");
            return img;
        }

        protected override void PrintButtons(be.cyladex.print.print.PrintElement element, DoipTable tabel, int page)
        {
            // Always prints eight inputs, matching the input count. Unlike the base class, it
            // prints no sensor blocks.
            for (int i = 0; i < 8; i++)
                PrintButton(element, i, true, true, true, true, false, false, tabel, page);
        }

        List<byte> GetScreenTableBytes(DoipTable tabel)
        {
            try
            {
                var cr = new ScreenFileCreator(tabel);
                // The cast needs mScreenTable to be a TftTable, which CheckScreenTable and
                // ReadInterfaceData provide for the AURUS_TFT kind.
                List<byte> returnValue = cr.WriteScreenTableToBinaray((TftTable)mScreenTable, this);
                // The checksum is taken over the bytes just produced, so the hash stored in the
                // table matches the returned data.
                mScreenTable.SetScreenFileHash(TTHash.CalcFletcher(returnValue));
                return returnValue;
            }
            catch (ScreenFileCreateException) { throw new TTException("Failed to create Screen binary"); }
        }

        public IScreenTable GetScreenTable()
        {
            // May be null; the overload that takes a table manager builds or refreshes the table
            // first.
            return mScreenTable;
        }

        public IScreenTable GetScreenTable(IDoipTableManager tabel)
        {
            CheckScreenTable(tabel);
            return mScreenTable;
        }

        private void CheckScreenTable(IDoipTableManager tabel)
        {
            // Non-TFT kinds never get a screen table.
            if (Kind != Interfaces.AURUS_TFT)
                return;
            if (mScreenTable == null)
                mScreenTable = new TftTable();
            var bld = new ScreenBuilder(tabel);
            // The builder returns the table to keep, and that table replaces the field. An empty
            // TftTable is the starting point when none existed.
            mScreenTable = bld.CheckScreenTable(mScreenTable, this);
        }

        internal bool WriteScreenTableXML(string folder)
        {
            if (Kind != Interfaces.AURUS_TFT)
                return false;
            try
            {
                // The file name is built from the folder, "screen" and the address hash. Only a
                // ScreenFileCreateException turns into a false result.
                XmlTextWriter xml = new XmlTextWriter(folder + "\\screen" + Address.GetHashCode() + ".xml", null);
                ((IXMLWritable)GetScreenTable()).WriteToXml(xml);
                xml.Close();
            }
            catch (ScreenFileCreateException) { return false; }
            return true;
        }

        protected override void ReadInterfaceData(XmlNode node)
        {
            try
            {
                // Only AURUS_TFT reads a table, and it replaces any current one. WIFI_APP and all
                // other kinds read nothing.
                switch (Kind)
                {
                    case Interfaces.AURUS_TFT:
                        mScreenTable = new TftTable();
                        ((IXMLWritable)mScreenTable).ReadFromXml(node);
                        break;
                    case Interfaces.WIFI_APP:
                        break;
                }
            }
            catch (TTException e) { throw e; }
        }

        public TTScreenSaver GetScreenSaver()
        {
            // Created on the first request, so every later call returns the same instance.
            if (Kind != Interfaces.AURUS_TFT)
                return null;
            if(mScreenSaver == null)
                mScreenSaver = new TTScreenSaver();
            return mScreenSaver;
        }

        public override object Clone()
        {
            AURUS_TFT_Interface clone = (AURUS_TFT_Interface)base.Clone();
            // The screen saver and screen table are cloned so that edits on the clone do not reach
            // this interface. Calling GetScreenSaver here also creates the original's saver if it
            // had none.
            if (GetScreenSaver() != null)
                clone.mScreenSaver = (TTScreenSaver)GetScreenSaver().Clone();
            if (mScreenTable != null)
                clone.mScreenTable = (IScreenTable)((ICloneable)mScreenTable).Clone();
            return clone;
        }

        protected override void PrepareInterfaceForBinaryOrXML(IDoipTableManager tabel)
        {
            try
            {
                // A TTException passes through unchanged; any other failure becomes a TTException
                // with a generic message.
                CheckScreenTable(tabel);
            }
            catch (TTException e) { throw e; }
            catch (Exception) { throw new TTException("Failed to prepare table"); }
        }

        protected override List<byte> GetInterfaceDataBinary(DoipTable tabel)
        {
            try
            {
                List<byte> returnValue = null;
                // Needs mScreenTable to be built first, as CheckScreenTable does.
                returnValue = GetScreenTableBytes(tabel);
                return returnValue;
            }
            catch (TTException e) { throw e; }
        }

        protected override IXMLWritable GetInterfaceDataXML()
        {
            try
            {
                IXMLWritable returnValue = null;
                // Returns the live table, not a copy, or null if no table has been built or read.
                returnValue = mScreenTable;
                return returnValue;
            }
            catch (Exception) { throw new TTException("Failed to get table"); }
        }

        public override int GetTDS()
        {
            return 12064;
        }
    }
}
