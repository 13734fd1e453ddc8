namespace be.cyladex.nbtfile.doip.motors
{
    /// <summary>
    /// How a motor function drives its motor, written as a number on the function's option line.
    /// The number is the count of function sets the function uses: one start/stop set, an up and
    /// a down set, or up, down and stop (TTMotorFunctionModel shows the second set for every type
    /// but START_STOP and the third only for UP_DOWN_STOP).
    /// </summary>
    public enum MotorFunctionTypes
    {
        /// <summary>One set that starts and stops the motor; no separate run time per direction.</summary>
        START_STOP = 1,
        /// <summary>One set for up and one for down.</summary>
        UP_DOWN = 2,
        /// <summary>Sets for up, down and stop.</summary>
        UP_DOWN_STOP = 3,
    }
}
