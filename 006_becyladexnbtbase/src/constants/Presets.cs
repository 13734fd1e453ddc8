namespace be.cyladex.nbtbase.constants
{
    /// <summary>
    /// The presets of a sensor whose value lists TTSensor builds (GetSensPresetMin/Max,
    /// InitPresetUpDownControl). Numbered in the order sensors.ini writes them (day, standby,
    /// night, cooling night), compensation last.
    /// </summary>
    public enum Presets
    {
        /// <summary>Day temperature.</summary>
        DAY = 0,
        /// <summary>Standby offset (0.5 to 5 degrees).</summary>
        STANDY = 1,
        /// <summary>Night temperature.</summary>
        NIGHT = 2,
        /// <summary>Cooling night temperature.</summary>
        COOLNIGHT = 3,
        /// <summary>Compensation (-5 to 5 degrees).</summary>
        COMPENSATION = 4,
    }
}
