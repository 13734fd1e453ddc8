namespace be.cyladex.nbtbase.constants
{
    /// <summary>
    /// The kind of input that the input definition form shows (FormInputDef.SetActiveInput, its
    /// field mInputType) and that an interface is asked its configurable functions for
    /// (InputInterface.ConfigurableFunctionsForInput). The form loads button data for SWITCH,
    /// SWITCH2 and SWITCH_OP_SENSOR, sensor data for SENSOR and audio data for AUDIO, and adds the
    /// button function tabs for InputButton and InputAndInputButton; the names its callers use
    /// for a button, a sensor or an audio zone therefore carry those values.
    /// </summary>
    public enum DefForm
    {
        /// <summary>No input selected yet.</summary>
        None = 0,
        /// <summary>A button (switch) input.</summary>
        SWITCH = 1,
        /// <summary>
        /// A second kind of switch input; the form loads its button data as well.
        /// </summary>
        SWITCH2 = 2,
        /// <summary>A switch on a sensor input; the form loads its button data as well.</summary>
        SWITCH_OP_SENSOR = 3,
        /// <summary>A sensor input.</summary>
        SENSOR = 4,
        /// <summary>An audio zone input.</summary>
        AUDIO = 5,
        /// <summary>
        /// An input that is both input and input button; it gets the function tabs.
        /// </summary>
        InputAndInputButton = 6,
        /// <summary>
        /// A button on a DIGI2 interface: the form shows only the audio zone panel.
        /// </summary>
        ButtonOnDIGI2 = 7,
        /// <summary>A button of an output; OK does not check its function sets.</summary>
        OutputButton = 8,
        /// <summary>A read-only input; OK does not check its function sets.</summary>
        ReadOnly = 9,
        /// <summary>
        /// A touch field of an AURUS panel; it gets the functions of the base interface.
        /// </summary>
        TOUCH = 10,
        /// <summary>
        /// An audio button of an IR soft interface; it offers the audio button functions.
        /// </summary>
        AudioButton = 11,

        /// <summary>A button input as the form first selects it (same as SWITCH).</summary>
        BUTTONS = SWITCH,
        /// <summary>A button input whose tabs show the button functions (same as SWITCH).</summary>
        InputButton = SWITCH,
        /// <summary>
        /// An input that was a pulse sensor and is a button again (same as SWITCH).
        /// </summary>
        PartialButton = SWITCH,
        /// <summary>The input page as the interface list opens it (same as SWITCH).</summary>
        INPUT_DEF = SWITCH,
        /// <summary>
        /// A button input as the main window opens it from an input function (same as SWITCH).
        /// </summary>
        FormTele = SWITCH,
        /// <summary>The sensor page as the interface list opens it (same as SENSOR).</summary>
        SENSOR_DEF = SENSOR,
        /// <summary>
        /// A sensor input as the main window opens it from a sensor function (same as SENSOR).
        /// </summary>
        FormX10 = SENSOR,
        /// <summary>The audio zone page as the interface list opens it (same as AUDIO).</summary>
        AUDIO_DEF = AUDIO,
    }
}
