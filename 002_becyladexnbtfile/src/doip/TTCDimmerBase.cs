/*
 * Abstract base for dimmers whose address uses function code 220. Subclasses supply the NBT type,
 * option serialization, function sets, Kelvin range and printing. This class fixes the address,
 * the hash key, the sort key and the daylight-curve flag. GetHashCode and GenerateLookUpKey pack
 * central unit, function and load the same way, so a key built from a central unit and a load
 * matches a dimmer built with that central unit and number.
 */
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtbase.constants;
using be.cyladex.nbtfile.interfaces;
using be.cyladex.print.print;
using System;
using System.Collections.Generic;

namespace be.cyladex.nbtfile.doip
{
    public abstract class TTCDimmerBase : TTScreenDevice, ICloneable, IPrintable, INbtOptionsSerializable
    {
        public abstract char NbtType { get; }
        public abstract override object Clone();
        public abstract void DeserializeNbtOptions(string options);
        public abstract override IEnumerable<TTFncSet> GetAllFunctionSets();
        public abstract object GetOptions();
        public abstract string[] GetSerializedNbtOptions();
        public abstract void SetOptions(object optionsWrapper);
        public abstract short GetWarmWhiteKelvin();
        public abstract short GetColdWhiteKelvin();
        public abstract void Print(PrintElement element, DoipTable tabel, int key, bool extended, int page);

        public int RequiredPages {
            get { return 1; }
        }

        private bool _isDefaultUsedForDayLightCurve;

        /// <summary>
        /// Raises a change notification only when the value really changes; assigning the current
        /// value again does nothing.
        /// </summary>
        public bool IsDefaultUsedForDayLightCurve {
            get { return _isDefaultUsedForDayLightCurve; }
            set {
                if (_isDefaultUsedForDayLightCurve == value)
                    return;
                _isDefaultUsedForDayLightCurve = value;
                OnPropertyChanged("IsDefaultUsedForDayLightCurve");
            }
        }

        public TTCDimmerBase(byte cen, short nr, int room, int icon, string name):
          base(name, new TTAdres(cen, 220, nr), room, icon)
        {
        }

        public TTCDimmerBase(string name, short nr, byte cen)
          : base(name, new TTAdres(cen, 220, nr), 0, 0)
        {
        }

        public TTCDimmerBase(string name, short nr, byte cen, byte fnc, byte loadNr, byte loadCnt)
          : base(name, new TTAdres(cen, 220, nr), 0, 0)
        {
        }

        /// <summary>
        /// The central unit goes in the top byte, the function in the next byte and the load in the
        /// low 16 bits; a load wider than 16 bits would overlap the function bits.
        /// </summary>
        public override int GetHashCode()
        {
            return this.Centrale << 24 | this.Fnc << 16 | this.Load;
        }

        /// <summary>
        /// Worked example: central unit 1 and load 5 give 16777216 | 14417920 | 5 = 31195141.
        /// </summary>
        public static int GenerateLookUpKey(byte centralUnit, int load)
        {
            return centralUnit << 24 | 220 << 16 | load;
        }

        public override SortItem GetSortItem(int key, int cen)
        {
            return new SortItem((int)this.mAdres.mFnc, (int)this.mAdres.mNr, this.Room, this.Icon, cen);
        }

        /// <summary>
        /// Allowed for every action, whatever the shortFunction flag.
        /// </summary>
        public override bool CanUseCoupledOledButtons(Actions act, bool shortFunction)
        {
            return true;
        }
    }
}
