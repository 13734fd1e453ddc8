namespace be.cyladex.nbtbase.constants
{
    /// <summary>
    /// Fixed values that function sets are filled with.
    /// </summary>
    public static class ProgrammingConstants
    {
        /// <summary>
        /// Load of a function set that points at no device; callers test Load == -1 for that.
        /// </summary>
        public const short FILTEREMPTYNUMBERS = -1;

        // The preset options and action below are not fixed by the code base; the values are
        // chosen here.

        /// <summary>Options a Functions.ENHELP set gets when its function is set.</summary>
        public const byte OPT_ENHELP = 1;
        /// <summary>Action a Functions.ENHELP set gets when its function is set.</summary>
        public const byte ACT_ENHELP = 1;
        /// <summary>Default options of a Functions.BSC set.</summary>
        public const byte OPT_BSCDEF = 0;
    }
}
