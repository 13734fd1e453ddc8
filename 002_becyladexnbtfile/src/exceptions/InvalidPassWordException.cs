using System;

namespace be.cyladex.nbtfile.exceptions
{
    /// <summary>
    /// A password that cannot be stored (UserTable.SetPassWordForGroup); the message tells why.
    /// </summary>
    public class InvalidPassWordException : Exception
    {
        public InvalidPassWordException(string message)
            : base(message)
        {
        }
    }
}
