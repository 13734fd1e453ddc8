namespace be.cyladex.irtable.irtable
{
    /// <summary>
    /// The driver the central unit runs for an IP device type ("DEDICATED" protocol). Written as
    /// its byte in the communication fields of the IP SETUP line of the IR database.
    /// </summary>
    public enum DedicatedDriver : byte
    {
        NONE = 0,
        NUVO_PX = 1,
        DENON_HEOS = 2,
        SONOS = 3,
    }
}
