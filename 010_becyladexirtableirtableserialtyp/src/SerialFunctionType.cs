namespace be.cyladex.irtable.irtable.serialtype
{
    /// <summary>
    /// What a device type of the IR database controls: audio/video (every SerialTypeAV), or an
    /// HVAC unit or air conditioner (FormInputDef makes interface kind 60 or 59 for those).
    /// </summary>
    public enum SerialFunctionType
    {
        AV = 0,
        HVAC = 1,
        Airconditioning = 2,
    }
}
