namespace be.cyladex.nbtbase.MetaData
{
    /// <summary>
    /// The project files that carry a version number of their own (NbtMetaData), on the second
    /// line of the file: the clock file (clocks.ini) and the sensor setpoint file (sensors.ini).
    /// </summary>
    public enum FileVersionTypes
    {
        NbtClock = 0,
        NbtSensor = 1
    }
}
