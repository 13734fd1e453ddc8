using System.Threading.Tasks;

namespace be.cyladex.communication.Interfaces
{
    /// <summary>
    /// The cloud's record of the reverse SSH tunnel a central unit has opened to a relay server.
    /// </summary>
    public interface ISshTunnelService
    {
        /// <summary>
        /// The relay server and port of the unit's tunnel; null or without server name when the
        /// unit has none open.
        /// </summary>
        SshTunnelInfo GetSshTunnelInfo(long centralUnitId);
        Task<SshTunnelInfo> GetSshTunnelInfoAsync(long centralUnitId);
        /// <summary>
        /// Forgets the unit's tunnel, so that a new one is asked for.
        /// </summary>
        void DeleteSshTunnelInfo(long centralUnitId);
    }
}
