using System;
using be.cyladex.nbtfile.doip;

namespace NBTTABLE
{
    /// <summary>
    /// Flag of the older file model: its name and two values of the old binary layout (the
    /// first its state) that the project model has no place for.
    /// </summary>
    [Serializable]
    public class Flag : TTObject
    {
        public int mState;
        public int mValue;

        public Flag(string name, int state, int value)
            : base(name)
        {
            mState = state;
            mValue = value;
        }

        /// <summary>
        /// The flag with number nr of the project model.
        /// </summary>
        public TTFlag ConvertToTTFlag(int nr)
        {
            return new TTFlag(Name, (short)nr);
        }
    }
}
