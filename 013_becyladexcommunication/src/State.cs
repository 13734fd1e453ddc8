namespace be.cyladex.communication
{
    /// <summary>
    /// The step a connection to a central unit is in, shown to the user through
    /// CentralConnectionStatusInfo.CurrentState while the connection is made.
    /// </summary>
    public enum State
    {
        Idle = 0,
        RequestingRemoteConnection = 1,
        WaitingForValidTunnelInfo = 2,
        ConnectingToCentralUnit = 3,
        VerifyingCentralUnit = 4,
        Connected = 5
    }
}
