namespace be.cyladex.nbtbase.constants
{
    /// <summary>
    /// Function codes as IniWriter names them when it writes the GUI file and searches which
    /// central unit uses a function. A temperature sensor's function slots hold 1 (relay), 2
    /// (analog output on its second load), 8 (local mood), 15 (flag) or 56/57 (three loads), the
    /// same codes FormMain's usage tree tests.
    /// </summary>
    public enum FunctionType
    {
        /// <summary>Relay output; also a sensor slot that switches a relay on its first load.</summary>
        Relay = 1,
        /// <summary>Dimmer (analog) output; as a sensor slot the dimmer is its second load.</summary>
        TFunctions = 2,
        /// <summary>If/else function (ifelsefncs).</summary>
        IfElseFunction = 4,
        /// <summary>Timed function (timedfncs).</summary>
        TimedFunction = 5,
        /// <summary>Motor; GUI motor keys are load | central &lt;&lt; 16, and the runtime reads function 6 as a motor.</summary>
        Motor = 6,
        /// <summary>Fan function (fanfncs).</summary>
        FanFunction = 7,
        /// <summary>Local mood (localmoods); also a sensor slot.</summary>
        LocalFunction = 8,
        /// <summary>Timed local mood (timedlmoods).</summary>
        TimedLocalFunction = 9,
        /// <summary>General mood (generalmoods).</summary>
        GeneralFunction = 10,
        /// <summary>Transceiver function (transfncs).</summary>
        TransFunction = 11,
        /// <summary>Motion detector (motionDetectors).</summary>
        MotionDetector = 12,
        /// <summary>Flag as a sensor slot (derogation); IniWriter starts its central search for flags with 15.</summary>
        ClimatisationFunction = 15,
        /// <summary>Sensor; GUI sensor keys are load | central &lt;&lt; 12.</summary>
        Sensor = 20,
        /// <summary>Audio zone (the runtime reads AUDIOZONE addresses with function 31).</summary>
        AudioActionGoup = 31,
        /// <summary>Sensor slot with three loads, steps AND (a relay on any of its loads).</summary>
        HotSensor = 56,
        /// <summary>Sensor slot with three loads, steps OR (a relay on any of its loads).</summary>
        CoolSensor = 57,
        /// <summary>Condition function (conditions are written as function 60).</summary>
        ConditionFunction = 60,
        /// <summary>Local step function (stepfuncties, short name "STP").</summary>
        LocalStepFunction = 118,
        /// <summary>URL group of a GUI page (the runtime's URL function 216).</summary>
        URLActionGroup = 216,

        // The codes below are not fixed by the code base. They are numbered on from the last
        // function code Functions names (242), so they hit no code the program otherwise handles.

        /// <summary>Flap group of a GUI page; written to the GUI as <see cref="Motor"/>.</summary>
        FlapActionGroup = 243,
        /// <summary>Motor group of a GUI page; written to the GUI as <see cref="Motor"/>.</summary>
        MotorActionGroup = 244,
        /// <summary>Dimmer used as a relay; with FunctionAction.On it is written to the GUI as <see cref="FullDimmer"/>.</summary>
        DimmerRelay = 245,
        /// <summary>Dimmer with its full level range.</summary>
        FullDimmer = 246,
        /// <summary>Floor plan item of a GUI page, written as a URL (function 1003 when it has a load).</summary>
        FloorPlan = 247,
    }
}
