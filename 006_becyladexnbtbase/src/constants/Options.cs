namespace be.cyladex.nbtbase.constants
{
    /// <summary>
    /// Options byte of a function set (TTFncSet.mOpt).
    /// </summary>
    public enum Options : byte
    {
        /// <summary>No options; the default of a new function set.</summary>
        EMPTY = 0,
    }
}
