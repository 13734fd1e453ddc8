/*
 * Lists the dimmers of one DALI interface of the open project, reads their levels from the central
 * unit and blinks one dimmer to find it. FillInterfaces collects the interfaces that have a DALI
 * table into mInterfaces and the combo box. Choosing an interface drops the port and rebuilds the
 * grid through FillDevices. Connecting either takes the central unit's port at once or polls with
 * tmrConnect until it is up. SetPort then subscribes Port_ExtReport, which writes reported levels
 * into the grid on the UI thread. Identify runs on its own thread and holds mCriticalSection,
 * which locks the controls until the level has been restored.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using be.cyladex.communication.Interfaces;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtfile.doip;
using be.cyladex.prosoft.connections;

namespace be.cyladex.prosoft.usercontrols
{
    /// <summary>
    /// The DALISOFT module of the main window: the DALI output interfaces of the project
    /// (DALI_GATEWAY, DALI_4UNIVERSES) and, per interface, its dimmers with the DALI universe and
    /// short address each has (its place on the interface, DaliTable: place = universe x devices
    /// per universe + address), the output number, the lamps it drives and, once connected to its
    /// central unit, its level. A dimmer is found back in the building with Identify: the central
    /// unit switches it on and off a few times and then back to its level. While that runs
    /// (IsExecutingCriticalSection) the main window keeps this module.
    /// </summary>
    public partial class UcDaliAddressing : UserControl
    {
        /// <summary>
        /// These levels are sent during identify, each as the whole one-byte payload of
        /// SendFunctionSet.
        /// </summary>
        private const byte LEVEL_ON = 255;
        private const byte LEVEL_OFF = 0;
        /// <summary>
        /// Three on-off cycles of 600 ms per half take 3.6 seconds before the level is restored.
        /// </summary>
        private const int BLINKS = 3;
        private const int BLINK_MS = 600;

        /// <summary>
        /// Column indices in the designer's column order; FillDevices adds cell values in this same
        /// order.
        /// </summary>
        private const int COLUMN_UNIVERSE = 0;
        private const int COLUMN_ADDRESS = 1;
        private const int COLUMN_OUTPUT = 2;
        private const int COLUMN_NAME = 3;
        private const int COLUMN_LAMPS = 4;
        private const int COLUMN_LEVEL = 5;

        /// <summary>
        /// Parallel to the combo box: each CmbObject holds an index into this list.
        /// </summary>
        private readonly List<OutputInterface> mInterfaces = new List<OutputInterface>();
        /// <summary>
        /// The single port whose ExtReport is subscribed; it is replaced only through SetPort.
        /// </summary>
        private ITdsConnectionService mPort;
        /// <summary>
        /// Volatile because the identify thread clears it while the UI thread reads it.
        /// </summary>
        private volatile bool mCriticalSection;

        public UcDaliAddressing()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The connections to the central units (FormMain's connector).
        /// </summary>
        public CentraleConnector ConnectionsMananger { get; set; }

        /// <summary>
        /// True while an identify sequence switches a lamp: the lamp must get its level back
        /// before the module is left.
        /// </summary>
        public bool IsExecutingCriticalSection
        {
            get { return mCriticalSection; }
        }

        private DoipTable Table
        {
            get
            {
                WorkspaceContext workspace = WorkspaceContext.Current;
                // Null when no workspace is open or it has no table manager; FillInterfaces then
                // shows an empty list.
                return workspace == null || workspace.DoipTableManager == null ? null : workspace.DoipTableManager.DoipTable;
            }
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            // Interfaces are read again every time the module is shown; hiding the module releases
            // the port and its report handler.
            if (Visible)
                FillInterfaces();
            else
                SetPort(null);
        }

        private void FillInterfaces()
        {
            // Read before the list is cleared, so the same interface can be selected again
            // afterwards.
            OutputInterface selected = SelectedInterface;
            mInterfaces.Clear();
            cmbInterfaces.Items.Clear();
            DoipTable table = Table;
            if (table != null)
            {
                // The central unit appears in the address text only when the project has more than
                // one.
                bool showCentralUnit = table.Centrales.Count > 1;
                foreach (OutputInterface outputInterface in table.ointerfaces.Values)
                {
                    if (outputInterface.mDaliTable == null)
                        continue;
                    mInterfaces.Add(outputInterface);
                    cmbInterfaces.Items.Add(new CmbObject(mInterfaces.Count - 1, outputInterface.Name + " (" + outputInterface.Address.ToString(showCentralUnit) + ")"));
                }
            }
            lblStatus.Text = mInterfaces.Count == 0 ? "The project has no DALI interface." : "";
            // An interface that is no longer present gives -1 from IndexOf, so the first interface
            // is chosen instead.
            int index = selected == null ? 0 : Math.Max(0, mInterfaces.IndexOf(selected));
            // Setting SelectedIndex raises SelectedIndexChanged, which fills the grid; with no
            // items, the grid is cleared directly.
            if (cmbInterfaces.Items.Count > 0)
                cmbInterfaces.SelectedIndex = index;
            else
                FillDevices();
        }

        private OutputInterface SelectedInterface
        {
            get
            {
                CmbObject item = cmbInterfaces.SelectedItem as CmbObject;
                // A stale item whose index is past the end of the list gives null rather than an
                // exception.
                return item == null || item.Index >= mInterfaces.Count ? null : mInterfaces[item.Index];
            }
        }

        private void cmbInterfaces_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The port belongs to the previous interface's central unit, so it is let go before
            // the grid is rebuilt.
            SetPort(null);
            FillDevices();
            ShowConnection();
        }

        private void FillDevices()
        {
            dgvDevices.Rows.Clear();
            OutputInterface outputInterface = SelectedInterface;
            if (outputInterface == null)
            {
                UpdateButtons();
                return;
            }
            // The dimmer key is its place in the DALI table. With 64 devices per universe, place
            // 70 shows as universe 1, short address 6.
            int perUniverse = outputInterface.mDaliTable.DevicesPerUniverse;
            foreach (KeyValuePair<int, TTDimmer> entry in outputInterface.mDimmers)
            {
                TTDimmer dimmer = entry.Value;
                string lamps = dimmer.SupportRgb && dimmer.SupportTunableWhite ? "RGB, tunable white"
                    : dimmer.SupportRgb ? "RGB" : dimmer.SupportTunableWhite ? "Tunable white" : "";
                // The output column gets dimmer.Load; the level cell stays empty until a report
                // arrives.
                int row = dgvDevices.Rows.Add(entry.Key / perUniverse, entry.Key % perUniverse, dimmer.Load, dimmer.Name, lamps, "");
                // The Tag carries the dimmer for the selection, the level requests and incoming
                // reports.
                dgvDevices.Rows[row].Tag = dimmer;
            }
            UpdateButtons();
        }

        private TTDimmer SelectedDimmer
        {
            get { return dgvDevices.CurrentRow == null ? null : dgvDevices.CurrentRow.Tag as TTDimmer; }
        }

        #region connection

        private bool IsConnected
        {
            get
            {
                // Relies on the order of ConnectionStatus: any status from Connected onward
                // counts, except Promiscuous.
                return mPort != null && mPort.ConnectionStatus >= be.cyladex.communication.ConnectionStatus.Connected
                    && mPort.ConnectionStatus != be.cyladex.communication.ConnectionStatus.Promiscuous;
            }
        }

        /// <summary>
        /// Connects to the central unit of the interface; the levels are read once it is there.
        /// </summary>
        private void btnConnect_Click(object sender, EventArgs e)
        {
            OutputInterface outputInterface = SelectedInterface;
            if (outputInterface == null || ConnectionsMananger == null)
                return;
            CentraleConnection connection = ConnectionsMananger.GetConnectionForKey(outputInterface.Address.CentralUnit);
            if (connection == null)
                return;
            if (!connection.IsConnected())
            {
                connection.Connect();
                lblStatus.Text = "Connecting to " + connection.DisplayName + "...";
                tmrConnect.Start();
                return;
            }
            // Already connected, so its port is taken at once.
            SetPort(connection.TdsPort);
            ReadLevels();
        }

        /// <summary>
        /// Waits for the connection started by btnConnect.
        /// </summary>
        private void tmrConnect_Tick(object sender, EventArgs e)
        {
            OutputInterface outputInterface = SelectedInterface;
            // Looked up again on each tick, because the selection can change while waiting.
            CentraleConnection connection = outputInterface == null || ConnectionsMananger == null ? null
                : ConnectionsMananger.GetConnectionForKey(outputInterface.Address.CentralUnit);
            if (connection == null)
            {
                // With no connection for the current selection, the polling ends.
                tmrConnect.Stop();
                return;
            }
            // Shows the connection's own status text until it reports connected.
            lblStatus.Text = connection.getStatusText();
            if (!connection.IsConnected())
                return;
            tmrConnect.Stop();
            SetPort(connection.TdsPort);
            ReadLevels();
        }

        private void SetPort(ITdsConnectionService port)
        {
            // Setting the same port again does nothing, so the handler is never added twice.
            if (ReferenceEquals(mPort, port))
                return;
            // The old port's handler is removed first, so its reports stop reaching this grid.
            if (mPort != null)
                mPort.ExtReport -= Port_ExtReport;
            mPort = port;
            if (mPort != null)
                mPort.ExtReport += Port_ExtReport;
            // When the module is hidden, any polling is stopped as well.
            if (!Visible)
                tmrConnect.Stop();
            ShowConnection();
        }

        private void ShowConnection()
        {
            if (SelectedInterface == null)
                lblConnection.Text = "";
            else
                lblConnection.Text = IsConnected ? "Connected" : "Not connected";
            UpdateButtons();
        }

        private void UpdateButtons()
        {
            // During identify every control is disabled, including the interface choice, so the
            // port cannot change under the running sequence.
            bool idle = !mCriticalSection;
            cmbInterfaces.Enabled = idle;
            btnConnect.Enabled = idle && SelectedInterface != null && ConnectionsMananger != null;
            btnReadLevels.Enabled = idle && IsConnected && dgvDevices.Rows.Count > 0;
            btnIdentify.Enabled = idle && IsConnected && SelectedDimmer != null;
        }

        private void btnReadLevels_Click(object sender, EventArgs e)
        {
            ReadLevels();
        }

        /// <summary>
        /// Asks the levels of all dimmers of the interface; they come back as reports.
        /// </summary>
        private void ReadLevels()
        {
            if (!IsConnected)
                return;
            // Rows are grouped by central unit and then by function, so one request per pair
            // carries all of their loads. For example, loads 3 and 4 on function 5 and load 1 on
            // function 6 give two requests.
            foreach (IGrouping<byte, TTDimmer> group in dgvDevices.Rows.Cast<DataGridViewRow>()
                         .Select(row => row.Tag as TTDimmer).Where(dimmer => dimmer != null).GroupBy(dimmer => dimmer.Centrale))
            {
                foreach (IGrouping<byte, TTDimmer> function in group.GroupBy(dimmer => dimmer.Fnc))
                    mPort.SendFunctionGroupGet(group.Key, function.Key, function.Select(dimmer => (int)dimmer.Load).ToList());
            }
        }

        /// <summary>
        /// The state of a load; arrives on the port's thread. Byte 0 is the level.
        /// </summary>
        private void Port_ExtReport(int cen, int fnc, int ld, byte err, byte[] data)
        {
            // BeginInvoke needs a window handle, so a report that arrives before the handle
            // exists, or after disposal, is dropped.
            if (IsDisposed || !IsHandleCreated)
                return;
            BeginInvoke(new Action(() =>
            {
                foreach (DataGridViewRow row in dgvDevices.Rows)
                {
                    TTDimmer dimmer = row.Tag as TTDimmer;
                    // A central unit of 0 matches dimmers on any central unit; the load and the
                    // function must always match.
                    if (dimmer == null || dimmer.Load != ld || dimmer.Fnc != fnc || (cen != 0 && dimmer.Centrale != cen))
                        continue;
                    // An error is stored as text, which btnIdentify does not take as a level.
                    if (err != 0)
                        row.Cells[COLUMN_LEVEL].Value = "Error " + err;
                    else if (data != null && data.Length > 0)
                        row.Cells[COLUMN_LEVEL].Value = data[0];
                }
            }));
        }

        #endregion

        #region identify

        private void dgvDevices_SelectionChanged(object sender, EventArgs e)
        {
            // Identify needs a selected dimmer, so the buttons follow the selection.
            UpdateButtons();
        }

        /// <summary>
        /// Switches the selected dimmer on and off a few times, then back to the level it had (off
        /// when its level is not known).
        /// </summary>
        private void btnIdentify_Click(object sender, EventArgs e)
        {
            TTDimmer dimmer = SelectedDimmer;
            if (dimmer == null || !IsConnected)
                return;
            byte level = LEVEL_OFF;
            // Only a byte counts as a known level; an empty cell or an error text leaves the level
            // at off.
            object known = dgvDevices.CurrentRow.Cells[COLUMN_LEVEL].Value;
            if (known is byte)
                level = (byte)known;
            // The port is copied so the thread keeps sending to it even if mPort changes in the
            // meantime.
            ITdsConnectionService port = mPort;
            // Set before the thread starts, so the controls are locked from this click on.
            mCriticalSection = true;
            UpdateButtons();
            lblStatus.Text = "Identifying " + dimmer.Name + "...";
            // A background thread does not keep the process alive, and the UI thread stays free
            // while the sequence sleeps.
            Thread blink = new Thread(() =>
            {
                try
                {
                    for (int i = 0; i < BLINKS; i++)
                    {
                        port.SendFunctionSet(dimmer.Centrale, dimmer.Fnc, dimmer.Load, new byte[] { LEVEL_ON });
                        Thread.Sleep(BLINK_MS);
                        port.SendFunctionSet(dimmer.Centrale, dimmer.Fnc, dimmer.Load, new byte[] { LEVEL_OFF });
                        Thread.Sleep(BLINK_MS);
                    }
                    port.SendFunctionSet(dimmer.Centrale, dimmer.Fnc, dimmer.Load, new byte[] { level });
                }
                finally
                {
                    // Cleared in finally, so a send that throws does not leave the module locked.
                    mCriticalSection = false;
                    // The status and buttons are updated on the UI thread, and only while the
                    // control still has a handle.
                    if (!IsDisposed && IsHandleCreated)
                        BeginInvoke(new Action(() =>
                        {
                            lblStatus.Text = "";
                            UpdateButtons();
                        }));
                }
            }) { IsBackground = true, Name = "DALI identify" };
            blink.Start();
        }

        #endregion
    }
}
