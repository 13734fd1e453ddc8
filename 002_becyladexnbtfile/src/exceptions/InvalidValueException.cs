using System;

namespace be.cyladex.nbtfile.exceptions
{
    /// <summary>
    /// A value lies outside the range the device accepts, e.g. a sensor set-point that cannot be
    /// sent to the central unit.
    /// </summary>
    public class InvalidValueException : Exception
    {
        public InvalidValueException()
            : base("The value is out of range.")
        {
        }
    }
}
