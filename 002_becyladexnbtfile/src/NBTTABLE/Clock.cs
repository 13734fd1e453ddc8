using System;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtfile.doip;

namespace NBTTABLE
{
    /// <summary>
    /// Clock line of the older file model: when it runs, the function set it runs, and the clock
    /// list and repeat values of the old clock record.
    /// </summary>
    [Serializable]
    public class Clock
    {
        public DateTime mDate;
        public FncSet mOutput;
        public int mList;
        public int mRepCount;
        public int mRepInterval;

        public Clock(DateTime date, FncSet output, int list, int repCount, int repInterval)
        {
            mDate = date;
            mOutput = output;
            mList = list;
            mRepCount = repCount;
            mRepInterval = repInterval;
        }

        /// <summary>
        /// The clock line of the project model on central unit 1 under the next free clock number
        /// (function 69) of the table, running on the work and weekend days of the table, as the
        /// old clock files are read.
        /// </summary>
        public TTClockLine ConvertToTTClock(DoipTable table)
        {
            int nr = (int)table.GetNextFunctionAdress(69, 1);
            TTClockLine clockLine = new TTClockLine(mDate, GConvertor.ConvertFncSet(mOutput, table), mList, mRepCount, mRepInterval, 0, 1, (short)nr, false, "");
            clockLine.SetDays(table.GlbVar.GetWorkWeekendDays());
            return clockLine;
        }
    }
}
