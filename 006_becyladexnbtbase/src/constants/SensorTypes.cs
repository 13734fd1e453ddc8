namespace be.cyladex.nbtbase.constants
{
    /// <summary>
    /// Sensor types that carry no function slot of their own, so IniWriter's central-unit search
    /// skips them. The numbers are sensor type numbers (TTSensor.GetSensType()).
    /// </summary>
    public enum SensorTypes
    {
        /// <summary>FM RDS sensor: type 10, which TTSensor reads and writes without a function set.</summary>
        FmRds = 10,
        /// <summary>IP sensor (type 101), written with its zone options but no function set.</summary>
        Ip = 101,
    }
}
