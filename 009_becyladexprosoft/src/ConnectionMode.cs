namespace be.cyladex.prosoft
{
    /// <summary>
    /// How the open workspace reaches its central units: Offline is a project opened from a file
    /// or made new, whose central units are reached locally (USB or IP); Remote is an installation
    /// opened from the cloud, reached through the relay; RemoteDeploy is a cloud installation whose
    /// central units take their public addresses from the cloud entries.
    /// </summary>
    public enum ConnectionMode
    {
        Offline = 0,
        Remote = 1,
        RemoteDeploy = 2
    }
}
