/*
 * Pairs a display name with a fan speed setting and a current level; ToString returns the name.
 */
using be.cyladex.nbtbase.constants;

namespace Cyladex.SmartLogic
{
    public class Ventilation
    {
        public int mLevel;
        string mName;
        FanSupportedSpeeds mFanspeed;


        public Ventilation(string name, FanSupportedSpeeds fanspeed)
        {
            this.mName = name;
            this.mFanspeed = fanspeed;
        }

       
        /// <summary>
        /// Returns the FanSupportedSpeeds value as its underlying integer.
        /// </summary>
        public int GetSupportedSpeeds() { return (int)mFanspeed; }

        public override string ToString() { return mName; }
    }
}
