using System;
using System.Collections.Generic;
using be.cyladex.nbtbase.classes;

namespace be.cyladex.nbtfile.doip
{
    /// <summary>
    /// Fan function (function 7): a light output (tag 'l') and the fan that follows it (tag 'f'),
    /// with a setting and a delay in seconds on its option line "o;setting;delay".
    /// </summary>
    public class TTFanFnc : TTDevice
    {
        private const byte FAN_FUNCTION = 7;

        public TTFncSet mOutplight;
        public TTFncSet mOutpfan;
        public int mSetting;
        public int mDelay;

        public TTFanFnc(string name, short nr)
            : base(name, new TTAdres(0, FAN_FUNCTION, nr))
        {
            mOutplight = new TTFncSet();
            mOutpfan = new TTFncSet();
        }

        public override IEnumerable<TTFncSet> GetAllFunctionSets()
        {
            return new List<TTFncSet>() { mOutplight, mOutpfan };
        }

        public override object Clone()
        {
            TTFanFnc clone = new TTFanFnc(String.Copy(Name), Load);
            clone.mOutplight = mOutplight.Clone();
            clone.mOutpfan = mOutpfan.Clone();
            clone.mSetting = mSetting;
            clone.mDelay = mDelay;
            return clone;
        }
    }
}
