namespace be.cyladex.communication
{
    /// <summary>
    /// State of a connection to a central unit (a TDS port, an SSH connection or a tunnel). The
    /// values are ordered so that every state at or above Connected is a usable connection, as the
    /// callers test with ">= Connected".
    /// </summary>
    public enum ConnectionStatus
    {
        NotConnected = 0,
        Error = 1,
        AuthenticationError = 2,
        SEARCHING = 3,
        Connecting = 4,
        Authenticating = 5,
        Connected = 6,
        RestoredConnected = 7,
        Promiscuous = 8
    }
}
