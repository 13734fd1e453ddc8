using System;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtfile.doip;

namespace NBTTABLE
{
    /// <summary>
    /// Timed function of the older file model: a name and the function set it runs.
    /// </summary>
    [Serializable]
    public class TimedFnc : TTObject
    {
        public FncSet mOutput;

        public TimedFnc(string name, FncSet output)
            : base(name)
        {
            mOutput = output;
        }

        /// <summary>
        /// The timed function with number nr of the project model; it has no room or icon and
        /// keeps the delay of a new timed function, as the old model has none.
        /// </summary>
        public TTTimedFnc ConvertToTTTimedFnc(DoipTable table, short nr)
        {
            TTTimedFnc timedFnc = new TTTimedFnc(Name, nr, 0, 0);
            timedFnc.mOutput = GConvertor.ConvertFncSet(mOutput, table);
            return timedFnc;
        }
    }
}
