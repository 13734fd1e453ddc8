/*
 * Runs the dialog that connects to the central units and then either transmits the loaded table to
 * them or receives a backup from one of them. The constructors pick USB, IP or remote mode from
 * the workspace and fill the table layout with one ConnectionDisplay per connection, or with
 * ConnectionDisplayDummy rows in the installation-based receive mode. Connect and disconnect go
 * through FrmMain.mConnector. Its status changes come back through UpdateConnections, which
 * rebuilds every button and radio state from the connections. A transmit runs license checks and
 * upgrade prompts, writes the tables, starts each connection and waits in mActiveConnections until
 * SendComReport has a report for each one; SendLogReport handles per-display result codes.
 */
#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using be.cyladex.communication;
using be.cyladex.guitable.guitable;
using be.cyladex.nbtbase.constants;
using be.cyladex.nbtbase.exceptions;
using be.cyladex.nbtbase.factories;
using be.cyladex.nbtbase.MetaData;
using be.cyladex.nbtbase.usercontrols;
using be.cyladex.nbtfile.doip;
using be.cyladex.nbtfile.interfaces;
using be.cyladex.prosoft.connections;
using be.cyladex.prosoft.Classes.cloud.Models;
using be.cyladex.prosoft.forms.gui;
using be.cyladex.resources.Resources;

#endregion

namespace be.cyladex.prosoft.forms
{
    public partial class FormCom : Form
    {
        /// <summary>
        /// Set only by the installation-based constructor, which builds its rows from
        /// installation.CentralUnits.
        /// </summary>
        private InstallationInfo _installation;
        public FormMain FrmMain;
        public ResourceManager Rsm;
        public ResourceManager SshRes;
        /// <summary>
        /// Table manager passed in by the caller and handed to each ConnectionDisplay. The transmit
        /// path also reads the workspace's own manager, so both are expected to point at the same
        /// table.
        /// </summary>
        private IDoipTableManager _doipTableManage;

        /// <summary>
        /// Set during a transmit when a connection reports an HTTP upgrade or a needed restart.
        /// SendComReport reads it to ask for a reboot and then resets it.
        /// </summary>
        private bool mForceRestart = false;
        /// <summary>
        /// True means the action button transmits the table; false means it receives one. SetSend
        /// and the constructors change it, and btnTransmit_Click branches on it.
        /// </summary>
        public bool mSend = true;
        /// <summary>
        /// Stays true while the constructor sets the radio buttons, so rdbIpCom_CheckedChanged
        /// ignores those programmatic changes. The installation-based constructor never clears it.
        /// </summary>
        private bool Init = true;

        /// <summary>
        /// True from the start of TransmitNbtFile until SendComReport has every report. While it is
        /// set, UpdateConnections(cc) leaves the display tables alone.
        /// </summary>
        private bool mTransmitting = false;
        /// <summary>
        /// Public flag that is true only while one of the error or format message boxes in
        /// SendLogReport is open.
        /// </summary>
        public bool mShowingError = false;

        /// <summary>
        /// One entry per display that started a transmit or receive. A null value means its report
        /// has not arrived yet, and SendComReport waits until no value is null.
        /// </summary>
        private readonly SortedList<ConnectionDisplay, ComErrorReport> mActiveConnections =
            new SortedList<ConnectionDisplay, ComErrorReport>();

        /// <summary>
        /// Starting value. CheckUSB overwrites it with the DHCP server address of the matching
        /// network interface.
        /// </summary>
        public string mUSB_DHCP_ADR = "192.168.168.168";
        public static byte[] b_array = {0x00, 0x00, 0x00, 0x00};
        /// <summary>
        /// Set from the last constructor argument. OnLoad uses it to start a transmit as soon as
        /// the form loads.
        /// </summary>
        private bool _autoSend;

        /// <summary>
        /// Convenience overload that opens the dialog in send mode without auto-send.
        /// </summary>
        public FormCom(IDoipTableManager doipTableManager, FormMain parent) : this(doipTableManager, parent, true)
        {
        }

        /// <summary>
        /// Connection picked by StartReceiveOnShown. The Shown handler later looks up its display
        /// and receives from it.
        /// </summary>
        private CentraleConnection mConnectionForAutoReceive = null;

        /// <summary>
        /// Main constructor for send or receive against the connections FrmMain.mConnector already
        /// holds. It selects the connection mode, builds the rows and refreshes the controls before
        /// clearing Init.
        /// </summary>
        public FormCom(IDoipTableManager doipTableManager, FormMain parent, bool send, bool autoSend = false)
        {
            _doipTableManage = doipTableManager;
            // Must run before any control is touched below, because the radio buttons and
            // tlpConnections are created here.
            InitializeComponent();

            FrmMain = parent;

            mSend = send;

            Rsm = new ResourceManager("be.cyladex.resources.Resources.ListForm", typeof(ProsoftNames).Assembly);
            SshRes = new ResourceManager("be.cyladex.resources.Resources.SshComForm", typeof(ProsoftNames).Assembly);

            // Rebuilds FrmMain's tool strip when the workspace connection mode changes. OnClosing
            // removes this handler again.
            WorkspaceContext.Current.PropertyChanged += Current_PropertyChanged;
            if (WorkspaceContext.Current.DoipTableManager.DoipTable != null)
            {
                // With more than one central, or a central of type 6, USB is not allowed, so the
                // USB flag on every connection's central is cleared first.
                if (!USBComPossible())
                {
                    foreach (CentraleConnection connection in FrmMain.mConnector.GetConnections())
                        connection.Central.IsUSBCom = false;
                }

                // USB is picked only when offline with exactly one central that is already flagged
                // for USB. Remote is picked only when in remote mode with an installation and
                // cloud credentials. IP is the fallback. Init is still true here, so these changes
                // do not reach the displays.
                if (WorkspaceContext.Current.ConnectionMode == ConnectionMode.Offline &&
                    WorkspaceContext.Current.DoipTableManager.DoipTable.Centrales.Count == 1 &&
                    WorkspaceContext.Current.DoipTableManager.DoipTable.Centrales.Values[0].IsUSBCom)
                    rdbUSBCom.Checked = true;
                else if (WorkspaceContext.Current.ConnectionMode == ConnectionMode.Remote &&
                         WorkspaceContext.Current.Installation != null &&
                         WorkspaceContext.Current.CredentialManager.HasCloudUserCredentialsAvailable())
                    rbRemoteConnection.Checked = true;
                else
                    rdbIpCom.Checked = true;

                // SetSend builds the rows only when a table is loaded. Without one, tlpConnections
                // stays empty and UpdateConnections below just sets the buttons.
                SetSend(send);
            }

            // Sets the buttons and radios for the rows just created, based on the current
            // connection states.
            UpdateConnections();


            //Check for UpgradeFilesNotOk
            if (FrmMain.mConnector.UpgradeFilesNotOk)
            {
                // Calling Close inside the constructor only ends the dialog once it is shown. The
                // code after it still runs, so Init and _autoSend are set even on this path.
                MessageBox.Show(SshRes.GetString("ExMessage1"),
                    "CYLADEX " + FrmMain.RsmPro.GetString("Domotic_System"));
                Close();
            }

            // From here on, radio changes made by the user are passed on to the displays.
            Init = false;
            _autoSend = autoSend;
        }

        /// <summary>
        /// Receive mode for a cloud installation. The current table is dropped and one
        /// ConnectionDisplayDummy per central unit is shown. Each dummy reports "Completed" or
        /// "ConnectionFailed" through PropertyChanged.
        /// </summary>
        public FormCom(IDoipTableManager doipTableManager, FormMain parent, bool send, InstallationInfo installation)
        {
            _doipTableManage = doipTableManager;
            FrmMain = parent;
            mSend = send;
            _installation = installation;

            Rsm = new ResourceManager("be.cyladex.resources.Resources.ListForm", typeof(ProsoftNames).Assembly);
            SshRes = new ResourceManager("be.cyladex.resources.Resources.SshComForm", typeof(ProsoftNames).Assembly);

            // Runs after the fields are set but before any control is touched, since controls are
            // used right below.
            InitializeComponent();

            // Unloads the current table, so a received backup opened later replaces it.
            WorkspaceContext.Current.DoipTableManager.DoipTable = null;

            rdbIpCom.Checked = true;

            // All three buttons start disabled; ConDisplay_PropertyChanged turns transmit back on
            // only after a failed connection.
            btnConnect.Enabled = false;
            btnDisconnect.Enabled = false;
            btnTransmit.Enabled = false;

            // Clears the work folder first so that the backup.nbt opened on completion can only
            // come from this receive.
            FrmMain.WorkFolderService.ClearWorkFolder();

            foreach (var vCentral in installation.CentralUnits)
            {
                // Rows are added without row styles, so loops that count RowStyles find zero rows
                // in this mode.
                var conDisplay = new ConnectionDisplayDummy(installation.Name, vCentral, FrmMain.WorkFolderService, true);
                tlpConnections.Controls.Add(conDisplay);
                conDisplay.PropertyChanged += ConDisplay_PropertyChanged;
            }

            btnTransmit.Text = SshRes.GetString("Receive");
        }

        /// <summary>
        /// Handles status from the dummy rows. Completion opens the received backup.nbt from the
        /// work folder and closes the dialog; a failed connection lets the user retry with the
        /// action button.
        /// </summary>
        private void ConDisplay_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Completed")
            {
                FrmMain.OpenFile(FrmMain.WorkFolderService.WorkFolderPath + "\\backup.nbt", false);
                Close();
            }
            else if (e.PropertyName == "ConnectionFailed")
            {
                // ReceiveNbtFile finds the dummy in the first cell and calls RetryRecieve on it.
                btnTransmit.Enabled = true;
            }
        }

        /// <summary>
        /// Sets the direction and rebuilds the rows, which are created with that mode.
        /// </summary>
        public void SetSend(bool send)
        {
            mSend = send;
            UpdateLayout();
        }

        /// <summary>
        /// Rebuilds tlpConnections with one auto-sized row per connection from FrmMain.mConnector.
        /// Row i holds the i-th display, and later loops count RowStyles and call
        /// GetControlFromPosition(0, i) on that basis.
        /// </summary>
        private void UpdateLayout()
        {
            // Receive mode only relabels the action button; send mode keeps the designer text.
            if (!mSend)
            {
                Rsm = new ResourceManager("be.cyladex.resources.Resources.ListForm", typeof(ProsoftNames).Assembly);
                SshRes = new ResourceManager("be.cyladex.resources.Resources.SshComForm", typeof(ProsoftNames).Assembly);
                btnTransmit.Text = SshRes.GetString("Receive");
            }

            // Clearing both styles and controls keeps the row count equal to the number of
            // displays after the rebuild.
            tlpConnections.RowStyles.Clear();
            tlpConnections.Controls.Clear();
            int row = 0;
            foreach (CentraleConnection c in FrmMain.mConnector.GetConnections())
            {
                CentralUnit central = c.Central;
                // Any port below 20 is swapped for the default before the display reads it. For
                // example, 0 or 19 becomes 55955, while 20 is kept.
                if (central.PortNr < 20)
                    central.PortNr = 55955;
                // Each display gets the current USB choice and direction, so a later change of
                // mode means calling UpdateLayout again or calling SetIpChecked.
                var cd = new ConnectionDisplay(_doipTableManage, c, this, rdbUSBCom.Checked, mSend);
                cd.Size = cd.PreferredSize;
                tlpConnections.RowStyles.Add(new RowStyle(SizeType.AutoSize));
                tlpConnections.Controls.Add(cd, 0, row);
                row++;
            }
        }

        /// <summary>
        /// Returns true when no table is loaded. When a table is loaded, it needs at least one
        /// central, because Values[0] is read.
        /// </summary>
        private bool USBComPossible()
        {
            if (WorkspaceContext.Current.DoipTableManager.DoipTable == null)
                return true;
            // Two or more centrals, or a first central of type 6, rule out USB. For example, one
            // central of type 2 gives true.
            if (WorkspaceContext.Current.DoipTableManager.DoipTable.Centrales.Count > 1 ||
                WorkspaceContext.Current.DoipTableManager.DoipTable.Centrales.Values[0].Type == 6)
                return false;
            return true;
        }

        /// <summary>
        ///     Methode om file te verzenden
        /// </summary>
        public void TransmiteFile()
        {
            // Public entry point that runs the same path as pressing the action button, in either
            // direction.
            btnTransmit_Click(this, EventArgs.Empty);
        }

        #region EventHandling

        /// <summary>
        /// Focusing the button first commits any pending edit in a display's text box before the
        /// connection starts.
        /// </summary>
        private void btnConnect_Click(object sender, EventArgs e)
        {
            btnConnect.Focus();
            Connect_Clicked();
        }

        private void btnDisconnect_Click(object sender, EventArgs e)
        {
            // Buffered workspace connections are cleared before the connector stops, then the
            // controls are refreshed to the stopped state.
            WorkspaceContext.Current.ClearBufferedConnections();
            btnDisconnect.Focus();
            Disconnect();
            UpdateConnections();
        }

        /// <summary>
        /// The action button means transmit in send mode and receive otherwise.
        /// </summary>
        private void btnTransmit_Click(object sender, EventArgs e)
        {
            btnTransmit.Focus();
            if (mSend)
            {
                TransmitNbtFile();
            }
            else
            {
                ReceiveNbtFile();
            }
        }

        /// <summary>
        /// Receives using whatever sits in the first cell: a ConnectionDisplay starts a normal
        /// receive, and a ConnectionDisplayDummy retries its installation receive. Any other
        /// content does nothing.
        /// </summary>
        internal void ReceiveNbtFile()
        {
            if (tlpConnections.GetControlFromPosition(0, 0) is ConnectionDisplay)
            {
                ReceiveNbtFile(tlpConnections.GetControlFromPosition(0, 0) as ConnectionDisplay);
            }
            else if (tlpConnections.GetControlFromPosition(0, 0) is ConnectionDisplayDummy)
            {
                // Disabled until the dummy raises "ConnectionFailed" again.
                btnTransmit.Enabled = false;
                (tlpConnections.GetControlFromPosition(0, 0) as ConnectionDisplayDummy).RetryRecieve();
            }
        }

        /// <summary>
        /// Starts a receive on one display. Nothing is registered if the user declines to discard
        /// unsaved work or if the connection refuses the receive.
        /// </summary>
        private void ReceiveNbtFile(ConnectionDisplay cd)
        {           
            Cursor = Cursors.WaitCursor;
            cd.Cursor = Cursors.WaitCursor;

            // Lets the wait cursor appear before the blocking steps below.
            Application.DoEvents();

            FrmMain.WorkFolderService.ClearWorkFolder();

            // ReadyToOpen shows the "SaveBeforeReceive" text and returns true only if the current
            // file may be replaced.
            if (FrmMain.ReadyToOpen(SshRes.GetString("SaveBeforeReceive")))
            {
                if (cd.Connection.ReceiveNbt(cd))
                {
                    // A null value marks this display as waiting, so SendComReport holds off until
                    // its report arrives.
                    mActiveConnections[cd] = null;
                }
            }
        }

        /// <summary>
        /// Warns about service subscriptions the table needs. It never blocks the transmit and only
        /// shows information boxes.
        /// </summary>
        private void CheckSubscriptions()
        {
            // Returning early here also keeps the Aggregate calls below from running on an empty
            // sequence, which would throw.
            if (!WorkspaceContext.Current.DoipTableManager.DoipTable.RequiredServiceSubScriptions.Any())
                return;

            // A table that has a cloud identifier but no installation in the workspace gets its
            // own message, and the subscription comparison is skipped.
            if (WorkspaceContext.Current.Installation == null && WorkspaceContext.Current.DoipTableManager.DoipTable.NbtMetaData.CloudIdentifier > 0)
            {
                TTMessageBox.Show(FrmMain.RsmText.GetString("msbText102"), MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                // Without an installation, every required service is listed, joined with ", ". For
                // example, required A and B give "A, B".
                if (WorkspaceContext.Current.DoipTableManager.DoipTable.RequiredServiceSubScriptions.Any() && WorkspaceContext.Current.Installation == null)
                    TTMessageBox.Show(string.Format(FrmMain.RsmText.GetString("msbText98"), WorkspaceContext.Current.DoipTableManager.DoipTable.RequiredServiceSubScriptions.Select(x => x.Name).Aggregate((x,y) => x + ", " + y)), MessageBoxButtons.OK, MessageBoxIcon.Information);

                // A required service counts as missing only when an installation with a
                // subscription list exists and none of its subscriptions has the same service
                // name. Without an installation, the result is empty and the method returns.
                var missingSubs = WorkspaceContext.Current.DoipTableManager.DoipTable.RequiredServiceSubScriptions.Where(
                    x =>
                        WorkspaceContext.Current.Installation != null && WorkspaceContext.Current.Installation.ServiceSubScriptions != null &&
                        !WorkspaceContext.Current.Installation.ServiceSubScriptions.Any(y => y.Service.ServiceName == x.Name)                       
                        );

                // For example, required A and B against installed A leaves only B, which is shown
                // in the message.
                if (!missingSubs.Any())
                    return;

                TTMessageBox.Show(
                    string.Format(FrmMain.RsmText.GetString("msbText99"), missingSubs.Select(x => x.Name).Aggregate((x, y) => x + ", " + y)),
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Sends the loaded table to every row. It checks licenses and may prompt at each step,
        /// confirms upgrades, writes the tables and starts each connection. The form stays disabled
        /// until SendComReport or a cancel path turns it back on.
        /// </summary>
        private void TransmitNbtFile()
        {
            CheckSubscriptions();

            // Disabled so the user cannot start a second action while the prompts and the transmit
            // run.
            Cursor = Cursors.WaitCursor;
            Enabled = false;

            // Keeps UpdateConnections(cc) from refreshing the display tables during the transmit.
            mTransmitting = true;

            DoipTable doipTable = WorkspaceContext.Current.DoipTableManager.DoipTable;


            // check license van guitables op 15101
            int iSguiLics = 0;
            // The counts only include licenses whose central serial matches a central in the
            // table. Each TDS15101 adds 5 iSGUI slots. TDS15105 adds one GUI+ license, and a
            // TDS15100 and a TDS15104 together also make one.
            int GuiPlusLics = 0;
            int min_ver_guiplus_1_3 = 0;
            int min_ver_guiplus_2_0 = 0;
            bool mextend = true;
            // Trace for TDS15100, TDS15104, TDS15100. The first gives min_ver_guiplus_1_3 = 1.
            // TDS15104 uses it up and GuiPlusLics becomes 1. The last TDS15100 leaves
            // min_ver_guiplus_1_3 = 1 with no partner.
            foreach (TTLicense lic in doipTable.licenties)
            {
                if (CheckLicenseCentralUnit(lic))
                {
                    if (lic.getType().Equals("TDS15101"))
                    {
                        iSguiLics += 5;
                    }
                    if (lic.getType().Equals("TDS15105"))
                    {
                        GuiPlusLics++;
                    }
                    // A TDS15100 first uses up an unmatched TDS15104 if there is one; otherwise it
                    // waits for one.
                    if (lic.getType().Equals("TDS15100"))
                    {
                        if (min_ver_guiplus_2_0 > 0)
                        {
                            min_ver_guiplus_2_0--;
                            GuiPlusLics++;
                        }
                        else
                        {
                            min_ver_guiplus_1_3++;
                        }
                    }
                    // Mirror of the TDS15100 branch, with the roles of the two counters swapped.
                    if (lic.getType().Equals("TDS15104"))
                    {
                        if (min_ver_guiplus_1_3 > 0)
                        {
                            min_ver_guiplus_1_3--;
                            GuiPlusLics++;
                        }
                        else
                        {
                            min_ver_guiplus_2_0++;
                        }
                    }
                }
            }

            // Counts the GUI tables by TDS kind to compare with the licenses above. Tables of any
            // other kind are not counted.
            int nr_isgui15101 = 0;
            int nr_guiplus15105 = 0;
            int nr_guiplusbrowser15111 = 0;
            foreach (DoipGuiTable table in doipTable.guis.Values)
            {
                if (table.TDS == 15101)
                    nr_isgui15101++;
                else if (table.TDS == 15105)
                    nr_guiplus15105++;
                else if (table.TDS == 15111)
                    nr_guiplusbrowser15111++;
            }

            // For example, two iSGUI licenses give 10 slots, so 11 tables warn but 10 do not. A
            // single table never warns here. Choosing No restores the form and cancels.
            if (nr_isgui15101 > 1 && nr_isgui15101 > iSguiLics)
            {
                DialogResult res = MessageBox.Show(FrmMain.RsmText.GetString("msbText471").Replace("\\n", "\n"),
                    "CYLADEX " + FrmMain.RsmPro.GetString("Domotic_System"), MessageBoxButtons.YesNo,
                    MessageBoxIcon.Warning);

                if (res == DialogResult.No)
                {
                    Cursor = Cursors.Default;
                    Enabled = true;
                    mTransmitting = false;
                    return;
                }
                // Continuing past the warning passes false to WriteFiles, so the iSGUI license
                // data is written without extension.
                mextend = false;
            }

            List<string> teksten = new List<string>();

            // Any iSGUI table with no license at all needs explicit confirmation through
            // CheckTransmitWithoutLic.
            if (nr_isgui15101 > 0 && iSguiLics == 0)
            {
                teksten.Insert(0, "CYLADEX " + FrmMain.RsmPro.GetString("Domotic_System"));
                teksten.Insert(1, SshRes.GetString("NoLicense"));
                teksten.Add("- TDS15101 iSGUI");
                teksten.Add(SshRes.GetString("CancelTransmit"));
                teksten.Add(SshRes.GetString("TransmitNoLic"));

                // When the user cancels, CheckTransmitWithoutLic has already restored the cursor
                // and Enabled, so a bare return is enough.
                if (!CheckTransmitWithoutLic(teksten))
                    return;
            }
            teksten.Clear();

            if (nr_guiplus15105 > 0 && GuiPlusLics == 0)
            {
                teksten.Insert(0, "CYLADEX " + FrmMain.RsmPro.GetString("Domotic_System"));
                teksten.Insert(1, SshRes.GetString("NoLicense"));
                teksten.Add("- TDS15105 GUI+");
                teksten.Add(SshRes.GetString("CancelTransmit"));
                teksten.Add(SshRes.GetString("TransmitNoLic"));

                if (!CheckTransmitWithoutLic(teksten))
                    return;
            }
            teksten.Clear();

            // Collects the TDS numbers of the input interfaces of the four listed kinds whose
            // central has no license for them. Each one is listed for the user.
            List<int> verwijderd = new List<int>();
            teksten.Clear();
            // The central is found through the interface address, so each listed interface's
            // CentralUnit key must exist in Centrales.
            foreach (InputInterface inputIface in doipTable.InputInterfaces.Values)
            {
                switch (inputIface.Kind)
                {
                    case Interfaces.DAIKIN:
                    case Interfaces.Mitsubishi:
                    case Interfaces.Audio:
                    case Interfaces.ToshibaR410a:
                        {
                            String cSn = doipTable.Centrales[inputIface.Address.CentralUnit].SerialNumber;
                            if (!doipTable.CheckLicense(cSn, "TDS" + inputIface.GetTDS()))
                            {
                                teksten.Add("- " + inputIface.Address + " " + inputIface.Name);
                                verwijderd.Add(inputIface.GetTDS());
                            }
                            break;
                        }
                }
            }
            // When the user accepts sending without a license, every connection gets a value of 3
            // for each listed kind, for 15200 and 15240 only.
            if (verwijderd.Count > 0)
            {
                teksten.Insert(0, "CYLADEX " + FrmMain.RsmPro.GetString("Domotic_System"));
                teksten.Insert(1, SshRes.GetString("NoLicense"));
                teksten.Add(SshRes.GetString("CancelTransmit"));
                teksten.Add(SshRes.GetString("TransmitNoLic"));
                if (!CheckTransmitWithoutLic(teksten))
                    return;

                foreach (CentraleConnection c in FrmMain.mConnector.GetConnections())
                {
                    if (verwijderd.Contains(15200))
                        c.mDaikin = 3;
                    if (verwijderd.Contains(15240))
                        c.mAudioIP = 3;
                }
            }

            // Only the first TDS15132 license with the serial checked below prompts. Accepting it
            // sets mDoipOpen to 3 on every connection.
            teksten = new List<string>();
            foreach (TTLicense lic in doipTable.licenties)
            {
                if (lic.getType() == "TDS15132" &&
                    lic.getCentraleSn().Equals("000000000"))
                {
                    teksten.Insert(0, "CYLADEX " + FrmMain.RsmPro.GetString("Domotic_System"));
                    teksten.Insert(1, SshRes.GetString("NoLicense"));
                    teksten.Add("- TDS15132 DOIP Open protocol");
                    teksten.Add(SshRes.GetString("CancelTransmit"));
                    teksten.Add(SshRes.GetString("TransmitNoLic"));
                    if (!CheckTransmitWithoutLic(teksten))
                        return;

                    foreach (var c in FrmMain.mConnector.GetConnections())
                        c.mDoipOpen = 3;

                    break;
                }
            }


            // Each central records whether its connection is live before the files are written.
            // This loop expects every control to be a ConnectionDisplay.
            foreach (ConnectionDisplay ucConnection in tlpConnections.Controls)
            {
                ucConnection.Connection.Central.SetConnected(ucConnection.Connection.IsConnectedOrRunning());
            }



            try
            {
                // Called inside the try so that a failure here goes to the catch blocks, which
                // restore the form.
                _doipTableManage.DoipTable.NbtMetaData.UpdateFileVersionNumbers(null);

                // Marks the file as unsaved, since the version numbers were just changed.
                FrmMain.SetSaved(false);

                //lists to use for questions      
                bool word_aangemaakt_ini = false;
                bool word_aangemaakt_gif = false;
                bool word_aangemaakt_html = false;
                bool word_aangemaakt_html_reload = false;
                bool word_aangemaakt_css = false;

                // Looks at each connection's up/down-grade flags. Flag 0 means an upgrade prompt,
                // possibly with forced restart and RAM question; flag 1 on its own means the
                // lighter prompt.
                foreach (CentraleConnection connection in FrmMain.mConnector.GetConnections())
                {
                    if (connection.mUpdownGrade[0])
                    {
                        word_aangemaakt_ini = true;
                        if (connection.CheckHttpUpgrade(0))
                        {
                            word_aangemaakt_html_reload = true;
                            mForceRestart = true;
                        }
                        else if (connection.CheckRestart(0))
                        {
                            mForceRestart = true;
                            word_aangemaakt_gif = true;
                        }
                        if (connection.CheckRamUpgrade())
                            word_aangemaakt_css = true;

                    }
                    else if (connection.mUpdownGrade[1])
                    {
                        word_aangemaakt_html = true;
                    }
                }
                // The flag-0 prompt wins over the flag-1 prompt, so at most one of them is shown.
                // Answering No restores the form and cancels.
                if (word_aangemaakt_ini)
                {
                    DialogResult keuze = MessageBox.Show(SshRes.GetString("MsbText1").Replace("\\n", "\n"),
                        "CYLADEX " + FrmMain.RsmPro.GetString("Domotic_System"), MessageBoxButtons.YesNo);

                    if (keuze == DialogResult.Yes)
                    {
                        bool alw = true;


                        // Asks a follow-up question through FormQuestion when a RAM upgrade is
                        // pending. aaaa sizes the array and cccc fills it, so bbbb holds exactly
                        // that one text.
                        if (word_aangemaakt_css)
                        {
                            int aaaa = 0;
                            int cccc = 0;

                            if (word_aangemaakt_css) aaaa++;
                            string[] bbbb = new string[aaaa];
                            if (word_aangemaakt_css)
                            {
                                bbbb[cccc] = SshRes.GetString("MsbText3");
                                cccc++;
                            }
                            FormQuestion teVragen = new FormQuestion(bbbb);
                            if (!(teVragen.ShowDialog() == DialogResult.Yes))
                            {
                                alw = false;
                            }

                        }


                        // alw is false only when the FormQuestion was not answered Yes.
                        if (!alw)
                        {
                            Cursor = Cursors.Default;
                            Enabled = true;
                            return;
                        }
                    }
                    else
                    {
                        Cursor = Cursors.Default;
                        Enabled = true;
                        return;
                    }
                }
                else if (word_aangemaakt_html)
                {
                    // Shown only when no connection has flag 0 but at least one has flag 1.
                    DialogResult keuze = MessageBox.Show(SshRes.GetString("MsbText4").Replace("\\n", "\n"),
                        "CYLADEX " + FrmMain.RsmPro.GetString("Domotic_System"), MessageBoxButtons.YesNo);

                    if (!(keuze == DialogResult.Yes))
                    {
                        Cursor = Cursors.Default;
                        Enabled = true;
                        return;
                    }
                }

                // Shows the table-creation status on every row while WriteFiles runs.
                foreach (ConnectionDisplay ucConnection in tlpConnections.Controls)
                {
                    ucConnection.SetlblStatusText(SshRes.GetString("CreatingTables"));
                }

                // Only after the tables are written are the connections started.
                // mActiveConnections is emptied so that SendComReport waits for this transmit
                // alone.
                if (WriteFiles(mextend))
                {
                    mActiveConnections.Clear();
                    // Rows follow RowStyles, as built by UpdateLayout. A display whose TransmitNbt
                    // returns false is not added and is not waited for.
                    for (int i = 0; i < tlpConnections.RowStyles.Count; i++)
                    {
                        var conDisplay = (ConnectionDisplay)tlpConnections.GetControlFromPosition(0, i);
                        if (conDisplay.Connection.TransmitNbt(conDisplay))
                        {
                            mActiveConnections.Add(conDisplay, null);
                        }
                    }
                }
                else
                {
                    // If writing fails, the form is re-enabled here because no report will come to
                    // do it.
                    MessageBox.Show(@"Failed to create tables for transmit");
                    Cursor = Cursors.Default;
                    Enabled = true;
                }
            }
            catch (TTException ex)
            {
                MessageBox.Show(ex.Message, "CYLADEX " + FrmMain.RsmPro.GetString("Domotic_System"));
                Cursor = Cursors.Default;
                Enabled = true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(@"Error: " + ex.Message, "CYLADEX " + FrmMain.RsmPro.GetString("Domotic_System"));
                Console.WriteLine(ex.Message);
                Cursor = Cursors.Default;
                Enabled = true;
            }
            finally
            {
            }
            return;
        }

        /// <summary>
        /// Shows the missing-license texts. It returns true only when FormNoLicense returns OK and
        /// FormTestLic then sets mOk. Every other answer restores the form before returning false.
        /// </summary>
        private bool CheckTransmitWithoutLic(List<string> teksten)
        {
            FormNoLicense formNoLic = new FormNoLicense(teksten.ToArray());
            if(formNoLic.ShowDialog()== DialogResult.OK)
            {
                FormTestLic test = new FormTestLic();
                test.ShowDialog();
                if(test.mOk)
                {
                    return true;
                }
            }
            Cursor = Cursors.Default;
            Enabled = true;
            return false;
        }

        /// <summary>
        /// True when the license's central serial equals the serial of any central in the table. It
        /// scans them in order.
        /// </summary>
        private bool CheckLicenseCentralUnit(TTLicense lic)
        {
            String teCheckSerial = lic.getCentraleSn();

            for(int i=0 ; i<WorkspaceContext.Current.DoipTableManager.DoipTable.Centrales.Count ; i++)
            {
                if (WorkspaceContext.Current.DoipTableManager.DoipTable.Centrales.Values[i].SerialNumber.Equals(teCheckSerial))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Shared handler for the remote and IP radios. It passes all three radio states to each
        /// display once construction is over.
        /// </summary>
        private void rdbIpCom_CheckedChanged(object sender, EventArgs e)
        {
            if (Init)
                return;
            // The cast in this foreach expects only ConnectionDisplay rows; the dummy rows appear
            // only in the constructor that never clears Init.
            foreach (ConnectionDisplay cd in tlpConnections.Controls)
                cd.SetIpChecked(rdbUSBCom.Checked, rdbIpCom.Checked, rbRemoteConnection.Checked);
        }

        /// <summary>
        ///     Free Memory
        /// </summary>
        private void FormCom_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Lets each display leave the form first, then calls Resume(false) on every connection
            // of the connector.
            foreach (var connectionDisplay in tlpConnections.Controls.OfType<ConnectionDisplay>())
            {                
                connectionDisplay.LeaveForm();
            }
            // Runs for every connection, including those without a display.
            foreach (CentraleConnection c in FrmMain.mConnector.GetConnections())
            {
                c.Resume(false);
            }
        }

        #endregion

        #region internal methods

        /// <summary>
        ///     als connection not ok -> maak verbinding
        ///     - hangt al af van properties,
        ///     - connection(ip,port) in attribuut van FormCom(array met aantal centrales)
        ///     als connection ok -> maak verbinding verbreken
        /// </summary>
        internal void Connect_Clicked()
        {
            // The same button cancels while any connection is connecting or searching, and
            // connects otherwise. The form shows a wait cursor but the button keeps the normal
            // one, so it still looks clickable to cancel.
            if (OneConnecting())
                CancelConnect();
            else
            {
                Cursor = Cursors.WaitCursor;
                btnConnect.Cursor = Cursors.Default;
               Connect();
            }
        }

        /// <summary>
        /// True if any connection is in the Connecting or SEARCHING state.
        /// </summary>
        private bool OneConnecting()
        {
            foreach (CentraleConnection c in FrmMain.mConnector.GetConnections())
            {
                if (c.ConnectionStatus == ConnectionStatus.Connecting || c.ConnectionStatus == ConnectionStatus.SEARCHING)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// True if any connection reports IsConnectedOrRunning.
        /// </summary>
        private bool OneConnected()
        {
            foreach (CentraleConnection c in FrmMain.mConnector.GetConnections())
            {
                if (c.IsConnectedOrRunning())
                    return true;
            }
            return false;
        }

        /// <summary>
        /// True if any connection is receiving. UpdateConnections uses it to keep transmit
        /// disabled.
        /// </summary>
        private bool OneRecieving()
        {
            foreach (CentraleConnection c in FrmMain.mConnector.GetConnections())
            {
                if (c.IsRecieving())
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Pauses every connection and puts the button back to "Connect". The next status update
        /// redraws the other controls.
        /// </summary>
        private void CancelConnect()
        {
            WorkspaceContext.Current.ClearBufferedConnections();           
            foreach (CentraleConnection c in FrmMain.mConnector.GetConnections())
                c.Pause();
            btnConnect.Text = SshRes.GetString("Connect");
        }


        /// <summary>
        ///     Maak een connectie met het systeem
        ///     - hangt al af van properties
        ///     - update text per te volgen stap
        /// </summary>
        private void Connect()
        {
            // Checks the chosen mode's inputs, then switches the connector. USB needs a device
            // seen by the first connection. IP and USB need a parseable address and port on every
            // row; remote skips that check.
            bool allIPAdress = true;
            // Only the connection at index 0 is checked for USB, which matches the one-central
            // rule in USBComPossible.
            if (rdbUSBCom.Checked && !FrmMain.mConnector.GetConnectionForIndex(0).CheckUSB())
            {
                MessageBox.Show(SshRes.GetString("NoCentralOnUSB"), "CYLADEX " + FrmMain.RsmPro.GetString("Domotic_System"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                Cursor = Cursors.Default;
                return;
            }
            
            // Stops at the first row whose address or port does not parse. Parsing is done only to
            // check the values, so the results are not kept.
            foreach(ConnectionDisplay cd in tlpConnections.Controls)
            {
                try
                {

                    IPAddress test = IPAddress.Parse(cd.getIpAdres());
                    int testPort = Int32.Parse(cd.getPortNr());
                }
                catch (Exception)
                {
                    allIPAdress = false;
                    break;
                }
            }
            // In remote mode the address check is ignored, so bad local addresses do not block a
            // relay connection.
            if(!allIPAdress && !rbRemoteConnection.Checked)
            {
                
                Cursor = Cursors.Default;
                MessageBox.Show(SshRes.GetString("InvalidAddress"), "CYLADEX " + FrmMain.RsmPro.GetString("Domotic_System"));
                Cursor = Cursors.Default;

            }

            else
            {
                // The connector picks the channel: relay for remote, otherwise local with USB or
                // IP. The button turns into "Cancel" while connecting.
                if (rbRemoteConnection.Checked)
                    FrmMain.mConnector.SwitchToRelay();
                else
                {
                    if (rdbUSBCom.Checked)
                        FrmMain.mConnector.SwitchToLocal(ConnectionType.USB);
                    else
                        FrmMain.mConnector.SwitchToLocal(ConnectionType.IP);
                }
                btnConnect.Text = SshRes.GetString("Cancel");
            }
        }



        /// <summary>
        /// Stop(true) on the connector. UpdateConnections is called by the click handler
        /// afterwards.
        /// </summary>
        private void Disconnect()
        {
            FrmMain.mConnector.Stop(true);
        }

        /// <summary>
        /// Looks for a network interface whose description contains the text below. It returns true
        /// only if one is found and its first DHCP server address is not the broadcast address.
        /// </summary>
        internal bool CheckUSB()
        {
            // Controleer of we verbonden zijn met de USB-COM poort

            IPGlobalProperties properties = IPGlobalProperties.GetIPGlobalProperties();
            try
            {
                var gevonden = false;
                foreach (NetworkInterface nic in NetworkInterface.GetAllNetworkInterfaces())
                {
                    if (nic.Description.IndexOf("Cyladex") >= 0)
                    {
                        gevonden = true;
                        // Stores the DHCP server address in mUSB_DHCP_ADR. An interface without
                        // any DHCP server makes the index throw, which the catch turns into false.
                        mUSB_DHCP_ADR = nic.GetIPProperties().DhcpServerAddresses[0].ToString();
                        if (mUSB_DHCP_ADR.Equals("255.255.255.255"))
                            return false;
                        break;
                    }
                }
                // False when no interface matched, and then mUSB_DHCP_ADR keeps its previous
                // value.
                return gevonden;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Writes the table files into the work folder through IniWriter and returns its result.
        /// The writer is disposed even if writing throws, and the exception still reaches
        /// TransmitNbtFile's catch.
        /// </summary>
        private bool WriteFiles(bool write_iSGUI_Lics)
        {
            IniWriter iw = new IniWriter(FrmMain.WorkFolderService.WorkFolderPath);

            try
            {
                return iw.WriteToMicros(WorkspaceContext.Current.DoipTableManager, FrmMain.mFilename, write_iSGUI_Lics);
            }
            finally
            {
                iw.Dispose();
            }
        }

        /// <summary>
        ///     get ConnectionDisplay for corresponding Centralfile
        ///     -> possible invalideEx
        ///     001 -> mConnectionDisplayArr[0]
        ///     002 -> mConnectionDisplayArr[1]
        /// </summary>
        /// <param name="p"></param>
        /// <returns></returns>
        internal ConnectionDisplay GetConnectionDisplay(int p)
        {
            // Returns the first row whose central Nr equals p, or null when none matches. This
            // cast also expects only ConnectionDisplay rows.
            foreach (ConnectionDisplay cd in tlpConnections.Controls)
            {
                if (cd.Connection.Central.Nr == p)
                    return cd;
            }
            return null;
        }

        #region COMREPORTING

        /// <summary>
        /// Records one display's final report. Once every active display has reported, it shows the
        /// combined result, offers a reboot if needed and either closes the form or refreshes the
        /// rows.
        /// </summary>
        internal void SendComReport(ComErrorReport cer, ConnectionDisplay cd)
        {
            // Reports can come from worker threads. Those calls are re-posted to the UI thread and
            // return at once.
            if (InvokeRequired)
            {
                var del = new ComReportEventHandler(SendComReport);
                BeginInvoke(del, new object[] {cer, cd});
            }
            else
            {
                // Guards the shared list in case reports and other work interleave on the UI
                // thread through nested message loops from ShowDialog.
                lock (this)
                {
                    // The indexer adds a display that was not registered yet, as well as replacing
                    // a pending null.
                    mActiveConnections[cd] = cer;
                    // While any display still has a null report, the method waits for the rest.
                    // For example, with three displays the first two calls return here and the
                    // third goes on.
                    if (mActiveConnections.Any(x => x.Value == null))
                        return;
                    bool errors = false;
                    bool downgraded = false;
                    mTransmitting = false;
                    // The temporary transmit files in the work folder are removed once every
                    // report is in.
                    File.Delete(FrmMain.WorkFolderService.WorkFolderPath + "\\description.ini");
                    File.Delete(FrmMain.WorkFolderService.WorkFolderPath + "\\backup.nbt");

                    // Stops at the first report with errors. A downgrade only counts if it comes
                    // from a report before that point.
                    for (int i = 0; i < mActiveConnections.Count; i++)
                    {
                        if (mActiveConnections.Values[i].hasErrors())
                        {
                            errors = true;
                            break;
                        }
                        if (mActiveConnections.Values[i].UpgradeDriversFailed)
                            downgraded = true;
                    }

                    // FormComError shows the reports in both cases. With errors, the form is
                    // re-enabled and every row gets a status text.
                    if (errors)
                    {
                        var fce = new FormComError(mActiveConnections, this);
                        fce.ShowDialog(this);
                        Cursor = Cursors.Default;
                        Enabled = true;
                        foreach (ConnectionDisplay conDis in mActiveConnections.Keys)
                        {
                            conDis.SetlblStatusText(cd.Connection.getStatusText());
                        }
                    }
                    else
                    {
                        var fce = new FormComError(mActiveConnections, this);
                        fce.ShowDialog(this);
                    }

                    // A restart is offered when a driver upgrade failed or the transmit flagged
                    // one. The flag is reset first, so the next transmit starts clean.
                    if (downgraded || mForceRestart)
                    {
                        mForceRestart = false;
                        if (MessageBox.Show(SshRes.GetString("RestartRequired"),
                                "CYLADEX " + FrmMain.RsmPro.GetString("Domotic_System"), MessageBoxButtons.YesNo,
                                MessageBoxIcon.Question) == DialogResult.Yes)
                        {
                            foreach (ConnectionDisplay conDis in mActiveConnections.Keys)
                            {
                                conDis.Connection.ForceReboot();
                            }
                        }
                    }


                    // The dialog closes by itself only on full success. The transmit left it
                    // disabled, and a disabled form does not close under Mono.
                    if (!errors)
                    {
                        Enabled = true;
                        Close();
                    }
                    else
                    {
                        foreach (ConnectionDisplay cp in mActiveConnections.Keys)
                            cp.UpdateClbTables();
                    }
                }
            }
        }

        #endregion


        private void OpenFileExplorer(string fileName)
        {
            Process.Start("explorer.exe", fileName);
        }

        /// <summary>
        /// Handles a numeric result from a display's log, SD or receive operation. Each code shows
        /// its own message, and some codes close the form or open the log in Explorer.
        /// </summary>
        internal void SendLogReport(int result, ConnectionDisplay cd)
        {
            // Same pattern as SendComReport: calls from other threads are re-posted to the UI
            // thread.
            if (InvokeRequired)
            {
                var del = new LogComReportEventHandler(SendLogReport);
                BeginInvoke(del, new object[] {result, cd});
            }
            else
            {
                // Codes 0, 1, 16, 24 and 17 close the form; 0 and 24 also open cd.LastLogFile.
                // Code 3 asks before FormatSD, and code 17 opens the received backup. A code not
                // listed only reaches the SetEnabled call after the switch.
                switch (result)
                {
                    case 0:
                        cd.SetlblStatusText(cd.Connection.getStatusText());
                        Close();
                        OpenFileExplorer(cd.LastLogFile);
                        break;
                    case 16:
                        MessageBox.Show(SshRes.GetString("LogProblem1"),
                            "CYLADEX " + FrmMain.RsmPro.GetString("Domotic_System"));
                        cd.SetlblStatusText(cd.Connection.getStatusText());
                        Close();
                        break;
                    case 1:
                        MessageBox.Show(SshRes.GetString("LogProblem2"),
                            "CYLADEX " + FrmMain.RsmPro.GetString("Domotic_System"));
                        cd.SetlblStatusText(cd.Connection.getStatusText());
                        Close();
                        break;
                    case 24:
                        MessageBox.Show(SshRes.GetString("LogProblem4"),
                            "CYLADEX " + FrmMain.RsmPro.GetString("Domotic_System"));
                        cd.SetlblStatusText(cd.Connection.getStatusText());
                        Close();
                        OpenFileExplorer(cd.LastLogFile);
                        break;
                    case 4:
                        MessageBox.Show(SshRes.GetString("CheckSDerror"),
                            "CYLADEX " + FrmMain.RsmPro.GetString("Domotic_System"));
                        cd.SetlblStatusText(cd.Connection.getStatusText());
                        break;
                    case 3:
                        if (MessageBox.Show(SshRes.GetString("SDneedFormat").Replace("\\n", "\n"),
                                "CYLADEX " + FrmMain.RsmPro.GetString("Domotic_System"), MessageBoxButtons.YesNo,
                                MessageBoxIcon.Information, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
                        {
                            cd.FormatSD();
                        }
                        break;
                    case 2:
                        MessageBox.Show(SshRes.GetString("SD_OK"),
                            "CYLADEX " + FrmMain.RsmPro.GetString("Domotic_System"));
                        cd.SetlblStatusText(cd.Connection.getStatusText());
                        break;
                    // Codes 5 and 6 pick their text from the connection's mLastDownloadAct: value
                    // 4 gives the check text, any other gives the format text with mShowingError
                    // raised.
                    case 5:
                        if(cd.Connection.mLastDownloadAct == 4)
                            MessageBox.Show(SshRes.GetString("SDcheckError1"), "CYLADEX " + FrmMain.RsmPro.GetString("Domotic_System"));
                        else
                        {
                            // mShowingError is true only while this box is open, since
                            // MessageBox.Show blocks until it is dismissed.
                            mShowingError = true;
                            MessageBox.Show(SshRes.GetString("SDformatError1"), "CYLADEX " + FrmMain.RsmPro.GetString("Domotic_System"));
                            mShowingError = false;
                        }
                        cd.SetlblStatusText(cd.Connection.getStatusText());
                        break;
                    case 6:
                        if(cd.Connection.mLastDownloadAct == 4)
                            MessageBox.Show(SshRes.GetString("SDcheckError2"),"CYLADEX " + FrmMain.RsmPro.GetString("Domotic_System"));
                        else
                        {
                            mShowingError = true;
                            MessageBox.Show(SshRes.GetString("SDformatError3"), "CYLADEX " + FrmMain.RsmPro.GetString("Domotic_System"));
                            mShowingError = false;
                        }
                        cd.SetlblStatusText(cd.Connection.getStatusText());
                        break;
                    case 7:
                        MessageBox.Show(SshRes.GetString("SDcheckError3"),
                            "CYLADEX " + FrmMain.RsmPro.GetString("Domotic_System"));
                        cd.SetlblStatusText(cd.Connection.getStatusText());
                        break;
                    case 8:
                        mShowingError = true;
                        MessageBox.Show(SshRes.GetString("SDformatError2"),
                            "CYLADEX " + FrmMain.RsmPro.GetString("Domotic_System"));
                        mShowingError = false;
                        cd.SetlblStatusText(cd.Connection.getStatusText());
                        break;
                    case 9:
                        mShowingError = true;
                        MessageBox.Show(SshRes.GetString("SDformatError4"),
                            "CYLADEX " + FrmMain.RsmPro.GetString("Domotic_System"));
                        mShowingError = false;
                        cd.SetlblStatusText(cd.Connection.getStatusText());
                        break;
                    case 10:
                        mShowingError = true;
                        MessageBox.Show(SshRes.GetString("SDformatError5"),
                            "CYLADEX " + FrmMain.RsmPro.GetString("Domotic_System"));
                        mShowingError = false;
                        cd.SetlblStatusText(cd.Connection.getStatusText());
                        break;
                    case 11:
                        mShowingError = true;
                        MessageBox.Show(SshRes.GetString("SDFormatOK"),
                            "CYLADEX " + FrmMain.RsmPro.GetString("Domotic_System"));
                        mShowingError = false;
                        cd.SetlblStatusText(cd.Connection.getStatusText());
                        break;
                    case 12:
                        mShowingError = true;
                        MessageBox.Show(SshRes.GetString("SDformatError6"),
                            "CYLADEX " + FrmMain.RsmPro.GetString("Domotic_System"));
                        mShowingError = false;
                        cd.SetlblStatusText(cd.Connection.getStatusText());
                        break;
                    case 13:
                        mShowingError = true;
                        MessageBox.Show(SshRes.GetString("ConnectionBroken"),
                            "CYLADEX " + FrmMain.RsmPro.GetString("Domotic_System"));
                        mShowingError = false;
                        cd.SetlblStatusText(cd.Connection.getStatusText());
                        break;
                    case 14:
                        mShowingError = true;
                        MessageBox.Show(SshRes.GetString("SDformatError7"),
                            "CYLADEX " + FrmMain.RsmPro.GetString("Domotic_System"));
                        mShowingError = false;
                        cd.SetlblStatusText(cd.Connection.getStatusText());
                        break;
                    case 15:
                        mShowingError = true;
                        MessageBox.Show(@"FORMAT SD kaar mislukt");
                        mShowingError = false;
                        cd.SetlblStatusText(cd.Connection.getStatusText());
                        break;
                    case 20:
                        mShowingError = true;
                        MessageBox.Show(SshRes.GetString("SDformatError8"),
                            "CYLADEX " + FrmMain.RsmPro.GetString("Domotic_System"));
                        mShowingError = false;
                        cd.SetlblStatusText(cd.Connection.getStatusText());
                        break;
                    case 22:
                        mShowingError = true;
                        MessageBox.Show(SshRes.GetString("SDcheckError4"),
                            "CYLADEX " + FrmMain.RsmPro.GetString("Domotic_System"));
                        mShowingError = false;
                        cd.SetlblStatusText(cd.Connection.getStatusText());
                        break;
                    case 21:
                        mShowingError = true;
                        MessageBox.Show(@"SD FORMAT NOT NEEDED",
                            "CYLADEX " + FrmMain.RsmPro.GetString("Domotic_System"));
                        mShowingError = false;
                        cd.SetlblStatusText(cd.Connection.getStatusText());
                        break;
                    case 23:
                        mShowingError = true;
                        MessageBox.Show(@"SD CHECK NOT NEEDED",
                            "CYLADEX " + FrmMain.RsmPro.GetString("Domotic_System"));
                        mShowingError = false;
                        cd.SetlblStatusText(cd.Connection.getStatusText());
                        break;
                    // Opens backup.nbt from the work folder as the new file and marks it unsaved,
                    // since it came from the central rather than from disk.
                    case 17:
                        FrmMain.OpenFile(FrmMain.WorkFolderService.WorkFolderPath + "\\backup.nbt", false);
                        FrmMain.SetSaved(false);
                        Close();
                        break;
                    // Restores the cursor after a failed receive and processes pending messages so
                    // the change shows at once. The form stays open.
                    case 18:
                        MessageBox.Show(FrmMain.RsmText.GetString("CouldNotReceive"), FrmMain.RsmPro.GetString("Domotic_System"));
                        Cursor = Cursors.Default;
                        Application.DoEvents();
                        break;
                }
                // Runs after every code, including those that closed the form above.
                cd.SetEnabled(false, true);
            }
        }

        /// <summary>
        ///     Update connections in FormCom -> invokes UpdateConnection(connection)
        /// </summary>
        internal void UpdateConnections()
        {
            // In installation mode the rows are dummies and the buttons are driven by
            // ConDisplay_PropertyChanged, so this refresh is skipped.
            if (tlpConnections.Controls != null && tlpConnections.Controls.Count > 0 && tlpConnections.Controls[0] is ConnectionDisplayDummy)
                return;

            // Status changes come from connection threads, so the refresh is re-posted to the UI
            // thread.
            if (InvokeRequired)
            {
                var del = new EmptyEventHandler(UpdateConnections);
                BeginInvoke(del);
            }
            else
            {
                // The order matters: base states first, then the connecting, connected and
                // receiving checks, each overriding what came before. For example, one of two
                // connections connected leaves transmit and disconnect enabled, and connect stays
                // enabled because not all are connected.
                btnTransmit.Enabled = true;


                rdbIpCom.Enabled = true;
                // Remote is offered only with an installation and cloud credentials, the same test
                // the constructor uses to preselect it.
                if (WorkspaceContext.Current.Installation != null && WorkspaceContext.Current.CredentialManager.HasCloudUserCredentialsAvailable())
                    rbRemoteConnection.Enabled = true;
                else
                    rbRemoteConnection.Enabled = false;

                rdbUSBCom.Enabled = USBComPossible();



                // While connecting, the mode radios and transmit are locked and the connect button
                // turns into "Cancel".
                if (OneConnecting())
                {
                    Cursor = Cursors.WaitCursor;
                    foreach (ConnectionDisplay cd in tlpConnections.Controls)
                        cd.Cursor = Cursors.WaitCursor;
                    rdbIpCom.Enabled = false;
                    rdbUSBCom.Enabled = false;
                    rbRemoteConnection.Enabled = false;
                    btnConnect.Cursor = Cursors.Default;
                    btnConnect.Text = SshRes.GetString("Cancel");
                    btnTransmit.Enabled = false;
                }
                else
                {
                    Cursor = Cursors.Default;
                    foreach (ConnectionDisplay cd in tlpConnections.Controls)
                        cd.Cursor = Cursors.Default;
                    btnConnect.Text = SshRes.GetString("Connect");
                }

                // Any live connection locks the mode radios. Only when all are connected does
                // Enter map to transmit and connect turn off.
                if (OneConnected())
                {
                    rdbIpCom.Enabled = false;
                    rdbUSBCom.Enabled = false;
                    rbRemoteConnection.Enabled = false;
                    btnDisconnect.Enabled = true;
                    if (FrmMain.mConnector.AllConnected())
                    {
                        AcceptButton = btnTransmit;
                        btnConnect.Enabled = false;
                        btnTransmit.Focus();
                    }
                }
                else
                {
                    // With nothing connected, Enter maps to connect and only connect stays usable.
                    AcceptButton = btnConnect;
                    btnDisconnect.Enabled = false;
                    btnTransmit.Enabled = false;
                    btnConnect.Enabled = true;
                }

                // Checked last, so a receive in progress turns transmit off whatever the earlier
                // steps set.
                if (OneRecieving())
                    btnTransmit.Enabled = false;

                // Per row: paused and not live gives SetEnabled(true, false), live gives (false,
                // true), anything else gives (false, false).
                foreach (ConnectionDisplay cd in tlpConnections.Controls)
                {
                    if (!cd.Connection.IsConnectedOrRunning() && cd.Connection.IsPaused())
                    {
                        cd.SetEnabled(true, false);
                    }
                    else if (cd.Connection.IsConnectedOrRunning())
                    {
                        cd.SetEnabled(false, true);
                    }

                    else
                    {
                        cd.SetEnabled(false, false);
                    }
                }
            }
        }

        /// <summary>
        /// Refreshes the controls, then reloads the table list of the display for cc if that
        /// connection is Connected and no transmit is running.
        /// </summary>
        internal void UpdateConnections(CentraleConnection cc)
        {
            UpdateConnections();
            // The lookup is repeated once per row, and each pass finds the same display.
            if (!mTransmitting)
            {
                for (int i = 0; i < tlpConnections.RowStyles.Count; i++)
                {
                    var conDisplay = GetDisplayForConnetion(cc);
                    if(conDisplay != null)
                    {
                        if (conDisplay.Connection.ConnectionStatus == ConnectionStatus.Connected)
                        {
                            conDisplay.UpdateClbTables();
                        }
                }
            }
        }
        }

        /// <summary>
        /// Finds the row whose display holds this exact connection object. Null input, no match or
        /// a cell that is not a ConnectionDisplay gives null.
        /// </summary>
        private ConnectionDisplay GetDisplayForConnetion(CentraleConnection connection)
        {
            if (connection == null)
                return null;

            // A failed cast, for example a dummy row or an empty cell, throws and is swallowed, so
            // the result is null.
            try
            {
                for (int i = 0; i < tlpConnections.RowStyles.Count; i++)
                {
                    var conDisplay = (ConnectionDisplay)tlpConnections.GetControlFromPosition(0, i);
                    if (conDisplay.Connection == connection)
                    {
                        return conDisplay;
                    }
                }
            }
            catch (Exception)
            {
            }

            return null;
        }

        /// <summary>
        /// Delays the receive until the form is first shown, so its progress and prompts have a
        /// visible owner.
        /// </summary>
        internal void StartReceiveOnShown(CentraleConnection connection)
        {
            mConnectionForAutoReceive = connection;
            Shown += StartReceivOnShown_handler;
        }

        /// <summary>
        /// Turns off transmit, then receives from the chosen connection's row, or from the first
        /// row when no row holds it.
        /// </summary>
        private void StartReceivOnShown_handler(object sender, EventArgs e)
        {
            btnTransmit.Enabled = false;

            ConnectionDisplay cd = GetDisplayForConnetion(mConnectionForAutoReceive);
            if (cd != null)
                ReceiveNbtFile(cd);
            else
                ReceiveNbtFile();
        }

        /// <summary>
        /// Only a change of ConnectionMode matters; other workspace properties are ignored.
        /// </summary>
        private void Current_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName != "ConnectionMode")
                return;

            FrmMain.BuildToolStrip();
        }

        /// <summary>
        /// Unhooks the workspace handler so the closed form is no longer called. In the
        /// installation constructor it was never added, and removing it then does nothing. Each
        /// ConnectionDisplay row is closed before the base class runs.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            WorkspaceContext.Current.PropertyChanged -= Current_PropertyChanged;

            foreach (ConnectionDisplay cd in tlpConnections.Controls.OfType<ConnectionDisplay>())
                cd.Close();

            base.OnClosing(e);
        }

        /// <summary>
        /// With auto-send, every connection is flagged to reboot after the transmit, and the
        /// transmit starts during load.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Without auto-send, the form just waits for the user.
            if (!_autoSend)
                return;

            // The flag is set before TransmiteFile so that each connection knows about the reboot
            // when it starts its transmit.
            foreach (var c in FrmMain.mConnector.GetConnections())
                c.FlagForRebootAfterTransmit = true;
               
            TransmiteFile();

        }

        #endregion
    }
}
