using System;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtfile.doip;

namespace NBTTABLE
{
    /// <summary>
    /// General mood of the older file model: a level for every relay and every dimmer (indexed by
    /// load; index 0 is no load), further function sets, and two values of the old binary layout
    /// (the second one the step).
    /// </summary>
    [Serializable]
    public class GeneralMood : TTObject
    {
        public int[] mRelayLevels;
        public int[] mDimmerLevels;
        public FncSet[] mFunctions;
        public int mValue;
        public int mStep;

        public GeneralMood(int[] relayLevels, int[] dimmerLevels, FncSet[] functions, string name, int value, int step)
            : base(name)
        {
            mRelayLevels = relayLevels;
            mDimmerLevels = dimmerLevels;
            mFunctions = functions;
            mValue = value;
            mStep = step;
        }

        /// <summary>
        /// The general mood with number nr on central unit 1 (the only one of the old model): the
        /// relay and dimmer levels, and the function sets in its five extra slots.
        /// </summary>
        public TTGeneralMood ConvertToTTGeneralMood(DoipTable table, int nr)
        {
            const byte CENTRAL_UNIT = 1;
            TTGeneralMood mood = new TTGeneralMood(Name, CENTRAL_UNIT, (short)nr, false);
            for (int load = 1; load < mRelayLevels.Length; load++)
                mood.SetRlvl((short)load, (byte)mRelayLevels[load], CENTRAL_UNIT);
            for (int load = 1; load < mDimmerLevels.Length; load++)
                mood.SetDlvl((short)load, (byte)mDimmerLevels[load], CENTRAL_UNIT);
            int slot = 0;
            foreach (FncSet set in mFunctions)
            {
                if (slot == 5)
                    break;
                if (set == null || set.GetFnc() == 0)
                    continue;
                mood.SetExtFncs(slot, GConvertor.ConvertFncSet(set, table));
                slot++;
            }
            return mood;
        }
    }
}
