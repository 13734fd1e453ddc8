using System;

namespace be.cyladex.nbtbase.exceptions
{
    /// <summary>
    /// A failure while building a table or file for the central unit; the message says what
    /// failed.
    /// </summary>
    public class TTException : Exception
    {
        public TTException(string message)
            : base(message)
        {
        }
    }
}
