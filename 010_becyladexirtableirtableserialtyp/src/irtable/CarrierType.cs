namespace be.cyladex.irtable.irtable
{
    /// <summary>
    /// How a device type's codes reach the device: over IP, as IR through the IR cookie
    /// (TDS14065), over RS232, or as IR through a TDS14042 flasher at 36 kHz or 455 kHz.
    /// </summary>
    public enum CarrierType
    {
        IP = 0,
        IR = 1,
        RS232 = 2,
        KHZ_36 = 3,
        IR_455_TDS14042 = 4,
    }
}
