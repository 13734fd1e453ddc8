namespace be.cyladex.nbtbase.constants
{
    /// <summary>
    /// Control methods of a sensor's heating or cooling slot: the function code stored in the slot
    /// (TTSensor.SetFnc) and the key of the control-method combo. Constants, because the input
    /// definition form switches on the combo key as an int and passes them as function codes.
    /// </summary>
    public static class SensorFunction
    {
        /// <summary>No control.</summary>
        public const int NONE = 0;
        /// <summary>Standard relay (function 1) on the first load.</summary>
        public const int ONOFF = 1;
        /// <summary>Relay on the first load and analog output (function 2) on the second.</summary>
        public const int ONOFFANALOG = 2;
        /// <summary>Local mood (function 8).</summary>
        public const int SCENARIO = 8;
        /// <summary>Flag (function 15).</summary>
        public const int DEROGATION = 15;
        /// <summary>Fan coil unit (function 22).</summary>
        public const int FANCOILUNIT = 22;
        /// <summary>IR cookie (function 24, the heating/cooling IPC option).</summary>
        public const int IR_COOKIE = 24;
        /// <summary>Three relays switched as steps, AND (code 56, "StepsAND").</summary>
        public const int THREESTEPSVENTILATION = 56;
        /// <summary>Three relays switched as steps, OR (code 57, "StepsOR").</summary>
        public const int THREESTEPSVENTILATIONAUTO = 57;
    }
}
