namespace be.cyladex.nbtbase.constants
{
    /// <summary>
    /// Modes passed to TTFanCoil.SupportsMode(int), which knows 95 (heating allowed) and 96
    /// (cooling allowed). The input definition form mirrors a fan coil load onto the other mode
    /// only when the fan coil supports both.
    /// </summary>
    public static class FanCoilMode
    {
        /// <summary>Heating mode (95).</summary>
        public const int FanSpeed = 95;
        /// <summary>Cooling mode (96).</summary>
        public const int Up_Down = 96;
    }
}
