/*
 * Models a tunable-white dimmer on one DALI function set tagged 't'. Its Kelvin range reports the
 * minimum as warm white and the maximum as cold white. The options class lets SetOptions change
 * only the bounds it has values for. Room, icon, both bounds and the daylight-curve flag travel
 * together as one semicolon-separated NBT option string. Clone copies the function set, both
 * bounds and the flag.
 */
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtbase.constants;
using be.cyladex.nbtfile.classes;
using be.cyladex.print.print;
using be.cyladex.resources.Resources;
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Resources;

namespace be.cyladex.nbtfile.doip
{
    /// <summary>
    /// Both bounds are nullable so a caller can pass just one; a null bound leaves the dimmer's
    /// value untouched.
    /// </summary>
    public class TTDaliTcDimmerOptions
    {
        public Nullable<Int16> MinimumKelvin { get; set; }
        public Nullable<Int16> MaximumKelvin { get; set; }
    }

    public class TTDaliTcDimmer : TTCDimmerBase
    {
        public override char NbtType
        {
            get { return '1'; }
        }

        public TTFncSet DaliDimmer
        {
            get { return this._daliDimmer; }
            // Assigning re-tags the set 't' so it is written as this device's set; null is stored
            // without tagging.
            set
            {
                this._daliDimmer = value;
                if (this._daliDimmer != null)
                    this._daliDimmer.NbtType = 't';
            }
        }

        public Int16 MinimumKelvin { get; set; }
        public Int16 MaximumKelvin { get; set; }

        private TTFncSet _daliDimmer = new TTFncSet(2, -1, 1, 2, 100) { NbtType = 't' };

        public TTDaliTcDimmer(byte cen, short nr, int room, int icon, string name)
            : base(cen, nr, room, icon, name)
        {
            this._daliDimmer.mCentrale = cen;
        }

        public TTDaliTcDimmer(string name, short nr, byte cen)
            : base(name, nr, cen)
        {
            this._daliDimmer.mCentrale = cen;
        }

        public TTDaliTcDimmer(string name, short nr, byte cen, byte fnc, byte loadNr, byte loadCnt)
            : base(name, nr, cen, fnc, loadNr, loadCnt)
        {
            this._daliDimmer.mCentrale = cen;
            this.DaliDimmer = new TTFncSet(fnc, loadNr, loadCnt) { NbtType = 't' };
        }

        public override object Clone()
        {
            var daliTcDimmer = new TTDaliTcDimmer(this.Centrale, mAdres.mNr, Room, Icon, String.Copy(Name));
            // Going through the setter applies the 't' tag to the cloned set again.
            daliTcDimmer.DaliDimmer = this.DaliDimmer.Clone();
            daliTcDimmer.MinimumKelvin = this.MinimumKelvin;
            daliTcDimmer.MaximumKelvin = this.MaximumKelvin;
            daliTcDimmer.IsDefaultUsedForDayLightCurve = IsDefaultUsedForDayLightCurve;
            return daliTcDimmer;
        }

        public override void DeserializeNbtOptions(String options)
        {
            var split = options.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
            if (split.Length > 0) this.Room = int.Parse(split[0]);
            if (split.Length > 1) this.Icon = int.Parse(split[1]);
            // Fields are read only when present. "3;7;2700;6500;True" sets all five, while "3;7"
            // leaves the Kelvin bounds and the flag as they were. A value outside the Int16 range,
            // a non-number, or a flag other than True or False makes parsing throw.
            if (split.Length > 2) this.MinimumKelvin = Int16.Parse(split[2]);
            if (split.Length > 3) this.MaximumKelvin = Int16.Parse(split[3]);
            if (split.Length > 4) this.IsDefaultUsedForDayLightCurve = Boolean.Parse(split[4]);
        }

        public override IEnumerable<TTFncSet> GetAllFunctionSets()
        {
            return new List<TTFncSet>() { DaliDimmer };
        }

        public override object GetOptions()
        {
            // Only the two Kelvin bounds are wrapped; room, icon and the daylight-curve flag are
            // not.
            return new TTDaliTcDimmerOptions() {MinimumKelvin = this.MinimumKelvin, MaximumKelvin = this.MaximumKelvin};
        }


        public override short GetWarmWhiteKelvin()
        {
            return this.MinimumKelvin;
        }

        public override short GetColdWhiteKelvin()
        {
            return this.MaximumKelvin;
        }

        /// <summary>
        /// Anything that is not a TTDaliTcDimmerOptions, including null, is ignored without error.
        /// </summary>
        public override void SetOptions(object optionsWrapper)
        {
            var options = optionsWrapper as TTDaliTcDimmerOptions;
            if (options == null)
                return;

            if (options.MinimumKelvin.HasValue)
                this.MinimumKelvin = options.MinimumKelvin.Value;

            if (options.MaximumKelvin.HasValue)
                this.MaximumKelvin = options.MaximumKelvin.Value;
        }

        public override string[] GetSerializedNbtOptions()
        {
            return new string[]
            {
                string.Format("{0};{1};{2};{3};{4}", this.Room, this.Icon, this.MinimumKelvin, this.MaximumKelvin, IsDefaultUsedForDayLightCurve)
            };
        }

        public override void Print(PrintElement element, DoipTable tabel, int key, bool extended, int page)
        {
            ShortNames sn = new ShortNames();
            ResourceManager rsmMan = new ResourceManager("be.cyladex.resources.NBTRes.ProSoftRes", typeof(ProsoftNames).Assembly);

            string tcString = this.GetDisplayString(true, true, tabel);
            element.AddText(tcString, 4, 1);
            element.AddBlankLine(6);
            string[] data = new string[3];
            data[0] = rsmMan.GetString("TC");
            data[1] = sn.FncShort[this.DaliDimmer.mFnc];
            data[2] = tabel.GetDisplayString(this.DaliDimmer.mCentrale, this.DaliDimmer.mFnc, this.DaliDimmer.Load);
            element.AddText(data, new[] { 10, 100, 140 }, 3);
        }
    }
}
