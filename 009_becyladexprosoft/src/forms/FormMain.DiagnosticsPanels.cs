using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using be.cyladex.communication;
using be.cyladex.communication.Interfaces;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtbase.usercontrols;
using be.cyladex.nbtfile.classes;
using be.cyladex.nbtfile.doip;
using be.cyladex.prosoft.connections;
using be.cyladex.prosoft.diagnostics;
using be.cyladex.prosoft.forms.Controls;

namespace be.cyladex.prosoft.forms
{
    /// <summary>
    /// The technical GUI (live diagnostics) of the active central unit: the menu of pages, the
    /// tiles of the loads of a page (SetItems), the interface grid with the interface search and
    /// the log monitor, and the handlers of the reports of the central unit's TDS port.
    /// </summary>
    public partial class FormMain
    {
        // The pages of tiles, by the function whose loads they show; the "other functions" page
        // (0) shows the loads of every other function.
        private const byte DIAG_PAGE_OTHER = 0;
        private const byte DIAG_PAGE_RELAYS = 1;
        private const byte DIAG_PAGE_DIMMERS = 2;
        private const byte DIAG_PAGE_MOTORS = 6;
        private const byte DIAG_PAGE_SENSORS = 20;
        private const byte DIAG_PAGE_AUDIO_ZONES = 31;
        private const byte DIAG_PAGE_DIGITAL_INPUTS = 52;
        private static readonly byte[] DIAG_PAGES_OF_ONE_FUNCTION = new byte[] { DIAG_PAGE_RELAYS, DIAG_PAGE_DIMMERS, DIAG_PAGE_MOTORS, DIAG_PAGE_SENSORS, DIAG_PAGE_AUDIO_ZONES, DIAG_PAGE_DIGITAL_INPUTS };

        // Cells of an interface row, as InterfaceStatus.GetDataGridViewRow builds it.
        private const int DIAG_COLUMN_UPGRADE = 4;
        private const int DIAG_COLUMN_DETAILS = 6;

        /// <summary>
        /// Interface message that asks the central unit to upgrade an interface: the type of the
        /// update reports (15) followed by the mask of the parts to upgrade, big-endian as the
        /// interface's status packet carries it.
        /// </summary>
        private const byte INTERFACE_UPGRADE_MESSAGE = 15;

        /// <summary>
        /// The connection whose state enables the technical GUI (that of the active central unit).
        /// </summary>
        private CentraleConnection mDiagnosticsConnection;

        #region Layout

        /// <summary>
        /// The page buttons in the left column of the view: the six pages of tiles, the
        /// interfaces and the log monitor. A click (not a check by code) shows the page.
        /// </summary>
        private void DrawMenuButtons()
        {
            int index = 0;
            btnRelais = MakeDiagnosticsMenuButton("DIAG_Relays", DIAG_PAGE_RELAYS, index++);
            btnDimmer = MakeDiagnosticsMenuButton("DIAG_Dimmers", DIAG_PAGE_DIMMERS, index++);
            btnMotor = MakeDiagnosticsMenuButton("DIAG_Motors", DIAG_PAGE_MOTORS, index++);
            btnDigInp = MakeDiagnosticsMenuButton("DIAG_DigitalInputs", DIAG_PAGE_DIGITAL_INPUTS, index++);
            btnAnaInp = MakeDiagnosticsMenuButton("DIAG_Sensors", DIAG_PAGE_SENSORS, index++);
            btnAudioZones = MakeDiagnosticsMenuButton("DIAG_AudioZones", DIAG_PAGE_AUDIO_ZONES, index++);
            btnOther = MakeDiagnosticsMenuButton("DIAG_Other", DIAG_PAGE_OTHER, index++);
            btnInterfaces = MakeDiagnosticsMenuButton("DIAG_Interfaces", null, index++);
            btnMonitor = MakeDiagnosticsMenuButton("DIAG_Monitor", null, index++);
        }

        private TTRadioButton MakeDiagnosticsMenuButton(string textKey, byte? page, int index)
        {
            TTRadioButton button = new TTRadioButton();
            button.Appearance = Appearance.Button;
            button.TextAlign = ContentAlignment.MiddleCenter;
            button.Bounds = new Rectangle(10, 10 + index * 45, 115, 40);
            button.Text = RsmText.GetString(textKey);
            button.Tag = page;
            button.TabStop = false;
            button.Click += new EventHandler(DiagnosticsMenuButton_Click);
            spcDiagnosticsV.Panel1.Controls.Add(button);
            return button;
        }

        private void DiagnosticsMenuButton_Click(object sender, EventArgs e)
        {
            if (sender == btnInterfaces)
                ShowDiagnosticsPanel(pnlInterfaces);
            else if (sender == btnMonitor)
                ShowDiagnosticsPanel(pnlLogs);
            else
                SetItems((byte)((Control)sender).Tag);
        }

        /// <summary>
        /// The interfaces page: the search bar (bus, inputs/outputs, search and stop, progress)
        /// above the grid of the interfaces' status packets. It also listens to the interface
        /// reports of the port, which answer the search and come in by themselves for the
        /// subscribed status messages.
        /// </summary>
        private void DrawSearchInterfacesPanel()
        {
            if (pnlInterfaces != null)
                pnlInterfaces.Dispose();
            mStatusList.Clear();
            mDtgvrList = new SortedList<BusAdres, DataGridViewRow>();

            pnlInterfaces = new Panel();
            pnlInterfaces.Dock = DockStyle.Fill;
            pnlInterfaces.Visible = false;

            pnlTop = new Panel();
            pnlTop.Dock = DockStyle.Top;
            pnlTop.Height = 70;
            pnlTop.Padding = new Padding(10, 5, 10, 0);

            grbSearch = new GroupBox();
            grbSearch.Dock = DockStyle.Fill;
            grbSearch.Text = RsmText.GetString("DIAG_SearchInterfaces");

            lblBussen = new Label();
            lblBussen.AutoSize = true;
            lblBussen.Location = new Point(10, 27);
            lblBussen.Text = RsmText.GetString("DIAG_Bus");

            cmbBussen = new ComboBox();
            cmbBussen.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbBussen.Bounds = new Rectangle(60, 23, 110, 21);
            cmbBussen.Items.Add(RsmText.GetString("DIAG_AllBuses"));
            for (int bus = 1; bus <= 4; bus++)
                cmbBussen.Items.Add(string.Format(RsmText.GetString("DIAG_BusNr"), bus));
            cmbBussen.SelectedIndex = 0;

            lblInOuts = new Label();
            lblInOuts.AutoSize = true;
            lblInOuts.Location = new Point(185, 27);
            lblInOuts.Text = RsmText.GetString("DIAG_InOuts");

            // The index is the InterfaceTester setting: 0 both, 1 inputs, 2 outputs.
            cmbInOuts = new ComboBox();
            cmbInOuts.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbInOuts.Bounds = new Rectangle(260, 23, 140, 21);
            cmbInOuts.Items.Add(RsmText.GetString("DIAG_InputsAndOutputs"));
            cmbInOuts.Items.Add(RsmText.GetString("DIAG_Inputs"));
            cmbInOuts.Items.Add(RsmText.GetString("DIAG_Outputs"));
            cmbInOuts.SelectedIndex = 0;

            btnSearchInterfaces = new RadioButton();
            btnSearchInterfaces.Appearance = Appearance.Button;
            btnSearchInterfaces.TextAlign = ContentAlignment.MiddleCenter;
            btnSearchInterfaces.Bounds = new Rectangle(415, 20, 80, 27);
            btnSearchInterfaces.Text = RsmText.GetString("DIAG_Search");
            btnSearchInterfaces.Click += new EventHandler(btnSearchInterfaces_Click);

            btnStopSearch = new RadioButton();
            btnStopSearch.Appearance = Appearance.Button;
            btnStopSearch.TextAlign = ContentAlignment.MiddleCenter;
            btnStopSearch.Bounds = new Rectangle(500, 20, 80, 27);
            btnStopSearch.Text = RsmText.GetString("DIAG_Stop");
            btnStopSearch.Checked = true;
            btnStopSearch.Click += new EventHandler(btnStopSearch_Click);

            lblDiagnostics = new Label();
            lblDiagnostics.AutoSize = true;
            lblDiagnostics.Location = new Point(595, 27);
            lblDiagnostics.Text = "";

            grbSearch.Controls.Add(lblBussen);
            grbSearch.Controls.Add(cmbBussen);
            grbSearch.Controls.Add(lblInOuts);
            grbSearch.Controls.Add(cmbInOuts);
            grbSearch.Controls.Add(btnSearchInterfaces);
            grbSearch.Controls.Add(btnStopSearch);
            grbSearch.Controls.Add(lblDiagnostics);
            pnlTop.Controls.Add(grbSearch);

            dtgDiagnostics = new DataGridView();
            dtgDiagnostics.Dock = DockStyle.Fill;
            dtgDiagnostics.AllowUserToAddRows = false;
            dtgDiagnostics.AllowUserToDeleteRows = false;
            dtgDiagnostics.AllowUserToResizeRows = false;
            dtgDiagnostics.ReadOnly = true;
            dtgDiagnostics.RowHeadersVisible = false;
            dtgDiagnostics.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            dtgDiagnostics.MultiSelect = false;
            dtgDiagnostics.BackgroundColor = SystemColors.Window;
            dtgDiagnostics.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            dtgDiagnostics.Columns.Add(MakeDiagnosticsColumn("DIAG_ColAddress", 60, new DataGridViewTextBoxCell()));
            dtgDiagnostics.Columns.Add(MakeDiagnosticsColumn("DIAG_ColName", 180, new DataGridViewTextBoxCell()));
            dtgDiagnostics.Columns.Add(MakeDiagnosticsColumn("DIAG_ColStatus", 70, new DataGridViewTextBoxCell()));
            dtgDiagnostics.Columns.Add(MakeDiagnosticsColumn("DIAG_ColInfo", 180, new DataGridViewTextBoxCell()));
            dtgDiagnostics.Columns.Add(MakeDiagnosticsColumn("DIAG_ColVersion", 70, new DataGridViewTextBoxCell()));
            dtgDiagnostics.Columns.Add(MakeDiagnosticsColumn("DIAG_ColVoltage", 70, new DataGridViewTextBoxCell()));
            dtgDiagnostics.Columns.Add(MakeDiagnosticsColumn("DIAG_ColDetails", 60, new DataGridViewTextBoxCell()));
            dtgDiagnostics.Columns.Add(MakeDiagnosticsColumn("DIAG_ColMemory", 80, new DataGridViewProgressCell()));
            dtgDiagnostics.CellContentClick += new DataGridViewCellEventHandler(dtgDiagnostics_CellContentClick);
            dtgDiagnostics.CellDoubleClick += new DataGridViewCellEventHandler(dtgDiagnostics_CellDoubleClick);

            // Docked from the last added: the margins first, the grid fills what is left.
            pnlCenter = new Panel();
            pnlCenter.Dock = DockStyle.Fill;
            pnlCenter.Controls.Add(dtgDiagnostics);
            pnlCenter.Controls.Add(pnlLeft);
            pnlCenter.Controls.Add(pnlRight);
            pnlCenter.Controls.Add(pnlTopTop);

            pnlInterfaces.Controls.Add(pnlCenter);
            pnlInterfaces.Controls.Add(pnlTop);
            spcDiagnosticsV.Panel2.Controls.Add(pnlInterfaces);

            if (technicalGUIToolStripMenuItem.Checked && mPort != null && !mPort.HasIntReportListener(this))
                mPort.InterfaceReport += new TDSPortReportEventHandler(mPort_IntReport);
        }

        private DataGridViewColumn MakeDiagnosticsColumn(string headerKey, int fillWeight, DataGridViewCell template)
        {
            DataGridViewColumn column = new DataGridViewColumn(template);
            column.HeaderText = RsmText.GetString(headerKey);
            column.FillWeight = fillWeight;
            column.SortMode = DataGridViewColumnSortMode.NotSortable;
            return column;
        }

        /// <summary>
        /// The monitor page: the log texts the central unit reports, with buttons to clear and
        /// to copy them.
        /// </summary>
        private void DrawMonitorPanel()
        {
            if (pnlLogs != null)
                pnlLogs.Dispose();

            pnlLogs = new Panel();
            pnlLogs.Dock = DockStyle.Fill;
            pnlLogs.Visible = false;

            lsbLogs = new ListBox();
            lsbLogs.Dock = DockStyle.Fill;
            lsbLogs.IntegralHeight = false;
            lsbLogs.HorizontalScrollbar = true;
            lsbLogs.Font = new Font(FontFamily.GenericMonospace, 9f);

            pnlLogBtns = new Panel();
            pnlLogBtns.Dock = DockStyle.Bottom;
            pnlLogBtns.Height = 35;

            btnClear = new Button();
            btnClear.Bounds = new Rectangle(5, 5, 90, 25);
            btnClear.Text = RsmText.GetString("DIAG_Clear");
            btnClear.Click += new EventHandler(btnClear_Click);

            btnCopy = new Button();
            btnCopy.Bounds = new Rectangle(100, 5, 90, 25);
            btnCopy.Text = RsmText.GetString("DIAG_Copy");
            btnCopy.Click += new EventHandler(btnCopy_Click);

            pnlLogBtns.Controls.Add(btnClear);
            pnlLogBtns.Controls.Add(btnCopy);
            pnlLogs.Controls.Add(lsbLogs);
            pnlLogs.Controls.Add(pnlLogBtns);
            spcDiagnosticsV.Panel2.Controls.Add(pnlLogs);
        }

        private void btnClear_Click(object sender, EventArgs e)
        {
            lsbLogs.Items.Clear();
        }

        private void btnCopy_Click(object sender, EventArgs e)
        {
            if (lsbLogs.Items.Count == 0)
                return;
            Clipboard.SetText(string.Join(Environment.NewLine, lsbLogs.Items.Cast<object>().Select(x => x.ToString()).ToArray()));
        }

        /// <summary>
        /// Shows one panel of the right side (the tiles, the interfaces or the monitor) and hides
        /// the others. Leaving the tiles ends their polling and the function log.
        /// </summary>
        private void ShowDiagnosticsPanel(Panel panel)
        {
            if (panel == null)
                return;
            if (panel != pnlItems)
            {
                ClearDiagnosticsItems();
                StopDiagnosticsPolling();
            }
            foreach (Panel shown in new Panel[] { pnlItems, pnlInterfaces, pnlLogs })
            {
                if (shown != null && shown != panel)
                    shown.Visible = false;
            }
            panel.Visible = true;
            panel.BringToFront();
        }

        #endregion

        #region Tiles

        /// <summary>
        /// Shows the tiles of one page (a DIAG_PAGE value, the function of its loads): the devices
        /// of the diagnostics table for that function, laid out in the item panel. The updater
        /// then polls them and the central unit logs the function (reports every change).
        /// </summary>
        private void SetItems(byte type)
        {
            if (dTabel == null || pnlItems == null || !technicalGUIToolStripMenuItem.Checked)
                return;
            ShowDiagnosticsPanel(pnlItems);
            ClearDiagnosticsItems();

            filteredDiagDevices = new SortedList<TTAdres, TTDiagDevice>();
            foreach (TTDiagDevice device in dTabel.GetDevices())
            {
                if (IsOnDiagnosticsPage(device.Address.mFnc, type))
                    filteredDiagDevices.Add(device.Address, device);
            }

            pnlItems.SuspendLayout();
            pnlItems.Reset();
            pnlItems.SetCount(filteredDiagDevices.Count);
            foreach (TTDiagDevice device in filteredDiagDevices.Values)
                device.Draw(pnlItems);
            pnlItems.ResumeLayout();

            mDevUpdater.RemoveAll();
            foreach (TTAdres address in filteredDiagDevices.Keys)
                mDevUpdater.Add(address);

            // A page of one function logs that function; the "other" page (0) logs none.
            if (ActiveFunctionType != 0 && ActiveFunctionType != type)
                mPort.SendFunctionLog(ActiveFunctionType, 0);
            ActiveFunctionType = type;
            mDevUpdater.CurrentFunction = type;
            if (type != DIAG_PAGE_OTHER)
                mPort.SendFunctionLog(type, 255);
        }

        private static bool IsOnDiagnosticsPage(byte fnc, byte page)
        {
            if (page == DIAG_PAGE_OTHER)
                return !DIAG_PAGES_OF_ONE_FUNCTION.Contains(fnc);
            return fnc == page;
        }

        /// <summary>
        /// Removes the tiles of the page shown; the devices keep their last state.
        /// </summary>
        private void ClearDiagnosticsItems()
        {
            if (filteredDiagDevices != null)
            {
                foreach (TTDiagDevice device in filteredDiagDevices.Values)
                    device.Dispose();
                filteredDiagDevices.Clear();
            }
            if (pnlItems != null)
                pnlItems.Reset();
        }

        private void StopDiagnosticsPolling()
        {
            if (mDevUpdater != null)
                mDevUpdater.RemoveAll();
            if (ActiveFunctionType != 0 && mPort != null)
                mPort.SendFunctionLog(ActiveFunctionType, 0);
            ActiveFunctionType = 0;
        }

        /// <summary>
        /// A tile asks to set its load: the FunctionSet goes out beside the UI thread (it waits
        /// for the central unit's acknowledge). A load whose function is not logged is asked for
        /// its new state at once; a logged one is reported by the central unit.
        /// </summary>
        private void device_Click(TTAdres address, byte[] data)
        {
            ITdsConnectionService port = mPort;
            int loggedFunction = ActiveFunctionType;
            ThreadPool.QueueUserWorkItem(delegate
            {
                try
                {
                    if (port.SendFunctionSet(address.Centrale, address.mFnc, address.mNr, data) == 0 && address.mFnc != loggedFunction)
                        port.SendFunctionGet(address.Centrale, address.mFnc, address.mNr);
                }
                catch (Exception)
                {
                }
            });
        }

        #endregion

        #region Interface search

        private void btnSearchInterfaces_Click(object sender, EventArgs e)
        {
            if (IntThread != null && IntThread.IsAlive)
            {
                // A search that was stopped but has not ended yet is not restarted.
                if (mITester.mStopRunning)
                    ResetSearchControls();
                return;
            }
            if (dTabel == null || mPort == null)
            {
                ResetSearchControls();
                return;
            }
            SearchedBus = cmbBussen.SelectedIndex;
            SearchedTypeIO = cmbInOuts.SelectedIndex;
            // "All buses" are the buses the diagnostics file marks as used, or all four when it
            // marks none.
            bool[] busses = new bool[4];
            for (int i = 0; i < 4; i++)
                busses[i] = SearchedBus == 0 ? dTabel.mBussen[i] : SearchedBus == i + 1;
            if (!busses.Contains(true))
            {
                for (int i = 0; i < 4; i++)
                    busses[i] = true;
            }

            ClearInterfaceStatuses();
            if (!mPort.HasIntReportListener(this))
                mPort.InterfaceReport += new TDSPortReportEventHandler(mPort_IntReport);

            mITester = new InterfaceTester(mPort, busses, this, SearchedTypeIO);
            IntThread = new Thread(new ThreadStart(mITester.run));
            IntThread.IsBackground = true;
            IntThread.Name = "Interface search";
            IntThread.Start();

            btnSearchInterfaces.Checked = true;
            cmbBussen.Enabled = false;
            cmbInOuts.Enabled = false;
            lblDiagnostics.Text = RsmText.GetString("DIAG_SearchStarting");
        }

        private void btnStopSearch_Click(object sender, EventArgs e)
        {
            if (IntThread == null || !IntThread.IsAlive)
                return;
            mITester.mStopRunning = true;
            IntThread.Interrupt();
            ResetSearchControls();
            lblDiagnostics.Text = RsmText.GetString("DIAG_SearchStopped");
        }

        /// <summary>
        /// The search bar back in its idle state: stop checked, bus and type selectable.
        /// </summary>
        private void ResetSearchControls()
        {
            if (btnStopSearch == null || btnStopSearch.IsDisposed)
                return;
            btnStopSearch.Checked = true;
            cmbBussen.Enabled = true;
            cmbInOuts.Enabled = true;
        }

        /// <summary>
        /// Called by the interface search when it has asked every address. The search runs on
        /// its own thread, so the controls are reset on the UI thread, without waiting.
        /// </summary>
        public void SetBtnSearchInterfaces()
        {
            BeginInvokeDiagnostics(delegate
            {
                ResetSearchControls();
                if (lblDiagnostics != null && !lblDiagnostics.IsDisposed)
                    lblDiagnostics.Text = RsmText.GetString("DIAG_SearchFinished");
            });
        }

        /// <summary>
        /// Shows the search's progress; callable from any thread.
        /// </summary>
        public void SetDiagNosticsLabel(string text)
        {
            if (InvokeRequired)
            {
                BeginInvokeDiagnostics(delegate { SetDiagNosticsLabel(text); });
                return;
            }
            if (lblDiagnostics != null && !lblDiagnostics.IsDisposed)
                lblDiagnostics.Text = text;
        }

        private void ClearInterfaceStatuses()
        {
            foreach (InterfaceStatus status in mStatusList.Values)
            {
                status.UpgradeStartEvent -= new UpgradeStartReportHandler(InterfaceStatus_UpgradeStart);
                status.UpgradeFinishedEvent -= new UpgradeFinishedHandler(InterfaceStatus_UpgradeFinished);
            }
            mStatusList.Clear();
            if (mDtgvrList != null)
                mDtgvrList.Clear();
            if (dtgDiagnostics != null)
                dtgDiagnostics.Rows.Clear();
        }

        /// <summary>
        /// Puts the status packet of one interface into the grid, in address order, in place of
        /// an earlier packet of the same address. Packets that GetDataGridViewRow leaves out (no
        /// interface expected and none found) remove the row.
        /// </summary>
        private void ShowInterfaceStatus(byte[] data)
        {
            if (dtgDiagnostics == null || dtgDiagnostics.IsDisposed)
                return;
            InterfaceStatus status = new InterfaceStatus(data);
            status.SetInterface(dTabel != null ? dTabel.GetInterface(status.mAdres) : null);
            BusAdres key = status.mAdres;

            DataGridViewRow oldRow;
            if (mDtgvrList.TryGetValue(key, out oldRow))
            {
                dtgDiagnostics.Rows.Remove(oldRow);
                mDtgvrList.Remove(key);
            }
            InterfaceStatus oldStatus;
            if (mStatusList.TryGetValue(key, out oldStatus))
            {
                oldStatus.UpgradeStartEvent -= new UpgradeStartReportHandler(InterfaceStatus_UpgradeStart);
                oldStatus.UpgradeFinishedEvent -= new UpgradeFinishedHandler(InterfaceStatus_UpgradeFinished);
                mStatusList.Remove(key);
            }

            DataGridViewRow row = status.GetDataGridViewRow();
            if (row == null)
                return;
            status.UpgradeStartEvent += new UpgradeStartReportHandler(InterfaceStatus_UpgradeStart);
            status.UpgradeFinishedEvent += new UpgradeFinishedHandler(InterfaceStatus_UpgradeFinished);
            mStatusList.Add(key, status);
            mDtgvrList.Add(key, row);
            dtgDiagnostics.Rows.Insert(mDtgvrList.IndexOfKey(key), row);

            if (currentUpgradeForm != null && !currentUpgradeForm.IsDisposed && currentUpgradeForm.InterfaceStatus.mAdres.Equals(key))
                currentUpgradeForm.SetInterfaceStatus(status);
        }

        /// <summary>
        /// The upgrade button (or, on a double click, the version of an interface with upgrade
        /// files) opens the upgrade form; the details button the status details.
        /// </summary>
        private void dtgDiagnostics_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0 || e.ColumnIndex < 0)
                return;
            DataGridViewCell cell = dtgDiagnostics.Rows[e.RowIndex].Cells[e.ColumnIndex];
            InterfaceStatus status = cell.Tag as InterfaceStatus;
            if (status == null || !(cell is DataGridViewButtonCell))
                return;
            if (e.ColumnIndex == DIAG_COLUMN_UPGRADE)
                ShowUpgradeForm(status);
            else if (e.ColumnIndex == DIAG_COLUMN_DETAILS)
                ShowInterfaceStatusDetails(status);
        }

        private void dtgDiagnostics_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0 || e.ColumnIndex != DIAG_COLUMN_UPGRADE)
                return;
            DataGridViewCell cell = dtgDiagnostics.Rows[e.RowIndex].Cells[e.ColumnIndex];
            InterfaceStatus status = cell.Tag as InterfaceStatus;
            if (status != null && !(cell is DataGridViewButtonCell))
                ShowUpgradeForm(status);
        }

        private void ShowUpgradeForm(InterfaceStatus status)
        {
            if (currentUpgradeForm != null && !currentUpgradeForm.IsDisposed)
                currentUpgradeForm.Close();
            currentUpgradeForm = new FormUpgrade(status);
            currentUpgradeForm.FormClosed += delegate(object s, FormClosedEventArgs args)
            {
                if (currentUpgradeForm == s)
                    currentUpgradeForm = null;
            };
            currentUpgradeForm.Show(this);
        }

        private void ShowInterfaceStatusDetails(InterfaceStatus status)
        {
            if (InterfaceStatusDetails != null && !InterfaceStatusDetails.IsDisposed)
                InterfaceStatusDetails.Close();
            InterfaceStatusDetails = new FormErrorDetail(status);
            InterfaceStatusDetails.Show(this);
        }

        /// <summary>
        /// DoUpgrade of a status: the request goes to the central unit beside the UI thread; a
        /// request that cannot be sent is reported.
        /// </summary>
        private void InterfaceStatus_UpgradeStart(BusAdres adres, short upgradeParam)
        {
            ITdsConnectionService port = mPort;
            byte[] message = new byte[] { INTERFACE_UPGRADE_MESSAGE, (byte)((upgradeParam >> 8) & 0xFF), (byte)(upgradeParam & 0xFF) };
            ThreadPool.QueueUserWorkItem(delegate
            {
                int result;
                try
                {
                    result = port.SendInterfaceMessage((byte)adres.CentralUnit, (byte)adres.Autobus, (byte)adres.AutobusAddress, message);
                }
                catch (Exception)
                {
                    result = -1;
                }
                if (result != 0)
                {
                    BeginInvokeDiagnostics(delegate
                    {
                        TTMessageBox.Show(string.Format(RsmText.GetString("DIAG_UpgradeNotSent"), adres.GetAdresString()));
                    });
                }
            });
        }

        /// <summary>
        /// Every part is upgraded: the interface is asked for its status again, which brings its
        /// new versions into the grid.
        /// </summary>
        private void InterfaceStatus_UpgradeFinished(BusAdres adres)
        {
            ITdsConnectionService port = mPort;
            ThreadPool.QueueUserWorkItem(delegate
            {
                try
                {
                    port.SendInterfaceGet((byte)adres.CentralUnit, (byte)adres.Autobus, (byte)adres.AutobusAddress);
                }
                catch (Exception)
                {
                }
            });
        }

        #endregion

        #region Reports

        /// <summary>
        /// An extended report (state of a load): shown by the device's tile, or kept by the device
        /// until its page is shown. Reports come in on the port's receiving thread.
        /// </summary>
        private void mPort_ExtReport(int cen, int fnc, int ld, byte err, byte[] data)
        {
            BeginInvokeDiagnostics(delegate
            {
                if (dTabel == null)
                    return;
                TTDiagDevice device = dTabel.GetDevice((byte)cen, (byte)fnc, (short)ld);
                if (device != null)
                    device.SetState(err, data);
            });
        }

        /// <summary>
        /// The status packet of an interface (an answer to the search or a subscribed status
        /// message).
        /// </summary>
        private void mPort_IntReport(byte[] data)
        {
            // The packet holds at least central unit, bus, address, error, TDS number and version.
            if (data == null || data.Length < 7)
                return;
            BeginInvokeDiagnostics(delegate { ShowInterfaceStatus(data); });
        }

        /// <summary>
        /// An update report of an interface upgrade: each status takes the reports of its own
        /// address (progress of the parts, the row's version cell, the upgrade form).
        /// </summary>
        private void mPort_UpgradeReport(byte[] data)
        {
            if (data == null || data.Length < 5)
                return;
            BeginInvokeDiagnostics(delegate
            {
                foreach (InterfaceStatus status in mStatusList.Values.ToList())
                    status.ProcessUpgradeReport(data);
            });
        }

        /// <summary>
        /// A log text of the central unit, added to the monitor with the time it came in.
        /// </summary>
        private void mPort_LogReport(char[] data)
        {
            if (data == null)
                return;
            string text = DateTime.Now.ToString("HH:mm:ss") + "  " + new string(data).TrimEnd('\0', '\r', '\n');
            BeginInvokeDiagnostics(delegate
            {
                if (lsbLogs == null || lsbLogs.IsDisposed)
                    return;
                lsbLogs.Items.Add(text);
                lsbLogs.TopIndex = lsbLogs.Items.Count - 1;
            });
        }

        /// <summary>
        /// Runs action on the UI thread without waiting; reports that come in while the window
        /// closes are dropped (an exception must not reach the port's receiving thread).
        /// </summary>
        private void BeginInvokeDiagnostics(MethodInvoker action)
        {
            try
            {
                if (!IsDisposed && IsHandleCreated)
                    BeginInvoke(action);
            }
            catch (Exception)
            {
            }
        }

        #endregion

        /// <summary>
        /// The technical GUI can be opened for the active central unit while its connection is
        /// up and has a TDS port; a view that is open when the connection goes is closed. Callable
        /// from any thread (connection states change on the connections' threads).
        /// </summary>
        public void UpdateDiagnosticsStatusForConnection(CentraleConnection connection)
        {
            if (InvokeRequired)
            {
                BeginInvokeDiagnostics(delegate { UpdateDiagnosticsStatusForConnection(connection); });
                return;
            }
            // The connection of the active central unit is followed until another one comes.
            if (mDiagnosticsConnection != connection)
            {
                if (mDiagnosticsConnection != null)
                    mDiagnosticsConnection.PropertyChanged -= new PropertyChangedEventHandler(DiagnosticsConnection_PropertyChanged);
                mDiagnosticsConnection = connection;
                if (connection != null)
                    connection.PropertyChanged += new PropertyChangedEventHandler(DiagnosticsConnection_PropertyChanged);
            }
            bool available = connection != null && connection.TdsPort != null && connection.ConnectionStatus >= ConnectionStatus.Connected;
            diagnosticIsDisabled = !available;
            if (tsbDiagnostics1 != null)
                tsbDiagnostics1.Enabled = available;
            if (technicalGUIToolStripMenuItem != null)
            {
                technicalGUIToolStripMenuItem.Enabled = available;
                if (!available && technicalGUIToolStripMenuItem.Checked)
                    SetTechGuiInvisible();
            }
        }

        private void DiagnosticsConnection_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "ConnectionStatus" && sender == mDiagnosticsConnection)
                UpdateDiagnosticsStatusForConnection((CentraleConnection)sender);
        }
    }
}
