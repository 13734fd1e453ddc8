namespace be.cyladex.nbtbase.constants
{
    /// <summary>
    /// Speed modes of a fan or fan coil. The number is also the speed count (TTFanCoil.GetSpeedCount,
    /// TTSensor copies it) and the key of the speed-mode combo (1 SPEED_NOCONTROL, 2 SPEED_LOWHIGH,
    /// 3 SPEED_LOWMEDHIGH). It is written to the project and GUI files as a number.
    /// </summary>
    public enum FanSupportedSpeeds : byte
    {
        /// <summary>Automatic, no speed control.</summary>
        AutomaticNoControl = 1,
        /// <summary>Low and high.</summary>
        TwoSteps = 2,
        /// <summary>Low, medium and high.</summary>
        ThreeSteps = 3,
    }
}
