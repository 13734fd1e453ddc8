namespace be.cyladex.nbtbase.constants
{
    /// <summary>
    /// Sensor types: the type number of a sensor (TTSensor.GetSensType()) and the key of the
    /// sensor-type combo of the input definition form. The numbers are the ones that form offers
    /// and that TTSensor reads, writes and converts by.
    /// </summary>
    public enum Sensors
    {
        /// <summary>No sensor; on IP interfaces the same key reads "use as digital input".</summary>
        NO_SENSOR = 0,
        /// <summary>Temperature sensor.</summary>
        TEMP_SENSOR = 1,
        /// <summary>Humidity sensor (percentage).</summary>
        HUM_SENSOR = 2,
        /// <summary>Light sensor, dark range (lux).</summary>
        LIGHT_SENS_DARK = 3,
        /// <summary>Light sensor, normal range (lux).</summary>
        LIGHT_SENS_NORMAL = 4,
        /// <summary>Light sensor, sun range (lux).</summary>
        LIGHT_SENS_SUN = 5,
        /// <summary>Airzone sensor; its zone follows from the interface option.</summary>
        AIRZONE_SENSOR = 6,
        /// <summary>Analog sensor with signal type, unit and range.</summary>
        ANALOG_SENSOR = 7,
        /// <summary>Pulse sensor (flow meter).</summary>
        PULSE_SENSOR = 8,
        /// <summary>Power sensor (energy meter, total unit kWh).</summary>
        POWER_SENSOR = 9,
        /// <summary>Sun analog sensor (lux scale).</summary>
        SUN_ANALOG_SENSOR = 11,
        /// <summary>IP / HVAC sensor (Daikin, Mitsubishi, HVAC driver).</summary>
        IP_SENSOR = 101,
        /// <summary>Wind sensor (analog).</summary>
        WIND_SENSOR = 102,
        /// <summary>Modbus HVAC sensor.</summary>
        MODBUS_SENSOR = 104,
        /// <summary>Underfloor temperature sensor.</summary>
        UnderfloorSensor = 105,
        /// <summary>IR cookie climate sensor.</summary>
        IR_SENSOR = 106,

        // The input uses below are no sensor type the program stores; they are numbered apart from
        // the type numbers.

        /// <summary>Input used as a digital input.</summary>
        DIGIT_INP = 200,
        /// <summary>Input used as an analog input.</summary>
        ANALOG_INP = 201,
    }
}
