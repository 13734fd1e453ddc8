namespace be.cyladex.nbtbase.constants
{
    /// <summary>
    /// Function codes of a sensor slot as the control-method combo lists them and TTSensor prints
    /// them (0 none, 8 local mood, 15 flag, 22 fan coil, 56 steps AND, 57 steps OR).
    /// </summary>
    public enum Funcs
    {
        /// <summary>Slot not used.</summary>
        FUNC_NOTUSED = 0,
        /// <summary>Local mood.</summary>
        FUNC_OPMODE = 8,
        /// <summary>Flag.</summary>
        FUNC_MEMFLAG = 15,
        /// <summary>Fan coil unit.</summary>
        FUNC_FANCOIL = 22,
        /// <summary>Three loads as steps, AND.</summary>
        FUNC_STEPED_AND = 56,
        /// <summary>Three loads as steps, OR.</summary>
        FUNC_STEPED_OR = 57,
    }
}
