namespace be.cyladex.irtable.irtable
{
    /// <summary>
    /// The output a device type's codes are made for. TDS14042 is a flasher of the TDS14042 AV
    /// interface (and its serial port), TDS14065 the IR cookie; an IR code for either holds at most
    /// 253 bytes on TDS14042 and VEGAS outputs. HVAC and Output_3 are the outputs FormInputDef
    /// gives the flasher of an HVAC IR device.
    /// </summary>
    public enum SerialOutputType
    {
        TDS14042 = 0,
        TDS14065 = 1,
        VEGAS = 2,
        Output_3 = 3,
        IR_TDS14042 = 4,
        HVAC = 5,
    }
}
