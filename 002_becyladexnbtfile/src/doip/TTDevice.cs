using System;
using System.Collections.Generic;
using System.Linq;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtbase.constants;
using be.cyladex.nbtbase.interfaces;

namespace be.cyladex.nbtfile.doip
{
    /// <summary>
    /// A device of the installation, known by its address central unit - function - number. The
    /// tables key it by that address; subclasses add what the device does.
    /// </summary>
    public abstract class TTDevice : ICloneable, IOledDevice
    {
        public TTAdres mAdres;
        private string mName;

        public TTDevice(string name, TTAdres adr)
        {
            mName = name;
            mAdres = adr;
        }

        public virtual string Name
        {
            get { return mName; }
            set { mName = value; }
        }

        public byte Centrale
        {
            get { return mAdres.Centrale; }
            set { mAdres.Centrale = value; }
        }

        public byte Fnc
        {
            get { return mAdres.mFnc; }
        }

        public short Load
        {
            get { return mAdres.mNr; }
            set { mAdres.mNr = value; }
        }

        public abstract object Clone();

        /// <summary>
        /// A clone of this device under another number, e.g. a copied function that gets the next
        /// free number of its central unit.
        /// </summary>
        public TTDevice CreateCopy(short nr)
        {
            TTDevice copy = (TTDevice)Clone();
            copy.Load = nr;
            return copy;
        }

        /// <summary>
        /// The function sets this device points to; a device without any gives an empty list.
        /// </summary>
        public virtual IEnumerable<TTFncSet> GetAllFunctionSets()
        {
            return new List<TTFncSet>();
        }

        /// <summary>
        /// True when one of the function sets points to central unit cen, function fnc and load
        /// ld; cen -1 matches any central unit (TTFncSet.AddresEquals).
        /// </summary>
        public bool SearchDeviceInFunctionSets(int cen, int fnc, int ld)
        {
            return GetAllFunctionSets().Any(fs => fs != null && fs.AddresEquals(cen, fnc, ld));
        }

        /// <summary>
        /// Function short name and number (with the central unit's letter when the table has more
        /// than one central unit), then the name.
        /// </summary>
        internal virtual string GetDisplayString(bool addFunction, bool addNumber, DoipTable tabel)
        {
            string str = GetDisplayStringStart(addFunction, addNumber, tabel);
            str += Name;
            return str.TrimEnd(new char[0]);
        }

        /// <summary>
        /// The part before the name, each piece followed by a space: "DIM 12 " or, with more than
        /// one central unit, "DIM B 12 ". Empty when neither the function nor the number is asked.
        /// </summary>
        protected string GetDisplayStringStart(bool addFunction, bool addNumber, DoipTable tabel)
        {
            string str = "";
            if (addFunction)
                str += new ShortNames().FncShort[Fnc] + " ";
            if (addNumber)
            {
                string centralUnitName = CentralUnit.GetCentralUnitName(Centrale);
                if (tabel.Centrales.Count > 1 && centralUnitName != "")
                    str += centralUnitName + " ";
                str += Load + " ";
            }
            return str;
        }

        public virtual SortItem GetSortItem(int key, int cen)
        {
            return new SortItem(mAdres.mFnc, mAdres.mNr, cen);
        }

        /// <summary>
        /// Whether two coupled OLED buttons can drive this device with the given action; devices
        /// that support it override this.
        /// </summary>
        public virtual bool CanUseCoupledOledButtons(Actions act, bool shortFunction)
        {
            return false;
        }

        /// <summary>
        /// Name of the arrow an OLED button shows for the action; a device without arrows gives
        /// "" (no arrow).
        /// </summary>
        public virtual string GetArrow(Actions action)
        {
            return "";
        }

        /// <summary>
        /// Whether the device can be shown on a screen; screen devices override this.
        /// </summary>
        public virtual bool IsScreenAble()
        {
            return false;
        }

        /// <summary>
        /// Whether the device belongs to exactly one room; screen devices override this.
        /// </summary>
        public virtual bool IsSingleRoomDevice()
        {
            return false;
        }

        /// <summary>
        /// One print row for a function set: the level, the function's short name and the device
        /// it points to; a delay above 0 seconds adds the delay as "0h 1m 30s".
        /// </summary>
        public List<string> GetFunctionSetPrintTexts(TTFncSet functionSet, DoipTable tabel, int delay)
        {
            List<string> texts = new List<string>
            {
                functionSet.Lvl.ToString(),
                new ShortNames().FncShort[functionSet.mFnc],
                tabel.MakeString(functionSet.mFnc, functionSet.Load, functionSet.mCentrale)
            };
            if (delay > 0)
                texts.Add((delay / 3600) + "h " + (delay % 3600 / 60) + "m " + (delay % 60) + "s");
            return texts;
        }
    }
}
