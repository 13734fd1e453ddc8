namespace be.cyladex.irtable.irtable
{
    /// <summary>
    /// How the zones of an amplifier are linked (SerialTypeAmplifier.GetLinkType): not at all,
    /// as zones of one multi-zone amplifier, or by a dedicated driver (NuVo PX, Denon HEOS,
    /// Sonos).
    /// </summary>
    public enum ZoneLinkType
    {
        NONE = 0,
        MULTI_ZONE = 1,
        NUVO_PX = 2,
        DENON_HEOS = 3,
        SONOS = 4,
    }
}
