/*
 * Sets up a dialog for editing one input interface of the workspace's DOIP table: its buttons,
 * audio zones, sensors, HVAC, display and feedback options. Every constructor that takes data
 * stores the interface kind, the key, the list form and the central unit, then runs Initialize
 * between setting InitForm to true and back to false. Initialize loads four resource managers and
 * takes Clone() copies of the table's sensor and audio-zone lists. It builds a temporary interface
 * with MakeTempIInterface, fills the combo boxes with value and caption pairs, then the interface
 * data. It then makes the first button, audio zone or sensor the active input. Control events are
 * subscribed only after all of this filling.
 */
using be.cyladex.nbtfile.doip;
using be.cyladex.nbtbase.constants;
using NBTTABLE;
using be.cyladex.nbtfile.doip.Definitions;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using be.cyladex.prosoft.exceptions;
using be.cyladex.nbtfile;
using be.cyladex.nbtbase.funcs;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtbase.devices;
using be.cyladex.nbtbase.generator;
using be.cyladex.nbtbase.helpers;
using be.cyladex.nbtbase.usercontrols;
using be.cyladex.prosoft.stijl;
using be.cyladex.resources.Resources;
using be.cyladex.nbtfile.helpers.Converter;
using System.Reactive.Subjects;
using System.Reactive.Linq;
using System.Collections.Concurrent;
using be.cyladex.nbtfile.doip.SignalR;
using be.cyladex.prosoft.forms.gui;
namespace be.cyladex.prosoft.forms
{
    /// <summary>
    /// Summary Description for FormInputDef.
    /// </summary>
    public partial class FormInputDef : Form
    {
        #region InputInterface
        /// <summary>
        /// Backing field for InputInterface; it stays null until Initialize assigns the result of
        /// MakeTempIInterface, so nothing may read it before that point.
        /// </summary>
        private InputInterface _inputInterface = null;
        /// <summary>
        /// Private wrapper around _inputInterface with no extra logic; Initialize and its helpers
        /// reach the interface under edit through this property.
        /// </summary>
        private InputInterface InputInterface
        {
            set { _inputInterface = value; }
            get { return _inputInterface; }
        }
        #endregion InputInterface

        /// <summary>
        /// Created in Initialize against the resources assembly found through typeof(ProsoftNames);
        /// RsmInt supplies the localized label texts and combo-box captions set in Initialize.
        /// </summary>
        private ResourceManager RsmInt, RsmPic, RsmPro, RsmOpt;
        /// <summary>
        /// mType holds the interface kind, either passed in or read with GetKind(); mKey and OldKey
        /// get the same key in every keyed constructor, and a key of -1 marks a new interface.
        /// </summary>
        private int mType, mKey, OldKey;
        private FormList FrmList;
        /// <summary>
        /// True only while a data constructor is running Initialize, so it marks the form as being
        /// in its setup phase.
        /// </summary>
        private Boolean InitForm;
        /// <summary>
        /// Set to true in Initialize when mKey is -1 and never reset there, so it records that the
        /// dialog was opened for a new interface.
        /// </summary>
        private Boolean mNewII = false;
        /// <summary>
        /// Index of the input being shown; it starts at 0, which matches the SetActiveInput(0, ...)
        /// calls in Initialize.
        /// </summary>
        private int mInputNr = 0;
        /// <summary>
        /// Starts as DefForm.None; Initialize passes BUTTONS, AUDIO or SENSOR to SetActiveInput
        /// depending on which inputs the interface has.
        /// </summary>
        private DefForm mInputType = DefForm.None;
        private bool mBusy = false;
        private Boolean mButtonChanged = false;
        /// <summary>
        /// Filled with a Clone() of the table's security zones only when the interface has buttons
        /// and button 0 exists; in every other case it stays null.
        /// </summary>
        private NBTTABLE.ObjectList<int, SecZone> seczones;
        /// <summary>
        /// Read from the table's global variables through getDeltaTempVal() in Initialize, before
        /// the temporary interface is built.
        /// </summary>
        private float mDeltaTempVal = 0;
        private int tmpExternalGroupNr = 0;
        /// <summary>
        /// Starts at -1, unlike the group number beside it, which starts at 0.
        /// </summary>
        private int tmpExternalzoneNr = -1;
        private bool mInitializingSensorPresets = false;
        /// <summary>
        /// The first constructor receives the central unit directly; the keyed constructors look it
        /// up in Centrales using the central-unit number in the interface's address.
        /// </summary>
        private CentralUnit mCentrale = null;
        /// <summary>
        /// The heating selectors H1 to H3, the cooling selectors C1 to C3 and the sensor selector
        /// each get a Changed handler in Initialize; the sensor selector also gets table, new and
        /// edit handlers.
        /// </summary>
        private be.cyladex.nbtfile.usercontrols.FncSelector fncSelH3;
        private be.cyladex.nbtfile.usercontrols.FncSelector fncSelH2;
        private be.cyladex.nbtfile.usercontrols.FncSelector fncSelH1;
        private be.cyladex.nbtfile.usercontrols.FncSelector fncSelectorSens;
        private be.cyladex.nbtfile.usercontrols.FncSelector fncSelC3;
        private be.cyladex.nbtfile.usercontrols.FncSelector fncSelC2;
        private be.cyladex.nbtfile.usercontrols.FncSelector fncSelC1;
        /// <summary>
        /// These button lists start empty; nothing in Initialize adds to them.
        /// </summary>
        private List<Button> mSwitchButtons = new List<Button>();
        private List<Button> mSensorButtons = new List<Button>();
        private List<Button> mAudioButtons = new List<Button>();
        private AurusSenseSensorBtn aurusSenseSensorBtn;
        private bool mDraggabaleControlBusy = false;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region genuine declarations
        private ComboBox cmbInterfaces;
        private Label lblName;
        private Label lblAdress;
        private TextBox txbName;
        private TextBox txbAdress;
        private CheckBox chbIREnable;
        /// <summary>
        /// Assigned in Initialize from a Clone() of the table's audiozones list, so the form holds
        /// the returned list rather than the table's own field.
        /// </summary>
        private TTDeviceList<int, TTAudioZone> audiozones;
        /// <summary>
        /// OriginalSensorZones and sensorzones come from two separate Clone() calls on the table's
        /// Sensors list, made one after the other in Initialize.
        /// </summary>
        private TTDeviceList<int, TTSensor> sensorzones;
        private TTDeviceList<int, TTSensor> OriginalSensorZones;
        private Label lblAudioZone;
        private Label lblSensorZone;
        private ComboBox cmbAudioZone;
        private ComboBox cmbSensorZone;
        private GroupBox grbTypeInterface;
        private CheckBox chbBeepOnIR;
        private Button btnCustomize;
        private Label lblIDCode;
        private TextBox txbIDCode;
        private GroupBox grbAudioZone;
        private TTAudioZone mAudioZone;
        private TextBox txbAudio;
        private Label lblSystemNumber;
        private ComboBox cmbSystemNumber;
        private GroupBox grbSystemNumber;
        private GroupBox grbSensorPresets;
        private Label lblCoolD;
        private Label lblCoolSB;
        private Label lblPresetD;
        private Label lblPresetN;
        private Label lblPresetSB;
        private DomainUpDown udPresetNight;
        private DomainUpDown udPresetStandby;
        private DomainUpDown udPresetDay;
        private DomainUpDown udPresetHysteris;
        private Label lblEquals;

        private Label lblArrangementH;
        private ComboBox cmbArrangementH;
        private Label lblH1;
        private Label lblH3;
        private Label lblH2;
        private Label lblC3;
        private Label lblC2;
        private Label lblC1;
        private ComboBox cmbArrangementC;
        private Label lblArrangementC;
        private PictureBox picInterface;
        private Label lblAantalAdr;
        private ComboBox cmbAantalAdr;
        private Label lblSystemAdr;
        private Label lblZoneNr;
        private TTComboBox cmbZoneNr;
        private TTComboBox cmbSystemAdr;
        private ComboBox cmbCentrale;
        private Label lblCentralUnit;
        private ComboBox cmbBusNr;
        private TextBox txbIpAdres;
        private Label lblIpAdres;
        private Label lblPortNr;
        private TextBox txbPortNr;
        private Panel pnlDaikin;
        private ListBox lsbExternalSensors;
        private Button btnDeleteDaikin;
        private Button btnAddDaikin;
        private MaskedTextBox txbDaikinZoneNr;
        private Label lblDaikinZoneNr;
        private Label lblRgbZone;
        private ComboBox cmbRgbZone;
        private Button btnGoToIRSoft;
        private oled.DraggableTabControl tbcAurusOLED;
        private TabPage tabPage1;
        private TabPage tabPage2;
        private TabPage tabPage3;
        private TabPage tabPage4;
        private DomainUpDown udPresetCoolingNight;
        private ToolTip toolTip1;
        private NumericUpDown udDecimals;
        private Label lblDecimals;
        private ComboBox cmbSignalType;

        private Label lblSignalType;
        private TextBox txbMaximum;
        private Label lblMaximum;
        private TextBox txbMinimum;
        private Label lblMinimun;
        private Label lblMaxPreview1;
        private Label lblMinPreview1;
        private Label lblResolution1;
        private Label lblMaxPreview;
        private Label lblMinPreview;
        private Label lblResolution;
        private ComboBox cmbLedsNight;
        private Label lblLedsNightIllumination;
        private TextBox txbUnit;
        private Label lblUnit;
        private ComboBox cmbLedsOn;
        private TabControl tbcInterface;
        private TabPage tabInterfaceData;
        private TabPage tabAdvanced;
        private TableLayoutPanel tlpInterfaceOptions;

        private Panel pnlFeedBackLedsBrightnes;
        private Panel pnlIDCode;
        private Panel pnlLedsOffIfOledDisplayOFF;
        private ComboBox cmbOledOffTimeout;
        private CheckBox chbOledLedsOff;
        private Label lblOledOffTimeout;
        private GroupBox grbFeedback;
        private FlowLayoutPanel flpFeedback;
        private GroupBox grbInterfaceOrientation;
        private RadioButton btnVertical;
        private RadioButton btnHorizontal;
        private GroupBox grbMitsubishiSpeed;
        private DataGridView dtgMitsubishiSpeed;
        private DataGridViewTextBoxColumn clmCyladex;
        private DataGridViewComboBoxColumn clmMitsubishi;
        private CheckBox chbAuditiveFeedback;
        private Panel pnlTftDisplay;
        private TTComboBox cmbTftDisplayOFFTimeout;
        private Label label2;
        private TTComboBox cmbTftBrightness;
        private Label lblDisplayBrightness;
        private Label LblLedsOn;
        private TTComboBox cmbModbusSlave;
        private Label lblModbusSlaveType;
        
        private GroupBox grbExternalSensor;
        private FlowLayoutPanel flowLayoutPanel1;
        private GroupBox grbEditInAVSOFT;
        private GroupBox grbDisplay;
        private FlowLayoutPanel flpDisplay;
        private GroupBox grbSensorDefinition;
        internal DomainUpDown udCompensation;
        internal Label label3;
        internal Label lblCompensation;
        internal TTComboBox cmbSensorType;
        internal Label lblSensorType;
        internal TextBox txbSensorName;
        private TableLayoutPanel tlpMainContent;
        private Panel pnlInterfaceData;
        private Panel pnlFunctions;
        private Panel pnlInputDescription;
        private Panel pnlPresets;
        private Panel pnlSensorDefinition;
        private Panel pnlInputProperties;
        private TableLayoutPanel tlpInputProperties;
        private Panel pnlEditInAVSoft;
        private Panel pnlAudioZone;
        private Panel pnlSystemNumber;
        private Panel pnlOledDisplay;
        private TabPage tabHVACModeAndSpeed;
        private CheckBox chbAutoMode;
        private TTComboBox cmbSpeedMode;
        private CheckedListBox chbModes;
        private Label lblModes;
        private Label lblSpeedMode;
        private CheckBox chbAutoSpeed;
        private Panel pnlMotionDetectorFeedBackOnIRLed;
        private CheckBox chbMotionDetectorFeedBackOnIRLed;
        private Panel pnlAuditiveFeedback;
        private Panel pnl;
        private TabControl TBC_functions;
        private TabPage tab_buttonFncs;
        private TabPage tab_hvac;
        private be.cyladex.prosoft.usercontrols.InputDescription inputDescription;
        private TabPage tab_heat;
        private TabPage tab_humidity;
        private TabPage tab_cool;
        private TabPage tabAURUS_SENSE;
        private TabPage tab_settings;
        private be.cyladex.prosoft.usercontrols.AURUS_Motion_Detector AURUS_Motion_Detector1;
        private TabPage tab_ExtraFunctions;
        private TabPage tab_galaxy;
        private Label lblGalaxyZoneName;
        private Label lblGalaxyZoneNr;
        private TextBox txbGalaxyZoneName;
        private ComboBox cmbGalaxyZoneNr;
        private GroupBox grbGalaxy;
        private GroupBox grbPorta;
        private CheckBox chbPorta;
        private Label lblModbusZone;
        private Label label1;
        private CheckBox chbShowRealTime;
        private ComboBox cmbTimeBase;
        private Label lblTimeBase;
        private TextBox txbRTUnitsPerUnit;
        private TextBox txbPulsesPerUnit;
        private Label lblRTUnitsPerUnit;
        private TextBox txbTotalUnit;
        private Label lblTotalUnit;
        private Label lblRealTimeUnit;
        private Label lblPulseMax;
        private Label lblPulseMax1;
        private TextBox txbRealTimeUnit;
        private be.cyladex.nbtfile.userControls.DualFncSelector dualFncSelectorButton;
        private be.cyladex.nbtfile.userControls.DualFncSelector dualFncSelectorExtra;

        private NumericUpDown udDecimalPlacesPulse;
        private Label lblDecimalPlacesPulse;
        private OKCancelPanel okCancelPanel;
        private TabPage tab_pulse;
        private Label lblModbusGroupNr;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private TTComboBox cmbHVACResolution;
        private Label lblHVACResolution;
        private Label lblHvacType;
        private TextBox txbHvacType;
        private Button btnEditHVACDevice;
        private DomainUpDown txtMaxTemperature;
        private Label lblMaxTemp;
        private ComboBox cmbHeating;
        private Label lblHeating;
        private ComboBox cmbCooling;
        private Label lblCooling;
        /// <summary>
        /// Starts null; Initialize does not assign it.
        /// </summary>
        private TdsInterfaceTypeDefinition _interfaceTypeDefinition = null;
        private TabPage tabPage5;
        private Label lblCurrentDefaultHeatingType;
        private Label lblCurrentDefaultCoolingType;
        #endregion genuine declarations

        #region constructors
        /// <summary>
        /// Constructor for creation of new inputs
        /// </summary>
        /// <param name="type">type of interface</param>
        /// <param name="key">key of interface</param>
        /// <param name="parent">parent</param>
        public FormInputDef(int type, int key, FormList parent, CentralUnit c)
        {
            // The flag is raised before any field is set and lowered only after Initialize
            // returns, so the whole setup, event subscriptions included, runs with InitForm true.
            InitForm = true;
            mType = type;
            FrmList = parent;
            mKey = key;
            OldKey = key;
            mCentrale = c;
            // Must come after mKey, mType and mCentrale are stored, because Initialize tests mKey
            // against -1 and builds the temporary interface from this state.
            Initialize();
            InitForm = false;
        }

        /// <summary>
        /// Runs only InitializeComponent, not Initialize, so resource managers, cloned lists,
        /// InputInterface and event wiring all stay unset; the form is usable only as a designer
        /// surface.
        /// </summary>
        public FormInputDef()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }

        /// <summary>
        /// Opens an existing interface: the key is used directly as an index into InputInterfaces,
        /// so it must exist there, and the parent list form is taken over unchanged.
        /// </summary>
        public FormInputDef(int key, FormList frmlist)
        {
            InitForm = true;
            FrmList = frmlist;
            // The central unit is found in two steps: the interface at key gives
            // Address.CentralUnit, and that number indexes the table's Centrales.
            mCentrale = WorkspaceContext.Current.DoipTableManager.DoipTable.Centrales[WorkspaceContext.Current.DoipTableManager.DoipTable.InputInterfaces[key].Address.CentralUnit];
            // The kind comes from the stored interface itself rather than from a parameter, unlike
            // the first constructor.
            mType = WorkspaceContext.Current.DoipTableManager.DoipTable.InputInterfaces[key].GetKind();
            mKey = key;
            OldKey = key;
            Initialize();
            InitForm = false;
        }

        public FormInputDef(int key, FormMain parent)
        {
            InitForm = true;
            // Opened from the main form, this constructor has no list form to reuse, so it creates
            // one in F_INPUT_DEFINITION mode with the main form as parent; otherwise it matches
            // the FormList constructor.
            FrmList = new FormList(parent, (int)FormMode.F_INPUT_DEFINITION);
            mCentrale = WorkspaceContext.Current.DoipTableManager.DoipTable.Centrales[WorkspaceContext.Current.DoipTableManager.DoipTable.InputInterfaces[key].Address.CentralUnit];
            mType = WorkspaceContext.Current.DoipTableManager.DoipTable.InputInterfaces[key].GetKind();
            mKey = key;
            OldKey = key;
            Initialize();
            InitForm = false;
        }
        #endregion constructors

       
        #region initialization
        /// <summary>
        /// Sets up the whole form. The order matters: controls first, then resources, cloned lists
        /// and the temporary interface, then combo contents, then data filling and active-input
        /// selection, and event subscriptions last.
        /// </summary>
        private void Initialize()
        {
        
            // A key of -1 is the only case that sets mNewII; any other key leaves it at its
            // default of false.
            if (mKey == -1) mNewII = true;
            // Must run before any later line, because every control field used below is null until
            // the designer code creates it.
            InitializeComponent();
            // All four managers read named resource sets from the assembly that contains
            // ProsoftNames; a missing key makes GetString return null, which would then become a
            // label text.
            RsmOpt = new ResourceManager("be.cyladex.resources.Resources.OptionForm",
                                         typeof(ProsoftNames).Assembly);
            RsmInt = new ResourceManager("be.cyladex.resources.Resources.InputDefForm",
                                         typeof(ProsoftNames).Assembly);
            RsmPic = new ResourceManager("be.cyladex.resources.Resources.Pictures",
                                         typeof(ProsoftNames).Assembly);
            RsmPro = new ResourceManager("be.cyladex.resources.Resources.ProsoftNames",
                                         typeof(ProsoftNames).Assembly);
            // With fixed tab sizing enabled, the SizeChanged handler is called directly with null
            // arguments to apply the first tab layout, so that handler must accept null sender and
            // args.
            tbcAurusOLED.SizeMode = TabSizeMode.Fixed;
            tbcAurusOLED_SizeChanged(null, null);
            tbcAurusOLED.AllowDrop = true;
            // Drag-and-drop of OLED tab pages is enabled here, and the reorder callback is
            // attached to the control's own tabPageDragged event.
            tbcAurusOLED.tabPageDragged += new oled.TabPageDragged(tbcAurusOLED_tabPageDragged);
            // DropDown style lets the user type a timeout that is not one of the preset entries
            // added below.
            cmbTftDisplayOFFTimeout.DropDownStyle = ComboBoxStyle.DropDown;
            lblModbusSlaveType.Text = RsmInt.GetString("ModbusSlaveType");
            lblModbusZone.Text = RsmInt.GetString("HVAC_ZONE");
            lblModbusGroupNr.Text = RsmInt.GetString("HVAC_GROUP");
            lblModes.Text = RsmInt.GetString("HVAC_Modes");
            lblSpeedMode.Text = RsmInt.GetString("HVAC_Speeds");
            chbAutoSpeed.Text = RsmInt.GetString("HVAC_AutoSpeed");
            // The Click handlers of the panel's buttons become OK and Cancel, and AcceptButton and
            // CancelButton map Enter and Escape to the same buttons.
            okCancelPanel.OKButton.Click += new System.EventHandler(this.btnOK_Click);
            okCancelPanel.CancelButton.Click += new System.EventHandler(this.btnCancel_Click);
            this.AcceptButton = okCancelPanel.OKButton;
            this.CancelButton = okCancelPanel.CancelButton;
            // The clones are taken before MakeTempIInterface runs, so the temporary interface and
            // later fill methods can use them.
            OriginalSensorZones = WorkspaceContext.Current.DoipTableManager.DoipTable.Sensors.Clone();
            audiozones = WorkspaceContext.Current.DoipTableManager.DoipTable.audiozones.Clone();
            sensorzones = WorkspaceContext.Current.DoipTableManager.DoipTable.Sensors.Clone();
            mDeltaTempVal = WorkspaceContext.Current.DoipTableManager.DoipTable.GlbVar.getDeltaTempVal();
            // Built only after mDeltaTempVal and the cloned lists are ready; every later fill and
            // branch reads this object.
            InputInterface = MakeTempIInterface();
            // Heating and cooling type selectors and their default-type labels start hidden;
            // nothing in Initialize makes them visible again.
            lblCooling.Visible = false;
            cmbCooling.Visible = false;
            lblCurrentDefaultCoolingType.Visible = false;
            lblHeating.Visible = false;
            cmbHeating.Visible = false;
            lblCurrentDefaultHeatingType.Visible = false;
            // Values are tenths of a degree as the captions show: 5 is shown as "0,5°C" and 10 as
            // "1,0°C".
            cmbHVACResolution.AddItem(5, "0,5°C");
            cmbHVACResolution.AddItem(10, "1,0°C");

            // Speed modes use values 1 to 3, in the order no control, low/high, and
            // low/medium/high.
            cmbSpeedMode.AddItem(new CmbObject(1, RsmInt.GetString("SPEED_NOCONTROL")));
            cmbSpeedMode.AddItem(new CmbObject(2, RsmInt.GetString("SPEED_LOWHIGH")));
            cmbSpeedMode.AddItem(new CmbObject(3, RsmInt.GetString("SPEED_LOWMEDHIGH")));


            // The values are mapped in reverse order of the captions: 0 is labeled maximum, 128
            // medium and 240 minimum.
            cmbLedsOn.Items.Add(new CmbObject(0, RsmInt.GetString("LEDS_MAX")));
            cmbLedsOn.Items.Add(new CmbObject(128, RsmInt.GetString("LEDS_MED")));
            cmbLedsOn.Items.Add(new CmbObject(240, RsmInt.GetString("LEDS_MIN")));
            // Night illumination uses a separate scale: 14 is maximum, 7 medium, 0 minimum and 15
            // off, so 15 means off here, not brightest.
            cmbLedsNight.Items.Add(new CmbObject(14, RsmInt.GetString("LEDS_MAX")));
            cmbLedsNight.Items.Add(new CmbObject(7, RsmInt.GetString("LEDS_MED")));
            cmbLedsNight.Items.Add(new CmbObject(0, RsmInt.GetString("LEDS_MIN")));
            cmbLedsNight.Items.Add(new CmbObject(15, RsmInt.GetString("LEDS_OFF")));

            //aurus tft
            cmbTftBrightness.AddItem(new CmbObject(0, RsmInt.GetString("LEDS_MAX")));
            cmbTftBrightness.AddItem(new CmbObject(128, RsmInt.GetString("LEDS_MED")));
            cmbTftBrightness.AddItem(new CmbObject(240, RsmInt.GetString("LEDS_MIN")));

            // Values are minutes as the captions show, for example 360 is "6 h" and 60 is "1 h";
            // the OLED loop that follows adds 60 down to 1 minute in the same descending order.
            cmbTftDisplayOFFTimeout.AddItem(new CmbObject(360, "6 h"));
            cmbTftDisplayOFFTimeout.AddItem(new CmbObject(60, "1 h"));
            cmbTftDisplayOFFTimeout.AddItem(new CmbObject(15, "15 min"));
            cmbTftDisplayOFFTimeout.AddItem(new CmbObject(5, "5 min"));
            cmbTftDisplayOFFTimeout.AddItem(new CmbObject(1, "1 min"));

            //oled
            for (int i = 60; i > 0; i--)
                cmbOledOffTimeout.Items.Add(new CmbObject(i, i + " min"));



            // These run in a fixed order: interface data and the interface choice list come first,
            // then the options, picture and buttons that depend on them.
            FillInterfaceData();
            FillCmbInterfaces();
            SetInterfaceOptions();
            SetPicture();
            SetButtons();

            // Both dual selectors get the live table rather than a clone, so their function lists
            // come from the workspace table itself.
            dualFncSelectorButton.Table = WorkspaceContext.Current.DoipTableManager.DoipTable;

            dualFncSelectorExtra.Table = WorkspaceContext.Current.DoipTableManager.DoipTable;

            // Runs before an active input is chosen, so the sensor visuals exist before a sensor
            // may be selected below.
            InitializeSensorVisuals();

            // Only one branch runs, in priority order: buttons first, then audio zones, then
            // sensors. An interface with none of these gets no active input here.
            if (InputInterface.GetButtonCount() > 0)
            {
                SetActiveInput(0, DefForm.BUTTONS);

                // Galaxy zones, the security-zone clone and the function data are loaded only when
                // a button exists at key 0; if not, seczones stays null.
                if (InputInterface.GetButtonForKey(0) != null)
                {
                    FillCmbGalaxyZoneNr();
                    seczones = WorkspaceContext.Current.DoipTableManager.DoipTable.seczones.Clone();

                    CheckFunctionSets();
                    FillFunctionData();
                    FillSwitchData(mInputNr);

                }

            }
            else if (InputInterface.mAudZoneCount > 0)
                SetActiveInput(0, DefForm.AUDIO);
            else if (InputInterface.mSensCount > 0)
            {
                // For an external HVAC interface the external sensor list is filled. If it has
                // entries the first is selected; if it is empty, ToonDataSensor is called directly
                // so the sensor fields are still filled.
                SetActiveInput(0, DefForm.SENSOR);
                if (InputInterface.IsExternalHvacInterface())
                {
                    FillLsbExternalSensors();
                    if (lsbExternalSensors.Items.Count > 0)
                        lsbExternalSensors.SelectedIndex = 0;
                    else
                        ToonDataSensor();

                    // The function tabs are filled only on this external-HVAC path, after the
                    // sensor list has been handled.
                    FillTabsFunctions();
                }
            }

            // Every subscription from here on is made after the filling above, so no event raised
            // during that filling can reach these handlers.
            dualFncSelectorButton.ShortFncSetChangedEvent += new be.cyladex.nbtfile.userControls.FncSetChangedHandler(dualFncSelectorButton_FncSetShortChangedEvent);
            dualFncSelectorButton.LongFncSetChangedEvent += new be.cyladex.nbtfile.userControls.FncSetChangedHandler(dualFncSelectorButton_FncSetLongChangedEvent);
            dualFncSelectorButton.Edit_Button_Clicked += new be.cyladex.nbtfile.usercontrols.FncSelectorHandler(fncSelector_Edit_Button_Clicked);
            dualFncSelectorButton.New_Button_Clicked += new be.cyladex.nbtfile.usercontrols.FncSelectorHandler(fncSelector_New_Button_Clicked);
            dualFncSelectorButton.TableChanged += new be.cyladex.nbtfile.usercontrols.FncSelectorHandler(fncSelector_TableChanged);
            // Only the button selector forwards InterfaceNeedsToBeAddedEvent; the extra-functions
            // selector below subscribes to the other five events but not this one.
            dualFncSelectorButton.InterfaceNeedsToBeAddedEvent += new be.cyladex.nbtfile.usercontrols.FncSelectorHandler(dualFncSelectorButton_InterfaceNeedsToBeAddedEvent);
            dualFncSelectorExtra.ShortFncSetChangedEvent += new be.cyladex.nbtfile.userControls.FncSetChangedHandler(dualFncSelectorExtra_FncSetShortChangedEvent);
            dualFncSelectorExtra.LongFncSetChangedEvent += new be.cyladex.nbtfile.userControls.FncSetChangedHandler(dualFncSelectorExtra_FncSetLongChangedEvent);
            // Edit and New clicks from both dual selectors, the motion detector and the sensor
            // selector all go to the same two handlers, so those handlers serve every selector.
            dualFncSelectorExtra.Edit_Button_Clicked += new be.cyladex.nbtfile.usercontrols.FncSelectorHandler(fncSelector_Edit_Button_Clicked);
            dualFncSelectorExtra.New_Button_Clicked += new be.cyladex.nbtfile.usercontrols.FncSelectorHandler(fncSelector_New_Button_Clicked);
            dualFncSelectorExtra.TableChanged += new be.cyladex.nbtfile.usercontrols.FncSelectorHandler(fncSelector_TableChanged);
            AURUS_Motion_Detector1.Edit_Button_Clicked += new be.cyladex.nbtfile.usercontrols.FncSelectorHandler(fncSelector_Edit_Button_Clicked);
            AURUS_Motion_Detector1.New_Button_Clicked += new be.cyladex.nbtfile.usercontrols.FncSelectorHandler(fncSelector_New_Button_Clicked);
            // The motion detector also reports added sensors through its own SensorAdded event.
            AURUS_Motion_Detector1.SensorAdded += new be.cyladex.prosoft.usercontrols.SensorAddedHandler(AURUS_Motion_Detector1_SensorAdded);

            // Each heating and cooling selector has its own Changed handler, so each of H1 to H3
            // and C1 to C3 is handled separately.
            fncSelH1.Changed += new be.cyladex.nbtfile.usercontrols.FncSelectorHandler(fncSelH1_Changed);
            fncSelH2.Changed += new be.cyladex.nbtfile.usercontrols.FncSelectorHandler(fncSelH2_Changed);
            fncSelH3.Changed += new be.cyladex.nbtfile.usercontrols.FncSelectorHandler(fncSelH3_Changed);


            fncSelC1.Changed += new be.cyladex.nbtfile.usercontrols.FncSelectorHandler(fncSelC1_Changed);
            fncSelC2.Changed += new be.cyladex.nbtfile.usercontrols.FncSelectorHandler(fncSelC2_Changed);
            fncSelC3.Changed += new be.cyladex.nbtfile.usercontrols.FncSelectorHandler(fncSelC3_Changed);


            fncSelectorSens.Changed += new be.cyladex.nbtfile.usercontrols.FncSelectorHandler(fncSelectorSens_Changed);
            fncSelectorSens.TableChanged += new be.cyladex.nbtfile.usercontrols.FncSelectorHandler(fncSelectorSens_TableChanged);
            fncSelectorSens.New_Button_Clicked += new be.cyladex.nbtfile.usercontrols.FncSelectorHandler(fncSelector_New_Button_Clicked);
            fncSelectorSens.Edit_Button_Clicked += new be.cyladex.nbtfile.usercontrols.FncSelectorHandler(fncSelector_Edit_Button_Clicked);
            // The sensor function selector hides its level input, unlike the selectors above,
            // which are left at their default.
            fncSelectorSens.LevelVisible = false;

            // The up-down controls and the compensation control are given the standard window
            // background color.
            udPresetNight.BackColor = SystemColors.Window;
            udPresetDay.BackColor = SystemColors.Window;
            udPresetStandby.BackColor = SystemColors.Window;
            udPresetHysteris.BackColor = SystemColors.Window;
            udPresetCoolingNight.BackColor = SystemColors.Window;
            udCompensation.BackColor = SystemColors.Window;
            // These handlers are attached only after the sensor data may already have been filled
            // above, so that initial filling did not trigger them.
            cmbSensorType.SelectedIndexChanged += new System.EventHandler(cmbSensType_SelectedIndexChanged);
            udCompensation.SelectedItemChanged += new System.EventHandler(udSensorCompensation_SelectedItemChanged);

            // The option checkboxes of the description user control are routed to handlers on this
            // form, which receive every later change of those boxes.
            inputDescription.chbInvertInput.CheckedChanged += new EventHandler(chbInputInverted_CheckedChanged);
            inputDescription.chbButtonEnable.CheckedChanged += new EventHandler(chbButtonControl_CheckedChanged);
            inputDescription.chbRemoteControl.CheckedChanged += new EventHandler(chbRemoteControl_CheckedChanged);
            inputDescription.chbEdgeTriggered.CheckedChanged += new EventHandler(chbEdgeTriggered_CheckedChanged);
            inputDescription.chbPulse.CheckedChanged += new EventHandler(chbPulseSensor_CheckedChanged);
            inputDescription.chbCoupleHorizontal.CheckedChanged += new EventHandler(chbCoupleHorizontal_CheckedChanged);
            inputDescription.chbCoupleVertical.CheckedChanged += new EventHandler(chbCoupleVertical_CheckedChanged);
            // The description and engraving texts are handled on Leave, when focus moves away from
            // the box, not on every keystroke.
            inputDescription.txbDescription.Leave += new EventHandler(this.txbInfo_Leave);
            inputDescription.txbEngraveBottom.Leave += new EventHandler(this.txbEngraveBottom_Leave);
            inputDescription.txbEngraveTop.Leave += new EventHandler(this.txbEngraveTop_Leave);
            // The sensor name is also handled on Leave, like the description fields.
            txbSensorName.Leave += new EventHandler(txbSensName_Leave);
         }
        #endregion initialization
        
    }

}
