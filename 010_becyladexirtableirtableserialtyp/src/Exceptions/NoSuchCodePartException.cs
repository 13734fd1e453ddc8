using System;

namespace be.cyladex.irtable.Exceptions
{
    /// <summary>
    /// A code has no part with the asked number (parts are numbered from 1).
    /// </summary>
    public class NoSuchCodePartException : Exception
    {
        public NoSuchCodePartException(string message)
            : base(message)
        {
        }
    }
}
