namespace be.cyladex.nbtbase.constants
{
    /// <summary>
    /// Actions of a GUI page button (GuiButton.mFncSet.Act) that IniWriter tests or writes. The
    /// runtime reads the URL group's actions: 0x65 goes to a page, 112 loads a target address from
    /// the level, option and data bytes, 0x71 looks up a video door phone; the audio source presets
    /// are read back as "preset78".."preset87", keyed 0..9.
    /// </summary>
    public enum FunctionAction : byte
    {
        /// <summary>Go to another page (the runtime's GOTO items carry act 0x65).</summary>
        NextPage = 101,
        /// <summary>Load a target address (function 216, act 112: level = central, option = function, data = number).</summary>
        LoadTarget = 112,
        /// <summary>Look up a video door phone by load (act 0x71); a floor plan item with a load gets it.</summary>
        VideoLookUpCam = 113,

        /// <summary>Preset 0, the cycle entry (GetPresetDisplayName(0), "preset78").</summary>
        PresetCycle = 78,
        /// <summary>Preset 1 ("preset79").</summary>
        Preset1 = 79,
        /// <summary>Preset 2.</summary>
        Preset2 = 80,
        /// <summary>Preset 3.</summary>
        Preset3 = 81,
        /// <summary>Preset 4.</summary>
        Preset4 = 82,
        /// <summary>Preset 5.</summary>
        Preset5 = 83,
        /// <summary>Preset 6.</summary>
        Preset6 = 84,
        /// <summary>Preset 7.</summary>
        Preset7 = 85,
        /// <summary>Preset 8.</summary>
        Preset8 = 86,
        /// <summary>Preset 9 ("preset87").</summary>
        Preset9 = 87,

        // Not fixed by the code base.

        /// <summary>Switch on; a dimmer relay with this action is written as a full dimmer.</summary>
        On = 1,
        /// <summary>Open a popup window (written as URL function 1005); numbered after <see cref="VideoLookUpCam"/>.</summary>
        PopupWindow = 114,
    }
}
