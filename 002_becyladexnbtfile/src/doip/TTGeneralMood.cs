using System;
using System.Collections.Generic;
using be.cyladex.nbtbase.classes;

namespace be.cyladex.nbtfile.doip
{
    /// <summary>
    /// General mood (function 10) of a central unit: a level for any relay and dimmer of the
    /// central units, by central unit and load, plus five other function sets. Outputs without a
    /// level are not used. On the project file the levels are written as relay ('r') and dimmer
    /// ('d') sets, the others as plain sets.
    /// </summary>
    public class TTGeneralMood : TTScreenDevice
    {
        private const byte GENERAL_MOOD_FUNCTION = 10;
        private const int EXTRA_FUNCTION_COUNT = 5;

        /// <summary>
        /// Levels of a relay or dimmer in a general mood.
        /// </summary>
        public enum Levels
        {
            /// <summary>The mood leaves the output as it is.</summary>
            NotUsed = 255,
        }

        /// <summary>
        /// Relay levels by central unit, then by relay number. Its keys are the central units the
        /// mood has levels on.
        /// </summary>
        public SortedList<int, SortedList<int, byte>> mRlvl = new SortedList<int, SortedList<int, byte>>();

        /// <summary>
        /// Dimmer levels by central unit, then by dimmer number.
        /// </summary>
        public SortedList<int, SortedList<int, byte>> mDlvl = new SortedList<int, SortedList<int, byte>>();

        private TTFncSet[] mExtFncs = new TTFncSet[EXTRA_FUNCTION_COUNT];
        private bool mGlobal;

        /// <summary>
        /// global is written after the central unit on the mood's project file line.
        /// </summary>
        public TTGeneralMood(string name, byte cen, short nr, bool global)
            : base(name, new TTAdres(cen, GENERAL_MOOD_FUNCTION, nr), 0, 0)
        {
            mGlobal = global;
            for (int i = 0; i < EXTRA_FUNCTION_COUNT; i++)
                mExtFncs[i] = new TTFncSet();
        }

        public bool GetGlobal()
        {
            return mGlobal;
        }

        public void SetRlvl(short load, byte lvl, byte cen)
        {
            SetLevel(mRlvl, load, lvl, cen);
        }

        /// <summary>
        /// The central unit also gets an entry in mRlvl, whose keys name the central units of the
        /// mood.
        /// </summary>
        public void SetDlvl(short load, byte lvl, byte cen)
        {
            SetLevel(mDlvl, load, lvl, cen);
            if (!mRlvl.ContainsKey(cen))
                mRlvl.Add(cen, new SortedList<int, byte>());
        }

        /// <summary>
        /// The level of the relay, or Levels.NotUsed.
        /// </summary>
        public int GetRlvl(int load, int cen)
        {
            return GetLevel(mRlvl, load, cen);
        }

        /// <summary>
        /// The level of the dimmer, or Levels.NotUsed.
        /// </summary>
        public int GetDlvl(int load, int cen)
        {
            return GetLevel(mDlvl, load, cen);
        }

        public TTFncSet GetExtFncs(int index)
        {
            return mExtFncs[index];
        }

        public void SetExtFncs(int index, TTFncSet fncSet)
        {
            mExtFncs[index] = fncSet;
        }

        /// <summary>
        /// Setting an output to NotUsed removes its level.
        /// </summary>
        private static void SetLevel(SortedList<int, SortedList<int, byte>> levels, short load, byte lvl, byte cen)
        {
            SortedList<int, byte> centralLevels;
            if (!levels.TryGetValue(cen, out centralLevels))
            {
                centralLevels = new SortedList<int, byte>();
                levels.Add(cen, centralLevels);
            }
            if (lvl == (byte)Levels.NotUsed)
                centralLevels.Remove(load);
            else
                centralLevels[load] = lvl;
        }

        private static int GetLevel(SortedList<int, SortedList<int, byte>> levels, int load, int cen)
        {
            SortedList<int, byte> centralLevels;
            byte lvl;
            if (levels.TryGetValue(cen, out centralLevels) && centralLevels.TryGetValue(load, out lvl))
                return lvl;
            return (int)Levels.NotUsed;
        }

        /// <summary>
        /// The relay and dimmer levels as function sets (relay action 0, dimmer action 2), then the
        /// other sets.
        /// </summary>
        public override IEnumerable<TTFncSet> GetAllFunctionSets()
        {
            List<TTFncSet> sets = new List<TTFncSet>();
            foreach (KeyValuePair<int, SortedList<int, byte>> central in mRlvl)
                foreach (KeyValuePair<int, byte> level in central.Value)
                    sets.Add(new TTFncSet(1, (short)level.Key, (byte)central.Key, 0, level.Value));
            foreach (KeyValuePair<int, SortedList<int, byte>> central in mDlvl)
                foreach (KeyValuePair<int, byte> level in central.Value)
                    sets.Add(new TTFncSet(2, (short)level.Key, (byte)central.Key, 2, level.Value));
            sets.AddRange(mExtFncs);
            return sets;
        }

        public override object Clone()
        {
            TTGeneralMood clone = new TTGeneralMood(String.Copy(Name), Centrale, Load, mGlobal);
            clone.Room = Room;
            clone.Icon = Icon;
            foreach (KeyValuePair<int, SortedList<int, byte>> central in mRlvl)
                clone.mRlvl.Add(central.Key, new SortedList<int, byte>(central.Value));
            foreach (KeyValuePair<int, SortedList<int, byte>> central in mDlvl)
                clone.mDlvl.Add(central.Key, new SortedList<int, byte>(central.Value));
            for (int i = 0; i < EXTRA_FUNCTION_COUNT; i++)
                clone.mExtFncs[i] = mExtFncs[i].Clone();
            return clone;
        }
    }
}
