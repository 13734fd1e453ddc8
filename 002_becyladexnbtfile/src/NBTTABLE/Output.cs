using System;

namespace NBTTABLE
{
    /// <summary>
    /// One output of an output interface of the older file model: its name, the position it
    /// keeps (save), its switch-on time, dim time, dim type (with the RFS and pulse flags) and
    /// central unit.
    /// </summary>
    [Serializable]
    public class Output
    {
        public string mName;
        public int mPosition;
        public int mSwitchOnTime;
        public int mDimTime;
        public int mDimType;
        public int mCentrale;

        public Output(string name, int position, int switchOnTime, int dimTime, int dimType, int centrale)
        {
            mName = name;
            mPosition = position;
            mSwitchOnTime = switchOnTime;
            mDimTime = dimTime;
            mDimType = dimType;
            mCentrale = centrale;
        }
    }
}
