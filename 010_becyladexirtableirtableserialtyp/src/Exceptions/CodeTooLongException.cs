using System;

namespace be.cyladex.irtable.Exceptions
{
    /// <summary>
    /// A code part is longer than the flasher can hold (ClsCom.MAX_CODE_LENGTH bytes).
    /// </summary>
    public class CodeTooLongException : Exception
    {
        public CodeTooLongException(string message)
            : base(message)
        {
        }
    }
}
