/*
 * Keeps an SSH connection to one central unit that is reached through a reverse tunnel on a relay
 * server. Tunnel details come from the tunnel service. They are read at construction, or requested
 * over AMQP and then polled. Assigning them rebuilds the local port forwarding connection, and
 * replacing that connection disposes the central connection. A new central connection is then
 * opened over the forwarded local address and accepted only when the unit's serial number matches.
 * Every public operation either uses a live connection or first runs
 * GetValidReverseTunnelConnectionAsync. A background task sends an echo every 10 seconds, and the
 * logs of this class and its child connections are merged into LogStream.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Net;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Threading;
using System.Threading.Tasks;
using be.cyladex.communication.Exceptions;
using be.cyladex.communication.Interfaces;
using be.cyladex.nbtbase;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtbase.interfaces;
using be.cyladex.nbtbase.MetaData;
using Renci.SshNet;

namespace be.cyladex.communication.socket
{
    /// <summary>
    /// All state is per instance. One cancellation source, cancelled by Dispose, stops the
    /// keep-alive loop and any retry delay that is in progress.
    /// </summary>
    public sealed class ReverseTunnelSshConnectionManager : ICentralConnectionService, INotifyPropertyChanged, ILogProvider, IDisposable
    {
        /// <summary>
        /// Set at the start of each pass of the connect loop. Cleared once the serial number is
        /// verified or the retries run out, and ConnectionStatus reports Connecting while it is
        /// set.
        /// </summary>
        private bool _isConnecting;
        private SshLocalPortForwardingConnection _localPortForwardingConnection;
        /// <summary>
        /// Holds tunnel details whose far end returned the wrong serial number. IsValidTunnelInfo
        /// rejects new details with the same relay server and port, so the same tunnel is not tried
        /// again.
        /// </summary>
        private SshTunnelInfo _previousSshTunnelInfo;
        /// <summary>
        /// Shared by both failure branches of GetValidReverseTunnelConnectionAsync and kept across
        /// calls. It goes back to zero only after a connection is verified.
        /// </summary>
        private int _currentTotalReverseTunnelRetryCount;
        private SshTunnelInfo _sshTunnelInfo;
        private CancellationTokenSource _tokenSource = new CancellationTokenSource();
        private Task _keepAliveTask;
        private SshCentralConnection _centralConnectionService = null;

        /// <summary>
        /// Each item is a whole log stream. Late subscribers get only the items published in the
        /// last 30 seconds, and then the ones that follow.
        /// </summary>
        private ReplaySubject<IObservable<LogEntry>> _broadCastLogStream = new ReplaySubject<IObservable<LogEntry>>(TimeSpan.FromSeconds(30));

        /// <summary>
        /// Entries written by this class itself. Child connections publish through their own
        /// streams, which are added to the broadcast subject.
        /// </summary>
        private ReplaySubject<LogEntry> _relayLogStream = new ReplaySubject<LogEntry>(TimeSpan.FromSeconds(30));

        public ReverseTunnelSshConnectionManager(IRegisterAmqpService registerToAmqpService, ISshTunnelService sshTunnelService,
            ISshFingerProvider sshFingerProvider, long installationId, long centralUnitId,int prosoftCentralUnitId, string amqpServer, int port, bool isSecurePort, string virutalHostName,
            NetworkCredential amqpCredentials, NetworkCredential centralUnitCredentials, NetworkCredential sshRelayServerCredentials,
            int tdsNumber, long deviceId, int waitingOnTunnelTimeOut, int restServerConnectionRetryCount, int openReverseTunnelRetryCount,
            string expectedSerialNumber, bool useLocalhostAsBinding)
        {
             // Merge subscribes to every inner stream pushed into the broadcast subject. The relay
             // stream is pushed first, and the streams of the child connections follow as they are
             // created.
             LogStream = Observable.Merge(_broadCastLogStream);
            _broadCastLogStream.OnNext(_relayLogStream);

            DeviceId = deviceId;
            ProsoftCentralUnitId = prosoftCentralUnitId;
            UseLocalhostAsBinding = useLocalhostAsBinding;

            RegisterToAmqpService = registerToAmqpService;
            RestServerConnectionRetryCount = restServerConnectionRetryCount;
            OpenReverseTunnelRetryCount = openReverseTunnelRetryCount;
            SshFingerProvider = sshFingerProvider;
            CentralUnitCredentials = centralUnitCredentials;
            SshRelayServerCredentials = sshRelayServerCredentials;
            WaitingOnTunningTimeOut = waitingOnTunnelTimeOut;
            TdsNumber = tdsNumber;
            CentralUnitId = centralUnitId;
            InstallationId = installationId;
            AmqpServer = amqpServer;
            AmqpServerPort = port;
            VirutalHostName = virutalHostName;
            SshTunnelService = sshTunnelService;
            AmqpCredentials = amqpCredentials;
            ExpectedSerialNumber = expectedSerialNumber;
            IsSecurePort = isSecurePort;

            // The keep-alive loop starts before any connection exists. It only sends when both the
            // forwarding connection and the central connection are present, so it idles until
            // then.
            _keepAliveTask = Task.Factory.StartNew(KeepConnectionAlive, _tokenSource.Token, TaskCreationOptions.None, TaskScheduler.Default);

            try
            {
                // A synchronous read at startup. If the details are valid, the SshTunnelInfo
                // setter builds the forwarding connection right away.
                SshTunnelInfo tunnelInfo = sshTunnelService.GetSshTunnelInfo(CentralUnitId);
                if (IsValidTunnelInfo(tunnelInfo))
                {
                    SshTunnelInfo = tunnelInfo;
                    _relayLogStream.OnNext(new LogEntry(Origin.Communication, "Connection", GetType().Name,
                            string.Format("Set current tunnel information during startup for central unit {0}", CentralUnitId), EventLogEntryType.Information) { CentralUnitIdentifier = ProsoftCentralUnitId.ToString() });
                }
            }
            catch (Exception ex)
            {
                // Also catches errors that OnSshTunnelInfoChanged rethrows after it has deleted
                // the cloud record. The constructor therefore does not throw for tunnel problems.
                _relayLogStream.OnNext(new LogEntry(Origin.Communication, "Connection", GetType().Name,
                        string.Format("Failed set tunnel information for central unit {0}.{1}", CentralUnitId, ex.Message), ex.StackTrace, EventLogEntryType.Error) { CentralUnitIdentifier = ProsoftCentralUnitId.ToString() });
                // Assigning null disposes any forwarding connection that was just created, and no
                // new one is built.
                SshTunnelInfo = null;
                _relayLogStream.OnNext(new LogEntry(Origin.Communication, "Connection", GetType().Name,
                       string.Format("Set tunnel information to null for central unit {0}", CentralUnitId), EventLogEntryType.Warning) { CentralUnitIdentifier = ProsoftCentralUnitId.ToString() });
            }
        }

        public ConnectionMode SupportedConnectionMode { get { return ConnectionMode.Tunnel; } }

        public bool IsDisposed { get; private set; }
        private int WaitingOnTunningTimeOut { get; set; }
        private int TdsNumber { get; set; }
        private long InstallationId { get; set; }
        private long CentralUnitId { get; set; }
        private string AmqpServer { get; set; }
        private int AmqpServerPort { get; set; }
      
        public int ProsoftCentralUnitId { get; private set; }
        
        private string VirutalHostName { get; set; }
        private NetworkCredential AmqpCredentials { get; set; }
        private long DeviceId { get; set; }
        private NetworkCredential CentralUnitCredentials { get; set; }
        private NetworkCredential SshRelayServerCredentials { get; set; }
        private IRequestRemoteConnectionService RequestRemoteConnectionService { get; set; }
        /// <summary>
        /// Assigning a value equal to the current one does nothing. This is why
        /// GetValidReverseTunnelConnectionAsync calls OnSshTunnelInfoChanged itself when the
        /// forwarding connection is missing or disposed.
        /// </summary>
        private SshTunnelInfo SshTunnelInfo
        {
            get { return _sshTunnelInfo; }
            set
            {
                if (_sshTunnelInfo == value) return;
                _sshTunnelInfo = value;
                OnSshTunnelInfoChanged();
            }
        }

        private ISshTunnelService SshTunnelService { get; set; }
        private ISshFingerProvider SshFingerProvider { get; set; }
        private string ExpectedSerialNumber { get; set; }
        private int RestServerConnectionRetryCount { get; set; }
        private int OpenReverseTunnelRetryCount { get; set; }
        private bool IsSecurePort { get; set; }
        private IRegisterAmqpService RegisterToAmqpService { get; set; }
        private bool UseLocalhostAsBinding { get; set; }

       
        /// <summary>
        /// The forwarding status wins until it reports Connected, and then the central connection's
        /// status is used. For example, forwarding Connected and central NotConnected gives
        /// NotConnected, or Connecting while a connect attempt runs. This relies on the enum order,
        /// where values at or above Connected count as connected.
        /// </summary>
        public ConnectionStatus ConnectionStatus
        {
            get
            {
                ConnectionStatus connectionStatus = ConnectionStatus.NotConnected;
                if (LocalPortForwardingConnection == null || CentralConnectionService == null)
                    connectionStatus = ConnectionStatus.NotConnected;
                else
                {
                    if (!(LocalPortForwardingConnection.ConnectionStatus == ConnectionStatus.Connected))
                        connectionStatus = LocalPortForwardingConnection.ConnectionStatus;
                    else
                        connectionStatus = CentralConnectionService.ConnectionStatus;
                }
                if (connectionStatus >= ConnectionStatus.Connected)
                    return connectionStatus;
                if (_isConnecting)
                    return ConnectionStatus.Connecting;

                return connectionStatus;
            }
        }

        /// <summary>
        /// The old instance is only unsubscribed, not disposed. Disposal happens in
        /// CreateReverseTunnelConnection, in Dispose, or through OnLocalPortForwardingChanged.
        /// </summary>
        private SshCentralConnection CentralConnectionService
        {
            get { return _centralConnectionService; }
            set
            {
                if (_centralConnectionService == value) return;

                // Moving the handler means only the current instance can raise ConnectionStatus
                // changes on this class.
                if (_centralConnectionService != null) _centralConnectionService.PropertyChanged -= CentralConnectionService_PropertyChanged;
                _centralConnectionService = value;
                if (_centralConnectionService != null) _centralConnectionService.PropertyChanged += CentralConnectionService_PropertyChanged;
                FirePropertyChanged("ConnectionStatus");

            }
        }

        /// <summary>
        /// Replacing the forwarding connection disposes the old one. OnLocalPortForwardingChanged
        /// then disposes the central connection, because that connection was opened over the old
        /// forwarded port.
        /// </summary>
        private SshLocalPortForwardingConnection LocalPortForwardingConnection
        {
            get { return _localPortForwardingConnection; }
            set
            {

                if (_localPortForwardingConnection == value) return;

                if (_localPortForwardingConnection != null) _localPortForwardingConnection.PropertyChanged -= LocalPortForwardingConnection_PropertyChanged;

                if (_localPortForwardingConnection != null && !_localPortForwardingConnection.IsDisposed) _localPortForwardingConnection.Dispose();

                _localPortForwardingConnection = value;

                if (_localPortForwardingConnection != null) _localPortForwardingConnection.PropertyChanged += LocalPortForwardingConnection_PropertyChanged;
                FirePropertyChanged("ConnectionStatus");

                // The central connection reference is kept but disposed.
                // CreateReverseTunnelConnection checks IsDisposed, so its next run builds a new
                // central connection.
                OnLocalPortForwardingChanged();

            }
        }

        public IObservable<LogEntry> LogStream { get; private set; }

        /// <summary>
        /// A second call throws. If another thread holds the lock on this instance, the call
        /// returns without disposing anything and IsDisposed stays false.
        /// </summary>
        public void Dispose()
        {
            if (IsDisposed) throw new ObjectDisposedException(ToString());
            bool flag = Monitor.TryEnter(this);
            if (!flag)
            {
                return;
            }
            try
            {
                try
                {
                    // Cancelling first stops the keep-alive loop and wakes any pending retry delay
                    // before the child connections are torn down.
                    _tokenSource.Cancel();
                    if (CentralConnectionService != null && !CentralConnectionService.IsDisposed) CentralConnectionService.Dispose();

                    if (LocalPortForwardingConnection != null && !LocalPortForwardingConnection.IsDisposed) LocalPortForwardingConnection.Dispose();
                    if (RequestRemoteConnectionService != null && !RequestRemoteConnectionService.IsDisposed) RequestRemoteConnectionService.Dispose();
                }
                catch (Exception)
                {
                }
                // Completing both subjects ends LogStream for its subscribers. This runs even when
                // disposing a child connection threw, because those errors are swallowed.
                _relayLogStream.OnCompleted();
                _broadCastLogStream.OnCompleted();


            }
            finally
            {
                IsDisposed = true;
                Monitor.Exit(this);
            }
        }
        /// <summary>
        /// Polls the tunnel service every 3 seconds until it returns valid details. Invalid
        /// details, including ones matching the rejected previous tunnel, keep it polling until
        /// WaitingOnTunningTimeOut seconds have passed since the first attempt.
        /// </summary>
        private async Task<SshTunnelInfo> GetValidTunnelInformationAsync(CentralConnectionStatusInfo statusInfo)
        {
            statusInfo.CurrentState = State.WaitingForValidTunnelInfo;
            int retryCount = 0;
            DateTime startTime = DateTime.Now;
            while (true)
            {
                // Cancellation is checked outside the try, so it is never counted as a retry.
                _tokenSource.Token.ThrowIfCancellationRequested();
                try
                {
                    SshTunnelInfo tunnelInfo = await SshTunnelService.GetSshTunnelInfoAsync(CentralUnitId);

                    if (IsValidTunnelInfo(tunnelInfo)) return tunnelInfo;

                    if ((DateTime.Now - startTime).TotalSeconds > WaitingOnTunningTimeOut)
                        throw new TimeoutException(string.Format("Waiting for tunnel information timedout. TimoutSpan={0}", WaitingOnTunningTimeOut));
                }
                catch(TimeoutException) {
                    throw;
                } 
                catch (Exception ex)
                {
                    // Only service errors count toward the limit. With
                    // RestServerConnectionRetryCount = 2, the third error is logged and rethrown.
                    if (++retryCount > RestServerConnectionRetryCount)
                    {
                        _relayLogStream.OnNext(new LogEntry(Origin.Communication, "Connection", GetType().Name,
                       string.Format("Failed to get valid tunnel information forcentral unit {0}. {1}", ProsoftCentralUnitId, ex.Message), ex.StackTrace, EventLogEntryType.Error) { CentralUnitIdentifier = ProsoftCentralUnitId.ToString() });
                        throw;
                    }
                }
                await Task.Delay(3000, _tokenSource.Token);
            }
        }
        /// <summary>
        /// Reuses the current central connection only when it is undisposed, connected, its SSH
        /// client is connected and the forwarding connection is Connected. Otherwise it opens a new
        /// connection over the forwarded local endpoint and checks the unit's serial number.
        /// </summary>
        private SshCentralConnection CreateReverseTunnelConnection(CentralConnectionStatusInfo statusInfo)
        {
            try
            {
                if (CentralConnectionService != null && !CentralConnectionService.IsDisposed && (CentralConnectionService.ConnectionStatus >= ConnectionStatus.Connected)
                    && CentralConnectionService.GetSshClient(statusInfo).IsConnected &&
                    LocalPortForwardingConnection.ConnectionStatus == ConnectionStatus.Connected)
                    return CentralConnectionService;

                // Cleared before each fresh attempt. Only a serial number mismatch in this attempt
                // sets it again.
                _previousSshTunnelInfo = null;

                CentralConnectionService = new SshCentralConnection(LocalPortForwardingConnection.GetBoundAdress(), LocalPortForwardingConnection.GetBoundPort(),
                    CentralUnitCredentials, false, SshFingerProvider, ProsoftCentralUnitId);

                // The new connection's log stream joins LogStream right away, so its errors during
                // verification are visible.
                _broadCastLogStream.OnNext(CentralConnectionService.LogStream);

                statusInfo.CurrentState = State.VerifyingCentralUnit;
                string serialNumber = CentralConnectionService.GetSerialNumber();
                if (serialNumber == ExpectedSerialNumber)
                {
                    _isConnecting = false;

                    FirePropertyChanged("ConnectionStatus");
                    return CentralConnectionService;
                }

                // Remembers the tunnel that led to the wrong unit, so the next details fetched for
                // the same relay server and port are rejected.
                _previousSshTunnelInfo = SshTunnelInfo;

                throw new InvalidReverseSshTunnelException(
                    "Serial number of central at the end of reverse tunnel does not match the expected serial number");
            }
            catch (ObjectDisposedException)
            {
                // A disposed endpoint only drops the forwarding connection, which also disposes
                // the central connection. The cloud record and the cached tunnel details stay, and
                // the connect loop rebuilds forwarding from them.
                LocalPortForwardingConnection = null;

                throw;

            }
            catch (Exception ex)
            {
                if (SshTunnelInfo != null)
                    _relayLogStream.OnNext(new LogEntry(Origin.Communication, "Connection", GetType().Name,
                            string.Format(
                                "Failed to get valid reverse tunnel connection for central unit {0} on forward port {1}. {2}", CentralUnitId, SshTunnelInfo.SshRelayServerPort, ex.Message),
                            ex.StackTrace,
                            EventLogEntryType.Error) { CentralUnitIdentifier = ProsoftCentralUnitId.ToString() });
                else
                    _relayLogStream.OnNext(new LogEntry(Origin.Communication, "Connection", GetType().Name, 
                           string.Format(
                           "Failed to get valid reverse tunnel connection for central unit {0}. {1}", CentralUnitId, ex.Message),
                           ex.StackTrace,
                           EventLogEntryType.Error) { CentralUnitIdentifier = ProsoftCentralUnitId.ToString() });
                try
                {
                    // Deleting the stored record makes the next request obtain fresh details. A
                    // failure here is only logged, so the original error is still rethrown.
                    SshTunnelService.DeleteSshTunnelInfo(CentralUnitId);
                    _relayLogStream.OnNext(new LogEntry(Origin.Communication, "Connection", GetType().Name,
                             string.Format("Deleted current tunnel information stored in the cloud for central unit {0}", CentralUnitId),
                             EventLogEntryType.Information) { CentralUnitIdentifier = ProsoftCentralUnitId.ToString() });
                }
                catch (Exception exx)
                {
                    _relayLogStream.OnNext(new LogEntry(Origin.Communication, "Connection", GetType().Name,
                            string.Format("Failed to delete current tunnel information stored in the cloud for central unit {0}. {1}", CentralUnitId, exx.Message),
                            exx.StackTrace,
                            EventLogEntryType.Error) { CentralUnitIdentifier = ProsoftCentralUnitId.ToString() });
                }



                try
                {
                    if (CentralConnectionService != null)
                    {
                        CentralConnectionService.Dispose();
                        CentralConnectionService = null;
                    }
                }
                catch (Exception exx)
                {
                    _relayLogStream.OnNext(new LogEntry(Origin.Communication, "Connection", GetType().Name,
                       string.Format("Failed to dispose CentralConnectionService. {0}", exx.Message), exx.StackTrace,
                       EventLogEntryType.Error) { CentralUnitIdentifier = ProsoftCentralUnitId.ToString() });
                }

                // Assigning null disposes the forwarding connection and builds nothing. The next
                // loop pass in GetValidReverseTunnelConnectionAsync therefore requests new details
                // over AMQP.
                SshTunnelInfo = null;
                _relayLogStream.OnNext(new LogEntry(Origin.Communication, "Connection", GetType().Name,
                            string.Format("Set tunnel information to null for central unit {0}", CentralUnitId),
                            EventLogEntryType.Information) { CentralUnitIdentifier = ProsoftCentralUnitId.ToString() });
                throw;

            }
        }
        public async Task<SshCentralConnection> GetValidReverseTunnelConnectionAsync(CentralConnectionStatusInfo statusInfo)
        {
            // The retry count is kept per instance and is reset after a successful connection, so
            // once the limit is reached, later calls fail after a single attempt until one succeeds.
            statusInfo.TotalRetryCounts = OpenReverseTunnelRetryCount;
            // The fast path skips the loop when both layers already report at least Connected.
            if (CentralConnectionService != null && CentralConnectionService.ConnectionStatus >= ConnectionStatus.Connected &&
                LocalPortForwardingConnection.ConnectionStatus >= ConnectionStatus.Connected)
                return CentralConnectionService;

            // Each pass has two phases: getting tunnel details with a forwarding connection, then
            // opening and verifying the central connection. A failure in either phase uses the
            // same counter. With OpenReverseTunnelRetryCount = 2, the failures at counts 0 and 1
            // are retried after 3 seconds, and the failure at count 2 is thrown.
            while (true)
            {
                _tokenSource.Token.ThrowIfCancellationRequested();

                _isConnecting = true;
                try
                {
                    Task<SshTunnelInfo> tunnelInfoTask;

                    // Cached details are reused. Only when none are cached is an AMQP request sent
                    // and the tunnel service polled.
                    if (SshTunnelInfo != null)
                    {
                        tunnelInfoTask = Task.FromResult(SshTunnelInfo);
                    }

                    else
                    {
                        tunnelInfoTask = RequestAndReturnValidTunnelInfoAsync(statusInfo);
                    }

                    // Assigning new details rebuilds forwarding through the setter. If
                    // OnSshTunnelInfoChanged throws here, the details stay cached, and the failure
                    // is counted and retried in the catch below.
                    SshTunnelInfo = await tunnelInfoTask;
                    // Covers the case where the details did not change but the keep-alive or an
                    // earlier failure disposed the forwarding connection.
                    if (LocalPortForwardingConnection == null || LocalPortForwardingConnection.IsDisposed) OnSshTunnelInfoChanged();


                }
                catch (Exception ex)
                {
                    statusInfo.LastException = ex;
                    // The counter is checked before it is incremented, so a limit of N allows N +
                    // 1 attempts in total.
                    if (_currentTotalReverseTunnelRetryCount >= OpenReverseTunnelRetryCount)
                    {
                        _relayLogStream.OnNext(new LogEntry(Origin.Communication, "Connection", GetType().Name,
                           string.Format(
                           "Failed to get a valid reverse tunnel connection for central unit {0}. {1}", CentralUnitId, ex.Message), ex.StackTrace,
                           EventLogEntryType.Error) { CentralUnitIdentifier = ProsoftCentralUnitId.ToString() });
                        _isConnecting = false;
                        throw ex;
                    }

                    _relayLogStream.OnNext(new LogEntry(Origin.Communication, "Connection", GetType().Name,
                        string.Format(
                            "Failed to get a valid reverse tunnel connection for central unit {0} on try {1}. {2}", CentralUnitId, _currentTotalReverseTunnelRetryCount, ex.Message), ex.StackTrace,
                        EventLogEntryType.Warning) { CentralUnitIdentifier = ProsoftCentralUnitId.ToString() });
                    _currentTotalReverseTunnelRetryCount++;
                    statusInfo.RetryCount = _currentTotalReverseTunnelRetryCount;
                    await Task.Delay(3000, _tokenSource.Token);
                    continue;
                }

                try
                {
                    SshCentralConnection connection = CreateReverseTunnelConnection(statusInfo);
                    // Success resets the shared counter, so the next connect sequence gets the
                    // full retry budget again.
                    _currentTotalReverseTunnelRetryCount = 0;
                    return connection;
                }
                catch (Exception ex)
                {
                    // Stores the inner exception, unlike the first phase, which stores the caught
                    // exception itself.
                    statusInfo.LastException = ex.InnerException;

                    if (_currentTotalReverseTunnelRetryCount >= OpenReverseTunnelRetryCount)
                    {
                        _isConnecting = false;
                        throw;
                    }

                    _currentTotalReverseTunnelRetryCount++;
                    statusInfo.RetryCount = _currentTotalReverseTunnelRetryCount;
                    await Task.Delay(3000, _tokenSource.Token);
                }
            }
        }

        /// <summary>
        /// Example: if the previous rejected tunnel was relay r1 port 2200, then r1:2200 is
        /// invalid, while r1:2201 or r2:2200 is valid.
        /// </summary>
        private bool IsValidTunnelInfo(SshTunnelInfo sshTunnelInfo)
        {
            if (sshTunnelInfo == null) return false;

            if (string.IsNullOrEmpty(sshTunnelInfo.SshRelayServerName)) return false;

            return !(
                (_previousSshTunnelInfo != null) &&
                (_previousSshTunnelInfo.SshRelayServerName == sshTunnelInfo.SshRelayServerName) &&
                (_previousSshTunnelInfo.SshRelayServerPort == sshTunnelInfo.SshRelayServerPort));
        }
        /// <summary>
        /// Runs on a thread pool task until Dispose cancels the token. Every 10 seconds it runs
        /// "echo ack" over the current SSH client, to keep the tunnel active and to detect a dead
        /// connection.
        /// </summary>
        private void KeepConnectionAlive()
        {

            try
            {
                while (!_tokenSource.IsCancellationRequested)
                {
                    try
                    {

                        if (LocalPortForwardingConnection != null && !LocalPortForwardingConnection.IsDisposed && CentralConnectionService != null &&
                            CentralConnectionService.GetCurrentSshClientInstance() != null && CentralConnectionService.GetCurrentSshClientInstance().IsConnected)
                            CentralConnectionService.GetCurrentSshClientInstance().RunCommand("echo ack");

                    }
                    catch (Exception ex)
                    {
                        _relayLogStream.OnNext(new LogEntry(Origin.Communication, "Connection", GetType().Name,
                            string.Format("Failed to send echo to central unit {0}. {1}", ProsoftCentralUnitId, ex.Message), ex.StackTrace,
                            EventLogEntryType.Error) { CentralUnitIdentifier = ProsoftCentralUnitId.ToString() });
                        // Disposing the forwarding connection after a failed echo lets a later
                        // pass of the connect loop rebuild it through its IsDisposed check.
                        if (!LocalPortForwardingConnection.IsDisposed) LocalPortForwardingConnection.Dispose();
                    }
                    // The wait returns true as soon as the token is cancelled, so Dispose does not
                    // wait out the full 10 seconds.
                    bool isCancelled = _tokenSource.Token.WaitHandle.WaitOne(10000);

                    if (isCancelled)
                        break;
                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// A new AMQP request service is built for each call, with WaitingOnTunningTimeOut turned
        /// into a timeout in seconds. It is kept in the property so Dispose can dispose it if this
        /// call does not.
        /// </summary>
        private async Task<SshTunnelInfo> RequestAndReturnValidTunnelInfoAsync(CentralConnectionStatusInfo statusInfo)
        {
            RequestRemoteConnectionService = new AmqpRequestRemoteConnectionService(RegisterToAmqpService, AmqpServer, AmqpServerPort,
                IsSecurePort,
                VirutalHostName, AmqpCredentials, InstallationId, TdsNumber, ProsoftCentralUnitId, DeviceId, new TimeSpan(0, 0, WaitingOnTunningTimeOut));
            _broadCastLogStream.OnNext(RequestRemoteConnectionService.LogStream);

            // The request only asks for a tunnel to be opened. The details are then read by
            // polling the tunnel service, which shares the same timeout length.
            await RequestRemoteConnectionService.SendRequestForRemoteConnectionAsync(statusInfo);

            if (!RequestRemoteConnectionService.IsDisposed) RequestRemoteConnectionService.Dispose();

            return await GetValidTunnelInformationAsync(statusInfo);
        }

        /// <summary>
        /// Like the other delegating members, this calls the central connection directly when both
        /// layers are connected, and otherwise connects first. The continuation rethrows the first
        /// inner exception instead of an AggregateException and returns the inner task, which
        /// Unwrap flattens.
        /// </summary>
        public Task<Guid> GetDoipIdentifierAsync(CentralConnectionStatusInfo statusInfo)
        {
            if (CentralConnectionService != null && (CentralConnectionService.ConnectionStatus >= ConnectionStatus.Connected) &&
               LocalPortForwardingConnection.ConnectionStatus >= ConnectionStatus.Connected)
                return CentralConnectionService.GetDoipIdentifierAsync(statusInfo);
            return GetValidReverseTunnelConnectionAsync(statusInfo).ContinueWith(x =>
            {
                if (x.Exception != null) throw x.Exception.InnerException;
                return x.Result.GetDoipIdentifierAsync(statusInfo);
            }).Unwrap();
        }

        /// <summary>
        /// A blocking variant. It passes a fresh status object because the caller supplies none,
        /// and it rethrows the inner exception of the AggregateException that Wait throws.
        /// </summary>
        public Guid GetDoipIdentifier()
        {
            if (CentralConnectionService != null && (CentralConnectionService.ConnectionStatus >= ConnectionStatus.Connected) &&
              LocalPortForwardingConnection.ConnectionStatus >= ConnectionStatus.Connected)
                return CentralConnectionService.GetDoipIdentifier();
            Task<Guid> resultTask = GetValidReverseTunnelConnectionAsync(new CentralConnectionStatusInfo()).ContinueWith(x =>
            {
                if (x.Exception != null) throw x.Exception.InnerException;
                return x.Result.GetDoipIdentifier();
            });
            try
            {
                resultTask.Wait();
            }
            catch (Exception ex)
            {
                throw ex.InnerException;
            }

            if (resultTask.Exception != null) throw resultTask.Exception.InnerException;
            return resultTask.Result;
        }

        public Task<VersionInfo> GetDoipVersionInfoAsync(CentralConnectionStatusInfo statusInfo)
        {
            if (CentralConnectionService != null && (CentralConnectionService.ConnectionStatus >= ConnectionStatus.Connected) &&
              LocalPortForwardingConnection.ConnectionStatus >= ConnectionStatus.Connected)
                return CentralConnectionService.GetDoipVersionInfoAsync(statusInfo);
            return GetValidReverseTunnelConnectionAsync(statusInfo).ContinueWith(x =>
            {
                if (x.Exception != null) throw x.Exception.InnerException;
                return x.Result.GetDoipVersionInfoAsync(statusInfo);
            }).Unwrap();
        }
        /// <summary>
        /// Same blocking pattern as GetDoipIdentifier, returning the unit's version information
        /// instead.
        /// </summary>
        public VersionInfo GetDoipVersionInfo()
        {
            if (CentralConnectionService != null && (CentralConnectionService.ConnectionStatus >= ConnectionStatus.Connected) &&
              LocalPortForwardingConnection.ConnectionStatus >= ConnectionStatus.Connected)
                return CentralConnectionService.GetDoipVersionInfo();
            Task<VersionInfo> resultTask = GetValidReverseTunnelConnectionAsync(new CentralConnectionStatusInfo()).ContinueWith(x =>
            {
                if (x.Exception != null) throw x.Exception.InnerException;
                return x.Result.GetDoipVersionInfo();
            });
            try
            {
                resultTask.Wait();
            }
            catch (Exception ex)
            {
                throw ex.InnerException;
            }

            if (resultTask.Exception != null) throw resultTask.Exception.InnerException;
            return resultTask.Result;
        }

        /// <summary>
        /// Same pattern as GetDoipIdentifierAsync, with the file copied into localDir by the
        /// central connection.
        /// </summary>
        public Task GetNbtFileFromCentralAsync(string localDir, CentralConnectionStatusInfo statusInfo)
        {
            if (CentralConnectionService != null && (CentralConnectionService.ConnectionStatus >= ConnectionStatus.Connected) &&
             LocalPortForwardingConnection.ConnectionStatus >= ConnectionStatus.Connected)
                return CentralConnectionService.GetNbtFileFromCentralAsync(localDir, statusInfo);
            return GetValidReverseTunnelConnectionAsync(statusInfo).ContinueWith(x =>
            {
                if (x.Exception != null) throw x.Exception.InnerException;
                return x.Result.GetNbtFileFromCentralAsync(localDir, statusInfo);
            }).Unwrap();
        }
        /// <summary>
        /// A blocking variant that uses the caller's status object, so retry counts and errors are
        /// reported there.
        /// </summary>
        public void GetNbtFileFromCentral(string localDir, CentralConnectionStatusInfo statusInfo)
        {
            if (CentralConnectionService != null && (CentralConnectionService.ConnectionStatus >= ConnectionStatus.Connected)
                && (LocalPortForwardingConnection.ConnectionStatus >= ConnectionStatus.Connected))
                CentralConnectionService.GetNbtFileFromCentral(localDir, statusInfo);
            else
            {
                Task resultTask =
                    GetValidReverseTunnelConnectionAsync(statusInfo).ContinueWith(
                        x =>
                        {
                            if (x.Exception != null) throw x.Exception.InnerException;
                            x.Result.GetNbtFileFromCentral(localDir, statusInfo);
                        });
                try
                {
                    resultTask.Wait();
                }
                catch (Exception ex)
                {
                    throw ex.InnerException;
                }
                if (resultTask.Exception != null) throw resultTask.Exception.InnerException;

            }


        }

        /// <summary>
        /// A blocking variant with a fresh status object, following the same exception unwrapping
        /// as GetDoipIdentifier.
        /// </summary>
        public string GetSerialNumber()
        {
            if (CentralConnectionService != null && (CentralConnectionService.ConnectionStatus >= ConnectionStatus.Connected) &&
              LocalPortForwardingConnection.ConnectionStatus >= ConnectionStatus.Connected)
                return CentralConnectionService.GetSerialNumber();
            Task<string> resultTask = GetValidReverseTunnelConnectionAsync(new CentralConnectionStatusInfo()).ContinueWith(x =>
            {
                if (x.Exception != null) throw x.Exception.InnerException;
                return x.Result.GetSerialNumber();
            });
            try
            {
                resultTask.Wait();
            }
            catch (Exception ex)
            {
                throw ex.InnerException;
            }

            if (resultTask.Exception != null) throw resultTask.Exception.InnerException;
            return resultTask.Result;
        }

        public Task<string> GetSerialNumberAsync(CentralConnectionStatusInfo statusInfo)
        {
            if (CentralConnectionService != null && (CentralConnectionService.ConnectionStatus >= ConnectionStatus.Connected) &&
           LocalPortForwardingConnection.ConnectionStatus >= ConnectionStatus.Connected)
                return CentralConnectionService.GetSerialNumberAsync(statusInfo);
            return GetValidReverseTunnelConnectionAsync(statusInfo).ContinueWith(x =>
            {
                if (x.Exception != null) throw x.Exception.InnerException;
                return x.Result.GetSerialNumberAsync(statusInfo);
            }).Unwrap();
        }

        /// <summary>
        /// Always runs the connect sequence, which returns at once when both layers are connected,
        /// and then asks the resulting central connection for a client.
        /// </summary>
        public ScpClient GetScpClient(CentralConnectionStatusInfo statusInfo)
        {
            try
            {
                GetValidReverseTunnelConnectionAsync(statusInfo).Wait();
            }
            catch (Exception ex)
            {
                throw ex.InnerException;
            }

            return CentralConnectionService.GetScpClient(statusInfo);
        }

        /// <summary>
        /// Same as GetScpClient, returning an SSH client instead.
        /// </summary>
        public SshClient GetSshClient(CentralConnectionStatusInfo statusInfo)
        {
            try
            {
                GetValidReverseTunnelConnectionAsync(statusInfo).Wait();
            }
            catch (Exception ex)
            {
                throw ex.InnerException;
            }

            return CentralConnectionService.GetSshClient(statusInfo);
        }

        /// <summary>
        /// Called only from the forwarding setter. It disposes without clearing the reference,
        /// which leaves ConnectionStatus to reflect the disposed connection.
        /// </summary>
        private void OnLocalPortForwardingChanged()
        {
            if (CentralConnectionService != null && !CentralConnectionService.IsDisposed) CentralConnectionService.Dispose();
        }
        /// <summary>
        /// Runs after every change of the tunnel details and on demand from the connect loop. It
        /// disposes the current forwarding connection, and when the details name a relay server it
        /// builds a new connection to it.
        /// </summary>
        private void OnSshTunnelInfoChanged()
        {

            try
            {
                if (LocalPortForwardingConnection != null && !LocalPortForwardingConnection.IsDisposed)
                {
                    _relayLogStream.OnNext(new LogEntry(Origin.Communication, "Connection", GetType().Name,
                            "Disposed local port forwarding socket because of tunnel information change", EventLogEntryType.Information) { CentralUnitIdentifier = ProsoftCentralUnitId.ToString() });
                    // Disposed directly rather than through the setter. The reference stays until
                    // a replacement is assigned, or until the next check sees it as disposed.
                    LocalPortForwardingConnection.Dispose();
                }

                if (SshTunnelInfo == null) return;

                if (string.IsNullOrEmpty(SshTunnelInfo.SshRelayServerName))
                    return;

                _relayLogStream.OnNext(new LogEntry(Origin.Communication, "Connection", GetType().Name,
                        string.Format("Set new SSH tunnel information.Server = {0} port = {1}", SshTunnelInfo.SshRelayServerName, SshTunnelInfo.SshRelayServerPort),
                        EventLogEntryType.Information) { CentralUnitIdentifier = ProsoftCentralUnitId.ToString() });
                // Assigning through the setter unsubscribes from the old connection, subscribes to
                // the new one, and disposes the central connection.
                LocalPortForwardingConnection = new SshLocalPortForwardingConnection(SshFingerProvider, SshRelayServerCredentials,
                    SshTunnelInfo, UseLocalhostAsBinding, true, ProsoftCentralUnitId);

                _broadCastLogStream.OnNext(LocalPortForwardingConnection.LogStream);
               
            }
            catch (Exception ex)
            {
                _relayLogStream.OnNext(new LogEntry(Origin.Communication, "Connection", GetType().Name,
                        string.Format("Error processing the new tunnel information for central unit {0}. {1}", CentralUnitId, ex.Message), ex.StackTrace, 
                        EventLogEntryType.Error) { CentralUnitIdentifier = ProsoftCentralUnitId.ToString() });
                try
                {
                    // When the new details cannot be used, the cloud record is deleted so that
                    // later requests fetch different ones. The exception is still rethrown to the
                    // caller.
                    SshTunnelService.DeleteSshTunnelInfo(CentralUnitId);
                    _relayLogStream.OnNext(new LogEntry(Origin.Communication, "Connection", GetType().Name,
                             string.Format("Deleted current tunnel information stored in the cloud for central unit {0}", CentralUnitId),
                             EventLogEntryType.Information) { CentralUnitIdentifier = ProsoftCentralUnitId.ToString() });
                }
                catch (Exception exx)
                {
                    _relayLogStream.OnNext(new LogEntry(Origin.Communication, "Connection", GetType().Name,
                            string.Format("Failed to delete current tunnel information stored in the cloud for central unit {0}. {1}", CentralUnitId, exx.Message),
                            exx.StackTrace,
                            EventLogEntryType.Error) { CentralUnitIdentifier = ProsoftCentralUnitId.ToString() });
                }


                throw;
            }

        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Events from a replaced instance are ignored, and only ConnectionStatus changes are
        /// passed on as this class's own ConnectionStatus change.
        /// </summary>
        private void CentralConnectionService_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (sender != CentralConnectionService) return;

            if (e.PropertyName == "ConnectionStatus") FirePropertyChanged("ConnectionStatus");
        }

        /// <summary>
        /// Same filtering for the forwarding connection, so either layer can change the combined
        /// status.
        /// </summary>
        private void LocalPortForwardingConnection_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (sender != LocalPortForwardingConnection) return;

            if (e.PropertyName == "ConnectionStatus") FirePropertyChanged("ConnectionStatus");
        }

        /// <summary>
        /// Raised with this instance as sender. The property name is passed as a string, so a
        /// renamed property must also be updated in these calls.
        /// </summary>
        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged == null) return;

            PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
