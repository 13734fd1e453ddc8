using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Net;
using System.Reactive.Subjects;
using be.cyladex.communication.Interfaces;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtbase.interfaces;
using Renci.SshNet;
using Renci.SshNet.Common;

namespace be.cyladex.communication.socket
{
    /// <summary>
    /// An SSH connection to the relay server of a reverse tunnel, with a local port forwarded to
    /// the tunnel's port on that server: a connection to GetBoundAdress():GetBoundPort() reaches
    /// the central unit at the other end of the tunnel. Made and connected in the constructor.
    /// </summary>
    public sealed class SshLocalPortForwardingConnection : INotifyPropertyChanged, ILogProvider, IDisposable
    {
        /// <summary>
        /// The relay server's own SSH port; SshTunnelInfo.SshRelayServerPort is the tunnel's port
        /// on that server.
        /// </summary>
        public const int SSH_RELAY_SERVER_SSH_PORT = 22;

        /// <summary>
        /// The tunnel's port listens on the relay server's loopback.
        /// </summary>
        private const string TUNNEL_HOST = "localhost";

        private readonly object _lock = new object();
        private readonly SshClient _sshClient;
        private readonly ForwardedPortLocal _forwardedPort;
        private readonly bool _validateHostKey;
        private readonly ISshFingerProvider _sshFingerProvider;
        private readonly SshTunnelInfo _sshTunnelInfo;
        private ConnectionStatus _connectionStatus = ConnectionStatus.NotConnected;
        private readonly ReplaySubject<LogEntry> _relayLogStream = new ReplaySubject<LogEntry>(TimeSpan.FromSeconds(30));

        /// <param name="useLocalhostAsBinding">bind the local end to "localhost" rather than to
        /// 127.0.0.1</param>
        /// <param name="validateHostKey">when true, the relay server's host key must have the
        /// fingerprint the finger provider gives for it</param>
        public SshLocalPortForwardingConnection(ISshFingerProvider sshFingerProvider, NetworkCredential sshRelayServerCredentials, SshTunnelInfo sshTunnelInfo,
            bool useLocalhostAsBinding, bool validateHostKey, int prosoftCentralUnitId)
        {
            _sshFingerProvider = sshFingerProvider;
            _validateHostKey = validateHostKey;
            _sshTunnelInfo = sshTunnelInfo;
            ProsoftCentralUnitId = prosoftCentralUnitId;

            _sshClient = new SshClient(new PasswordConnectionInfo(sshTunnelInfo.SshRelayServerName, SSH_RELAY_SERVER_SSH_PORT,
                sshRelayServerCredentials.UserName, sshRelayServerCredentials.Password));
            _sshClient.HostKeyReceived += OnHostKeyReceived;
            _sshClient.ErrorOccurred += OnErrorOccurred;
            // Port 0: the system picks a free local port, read back through GetBoundPort.
            _forwardedPort = new ForwardedPortLocal(useLocalhostAsBinding ? "localhost" : IPAddress.Loopback.ToString(), 0,
                TUNNEL_HOST, (uint)sshTunnelInfo.SshRelayServerPort);
            _forwardedPort.Exception += OnErrorOccurred;

            ConnectionStatus = ConnectionStatus.Connecting;
            try
            {
                _sshClient.Connect();
                _sshClient.AddForwardedPort(_forwardedPort);
                _forwardedPort.Start();
            }
            catch (Exception ex)
            {
                ConnectionStatus = ex is SshAuthenticationException ? ConnectionStatus.AuthenticationError : ConnectionStatus.Error;
                Log(string.Format("Failed to open the port forwarding to {0}:{1} for central unit {2}. {3}", sshTunnelInfo.SshRelayServerName,
                    sshTunnelInfo.SshRelayServerPort, ProsoftCentralUnitId, ex.Message), ex.StackTrace, EventLogEntryType.Error);
                _sshClient.Dispose();
                throw;
            }
            ConnectionStatus = ConnectionStatus.Connected;
            Log(string.Format("Forwarding {0}:{1} to port {2} of relay server {3} for central unit {4}", _forwardedPort.BoundHost, _forwardedPort.BoundPort,
                sshTunnelInfo.SshRelayServerPort, sshTunnelInfo.SshRelayServerName, ProsoftCentralUnitId), null, EventLogEntryType.Information);
        }

        public bool IsDisposed { get; private set; }

        public int ProsoftCentralUnitId { get; private set; }

        public IObservable<LogEntry> LogStream { get { return _relayLogStream; } }

        public ConnectionStatus ConnectionStatus
        {
            get { return _connectionStatus; }
            private set
            {
                if (_connectionStatus == value) return;
                _connectionStatus = value;
                FirePropertyChanged("ConnectionStatus");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public string GetBoundAdress()
        {
            if (IsDisposed) throw new ObjectDisposedException(ToString());
            return _forwardedPort.BoundHost;
        }

        public int GetBoundPort()
        {
            if (IsDisposed) throw new ObjectDisposedException(ToString());
            return (int)_forwardedPort.BoundPort;
        }

        public void Dispose()
        {
            lock (_lock)
            {
                if (IsDisposed) return;
                IsDisposed = true;
                try
                {
                    if (_forwardedPort.IsStarted) _forwardedPort.Stop();
                }
                finally
                {
                    _sshClient.Dispose();
                    ConnectionStatus = ConnectionStatus.NotConnected;
                    _relayLogStream.OnCompleted();
                }
            }
        }

        private void OnHostKeyReceived(object sender, HostKeyEventArgs e)
        {
            if (!_validateHostKey) return;
            e.CanTrust = e.FingerPrintSHA256 == _sshFingerProvider.GetFingerPrint(_sshTunnelInfo.SshRelayServerName, SSH_RELAY_SERVER_SSH_PORT);
            if (!e.CanTrust)
                Log(string.Format("Host key {0} of relay server {1} is not trusted", e.FingerPrintSHA256, _sshTunnelInfo.SshRelayServerName), null, EventLogEntryType.Error);
        }

        /// <summary>
        /// A dropped relay connection or a failed forward shows as NotConnected; the manager then
        /// builds a new forwarding.
        /// </summary>
        private void OnErrorOccurred(object sender, ExceptionEventArgs e)
        {
            Log(string.Format("Port forwarding for central unit {0} failed. {1}", ProsoftCentralUnitId, e.Exception.Message), e.Exception.StackTrace, EventLogEntryType.Error);
            if (!_sshClient.IsConnected) ConnectionStatus = ConnectionStatus.NotConnected;
        }

        private void Log(string message, string stackTrace, EventLogEntryType entryType)
        {
            if (IsDisposed) return;
            _relayLogStream.OnNext(new LogEntry(Origin.Communication, "Connection", GetType().Name, message, stackTrace, entryType) { CentralUnitIdentifier = ProsoftCentralUnitId.ToString() });
        }

        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged == null) return;
            PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
