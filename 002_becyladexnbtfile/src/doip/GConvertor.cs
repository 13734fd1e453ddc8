using be.cyladex.nbtbase.classes;
using be.cyladex.nbtbase.constants;
using NBTTABLE;

namespace be.cyladex.nbtfile.doip
{
    /// <summary>
    /// Conversions between the function sets and tables of the older project formats (FncSet,
    /// NBTTABLE.Tables) and those of the project model (TTFncSet, DoipTable).
    /// </summary>
    public static class GConvertor
    {
        /// <summary>
        /// The function set as a TTFncSet, field by field (see the overload), the reverse of
        /// ConvertToFncSet.
        /// </summary>
        public static TTFncSet ConvertFncSet(FncSet fs, DoipTable table)
        {
            return ConvertFncSet(fs, false, 0, true, table, true);
        }

        /// <summary>
        /// The set as a TTFncSet: function, load, central unit, level and option are taken over
        /// as they are; the older sets have no action, which stays empty. A set taken from a file
        /// (workingLayout false) holds the stored layout and is brought to the working layout as
        /// a set read from local.ini is (TTFncSet.CheckTTFncSet); a set about to be written
        /// (workingLayout true) already has it, and TTFncSet.WriteToNbt stores it. The button, its
        /// input address and short or long press (kort) the set belongs to do not change the
        /// conversion.
        /// </summary>
        public static TTFncSet ConvertFncSet(FncSet fs, bool button, int adr, bool kort, DoipTable table, bool workingLayout)
        {
            TTFncSet ttfs = new TTFncSet((byte)fs.GetFnc(), (short)fs.GetLd(), (byte)fs.mCen,
                (byte)ActionMask.ActEMPTY, (byte)fs.GetLvl(), (byte)fs.GetOpt());
            if (!workingLayout)
                ttfs.CheckTTFncSet();
            return ttfs;
        }

        /// <summary>
        /// The TTFncSet as an older function set: function, load, level, option and central unit
        /// (the action has no place in it). The reverse of ConvertFncSet for a set in the working
        /// layout.
        /// </summary>
        public static FncSet ConvertToFncSet(TTFncSet ttfs, bool button, bool kort, DoipTable table)
        {
            return new FncSet(ttfs.mFnc, ttfs.Load, 0, ttfs.Lvl, ttfs.mOpt, ttfs.mCentrale);
        }

        /// <summary>
        /// Brings a table that is read completely up to date where one part depends on another
        /// read later: every sensor takes over what its linked functions decide for it (the
        /// speed count of its fan coil). Gives the table back.
        /// </summary>
        public static DoipTable RecalTable(DoipTable table)
        {
            foreach (TTSensor sensor in table.Sensors.Values)
                sensor.UpdateOutput(table);
            return table;
        }

        /// <summary>
        /// A table of a MICROS file becomes a MICROS+ table, the older system the conversion to
        /// the project model starts from; other tables are left as they are. Gives the table back.
        /// </summary>
        public static Tables RecalTableToMicPlus(Tables t)
        {
            if (t.mSystem == (int)TochPlusType.Micros)
                t.mSystem = (int)TochPlusType.Micros_Plus;
            return t;
        }
    }
}
