using System;

namespace be.cyladex.irtable.Exceptions
{
    /// <summary>
    /// No AV interface (flasher) answered on the serial port.
    /// </summary>
    public class NoAVInterfaceException : Exception
    {
        public NoAVInterfaceException(string message)
            : base(message)
        {
        }
    }
}
