using System;
using System.Collections.Generic;
using be.cyladex.nbtbase.classes;

namespace be.cyladex.nbtfile.doip
{
    /// <summary>
    /// Mood of up to ten function sets run together: a local mood (function 8), a timed mood
    /// (9, each set with its delay in seconds) or a step function (118). It toggles or only
    /// switches on; a local mood may be dimmable, with the dim group of the same number.
    /// </summary>
    public class TTLocalMood : TTScreenDevice
    {
        public const int OUTPUT_COUNT = 10;

        public TTFncSet[] mOutput = new TTFncSet[OUTPUT_COUNT];
        public int[] mDelay = new int[OUTPUT_COUNT];
        public bool mToggle;
        public bool Dimmable { get; set; }

        /// <summary>
        /// fnc is the kind of mood: 8, 9 or 118.
        /// </summary>
        public TTLocalMood(string name, short nr, int fnc)
            : base(name, new TTAdres(0, (byte)fnc, nr), 0, 0)
        {
            for (int i = 0; i < OUTPUT_COUNT; i++)
                mOutput[i] = new TTFncSet();
        }

        public override IEnumerable<TTFncSet> GetAllFunctionSets()
        {
            return new List<TTFncSet>(mOutput);
        }

        public override object Clone()
        {
            TTLocalMood clone = new TTLocalMood(String.Copy(Name), Load, Fnc);
            clone.Room = Room;
            clone.Icon = Icon;
            clone.mToggle = mToggle;
            clone.Dimmable = Dimmable;
            for (int i = 0; i < OUTPUT_COUNT; i++)
            {
                clone.mOutput[i] = mOutput[i].Clone();
                clone.mDelay[i] = mDelay[i];
            }
            return clone;
        }
    }
}
