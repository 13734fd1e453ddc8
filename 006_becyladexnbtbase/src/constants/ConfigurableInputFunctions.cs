namespace be.cyladex.nbtbase.constants
{
    /// <summary>
    /// The function groups an input of an interface offers
    /// (InputInterface.ConfigurableFunctionsForInput); the input definition form adds one function
    /// tab per group, in this order. The names the
    /// interface classes return for their buttons, their Galaxy zones and the AURUS SENSE motion
    /// detector carry the value of the tab that edits them.
    /// </summary>
    public enum ConfigurableInputFunctions
    {
        /// <summary>Galaxy alarm zone of the input (Galaxy tab).</summary>
        GALAXY_IR = 1,
        /// <summary>Motion detector of an AURUS SENSE (motion detector tab).</summary>
        AURUS_MD = 2,
        /// <summary>Short and long button functions (button functions tab).</summary>
        IR_BUTTON = 3,
        /// <summary>HVAC control (HVAC and mode/speed tabs).</summary>
        HVAC = 4,
        /// <summary>Heating stages (heating tab).</summary>
        HEATING = 5,
        /// <summary>Humidity control (humidity tab).</summary>
        HUMIDITY = 6,
        /// <summary>Cooling stages (cooling tab).</summary>
        COOLING = 7,
        /// <summary>Display settings and unit (settings tab).</summary>
        INFO = 8,
        /// <summary>Pulse counter settings (pulse tab).</summary>
        PULSE = 9,
        /// <summary>Pattern functions of a digital input.</summary>
        PATTERN_GRP = 10,
        /// <summary>Sensor functions of an HVAC interface input.</summary>
        SENSOR_GRP = 11,
        /// <summary>Functions of an audio button of an IR soft interface.</summary>
        AudioButton = 12,

        /// <summary>
        /// The button functions of a panel, card reader or Galaxy input (same as IR_BUTTON).
        /// </summary>
        CUSTOM1 = IR_BUTTON,
        /// <summary>
        /// The button functions of a digital or cookie input (same as IR_BUTTON).
        /// </summary>
        CUSTOM_GRP = IR_BUTTON,
        /// <summary>The Galaxy zone of a Galaxy input (same as GALAXY_IR).</summary>
        GROUP_LIGHTS = GALAXY_IR,
        /// <summary>
        /// The audio sensor switch of the AURUS SENSE motion detector (same as AURUS_MD).
        /// </summary>
        AUDIOSENS_ON = AURUS_MD,
        /// <summary>The IR switch of the AURUS SENSE motion detector (same as AURUS_MD).</summary>
        IR_ON = AURUS_MD,
    }
}
