using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using be.cyladex.communication;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtfile.doip;
using be.cyladex.prosoft.Classes.ToolstripBuilder;
using be.cyladex.prosoft.connections;

namespace be.cyladex.prosoft.forms
{
    /// <summary>
    /// The shell of the main window: property change notification, the central unit list and the
    /// connection status strips, the active module, and the menu and tool strip commands of the
    /// installation lists, options, transmit/receive, users, cameras and production.
    /// </summary>
    public partial class FormMain
    {
        /// <summary>
        /// The modules of the suite, one per module button.
        /// </summary>
        public enum Modules
        {
            ProSoft,
            TimeSoft,
            CardSoft,
            GuiSoft,
            AvSoft,
            DaliSoft
        }

        // List kinds of FormList (FormList.cs, the switch on its type).
        private const int LIST_ROOMS = 101;
        private const int LIST_INPUTS = 203;
        private const int LIST_OUTPUTS = 204;
        private const int LIST_FUNCTIONS = 206;
        private const int LIST_IPCAMERAS = 218;

        #region Shell

        private void FirePropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Puts the translated text of every connection state into the status table; the status
        /// strips read it.
        /// </summary>
        private void FillConnectionStatusLabels()
        {
            foreach (ConnectionStatus status in Enum.GetValues(typeof(ConnectionStatus)))
            {
                string text = RsmText.GetString("ConnectionStatus_" + status);
                if (text != null)
                    _connectionStatusLabels[status] = text;
                else if (!_connectionStatusLabels.ContainsKey(status))
                    _connectionStatusLabels[status] = status.ToString();
            }
        }

        /// <summary>
        /// When another workspace is set, the cloud state is followed on the new workspace
        /// instead of the old one.
        /// </summary>
        private void DoipEventBroadCast_PreviewPropertyChanged(object sender, PreviewPropertyChangedEventArgs e)
        {
            if (e.PropertyName != "WorkspaceContext")
                return;
            WorkspaceContext oldContext = e.OldValue as WorkspaceContext;
            if (oldContext != null && oldContext.CloudService != null)
                oldContext.CloudService.PropertyChanged -= CloudService_PropertyChanged;
            WorkspaceContext newContext = e.NewValue as WorkspaceContext;
            if (newContext != null && newContext.CloudService != null)
                newContext.CloudService.PropertyChanged += CloudService_PropertyChanged;
        }

        /// <summary>
        /// Builds the status strips again, one per central unit connection, at the bottom of the
        /// main window. Called when the connections or the connection mode change.
        /// </summary>
        public void BuildToolStrip()
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action(BuildToolStrip));
                return;
            }
            ToolStripPanel panel = toolStripContainer1.BottomToolStripPanel;
            panel.SuspendLayout();
            foreach (StatusStripFactory factory in _centralUnitToolstripMapping.Values)
            {
                panel.Controls.Remove(factory.ToolStrip);
                factory.Dispose();
            }
            _centralUnitToolstripMapping.Clear();
            if (mConnector != null)
            {
                foreach (CentraleConnection connection in mConnector.GetConnections())
                {
                    StatusStripFactory factory = new StatusStripFactory(connection, _connectionStatusLabels, WorkspaceContext.Current.ConnectionMode);
                    _centralUnitToolstripMapping.Add(connection, factory);
                    panel.Join(factory.ToolStrip, 0);
                }
            }
            panel.ResumeLayout();
        }

        /// <summary>
        /// The module whose button is checked.
        /// </summary>
        public Modules GetActiveModule()
        {
            if (tsbTimesoft.Checked)
                return Modules.TimeSoft;
            if (tsbCardsoft.Checked)
                return Modules.CardSoft;
            if (tsbGuisoft.Checked)
                return Modules.GuiSoft;
            if (tsbAVsoft.Checked)
                return Modules.AvSoft;
            if (tsbDaliSoft.Checked)
                return Modules.DaliSoft;
            return Modules.ProSoft;
        }

        /// <summary>
        /// Fills the central unit list of the table ("A: name"; the item carries the key in
        /// Centrales) and selects unit nrToSelect, or the first unit when the table has no such
        /// unit (-1). Selecting it makes it the active central unit. The status strips follow the
        /// new list.
        /// </summary>
        private void FillCentralUnits(int nrToSelect)
        {
            ListCentralUnits.Items.Clear();
            DoipTable table = WorkspaceContext.Current.DoipTableManager.DoipTable;
            if (table != null)
            {
                int selectIndex = 0;
                foreach (KeyValuePair<int, CentralUnit> pair in table.Centrales)
                {
                    if (pair.Value.Nr == nrToSelect)
                        selectIndex = ListCentralUnits.Items.Count;
                    ListCentralUnits.Items.Add(new CmbObject(pair.Key, pair.Value.ToLongString()));
                }
                if (ListCentralUnits.Items.Count > 0)
                    ListCentralUnits.SelectedIndex = selectIndex;
            }
            BuildToolStrip();
        }

        /// <summary>
        /// The users and groups of the installation (CARDSOFT). The card view is shown again
        /// afterwards when it is open.
        /// </summary>
        public void ShowFormUsers()
        {
            SetTechGuiInvisible();
            FormUsers formUsers = new FormUsers(this);
            formUsers.ShowDialog(this);
            if (tsbCardsoft.Checked)
                InitCardSoft();
        }

        /// <summary>
        /// Asks which kind of interface to add, from the catalogue groups given, in a dialog of
        /// the given width; output tells whether the groups are output or input interfaces.
        /// Returns the interface kind, or -1 when the user cancels.
        /// </summary>
        public int ShowFormSelectInterface(List<InterfaceGroup> groups, int formWidth, bool output, string title)
        {
            string header = RsmList.GetString(output ? "SELECT_OINT" : "SELECT_IINT_LIST");
            FormSelectInterface selectInterface = new FormSelectInterface(groups, title, header);
            selectInterface.Width = formWidth;
            if (selectInterface.ShowDialog(this) == DialogResult.OK)
                return selectInterface.GetInterfaceType();
            return -1;
        }

        /// <summary>
        /// Opens an installation from the cloud, as the File menu does (for the start screen).
        /// </summary>
        internal void OpenFromCloud()
        {
            if (openLocationToolstrip.Enabled)
                openLocationToolstrip.PerformClick();
        }

        /// <summary>
        /// Receives the configuration of the central units, as the Communication menu does (for
        /// the start screen).
        /// </summary>
        internal void ReceiveFromCentralUnit()
        {
            receiveToolStripMenuItem_Click(this, EventArgs.Empty);
        }

        /// <summary>
        /// Asks for a new project password, twice, in mCcd; the project is saved with it (the
        /// file is protected when the options say so). False when the user cancels.
        /// </summary>
        internal bool ChangePassword()
        {
            mCcd = new CredentialChangingDialog();
            try
            {
                if (mCcd.ShowDialog(this) != DialogResult.OK)
                    return false;
                mPassWord = mCcd.mHash;
                Saved = false;
                return true;
            }
            finally
            {
                mCcd.Dispose();
                mCcd = null;
            }
        }

        /// <summary>
        /// Whether the open project has a password (set here, or given to open it).
        /// </summary>
        internal bool HasPassword
        {
            get { return !string.IsNullOrEmpty(mPassWord); }
        }

        private void ShowList(int listType)
        {
            SetTechGuiInvisible();
            FormList formList = new FormList(this, listType);
            formList.ShowDialog(this);
        }

        #endregion

        #region Edit

        private void Rooms_Click(object sender, EventArgs e)
        {
            ShowList(LIST_ROOMS);
        }

        private void Outputs_Click(object sender, EventArgs e)
        {
            ShowList(LIST_OUTPUTS);
        }

        private void Inputs_Click(object sender, EventArgs e)
        {
            ShowList(LIST_INPUTS);
        }

        private void tsbFunctions_Click(object sender, EventArgs e)
        {
            ShowList(LIST_FUNCTIONS);
        }

        private void iPCamerasToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowList(LIST_IPCAMERAS);
        }

        private void usersToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowFormUsers();
        }

        /// <summary>
        /// The global settings of the installation; the form is kept in mOptionForm while open.
        /// </summary>
        private void Options_Click(object sender, EventArgs e)
        {
            SetTechGuiInvisible();
            mOptionForm = new FormOption(this);
            try
            {
                if (mOptionForm.ShowDialog(this) == DialogResult.OK)
                    Saved = false;
            }
            finally
            {
                mOptionForm.Dispose();
                mOptionForm = null;
            }
        }

        #endregion

        #region File

        /// <summary>
        /// Opens a project file as the start of a new project: the file is read as usual, but it
        /// gets no file name of its own, so the next save asks for one and the original is never
        /// overwritten.
        /// </summary>
        private void openAsTemplate_Click(object sender, EventArgs e)
        {
            if (!ReadyToOpen())
                return;
            DlgOpen.Filter = "PROSOFT " + RsmPro.GetString("files") + "(*.nbt)|*.nbt|" + RsmPro.GetString("All_files") + " (*.*)|*.*";
            if (DlgOpen.ShowDialog() != DialogResult.OK)
                return;
            string template = DlgOpen.FileName;
            WorkspaceContext.Current.ConnectionMode = ConnectionMode.Offline;
            mOldFileName = mFilename;
            OpenFile(template, true);
            // OpenFile puts the previous name back when the file could not be read.
            if (mFilename != template)
                return;
            mFilename = Path.GetFileNameWithoutExtension(template) + "_new.nbt";
            Text = Application.ProductName + " - " + mFilename;
            Saved = false;
            mNew = true;
            ForceSaveOnTransmit = true;
        }

        #endregion

        #region Communication

        /// <summary>
        /// Transmits the project to the central units. A project that must be saved first (not
        /// saved, or ForceSaveOnTransmit) is offered a dated Save As before the dialog opens.
        /// </summary>
        private void Transmit_Click(object sender, EventArgs e)
        {
            SetTechGuiInvisible();
            if (ForceSaveOnTransmit || !Saved)
                SaveCurrentConfiguration();
            ShowFormCom(true);
        }

        private void receiveToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SetTechGuiInvisible();
            ShowFormCom(false);
        }

        /// <summary>
        /// The transmit/receive dialog, kept in mFrmSsh while it is open so a transmit asked for
        /// from elsewhere (AutoTransmitFileToCentralUnit) reuses it. The dialog closes itself in
        /// its constructor when the upgrade files are not right.
        /// </summary>
        private void ShowFormCom(bool send)
        {
            mFrmSsh = new FormCom(WorkspaceContext.Current.DoipTableManager, this, send);
            try
            {
                if (!mFrmSsh.IsDisposed)
                    mFrmSsh.ShowDialog(this);
            }
            finally
            {
                mFrmSsh = null;
            }
        }

        #endregion

        #region Extra

        /// <summary>
        /// The production tool (only at the maker's, see ClsGlb.AT_CYLADEX). One window, kept in
        /// mFrmProd, that stays open beside the main window.
        /// </summary>
        private void productionToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SetTechGuiInvisible();
            if (mFrmProd == null || mFrmProd.IsDisposed)
                mFrmProd = new FormProduction(this);
            mFrmProd.Show(this);
            mFrmProd.BringToFront();
        }

        #endregion
    }
}
