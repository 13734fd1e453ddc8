/*
 * Holds the host name and port of an SSH relay server, with no behavior.
 */
namespace be.cyladex.communication
{
    public class SshTunnelInfo
    {
        public string SshRelayServerName { get; set; }
        public int SshRelayServerPort { get; set; }
    }
}
