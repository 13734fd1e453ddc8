using be.cyladex.nbtbase.classes;
using be.cyladex.nbtbase.constants;
using be.cyladex.print.print;
using be.cyladex.resources.Resources;
using System;
using System.Collections.Generic;
using System.Resources;

namespace be.cyladex.nbtfile.doip
{
    /// <summary>
    /// RGB dimmer made of three dimmer functions, one per colour. It writes '1' as its NBT type
    /// (the master RGB dimmer; older files without a type hold only these) and its colour sets
    /// with the NBT types 'r', 'g' and 'b'.
    /// </summary>
    public class TTRGBDimmer : TTRGBDimmerBase
    {
        private TTFncSet mRood;
        private TTFncSet mGroen;
        private TTFncSet mBlauw;

        public override char NbtType
        {
            get { return '1'; }
        }

        public TTRGBDimmer(string name, short nr, byte cen)
            : base(name, nr, cen)
        {
            Rood = new TTFncSet();
            Groen = new TTFncSet();
            Blauw = new TTFncSet();
        }

        /// <summary>
        /// The red dimmer; the setter gives the set the NBT type 'r'.
        /// </summary>
        public TTFncSet Rood
        {
            get { return mRood; }
            set
            {
                mRood = value;
                if (mRood != null)
                    mRood.NbtType = 'r';
            }
        }

        /// <summary>
        /// The green dimmer; the setter gives the set the NBT type 'g'.
        /// </summary>
        public TTFncSet Groen
        {
            get { return mGroen; }
            set
            {
                mGroen = value;
                if (mGroen != null)
                    mGroen.NbtType = 'g';
            }
        }

        /// <summary>
        /// The blue dimmer; the setter gives the set the NBT type 'b'.
        /// </summary>
        public TTFncSet Blauw
        {
            get { return mBlauw; }
            set
            {
                mBlauw = value;
                if (mBlauw != null)
                    mBlauw.NbtType = 'b';
            }
        }

        public override IEnumerable<TTFncSet> GetAllFunctionSets()
        {
            return new List<TTFncSet>() { Rood, Groen, Blauw };
        }

        public override object Clone()
        {
            TTRGBDimmer clone = new TTRGBDimmer(String.Copy(Name), mAdres.mNr, Centrale);
            clone.Room = Room;
            clone.Icon = Icon;
            clone.Rood = Rood.Clone();
            clone.Groen = Groen.Clone();
            clone.Blauw = Blauw.Clone();
            return clone;
        }

        /// <summary>
        /// Only the dimmer moves; its colour sets keep pointing at the dimmers they name.
        /// </summary>
        public override void UpdateCentralUnitAdress(byte centralUnit)
        {
            Centrale = centralUnit;
        }

        /// <summary>
        /// One line: room;icon.
        /// </summary>
        public override string[] GetSerializedNbtOptions()
        {
            return new[] { string.Format("{0};{1}", Room, Icon) };
        }

        /// <summary>
        /// Reads room;icon; missing fields keep their values.
        /// </summary>
        public override void DeserializeNbtOptions(string options)
        {
            var split = options.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
            if (split.Length > 0) Room = int.Parse(split[0]);
            if (split.Length > 1) Icon = int.Parse(split[1]);
        }

        /// <summary>
        /// The name, then one row per colour: the colour, the function's short name and what the
        /// set drives.
        /// </summary>
        public override void Print(PrintElement element, DoipTable tabel, int key, bool extended, int page)
        {
            ShortNames sn = new ShortNames();
            ResourceManager rsmMan = new ResourceManager("be.cyladex.resources.NBTRes.ProSoftRes", typeof(ProsoftNames).Assembly);

            element.AddText(GetDisplayString(true, true, tabel), 4, 1);
            element.AddBlankLine(6);
            PrintColour(element, tabel, sn, rsmMan.GetString("RED"), Rood);
            PrintColour(element, tabel, sn, rsmMan.GetString("GREEN"), Groen);
            PrintColour(element, tabel, sn, rsmMan.GetString("BLUE"), Blauw);
        }

        private static void PrintColour(PrintElement element, DoipTable tabel, ShortNames sn, string colour, TTFncSet set)
        {
            string[] data = new string[3];
            data[0] = colour;
            data[1] = sn.FncShort[set.mFnc];
            data[2] = tabel.GetDisplayString(set);
            element.AddText(data, new[] { 10, 100, 140 }, 3);
        }
    }
}
