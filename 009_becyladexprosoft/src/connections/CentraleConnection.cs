using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Resources;
using System.Threading;
using System.Windows.Forms;
using be.cyladex.communication;
using be.cyladex.communication.Interfaces;
using be.cyladex.communication.socket;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtbase.MetaData;
using be.cyladex.nbtfile.doip;
using be.cyladex.prosoft.forms.gui;
using be.cyladex.resources.Resources;
using Renci.SshNet;
using Renci.SshNet.Common;

namespace be.cyladex.prosoft.connections
{
    /// <summary>
    /// The link of the program to one central unit of the open project: its TDS port (TCP, at the
    /// central unit's SSH port + 1) for load states and reports, and SSH/SCP (at its SSH port) for
    /// files. The address is the central unit's USB address, its IP address or, through the cloud
    /// relay, the relay server's; CentraleConnector chooses.
    /// A connection is paused (idle, its address may be edited) until Connect is asked for; a
    /// connect runs on a thread of its own and ends Connected, or paused again with an error text.
    /// Transfers (transmit, receive, logs, SD card) run on a thread of their own too and report
    /// their result to FormCom through the display that started them. Status and status text
    /// changes raise PropertyChanged ("ConnectionStatus", "StatusText"), on any thread.
    /// </summary>
    public class CentraleConnection : INotifyPropertyChanged
    {
        #region Central unit paths and commands
        /// <summary>
        /// Folder of the project tables the central unit runs (local.ini, clocks.ini, ...).
        /// </summary>
        public const string JPROSOFT_DIR = "/cyladex/jprosoft/";
        /// <summary>
        /// The central unit's own configuration (made per central unit by
        /// IniWriter.WriteToMicros(table, nr) as config&lt;nr&gt;.ini).
        /// </summary>
        public const string CONFIG_FILE = JPROSOFT_DIR + "config.ini";
        /// <summary>
        /// Folder the central unit's web server gives the GUI files from.
        /// </summary>
        public const string GUI_FILES_DIR = "/cyladex/httpdir/gui_files/";
        /// <summary>
        /// The diagnostics page (relais&lt;nr&gt;.gui locally), read back by FormMain's technical GUI.
        /// </summary>
        public const string DIAGNOSTICS_FILE = GUI_FILES_DIR + "relais.gui";
        /// <summary>
        /// The tables of the transmit set, kept side by side in JPROSOFT_DIR; together with the
        /// project backup (backup.nbt) they are what a receive needs to rebuild the project
        /// (IniReader.ReadFiles reads description.ini first).
        /// </summary>
        public static readonly string[] TABLE_FILES = { "description.ini", "local.ini", "clocks.ini", "sensors.ini", "lics.ini", "users.ini" };
        /// <summary>
        /// Folders of the transmit set the central unit reads itself: the OLED panels' pages.
        /// </summary>
        public static readonly string[] TABLE_FOLDERS = { "aurus" };
        /// <summary>
        /// Folders of the transmit set for the GUIs (IniWriter.WriteGui to the micros), given by
        /// the central unit's web server.
        /// </summary>
        public static readonly string[] GUI_FOLDERS = { "iSGUI", "iSGUI_V2", "GUI+", "ControlTower" };
        /// <summary>
        /// The user the program signs in with; the password comes from the serial number
        /// (CentralUnit.GetPassword).
        /// </summary>
        public const string SSH_USER = "root";
        public const string REBOOT_COMMAND = "reboot";
        /// <summary>
        /// The SD card actions are written to the unit's command device, like the log request of
        /// CentralUnitLogService ("3PL"); the unit answers with the result code (FormCom.SendLogReport)
        /// in SD_RESULT_FILE, within SD_TIMEOUT seconds.
        /// </summary>
        public const string SD_CHECK_COMMAND = "echo 3SC >> /dev/iocmd";
        public const string SD_FORMAT_COMMAND = "echo 3SF >> /dev/iocmd";
        public const string SD_RESULT_FILE = "/temp/sdcard";
        public const int SD_TIMEOUT = 120;
        /// <summary>
        /// The network adapter of a central unit on USB carries this in its description; the
        /// adapter's DHCP server is the central unit.
        /// </summary>
        public const string USB_ADAPTER_NAME = "Cyladex";
        public const string NO_DHCP_SERVER = "255.255.255.255";
        /// <summary>
        /// How long the history logs may take (seconds, CentralUnitLogService).
        /// </summary>
        public const int LOG_HISTORY_TIMEOUT = 120;
        #endregion

        #region Actions (mLastDownloadAct) and results (FormCom.SendLogReport)
        public const int ACT_NONE = 0;
        public const int ACT_TRANSMIT = 1;
        public const int ACT_RECEIVE = 2;
        public const int ACT_LOGS = 3;
        public const int ACT_SD_CHECK = 4;
        public const int ACT_SD_FORMAT = 5;

        public const int RESULT_SD_OK = 2;
        public const int RESULT_SD_NEEDS_FORMAT = 3;
        public const int RESULT_SD_CHECK_NOT_STARTED = 4;
        public const int RESULT_SD_FORMAT_FAILED = 8;
        public const int RESULT_SD_FORMAT_OK = 11;
        public const int RESULT_CONNECTION_BROKEN = 13;
        public const int RESULT_SD_FORMAT_TIMEOUT = 14;
        public const int RESULT_SD_CHECK_TIMEOUT = 22;
        public const int RESULT_RECEIVED = 17;
        public const int RESULT_RECEIVE_FAILED = 18;
        #endregion

        /// <summary>
        /// A transmit without licence marks the product's flag with this value; the flag is reported
        /// with the transmit and cleared after it.
        /// </summary>
        public const int SENT_WITHOUT_LICENCE = 3;

        private readonly CentraleConnector mConnector;
        private readonly ResourceManager mRes;
        private readonly object mLock = new object();
        private readonly TdsPortWrapper mTdsPortWrapper = new TdsPortWrapper(null);

        private ConnectionStatus mStatus = ConnectionStatus.NotConnected;
        private string mStatusText;
        /// <summary>
        /// True while the user wants the connection up (from Connect until Pause or Stop).
        /// </summary>
        private bool mRunning;
        /// <summary>
        /// Set by Pause when the connection was running, so that Resume(false) brings it back.
        /// </summary>
        private bool mRunningBeforePause;
        private bool mClosed;
        /// <summary>
        /// Raised by every Pause and Stop: a connect thread of an older generation gives up.
        /// </summary>
        private int mGeneration;
        private Thread mConnectThread;
        private Thread mTransferThread;
        private volatile bool mTransmitting;
        private volatile bool mReceiving;
        private System.Threading.Timer mWatchdog;

        private bool mRelay;
        private ConnectionType mConnectionType = ConnectionType.IP;
        private string mHost;
        private int mSshPort;
        private SshCentralConnection mSsh;
        private TdsPort mTdsPort;

        /// <summary>
        /// [0]: the central unit runs a configuration of an older program version, a transmit
        /// upgrades it; [1]: of a newer one, a transmit goes back. Found when connecting, from the
        /// version in the header of the project backup the central unit holds.
        /// </summary>
        public bool[] mUpdownGrade = new bool[2];
        private int[] mCentralProgramVersion;
        public int mLastDownloadAct = ACT_NONE;
        public int mDaikin;
        public int mAudioIP;
        public int mDoipOpen;

        public event PropertyChangedEventHandler PropertyChanged;

        public CentraleConnection(CentraleConnector connector, CentralUnit central)
        {
            mConnector = connector;
            Central = central;
            mRes = new ResourceManager("be.cyladex.resources.Resources.SshComForm", typeof(ProsoftNames).Assembly);
            mStatusText = mRes.GetString("StatusNotConnected");
        }

        public CentralUnit Central { get; private set; }

        /// <summary>
        /// The TDS port of the address last connected to; null before the first connect.
        /// </summary>
        public ITdsConnectionService TdsPort
        {
            get { return mTdsPort; }
        }

        /// <summary>
        /// Follows TdsPort, for the dialogs that keep a port list (GetTdsPortList).
        /// </summary>
        public TdsPortWrapper TdsPortWrapper
        {
            get { return mTdsPortWrapper; }
        }

        public ConnectionStatus ConnectionStatus
        {
            get { return mStatus; }
        }

        /// <summary>
        /// With FlagForRebootAfterTransmit the central unit restarts by itself after a transmit
        /// that went well (the automatic transmit after linking to a cloud installation).
        /// </summary>
        public bool FlagForRebootAfterTransmit { get; set; }

        /// <summary>
        /// The log file of the last log download.
        /// </summary>
        public string LastLogFile { get; private set; }

        /// <summary>
        /// "A: name", as the user knows the central unit.
        /// </summary>
        public string DisplayName
        {
            get { return Central.ToString() + ": " + Central.Name; }
        }

        public string getStatusText()
        {
            return mStatusText;
        }

        #region State
        public bool IsConnectedOrRunning()
        {
            lock (mLock)
                return mRunning || mStatus >= ConnectionStatus.Connected || mTransmitting || mReceiving;
        }

        public bool IsConnected()
        {
            return mStatus >= ConnectionStatus.Connected;
        }

        public bool IsPaused()
        {
            lock (mLock)
                return !mClosed && !mRunning && !mTransmitting && !mReceiving && mStatus < ConnectionStatus.Connected;
        }

        public bool IsRecieving()
        {
            return mReceiving;
        }

        public bool IsTransmitting()
        {
            return mTransmitting;
        }

        private bool IsBusy()
        {
            return mTransmitting || mReceiving || (mTransferThread != null && mTransferThread.IsAlive);
        }
        #endregion

        #region Connect, pause, stop
        /// <summary>
        /// Connects over the central unit's USB adapter or its IP address from now on; a running
        /// connection over another way is made again.
        /// </summary>
        internal void UseLocal(ConnectionType type)
        {
            SetWay(false, type);
        }

        /// <summary>
        /// Connects through the cloud relay from now on.
        /// </summary>
        internal void UseRelay()
        {
            SetWay(true, mConnectionType);
        }

        private void SetWay(bool relay, ConnectionType type)
        {
            bool changed;
            lock (mLock)
            {
                changed = mRelay != relay || mConnectionType != type;
                mRelay = relay;
                mConnectionType = type;
            }
            if (changed && (mRunning || mStatus >= ConnectionStatus.Connected))
                Stop(false);
        }

        /// <summary>
        /// Starts connecting (on a thread of its own) unless the connection is connected or
        /// connecting already.
        /// </summary>
        public void Connect()
        {
            int generation;
            lock (mLock)
            {
                if (mClosed)
                    return;
                if (mRunning && (mStatus >= ConnectionStatus.Connected || (mConnectThread != null && mConnectThread.IsAlive)))
                    return;
                mRunning = true;
                mRunningBeforePause = false;
                generation = mGeneration;
                mConnectThread = new Thread(() => ConnectWorker(generation)) { IsBackground = true, Name = "Connect " + DisplayName };
                mConnectThread.Start();
            }
        }

        /// <summary>
        /// Cancels a connect and closes the links; Resume(false) connects again when the
        /// connection was running.
        /// </summary>
        public void Pause()
        {
            lock (mLock)
            {
                mRunningBeforePause = mRunning || mStatus >= ConnectionStatus.Connected;
                mRunning = false;
                mGeneration++;
            }
            CloseLinks();
            SetStatus(ConnectionStatus.NotConnected, mRes.GetString("StatusNotConnected"));
        }

        /// <summary>
        /// Ends a pause: with connect, or when the connection was running before the pause, it
        /// connects again; a connection that was idle stays idle.
        /// </summary>
        public void Resume(bool connect)
        {
            bool reconnect;
            lock (mLock)
            {
                reconnect = connect || mRunningBeforePause;
                mRunningBeforePause = false;
            }
            if (reconnect)
                Connect();
        }

        /// <summary>
        /// Closes the links and leaves the connection idle. With wait, the connect thread has
        /// ended when this returns.
        /// </summary>
        public void Stop(bool wait)
        {
            Thread connectThread;
            lock (mLock)
            {
                mRunning = false;
                mRunningBeforePause = false;
                mGeneration++;
                connectThread = mConnectThread;
            }
            CloseLinks();
            if (wait && connectThread != null && connectThread != Thread.CurrentThread)
                connectThread.Join(5000);
            SetStatus(ConnectionStatus.NotConnected, mRes.GetString("StatusNotConnected"));
        }

        /// <summary>
        /// Stops the connection for good (its central unit left the project or the project was
        /// closed).
        /// </summary>
        internal void Close(bool wait)
        {
            Stop(wait);
            lock (mLock)
                mClosed = true;
        }

        /// <summary>
        /// The address the connection uses now: the USB adapter's, the central unit's own or the
        /// relay server's (from the cloud installation, else the public address of the project).
        /// </summary>
        private void GetAddress(out string host, out int sshPort)
        {
            if (mRelay)
            {
                host = null;
                sshPort = 0;
                if (mConnector.GetRelayAddress(Central, out host, out sshPort))
                    return;
                host = Central.GetIpAdres();
                sshPort = Central.GetConnectionPortNr();
                return;
            }
            host = mConnectionType == ConnectionType.USB ? Central.USBAdres : Central.IpAdres;
            sshPort = Central.PortNr;
        }

        private void ConnectWorker(int generation)
        {
            try
            {
                if (!mRelay && mConnectionType == ConnectionType.USB)
                {
                    SetStatus(ConnectionStatus.SEARCHING, mRes.GetString("StatusSearching"));
                    if (!CheckUSB())
                    {
                        Failed(generation, ConnectionStatus.Error, mRes.GetString("NoCentralOnUSB"));
                        return;
                    }
                }

                string host;
                int sshPort;
                GetAddress(out host, out sshPort);
                string address = host + ":" + sshPort;
                SetStatus(ConnectionStatus.Connecting, string.Format(mRes.GetString("StatusConnecting"), address));

                TdsPort tdsPort;
                SshCentralConnection ssh;
                lock (mLock)
                {
                    if (generation != mGeneration)
                        return;
                    // A port for another address is dropped; its listeners stay with the old one.
                    if (mTdsPort == null || mTdsPort.Host != host || mTdsPort.Port != sshPort + 1)
                    {
                        if (mTdsPort != null)
                            mTdsPort.Close();
                        mTdsPort = new TdsPort(host, sshPort + 1);
                        mTdsPortWrapper.TdsPort = mTdsPort;
                    }
                    if (mSsh != null)
                        mSsh.Dispose();
                    mSsh = new SshCentralConnection(host, sshPort, new NetworkCredential(SSH_USER, Central.GetPassword()), false, null, Central.Nr);
                    WorkspaceContext.Current.AddLogStream(mSsh.LogStream);
                    mHost = host;
                    mSshPort = sshPort;
                    tdsPort = mTdsPort;
                    ssh = mSsh;
                }

                if (!tdsPort.Connect())
                {
                    Failed(generation, ConnectionStatus.Error, string.Format(mRes.GetString("StatusConnectFailed"), host + ":" + (sshPort + 1), tdsPort.ConnectError));
                    return;
                }
                try
                {
                    ssh.GetSshClient(new CentralConnectionStatusInfo());
                }
                catch (SshAuthenticationException)
                {
                    Failed(generation, ConnectionStatus.AuthenticationError, string.Format(mRes.GetString("StatusAuthenticationFailed"), address, Central.SerialNumber));
                    return;
                }
                catch (Exception ex)
                {
                    Failed(generation, ConnectionStatus.Error, string.Format(mRes.GetString("StatusConnectFailed"), address, ex.Message));
                    return;
                }

                ReadCentralProgramVersion(ssh);

                lock (mLock)
                {
                    if (generation != mGeneration)
                        return;
                    mWatchdog = new System.Threading.Timer(Watch, generation, 2000, 2000);
                }
                SetStatus(ConnectionStatus.Connected, string.Format(mRes.GetString("StatusConnected"), address));
                Log("Connect", string.Format("Connected to central unit {0} at {1}", Central.Nr, address), EventLogEntryType.Information);
            }
            catch (Exception ex)
            {
                Failed(generation, ConnectionStatus.Error, string.Format(mRes.GetString("StatusConnectFailed"), mHost + ":" + mSshPort, ex.Message));
            }
        }

        /// <summary>
        /// A connect that failed leaves the connection idle, with the reason as its status text.
        /// </summary>
        private void Failed(int generation, ConnectionStatus status, string text)
        {
            lock (mLock)
            {
                if (generation != mGeneration)
                    return;
                mRunning = false;
            }
            CloseLinks();
            SetStatus(status, text);
            Log("Connect", string.Format("Central unit {0}: {1}", Central.Nr, text), EventLogEntryType.Warning);
        }

        /// <summary>
        /// Notices a TDS link that dropped: the connection is then idle with "connection lost".
        /// </summary>
        private void Watch(object state)
        {
            int generation = (int)state;
            ITdsConnectionService port = mTdsPort;
            if (port == null || port.ConnectionStatus >= ConnectionStatus.Connected)
                return;
            if (IsBusy())
                return;
            lock (mLock)
            {
                if (generation != mGeneration)
                    return;
                mRunning = false;
                mGeneration++;
            }
            CloseLinks();
            SetStatus(ConnectionStatus.NotConnected, mRes.GetString("ConnectionBroken"));
        }

        private void CloseLinks()
        {
            System.Threading.Timer watchdog;
            TdsPort tdsPort;
            SshCentralConnection ssh;
            lock (mLock)
            {
                watchdog = mWatchdog;
                mWatchdog = null;
                tdsPort = mTdsPort;
                ssh = mSsh;
                mSsh = null;
            }
            if (watchdog != null)
                watchdog.Dispose();
            if (tdsPort != null)
                tdsPort.Close();
            if (ssh != null)
                ssh.Dispose();
        }

        /// <summary>
        /// Looks for the network adapter of a central unit on USB. When it is there, its DHCP
        /// server (the central unit) becomes the central unit's USB address.
        /// </summary>
        public bool CheckUSB()
        {
            try
            {
                foreach (NetworkInterface nic in NetworkInterface.GetAllNetworkInterfaces())
                {
                    if (nic.Description.IndexOf(USB_ADAPTER_NAME, StringComparison.Ordinal) < 0)
                        continue;
                    IPAddressCollection servers = nic.GetIPProperties().DhcpServerAddresses;
                    if (servers.Count == 0)
                        return false;
                    string address = servers[0].ToString();
                    if (address.Equals(NO_DHCP_SERVER))
                        return false;
                    Central.USBAdres = address;
                    return true;
                }
            }
            catch (Exception)
            {
            }
            return false;
        }
        #endregion

        #region Program version of the central unit (up- and downgrades)
        /// <summary>
        /// The project backup on the central unit starts with "K&amp;N" and the four numbers of the
        /// program version that transmitted it (IniWriter.WriteToMicros). Compared with this
        /// program's version (major and minor), it tells whether a transmit up- or downgrades the
        /// central unit. A central unit without backup needs neither.
        /// </summary>
        private void ReadCentralProgramVersion(SshCentralConnection ssh)
        {
            int[] version = null;
            try
            {
                using (MemoryStream ms = new MemoryStream())
                {
                    ssh.GetScpClient(new CentralConnectionStatusInfo()).Download(SshCentralConnection.NBT_FILE, ms);
                    byte[] header = ms.ToArray();
                    if (header.Length >= 7 && header[0] == 75 && header[1] == 38 && header[2] == 78)
                        version = new int[] { header[3], header[4], header[5], header[6] };
                }
            }
            catch (Exception)
            {
            }
            int[] own = CentraleConnector.GetProgramVersion();
            bool[] updown = new bool[2];
            if (version != null && own != null)
            {
                int compare = version[0] != own[0] ? version[0].CompareTo(own[0]) : version[1].CompareTo(own[1]);
                updown[0] = compare < 0;
                updown[1] = compare > 0;
            }
            mCentralProgramVersion = version;
            mUpdownGrade = updown;
        }

        /// <summary>
        /// Whether the up- (0) or downgrade (1) changes the main version, which renews the central
        /// unit's web pages: it must restart to give them.
        /// </summary>
        public bool CheckHttpUpgrade(int direction)
        {
            return mUpdownGrade[direction] && MajorVersionDiffers();
        }

        /// <summary>
        /// Whether the up- (0) or downgrade (1) needs the central unit to restart to read the
        /// tables in their other format.
        /// </summary>
        public bool CheckRestart(int direction)
        {
            return mUpdownGrade[direction];
        }

        /// <summary>
        /// Whether the upgrade changes the main version, whose new layout of the states the central
        /// unit keeps in memory drops the stored states.
        /// </summary>
        public bool CheckRamUpgrade()
        {
            return mUpdownGrade[0] && MajorVersionDiffers();
        }

        private bool MajorVersionDiffers()
        {
            int[] own = CentraleConnector.GetProgramVersion();
            return mCentralProgramVersion != null && own != null && mCentralProgramVersion[0] != own[0];
        }
        #endregion

        #region Commands and files
        /// <summary>
        /// Restarts the central unit; its links drop, so the connection goes idle.
        /// </summary>
        public bool ForceReboot()
        {
            try
            {
                SetStatus(mStatus, mRes.GetString("StatusRestarting"));
                SshCommand command = GetSsh().GetSshClient(new CentralConnectionStatusInfo()).RunCommand(REBOOT_COMMAND);
                if (command.ExitStatus != 0)
                {
                    Log("Reboot", string.Format("Central unit {0} did not restart: {1}", Central.Nr, command.Result + command.Error), EventLogEntryType.Error);
                    SetStatus(mStatus, string.Format(mRes.GetString("RestartFailed"), (command.Error + command.Result).Trim()));
                    return false;
                }
                Stop(false);
                return true;
            }
            catch (Exception ex)
            {
                SetStatus(mStatus, string.Format(mRes.GetString("RestartFailed"), ex.Message));
                return false;
            }
        }

        /// <summary>
        /// Copies a file of the central unit to localPath; throws when that fails.
        /// </summary>
        public void GetFile(string remotePath, string localPath)
        {
            FileInfo target = new FileInfo(localPath);
            if (!target.Directory.Exists)
                target.Directory.Create();
            GetSsh().GetScpClient(new CentralConnectionStatusInfo()).Download(remotePath, target);
        }

        /// <summary>
        /// The SSH connection of the address in use, made when there is none yet (the links were
        /// closed, or nothing was connected).
        /// </summary>
        private SshCentralConnection GetSsh()
        {
            lock (mLock)
            {
                if (mSsh == null || mSsh.IsDisposed)
                {
                    string host;
                    int sshPort;
                    GetAddress(out host, out sshPort);
                    mSsh = new SshCentralConnection(host, sshPort, new NetworkCredential(SSH_USER, Central.GetPassword()), false, null, Central.Nr);
                    WorkspaceContext.Current.AddLogStream(mSsh.LogStream);
                }
                return mSsh;
            }
        }
        #endregion

        #region Transmit
        /// <summary>
        /// Starts sending the transmit set of the work folder (FormCom wrote it with
        /// IniWriter.WriteToMicros) plus this central unit's configuration and diagnostics page.
        /// The result goes to FormCom.SendComReport through the display. False when the connection
        /// is busy with another transfer; then no report comes.
        /// </summary>
        public bool TransmitNbt(ConnectionDisplay display)
        {
            lock (mLock)
            {
                if (mClosed || IsBusy())
                    return false;
                mTransmitting = true;
                mLastDownloadAct = ACT_TRANSMIT;
                mTransferThread = new Thread(() => TransmitWorker(display)) { IsBackground = true, Name = "Transmit " + DisplayName };
                mTransferThread.Start();
            }
            FirePropertyChanged("ConnectionStatus");
            return true;
        }

        private void TransmitWorker(ConnectionDisplay display)
        {
            ComErrorReport report = new ComErrorReport(DisplayName);
            try
            {
                if (!IsConnected())
                {
                    // A transmit asked for before Connect (FormCom's autoSend) connects first.
                    Connect();
                    Thread connecting = mConnectThread;
                    if (connecting != null)
                        connecting.Join();
                }
                if (!IsConnected())
                {
                    report.AddError(mRes.GetString("NotConnected"));
                    SetStatus(mStatus, mRes.GetString("StatusTransmitFailed"));
                    return;
                }
                SetStatus(mStatus, mRes.GetString("StatusTransmitting"));
                string workFolder = mConnector.WorkFolderPath;
                DoipTable table = WorkspaceContext.Current.DoipTableManager.DoipTable;
                IniWriter writer = new IniWriter(workFolder);
                WorkspaceContext.Current.AddLogStream(writer.LogStream);
                bool written;
                try
                {
                    written = writer.WriteToMicros(table, Central.Nr);
                }
                finally
                {
                    writer.Dispose();
                }
                if (!written)
                {
                    report.AddError(mRes.GetString("WriteCentralFilesFailed"));
                    SetStatus(mStatus, mRes.GetString("StatusTransmitFailed"));
                    return;
                }

                ScpClient scp = GetSsh().GetScpClient(new CentralConnectionStatusInfo());
                foreach (KeyValuePair<string, string> file in GetTransmitSet(workFolder))
                {
                    string name = Path.GetFileName(file.Key);
                    SetStatus(mStatus, string.Format(mRes.GetString("StatusSending"), name));
                    try
                    {
                        scp.Upload(new FileInfo(file.Key), file.Value);
                    }
                    catch (Exception ex)
                    {
                        report.AddError(string.Format(mRes.GetString("SendFailed"), name, ex.Message));
                    }
                }
                File.Delete(Path.Combine(workFolder, "config" + Central.Nr + ".ini"));
                File.Delete(Path.Combine(workFolder, "relais" + Central.Nr + ".gui"));

                ReportWithoutLicence(report, mDaikin, "TDS15200 Daikin");
                ReportWithoutLicence(report, mAudioIP, "TDS15240 Audio");
                ReportWithoutLicence(report, mDoipOpen, "TDS15132 DOIP Open protocol");

                if (report.hasErrors())
                {
                    SetStatus(mStatus, mRes.GetString("StatusTransmitFailed"));
                    return;
                }
                Log("Transmit", string.Format("Transmitted the configuration to central unit {0}", Central.Nr), EventLogEntryType.Information);
                // The central unit now holds a configuration of this program version.
                mCentralProgramVersion = CentraleConnector.GetProgramVersion();
                mUpdownGrade = new bool[2];
                SetStatus(mStatus, mRes.GetString("StatusTransmitted"));
                if (FlagForRebootAfterTransmit)
                {
                    FlagForRebootAfterTransmit = false;
                    if (!ForceReboot())
                        report.UpgradeDriversFailed = true;
                }
            }
            catch (Exception ex)
            {
                report.AddError(ex.Message);
                SetStatus(mStatus, mRes.GetString("StatusTransmitFailed"));
                Log("Transmit", string.Format("Transmit to central unit {0} failed. {1}", Central.Nr, ex.Message), EventLogEntryType.Error);
            }
            finally
            {
                mDaikin = 0;
                mAudioIP = 0;
                mDoipOpen = 0;
                mTransmitting = false;
                FirePropertyChanged("ConnectionStatus");
                display.ComForm.SendComReport(report, display);
            }
        }

        private void ReportWithoutLicence(ComErrorReport report, int flag, string product)
        {
            if (flag == SENT_WITHOUT_LICENCE)
                report.AddMessage(string.Format(mRes.GetString("SentWithoutLicence"), product));
        }

        /// <summary>
        /// Local file → path on the central unit: the tables and the project backup to the
        /// project folder, this central unit's configuration and diagnostics page under their
        /// fixed names, the OLED panel folder to the project folder and the GUI folders to the
        /// web server's GUI folder, file by file with their folders.
        /// </summary>
        private List<KeyValuePair<string, string>> GetTransmitSet(string workFolder)
        {
            var set = new List<KeyValuePair<string, string>>();
            foreach (string name in TABLE_FILES.Concat(new[] { SshCentralConnection.NBT_FILE_NAME }))
                set.Add(new KeyValuePair<string, string>(Path.Combine(workFolder, name), JPROSOFT_DIR + name));
            set.Add(new KeyValuePair<string, string>(Path.Combine(workFolder, "config" + Central.Nr + ".ini"), CONFIG_FILE));
            set.Add(new KeyValuePair<string, string>(Path.Combine(workFolder, "relais" + Central.Nr + ".gui"), DIAGNOSTICS_FILE));
            foreach (string folder in Directory.GetDirectories(workFolder))
            {
                string name = Path.GetFileName(folder);
                string remoteDir = null;
                if (TABLE_FOLDERS.Contains(name, StringComparer.OrdinalIgnoreCase))
                    remoteDir = JPROSOFT_DIR + name;
                else if (GUI_FOLDERS.Contains(name, StringComparer.OrdinalIgnoreCase))
                    remoteDir = GUI_FILES_DIR + GUI_FOLDERS.First(f => f.Equals(name, StringComparison.OrdinalIgnoreCase));
                if (remoteDir == null)
                    continue;
                foreach (string file in Directory.GetFiles(folder, "*", SearchOption.AllDirectories))
                {
                    string relative = file.Substring(folder.Length).Replace(Path.DirectorySeparatorChar, '/').Replace('\\', '/');
                    set.Add(new KeyValuePair<string, string>(file, remoteDir + relative));
                }
            }
            return set;
        }
        #endregion

        #region Receive
        /// <summary>
        /// Starts copying the project the central unit holds (its tables and project backup) into
        /// the work folder. FormCom.SendLogReport gets 17 when it arrived (FormCom then opens the
        /// backup), 18 when not. False when the connection is busy with another transfer.
        /// </summary>
        public bool ReceiveNbt(ConnectionDisplay display)
        {
            lock (mLock)
            {
                if (mClosed || IsBusy())
                    return false;
                mReceiving = true;
                mLastDownloadAct = ACT_RECEIVE;
                mTransferThread = new Thread(() => ReceiveWorker(display)) { IsBackground = true, Name = "Receive " + DisplayName };
                mTransferThread.Start();
            }
            FirePropertyChanged("ConnectionStatus");
            return true;
        }

        private void ReceiveWorker(ConnectionDisplay display)
        {
            int result = RESULT_RECEIVE_FAILED;
            try
            {
                SetStatus(mStatus, mRes.GetString("StatusReceiving"));
                ReceiveProject(GetSsh().GetScpClient(new CentralConnectionStatusInfo()), mConnector.WorkFolderPath, name => SetStatus(mStatus, string.Format(mRes.GetString("StatusGetting"), name)));
                result = RESULT_RECEIVED;
                SetStatus(mStatus, mRes.GetString("StatusReceived"));
                Log("Receive", string.Format("Received the configuration of central unit {0}", Central.Nr), EventLogEntryType.Information);
            }
            catch (Exception ex)
            {
                SetStatus(mStatus, mRes.GetString("StatusReceiveFailed"));
                Log("Receive", string.Format("Receiving from central unit {0} failed. {1}", Central.Nr, ex.Message), EventLogEntryType.Error);
            }
            finally
            {
                mReceiving = false;
                FirePropertyChanged("ConnectionStatus");
                display.ComForm.SendLogReport(result, display);
            }
        }

        /// <summary>
        /// Copies the tables and the project backup of a central unit into localDir; throws when
        /// one of them cannot be copied. Used for the receive over the connection and for the
        /// receive of a cloud installation (ConnectionDisplayDummy).
        /// </summary>
        public static void ReceiveProject(ScpClient scp, string localDir, Action<string> progress)
        {
            Directory.CreateDirectory(localDir);
            foreach (string name in TABLE_FILES.Concat(new[] { SshCentralConnection.NBT_FILE_NAME }))
            {
                if (progress != null)
                    progress(name);
                scp.Download(JPROSOFT_DIR + name, new FileInfo(Path.Combine(localDir, name)));
            }
        }
        #endregion

        #region Logs and SD card
        /// <summary>
        /// Starts collecting the central unit's logs into zipFile (CentralUnitLogService); the
        /// result (0, 1, 16 or 24) goes to FormCom.SendLogReport. doipLogDir keeps the history logs
        /// already fetched, so they are not fetched again.
        /// </summary>
        public bool GetLogs(ConnectionDisplay display, string zipFile, string doipLogDir)
        {
            lock (mLock)
            {
                if (mClosed || IsBusy())
                    return false;
                mLastDownloadAct = ACT_LOGS;
                mTransferThread = new Thread(() => LogsWorker(display, zipFile, doipLogDir)) { IsBackground = true, Name = "Logs " + DisplayName };
                mTransferThread.Start();
            }
            return true;
        }

        private void LogsWorker(ConnectionDisplay display, string zipFile, string doipLogDir)
        {
            int result = CentralUnitLogService.LOG_FAILED;
            try
            {
                Directory.CreateDirectory(doipLogDir);
                LogServiceStatusInfo statusInfo = new LogServiceStatusInfo();
                statusInfo.PropertyChanged += (s, e) => SetStatus(mStatus, string.Format(mRes.GetString("StatusLogs"), (int)statusInfo.Procent));
                using (CentralUnitLogService logService = new CentralUnitLogService(GetSsh(), mConnector.WorkFolderPath, doipLogDir, LOG_HISTORY_TIMEOUT))
                {
                    WorkspaceContext.Current.AddLogStream(logService.LogStream);
                    result = logService.GetLogs(zipFile, int.MaxValue, statusInfo);
                }
                LastLogFile = zipFile;
                SetStatus(mStatus, mRes.GetString("StatusLogsDone"));
            }
            catch (Exception ex)
            {
                Log("Logs", string.Format("Getting the logs of central unit {0} failed. {1}", Central.Nr, ex.Message), EventLogEntryType.Error);
                SetStatus(mStatus, mRes.GetString("LogProblem2"));
            }
            finally
            {
                display.ComForm.SendLogReport(result, display);
            }
        }

        /// <summary>
        /// Asks the central unit to check its SD card: its answer (2 OK, 3, 5, 6, 7), 4 when it
        /// refused the request, 22 when no answer came, 13 when it could not be reached.
        /// </summary>
        public bool CheckSD(ConnectionDisplay display)
        {
            return StartSdAction(display, ACT_SD_CHECK, SD_CHECK_COMMAND, RESULT_SD_CHECK_TIMEOUT, RESULT_SD_CHECK_NOT_STARTED, "StatusSdCheck");
        }

        /// <summary>
        /// Asks the central unit to format its SD card: its answer (11 formatted, 5, 6, 9, 10,
        /// 12, 20), 8 when it refused the request, 14 when no answer came, 13 when it could not be
        /// reached.
        /// </summary>
        public bool FormatSD(ConnectionDisplay display)
        {
            return StartSdAction(display, ACT_SD_FORMAT, SD_FORMAT_COMMAND, RESULT_SD_FORMAT_TIMEOUT, RESULT_SD_FORMAT_FAILED, "StatusSdFormat");
        }

        private bool StartSdAction(ConnectionDisplay display, int action, string command, int timedOut, int refused, string statusKey)
        {
            lock (mLock)
            {
                if (mClosed || IsBusy())
                    return false;
                mLastDownloadAct = action;
                mTransferThread = new Thread(() =>
                {
                    int result = RESULT_CONNECTION_BROKEN;
                    try
                    {
                        SetStatus(mStatus, mRes.GetString(statusKey));
                        SshClient client = GetSsh().GetSshClient(new CentralConnectionStatusInfo());
                        client.RunCommand("rm " + SD_RESULT_FILE);
                        result = client.RunCommand(command).ExitStatus == 0 ? ReadSdResult(timedOut) : refused;
                    }
                    catch (Exception ex)
                    {
                        Log("SD card", string.Format("Central unit {0}: {1}", Central.Nr, ex.Message), EventLogEntryType.Error);
                    }
                    SetStatus(mStatus, mStatus >= ConnectionStatus.Connected ? mRes.GetString("StatusConnectedShort") : mRes.GetString("StatusNotConnected"));
                    display.ComForm.SendLogReport(result, display);
                }) { IsBackground = true, Name = "SD card " + DisplayName };
                mTransferThread.Start();
            }
            return true;
        }

        /// <summary>
        /// The code the central unit writes to SD_RESULT_FILE in answer to an SD card request, or
        /// timedOut when none comes within SD_TIMEOUT seconds.
        /// </summary>
        private int ReadSdResult(int timedOut)
        {
            for (int i = 0; i < SD_TIMEOUT; i++)
            {
                try
                {
                    using (MemoryStream ms = new MemoryStream())
                    {
                        GetSsh().GetScpClient(new CentralConnectionStatusInfo()).Download(SD_RESULT_FILE, ms);
                        return int.Parse(System.Text.Encoding.ASCII.GetString(ms.ToArray()).Trim());
                    }
                }
                catch (ScpException)
                {
                    Thread.Sleep(1000);
                }
            }
            return timedOut;
        }
        #endregion

        #region Versions of the tables on the central unit
        /// <summary>
        /// The version of each versioned table (clocks, sensors) on the central unit; they change
        /// there too (clocks and sensor settings edited on a GUI). Throws when they cannot be read.
        /// </summary>
        public VersionInfo GetTableVersions()
        {
            return GetSsh().GetDoipVersionInfo();
        }
        #endregion

        #region Events
        /// <summary>
        /// Drops every listener of the connection's changes (the status strips of the main form).
        /// </summary>
        internal void RemoveListeners()
        {
            PropertyChanged = null;
        }

        private void SetStatus(ConnectionStatus status, string text)
        {
            bool statusChanged;
            bool textChanged;
            lock (mLock)
            {
                statusChanged = mStatus != status;
                textChanged = mStatusText != text;
                mStatus = status;
                mStatusText = text;
            }
            if (statusChanged)
                FirePropertyChanged("ConnectionStatus");
            if (textChanged)
                FirePropertyChanged("StatusText");
        }

        private void FirePropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }

        private void Log(string action, string message, EventLogEntryType type)
        {
            if (WorkspaceContext.Current != null)
                WorkspaceContext.Current.WriteLog(new LogEntry(Origin.Communication, action, GetType().Name, message, type));
        }
        #endregion

        public override string ToString()
        {
            return DisplayName;
        }
    }
}
