/*
 * Lists the central units that the main window's connector holds, in a list view whose status
 * column follows each connection's PropertyChanged events. Those events may arrive on another
 * thread, so they are posted to the synchronization context captured at construction before the
 * list view is touched. Connect, disconnect and restart act on the selected rows, or on every row
 * when none is selected. Subscriptions are removed on refresh and on close, so connections do not
 * keep calling into a closed form.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using be.cyladex.prosoft.connections;

namespace be.cyladex.prosoft.forms
{
    /// <summary>
    /// The production check (at the maker's only, ClsGlb.AT_CYLADEX): the central units of the
    /// open project with their serial number, MAC and address and the live state of their
    /// connection, to connect, disconnect and restart them one by one or all at once. It stays open
    /// beside the main window.
    /// </summary>
    public partial class FormProduction : Form
    {
        /// <summary>
        /// Sub-item index of the status column. It matches the order of the SubItems.Add calls in
        /// FillList: name 0, serial 1, MAC 2, address 3, status 4.
        /// </summary>
        private const int COLUMN_STATUS = 4;

        private readonly FormMain mFrmMain;
        private readonly SynchronizationContext mUiContext;
        private readonly List<CentraleConnection> mConnections = new List<CentraleConnection>();

        public FormProduction(FormMain frmMain)
        {
            mFrmMain = frmMain;
            InitializeComponent();
            // Read after the controls exist, on the thread that builds the form, so that the
            // handler can post back to it.
            mUiContext = SynchronizationContext.Current;
            FillList();
        }

        private void FillList()
        {
            // Unsubscribes from the old connections first, so that a refresh never subscribes to
            // the same connection twice.
            foreach (CentraleConnection connection in mConnections)
                connection.PropertyChanged -= Connection_PropertyChanged;
            mConnections.Clear();
            lsvUnits.Items.Clear();
            foreach (CentraleConnection connection in mFrmMain.mConnector.GetConnections())
            {
                mConnections.Add(connection);
                ListViewItem item = new ListViewItem(connection.DisplayName);
                item.SubItems.Add(connection.Central.SerialNumber ?? "");
                item.SubItems.Add(connection.Central.MacAdres ?? "");
                // USB units show "USB" and their USB address; the others show IP:port.
                item.SubItems.Add(connection.Central.IsUSBCom ? "USB " + connection.Central.USBAdres
                                                                : connection.Central.IpAdres + ":" + connection.Central.PortNr);
                item.SubItems.Add(connection.getStatusText() ?? "");
                item.Tag = connection;
                lsvUnits.Items.Add(item);
                connection.PropertyChanged += Connection_PropertyChanged;
            }
            UpdateButtons();
        }

        private void Connection_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only the status and connection state change the row; every other property is
            // ignored.
            if (e.PropertyName != "StatusText" && e.PropertyName != "ConnectionStatus")
                return;
            CentraleConnection connection = (CentraleConnection)sender;
            if (mUiContext != null)
                mUiContext.Post(state => ShowStatus(connection), null);
            else
                ShowStatus(connection);
        }

        private void ShowStatus(CentraleConnection connection)
        {
            // A posted update can run after the form has closed.
            if (IsDisposed)
                return;
            foreach (ListViewItem item in lsvUnits.Items)
            {
                // Rows are matched by the connection reference stored in Tag.
                if (item.Tag == connection)
                    item.SubItems[COLUMN_STATUS].Text = connection.getStatusText() ?? "";
            }
        }

        /// <summary>
        /// The selected central units, or all of them when none is selected.
        /// </summary>
        private IEnumerable<CentraleConnection> Chosen()
        {
            if (lsvUnits.SelectedItems.Count == 0)
                return mConnections.ToList();
            // Both branches return a copy, so the button handlers work on a fixed set even if the
            // list is refilled. Example: with 3 units and no selection, all 3 are chosen.
            return lsvUnits.SelectedItems.Cast<ListViewItem>().Select(i => (CentraleConnection)i.Tag).ToList();
        }

        private void UpdateButtons()
        {
            // The buttons depend only on whether any unit exists, not on the selection.
            bool any = mConnections.Count > 0;
            btnConnect.Enabled = any;
            btnDisconnect.Enabled = any;
            btnReboot.Enabled = any;
        }

        private void btnConnect_Click(object sender, EventArgs e)
        {
            foreach (CentraleConnection connection in Chosen())
                connection.Connect();
        }

        private void btnDisconnect_Click(object sender, EventArgs e)
        {
            foreach (CentraleConnection connection in Chosen())
                connection.Stop(false);
        }

        private void btnReboot_Click(object sender, EventArgs e)
        {
            // Listed once, so that the confirmation names exactly the units that get restarted.
            List<CentraleConnection> chosen = Chosen().ToList();
            if (MessageBox.Show(this, "Restart " + string.Join(", ", chosen.Select(c => c.DisplayName)) + "?", Text,
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                return;
            Cursor = Cursors.WaitCursor;
            try
            {
                foreach (CentraleConnection connection in chosen)
                    connection.ForceReboot();
            }
            finally
            {
                // The cursor is restored even if a ForceReboot call throws.
                Cursor = Cursors.Default;
            }
        }

        private void btnRefresh_Click(object sender, EventArgs e)
        {
            FillList();
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void FormProduction_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Without this, the connections would keep a reference to the closed form through the
            // handler.
            foreach (CentraleConnection connection in mConnections)
                connection.PropertyChanged -= Connection_PropertyChanged;
            mConnections.Clear();
        }
    }
}
