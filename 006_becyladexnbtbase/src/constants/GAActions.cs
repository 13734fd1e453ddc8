namespace be.cyladex.nbtbase.constants
{
    /// <summary>
    /// General sensor actions that take a condition.
    /// </summary>
    public enum GAActions : byte
    {
        /// <summary>
        /// Sensor set-point with a level (FncSelector action 87, TEMPERATURE, which lists the
        /// sensor's level range like ActionMask.ACTOVER). Taken from that list, not stated in the
        /// code.
        /// </summary>
        ACTOVRGL = 87,
    }
}
