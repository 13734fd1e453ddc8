namespace be.cyladex.nbtbase.constants
{
    /// <summary>
    /// Level byte of a function set (TTFncSet.Lvl).
    /// </summary>
    public enum Levels : byte
    {
        /// <summary>No level; the default of a new function set.</summary>
        EMPTY = 0,
    }
}
