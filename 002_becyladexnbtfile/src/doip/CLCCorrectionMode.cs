namespace be.cyladex.nbtfile.doip
{
    /// <summary>
    /// How the level of one light area of a multi area constant light control function follows
    /// the target: stored as the action byte of the area's function set, with the correction
    /// level as its level byte.
    /// </summary>
    public enum CLCCorrectionMode : byte
    {
        /// <summary>No correction (single area).</summary>
        Off = 0,
        /// <summary>Extra light: a correction of -50 to +50 % around level 50.</summary>
        ExtraLux = 1,
        /// <summary>Reduced light: the area converges to a point of 10 to 100 %.</summary>
        ReduceLux = 2,
    }
}
