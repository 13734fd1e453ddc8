using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using be.cyladex.aurustft.table;
using be.cyladex.guitable.guitable;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtbase.constants;
using be.cyladex.nbtfile.doip;
using be.cyladex.nbtfile.doip.interfaces;
using be.cyladex.nbtfile.exceptions;

namespace be.cyladex.nbtfile.screentables
{
    /// <summary>
    /// Turns a generated screen table into what goes out: the binary screen file of an AURUS TFT
    /// panel, and the GUI table IniWriter writes for an auto-generated iSGUI (with the names of
    /// the rooms and devices).
    /// </summary>
    public class ScreenFileCreator
    {
        private const byte FncRegime = (byte)Functions.REG;
        private const int MaxLabelBytes = 100;
        private const byte PageRoom = 0;
        private const byte PageRegime = 1;
        private const byte PageManual = 2;
        private const byte NoKey = 0xff;

        private DoipTable mTabel;

        public ScreenFileCreator(DoipTable tabel)
        {
            mTabel = tabel;
        }

        /// <summary>
        /// The screen file of the panel, all numbers little-endian:
        /// 1 (layout); display timeout (2 bytes); screensaver type, option count, options;
        /// page count (2 bytes); per page (manual page, room pages by number, regime pages):
        /// kind (0 room, 1 regime, 2 manual), number (2 bytes: room, regime, 0xffff for manual),
        /// label, item count, and per item (by function, central and number; manual items by
        /// button): the 3 address bytes, icon, panel button (0xff: none), action, level, the
        /// device's screen option word (2 bytes) and label; then the count of extra records (2
        /// bytes) and each record with its length: the camera records of the video door phones on
        /// the pages. A label is its byte count and at most 100 bytes of UTF-16 text.
        /// </summary>
        public List<byte> WriteScreenTableToBinaray(TftTable screen, AURUS_TFT_Interface tft)
        {
            if (screen == null)
                throw new ScreenFileCreateException("No screen table for " + tft.Name);
            bool demo = mTabel.GetDemo();
            List<byte> bytes = new List<byte>();
            bytes.Add(1);
            bytes.AddRange(BitConverter.GetBytes((ushort)tft.GetDisplayTimeOut()));
            TTScreenSaver saver = tft.GetScreenSaver();
            List<byte> options = saver == null ? new List<byte>() : saver.GetOptions().ToList();
            bytes.Add(saver == null ? (byte)0 : (byte)saver.ScreenSaverType);
            bytes.Add((byte)options.Count);
            bytes.AddRange(options);

            List<int> pages = screen.GetPages().OrderBy(p => p).ToList();
            bytes.AddRange(BitConverter.GetBytes((ushort)pages.Count));
            SortedList<TTAdres, List<byte>> extraRecords = new SortedList<TTAdres, List<byte>>();
            foreach (int page in pages)
            {
                List<TftItem> items = screen.GetItems(page);
                if (items.Count > byte.MaxValue)
                    throw new ScreenFileCreateException("Too many items on page " + page + " of " + tft.Name);
                if (page < 0)
                {
                    bytes.Add(PageManual);
                    bytes.AddRange(BitConverter.GetBytes((ushort)0xffff));
                    AddLabel(bytes, Encoding.Unicode.GetBytes(tft.Name ?? ""));
                    items = items.OrderBy(i => i.mKey).ToList();
                }
                else if (page >= TftTable.REGIME_PAGE_BASE)
                {
                    bytes.Add(PageRegime);
                    bytes.AddRange(BitConverter.GetBytes((ushort)(page - TftTable.REGIME_PAGE_BASE)));
                    AddLabel(bytes, Encoding.Unicode.GetBytes(GetRegimeName(page - TftTable.REGIME_PAGE_BASE)));
                    items.Sort((a, b) => TTAdres.sortTFT().Compare(a.mAdres, b.mAdres));
                }
                else
                {
                    bytes.Add(PageRoom);
                    bytes.AddRange(BitConverter.GetBytes((ushort)page));
                    AddLabel(bytes, Encoding.Unicode.GetBytes(GetRoomName(page)));
                    items.Sort((a, b) => TTAdres.sortTFT().Compare(a.mAdres, b.mAdres));
                }
                bytes.Add((byte)items.Count);
                foreach (TftItem item in items)
                {
                    TTScreenDevice device = mTabel.GetScreenDevice(item.mAdres);
                    bytes.AddRange(item.mAdres.GetScreenBytes());
                    bytes.Add((byte)item.mIcon);
                    bytes.Add(item.mKey < 0 ? NoKey : (byte)item.mKey);
                    bytes.Add(item.mAction);
                    bytes.Add(item.mLevel);
                    bytes.AddRange(BitConverter.GetBytes(device == null ? (ushort)0 : device.GetScreenOptionShort(demo)));
                    if (item.mKey >= 0 && item.mName.Length > 0)
                        AddLabel(bytes, Encoding.Unicode.GetBytes(item.mName));
                    else if (device != null)
                        AddLabel(bytes, device.GetScreenLabelBytes().ToArray());
                    else
                        AddLabel(bytes, Encoding.Unicode.GetBytes(GetItemName(item.mAdres)));
                    if (device is TTVideoDoorPhone)
                        foreach (KeyValuePair<TTAdres, List<byte>> record in ((TTVideoDoorPhone)device).GetExtraScreenBytes())
                            if (!extraRecords.ContainsKey(record.Key))
                                extraRecords.Add(record.Key, record.Value);
                }
            }
            bytes.AddRange(BitConverter.GetBytes((ushort)extraRecords.Count));
            foreach (List<byte> record in extraRecords.Values)
            {
                if (record.Count > byte.MaxValue)
                    throw new ScreenFileCreateException("Camera record too long on " + tft.Name);
                bytes.Add((byte)record.Count);
                bytes.AddRange(record);
            }
            return bytes;
        }

        /// <summary>
        /// The GUI as IniWriter writes an auto-generated iSGUI: a copy with the pages in order
        /// (room pages by room number, then the regime pages), each named after its room or
        /// regime, and the items of a page ordered by function, central and number, placed one
        /// below the other and named after their device.
        /// </summary>
        public DoipGuiTable GetGuiTableForXml(DoipGuiTable gt)
        {
            DoipGuiTable xmlTable = gt.Copy();
            xmlTable.mPages = xmlTable.mPages.OrderBy(p => p.GetIndex()).ToList();
            foreach (GuiPage page in xmlTable.mPages)
            {
                if (page.GetIndex() >= DoipGuiTable.REGIME_PAGE_BASE)
                    page.mName = GetRegimeName(page.GetIndex() - DoipGuiTable.REGIME_PAGE_BASE);
                else if (page.GetIndex() >= 0)
                    page.mName = GetRoomName(page.GetIndex());
                page.mItems.Sort((a, b) => TTAdres.sortTFT().Compare(a.mFncSet.GetTTAdres(), b.mFncSet.GetTTAdres()));
                int top = 0;
                foreach (GuiButton button in page.mItems)
                {
                    button.Top = top;
                    top += button.Height;
                    TTScreenDevice device = mTabel.GetScreenDevice(button.mFncSet.GetTTAdres());
                    if (device != null)
                        button.ButtonText = device.Name;
                    else if (button.ButtonText.Length == 0)
                        button.ButtonText = GetItemName(button.mFncSet.GetTTAdres());
                }
            }
            return xmlTable;
        }

        private string GetRoomName(int roomNr)
        {
            if (mTabel.rooms.ContainsKey(roomNr))
                return mTabel.rooms[roomNr].Name ?? "";
            return "";
        }

        /// <summary>The regime's name; the choice page (32767) takes the name of the regime function.</summary>
        private string GetRegimeName(int regime)
        {
            if (regime == 32767)
                return new ShortNames().FncShort[FncRegime];
            return mTabel.MakeString(FncRegime, regime, -1);
        }

        private string GetItemName(TTAdres address)
        {
            return mTabel.MakeString(address.mFnc, address.mNr, address.Centrale);
        }

        private static void AddLabel(List<byte> bytes, byte[] label)
        {
            int length = Math.Min(label.Length, MaxLabelBytes);
            bytes.Add((byte)length);
            for (int i = 0; i < length; i++)
                bytes.Add(label[i]);
        }
    }
}
