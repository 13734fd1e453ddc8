using System;
using be.cyladex.nbtbase.classes;

namespace NBTTABLE
{
    /// <summary>
    /// The alarm service of the older file model: the alarm function set and the no-action delay
    /// (TTService in the project model).
    /// </summary>
    [Serializable]
    public class Service
    {
        public FncSet mAlarm;
        public int mNoactiondla;

        public Service(FncSet alarm, int noActionDelay)
        {
            mAlarm = alarm;
            mNoactiondla = noActionDelay;
        }
    }
}
