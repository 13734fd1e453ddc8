using System;

namespace be.cyladex.irtable.Exceptions
{
    /// <summary>
    /// The flasher answered but did not finish the exchange in time (no code recorded, or the code was not sent).
    /// </summary>
    public class ComTimeOutException : Exception
    {
        public ComTimeOutException(string message)
            : base(message)
        {
        }
    }
}
