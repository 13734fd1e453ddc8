using System;

namespace be.cyladex.irtable.Exceptions
{
    /// <summary>
    /// The flasher refused a command, or the serial port failed.
    /// </summary>
    public class ComException : Exception
    {
        public ComException(string message)
            : base(message)
        {
        }
    }
}
