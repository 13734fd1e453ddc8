namespace be.cyladex.irtable.irtable
{
    /// <summary>
    /// State of the IP (telnet) connection the AV-SOFT tester keeps with an IP device.
    /// </summary>
    public enum AudioIpConnStatus
    {
        NOT_CONNECTED = 0,
        CONNECTED = 1,
    }
}
