namespace be.cyladex.nbtfile.doip
{
    /// <summary>
    /// Where the light sensor of a multi area constant light control function sits; a single area
    /// function has none. The numbers are the ids of the sensor location choices
    /// (CLC_SENSORLOC_1..3).
    /// </summary>
    public enum CLCSensorLocation
    {
        None = 0,
        Brightest = 1,
        Central = 2,
        Darkest = 3,
    }
}
