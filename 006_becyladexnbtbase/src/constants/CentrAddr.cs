namespace be.cyladex.nbtbase.constants
{
    /// <summary>
    /// Central unit numbers.
    /// </summary>
    public enum CentrAddr : byte
    {
        /// <summary>The main central unit, number 0 (TTAdres stores 255 as 0 as well).</summary>
        MAIN = 0,
    }
}
