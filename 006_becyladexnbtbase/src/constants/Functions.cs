namespace be.cyladex.nbtbase.constants
{
    /// <summary>
    /// Function codes of the central unit: the "fnc" byte of a function set (TTFncSet.mFnc), of
    /// an address (TTAdres.mFnc) and of the object lines in the project file. ShortNames.FncShort
    /// holds the three-letter label of each code, so every code stays below 256.
    /// Some codes carry two names, one per caller; such pairs never stand as two case labels of
    /// one switch.
    /// </summary>
    public enum Functions : byte
    {
        /// <summary>No function (FncShort[0] "NO"); callers test mFnc == 0 for an empty set.</summary>
        EMPTY = 0,

        /// <summary>Relay output (FncShort "REL"; RELAY_MOMX 1 in IniReader pass 2).</summary>
        RELAY = 1,
        /// <summary>Dimmer output (FncShort "DIM"; DIMMER_MOMX 2 in IniReader pass 2).</summary>
        DIMMER = 2,

        /// <summary>Transceiver function (FncShort "TRA"; IniReader "F" case 11).</summary>
        TRANS = 11,
        /// <summary>Motion detector function (FncShort "MOD"; IniReader "F" case 12, motionDetectors).</summary>
        MOTION = 12,
        /// <summary>Dimmer group (FncShort[13] "DIM"; IniReader "F" case 13).</summary>
        DIMGROUP_FNC = 13,
        /// <summary>Thermostat regime (FncShort "REG"; FncSelector case 14).</summary>
        REG = 14,

        /// <summary>Ceiling fan / ventilation (IniWriter writes ventfncs as 19; XMLReader 0x13; FormList "19 ceiling fan").</summary>
        Ventilation = 19,
        /// <summary>Same code as <see cref="Ventilation"/>, the name FormMain's hierarchic list uses.</summary>
        VENTCONTROL = Ventilation,

        /// <summary>Sensor (FncShort "SEN"; SENSOR_MOMX 20 in IniReader pass 2).</summary>
        SENSOR_MOMX = 20,
        /// <summary>Sensor, as IsEdgeTriggeredRequired names it.</summary>
        SENSOR = SENSOR_MOMX,
        /// <summary>
        /// Sensor, as TTFncSet's load conversion names it: its load carries the central in the
        /// top four bits (the hackLoadOfSensor flag), which is the key of DoipTable.Sensors
        /// (central &lt;&lt; 12 | number) and what TTAdres.Equals allows for function 20.
        /// </summary>
        AXC = SENSOR_MOMX,

        /// <summary>Fan coil unit (FncShort "FCU"; IniWriter writes fanCoilFunctions as 22).</summary>
        FanTemperaturController = 22,
        /// <summary>Same code as <see cref="FanTemperaturController"/>, the name FormMain's hierarchic list uses.</summary>
        FANCOILCONTROL = FanTemperaturController,

        /// <summary>Constant light control (FncShort "CLC").</summary>
        CLC = 25,

        /// <summary>Audio zone object (AV_ZONE 31 in IniReader pass 2).</summary>
        AV_ZONE = 31,

        /// <summary>Key / push button (FncShort "KEY"; BINARY_INPUT_MOMX 52 in IniReader pass 2).</summary>
        BUTTON = 52,

        /// <summary>Binary input / security zone (FncShort[61] "SEC"; BINARY_OUTPUT_MOMX 61; FormInputDef.TouchPanels zone &lt; 256).</summary>
        BINARYINPUT = 61,

        /// <summary>
        /// Sensor-type function that FncSelector fills like a sensor (case 20 / case 65,
        /// "climates"), whose load is a sensor key with the central in the top four bits.
        /// </summary>
        SENSEXT = 65,
        /// <summary>Same code as <see cref="SENSEXT"/>, as TTFncSet's load conversion names it.</summary>
        GS = SENSEXT,

        /// <summary>Clock line (GetNextFunctionAdress(69, …) for TTClockLine; FormMain tags clocks {69, key}).</summary>
        FUNC_CLOCK = 69,

        /// <summary>Parent function "input of an interface" (FncSelector tests mParentFnc == 100 with the interface kind as option).</summary>
        DEFAULT_FROM_INTERFACE = 100,

        /// <summary>Motor (FncShort "MOT"; MOTOR_MOMX 103 in IniReader pass 2).</summary>
        MOTOR = 103,

        /// <summary>Input function (FncShort 110..117 "INP"; the first of that range).</summary>
        INPUT = 110,

        /// <summary>Audio source object (AV_SOURCE 119 in IniReader pass 2).</summary>
        AV_SOURCE = 119,
        /// <summary>Other AV device object (AV_OTHER 129 in IniReader pass 2).</summary>
        AV_OTHER = 129,

        /// <summary>Security group (FncShort[189] "SEC"; Galaxy zones of 256 and above).</summary>
        SEC_GRP = 189,

        // The codes below are not fixed by anything in the code base. They are numbered on from
        // the last known code (220, tunable white) so they hit no code that the program handles
        // otherwise; each keeps TTFncSet's read and write conversions inverse to each other.

        /// <summary>Function whose options and action are preset (ProgrammingConstants.OPT_ENHELP / ACT_ENHELP).</summary>
        ENHELP = 221,
        /// <summary>Function with three timing bytes, preset to BSCVals.MSEC_200 and ProgrammingConstants.OPT_BSCDEF.</summary>
        BSC = 222,
        /// <summary>Function whose stored action field holds its load (read moves it to the load, write back).</summary>
        APSIGNAL = 223,
        /// <summary>
        /// Same code as <see cref="APSIGNAL"/>: CheckTTFncSet treats GP like APSIGNAL, and only the
        /// APSIGNAL write step undoes it.
        /// </summary>
        GP = APSIGNAL,
        /// <summary>Stored code that reading turns into <see cref="INF"/>; INF and MJMOTION are written back as this code.</summary>
        Motion = 224,
        /// <summary>Working code of a stored <see cref="Motion"/> set; with ActionMask.ACTSEND it takes a condition.</summary>
        INF = 225,
        /// <summary>Second working code that is written back as <see cref="Motion"/>.</summary>
        MJMOTION = 226,
        /// <summary>Stored function selector; reading turns it into <see cref="AUDREG"/>.</summary>
        FNCSEL = 227,
        /// <summary>Working code of a function selector set (written as FNCSEL on a central other than 0).</summary>
        AUDREG = 228,
        /// <summary>Log counters; a stored load of 0 or 1 moves to the action, the load becomes 2.</summary>
        LOGCOUNTERS = 229,
        /// <summary>Function whose stored action field holds its level.</summary>
        MORE = 230,
        /// <summary>Blink function; its function selector function is <see cref="BNLINK"/>.</summary>
        BLINK = 231,
        /// <summary>Function selector function of <see cref="BLINK"/>.</summary>
        BNLINK = 232,
        /// <summary>Temperature selection; its function selector function is <see cref="REG"/>.</summary>
        SELTEMP = 233,
        /// <summary>Override function; always takes a condition.</summary>
        OVERRIDE = 234,
        /// <summary>Infrared function; ActionMask.ACTLEARN and ACTLEARN100 take a condition.</summary>
        INFRARED = 235,
        /// <summary>Marker written into data byte 0 of a stored FNCSEL set.</summary>
        MFNCSEL = 236,
        /// <summary>Sensor heating/cooling function without loads (IniReader sets its three loads to -1).</summary>
        TH = 237,
        /// <summary>Sensor heating/cooling function without loads (IniReader sets its three loads to -1).</summary>
        ZT = 238,
        /// <summary>Card reader: read PIID (FormInputDef sets its action to 0xFF for a new selection).</summary>
        READ_PIID = 239,
        /// <summary>Card reader: read PIID, PWB variant.</summary>
        READ_PIID_PWB = 240,
        /// <summary>Card reader: read PIID, advanced variant.</summary>
        READ_PIID_ADV = 241,
        /// <summary>Sensor selector entry that opens the light-sensor search of a 4-sensor interface.</summary>
        SEARCH_AURUS_LIGHT_CITY_SENSOR = 242,
    }
}
