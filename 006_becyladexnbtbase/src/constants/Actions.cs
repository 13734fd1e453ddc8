namespace be.cyladex.nbtbase.constants
{
    /// <summary>
    /// Bus action codes: the "act" byte of a function set (TTFncSet.Act), cast to this type by
    /// FncSelector, FormInputDef, the OLED table and the devices. Each function family reads the
    /// byte in its own way, so one code can carry a name per family; such names are declared as
    /// the same value and never stand as two case labels of one switch.
    /// </summary>
    public enum Actions : byte
    {
        // Motor actions (function 6). FncSelector offers 6..15 and 17 and fills the level list of
        // each; the OLED table's fallback arrows take 7/9 as "up/open" and 8/10 as "down/close".

        /// <summary>Start/stop (FncSelector action 6): one START_STOP level, ON/OFF in the IR/RS232 view.</summary>
        ENDPOINT_DOWN = 6,
        /// <summary>Go towards the zero end (action 7); its level list carries the zero-end text.</summary>
        START_DOWN = 7,
        /// <summary>Go towards the hundred end (action 8); its level list carries the hundred-end text.</summary>
        STOP_DOWN = 8,
        /// <summary>Go towards the zero end, continuous (action 9).</summary>
        START_UP = 9,
        /// <summary>Go towards the hundred end, continuous (action 10).</summary>
        STOP_UP = 10,
        /// <summary>Go to position (action 11); the Module view adds the 101..201 toggle levels.</summary>
        ENDPOINT_GO_TO_POSITION = 11,
        /// <summary>Set slat position (action 12): a position list.</summary>
        ENDPOINT_LVL = 12,
        /// <summary>Old slat control (action 13): levels 20 % down to 1 %.</summary>
        SPEED = 13,
        /// <summary>Limit switch (action 14, levels 202 zero end / 203 hundred end); ActionMask.EDGEMTR.</summary>
        LIMIT_SWITCH_CHECK = 14,
        /// <summary>Sun function (action 15): ON/OFF levels.</summary>
        UP_DOWN = 15,
        /// <summary>The ON/OFF motor action that FncSelector does not offer (16, between sun and continuous start/stop).</summary>
        SAVED_UP_DOWN = 16,
        /// <summary>Continuous start/stop (action 17).</summary>
        ENDPOINT_TO_POSITION = 17,

        /// <summary>Motor arrow up (TTMotorBase.GetArrow): the same code as <see cref="START_DOWN"/>.</summary>
        Up = START_DOWN,
        /// <summary>Motor arrow down (TTMotorBase.GetArrow): the same code as <see cref="STOP_DOWN"/>.</summary>
        Down = STOP_DOWN,
        /// <summary>Motor arrow up, continuous: the same code as <see cref="START_UP"/>.</summary>
        LevelUp = START_UP,
        /// <summary>Motor arrow down, continuous: the same code as <see cref="STOP_UP"/>.</summary>
        LevelDown = STOP_UP,
        /// <summary>Slat action that needs a motor with slats (TTMotorBase.SupportsAction): the same code as <see cref="ENDPOINT_LVL"/>.</summary>
        AngleUp = ENDPOINT_LVL,
        /// <summary>Slat action that needs a motor with slats (TTMotorBase.SupportsAction): the same code as <see cref="SPEED"/>.</summary>
        AngleDown = SPEED,
        /// <summary>Motor "open" in the OLED table (arrow up): the same code as <see cref="START_DOWN"/>.</summary>
        open = START_DOWN,
        /// <summary>Motor "close" in the OLED table (arrow down): the same code as <see cref="STOP_DOWN"/>.</summary>
        close = STOP_DOWN,

        // Dimmer and local mood actions: the OLED table reads 18 as up and 19 as down.

        /// <summary>Dim up (OLED arrow up).</summary>
        up = 18,
        /// <summary>Dim down (OLED arrow down).</summary>
        down = 19,

        // Sensor actions (function 20/65): ShortNames menus 21 SENS_TARGET_UP and 22
        // SENS_TARGET_DOWN, the OLED table's "Temp +" and "Temp -" arrows; FncSelector's action 87
        // (TEMPERATURE) lists the manual target levels.

        /// <summary>Target temperature up; may use coupled OLED buttons.</summary>
        TARGETBASE1 = 21,
        /// <summary>Target temperature down; may use coupled OLED buttons.</summary>
        TARGETBASE2 = 22,
        /// <summary>Set a target temperature (FncSelector action 87); may use coupled OLED buttons.</summary>
        TARGET = 87,

        // Audio zone actions (function 31/66), as FncSelector's level lists and ShortNames' menu
        // codes number them.

        /// <summary>Zone volume up (ShortNames 32 AUD_VOL_UP; OLED arrow "Volume-up").</summary>
        AUDIOUP = 32,
        /// <summary>Zone volume down (ShortNames 33 AUD_VOL_DOWN; OLED arrow "Volume-down").</summary>
        AUDIODOWN = 33,
        /// <summary>Volume up as the amplifier code table names it ("VOLUME UP"): the same code as <see cref="AUDIOUP"/>.</summary>
        VOL_UP = AUDIOUP,
        /// <summary>Volume down as the amplifier code table names it ("VOLUME DOWN"): the same code as <see cref="AUDIODOWN"/>.</summary>
        VOL_DOWN = AUDIODOWN,
        /// <summary>Audio zone run action that may use coupled OLED buttons: the volume-up code.</summary>
        BASIC_ACTION_SHORT_RUN = AUDIOUP,
        /// <summary>Audio zone run action that may use coupled OLED buttons: the volume-down code.</summary>
        BASIC_ACTION_LONG_RUN = AUDIODOWN,

        /// <summary>System on ("SYSTEM ON"): the "on" action FncSelector lists beside 37 (ON/OFF in the schedule view).</summary>
        DIM = 36,
        /// <summary>System off ("SYSTEM OFF"): an "off" action of FncSelector's audio lists.</summary>
        SOURCE_PWR_OFF = 37,
        /// <summary>All zones off ("ALL ZONES OFF"): the other "off" action of FncSelector's audio lists.</summary>
        SOURCE_VOL_OFF = 46,

        /// <summary>Select source 1 (FncSelector InputNrToSource(1)).</summary>
        SOURCE_SELECT_1 = 38,
        /// <summary>Select source 2.</summary>
        SOURCE_SELECT_2 = 39,
        /// <summary>Select source 3.</summary>
        SOURCE_SELECT_3 = 40,
        /// <summary>Select source 4.</summary>
        SOURCE_SELECT_4 = 41,
        /// <summary>Select source 5.</summary>
        SOURCE_SELECT_5 = 42,
        /// <summary>Select source 6.</summary>
        SOURCE_SELECT_6 = 71,
        /// <summary>Select source 7.</summary>
        SOURCE_SELECT_7 = 72,
        /// <summary>Select source 8.</summary>
        SOURCE_SELECT_8 = 73,

        /// <summary>Set the zone volume (FncSelector action 59, levels from the "VOLUME SET n" codes).</summary>
        AUDIO_VOL_SET = 59,
        /// <summary>Volume set as the amplifier code table names it: the same code as <see cref="AUDIO_VOL_SET"/>.</summary>
        SOURCE_VOL_SET = AUDIO_VOL_SET,

        /// <summary>Mute (ShortNames 77 AUD_MUTE; "MUTE").</summary>
        A_MUTE = 77,

        // Audio source actions. The presets follow ShortNames' AUD_PRESET0..9 (78..87) and the
        // runtime's "preset78".."preset87" attributes; next/previous follow AUD_NEXT 88 and
        // AUD_PREV 89 (the OLED table's track arrows).

        /// <summary>Preset + ("PRESET +").</summary>
        SRC_PRESET_UP = 88,
        /// <summary>Preset - ("PRESET -").</summary>
        SRC_PRESET_DOWN = 89,
        /// <summary>Preset 0 (AUD_PRESET0), the tenth code "PRESET 9".</summary>
        SRC_PRESET_0 = 78,
        /// <summary>Preset 1, code "PRESET 0".</summary>
        SRC_PRESET_1 = 79,
        /// <summary>Preset 2, code "PRESET 1".</summary>
        SRC_PRESET_2 = 80,
        /// <summary>Preset 3, code "PRESET 2".</summary>
        SRC_PRESET_3 = 81,
        /// <summary>Preset 4, code "PRESET 3".</summary>
        SRC_PRESET_4 = 82,
        /// <summary>Preset 5, code "PRESET 4".</summary>
        SRC_PRESET_5 = 83,
        /// <summary>Preset 6, code "PRESET 5".</summary>
        SRC_PRESET_6 = 84,
        /// <summary>Preset 7, code "PRESET 6".</summary>
        SRC_PRESET_7 = 85,
        /// <summary>Preset 8, code "PRESET 7".</summary>
        SRC_PRESET_8 = 86,
        /// <summary>Preset 9, code "PRESET 8".</summary>
        SRC_PRESET_9 = 87,

        // Play, stop and the ten extras are not numbered by the code base; they take the audio
        // codes no FncSelector list or menu uses (44, 45 and 61..70).

        /// <summary>Play ("PLAY").</summary>
        SRC_PLAY = 44,
        /// <summary>Stop ("STOP").</summary>
        SRC_STOP = 45,
        /// <summary>Extra 1 ("EXTRA 1").</summary>
        SRC_EXTRA1 = 61,
        /// <summary>Extra 2 ("EXTRA 2").</summary>
        SRC_EXTRA2 = 62,
        /// <summary>Extra 3 ("EXTRA 3").</summary>
        SRC_EXTRA3 = 63,
        /// <summary>Extra 4 ("EXTRA 4").</summary>
        SRC_EXTRA4 = 64,
        /// <summary>Extra 5 ("EXTRA 5").</summary>
        SRC_EXTRA5 = 65,
        /// <summary>Extra 6 ("EXTRA 6").</summary>
        SRC_EXTRA6 = 66,
        /// <summary>Extra 7 ("EXTRA 7").</summary>
        SRC_EXTRA7 = 67,
        /// <summary>Extra 8 ("EXTRA 8").</summary>
        SRC_EXTRA8 = 68,
        /// <summary>Extra 9 ("EXTRA 9").</summary>
        SRC_EXTRA9 = 69,
        /// <summary>Extra 10 ("EXTRA 10").</summary>
        SRC_EXTRA10 = 70,

        // The source extras as the GUI file names them: IniWriter writes the code each finds as
        // attribute "extra" + action, in this order.

        /// <summary>Extra 1 of a source, shown as volume up: the same code as <see cref="SRC_EXTRA1"/>.</summary>
        VolumeUp = SRC_EXTRA1,
        /// <summary>Extra 2 of a source, shown as volume down: the same code as <see cref="SRC_EXTRA2"/>.</summary>
        VolumeDown = SRC_EXTRA2,
        /// <summary>Extra 3 of a source: the same code as <see cref="SRC_EXTRA3"/>.</summary>
        TwinPresetM = SRC_EXTRA3,
        /// <summary>Extra 4 of a source: the same code as <see cref="SRC_EXTRA4"/>.</summary>
        TwinPresetC = SRC_EXTRA4,
        /// <summary>Extra 5 of a source: the same code as <see cref="SRC_EXTRA5"/>.</summary>
        Setting1 = SRC_EXTRA5,
        /// <summary>Extra 6 of a source: the same code as <see cref="SRC_EXTRA6"/>.</summary>
        Setting2 = SRC_EXTRA6,
        /// <summary>Extra 7 of a source: the same code as <see cref="SRC_EXTRA7"/>.</summary>
        StepUp = SRC_EXTRA7,
        /// <summary>Extra 8 of a source: the same code as <see cref="SRC_EXTRA8"/>.</summary>
        StepDown = SRC_EXTRA8,
        /// <summary>Extra 9 of a source: the same code as <see cref="SRC_EXTRA9"/>.</summary>
        BassUp = SRC_EXTRA9,
        /// <summary>Extra 10 of a source: the same code as <see cref="SRC_EXTRA10"/>.</summary>
        BassDown = SRC_EXTRA10,
    }
}
