namespace be.cyladex.nbtbase.constants
{
    /// <summary>
    /// Timing bytes of a Functions.BSC set, in steps of 10 ms, the time unit the central unit
    /// reports motor times in. The unit is not fixed by the code base for this function.
    /// </summary>
    public enum BSCVals : byte
    {
        /// <summary>200 ms; a new BSC set gets this in all three data bytes.</summary>
        MSEC_200 = 20,
    }
}
