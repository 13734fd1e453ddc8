namespace be.cyladex.nbtbase.constants
{
    /// <summary>
    /// Sensor kinds whose first function slot FormMain's usage tree does not search. They are
    /// compared with TTSensor.GetSensType(); the code base fixes no number for them, so they are
    /// numbered on after the input uses of <see cref="Sensors"/> (200, 201), apart from every type
    /// number the program stores.
    /// </summary>
    public enum SensType
    {
        /// <summary>Humidity sensor.</summary>
        HUMIDITY_SENSOR = 202,
        /// <summary>General pulse sensor.</summary>
        GENERAL_PULSE = 203,
        /// <summary>Air quality sensor.</summary>
        AIR_QUALITY_SENSOR = 204,
        /// <summary>Fill level sensor.</summary>
        FILLLEVEL_SENSOR = 205,
    }
}
