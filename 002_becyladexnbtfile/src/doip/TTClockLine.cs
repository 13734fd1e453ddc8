using System;
using System.Collections.Generic;
using be.cyladex.nbtbase.classes;

namespace be.cyladex.nbtfile.doip
{
    /// <summary>
    /// Clock line (function 69) of a central unit: at its date and time it runs its function set,
    /// on the days of its day mask (bit d for day d), repeated repCount times every repInterval.
    /// It belongs to a clock list; the user may be allowed to change it. Written to clocks.ini as
    /// "K;central;index;d/m/y h:m:00;list;repCount;repInterval;function set;days;allow;name".
    /// </summary>
    public class TTClockLine : TTDevice
    {
        private const byte CLOCK_FUNCTION = 69;

        public TTFncSet mOutput;
        public int ClockList;
        public int repCount;
        public int repInterval;

        private int mDays;

        public DateTime Date { get; set; }
        public bool AllowUserChanges { get; set; }

        public TTClockLine(DateTime date, TTFncSet output, int clockList, int repCount, int repInterval, int days, int cen, short nr, bool allowUserChanges, string name)
            : base(name, new TTAdres((byte)cen, CLOCK_FUNCTION, nr))
        {
            Date = date;
            mOutput = output;
            ClockList = clockList;
            this.repCount = repCount;
            this.repInterval = repInterval;
            mDays = days;
            AllowUserChanges = allowUserChanges;
        }

        /// <summary>
        /// The days as a mask, bit d for day d.
        /// </summary>
        public int GetDays()
        {
            return mDays;
        }

        public void SetDays(int days)
        {
            mDays = days;
        }

        /// <summary>
        /// Text of the clock line in a tree: its time, its name and what it drives, e.g.
        /// "7:05 Wake up DIM 3 Kitchen".
        /// </summary>
        public string MakeNodeText(DoipTable tabel)
        {
            string text = Date.Hour + ":" + Date.Minute.ToString("00");
            if (!string.IsNullOrEmpty(Name))
                text += " " + Name;
            return text + " " + tabel.GetDisplayString(mOutput);
        }

        public override IEnumerable<TTFncSet> GetAllFunctionSets()
        {
            return new List<TTFncSet>() { mOutput };
        }

        public override object Clone()
        {
            return new TTClockLine(Date, mOutput.Clone(), ClockList, repCount, repInterval, mDays, Centrale, Load, AllowUserChanges, String.Copy(Name));
        }
    }
}
