using System;

namespace be.cyladex.nbtbase.classes
{
    /// <summary>
    /// Function set of the older project formats: function, load, level, option and central unit
    /// as plain numbers, as the raw VB layout (5 words: function, load direct, load, level,
    /// option) and the BinaryFormatter tables ("NBTTABLE.FncSet") store it. GConvertor turns it
    /// into a TTFncSet and back.
    /// </summary>
    [Serializable]
    public class FncSet
    {
        private int mFnc;
        private int mLd;
        // the second load word of the VB layout ("load direct"), kept as read
        private int mLdDirect;
        private float mLvl;
        private int mOpt;
        public int mCen;

        /// <summary>
        /// Empty set: function 0, load 0, level 0, option 0, central unit 0.
        /// </summary>
        public FncSet()
        {
        }

        public FncSet(int fnc, int ld, int cen)
        {
            mFnc = fnc;
            mLd = ld;
            mCen = cen;
        }

        /// <summary>
        /// Set without option (clock lines of the old clock files).
        /// </summary>
        public FncSet(int fnc, int ld, int ldDirect, float lvl, int cen)
            : this(fnc, ld, ldDirect, lvl, 0, cen)
        {
        }

        public FncSet(int fnc, int ld, int ldDirect, float lvl, int opt, int cen)
        {
            mFnc = fnc;
            mLd = ld;
            mLdDirect = ldDirect;
            mLvl = lvl;
            mOpt = opt;
            mCen = cen;
        }

        public int GetFnc()
        {
            return mFnc;
        }

        public void SetFnc(int fnc)
        {
            mFnc = fnc;
        }

        public int GetLd()
        {
            return mLd;
        }

        public void SetLd(int ld)
        {
            mLd = ld;
        }

        /// <summary>
        /// The level; sensor values are kept as their decoded value (degrees, lux), hence float.
        /// </summary>
        public float GetLvl()
        {
            return mLvl;
        }

        public void SetLvl(float lvl)
        {
            mLvl = lvl;
        }

        public int GetOpt()
        {
            return mOpt;
        }

        public void SetOpt(int opt)
        {
            mOpt = opt;
        }
    }
}
