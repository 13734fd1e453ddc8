namespace be.cyladex.nbtbase.constants
{
    /// <summary>
    /// Object types of the "+" lines an audio interface writes under its "I" line in the project
    /// file; the reader takes them as the function codes of the same objects
    /// (Functions.AV_ZONE, AV_SOURCE and AV_OTHER).
    /// </summary>
    public enum TTGroups
    {
        /// <summary>Audio zone (function 31).</summary>
        AUDIO_ZONE = 31,
        /// <summary>Audio source (function 119).</summary>
        AUDIO_SOURCE = 119,
        /// <summary>Other AV device (function 129).</summary>
        HIFI = 129,
    }
}
