using System;
using System.ComponentModel;
using System.Threading.Tasks;
using be.cyladex.nbtbase.MetaData;
using Renci.SshNet;

namespace be.cyladex.communication.Interfaces
{
    /// <summary>
    /// A way to one central unit over SSH: straight (SshCentralConnection) or through a reverse
    /// tunnel (ReverseTunnelSshConnectionManager). Each call makes the connection when it is not
    /// there yet; the statusInfo shows how far that got. ConnectionStatus raises PropertyChanged.
    /// </summary>
    public interface ICentralConnectionService : INotifyPropertyChanged, IDisposable
    {
        ConnectionMode SupportedConnectionMode { get; }
        bool IsDisposed { get; }
        /// <summary>
        /// Number of the central unit in the project (CentralUnit.Nr).
        /// </summary>
        int ProsoftCentralUnitId { get; }
        ConnectionStatus ConnectionStatus { get; }

        Guid GetDoipIdentifier();
        Task<Guid> GetDoipIdentifierAsync(CentralConnectionStatusInfo statusInfo);
        VersionInfo GetDoipVersionInfo();
        Task<VersionInfo> GetDoipVersionInfoAsync(CentralConnectionStatusInfo statusInfo);
        /// <summary>
        /// Copies the project file that the central unit holds into localDir.
        /// </summary>
        void GetNbtFileFromCentral(string localDir, CentralConnectionStatusInfo statusInfo);
        Task GetNbtFileFromCentralAsync(string localDir, CentralConnectionStatusInfo statusInfo);
        string GetSerialNumber();
        Task<string> GetSerialNumberAsync(CentralConnectionStatusInfo statusInfo);
        /// <summary>
        /// A connected client for commands on the central unit.
        /// </summary>
        SshClient GetSshClient(CentralConnectionStatusInfo statusInfo);
        /// <summary>
        /// A connected client for copying files from and to the central unit.
        /// </summary>
        ScpClient GetScpClient(CentralConnectionStatusInfo statusInfo);
    }
}
