using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Resources;
using System.Windows.Forms;
using be.cyladex.irtable.irtable;
using be.cyladex.irtable.irtable.serialtype;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtbase.constants;
using be.cyladex.nbtbase.Extensions;
using be.cyladex.nbtbase.usercontrols;
using be.cyladex.nbtfile.doip;
using be.cyladex.nbtfile.doip.Extensions;
using be.cyladex.nbtfile.doip.interfaces.audio;
using be.cyladex.resources.Resources;

namespace be.cyladex.nbtfile.usercontrols
{
    /// <summary>
    /// Edits one function set: the function (cmbFunction), the device it addresses (cmbLoad), the
    /// action (cmbAction), the level (cmbLevel, or the colour for RGB and tunable-white sets), the
    /// delay of the parent function (dateTimePicker1), the fade times (cmbFadeIn/cmbFadeOut, the
    /// two nibbles of the options byte) and the condition (btnCondition). The lists depend on the
    /// parent the set belongs to (setParentFnc/Index/Opt/BusAdres), which GetView turns into a
    /// view. Every change the user makes raises Changed; the New and Edit buttons raise
    /// New_Button_Clicked and Edit_Button_Clicked and then TableChanged, since the editor they
    /// open may have changed the table.
    /// </summary>
    public partial class FncSelector : UserControl
    {
        // The layouts LayOut takes (the hosts' designers set the strings).
        /// <summary>Function and load on the first line; action, level, delay and fades on the second.</summary>
        public const string LAYOUT_NORMAL = "normal";
        /// <summary>Function, load and action; no level, delay or fades.</summary>
        public const string LAYOUT_SERVICE = "Service";
        /// <summary>Only the load of the function the host sets.</summary>
        public const string LAYOUT_LOAD_ONLY = "LoadOnly";
        /// <summary>Function, load, action, level and condition on one line.</summary>
        public const string LAYOUT_CONDITION = "Condition";
        /// <summary>The normal two lines with the condition button after the level.</summary>
        public const string LAYOUT_DUAL_LINE_CONDITION = "DualLineCondition";

        // What setFncSet was called for: the action list is kept when the action changed.
        private const int TRIGGER_FUNCTION = 1;
        private const int TRIGGER_LOAD = 2;
        private const int TRIGGER_ACTION = 7;

        private const int ROW_HEIGHT = 27;
        private const int BUTTON_WIDTH = 26;

        /// <summary>Functions whose loads sit on a central unit (the others are on central unit 0).</summary>
        private static readonly int[] CENTRAL_UNIT_FUNCTIONS = { 1, 2, 6, 10, 19, 20, 22, 24, 31, 55, 65, 66, 103, 119, 129, 217, 220 };
        /// <summary>Functions with fade times in the options byte.</summary>
        private static readonly int[] FADE_FUNCTIONS = { 2, 13, 217, 220 };
        /// <summary>What a sensor switches as a load (SensorFunction: relay, analog output, local mood, flag, fan coil).</summary>
        private static readonly int[] LOAD_FUNCTIONS = { 0, 1, 2, 8, 15, 22 };
        /// <summary>The functions offered, in list order, with the resource key of their name.</summary>
        private static readonly KeyValuePair<int, string>[] FUNCTIONS =
        {
            new KeyValuePair<int, string>(0, "IDS_NoFnc"),
            new KeyValuePair<int, string>(1, "IDS_Relay"),
            new KeyValuePair<int, string>(2, "IDS_DimmerFnc"),
            new KeyValuePair<int, string>(217, "IDS_RGB"),
            new KeyValuePair<int, string>(220, "IDS_TC"),
            new KeyValuePair<int, string>(13, "IDS_DimGroup"),
            new KeyValuePair<int, string>(6, "IDS_Motor"),
            new KeyValuePair<int, string>(19, "IDS_VENTILATION"),
            new KeyValuePair<int, string>(22, "IDS_FANCOIL"),
            new KeyValuePair<int, string>(8, "IDS_LMD"),
            new KeyValuePair<int, string>(9, "IDS_TLM"),
            new KeyValuePair<int, string>(10, "IDS_GMD"),
            new KeyValuePair<int, string>(118, "IDS_STEP"),
            new KeyValuePair<int, string>(5, "IDS_Timed"),
            new KeyValuePair<int, string>(11, "IDS_Trans"),
            new KeyValuePair<int, string>(12, "IDS_Motion"),
            new KeyValuePair<int, string>(3, "IDS_ProcesFnc"),
            new KeyValuePair<int, string>(4, "IDS_IfElseFnc"),
            new KeyValuePair<int, string>(60, "IDS_Cond"),
            new KeyValuePair<int, string>(7, "IDS_FanFnc"),
            new KeyValuePair<int, string>(15, "IDS_Flag"),
            new KeyValuePair<int, string>(23, "Calculation"),
            new KeyValuePair<int, string>(25, "IDS_CLC"),
            new KeyValuePair<int, string>(20, "IDS_Sensorzone"),
            new KeyValuePair<int, string>(14, "IDS_Regime"),
            new KeyValuePair<int, string>(31, "IDS_Audiozone"),
            new KeyValuePair<int, string>(119, "IDS_AudioSource"),
            new KeyValuePair<int, string>(129, "IDS_OtherDevice"),
            new KeyValuePair<int, string>(54, "IDS_Message"),
            new KeyValuePair<int, string>(216, "IDS_DoIP"),
        };

        /// <summary>
        /// Texts of the lists (levels, actions, function names).
        /// </summary>
        private static readonly ResourceManager RsmPSTxt = new ResourceManager("be.cyladex.resources.NBTRes.ProSoftRes", typeof(ProsoftNames).Assembly);
        /// <summary>
        /// Texts of the GUI page categories (function 216).
        /// </summary>
        private static readonly ResourceManager RsmGui = new ResourceManager("be.cyladex.resources.Resources.GuiRes", typeof(ProsoftNames).Assembly);

        /// <summary>
        /// The table manager of the open workspace (FormMain sets it, null without a workspace);
        /// the tunable-white, audio-link and volume lists ask it.
        /// </summary>
        public static DoipTableManager DoipTableManager { get; set; }

        /// <summary>
        /// The active central unit: a set without a function or load lists its loads.
        /// </summary>
        public static byte mCentrale;

        /// <summary>
        /// The parent function the set belongs to (TTLocalMood, TTTimedFnc, TTMotionDetector,
        /// TTFanFnc): its delay is shown and edited in dateTimePicker1.
        /// </summary>
        public object mFunction;

        private TTFncSet mFncset = new TTFncSet();
        private DoipTable tabel;

        private int mParentFnc;
        private int mParentFncKey;
        private int mParentIndex;
        private int mParentOpt;
        private BusAdres mParentBusAdres;

        /// <summary>Set while fillcmbLvl fills the level list.</summary>
        private bool lvlbusy;
        /// <summary>Set while the lists are filled from code; the control handlers then do nothing.</summary>
        private bool mEventStarted;
        /// <summary>Set when the user picked another function or load; GetNewFncSet reads and clears it.</summary>
        private bool mNewFncSet;
        /// <summary>Set while the lists are refilled for a function or load the user picked.</summary>
        private bool mUserPick;

        private string mLayOut = LAYOUT_NORMAL;
        private bool mColorVisible;
        private bool mLevelVisible = true;
        private bool mDelayVisible = true;
        private bool mFadeEnabled = true;
        private FncSelectorMode mFncSelectorMode = FncSelectorMode.Normal;
        private bool mEdgeTriggered;

        public event FncSelectorHandler Changed;
        public event FncSelectorHandler TableChanged;
        public event FncSelectorHandler New_Button_Clicked;
        public event FncSelectorHandler Edit_Button_Clicked;

        public FncSelector()
        {
            InitializeComponent();
            // The delay is a time of day on 2000-01-01 between 00:00 and 12:00 (fillDla).
            dateTimePicker1.Value = new DateTime(2000, 1, 1, 0, 0, 0);
            dateTimePicker1.MinDate = new DateTime(2000, 1, 1, 0, 0, 0);
            dateTimePicker1.MaxDate = new DateTime(2000, 1, 1, 12, 0, 0);
            toolTip1.SetToolTip(cmbFunction, RsmPSTxt.GetString("TIP_FUNCTION"));
            toolTip1.SetToolTip(cmbLoad, RsmPSTxt.GetString("TIP_LOAD"));
            toolTip1.SetToolTip(cmbAction, RsmPSTxt.GetString("TIP_ACTION"));
            toolTip1.SetToolTip(cmbLevel, RsmPSTxt.GetString("TIP_LEVEL"));
            toolTip1.SetToolTip(dateTimePicker1, RsmPSTxt.GetString("TIP_DELAY"));
            toolTip1.SetToolTip(cmbFadeIn, RsmPSTxt.GetString("TIP_FADE_IN"));
            toolTip1.SetToolTip(cmbFadeOut, RsmPSTxt.GetString("TIP_FADE_OUT"));
            toolTip1.SetToolTip(btnCondition, RsmPSTxt.GetString("TIP_CONDITION"));
            toolTip1.SetToolTip(btnNew, RsmPSTxt.GetString("TIP_NEW"));
            toolTip1.SetToolTip(btnEdit, RsmPSTxt.GetString("TIP_EDIT"));
            ApplyLayOut();
        }

        #region properties

        /// <summary>
        /// Which controls show and where: LAYOUT_NORMAL ("normal"), LAYOUT_SERVICE ("Service"),
        /// LAYOUT_LOAD_ONLY ("LoadOnly"), LAYOUT_CONDITION, LAYOUT_DUAL_LINE_CONDITION.
        /// </summary>
        public string LayOut
        {
            get { return mLayOut; }
            set
            {
                mLayOut = value ?? LAYOUT_NORMAL;
                ApplyLayOut();
            }
        }

        /// <summary>
        /// The colour button and preview (RGB and tunable-white sets) instead of the level.
        /// </summary>
        public bool ColorVisible
        {
            get { return mColorVisible; }
            set
            {
                mColorVisible = value;
                ApplyVisibility();
            }
        }

        public bool LevelVisible
        {
            get { return mLevelVisible; }
            set
            {
                mLevelVisible = value;
                ApplyVisibility();
            }
        }

        /// <summary>
        /// The delay of the parent function (dateTimePicker1).
        /// </summary>
        public bool DelayVisible
        {
            get { return mDelayVisible; }
            set
            {
                mDelayVisible = value;
                ApplyVisibility();
            }
        }

        /// <summary>
        /// The fade-in and fade-out lists; fillcmbFade turns them on for the dimming functions.
        /// </summary>
        public bool FadeEnabled
        {
            get { return mFadeEnabled; }
            set
            {
                mFadeEnabled = value;
                ApplyVisibility();
            }
        }

        public FncSelectorMode FncSelectorMode
        {
            get { return mFncSelectorMode; }
            set
            {
                mFncSelectorMode = value;
                ApplyLayOut();
            }
        }

        /// <summary>
        /// The parent input is edge triggered: its sets follow the contact (VIEW_OFFLINE).
        /// </summary>
        internal bool EdgeTriggered
        {
            get { return mEdgeTriggered; }
            set { mEdgeTriggered = value; }
        }

        #endregion

        #region layout

        private bool IsConditionLayOut()
        {
            return mLayOut == LAYOUT_CONDITION || mLayOut == LAYOUT_DUAL_LINE_CONDITION;
        }

        /// <summary>
        /// Places the controls of the layout and shows those the layout and the flags allow.
        /// </summary>
        private void ApplyLayOut()
        {
            int width = Math.Max(ClientSize.Width, 300);
            int buttons = 2 * BUTTON_WIDTH + 6;
            int second = 3 + ROW_HEIGHT;
            SuspendLayout();
            switch (mLayOut)
            {
                case LAYOUT_LOAD_ONLY:
                    cmbLoad.SetBounds(3, 3, width - 6 - buttons, cmbLoad.Height);
                    break;
                case LAYOUT_CONDITION:
                    {
                        // One line: function, load, action, level (or colour), condition, buttons.
                        int x = width - 3 - buttons - 40 - 3;
                        btnCondition.SetBounds(x, 2, 40, 23);
                        x -= 93;
                        cmbLevel.SetBounds(x, 3, 90, cmbLevel.Height);
                        btnColor.SetBounds(x, 2, 40, 23);
                        picColorPrev.SetBounds(x + 43, 3, 47, 21);
                        x -= 113;
                        cmbAction.SetBounds(x, 3, 110, cmbAction.Height);
                        cmbFunction.SetBounds(3, 3, 110, cmbFunction.Height);
                        cmbLoad.SetBounds(116, 3, Math.Max(x - 119, 60), cmbLoad.Height);
                        break;
                    }
                default:
                    {
                        cmbFunction.SetBounds(3, 3, 150, cmbFunction.Height);
                        cmbLoad.SetBounds(156, 3, width - 159 - buttons, cmbLoad.Height);
                        cmbAction.SetBounds(3, second, 150, cmbAction.Height);
                        cmbLevel.SetBounds(156, second, 120, cmbLevel.Height);
                        btnColor.SetBounds(156, second - 1, 55, 23);
                        picColorPrev.SetBounds(214, second, 62, 21);
                        int x = 279;
                        if (mLayOut == LAYOUT_DUAL_LINE_CONDITION)
                        {
                            btnCondition.SetBounds(x, second - 1, 40, 23);
                            x += 43;
                        }
                        dateTimePicker1.SetBounds(x, second, 80, dateTimePicker1.Height);
                        cmbFadeIn.SetBounds(x + 83, second, 75, cmbFadeIn.Height);
                        cmbFadeOut.SetBounds(x + 161, second, 75, cmbFadeOut.Height);
                        break;
                    }
            }
            btnNew.SetBounds(width - 3 - buttons + 3, 2, BUTTON_WIDTH, 23);
            btnEdit.SetBounds(width - 3 - BUTTON_WIDTH, 2, BUTTON_WIDTH, 23);
            ApplyVisibility();
            ResumeLayout(false);
        }

        /// <summary>
        /// Shows each control when the layout has it and its flag (ColorVisible, LevelVisible,
        /// DelayVisible, FadeEnabled, the mode) allows it.
        /// </summary>
        private void ApplyVisibility()
        {
            bool loadOnly = mLayOut == LAYOUT_LOAD_ONLY;
            bool loadMode = mFncSelectorMode == FncSelectorMode.Load;
            bool secondLine = mLayOut == LAYOUT_NORMAL || mLayOut == LAYOUT_DUAL_LINE_CONDITION;
            bool hasAction = !loadOnly && !loadMode;
            bool hasLevel = hasAction && mLayOut != LAYOUT_SERVICE;

            cmbFunction.Visible = !loadOnly;
            cmbAction.Visible = hasAction;
            cmbLevel.Visible = hasLevel && mLevelVisible && !mColorVisible;
            btnColor.Visible = hasLevel && mColorVisible;
            picColorPrev.Visible = hasLevel && mColorVisible;
            btnCondition.Visible = hasAction && IsConditionLayOut();
            dateTimePicker1.Visible = hasAction && secondLine && mDelayVisible;
            cmbFadeIn.Visible = hasAction && secondLine && mFadeEnabled;
            cmbFadeOut.Visible = hasAction && secondLine && mFadeEnabled;
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            // The designer's first resize comes before InitializeComponent has made the controls.
            if (cmbLoad != null)
                ApplyLayOut();
        }

        /// <summary>
        /// Whether the fade lists belong to this layout and mode.
        /// </summary>
        private bool LayOutShowsFade()
        {
            return mFncSelectorMode == FncSelectorMode.Normal && (mLayOut == LAYOUT_NORMAL || mLayOut == LAYOUT_DUAL_LINE_CONDITION);
        }

        #endregion

        #region view

        /// <summary>
        /// The view the lists are filled for, from the parent: 1000 and sensors (20) drive the load
        /// directly, a motion detector (12) and an edge-triggered input follow their contact, a
        /// clock line (69) switches on and off, a motor function (6) lists its motors; an input of
        /// an interface (100) is a toggling push button, an IR/RS232 code of an AV interface, an
        /// icon of an AURUS TFT panel or a bus module button for motors.
        /// </summary>
        public Views GetView()
        {
            switch (mParentFnc)
            {
                case 1000:
                case 20:
                    return Views.VIEW_ONLINE;
                case 12:
                    return Views.VIEW_OFFLINE;
                case 69:
                    return Views.VIEW_SCHEDULE;
                case 6:
                    return Views.MOTORS;
                case 100:
                    if (ParentIsIrRs232Interface())
                        return Views.IrRS232;
                    if (mFncset.GetTTAdres().IsMotorFunction)
                        return ParentIsAurusTFT() ? Views.Iconics : Views.Module;
                    if (mEdgeTriggered)
                        return Views.VIEW_OFFLINE;
                    if (ParentIsAurusTFT())
                        return Views.VIEW_LIST_TOGGLE;
                    return Views.VIEW_TOGGLE;
                default:
                    return Views.VIEW_NORMAL;
            }
        }

        private bool ParentIsIrRs232Interface()
        {
            if (tabel == null || mParentBusAdres == null)
                return false;
            InputInterface parent = tabel.GetInputInterface(mParentBusAdres);
            return parent != null && (parent is IRSoftInterface || parent.IsAVSoftInterface());
        }

        #endregion

        #region functions

        private static bool FunctionUsesCentralUnit(int fnc)
        {
            return CENTRAL_UNIT_FUNCTIONS.Contains(fnc);
        }

        private static string GetFunctionName(int fnc)
        {
            foreach (KeyValuePair<int, string> function in FUNCTIONS)
            {
                if (function.Key == fnc)
                    return RsmPSTxt.GetString(function.Value);
            }
            // A function the list does not offer (read from a file) shows its short name.
            string shortName = fnc < 256 ? new ShortNames().FncShort[fnc] : null;
            return string.IsNullOrEmpty(shortName) ? fnc.ToString() : shortName.Trim() + " (" + fnc + ")";
        }

        /// <summary>
        /// Fills the function list: "no function", the functions of the mode that have loads in
        /// the table (the regimes always do) and the function of the current set.
        /// </summary>
        public void fillcmbFunction()
        {
            cmbFunction.Items.Clear();
            cmbFunction.Text = "";
            foreach (KeyValuePair<int, string> function in FUNCTIONS)
            {
                int fnc = function.Key;
                if (mFncSelectorMode == FncSelectorMode.Load && !LOAD_FUNCTIONS.Contains(fnc))
                    continue;
                if (fnc == 0 || fnc == mFncset.mFnc || fnc == 14 || GetLoadDevices(fnc).Any())
                    cmbFunction.Items.Add(new CmbObject(fnc, RsmPSTxt.GetString(function.Value)));
            }
            int index = IndexOfItem(cmbFunction, mFncset.mFnc);
            if (index < 0)
            {
                cmbFunction.Items.Add(new CmbObject(mFncset.mFnc, GetFunctionName(mFncset.mFnc)));
                index = cmbFunction.Items.Count - 1;
            }
            cmbFunction.SelectedIndex = index;
            cmbFunction.Enabled = cmbFunction.Items.Count > 1;
        }

        #endregion

        #region loads

        /// <summary>
        /// The devices of the table that a set of function fnc can address.
        /// </summary>
        private IEnumerable<TTDevice> GetLoadDevices(int fnc)
        {
            if (tabel == null)
                return Enumerable.Empty<TTDevice>();
            switch (fnc)
            {
                case 1:
                    return tabel.ointerfaces.Values.SelectMany(o => o.mRelays.Values).Cast<TTDevice>();
                case 2:
                    return tabel.ointerfaces.Values.SelectMany(o => o.mDimmers.Values).Cast<TTDevice>();
                case 6:
                case 103:
                    return tabel.ointerfaces.Values.SelectMany(o => o.mMotors.Values).Cast<TTDevice>();
                case 3:
                    return tabel.procesfncs.Values.Cast<TTDevice>();
                case 4:
                    return tabel.ifelsefncs.Values.Cast<TTDevice>();
                case 5:
                    return tabel.timedfncs.Values.Cast<TTDevice>();
                case 7:
                    return tabel.fanfncs.Values.Cast<TTDevice>();
                case 8:
                    return tabel.localmoods.Values.Cast<TTDevice>();
                case 9:
                    return tabel.timedlmoods.Values.Cast<TTDevice>();
                case 10:
                    return tabel.generalmoods.Values.Cast<TTDevice>();
                case 11:
                    return tabel.transfncs.Values.Cast<TTDevice>();
                case 12:
                    return tabel.motionDetectors.Values.Cast<TTDevice>();
                case 13:
                    return tabel.dimmerGroups.Values.Cast<TTDevice>();
                case 15:
                    return tabel.flags.Values.Cast<TTDevice>();
                case 19:
                    return tabel.ventfncs.Values.Cast<TTDevice>();
                case 20:
                case 65:
                    return tabel.Sensors.Values.Cast<TTDevice>();
                case 22:
                    return tabel.fanCoilFunctions.Values.Cast<TTDevice>();
                case 23:
                    return tabel.calculations.Values.Cast<TTDevice>();
                case 25:
                    return tabel.clcFunctions.Values.Cast<TTDevice>();
                case 31:
                case 66:
                    return tabel.audiozones.Values.Cast<TTDevice>();
                case 54:
                    return tabel.messages.Union(tabel.GetTechnicalMessages()).Select(x => x.Value).Cast<TTDevice>();
                case 60:
                    return tabel.conditions.Values.Cast<TTDevice>();
                case 118:
                    return tabel.stepfuncties.Values.Cast<TTDevice>();
                case 119:
                    return tabel.Audsources.Values.Where(HasSourceCodes).Cast<TTDevice>();
                case 129:
                    return tabel.otherdevices.Values.Where(HasOtherCodes).Cast<TTDevice>();
                case 217:
                    return tabel.rgbDimmers.Values.Cast<TTDevice>();
                case 220:
                    return tabel.tcDimmers.Values.Cast<TTDevice>();
                default:
                    return Enumerable.Empty<TTDevice>();
            }
        }

        /// <summary>
        /// The load a set uses for the device: a sensor's key (central unit in the top four bits,
        /// as DoipTable.Sensors is keyed), else the device's number.
        /// </summary>
        private static short GetLoadOfDevice(int fnc, TTDevice device)
        {
            if (fnc == 20 || fnc == 65)
                return (short)(device.Centrale << 12 | (device.Load & 0xFFF));
            return device.Load;
        }

        /// <summary>
        /// The load items of function fnc on central unit cen (the functions without a central unit
        /// list all theirs): SortItems with the load, central unit and display text.
        /// </summary>
        private List<SortItem> GetLoadItems(int fnc, int cen)
        {
            List<SortItem> items = new List<SortItem>();
            switch (fnc)
            {
                case 14:
                    // The thermostat regimes (0 free, 1 work, 2 weekend, 3 press, 4 none, 5 maintain).
                    string[] regimes = { "REGIME_FREE", "REGIME_WORK", "REGIME_WEEKEND", "REGIME_PRESS", "REGIME_NONE", "REGIME_MAINTAIN" };
                    for (int i = 0; i < regimes.Length; i++)
                        items.Add(new SortItem(fnc, i, i + " " + RsmPSTxt.GetString(regimes[i]), 0));
                    break;
                case 53:
                    items.Add(new SortItem(fnc, 2, "2 " + RsmPSTxt.GetString("SERVICE_MARQUIS"), 0));
                    items.Add(new SortItem(fnc, 3, "3 " + RsmPSTxt.GetString("SERVICE_SKYPN"), 0));
                    break;
                case 216:
                    // The protocol loads of central unit 0 and the display interfaces, addressed by
                    // their bus address (central unit, address without central unit).
                    items.Add(new SortItem(fnc, 0, RsmPSTxt.GetString("DOIP_PROTOCOL"), 0));
                    if (tabel != null)
                    {
                        foreach (InputInterface inputInterface in tabel.InputInterfaces.Values)
                        {
                            BusAdres address = inputInterface.Address;
                            items.Add(new SortItem(fnc, address.GetHashCodeNC(), address.ToString(tabel.Centrales.Count > 1) + " " + inputInterface.Name, address.CentralUnit));
                        }
                    }
                    break;
                default:
                    bool onCentralUnit = FunctionUsesCentralUnit(fnc);
                    foreach (TTDevice device in GetLoadDevices(fnc))
                    {
                        if (onCentralUnit && device.Centrale != cen)
                            continue;
                        items.Add(new SortItem(fnc, GetLoadOfDevice(fnc, device), tabel.GetDisplayString(device, false, true), device.Centrale));
                    }
                    items.Sort((a, b) => a.GetLd().CompareTo(b.GetLd()));
                    break;
            }
            return items;
        }

        /// <summary>
        /// Fills the load list with the loads of the set's function on central unit cen; the set's
        /// own load is kept in the list when cen does not have it. The view does not change which
        /// loads a function has.
        /// </summary>
        public void fillcmbLoad(int cen, Views view)
        {
            cmbLoad.Items.Clear();
            cmbLoad.Text = "";
            if (mFncset.mFnc == 0 || tabel == null)
            {
                cmbLoad.Enabled = false;
                return;
            }
            foreach (SortItem item in GetLoadItems(mFncset.mFnc, cen))
                cmbLoad.Items.Add(item);

            if (mFncset.Load != ProgrammingConstants.FILTEREMPTYNUMBERS)
            {
                int index = -1;
                for (int i = 0; i < cmbLoad.Items.Count; i++)
                {
                    SortItem item = (SortItem)cmbLoad.Items[i];
                    if (item.GetLd() == mFncset.Load && (item.mCen == mFncset.mCentrale || !FunctionUsesCentralUnit(mFncset.mFnc)))
                    {
                        index = i;
                        break;
                    }
                }
                if (index < 0)
                {
                    cmbLoad.Items.Add(new SortItem(mFncset.mFnc, mFncset.Load, tabel.MakeString(mFncset.mFnc, mFncset.Load, mFncset.mCentrale), mFncset.mCentrale));
                    index = cmbLoad.Items.Count - 1;
                }
                cmbLoad.SelectedIndex = index;
            }
            cmbLoad.Enabled = cmbLoad.Items.Count > 0;
        }

        #endregion

        #region actions

        private void AddAction(int action, string resourceKey)
        {
            cmbAction.Items.Add(new CmbObject(action, RsmPSTxt.GetString(resourceKey)));
        }

        /// <summary>
        /// Fills the action list for the set's function and load (the actions the level lists of
        /// fillcmbLvl handle), selects the set's action and fills the fade lists for the dimming
        /// functions. A set just given a new function or load gets the first action; an action of
        /// a set that the list does not have stays listed.
        /// </summary>
        public void fillcmbAction(Views view)
        {
            cmbAction.Items.Clear();
            cmbAction.Text = "";

            if (mFncSelectorMode == FncSelectorMode.Normal)
            {
                switch (mFncset.mFnc)
                {
                    case 2:
                        AddAction(2, "ACT_ON_OFF");
                        AddAction(40, "ACT_DIM");
                        AddAction(41, "ACT_STEP_DIM");
                        AddAction(43, "ACT_ON_LEVEL");
                        AddAction(18, "ACT_DIM_UP");
                        AddAction(19, "ACT_DIM_DOWN");
                        break;
                    case 217:
                        AddAction(2, "ACT_ON_OFF");
                        AddAction(231, "ACT_TOGGLE_BRIGHT");
                        AddAction(233, "ACT_COLOR_ANIMATION");
                        AddAction(18, "ACT_DIM_UP");
                        AddAction(19, "ACT_DIM_DOWN");
                        AddAction(16, "ACT_STANDBY_AUTO");
                        break;
                    case 220:
                        AddAction(2, "ACT_ON_OFF");
                        AddAction(42, "ACT_SWITCH");
                        AddAction(43, "ACT_ON_LEVEL");
                        AddAction(41, "ACT_STEP_DIM");
                        AddAction(230, "ACT_SET_COLOR");
                        AddAction(18, "ACT_DIM_UP");
                        AddAction(19, "ACT_DIM_DOWN");
                        AddAction(16, "ACT_STANDBY_AUTO");
                        break;
                    case 6:
                        FillActionComboboxForMotor(view);
                        break;
                    case 19:
                        AddAction(15, "ACT_VENT_SPEED");
                        AddAction(3, "ACT_ON_OFF");
                        AddAction(13, "ACT_VENT_USER_RANGE");
                        AddAction(10, "ACT_VENT_STATUS_RANGE");
                        AddAction(11, "ACT_VENT_AUTO_TOGGLE");
                        AddAction(12, "ACT_VENT_AUTO_OFF");
                        AddAction(14, "ACT_VENT_AUTO_SPEED");
                        break;
                    case 25:
                        AddAction(241, "ACT_ON_OFF");
                        AddAction(242, "ACT_TRIGGER");
                        AddAction(240, "ACT_CODE");
                        break;
                    case 53:
                        if (mFncset.Load == 2)
                        {
                            AddAction(0, "ACT_RESET");
                            AddAction(1, "ACT_ON_OFF");
                        }
                        break;
                    case 216:
                        FillActionComboboxForDoip();
                        break;
                    case 20:
                    case 65:
                        FillActionComboboxForSensor();
                        break;
                    case 31:
                    case 66:
                        FillActionComboboxForAudioZone(view);
                        break;
                    case 119:
                        FillActionComboboxForAudioSource();
                        break;
                    case 129:
                        FillActionComboboxForOtherDevice();
                        break;
                }
            }

            if (cmbAction.Items.Count > 0)
            {
                int index = IndexOfItem(cmbAction, mFncset.Act);
                if (index < 0)
                {
                    if (mUserPick || mFncset.Load == ProgrammingConstants.FILTEREMPTYNUMBERS)
                    {
                        index = 0;
                        mFncset.Act = (byte)((CmbObject)cmbAction.Items[0]).Index;
                    }
                    else
                    {
                        cmbAction.Items.Add(new CmbObject(mFncset.Act, mFncset.Act.ToString()));
                        index = cmbAction.Items.Count - 1;
                    }
                }
                cmbAction.SelectedIndex = index;
            }
            cmbAction.Enabled = cmbAction.Items.Count > 1 && mFncset.Load != ProgrammingConstants.FILTEREMPTYNUMBERS;

            if (LayOutShowsFade() && FADE_FUNCTIONS.Contains(mFncset.mFnc))
                fillcmbFade(view);
            else
                FadeEnabled = false;
        }

        /// <summary>
        /// Function 216: the door phone, language and time actions of a display interface (the
        /// protocol of central unit 0 has none; its level is the page category).
        /// </summary>
        private void FillActionComboboxForDoip()
        {
            if (mFncset.mCentrale == 0 && mFncset.Load <= 0)
                return;
            if (tabel.videoDoorPhones.Values.Any(x => x.HasCamera))
            {
                AddAction(101, "ACT_DISPLAY_DOORPHONE");
                AddAction(109, "ACT_DOORPHONE_REQUEST");
            }
            if (mFncset.Load != ProgrammingConstants.FILTEREMPTYNUMBERS)
            {
                InputInterface display = tabel.GetInputInterface(new BusAdres(mFncset.mCentrale, mFncset.Load));
                if (display is be.cyladex.nbtfile.doip.interfaces.AURUS_OLED_Interface)
                    AddAction(125, "ACT_OLED_LANGUAGE");
            }
            AddAction(102, "ACT_ADVANCE_AUTO_TIME");
        }

        /// <summary>
        /// Sensor actions: compare and external for every sensor; the regime, target and
        /// temperature actions for temperature sensors; the fan, swing and on/off actions for the
        /// climate (IP/HVAC) sensors.
        /// </summary>
        private void FillActionComboboxForSensor()
        {
            TTSensor sensor = tabel.GetDevice(mFncset.GetTTAdres()) as TTSensor;
            if (sensor == null)
                return;
            int sensType = sensor.GetSensType();
            bool temperature = sensType == 1 || sensType == 6 || sensType == 101 || sensType == 104 || sensType == 105 || sensType == 106;
            bool climate = sensType == 104 || sensType == 105 || sensType == 106;
            if (temperature)
            {
                AddAction(87, "ACT_TEMPERATURE");
                AddAction(21, "ACT_TARGET_UP");
                AddAction(22, "ACT_TARGET_DOWN");
                AddAction(26, "ACT_DAY");
                AddAction(25, "ACT_NIGHT");
                AddAction(24, "ACT_FROST");
                AddAction(23, "ACT_DAY_NIGHT");
                AddAction(90, "ACT_DAY_STANDBY");
                AddAction(91, "ACT_STANDBY_NIGHT");
                AddAction(92, "ACT_FROST_PREV");
                AddAction(93, "ACT_RESTORE_OFF");
                AddAction(95, "ACT_HEAT");
                AddAction(96, "ACT_COOL");
                AddAction(51, "ACT_OFF");
            }
            if (climate)
            {
                AddAction(104, "ACT_ON_OFF");
                AddAction(94, "ACT_AUTO");
                AddAction(89, "ACT_CLOUD");
                AddAction(97, "ACT_FAN_SLOW");
                AddAction(98, "ACT_FAN_MEDIUM");
                AddAction(99, "ACT_FAN_FAST");
                AddAction(255, "ACT_SWING");
                for (int i = 0; i <= 6; i++)
                    cmbAction.Items.Add(new CmbObject(i, string.Format(RsmPSTxt.GetString("ACT_SWING_DIR"), i)));
            }
            AddAction(28, "ACT_COMPARE");
            AddAction(32, "ACT_EXTERNAL");
            AddAction(33, "ACT_EXTERNAL_INV");
        }

        /// <summary>
        /// The serial device of the IR database that drives the zone (an amplifier), or null.
        /// </summary>
        private TTSerialDevice GetSerialDeviceForAudioZone(TTAudioZone zone)
        {
            if (DoipTableManager == null)
                return null;
            return DoipTableManager.GetSerialDeviceForAudioZone(zone);
        }

        /// <summary>
        /// The type of the IR database that the source's brand and type name.
        /// </summary>
        private static SerialType GetSerialTypeForSource(TTAudioSource source)
        {
            TTSerialDevice device = new TTSerialDevice();
            device.mBrand = source.mBrand;
            device.mType = source.mType;
            return SerialLibrary.GetSerialTypeForDevice(device);
        }

        /// <summary>
        /// The serial device of an AV interface that serves the other device (key of
        /// DoipTable.otherdevices), or null.
        /// </summary>
        private TTSerialDevice GetSerialDeviceForOtherDevice(int key)
        {
            foreach (InputInterface inputInterface in tabel.InputInterfaces.Values)
            {
                if (inputInterface.mIRtable == null)
                    continue;
                foreach (SerialOutput output in inputInterface.mIRtable.mOutputs)
                {
                    foreach (TTSerialDevice device in output.mDevices)
                    {
                        if (device.mOtherDevice == key)
                            return device;
                    }
                }
            }
            return null;
        }

        private SerialType GetSerialTypeForOtherDevice(TTOtherDevice other)
        {
            foreach (KeyValuePair<int, TTOtherDevice> entry in tabel.otherdevices)
            {
                if (entry.Value == other)
                {
                    TTSerialDevice device = GetSerialDeviceForOtherDevice(entry.Key);
                    return device == null ? null : SerialLibrary.GetSerialTypeForDevice(device);
                }
            }
            return null;
        }

        /// <summary>
        /// Whether the source is switched through codes of its device (function 119 lists it).
        /// </summary>
        private bool HasSourceCodes(TTAudioSource source)
        {
            if (!source.mControlled)
                return false;
            SerialTypeSource type = GetSerialTypeForSource(source) as SerialTypeSource;
            return type != null && (CheckHasSrcCodeFor(Actions.SRC_PLAY, source, type) || CheckHasSrcCodeFor(Actions.SRC_PRESET_UP, source, type) || CheckHasSrcCodeFor(Actions.SRC_EXTRA1, source, type));
        }

        /// <summary>
        /// Whether the other device has codes in the IR database (function 129 lists it).
        /// </summary>
        private bool HasOtherCodes(TTOtherDevice other)
        {
            SerialType type = GetSerialTypeForOtherDevice(other);
            return type != null && (CheckHasOtherCodeFor(Actions.SRC_PLAY, type) || CheckHasOtherCodeFor(Actions.SRC_PRESET_UP, type) || CheckHasOtherCodeFor(Actions.SRC_EXTRA1, type));
        }

        /// <summary>
        /// Audio zone actions: on/off, the system codes, volume, mute, the zone's inputs (select,
        /// play and the extra selection), the presets of its first controlled source and the link
        /// with another zone.
        /// </summary>
        private void FillActionComboboxForAudioZone(Views view)
        {
            TTAudioZone zone = tabel.GetDevice(mFncset.GetTTAdres()) as TTAudioZone;
            if (zone == null)
                return;
            TTSerialDevice audDev = GetSerialDeviceForAudioZone(zone);
            SerialTypeAmplifier amplifier = audDev == null ? null : SerialLibrary.GetSerialTypeForDevice(audDev) as SerialTypeAmplifier;
            int zoneNr = audDev == null ? -1 : audDev.mZones.IndexOf(zone.GetHashCode());

            AddAction(34, "ACT_ZONE_ON_OFF");
            if (amplifier != null)
            {
                if (amplifier.GetZoneCodeFor(Actions.DIM, zoneNr, true) != null)
                    AddAction((int)Actions.DIM, "ACT_SYSTEM_ON");
                if (amplifier.GetZoneCodeFor(Actions.SOURCE_PWR_OFF, zoneNr, true) != null)
                    AddAction((int)Actions.SOURCE_PWR_OFF, "ACT_SYSTEM_OFF");
                if (amplifier.GetZoneCodeFor(Actions.SOURCE_VOL_OFF, zoneNr, true) != null)
                    AddAction((int)Actions.SOURCE_VOL_OFF, "ACT_ALL_ZONES_OFF");
                AddAudioVolumeActions(amplifier, audDev, zone, view);
                if (amplifier.GetZoneCodeFor(Actions.A_MUTE, zoneNr, true) != null)
                    AddAction((int)Actions.A_MUTE, "ACT_MUTE");
            }

            TTAudioSource presetSource = null;
            SerialTypeAV presetType = null;
            for (int i = 1; i <= zone.mInputs.Length; i++)
            {
                TTAudZoneInput input = zone.mInputs[i - 1];
                if (!input.Available)
                    continue;
                int key = TTAudioSource.GenerateLookUpKey((byte)input.CentralNr, input.Nr);
                TTAudioSource source = tabel.Audsources.ContainsKey(key) ? tabel.Audsources[key] : null;
                string sourceName = source == null ? i.ToString() : source.Name;
                if (amplifier == null || amplifier.GetZoneCodeFor((Actions)InputNrToSource(i), zoneNr, true) != null)
                {
                    cmbAction.Items.Add(new CmbObject(InputNrToSource(i), string.Format(RsmPSTxt.GetString("ACT_SELECT_SOURCE"), sourceName)));
                    cmbAction.Items.Add(new CmbObject(InputNrToExtraSource(i), string.Format(RsmPSTxt.GetString("ACT_EXTRA_SOURCE"), sourceName)));
                }
                if (source == null || !source.mControlled)
                    continue;
                SerialTypeSource sourceType = GetSerialTypeForSource(source) as SerialTypeSource;
                if (sourceType != null && CheckHasSrcCodeFor(Actions.SRC_PLAY, source, sourceType))
                    cmbAction.Items.Add(new CmbObject(InputNrToSourcePlay(i), string.Format(RsmPSTxt.GetString("ACT_PLAY_SOURCE"), sourceName)));
                if (presetSource == null && sourceType != null)
                {
                    presetSource = source;
                    presetType = sourceType;
                }
            }
            if (presetSource != null)
            {
                CheckAddSrcCodeFor(Actions.SRC_PRESET_UP, presetSource, presetType, "ACT_PRESET_UP");
                CheckAddSrcCodeFor(Actions.SRC_PRESET_DOWN, presetSource, presetType, "ACT_PRESET_DOWN");
                AddPresetActions(presetSource, presetType);
            }

            if (DoipTableManager != null && DoipTableManager.GetLinkableZones(zone).Any())
                AddAction((int)ActionMask.ACTAUDIO, "ACT_LINK");
        }

        /// <summary>
        /// Presets 1..9 and 0 of the source, when its device has their codes.
        /// </summary>
        private void AddPresetActions(TTAudioSource source, SerialTypeAV type)
        {
            Actions[] presets =
            {
                Actions.SRC_PRESET_1, Actions.SRC_PRESET_2, Actions.SRC_PRESET_3, Actions.SRC_PRESET_4, Actions.SRC_PRESET_5,
                Actions.SRC_PRESET_6, Actions.SRC_PRESET_7, Actions.SRC_PRESET_8, Actions.SRC_PRESET_9, Actions.SRC_PRESET_0,
            };
            for (int i = 0; i < presets.Length; i++)
                CheckAddSrcCodeFor(presets[i], source, type, "ACT_PRESET_" + ((i + 1) % 10));
        }

        /// <summary>
        /// Actions of an audio source (function 119): the codes its device has.
        /// </summary>
        private void FillActionComboboxForAudioSource()
        {
            TTAudioSource source = tabel.GetDevice(mFncset.GetTTAdres()) as TTAudioSource;
            if (source == null)
            {
                int key = TTAudioSource.GenerateLookUpKey(mFncset.mCentrale, mFncset.Load);
                source = tabel.Audsources.ContainsKey(key) ? tabel.Audsources[key] : null;
            }
            if (source == null)
                return;
            SerialTypeAV type = GetSerialTypeForSource(source) as SerialTypeAV;
            if (type == null)
                return;
            CheckAddSrcCodeFor(Actions.SRC_PLAY, source, type, "ACT_PLAY");
            CheckAddSrcCodeFor(Actions.SRC_STOP, source, type, "ACT_STOP");
            CheckAddSrcCodeFor(Actions.SRC_PRESET_UP, source, type, "ACT_PRESET_UP");
            CheckAddSrcCodeFor(Actions.SRC_PRESET_DOWN, source, type, "ACT_PRESET_DOWN");
            AddPresetActions(source, type);
            Actions[] extras =
            {
                Actions.SRC_EXTRA1, Actions.SRC_EXTRA2, Actions.SRC_EXTRA3, Actions.SRC_EXTRA4, Actions.SRC_EXTRA5,
                Actions.SRC_EXTRA6, Actions.SRC_EXTRA7, Actions.SRC_EXTRA8, Actions.SRC_EXTRA9, Actions.SRC_EXTRA10,
            };
            for (int i = 0; i < extras.Length; i++)
                CheckAddSrcCodeFor(extras[i], source, type, "ACT_EXTRA_" + (i + 1));
        }

        /// <summary>
        /// Actions of another AV device (function 129): the codes its device has.
        /// </summary>
        private void FillActionComboboxForOtherDevice()
        {
            TTOtherDevice other = tabel.otherdevices.Values.FirstOrDefault(x => x.Load == mFncset.Load && x.Centrale == mFncset.mCentrale);
            if (other == null)
                return;
            SerialType type = GetSerialTypeForOtherDevice(other);
            if (type == null)
                return;
            CheckAddOtherCodeFor(Actions.SRC_PLAY, other, type, "ACT_PLAY", 0);
            CheckAddOtherCodeFor(Actions.SRC_STOP, other, type, "ACT_STOP", 0);
            CheckAddOtherCodeFor(Actions.SRC_PRESET_UP, other, type, "ACT_PRESET_UP", 0);
            CheckAddOtherCodeFor(Actions.SRC_PRESET_DOWN, other, type, "ACT_PRESET_DOWN", 0);
            Actions[] presets =
            {
                Actions.SRC_PRESET_1, Actions.SRC_PRESET_2, Actions.SRC_PRESET_3, Actions.SRC_PRESET_4, Actions.SRC_PRESET_5,
                Actions.SRC_PRESET_6, Actions.SRC_PRESET_7, Actions.SRC_PRESET_8, Actions.SRC_PRESET_9, Actions.SRC_PRESET_0,
            };
            for (int i = 0; i < presets.Length; i++)
                CheckAddOtherCodeFor(presets[i], other, type, "ACT_PRESET_NR", (i + 1) % 10);
            Actions[] extras =
            {
                Actions.SRC_EXTRA1, Actions.SRC_EXTRA2, Actions.SRC_EXTRA3, Actions.SRC_EXTRA4, Actions.SRC_EXTRA5,
                Actions.SRC_EXTRA6, Actions.SRC_EXTRA7, Actions.SRC_EXTRA8, Actions.SRC_EXTRA9, Actions.SRC_EXTRA10,
            };
            for (int i = 0; i < extras.Length; i++)
                CheckAddOtherCodeFor(extras[i], other, type, "ACT_EXTRA_NR", i + 1);
        }

        #endregion

        #region colour

        /// <summary>
        /// Prepares the colour preview of an RGB set (function 217): the set gets its three colour
        /// bytes (red, green, blue) when it has fewer.
        /// </summary>
        public void SetPicForOthers()
        {
            if (mFncset.Data == null || mFncset.Data.Length < 3)
            {
                byte[] data = new byte[3];
                if (mFncset.Data != null)
                    Array.Copy(mFncset.Data, data, mFncset.Data.Length);
                mFncset.Data = data;
            }
            toolTip1.SetToolTip(picColorPrev, RsmPSTxt.GetString("TIP_COLOR"));
        }

        /// <summary>
        /// Shows the colour of a tunable-white set: the fixed colour temperature dimmed to its
        /// brightness (254 is on at full colour), or the control colour for a set that follows a
        /// day-light curve.
        /// </summary>
        public void SetPicColorForTc()
        {
            if (mFncset.IsMarkedDaylightCurveTc())
            {
                picColorPrev.BackColor = SystemColors.Control;
                toolTip1.SetToolTip(picColorPrev, RsmPSTxt.GetString("TIP_DAYLIGHT_CURVE"));
                return;
            }
            Color color = ((int)mFncset.GetTemperatureColorTc()).ToRGBColorfromTemperature();
            int brightness = mFncset.GetBrightnessForTc();
            if (brightness <= 100)
                color = Color.FromArgb(color.R * brightness / 100, color.G * brightness / 100, color.B * brightness / 100);
            picColorPrev.BackColor = color;
            toolTip1.SetToolTip(picColorPrev, mFncset.GetTemperatureColorTc() + " K");
        }

        private void btnColor_Click(object sender, EventArgs e)
        {
            if (mEventStarted || mFncset.Load == ProgrammingConstants.FILTEREMPTYNUMBERS)
                return;
            switch (mFncset.mFnc)
            {
                case 217:
                    SetPicForOthers();
                    using (ColorDialog dialog = new ColorDialog())
                    {
                        dialog.FullOpen = true;
                        dialog.Color = Color.FromArgb(mFncset.Data[0], mFncset.Data[1], mFncset.Data[2]);
                        if (dialog.ShowDialog(this) != DialogResult.OK)
                            return;
                        mFncset.Data[0] = dialog.Color.R;
                        mFncset.Data[1] = dialog.Color.G;
                        mFncset.Data[2] = dialog.Color.B;
                        picColorPrev.BackColor = dialog.Color;
                    }
                    break;
                case 220:
                    if (!SelectTcColor())
                        return;
                    SetPicColorForTc();
                    break;
                default:
                    return;
            }
            OnChanged();
        }

        /// <summary>
        /// Lets the user pick the colour temperature (in the range of the tunable-white function)
        /// and, unless the action switches at the last level (254), the brightness.
        /// </summary>
        private bool SelectTcColor()
        {
            TTCDimmerBase tcDimmer = tabel.tcDimmers.Values.FirstOrDefault(x => x.Fnc == mFncset.mFnc && x.Load == mFncset.Load && x.Centrale == mFncset.mCentrale);
            int warm = tcDimmer != null ? tcDimmer.GetWarmWhiteKelvin() : 2700;
            int cold = tcDimmer != null ? tcDimmer.GetColdWhiteKelvin() : 6500;
            bool withBrightness = mFncset.GetBrightnessForTc() != 254;

            using (Form dialog = new Form())
            {
                dialog.Text = RsmPSTxt.GetString("TC_COLOR_TITLE");
                dialog.FormBorderStyle = FormBorderStyle.FixedDialog;
                dialog.StartPosition = FormStartPosition.CenterParent;
                dialog.MinimizeBox = false;
                dialog.MaximizeBox = false;
                dialog.ShowInTaskbar = false;
                dialog.ClientSize = new Size(420, 150);

                ColorTemperatureSelector selector = new ColorTemperatureSelector();
                selector.SetBounds(10, 10, 400, 70);
                selector.SetMinimumMaxumKelvinRange(warm, cold);
                int kelvin = mFncset.IsMarkedDaylightCurveTc() ? warm : mFncset.GetTemperatureColorTc();
                selector.ColorTemperatureInKelvin = Math.Max(warm, Math.Min(cold, kelvin));
                dialog.Controls.Add(selector);

                Label lblBrightness = new Label();
                lblBrightness.Text = RsmPSTxt.GetString("TC_BRIGHTNESS");
                lblBrightness.SetBounds(10, 90, 120, 20);
                lblBrightness.Visible = withBrightness;
                dialog.Controls.Add(lblBrightness);
                NumericUpDown nudBrightness = new NumericUpDown();
                nudBrightness.Minimum = 0;
                nudBrightness.Maximum = 100;
                nudBrightness.Value = Math.Min(100, mFncset.GetBrightnessForTc());
                nudBrightness.SetBounds(135, 88, 60, 20);
                nudBrightness.Visible = withBrightness;
                dialog.Controls.Add(nudBrightness);

                Button btnOk = new Button();
                btnOk.Text = "OK";
                btnOk.DialogResult = DialogResult.OK;
                btnOk.SetBounds(254, 116, 75, 25);
                dialog.Controls.Add(btnOk);
                Button btnCancel = new Button();
                btnCancel.Text = RsmPSTxt.GetString("CANCEL");
                btnCancel.DialogResult = DialogResult.Cancel;
                btnCancel.SetBounds(335, 116, 75, 25);
                dialog.Controls.Add(btnCancel);
                dialog.AcceptButton = btnOk;
                dialog.CancelButton = btnCancel;

                if (dialog.ShowDialog(this) != DialogResult.OK)
                    return false;
                mFncset.SetTemperatureColorTc((short)selector.ColorTemperatureInKelvin);
                if (withBrightness)
                    mFncset.SetBrightnessForTc((int)nudBrightness.Value);
                return true;
            }
        }

        #endregion

        #region control events

        private void OnChanged()
        {
            if (Changed != null)
                Changed(this);
        }

        private static int IndexOfItem(ComboBox comboBox, int index)
        {
            for (int i = 0; i < comboBox.Items.Count; i++)
            {
                CmbObject item = comboBox.Items[i] as CmbObject;
                if (item != null && item.Index == index)
                    return i;
            }
            return -1;
        }

        /// <summary>
        /// Puts the shown level into the set: a sensor value of the temperature and compare
        /// actions packs the level into its low byte and the options into its high byte, an audio
        /// link carries the zone in the data.
        /// </summary>
        private void ApplyLevel(object item)
        {
            if (item == null)
                return;
            int value;
            if (item is DudObject)
                value = ((DudObject)item).GetIndex();
            else
                value = ((CmbObject)item).Index;

            if (mFncset.Act == (byte)ActionMask.ACTAUDIO && item is CmbObjectIdT<int, TTAudioZone>)
            {
                mFncset.Data = ((CmbObjectIdT<int, TTAudioZone>)item).DataObject.GetFunctionSelectorLevelValue();
                return;
            }
            if ((mFncset.mFnc == 20 || mFncset.mFnc == 65) && (mFncset.Act == (byte)Actions.TARGET || mFncset.Act == (byte)ActionMask.ACTOVER))
            {
                mFncset.Lvl = (byte)(value & 0xFF);
                mFncset.mOpt = (byte)((value >> 8) & 0xFF);
                return;
            }
            mFncset.Lvl = (byte)value;
        }

        /// <summary>
        /// After the user changed the function, load or action the set takes the level the new
        /// list shows.
        /// </summary>
        private void ApplyShownLevel()
        {
            if (cmbLevel.SelectedItem != null && cmbLevel.Enabled)
                ApplyLevel(cmbLevel.SelectedItem);
        }

        private void cmbFunction_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (mEventStarted)
                return;
            CmbObject item = cmbFunction.SelectedItem as CmbObject;
            if (item == null || item.Index == mFncset.mFnc)
                return;
            TTFncSet functionSet;
            if (item.Index == 0)
                functionSet = new TTFncSet();
            else
                functionSet = new TTFncSet((byte)item.Index, ProgrammingConstants.FILTEREMPTYNUMBERS, FunctionUsesCentralUnit(item.Index) ? mCentrale : (byte)0);
            mNewFncSet = true;
            mUserPick = true;
            setFncSet(functionSet, TRIGGER_FUNCTION);
            mUserPick = false;
            ApplyShownLevel();
            OnChanged();
        }

        private void cmbLoad_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (mEventStarted)
                return;
            SortItem item = cmbLoad.SelectedItem as SortItem;
            if (item == null)
                return;
            mFncset.Load = (short)item.GetLd();
            mFncset.mCentrale = (byte)item.mCen;
            mNewFncSet = true;
            mUserPick = true;
            setFncSet(mFncset, TRIGGER_LOAD);
            mUserPick = false;
            ApplyShownLevel();
            OnChanged();
        }

        private void cmbAction_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (mEventStarted)
                return;
            CmbObject item = cmbAction.SelectedItem as CmbObject;
            if (item == null || item.Index == mFncset.Act)
                return;
            mFncset.Act = (byte)item.Index;
            setFncSet(mFncset, TRIGGER_ACTION);
            ApplyShownLevel();
            OnChanged();
        }

        private void cmbLevel_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (mEventStarted || lvlbusy)
                return;
            ApplyLevel(cmbLevel.SelectedItem);
            OnChanged();
        }

        /// <summary>
        /// The fade-in index is the low nibble of the options, the fade-out index the high one.
        /// </summary>
        private void cmbFade_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (mEventStarted)
                return;
            CmbObject fadeIn = cmbFadeIn.SelectedItem as CmbObject;
            CmbObject fadeOut = cmbFadeOut.SelectedItem as CmbObject;
            if (fadeIn == null || fadeOut == null)
                return;
            mFncset.mOpt = (byte)((fadeOut.Index & 0x0F) << 4 | (fadeIn.Index & 0x0F));
            OnChanged();
        }

        /// <summary>
        /// The delay in seconds goes to the parent function, as fillDla reads it.
        /// </summary>
        private void dateTimePicker1_ValueChanged(object sender, EventArgs e)
        {
            if (mEventStarted || mFunction == null)
                return;
            int seconds = (int)dateTimePicker1.Value.TimeOfDay.TotalSeconds;
            if (mFunction is TTLocalMood)
                ((TTLocalMood)mFunction).mDelay[mParentIndex] = seconds;
            else if (mFunction is TTTimedFnc)
                ((TTTimedFnc)mFunction).mDelay = seconds;
            else if (mFunction is TTMotionDetector)
                ((TTMotionDetector)mFunction).Delay = seconds;
            else if (mFunction is TTFanFnc)
                ((TTFanFnc)mFunction).mDelay = seconds;
            else
                return;
            OnChanged();
        }

        private void btnCondition_Click(object sender, EventArgs e)
        {
            if (!mFncset.EnableCondition)
                return;
            mFncset.NextCondtion();
            OnChanged();
        }

        private void btnNew_Click(object sender, EventArgs e)
        {
            if (New_Button_Clicked != null)
                New_Button_Clicked(this);
            OnTableChanged();
        }

        private void btnEdit_Click(object sender, EventArgs e)
        {
            if (Edit_Button_Clicked != null)
                Edit_Button_Clicked(this);
            OnTableChanged();
        }

        private void OnTableChanged()
        {
            if (TableChanged != null)
                TableChanged(this);
        }

        #endregion
    }
}
