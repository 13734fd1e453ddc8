using be.cyladex.nbtbase.classes;
using be.cyladex.print.print;
using be.cyladex.resources.Resources;
using System;
using System.Collections.Generic;
using System.Resources;

namespace be.cyladex.nbtfile.doip
{
    /// <summary>
    /// Tunable white function made of two dimmer functions: one driving the warm white lamps, one
    /// the cold white lamps, each with its colour temperature in Kelvin. It writes '2' as its NBT
    /// type and its sets with the NBT types 'w' and 'c'.
    /// </summary>
    public class TTBasicTcDimmer : TTCDimmerBase
    {
        private TTFncSet mWarmWhite;
        private TTFncSet mColdWhite;

        public override char NbtType
        {
            get { return '2'; }
        }

        public short KelvinWarmWhite { get; set; }
        public short KelvinColdWhite { get; set; }

        public TTBasicTcDimmer(string name, short nr, byte cen)
            : base(name, nr, cen)
        {
            WarmWhite = new TTFncSet();
            ColdWhite = new TTFncSet();
        }

        /// <summary>
        /// The dimmer of the warm white lamps; the setter gives the set the NBT type 'w'.
        /// </summary>
        public TTFncSet WarmWhite
        {
            get { return mWarmWhite; }
            set
            {
                mWarmWhite = value;
                if (mWarmWhite != null)
                    mWarmWhite.NbtType = 'w';
            }
        }

        /// <summary>
        /// The dimmer of the cold white lamps; the setter gives the set the NBT type 'c'.
        /// </summary>
        public TTFncSet ColdWhite
        {
            get { return mColdWhite; }
            set
            {
                mColdWhite = value;
                if (mColdWhite != null)
                    mColdWhite.NbtType = 'c';
            }
        }

        public override IEnumerable<TTFncSet> GetAllFunctionSets()
        {
            return new List<TTFncSet>() { WarmWhite, ColdWhite };
        }

        public override short GetWarmWhiteKelvin()
        {
            return KelvinWarmWhite;
        }

        public override short GetColdWhiteKelvin()
        {
            return KelvinColdWhite;
        }

        /// <summary>
        /// The Kelvin range as for the DALI tunable white dimmer: warm white is the minimum, cold
        /// white the maximum.
        /// </summary>
        public override object GetOptions()
        {
            return new TTDaliTcDimmerOptions() { MinimumKelvin = KelvinWarmWhite, MaximumKelvin = KelvinColdWhite };
        }

        /// <summary>
        /// Input of another type is ignored, and each null field keeps its current value.
        /// </summary>
        public override void SetOptions(object optionsWrapper)
        {
            var options = optionsWrapper as TTDaliTcDimmerOptions;
            if (options == null)
                return;
            if (options.MinimumKelvin.HasValue)
                KelvinWarmWhite = options.MinimumKelvin.Value;
            if (options.MaximumKelvin.HasValue)
                KelvinColdWhite = options.MaximumKelvin.Value;
        }

        public override object Clone()
        {
            TTBasicTcDimmer clone = new TTBasicTcDimmer(String.Copy(Name), mAdres.mNr, Centrale);
            clone.Room = Room;
            clone.Icon = Icon;
            clone.KelvinWarmWhite = KelvinWarmWhite;
            clone.KelvinColdWhite = KelvinColdWhite;
            clone.WarmWhite = WarmWhite.Clone();
            clone.ColdWhite = ColdWhite.Clone();
            clone.IsDefaultUsedForDayLightCurve = IsDefaultUsedForDayLightCurve;
            return clone;
        }

        /// <summary>
        /// One line: room;icon;warm white Kelvin;cold white Kelvin;daylight curve flag, e.g.
        /// "3;7;2700;8000;False".
        /// </summary>
        public override string[] GetSerializedNbtOptions()
        {
            return new[]
            {
                string.Format("{0};{1};{2};{3};{4}", Room, Icon, KelvinWarmWhite, KelvinColdWhite, IsDefaultUsedForDayLightCurve)
            };
        }

        /// <summary>
        /// Reads the fields in the order GetSerializedNbtOptions writes them; missing fields keep
        /// their values.
        /// </summary>
        public override void DeserializeNbtOptions(string options)
        {
            var split = options.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
            if (split.Length > 0) Room = int.Parse(split[0]);
            if (split.Length > 1) Icon = int.Parse(split[1]);
            if (split.Length > 2) KelvinWarmWhite = short.Parse(split[2]);
            if (split.Length > 3) KelvinColdWhite = short.Parse(split[3]);
            if (split.Length > 4) IsDefaultUsedForDayLightCurve = bool.Parse(split[4]);
        }

        /// <summary>
        /// The name, then one row per white: its colour temperature, the function's short name
        /// and what the set drives.
        /// </summary>
        public override void Print(PrintElement element, DoipTable tabel, int key, bool extended, int page)
        {
            ShortNames sn = new ShortNames();
            ResourceManager rsmMan = new ResourceManager("be.cyladex.resources.NBTRes.ProSoftRes", typeof(ProsoftNames).Assembly);

            element.AddText(GetDisplayString(true, true, tabel), 4, 1);
            element.AddBlankLine(6);
            PrintWhite(element, tabel, sn, rsmMan.GetString("TC") + " " + KelvinWarmWhite + " K", WarmWhite);
            PrintWhite(element, tabel, sn, rsmMan.GetString("TC") + " " + KelvinColdWhite + " K", ColdWhite);
        }

        private static void PrintWhite(PrintElement element, DoipTable tabel, ShortNames sn, string label, TTFncSet set)
        {
            string[] data = new string[3];
            data[0] = label;
            data[1] = sn.FncShort[set.mFnc];
            data[2] = tabel.GetDisplayString(set);
            element.AddText(data, new[] { 10, 100, 140 }, 3);
        }
    }
}
