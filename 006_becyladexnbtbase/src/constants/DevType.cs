namespace be.cyladex.nbtbase.constants
{
    /// <summary>
    /// Device function codes that the OLED table writer treats apart.
    /// </summary>
    public enum DevType
    {
        /// <summary>
        /// DALI bus command (function 216, "NETWERK_DALI" in the level list of the function
        /// selector): its load is the command and its number the interface address.
        /// </summary>
        DaliBus = 216,
    }
}
