using System;

namespace be.cyladex.irtable.Exceptions
{
    /// <summary>
    /// Pasted text is not an IR code in hex; the message says why.
    /// </summary>
    public class InvalidClipBoardDataException : Exception
    {
        public InvalidClipBoardDataException(string message)
            : base(message)
        {
        }
    }
}
