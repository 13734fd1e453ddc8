using System;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtfile.doip;

namespace NBTTABLE
{
    /// <summary>
    /// Local or timed mood of the older file model: up to ten function sets, whether the mood
    /// toggles (on/off), and two further values of the old binary layout that the project model
    /// has no place for.
    /// </summary>
    [Serializable]
    public class LocalMood : TTObject
    {
        public const int OUTPUTS = 10;

        public FncSet[] mOutput;
        public int mValue1;
        public int mToggle;
        public int mValue2;
        /// <summary>
        /// Function number: 8 local mood, 9 timed mood.
        /// </summary>
        public int mFnc;

        public LocalMood(FncSet[] outputs, int value1, int toggle, int value2, string name, int fnc)
            : base(name)
        {
            mOutput = outputs;
            mValue1 = value1;
            mToggle = toggle;
            mValue2 = value2;
            mFnc = fnc;
        }

        /// <summary>
        /// The mood with number nr and function fnc (8 local, 9 timed) of the project model; a
        /// toggle value other than 0 makes it toggle.
        /// </summary>
        public TTLocalMood ConvertToTTLocalmood(DoipTable table, int fnc, int nr)
        {
            TTLocalMood mood = new TTLocalMood(Name, (short)nr, fnc);
            mood.mToggle = mToggle != 0;
            for (int i = 0; i < OUTPUTS && i < mOutput.Length; i++)
            {
                if (mOutput[i] != null)
                    mood.mOutput[i] = GConvertor.ConvertFncSet(mOutput[i], table);
            }
            return mood;
        }
    }
}
