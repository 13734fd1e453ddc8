namespace be.cyladex.nbtfile.doip
{
    /// <summary>
    /// Edge on which a power FET dimmer cuts the mains phase. Written as a number on the dimmer's
    /// project file line and given as a number (EdgeTypeId) by the lamp type settings.
    /// </summary>
    public enum EdgeType
    {
        /// <summary>No edge chosen yet.</summary>
        EdgeNone = 0,
        /// <summary>Leading edge (phase cut at the start of the half wave).</summary>
        EdgeLeading = 1,
        /// <summary>Trailing edge (phase cut at the end of the half wave).</summary>
        EdgeTrailing = 2,
    }
}
