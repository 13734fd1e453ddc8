/*
 * Lists the entries of the shared doip table that belong to the active central unit (rooms, input
 * and output interfaces with their inputs, zones, relays, dimmers, motors and fans, logic
 * functions and IP cameras) and lets the user create, edit, copy and delete them. The constructor
 * maps the screen code to a default list code and calls FillList, whose combo selection raises
 * cmbList_SelectedIndexChanged, which calls FillDataGrid, SetupDataGrid and a row builder, then
 * SortDataGrid with RowComparer. A change of row stores mFnc and mLd and starts UpdateTestOnline
 * on a worker thread, which asks the connected port for the live state. The port answers through
 * ExtReport; UpdateGUI moves that answer to the UI thread and shows it in the test-online panel,
 * and btnLevel_Click sends a new level back. mIndex, mKind, mPort and mLog are the state these
 * paths share.
 */
using System;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Collections;
using System.Threading;
using be.cyladex.communication.Interfaces;
using be.cyladex.communication.socket;
using be.cyladex.nbtfile.doip;
using be.cyladex.nbtfile.exceptions;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtbase.interfaces;
using be.cyladex.nbtbase.constants;
using be.cyladex.nbtbase.usercontrols;
using NBTTABLE;
using System.Resources;
using System.ComponentModel;
using be.cyladex.prosoft.Classes;
using be.cyladex.nbtfile.doip.ooutputs;
using Equin.ApplicationFramework;
using be.cyladex.nbtbase.interfaces.session3;
using be.cyladex.prosoft;
using System.Linq;
using System.Collections.Concurrent;
using System.Diagnostics;

namespace be.cyladex.prosoft.forms
{
    /// <summary>
    /// Summary description for FormList.
    /// </summary>
    public class FormList : System.Windows.Forms.Form
    {
        /// <summary>
        /// Screen code given to the constructor: 101 rooms, 203 inputs, 204 outputs, 206 functions,
        /// 218 IP cameras, 205 no list. The New, Edit, Copy and Delete handlers switch on it, so it
        /// never changes after construction.
        /// </summary>
        int mIndex;
        /// <summary>
        /// Code of the list now shown, equal to the Index of the selected combo entry. The
        /// constructor sets a default per screen, cmbList_SelectedIndexChanged replaces it, and
        /// FillDataGrid, GetOutputLd and GetListFnc read it.
        /// </summary>
        int mKind;

        /// <summary>
        /// Connection port of the active central unit, or null when the lookup failed.
        /// UpdateTestOnline and SetTestOnlineOptions look it up again while it is null, so the live
        /// panel can start working once a connection exists.
        /// </summary>
        be.cyladex.communication.Interfaces.ITdsConnectionService mPort;

        /// <summary>
        /// Grid row whose data object is objectToSelect, recorded by SortDataGrid while rows are
        /// added. FormList_Load selects it and clears it, so it is applied once.
        /// </summary>
        private System.Windows.Forms.DataGridViewRow rowToSelect;
        /// <summary>
        /// Object the caller wants preselected. It is matched by reference against
        /// SortItem.mDataObject, which only the IDictionary overload of FillDataGridRows fills in,
        /// so only lists built by that overload can preselect a row.
        /// </summary>
        private object objectToSelect;

        /// <summary>
        /// Resource managers for localized texts, all created in the constructor from one assembly.
        /// Rsm holds this form's own strings, such as titles, column headers and ON/OFF, and it is
        /// also passed to FormRoom.
        /// </summary>
        public System.Resources.ResourceManager Rsm;
        public System.Resources.ResourceManager RsmPS;
        public System.Resources.ResourceManager RsmPro;
        public System.Resources.ResourceManager RsmOutp;
        public System.Resources.ResourceManager RsmCatalog;
        public System.Resources.ResourceManager RsmInt;
        public System.Resources.ResourceManager RsmListValues;

        public System.Resources.ResourceManager RsmCategories;
              
        /// <summary>
        /// Main form. Supplies the active central unit, the connector that yields mPort, the
        /// short-name tables in GlbVar, the saved flag and the interface picker.
        /// </summary>
        public FormMain				FrmMain;

        private be.cyladex.nbtbase.usercontrols.TTLineSeparatedComboBox cmbList;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button btnNew;
        private System.Windows.Forms.Button btnEdit;
        private System.Windows.Forms.Button btnDelete;
        private System.Windows.Forms.DataGridView dtgList;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column1;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column2;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column3;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column4;
        private System.Windows.Forms.GroupBox grbInterfaces;
        private System.Windows.Forms.Label lblType;
        private System.Windows.Forms.Button btnCopie;
        private System.Windows.Forms.GroupBox grbTestOnline;
        private System.Windows.Forms.Button btnLevel;
        private System.Windows.Forms.Label lblLevel;
        private System.Windows.Forms.Label lblLevelVal;
        private System.Windows.Forms.DomainUpDown dudLevel;

        /// <summary>
        /// Output function code for which SendFunctionLog(code, 255) last returned 0, or -1 when
        /// none is on. UpdateTestOnline sends 0 for this code before it switches logging to another
        /// function, and SetTestOnlineOptions keeps the panel hidden while it is -1.
        /// </summary>
        int mLog = -1;
        /// <summary>
        /// List code taken at the last row change, or -1 when no row was selected. UpdateTestOnline
        /// and btnLevel_Click choose the request type from it.
        /// </summary>
        int mFnc = 0;
        /// <summary>
        /// Key held in the name cell of the selected row at the last row change. It is the device
        /// number or packed key that UpdateTestOnline converts before asking the port.
        /// </summary>
        int mLd = 0;
        /// <summary>
        /// Row index captured by dtgList_PreviewKeyDown when Enter is pressed, consumed by
        /// dtgList_KeyPress; -1 means no pending Enter.
        /// </summary>
        int mEnterRow = -1;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Sets up the grid columns, picks the default list and title from the screen code, hooks
        /// the port's reports and fills the combo. The grid gets its rows through the combo
        /// selection event that FillList triggers.
        /// </summary>
        public FormList(FormMain parent, int type, object selectObject)
        {
            objectToSelect = selectObject;

            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            // All resource sets are loaded from the assembly that holds the ProsoftNames resource
            // type, each by its full resource name.
            RsmListValues = new System.Resources.ResourceManager("be.cyladex.resources.Resources.ListValues", typeof(be.cyladex.resources.Resources.ProsoftNames).Assembly);
            RsmCatalog = new System.Resources.ResourceManager("be.cyladex.resources.Resources.TdsCatalog", typeof(be.cyladex.resources.Resources.ProsoftNames).Assembly);
            RsmInt = new System.Resources.ResourceManager("be.cyladex.resources.Resources.InputDefForm", typeof(be.cyladex.resources.Resources.ProsoftNames).Assembly);
            RsmOutp = new System.Resources.ResourceManager("be.cyladex.resources.Resources.OutputDefForm", typeof(be.cyladex.resources.Resources.ProsoftNames).Assembly);
            Rsm = new System.Resources.ResourceManager("be.cyladex.resources.Resources.ListForm", typeof(be.cyladex.resources.Resources.ProsoftNames).Assembly);
            RsmPS = new System.Resources.ResourceManager("be.cyladex.resources.NBTRes.ProSoftRes", typeof(be.cyladex.resources.Resources.ProsoftNames).Assembly);
            RsmPro = new System.Resources.ResourceManager("be.cyladex.resources.Resources.ProsoftNames", typeof(be.cyladex.resources.Resources.ProsoftNames).Assembly);
            RsmCategories = new System.Resources.ResourceManager("be.cyladex.resources.Resources.Categories", typeof(be.cyladex.resources.Resources.ProsoftNames).Assembly);
            // The header click, header double-click and preview-key handlers are attached here,
            // next to the designer-wired ones.
            dtgList.ColumnHeaderMouseClick += dtgList_ColumnHeaderMouseClick;
            dtgList.ColumnHeaderMouseDoubleClick += dtgList_ColumnHeaderMouseDoubleClick;
            dtgList.PreviewKeyDown += dtgList_PreviewKeyDown;
            FrmMain = parent;
            // Fresh columns replace the designer columns; Columns.Clear below removes the old ones
            // first. Only Column1 gets a fixed name, "number", which SortDataGrid looks up;
            // SetupDataGrid names the other three for each list.
            this.Column1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column1.Name = "number";
            Column1.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            Column2.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            Column3.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            Column4.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            // Fill weights are relative. With all four columns visible they sum to 100, so the
            // name column takes 40% of the width; SetupDataGrid changes them for two-column lists.
            Column1.FillWeight = 20;
            Column2.FillWeight = 20;
            Column3.FillWeight = 20;
            Column4.FillWeight = 40;
            dtgList.Columns.Clear();
            dtgList.Columns.Add(Column1);
            dtgList.Columns.Add(Column2);
            dtgList.Columns.Add(Column3);
            dtgList.Columns.Add(Column4);
            // Maps the screen code to the list shown first. For example, screen 203 starts on list
            // 211, the input interfaces. Screen 205 keeps mKind at 0 and sets no title.
            mIndex = type;
            switch (mIndex)
            {
                case 101: //room
                    mKind = 101;
                    this.Text = Rsm.GetString("LIST_ROOMS");
                    break;
                case 203://input
                    mKind = 211;
                    this.Text = Rsm.GetString("LIST_INTERFACES");
                    break;
                case 204://output
                    mKind = 207;
                    this.Text = Rsm.GetString("LIST_OUTPUTS");
                    break;
                case 206:
                    mKind = 8;
                    this.Text = Rsm.GetString("LIST_FUNCTIONS");
                    break;
                case 218:// IPCamera
                    mKind = 218;
                    this.Text = Rsm.GetString("LIST_IPCAMERAS");
                    break;
                case 205:
                    break;
            }

            string aServer = FrmMain.ActiveCentrale.IpAdres;
            if (FrmMain.ActiveCentrale.IsUSBCom)
                aServer = FrmMain.ActiveCentrale.USBAdres;

            // Any failure looking up the connection is swallowed, and mPort stays null until a
            // later lookup succeeds.
            try
            {
                mPort = FrmMain.mConnector.GetConnectionForKey(FrmMain.ActiveCentrale.Nr).TdsPort;
                if (mPort != null)
                {
                    // FormList_FormClosing removes this subscription again. Reports arrive on the
                    // port's thread and go through mPort_ExtReport and UpdateGUI.
                    mPort.ExtReport += new ExtReportEventHandler(mPort_ExtReport);
                }
            }
            catch (Exception ex)
            {
            }
            // Must run last: selecting a combo entry inside FillList raises SelectedIndexChanged,
            // which reads the resource managers, FrmMain and mPort set above.
            FillList();
        }

        /// <summary>
        /// Constructor for havc, audio, Fan motors etc screens
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="type"></param>
        public FormList(FormMain parent, int type) : this(parent, type, null)
        { }

        /// <summary>
        /// Hidden host of the editors another dialog opens: screen 205 shows no list.
        /// </summary>
        public FormList(FormMain parent) : this(parent, (int)FormMode.F_INPUT_DEFINITION)
        { }

        /// <summary>
        /// Fills the category combo for the screen, each entry pairing a list code with its text,
        /// then selects the entry whose code equals mKind. Selecting it raises
        /// cmbList_SelectedIndexChanged, which fills the grid.
        /// </summary>
        private void FillList()
        {
            this.cmbList.Items.Clear();
            switch (mIndex)
            {
                case 101: //room
                    // The room screen has one fixed entry, so the combo is shown disabled with a
                    // white background.
                    this.grbInterfaces.Text = Rsm.GetString("SELECT_ROOM");
                    this.lblType.Enabled = false;
                    this.cmbList.Items.Add(new CmbObject(101, Rsm.GetString("ROOMS")));
                    this.cmbList.BackColor = Color.White;
                    this.cmbList.Enabled = false;
                    break;
                case 204://output
                    this.grbInterfaces.Text = Rsm.GetString("SELECT_OUTPUT");
                    this.cmbList.Items.Add(new CmbObject(207, Rsm.GetString("O_INTERFACES")));
                    this.cmbList.Items.Add(new CmbObject(208, Rsm.GetString("RELAY_LIST")));
                    this.cmbList.Items.Add(new CmbObject(209, Rsm.GetString("DIMMER_LIST")));
                    this.cmbList.Items.Add(new CmbObject(210, Rsm.GetString("MOTOR_LIST")));
                    this.cmbList.Items.Add(new CmbObject(219, Rsm.GetString("CEILINGFAN_LIST")));
                    this.cmbList.Items.Add(new CmbObject(222, Rsm.GetString("FAN_COIL_LIST")));
                    break;
                case 203://input
                    this.grbInterfaces.Text = Rsm.GetString("SELECT_INPUT");
                    this.cmbList.Items.Add(new CmbObject(211, Rsm.GetString("I_INTERFACES")));
                    this.cmbList.Items.Add(new CmbObject(214, Rsm.GetString("INPUT_LIST")));
                    this.cmbList.Items.Add(new CmbObject(213, Rsm.GetString("SENS_ZONE_LIST")));
                    this.cmbList.Items.Add(new CmbObject(212, Rsm.GetString("AUD_ZONE_LIST")));
                    break;
                case 206:
                    this.grbInterfaces.Text = Rsm.GetString("SELECT_FUNCTION");
                    // AddItem takes a code and a text; the entries passed true as the third
                    // argument use another AddItem form of the custom combo.
                    cmbList.AddItem(8, RsmPS.GetString("IDS_LMD"));             //local mood
                    cmbList.AddItem(9, RsmPS.GetString("IDS_TLM"));             //timed local mood
                    cmbList.AddItem(10, RsmPS.GetString("IDS_GMD"), true);      //general mood
                    cmbList.AddItem(5, RsmPS.GetString("IDS_Timed"));           //slider
                    cmbList.AddItem(12, RsmPS.GetString("IDS_Motion"));         //motion detector
                    cmbList.AddItem(25, RsmPS.GetString("IDS_CLC"));            //cyclical functions
                    cmbList.AddItem(220, RsmPS.GetString("IDS_TC"));            //TC dimmer
                    cmbList.AddItem(217, RsmPS.GetString("IDS_RGB"));           //RGB dimmer
                    cmbList.AddItem(118, RsmPS.GetString("IDS_STEP"));          //step
                    cmbList.AddItem(54, RsmPS.GetString("IDS_TpDisp"), true);   //message
                    cmbList.AddItem(11, RsmPS.GetString("IDS_Trans"));          //transmitter
                    cmbList.AddItem(7, RsmPS.GetString("IDS_FanFnc"));          //fan function
                    cmbList.AddItem(19, RsmPS.GetString("IDS_VENTILATION"));    //ventilation
                    cmbList.AddItem(22, RsmPS.GetString("IDS_FANCOIL"));        //fan coil
                    cmbList.AddItem(60, RsmPS.GetString("IDS_Cond"));           //condition
                    cmbList.AddItem(4, RsmPS.GetString("IDS_IfElseFnc"));       //if/else
                    cmbList.AddItem(3, RsmPS.GetString("IDS_ProcesFnc"));       //process
                    cmbList.AddItem(23, RsmPS.GetString("Calculation"), true);  //calculation
                    cmbList.AddItem(6, RsmPS.GetString("IDS_Motor"));           //motor function
                    cmbList.AddItem(15, RsmPS.GetString("IDS_Flag"));           //flag

                    break;
                case 218:// IPCamera
                    this.grbInterfaces.Text = Rsm.GetString("SELECT_CAMERA");
                    this.cmbList.Items.Add(new CmbObject(218, RsmPS.GetString("CAMERA_OR_DOORPHONE")));
                    break;
                case 205:
                    break;
            }

            // Leaves the last entry with code mKind selected. Setting SelectedIndex to a new value
            // raises SelectedIndexChanged, which fills the grid.
            for (int i = 0; i < cmbList.Items.Count; i++)
                if (((CmbObject)cmbList.Items[i]).Index == mKind)
                    cmbList.SelectedIndex = i;

            // When no entry matched, the function screen falls back to local moods (8). Other
            // screens keep no selection and an empty grid; screen 205 has no entries at all.
            if (cmbList.SelectedIndex == -1)
            {
                if (mIndex == 206)
                {
                    mKind = 8;
                    for (int i = 0; i < cmbList.Items.Count; i++)
                        if (((CmbObject)cmbList.Items[i]).Index == mKind)
                            cmbList.SelectedIndex = i;
                }
            }
        }

        /// <summary>
        /// Rebuilds the grid for the list code in mKind. Each case sets the column layout and
        /// gathers SortItems restricted to the active central unit, and SortDataGrid then adds and
        /// orders the rows. Every row's name cell holds a CmbObject whose Index is the key the
        /// edit, copy and delete handlers use.
        /// </summary>
        internal void FillDataGrid()
        {
            List<SortItem> sortlist = new List<SortItem>();
            CmbObject name;
            CmbObject icon;
            CmbObject room;
            String Adres = "";

            TTSortedList<int, InputInterface> IList;
            TTSortedList<int, OutputInterface> IList2;
            TTSortedList<int, OutputInterface> RList;
            TTSortedList<int, OutputInterface> DList;
            TTSortedList<int, OutputInterface> MList;

            // Old rows go first; SortDataGrid only appends.
            dtgList.Rows.Clear();

            CentralUnit aCentrale = FrmMain.ActiveCentrale;

            bool ShowCentrale = false;
            // With more than one central unit in the table, number texts carry the unit's name so
            // entries of different units can be told apart.
            if (WorkspaceContext.Current.DoipTableManager.DoipTable.Centrales.Count > 1) ShowCentrale = true;

            switch (mKind)
            {
                // Input interfaces. The number column is the bus address text plus the short kind
                // name, IntShort indexed by kind, and the key is the interface's table key, which
                // StartEdit and btnCopie_Click use directly.
                case 211:
                    SetupDataGrid(2);
                    IList = WorkspaceContext.Current.DoipTableManager.DoipTable.InputInterfaces;
                    for (int i = 0; i < IList.Count; i++)
                    {
                        if (IList.Values[i].Address.CentralUnit == aCentrale.Nr)
                        {
                            Adres = IList.Values[i].Address.ToString(ShowCentrale) + " " + FrmMain.GlbVar.IntShort[IList.Values[i].GetKind()];
                            name = new CmbObject(IList.Keys[i], IList.Values[i].Name);
                            sortlist.Add(new SortItem(Adres, name));
                        }
                    }
                    break;
                // Single inputs of input interfaces. The first position listed depends on the
                // kind: interfaces in list group 8 or of kind 24 from 0, kind 16 from 5, kind 6
                // from 6; interfaces of other kinds add no rows.
                case 214:
                    SetupDataGrid(2);
                    IList = WorkspaceContext.Current.DoipTableManager.DoipTable.InputInterfaces;
                    for (int i = 0; i < IList.Count; i++)
                    {
                        if (IList.Values[i].Address.CentralUnit == aCentrale.Nr)
                        {
                            if (ProsoftClass.GetListGroup(IList.Values[i].GetKind()).Contains(8) || (int)IList.Values[i].Kind == 24)
                            {
                                AddButtonsAsDigInput(IList.Values[i], 0, sortlist, ShowCentrale, IList.Keys[i]);
                            }
                            else if ((int)IList.Values[i].Kind == 16)
                            {
                                AddButtonsAsDigInput(IList.Values[i], 5, sortlist, ShowCentrale, IList.Keys[i]);
                            }
                            else if ((int)IList.Values[i].Kind == 6)
                            {
                                AddButtonsAsDigInput(IList.Values[i], 6, sortlist, ShowCentrale, IList.Keys[i]);
                            }
                        }
                    }
                    break;
                // Audio zones of the active unit, numbered by their load. For example, load 3
                // becomes "03" after PadLeft(2, '0'); with the unit name in front the text is
                // already longer than 2 and padding changes nothing.
                case 212:
                    {
                        SetupDataGrid(2);
                        sortlist = new List<SortItem>();
                        for (int i = 0; i < WorkspaceContext.Current.DoipTableManager.DoipTable.audiozones.Count; i++)
                        {
                            if (WorkspaceContext.Current.DoipTableManager.DoipTable.audiozones.Values[i].Centrale == FrmMain.ActiveCentrale.Nr)
                            {
                                string Num = "";
                                if (ShowCentrale)
                                    Num = CentralUnit.GetCentralUnitName((int)aCentrale.Nr) + " ";

                                Num = Num + WorkspaceContext.Current.DoipTableManager.DoipTable.audiozones.Values[i].Load;
                                Num = Num.PadLeft(2, '0');

                                sortlist.Add(new SortItem(FrmMain.GlbVar.FncShort[31] + " " + Num, new CmbObject(WorkspaceContext.Current.DoipTableManager.DoipTable.audiozones.Keys[i], WorkspaceContext.Current.DoipTableManager.DoipTable.audiozones.Values[i].Name)));
                            }
                        }
                        break;
                    }
                // Sensor zones. The number shown is the low 12 bits of the table key: key 0x2005
                // gives 5, shown as "05".
                case 213:// Senszones
                    {
                        SetupDataGrid(2);
                        sortlist = new List<SortItem>();
                        for (int i = 0; i < WorkspaceContext.Current.DoipTableManager.DoipTable.Sensors.Count; i++)
                        {
                            if (WorkspaceContext.Current.DoipTableManager.DoipTable.Sensors.Values[i].Centrale == FrmMain.ActiveCentrale.Nr)
                            {
                                string Num = "";
                                if (ShowCentrale)
                                    Num = CentralUnit.GetCentralUnitName((int)aCentrale.Nr) + " ";
                                Num = Num + (WorkspaceContext.Current.DoipTableManager.DoipTable.Sensors.Keys[i] & 0xFFF);
                                Num = Num.PadLeft(2, '0');
                                sortlist.Add(new SortItem(FrmMain.GlbVar.FncShort[20] + " " + Num, new CmbObject(WorkspaceContext.Current.DoipTableManager.DoipTable.Sensors.Keys[i], WorkspaceContext.Current.DoipTableManager.DoipTable.Sensors.Values[i].Name)));
                            }
                        }
                        break;
                    }
                // Output interfaces, built like the input interface list: bus address text plus
                // short kind name, keyed by the table key.
                case 207:
                    SetupDataGrid(2);
                    IList2 = WorkspaceContext.Current.DoipTableManager.DoipTable.ointerfaces;
                    for (int i = 0; i < IList2.Count; i++)
                    {
                        if (IList2.Values[i].Address.CentralUnit == aCentrale.Nr)
                        {
                            Adres = IList2.Values[i].Address.ToString(ShowCentrale) + " " + FrmMain.GlbVar.IntShort[IList2.Values[i].GetKind()];
                            name = new CmbObject(IList2.Keys[i], IList2.Values[i].Name);
                            sortlist.Add(new SortItem(Adres, name));
                        }
                    }
                    break;
                // Relays. Only interfaces that have relays and sit on the active unit contribute.
                // The relay number is the interface's mRelStart plus the relay's key, and that
                // global number is the row key StartEdit maps back with GetBusaddrFromRelais.
                case 208:
                    SetupDataGrid(4);
                    RList = WorkspaceContext.Current.DoipTableManager.DoipTable.ointerfaces;
                    for (int i = 0; i < RList.Count; i++)
                    {
                        if (RList.Values[i].mRelays.Count > 0)
                        {
                            if (RList.Values[i].Address.CentralUnit == aCentrale.Nr)
                            {
                                OutputInterface ointer = RList.Values[i];
                                foreach (KeyValuePair<int, TTRelay> gen in ointer.mRelays)
                                {
                                    // Taken together, these three checks skip every relay whose
                                    // Option is true, whatever the interface kind.
                                    if ((int)ointer.Kind == 249 && gen.Value.Option == true)
                                    {
                                        continue;
                                    }
                                    if (ointer.IsSpecialRelayInterface() && gen.Value.Option == true)
                                    {
                                        continue;
                                    }
                                    if (!ointer.IsSpecialRelayInterface() && gen.Value.Option == true)
                                    {
                                        continue;
                                    }

                                    // Number text, for example "REL 18" for relay key 2 on an
                                    // interface with mRelStart 16, or the same with the unit name
                                    // before the number.
                                    if (ShowCentrale)
                                        Adres = "REL " + CentralUnit.GetCentralUnitName((int)aCentrale.Nr) + " " + (ointer.mRelStart + gen.Key);
                                    else
                                        Adres = "REL " + (ointer.mRelStart + gen.Key);

                                    room = new CmbObject(gen.Value.Room, WorkspaceContext.Current.DoipTableManager.DoipTable.GetRoomName(gen.Value.Room));
                                    icon = new CmbObject(gen.Value.Icon, WorkspaceContext.Current.DoipTableManager.DoipTable.GetIconName(gen.Value.Icon));
                                    name = new CmbObject(ointer.mRelStart + gen.Key, gen.Value.Name);
                                    sortlist.Add(new SortItem(Adres, room, icon, name));
                                }
                            }
                        }
                    }
                    break;
                // Dimmers, built like relays: global number mDimStart + key, with room and icon,
                // no Option filter.
                case 209:
                    SetupDataGrid(4);
                    DList = WorkspaceContext.Current.DoipTableManager.DoipTable.ointerfaces;
                    for (int i = 0; i < DList.Count; i++)
                    {
                        if (DList.Values[i].mDimmers.Count > 0)
                        {
                            if (DList.Values[i].Address.CentralUnit == aCentrale.Nr)
                            {
                                OutputInterface ointer = DList.Values[i];
                                foreach (KeyValuePair<int, TTDimmer> gen in ointer.mDimmers)
                                {
                                    if (ShowCentrale)
                                        Adres = "DIM " + CentralUnit.GetCentralUnitName((int)aCentrale.Nr) + " " + (ointer.mDimStart + gen.Key);
                                    else
                                        Adres = "DIM " + (ointer.mDimStart + gen.Key);

                                    room = new CmbObject(gen.Value.Room, WorkspaceContext.Current.DoipTableManager.DoipTable.GetRoomName(gen.Value.Room));
                                    icon = new CmbObject(gen.Value.Icon, WorkspaceContext.Current.DoipTableManager.DoipTable.GetIconName(gen.Value.Icon));
                                    name = new CmbObject(ointer.mDimStart + gen.Key, gen.Value.Name);
                                    sortlist.Add(new SortItem(Adres, room, icon, name));
                                }
                            }
                        }
                    }
                    break;
                // Motors, built like dimmers from mMotStart + key.
                case 210:
                    SetupDataGrid(4);
                    MList = WorkspaceContext.Current.DoipTableManager.DoipTable.ointerfaces;
                    for (int i = 0; i < MList.Count; i++)
                    {
                        if (MList.Values[i].mMotors.Count > 0)
                        {
                            if (MList.Values[i].Address.CentralUnit == aCentrale.Nr)
                            {
                                OutputInterface ointer = MList.Values[i];
                                foreach (KeyValuePair<int, be.cyladex.nbtfile.doip.motors.TTMotor> gen in ointer.mMotors)
                                {
                                    if (ShowCentrale)
                                        Adres = "MOT " + CentralUnit.GetCentralUnitName((int)aCentrale.Nr) + " " + (ointer.mMotStart + gen.Key);
                                    else
                                        Adres = "MOT " + (ointer.mMotStart + gen.Key);

                                    room = new CmbObject(gen.Value.Room, WorkspaceContext.Current.DoipTableManager.DoipTable.GetRoomName(gen.Value.Room));
                                    icon = new CmbObject(gen.Value.Icon, WorkspaceContext.Current.DoipTableManager.DoipTable.GetIconName(gen.Value.Icon));
                                    name = new CmbObject(ointer.mMotStart + gen.Key, gen.Value.Name);
                                    sortlist.Add(new SortItem(Adres, room, icon, name));
                                }
                            }
                        }
                    }
                    break;
                // Ceiling fans (function 19) get room and icon columns; fan coils (function 22)
                // get only number and name. FillMultiSpeedFanDataGrid sets the column layout
                // itself.
                case 219:
                    sortlist = FillMultiSpeedFanDataGrid((Functions)19, true, ShowCentrale, aCentrale);
                    break;
                case 222:
                    sortlist = FillMultiSpeedFanDataGrid((Functions)22, false, ShowCentrale, aCentrale);
                    break;
                // The function lists all go through FillDataGridRows, with the short function name
                // from FncShort as number prefix. The third argument adds the unit name; the
                // fourth, where given and true, lists devices of every central unit.
                case 8://lmd
                    SetupDataGrid(4);
                    sortlist = FillDataGridRows(WorkspaceContext.Current.DoipTableManager.DoipTable.localmoods, FrmMain.GlbVar.FncShort[8], false);
                    break;
                case 220:
                    SetupDataGrid(4);
                    sortlist = FillDataGridRows(WorkspaceContext.Current.DoipTableManager.DoipTable.tcDimmers, FrmMain.GlbVar.FncShort[220], ShowCentrale, true);
                    break;
                case 217:
                    SetupDataGrid(4);
                    sortlist = FillDataGridRows(WorkspaceContext.Current.DoipTableManager.DoipTable.rgbDimmers, FrmMain.GlbVar.FncShort[217], ShowCentrale, true);
                    break;
                case 12:
                    SetupDataGrid(2);
                    sortlist = FillDataGridRows(WorkspaceContext.Current.DoipTableManager.DoipTable.motionDetectors, FrmMain.GlbVar.FncShort[12], false);
                    break;
                case 25:
                    SetupDataGrid(4);
                    sortlist = FillDataGridRows(WorkspaceContext.Current.DoipTableManager.DoipTable.clcFunctions, FrmMain.GlbVar.FncShort[25], true);
                    break;
                case 5://sliders
                    SetupDataGrid(4);
                    sortlist = FillDataGridRows(WorkspaceContext.Current.DoipTableManager.DoipTable.timedfncs, FrmMain.GlbVar.FncShort[5], false);
                    break;
                case 218:
                    SetupDataGrid(2);
                    sortlist = FillDataGridRows(WorkspaceContext.Current.DoipTableManager.DoipTable.videoDoorPhones, FrmMain.GlbVar.FncShort[218], false);
                    break;
                case 6://Motorsontrol
                    SetupDataGrid(4);
                    sortlist = FillDataGridRows(WorkspaceContext.Current.DoipTableManager.DoipTable.motorfncs, FrmMain.GlbVar.FncShort[6], ShowCentrale);
                    break;
                case 7://fanfnc
                    SetupDataGrid(2);
                    sortlist = FillDataGridRows(WorkspaceContext.Current.DoipTableManager.DoipTable.fanfncs, FrmMain.GlbVar.FncShort[7], false);
                    break;
                case 19:// Ventilation
                    SetupDataGrid(4);
                    sortlist = FillDataGridRows(WorkspaceContext.Current.DoipTableManager.DoipTable.ventfncs, FrmMain.GlbVar.FncShort[19], ShowCentrale, true);
                    break;
                case 22:// Fan Coil
                    SetupDataGrid(2);
                    sortlist = FillDataGridRows(WorkspaceContext.Current.DoipTableManager.DoipTable.fanCoilFunctions, FrmMain.GlbVar.FncShort[22], ShowCentrale, true);
                    break;
                case 9://tlm
                    SetupDataGrid(4);
                    sortlist = FillDataGridRows(WorkspaceContext.Current.DoipTableManager.DoipTable.timedlmoods, FrmMain.GlbVar.FncShort[9], false);
                    break;
                case 118://step
                    SetupDataGrid(4);
                    sortlist = FillDataGridRows(WorkspaceContext.Current.DoipTableManager.DoipTable.stepfuncties, FrmMain.GlbVar.FncShort[118], false);
                    break;
                case 10://GMD
                    SetupDataGrid(4);
                    sortlist = FillDataGridRows(WorkspaceContext.Current.DoipTableManager.DoipTable.generalmoods, FrmMain.GlbVar.FncShort[10], false, true);
                    break;
                case 11://Transmitter
                    SetupDataGrid(2);
                    sortlist = FillDataGridRows(WorkspaceContext.Current.DoipTableManager.DoipTable.transfncs, FrmMain.GlbVar.FncShort[11], false);
                    break;
                case 54:
                    SetupDataGrid(2);
                    sortlist = FillDataGridRows(WorkspaceContext.Current.DoipTableManager.DoipTable.messages, FrmMain.GlbVar.FncShort[54], false);
                    break;
                case 60:
                    SetupDataGrid(2);
                    sortlist = FillDataGridRows(WorkspaceContext.Current.DoipTableManager.DoipTable.conditions, FrmMain.GlbVar.FncShort[60], false);
                    break;
                case 3://procesfnc
                    SetupDataGrid(2);
                    sortlist = FillDataGridRows(WorkspaceContext.Current.DoipTableManager.DoipTable.procesfncs, FrmMain.GlbVar.FncShort[3], false);
                    break;
                case 23:// calc
                    SetupDataGrid(2);
                    sortlist = FillDataGridRows(WorkspaceContext.Current.DoipTableManager.DoipTable.calculations, FrmMain.GlbVar.FncShort[23], false);
                    break;
                case 4://ifelsefnc
                    SetupDataGrid(2);
                    sortlist = FillDataGridRows(WorkspaceContext.Current.DoipTableManager.DoipTable.ifelsefncs, FrmMain.GlbVar.FncShort[4], false);
                    break;
                case 15://flags
                    SetupDataGrid(4);
                    sortlist = FillDataGridRows(WorkspaceContext.Current.DoipTableManager.DoipTable.flags, FrmMain.GlbVar.FncShort[15], false);
                    break;
                case 101:
                    SetupDataGrid(2);
                    // Rooms use the IDictionary overload, the only one that sets mDataObject, so a
                    // room passed as selectObject can be preselected.
                    sortlist = FillDataGridRows(WorkspaceContext.Current.DoipTableManager.DoipTable.rooms, FrmMain.GlbVar.FncShort[101], false);
                    // Room 0 is the placeholder for devices without a room: it is never listed.
                    sortlist.RemoveAll(item => item.mName.Index == 0);
                    break;
            }

            // SortDataGrid needs the column names that SetupDataGrid gave above, because it looks
            // up "number", "room", "icon" and "name".
            SortDataGrid(sortlist);
            // Calls the selection handler directly so the Delete and Copy buttons and the live
            // panel follow the rows just added.
            dtgList_SelectionChanged(dtgList, EventArgs.Empty);

            if (dtgList.Rows.Count == 0)
                btnEdit.Enabled = false;
            else
                btnEdit.Enabled = true;
        }

        /// <summary>
        /// Collects the ventilation or fan-coil fans of every output interface on the given central
        /// unit. The number text is the short function name followed directly by the fan key, or by
        /// the unit name, a space and the key, for example short name plus "3".
        /// </summary>
        private List<SortItem> FillMultiSpeedFanDataGrid(Functions functions, bool showIconRoom, bool ShowCentrale, CentralUnit centralUnit)
        {
            List<SortItem> sortlist = new List<SortItem>();
            foreach (OutputInterface cur in WorkspaceContext.Current.DoipTableManager.DoipTable.ointerfaces.Values)
            {
                if (cur.mFans.Count < 0)
                {
                    continue;
                }
                // Interfaces of other central units are skipped.
                if (cur.Address.CentralUnit != centralUnit.Nr)
                {
                    continue;
                }
                foreach (var fan in cur.mFans)
                {
                    // The scan of this interface's fans stops at the first fan whose function code
                    // differs from the requested one, and moves to the next interface.
                    if (fan.Value.mAdres.mFnc != (int)functions)
                    {
                        break;
                    }
                    // The short name comes from a new ShortNames instance rather than from
                    // FrmMain.GlbVar as in FillDataGrid.
                    var shortname = new ShortNames().FncShort[(int) functions];
                    string Adres = shortname;
                    if (ShowCentrale)
                        Adres = Adres + CentralUnit.GetCentralUnitName((int)centralUnit.Nr) + " " + fan.Key;
                    else
                        Adres = Adres + fan.Key;
                    var name = new CmbObject(fan.Key, fan.Value.Name);
                    // The column layout is set for each fan added, four columns with room and icon
                    // or two without, matching the SortItem built next.
                    if (showIconRoom)
                    {
                        SetupDataGrid(4);
                        var room = new CmbObject(fan.Value.Room, WorkspaceContext.Current.DoipTableManager.DoipTable.GetRoomName(fan.Value.Room));
                        var icon = new CmbObject(fan.Value.Icon, WorkspaceContext.Current.DoipTableManager.DoipTable.GetIconName(fan.Value.Icon));
                        sortlist.Add(new SortItem(Adres, room, icon, name));
                    }
                    else
                    {
                        SetupDataGrid(2);
                        sortlist.Add(new SortItem(Adres, name));
                    }
                }
            }
            return sortlist;
        }

        /// <summary>
        /// Adds one row per defined button of the interface, from startIndex up to mInpCount - 1;
        /// positions without a button are skipped. The displayed number is the global input number
        /// mInpStart + j.
        /// </summary>
        private void AddButtonsAsDigInput(InputInterface inputInterface, int startIndex, List<SortItem> sortlist, bool showCentrale, int key)
        {
            for (int j = startIndex; j < inputInterface.mInpCount; j++)
            {
                TTButton button = inputInterface.GetButtonForKey(j);
                if (button != null)
                {
                    string Adres = "";
                    if (showCentrale)
                        Adres = CentralUnit.GetCentralUnitName((int)FrmMain.ActiveCentrale.Nr) + " ";

                    Adres = Adres + "INP " + (inputInterface.mInpStart + j);
                    // Packs interface key and position into one row key: 16 * key + j. For example
                    // key 100, position 3 gives 1603, and 1603 % 16 = 3, (1603 - 3) / 16 = 100
                    // gives them back; RowComparer, StartEdit and GetOutputLd decode it this way,
                    // which only returns j when j is below 16.
                    CmbObject name = new CmbObject(16 * key + j, button.GetInfo(inputInterface.mInpStart + j));
                    sortlist.Add(new SortItem(Adres, name));
                }
            }
        }

        /// <summary>
        /// Refills the grid, then selects the row whose name key equals key and scrolls to it. The
        /// copy handler calls it with the new entry's key; when no row matches, every row has been
        /// deselected.
        /// </summary>
        internal void FillDataGrid(int key)
        {
            FillDataGrid();
            for (int i = 0; i < dtgList.Rows.Count; i++)
            {
                dtgList.Rows[i].Selected = false;
                if ((((CmbObject)dtgList.Rows[i].Cells["name"].Value).Index) == key)
                {
                    // The current cell too: Edit opens the current row.
                    dtgList.CurrentCell = dtgList.Rows[i].Cells[0];
                    dtgList.Rows[i].Selected = true;
                    // Rows past the tenth are brought into view with five rows above them: i = 20
                    // makes row 15 the first displayed.
                    if (i > 10)
                        dtgList.FirstDisplayedScrollingRowIndex = (i - 5);
                    else
                        dtgList.FirstDisplayedScrollingRowIndex = 0;

                    return;
                }
            }
        }

        /// <summary>
        /// Adds the gathered items as grid rows and sorts them with RowComparer. The cell order
        /// must match the column names SetupDataGrid gave, so that "room", "icon" and "name"
        /// lookups hit the right cells.
        /// </summary>
        private void SortDataGrid(List<SortItem> sortlist)
        {
            int option = 0;
            try
            {
                // With no selected combo entry the cast of null fails and option falls back to 0,
                // which takes the two-cell path.
                option = ((CmbObject)cmbList.SelectedItem).Index;
            }
            catch (Exception)
            {
                option = 0;
            }

            switch (option)
            {
                // Codes whose lists use four columns. Sort order 2 puts the icon in the second
                // column, as SetupDataGrid names it; any other order puts the room there.
                case 5: // Schuif
                case 6: //Motorsturing
                case 8: //local mood
                case 9: //timed local mood
                case 10: //GMD
                case 15: //Flags
                case 19:// ventilation
                case 25: //Cyclical Functions
                case 118: //step scenario
                case 208:// Relay
                case 209:// Dimmer
                case 210:// Motor
                case 217:// RGB
                case 219:// CEILINGFANS
                case 220:// TC
                    if (ClsGlb.sortorder == 2)
                        foreach (SortItem item in sortlist)
                            dtgList.Rows.Add(new object[] { item.ShortName, item.mIcon, item.mRoom, item.mName });
                    else
                        foreach (SortItem item in sortlist)
                            dtgList.Rows.Add(new object[] { item.ShortName, item.mRoom, item.mIcon, item.mName });

                    break;
                // Two-cell rows: number and name; the hidden columns stay empty.
                default:
                    foreach (SortItem item in sortlist)
                    {
                        int aRow = dtgList.Rows.Add(new object[] { item.ShortName, item.mName });
                        // The preselection is found only on this path, by reference identity
                        // between the row's data object and objectToSelect.
                        if (aRow > -1 && item.mDataObject != null && item.mDataObject == objectToSelect)
                            rowToSelect = dtgList.Rows[aRow];
                    }
                    break;
            }
            // Switching the scroll bars off and back to vertical makes the grid lay them out again
            // for the new row count.
            dtgList.ScrollBars = ScrollBars.None;
            dtgList.ScrollBars = ScrollBars.Vertical;
            // Column that gets the sort glyph, by default the number column. Room and icon only
            // count when column 2 is visible, that is in the four-column layout; the glyph only
            // marks a column, RowComparer decides the order.
            int sortcolom = sortcolom = dtgList.Columns.IndexOf(dtgList.Columns["number"]);

            switch (ClsGlb.sortorder)
            {
                case 1://room order
                    if (dtgList.Columns[2].Visible)
                        sortcolom = dtgList.Columns.IndexOf(dtgList.Columns["room"]);
                    break;
                case 2://IconOrder
                    if (dtgList.Columns[2].Visible)
                        sortcolom = dtgList.Columns.IndexOf(dtgList.Columns["icon"]);
                    break;
                case 3://NameOrder
                    sortcolom = dtgList.Columns.IndexOf(dtgList.Columns["name"]);
                    break;
            }
            // The comparer reads ClsGlb.sortorder itself and falls back to number order when room
            // and icon are hidden.
            dtgList.Sort(new RowComparer(dtgList.Columns[2].Visible, option, FrmMain));
            // Only the chosen column shows the Descending glyph; FormList_KeyDown finds the
            // current sort column by this glyph.
            for (int i = 0; i < dtgList.Columns.Count; i++)
                if (i == sortcolom)
                    dtgList.Columns[i].HeaderCell.SortGlyphDirection = SortOrder.Descending;
                else
                    dtgList.Columns[i].HeaderCell.SortGlyphDirection = SortOrder.None;
        }

        /// <summary>
        /// Runs when the user or FillList picks a list. Stores the list code, hides the live panel,
        /// sets the group box title, refills the level choices and the grid, in that order, because
        /// FillDataGrid's selection refresh reads the new mKind.
        /// </summary>
        private void cmbList_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            mKind = ((CmbObject)cmbList.SelectedItem).Index;
            SetTestOnlineOptions(false, 0, 0);

            switch (mKind)
            {
                case 207:
                    this.grbInterfaces.Text = Rsm.GetString("SELECT_OINT");
                    break;
                case 208:
                    this.grbInterfaces.Text = Rsm.GetString("SELECT_RELAYS_LIST");
                    break;
                case 209:
                    this.grbInterfaces.Text = Rsm.GetString("SELECT_DIM_LIST");
                    break;
                case 210:
                    this.grbInterfaces.Text = Rsm.GetString("SELECT_MOT_LIST");
                    break;
                case 211:
                    this.grbInterfaces.Text = Rsm.GetString("SELECT_IINT_LIST");
                    break;
                case 214:
                    this.grbInterfaces.Text = Rsm.GetString("SELECT_INP_LIST");
                    break;
                case 213:
                    this.grbInterfaces.Text = Rsm.GetString("SELECT_SENS_LIST");
                    break;
                case 212:
                    this.grbInterfaces.Text = Rsm.GetString("SELECT_AUD_LIST");
                    break;
                case 218:
                    this.grbInterfaces.Text = Rsm.GetString("SELECT_CAMERA");
                    break;
                case 219:
                    this.grbInterfaces.Text = Rsm.GetString("SELECT_CEILINGFAN_LIST");
                    break;
                case 222:
                    this.grbInterfaces.Text = Rsm.GetString("SELECT_FAN_COIL_LIST");
                    break;
            }

            FilldudLevel();
            FillDataGrid();

            // An empty list cannot have anything deleted. With rows present, the selection refresh
            // inside FillDataGrid has already set the button.
            if (dtgList.Rows.Count == 0)
                btnDelete.Enabled = false;
        }

        /// <summary>
        /// Opens the editor for the selected row. Header double clicks carry RowIndex -1 and are
        /// ignored; btnEdit_Click passes the current row's index only to get past this check.
        /// </summary>
        private void dtgList_CellDoubleClick(object sender, System.Windows.Forms.DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0)
                return;
            // Edits the selected row, not e.RowIndex; with full-row selection and MultiSelect off
            // these are the same row after a click.
            int index = dtgList.SelectedRows[0].Index;
            StartEdit(index);
        }

        /// <summary>
        /// Stores the selected list code and key for the live panel, starts the state query on a
        /// worker thread, and enables Delete and Copy according to the screen and the selected
        /// entry's kind.
        /// </summary>
        private void dtgList_SelectionChanged(object sender, System.EventArgs e)
        {
            // mFnc set to -1 tells UpdateTestOnline that no row is selected and the live panel
            // should be hidden.
            // Mono selects a row while it is added, before its cells hold their values; the
            // grid is looked at again once it is filled.
            if (dtgList.SelectedRows.Count > 0 && dtgList.SelectedRows[0].Cells["name"].Value == null)
                return;
            // mFnc takes the list code, and mLd takes the row key when a row is selected.
            mFnc = ((CmbObject)cmbList.SelectedItem).Index;
            if (dtgList.SelectedRows.Count > 0)
                mLd = ((CmbObject)dtgList.SelectedRows[0].Cells["name"].Value).Index;
            else
                mFnc = -1;


            // The panel stays hidden until a report for this entry arrives; SetTestOnlineOptions
            // shows it again from UpdateGUI.
            grbTestOnline.Visible = false;
            // UpdateTestOnline talks to the port, so it runs off the UI thread; it reaches the
            // controls through SetTestOnlineOptions, which marshals with BeginInvoke.
            Thread thr = new Thread(new ThreadStart(UpdateTestOnline));
            try
            {
                thr.Name = "Update test online thread";
            }
            catch (Exception ex)
            {
                //not important adding a name is a luxery
            }
            thr.Start();

            // Enable/disable buttons

            try
            {
                // With no selection neither Delete nor Copy makes sense.
                if (dtgList.SelectedCells == null || dtgList.SelectedCells.Count == 0)
                {
                    btnDelete.Enabled = false;
                    btnCopie.Enabled = false;
                    return;
                }
                int key;
                int Kind;

                // The key is only used by the interface lists (211 and 207), which have the
                // two-column layout where cell 1 is the name cell.
                DataGridViewCell aCell = dtgList.SelectedCells[1];
                key = ((CmbObject)aCell.Value).Index;

                // Button rules per screen. Input interfaces: the first kind group can be neither
                // deleted nor copied, the next two groups can be deleted only, and every other
                // kind can be both. For example kind 23 allows Delete only.
                switch (mIndex)
                {
                    case 203://Input
                        if (((CmbObject)cmbList.SelectedItem).Index == 211)
                        {
                            switch (WorkspaceContext.Current.DoipTableManager.DoipTable.InputInterfaces[key].GetKind())
                            {
                                case 1:
                                case 17:
                                case 18:
                                case 19:
                                case 20:
                                case 21:
                                case 55:
                                case 56:
                                case 57:
                                case 58:
                                    btnDelete.Enabled = false;
                                    btnCopie.Enabled = false;
                                    break;
                                case 23:
                                case 28:
                                case 31:
                                case 39:
                                case 41:
                                case 44:
                                    btnDelete.Enabled = true;
                                    btnCopie.Enabled = false;
                                    break;
                                case 11:
                                case 12:
                                case 14:
                                case 15:
                                case 22:
                                case 27:
                                case 36:
                                case 37:
                                case 40:
                                case 42:
                                case 45:
                                case 46:
                                case 49:
                                case 59:
                                case 60:
                                case 240:
                                case 241:
                                case 246:
                                case 247:
                                case 256:
                                case 258:
                                    btnDelete.Enabled = true;
                                    btnCopie.Enabled = false;
                                    break;
                                default:
                                    btnDelete.Enabled = true;
                                    btnCopie.Enabled = true;
                                    break;
                            }
                        }
                        else
                        {
                            btnDelete.Enabled = false;
                            btnCopie.Enabled = false;
                        }
                        break;
                    case 204://Output
                        if (((CmbObject)cmbList.SelectedItem).Index == 207)
                        {
                            // Output interfaces of kinds 101 to 106 and 252 are locked; every
                            // other kind can be deleted, and Copy stays disabled for every output
                            // interface here.
                            Kind = WorkspaceContext.Current.DoipTableManager.DoipTable.ointerfaces[key].GetKind();
                            switch (Kind)
                            {
                                case 101:
                                case 102:
                                case 103:
                                case 104:
                                case 105:
                                case 106:
                                case 252:
                                    btnDelete.Enabled = false;
                                    btnCopie.Enabled = false;
                                    break;
                                default:
                                    btnDelete.Enabled = true;
                                    btnCopie.Enabled = false;
                                    break;
                            }
                        }
                        else
                        {
                            btnDelete.Enabled = false;
                            btnCopie.Enabled = false;
                        }
                        break;
                    // Rooms can be deleted but not copied; cameras allow both.
                    case 101://Room
                        btnDelete.Enabled = true;
                        btnCopie.Enabled = false;
                        break;
                    case 218:// IPCamera
                        btnDelete.Enabled = true;
                        btnCopie.Enabled = true;
                        break;
                    case 206:
                        // Function lists: the button state depends on the function code and, for
                        // some, on the selected device mLd.
                        Functions aFunctionsKind = (Functions)((CmbObject)this.cmbList.SelectedItem).Index;
                        switch ((int)aFunctionsKind)
                        {
                            // A ventilation or fan-coil function that
                            // GetInterfaceFromMultiSpeedFan finds on an output interface is
                            // locked; those go when their interface is deleted (see
                            // btnDelete_Click).
                            case 19: // ceiling fan
                            case 22: // fan coil
                                CentralUnit cen = FrmMain.ActiveCentrale;
                                bool enabled = true;
                                if (WorkspaceContext.Current.DoipTableManager.DoipTable.GetInterfaceFromMultiSpeedFan(mLd, aFunctionsKind) != null)
                                    enabled = false;
                                btnDelete.Enabled = enabled;
                                btnCopie.Enabled = enabled;
                                break;
                            case 25: // cyclical functions
                                btnCopie.Enabled = false;
                                btnDelete.Enabled = true;
                                break;
                            case 12: // motion detector
                                bool inUse = false;
                                // A motion detector can be deleted and copied when it has no
                                // interface address, or when that address names no existing input
                                // interface.
                                TTMotionDetector aMotionDetector = (TTMotionDetector)WorkspaceContext.Current.DoipTableManager.DoipTable.TryGetDevice(0, 12, mLd);
                                if (aMotionDetector.InterfaceAddress == null || WorkspaceContext.Current.DoipTableManager.DoipTable.GetInputInterface(aMotionDetector.InterfaceAddress) == null)
                                    inUse = true;
                                btnDelete.Enabled = inUse;
                                btnCopie.Enabled = inUse;
                                break;
                            default:
                                btnDelete.Enabled = true;
                                btnCopie.Enabled = true;
                                break;
                        }
                        break;
                    default:
                        btnDelete.Enabled = false;
                        btnCopie.Enabled = false;
                        break;
                }
            }
            catch (ArgumentOutOfRangeException ex)
            {
                btnDelete.Enabled = false;
                btnCopie.Enabled = false;
            }
        }

        #region Sorting
        /// <summary>
        /// One row waiting to be added to the grid: number text, name and, for four-column lists,
        /// room and icon. Each CmbObject pairs the key used for sorting and editing with its text.
        /// </summary>
        private class SortItem
        {
            public CmbObject mRoom;
            public CmbObject mIcon;
            public CmbObject mName;
            public string ShortName;
            /// <summary>
            /// Object behind the row, compared by reference with objectToSelect in SortDataGrid.
            /// </summary>
            public TTObject mDataObject = null;

            public SortItem(string shname, CmbObject room, CmbObject icon, CmbObject name)
            {
                ShortName = shname;
                mRoom = room;
                mIcon = icon;
                mName = name;
            }

            /// <summary>
            /// Two-column row: room and icon stay null, so GetRoom and GetIcon need the other
            /// constructor.
            /// </summary>
            public SortItem(string shname, CmbObject name)
            {
                ShortName = shname;
                mRoom = null;
                mIcon = null;
                mName = name;
            }

            public int GetRoom()
            {
                return mRoom.Index;
            }
            public int GetIcon()
            {
                return mIcon.Index;
            }
            public int GetName()
            {
                return mName.Index;
            }
        }

        /// <summary>
        /// Orders grid rows for DataGridView.Sort. The mode is read from ClsGlb.sortorder when the
        /// comparer is built: 0 number, 1 room, icon, name, 2 icon, room, name, 3 name.
        /// </summary>
        private class RowComparer : IComparer
        {
            private int mSortMode = 0;
            private bool mIconRoomVisible;
            private int mOption;
            private FormMain FrmMain;

            public RowComparer(bool iconRoomVisible, int opt, FormMain parent)
            {
                mSortMode = ClsGlb.sortorder;
                // Room and icon modes fall back to number order when those columns are hidden,
                // since their cells hold no values then.
                if ((!iconRoomVisible) && ((mSortMode == 2) || (mSortMode == 1)))
                    mSortMode = 0;
                mIconRoomVisible = iconRoomVisible;
                mOption = opt;
                FrmMain = parent;
            }
            public int Compare(object x, object y)
            {
                int res = 0;
                try
                {
                    DataGridViewRow tempx = (DataGridViewRow)x;
                    DataGridViewRow tempy = (DataGridViewRow)y;

                    // Number order compares row keys, not number texts, so relay 9 sorts before
                    // relay 10.
                    int rowindex1 = ((CmbObject)tempx.Cells["name"].Value).Index;
                    int rowindex2 = ((CmbObject)tempy.Cells["name"].Value).Index;

                    int p, q, n;
                    switch (mOption)
                    {
                        case 208://relays
                            break;
                        case 209://dimmer
                            break;
                        case 210://motor
                            break;
                        // Input list keys are decoded to global input numbers before comparing.
                        // For example key 1603 on an interface with mInpStart 40 gives 40 + 3 =
                        // 43.
                        case 214:// input
                            p = rowindex1 % 16;
                            q = (rowindex1 - p) / 16;
                            n = WorkspaceContext.Current.DoipTableManager.DoipTable.InputInterfaces[q].mInpStart;
                            rowindex1 = n + p;

                            p = rowindex2 % 16;
                            q = (rowindex2 - p) / 16;
                            n = WorkspaceContext.Current.DoipTableManager.DoipTable.InputInterfaces[q].mInpStart;
                            rowindex2 = n + p;

                            break;
                    }


                    // Name order compares the name cells' ToString values with string.Compare.
                    string info1 = tempx.Cells["name"].Value.ToString();
                    string info2 = tempy.Cells["name"].Value.ToString();

                    int index1 = 0;
                    int index2 = 0;
                    string room1 = "";
                    string room2 = "";
                    if (mIconRoomVisible)
                    {
                        // The icon is compared by index, the room by its text.
                        index1 = ((CmbObject)tempx.Cells["icon"].Value).Index;
                        index2 = ((CmbObject)tempy.Cells["icon"].Value).Index;
                        room1 = tempx.Cells["room"].Value.ToString();
                        room2 = tempy.Cells["room"].Value.ToString();
                    }


                    switch (mSortMode)
                    {
                        case 0://Number
                            // A difference of keys: 18 - 5 = 13 is positive, so row x goes after
                            // row y.
                            res = rowindex1 - rowindex2;
                            break;
                        case 2://Icon, room, name
                            res = index1 - index2;
                            if (res == 0)
                                res = string.Compare(room1, room2);
                            if (res == 0)
                                res = string.Compare(info1, info2);
                            break;
                        case 1://Room, icon, name
                            res = string.Compare(room1, room2);
                            if (res == 0)
                                res = index1 - index2;
                            if (res == 0)
                                res = string.Compare(info1, info2);
                            break;
                        case 3://Name
                            res = string.Compare(info1, info2);
                            break;
                    }
                }
                catch (Exception ex)
                {
                    // Any failure, such as an input key whose interface is missing, makes the
                    // comparison report x as greater.
                    res = 500;
                }
                return (res);
            }
        }

        #endregion

        #region ButtonHandlers

        /// <summary>
        /// Opens the dialog that creates an entry of the kind shown; the editors get -1 as key, or
        /// a freshly created object, and this form as parent.
        /// </summary>
        private void btnNew_Click(object sender, System.EventArgs e)
        {
            CentralUnit aCentrale = FrmMain.ActiveCentrale;
            switch (mIndex)
            {
                case 203://input
                    // The user first picks an interface kind from the catalog groups; -1 means the
                    // picker was left without a choice.
                    int aInpKind = FrmMain.ShowFormSelectInterface(GetIInterfaceListGroup(), 631, false, Rsm.GetString("msbText1"));
                    if (aInpKind == -1) return;
                    try
                    {
                        FormInputDef frm = new FormInputDef(aInpKind, -1, this, aCentrale);
                        frm.ShowDialog();
                    }
                    catch (CancelInterfaceCreationException aException) { }
                    break;
                case 204://ouyput
                    int aOutKind = FrmMain.ShowFormSelectInterface(GetOInterfaceListGroup(), 631, true, Rsm.GetString("msbText2"));
                    if (aOutKind == -1) return;
                    FormOutputDef frm2 = new FormOutputDef(aOutKind, -1, this, aCentrale);
                    frm2.ShowDialog();
                    break;
                case 206:
                    // The selected function code picks the editor. Local mood, timed local mood
                    // and step (8, 9, 118) share FormLMD, which gets the code, and so do the codes
                    // FormTwoFnc handles.
                    int key = (((CmbObject)cmbList.SelectedItem).Index);
                    try
                    {
                        switch (key)
                        {
                            case 8:
                            case 9:
                            case 118:
                                FormLMD aFormLMD = new FormLMD(-1, this, key);
                                aFormLMD.ShowDialog();
                                break;
                            case 220:
                                // TC dimmers and cyclical functions get a new object created for
                                // the active unit before their dialog opens.
                                FormTunableWhite aFormTunableWhite = new FormTunableWhite(this) { BasicTcDimmer = WorkspaceContext.Current.DoipTableManager.CreateBasicTcDimmer(aCentrale.Nr) };
                                aFormTunableWhite.ShowDialog();
                                break;
                            case 217:
                                FormRGB aFormRGB = new FormRGB(-1, this);
                                aFormRGB.ShowDialog();
                                break;
                            case 6:// Motorsturing
                                FormMotors aFormMotors = new FormMotors(-1, this);
                                aFormMotors.ShowDialog();
                                break;
                            case 23:
                                FormCalculation aFormCalc = new FormCalculation(-1, this);
                                aFormCalc.ShowDialog();
                                break;
                            case 25:
                                FormCLC aFormCLC = new FormCLC(this) { TTCLCFunction = WorkspaceContext.Current.DoipTableManager.CreateCLCFunction(aCentrale.Nr) };
                                aFormCLC.ShowDialog();
                                break;
                            case 3:
                            case 4:
                            case 5:
                            case 7:
                            case 11:
                            case 12:
                                FormTwoFnc aFormTwoFnc = new FormTwoFnc(-1, this, key);
                                aFormTwoFnc.ShowDialog();
                                break;
                            case 15://Flags
                                FormFlag aFormFlag = new FormFlag(-1, this);
                                aFormFlag.ShowDialog();
                                break;
                            case 54:
                                FormMessage aFormMessage = new FormMessage(-1, this);
                                aFormMessage.ShowDialog();
                                break;
                            case 10:
                                FormGMD aFormGMD = new FormGMD(-1, this);
                                aFormGMD.ShowDialog();
                                break;
                            case 60:
                                FormCondition aFormCondition = new FormCondition(-1, this);
                                aFormCondition.ShowDialog();
                                break;
                            case 19:
                                FormVentilation aFormVentilation = new FormVentilation(-1, this);
                                aFormVentilation.ShowDialog();
                                break;
                        }
                    }
                    catch (Exception aException)
                    {
                        MessageBox.Show(aException.Message, "CYLADEX " + RsmPro.GetString("Domotic_System"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                    break;
                case 218:// IPCamera
                    try
                    {
                        FormIPCamera aFormIpCamera = new FormIPCamera(this, -1);
                        aFormIpCamera.ShowDialog();
                    }
                    catch (Exception aException)
                    {
                        TTMessageBox.Show(aException.Message, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                    break;
                case 101:
                    try
                    {
                        FormRoom frm3 = new FormRoom(this, FrmMain.GlbVar, Rsm, RsmPS, -1);
                        frm3.ShowDialog();
                    }
                    catch (Exception aException)
                    {
                        MessageBox.Show(aException.Message, "CYLADEX " + RsmPro.GetString("Domotic_System"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                    break;
                case 205:
                    break;
            }
        }

        /// <summary>
        /// Builds the catalog groups of output interface kinds for the picker. Each AddData pairs
        /// an interface kind code with its label, and the discontinued group is built with false as
        /// first argument.
        /// </summary>
        private List<InterfaceGroup> GetOInterfaceListGroup()
        {
            List<InterfaceGroup> list = new List<InterfaceGroup>();
            InterfaceGroup relayGroup = new InterfaceGroup(true, RsmCategories.GetString("InterfaceCategory_Relay"));
            relayGroup.AddData(152, "TDS13510: " + RsmCatalog.GetString("TDS13510"));
            relayGroup.AddData(154, "TDS13512: " + RsmCatalog.GetString("TDS13512"));
            list.Add(relayGroup);

            InterfaceGroup lightGroup = new InterfaceGroup(true, RsmCategories.GetString("InterfaceCategory_Dimmer"));
            // The direct dimmer entry is offered only when the table allows another such interface
            // on the active unit.
            if (WorkspaceContext.Current.DoipTableManager.DoipTable.AddDirectDimmerInterfacePossible(FrmMain.ActiveCentrale))
                lightGroup.AddData(252, RsmCatalog.GetString("MICROS_D"));
            lightGroup.AddData(204, "TDS13609: " + RsmCatalog.GetString("TDS13609"));
            lightGroup.AddData(250, "TDS13610: " + RsmCatalog.GetString("TDS13610"));
            lightGroup.AddData(259, "TDS13611: " + RsmCatalog.GetString("TDS13611"));
            lightGroup.AddData(242, "TDS13620: " + RsmCatalog.GetString("TDS13620"));
            lightGroup.AddData(239, "TDS13621: " + RsmCatalog.GetString("TDS13621"));
            lightGroup.AddData(157, "TDS13632: " + RsmCatalog.GetString("TDS13632"));
            lightGroup.AddData(155, "TDS13634: " + RsmCatalog.GetString("TDS13634"));
            lightGroup.AddData(158, "TDS13642: " + RsmCatalog.GetString("TDS13642"));
            lightGroup.AddData(156, "TDS13644: " + RsmCatalog.GetString("TDS13644"));
            list.Add(lightGroup);

            InterfaceGroup motorGroup = new InterfaceGroup(true, RsmCategories.GetString("InterfaceCategory_Motor"));
            motorGroup.AddData(202, "TDS13525: " + RsmCatalog.GetString("TDS13525"));
            motorGroup.AddData(206, "TDS13526: " + RsmCatalog.GetString("TDS13526"));
            list.Add(motorGroup);

            InterfaceGroup fanGroup = new InterfaceGroup(true, RsmCategories.GetString("InterfaceCategory_Fan"));
            fanGroup.AddData(203, "TDS13522: " + RsmCatalog.GetString("TDS13522"));
            fanGroup.AddData(205, "TDS13530: " + RsmCatalog.GetString("TDS13530"));
            list.Add(fanGroup);

            InterfaceGroup discontinuedGroup = new InterfaceGroup(false, RsmCategories.GetString("InterfaceCategory_DiscontinuedOutput"));
            discontinuedGroup.AddData(151, "TDS13500: " + RsmCatalog.GetString("TDS13500"));
            discontinuedGroup.AddData(248, "TDS13501: " + RsmCatalog.GetString("TDS13501"));
            discontinuedGroup.AddData(243, "TDS13502: " + RsmCatalog.GetString("TDS13502"));
            discontinuedGroup.AddData(201, "TDS13524: " + RsmCatalog.GetString("TDS13524"));
            discontinuedGroup.AddData(253, "TDS13603: " + RsmCatalog.GetString("TDS13603"));
            discontinuedGroup.AddData(251, "TDS13608: " + RsmCatalog.GetString("TDS13608"));
            list.Add(discontinuedGroup);
            return list;
        }

        /// <summary>
        /// Builds the catalog groups of input interface kinds for the picker in the same way; the
        /// audio/video group comes ready made from ProsoftClass.
        /// </summary>
        private List<InterfaceGroup> GetIInterfaceListGroup()
        {
            List<InterfaceGroup> list = new List<InterfaceGroup>();
            InterfaceGroup panelGroup = new InterfaceGroup(true, RsmCategories.GetString("InterfaceCategory_TouchPanels"));
            panelGroup.AddData(38, "TDS12001: " + RsmCatalog.GetString("TDS12001"));
            panelGroup.AddData(43, "TDS12015: " + RsmCatalog.GetString("TDS12015"));
            panelGroup.AddData(61, "TDS12019: " + RsmCatalog.GetString("TDS12019"));
            panelGroup.AddData(50, "TDS12020: " + RsmCatalog.GetString("TDS12020"));
            panelGroup.AddData(47, "TDS12021: " + RsmCatalog.GetString("TDS12021"));
            panelGroup.AddData(48, "TDS12022: " + RsmCatalog.GetString("TDS12022"));
            panelGroup.AddData(53, "TDS12024: " + RsmCatalog.GetString("TDS12024"));
            panelGroup.AddData(52, "TDS12025: " + RsmCatalog.GetString("TDS12025"));
            panelGroup.AddData(54, "TDS12026: " + RsmCatalog.GetString("TDS12026"));
            panelGroup.AddData(62, "TDS12032: " + RsmCatalog.GetString("TDS12032"));
            panelGroup.AddData(51, "TDS12064: " + RsmCatalog.GetString("TDS12064"));
            list.Add(panelGroup);

            InterfaceGroup digitalInputGroup = new InterfaceGroup(true, RsmCategories.GetString("InterfaceCategory_DigitalInput"));
            digitalInputGroup.AddData(30, "TDS12116: " + RsmCatalog.GetString("TDS12116"));
            digitalInputGroup.AddData(63, "TDS12117: " + RsmCatalog.GetString("TDS12117"));
            digitalInputGroup.AddData(244, "TDS12124: " + RsmCatalog.GetString("TDS12124"));
            digitalInputGroup.AddData(245, "TDS12125: " + RsmCatalog.GetString("TDS12125"));
            list.Add(digitalInputGroup);

            InterfaceGroup analogInputGroup = new InterfaceGroup(true, RsmCategories.GetString("InterfaceCategory_AnalogInput"));
            analogInputGroup.AddData(247, "TDS12309: " + RsmCatalog.GetString("TDS12309"));
            analogInputGroup.AddData(258, "TDS12311: " + RsmCatalog.GetString("TDS12311"));
            analogInputGroup.AddData(246, "TDS12310: " + RsmCatalog.GetString("TDS12310"));
            analogInputGroup.AddData(241, "TDS14061: " + RsmCatalog.GetString("TDS14061"));
            analogInputGroup.AddData(59, "TDS14065: " + RsmCatalog.GetString("TDS14065HVAC"));
            analogInputGroup.AddData(256, "TDS15200: " + RsmCatalog.GetString("TDS15200"));
            list.Add(analogInputGroup);
            list.Add(ProsoftClass.GetAVInterfaceGroup(RsmCategories, RsmCatalog));

            InterfaceGroup securityGroup = new InterfaceGroup(true, RsmCategories.GetString("InterfaceCategory_Security"));
            securityGroup.AddData(35, "TDS12142: " + RsmCatalog.GetString("TDS12142"));
            securityGroup.AddData(24, "TDS14020: " + RsmCatalog.GetString("TDS14020"));
            list.Add(securityGroup);

            InterfaceGroup discontinuedGroup = new InterfaceGroup(false, RsmCategories.GetString("InterfaceCategory_DiscontinuedInput"));
            discontinuedGroup.AddData(16, "TDS12005: " + RsmCatalog.GetString("TDS12005"));
            discontinuedGroup.AddData(6, "TDS12006: " + RsmCatalog.GetString("TDS12006"));
            discontinuedGroup.AddData(8, "TDS12008: " + RsmCatalog.GetString("TDS12008"));
            discontinuedGroup.AddData(5, "TDS12016: " + RsmCatalog.GetString("TDS12016"));
            discontinuedGroup.AddData(26, "TDS12017: " + RsmCatalog.GetString("TDS12017"));
            discontinuedGroup.AddData(32, "TDS12061: " + RsmCatalog.GetString("TDS12061"));
            discontinuedGroup.AddData(29, "TDS12110: " + RsmCatalog.GetString("TDS12110"));
            discontinuedGroup.AddData(9, "TDS12118: " + RsmCatalog.GetString("TDS12118"));
            discontinuedGroup.AddData(34, "TDS12127: " + RsmCatalog.GetString("TDS12127"));
            discontinuedGroup.AddData(10, "TDS12128: " + RsmCatalog.GetString("TDS12128"));
            discontinuedGroup.AddData(25, "TDS12140: " + RsmCatalog.GetString("TDS12140"));
            discontinuedGroup.AddData(12, "TDS12304: " + RsmCatalog.GetString("TDS12304"));
            discontinuedGroup.AddData(11, "TDS12308: " + RsmCatalog.GetString("TDS12308"));
            discontinuedGroup.AddData(13, "TDS14000: " + RsmCatalog.GetString("TDS14000"));
            discontinuedGroup.AddData(14, "TDS14010: " + RsmCatalog.GetString("TDS14010"));
            discontinuedGroup.AddData(22, "TDS14030: " + RsmCatalog.GetString("TDS14030A"));
            discontinuedGroup.AddData(27, "TDS14035: " + RsmCatalog.GetString("TDS14035A"));
            discontinuedGroup.AddData(40, "TDS14036: " + RsmCatalog.GetString("TDS14036A"));
            discontinuedGroup.AddData(15, "TDS14040: " + RsmCatalog.GetString("TDS14040"));
            discontinuedGroup.AddData(36, "TDS14041: " + RsmCatalog.GetString("TDS14041"));
            discontinuedGroup.AddData(37, "TDS14045: " + RsmCatalog.GetString("TDS14045"));
            discontinuedGroup.AddData(33, "TDS14050: " + RsmCatalog.GetString("TDS14050"));
            discontinuedGroup.AddData(42, "TDS14060: " + RsmCatalog.GetString("TDS14060"));
            list.Add(discontinuedGroup);
            return list;
        }

        /// <summary>
        /// Reuses the double-click path with the current row, so Edit and double-click open the
        /// same editor.
        /// </summary>
        private void btnEdit_Click(object sender, System.EventArgs e)
        {
            dtgList_CellDoubleClick(sender, new DataGridViewCellEventArgs(0, dtgList.CurrentRow.Index));
        }

        /// <summary>
        /// Copies the selected entry to the next free address or number, refreshes the list with
        /// the copy selected, and marks the workspace unsaved.
        /// </summary>
        private void btnCopie_Click(object sender, System.EventArgs e)
        {
            this.SuspendLayout();

            int key;
            key = ((CmbObject)dtgList.SelectedRows[0].Cells["name"].Value).Index;
            switch (mIndex)
            {
                // CreateIPCamera supplies the load number; the copy is made from the selected
                // camera with that load and stored under it.
                case 218:// IPCamera
                    TTVideoDoorPhone aDoorPhone, newCamera;
                    aDoorPhone = WorkspaceContext.Current.DoipTableManager.DoipTable.videoDoorPhones[key];
                    newCamera = WorkspaceContext.Current.DoipTableManager.DoipTable.CreateIPCamera();
                    newCamera = (TTVideoDoorPhone)aDoorPhone.CreateCopy(newCamera.Load);
                    WorkspaceContext.Current.DoipTableManager.DoipTable.videoDoorPhones.Add(newCamera.Load, newCamera);
                    FillDataGrid(((object)newCamera.mAdres).GetHashCode());
                    break;
                case 203:// Input Interface
                    InputInterface aInput = WorkspaceContext.Current.DoipTableManager.DoipTable.InputInterfaces[key];
                    bool free = true;

                    // CreateAddress picks a bus address for the copy on the same central unit;
                    // null means there is none, and the "no room" message follows.
                    BusAdres aBusadres = aInput.CreateAddress(WorkspaceContext.Current.DoipTableManager.DoipTable.Centrales[aInput.Address.CentralUnit], WorkspaceContext.Current.DoipTableManager.DoipTable);
                    if (aBusadres != null)
                    {
                        // Interfaces are keyed by their address hash code, so addr + i is the key
                        // for the next bus address.
                        int addr = aBusadres.GetHashCode();
                        int aantal = 1;

                        // Number of consecutive interfaces copied as one unit: kinds 30, 38, 40
                        // and 43 take two, kind 42 takes its Option count, and kinds 22 and 27
                        // also take up to four following interfaces of kind 23 or 28. For example
                        // a kind 22 followed by two kind 28 gives 3.
                        switch ((int)aInput.Kind)
                        {
                            case 30:
                            case 38:
                            case 40:
                            case 43:
                                aantal = 2;
                                break;
                            case 42:
                                aantal = aInput.Option;
                                break;
                            case 22:
                            case 27:
                                int j = 1;
                                while (j < 5)
                                {
                                    try
                                    {
                                        if ((int)WorkspaceContext.Current.DoipTableManager.DoipTable.InputInterfaces[key + j].Kind == 23
                                            || (int)WorkspaceContext.Current.DoipTableManager.DoipTable.InputInterfaces[key + j].Kind == 28)
                                        {
                                            aantal++;
                                        }
                                        else
                                        {
                                            break;
                                        }
                                    }
                                    catch (KeyNotFoundException) { break; }
                                    j++;
                                }
                                break;
                        }
                        // Every target address must be free before anything is added, so a group
                        // is copied completely or not at all.
                        for (int i = 0; i < aantal; i++)
                        {
                            if (!WorkspaceContext.Current.DoipTableManager.DoipTable.InterfaceFree(addr + i))
                            {
                                free = false;
                                break;
                            }
                        }
                        if (free)
                        {
                            for (int i = 0; i < aantal; i++)
                            {
                                // Source key + i is copied to bus address AutobusAddress + i,
                                // keeping the group's layout.
                                InputInterface aNewI = (InputInterface)WorkspaceContext.Current.DoipTableManager.DoipTable.InputInterfaces[key + i].CreateCopy(new BusAdres(aBusadres.CentralUnit, aBusadres.Autobus, aBusadres.AutobusAddress + i), WorkspaceContext.Current.DoipTableManager.DoipTable);
                                WorkspaceContext.Current.DoipTableManager.DoipTable.InputInterfaces.Add(addr + i, aNewI);
                            }
                            FillDataGrid(addr);
                        }
                    }
                    else free = false;
                    if (!free) MessageBox.Show(Rsm.GetString("msbText1"), "CYLADEX " + RsmPro.GetString("Domotic_System"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    break;
                case 204:// Output Interface
                    OutputInterface aOutput = WorkspaceContext.Current.DoipTableManager.DoipTable.ointerfaces[key];
                    free = true;

                    // GetNextIOAdress may pick another central unit than the source's, so with
                    // several units the user is told which one gets the copy.
                    aBusadres = WorkspaceContext.Current.DoipTableManager.DoipTable.GetNextIOAdress(WorkspaceContext.Current.DoipTableManager.DoipTable.Centrales[aOutput.Address.CentralUnit], true);
                    if (aBusadres != null)
                    {
                        CentralUnit cen = WorkspaceContext.Current.DoipTableManager.DoipTable.Centrales[aBusadres.CentralUnit];
                        if (WorkspaceContext.Current.DoipTableManager.DoipTable.Centrales.Count > 1)
                            MessageBox.Show("Adding interface on central unit " + cen.Name);

                        int addr = aBusadres.GetHashCode();
                        int aantal = 1;
                        // The clone is only used to read the kind, which sets the group size: 249
                        // and 250 take two addresses, 253 takes four.
                        OutputInterface aO = (OutputInterface)(WorkspaceContext.Current.DoipTableManager.DoipTable.ointerfaces[key].Clone());
                        switch ((int)aO.Kind)
                        {
                            case 249:
                            case 250:
                                aantal = 2;
                                break;
                            case 253:
                                aantal = 4;
                                break;
                        }
                        for (int i = 0; i < aantal; i++)
                        {
                            if (!WorkspaceContext.Current.DoipTableManager.DoipTable.InterfaceFree(addr + i))
                            {
                                free = false;
                                break;
                            }
                        }
                        if (free)
                        {
                            for (int i = 0; i < aantal; i++)
                            {
                                OutputInterface aNewI = (OutputInterface)WorkspaceContext.Current.DoipTableManager.DoipTable.ointerfaces[key + i].CreateCopy(new BusAdres(aBusadres.CentralUnit, aBusadres.Autobus, aBusadres.AutobusAddress + i), WorkspaceContext.Current.DoipTableManager.DoipTable);
                                WorkspaceContext.Current.DoipTableManager.DoipTable.ointerfaces.Add(addr + i, aNewI);
                            }
                            FillDataGrid(addr);
                        }
                    }
                    else free = false;
                    if (!free) MessageBox.Show(Rsm.GetString("msbText2"), "CYLADEX " + RsmPro.GetString("Domotic_System"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    break;
                case 206:// Functions
                    int kind = ((CmbObject)this.cmbList.SelectedItem).Index;
                    // Next free number for this function code on the active unit, or -1 when none
                    // is free.
                    short nr = (short)WorkspaceContext.Current.DoipTableManager.DoipTable.GetNextFunctionAdress(kind, FrmMain.ActiveCentrale.Nr);
                    if (nr != -1)
                    {
                        switch (kind)
                        {
                            case 8: //local mood
                                TTLocalMood aLMD = WorkspaceContext.Current.DoipTableManager.DoipTable.localmoods[key];
                                WorkspaceContext.Current.DoipTableManager.DoipTable.localmoods.Add(nr, (TTLocalMood)aLMD.CreateCopy(nr));
                                // A dimmable local mood copy also gets its dimmable group updated
                                // under the new number.
                                if (aLMD.Dimmable) WorkspaceContext.Current.DoipTableManager.DoipTable.UpdateDimmableGroup(nr);
                                break;
                            case 220: // TC dimmer
                                // Keyed by the copy's hash code (central unit, function, number), as the table keys them.
                                TTCDimmerBase newTcDimmer = (TTCDimmerBase)(TTBasicTcDimmer)((TTDevice)WorkspaceContext.Current.DoipTableManager.DoipTable.tcDimmers[key]).CreateCopy(nr);
                                WorkspaceContext.Current.DoipTableManager.DoipTable.tcDimmers.Add(newTcDimmer.GetHashCode(), newTcDimmer);
                                break;
                            case 217: // RGB dimmer
                                TTRGBDimmerBase newRgbDimmer = (TTRGBDimmerBase)(TTRGBDimmer)((TTDevice)WorkspaceContext.Current.DoipTableManager.DoipTable.rgbDimmers[key]).CreateCopy(nr);
                                WorkspaceContext.Current.DoipTableManager.DoipTable.rgbDimmers.Add(newRgbDimmer.GetHashCode(), newRgbDimmer);
                                break;
                            case 9: //timed local mood
                                WorkspaceContext.Current.DoipTableManager.DoipTable.timedlmoods.Add(nr, (TTLocalMood)((TTDevice)WorkspaceContext.Current.DoipTableManager.DoipTable.timedlmoods[key]).CreateCopy(nr));
                                break;
                            case 118: //step
                                WorkspaceContext.Current.DoipTableManager.DoipTable.stepfuncties.Add(nr, (TTLocalMood)((TTDevice)WorkspaceContext.Current.DoipTableManager.DoipTable.stepfuncties[key]).CreateCopy(nr));
                                break;
                            case 7: //fanfunctie
                                WorkspaceContext.Current.DoipTableManager.DoipTable.fanfncs.Add(nr, (TTFanFnc)((TTDevice)WorkspaceContext.Current.DoipTableManager.DoipTable.fanfncs[key]).CreateCopy(nr));
                                break;
                            case 22: // Fan Coil
                                WorkspaceContext.Current.DoipTableManager.DoipTable.fanCoilFunctions.Add(nr,
                                    (TTFanCoil)((TTDevice)WorkspaceContext.Current.DoipTableManager.DoipTable.fanCoilFunctions[key]).CreateCopy(nr));
                                break;
                            case 19: // ventilation
                                WorkspaceContext.Current.DoipTableManager.DoipTable.ventfncs.Add(nr,
                                    (TTVentilation)((TTDevice)WorkspaceContext.Current.DoipTableManager.DoipTable.ventfncs[key]).CreateCopy(nr));
                                break;
                            case 4://ifelsefnc
                                WorkspaceContext.Current.DoipTableManager.DoipTable.ifelsefncs.Add(nr,
                                    (TTIfElseFnc)((TTDevice)WorkspaceContext.Current.DoipTableManager.DoipTable.ifelsefncs[key]).CreateCopy(nr));
                                break;
                            case 6:
                                be.cyladex.nbtfile.doip.motors.TTMotorFnc newMotorfnc = (be.cyladex.nbtfile.doip.motors.TTMotorFnc)((TTDevice)WorkspaceContext.Current.DoipTableManager.DoipTable.motorfncs[key]).CreateCopy(nr);
                                // Motor functions are stored under the copy's hash code, like TC
                                // and RGB dimmers; the other function lists use nr as key.
                                WorkspaceContext.Current.DoipTableManager.DoipTable.motorfncs.Add(newMotorfnc.GetHashCode(), newMotorfnc);
                                break;
                            case 12:
                                WorkspaceContext.Current.DoipTableManager.DoipTable.motionDetectors.Add(nr, (TTMotionDetector)((TTDevice)WorkspaceContext.Current.DoipTableManager.DoipTable.motionDetectors[key]).CreateCopy(nr));
                                break;
                            case 5:// Schuif
                                WorkspaceContext.Current.DoipTableManager.DoipTable.timedfncs.Add(nr, (TTTimedFnc)((TTDevice)WorkspaceContext.Current.DoipTableManager.DoipTable.timedfncs[key]).CreateCopy(nr));
                                break;
                            case 3:// procesfnc
                                WorkspaceContext.Current.DoipTableManager.DoipTable.procesfncs.Add(nr, (TTProcesFnc)((TTDevice)WorkspaceContext.Current.DoipTableManager.DoipTable.procesfncs[key]).CreateCopy(nr));
                                break;
                            case 23:// calculation
                                WorkspaceContext.Current.DoipTableManager.DoipTable.calculations.Add(nr, (TTCalculation)((TTDevice)WorkspaceContext.Current.DoipTableManager.DoipTable.calculations[key]).CreateCopy(nr));
                                break;
                            case 11:// Transmitter
                                WorkspaceContext.Current.DoipTableManager.DoipTable.transfncs.Add(nr, (TTTransFnc)((TTDevice)WorkspaceContext.Current.DoipTableManager.DoipTable.transfncs[key]).CreateCopy(nr));
                                break;
                            case 15:// flag
                                WorkspaceContext.Current.DoipTableManager.DoipTable.flags.Add(nr, (TTFlag)((TTDevice)WorkspaceContext.Current.DoipTableManager.DoipTable.flags[key]).CreateCopy(nr));
                                break;
                            case 54:
                                WorkspaceContext.Current.DoipTableManager.DoipTable.messages.Add(nr, (TTMessage)((TTDevice)WorkspaceContext.Current.DoipTableManager.DoipTable.messages[key]).CreateCopy(nr));
                                break;
                            case 10:// General Mood
                                WorkspaceContext.Current.DoipTableManager.DoipTable.generalmoods.Add(nr, (TTGeneralMood)((TTDevice)WorkspaceContext.Current.DoipTableManager.DoipTable.generalmoods[key]).CreateCopy(nr));
                                break;
                            case 60: //General Condition
                                WorkspaceContext.Current.DoipTableManager.DoipTable.conditions.Add(nr, (TTCondition)((TTDevice)WorkspaceContext.Current.DoipTableManager.DoipTable.conditions[key]).CreateCopy(nr));
                                break;
                        }
                        // Refills the grid and selects the row whose key equals nr.
                        FillDataGrid(nr);
                    }
                    else
                    {
                        MessageBox.Show(Rsm.GetString("msbText3"), "CYLADEX " + RsmPro.GetString("Domotic_System"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    break;
                case 205:
                    break;
            }
            // Runs on every path, including a copy refused for lack of room.
            FrmMain.SetSaved(false);
            this.ResumeLayout();
        }

        /// <summary>
        /// Deletes the selected entry after confirmation where the screen asks for one, then marks
        /// the workspace unsaved and refills the grid.
        /// </summary>
        private void btnDelete_Click(object sender, System.EventArgs e)
        {
            if (dtgList.SelectedCells.Count == 0) return;

            // The name cell is cell 1 in the two-column layout; when column 1 is named otherwise,
            // the four-column layout applies and the name cell is cell 3.
            DataGridViewCell aCell = dtgList.SelectedCells[1];
            if (dtgList.Columns[1].Name != "name")
                aCell = dtgList.SelectedCells[3];
            int key = ((CmbObject)aCell.Value).Index;

            switch (mIndex)
            {
                case 203:// Input Interface
                    if (CheckInterfaceDelete(WorkspaceContext.Current.DoipTableManager.DoipTable.InputInterfaces[key]))
                    {
                        WorkspaceContext.Current.DoipTableManager.DoipTable.DeleteIInterface(key);
                        FrmMain.SetSaved(false);
                        FillDataGrid();
                    }
                    break;
                case 204:// Output Interface
                    if (CheckInterfaceDelete(WorkspaceContext.Current.DoipTableManager.DoipTable.ointerfaces[key]))
                    {
                        // Output interfaces first drop the ventilation and fan-coil functions tied
                        // to their fans, then the interface itself goes.
                        DeleteCeilingFanFunctions(WorkspaceContext.Current.DoipTableManager.DoipTable.ointerfaces[key]);
                        DeleteFanCoilFunctions(WorkspaceContext.Current.DoipTableManager.DoipTable.ointerfaces[key]);
                        WorkspaceContext.Current.DoipTableManager.DoipTable.DeleteOInterface(key);
                        FrmMain.SetSaved(false);
                        FillDataGrid();
                    }
                    break;
                case 206:
                    int kind = ((CmbObject)this.cmbList.SelectedItem).Index;
                    // A local mood first drops its dimmable group; the grid is refilled only when
                    // DeleteFunction reports the function deleted.
                    if (kind == 8)
                        WorkspaceContext.Current.DoipTableManager.DoipTable.DeleteDimmableGroup(key);

                    if (WorkspaceContext.Current.DoipTableManager.DoipTable.DeleteFunction(kind, key))
                    {
                        FrmMain.SetSaved(false);
                        FillDataGrid();
                    }
                    break;
                case 218:// IPCamera
                    if (MessageBox.Show(Rsm.GetString("DELETE") + " " + (WorkspaceContext.Current.DoipTableManager.DoipTable.videoDoorPhones[key]).Name, "CYLADEX " + RsmPro.GetString("Domotic_System"),
                        MessageBoxButtons.OKCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1) == DialogResult.OK)
                    {
                        WorkspaceContext.Current.DoipTableManager.DoipTable.videoDoorPhones.Remove(key);
                        FrmMain.SetSaved(false);
                        FillDataGrid();
                    }
                    break;
                case 101:
                    if (MessageBox.Show(Rsm.GetString("DELETE") + " " + WorkspaceContext.Current.DoipTableManager.DoipTable.rooms[key].Name, "CYLADEX " + RsmPro.GetString("Domotic_System"),
                        MessageBoxButtons.OKCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1) == DialogResult.OK)
                    {
                        WorkspaceContext.Current.DoipTableManager.DoipTable.rooms.Remove(key);
                        FrmMain.SetSaved(false);
                        FillDataGrid();
                    }
                    break;
                // Other screens delete nothing and only mark the workspace unsaved and refill the
                // grid.
                default:
                    FrmMain.SetSaved(false);
                    FillDataGrid();
                    break;
            }
        }

        /// <summary>
        /// Asks for confirmation with OK/Cancel and returns true only for OK. Kinds for which
        /// IsMultipleType is true get an extra line saying related items go too.
        /// </summary>
        private bool CheckInterfaceDelete(be.cyladex.nbtfile.doip.Interface interf)
        {
            String VraagExtra = "?";
            if (IsMultipleType(interf.GetKind()))
                VraagExtra = VraagExtra + " \n" + Rsm.GetString("DELETE_RELATED");

            if (TTMessageBox.Show(Rsm.GetString("DELETE") + " " + ((NbtObject)interf).Name + VraagExtra, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1) == DialogResult.OK)
                return true;
            return false;
        }

        /// <summary>
        /// For output interfaces of kind 203 only, removes the ventilation functions whose keys
        /// equal the interface's fan keys; keys not present are skipped.
        /// </summary>
        private void DeleteCeilingFanFunctions(be.cyladex.nbtfile.doip.OutputInterface mOInterface)
        {
            if ((int)(mOInterface.Kind) != 203)
                return;
            foreach (KeyValuePair<int, TTMultiSpeedFanBase> item in mOInterface.mFans)
            {
                if (WorkspaceContext.Current.DoipTableManager.DoipTable.ventfncs.ContainsKey(item.Key))
                    WorkspaceContext.Current.DoipTableManager.DoipTable.ventfncs.Remove(item.Key);
            }
        }

        /// <summary>
        /// For output interfaces of kind 205 only, removes the fan-coil functions keyed by the
        /// interface's fan keys.
        /// </summary>
        private void DeleteFanCoilFunctions(be.cyladex.nbtfile.doip.OutputInterface mOInterface)
        {
            if ((int)(mOInterface.Kind) != 205)
                return;
            foreach (KeyValuePair<int, TTMultiSpeedFanBase> item in mOInterface.mFans)
            {
                WorkspaceContext.Current.DoipTableManager.DoipTable.fanCoilFunctions.Remove(item.Key);
            }
        }

        /// <summary>
        /// Has no body: the button's DialogResult is Cancel and it is the form's CancelButton, so a
        /// click closes the dialog.
        /// </summary>
        private void btnOK_Click(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Opens the editor for the row at rowindex, using the row key to find the entry, then
        /// selects that row again and scrolls it into view.
        /// </summary>
        private void StartEdit(int rowindex)
        {
            int selectedKey = ((CmbObject)dtgList.Rows[rowindex].Cells["name"].Value).Index;
            int key;
            CentralUnit aCentrale = FrmMain.ActiveCentrale;
            switch (mIndex)
            {
                case 203://input
                    // Input list keys are decoded. For example 1603 gives interface 100 and input
                    // 3, and the interface editor opens on that input.
                    if (((CmbObject)cmbList.SelectedItem).Index == 214)
                    {
                        int control = selectedKey % 16;
                        selectedKey = (selectedKey - control) / 16;
                        key = WorkspaceContext.Current.DoipTableManager.DoipTable.InputInterfaces[selectedKey].GetKind();
                        FormInputDef frm = new FormInputDef(key, selectedKey, this, aCentrale);
                        frm.SetActiveInput(control, DefForm.INPUT_DEF);
                        frm.ShowDialog();
                    }
                    else if (((CmbObject)cmbList.SelectedItem).Index == 213)
                    {
                        // Sensor zones are found by scanning interfaces of list group 2 for the
                        // zone key; an editor opens for each match.
                        TTSortedList<int, InputInterface> inputs = WorkspaceContext.Current.DoipTableManager.DoipTable.InputInterfaces;
                        for (int i = 0; i < inputs.Count; i++)
                        {
                            List<int> In42 = ProsoftClass.GetListGroup(inputs.Values[i].GetKind());
                            if (In42.Contains(2))
                            {
                                for (int j = 0; j < inputs.Values[i].Sensors.Count; j++)
                                {
                                    if (inputs.Values[i].Sensors.Keys[j] == selectedKey)
                                    {
                                        FormInputDef frm = new FormInputDef(inputs.Values[i].GetKind(), inputs.Keys[i], this, aCentrale);
                                        frm.SetActiveInput(inputs.Values[i].Sensors.Values[j], DefForm.SENSOR_DEF);
                                        frm.ShowDialog();
                                    }
                                }
                            }
                        }
                    }
                    else if (((CmbObject)cmbList.SelectedItem).Index == 212)
                    {
                        // Audio zones are found the same way among interfaces of list group 4.
                        TTSortedList<int, InputInterface> inputs = WorkspaceContext.Current.DoipTableManager.DoipTable.InputInterfaces;
                        for (int i = 0; i < inputs.Count; i++)
                        {
                            List<int> In42 = ProsoftClass.GetListGroup(inputs.Values[i].GetKind());
                            if (In42.Contains(4))
                            {
                                for (int j = 0; j < inputs.Values[i].mAudZones.Count; j++)
                                {
                                    if (inputs.Values[i].mAudZones.Keys[j] == selectedKey)
                                    {
                                        FormInputDef frm = new FormInputDef(inputs.Values[i].GetKind(), inputs.Keys[i], this, aCentrale);
                                        frm.SetActiveInput(inputs.Values[i].mAudZones.Values[j], DefForm.AUDIO_DEF);
                                        frm.ShowDialog();
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // Input interface list: the row key is the interface's address key.
                        key = WorkspaceContext.Current.DoipTableManager.DoipTable.InputInterfaces[selectedKey].GetKind();
                        FormInputDef frm = new FormInputDef(key, selectedKey, this, aCentrale);
                        frm.ShowDialog();
                    }
                    break;
                case 204://Output Interface
                    int Start = 0;
                    int option = ((CmbObject)cmbList.SelectedItem).Index;
                    OutputInterface oInter = null;
                    int busaddress = 0;

                    // Relay, dimmer and motor rows hold global numbers, which are mapped back to
                    // the owning interface's bus address; interface rows hold the address key
                    // itself.
                    switch (option)
                    {
                        case 208://Relays
                            busaddress = WorkspaceContext.Current.DoipTableManager.DoipTable.GetBusaddrFromRelais(selectedKey, (int)aCentrale.Nr).GetHashCode();
                            oInter = WorkspaceContext.Current.DoipTableManager.DoipTable.ointerfaces[busaddress];
                            Start = selectedKey - oInter.mRelStart;
                            break;
                        case 209://Dimmer
                            busaddress = WorkspaceContext.Current.DoipTableManager.DoipTable.GetBusaddrFromDimmer(selectedKey, (int)aCentrale.Nr).GetHashCode();
                            oInter = WorkspaceContext.Current.DoipTableManager.DoipTable.ointerfaces[busaddress];
                            Start = selectedKey - oInter.mDimStart;
                            break;
                        case 210://Motor
                            busaddress = WorkspaceContext.Current.DoipTableManager.DoipTable.GetBusaddrFromMotor(selectedKey, (int)aCentrale.Nr).GetHashCode();
                            oInter = WorkspaceContext.Current.DoipTableManager.DoipTable.ointerfaces[busaddress];
                            Start = selectedKey - oInter.mMotStart;
                            break;
                        case 219://ceilingfan
                        case 222:// Fan coil
                            // The list codes stand for the ventilation (19) and fan-coil (22) functions.
                            Functions aFunctionType = option == 219 ? Functions.Ventilation : Functions.FanTemperaturController;
                            busaddress = WorkspaceContext.Current.DoipTableManager.DoipTable.GetBusAddressFromMultiSpeedFan(selectedKey, aFunctionType).GetHashCode();
                            oInter = WorkspaceContext.Current.DoipTableManager.DoipTable.ointerfaces[busaddress];
                            Start = oInter.mFans.IndexOfKey(selectedKey);
                            break;
                        default: //Interfaces
                            busaddress = selectedKey;
                            oInter = WorkspaceContext.Current.DoipTableManager.DoipTable.ointerfaces[busaddress];
                            Start = 0;
                            break;
                    }

                    // Opens the output interface editor for that interface's kind and address.
                    FormOutputDef frm2 = new FormOutputDef(oInter.GetKind(), busaddress, this, aCentrale);
                    frm2.ShowDialog();
                    break;
                case 206:
                    try
                    {
                        // FirstOrDefault gives a pair with a null Value when no function has this
                        // key, and the handler then returns without an editor.
                        KeyValuePair<int, TTDevice> function = WorkspaceContext.Current.DoipTableManager.DoipTable.GetFunctionList((byte)((CmbObject)cmbList.SelectedItem).Index).FirstOrDefault(x => x.Key == selectedKey);

                        if (function.Value == null)
                            return;

                        // The editor is chosen from the function's own code, load and central
                        // unit.
                        FunctionSelectorButtonHandler.Handle_Edit_Press(WorkspaceContext.Current.DoipTableManager.DoipTable, this, (int)function.Value.Fnc, (int)function.Value.Load, (int)function.Value.Centrale);
                    }
                    catch (NotSupportedException ex)
                    {
                        MessageBox.Show("Error, function not supported");
                    }

                    break;
                case 218:// IPCamera
                    FormIPCamera frm3 = new FormIPCamera(this, (short)selectedKey);
                    frm3.ShowDialog();
                    break;
                case 101:
                    FormRoom aFormRoom = new FormRoom(this, FrmMain.GlbVar, Rsm, RsmPS, selectedKey);
                    aFormRoom.ShowDialog();
                    break;
                case 205:
                    break;
            }

            // The row at rowindex is selected again after the dialog closes, with the same scroll
            // rule as FillDataGrid(int).
            for (int i = 0; i < dtgList.Rows.Count; i++)
            {
                dtgList.Rows[i].Selected = false;
                if (i == rowindex)
                {
                    // Mono selects only the cell, not its row, when a cell is selected.
                    dtgList.CurrentCell = dtgList.Rows[i].Cells[0];
                    dtgList.Rows[i].Selected = true;
                    if (i > 10)
                        dtgList.FirstDisplayedScrollingRowIndex = (i - 5);
                    else
                        dtgList.FirstDisplayedScrollingRowIndex = 0;
                    return;
                }
            }
        }

        /// <summary>
        /// Interface kinds whose deletion prompt mentions related items. It includes the kinds
        /// btnCopie_Click copies as groups of addresses.
        /// </summary>
        public bool IsMultipleType(int type)
        {
            switch (type)
            {
                case 22:
                case 27:
                case 30:
                case 31:
                case 38:
                case 39:
                case 40:
                case 41:
                case 42:
                case 43:
                case 44:
                case 249:
                case 250:
                case 253:
                    return true;
            }
            return false;
        }

        #endregion

        /// <summary>
        /// Shows four columns (number, room or icon, icon or room, name) or two (number, name) and
        /// names them so that later lookups by "room", "icon" and "name" find the right column.
        /// Room and icon swap places when sort order 2 is active, as SortDataGrid fills them.
        /// </summary>
        private void SetupDataGrid(int aantal)
        {
            if (aantal == 4)
            {
                this.Column3.Visible = true;
                this.Column4.Visible = true;
                if (ClsGlb.sortorder == 2)
                {
                    this.Column2.Name = "icon";
                    this.Column3.Name = "room";
                    this.Column2.HeaderText = Rsm.GetString("Icon");
                    this.Column3.HeaderText = Rsm.GetString("Room");
                }
                else
                {
                    this.Column2.Name = "room";
                    this.Column3.Name = "icon";
                    this.Column2.HeaderText = Rsm.GetString("Room");
                    this.Column3.HeaderText = Rsm.GetString("Icon");
                }
                this.Column4.Name = "name";
                this.Column4.HeaderText = Rsm.GetString("Name");
                this.Column2.FillWeight = 20;
                this.Column4.FillWeight = 40;

            }
            else
            {
                this.Column3.Visible = false;
                this.Column4.Visible = false;
                this.Column2.Visible = true;
                this.Column2.Name = "name";
                this.Column2.HeaderText = Rsm.GetString("Name");
                // In the two-column layout the name takes weight 80 against the number's 20.
                this.Column2.FillWeight = 80;
            }
            this.Column1.HeaderText = Rsm.GetString("Number");
        }

        /// <summary>
        /// Builds two-column rows for a keyed table of named objects. Blank names are skipped, and
        /// only objects with no unit (mCentrale at or below 0) or on the active unit are listed.
        /// aCounter counts every entry, skipped ones too, and is passed to CmbObjectIdT with the
        /// object, which also becomes the row's data object.
        /// </summary>
        private List<SortItem> FillDataGridRows<V>(IDictionary<int, V> OList, string shortname, bool ShowCentrale) where V : NBTTABLE.TTObject
        {
            List<SortItem> sortlist = new List<SortItem>();

            int aCentrale = FrmMain.ActiveCentrale.Nr;
            int aCounter = 0;

            foreach (KeyValuePair<int, V> gen in OList)
            {
                if (!gen.Value.Name.Trim().Equals(""))
                    if (gen.Value.mCentrale <= 0 || gen.Value.mCentrale == aCentrale)
                    {
                        string Num = "";
                        if (ShowCentrale)
                            Num = CentralUnit.GetCentralUnitName(aCentrale) + " ";
                        // For example key 7 gives "07"; with the unit name in front, padding
                        // changes nothing.
                        Num = Num + gen.Key;
                        Num = Num.PadLeft(2, '0');
                        SortItem aItem = new SortItem(shortname + " " + Num, new CmbObjectIdT<int, V>(gen.Key, gen.Value.Name, aCounter, gen.Value)) { mDataObject = gen.Value };
                        sortlist.Add(aItem);
                    }
                aCounter++;
            }
            return sortlist;
        }

        /// <summary>
        /// Device lists default to the active unit only.
        /// </summary>
        private List<SortItem> FillDataGridRows<V>(TTDeviceList<int, V> OList, string shortname, bool ShowCentrale) where V : TTDevice
        {
            return FillDataGridRows<V>(OList, shortname, ShowCentrale, false);
        }

        /// <summary>
        /// Devices with a unit number above 0 on another unit are left out unless
        /// ShowAllCentralUnits is true. Single-room devices get room and icon columns, and the rest
        /// only number and name.
        /// </summary>
        private List<SortItem> FillDataGridRows<V>(TTDeviceList<int, V> OList, string shortname, bool ShowCentrale, bool ShowAllCentralUnits) where V : TTDevice
        {
            List<SortItem> sortlist = new List<SortItem>();

            int aCentrale = FrmMain.ActiveCentrale.Nr;

            for (int i = 0; i < OList.Count; i++)
            {
                if ((!ShowAllCentralUnits) && (OList.Values[i].Centrale > 0) && (OList.Values[i].Centrale != aCentrale))
                    continue;

                if (OList.Values[i].IsSingleRoomDevice())
                    AddDeviceToSortList(sortlist, OList.Values[i] as TTScreenDevice, OList.Keys[i], ShowCentrale, shortname, OList.Values[i]);
                else
                    AddDeviceToSortList(sortlist, OList.Values[i], OList.Keys[i], ShowCentrale, shortname);
            }
            return sortlist;
        }

        /// <summary>
        /// Four-cell row for a screen device. The unit name is that of the device's own central
        /// unit, and the number is the key's low 16 bits: key 0x10003 gives "03".
        /// </summary>
        private void AddDeviceToSortList<V>(List<SortItem> sortlist, TTScreenDevice dev, int key, bool ShowCentrale, string shortname, V dataOpbject) where V : TTDevice
        {
            string Num = "";
            if (ShowCentrale)
                Num = CentralUnit.GetCentralUnitName((int)dev.Centrale) + " ";
            Num = Num + (key & 0xFFFF);
            Num = Num.PadLeft(2, '0');
            Num = shortname + " " + Num;

            int room = dev.Room;
            // A room missing from the table is written back to the device as 0, so listing a
            // device changes its room.
            if (!WorkspaceContext.Current.DoipTableManager.DoipTable.rooms.ContainsKey(room))
            {
                dev.Room = 0;
                room = 0;
            }

            CmbObject roomname = new CmbObject(dev.Room, WorkspaceContext.Current.DoipTableManager.DoipTable.GetRoomName(dev.Room));
            CmbObject iconname = new CmbObject(dev.Icon, WorkspaceContext.Current.DoipTableManager.DoipTable.GetIconName(dev.Icon));
            CmbObject name = new CmbObject(key, dev.Name);
            sortlist.Add(new SortItem(Num, roomname, iconname, name));
        }

        /// <summary>
        /// Two-cell row: the unit name is the active unit's, and the number is the whole key.
        /// </summary>
        private void AddDeviceToSortList(List<SortItem> sortlist, TTDevice dev, int key, bool ShowCentrale, string shortname)
        {
            string Num = "";
            if (ShowCentrale)
                Num = CentralUnit.GetCentralUnitName((int)FrmMain.ActiveCentrale.Nr) + " ";
            Num = Num + key;
            Num = Num.PadLeft(2, '0');
            CmbObject name = new CmbObject(key, dev.Name);
            sortlist.Add(new SortItem(shortname + " " + Num, name));
        }

        /// <summary>
        /// Unsubscribes from the port's reports, saves the global settings (including the sort
        /// order), and refreshes the main form's list when HList is set. A failed unsubscription is
        /// ignored; a failed settings write is shown.
        /// </summary>
        private void FormList_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                if (mPort != null)
                    if (mPort.HasExtReportListener(this))
                    {
                        mPort.ExtReport -= mPort_ExtReport;
                    }
            }
            catch (Exception ex)
            {
            }

            try
            {
                ClsGlb.WriteSettings();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "ERROR Writing Settings");
            }

            if (FrmMain.HList)
                FrmMain.FillHList();
        }

        private void dtgList_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            // The row is taken before the grid moves the selection on Enter.
            if (e.KeyCode == Keys.Enter)
                mEnterRow = dtgList.SelectedRows.Count > 0 ? dtgList.SelectedRows[0].Index : -1;
        }

        private void dtgList_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            Char temp = e.KeyChar;
            // 13 is Enter. mEnterRow is reset before editing so a later Enter without a captured
            // row does nothing.
            if (temp == 13 && mEnterRow >= 0)
            {
                int index = mEnterRow;
                mEnterRow = -1;
                StartEdit(index);
            }
        }

        private void dtgList_ColumnHeaderMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {

        }

        /// <summary>
        /// A header click sorts by that column and stores the choice in ClsGlb.sortorder.
        /// </summary>
        private void dtgList_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            UpdateSortOrder(e.ColumnIndex);
        }

        /// <summary>
        /// Maps the clicked column's name to a sort order (3 name, 2 icon, 1 room, anything else 0
        /// number), sorts with it and marks that column with the glyph. The order is global, so
        /// other lists reuse it and FormList_FormClosing saves it.
        /// </summary>
        private void UpdateSortOrder(int columnIndex)
        {
            switch (dtgList.Columns[columnIndex].Name)
            {
                case "name":
                    ClsGlb.sortorder = 3;
                    break;
                case "icon":
                    ClsGlb.sortorder = 2;
                    break;
                case "room":
                    ClsGlb.sortorder = 1;
                    break;
                default:
                    ClsGlb.sortorder = 0;
                    break;
            }
            int option = 0;
            try
            {
                option = ((CmbObject)cmbList.SelectedItem).Index;
            }
            catch (Exception)
            {
            }
            // Writes a start and an end mark to the console, at minute resolution.
            Console.WriteLine("SortStart " + DateTime.Now.ToShortTimeString());
            dtgList.Sort(new RowComparer(dtgList.Columns[2].Visible, option, FrmMain));
            Console.WriteLine("SortStart " + DateTime.Now.ToShortTimeString());
            for (int i = 0; i < dtgList.Columns.Count; i++)
                if (i == columnIndex)
                    dtgList.Columns[i].HeaderCell.SortGlyphDirection = SortOrder.Descending;
                else
                    dtgList.Columns[i].HeaderCell.SortGlyphDirection = SortOrder.None;
        }

        /// <summary>
        /// KeyPreview is on, so the form sees these keys before the grid. Alt+S moves the sort to
        /// the next visible column after the one with the glyph and wraps to 0: in the two-column
        /// layout the next after 1 is hidden column 2, so the sort returns to 0.
        /// </summary>
        private void FormList_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.S && e.Alt)
            {
                int colindex = 0;
                foreach (DataGridViewColumn col in dtgList.Columns)
                {
                    if (col.HeaderCell.SortGlyphDirection == SortOrder.Descending)
                    {
                        colindex = col.Index + 1;
                        if (colindex >= dtgList.Columns.Count || !dtgList.Columns[colindex].Visible)
                            colindex = 0;
                        break;
                    }
                }
                UpdateSortOrder(colindex);
                e.Handled = true;
            }
            else if (e.KeyCode == Keys.Delete)
            {
                // The Delete key follows the Delete button's enabled state and calls its handler
                // with null arguments.
                if (btnDelete.Enabled)
                    btnDelete_Click(null, null);
            }
        }



        /// <summary>
        /// Worker-thread side of the live panel. Makes sure the port is known and listened to,
        /// switches the port's logging to the selected function, and asks for that function's
        /// state; the answer arrives as an ExtReport event. Codes it does not handle, and mFnc -1,
        /// hide the panel.
        /// </summary>
        public void UpdateTestOnline()
        {
            if (mPort == null)
            {
                Console.WriteLine("UpdateTestOnline, mPort was null");
                mLog = -1;
                try
                {
                    mPort = FrmMain.mConnector.GetConnectionForKey(FrmMain.ActiveCentrale.Nr).TdsPort;
                }
                catch (Exception e)
                {
                }
            }

            if (mPort != null)
            {
                // HasExtReportListener stops the handler from being added twice.
                if (!mPort.HasExtReportListener(this))
                {
                    mPort.ExtReport += mPort_ExtReport;
                }
            }


            if (mFnc == -1)
            {
                SetTestOnlineOptions(false, 0, 0);
            }
            else
            {
                // Central unit for the request: a general mood's own unit, the active unit for
                // relays, dimmers and inputs, and 0 for the other codes.
                int Centrale = 0;
                switch (mFnc)
                {
                    case 10: //GMD
                        TTGeneralMood aGMDmood = WorkspaceContext.Current.DoipTableManager.DoipTable.generalmoods[mLd];
                        Centrale = aGMDmood.Centrale;
                        break;
                    case 208://Output relay:
                    case 209://Output dimmer:
                    case 214:// Input list:
                        Centrale = FrmMain.ActiveCentrale.Nr;
                        break;
                }
                switch (mFnc)
                {
                    case 3://Process
                    case 8://local mood
                    case 9://timed local mood
                    case 10://general mood
                    case 15://Flag
                    case 54://Message
                    case 60://General condition
                    case 118://step
                    case 208://Output relay
                    case 209://Output Dimmer
                    case 214://Input list
                    case 217:// RGB Dimmer
                        // The list code is turned into the port's function code and the row key
                        // into a device number. For example list 214 with key 1603 becomes
                        // function 52 and number mInpStart + 3.
                        int log = GetOutputFnc(mFnc);
                        int level = mLd;
                        level = GetOutputLd(log, level);
                        if (mPort != null && mPort.ConnectionStatus == be.cyladex.communication.ConnectionStatus.Connected)
                        {
                            int ret = 0;
                            // Logging is turned on for the new function; when another one was on,
                            // it is turned off first. When the same function is already on,
                            // nothing is sent and ret stays 0.
                            if (mLog == -1)
                                ret = mPort.SendFunctionLog(log, 255);
                            else
                                if (mLog != log)
                            {
                                mPort.SendFunctionLog(mLog, 0);
                                ret = mPort.SendFunctionLog(log, 255);
                            }
                            if (ret == 0)
                                mLog = log;
                            else
                            {
                                SetTestOnlineOptions(false, 0, 0);
                                return;
                            }

                            // Asks for the current state; a return of -1 or -2 hides the panel.
                            ret = mPort.SendFunctionGet((byte)Centrale, (byte)log, level);
                            if (ret == -2 || ret == -1)
                                SetTestOnlineOptions(false, 0, 0);
                        }
                        else
                        {
                            try
                            {
                                this.grbTestOnline.Visible = false;
                            }
                            catch (Exception ex) { }
                        }
                        break;
                    default:
                        SetTestOnlineOptions(false, 0, 0);
                        break;
                }
            }
        }

        private delegate void UpdateTOHandler(bool visible, int fnc, int key);
        /// <summary>
        /// Shows or hides the live panel and sets which level controls appear for function fnc and
        /// entry key. From a worker thread it re-posts itself to the UI thread with BeginInvoke and
        /// returns at once.
        /// </summary>
        private void SetTestOnlineOptions(bool visible, int fnc, int key)
        {
            if (InvokeRequired)
            {
                UpdateTOHandler x = new UpdateTOHandler(SetTestOnlineOptions);
                this.BeginInvoke(x, new Object[] { visible, fnc, key });
            }
            else
            {
                if (mPort == null)
                {
                    try
                    {
                        mPort = FrmMain.mConnector.GetConnectionForKey(FrmMain.ActiveCentrale.Nr).TdsPort;
                    }
                    catch (Exception e)
                    {
                    }
                }
                if (mPort != null)
                {
                    if (!mPort.HasExtReportListener(this))
                    {
                        mPort.ExtReport += mPort_ExtReport;
                    }
                }
                // The panel stays hidden while no log is active, no port exists or the report
                // handler is not attached, whatever visible asks for.
                if ((mLog == -1) || (mPort == null) || (!mPort.HasExtReportListener(this)))
                {
                    this.grbTestOnline.Visible = false;
                }
                else
                {
                    this.grbTestOnline.Visible = visible;
                    switch (fnc)
                    {
                        // Inputs (52, 214) and conditions (60) hide the level chooser and its
                        // button, since only their state is shown.
                        case 52:// INPUT
                        case 60:
                        case 214:
                            dudLevel.Visible = false;
                            btnLevel.Visible = false;
                            break;
                        case 10:// GMD
                            dudLevel.Visible = true;
                            dudLevel.Enabled = false;
                            break;
                        // Local moods: the level chooser is enabled only for moods with mToggle
                        // set; otherwise it is disabled and reset to its first item.
                        case 8://LMD
                            if (dtgList.SelectedRows.Count > 0)
                            {
                                if (((TTLocalMood)WorkspaceContext.Current.DoipTableManager.DoipTable.localmoods[key]).mToggle)
                                {
                                    dudLevel.Enabled = true;
                                }
                                else
                                {
                                    dudLevel.Enabled = false;
                                    dudLevel.BackColor = SystemColors.Window;
                                    dudLevel.SelectedIndex = 0;
                                }
                            }
                            break;
                        default:
                            dudLevel.Visible = true;
                            dudLevel.Enabled = true;
                            btnLevel.Visible = true;
                            break;
                    }
                }
                dudLevel.BackColor = SystemColors.Window;
            }
        }

        /// <summary>
        /// Turns a row key into the device number used on the port. Relay and dimmer keys are
        /// already global numbers, input list keys are decoded to mInpStart + position, and motor
        /// function keys are cut to their low 16 bits except on the motor list: 0x10005 gives 5.
        /// </summary>
        private int GetOutputLd(int fnc, int ld)
        {
            int aKey = 0;
            if (fnc == 1 || fnc == 2) //Relays and dimmers
            {
                return ld;
            }
            else if (fnc == 52)//Input
            {
                aKey = ld % 16;
                int aInpKey = (ld - aKey) / 16;
                int aStart = WorkspaceContext.Current.DoipTableManager.DoipTable.InputInterfaces[aInpKey].mInpStart;
                return aStart + aKey;
            }
            else if (fnc == 6)//Motor
            {
                if (this.mKind == 210)
                {
                    return ld;
                }
                else //timed local moods
                {
                    return ld & 65535;
                }
            }
            else return ld;
        }

        /// <summary>
        /// Maps a list code to the port's function code: 208 to 1, 209 to 2, 210 to 6, 214 to 52;
        /// other codes are the same on both sides.
        /// </summary>
        private int GetOutputFnc(int listfnc)
        {
            switch (listfnc)
            {
                case 208:// Relay list
                    return 1;
                case 209://Dimmer list
                    return 2;
                case 210://Motor function / timed local mood
                    return 6;
                case 214://Input list
                    return 52;
            }
            return listfnc;
        }

        /// <summary>
        /// Reverse of GetOutputFnc for incoming reports. Code 6 maps to list 210 only while the
        /// motor list is shown.
        /// </summary>
        private int GetListFnc(int outpfnc)
        {
            switch (outpfnc)
            {
                case 1://relay
                    return 208;
                case 2://dimmer
                    return 209;
                case 6://Motor/timed local mood
                    if (mKind == 210)
                        return 210;
                    return outpfnc;
                case 52://Input list
                    return 214;
            }
            return outpfnc;
        }

        /// <summary>
        /// Exceptions from updating the form are swallowed here.
        /// </summary>
        private void mPort_ExtReport(int cen, int fnc, int ld, byte err, Byte[] data)
        {
            try
            {
                UpdateGUI(cen, fnc, ld, err, data);
            }
            catch (Exception e)
            {
            }
        }

        /// <summary>
        /// Shows a report from the port when it concerns the selected entry. It compares the
        /// report's function, number and unit with the selected list code and row key after both
        /// are converted; unit 0 matches any unit. For example a report with function 2 and number
        /// 12 matches the dimmer list (209) when dimmer 12 is selected.
        /// </summary>
        private void UpdateGUI(int cen, int fnc, int ld, byte err, Byte[] data)
        {
            if (InvokeRequired)
            {
                ExtReportEventHandler x = new ExtReportEventHandler(UpdateGUI);
                this.BeginInvoke(x, new Object[] { cen, fnc, ld, err, data });
            }
            else
            {
                int option, key;
                try
                {
                    option = ((CmbObject)cmbList.SelectedItem).Index;
                    // With no selected row, or no combo entry, option and key become -1, so no
                    // report matches.
                    key = ((CmbObject)dtgList.SelectedRows[0].Cells["name"].Value).Index;
                    key = GetOutputLd(fnc, key);
                }
                catch (Exception ex)
                {
                    option = -1;
                    key = -1;
                }

                fnc = GetListFnc(fnc);

                if ((fnc == option) && (ld == key) && (cen == FrmMain.ActiveCentrale.Nr || cen == 0))
                {
                    SetTestOnlineOptions(true, fnc, ld);
                    this.lblLevelVal.Text = GetTextVal(fnc, data);
                }

                // An empty value text means GetTextVal recognized no value, and the level controls
                // are hidden.
                if (lblLevelVal.Text.Equals(""))//Not supported
                {
                    dudLevel.Visible = false;
                    btnLevel.Visible = false;
                }
            }
        }

        /// <summary>
        /// Turns a report's data bytes into a display text. Dimmers: 0 OFF, 100 ON, else a
        /// percentage. Motors: byte 0 equal to 1 means up, byte 1 equal to 0 means stopped. Inputs:
        /// 1 Pressed, 2 or 9 Closed, else Open. Others: 0 OFF, 255 ON, any other value an empty
        /// text.
        /// </summary>
        private string GetTextVal(int fnc, Byte[] data)
        {
            string retval = "";
            int val = 0;
            switch (fnc)
            {
                case 209://dimmer
                    val = data[0];
                    if (val == 0)
                        retval = Rsm.GetString("OFF");
                    else if (val == 100)
                        retval = Rsm.GetString("ON");
                    else
                        retval = val + "%";
                    break;
                case 6:
                case 210://timedfnc
                    bool dirUp = false;
                    if (data[0] == 1)
                        dirUp = true;
                    val = data[1];
                    if (val == 0)
                    {
                        if (dirUp) retval = "Up-Stopped";
                        else retval = "Down-Stopped";
                    }
                    else
                    {
                        if (dirUp) retval = "Up-Running";
                        else retval = "Down-Running";
                    }
                    break;
                case 214://inputlist
                    val = data[0];
                    switch (val)
                    {
                        case 1:
                            retval = "Pressed";
                            break;
                        case 2:
                        case 9:
                            retval = "Closed";
                            break;
                        default:
                            retval = "Open";
                            break;
                    }
                    break;
                default:
                    val = data[0];
                    if (val == 0)
                        retval = Rsm.GetString("OFF");
                    else if (val == 255)
                        retval = Rsm.GetString("ON");
                    break;
            }
            return retval;
        }

        /// <summary>
        /// Fills the level chooser for the selected list, each item's Index being the byte
        /// btnLevel_Click sends. Dimmers get 100% down to 1% and then OFF (101 items); motors UP 1,
        /// DOWN 2, OFF 3; general moods only ON 255; others ON 255 and OFF 0. The first item is
        /// then selected.
        /// </summary>
        private void FilldudLevel()
        {
            // Mono's DomainUpDown keeps its old selection through Clear and then fails to select.
            dudLevel.SelectedIndex = -1;
            dudLevel.Items.Clear();
            switch (((CmbObject)cmbList.SelectedItem).Index)
            {
                case 209:
                    for (int i = 100; i > 0; i--)
                        dudLevel.Items.Add(new CmbObject(i, i + "%"));
                    dudLevel.Items.Add(new CmbObject(0, Rsm.GetString("OFF")));
                    break;
                case 6:
                case 210:
                    dudLevel.Items.Add(new CmbObject(1, "UP"));
                    dudLevel.Items.Add(new CmbObject(2, "DOWN"));
                    dudLevel.Items.Add(new CmbObject(3, Rsm.GetString("OFF")));
                    break;
                case 10://GMD
                    dudLevel.Items.Add(new CmbObject(255, Rsm.GetString("ON")));
                    break;
                default:
                    dudLevel.Items.Add(new CmbObject(255, Rsm.GetString("ON")));
                    dudLevel.Items.Add(new CmbObject(0, Rsm.GetString("OFF")));
                    break;
            }
            dudLevel.Text = "";
            dudLevel.SelectedIndex = 0;
        }

        /// <summary>
        /// Sends the chosen level to the selected entry. The unit follows the same rule as
        /// UpdateTestOnline, with motors added; function and number are converted for the port, and
        /// the level is sent as a single byte. For example "50%" on the dimmer list sends function
        /// 2 with data {50}.
        /// </summary>
        private void btnLevel_Click(object sender, EventArgs e)
        {
            if (dtgList.SelectedRows.Count == 0)
                return;
            int Centrale = 0;
            int key = ((CmbObject)dtgList.SelectedRows[0].Cells["name"].Value).Index;
            switch (mFnc)
            {
                case 6:
                case 208:
                case 209:
                case 210:
                case 214:
                    Centrale = FrmMain.ActiveCentrale.Nr;
                    break;
                case 10://GMD
                    TTGeneralMood aGMD = WorkspaceContext.Current.DoipTableManager.DoipTable.generalmoods[key];
                    Centrale = aGMD.Centrale;
                    break;
            }
            int fnc = GetOutputFnc(((CmbObject)cmbList.SelectedItem).Index);
            key = GetOutputLd(fnc, key);
            int level = ((CmbObject)dudLevel.SelectedItem).Index;

            if (mPort != null && mPort.ConnectionStatus == be.cyladex.communication.ConnectionStatus.Connected)
            {
                int ret = mPort.SendFunctionSet((byte)Centrale, (byte)fnc, key, new Byte[1] { (Byte)level });
            }
            else
            {
                // Without a connected port the panel is hidden and nothing is sent.
                grbTestOnline.Visible = false;
            }
        }

        /// <summary>
        /// The rows were added during construction, so the preselected row is selected here, once
        /// the form loads, and then cleared.
        /// </summary>
        private void FormList_Load(object sender, EventArgs e)
        {
            if (rowToSelect != null) rowToSelect.Selected = true;
            rowToSelect = null;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer's components container when called from Dispose(), not from
            // the finalizer.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormList));
            this.cmbList = new be.cyladex.nbtbase.usercontrols.TTLineSeparatedComboBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.btnDelete = new System.Windows.Forms.Button();
            this.btnCopie = new System.Windows.Forms.Button();
            this.btnEdit = new System.Windows.Forms.Button();
            this.btnNew = new System.Windows.Forms.Button();
            this.dtgList = new System.Windows.Forms.DataGridView();
            this.grbInterfaces = new System.Windows.Forms.GroupBox();
            this.lblType = new System.Windows.Forms.Label();
            this.grbTestOnline = new System.Windows.Forms.GroupBox();
            this.dudLevel = new System.Windows.Forms.DomainUpDown();
            this.lblLevelVal = new System.Windows.Forms.Label();
            this.lblLevel = new System.Windows.Forms.Label();
            this.btnLevel = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dtgList)).BeginInit();
            this.grbInterfaces.SuspendLayout();
            this.grbTestOnline.SuspendLayout();
            this.SuspendLayout();
            // 
            // cmbList
            // 
            this.cmbList.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.cmbList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbList.FormattingEnabled = true;
            resources.ApplyResources(this.cmbList, "cmbList");
            this.cmbList.Name = "cmbList";
            this.cmbList.SelectedItem = null;
            this.cmbList.SelectedKey = -1;
            this.cmbList.SelectedIndexChanged += new System.EventHandler(this.cmbList_SelectedIndexChanged);
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.Name = "btnOK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.btnDelete);
            this.groupBox1.Controls.Add(this.btnCopie);
            this.groupBox1.Controls.Add(this.btnEdit);
            this.groupBox1.Controls.Add(this.btnNew);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            this.groupBox1.UseCompatibleTextRendering = true;
            // 
            // btnDelete
            // 
            resources.ApplyResources(this.btnDelete, "btnDelete");
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // btnCopie
            // 
            resources.ApplyResources(this.btnCopie, "btnCopie");
            this.btnCopie.Name = "btnCopie";
            this.btnCopie.Click += new System.EventHandler(this.btnCopie_Click);
            // 
            // btnEdit
            // 
            resources.ApplyResources(this.btnEdit, "btnEdit");
            this.btnEdit.Name = "btnEdit";
            this.btnEdit.Click += new System.EventHandler(this.btnEdit_Click);
            // 
            // btnNew
            // 
            resources.ApplyResources(this.btnNew, "btnNew");
            this.btnNew.Name = "btnNew";
            this.btnNew.Click += new System.EventHandler(this.btnNew_Click);
            // 
            // dtgList
            // 
            this.dtgList.AllowUserToAddRows = false;
            this.dtgList.AllowUserToDeleteRows = false;
            this.dtgList.AllowUserToResizeRows = false;
            this.dtgList.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            this.dtgList.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dtgList.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnF2;
            resources.ApplyResources(this.dtgList, "dtgList");
            this.dtgList.MultiSelect = false;
            this.dtgList.Name = "dtgList";
            this.dtgList.ReadOnly = true;
            this.dtgList.RowHeadersVisible = false;
            this.dtgList.RowTemplate.Height = 22;
            this.dtgList.RowTemplate.ReadOnly = true;
            this.dtgList.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dtgList.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dtgList_CellDoubleClick);
            this.dtgList.SelectionChanged += new System.EventHandler(this.dtgList_SelectionChanged);
            this.dtgList.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.dtgList_KeyPress);
            // 
            // grbInterfaces
            // 
            this.grbInterfaces.Controls.Add(this.lblType);
            this.grbInterfaces.Controls.Add(this.dtgList);
            this.grbInterfaces.Controls.Add(this.cmbList);
            resources.ApplyResources(this.grbInterfaces, "grbInterfaces");
            this.grbInterfaces.Name = "grbInterfaces";
            this.grbInterfaces.TabStop = false;
            // 
            // lblType
            // 
            resources.ApplyResources(this.lblType, "lblType");
            this.lblType.Name = "lblType";
            // 
            // grbTestOnline
            // 
            this.grbTestOnline.Controls.Add(this.dudLevel);
            this.grbTestOnline.Controls.Add(this.lblLevelVal);
            this.grbTestOnline.Controls.Add(this.lblLevel);
            this.grbTestOnline.Controls.Add(this.btnLevel);
            resources.ApplyResources(this.grbTestOnline, "grbTestOnline");
            this.grbTestOnline.Name = "grbTestOnline";
            this.grbTestOnline.TabStop = false;
            // 
            // dudLevel
            // 
            resources.ApplyResources(this.dudLevel, "dudLevel");
            this.dudLevel.Name = "dudLevel";
            this.dudLevel.ReadOnly = true;
            // 
            // lblLevelVal
            // 
            resources.ApplyResources(this.lblLevelVal, "lblLevelVal");
            this.lblLevelVal.Name = "lblLevelVal";
            // 
            // lblLevel
            // 
            resources.ApplyResources(this.lblLevel, "lblLevel");
            this.lblLevel.Name = "lblLevel";
            // 
            // btnLevel
            // 
            resources.ApplyResources(this.btnLevel, "btnLevel");
            this.btnLevel.Name = "btnLevel";
            this.btnLevel.Click += new System.EventHandler(this.btnLevel_Click);
            // 
            // FormList
            // 
            this.AcceptButton = this.btnEdit;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnOK;
            this.Controls.Add(this.grbTestOnline);
            this.Controls.Add(this.grbInterfaces);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.btnOK);
            this.ForeColor = System.Drawing.SystemColors.ControlText;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormList";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormList_FormClosing);
            this.Load += new System.EventHandler(this.FormList_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormList_KeyDown);
            this.groupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dtgList)).EndInit();
            this.grbInterfaces.ResumeLayout(false);
            this.grbTestOnline.ResumeLayout(false);
            this.grbTestOnline.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
