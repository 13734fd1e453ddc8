namespace be.cyladex.communication
{
    /// <summary>
    /// The local link to a central unit: its USB (serial) port or its IP address.
    /// </summary>
    public enum ConnectionType
    {
        USB = 0,
        IP = 1
    }
}
