/*
 * Holds the checked and driven function sets and the two settings of a process function; Clone
 * rebuilds one with the same name and number, then copies both sets and both settings.
 */
using System;
using System.Collections.Generic;
using be.cyladex.nbtbase.classes;

namespace be.cyladex.nbtfile.doip
{
    /// <summary>
    /// Process function (function 3): it checks one function set (tag 'c') and drives another
    /// (tag 'o'), with two settings written on its option line "o;setting 0;setting 1".
    /// </summary>
    public class TTProcesFnc : TTDevice
    {
        private const byte PROCES_FUNCTION = 3;
        private const int SETTING_COUNT = 2;

        public TTFncSet mChk;
        public TTFncSet mOutp;

        /// <summary>
        /// GetSetting and SetSetting index this array; only 0 and 1 are valid, and any other index
        /// throws IndexOutOfRangeException.
        /// </summary>
        private int[] mSettings = new int[SETTING_COUNT];

        /// <summary>
        /// The address always uses central unit 0 and function 3, and nr becomes the load.
        /// </summary>
        public TTProcesFnc(string name, short nr)
            : base(name, new TTAdres(0, PROCES_FUNCTION, nr))
        {
            mChk = new TTFncSet();
            mOutp = new TTFncSet();
        }

        public int GetSetting(int index)
        {
            return mSettings[index];
        }

        public void SetSetting(int index, int value)
        {
            mSettings[index] = value;
        }

        public override IEnumerable<TTFncSet> GetAllFunctionSets()
        {
            // Builds a new list on each call, with the checked set first.
            return new List<TTFncSet>() { mChk, mOutp };
        }

        public override object Clone()
        {
            TTProcesFnc clone = new TTProcesFnc(String.Copy(Name), Load);
            clone.mChk = mChk.Clone();
            clone.mOutp = mOutp.Clone();
            // The clone's constructor gave it its own array, so the values are copied one by one
            // instead of sharing this array.
            for (int i = 0; i < SETTING_COUNT; i++)
                clone.mSettings[i] = mSettings[i];
            return clone;
        }
    }
}
