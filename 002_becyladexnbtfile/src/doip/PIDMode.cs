namespace be.cyladex.nbtfile.doip
{
    /// <summary>
    /// How fast the control loop of a constant light control function follows the light sensor;
    /// the numbers are the ids of the PID mode choices (CLC_PIDMODE_1..3).
    /// </summary>
    public enum PIDMode
    {
        Normal = 0,
        Slow = 1,
        Fast = 2,
    }
}
