using System;

namespace be.cyladex.communication.Exceptions
{
    /// <summary>
    /// The reverse SSH tunnel leads to another central unit than the one asked for: the serial
    /// number behind it is not the expected one.
    /// </summary>
    public class InvalidReverseSshTunnelException : Exception
    {
        public InvalidReverseSshTunnelException(string message)
            : base(message)
        {
        }
    }
}
