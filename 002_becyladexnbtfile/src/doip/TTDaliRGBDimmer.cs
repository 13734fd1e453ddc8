/*
 * Models an RGB dimmer driven through one DALI function set, addressed with the RGB base's
 * function code and NBT type '2'. The function set carries the tag 'd', whether it is the default
 * set, one assigned through DaliDimmer or the one made by Clone. Room and icon travel as the
 * option string "room;icon". UpdateCentralUnitAdress keeps the device and its function set on the
 * same central unit.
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
    public class TTDaliRGBDimmer : TTRGBDimmerBase
    {
        public override char NbtType
        {
            get { return '2'; }
        }

        public TTFncSet DaliDimmer
        {
            get { return _daliDimmer; }
            // Assigning a set re-tags it 'd', so a set built or cloned elsewhere is written with
            // this device's tag. Null is stored without tagging.
            set
            {
                _daliDimmer = value;
                if (_daliDimmer != null)
                    _daliDimmer.NbtType = 'd';
            }
        }

        private TTFncSet _daliDimmer = new TTFncSet(2, -1, 1, 2, 100) { NbtType = 'd' };

        public TTDaliRGBDimmer(byte cen, short nr, int room, int icon, string name)
            : base(cen, nr, room, icon, name)
        {
            // Binds the default function set to the device's own central unit.
            _daliDimmer.mCentrale = cen;
        }

        public TTDaliRGBDimmer(string name, short nr, byte cen)
            : base(name, nr, cen)
        {
            _daliDimmer.mCentrale = cen;
        }

        public TTDaliRGBDimmer(string name, short nr, byte cen, byte fnc, byte loadNr, byte loadCnt)
            : base(name, nr, cen)
        {
            _daliDimmer.mCentrale = cen;
            _daliDimmer = new TTFncSet(fnc, loadNr, loadCnt) { NbtType = 'd' };
        }

        public override object Clone()
        {
            var daliRGBDimmer = new TTDaliRGBDimmer(Centrale, mAdres.mNr, Room, Icon, String.Copy(Name));
            // The clone goes through the DaliDimmer setter, which applies the 'd' tag again.
            daliRGBDimmer.DaliDimmer = DaliDimmer.Clone();
            return daliRGBDimmer;
        }

        public override void DeserializeNbtOptions(String options)
        {
            var split = options.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
            // Fields are optional from the end. "3;7" sets room 3 and icon 7, "3" sets only the
            // room, and an empty string changes nothing. A non-numeric field makes int.Parse
            // throw.
            if (split.Length > 0) this.Room = int.Parse(split[0]);
            if (split.Length > 1) this.Icon = int.Parse(split[1]);
        }

        public override IEnumerable<TTFncSet> GetAllFunctionSets()
        {
            return new List<TTFncSet>() { DaliDimmer };
        }

        public override string[] GetSerializedNbtOptions()
        {
            return new[]
            {
                string.Format("{0};{1}", this.Room,this.Icon)
            };
        }

        public override void UpdateCentralUnitAdress(byte centralUnit)
        {
            this.Centrale = centralUnit;
            this.DaliDimmer.mCentrale = centralUnit;
        }

        public override bool CanUseCoupledOledButtons(Actions act, bool shortFunction)
        {
            return true;
        }

        /// <summary>
        /// Adds the display string and a blank line, then one row with the RGB label, the function
        /// short name and the target's display string at positions 10, 100 and 140.
        /// </summary>
        public override void Print(PrintElement element, DoipTable tabel, int key, bool extended, int page)
        {
            ShortNames sn = new ShortNames();
            ResourceManager rsmMan = new ResourceManager("be.cyladex.resources.NBTRes.ProSoftRes", typeof(ProsoftNames).Assembly);

            string rgbString = this.GetDisplayString(true, true, tabel);
            element.AddText(rgbString, 4, 1);
            element.AddBlankLine(6);
            string[] data = new string[3];
            data[0] = rsmMan.GetString("RGB");
            data[1] = sn.FncShort[this.DaliDimmer.mFnc];
            data[2] = tabel.GetDisplayString(this.DaliDimmer.mCentrale, this.DaliDimmer.mFnc, this.DaliDimmer.Load);
            element.AddText(data, new[] { 10, 100, 140 }, 3);
        }
    }
}
