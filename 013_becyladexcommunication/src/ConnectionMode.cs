namespace be.cyladex.communication
{
    /// <summary>
    /// How a central connection service reaches the central unit: straight to its address, or
    /// through a reverse SSH tunnel over a relay server.
    /// </summary>
    public enum ConnectionMode
    {
        Direct = 0,
        Tunnel = 1
    }
}
