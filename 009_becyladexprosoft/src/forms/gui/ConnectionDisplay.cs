using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Resources;
using System.Threading.Tasks;
using System.Windows.Forms;
using be.cyladex.communication;
using be.cyladex.nbtbase.MetaData;
using be.cyladex.nbtfile.interfaces;
using be.cyladex.prosoft.connections;
using be.cyladex.resources.Resources;

namespace be.cyladex.prosoft.forms.gui
{
    /// <summary>
    /// One row of FormCom: a central unit with the address its connection uses (USB address, IP
    /// address and port, or the cloud relay), the connection's status, the versions of the
    /// central unit's own tables next to the project's, and its log and SD card actions.
    /// Displays sort by central unit number (FormCom keeps its reports in a SortedList keyed by
    /// display).
    /// </summary>
    public partial class ConnectionDisplay : UserControl, IComparable
    {
        private readonly IDoipTableManager mDoipTableManager;
        private readonly FormCom mFormCom;
        private readonly ResourceManager mRes;
        private bool mUsb;
        private bool mRemote;
        /// <summary>
        /// Set while the code fills the table list, whose check marks the user cannot change.
        /// </summary>
        private bool mFillingTables;

        /// <param name="usb">FormCom's USB choice: the USB address is shown, else the IP address</param>
        /// <param name="send">whether FormCom transmits or receives; the row is the same for both</param>
        public ConnectionDisplay(IDoipTableManager doipTableManager, CentraleConnection connection, FormCom formCom, bool usb, bool send)
        {
            InitializeComponent();
            mDoipTableManager = doipTableManager;
            Connection = connection;
            mFormCom = formCom;
            mRes = new ResourceManager("be.cyladex.resources.Resources.SshComForm", typeof(ProsoftNames).Assembly);

            lblName.Text = connection.DisplayName;
            lblIp.Text = mRes.GetString("IpAddress");
            lblPort.Text = mRes.GetString("Port");
            lblTables.Text = mRes.GetString("CentralTables");
            tsmLogs.Text = mRes.GetString("DownloadLogs");
            tsmCheckSD.Text = mRes.GetString("CheckSD");
            lblStatus.Text = connection.getStatusText();

            ShowAddress(usb, !usb, false);
            Connection.PropertyChanged += Connection_PropertyChanged;
            if (Connection.IsConnected())
                UpdateClbTables();
        }

        public CentraleConnection Connection { get; private set; }

        /// <summary>
        /// The dialog the display belongs to; the connection reports its transfers there.
        /// </summary>
        internal FormCom ComForm
        {
            get { return mFormCom; }
        }

        /// <summary>
        /// The log file the last log download of this central unit made.
        /// </summary>
        public string LastLogFile
        {
            get { return Connection.LastLogFile; }
        }

        public string getIpAdres()
        {
            return txtIp.Text.Trim();
        }

        public string getPortNr()
        {
            return txtPort.Text.Trim();
        }

        /// <summary>
        /// May be called from any thread.
        /// </summary>
        public void SetlblStatusText(string text)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action<string>(SetlblStatusText), text);
                return;
            }
            lblStatus.Text = text;
        }

        /// <summary>
        /// Shows the address of the chosen way: the USB adapter's or the relay's (read only), or
        /// the central unit's IP address (editable). USB or IP is kept in the central unit.
        /// </summary>
        public void SetIpChecked(bool usb, bool ip, bool remote)
        {
            CommitAddress();
            ShowAddress(usb, ip, remote);
            if ((usb || ip) && Connection.Central.IsUSBCom != usb)
            {
                Connection.Central.IsUSBCom = usb;
                mFormCom.FrmMain.SetSaved(false);
            }
        }

        private void ShowAddress(bool usb, bool ip, bool remote)
        {
            mUsb = usb;
            mRemote = remote;
            if (remote)
            {
                string host;
                int port;
                if (!mFormCom.FrmMain.mConnector.GetRelayAddress(Connection.Central, out host, out port))
                {
                    host = string.IsNullOrEmpty(Connection.Central.PublicIp) ? Connection.Central.IpAdres : Connection.Central.PublicIp;
                    port = Connection.Central.GetConnectionPortNr();
                }
                txtIp.Text = host;
                txtPort.Text = port.ToString();
            }
            else
            {
                txtIp.Text = usb ? Connection.Central.USBAdres : Connection.Central.IpAdres;
                txtPort.Text = Connection.Central.PortNr.ToString();
            }
            txtIp.ReadOnly = usb || remote;
            txtPort.ReadOnly = remote;
        }

        /// <summary>
        /// editable: the address may be changed (the connection is idle); active: the connection is
        /// up, so its tables and actions can be used.
        /// </summary>
        public void SetEnabled(bool editable, bool active)
        {
            txtIp.Enabled = editable;
            txtPort.Enabled = editable;
            btnActions.Enabled = active && Connection.IsConnected();
            clbTables.Enabled = active;
            if (!active)
                ClearTables();
        }

        /// <summary>
        /// Reads the versions of the central unit's own tables (clocks and sensors change there
        /// too) and lists them next to the project's; a table is checked when both agree.
        /// </summary>
        public void UpdateClbTables()
        {
            if (!Connection.IsConnected())
            {
                ClearTables();
                return;
            }
            CentraleConnection connection = Connection;
            Task.Run(() => connection.GetTableVersions()).ContinueWith(task =>
            {
                if (IsDisposed || !IsHandleCreated)
                    return;
                BeginInvoke(new Action(() => FillTables(task.IsFaulted ? null : task.Result)));
            });
        }

        private void FillTables(VersionInfo centralVersions)
        {
            if (IsDisposed)
                return;
            mFillingTables = true;
            try
            {
                clbTables.Items.Clear();
                if (centralVersions == null)
                {
                    clbTables.Items.Add(mRes.GetString("TableVersionsUnknown"), false);
                    return;
                }
                foreach (FileVersionTypes type in Enum.GetValues(typeof(FileVersionTypes)).Cast<FileVersionTypes>())
                {
                    int central = centralVersions.GetFileVersion(type);
                    string project = "-";
                    bool same = false;
                    if (mDoipTableManager.DoipTable != null)
                    {
                        int projectVersion = mDoipTableManager.DoipTable.NbtMetaData.GetFileVersion(type);
                        project = projectVersion.ToString();
                        same = projectVersion == central;
                    }
                    clbTables.Items.Add(string.Format(mRes.GetString("TableVersion"), mRes.GetString("Table" + type), central, project), same);
                }
            }
            finally
            {
                mFillingTables = false;
            }
        }

        private void ClearTables()
        {
            mFillingTables = true;
            clbTables.Items.Clear();
            mFillingTables = false;
        }

        private void clbTables_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            if (!mFillingTables)
                e.NewValue = e.CurrentValue;
        }

        /// <summary>
        /// Keeps the address typed in the central unit when the dialog closes.
        /// </summary>
        public void LeaveForm()
        {
            CommitAddress();
        }

        /// <summary>
        /// Takes a valid IP address (in IP mode) and port into the central unit; the project then
        /// counts as changed.
        /// </summary>
        private void CommitAddress()
        {
            if (mRemote)
                return;
            bool changed = false;
            IPAddress address;
            if (!mUsb && IPAddress.TryParse(getIpAdres(), out address) && Connection.Central.IpAdres != getIpAdres())
            {
                Connection.Central.IpAdres = getIpAdres();
                changed = true;
            }
            int port;
            if (int.TryParse(getPortNr(), out port) && port > 0 && port < 65535 && Connection.Central.PortNr != port)
            {
                Connection.Central.PortNr = port;
                changed = true;
            }
            if (changed)
                mFormCom.FrmMain.SetSaved(false);
        }

        private void txtAddress_Leave(object sender, EventArgs e)
        {
            CommitAddress();
        }

        /// <summary>
        /// The display stops following its connection.
        /// </summary>
        public void Close()
        {
            Connection.PropertyChanged -= Connection_PropertyChanged;
        }

        /// <summary>
        /// Formats the central unit's SD card; the result goes to FormCom.SendLogReport.
        /// </summary>
        public void FormatSD()
        {
            Connection.FormatSD(this);
        }

        private void btnActions_Click(object sender, EventArgs e)
        {
            cmsActions.Show(btnActions, new Point(0, btnActions.Height));
        }

        private void tsmLogs_Click(object sender, EventArgs e)
        {
            using (SaveFileDialog dialog = new SaveFileDialog())
            {
                dialog.Title = mRes.GetString("DownloadLogs");
                dialog.Filter = mRes.GetString("LogFilter");
                dialog.FileName = "logs " + Connection.Central.Name + " " + DateTime.Now.ToString("yyyyMMdd HHmm") + ".zip";
                if (dialog.ShowDialog(this) != DialogResult.OK)
                    return;
                string historyFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "CYLADEX", "PROSOFT", "Logs",
                    string.IsNullOrEmpty(Connection.Central.SerialNumber) ? Connection.Central.Nr.ToString() : Connection.Central.SerialNumber);
                Connection.GetLogs(this, dialog.FileName, historyFolder);
            }
        }

        private void tsmCheckSD_Click(object sender, EventArgs e)
        {
            Connection.CheckSD(this);
        }

        /// <summary>
        /// Raised on the connection's threads: the status text goes to the label, a status change
        /// to FormCom, which enables its buttons and rows and lists the tables.
        /// </summary>
        private void Connection_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (IsDisposed || !IsHandleCreated)
                return;
            BeginInvoke(new Action(() =>
            {
                if (IsDisposed)
                    return;
                lblStatus.Text = Connection.getStatusText();
                if (e.PropertyName == "ConnectionStatus")
                    mFormCom.UpdateConnections(Connection);
            }));
        }

        /// <summary>
        /// The row's size is that of its controls (FormCom sizes each row by it).
        /// </summary>
        public override Size GetPreferredSize(Size proposedSize)
        {
            int width = 0;
            int height = 0;
            foreach (Control control in Controls)
            {
                width = Math.Max(width, control.Right);
                height = Math.Max(height, control.Bottom);
            }
            return new Size(width + Padding.Right + 6, height + Padding.Bottom + 6);
        }

        public int CompareTo(object obj)
        {
            ConnectionDisplay other = obj as ConnectionDisplay;
            if (other == null)
                return 1;
            return Connection.Central.Nr.CompareTo(other.Connection.Central.Nr);
        }
    }
}
