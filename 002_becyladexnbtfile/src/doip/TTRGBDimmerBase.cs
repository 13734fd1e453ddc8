/*
 * Abstract base for RGB dimmers at function code 217. It gives them their address, hash key and
 * sort key. Subclasses supply the NBT type, option serialization, printing and central unit
 * updates.
 */
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtbase.constants;
using be.cyladex.nbtfile.interfaces;
using be.cyladex.print.print;
using System;

namespace be.cyladex.nbtfile.doip {
    public abstract class TTRGBDimmerBase :
      TTScreenDevice, ICloneable, IPrintable, INbtOptionsSerializable {
        public abstract char NbtType { get; }

        public abstract void Print(PrintElement element, DoipTable tabel, int key, bool Extended, int pageNumber);

        public int RequiredPages {
            get { return 1; }
        }
        /// <summary>
        /// This protected constructor takes room and icon; the public one starts both at 0.
        /// </summary>
        protected TTRGBDimmerBase(byte cen, short nr, int room, int icon, string name):
          base(name, new TTAdres(cen, 217, nr), room, icon)
        {
        }

        public TTRGBDimmerBase(string name, short nr, byte cen)
          : base(name, new TTAdres(cen, 217, nr), 0, 0)
        {
        }

        public abstract void UpdateCentralUnitAdress(byte centralUnit);

        public abstract string[] GetSerializedNbtOptions();

        public abstract void DeserializeNbtOptions(string options);

        public override int GetHashCode()
        {
            return this.Centrale << 24 | this.Fnc << 16 | this.Load;
        }

        /// <summary>
        /// Packs the same way as GetHashCode: central unit 1 and load 5 give 16777216 | 14221312 |
        /// 5 = 30998533.
        /// </summary>
        public static int GenerateLookUpKey(byte centralUnit, int load)
        {
            return centralUnit << 24 | 217 << 16 | load;
        }

        public override SortItem GetSortItem(int key, int cen) {
            return new SortItem(mAdres.mFnc, mAdres.mNr, Room, Icon, cen);
        }
    }
}
