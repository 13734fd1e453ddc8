namespace be.cyladex.nbtbase.constants
{
    /// <summary>
    /// Action codes of a function set (TTFncSet.Act) that TTFncSet's conversions and checks test.
    /// The action numbering is the one FncSelector fills its action lists with.
    /// </summary>
    public enum ActionMask : byte
    {
        /// <summary>No action; the default of a new function set.</summary>
        ActEMPTY = 0,

        /// <summary>Motor limit switch (FncSelector action 14, offered only on a digital input); needs an edge-triggered input.</summary>
        EDGEMTR = 14,

        /// <summary>Sensor value compared with a level (FncSelector action 28 lists the sensor's value range); takes a condition.</summary>
        ACTOVER = 28,

        /// <summary>Sensor "external" action (FncSelector action 32, EXTERNAL); needs an edge-triggered input.</summary>
        EDGH = 32,

        /// <summary>
        /// Audio zone link (FncSelector action 60): its data is {central, load as little-endian
        /// short}, the layout CorrectAudioLink builds from the options and the level.
        /// </summary>
        ACTAUDIO = 60,

        // ACTON and ACTOFF also become the function code of a BUTTON set (TTFncSet.CheckTTFncSet),
        // so they are taken from the input function codes (FncShort 110..117 "INP") after
        // Functions.INPUT. Nothing else in the code base fixes them.

        /// <summary>Button switched on; read as its own function code.</summary>
        ACTON = 111,
        /// <summary>Button switched off; read as its own function code.</summary>
        ACTOFF = 112,

        // Not fixed by the code base; numbered in a range that no FncSelector action list uses.

        /// <summary>Infrared: learn a code; takes a condition.</summary>
        ACTLEARN = 200,
        /// <summary>Infrared: learn a code (100 variant); takes a condition.</summary>
        ACTLEARN100 = 201,
        /// <summary>Send action of Functions.INF; takes a condition.</summary>
        ACTSEND = 202,
    }
}
