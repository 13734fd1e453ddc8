namespace be.cyladex.nbtbase.constants
{
    /// <summary>
    /// Control type of a ventilation or fan coil function, written to the project file as a
    /// number and read back through a byte. The code base fixes no number; they are numbered from
    /// 1 like <see cref="FanSupportedSpeeds"/>.
    /// </summary>
    public enum FanControlType : byte
    {
        /// <summary>Fan coil, two pipes.</summary>
        FCU2Pipe = 1,
        /// <summary>Fan coil, four pipes (the fan coil default).</summary>
        FCU4Pipe = 2,
        /// <summary>Dry plus low, medium and high speed; a sensor on such a fan coil allows dry mode.</summary>
        DRY_LOW_MEDIUM_HIGH_ADVANCED = 3,
    }
}
