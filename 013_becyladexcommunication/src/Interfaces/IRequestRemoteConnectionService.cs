using System;
using System.Threading.Tasks;
using be.cyladex.nbtbase.interfaces;

namespace be.cyladex.communication.Interfaces
{
    /// <summary>
    /// Asks a central unit to open a reverse SSH tunnel to a relay server.
    /// </summary>
    public interface IRequestRemoteConnectionService : ILogProvider, IDisposable
    {
        bool IsDisposed { get; }
        Task SendRequestForRemoteConnectionAsync(CentralConnectionStatusInfo statusInfo);
    }
}
