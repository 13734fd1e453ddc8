using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Net;
using System.Resources;
using System.Threading;
using System.Windows.Forms;
using be.cyladex.communication;
using be.cyladex.communication.socket;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtfile.doip;
using be.cyladex.prosoft.Classes;
using be.cyladex.prosoft.Classes.cloud.Models;
using be.cyladex.prosoft.connections;
using be.cyladex.resources.Resources;

namespace be.cyladex.prosoft.forms.gui
{
    /// <summary>
    /// A row of FormCom for a central unit of a cloud installation that is received without a
    /// project open: it copies the project the central unit holds, through the unit's SSH relay
    /// server, into the work folder by itself. It raises PropertyChanged "Completed" when the
    /// project arrived and "ConnectionFailed" when not (RetryRecieve tries again), on the thread
    /// it was made on.
    /// </summary>
    public partial class ConnectionDisplayDummy : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Rows of one installation receive into the same work folder, one after the other.
        /// </summary>
        private static readonly object sReceiveLock = new object();

        private readonly CentralUnitInfo mCentralUnit;
        private readonly WorkFolderService mWorkFolderService;
        private readonly ResourceManager mRes;
        private readonly SynchronizationContext mContext;
        private Thread mReceiveThread;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <param name="receive">start receiving at once</param>
        public ConnectionDisplayDummy(string installationName, CentralUnitInfo centralUnit, WorkFolderService workFolderService, bool receive)
        {
            InitializeComponent();
            mCentralUnit = centralUnit;
            mWorkFolderService = workFolderService;
            mRes = new ResourceManager("be.cyladex.resources.Resources.SshComForm", typeof(ProsoftNames).Assembly);
            mContext = SynchronizationContext.Current ?? new WindowsFormsSynchronizationContext();

            lblName.Text = installationName + " - " + CentralUnit.GetCentralUnitName(centralUnit.IdInProsoft);
            lblAddress.Text = string.Format(mRes.GetString("RelayAddress"), centralUnit.SshRelayServerName, centralUnit.SshRelayServerPort);
            lblStatus.Text = mRes.GetString("StatusNotConnected");
            if (receive)
                RetryRecieve();
        }

        /// <summary>
        /// Starts receiving again (unless a receive is running).
        /// </summary>
        public void RetryRecieve()
        {
            if (mReceiveThread != null && mReceiveThread.IsAlive)
                return;
            mReceiveThread = new Thread(Receive) { IsBackground = true, Name = "Receive cloud central unit " + mCentralUnit.IdInProsoft };
            mReceiveThread.Start();
        }

        private void Receive()
        {
            string address = mCentralUnit.SshRelayServerName + ":" + mCentralUnit.SshRelayServerPort;
            try
            {
                lock (sReceiveLock)
                {
                    if (IsDisposed)
                        return;
                    SetStatus(string.Format(mRes.GetString("StatusConnecting"), address));
                    // The password comes from the serial number, as for a central unit of a project.
                    CentralUnit central = new CentralUnit { SerialNumber = mCentralUnit.SerialNumber.ToString() };
                    using (SshCentralConnection ssh = new SshCentralConnection(mCentralUnit.SshRelayServerName, mCentralUnit.SshRelayServerPort,
                        new NetworkCredential(CentraleConnection.SSH_USER, central.GetPassword()), false, null, mCentralUnit.IdInProsoft))
                    {
                        WorkspaceContext.Current.AddLogStream(ssh.LogStream);
                        CentraleConnection.ReceiveProject(ssh.GetScpClient(new CentralConnectionStatusInfo()), mWorkFolderService.WorkFolderPath,
                            name => SetStatus(string.Format(mRes.GetString("StatusGetting"), name)));
                    }
                }
                SetStatus(mRes.GetString("StatusReceived"));
                Raise("Completed");
            }
            catch (Exception ex)
            {
                WorkspaceContext.Current.WriteLog(new LogEntry(Origin.Communication, "Receive", GetType().Name,
                    string.Format("Receiving cloud central unit {0} through {1} failed. {2}", mCentralUnit.IdInProsoft, address, ex.Message), ex.StackTrace, EventLogEntryType.Error));
                SetStatus(string.Format(mRes.GetString("StatusConnectFailed"), address, ex.Message));
                Raise("ConnectionFailed");
            }
        }

        private void SetStatus(string text)
        {
            mContext.Post(state =>
            {
                if (!IsDisposed)
                    lblStatus.Text = text;
            }, null);
        }

        private void Raise(string propertyName)
        {
            mContext.Post(state =>
            {
                if (IsDisposed)
                    return;
                PropertyChangedEventHandler handler = PropertyChanged;
                if (handler != null)
                    handler(this, new PropertyChangedEventArgs(propertyName));
            }, null);
        }

        public override Size GetPreferredSize(Size proposedSize)
        {
            int width = 0;
            int height = 0;
            foreach (Control control in Controls)
            {
                width = Math.Max(width, control.Right);
                height = Math.Max(height, control.Bottom);
            }
            return new Size(width + 6, height + 6);
        }
    }
}
