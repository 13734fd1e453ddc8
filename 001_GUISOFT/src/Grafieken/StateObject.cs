using System;

namespace GUISOFT.Grafieken
{
    /// <summary>
    /// A logged state and the moment it was set; the log interpreter keeps the last one per
    /// device to total the on-time of days that start with the device already on.
    /// </summary>
    public class StateObject
    {
        public DateTime mDateTime;
        public int mState;

        public StateObject(DateTime dateTime, int state)
        {
            mDateTime = dateTime;
            mState = state;
        }
    }
}
