/*
 * Models a dim group at function code 13 on central unit 0. It holds the function sets of its
 * dimmers and a set of sub-groups keyed by number. Clone gives the copy its own lists but fills
 * them with the same function set and sub-group objects. The display string adds room and icon
 * names in an order set by the global sort order, then the name. It adds a dimmable label when
 * both function and number are requested.
 */
using System;
using System.Collections.Generic;
using System.Resources;
using System.Reflection;

using be.cyladex.resources.Resources;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtbase.constants;
using be.cyladex.nbtfile.classes;
using be.cyladex.nbtfile.exceptions;
using be.cyladex.nbtfile.interfaces;
using be.cyladex.print.print;

namespace be.cyladex.nbtfile.doip
{
    public class TTDimGroup : TTScreenDevice, ICloneable, IPrintable
    {
        private List<TTFncSet> mDimmers;
        private SortedList<int, TTDimGroup> mSubDimGroups;

        public int RequiredPages
        {
            get { return 1; }
        }

        public override int Icon
        {
            get
            {
                return base.Icon;
            }
            set
            {
                base.Icon = value;
            }
        }

        public TTDimGroup(string name, short nr, int room, int icon): base(name, new TTAdres(0, 13, nr), room, icon)
        {
            mDimmers = new List<TTFncSet>();
            mSubDimGroups = new SortedList<int, TTDimGroup>();
        }

        public List<TTFncSet> Dimmers
        {
            get { return mDimmers; }
            set { mDimmers = value; }
        }

        public SortedList<int, TTDimGroup> SubDimGroups
        {
            get { return mSubDimGroups; }
            set { mSubDimGroups = value; }
        }

        public override object Clone()
        {
            TTDimGroup clone = new TTDimGroup(String.Copy(Name), mAdres.mNr, Room, Icon);
            clone.mDimmers = new List<TTFncSet>();
            foreach (TTFncSet set in mDimmers)
                clone.mDimmers.Add(set);
            clone.mSubDimGroups = new SortedList<int, TTDimGroup>();
            foreach (KeyValuePair<int, TTDimGroup> kvp in mSubDimGroups)
                clone.mSubDimGroups.Add(kvp.Key, kvp.Value);
            return clone;
        }

        internal override string GetDisplayString(bool addfunction, bool addNumber, DoipTable tabel)
        {
            string str = GetDisplayStringStart(addfunction, addNumber, tabel);
            try
            {
                // Sort order 2 puts the icon name before the room name; every other value puts the
                // room first.
                if (ClsGlb.sortorder == 2)
                {
                    str += tabel.GetIconDisplayName(Icon, false);
                    str += tabel.GetRoomDisplayName(Room, false);
                }
                else
                {
                    str += tabel.GetRoomDisplayName(Room, false);
                    str += tabel.GetIconDisplayName(Icon, false);
                }
            }
            catch (IconRoomNotNeededException) { }
            str += Name;
            ResourceManager rsmMan = new ResourceManager("be.cyladex.resources.NBTRes.ProSoftRes", typeof(ProsoftNames).Assembly);
            if (addfunction && addNumber)
                str = str + " (" + rsmMan.GetString("DIMMABLE") + ")";
            // An empty array makes TrimEnd strip trailing white-space.
            return str.TrimEnd(new char[0]);
        }

        public void Print(PrintElement element, DoipTable tabel, int key, bool extended, int page)
        {

        }
    }
}
