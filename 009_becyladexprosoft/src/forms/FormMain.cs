/*
 * Declares the state of the main window form: its menu, tool strip, panel, tree and grid controls,
 * the resource managers, file and password bookkeeping, connection objects, and collections keyed
 * by bus or device address. The only logic is the ActiveFunctionType property. It stores the
 * selected function type and passes it, narrowed to a byte, to the DeviceUpdater held in
 * mDevUpdater, so the two values stay equal after any real change. The address-keyed collections
 * are SortedLists, so their entries stay in key order and each key can appear only once. Many
 * fields are public, so code outside this class can read or replace them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Reactive.Linq;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Serialization;
using be.cyladex.communication;
using be.cyladex.communication.Interfaces;
using be.cyladex.nbtfile.classes;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtbase.commtable;
using be.cyladex.nbtfile.conversion;
using be.cyladex.guitable.guiclasses;
using be.cyladex.guitable.guilibrary;
using be.cyladex.guitable.guitable;
using be.cyladex.guitable.guiutil;
using be.cyladex.logging;
using be.cyladex.nbtbase;
using be.cyladex.nbtbase.guiclasses;
using be.cyladex.nbtbase.MetaData;
using be.cyladex.nbtbase.usercontrols;
using be.cyladex.nbtfile;
using be.cyladex.nbtfile.converting;
using be.cyladex.nbtfile.devices;
using be.cyladex.nbtfile.doip;
using be.cyladex.nbtfile.screentables;
using be.cyladex.prosoft.avsoft;
using be.cyladex.prosoft.cardsoft;
using be.cyladex.prosoft.communication;
using be.cyladex.prosoft.connections;
using be.cyladex.prosoft.Enums;
using be.cyladex.prosoft.Exceptions;
using be.cyladex.prosoft.forms;
using be.cyladex.prosoft.forms.gui;
using be.cyladex.prosoft.gui;
using be.cyladex.prosoft.diagnostics;
using be.cyladex.prosoft.Localization;
using be.cyladex.prosoft.Models;
using be.cyladex.prosoft.Utils;
using be.cyladex.prosoft.timesoft;
using be.cyladex.prosoft.Classes.ToolstripBuilder;
using be.cyladex.prosoft.usercontrols;
using be.cyladex.prosoft.clouds;
using Resources = be.cyladex.prosoft.Properties.Resources;
using TextBox = System.Windows.Forms.TextBox;
using PopupControl;
using be.cyladex.nbtbase.Enums;
using be.cyladex.prosoft.runningoperations.CachedWindowsOperations;
using be.cyladex.prosoft.runningoperations.MultithreadedOperations;
using be.cyladex.prosoft.runningoperations.Operations;
using be.cyladex.prosoft.runningoperations.RunningProsoftOperations;
using be.cyladex.prosoft.forms.FormOptionsExpandable;
using be.cyladex.prosoft.ir;

namespace be.cyladex.prosoft.forms
{
	public partial class FormMain : Form, INotifyPropertyChanged
	{
	    #region Vars
	    private Tabel dTabel;
	    private TTRadioButton btnRelais;
	    private TTRadioButton btnDimmer;
	    private TTRadioButton btnMotor;
	    private TTRadioButton btnDigInp;
	    private TTRadioButton btnAnaInp;
	    private TTRadioButton btnOther;
	    private TTRadioButton btnInterfaces;
	    private TTRadioButton btnMonitor;
	    private TTRadioButton btnAudioZones;
	    private RadioButton btnSearchInterfaces;
	    private RadioButton btnStopSearch;
	    private ComboBox cmbBussen;
	    private ComboBox cmbInOuts;
	    private GroupBox grbSearch;
	    private SplitContainer spcDiagnosticsV;
	    private SplitContainer spcDiagnosticsH;
	    private ItemPanel pnlItems;
	    private Panel pnlInterfaces;
	    private Panel pnlLogs;
	    private Panel pnlLogBtns;
	    private Button btnClear;
	    private Button btnCopy;
	    private ListBox lsbLogs;
	    /// <summary>
	    /// Created together with the form, so it is non-null unless it is later set to null.
	    /// ActiveFunctionType writes the selected function into its CurrentFunction.
	    /// </summary>
	    private DeviceUpdater mDevUpdater = new DeviceUpdater();
	    /// <summary>
	    /// The field's type is the ITdsConnectionService interface, so any other implementation can
	    /// be assigned to it in place of the initial RS232Service.
	    /// </summary>
	    private ITdsConnectionService mPort = new RS232Service(false,true);
	    /// <summary>
	    /// Holds no form until one is assigned, so code that reads it must handle null.
	    /// </summary>
	    private FormUpgrade currentUpgradeForm;
	    /// <summary>
	    /// Entries are ordered by BusAdres through the default comparer. Add with a key that is
	    /// already present throws ArgumentException, while the indexer setter replaces that entry
	    /// instead.
	    /// </summary>
	    private SortedList<BusAdres,InterfaceStatus> mStatusList = new SortedList<BusAdres,InterfaceStatus>();
	    private Label lblDiagnostics;
        private Label lblBussen;
        private Label lblInOuts;
	    /// <summary>
	    /// A plain List, so unlike the sorted lists here it keeps insertion order and accepts the
	    /// same address more than once.
	    /// </summary>
	    private List<TTAdres> mToUpdate = new List<TTAdres>();
	    /// <summary>
	    /// This initial value is stored directly and doesn't pass through the setter, so
	    /// mDevUpdater.CurrentFunction keeps whatever DeviceUpdater starts with. It changes only
	    /// when the property is set to a value other than 1.
	    /// </summary>
	    private int _activeFunctionType = 1;
        private InterfaceTester mITester;
	    /// <summary>
	    /// A Thread instance can be started only once, and starting it again throws
	    /// ThreadStateException, so each new run needs a new Thread in this field.
	    /// </summary>
	    private Thread IntThread;
        private DataGridView dtgDiagnostics;

	    /// <summary>
	    /// The getter returns the backing field unchanged. The setter is the only shown place that
	    /// keeps mDevUpdater.CurrentFunction in step with the selection.
	    /// </summary>
	    private int ActiveFunctionType
	    {
            get { return _activeFunctionType; }
            set
            {
                // Returning early on an equal value skips the updater write. Setting 1 right after
                // construction therefore changes nothing anywhere.
                if (_activeFunctionType == value)
                    return;
                _activeFunctionType = value;
                // The int is cast to byte. In an unchecked context a value above 255 wraps, so 257
                // would reach the updater as 1 while _activeFunctionType still holds 257.
                if (mDevUpdater != null)
                    mDevUpdater.CurrentFunction = (byte)_activeFunctionType;
            }
	    }
        private Panel pnlCenter;
        private Panel pnlLeft;
        private Panel pnlRight;
        private Panel pnlTop;
        private Panel pnlBottom;
        private Panel pnlTopTop;
        private FormErrorDetail InterfaceStatusDetails;
	    /// <summary>
	    /// Both fields default to 0 until assigned, so a stored 0 can't be told apart from "never
	    /// set" by its value alone.
	    /// </summary>
	    private int SearchedBus;
        private int SearchedTypeIO;
	    private bool mGeneratingPreview;
        private BusAdres mLastPreviewAdr;
	    /// <summary>
	    /// Unlike mStatusList, this field has no initializer, so it is null until a list is
	    /// created, and any Add before then throws NullReferenceException.
	    /// </summary>
	    private SortedList<BusAdres, DataGridViewRow> mDtgvrList;
        /// <summary>
        /// Also null until assigned. Keys follow the default comparer for TTAdres, and each address
        /// can hold only one device.
        /// </summary>
        private SortedList<TTAdres,TTDiagDevice> filteredDiagDevices;

	    #endregion
        #region GuiVars


        private int xCor;
        private int yCor;
        private bool mIconChanging;
        private bool mRoomChanging;
        private int SelectedIcon;
        private int mLeftPage;
        private int mNumberPages;
        public int mSelectedPageNr;
        /// <summary>
        /// The array reference starts null, and its length is fixed once it is allocated.
        /// </summary>
        private GuiIcon[] imgDefaultIcons;
        /// <summary>
        /// String keys are ordered by the default comparer, which for strings is culture-sensitive,
        /// so the enumeration order can depend on the current culture. A null key throws
        /// ArgumentNullException.
        /// </summary>
        public SortedList<string, GuiIcon> mGuiIcons;
        private DuplicateGuiImageList mDuplicateGuiIcons;
        private GuiButton mActiveButton;
        /// <summary>
        /// Null until a list is assigned.
        /// </summary>
        private List<RadioButton> mPageButtons;
        /// <summary>
        /// Public, so outside code can swap these image lists, and anything holding image indexes
        /// into them must then match the new contents.
        /// </summary>
        public ImageList mImg64;
        public ImageList mImg32;
        private List<InAccessiblePanel> RechtHoeken;
        private bool mForcedJumpToFirstPage;

        /// <summary>
        /// Point and Size are value types, so before assignment they read as (0,0) and 0 by 0
        /// rather than null. mOriginalImage, a reference, does start null.
        /// </summary>
        private Point mClickPos;
        private Size mOriginalSize;
        private Image mOriginalImage;
        private Cursor mRotateCursor;
        private ScreenVisualiser mVisualiser;
        // Snap angle for rotation in radians
        private double ANGLE_SNAP = Math.PI / 12;
        // Rotation context
        private double rota2, rotb2, rotc2, rota, rotb;
        /// <summary>
        /// The ANGLE_SNAP field above is π/12 radians, which is 15 degrees, so a full turn has 24
        /// snap steps. These doubles all start at 0.0 until assigned.
        /// </summary>
        private double rotcos, rotm, rotwhalf, rothhalf, rotangle;

        private TTSensor mSensor;
        #endregion
        #region ClockVars

        /// <summary>
        /// An int that defaults to 0 until assigned.
        /// </summary>
        private int mViewMode;

        /// <summary>
        /// The array reference starts null, so any indexing before it is allocated throws
        /// NullReferenceException.
        /// </summary>
        private bool[] ShowTabel;
        private bool DrawingClockTree;
        private bool DrawingNode;
        /// <summary>
        /// Being nullable, this field can hold "no point" as null, which stays distinct from a real
        /// point at (0,0).
        /// </summary>
        private Point? mNewClockPoint;
        /// <summary>
        /// Pen holds a GDI+ resource and implements IDisposable.
        /// </summary>
        private Pen mClockPen;
        private OpenFileDialog DlgOpen;
	    /// <summary>
	    /// Keys are compared with CentraleConnection's Equals and GetHashCode. Reading a missing
	    /// key through the indexer throws KeyNotFoundException, and adding a duplicate throws
	    /// ArgumentException. The field is null until assigned.
	    /// </summary>
	    private Dictionary<CentraleConnection, StatusStripFactory> _centralUnitToolstripMapping;
        Dictionary<ConnectionStatus, string> _connectionStatusLabels = new Dictionary<ConnectionStatus, string> {
            {ConnectionStatus.NotConnected, "Disconnected"},
            {ConnectionStatus.Connected, "Connected"},
            {ConnectionStatus.RestoredConnected, "Restored"},
            {ConnectionStatus.Connecting, "Connecting"},
            {ConnectionStatus.Promiscuous, "Promiscuous"},
            {ConnectionStatus.Authenticating, "Authenticating"},
            {ConnectionStatus.AuthenticationError, "Authentication error"},
            {ConnectionStatus.Error, "Error"}
        };

        #endregion
        //locals

        private bool mResizeBusy;
        /// <summary>
        /// Typed as IList, so any list implementation, including a read-only one, can be stored
        /// here. The field starts null.
        /// </summary>
        private IList<FileVersionTypes> mLastVersionConflicts;
        #region Globals
        public ShortNames GlbVar;
        public ClsGlb Glb;
        /// <summary>
        /// Both are public strings that start null until a name is assigned.
        /// </summary>
        public string mFilename;
        public string mOldFileName;
        private string mPassWord;
        private string mOldPassWord;
        /// <summary>
        /// Each field is public and starts null. ResourceManager.GetString and GetObject return
        /// null for a name the resources don't contain, rather than throwing.
        /// </summary>
        public ResourceManager RsmPic;
        public ResourceManager RsmText;
        public ResourceManager RsmPro;
        public ResourceManager RsmGui;
        public ResourceManager RsmSsh;
        public ResourceManager RsmPS;
        public ResourceManager RmIR;
        public ResourceManager RsmList;
        #endregion
        /// <summary>
        /// Both flags start false until assigned.
        /// </summary>
        private bool mSaved;
        private bool mNew;
        public bool HList;
        private int mSystem;
        /// <summary>
        /// Null until allocated. It has the same element type as the day panel fields below, but no
        /// link between them is made here.
        /// </summary>
        private TIMESOFT_Day_Panel[] mDayPanels;
        /// <summary>
        /// Null until a list is assigned, and the list can hold the same int more than once.
        /// </summary>
        private List<int> SelectedClocks;
        private bool mMovingClock;
        private bool mInitTimeSoft;
        private bool mOldFile;
        private bool mHalfOldFile;
        private bool mReceivedFile;
        private bool mUpdateList;
        private bool mOverFlowError;
        /// <summary>
        /// A public flag, so code outside this class can set or clear it.
        /// </summary>
        public bool ReadingFiles;
        /// <summary>
        /// Public, so any code can replace the connector this form uses.
        /// </summary>
        public CentraleConnector mConnector;
        private CredentialChangingDialog mCcd;
        private bool mSaveAfterPwdEvent;
        private FormOption mOptionForm;
        /// <summary>
        /// A reference that starts null until a central unit is assigned.
        /// </summary>
        private CentralUnit _activeCentral;
        private int mSelectedClock;
        private int SelectedList;

        /// <summary>
        /// The int keys are kept in numeric order. Adding an existing key throws ArgumentException,
        /// while the indexer setter replaces that entry.
        /// </summary>
        public SortedList<int, GuiRoom> guirooms;
        
        private GuiDragButton FrmDrag;
        public FormCom mFrmSsh;
        public FormProduction mFrmProd;
        public RasteredImagePanel pnlGUI;
        /// <summary>
        /// Each of these Thread fields follows the same start-once rule as IntThread above.
        /// </summary>
        private Thread GuiThread;
        private Thread OLEDThread;
        SortedList<int, int[]> mZoekFuncties;
        private bool mSearchError;
        private string mMainNodeText;

        #region TREEVIEW
        //treeview list
        private TreeNode nodeNotUsed;
        private TreeNode nodeNoOutputs;
        private TreeNode nodeRoomNotUsed;
        #endregion

        /// <summary>
        /// A public flag that defaults to false until some code sets it.
        /// </summary>
        public bool ForceSaveOnTransmit;
        private bool diagnosticIsDisabled;

        /// <summary>
        /// The standard Windows Forms container: components created with it are added to it, so
        /// they can be disposed together with the form.
        /// </summary>
        private IContainer components;
        private SaveFileDialog DlgSave;
        /// <summary>
        /// A PrintDocument raises its page events only while a print is running, and it does
        /// nothing until Print is called.
        /// </summary>
        private PrintDocument DocPrint;
        /// <summary>
        /// The mode buttons below it are public, so outside code can change their Checked or
        /// Enabled state directly.
        /// </summary>
        private ToolStrip tstMode;
        public ToolStripButton tsbProsoft;
        public ToolStripButton tsbTimesoft;
        public ToolStripButton tsbCardsoft;
        public ToolStripButton tsbAVsoft;
        private ToolStripContainer toolStripContainer2;
        private ToolStripContainer toolStripContainer1;
        private SplitContainer spcTimesoft;
        private PictureBox picLogo;
        private TreeView trvList;
        private MenuStrip menuStrip1;
        private ToolStripMenuItem fileToolStripMenuItem;
        private ToolStripMenuItem newToolStripMenuItem;
        private ToolStripMenuItem mICROSToolStripMenuItem;
        private ToolStripMenuItem openToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator;
        private ToolStripMenuItem saveToolStripMenuItem;
        private ToolStripMenuItem saveAsToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem printToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem exitToolStripMenuItem;
        private ToolStripMenuItem editToolStripMenuItem;
        private ToolStripMenuItem roomsToolStripMenuItem;
        private ToolStripMenuItem outputsToolStripMenuItem;
        private ToolStripMenuItem inputsOtherToolStripMenuItem;
        private ToolStripMenuItem tsmEditIrdb;
        private ToolStripMenuItem functionsToolStripMenuItem;
        private ToolStripMenuItem hUGEPROJECTToolStripMenuItem;
        private ToolStripMenuItem extraToolStripMenuItem;
        private ToolStripMenuItem optionsToolStripMenuItem;
        private ToolStripMenuItem hierarchiclistToolStripMenuItem;
        private ToolStripMenuItem helpToolStripMenuItem;
        private ToolStripMenuItem aboutToolStripMenuItem;
        private ToolStrip tstProsoft;
        private ToolStripButton Rooms;
        private ToolStripButton Outputs;
        private ToolStripButton Inputs;
        private ToolStripButton tsbFunctions;
        private ToolStripSeparator toolStripSeparator7;
        private ToolStripButton Options;
        private ToolStripButton tsbDiagnostics1;
        private ToolStripButton HierarchicList;
        private ToolStrip tstTimesoft;
        private ToolStripButton EditClockToolStripButton;
        private ToolStripSeparator toolStripSeparator5;
        private ToolStripButton toolStripButton1;
        private TreeView trvClocks;
        private ToolStripButton newContClocktoolStripButton;
        private ToolStripButton newWorkClocktoolStripButton;
        private ToolStripButton newWkndClocktoolStripButton;
        private ToolStripButton newPresClocktoolStripButton;
        private ToolStripButton newSpecClocktoolStripButton;
        private ToolStripButton DeleteClockToolStripButton;
        private Panel pnlCardSoft;
        private ToolStrip tstCardSoft;
        private TableLayoutPanel tableLayoutPanel1;
        /// <summary>
        /// These six fields plus pnlMonday further down make seven TIMESOFT_Day_Panel fields in
        /// all. Each starts null until it is created.
        /// </summary>
        private TIMESOFT_Day_Panel pnlTuesDay;
        private TIMESOFT_Day_Panel pnlWednesDay;
        private TIMESOFT_Day_Panel pnlThursDay;
        private TIMESOFT_Day_Panel pnlFriDay;
        private TIMESOFT_Day_Panel pnlSaturDay;
        private TIMESOFT_Day_Panel pnlSunday;
        private ToolStripContainer ClokListtoolStripContainer;
        private ToolStrip RegimesToolStrip;
        private ToolStripButton tsbShowCont;
        private ToolStripButton tsbShowWorkday;
        private ToolStripButton tsbShowWeekend;
        private ToolStripButton tsbShowPresence;
        private ToolStripButton tsbShowSpecial;
        private TIMESOFT_Day_Panel pnlMonday;
        private TableLayoutPanel tlpWeek;
        private TableLayoutPanel tableLayoutPanel2;
        private ContextMenuStrip cmsSelectClock;
        private DateTimePicker dateTimePicker1;
        private Button btnNextWeek;
        private ToolTip toolTip1;
        private ToolStrip tstGeneral;
        private ToolStrip tstCentralUnit;
        private ToolStripButton newToolStripButton;
        private ToolStripButton openToolStripButton;
        private ToolStripButton saveToolStripButton;
        private ToolStripButton printToolStripButton;
        private ToolStripSeparator toolStripSeparator9;
        private ToolStripButton Transmit;
        private ToolStripMenuItem editClocksToolStripMenuItem;
        private ToolStripMenuItem addContiniousClockToolStripMenuItem;
        private ToolStripMenuItem addWorkdayClockToolStripMenuItem;
        private ToolStripMenuItem addWeekendClockToolStripMenuItem;
        private ToolStripMenuItem addPresSimulationClockToolStripMenuItem;
        private ToolStripMenuItem addSpecialClockToolStripMenuItem;
        private ToolStripMenuItem addContiniousClockToolStripMenuItem1;
        private ToolStripMenuItem addWorkdayClockToolStripMenuItem1;
        private ToolStripMenuItem addWeekendClockToolStripMenuItem1;
        private ToolStripMenuItem addPresSimulationClockToolStripMenuItem1;
        private ToolStripMenuItem addSpecialClockToolStripMenuItem1;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripMenuItem editClockToolStripMenuItem;
        private ToolStripMenuItem deleteClockToolStripMenuItem;
        private ToolStripMenuItem editCardsToolStripMenuItem;
        private ToolStripMenuItem newCardToolStripMenuItem;
        private ToolStripMenuItem deleteCardToolStripMenuItem;
        private ToolStripMenuItem importClocksToolStripMenuItem;
        private ToolStripMenuItem importCardsToolStripMenuItem;
        private ToolStripMenuItem importIrdbToolStripMenuItem;
        private Button btnPrevWeek;
        private TableLayoutPanel tlpTimeSoftDate;
        /// <summary>
        /// Seven day labels, declared Monday through Wednesday and then Sunday back to Thursday.
        /// Declaration order has no effect on where they appear.
        /// </summary>
        private Label lblMonday;
        private Label lblTuesday;
        private Label lblWednesday;
        private Label lblSunday;
        private Label lblSaturday;
        private Label lblFriday;
        private Label lblThursday;
        private SplitContainer spcGuisoft;
        private ToolStripButton tsbGuisoft;
        private ToolStripMenuItem editGuiToolStripMenuItem1;
        private ToolStripMenuItem DeleteGuiToolStripMenuItem;
        private ToolStrip tstGuisoft;
        private ToolStripButton GuiPropertiestoolStripButton;
        private SplitContainer spcGuiRooms;
        private ComboBox cmbRooms;
        private RadioButton rdbLight;
        private RadioButton rdbAll;
        private RadioButton rdbCamera;
        private RadioButton rdbAudio;
        private RadioButton rdbSensors;
        private RadioButton rdbMood;
        private RadioButton rdbMotor;
        private RadioButton rdbDevice;
        private ToolStripButton NewGuitoolStripButton;
        /// <summary>
        /// Public, unlike the other GUI tool strip items, so outside code can read or change its
        /// selection.
        /// </summary>
        public ToolStripComboBox ListGuitoolStripComboBox;
        private ToolStripComboBox ListCentralUnits;
        private ToolStripButton DeleteGuitoolStripButton;
        private ListView lsvGuiRoomItems;
        private ImageList GuiItems16;
        private TabControl tbcGUIItemTabs;
        private TabPage tabFunctions;
        private TabPage tabControls;
        private ListView lsvGuiIcons;
        private ContextMenuStrip cmsGuiItem;
        private ToolStripMenuItem tsmEditGuiItem;
        private ToolStripMenuItem tsmDeleteGuiItem;
        private SplitContainer splitContainer1;
        private ToolStripMenuItem EditGuiToolStripMenuItem;
        private Panel pnlGuiScreen;
        private Button btnRight;
        private Button btnLeft;
        private ToolStripMenuItem selectActiveGUIToolStripMenuItem;
        private ToolStripMenuItem newGUIToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator6;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripMenuItem LicensestoolStripMenuItem;
        private VScrollBar vScrollBar1;
        private HScrollBar hScrollBar1;
        private ToolStripMenuItem copyGuiItemToolStripMenuItem;
        private SplitContainer splitContainer2;
        private ComboBox cmbIcons;
        private SplitContainer splitContainer3;
        private ComboBox cmbIconsLib;
        private Label lblSelectRoom;
        private Label lblSelectIcon;
        private Label lblIconLib;
        private ToolStripMenuItem changeImageToolStripMenuItem;
        private ToolStripButton CopytoolStripButton2;
        private ToolStripMenuItem tsmCentralUnits;
        private ToolStripMenuItem dOIPToolStripMenuItem;
        private Panel pnlDiagnostics;
        private ToolStripMenuItem technicalGUIToolStripMenuItem;
        private ToolStripMenuItem documentationToolStripMenuItem;
        private ToolStripMenuItem technicalHandbookToolStripMenuItem;
        private ToolStripMenuItem dataSheetsToolStripMenuItem;
        private ToolStripMenuItem releaseNotesToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator8;
        private ToolStripMenuItem ExportLibrariestoolStripMenuItem;
        private ToolStripMenuItem ImportLibrariestoolStripMenuItem;
        private Panel pnlGuiWithIconsRooms;
        private Panel pnlGuiIcons;
        private ToolStrip tstGuiRaster;
        private ToolStripButton tsbShowRaster;
        /// <summary>
        /// Three numeric up-down tool strip items, each paired with the label declared next to it.
        /// </summary>
        private ToolStripNumericUpDown tsnInterval;
        private ToolStripLabel tslInterval;
        private ToolStripLabel tslOffsetX;
        private ToolStripLabel tslOffsetY;
        private ToolStripNumericUpDown tsnOffsetX;
        private ToolStripNumericUpDown tsnOffsetY;
        private ToolStripSeparator toolStripSeparator10;
        private ToolStripSeparator toolStripSeparator11;
        private ToolStripSeparator toolStripSeparator12;
        private ToolStripMenuItem releaseNotesToolStripMenuItem1;
        private ToolStripButton tsbMonitor;
        private ToolStripSeparator toolStripSeparator13;
        private ToolStripMenuItem monitorToolStripMenuItem;
        private ToolStripMenuItem importGUIImagesgifToolStripMenuItem;
        private ToolStripMenuItem lightsToolStripMenuItem;
        private ToolStripMenuItem devicesToolStripMenuItem;
        private ToolStripMenuItem moodsToolStripMenuItem;
        private ToolStripMenuItem motorsToolStripMenuItem;
        private ToolStripMenuItem sensorToolStripMenuItem;
        private ToolStripMenuItem audioToolStripMenuItem;
        private ToolStripMenuItem cameraURLToolStripMenuItem;
        private ToolStripMenuItem usersToolStripMenuItem;
        private ToolStripMenuItem iPCamerasToolStripMenuItem;
        private ToolStrip toolStrip1;
        private ImageToolStripButton tsbAllClocks;
        private ImageToolStripButton tsbThermostat;
        private ImageToolStripButton tsbNonThermostat;
        private Panel panel1;
        private TableLayoutPanel tlpViewTimesoft;
        /// <summary>
        /// The field is named as a panel but is typed as FrmAVSOFT, so members are resolved on that
        /// type.
        /// </summary>
        private FrmAVSOFT pnlAVsoft;
        private GroupBox grbViewTimesoft;
        private GroupBox grbClockList;
        private Panel panel2;
        private ToolStripMenuItem viewToolStripMenuItem;
        private ToolStripMenuItem showAllClocksToolStripMenuItem;
        private ToolStripMenuItem showThermostatClocksToolStripMenuItem;
        private ToolStripMenuItem showAllnoneThermostatClocksToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator14;
        private ToolStripMenuItem showContiniousClocksToolStripMenuItem;
        private ToolStripMenuItem showWorkdayClocksToolStripMenuItem;
        private ToolStripMenuItem showWeekendClocksToolStripMenuItem;
        private ToolStripMenuItem showPrescenceSimulationTableToolStripMenuItem;
        private ToolStripMenuItem showSpecialClockTableToolStripMenuItem;
        private ContextMenuStrip cmsThermostatClocks;
        private TableLayoutPanel tlpThermostatZone;
        private Button btnPreviousZone;
        private Button btnNextZone;
        private TTComboBox cmbThermostatZone;
        private UsersOverviewVisual usersOverviewVisual1;
        private ToolStripButton tsbUsers;
        private ToolStripMenuItem pICOSToolStripMenuItem;
        private ContextMenuStrip cmsDeleteUnusedFunction;
        private ToolStripMenuItem deleteFunctionToolStripMenuItem;
        private ToolStripMenuItem communicationToolStripMenuItem1;
        private ToolStripMenuItem transmitToolStripMenuItem;
        private ToolStripMenuItem receiveToolStripMenuItem;
        private ToolStripMenuItem productionToolStripMenuItem;
        private ToolStripMenuItem createGUIFilesforActiveGUIToolStripMenuItem;
	    private ToolStripSeparator toolStripSeparator15;
	    private ToolStripMenuItem cloudToolStripMenuItem;
	    private ToolStripButton tsbDaliSoft;
	    private UcDaliAddressing ucDaliAddressing1;
	    private ToolStripMenuItem openLocationToolstrip;
        private TableLayoutPanel tblMainPanel;
        private TableLayoutPanel tblTopToolStripPanel;
        private FlowLayoutPanel flpModuleToolStripContainer;
        private Panel pnlMain;
        /// <summary>
        /// The logout, login and offline controls are separate fields, with pnlLogin declared after
        /// them as their own panel field.
        /// </summary>
        private LogoutControl logOutControl;
        private LoginControl logInControl;
        private OfflineControl offlineControl;
        private Panel pnlLogin;
        /// <summary>
        /// The last menu item declared. Like the others, it is null until it is created.
        /// </summary>
        private ToolStripMenuItem openAsTemplate;
    }
}
