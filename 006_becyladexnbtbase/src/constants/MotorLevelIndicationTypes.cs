namespace be.cyladex.nbtbase.constants
{
    /// <summary>
    /// How a motor indicates its level, written as a number in the motor's option line. Only
    /// correction time keeps the corrections and custom end positions; any type but None counts
    /// as feedback. The code base fixes no number.
    /// </summary>
    public enum MotorLevelIndicationTypes
    {
        /// <summary>No level indication (no feedback).</summary>
        None = 0,
        /// <summary>Level from the run time with corrections (the default).</summary>
        CorrectionTime = 1,
    }
}
