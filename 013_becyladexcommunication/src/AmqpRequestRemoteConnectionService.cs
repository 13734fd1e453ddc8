using System;
using System.Diagnostics;
using System.Globalization;
using System.Net;
using System.Reactive.Subjects;
using System.Text;
using System.Threading.Tasks;
using be.cyladex.communication.Interfaces;
using be.cyladex.nbtbase.classes;
using RabbitMQ.Client;

namespace be.cyladex.communication
{
    /// <summary>
    /// Asks a central unit, through the cloud's AMQP broker, to open a reverse SSH tunnel to a
    /// relay server. The request goes to the installation's exchange with the unit's TDS number as
    /// routing key; it expires after the waiting time, so a unit that comes online later does not
    /// open a tunnel nobody waits for. The tunnel itself is then read from the cloud
    /// (ISshTunnelService).
    /// </summary>
    public sealed class AmqpRequestRemoteConnectionService : IRequestRemoteConnectionService
    {
        /// <summary>
        /// Exchange of an installation: {0} is the installation id.
        /// </summary>
        public const string INSTALLATION_EXCHANGE = "installation.{0}";
        /// <summary>
        /// Message type of the request.
        /// </summary>
        public const string REQUEST_REMOTE_CONNECTION = "RequestRemoteConnection";

        private readonly object _lock = new object();
        private readonly ReplaySubject<LogEntry> _relayLogStream = new ReplaySubject<LogEntry>(TimeSpan.FromSeconds(30));
        private IConnection _connection;

        public AmqpRequestRemoteConnectionService(IRegisterAmqpService registerToAmqpService, string amqpServer, int port, bool isSecurePort, string virtualHostName,
            NetworkCredential amqpCredentials, long installationId, int tdsNumber, int prosoftCentralUnitId, long deviceId, TimeSpan waitingOnTunnelTimeOut)
        {
            RegisterToAmqpService = registerToAmqpService;
            InstallationId = installationId;
            TdsNumber = tdsNumber;
            ProsoftCentralUnitId = prosoftCentralUnitId;
            DeviceId = deviceId;
            WaitingOnTunnelTimeOut = waitingOnTunnelTimeOut;

            ConnectionFactory = new ConnectionFactory
            {
                HostName = amqpServer,
                Port = port,
                VirtualHost = virtualHostName,
                UserName = amqpCredentials.UserName,
                Password = amqpCredentials.Password
            };
            ConnectionFactory.Ssl.Enabled = isSecurePort;
            ConnectionFactory.Ssl.ServerName = amqpServer;
        }

        public bool IsDisposed { get; private set; }

        public IObservable<LogEntry> LogStream { get { return _relayLogStream; } }

        private IRegisterAmqpService RegisterToAmqpService { get; set; }
        private ConnectionFactory ConnectionFactory { get; set; }
        private long InstallationId { get; set; }
        private int TdsNumber { get; set; }
        private int ProsoftCentralUnitId { get; set; }
        private long DeviceId { get; set; }
        private TimeSpan WaitingOnTunnelTimeOut { get; set; }

        /// <summary>
        /// Registers the device, then publishes the request and waits until the broker has taken
        /// it (publisher confirm), at most the waiting time.
        /// </summary>
        public async Task SendRequestForRemoteConnectionAsync(CentralConnectionStatusInfo statusInfo)
        {
            if (IsDisposed) throw new ObjectDisposedException(ToString());
            statusInfo.CurrentState = State.RequestingRemoteConnection;
            try
            {
                await RegisterToAmqpService.RegisterAsync(InstallationId, DeviceId);
                await Task.Run(() => Publish());
            }
            catch (Exception ex)
            {
                statusInfo.LastException = ex;
                Log(string.Format("Failed to request a remote connection to central unit {0}. {1}", ProsoftCentralUnitId, ex.Message), ex.StackTrace, EventLogEntryType.Error);
                throw;
            }
            Log(string.Format("Requested a remote connection to central unit {0} (TDS {1}) of installation {2}", ProsoftCentralUnitId, TdsNumber, InstallationId), null,
                EventLogEntryType.Information);
        }

        public void Dispose()
        {
            lock (_lock)
            {
                if (IsDisposed) return;
                IsDisposed = true;
                if (_connection != null) _connection.Dispose();
                _relayLogStream.OnCompleted();
            }
        }

        /// <summary>
        /// The body is "installationId;tdsNumber;prosoftCentralUnitId;deviceId".
        /// </summary>
        private void Publish()
        {
            _connection = ConnectionFactory.CreateConnection();
            using (IModel channel = _connection.CreateModel())
            {
                channel.ConfirmSelect();
                IBasicProperties properties = channel.CreateBasicProperties();
                properties.Type = REQUEST_REMOTE_CONNECTION;
                properties.Expiration = ((long)WaitingOnTunnelTimeOut.TotalMilliseconds).ToString(CultureInfo.InvariantCulture);
                string body = string.Join(";", InstallationId, TdsNumber, ProsoftCentralUnitId, DeviceId);
                channel.BasicPublish(string.Format(INSTALLATION_EXCHANGE, InstallationId), TdsNumber.ToString(CultureInfo.InvariantCulture), properties,
                    Encoding.UTF8.GetBytes(body));
                channel.WaitForConfirmsOrDie(WaitingOnTunnelTimeOut);
            }
            _connection.Close();
        }

        private void Log(string message, string stackTrace, EventLogEntryType entryType)
        {
            if (IsDisposed) return;
            _relayLogStream.OnNext(new LogEntry(Origin.Communication, "Connection", GetType().Name, message, stackTrace, entryType) { CentralUnitIdentifier = ProsoftCentralUnitId.ToString() });
        }
    }
}
