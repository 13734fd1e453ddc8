/*
 * Holds a function code, ld, room, icon, cen and a display name, and ToString returns that name.
 * After construction, only ld and a still-blank name can be changed.
 */
using System;

namespace be.cyladex.nbtbase.classes
{
    public class SortItem
    {
        private int mFnc;
        private int mLd;
        private int mRoom;
        private int mIcon;
        public int mCen;
		private String mName;

        /// <summary>
        /// The arguments are reordered on the way to the private constructor, where cen comes
        /// third; the name starts out empty.
        /// </summary>
        public SortItem(int fnc, int ld, int room, int icon, int cen)
            : this(fnc, ld, cen, "", room, icon)
        {
            
        }

        public SortItem(int fnc, int ld, int cen)
            : this(fnc, ld, cen, "", 0, 0)
        {

        }

        public SortItem(int fnc, int ld, String name, int cen)
            :this(fnc,ld,cen,name,0,0)
        {}

        SortItem(int fnc, int ld, int cen, String name, int room, int icon)
        {
            mFnc = fnc;
            mLd = ld;
            mRoom = room;
            mIcon = icon;
            mName = name;
            mCen = cen;
        }

        public int GetFnc()
        {
            return mFnc;
        }

        public int GetLd()
        {
            return mLd;
        }

        public int GetRoom()
        {
            return mRoom;
        }

        public int GetIcon()
        {
            return mIcon;
        }

        public override string ToString()
        {
            return mName;
        }

        /// <summary>
        /// Sets the name only while it is null or whitespace, so a name given to a constructor wins
        /// over later calls.
        /// </summary>
        public void SetNaam(String n)
        {
            if (mName == null || mName.Trim().Equals(""))
                mName = n;
        }

        public void SetLd(int ld)
        {
            mLd = ld;
        }
    }
}
