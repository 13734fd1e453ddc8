namespace be.cyladex.nbtbase.classes
{
    /// <summary>
    /// Sensor kinds, compared with a sensor type number: the key of the input definition form's
    /// sensor-type combo, TTSensor.GetSensType() and the runtime's Sensor.mType. Constants,
    /// because that form uses them as case labels of an int switch and the runtime casts them.
    /// </summary>
    public static class SensorType
    {
        // The runtime's log reader: EMq and EMs are the energy sensors whose quarter logs it
        // shifts and sums (pulse 8, power 9); THs is the temperature sensor whose values it keeps
        // only within 2230..3730 (tenths of a kelvin).

        /// <summary>Energy (power) meter, type 9.</summary>
        public const int EMq = 9;
        /// <summary>S0 pulse meter, type 8.</summary>
        public const int EMs = 8;
        /// <summary>Temperature sensor, type 1.</summary>
        public const int THs = 1;

        // The preset handlers of the input definition form. The code base names no type number
        // for these kinds; they take the six temperature types, so that standby and cooling night
        // are stored for every temperature sensor. The limit-checked group holds the types the
        // limited thermostat interfaces (IT45_16, IT49_8, ITTHEO_4, HVACC) offer: temperature,
        // underfloor and IP.

        /// <summary>Preset changes checked against the interface limits: temperature sensor (1).</summary>
        public const int HERTIG_IMX = 1;
        /// <summary>Preset changes checked against the interface limits: underfloor sensor (105).</summary>
        public const int INSELEKTRO = 105;
        /// <summary>Preset changes checked against the interface limits: IP / HVAC sensor (101).</summary>
        public const int DG_LCDM4 = 101;
        /// <summary>Preset changes stored without limits: airzone sensor (6).</summary>
        public const int THERM = 6;
        /// <summary>Preset changes stored without limits: Modbus sensor (104).</summary>
        public const int TOUCH96X96 = 104;
        /// <summary>Preset changes stored without limits: IR cookie sensor (106).</summary>
        public const int STSNOTIMER = 106;

        // Kinds without standby offset or cooling night; numbered on after SensType (202..205),
        // apart from every type number the program stores, so they name no stored sensor.

        /// <summary>Kind without standby offset or cooling night.</summary>
        public const int STSPROX = 206;
        /// <summary>Kind without standby offset or cooling night.</summary>
        public const int T25WITHAIR = 207;
    }
}
