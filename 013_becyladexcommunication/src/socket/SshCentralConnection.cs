using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Net;
using System.Reactive.Subjects;
using System.Text;
using System.Threading.Tasks;
using be.cyladex.communication.Interfaces;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtbase.interfaces;
using be.cyladex.nbtbase.MetaData;
using Renci.SshNet;
using Renci.SshNet.Common;

namespace be.cyladex.communication.socket
{
    /// <summary>
    /// SSH and SCP straight to one central unit at host:port (the unit's own address, or the local
    /// end of a port forwarding). One SSH client and one SCP client are made on first use and
    /// connected again when they have dropped.
    /// </summary>
    public sealed class SshCentralConnection : ICentralConnectionService, INotifyPropertyChanged, ILogProvider, IDisposable
    {
        /// <summary>
        /// Script on the central unit that prints its serial number.
        /// </summary>
        public const string SERIAL_NUMBER_COMMAND = "/cyladex/system/getserialnumber.sh";
        /// <summary>
        /// File on the central unit that holds the identifier (a GUID) of the project it runs.
        /// </summary>
        public const string DOIP_IDENTIFIER_FILE = "/cyladex/jprosoft/doip.id";
        /// <summary>
        /// The project's clock and sensor files on the central unit; the second line of each is
        /// its version number (NbtMetaData).
        /// </summary>
        public const string CLOCK_FILE = "/cyladex/jprosoft/clocks.ini";
        public const string SENSOR_FILE = "/cyladex/jprosoft/sensors.ini";
        /// <summary>
        /// The project file the central unit keeps, and the name it gets locally (FormCom opens
        /// backup.nbt from the work folder after a receive).
        /// </summary>
        public const string NBT_FILE = "/cyladex/jprosoft/backup.nbt";
        public const string NBT_FILE_NAME = "backup.nbt";

        private readonly object _lock = new object();
        private readonly ConnectionInfo _connectionInfo;
        private readonly bool _validateHostKey;
        private readonly ISshFingerProvider _sshFingerProvider;
        private SshClient _sshClient;
        private ScpClient _scpClient;
        private ConnectionStatus _connectionStatus = ConnectionStatus.NotConnected;

        /// <summary>
        /// Replays the last 30 seconds, like the manager that merges this stream into its own.
        /// </summary>
        private readonly ReplaySubject<LogEntry> _relayLogStream = new ReplaySubject<LogEntry>(TimeSpan.FromSeconds(30));

        /// <param name="validateHostKey">when true, the server's host key must have the fingerprint
        /// the finger provider gives for host:port</param>
        public SshCentralConnection(string host, int port, NetworkCredential credentials, bool validateHostKey, ISshFingerProvider sshFingerProvider, int prosoftCentralUnitId)
        {
            _connectionInfo = new PasswordConnectionInfo(host, port, credentials.UserName, credentials.Password);
            _validateHostKey = validateHostKey;
            _sshFingerProvider = sshFingerProvider;
            ProsoftCentralUnitId = prosoftCentralUnitId;
        }

        public ConnectionMode SupportedConnectionMode { get { return ConnectionMode.Direct; } }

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

        /// <summary>
        /// The SSH client as it is, without connecting it; null before the first GetSshClient.
        /// </summary>
        public SshClient GetCurrentSshClientInstance()
        {
            return _sshClient;
        }

        public SshClient GetSshClient(CentralConnectionStatusInfo statusInfo)
        {
            lock (_lock)
            {
                if (IsDisposed) throw new ObjectDisposedException(ToString());
                if (_sshClient == null)
                {
                    _sshClient = new SshClient(_connectionInfo);
                    _sshClient.HostKeyReceived += OnHostKeyReceived;
                    _sshClient.ErrorOccurred += OnErrorOccurred;
                }
                if (!_sshClient.IsConnected) Connect(_sshClient, statusInfo);
                return _sshClient;
            }
        }

        public ScpClient GetScpClient(CentralConnectionStatusInfo statusInfo)
        {
            lock (_lock)
            {
                if (IsDisposed) throw new ObjectDisposedException(ToString());
                if (_scpClient == null)
                {
                    _scpClient = new ScpClient(_connectionInfo);
                    _scpClient.HostKeyReceived += OnHostKeyReceived;
                    _scpClient.ErrorOccurred += OnErrorOccurred;
                }
                if (!_scpClient.IsConnected) Connect(_scpClient, statusInfo);
                return _scpClient;
            }
        }

        public string GetSerialNumber()
        {
            return GetSerialNumber(new CentralConnectionStatusInfo());
        }

        public Task<string> GetSerialNumberAsync(CentralConnectionStatusInfo statusInfo)
        {
            return Task.Run(() => GetSerialNumber(statusInfo));
        }

        public Guid GetDoipIdentifier()
        {
            return GetDoipIdentifier(new CentralConnectionStatusInfo());
        }

        public Task<Guid> GetDoipIdentifierAsync(CentralConnectionStatusInfo statusInfo)
        {
            return Task.Run(() => GetDoipIdentifier(statusInfo));
        }

        public VersionInfo GetDoipVersionInfo()
        {
            return GetDoipVersionInfo(new CentralConnectionStatusInfo());
        }

        public Task<VersionInfo> GetDoipVersionInfoAsync(CentralConnectionStatusInfo statusInfo)
        {
            return Task.Run(() => GetDoipVersionInfo(statusInfo));
        }

        public void GetNbtFileFromCentral(string localDir, CentralConnectionStatusInfo statusInfo)
        {
            GetScpClient(statusInfo).Download(NBT_FILE, new FileInfo(Path.Combine(localDir, NBT_FILE_NAME)));
            Log("GetNbtFile", string.Format("Received the project file of central unit {0}", ProsoftCentralUnitId), EventLogEntryType.Information);
        }

        public Task GetNbtFileFromCentralAsync(string localDir, CentralConnectionStatusInfo statusInfo)
        {
            return Task.Run(() => GetNbtFileFromCentral(localDir, statusInfo));
        }

        public void Dispose()
        {
            lock (_lock)
            {
                if (IsDisposed) return;
                IsDisposed = true;
                // Dispose disconnects a connected client.
                if (_sshClient != null) _sshClient.Dispose();
                if (_scpClient != null) _scpClient.Dispose();
                ConnectionStatus = ConnectionStatus.NotConnected;
                _relayLogStream.OnCompleted();
            }
        }

        private string GetSerialNumber(CentralConnectionStatusInfo statusInfo)
        {
            SshCommand command = GetSshClient(statusInfo).RunCommand(SERIAL_NUMBER_COMMAND);
            return command.Result.Trim();
        }

        private Guid GetDoipIdentifier(CentralConnectionStatusInfo statusInfo)
        {
            return Guid.Parse(DownloadText(DOIP_IDENTIFIER_FILE, statusInfo).Trim());
        }

        /// <summary>
        /// The version of each file is its second line; the first is the "TTHIF" frame.
        /// </summary>
        private VersionInfo GetDoipVersionInfo(CentralConnectionStatusInfo statusInfo)
        {
            VersionInfo versionInfo = new VersionInfo();
            versionInfo.SetFileVersion(FileVersionTypes.NbtClock, ReadVersionLine(DownloadText(CLOCK_FILE, statusInfo)));
            versionInfo.SetFileVersion(FileVersionTypes.NbtSensor, ReadVersionLine(DownloadText(SENSOR_FILE, statusInfo)));
            return versionInfo;
        }

        private static int ReadVersionLine(string fileText)
        {
            using (StringReader reader = new StringReader(fileText))
            {
                reader.ReadLine();
                return int.Parse(reader.ReadLine(), CultureInfo.InvariantCulture);
            }
        }

        private string DownloadText(string remoteFile, CentralConnectionStatusInfo statusInfo)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                GetScpClient(statusInfo).Download(remoteFile, ms);
                return Encoding.UTF8.GetString(ms.ToArray());
            }
        }

        private void Connect(BaseClient client, CentralConnectionStatusInfo statusInfo)
        {
            statusInfo.CurrentState = State.ConnectingToCentralUnit;
            ConnectionStatus = ConnectionStatus.Connecting;
            try
            {
                client.Connect();
            }
            catch (Exception ex)
            {
                statusInfo.LastException = ex;
                ConnectionStatus = ex is SshAuthenticationException ? ConnectionStatus.AuthenticationError : ConnectionStatus.Error;
                Log("Connection", string.Format("Failed to connect to central unit {0} at {1}:{2}. {3}", ProsoftCentralUnitId, _connectionInfo.Host, _connectionInfo.Port, ex.Message), ex.StackTrace, EventLogEntryType.Error);
                throw;
            }
            statusInfo.CurrentState = State.Connected;
            ConnectionStatus = ConnectionStatus.Connected;
            Log("Connection", string.Format("Connected {0} to central unit {1} at {2}:{3}", client.GetType().Name, ProsoftCentralUnitId, _connectionInfo.Host, _connectionInfo.Port), EventLogEntryType.Information);
        }

        /// <summary>
        /// Without validation every host key is taken: a unit reached through a forwarded port
        /// shows its key under the forwarding's local address.
        /// </summary>
        private void OnHostKeyReceived(object sender, HostKeyEventArgs e)
        {
            if (!_validateHostKey) return;
            e.CanTrust = e.FingerPrintSHA256 == _sshFingerProvider.GetFingerPrint(_connectionInfo.Host, _connectionInfo.Port);
            if (!e.CanTrust)
                Log("Connection", string.Format("Host key {0} of central unit {1} is not trusted", e.FingerPrintSHA256, ProsoftCentralUnitId), EventLogEntryType.Error);
        }

        /// <summary>
        /// A dropped connection shows as NotConnected; the next call connects again.
        /// </summary>
        private void OnErrorOccurred(object sender, ExceptionEventArgs e)
        {
            Log("Connection", string.Format("Connection to central unit {0} failed. {1}", ProsoftCentralUnitId, e.Exception.Message), e.Exception.StackTrace, EventLogEntryType.Error);
            ConnectionStatus = ConnectionStatus.NotConnected;
        }

        private void Log(string action, string message, EventLogEntryType entryType)
        {
            Log(action, message, null, entryType);
        }

        private void Log(string action, string message, string stackTrace, EventLogEntryType entryType)
        {
            if (IsDisposed) return;
            _relayLogStream.OnNext(new LogEntry(Origin.Communication, action, GetType().Name, message, stackTrace, entryType) { CentralUnitIdentifier = ProsoftCentralUnitId.ToString() });
        }

        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged == null) return;
            PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
