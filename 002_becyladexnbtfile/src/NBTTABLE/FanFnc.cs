using System;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtfile.doip;

namespace NBTTABLE
{
    /// <summary>
    /// Fan function of the older file model: the light output, the fan output and the interval
    /// between them.
    /// </summary>
    [Serializable]
    public class FanFnc : TTObject
    {
        public FncSet mOutplight;
        public FncSet mOutpfan;
        public int mInterval;

        public FanFnc(FncSet light, FncSet fan, string name, int interval)
            : base(name)
        {
            mOutplight = light;
            mOutpfan = fan;
            mInterval = interval;
        }

        /// <summary>
        /// The fan function with number nr of the project model; the interval becomes its delay.
        /// </summary>
        public TTFanFnc ConvertToTTFanFnc(DoipTable table, short nr)
        {
            TTFanFnc fanFnc = new TTFanFnc(Name, nr);
            fanFnc.mOutplight = GConvertor.ConvertFncSet(mOutplight, table);
            fanFnc.mOutpfan = GConvertor.ConvertFncSet(mOutpfan, table);
            fanFnc.mDelay = mInterval;
            return fanFnc;
        }
    }
}
